/*
 * A support skill. It starts up like SkillMonoType0, spawning the effect, sound and animation on
 * the first active frame, but it has no hurt schedule. Once mFrameDic[0] seconds pass, the integer
 * in hurtparam decides what happens. 0 buffs the caster's own camp as GetMyCamps defines it, and 1
 * buffs only the caster. 2 puts an NPC caster into crazy mode. The next frame, FightSkillManager
 * is asked to destroy the behaviour.
 */
using System;
using System.Globalization;
using UnityEngine;

public class SkillMonoType1 : ISkillMono
{
    private int state = -1;

    private bool mAttackPlayed;

    private GameObject mEffect;

    private bool mAttackEffectPlayed;

    private bool mShakePlayed;

    private bool mHurtPlayed;

    private Vector3 mStartPos;

    private int mCamp;

    private int mAttack;

    private float mShakeTime;

    private float mHpTime;

    private Vector3 mForward = Vector3.zero;

    private AttackFlyData flydata;

    /// <summary>
    /// A non-numeric hurtparam throws while Init is running.
    /// </summary>
    private int mParam;

    public override void Init(SkillData data, IFightModel model)
    {
        base.Init(data, model);
        this.mCamp = this.mAttackModel.camp;
        this.mAttack = model.attack;
        this.state = 0;
        base.time = 0f;
        this.mShakeTime = 0f;
        string[] array = this.mSkillData.hurtdistance.Split(new char[]
        {
            '_'
        });
        if (model.mModel != null)
        {
            this.mForward = model.mModel.transform.forward;
        }
        // Only the first field of hurtdistance is used here, as the start offset.
        this.mStartPos = this.mAttackModel.GetPosition() + this.mForward * float.Parse(array[0], CultureInfo.InvariantCulture);
        this.mParam = int.Parse(data.hurtparam);
    }

    public override void Update()
    {
        base.Update();
        // State -1 covers both before Init and after finishing.
        if (this.state == -1 || IHelp.GetGamePause())
        {
            return;
        }
        this.mShakeTime += Time.deltaTime;
        this.mHpTime += Time.deltaTime;
        if (this.state == 0)
        {
            if (!this.mAttackPlayed)
            {
                this.mAttackPlayed = true;
                if (this.mSkillData.effect != string.Empty)
                {
                    string text = this.mSkillData.effect;
                    string abnameByPath = ComTool.GetABNameByPath(text);
                    UnityEngine.Object res = IResManager.Instance.GetRes(text, abnameByPath);
                    this.mEffect = GameObjectTool.Instantiate(res);
                    this.mEffect.transform.parent = FightManager.GetInstance().GetContainer();
                    this.mEffect.transform.position = this.mStartPos;
                    if (mAttackModel != null)
					{
                   		this.mEffect.transform.localRotation = this.mAttackModel.GetModel().transform.localRotation;
					}
                    DelayEffectMono delayEffectMono = new DelayEffectMono();
                    delayEffectMono.Init(8f, this.mEffect);
                    FightSkillManager.GetInstance().AddDelayEffect(delayEffectMono);
                }
                if (this.mSkillData.sound != string.Empty)
                {
                    FightSoundManager.Instance.PlaySound(this.mSkillData.sound);
                }
                if (this.mSkillData.playanim != 0)
                {
                    this.mAttackModel.PlaySkill(this.mSkillData.playanim);
                    if (this.mAttackModel.type == 2 || this.mAttackModel.type == 1)
                    {
                        if (this.mSkillData.skillsound != String.Empty)
                        {
                            FightSoundManager.Instance.PlaySound(this.mSkillData.skillsound);
                        }
                    }
                }
            }
            else if (base.time >= this.mFrameDic[0])
            {
                this.state = 1;
                base.time = 0f;
				// Any mParam other than 0, 1 or 2 leaves the list null, so no buff is given.
				System.Collections.Generic.List<IFightModel> list = null;
				if (this.mParam == 2)
				{
					// Only NPC casters change. They get ChangeSpeed(2f, 2f) and SetCrazy, which
					// doubles the AI time scale.
					if (this.mAttackModel!=null&& this.mAttackModel.mModel != null && this.mAttackModel.mController != null && this.mAttackModel is NpcFightModel)
					{
						this.mAttackModel.mController.ChangeSpeed(2f, 2f);
						(this.mAttackModel as NpcFightModel).SetCrazy();
					}
					// Returning skips the buff loop. The state is already 1, so the next frame
					// still destroys the behaviour.
					return;
				}
				else if (mParam == 0)
				{
					// For camp 1 this is the enemy list; otherwise it holds the main role and the
					// baby.
					list = base.GetMyCamps(this.mCamp);
				}
				else if (mParam == 1)
				{
					list = new System.Collections.Generic.List<IFightModel>();
					list.Add(this.mAttackModel);
				}
                if (list!=null) 
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i] != null && list[i].mModel != null)
                        {
                            // With a buffid of 0 nothing is applied. Each buff is placed at its
                            // target's position.
                            if (this.mSkillData.buffid != 0)
                            {
                                if (list[i] != null && list[i].mModel != null)
                                {
                                    IBuffBase.CreateBuff(this.mSkillData.buffid, this.mAttack, list[i], list[i].mModel.transform.position);
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (this.state == 1)
        {
            this.state = -1;
            base.time = 0f;
            FightSkillManager.GetInstance().DestroyBehavior(this);
        }
    }

    /// <summary>
    /// Also destroys the spawned effect, if there is one.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        this.mAttackModel = null;
        this.mSkillData = null;
        if (this.mEffect != null)
        {
            GameObjectTool.Destroy(this.mEffect);
            this.mEffect = null;
        }
    }
}
