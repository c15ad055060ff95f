/*
 * Serializable data for the battle AI. A parameter table holds weighted behaviour items, each with
 * a force level, a rate, a follow-up state, conditions and commands. A state table holds named
 * states with their config references and switching conditions, plus one seek mode. Conditions
 * share one shape whose float and string lists are read by position according to ConditionName.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Belterio.BattleAIField
{
    #region Parma
    [Serializable]
    public class AI_ParmaTable : ScriptableObject
    {
        [SerializeField]
        public string name;

        /// <summary>
        /// ActionType1.Init copies this value; a new behaviour is picked only once this much time
        /// has passed since the last pick.
        /// </summary>
        [SerializeField]
        public float ponderFrequency;

        /// <summary>
        /// ActionType1 switches to this state when no active item passes its conditions;
        /// string.Empty turns the switch off.
        /// </summary>
        [SerializeField]
        public string mParentState;

        [SerializeField]
        public List<AI_ParmaItem> allparmas = new List<AI_ParmaItem>();

    }

    [Serializable]
    public class AI_ParmaItem
    {
        [SerializeField]
        public string name;
        /// <summary>
        /// Only passing items at the highest forcelevel become candidates; items at lower levels
        /// are ignored even when their rate is higher.
        /// </summary>
        [SerializeField]
        public int forcelevel;
        /// <summary>
        /// Relative weight of the item among candidates at the same force level.
        /// </summary>
        [SerializeField]
        public int rate;
        /// <summary>
        /// State switched to after the item's commands are sent; string.Empty keeps the current
        /// state.
        /// </summary>
        [SerializeField]
        public string state;
        [SerializeField]
        public bool Active = true;

        [SerializeField]
        public List<AI_Condition> conditions = new List<AI_Condition>();
        [SerializeField]
        public List<AI_CMDAttribute> cmdAttribute = new List<AI_CMDAttribute>();

    }

    [Serializable]
    public class AI_Condition
    {
        [SerializeField]
        public string ConditionName;
        [SerializeField]
        public string Tag;
        [SerializeField]
        public bool Active = true;
        /// <summary>
        /// For the range conditions the first four entries are min x, min z, max x and max z of the
        /// offset.
        /// </summary>
        [SerializeField]
        public List<float> FloatParam = new List<float>();
        [SerializeField]
        public List<string> StrParam = new List<string>();
    }

    [Serializable]
    public class AI_CMDAttribute
    {
        [SerializeField]
        public string name;
        /// <summary>
        /// Integer passed to SendCommand on the controlled role.
        /// </summary>
        [SerializeField]
        public int cmdStr;

    }
    #endregion

    #region State

    [Serializable]
    public class AI_StateTable : ScriptableObject
    {
        [SerializeField]
        public string name;

        [SerializeField]
        public List<AI_StateItem> allStates = new List<AI_StateItem>();

        [SerializeField]
        public AI_SeekMode seekMode = new AI_SeekMode();
    }

    [Serializable]
    public class AI_StateItem
    {
        //状态名
        [SerializeField]
        public string stateName;

        [SerializeField]
        public int statType;
        //状态配置表名称
        [SerializeField]
        public string stateConfigName;
        //状态配置表路径  
        [SerializeField]
        public string stateConfigPath;
        //切换条件
        [SerializeField]
        public List<AI_Condition> conditions = new List<AI_Condition>();

    }


    [Serializable]
    public class AI_SeekMode
    {
        [SerializeField]
        public string name;

        [SerializeField]
        public string type;

        [SerializeField]
        public float ponderFrequency;

        [SerializeField]
        public List<AI_Condition> conditions = new List<AI_Condition>();

    }



    #endregion
}
