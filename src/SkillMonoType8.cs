/*
 * A summoning area skill. Init snapshots the caster's position and stats. Update fires timed hurt
 * entries against enemies within a radius of that snapshot position. State 0 spawns an effect and
 * sound, then after mFrameDic[0] creates scaled copies of an enemy at random spots around the cast
 * point. State 1 waits mFrameDic[1] before handing the behaviour to FightSkillManager for removal.
 * Init must run before Update, since it builds the hurt queue and reads the caster's model.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;


public class SkillMonoType8 : ISkillMono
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
    string copyEnemys = string.Empty;

    /// <summary>
    /// Queue of "time_per_type" strings; only the front entry is checked each frame, so at most one
    /// fires per frame.
    /// </summary>
    List<string> mHurtParam;
    float distance;
    public SkillMonoType8()
    {

    }

    /// <summary>
    /// Snapshot taken in Init, so changes to the caster's stats after casting do not affect the
    /// copies.
    /// </summary>
    int hp;
    int att;
    int def;
    int crit;

    public override void Init(SkillData data, IFightModel model)
    {
        base.Init(data, model);
        mCamp = mAttackModel.camp;
        mAttack = model.attack;

        state = 0;
        time = 0;

        mShakeTime = 0;
        copyEnemys = mSkillData.hurtparam;

        mHurtParam = GetHpFrame();
        // hurtdistance here is a single float radius, not the underscore list used by other
        // skills.
        distance = float.Parse(mSkillData.hurtdistance, CultureInfo.InvariantCulture);
        mStartPos = model.mModel.transform.position;
        // One AttackFlyData of type 1 is shared by every hit. The type field of each hurt entry is
        // parsed but not used for this.
        flydata = AttackFlyData.CreateAttackFlyData(1);

        hp = model.maxHp;
        att = model.attack;
        def = model.def;
        crit = model.crit;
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
                    for (int i = 0; i < enemylist.Count; i++)
                    {
                        // Distance is taken from the cast position, not the caster's current one,
                        // and an enemy exactly at the radius is hit.
                        if (enemylist[i] != null && enemylist[i].mModel != null && enemylist[i].CanBeHurt() && Vector3.Distance(mStartPos, enemylist[i].mModel.transform.position) <= distance)
                        {
                            // Damage comes from the entry's per alone, without the caster's
                            // attack. For example, a GetSkillHurt result of 100 against hurtmiss
                            // 40 gives hurt -60.
                            int hurt = 0 - Mathf.FloorToInt(LTool.GetSkillHurt(per, mSkillData.per) * (100 - enemylist[i].hurtmiss) / 100);

                            enemylist[i].SetDamageAction(mStartPos, hurt, false, false, flydata);
                        }
                    }
                }
            }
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
                    mEffect.transform.localRotation = Quaternion.identity;

                    DelayEffectMono mono1 = new DelayEffectMono();
                    mono1.Init(8, mEffect);
                    FightSkillManager.GetInstance().AddDelayEffect(mono1);
                }

                if (mSkillData.sound != string.Empty)
                {
                    FightSoundManager.Instance.PlaySound(mSkillData.sound);
                }
            }
            else
            {
                if (time >= mFrameDic[0])
                {
                    state = 1;
                    time = 0;

                    if (copyEnemys != string.Empty)
                    {
                        // hurtparam is "id_count_hpScale_attackScale_defScale_critScale". For
                        // example, "1001_3_0.5_0.5_1_0" with caster hp 1000 and attack 200 spawns
                        // 3 copies with hp 500, attack 100, the caster's def and crit 0.
                        string[] enems = copyEnemys.Split('_');

                        int enemyid = int.Parse(enems[0]);
                        int count = int.Parse(enems[1]);
                        int newHp = Mathf.FloorToInt(float.Parse(enems[2], CultureInfo.InvariantCulture) * hp);
                        int newAttack = Mathf.FloorToInt(float.Parse(enems[3], CultureInfo.InvariantCulture) * att);
                        int newDef = Mathf.FloorToInt(float.Parse(enems[4], CultureInfo.InvariantCulture) * def);
                        int newCrit = Mathf.FloorToInt(float.Parse(enems[5], CultureInfo.InvariantCulture) * crit);

                        for (int i = 0; i < count; i++)
                        {
                            float startZ = 0.2f;
                            // Each copy lands at a random x and z within ±5 of the cast point, 0.2
                            // above it, so copies can overlap.
                            float x = Random.Range(-5f, 5f);
                            float y = Random.Range(-5f, 5f);

                            Vector3 vector = mStartPos + new Vector3(x, startZ, y);
                            FightManager.GetInstance().CopyEnemy(enemyid, vector, newHp, newAttack, newDef, newCrit);
                        }
                    }
                }
            }

        }
        else if (state == 1)
        {
            // Unlike the other states, state 1 waits for mFrameDic[1] before ending, so mFrameDic
            // needs at least two entries.
            if (time >= mFrameDic[1])
            {
                state = -1;
                time = 0;
                FightSkillManager.GetInstance().DestroyBehavior(this);
            }
        }
    }

    public override void OnDestroy()
    {
        // Releases the caster and skill data and destroys the effect if this instance still holds
        // it.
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
