/*
 * Seek mode that fills in missing roles. With no target it takes what RoleManager.GetNestEnemy
 * returns for the controlled role; with no leader it takes the main role controller from
 * CommandManager. It reports the RoleManager enemy count as targets and zero partners.
 */
using UnityEngine;

namespace Belterio.BattleAIField
{
    public class BabySeekMode : SeekModeType1
    {
        public BabySeekMode() { }

        public override void SelectTarget()
        {
            base.SelectTarget();
            if (stateMgr.GetTargetCC() == null)
            {
                RoleController rctr = RoleManager.Instance.GetNestEnemy(stateMgr.GetSelfCC());
                if (rctr != null)
                {
                    stateMgr.SetTarget(rctr);
                }
            }

            if (stateMgr.GetLeaderCC() == null)
            {
                SelectLeader();
            }            
        }

        /// <summary>
        /// When called directly, this replaces any existing leader whenever a main role controller
        /// exists.
        /// </summary>
        public override void SelectLeader()
        {
            base.SelectLeader();

            RoleController main = CommandManager.GetInstance().GetMainRoleController();
            if (main != null)
            {
                stateMgr.SetLeader(main);
            }
        }

        public override int GetTargetNums()
        {
            return RoleManager.Instance.GetEnemys().Count;
        }
        public override int GetParnterNums()
        {
            return 0;
        }
    }
}
