/*
 * Runs a timed flying skill with three escalating power stages, stepping its timers by the fixed
 * time step on each Update. Init shrinks the attacker and turns on its WD flag, and state 0 shows
 * an optional takeoff effect. State 1 spawns a fly model matched to the hero, plus a decoration
 * when the NPC has one, which then follows the attacker. State 2 damages enemies every half
 * second, with FightManager.FlySkillStage choosing the stage, hit depth and multiplier, and state
 * 3 restores the attacker and clears the skill. Losing the attacker or its model clears the skill
 * at once.
 */
using System.Globalization;
public class SkillMonoType200 : ISkillMono
{
    private bool mAttackPlayed;

    private UnityEngine.GameObject mEffect;

    private UnityEngine.GameObject mEffect1;

    private bool mAttackEffectPlayed;

    private int mCamp;

    private int mAttack;

    private float mShakeTime;

    private float mHpTime;

    /// <summary>
    /// Stage timer compared against mFrameDic[0], [1] and [2]; reset at each state change.
    /// </summary>
    private float mtime;

    private float mSkillCd;

    /// <summary>
    /// Sub-timer in state 2 for the FlySkillStage decay and the start delay.
    /// </summary>
    private float mTemporary;

    private AttackFlyData flydata;

    private float x1;

    private float x2;

    private float z1;

    private float z2;

    private float z3;

    private float forward;

    private UnityEngine.Vector3 mForward = UnityEngine.Vector3.zero;

    private System.Collections.Generic.List<IFightModel> others;

    private HeroData mHerodata;

    private bool isStart;

    private bool isIns;

    /// <summary>
    /// 0, 1 or 2; selects the depth z1, z2 or z3 and the multiplier mListPer[mHurtStage].
    /// </summary>
    private int mHurtStage;

    /// <summary>
    /// Per-stage damage multipliers parsed from hurtframe; it must hold one value for each stage
    /// reached.
    /// </summary>
    private System.Collections.Generic.List<float> mListPer;

    private int state = -1;

    /// <summary>
    /// True until the first pass of state 2, which primes mHpTime to 0.4 so the first hit comes
    /// about 0.1 s later instead of 0.5 s.
    /// </summary>
    private bool IsDelay = true;

    public override void Init(SkillData data, IFightModel model)
    {
        base.Init(data, model);
        this.mCamp = this.mAttackModel.camp;
        this.mAttack = model.attack;
        this.state = 0;
        this.time = 0f;
        this.mShakeTime = 0f;
        if (this.mListPer == null)
        {
            this.mListPer = new System.Collections.Generic.List<float>();
        }
        string[] array = data.hurtframe.Split(new char[]
        {
            '_'
        });
        for (int i = 0; i < array.Length; i++)
        {
            this.mListPer.Add(float.Parse(array[i], CultureInfo.InvariantCulture));
        }
        // hurtdistance needs at least seven '_'-separated numbers; index 0 is not read here, 1 to
        // 3 are forward, x1 and x2, and 4 to 6 are the stage depths z1 to z3.
        string[] array2 = this.mSkillData.hurtdistance.Split(new char[]
        {
            '_'
        });
        if (model.mModel != null)
        {
            this.mForward = model.mModel.transform.forward;
        }
        this.forward = float.Parse(array2[1], CultureInfo.InvariantCulture);
        this.x1 = float.Parse(array2[2], CultureInfo.InvariantCulture);
        this.x2 = float.Parse(array2[3], CultureInfo.InvariantCulture);
        this.z1 = float.Parse(array2[4], CultureInfo.InvariantCulture);
        this.z2 = float.Parse(array2[5], CultureInfo.InvariantCulture);
        this.z3 = float.Parse(array2[6], CultureInfo.InvariantCulture);
        model.SetWD(true);
        model.ShowLittleModel();
        // Every hit of this skill uses fly data id 5.
        this.flydata = AttackFlyData.CreateAttackFlyData(5);
        this.others = base.GetOtherCamps(this.mCamp);
    }

