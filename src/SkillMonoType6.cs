/*
 * A short summoning skill. State 0 spawns an effect at the attacker's starting position and plays
 * sound and animation. Once mFrameDic[0] passes, it copies every enemy id listed in hurtparam,
 * placing each copy relative to the main role, and moves to state 1. State 1 hands the behaviour
 * to FightSkillManager for removal on the next active frame. This class deals no damage of its
 * own.
 */
using UnityEngine;


public class SkillMonoType6 : ISkillMono
{
    int state = -1;
    bool mAttackPlayed = false;
    GameObject mEffect;

    bool mAttackEffectPlayed = false;

    bool mShakePlayed = false;
    bool mHurtPlayed = false;

    Vector3 mStartPos;
    int mCamp;
    int mAttack;
    float mShakeTime = 0;
    Vector3 mForward = Vector3.zero;
    //伤害时间
    float mHpTime = 0;
    AttackFlyData flydata;
    /// <summary>
    /// Underscore-separated enemy ids taken from hurtparam; one copy is made per id.
    /// </summary>
    string copyEnemys = string.Empty;
    public SkillMonoType6()
    {

    }

    public override void Init(SkillData data, IFightModel model)
    {
        base.Init(data, model);
        mCamp = mAttackModel.camp;
        mAttack = model.attack;

        state = 0;
        time = 0;

        mShakeTime = 0;
        copyEnemys = mSkillData.hurtparam;

        if (model.mModel != null)
        {
            mForward = model.mModel.transform.forward;
        }

        // Captured once in Init, so the effect appears where the attacker stood when the skill was
        // cast.
        mStartPos = mAttackModel.GetPosition();
    }

    public override void Update()
    {
        base.Update();
        if (state == -1 || IHelp.GetGamePause())
        {
            return;
        }

        mShakeTime += Time.deltaTime;
        mHpTime += Time.deltaTime;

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
                    // The state is switched before the early returns below, so a missing attacker
                    // or main role skips the copies but still ends the skill on the next frame.
                    state = 1;
                    time = 0;


                    if (mAttackModel == null || mAttackModel.mModel == null)
                    {
                        return;
                    }

                    if (copyEnemys != string.Empty)
                    {
                        string[] enems = copyEnemys.Split('_');
                        IFightModel mainmodel = FightManager.GetInstance().GetMainRole();

                        // Works in local positions: the copy's x is 1.5 times the attacker's x
                        // offset from the main role, and its y and z are the main role's. For
                        // example, attacker x 4 and main role x 1 give an offset of 3 and a copy x
                        // of 4.5.
                        Vector3 v3 = mAttackModel.mModel.transform.localPosition;
                        Vector3 offVect3 = Vector3.zero;

                        if (mainmodel != null && mainmodel.mModel != null)
                        {
                            offVect3 = v3 - mainmodel.mModel.transform.localPosition;
                            v3 = mainmodel.mModel.transform.localPosition;
                        }
                        else
                        {
                            return;
                        }

                        // Every copy gets the same position, since nothing in the loop depends on
                        // i. Each id is read with int.Parse, so a non-numeric id throws.
                        for (int i = 0; i < enems.Length; i++)
                        {
                            float startZ = v3.y;
                            float startx = offVect3.x * 1.5f;
                            Vector3 offpos = new Vector3(startx, startZ, v3.z);
                            FightManager.GetInstance().CopyEnemy(int.Parse(enems[i]), offpos);
                        }
                    }
                }
            }

        }
        else if (state == 1)
        {
            // State 1 does no waiting; it ends the skill on the first active frame after the
            // copies are made.
            state = -1;
            time = 0;
            FightSkillManager.GetInstance().DestroyBehavior(this);
        }
    }

    public override void OnDestroy()
    {
        // Releases the attacker and skill data and destroys the effect if this instance still
        // holds it.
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
