/// <summary>
/// Fight model kinds (IFightModel.type, also RoleController's role type) and camps. Player side
/// is 0 and 3, which RoleController and DamageController test as plain numbers; FightManager
/// creates common npcs as 1, bosses as 2 and the baby and escort as 3: the kinds of FightModelType.
/// </summary>
public class FightInfo
{
    public const int PLAYER = FightModelType.TypeRole;
    public const int COMMONNPC = FightModelType.TypeNpc;
    public const int BOSS = FightModelType.TypeBoss;
    public const int WORLDBOSS = FightModelType.TypeBaby;
    public const int ASSIST = FightModelType.TypeParter;

    //阵营 0 我方 1 敌方
    public const int MY_CAMP = 0;
    public const int ENEMY_CAMP = 1;

    //NpcData.isBoss
    public const int BOSSOPEN = 1;

    //IFightMode.GetFightType
    public const int FIGHT_TYPE_DUNGEON = 1;
    public const int FIGHT_TYPE_PVP = 2;
}

/// <summary>
/// IFightModel.type values the skill monos test for skill sounds: the player and the player-side
/// partner (FightInfo.PLAYER and WORLDBOSS).
/// </summary>
public class EntityType
{
    public const int PLAYER = FightInfo.PLAYER;
    public const int LUO = FightInfo.WORLDBOSS;
}

/// <summary>
/// RoleController.GetRoleType values that pick AI behaviour: the Assassin sprints at a far
/// target, and RoleController speeds up the sprint clip for role type 2.
/// </summary>
public class RoleType
{
    public const int Assassin = FightInfo.BOSS;
}

/// <summary>
/// Values of RoleController.GetState (see Command). DIE and DEAD are both the dead code 500,
/// because GetState reports 500 as soon as hp reaches zero.
/// </summary>
public class RoleState
{
    public const int TIMER = Command.CMD_Stop;
    public const int ATTACK = Command.CMD_Skill;
    public const int DIE = Command.CMD_Die;
    public const int DEAD = Command.CMD_Die;
}

/// <summary>
/// The AI's view of RoleController.GetState.
/// </summary>
public enum RoleStateTypes
{
    DIE = Command.CMD_Die,
}

/// <summary>
/// Commands the AI sends to RoleController.SendCommand.
/// </summary>
public enum CommandType
{
    Attack = Command.CMD_Attack,
}

/// <summary>
/// Hit reactions sent to RoleController.SendCommand; None is also the idle action state.
/// </summary>
public class ActionConst
{
    public const int None = Command.CMD_None;
    public const int Hit = Command.CMD_BeAttack;
    public const int HitFront = Command.CMD_BeAttackBack;
    public const int HitFly = Command.CMD_BeAttackFly;
}

/// <summary>
/// IBuffBase.GetBuffType values, as BUFF_TYPE numbers them in the buff table: stun (which freezes
/// the unit), speed up, hurt reduction and invincible.
/// </summary>
public class BuffType
{
    public const int BUFF_SKILL_OPEN = BUFF_TYPE.TYPE_1;
    public const int BUFF_ADD_SPEED = BUFF_TYPE.TYPE_2;
    public const int BUFF_HURT_DEL = BUFF_TYPE.TYPE_6;
    public const int BUFF_IMMORTAL = BUFF_TYPE.TYPE_9;
}

/// <summary>
/// SceneBoardManager.SetBroadType: 1 bounds roles by the whole scene, 2 by the current part.
/// </summary>
public enum BroadType
{
    FightSceneBroad = 1,
    FightBroad = 2,
}

/// <summary>
/// First field of an UnDeadRole win condition ("roleType[-protectId]"): whose death loses the
/// fight. MainRole (0) is also the kill-star target that counts every death.
/// </summary>
public class FightRoleType
{
    public const int MainRole = 0;
    public const int Baby = 1;
    public const int ProtectNpc = 2;
}

/// <summary>
/// Target id of an OutTargetCount win condition ("targetId-count") that counts every removed
/// model, whatever its hero id.
/// </summary>
public class WinTargetData
{
    public const int HeroId = 0;
}

/// <summary>
/// First field of an InTimeCount win condition: 1 holds once the limit is reached, 2 only before.
/// </summary>
public class TimeTargetData
{
    public const int EnoughTime = 1;
    public const int NotEnoughTime = 2;
}

/// <summary>
/// First field of an OutRoundCount win condition: 1 holds once the rounds are passed (as
/// CheckRountCount tests), 2 only before.
/// </summary>
public class RountTargetData
{
    public const int NotEnoughCount = 2;
}

/// <summary>
/// Charge ids of the gift screens a fight opens: the 1051 hero gift after a hero trial, the 1052
/// dragon gift for a limited bundle, and the 1025 suit gift tab.
/// </summary>
public enum ShopList
{
    GiftSuit = 1025,
    DraconianGiftFightingTip = 1051,
    Draconian = 1052,
}
