/*
 * Plays a one-shot area skill. Init reads the effect's start offset and the hit box from
 * hurtdistance, the first frame of state 0 spawns the effect, sound and attack animation, and
 * after mFrameDic[0] seconds the behavior moves to state 1 and unregisters itself on the next
 * Update. Meanwhile every Update consumes timed hit entries in order and damages enemies inside
 * the hit box, adding a buff on the final entry. Nothing advances while the game is paused.
 */
using System.Globalization;

public class SkillMonoType2 : ISkillMono
{
    private bool mAttackPlayed;

    private UnityEngine.GameObject mEffect;

    private bool mAttackEffectPlayed;

    private bool mShakePlayed;

    private bool mHurtPlayed;

    private UnityEngine.Vector3 mStartPos;

    private UnityEngine.Quaternion mStartRotation;

    private int mCamp;

    private int mAttack;

    private float mShakeTime;

    private float mHpTime;

    private AttackFlyData flydata;

    private float x1;

    private float x2;

    private float z;

    private float forward;

    private UnityEngine.Vector3 mForward = UnityEngine.Vector3.zero;

    /// <summary>
    /// Timed hit entries split on '_' as seconds, bonus and fly id; the head entry is removed once
    /// reached, so at most one entry fires per Update.
    /// </summary>
    private System.Collections.Generic.List<string> mHurtParam;

    private int state = -1;

    public override void Init(SkillData data, IFightModel model)
    {
        base.Init(data, model);
        this.mCamp = this.mAttackModel.camp;
        this.mAttack = model.attack;
        this.state = 0;
        this.time = 0f;
        this.mShakeTime = 0f;
        this.mHurtParam = this.GetHpFrame();
        // hurtdistance needs at least five '_'-separated numbers: the start offset along the
        // attacker's forward, then forward, x1, x2 and z for InSkillRange; e.g. a first value of 1
        // starts the effect one unit ahead.
        string[] array = this.mSkillData.hurtdistance.Split(new char[]
        {
            '_'
        });
        if (model.mModel != null)
        {
            // mForward stays zero without a model, so the start position is then the attacker's
            // position whatever the offset.
            this.mForward = model.mModel.transform.forward;
        }
        this.forward = float.Parse(array[1], CultureInfo.InvariantCulture);
        this.x1 = float.Parse(array[2], CultureInfo.InvariantCulture);
        this.x2 = float.Parse(array[3], CultureInfo.InvariantCulture);
        this.z = float.Parse(array[4], CultureInfo.InvariantCulture);
        this.mStartPos = this.mAttackModel.GetPosition() + this.mForward * float.Parse(array[0], CultureInfo.InvariantCulture);
        if (model.mModel != null)
        {
            this.mStartRotation = model.mModel.transform.localRotation;
        }
    }