    public override void Update()
    {
        // Pause is checked before the timers advance, so paused frames add no time. fixedDeltaTime
        // is a constant step, so these timers count Update calls; e.g. with a 0.02 s step, 50
        // calls make one second whatever the frame rate.
        if (IHelp.GetGamePause())
        {
            return;
        }
        this.mtime += UnityEngine.Time.fixedDeltaTime;
        this.mSkillCd += UnityEngine.Time.fixedDeltaTime;
        base.Update();
        if (this.state == -1 || IHelp.GetGamePause())
        {
            return;
        }
        // Keeps the fly model on the attacker's position and rotation every Update.
        if (this.mEffect1 != null && this.mAttackModel != null && this.mAttackModel.mModel != null)
        {
            this.mEffect1.transform.position = this.mAttackModel.mModel.transform.position;
            this.mEffect1.transform.localRotation = this.mAttackModel.GetModel().transform.localRotation;
        }
        // Cancels the skill when the attacker is gone; with state now -1, none of the branches
        // below run.
        if (this.mAttackModel == null || this.mAttackModel.mModel == null)
        {
            this.state = -1;
            this.time = 0f;
            FightSkillManager.GetInstance().ClearSkillMono();
        }
        if (this.state == 2)
        {
            if (this.IsDelay)
            {
                this.IsDelay = false;
                // With a 0.02 s step, 0.4 plus five steps reaches 0.5, so the first hit lands
                // about five updates into state 2 and then every 25 updates.
                this.mHpTime = 0.4f;
            }
            this.mHpTime += UnityEngine.Time.fixedDeltaTime;
            if ((double)this.mHpTime >= 0.5)
            {
                this.mHpTime = 0f;
                // A tick during a starting wave deals no damage but still resets the timer.
                if (!EnemyWaveManager.GetInstance().Starting())
                {
                    // Re-fetched on each tick so enemies that appeared after Init are included.
                    this.others = base.GetOtherCamps(this.mCamp);
                    if (this.others != null)
                    {
                        float num = 1f;
                        if (this.mHurtStage == 0)
                        {
                            num = this.z1;
                        }
                        if (this.mHurtStage == 1)
                        {
                            num = this.z2;
                        }
                        if (this.mHurtStage == 2)
                        {
                            num = this.z3;
                        }
                        int count = this.others.Count;
                        UnityEngine.Transform transform = null;
                        if (this.mAttackModel != null && this.mAttackModel.mModel != null)
                        {
                            transform = this.mAttackModel.mModel.transform;
                        }
                        for (int i = 0; i < this.others.Count; i++)
                        {
                            if (this.others[i] != null && this.others[i].mModel != null && this.others[i].CanBeHurt() && base.InSkillRange(this.forward, this.x1, this.x2, num, transform, this.others[i].mModel.transform))
                            {
                                // Damage is the skill hurt cut by hurtmiss, floored, negated,
                                // scaled by the stage multiplier and truncated to int; e.g. hurt
                                // 200, hurtmiss 0 and multiplier 1.5 give -300.
                                float hp = -(float)((int)UnityEngine.Mathf.Floor((float)(LTool.GetSkillHurt(this.mAttack, this.mSkillData.per) * (100 - this.others[i].hurtmiss) / 100))) * this.mListPer[this.mHurtStage];
                                this.others[i].SetDamageAction(transform.position, (int)hp, false, false, this.flydata);
                            }
                        }
                    }
                }
            }
        }
        // The damage block above runs before this chain, so hits begin on the Update after the
        // switch to state 2.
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
                    this.mEffect.transform.parent = FightManager.GetInstance().GetContainer();
                    this.mEffect.transform.position = this.mAttackModel.mModel.transform.position;
                    this.mEffect.transform.localRotation = this.mAttackModel.GetModel().transform.localRotation;
                    DelayEffectMono delayEffectMono = new DelayEffectMono();
                    delayEffectMono.Init(8f, this.mEffect);
                    FightSkillManager.GetInstance().AddDelayEffect(delayEffectMono);
                }
                else
                {
                    // Without a takeoff effect, state 1 begins on the next Update without waiting
                    // for mFrameDic[0].
                    this.state = 1;
                    this.mtime = 0f;
                }
            }
            else if (this.mtime >= this.mFrameDic[0])
            {
                this.state = 1;
                this.mtime = 0f;
            }
        }
        else if (this.state == 1)
        {
            if (!this.mAttackEffectPlayed)
            {
                this.mAttackEffectPlayed = true;
                this.mHerodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(this.mAttackModel.heroId);
                string text = string.Empty;
                // The fly model is chosen by which id the hero's model path contains, checked in
                // this order, and the first match wins.
                if (this.mHerodata.model.Contains("3000001"))
                {
                    text = "force/model/card2_2/fly/3000001";
                }
                else if (this.mHerodata.model.Contains("3000002"))
                {
                    text = "force/model/card2_2/fly/3000002";
                }
                else if (this.mHerodata.model.Contains("3000003"))
                {
                    text = "force/model/card2_2/fly/3000003";
                }
                else if (this.mHerodata.model.Contains("3000023"))
                {
                    text = "force/model/card2_2/fly/3000023";
                }
                else if (this.mHerodata.model.Contains("3000004"))
                {
                    text = "force/model/card2_2/fly/3000004";
                }
                string aBNameByPath2 = ComTool.GetABNameByPath(text);
                UnityEngine.Object res = IResManager.Instance.GetRes(text, aBNameByPath2);
                this.mEffect1 = GameObjectTool.Instantiate(res);
                this.mEffect1.transform.parent = FightManager.GetInstance().GetContainer();
                this.mEffect1.transform.position = this.mAttackModel.mModel.transform.position;
                this.mEffect1.transform.localRotation = this.mAttackModel.GetModel().transform.localRotation;
                NpcObject npcById = ServiceManager.ServiceScene.GetMainRole().GetNpcById(this.mAttackModel.id);
                // A nonzero decoid adds the decoration model as a child of the fly model, 0.3
                // units above its origin.
                if (npcById != null && npcById.decoid != 0)
                {
                    DecoData data = ConfigManager.Instance.DecoConfigClass.GetData(npcById.decoid);
                    string aBNameByPath3 = ComTool.GetABNameByPath(data.model);
                    UnityEngine.Object res2 = IResManager.Instance.GetRes(data.model, aBNameByPath3);
                    UnityEngine.GameObject gameObject = GameObjectTool.Instantiate(res2);
                    gameObject.transform.parent = this.mEffect1.transform;
                    gameObject.transform.localPosition = new UnityEngine.Vector3(0f, 0.3f, 0f);
                    gameObject.transform.localRotation = UnityEngine.Quaternion.identity;
                }
            }
            else if (this.mtime >= this.mFrameDic[1])
            {
                this.state = 2;
                this.mtime = 0f;
                // ShowFlyUi stays 1 for the whole of state 2 and goes back to 0 when it ends.
                FightManager.GetInstance().ShowFlyUi = 1;
            }
        }
        else if (this.state == 2)
        {
            // Every 0.4 s the shared FlySkillStage drops by one, never below zero, and mTemporary
            // starts again.
            this.mTemporary += UnityEngine.Time.fixedDeltaTime;
            if (this.mTemporary >= 0.4f)
            {
                this.mTemporary = 0f;
                if (FightManager.GetInstance().FlySkillStage > 0)
                {
                    FightManager.GetInstance().FlySkillStage--;
                }
            }
            // Runs once, 0.08 s into state 2: it shows baodiao and Efect_C and starts at stage 0.
            if (this.mTemporary >= 0.08f && !this.isStart)
            {
                this.isStart = true;
                if (this.mEffect1 != null)
                {
                    this.mEffect1.transform.FindChild("baodiao").gameObject.SetActive(true);
                    this.mEffect1.transform.FindChild("Efect_C").gameObject.SetActive(true);
                }
                this.mHurtStage = 0;
            }
            if (this.isStart)
            {
                // The stage follows FlySkillStage on every Update: 4 or more gives stage 1 with
                // Efect_A in place of Efect_C, and 8 or more adds Efect_B for stage 2. E.g. from 9
                // it stays at stage 2 until the decay reaches 7 after 0.8 s, then stays at stage 1
                // until it falls to 3.
                if (FightManager.GetInstance().FlySkillStage >= 4)
                {
                    if (this.mEffect1 != null)
                    {
                        this.mEffect1.transform.FindChild("Efect_A").gameObject.SetActive(true);
                        this.mEffect1.transform.FindChild("Efect_C").gameObject.SetActive(false);
                    }
                    this.mHurtStage = 1;
                    if (FightManager.GetInstance().FlySkillStage >= 8)
                    {
                        if (this.mEffect1 != null)
                        {
                            this.mEffect1.transform.FindChild("Efect_B").gameObject.SetActive(true);
                        }
                        this.mHurtStage = 2;
                    }
                }
                else
                {
                    if (this.mEffect1 != null)
                    {
                        this.mEffect1.transform.FindChild("Efect_C").gameObject.SetActive(true);
                        this.mEffect1.transform.FindChild("Efect_A").gameObject.SetActive(false);
                    }
                    this.mHurtStage = 0;
                }
                if (FightManager.GetInstance().FlySkillStage < 8 && this.mEffect1 != null)
                {
                    this.mEffect1.transform.FindChild("Efect_B").gameObject.SetActive(false);
                }
            }
            if (this.mtime >= this.mFrameDic[2])
            {
                // Measured on mtime since the switch to state 2, not on mTemporary.
                this.state = 3;
                this.mtime = 0f;
                FightManager.GetInstance().ShowFlyUi = 0;
            }
        }
        else if (this.state == 3)
        {
            // Runs one Update after state 2 ends and undoes Init's WD flag and small model before
            // clearing the skill.
            this.state = -1;
            this.mtime = 0f;
            this.mAttackModel.SetWD(false);
            this.mAttackModel.ShowBigModel();
            FightSkillManager.GetInstance().ClearSkillMono();
        }
    }

    public override void OnDestroy()
    {
        // Drops the attacker and skill data and destroys both effects if still held, including any
        // decoration parented under the fly model.
        base.OnDestroy();
        this.mAttackModel = null;
        this.mSkillData = null;
        if (this.mEffect != null)
        {
            GameObjectTool.Destroy(this.mEffect);
            this.mEffect = null;
        }
        if (this.mEffect1 != null)
        {
            GameObjectTool.Destroy(this.mEffect1);
            this.mEffect1 = null;
        }
    }
}
