/*
 * Two string constants that name behavior kinds as fixed tag values.
 */
using UnityEngine;
using Belterio.BattleAIField;

namespace Belterio.BattleAIField
{
    /// <summary>
    /// 行为类型
    /// </summary>
    public class Action1Type
    {
        public const string Common = "common";
        public const string Test = "test";
    }
}
