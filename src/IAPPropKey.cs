/// <summary>
/// Product keys for in-app purchases. Each value is spelled exactly like its constant name; keep
/// new entries the same way so the identifier and the stored string cannot drift apart. These are
/// const strings, so the compiler copies each value into every caller. Changing a value therefore
/// only takes effect in code that is rebuilt against this class, and any lookup keyed on the old
/// string stops matching. The summaries describe what each purchase grants; amounts such as 20000
/// appear only in the name, so nothing here enforces them.
/// </summary>
public class IAPPropKey
{
    /// <summary>
    /// 20000 coin
    /// </summary>
    public const string Coin_20000 = "Coin_20000";

    /// <summary>
    /// 70000 coin
    /// </summary>
    public const string Coin_70000 = "Coin_70000";

    /// <summary>
    /// 150000 coin
    /// </summary>
    public const string Coin_150000 = "Coin_150000";

    /// <summary>
    /// 300000 coin
    /// </summary>
    public const string Coin_300000 = "Coin_300000";

    /// <summary>
    /// 500000 coin
    /// </summary>
    public const string Coin_500000 = "Coin_500000";

    /// <summary>
    /// 20 gold
    /// </summary>
    public const string Gold_20 = "Gold_20";

    /// <summary>
    /// 70 gold
    /// </summary>
    public const string Gold_70 = "Gold_70";

    /// <summary>
    /// 150 gold
    /// </summary>
    public const string Gold_150 = "Gold_150";

    /// <summary>
    /// 300 gold
    /// </summary>
    public const string Gold_300 = "Gold_300";

    /// <summary>
    /// 500 gold
    /// </summary>
    public const string Gold_500 = "Gold_500";

    /// <summary>
    /// 300000 babyExp
    /// </summary>
    public const string BabyExp_300000 = "BabyExp_300000";

    /// <summary>
    /// vip1
    /// </summary>
    public const string VIP_1 = "VIP_1";

    /// <summary>
    /// super skill
    /// </summary>
    public const string Super_Skill = "Super_Skill";

    /// <summary>
    /// strong skill
    /// </summary>
    public const string Strong_Skill = "Strong_Skill";

    /// <summary>
    /// new player charge
    /// </summary>
    public const string NewPlayer_Charge = "NewPlayer_Charge";

    /// <summary>
    /// upgrade hero equip baby
    /// </summary>
    public const string Update_Charge = "Update_Charge";

    /// <summary>
    /// win battle 
    /// </summary>
    public const string Win_Charge = "Win_Charge";

    /// <summary>
    /// relive battle 
    /// </summary>
    public const string Relive_Charge = "Relive_Charge";

    /// <summary>
    /// 装备最强化
    /// </summary>
    public const string Equip_Max = "Equip_Max";

    /// <summary>
    /// 英雄最强化
    /// </summary>
    public const string Hero_Max = "Hero_Max";

    /// <summary>
    /// 英雄进化到基因4
    /// </summary>
    public const string Hero_Evo4 = "Hero_Evo4";

    /// <summary>
    /// 英雄进化到基因5
    /// </summary>
    public const string Hero_Evo5 = "Hero_Evo5";

    /// <summary>
    /// 英雄进化到基因6
    /// </summary>
    public const string Hero_Evo6 = "Hero_Evo6";

    /// <summary>
    /// 角色礼包1
    /// </summary>
    public const string Hero_1 = "Hero_1";

    /// <summary>
    /// 进化材料礼包2
    /// </summary>
    public const string Hero_2 = "Hero_2";

    /// <summary>
    /// 其他礼包10元
    /// </summary>
    public const string Suit_Charge = "Suit_Charge";

    /// <summary>
    /// 宠物进阶礼包
    /// </summary>
    public const string Baby_Four = "Baby_Four";

    /// <summary>
    /// 英雄进化到风怒风刃1
    /// </summary>
    public const string Baby_1 = "Baby_1";

    /// <summary>
    /// 英雄进化到躁动2
    /// </summary>
    public const string Baby_2 = "Baby_2";

    /// <summary>
    /// 英雄进化到破坏风刃3
    /// </summary>
    public const string Baby_3 = "Baby_3";

    /// <summary>
    /// 英雄进化到灭神之杖4
    /// </summary>
    public const string Baby_4 = "Baby_4";

    /// <summary>
    /// 英雄进化到疯狂电磁5
    /// </summary>
    public const string Baby_5 = "Baby_5";

    /// <summary>
    /// 宠物强化至1级
    /// </summary>
    public const string Baby_Max1 = "Baby_Max1";

    /// <summary>
    /// 宠物强化至2级
    /// </summary>
    public const string Baby_Max2 = "Baby_Max2";

    /// <summary>
    /// 宠物强化至3级
    /// </summary>
    public const string Baby_Max3 = "Baby_Max3";

    /// <summary>
    /// 宠物强化至4级
    /// </summary>
    public const string Baby_Max4 = "Baby_Max4";

    /// <summary>
    /// 宠物强化至5级
    /// </summary>
    public const string Baby_Max5 = "Baby_Max5";

    /// <summary>
    /// 宠物强化至6级
    /// </summary>
    public const string Baby_Max6 = "Baby_Max6";

    /// <summary>
    /// 龙珠礼包
    /// </summary>
    public const string DragonTreasure = "DragonTreasure";

    /// <summary>
    /// 至尊龙礼包
    /// </summary>
    public const string UltimateDragon = "UltimateDragon";

    /// <summary>
    /// 超体龙珠
    /// </summary>
    public const string SuperDragon = "SuperDragon";

    /// <summary>
    /// 超体龙达到最强
    /// </summary>
    public const string Hero_MaxEvo = "Hero_MaxEvo";

    /// <summary>
    /// 隐匿关卡第一关
    /// </summary>
    public const string Hangup_Scene1 = "Hangup_Scene1";
}
