/*
 * Picks targets and leaders for an AI controller. CreatSeekMode chooses a subclass by type string;
 * Init then binds the owner and data and copies the data's ponder interval. OnSeek calls
 * SelectTarget only when the time since startup, minus setStateTimer, has reached that interval.
 * The base versions select nothing and report zero counts.
 */
using UnityEngine;

namespace Belterio.BattleAIField
{
    /// <summary>
    /// Type strings compared by CreatSeekMode; the spelling must match the configured value
    /// exactly.
    /// </summary>
    public class SeekModeTypes
    {
        public const string Solider = "solider";
        public const string Role= "role";
        public const string Baby = "baby";
    }

    public class SeekModeType1 : ISeekMode
    {
        protected AI_SeekMode data;
        protected AIBehaviorContrller stateMgr;
        protected float setStateTimer;
        protected float ponderFrequency = 3f;

        public SeekModeType1() { }

        /// <summary>
        /// Any other type, including "role", gets the base picker, which selects nothing.
        /// </summary>
        public static SeekModeType1 CreatSeekMode(string type, AIBehaviorContrller owner, AI_SeekMode table)
        {
            SeekModeType1 ctr = null;

            if (type == SeekModeTypes.Solider)
            {
                ctr = new SoliderSeekMode();
            }
            else if (type == SeekModeTypes.Baby)
            {
                ctr = new BabySeekMode();
            }
            else
            {
                ctr = new SeekModeType1();
            }

            ctr.Init(owner, table);
            return ctr;
        }

        public void Init(AIBehaviorContrller _owner, AI_SeekMode _data)
        {
            this.stateMgr = _owner;
            this.data = _data;
            this.ponderFrequency = _data.ponderFrequency;
        }
        public void OnSeek(float delta)
        {
            // Reads Time.realtimeSinceStartup directly, unlike ActionType1, which uses the time
            // passed to it.
            if (Time.realtimeSinceStartup - setStateTimer >= ponderFrequency)
            {
                SelectTarget();
            }
        }

        public virtual void SelectTarget()
        {

        }

        public virtual void SelectLeader()
        {

        }

        public virtual int GetTargetNums() { return 0; }

        public virtual int GetParnterNums() { return 0; }

        public void OnDestroy()
        {
            this.data = null;
            this.stateMgr = null;
        }
    }
}
