/*
 * Fight model for NPC units. Init reads the NPC config row for heroId and pushes into the
 * controller its sounds, HSV tint, attack distance, skill ids and warning flags. It also copies
 * the yz values. It hooks three callbacks: ranged hits go to FarAttackCallBack, skill slots to
 * PlaySkillCallBack, and warnings from the RoleAction component to PlayWarningCallBack. Slots are
 * numbered 1 and 2 and map to skillId1 and skillId2, where an id of 0 means the slot is empty.
 * Skills can call SetCrazy to speed the unit up, and SetDamageAction tells mBoomAi about a hit
 * before the base handling runs.
 */
using System;
using UnityEngine;

public class NpcFightModel : IFightModel
{
    /// <summary>
    /// When this is null, SetDamageAction skips the notification.
    /// </summary>
    private BoomAI mBoomAi;

    private NpcData mData;

    public override void Init()
    {
        base.Init();
        this.mData = ConfigManager.Instance.NpcConfigClass.GetNpcData(this.heroId);
        this.mController.SetSound(this.mData.attacksound1, this.mData.attacksound2, this.mData.attacksound3, this.mData.beattacksound);
        this.mController.SetHSV(this.mData.h, this.mData.s, this.mData.v);
        this.mController.SetAttackDistance(this.mData.attackDistance);
        this.mController.SetAttackCallBack(new IntDelegate(this.FarAttackCallBack), new IntDelegate(this.PlaySkillCallBack));
        this.maxYZ = this.mData.yz_max;
        this.currentYZ = this.mData.yz_max;
        this.delYZ = this.mData.yz_del;
        this.timerYZ = this.mData.yz_timer;
        this.timerYZ_Add = this.mData.yz_timer_add;
        // The controller's YZ mode is switched on only for bosses whose yz_max is positive.
        if (this.mData.isBoss == 1 && this.mData.yz_max > 0)
        {
            this.mController.SetYZ(true);
        }
        RoleAction component = this.mModel.GetComponent<RoleAction>();
        component.SetWarningCallBack(new IntDelegate(this.PlayWarningCallBack));
        int skillId = 0;
        int skillId2 = 0;
        bool warning = false;
        bool warning2 = false;
        // A warning is flagged only when the skill row has a non-empty warning string. A missing
        // row for slot 1 is logged, but its id is still passed on.
        if (this.mData.skillId1 != 0)
        {
            SkillData skillData = ConfigManager.Instance.SkillConfigClass.GetSkillData(this.mData.skillId1);
            if (skillData == null)
            {
                UnityEngine.Debug.Log("skill data is null :" + this.mData.skillId1 + " heroId :" + this.heroId);
            }
            skillId = this.mData.skillId1;
            if (skillData != null && skillData.warning != string.Empty)
            {
                warning = true;
            }
        }
        // A missing row for slot 2 is not logged. Its id is still passed on, with warning left
        // false.
        if (this.mData.skillId2 != 0)
        {
            SkillData skillData2 = ConfigManager.Instance.SkillConfigClass.GetSkillData(this.mData.skillId2);
            skillId2 = this.mData.skillId2;
            if (skillData2 != null && skillData2.warning != string.Empty)
            {
                warning2 = true;
            }
        }
        this.mController.SetSkills(skillId, skillId2, warning, warning2, this.mData.warning_time);
    }

    /// <summary>
    /// Shows the crazy visual and doubles the AI time scale. Each step runs only if its object
    /// exists.
    /// </summary>
    public void SetCrazy()
    {
        if (this.mModel != null)
        {
            this.mModel.GetComponent<RoleAction>().ShowCrazy();
        }
        if (this.mAIAgent != null)
        {
            this.mAIAgent.SetTimeScale(2f);
        }
    }

    public int GetAddMp()
    {
        return this.mData.mp;
    }

    /// <summary>
    /// Any index other than 1 or 2 leaves skillId at 0, so no effect plays. The warning effect is
    /// placed at the model and parented to it for warning_time.
    /// </summary>
    private void PlayWarningCallBack(int index)
    {
        int skillId = 0;
        if (index == 1)
        {
            skillId = this.mData.skillId1;
        }
        else if (index == 2)
        {
            skillId = this.mData.skillId2;
        }
        UnityEngine.Debug.LogError("PlayWarningCallBack:" + index + "   " + skillId);
        if (skillId != 0)
        {
            SkillData skillData = ConfigManager.Instance.SkillConfigClass.GetSkillData(skillId);
            FightSkillManager.GetInstance().PlayEffect(this.mModel.transform.position, this.mModel.transform, skillData.warning, this.mData.warning_time);
        }
    }

    /// <summary>
    /// Starts the slot's skill behaviour with this model as the caster. An unknown index or an
    /// empty slot does nothing.
    /// </summary>
    private void PlaySkillCallBack(int index)
    {
        int skillid = 0;
        if (index == 1)
        {
            skillid = this.mData.skillId1;
        }
        else if (index == 2)
        {
            skillid = this.mData.skillId2;
        }
        if (skillid != 0)
        {
            FightSkillManager.GetInstance().PlayBehavior(skillid, this);
        }
    }

    /// <summary>
    /// Clones the model's child named remote_effect as a sibling with the same local pose. It wraps
    /// the clone in a RemoteMono with a 1-second lifetime and the NPC's buff_id, then registers it
    /// so its Update runs. With no such child, nothing is fired.
    /// </summary>
    private void FarAttackCallBack(int hittype)
    {
        if (this.mModel.transform.FindChild("remote_effect") != null)
        {
            GameObject gameObject = this.mModel.transform.FindChild("remote_effect").gameObject;
            GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(gameObject);
            gameObject2.SetActive(true);
            gameObject2.transform.parent = this.mModel.transform.parent;
            gameObject2.transform.localPosition = this.mModel.transform.localPosition;
            gameObject2.transform.localRotation = this.mModel.transform.localRotation;
            RemoteMono remoteMono = new RemoteMono();
            remoteMono.ClassName = "RemoteMono";
            remoteMono.Init(gameObject2, this, this.mData.remote_speed, 1f, hittype, this.mData.buff_id);
            SceneScriptManager.Reg(remoteMono);
        }
    }

    /// <summary>
    /// The boom AI hears about the hit before base damage is applied.
    /// </summary>
    public override void SetDamageAction(Vector3 f, int hp, bool _bloom, bool beattackeffect, AttackFlyData _flydata)
    {
        if (this.mBoomAi != null)
        {
            this.mBoomAi.SetDamage();
        }
        base.SetDamageAction(f, hp, _bloom, beattackeffect, _flydata);
    }

    public override void Destroy()
    {
        this.mBoomAi = null;
        base.Destroy();
    }
}
