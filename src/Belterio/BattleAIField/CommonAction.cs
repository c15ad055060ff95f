/*
 * Adds configurable conditions and per-item bookkeeping to ActionType1. CheckConditionContent
 * evaluates an item's active conditions in order and stops at the first failure. Several checks
 * record state as they run: use counts, cooldown deadlines, shared cooldown names and random
 * rolls, keyed by item name or by a shared cooldown name. After each command is sent, CheckItem
 * updates that state so the next selection sees the use. Times come from mRealTime, the value
 * passed to OnBehavior on the previous call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Belterio.BattleAIField
{
    public class CommonAction : ActionType1
    {
        private Dictionary<string, bool> cmdEffects = new Dictionary<string, bool>();
        private Dictionary<string, float> cmdCdTimes = new Dictionary<string, float>();
        /// <summary>
        /// Target latched by the first successful TargetInRangeOnce check; every item that uses
        /// that condition shares it.
        /// </summary>
        private RoleController mTarRole;

        public CommonAction() { }

        /// <summary>
        /// Remaining uses per item name; created on first use and dropped by OnDestroy.
        /// </summary>
        private Dictionary<string, float> cmdCounts;
        /// <summary>
        /// Cooldown deadlines keyed by item name or shared cooldown name. cmdedlist records names
        /// that were already given their free first use, and cmmondcds maps an item to the shared
        /// cooldown it passed through.
        /// </summary>
        private Dictionary<string, float> cmdCds;
        private List<string> cmdedlist;
        private Dictionary<string, string> cmmondcds; 
        protected override bool CheckConditionContent(AI_ParmaItem item)
        {
            isContent = base.CheckConditionContent(item);

            if (!isContent)
            {
                return isContent;
            }

            // An empty list, or one with only unknown names, leaves isContent true, so the item
            // passes. Because the loop stops at the first failure, checks after it do not run and
            // record nothing, while checks before it have already recorded their state.
            foreach (AI_Condition con in item.conditions)
            {
                if (!con.Active)
                    continue;

                if (con.ConditionName == AIConditionNames.TargetInRange)
                {
                    isContent = CheckTargetInRange(con);
                }
                else if (con.ConditionName == AIConditionNames.TargetOutRange)
                {
                    // Also passes when there is no target or the target is dead, since the inner
                    // check returns false in those cases.
                    isContent = !CheckTargetInRange(con);
                }
                else if (con.ConditionName == AIConditionNames.TargetInRangeOnce)
                {
                    isContent = CheckTargetInRangeOnce(con);
                }
                else if (con.ConditionName == AIConditionNames.LeaderInRange)
                {
                    isContent = CheckLeaderInRange(con);
                }
                else if (con.ConditionName == AIConditionNames.LeaderOutRange)
                {
                    // Also passes when there is no leader, for the same reason.
                    isContent = !CheckLeaderInRange(con);
                }
                else if (con.ConditionName == AIConditionNames.SelfHpDemand)
                {
                    isContent = CheckHp(con, 1);
                }
                else if (con.ConditionName == AIConditionNames.TargetHpDemand)
                {
                    isContent = CheckHp(con, 2);
                }
                else if (con.ConditionName == AIConditionNames.LeaderHpDemand)
                {
                    isContent = CheckHp(con, 3);
                }
                else if (con.ConditionName == AIConditionNames.CmdColdDown)
                {
                    isContent = CheckCmdColdDown(con, item.name);
                }
                else if (con.ConditionName == AIConditionNames.CmdCountLimit)
                {
                    isContent = CheckCMDCounts(con, item.name);
                }
                else if (con.ConditionName == AIConditionNames.CmdStateLimit)
                {
                    isContent = this.CheckStateLimit(con);
                }
                else if (con.ConditionName == AIConditionNames.CmdEffectRate)
                {
                    isContent = CheckEffectRate(con, item.name);
                }

                if (!isContent)
                {
                    break;
                }
            }
             
            return isContent;
        }

        protected override void CheckItem(AI_ParmaItem item)
        {
            base.CheckItem(item);
            this.UseCmdCount(item.name);
            this.UseCmdCd(item.name);
            this.UseCommonCd(item.name);
            this.UseEffectRand(item.name);
        }


        protected bool CheckTargetInRange(AI_Condition con)
        {
            RoleController tarctr = stateMgr.GetTargetCC();
            RoleController sctr = stateMgr.GetSelfCC();
            if (!tarctr || tarctr.GetState() == (int)RoleStateTypes.DIE)
            {
                return false;
            }

            // Needs at least four FloatParam entries. Positions are localPosition values, so each
            // is relative to its transform's parent.
            RangeData2D d = new RangeData2D(con.FloatParam[0], con.FloatParam[1], con.FloatParam[2], con.FloatParam[3]);
            Vector3 dir = tarctr.transform.localPosition - sctr.transform.localPosition;

            return d.CheckRange(dir);
        }

        /// <summary>
        /// After one in-range check succeeds, this passes without measuring distance until the
        /// latched role dies; it then clears the latch and fails once. If the latched role is
        /// destroyed, the next call measures again.
        /// </summary>
        protected bool CheckTargetInRangeOnce(AI_Condition con)
        {           
            if (!mTarRole)
            {
                bool check = this.CheckTargetInRange(con);
                if (check)
                {
                    mTarRole = stateMgr.GetTargetCC();
                }
                return check;
            }

            if (mTarRole.GetState() == (int)RoleStateTypes.DIE)
            {
                mTarRole = null;
                return false;
            }

            return true;           
        }     

        protected bool CheckLeaderInRange(AI_Condition con)
        {
            RoleController leaderctr = stateMgr.GetLeaderCC();
            RoleController sctr = stateMgr.GetSelfCC();
            if (!leaderctr)
            {
                return false;
            }

            RangeData2D d = new RangeData2D(con.FloatParam[0], con.FloatParam[1], con.FloatParam[2], con.FloatParam[3]);
            Vector3 dir = leaderctr.transform.localPosition - sctr.transform.localPosition;
            return d.CheckRange(dir);
        }


        /// <summary>
        /// FloatParam[0] picks the comparison and FloatParam[1] the threshold; checktype 1, 2 and 3
        /// read self, target and leader. Example: with threshold 0.3, an hp degree of 0.25 passes
        /// mode 1 (at or below) and fails mode 2 (above). A missing role or an unknown mode fails.
        /// </summary>
        private bool CheckHp(AI_Condition con, int checktype)
        {
            int otype = (int)con.FloatParam[0];
            float demand = con.FloatParam[1];

            float curval = 1f;
            if (checktype == 1)
            {
                if (this.CCIsEmpty(stateMgr.GetSelfCC()))
                {
                    return false;
                }
                curval = stateMgr.GetSelfCC().GetHpDegree();
            }
            else if (checktype == 2)
            {
                if (this.CCIsEmpty(stateMgr.GetTargetCC()))
                {
                    return false;
                }
                curval = stateMgr.GetTargetCC().GetHpDegree();
            }
            else if (checktype == 3)
            {
                if (this.CCIsEmpty(stateMgr.GetLeaderCC()))
                {
                    return false;
                }
                curval = stateMgr.GetLeaderCC().GetHpDegree();
            }

            if (otype == 1)
            {
                return demand >= curval;
            }
            else if (otype == 2)
            {
                return demand < curval;
            }

            return false;
        }


        private void ClearCmdCount()
        {
            if (cmdCounts != null)
            {
                cmdCounts.Clear();
                cmdCounts = null;
            }
        }
        /// <summary>
        /// The first check stores FloatParam[0] as the remaining count and passes even when that
        /// count is 0; later checks pass while the count stays above 0. Example: with limit 2 the
        /// check passes, a use leaves 1, it passes again, a use leaves 0, and it then fails until
        /// OnDestroy clears the counts.
        /// </summary>
        private bool CheckCMDCounts(AI_Condition con , string name)
        {
            int limit = (int)con.FloatParam[0];
            if(cmdCounts == null)
            {
                cmdCounts = new Dictionary<string, float>();
            }

            if (!cmdCounts.ContainsKey(name))
            {
                cmdCounts[name] = limit;
                Debug.LogError(" con int limit count :" + cmdCounts[name]);
                return true;
            }

            if (cmdCounts[name] > 0)
            {
                Debug.LogError(" con count limit count :" + cmdCounts[name]);
                return true;
            }

            return false;
        }
        private void UseCmdCount(string name)
        {
            if (cmdCounts == null)
            {
                return;
            }

            // Items that never ran a count check have no key and are left alone.
            if (cmdCounts.ContainsKey(name))
            {
                cmdCounts[name] --;
            }
        }


        private void ClearCmdCds()
        {
            if (cmdCds != null)
            {
                cmdCds.Clear();
                cmdCds = null;
            }

            if(cmdedlist!= null)
            {
                cmdedlist.Clear();
                cmdedlist = null;
            }

            if(cmmondcds!= null)
            {
                cmmondcds.Clear();
                cmmondcds = null;
            }
        }

        /// <summary>
        /// Returns whether the name was already listed and adds it when it was not, so the result
        /// is true from the second call onward.
        /// </summary>
        private bool InCmdedList(string name)
        {         
            if (cmdedlist == null)
            {
                cmdedlist = new List<string>();
            }

            if (cmdedlist.Contains(name))
            {
                return true;
            }

            cmdedlist.Add(name);
            return false;
        }
        /// <summary>
        /// Removing the deadline makes the next check start a fresh cooldown.
        /// </summary>
        private void UseCmdCd(string name)
        {
            if (cmdCds == null)
            {
                return;
            }

            if (cmdCds.ContainsKey(name))
            {
                cmdCds.Remove(name);
            }
        }

        private void UseCommonCd(string name)
        {
            if (cmmondcds == null)
            {
                return;
            }

            // Clears the shared deadline and the mapping, so every item using that shared name
            // sees a fresh cooldown on its next check.
            if (cmmondcds.ContainsKey(name))
            {
                cmdCds.Remove(cmmondcds[name]);
                cmmondcds.Remove(name);
            }
        }

        /// <summary>
        /// FloatParam[0] values 1 and 2 use a cooldown per item; 3 and 4 use a cooldown shared
        /// under StrParam[0]. Values 1 and 3 allow a first use without waiting, while 2 and 4 start
        /// by waiting. Any other value fails.
        /// </summary>
        private bool CheckCmdColdDown(AI_Condition condition, string name)
        {
            int checktype = (int)condition.FloatParam[0];

            if (checktype == 1)
            {
                return CheckCD(condition, 1, name);
            }
            else if (checktype == 2)
            {
                return CheckCD(condition, 2, name);
            }
            else if (checktype == 3)
            {
                return CheckCommonCD(condition, 1, name);
            }
            else if (checktype == 4)
            {
                return CheckCommonCD(condition, 2, name);
            }

            return false;
        }
        /// <summary>
        /// A missing deadline means the name is new or was just used. Type 1 passes once for a name
        /// never seen; otherwise the check sets a deadline of now plus FloatParam[1] and fails.
        /// Example with a cooldown of 5: used at 10, a check at 11 sets 16 and fails, and checks
        /// pass from 16 on, so the wait starts at the first check after the use.
        /// </summary>
        private bool CheckCD(AI_Condition con, int type, string name)
        {
            if (cmdCds == null)
            {
                cmdCds = new Dictionary<string, float>();
            }

            if (!cmdCds.ContainsKey(name))
            {
                if (type == 1)
                {
                    if (!InCmdedList(name))
                    {
                        cmdCds[name] = mRealTime;
                        return true;
                    }
                }

                cmdCds[name] = mRealTime + con.FloatParam[1];
                return false;
            }

            if (cmdCds[name] <= mRealTime)
            {
                return true;
            }

            return false;
        }

        private bool InCmdComList(string cmd , string cdname)
        {
            if (cmmondcds == null)
            {
                cmmondcds = new Dictionary<string, string>();
            }

            if (cmmondcds.ContainsKey(cmd))
            {
                return true;
            }

            cmmondcds[cmd] = cdname;
            return false;
        }
        /// <summary>
        /// Same flow as CheckCD, keyed by the shared name. Each pass also records which shared name
        /// this item went through, keeping the first one recorded for that item.
        /// </summary>
        private bool CheckCommonCD(AI_Condition con, int type, string cmd)
        {
            string cdname = con.StrParam[0];
            if (cmdCds == null)
            {
                cmdCds = new Dictionary<string, float>();
            }

            if (!cmdCds.ContainsKey(cdname))
            {
                if (type == 1)
                {
                    if (!InCmdedList(cdname))
                    {
                        cmdCds[cdname] = mRealTime;
                        InCmdComList(cmd, cdname);
                        return true;
                    }
                }

                cmdCds[cdname] = mRealTime + con.FloatParam[1];
                return false;
            }

            if (cmdCds[cdname] <= mRealTime)
            {
                InCmdComList(cmd, cdname);
                return true;
            }

            return false;
        }


        private bool CheckStateLimit(AI_Condition con)
        {
            int checktype = (int)con.FloatParam[0];
            int limittype = (int)con.FloatParam[1];
            return CheckState(con, checktype, limittype);
        }
        private bool CheckState(AI_Condition con, int checktype, int type)
        {
            int state = 0;
            if (checktype == 1)
            {
                if (this.CCIsEmpty(stateMgr.GetSelfCC()))
                {
                    return false;
                }
                state = stateMgr.GetSelfCC().GetState();
            }
            else if (checktype == 2)
            {
                if (this.CCIsEmpty(stateMgr.GetTargetCC()))
                {
                    return false;
                }
                state = stateMgr.GetTargetCC().GetState();
            }

            else if (checktype == 3)
            {
                if (this.CCIsEmpty(stateMgr.GetLeaderCC()))
                {
                    return false;
                }
                state = stateMgr.GetLeaderCC().GetState();
            }

            var limitlist = new List<float>(con.FloatParam);
            limitlist.RemoveAt(0);
            limitlist.RemoveAt(0);
            // Mode 1 passes if any listed state matches; mode 2 passes only if none match. With no
            // listed state or an unknown mode the result is false. A checktype outside 1-3 leaves state at 0.
            foreach (float ns in limitlist)
            {
                if (type == 1)
                {
                    if (state == (int)ns)
                    {
                        return true;
                    }
                }
                else if (type == 2)
                {
                    if (state == (int)ns)
                    {
                        return false;
                    }
                }
            }

            return type == 2 && limitlist.Count > 0;
        }




        private void UseEffectRand(string name)
        {
            if (cmdEffects.ContainsKey(name))
            {
                cmdEffects[name] = false;
            }
        }
        /// <summary>
        /// FloatParam[0] is the chance and FloatParam[1] is how long a roll lasts. Within that
        /// window the stored result is returned; after it, an unused success is kept, otherwise the
        /// check rolls again and starts a new window. Example with 0.3 and 2: a failed roll at 5
        /// fails every check until 7, then rolls again. A success used at 5 is cleared by
        /// UseEffectRand and fails until 7.
        /// </summary>
        private bool CheckEffectRate(AI_Condition con, string name)
        {
            float rate = con.FloatParam[0];
            float cdtime = con.FloatParam[1];             
            if (cmdCdTimes.ContainsKey(name))
            {
                if(cmdCdTimes[name] > mRealTime)
                {
                    if (cmdEffects.ContainsKey(name))
                    {
                        return cmdEffects[name];
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (cmdEffects[name])
                    {
                        return true;
                    }
                }
            }
            
            cmdCdTimes[name] = cdtime + mRealTime;
            // Uses UnityEngine.Random, not the instance's System.Random.
            float randvale = UnityEngine.Random.Range(0.0f, 1.0f);
            cmdEffects[name] = rate > randvale;
            return cmdEffects[name];                   
        }        

        public override void OnBehavior(float delta)
        {
            base.OnBehavior(delta);
            mRealTime = delta;
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            this.ClearCmdCount();
            this.ClearCmdCds();
        }
    }
}
