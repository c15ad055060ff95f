/*
 * Holds plain data for one hit: how far and how fast a struck role is pushed, sound and
 * camera-shake settings, and animation timing frames. Only the push data has a factory; the other
 * two classes are field bags filled elsewhere.
 */
using Belterio.BattleActionField;
using UnityEngine;

public class AttackFlyData
{
    public static int FlyMode_None = 0;
    public static int FlyMode_Hit = 1;
    public static int FlyMode_HitBack = 2;
    public static int FlyMode_HitFly = 3;
    public float distance;
    public float time;
    public int movetype;
    public int flymode;

    /// <summary>
    /// Maps a fly code to push distance and duration, e.g. code 3 gives 2.5 units over 0.35 s. Code
    /// 5 is stored as FlyMode_Hit but keeps its own 0.2 distance and 0.2 s. Code 4 is stored as 4,
    /// which matches no constant. Unknown codes get distance 0 and time 0.2.
    /// </summary>
    public static AttackFlyData CreateAttackFlyData(int flyMode) {
        AttackFlyData aa = new AttackFlyData();
        if (flyMode == 5)
        {
            aa.flymode = FlyMode_Hit;
        }
        else
            aa.flymode = flyMode;
        float distance = 0;
        float time = 0.2f;
        switch (flyMode)
        {
            case 0:
                distance = 0;
                time = 0.1f;
                break;
            case 1:
                distance = 0.3f;
                time = 0.15f;
                break;
            case 2:
                distance = 0.8f;
                time = 0.2f;
                break;
            case 3:
                distance = 2.5f;
                time = 0.35f;
                break;
            case 4:
                distance = 3.5f;
                time = 0.35f;
                break;
            case 5:
                distance = 0.2f;
                time = 0.2f;
                break;
            default:break;
        }
        aa.distance = distance;
        aa.time = time;
        // Move type is always 1, so PlayBeAttack skips the push only when distance or time is
        // zero, as for code 0 or unknown codes.
        aa.movetype = 1;
        return aa;
    }
}

public class AttackDamgeData
{
    public static int AttackMode_Melee = 1;
    public static int AttackMode_Remote = 2;
    public string sound;
    public float shakesize;
    public string shakeanim;
    public float shaketime;
    public float shakedelay;

    public int damgetype;
}

public class AttackAnimData
{
    public static int AnimMode_Front = 1;
    public static int AnimMode_Behind = 2;
    public static int AnimMode_Complete = 3;

    public float anim_front;
    public float anim_behind;
    public float anim_long;
    public int frame_damge;
    public int frame_stand;
    public int frame_complete;
}
