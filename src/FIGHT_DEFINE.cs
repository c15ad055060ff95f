/// <summary>
/// Groups fixed numbers for fights: model type codes, movement speeds, the marker range EnemyHint
/// uses, a scene camera offset and attack multipliers.
/// </summary>
public class FightModelType
{
    public const int TypeRole = 0;
    public const int TypeNpc = 1;
    public const int TypeBoss = 2;
    public const int TypeBaby = 3;
    public const int TypeParter = 4;
}

public class FightSpeed
{
    public const float SpeedWalk = 12f;
    public const float SpeedAttack = 12f;
    public const float SpeedDan = 13f;
}
/// <summary>
/// EnemyHint multiplies a unit direction by these, so a marker sits at most 300 local units from
/// its parent's origin on each axis.
/// </summary>
public class EnemyHintRange
{
    public const float RangX = 300f;
    public const float RangY = 300f;
}

/// <summary>
/// 战斗场景 边界 与摄像机的偏移
/// </summary>
public class FightSceneDefine
{
    public const float YOffset = 6.75f;
}
/// <summary>
/// 战斗里 加成比例
/// </summary>
public class FightAttackDefine
{
    public const float Attack1 = 1.0f;
    public const float Attack2 = 1.0f;
    public const float Attack3 = 1.0f;
    public const float Attack4 = 2.0f;

    public const float AttackPerMin = -0.05f;
    public const float AttackPerMax = 0.05f;

    public const float BoomPer = 15f;
}
