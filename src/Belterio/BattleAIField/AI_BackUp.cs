/*
 * Two named ScriptableObject containers: one holds a list of AI_Condition entries and the other a
 * list of AI_ParmaItem behaviour entries, in the same serialized shapes the AI tables use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Belterio.BattleAIField
{
    public class ActionConditionBackUp : ScriptableObject
    {
        [SerializeField]
        public string name;

        [SerializeField]
        public List<AI_Condition> all_condition = new List<AI_Condition>();
    }


    public class BehaviorBackup : ScriptableObject
    {
        [SerializeField]
        public string name;

        [SerializeField]
        public List<AI_ParmaItem> all_behaviors = new List<AI_ParmaItem>();
    }
}
