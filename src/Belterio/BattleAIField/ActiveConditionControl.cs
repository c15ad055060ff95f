/*
 * Holds the condition names that CommonAction compares with ConditionName, and a range test on a
 * position offset.
 */
using UnityEngine;

namespace Belterio.BattleAIField
{
    public class AIConditionNames
    {
        public const string RangeLimit = "rangelimit";
        public const string TargetInRange = "targetinrange";
        public const string TargetInRangeOnce = "targetinrangeOnce";
        public const string TargetOutRangeOnce = "targetoutrangeOnce";
        public const string TargetOutRange = "targetoutrange";
        public const string LeaderInRange = "leaderinrange";
        public const string LeaderOutRange = "leaderoutrange";
        public const string TargetHpDemand = "targethpdemand";
        public const string LeaderHpDemand = "leaderhpdemand";
        public const string SelfHpDemand = "seldhpdemand";
        public const string CmdColdDown = "cmdcolddown";
        public const string CmdHpDemand = "cmdhpdemand";
        public const string CmdCountLimit = "cmdcountlimit";
        public const string CmdStateLimit = "cmdstatelimit";
        public const string CmdEffectRate = "cmdeffectrate";   
    }
}

public class RangeData2D
{
    public float Min_x;
    public float Min_y;
    public float Max_x;
    public float Max_y;

    public RangeData2D(float minx, float miny, float maxx, float maxy)
    {
        Min_x = minx;
        Min_y = miny;
        Max_x = maxx;
        Max_y = maxy;
    }

    /// <summary>
    /// Passes when the absolute x and z of the offset both lie within the absolute bounds. Min_y
    /// and Max_y bound z, and signs are ignored, so the band is mirrored on both sides. Example:
    /// bounds (1, 0, 3, 2) pass the offset (-2, 0, 1.5), while the offset (0.5, 0, 1) fails because
    /// |x| is below 1.
    /// </summary>
    public bool CheckRange(Vector3 dir)
    {
        if (Mathf.Abs(dir.x) <= Mathf.Abs(Max_x) && Mathf.Abs(dir.z) <= Mathf.Abs(Max_y) && Mathf.Abs(dir.x) >= Mathf.Abs(Min_x) && Mathf.Abs(dir.z) >= Mathf.Abs(Min_y))
        {
            return true;
        }

        return false;
    }
}
