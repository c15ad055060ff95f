/*
 * Shared constant tables: NetPropName holds string keys for player, hero and item properties,
 * PropType and PropyType hold small integer codes, and PopType codes popup modes of none, scale,
 * or scale plus position. Callers compare against these constants instead of writing the literals
 * themselves.
 */
using UnityEngine;

public static class NetPropName
{
    /// <summary>
    /// Every key's text equals its constant's name, so renaming the constant alone leaves the key
    /// text as it was.
    /// </summary>
    public const string OccId = "OccId";
    public const string ModelId = "ModelId";
    public const string NickName = "NickName";
    public const string Level = "Level";
    public const string EvolveLevel = "EvolveLevel";
    public const string Exp = "Exp";
    public const string ExpMax = "ExpMax";
    public const string SkillInfo = "SkillInfo";
    public const string MissionProgress = "MissionProgress";
    public const string Manual = "Manual";
    public const string ManualMax = "ManualMax";
    public const string Energy = "Energy";
    public const string EnergyMax = "EnergyMax";
    public const string Gold = "Gold";
    public const string Diamond = "Diamond";
    public const string VipLevel = "VipLevel";
    public const string FightPower = "FightPower";
    public const string StarId = "StarId";
    public const string AvailableStars = "AvailableStars";
    public const string NextManualMaxTime = "NextManualMaxTime";
    public const string NextEnergyMaxTime = "NextEnergyMaxTime";

    public const string HeroId = "HeroId";
    public const string TotalExp = "TotalExp";
    public const string LightShade = "LightShade";
    public const string Attribute = "Attribute";

    /// <summary>
    /// QuityLevel is spelled as it stands; a key spelled differently won't match it.
    /// </summary>
    public const string QuityLevel = "QuityLevel";
    /// <summary>
    /// Hp, Attack and Def each come as a base key, a Per key and a PerLock key, while Hit, Miss,
    /// Crit and Upri have only a base key and a Lock key.
    /// </summary>
    public const string MaxHp = "MaxHp";
    public const string MaxHpPer = "MaxHpPer";
    public const string MaxHpPerLock = "MaxHpPerLock";

    public const string CurrentHp = "CurrentHp";
    public const string Attack = "Attack";
    public const string AttackPer = "AttackPer";
    public const string AttackPerLock = "AttackPerLock";

    public const string Def = "Def";
    public const string DefPer = "DefPer";
    public const string DefPerLock = "DefPerLock";

    public const string Quick = "Quick";

    public const string Hit = "Hit";
    public const string HitLock = "HitLock";

    public const string Miss = "Miss";
    public const string MissLock = "MissLock";

    public const string Crit = "Crit";
    public const string CritLock = "CritLock";

    public const string Upri = "Upri";
    public const string UpriLock = "UpriLock";




    public const string HeroSlotIndex = "HeroSlotIndex";
    public const string HelpSlotIndex = "HelpSlotIndex";

    public const string Pos = "Pos";

    public const string ItemId = "ItemId";
    public const string ItemNum = "ItemNum";
    public const string ItemStrengthLevel = "ItemStrengthLevel";
    public const string ItemRefineLevel = "ItemRefineLevel";
}


public static class PropType
{
    /// <summary>
    /// Crit, Def and Attack take 1, 3 and 2, so their values don't follow declaration order; Hp is
    /// 4.
    /// </summary>
    public const int Crit = 1;
    public const int Attack = 3;
    public const int Def = 2;
    public const int Hp = 4;
    public const int Type_5 = 5;
    public const int Type_6 = 6;
    public const int Type_7 = 7;
    public const int Type_8 = 8;
    public const int Type_9 = 9;
    /// <summary>
    /// Type_10 is the last property code. The detail-kind constants below reuse the values 1, 2, 3
    /// and 5, so TOOLS equals Crit and GOLD equals Attack, and one switch can't list both of a pair
    /// as case labels.
    /// </summary>
    public const int Type_10 = 10;
    // Detail kinds for PropDetailController.SetType (see PropDetailController.DataType)
    public const int TOOLS = 1, COIN = 2, GOLD = 3, HERO = 5, BABYEXP = 6;
}

public static class PropyType
{
    public const int Type_1 = 1;
    public const int Type_2 = 2;
    public const int Type_3 = 3;
    public const int Type_4 = 4;
    public const int Type_5 = 5;
}

public static class PopType
{
    /// <summary>
    /// Zero is Type_None, so a default int means no popup effect.
    /// </summary>
    public const int Type_None = 0;
    public const int Type_Scale = 1;
    public const int Type_ScalePosition = 2;
}
