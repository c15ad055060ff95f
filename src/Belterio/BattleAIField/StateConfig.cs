/*
 * Implements one table-driven AI state. Each stateBehavior is bound to one config entry and to its
 * owning controller, builds its action when constructed, and on each update runs that action only
 * if the entry's conditions pass.
 */
using UnityEngine;
using Belterio.BattleAIField;

namespace Belterio.BattleAIField
{
    public class SteteCondition
    {
        public const string NotInState = "notinstate";
        public const string InCGMode = "incgmode";
    }

    public class stateBehavior:IState
    {
        private AIBehaviorContrller stateMgr;
        private IAction action;
        private AI_StateItem statedata;

        public stateBehavior(AIBehaviorContrller mgr, AI_StateItem data)
        {
            stateMgr = mgr;
            statedata = data;
            OnInit();
        }

        /// <summary>
        /// Conditions are checked in list order, and the loop stops at the first one that fails.
        /// Only notinstate conditions are evaluated; any other condition leaves the result true. An
        /// empty list passes.
        /// </summary>
        protected bool CheckStateCondition()
        {
            bool result = true;
            foreach (AI_Condition con in statedata.conditions)
            {
                if (con.ConditionName == SteteCondition.NotInState)
                {
                    result = CheckNotInStates(con);
                }
                if (result == false) { break; }
            }
            return result;
        }

        //检查不在可配置的状态下
        private bool CheckNotInStates(AI_Condition con)
        {
            int curState = stateMgr.GetSelfCC().GetState();
            // Each float parameter is cast to int, which truncates, so 3.9 matches role state 3.
            for (int i = 0; i < con.FloatParam.Count; i++)
            {
                 if (curState == (int)con.FloatParam[i])
                {
                    return false;
                }
            }
            return true;
        }


        public void OnInit()
        {
            // Only type-1 states load a parameter table and create an action. Any other type keeps
            // action null, so OnUpdate does nothing for it.
            if (statedata.statType == ActionScriptType.Type1)
            { 
                string stateConfigABName = ComTool.GetABNameByPath(statedata.stateConfigPath);
                AI_ParmaTable parmaTable = (AI_ParmaTable)Resources.Load(statedata.stateConfigPath,typeof(AI_ParmaTable));
                action = ActionType1.CreatAction(statedata.stateConfigName, stateMgr, parmaTable);
            }
        }

        public void OnUpdate(float delta)
        {
            if (!CheckStateCondition()) { return; }
            if (action != null) 
            {
                action.OnBehavior(delta);
            }
        }
        
        public void OnExit()
        {
            
        }
        
        public void OnDestroy()
        {
            stateMgr = null;
            statedata = null;
            if (action != null)
            {
                action.OnDestroy();
            }
            action = null;
        }
    }
}
