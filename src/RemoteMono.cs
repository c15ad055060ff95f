/*
 * A projectile for ranged attacks. Init snapshots the attacker's damage, facing, camp and fly
 * data, so later changes to the attacker do not affect a projectile already in flight. Each Update
 * moves the effect along that fixed direction and collects opposing-camp models within 1 unit in x
 * and z. It damages all of them in that frame, optionally adds a buff, and unregisters. The
 * projectile also unregisters when its lifetime runs out or the game is paused. OnDestroy removes
 * the cloned effect object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class RemoteMono : IMonoBase
{
    private int mAttack;

    private bool mCrit;

    private AttackFlyData flydata;

    private int mCamp;

    private float mSpeed = 1f;

    /// <summary>
    /// Lifetime in seconds, compared with base.time.
    /// </summary>
    private float mContinueTime = 3f;

    private GameObject mEffect;

    private Vector3 mForward;

    private int mBuffId;

    public override void Start()
    {
        base.Start();
    }

    public void Init(GameObject _effect, IFightModel _model, float _speed, float _time, int _hittype, int buffId)
    {
        float num = UnityEngine.Random.Range(-0.05f, 0.05f);
        // Adds up to ±5% jitter, then the buff bonus, then doubles on a crit. For example, attack
        // 100 with a roll of 0.03 floors to 103, plus a buff of 10 gives 113, and a crit makes it
        // 226.
        int num2 = Mathf.FloorToInt((float)_model.attack * (1f + num));
        this.mAttack = num2 + _model.GetBuffAttack();
        this.mSpeed = _speed;
        this.mForward = _model.mModel.transform.forward;
        this.mContinueTime = _time;
        this.mCamp = _model.camp;
        this.flydata = _model.GetController().GetCurrentAttackFlyData(_hittype);
        this.mEffect = _effect;
        // The roll is 0 to 99, so crit acts as a percentage: crit 25 means a 25% chance.
        int num3 = UnityEngine.Random.Range(0, 100);
        if (num3 < _model.crit)
        {
            this.mCrit = true;
            this.mAttack *= 2;
        }
        this.mBuffId = buffId;
    }

    /// <summary>
    /// The same camp rule as ISkillMono.GetOtherCamps: camp 0 targets the enemies, and any other
    /// camp targets the main role and the baby.
    /// </summary>
    private List<IFightModel> GetOtherCamps(int camp)
    {
        if (camp == 0)
        {
            return FightManager.GetInstance().GetEnemyModels();
        }
        List<IFightModel> list = new List<IFightModel>();
        if (FightManager.GetInstance().GetMainRole() != null)
        {
            list.Add(FightManager.GetInstance().GetMainRole());
        }
        if (FightManager.GetInstance().GetBaby() != null)
        {
            list.Add(FightManager.GetInstance().GetBaby());
        }
        return list;
    }

    public override void Update()
    {
        base.Update();
        // A pause removes the projectile at once instead of freezing it.
        if (IHelp.GetGamePause())
        {
            SceneScriptManager.UnReg(this);
            return;
        }
        if (base.time >= this.mContinueTime)
        {
            base.time = 0f;
            SceneScriptManager.UnReg(this);
            return;
        }
        if (this.mEffect != null)
        {
            // The step is per frame and not multiplied by Time.deltaTime. A speed of 0.2 moves 0.2
            // units every frame.
            this.mEffect.transform.position += this.mForward * this.mSpeed;
        }
        List<IFightModel> otherCamps = this.GetOtherCamps(this.mCamp);
        List<IFightModel> list = new List<IFightModel>();
        if (otherCamps != null)
        {
            for (int i = 0; i < otherCamps.Count; i++)
            {
                if (otherCamps[i] != null && otherCamps[i].mModel != null && otherCamps[i].CanBeHurt() && this.mEffect != null)
                {
                    float num = Mathf.Abs(this.mEffect.transform.position.x - otherCamps[i].mModel.transform.position.x);
                    float num2 = Mathf.Abs(this.mEffect.transform.position.z - otherCamps[i].mModel.transform.position.z);
                    // This is a square hit box with a half-width of 1 unit, and height is ignored.
                    if (num <= 1f && num2 <= 1f)
                    {
                        list.Add(otherCamps[i]);
                    }
                }
            }
        }
        // Every target in the box is hit in the same frame, then the projectile is removed, so
        // each projectile deals damage at most once.
        if (list.Count > 0)
        {
            for (int j = 0; j < list.Count; j++)
            {
                IFightModel fightModel = list[j];
                if (fightModel != null && fightModel.camp != this.mCamp && this.mEffect != null)
                {
                    this.CheckAiPause(fightModel);
                    // Damage is passed as a negative hp change.
                    int num3 = 0 - this.mAttack;
                    fightModel.SetDamageAction(this.mEffect.transform.position, num3, this.mCrit, true, this.flydata);
                    if (this.mBuffId != 0)
                    {
                        IBuffBase.CreateBuff(this.mBuffId, this.mAttack, fightModel, Vector3.zero);
                    }
                }
            }
            base.time = 0f;
            SceneScriptManager.UnReg(this);
        }
    }

    /// <summary>
    /// A hit wakes targets of type 1 or 2 whose AI agent is paused.
    /// </summary>
    private void CheckAiPause(IFightModel beAttackModel)
    {
        if (IHelp.GetGamePause())
        {
            return;
        }
        if (beAttackModel.type == 1 || beAttackModel.type == 2)
        {
            if (beAttackModel.GetAIAgent() != null && beAttackModel.GetAIAgent().IsPause)
            {
                beAttackModel.GetAIAgent().SetPause(false);
            }
        }
    }

    /// <summary>
    /// Destroys the cloned effect together with the projectile.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        if (this.mEffect != null)
        {
            GameObjectTool.Destroy(this.mEffect);
            this.mEffect = null;
        }
    }
}
