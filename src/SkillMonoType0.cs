/*
 * An area-damage skill. Init parses hurtdistance as offset_forward_x1_x2_z and takes the hurt
 * schedule from GetHpFrame. Update runs a hurt queue and a small state machine side by side. At
 * each scheduled time, the queue damages every opposing model that InSkillRange places inside the
 * box, and after the last entry it may spawn a buff ahead of the caster. In state 0 the first
 * active frame spawns the effect, sound and animation. After mFrameDic[0] seconds the skill moves
 * to state 1, which on the next frame asks FightSkillManager to destroy it. State -1 means not
 * started or finished.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;

public class SkillMonoType0 : ISkillMono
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
	private float x1;
	private float x2;
	private float z;
	private float forward;
	/// <summary>
	/// Entries in the form time_bonus_hittype, consumed from the front.
	/// </summary>
	private List<string> mHurtParam;

    public override void Init(SkillData data, IFightModel model)
    {
        base.Init(data, model);
        this.mCamp = this.mAttackModel.camp;
        this.mAttack = model.attack;
        this.state = 0;
        base.time = 0f;
        this.mShakeTime = 0f;
		this.mHurtParam = this.GetHpFrame();
		// hurtdistance needs at least five fields, or the parses below throw.
		string[] array = this.mSkillData.hurtdistance.Split(new char[]
		{
			'_'
		});
		if (model.mModel != null)
		{
			this.mForward = model.mModel.transform.forward;
		}
		this.forward = float.Parse(array[1], CultureInfo.InvariantCulture);
		this.x1 = float.Parse(array[2], CultureInfo.InvariantCulture);
		this.x2 = float.Parse(array[3], CultureInfo.InvariantCulture);
		this.z = float.Parse(array[4], CultureInfo.InvariantCulture);
		// The effect starts ahead of the caster by the first field. For example, a caster at the
		// origin facing +z with an offset of 2 puts it at (0,0,2).
		this.mStartPos = this.mAttackModel.GetPosition() + this.mForward * float.Parse(array[0], CultureInfo.InvariantCulture);
    }

    public override void Update()
    {
        base.Update();
        // base.Update still runs first, so queued shakes keep firing even before Init.
        if (this.state == -1 || IHelp.GetGamePause())
        {
            return;
        }
        this.mShakeTime += Time.deltaTime;
        this.mHpTime += Time.deltaTime;
		
        if (this.mHurtParam.Count > 0)
        {
			string[] array = this.mHurtParam[0].Split(new char[]
			{
				'_'
			});
			float num = float.Parse(array[0], CultureInfo.InvariantCulture);
			int num2 = int.Parse(array[1]);
			int hittype = int.Parse(array[2]);
            // Only the front entry is checked, and times count from cast start. Entries still
            // pending when the behaviour is destroyed never fire.
            if (this.mHpTime >= num)
            {
                this.mHurtParam.RemoveAt(0);
                List<IFightModel> otherCamps = base.GetOtherCamps(this.mCamp);
                if (otherCamps != null)
                {
                    AttackFlyData attackFlyData = AttackFlyData.CreateAttackFlyData(hittype);
                    for (int i = 0; i < otherCamps.Count; i++)
                    {
						if (otherCamps[i] != null && otherCamps[i].mModel != null && otherCamps[i].CanBeHurt() && this.mAttackModel != null && this.mAttackModel.mModel != null && base.InSkillRange(this.forward, this.x1, this.x2, this.z, this.mAttackModel.mModel.transform, otherCamps[i].mModel.transform))
						{
							// Applies the skill hurt on attack plus bonus, reduced by the target's
							// hurtmiss percent, then floors and negates it. For example, a skill
							// hurt of 200 with hurtmiss 25 gives -150.
							int num3 = 0 - Mathf.FloorToInt((float)(LTool.GetSkillHurt(this.mAttack + num2, this.mSkillData.per) * (100 - otherCamps[i].hurtmiss) / 100));
							otherCamps[i].SetDamageAction(this.mAttackModelPosion, num3, false, false, attackFlyData);
						}
                    }
                }
				// The buff is created once, after the last hurt entry is consumed. It sits forward
				// units ahead of the caster's current position.
				if (this.mHurtParam.Count == 0 && this.mSkillData.buffid != 0 && this.mAttackModel != null && this.mAttackModel.mModel != null)
				{
					IBuffBase.CreateBuff(this.mSkillData.buffid, this.mAttack, this.mAttackModel, this.mAttackModel.mModel.transform.position + this.mForward * this.forward);
				}
            }
        }
        if (this.state == 0)
        {
            if (!this.mAttackPlayed)
            {
                this.mAttackPlayed = true;
                // This block runs once. The effect is handed to FightSkillManager as a delayed
                // effect set up with 8 seconds.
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
					// The skill voice plays only for caster types 1 and 2.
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
