/*
 * Runs a self-healing skill. The first frame of state 0 plays the effect, sound and animation,
 * later frames heal the attacker from timed entries, and after mFrameDic[0] seconds a buff is
 * applied to the attacker and its rage is set from the buff's parameters. State 1 then unregisters
 * the behavior on the next Update. Nothing advances while the game is paused.
 */
using System.Globalization;
public class SkillMonoType4 : ISkillMono
{
    private bool mAttackPlayed;

    private UnityEngine.GameObject mEffect;

    private bool mAttackEffectPlayed;

    private UnityEngine.Vector3 mStartPos;

    /// <summary>
    /// Timed heal entries split on '_'; the first field is the time and the second a flat bonus,
    /// and the third does not affect the heal.
    /// </summary>
    private System.Collections.Generic.List<string> mHurtParam;

    private float mHpTime;

    private int state = -1;

    public override void Init(SkillData data, IFightModel model)
    {
        base.Init(data, model);
        this.state = 0;
        this.time = 0f;
        string[] array = this.mSkillData.hurtdistance.Split(new char[]
        {
            '_'
        });
        this.mHurtParam = this.GetHpFrame();
        this.mStartPos = this.mAttackModel.GetPosition();
    }

    public override void Update()
    {
        base.Update();
        if (this.state == -1 || IHelp.GetGamePause())
        {
            return;
        }
        // mHpTime advances from the first active frame, but entries are checked only from the
        // second pass of state 0 onward.
        this.mHpTime += UnityEngine.Time.deltaTime;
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
                    this.mEffect.transform.position = this.mStartPos;
                    if (this.mAttackModel != null)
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
                        if (this.mSkillData.skillsound != string.Empty)
                        {
                            FightSoundManager.Instance.PlaySound(this.mSkillData.skillsound);
                        }
                    }
                }
            }
            else
            {
                if (this.mHurtParam.Count > 0)
                {
                    string[] array = this.mHurtParam[0].Split(new char[]
                    {
                        '_'
                    });
                    float num = float.Parse(array[0], CultureInfo.InvariantCulture);
                    int num2 = int.Parse(array[1]);
                    int num3 = int.Parse(array[2]);
                    if (this.mHpTime >= num)
                    {
                        this.mHurtParam.RemoveAt(0);
                        // The heal is floor(maxHp * per + bonus); e.g. maxHp 1000, per 0.1 and
                        // bonus 50 heal 150. At most one entry is applied per Update.
                        int num4 = (int)UnityEngine.Mathf.Floor((float)this.mAttackModel.maxHp * this.mSkillData.per + (float)num2);
                        this.mAttackModel.AddHp(num4);
                    }
                }
                // Entries not yet reached when this time passes are never applied, because healing
                // runs only in state 0.
                if (this.time >= this.mFrameDic[0])
                {
                    this.state = 1;
                    this.time = 0f;
                    if (this.mSkillData.buffid != 0 && this.mAttackModel != null && this.mAttackModel.mModel != null)
                    {
                        // The buff is created on the attacker itself with an attack value of 0.
                        IBuffBase.CreateBuff(this.mSkillData.buffid, 0, this.mAttackModel, this.mAttackModel.mModel.transform.position);
                        BuffData buffData = ConfigManager.Instance.BuffConfigClass.GetBuffData(this.mSkillData.buffid);
                        string param = buffData.param;
                        // The buff's param needs at least three comma-separated fields; the third,
                        // read as an invariant-culture float, becomes the rage, e.g. "a,b,30" sets
                        // 30.
                        float rage = float.Parse(param.Split(new char[]
                        {
                            ','
                        })[2], CultureInfo.InvariantCulture);
                        this.mAttackModel.mModel.GetComponent<RoleAction>().SetRage(rage);
                    }
                }
            }
        }
        else if (this.state == 1)
        {
            this.state = -1;
            this.time = 0f;
            // State is set to -1 first so any later Update returns at once.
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
