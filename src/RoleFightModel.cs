/*
 * Fight model for hero units. Init loads the hero config row for heroId, sets attack sounds and
 * registers callbacks for ranged attacks and for skill slots 1 and 2. Unlike the NPC model, it
 * sets no tint, warnings or yz values.
 */
using System;
using UnityEngine;

public class RoleFightModel : IFightModel
{
    private HeroData mData;

    public override void Init()
    {
        base.Init();
        this.mData = ConfigManager.Instance.HeroConfigClass.GetHeroData(this.heroId);
        this.mController.SetSound(this.mData.attacksound1, this.mData.attacksound2, this.mData.attacksound3, this.mData.beattacksound);
        this.mController.SetAttackCallBack(new IntDelegate(this.FarAttackCallBack), new IntDelegate(this.PlaySkillCallBack));
    }

    /// <summary>
    /// Index 1 or 2 selects skillId1 or skillId2. Any other index, or an id of 0, plays nothing.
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
    /// Fires a clone of the remote_effect child as a RemoteMono with a 0.6-second lifetime and no
    /// buff. If the child is missing, nothing happens.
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
            remoteMono.Init(gameObject2, this, this.mData.remote_speed, 0.6f, hittype, 0);
            SceneScriptManager.Reg(remoteMono);
        }
    }
}
