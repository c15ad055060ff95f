/*
 * Drives a self-destructing NPC in a fight. Init reads the NPC's config and applies its sounds,
 * colour and attack range to the controller. It also finds an optional explosion child object and
 * gives BoomCallBack, with the configured boom time, to a BoomAI component on the model. When
 * BoomAI fires the callback, the model either plays its configured skill, or damages the main role
 * and baby within 4.5 units, adds an optional buff and plays the blast effect and sound. It then
 * destroys itself. Damage this model takes is reported to BoomAI before the base class handles it.
 */
using UnityEngine;

public class BoomFightModel : IFightModel
{
    //专用ai，管理自爆的判定时机
    private BoomAI mBoomAi;

    private GameObject mEffect;			//爆炸特效

    private NpcData mData;

    public override void Init()
    {
        base.Init();
        // mData has to be loaded before the controller calls below, because each of them reads
        // from it.
        mData = ConfigManager.Instance.NpcConfigClass.GetNpcData(this.heroId);

        mController.SetSound(this.mData.attacksound1, this.mData.attacksound2, this.mData.attacksound3, this.mData.beattacksound);

        mController.SetHSV(this.mData.h, this.mData.s, this.mData.v);
        mController.SetAttackDistance(this.mData.attackDistance);
        // BoomAI and the boom_effect child are both optional. Without BoomAI no callback is
        // registered, so this model never explodes through BoomCallBack.
        mBoomAi = mModel.GetComponent<BoomAI>();
        //爆炸特效
        Transform _effectTrans = mModel.transform.FindChild("boom_effect");
        if (_effectTrans != null)
        {
            mEffect = _effectTrans.gameObject;
        }
        if (mBoomAi != null)
        {
            mBoomAi.SetCallBack(BoomCallBack, this.mData.boomtime);
        }
    }

    void BoomCallBack()
    {
        // Guards against the timer firing after the model object has already been released.
        if (mModel == null)
        {
            return;
        }

        IFightModel _mainModel = FightManager.GetInstance().GetMainRole();

        IFightModel _babyModel = FightManager.GetInstance().GetBaby();

        //主角null或者造成伤害的模型null, maybe half time death
        if ((_mainModel == null || _mainModel.GetModel() == null))
        {
            // Returns without calling Destroy, so the bomber stays in the scene when there is no
            // main role to hit.
            return;
        }
        // The value is negative because SetDamageAction takes a change in hp. For example, attack
        // 2.3 gives 15 * 2.3 = 34.5, floored to 34, so the change is -34.
        int _damage = 0 - Mathf.FloorToInt(15 * this.attack);

        //此时播放技能
        if (mData.skillId2 != 0)
        {
            FightSkillManager.GetInstance().PlayBehavior(mData.skillId2, this);
        }
        else
        {
            if (_mainModel != null)
            {
                float _distance = Vector3.Distance(_mainModel.GetModel().transform.position, mModel.transform.position);
                // The check is strict, so a target exactly 4.5 units away takes no damage. The
                // baby below uses the same radius.
                if (_distance < 4.5f)
                {
                    AttackFlyData _attackFly = mController.GetCurrentAttackFlyData(1);
                    _mainModel.SetDamageAction(mModel.transform.position, _damage, false, false, _attackFly);
                    if (mData.buff_id != 0)
                    {
                        IBuffBase.CreateBuff(mData.buff_id, 0, _mainModel, _mainModel.GetModel().transform.position);
                    }
                }
            }

            // The baby is optional and is checked on its own, so it can be hit whether or not the
            // main role was in range.
            if (_babyModel != null && _babyModel.GetModel() != null)
            {
                float _distance = Vector3.Distance(_babyModel.GetModel().transform.position, mModel.transform.position);
                if (_distance < 4.5f)
                {
                    AttackFlyData _attackFly = mController.GetCurrentAttackFlyData(1);
                    _babyModel.SetDamageAction(mModel.transform.position, _damage, false, false, _attackFly);
                    //自爆伤害后的受击 buff
                    if (mData.buff_id != 0)
                    {
                        IBuffBase.CreateBuff(mData.buff_id, 0, _babyModel, _babyModel.GetModel().transform.position);
                    }
                }
            }

            // The effect and the boom sound play only when the boom_effect child was found in
            // Init.
            if (mEffect != null)
            {
                FightSkillManager.GetInstance().PlayBoomEffect(mEffect, mModel.transform.position);
                FightSoundManager.Instance.PlaySound(FightSoundPaths.SoundBoomPath);
            }
        }

        // Runs after either branch, so the model is removed once it has exploded or played its
        // skill.
        Destroy();
    }

    //自爆怪死亡可加魔法值
    public int GetAddMp()
    {
        // Reads mData, so Init must have run first.
        return mData.mp;
    }

    //覆盖基类函数
    public override void SetDamageAction(Vector3 f, int hp, bool _bloom, bool beattackeffect, AttackFlyData _flydata)
    {
        if (mBoomAi != null)
        {
            // BoomAI is told about the hit before the base class applies it.
            mBoomAi.SetDamage();
        }
        base.SetDamageAction(f, hp, _bloom, beattackeffect, _flydata);
    }

    public override void Destroy()
    {
        // The references are dropped before base.Destroy releases the model itself.
        mBoomAi = null;
        mEffect = null;
        base.Destroy();
    }
}
