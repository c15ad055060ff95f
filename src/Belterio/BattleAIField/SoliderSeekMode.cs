/*
 * Seek mode for the type "solider". When no target is set, it targets the main role controller
 * from CommandManager if one exists. Leader selection adds nothing to the base, it reports no
 * targets, and it reports the RoleManager enemy count as partners.
 */
using UnityEngine;

namespace Belterio.BattleAIField
{
    public class SoliderSeekMode : SeekModeType1
    {
        public SoliderSeekMode() { }

        public override void SelectTarget()
        {
            base.SelectTarget();
            // An existing target is kept; only a missing one is replaced.
            if (stateMgr.GetTargetCC() == null)
            {
                RoleController rctr = CommandManager.GetInstance().GetMainRoleController();
                if (rctr != null)
                {
                    stateMgr.SetTarget(rctr);                        
                }
            }
        }


        private void CheckHpTarget()
        {
            if (stateMgr.GetSelfCC().GetHpDegree() <= 0.5f)
            {
                IFightModel b = FightManager.GetInstance().GetBaby();
                IFightModel r = FightManager.GetInstance().GetMainHero();
                if (b != null && r != null)
                {
                    float bd = Vector3.Distance(b.GetModel().transform.localPosition, stateMgr.GetSelfCC().transform.localPosition);
                }
            }
        }

        public override void SelectLeader()
        {
            base.SelectLeader();
        }

        public override int GetTargetNums()
        {
            return 0;
        }
        public override int GetParnterNums()
        {
            return RoleManager.Instance.GetEnemys().Count;
        }
    }
}