    public override void Update()
    {
        base.Update();
        if (this.state == -1 || IHelp.GetGamePause())
        {
            return;
        }
        this.mShakeTime += UnityEngine.Time.deltaTime;
        this.mHpTime += UnityEngine.Time.deltaTime;
        if (this.mHurtParam.Count > 0)
        {
            string[] array = this.mHurtParam[0].Split(new char[]
            {
                '_'
            });
            float num = float.Parse(array[0], CultureInfo.InvariantCulture);
            int num2 = int.Parse(array[1]);
            int sid = int.Parse(array[2]);
            if (this.mHpTime >= num)
            {
                // Removing the entry before the target loop lets Count == 0 mark the last entry
                // for the buff check below.
                this.mHurtParam.RemoveAt(0);
                System.Collections.Generic.List<IFightModel> otherCamps = base.GetOtherCamps(this.mCamp);
                if (otherCamps != null)
                {
                    AttackFlyData attackFlyData = AttackFlyData.CreateAttackFlyData(sid);
                    for (int i = 0; i < otherCamps.Count; i++)
                    {
                        if (otherCamps[i] != null && otherCamps[i].mModel != null && otherCamps[i].CanBeHurt())
                        {
                            // Range is measured from the attacker's model, or from the effect if
                            // the model is gone; with neither, the entry is spent without damage.
                            UnityEngine.Transform transform = null;
                            if (this.mAttackModel != null && this.mAttackModel.mModel != null)
                            {
                                transform = this.mAttackModel.mModel.transform;
                            }
                            else if (this.mEffect != null)
                            {
                                transform = this.mEffect.transform;
                            }
                            if (transform != null && base.InSkillRange(this.forward, this.x1, this.x2, this.z, transform, otherCamps[i].mModel.transform))
                            {
                                int num3 = -(int)UnityEngine.Mathf.Floor((float)(LTool.GetSkillHurt(num2 + this.mAttack, this.mSkillData.per) * (100 - otherCamps[i].hurtmiss) / 100));
                                otherCamps[i].SetDamageAction(this.mAttackModelPosion, num3, false, false, attackFlyData);
                                // A buff is added only on the last entry, only when buffid is set,
                                // and only if the target's currentHp plus the negative damage
                                // stays above zero; e.g. currentHp 100 and damage -150 give -50,
                                // so no buff.
                                if (this.mHurtParam.Count == 0 && this.mSkillData.buffid != 0 && otherCamps[i] != null && otherCamps[i].mModel != null && otherCamps[i].currentHp + num3 > 0)
                                {
                                    IBuffBase.CreateBuff(this.mSkillData.buffid, this.mAttack, otherCamps[i], otherCamps[i].mModel.transform.position);
                                }
                            }
                        }
                    }
                }
            }
        }
        if (this.state == 0)
        {
            if (!this.mAttackPlayed)
            {
                this.mAttackPlayed = true;
                if (this.mSkillData.effect != string.Empty)
                {
                    string effect = this.mSkillData.effect;
                    string aBNameByPath = ComTool.GetABNameByPath(effect);
                    UnityEngine.Object @object = IResManager.Instance.GetRes(effect, aBNameByPath);
                    this.mEffect = GameObjectTool.Instantiate(@object);
                    // With no effectparent the effect goes into the fight container at mStartPos
                    // facing like the attacker; otherwise it sits at the origin of the attacker's
                    // named child, and if there is no attacker it keeps no parent.
                    if (this.mSkillData.effectparent == string.Empty)
                    {
                        this.mEffect.transform.parent = FightManager.GetInstance().GetContainer();
                        this.mEffect.transform.position = this.mStartPos;
                        if (this.mAttackModel != null)
                        {
                            this.mEffect.transform.localRotation = this.mAttackModel.GetModel().transform.localRotation;
                        }
                    }
                    else if (this.mAttackModel != null)
                    {
                        this.mEffect.transform.parent = this.mAttackModel.mModel.transform.FindChild(this.mSkillData.effectparent);
                        this.mEffect.transform.localPosition = UnityEngine.Vector3.zero;
                        this.mEffect.transform.localRotation = UnityEngine.Quaternion.identity;
                    }
                    // Registered as a delayed effect with an 8-second value; OnDestroy also
                    // destroys it if still referenced here.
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
                    // skillsound plays only for attacker types 1 and 2, and only when playanim is
                    // nonzero.
                    if (this.mAttackModel.type == 2 || this.mAttackModel.type == 1)
                    {
                        if (this.mSkillData.skillsound != string.Empty)
                        {
                            FightSoundManager.Instance.PlaySound(this.mSkillData.skillsound);
                        }
                    }
                }
            }
            else if (this.time >= this.mFrameDic[0])
            {
                // Leaving state 0 ends the hit timeline: entries not yet reached are never
                // processed, because state 1 unregisters the behavior on the next Update.
                this.state = 1;
                this.time = 0f;
            }
        }
        else if (this.state == 1)
        {
            this.state = -1;
            this.time = 0f;
            FightSkillManager.GetInstance().DestroyBehavior(this);
        }
    }

    public override void OnDestroy()
    {
        // Drops the attacker and skill data and destroys the effect if this class still holds it.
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
