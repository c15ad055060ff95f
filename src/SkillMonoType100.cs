/*
 * Runs a full-screen cinematic skill as a small state machine driven by Update. Init hides the
 * attacker, its HP bar, the scene, the UI and input, and pauses background sound. State 0 shows an
 * effect carrying a copy of the main hero's model playing "dance" until the first frame time
 * passes. State 1 reveals the attacker again and plays a second effect until the second frame
 * time, and state 2 unregisters the behavior. Alongside the states, timed entries from GetHpFrame
 * damage every hurtable enemy; Restore undoes Init's hiding without advancing the state.
 */
using System.Globalization;

public class SkillMonoType100 : ISkillMono
{
    private bool mAttackPlayed;

    private UnityEngine.GameObject mEffect;

    private bool mAttack1Played;

    private UnityEngine.GameObject mEffect1;

    private int mCamp;

    private int mAttack;

    private float mShakeTime;

    private float mHpTime;

    private AttackFlyData flydata;

    /// <summary>
    /// Timed hit entries from GetHpFrame, each split on '_' as seconds, bonus and fly id; e.g.
    /// "0.5_20_3" applies once mHpTime reaches 0.5 s, adds 20 to attack and builds fly data from id
    /// 3. Only the first entry is read here.
    /// </summary>
    private System.Collections.Generic.List<string> mHurtParam;

    private UnityEngine.Vector3 mStartPos;

    private UnityEngine.Quaternion mStartRotation;

    /// <summary>
    /// The camera's "center" child; both effects are parented to it and positioned relative to it.
    /// </summary>
    private UnityEngine.Transform mP;
    /// <summary>
    /// Whether the go hint was visible when the skill started, so the end of state 1 and Restore
    /// re-show it only in that case.
    /// </summary>
    private bool mShowHint;

