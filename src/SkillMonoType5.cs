/*
 * A skill behaviour driven by per-frame Update calls after Init. State 0 spawns the main effect
 * and plays sound and animation. State 1 dashes the attacker forward with iTween. State 2 attaches
 * a second effect to the attacker. Each of these states waits for its mFrameDic entry before
 * moving on, and state 3 hands the behaviour to FightSkillManager for removal. Independently of
 * the state, timed hurt entries from GetHpFrame damage enemies inside a box range, and the skill's
 * buff is created after the last entry fires.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;


public class SkillMonoType5 : ISkillMono
{
    bool mState0Played = false;
    GameObject mEffect;
    GameObject mEffect_1;
    bool mState1Played = false;
    bool mState2Played = false;
    bool mShakePlayed = false;
    int mCamp;
    int mAttack;
    /// <summary>
    /// Queue of "time_per_type" strings, consumed from the front as their times pass.
    /// </summary>
    List<string> mHurtParam;
    Vector3 mStartForward;
    float mShakeTime = 0;
    //伤害时间
    float mHpTime = 0;
    AttackFlyData flydata;

    Vector3 mStartPos;
    float x1, x2;

    float z;
    float forward;

    /// <summary>
    /// -1 means not started or finished; Update does nothing in that state.
    /// </summary>
    int state = -1;

    float mForwardDistance;

    Vector3 mForward = Vector3.zero;

    float mForwardTime = 0.1f;
    public SkillMonoType5()
    {

    }

    public override void Init(SkillData data, IFightModel model)
    {
        base.Init(data, model);
        mCamp = mAttackModel.camp;
        mAttack = model.attack;

        mStartForward = model.GetModel().transform.forward;

        if (model.mModel != null)
        {
            mForward = model.mModel.transform.forward;
        }

        state = 0;
        time = 0;

        mShakeTime = 0;

        mHurtParam = GetHpFrame();

        // hurtdistance must hold five underscore-separated floats: the start offset along the
        // facing, then the forward, x1, x2 and z values passed to InSkillRange. For example,
        // "1_2_0.5_0.5_3" places the effect 1 unit ahead. Fewer fields throw, and invariant
        // culture keeps '.' as the decimal point whatever the device locale is.
        string[] distance = mSkillData.hurtdistance.Split('_');

        forward = float.Parse(distance[1], CultureInfo.InvariantCulture);
        x1 = float.Parse(distance[2], CultureInfo.InvariantCulture);
        x2 = float.Parse(distance[3], CultureInfo.InvariantCulture);
        z = float.Parse(distance[4], CultureInfo.InvariantCulture);

        // mForward stays zero when mModel was null, so in that case the start point is the
        // attacker's own position.
        mStartPos = mAttackModel.GetPosition() + mForward * float.Parse(distance[0], CultureInfo.InvariantCulture);

        // param is "time_distance". For example, "0.2_3" dashes the attacker 3 units in 0.2
        // seconds during state 1.
        mForwardTime = float.Parse(data.param.Split('_')[0], CultureInfo.InvariantCulture);

        mForwardDistance = float.Parse(data.param.Split('_')[1], CultureInfo.InvariantCulture);
    }

    public override void Update()
    {
        base.Update();
        // Returning before the timers add deltaTime freezes both hurt timing and state progress
        // while the game is paused.
        if (state == -1 || IHelp.GetGamePause())
        {
            return;
        }

        mShakeTime += Time.deltaTime;
        mHpTime += Time.deltaTime;

        // Only the front entry is checked, so at most one hurt entry fires per frame, and entries
        // must be listed in ascending time or later ones wait behind an earlier one.
        if (mHurtParam.Count > 0)
        {
            string[] str = mHurtParam[0].Split('_');
            float itime = float.Parse(str[0], CultureInfo.InvariantCulture);
            int per = int.Parse(str[1]);
            int type = int.Parse(str[2]);
            if (mHpTime >= itime)
            {
                mHurtParam.RemoveAt(0);

                List<IFightModel> enemylist = GetOtherCamps(mCamp);
                if (enemylist != null)
                {
                    AttackFlyData flydata = AttackFlyData.CreateAttackFlyData(type);

                    for (int i = 0; i < enemylist.Count; i++)
                    {
                        if (enemylist[i] != null && enemylist[i].mModel != null)
                        {
                            // The range is measured from the attacker's current transform, which
                            // moves during the state 1 dash, not from mStartPos.
                            if (enemylist[i].CanBeHurt() && InSkillRange(forward, x1, x2, z, mAttackModel.mModel.transform, enemylist[i].mModel.transform))
                            {
                                // Damage is negative and uses attack plus the entry's per. For
                                // example, a GetSkillHurt result of 200 against hurtmiss 25 gives
                                // 200 × 75 / 100 = 150, so hurt is -150.
                                int hurt = 0 - Mathf.FloorToInt(LTool.GetSkillHurt(mAttack + per, mSkillData.per) * (100 - enemylist[i].hurtmiss) / 100);

                                enemylist[i].SetDamageAction(mAttackModelPosion, hurt, false, false, flydata);
                            }
                        }
                    }
                }


                // The buff is created once, right after the final entry fires. If GetHpFrame
                // returned no entries, no buff is ever created.
                if (mHurtParam.Count == 0)
                {
                    if (mSkillData.buffid != 0)
                    {
                        if (mAttackModel != null && mAttackModel.mModel != null)
                        {
                            IBuffBase.CreateBuff(mSkillData.buffid, mAttack, mAttackModel, mAttackModel.mModel.transform.position);
                        }
                    }
                }
            }
        }

        if (state == 0)
        {
            // The first frame of each state only does its setup; the wait against mFrameDic starts
            // on later frames, and time is reset on every transition.
            if (!mState0Played)
            {
                mState0Played = true;


                if (mSkillData.effect != string.Empty)
                {
                    string path = mSkillData.effect;
                    string abpath = ComTool.GetABNameByPath(path);

                    Object res = IResManager.Instance.GetRes(path, abpath);
                    mEffect = GameObjectTool.Instantiate(res) as GameObject;

                    // With no effectparent, the effect is placed in the fight container at
                    // mStartPos with the attacker's rotation. Otherwise it is attached to the
                    // named child of the attacker at zero local offset.
                    if (mSkillData.effectparent == string.Empty)
                    {
                        mEffect.transform.parent = FightManager.GetInstance().GetContainer();
                        mEffect.transform.position = mStartPos;

                        if (mAttackModel != null)
                        {
                            mEffect.transform.localRotation = mAttackModel.GetModel().transform.localRotation;
                        }
                    }
                    else
                    {
                        if (mAttackModel != null)
                        {
                            mEffect.transform.parent = mAttackModel.mModel.transform.FindChild(mSkillData.effectparent);

                            mEffect.transform.localPosition = Vector3.zero;
                            mEffect.transform.localRotation = Quaternion.identity;
                        }
                    }

                    DelayEffectMono mono1 = new DelayEffectMono();
                    mono1.Init(5, mEffect);
                    FightSkillManager.GetInstance().AddDelayEffect(mono1);

                }

                if (mSkillData.sound != string.Empty)
                {
                    FightSoundManager.Instance.PlaySound(mSkillData.sound);
                }

                if (mSkillData.playanim != 0)
                {
                    mAttackModel.PlaySkill(mSkillData.playanim);

                    // skillsound plays only for PLAYER or LUO attackers, and only when an
                    // animation was played.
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
                }
            }

        }
        else if (state == 1)
        {
            if (!mState1Played)
            {
                mState1Played = true;

                if (mAttackModel != null)
                {
                    // The dash target is computed once from the facing at the moment state 1
                    // starts, so later turning does not change it.
                    Vector3 v3 = mAttackModel.mModel.transform.forward * mForwardDistance + mAttackModel.mModel.transform.position;
                    iTween.MoveTo(mAttackModel.mModel,
                       iTween.Hash("time", mForwardTime,
                       "position", v3,
                       "easeType", "easeInOutCirc")
                       );
                }
            }
            else
            {
                if (time >= mFrameDic[1])
                {
                    state = 2;
                    time = 0;
                }
            }
        }
        else if (state == 2)
        {
            if (!mState2Played)
            {
                mState2Played = true;

                if (mSkillData.effect_1 != string.Empty && mAttackModel != null)
                {
                    string path = mSkillData.effect_1;
                    string abpath = ComTool.GetABNameByPath(path);

                    Object res = IResManager.Instance.GetRes(path, abpath);
                    mEffect_1 = GameObjectTool.Instantiate(res) as GameObject;

                    // The second effect follows the attacker because it is parented to the
                    // attacker's model, unlike the world-placed main effect.
                    mEffect_1.transform.parent = mAttackModel.mModel.transform;
                    mEffect_1.transform.localPosition = Vector3.zero;
                    mEffect_1.transform.localRotation = Quaternion.identity;

                    DelayEffectMono mono1 = new DelayEffectMono();
                    mono1.Init(5, mEffect_1);
                    FightSkillManager.GetInstance().AddDelayEffect(mono1);
                }
            }
            else
            {
                if (time >= mFrameDic[2])
                {
                    state = 3;
                    time = 0;
                }
            }
        }
        else if (state == 3)
        {
            // State 3 ends on its first frame; setting state to -1 first stops any further Update
            // work on this instance.
            state = -1;
            time = 0;
            FightSkillManager.GetInstance().DestroyBehavior(this);
        }
    }

    public override void OnDestroy()
    {
        // Clears the references and destroys either effect still held, so effects spawned by this
        // skill do not outlive it through these fields.
        base.OnDestroy();

        mAttackModel = null;
        mSkillData = null;

        if (mEffect != null)
        {
            GameObjectTool.Destroy(mEffect);
            mEffect = null;
        }

        if (mEffect_1 != null)
        {
            GameObjectTool.Destroy(mEffect_1);
            mEffect_1 = null;
        }
    }
}
