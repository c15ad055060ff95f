/*
 * Holds one combatant's stats, health, buffs, hit-immunity window and boss stagger gauge, and ties
 * them to its scene object, controllers, AI agent and overhead health bar. CreateModel picks a
 * subclass from config data, spawns the health bar and hit effect, then calls SetModel and Init,
 * which registers controller callbacks so hits land in DamageCallBack and deaths in DieCallBack.
 * DamageCallBack, running on the attacker, rolls the damage and passes it to the target's
 * SetDamageAction, which filters the hit, scales it by defence and buffs, and updates health,
 * labels, gauge and death state. OnUpdate must run every frame to tick the AI, timers, bar
 * position and buffs. Destroy tears down the scene parts by fight type, clears buffs and
 * unregisters from FightManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IFightModel
{
    public int id;
    public int heroId;
    public int state;
    public string name;
    public int pos;
    public int type;
    //阵营 0 我方 1 敌方
    public int camp;
    /// <summary>
    /// Compared with FightInfo.BOSSOPEN to turn on the stagger gauge, the boss health display and
    /// the higher, initially hidden health bar.
    /// </summary>
    public int boss;
    public int maxHp;
    public int attack;
    public int def;
    public int crit;
    public int hurtmiss;
    public int currentHp;  
    /// <summary>
    /// Stagger gauge: currentYZ drops by delYZ on each accepted hit and by timerYZ each second;
    /// once it reaches 0 it refills by timerYZ_Add each second until it is back at maxYZ.
    /// </summary>
    public int maxYZ;
    public int currentYZ;
    public int delYZ;
    public int timerYZ;
    public int timerYZ_Add;
    /// <summary>
    /// Seconds gathered toward the next one-second gauge tick; both the drain and refill phases
    /// share it and reset it to 0 at each tick.
    /// </summary>
    private float mYZIndex;
    /// <summary>
    /// True while the gauge is refilling; it blocks both the per-second drain in OnUpdate and the
    /// per-hit drain in SetDamageAction.
    /// </summary>
    private bool yzAdding;

    public GameObject mModel;
    //被打击特效
    public GameObject mBeAttackEffect;
    public GameObject mYan;

    public ActionDetailData mDetailData;
    public GameObject DecoEffect;

    public GameObject mHpBar;
    /// <summary>
    /// Read from mHpBar in Init and then used without a null check by SetDamageAction, the AddHp
    /// overloads, BuffChangeHp and the skill callbacks, so Init must run before any of them.
    /// </summary>
    NpcFightHp mNpcFightHp;
    /// <summary>
    /// Offset added to the projected model position every frame to place the health bar;
    /// CreateModel sets it from the model scale.
    /// </summary>
    public Vector3 mHpPos;

    /// <summary>
    /// Position cached each OnUpdate so GetPosition still has an answer after Destroy nulls mModel.
    /// </summary>
    Vector3 mLastPos;

    public RoleController mController;

    public DamageController mDamageController;

    /// <summary>
    /// While true, CanBeHurt and SetDamageAction reject every hit; OnUpdate clears it once mWDIndex
    /// reaches mWDTime.
    /// </summary>
    private bool mWD;
    private float mWDIndex;

    //受击硬直
    float mWDTime = 1.5f;

    /// <summary>
    /// Multiplies attack for damage types 1 to 4 in DamageCallBack; it stays 1 unless Init loads
    /// hero config for PLAYER or WORLDBOSS.
    /// </summary>
    float mAttackPerf = 1f;
    /// <summary>
    /// Multiplies every incoming change in SetDamageAction; loaded together with mAttackPerf.
    /// </summary>
    float mDefendPerf = 1f;

    //buff列表
    List<IBuffBase> mBuffList;
    //ai
    public AIBehaviorContrller mAIAgent;

    /// <summary>
    /// Expects mModel and mHpBar to be set already, as CreateModel does, because the controllers
    /// and bar component are read from them.
    /// </summary>
    public virtual void Init()
    {
        mDamageController = mModel.GetComponent<DamageController>();
        mController = mModel.GetComponent<RoleController>();
        mController.SetSkillCallBack(SkillStartCallBack, SkillOverCallBack);
        mDamageController.SetDamageCallBack(DamageCallBack, DieCallBack);
        mNpcFightHp = mHpBar.GetComponent<NpcFightHp>();

        // The first argument is 0 for PLAYER and WORLDBOSS, 1 for COMMONNPC and 2 for BOSS; any
        // other type leaves the bar's Init uncalled.
        if (type == FightInfo.PLAYER || type == FightInfo.WORLDBOSS)
        {
            mNpcFightHp.Init(0, maxHp, name);
        }
        else if (type == FightInfo.COMMONNPC)
        {
            mNpcFightHp.Init(1, maxHp, name);
        }
        else if (type == FightInfo.BOSS)
        {
            mNpcFightHp.Init(2, maxHp, name);
        }

        //技能表
        mController.SetActionDetail(mDetailData);
        mController.SetRoleType(type);

        if (type == FightInfo.PLAYER)
        {
            mController.ShowTime();
        }

        // Created here, so every method that walks mBuffList needs Init to have run first.
        mBuffList = new List<IBuffBase>();

        if (type == FightInfo.PLAYER || type == FightInfo.WORLDBOSS)
        {
            HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(this.heroId);
            mAttackPerf = heroData.attack_pef;
            mDefendPerf = heroData.defend_pef;
        }

        // Only the first skill slot from hero config reaches the controller; a missing skill
        // record is logged but its id is still passed on.
        if (type == FightInfo.WORLDBOSS)
        {
            HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(this.heroId);
            int skillId1 = 0;
            int skillId2 = 0;
            bool skillFlag1 = false;
            bool skillFlag2 = false;
            if (heroData.skillId1 != 0)
            {
                SkillData skillData = ConfigManager.Instance.SkillConfigClass.GetSkillData(heroData.skillId1);
                if (skillData == null)
                {
                    Debug.Log("skill data is null :" + heroData.skillId1 + " heroId :" + heroId);
                }

                skillId1 = heroData.skillId1;
            }

            mController.SetSkills(skillId1, skillId2, skillFlag1, skillFlag2, 0f);
        }
    }

    /// <summary>
    /// Changes the duration of the first speed buff only and does nothing when there is none.
    /// </summary>
    public void ChangeBuffTime(float t)
    {
        for (int i = 0; i < mBuffList.Count; i++)
        {
            if (mBuffList[i].GetBuffType() == BuffType.BUFF_ADD_SPEED)
            {
                (mBuffList[i] as BuffAddSpeed).SetContinueTime(t);
                break;
            }
        }

    }

    //add remove methord
    public void AddBuff(IBuffBase buff)
    {
        // At most one buff per buff type is kept: an existing buff of the same type goes through
        // RemoveBuff, so its OnDestroy and unpause side effects run, before the new one is added.
        // Adding a second skill-open buff thus unpauses the AI and pauses it again straight away.
        int hasBuff = HasLikeBuff(buff.GetBuffType());
        if (hasBuff != -1)
        {
            IBuffBase temp = mBuffList[hasBuff];
            RemoveBuff(temp);
        }

        mBuffList.Add(buff);
        // A skill-open buff freezes the owner: NPC and boss types pause their AI, the player gets
        // a stop command; RemoveBuff undoes this.
        if (buff.GetBuffType() == BuffType.BUFF_SKILL_OPEN)
        {
            if (type == FightInfo.COMMONNPC || type == FightInfo.BOSS || type == FightInfo.WORLDBOSS)
            {
                SetAiPause(true);
            }
            else if (type == FightInfo.PLAYER)
            {
                mController.SetCommandStop();
            }
        }
    }

    /// <summary>
    /// Matches by buff id, whereas HasLikeBuff matches by buff type.
    /// </summary>
    public bool HasBuff(int buffid)
    {
        bool flag = false;
        for (int i = 0; i < mBuffList.Count; i++)
        {
            if (mBuffList[i].GetId() == buffid)
            {
                flag = true;
                break;
            }
        }

        return flag;
    }

    /// <summary>
    /// Returns the index of the first buff of the given type, or -1 when none matches.
    /// </summary>
    private int HasLikeBuff(int type)
    {
        int index = -1;
        for (int i = 0; i < mBuffList.Count; i++)
        {
            if (mBuffList[i].GetBuffType() == type)
            {
                index = i;
                break;
            }
        }

        return index;
    }

    public void RemoveBuff(IBuffBase buff)
    {
        // The skill-open side effects and OnDestroy below still run when the buff was not in the
        // list.
        if (mBuffList.Contains(buff))
        {
            mBuffList.Remove(buff);
        }

        if (buff.GetBuffType() == BuffType.BUFF_SKILL_OPEN)
        {
            if (type == FightInfo.COMMONNPC || type == FightInfo.BOSS || type == FightInfo.WORLDBOSS)
            {
                SetAiPause(false);
            }
            else if (type == FightInfo.PLAYER)
            {
                // The player gets a none command only when its controller is in the TIMER state,
                // so another state set in the meantime is left untouched.
                if (mController.GetState() == RoleState.TIMER)
                {
                    mController.SetCommandNone();
                }
            }
        }

        buff.OnDestroy();
        // This only clears the local parameter; callers keep their own reference.
        buff = null;
    }

    //AI
    public void SetAIAgent(AIBehaviorContrller ai)
    {
        mAIAgent = ai;
    }

    public void SetAiPause(bool flag)
    {
        // Does nothing when no AI agent has been set.
        if (mAIAgent != null)
        {
            mAIAgent.SetPause(flag);
        }
    }

    public AIBehaviorContrller GetAIAgent()
    {
        return mAIAgent;
    }

    public int GetBuffAttack()
    {
        int val = 0;
        for (int i = 0; i < mBuffList.Count; i++)
        {
            // Floors each buff's share on its own. Example: attack 100 with buffs of 0.15 and 0.1
            // gives 15 + 10 = 25 extra damage.
            val += Mathf.FloorToInt((float)attack * mBuffList[i].GetAttPer());
        }

        return val;
    }

    public int GetBuffCrit()
    {
        int val = 0;
        for (int i = 0; i < mBuffList.Count; i++)
        {
            if (mBuffList[i].GetBuffType() == BuffType.BUFF_SKILL_OPEN)
            {
            }
        }

        return val;
    }

    public int GetBuffMiss()
    {
        int val = 0;
        for (int i = 0; i < mBuffList.Count; i++)
        {
            if (mBuffList[i].GetBuffType() == BuffType.BUFF_SKILL_OPEN)
            {
            }
        }

        return val;
    }

    /// <summary>
    /// 伤害条减伤比例
    /// </summary>
    /// <returns></returns>
    public float GetHurtDel()
    {
        // Sums the reduction of every hurt-reduction buff; SetDamageAction multiplies damage by 1
        // minus this sum, so 0.2 plus 0.3 halves the damage.
        float val = 0.0f;
        for (int i = 0; i < mBuffList.Count; i++)
        {
            if (mBuffList[i].GetBuffType() == BuffType.BUFF_HURT_DEL)
            {
                val += mBuffList[i].GetBeAttPer();
            }
        }

        return val;
    }

    /// <summary>
    /// 获得者GetPosition
    /// </summary>
    /// <returns></returns>
    public Vector3 GetPosition()
    {
        // Once mModel is gone, the position cached by the last OnUpdate is returned.
        if (mModel == null)
        {
            return mLastPos;
        }

        return mModel.transform.position;
    }

    public bool IsDie()
    {
        // True at zero or below, because SetDamageAction and BuffChangeHp can push currentHp under
        // zero before it is clamped.
        if (currentHp <= 0)
        {
            return true;
        }

        return false;
    }

    public void SetPosition(Vector3 vec)
    {
        if (mModel != null)
        {
            mModel.transform.position = vec;
        }
    }

    public bool CanBeHurt()
    {
        // Reads the state field, which SetState below does not change; that method only forwards
        // to the controller.
        if (mWD || state == RoleState.DEAD)
        {
            return false;
        }

        // Own-camp models cannot be hit while the state field says ATTACK.
        if (camp == FightInfo.MY_CAMP && state == RoleState.ATTACK)
        {
            return false;
        }

        // Any single immortal buff blocks every hit.
        for (int i = 0; i < mBuffList.Count; i++)
        {
            if (mBuffList[i].GetBuffType() == BuffType.BUFF_IMMORTAL)
            {
                return false;
            }
        }

        return true;
    }

    public void SetState(int state)
    {
        if (mController != null)
        {
            mController.SetState(state);
        }
    }

    /// <summary>
    /// 设置被打击硬直时间
    /// </summary>
    /// <param name="t"></param>
    public void SetWDTime(float t)
    {
        // Restarts the window from zero, so a second call runs the full new time from now instead
        // of adding to what is left.
        mWDTime = t;
        mWDIndex = 0;
        mWD = true;
    }

    public void SetWD(bool b)
    {
        // Does not reset mWDIndex, so turning the window back on resumes from the time already
        // counted.
        mWD = b;
    }

    /// <summary>
    /// 复活
    /// </summary>
    public void ReLive()
    {
        // A 1.5 second immunity window is set first, then full health is restored in the
        // controller, the field and the bar, and the state is reset with -1 plus a none command.
        SetWDTime(1.5f);
        if (mController != null)
        {
            mController.SetHp(maxHp);
            mController.SetState(-1);
            mController.SetCommandNone();
        }

        currentHp = maxHp;
        if (mHpBar != null)
        {
            mHpBar.SetActive(true);
        }

        if (mNpcFightHp != null)
        {
            mNpcFightHp.Relive();
        }

        // A world boss is shown again and its AI resumed, undoing the pause that Destroy applies
        // to this type.
        if (type == FightInfo.WORLDBOSS)
        {
            ShowModel();
            mAIAgent.SetPause(false);
        }

        if (type == FightInfo.PLAYER)
        {
            mController.ShowTime();
        }

        FightManager.GetInstance().ShowFlyUi = 0;
        // Plays the revive effect on the model, so mModel must still exist.
        FightSkillManager.GetInstance().PlayEffect(Vector3.zero, mModel.transform, "force/effect/fuhuo");
    }

    public void ResetHp()
    {
        // Refills only the bar display; currentHp is left as it is.
        if (mNpcFightHp != null)
        {
            mNpcFightHp.ResetHp(maxHp);
        }
    }

    public virtual void SetModel(GameObject go)
    {
        mModel = go;
    }

    public virtual GameObject GetModel()
    {
        return mModel;
    }

    public virtual RoleController GetController()
    {
        return mController;
    }

    /// <summary>
    /// 隐藏模型
    /// </summary>
    public virtual void HideModel()
    {
        // Deactivates the whole object; ShowModel reverses this and also turns the named child
        // effects back on.
        mModel.SetActive(false);
        if (mHpBar != null)
        {
            mHpBar.SetActive(false);
        }
    }

    /// <summary>
    /// 隐藏头顶血量
    /// </summary>
    public virtual void HideHpBar()
    {
        if (mHpBar != null)
        {
            mHpBar.SetActive(false);
        }
    }

    /// <summary>
    /// 显示头顶血量
    /// </summary>
    public virtual void ShowHpBar()
    {
        if (mHpBar != null)
        {
            mHpBar.SetActive(true);
        }
    }

    /// <summary>
    /// 显示模型
    /// </summary>
    public virtual void ShowModel()
    {
        mModel.SetActive(true);
        if (mHpBar != null)
        {
            mHpBar.SetActive(true);
        }

        // Both named lookups only search direct children; a missing child is skipped.
        Transform temp = mModel.transform.FindChild("bodyeffect");
        if (temp != null)
        {
            temp.gameObject.SetActive(true);
        }

        Transform arrow = mModel.transform.FindChild("rolearrow");
        if (arrow != null)
        {
            arrow.gameObject.SetActive(true);
        }

    }

    public virtual void ShowLittleModel()
    {
        // Shrinks the model to near-zero scale and disables its BoxCollider instead of
        // deactivating it, so the object keeps running while it cannot be seen or hit through the
        // collider.
        mModel.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
        if (mHpBar != null)
        {
            mHpBar.SetActive(false);
        }

        mModel.GetComponent<BoxCollider>().enabled = false;

        Transform temp = mModel.transform.FindChild("bodyeffect");
        if (temp != null)
        {
            temp.gameObject.SetActive(false);
        }

        Transform arrow = mModel.transform.FindChild("rolearrow");
        if (arrow != null)
        {
            arrow.gameObject.SetActive(false);
        }

        if (DecoEffect != null)
        {
            DecoEffect.SetActive(false);
        }

    }

    public virtual void ShowBigModel()
    {
        // Returns early when the scale is already one; Unity's Vector3 equality is approximate, so
        // a scale very close to one also counts.
        if (mModel.transform.localScale == Vector3.one)
        {
            return;
        }
        mModel.transform.localScale = new Vector3(1f, 1f, 1f);
        if (mHpBar != null)
        {
            mHpBar.SetActive(true);
        }

        // Reverses every step of ShowLittleModel; SetDamageAction calls this when a hit would kill
        // the player.
        mModel.GetComponent<BoxCollider>().enabled = true;

        Transform temp = mModel.transform.FindChild("bodyeffect");
        if (temp != null)
        {
            temp.gameObject.SetActive(true);
        }

        Transform arrow = mModel.transform.FindChild("rolearrow");
        if (arrow != null)
        {
            arrow.gameObject.SetActive(true);
        }

        if (DecoEffect != null)
        {
            DecoEffect.SetActive(true);
        }
    }

    public virtual void PlaySkill(int index)
    {
        // Sends an attack command with the skill index to the controller.
        mController.SendCommand(RoleState.ATTACK, index);
    }

    public virtual void OnFixedUpdate()
    {

    }

    public virtual void OnUpdate()
    {
        // The AI ticks even when the controller is missing, but the early return below then skips
        // every timer, the bar and the buffs.
        if (!IHelp.GetGamePause() && mAIAgent != null)
        {
            mAIAgent.Update();
        }

        if (mController == null)
        {
            return;
        }

        // Per-second drain. Example: currentYZ 10 with timerYZ 4 goes 6, 2, then -2, which is
        // clamped to 0, turns off the stagger flag on the controller and starts the refill.
        if (boss == FightInfo.BOSSOPEN)
        {
            if (currentYZ > 0 && !yzAdding)
            {
                mYZIndex += Time.deltaTime;
                if (mYZIndex >= 1f)
                {
                    if (!yzAdding)
                    {
                        currentYZ -= timerYZ;
                        if (currentYZ <= 0)
                        {
                            currentYZ = 0;
                            mController.SetYZ(false);
                            yzAdding = true;
                        }

                        FightHeroController.getInstance().ChangeBossYZ(maxYZ, currentYZ);
                    }

                    mYZIndex = 0;
                }
            }

            // Refill. Example: timerYZ_Add 25 from 0 goes 25, 50, 75, 100; at maxYZ 100 the flag
            // is set again and draining resumes.
            if (yzAdding)
            {
                mYZIndex += Time.deltaTime;
                if (mYZIndex >= 1f)
                {
                    currentYZ += timerYZ_Add;
                    if (currentYZ >= maxYZ)
                    {
                        currentYZ = maxYZ;
                        mController.SetYZ(true);

                        yzAdding = false;
                    }

                    FightHeroController.getInstance().ChangeBossYZ(maxYZ, currentYZ);
                    mYZIndex = 0;
                }
            }
        }


        // Counts the immunity window down in real frame time.
        if (mWD)
        {
            mWDIndex += Time.deltaTime;
            if (mWDIndex >= mWDTime)
            {
                mWDIndex = 0;
                mWD = false;
            }
        }

        if (mModel != null)
        {
            mLastPos = mModel.transform.position;
        }

        // Clamps any negative health left by earlier changes.
        if (currentHp <= 0)
        {
            currentHp = 0;
        }

        if (mHpBar != null)
        {
            Vector3 pos = GetPosition();
            // Keeps the health bar over the model each frame, using the cached position when the
            // model is gone.
            mHpBar.transform.position = mHpPos + IHelp.Pos3Dto2D(pos);
        }

        if (mBuffList != null)
        {
            // Each buff advances its own timer here, after the health and position updates.
            for (int i = 0; i < mBuffList.Count; i++)
            {
                mBuffList[i].OnUpdate();
            }
        }
    }

    private void DamageCallBack(int beAttackId, int _type)
    {
        // Runs on the attacker, and beAttackId names the target; an unknown id drops the hit.
        IFightModel model = FightManager.GetInstance().GetModelById(beAttackId);
        if (model == null)
        {
            return;
        }

        // Types 1 to 3 scale attack by mAttackPerf, type 4 by twice mAttackPerf, and any other
        // type uses raw attack. Example: attack 200, perf 1.2, type 4 gives 480; a roll of +0.03
        // makes floor(494.4) = 494, plus 20 buff attack is 514, and a crit doubles it to 1028.
        int temp = attack;
        if (_type == 1)
        {
            temp = Mathf.FloorToInt(mAttackPerf * (float)attack * 1f);
        }
        if (_type == 2)
        {
            temp = Mathf.FloorToInt(mAttackPerf * (float)attack * 1f);
        }
        if (_type == 3)
        {
            temp = Mathf.FloorToInt(mAttackPerf * (float)attack * 1f);
        }
        if (_type == 4)
        {
            temp = Mathf.FloorToInt(mAttackPerf * (float)attack * 2f);
        }
        float a = UnityEngine.Random.Range(-0.05f, 0.05f);
        int hurtHp = Mathf.FloorToInt(temp * (1f + a));
        hurtHp += GetBuffAttack();
        // Crit check: a roll from 0 to 99 below crit plus buff crit doubles the damage and marks
        // the hit for the crit label.
        int num = UnityEngine.Random.Range(0, 100);
        bool flag = false;

        if (num < (crit + GetBuffCrit()))
        {
            hurtHp *= 2;
            flag = true;
        }

        // The result is a signed health change, negative for damage, as the kill checks below read
        // it with currentHp + num1 <= 0.
        int num1 = LTool.GetHurt(hurtHp, model.def, model.hurtmiss + model.GetBuffMiss());
        // The fly data is picked by type minus one, and index 4 replaces it when the hit would
        // kill a COMMONNPC target.
        AttackFlyData afd = mController.GetCurrentAttackFlyData(_type - 1);
        if (model.type == FightInfo.COMMONNPC && (model.currentHp + num1) <= 0)
        {
            //have die flag
            afd = mController.GetCurrentAttackFlyData(4);
        }

        if (model.type == FightInfo.COMMONNPC || model.type == FightInfo.BOSS)
        {
            if (model.GetAIAgent() != null)
            {
                // A damaging hit wakes a paused AI on an NPC or boss target.
                if (num1 < 0 && model.GetAIAgent().IsPause)
                {
                    model.GetAIAgent().SetPause(false);
                }
            }

            //gain mp value
            if ((model.currentHp + num1) <= 0)
            {
                float gain = 0f;
                if (model is NpcFightModel)
                {
                    gain = (model as NpcFightModel).GetAddMp();
                }
                else if (model is BoomFightModel)
                {
                    gain = (model as BoomFightModel).GetAddMp();
                }

                if (gain > 0)
                {
                    FightHeroController.getInstance().AddMp(gain);
                }
            }
        }

        // The target applies its own filters and scaling, using the attacker's position for the
        // hit reaction.
        model.SetDamageAction(mModel.transform.position, num1, flag, true, afd);
        if (type == FightInfo.PLAYER)
        {
            // Combo is counted here whether or not the target's SetDamageAction accepted the hit.
            FightHeroController.getInstance().Combo();
        }

        if (model.type == FightInfo.COMMONNPC || model.type == FightInfo.BOSS)
        {
            AIBehaviorContrller ai = model.GetAIAgent();
            if (ai != null && mController != null)
            {
                // The hit NPC or boss AI turns toward this attacker.
                ai.SetTarget(mController);
            }
        }
    }

    public virtual void PlayEffect(Transform t)
    {
        // Walks the effect tree depth first, children before their parent, and restarts every
        // particle system with Clear then Play.
        int childcount = t.childCount;
        if (childcount > 0)
        {
            for (int i = 0; i < childcount; i++)
            {
                PlayEffect(t.GetChild(i));
            }
        }

        ParticleSystem tpc = t.GetComponent<ParticleSystem>();
        if (tpc != null)
        {
            tpc.Clear();
            tpc.Play();
        }
    }

    public virtual void SetDamageAction(Vector3 attackpos, int hp, bool _bloom, bool showBeAttack, AttackFlyData _data)
    {
        // Three filters drop the hit: CanBeHurt, a model already at zero health, and a paused
        // game.
        if (!CanBeHurt())
        {
            return;
        }

        if (mWD || currentHp == 0)
        {
            return;
        }

        if (IHelp.GetGamePause())
        {
            return;
        }

        float _hurtPer = 0f;
        _hurtPer = 1f - GetHurtDel();

        // Example: hp -100, mDefendPerf 0.8 and hurt reduction 0.25 give -100 × 0.8 × 0.75 = -60;
        // FloorToInt rounds negatives down, so -60.5 becomes -61.
        hp = Mathf.FloorToInt((float)hp * mDefendPerf * _hurtPer);

        // The bar and the highlight change before the mModel check below, which guards the rest of
        // the health bookkeeping.
        mNpcFightHp.ChangeHp(hp);
        if (mController != null && hp < 0)
        {
            mController.ShowHightLight();
        }

        if (type == FightInfo.PLAYER)
        {
            FightHeroController.getInstance().ChangeHp(hp);
            // A hit that would kill the player restores full scale and ends the named skill
            // behaviour.
            if ((currentHp + hp) <= 0)
            {
                ShowBigModel();
                FightSkillManager.GetInstance().DestroyBehavior("SkillMonoType200");
            }
        }
        else if (type == FightInfo.WORLDBOSS)
        {
            FightHeroController.getInstance().ChangeHp(hp, true);
        }

        if (mModel != null)
        {
            if (showBeAttack)
            {
                // The hit effect plays only when showBeAttack is set and the effect level is
                // HIGHEFFECT.
                if (IHelp.GetEffect() == IHelp.HIGHEFFECT)
                {
                    if (mBeAttackEffect != null)
                    {
                        if (!mBeAttackEffect.activeSelf)
                        {
                            mBeAttackEffect.SetActive(true);
                        }

                        PlayEffect(mBeAttackEffect.transform);
                    }
                }
            }

            // Crits use label 3; otherwise PLAYER and WORLDBOSS use 1, BOSS and COMMONNPC use 6,
            // and any other type keeps 1.
            int labelType = 1;
            if (_bloom)
            {
                labelType = 3;
            }
            else if (this.type == FightInfo.PLAYER || this.type == FightInfo.WORLDBOSS)
            {
                labelType = 1;
            }
            else if (this.type == FightInfo.BOSS || this.type == FightInfo.COMMONNPC)
            {
                labelType = 6;
            }

            BattleLabelManager.Instance.GetNumLabel(labelType, hp, mModel.transform.position);

            currentHp += hp;

            // Star checks see health after the change but before the clamp to zero below.
            CheckStarHp();

            if (mController != null)
            {
                mController.SetHp(currentHp);
            }

            if (boss == FightInfo.BOSSOPEN)
            {
                // Boss health display follows each accepted hit.
                FightHeroController.getInstance().ChangeBossHp(currentHp);
                if (!yzAdding)
                {
                    // Each accepted hit on a boss removes delYZ unless the gauge is refilling.
                    // Reaching zero or going below it starts the refill.
                    currentYZ -= delYZ;
                    if (currentYZ <= 0)
                    {
                        currentYZ = 0;
                        mController.SetYZ(false);
                        yzAdding = true;
                    }
                    FightHeroController.getInstance().ChangeBossYZ(maxYZ, currentYZ);
                }
            }

            if (currentHp <= 0)
            {
                // Only a BOSS in fight type 1 sets the boss-dead flag, shakes the camera and plays
                // the death sound.
                if (type == FightInfo.BOSS && FightManager.GetInstance().GetFightType() == 1)
                {
                    FightManager.GetInstance().SetBossDie(true);
                    CameraController.Instance.Shake("shake2", 0.5f, 3f, 0);
                    FightSoundManager.Instance.PlaySound("force/sound/bossdie");
                }

                if (mHpBar != null)
                {
                    mHpBar.SetActive(false);
                }

                // Reports the death to the star checks with this model, then clamps health and
                // sets DEAD; Destroy is reached later through DieCallBack, the death callback
                // registered in Init.
                FightManager.GetInstance().CheckStar(1, this);

                currentHp = 0;

                if (mController != null)
                {
                    mController.SetState(RoleState.DEAD);
                }
            }

            if (mDamageController != null)
            {
                // Passes the attack position and fly data on for the hit reaction.
                mDamageController.SetDamageAction(attackpos, _data);
            }
        }
    }

    private void DelaySlow()
    {
        SceneScriptManager.TimeSlow(1f, 0.2f);
    }

    public void AddHp(int hp)
    {
        // Dead models are ignored, and health is capped at maxHp.
        if (mController.GetState() == RoleState.DEAD)
        {
            return;
        }
        currentHp += hp;
        if (currentHp > maxHp)
        {
            currentHp = maxHp;
        }

        mController.SetHp(currentHp);

        // The display is told the requested amount, not the capped gain: at 90 of 100, adding 30
        // sets currentHp to 100 but passes 30 here.
        FightHeroController.getInstance().ChangeHp(hp);
        mNpcFightHp.ChangeHp(hp);
        BattleLabelManager.Instance.GetNumLabel(2, hp, mModel.transform.position);
        FightSkillManager.GetInstance().PlayEffect(Vector3.zero, mModel.transform, "force/effect/red");

        CheckStarHp();
    }

    /// <summary>
    /// buff加减血量,显示样式与普通加减血不同,为1或2类型显示
    /// </summary>
    /// <param name="hp"></param>
    public void BuffChangeHp(int hp)
    {
        // Unlike SetDamageAction this skips immunity and scaling and has no lower clamp or death
        // handling; negative health left here is clamped by OnUpdate on the next frame.
        if (mController.GetState() == RoleState.DEAD)
        {
            return;
        }

        currentHp += hp;
        if (currentHp > maxHp)
        {
            currentHp = maxHp;
        }

        mController.SetHp(currentHp);

        // Only WORLDBOSS and PLAYER types update the hero display, the world boss through its
        // flagged overload.
        if (type == FightInfo.WORLDBOSS)
        {
            FightHeroController.getInstance().ChangeHp(hp, true);
        }
        else if (type == FightInfo.PLAYER)
        {
            FightHeroController.getInstance().ChangeHp(hp);
        }

        mNpcFightHp.ChangeHp(hp);

        int labelType = 1;
        // Negative changes use label 1, while zero and positive ones use label 2.
        if (hp < 0)
        {
            labelType = 1;
        }
        else
        {
            labelType = 2;
        }
        BattleLabelManager.Instance.GetNumLabel(labelType, hp, mModel.transform.position);
    }

    public void AddHp(int hp, bool flag)
    {
        // Same steps as AddHp(int), except the label and heal effect appear only when flag is true
        // and no star check follows.
        if (mController.GetState() == RoleState.DEAD)
        {
            return;
        }

        currentHp += hp;
        if (currentHp > maxHp)
        {
            currentHp = maxHp;
        }

        mController.SetHp(currentHp);

        FightHeroController.getInstance().ChangeHp(hp);
        mNpcFightHp.ChangeHp(hp);

        if (flag)
        {
            BattleLabelManager.Instance.GetNumLabel(2, hp, mModel.transform.position);
            FightSkillManager.GetInstance().PlayEffect(Vector3.zero, mModel.transform, "force/effect/red");
        }
    }

    private void CheckStarHp()
    {
        if (type == FightInfo.PLAYER || type == FightInfo.WORLDBOSS || type == FightInfo.ASSIST)
        {
            // Health ratio for star checks. Example: 30 of 120 gives 0.25, sent as [type, 0.25]
            // with check kind 2.
            float hpP = (float)currentHp / (float)maxHp;
            ArrayList providerData = new ArrayList();
            providerData.Add(type);
            providerData.Add(hpP);
            FightManager.GetInstance().CheckStar(2, providerData);
        }
    }

    //判断击杀条件：最后击杀
    private void CheckKill()
    {
        if (type == FightInfo.COMMONNPC)
        {
        }
    }

    //判断击杀条件：技能击杀
    private void CheckSkillKill()
    {
    }

    //回调
    private void SkillStartCallBack()
    {
        // Hides the health bar and direction arrow while a skill plays; SkillOverCallBack shows
        // them again.
        mNpcFightHp.gameObject.SetActive(false);
        Transform arrow = mModel.transform.FindChild("rolearrow");
        if (arrow != null)
        {
            arrow.gameObject.SetActive(false);
        }
    }
    private void SkillOverCallBack()
    {
        mNpcFightHp.gameObject.SetActive(true);
        Transform arrow = mModel.transform.FindChild("rolearrow");
        if (arrow != null)
        {
            arrow.gameObject.SetActive(true);
        }
    }

    public void AddMp()
    {
        // Plays the effect only; the MP value itself is changed elsewhere.
        FightSkillManager.GetInstance().PlayEffect(Vector3.zero, mModel.transform, "force/effect/blue");
    }

    private void DieCallBack()
    {
        // Registered in Init as the death callback, so a death reported by DamageController leads
        // here.
        Destroy();
    }

    public virtual void Destroy()
    {
        // Scene teardown applies only to BOSS and COMMONNPC types: in dungeons a common NPC model
        // is destroyed while a boss model stays for the win money effect, and in PVP the model is
        // deactivated and destroyed.
        if (type == FightInfo.BOSS || type == FightInfo.COMMONNPC)
        {
            if (FightManager.GetInstance().GetFightType() == FightInfo.FIGHT_TYPE_DUNGEON)
            {
                if (mModel != null)
                {
                    if (type != FightInfo.BOSS)
                    {
                        GameObjectTool.Destroy(mModel);
                        mModel = null;
                    }
                    else
                    {
                        FightManager.GetInstance().PlayWinMoneyEffect(mModel.transform);
                    }
                }
            }
            else if (FightManager.GetInstance().GetFightType() == FightInfo.FIGHT_TYPE_PVP)
            {
                mModel.SetActive(false);
                GameObjectTool.Destroy(mModel);
                mModel = null;
            }

            if (mHpBar != null)
            {
                GameObjectTool.Destroy(mHpBar);
                mHpBar = null;
            }

            // The controller is unregistered from RoleManager before the reference is dropped.
            RoleManager.Instance.DeleteEnemyRole(mController);
            if (mController != null)
            {
                mController = null;
            }

            if (mAIAgent != null)
            {
                mAIAgent.OnDestroy();
                mAIAgent = null;
            }
        }

        // Buffs are destroyed for every type; the list is cleared rather than dropped, so AddBuff
        // still works after a ReLive.
        if (mBuffList != null)
        {
            for (int i = 0; i < mBuffList.Count; i++)
            {
                mBuffList[i].OnDestroy();
            }

            mBuffList.Clear();
        }

        if (boss == FightInfo.BOSSOPEN)
        {
            FightHeroController.getInstance().HideBossHp();
        }

        FightManager.GetInstance().RemoveFightModel(this);
        // A world boss keeps its AI, paused here, so ReLive can resume it.
        if (type == FightInfo.WORLDBOSS)
        {
            mAIAgent.SetPause(true);
        }
    }

    public static IFightModel CreateModel(int _type, int _boss, int _id, int heroId, int _hp, int _attack, int _def, int _crit, int hurtmiss, GameObject _model)
    {
        // Builds a model from config by type: PLAYER and WORLDBOSS become RoleFightModel,
        // COMMONNPC and BOSS become NpcFightModel or BoomFightModel; other types create none.
        IFightModel temp = null;
        //camp
        int camp = 0;
        float modelPer = 1.0f;
        int detailId = 0;
        if (_type == FightInfo.PLAYER)
        {
            temp = new RoleFightModel();
            HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(heroId);
            temp.name = heroData.name;
            detailId = heroData.detail_id;

            // Animation clips are looked up by the asset bundle name of the model path and
            // attached through a new ClipMono.
            string path = ComTool.GetABNameByPath(heroData.model);
            ClipMono tempM = _model.AddComponent<ClipMono>();
            List<ClipData> clipsDataList = ConfigManager.Instance.ClipsConfigClass.GetClips(path);
            tempM.SetClipData(path, clipsDataList);

            //添加装饰类显示AND刷新装饰显示
            NpcObject no = ServiceManager.ServiceScene.GetMainRole().GetNpcById(_id);
            // A decoration is added when the main role's NpcObject with this id has a non-zero
            // decoid; it is parented to the model with a zero local pose and kept for
            // ShowLittleModel and ShowBigModel.
            if (no != null && no.decoid != 0)
            {
                DecoData decoData = ConfigManager.Instance.DecoConfigClass.GetData(no.decoid);
                string decoName = ComTool.GetABNameByPath(decoData.model);
                UnityEngine.Object decoPrefab = IResManager.Instance.GetRes(decoData.model, decoName);
                GameObject temp_Deco = GameObjectTool.Instantiate(decoPrefab);
                temp_Deco.transform.parent = _model.transform;
                temp_Deco.transform.localPosition = Vector3.zero;
                temp_Deco.transform.localRotation = Quaternion.identity;
                temp.DecoEffect = temp_Deco.gameObject;
            }
        }
        else if (_type == FightInfo.COMMONNPC || _type == FightInfo.BOSS)
        {
            // A direct child named boom_effect selects the boom variant.
            if (_model.transform.FindChild("boom_effect") != null)
            {
                temp = new BoomFightModel();
            }
            else
            {
                temp = new NpcFightModel();
            }

            camp = FightInfo.ENEMY_CAMP;
            NpcData npcData = ConfigManager.Instance.NpcConfigClass.GetNpcData(heroId);
            temp.name = npcData.name;
            _model.transform.localScale = new Vector3(npcData.scale, npcData.scale, npcData.scale);

            //npc默认朝左，暂时转过一技
            _model.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));

            // The config scale also sets the health bar height below.
            modelPer = npcData.scale;
            detailId = npcData.detail_id;

            string path = ComTool.GetABNameByPath(npcData.model);
            ClipMono tempM = _model.AddComponent<ClipMono>();
            List<ClipData> clipsDataList = ConfigManager.Instance.ClipsConfigClass.GetClips(path);
            tempM.SetClipData(path, clipsDataList);
        }
        else if (_type == FightInfo.WORLDBOSS)
        {
            temp = new RoleFightModel();
            HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(heroId);
            temp.name = heroData.name;
            detailId = heroData.detail_id;

            string path = ComTool.GetABNameByPath(heroData.model);
            ClipMono tempM = _model.AddComponent<ClipMono>();
            List<ClipData> clipsDataList = ConfigManager.Instance.ClipsConfigClass.GetClips(path);
            tempM.SetClipData(path, clipsDataList);
        }

        temp.camp = camp;
        temp.type = _type;
        temp.boss = _boss;
        temp.id = _id;
        temp.heroId = heroId;

        temp.maxHp = _hp;
        temp.currentHp = _hp;
        temp.attack = _attack;
        temp.def = _def;
        temp.crit = _crit;
        temp.hurtmiss = hurtmiss;
        // Action details come from the hero or NPC config chosen above; Init passes them to the
        // controller.
        temp.mDetailData = ConfigManager.Instance.ActionDetailConfigClass.GetData(detailId);

        //生成血量条
        string hp_path = "force/model/hp";
        // The bar sits under the UI camera at 0.6 times the model scale, or 1.0 times it for
        // bosses, whose bar starts hidden. Example: scale 1.5 gives 0.9, or 1.5 for a boss.
        string decoPath = ComTool.GetABNameByPath(hp_path);
        UnityEngine.Object prefab_Deco = IResManager.Instance.GetRes(hp_path, decoPath);
        GameObject hpModel = GameObjectTool.Instantiate(prefab_Deco);
        Transform uiTran = IHelp.GetUICamera().transform;
        hpModel.transform.parent = uiTran;
        Vector3 hpPos = new Vector3(0f, 0.6f * modelPer, 0f);
        if (_boss == FightInfo.BOSSOPEN)
        {
            hpPos = new Vector3(0f, 1.0f * modelPer, 0f);

            hpModel.SetActive(false);
        }

        temp.mHpPos = hpPos;
        hpModel.transform.localScale = Vector3.one;
        temp.mHpBar = hpModel;

        Vector3 pos = _model.transform.position;
        hpModel.transform.position = hpPos + IHelp.Pos3Dto2D(pos);

        // The hit effect is parented to the model at its origin and kept inactive until
        // SetDamageAction turns it on.
        hp_path = "force/effect/beattack";
        decoPath = ComTool.GetABNameByPath(hp_path);
        prefab_Deco = IResManager.Instance.GetRes(hp_path, decoPath);
        GameObject hpBeAttackModel = GameObjectTool.Instantiate(prefab_Deco);
        hpBeAttackModel.transform.parent = _model.transform;
        hpBeAttackModel.transform.localPosition = new Vector3(0f, 0f, 0f);
        hpBeAttackModel.SetActive(false);
        temp.mBeAttackEffect = hpBeAttackModel;

        // SetModel must come before Init, because Init reads the controllers from mModel.
        temp.SetModel(_model);
        temp.Init();

        //double render
        RoleController controller = _model.GetComponent<RoleController>();
        // Registers the model's RoleController with SceneBoardManager once the model is set up.
        SceneBoardManager.GetInstance().RisModelInScene(controller);

        return temp;
    }
}