    /// <summary>
    /// -1 makes Update do nothing; Init sets 0, and the states then advance 0, 1, 2 and back to -1.
    /// </summary>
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
        this.mStartPos = this.mAttackModel.GetPosition();
        // Saved so state 1 and Restore can put the attacker's model back in its original facing
        // after the cinematic.
        this.mStartRotation = model.mModel.transform.localRotation;
        // Puts the attacker into state 400 for the duration; the end of state 1 and Restore set it
        // back to -1.
        this.mAttackModel.SetState(400);
        SceneBGSoundManager.Instance.Pause();
        this.mAttackModel.HideModel();
        this.mAttackModel.HideHpBar();
        this.mP = CameraController.Instance.transform.FindChild("center");
        // Read before hiding the hint, otherwise the saved value would always be false.
        this.mShowHint = FightHeroController.getInstance().GetGoHintActive();
        if (this.mShowHint)
        {
            FightHeroController.getInstance().ShowGoHint(false);
        }
        // Everything switched off from here on is switched back on both in state 1 and in Restore,
        // so any newly hidden element needs a matching call in both places.
        FightManager.GetInstance().SetSceneActive(false);
        FightManager.GetInstance().SetBabyActive(false);
        FightManager.GetInstance().SetFightOthersActive(false);
        FightManager.GetInstance().SetInputJoy(false);
        UIManager.HideAllUI();
    }

    public override void Update()
    {
        base.Update();
        if (this.state == -1)
        {
            return;
        }
        this.mShakeTime += UnityEngine.Time.deltaTime;
        this.mHpTime += UnityEngine.Time.deltaTime;
        // Hit processing runs every active frame, independent of which state the behavior is in.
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
                System.Collections.Generic.List<IFightModel> otherCamps = base.GetOtherCamps(this.mCamp);
                if (otherCamps != null)
                {
                    AttackFlyData attackFlyData = AttackFlyData.CreateAttackFlyData(sid);
                    for (int i = 0; i < otherCamps.Count; i++)
                    {
                        if (otherCamps[i] != null && otherCamps[i].mModel != null && otherCamps[i].CanBeHurt())
                        {
                            // Damage is the skill hurt for attack plus the entry bonus, cut by the
                            // target's hurtmiss percentage, floored and negated; e.g. a skill hurt
                            // of 200 against hurtmiss 25 gives 200 * 75 / 100 = 150, passed as
                            // -150.
                            int hp = -(int)UnityEngine.Mathf.Floor((float)(LTool.GetSkillHurt(num2 + this.mAttack, this.mSkillData.per) * (100 - otherCamps[i].hurtmiss) / 100));
                            otherCamps[i].SetDamageAction(this.mAttackModelPosion, hp, false, true, attackFlyData);
                        }
                    }
                }
            }
        }
        if (this.state == 0)
        {
            FightManager.GetInstance().SetEnemyLittle(false);
            if (!this.mAttackPlayed)
            {
                this.mAttackPlayed = true;
                // Without an effect path mEffect stays null and state 0 just waits for the first
                // frame time.
                if (this.mSkillData.effect != string.Empty)
                {
                    string effect = this.mSkillData.effect;
                    string aBNameByPath = ComTool.GetABNameByPath(effect);
                    UnityEngine.Object res = IResManager.Instance.GetRes(effect, aBNameByPath);
                    this.mEffect = GameObjectTool.Instantiate(res);
                    this.mEffect.transform.parent = this.mP;
                    this.mEffect.transform.position = this.mStartPos;
                    this.mEffect.transform.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(-90f, 0f, 0f));
                    // The dancing figure is always the main hero's model from the hero config, not
                    // the attacker's own model.
                    int heroId = FightManager.GetInstance().GetMainHero().heroId;
                    HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(heroId);
                    string aBNameByPath2 = ComTool.GetABNameByPath(heroData.model);
                    UnityEngine.Object res2 = IResManager.Instance.GetRes(heroData.model, aBNameByPath2);
                    UnityEngine.GameObject gameObject = GameObjectTool.Instantiate(res2);
                    ClipMono clipMono = gameObject.AddComponent<ClipMono>();
                    // Clip data is looked up by the same asset bundle name the model was loaded
                    // from.
                    System.Collections.Generic.List<ClipData> clips = ConfigManager.Instance.ClipsConfigClass.GetClips(aBNameByPath2);
                    clipMono.SetClipData(aBNameByPath2, clips);
                    gameObject.transform.parent = this.mEffect.transform;
                    gameObject.transform.localPosition = UnityEngine.Vector3.zero;
                    // Zeroing local positions after parenting puts the effect, with the hero copy
                    // at its root, at the camera center's origin, so the earlier assignment of
                    // mStartPos does not carry through.
                    this.mEffect.transform.localPosition = UnityEngine.Vector3.zero;
                    this.mEffect.transform.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(-90f, 0f, 0f));
                    gameObject.SetActive(true);
                    gameObject.GetComponent<ClipMono>().Play("dance");
                    // Set after Play, relative to the effect's -90 degree X tilt.
                    gameObject.transform.localRotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(90f, 90f, 90f));
                }
                if (this.mSkillData.sound != string.Empty)
                {
                    FightSoundManager.Instance.PlaySound(this.mSkillData.sound);
                }
            }
            else if (this.time >= this.mFrameDic[0])
            {
                // State 1 is tested by a separate if below rather than an else, so the reveal in
                // state 1 runs in this same Update.
                this.state = 1;
                this.time = 0f;
                if (this.mEffect != null)
                {
                    GameObjectTool.Destroy(this.mEffect);
                    this.mEffect = null;
                }
            }
        }
        if (this.state == 1)
        {
            if (!this.mAttack1Played)
            {
                // First pass of state 1 undoes Init's hiding, restores the saved rotation and
                // starts the second effect; later passes only wait for mFrameDic[1].
                this.mAttackModel.ShowModel();
                this.mAttackModel.ShowHpBar();
                this.mAttack1Played = true;
                this.mAttackModel.GetModel().transform.localRotation = this.mStartRotation;
                if (this.mEffect != null)
                {
                    GameObjectTool.Destroy(this.mEffect);
                    this.mEffect = null;
                }
                if (this.mSkillData.effect_1 != string.Empty)
                {
                    string effect_ = this.mSkillData.effect_1;
                    string aBNameByPath3 = ComTool.GetABNameByPath(effect_);
                    UnityEngine.Object res3 = IResManager.Instance.GetRes(effect_, aBNameByPath3);
                    this.mEffect1 = GameObjectTool.Instantiate(res3);
                    this.mEffect1.transform.parent = this.mP;
                    this.mEffect1.transform.localPosition = UnityEngine.Vector3.zero;
                    // The second effect is registered with the skill manager as a delayed effect
                    // with a 3-second value; OnDestroy also destroys it if this class still
                    // references it.
                    DelayEffectMono delayEffectMono = new DelayEffectMono();
                    delayEffectMono.Init(3f, this.mEffect1);
                    FightSkillManager.GetInstance().AddDelayEffect(delayEffectMono);
                }
                FightManager.GetInstance().SetSceneActive(true);
                FightManager.GetInstance().SetEnemyLittle(true);
                FightManager.GetInstance().SetBabyActive(true);
                FightManager.GetInstance().SetInputJoy(true);
                FightManager.GetInstance().SetFightOthersActive(true);
            }
            else if (this.time >= this.mFrameDic[1])
            {
                // State 2 sits in the else-if chain, so cleanup happens on the next Update.
                this.state = 2;
                this.time = 0f;
                this.mAttackModel.SetState(-1);
                SceneBGSoundManager.Instance.Resume();
                if (this.mShowHint)
                {
                    FightHeroController.getInstance().ShowGoHint(true);
                }
                UIManager.ShowAllUI();
            }
        }
        else if (this.state == 2)
        {
            this.state = -1;
            this.time = 0f;
            // State is set to -1 first so any later Update returns at once; the manager's type-100
            // slot is cleared together with the behavior.
            FightSkillManager.GetInstance().DestroyBehavior(this);
            FightSkillManager.GetInstance().SetSkillMono100(null);
        }
    }

    /// <summary>
    /// Repeats the restoration done by state 1 and its end, without changing state or destroying
    /// effects; setting mAttack1Played keeps state 1 from repeating the reveal if Update keeps
    /// running.
    /// </summary>
    public void Restore()
    {
        this.mAttackModel.ShowModel();
        this.mAttackModel.ShowHpBar();
        this.mAttack1Played = true;
        this.mAttackModel.GetModel().transform.localRotation = this.mStartRotation;
        FightManager.GetInstance().SetSceneActive(true);
        FightManager.GetInstance().SetEnemyLittle(true);
        FightManager.GetInstance().SetBabyActive(true);
        FightManager.GetInstance().SetInputJoy(true);
        FightManager.GetInstance().SetFightOthersActive(true);
        this.mAttackModel.SetState(-1);
        SceneBGSoundManager.Instance.Resume();
        if (this.mShowHint)
        {
            FightHeroController.getInstance().ShowGoHint(true);
        }
        UIManager.ShowAllUI();
    }

    /// <summary>
    /// Drops the attacker and skill data and destroys whichever effects are still held; mEffect is
    /// already null once state 1 has begun.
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
        if (this.mEffect1 != null)
        {
            GameObjectTool.Destroy(this.mEffect1);
            this.mEffect1 = null;
        }
    }
}
