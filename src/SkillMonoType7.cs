/*
 * A self-buff skill. State 0 spawns an effect at the caster's starting position and plays sound
 * and animation. After mFrameDic[0], it creates the skill's buff on the caster and sets the
 * caster's rage from the buff's configured parameters. State 1 then hands the behaviour to
 * FightSkillManager for removal on the next active frame. No enemies are looked up or damaged
 * here.
 */
using UnityEngine;
using System.Globalization;


public class SkillMonoType7 : ISkillMono
{
    int state = -1;
    bool mAttackPlayed = false;
    GameObject mEffect;
    bool mAttackEffectPlayed = false;
    Vector3 mStartPos;
    public SkillMonoType7()
    {

    }

    public override void Init(SkillData data, IFightModel model)
    {
        base.Init(data, model);

        state = 0;
        time = 0;
        string[] distance = mSkillData.hurtdistance.Split('_');
        // Captured once in Init, so the effect is placed where the caster stood at cast time even
        // if the caster moves.
        mStartPos = mAttackModel.GetPosition();
    }

    public override void Update()
    {
        base.Update();
        if (state == -1 || IHelp.GetGamePause())
        {
            return;
        }

        if (state == 0)
        {
            if (!mAttackPlayed)
            {
                mAttackPlayed = true;
                if (mSkillData.effect != string.Empty)
                {
                    string path = mSkillData.effect;
                    string abpath = ComTool.GetABNameByPath(path);

                    Object res = IResManager.Instance.GetRes(path, abpath);
                    mEffect = GameObjectTool.Instantiate(res) as GameObject;
                    mEffect.transform.parent = FightManager.GetInstance().GetContainer();
                    mEffect.transform.position = mStartPos;

                    if (mAttackModel != null)
                    {
                        // The effect takes the caster's local rotation so it faces the same way as
                        // the caster.
                        mEffect.transform.localRotation = mAttackModel.GetModel().transform.localRotation;
                    }
                    DelayEffectMono mono1 = new DelayEffectMono();
                    mono1.Init(8, mEffect);
                    FightSkillManager.GetInstance().AddDelayEffect(mono1);
                }

                if (mSkillData.sound != string.Empty)
                {
                    FightSoundManager.Instance.PlaySound(mSkillData.sound);
                }

                if (mSkillData.playanim != 0)
                {
                    mAttackModel.PlaySkill(mSkillData.playanim);

                    if (mAttackModel.type == EntityType.PLAYER || mAttackModel.type == EntityType.LUO)
                    {
                        if (mSkillData.skillsound != string.Empty)
                        {
                            FightSoundManager.Instance.PlaySound(mSkillData.skillsound);
                        }
                    }
                }
            }
            else
            {
                if (time >= mFrameDic[0])
                {
                    state = 1;
                    time = 0;
                    // The buff and rage both need a non-zero buffid and a live caster model;
                    // without them, the skill just ends.
                    if (mSkillData.buffid != 0 && mAttackModel != null && mAttackModel.mModel != null)
                    {
                        // The buff is created with 0 as the attack argument, unlike the damage
                        // skills, which pass the caster's attack.
                        IBuffBase.CreateBuff(mSkillData.buffid, 0, mAttackModel, mAttackModel.mModel.transform.position);

                        //this buff
                        BuffData bufff = ConfigManager.Instance.BuffConfigClass.GetBuffData(this.mSkillData.buffid);
                        string s_buffparam = bufff.param;
                        // The buff param is comma-separated, and its third field is read as a
                        // float; a param whose third field is 30 sets rage to 30. Fewer than three
                        // fields throw, and a caster model without a RoleAction component throws
                        // on the next call.
                        float heal = float.Parse(s_buffparam.Split(',')[2], CultureInfo.InvariantCulture);

                        mAttackModel.mModel.GetComponent<RoleAction>().SetRage(heal);
                    }
                }
            }

        }
        else if (state == 1)
        {
            // State 1 ends the skill on its first active frame; there is no second wait.
            state = -1;
            time = 0;
            FightSkillManager.GetInstance().DestroyBehavior(this);
        }
    }

    public override void OnDestroy()
    {
        // Releases the caster and skill data and destroys the effect if it is still referenced.
        base.OnDestroy();
        mAttackModel = null;
        mSkillData = null;

        if (mEffect != null)
        {
            GameObjectTool.Destroy(mEffect);
            mEffect = null;
        }
    }
}
