/*
 * Picks and runs behaviours from an AI_ParmaTable for one AI controller. CreatAction returns a
 * CommonAction for the type "common" and a base ActionType1 otherwise; Init then binds the owner
 * and table and copies the table's ponder interval. Each OnBehavior call does one of two things.
 * While idle, once the interval has elapsed, SelectMode filters the items and picks one by weight.
 * On the next call, SimulateAction sends that item's commands and may change state. OnBehavior
 * stores its argument in mRealTime after the step, so each timing check compares against the value
 * from the previous call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Belterio.BattleAIField
{
    public class ActionType1 : IAction
    {
        protected AI_ParmaTable parma_table;

        public ActionType1() { }

        protected System.Random rand = new System.Random();
        protected AIBehaviorContrller stateMgr;
        protected AI_ParmaItem curMode;
        //当前状态的设置时间
        protected float setStateTimer = -1;
        //当前状态的停留时间
        protected float ponderFrequency = 3f;

        protected bool isActioning = false;

        protected float mRealTime;
        private int thinkcount = 0;
        private bool DebugMode = false;

        protected bool isContent;

        public static ActionType1 CreatAction(string type, AIBehaviorContrller owner, AI_ParmaTable table)
        {
            ActionType1 ctr = null;

            if (type == "common")
            {
                ctr = new CommonAction();
            }
            else
            {
                ctr = new ActionType1();
            }

            ctr.Init(owner, table);
            return ctr;
        }
        public void Init(AIBehaviorContrller owner, AI_ParmaTable table)
        {
            stateMgr = owner;
            parma_table = table;
            ponderFrequency = table.ponderFrequency;
        }

        /// <summary>
        /// These logging helpers do nothing while DebugMode is false; otherwise they log only when
        /// the controlled role's GetRoleType matches the given value.
        /// </summary>
        private void DebugStateActionInit(int roletype , string type)
        {
            if (!DebugMode)
            {
                return;
            }
            
            if(stateMgr.GetSelfCC().GetRoleType() == roletype)
            {
                Debug.Log("action load type :" + type);
            }
        }

        private void DebugStateActionContent(int roletype , AI_ParmaItem parma , bool content)
        {
            if (!DebugMode)
            {
                return;
            }

            if (stateMgr.GetSelfCC().GetRoleType() == roletype)
            {
                Debug.Log("Pre :" + parma_table.name + "  parma :" + parma.name + " get content :" + content);
            }
        }
        private void DebugGetAbleActionsList(int roletype , List<AI_ParmaItem> list)
        {
            if (!DebugMode)
            {
                return;
            }

            if (stateMgr.GetSelfCC().GetRoleType() == roletype)
            {
                string str = string.Empty;
                foreach (AI_ParmaItem tm in list)
                {
                    str = str + " " + tm.name;
                }
                Debug.LogError("Pre :" + parma_table.name + "  get mode list :" + list.Count + "  here : " + str);
            }
        }

        private void DebugSetCommondAction(int roletype , AI_ParmaItem curMode , int cmdstr)
        {
            if (!DebugMode)
            {
                return;
            }

            if (stateMgr.GetSelfCC().GetRoleType() == roletype)
            {
                Debug.LogError("Pre :" + parma_table.name + stateMgr.GetSelfCC().transform.name + "  state : " + stateMgr.CurrentAIState +  " mode :" + curMode.name + " cmd :" + cmdstr);
            }
        }

        private void DebugSeleteActionFrequency(int roletype)
        {
            if (!DebugMode)
            {
                return;
            }

            if (stateMgr.GetSelfCC().GetRoleType() == roletype)
            {
                thinkcount++;
                Debug.Log("Pre :" + parma_table.name + " realtime :" + mRealTime + " StateTimer ：" + setStateTimer + " think count :" + thinkcount);
            }
        }

        /// <summary>
        /// Keeps only passing items at the highest force level seen so far, resetting the list and
        /// the weight sum whenever a higher level appears, then picks among them by weight.
        /// Example: passing A (level 2, rate 30), B (level 2, rate 10) and C (level 1, rate 100)
        /// give a total of 40; a rand.Next(40) result below 30 picks A, 30 to 39 picks B, and C is
        /// never chosen.
        /// </summary>
        private void SelectMode()
        {
            int totaloffset = 0;
            int curBigLevel = -1;
            List<AI_ParmaItem> curActionList = new List<AI_ParmaItem>();

            for (int i = 0; i < parma_table.allparmas.Count; i++)
            {
                var item = parma_table.allparmas[i];

                if (!item.Active)
                {
                    continue;
                }

                isContent = CheckConditionContent(item);
                DebugStateActionContent(2 , item , isContent);
                if (isContent)
                {
                    if (curBigLevel < item.forcelevel)
                    {
                        totaloffset = 0;
                        totaloffset += item.rate;
                        curActionList.Clear();
                        curActionList.Add(item);
                        curBigLevel = item.forcelevel;
                    }
                    else if (curBigLevel == item.forcelevel)
                    {
                        totaloffset += item.rate;
                        curActionList.Add(item);
                    }
                }
            }

            DebugGetAbleActionsList(2 , curActionList);
            // With no candidate the timer is not reset, so selection is tried again on each later
            // call until some item passes.
            if (curActionList.Count == 0)
            {
                if(parma_table.mParentState != string.Empty)
                {
                    stateMgr.ChangeState(parma_table.mParentState);
                }
                return;
            }

            // If every candidate has rate 0, Next(0) returns 0 and the loop below picks nothing,
            // which leaves the behaviour idle.
            int randomoffset = rand.Next(totaloffset);
            int curoffset = 0;
            foreach (AI_ParmaItem parma in curActionList)
            {
                curoffset += parma.rate;
                if (randomoffset < curoffset)
                {
                    isActioning = true;
                    curMode = parma;
                    // The ponder interval is measured from this pick, not from when the commands
                    // run.
                    setStateTimer = mRealTime;
                    break;
                }
            }
        }

        public virtual void OnBehavior(float delta)
        {
            if (!isActioning)
            {
                // setStateTimer starts at -1 and mRealTime at 0, so with an interval of 3 the
                // first pick waits until the stored time reaches 2.
                if (mRealTime - setStateTimer >= ponderFrequency)
                {
                    SelectMode();
                }
            }
            else
            {
                SimulateAction();
            }
            // The argument is kept as the current time for the next call's checks; it is not
            // accumulated.
            mRealTime = delta;
        }

        /// <summary>
        /// Clears the busy flag first, so the next call goes back to selecting. Commands go out in
        /// list order and CheckItem runs once per command, so an item with two commands updates its
        /// bookkeeping twice.
        /// </summary>
        private void SimulateAction()
        {
            isActioning = false;
            int cmdstr = 0;
            for (int i = 0; i < curMode.cmdAttribute.Count; i++)
            {
                cmdstr = curMode.cmdAttribute[i].cmdStr;
                stateMgr.GetSelfCC().SendCommand(cmdstr);
                CheckItem(curMode);
                DebugSetCommondAction(2, curMode, cmdstr);
            }

            if (curMode.state != string.Empty)
            {
                stateMgr.ChangeState(curMode.state);
            }
        }

        protected virtual void CheckItem(AI_ParmaItem item) { }

        /// <summary>
        /// After this the instance holds no table, owner or random source and cannot run again.
        /// </summary>
        public virtual void OnDestroy()
        {
            parma_table = null;
            stateMgr = null;
            curMode = null;
            rand = null;
        }

        protected virtual bool CheckConditionContent(AI_ParmaItem item)
        {
            return true;
        }

        /// <summary>
        /// Uses Unity's object truth test, so a destroyed controller counts as empty as well as a
        /// null one; logs an error in that case.
        /// </summary>
        protected bool CCIsEmpty(RoleController ctr)
        {
            if (!ctr)
            {
                Debug.LogError("!!! This Controll Is Enemty");
                return true;
            }
            return false;
        }
    }
}
