/*
 * Runs a per-frame AI state machine for the RoleController on the same object. SetNextSeekMode
 * queues a mode, and ChangeToSeekMode applies it by pointing the OnUpDate delegate at the matching
 * virtual action. Update ticks the skill and attack-3 cooldowns and then calls that delegate. It
 * does nothing while the game is paused or the fight is over, or before any mode has been applied.
 * Start must run before the speed setters take effect, because it resolves _owner. Subclasses
 * override the actions to decide targets, movement and attacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SeeKMode
{
    public const int None = 0;
    public const int Idle = 1;
    public const int FollowRole = 2;
    public const int FindEnemy = 3;
    public const int FeintAttack = 4;
    public const int RunAway = 5;
}

public class AIAgent : MonoBehaviour
{
    protected AttackActionEx mAttackAction;
    /// <summary>
    /// Seconds between attack decisions in EnemyAIAgent. SetTimeForAttack jitters it.
    /// </summary>
    private float _timeForAttack = 5;
    /// <summary>
    /// Countdown to the next attack decision. At 0 the next in-range frame decides immediately.
    /// </summary>
    protected float _timeForWander = 0;
    /// <summary>
    /// Full length of the warning phase before a skill fires.
    /// </summary>
    protected float _timeForWarning = 3;
    /// <summary>
    /// Remaining warning time. It is counted down during a warning and refilled from
    /// _timeForWarning when the skill fires.
    /// </summary>
    protected float _timeForWarningIndex = 3;
    /// <summary>
    /// Set by SetNextSeekMode. Subclass actions clear it at their start and test it at their end to
    /// decide whether to call ChangeToSeekMode.
    /// </summary>
    protected bool _change;
    protected int _nextSeekMode;
    protected int _currentSeekMode;
    protected RoleController _targetRole;
    protected RoleController _owner;

    //距离，检索其他人的半径
    public float SeekDistance = 1000;
    //保持自己在周围距离
    public float SelfDistance = 10;
    // 攻击距离
    private float AttackDistance = 3.5f;
    //开小差距离
    public float SafeDistance = 3;

    //技能CD
    protected float mSkillCD = 1f;
    //攻击3CD
    protected float mAttack3CD = 1f;

    //移动速度
    protected float mSeekSpeed = 0;

    //技能CD历时
    protected float mSkillIndex;

    //是否使用技能
    protected bool mSkilled;
    //是否正在预警
    protected bool mWarninged;

    //攻击3CD历史
    protected float mAttack3Index;
    //是否已经使用攻击3
    protected bool mAttack3ed;

    //瞬时朝向
    protected bool mFastFace;

    protected float mFastOffect = 0.3f;

    /// <summary>
    /// Reset to Delay on every mode change and counted down only by the base actions.
    /// </summary>
    protected float _delay = 0;
    public float Delay = 0.2f;

    /// <summary>
    /// Also restarts the running timer and clears mSkilled, so the skill is available right away
    /// under the new cooldown.
    /// </summary>
    public void SetSkillCD(float cd)
    {
        mSkillCD = cd;
        mSkillIndex = 0f;
        mSkilled = false;
    }

    /// <summary>
    /// Adds jitter of up to half a second either way. For example, t = 2 yields a value between 1.5
    /// and 2.5.
    /// </summary>
    public void SetTimeForAttack(float t)
    {
        _timeForAttack = t;
        float rand = UnityEngine.Random.Range(-0.5f, 0.5f);
        _timeForAttack += rand;
    }

    /// <summary>
    /// Sets both the total and the remaining countdown, so the next warning starts at full length.
    /// </summary>
    public void SetTimeForWarning(float t)
    {
        _timeForWarning = t;
        _timeForWarningIndex = t;
    }

    public float GetTimeForWarning()
    {
        return _timeForWarning;
    }

    /// <summary>
    /// Stores the base speed so that ResumeSpeed can restore it after SetSuperSpeed.
    /// </summary>
    public void SetSpeed(float _speed)
    {
        mSeekSpeed = _speed;
        if (_owner != null)
        {
            _owner.GetComponent<NavMeshAgent>().speed = mSeekSpeed;
        }
    }

    /// <summary>
    /// Triples the agent speed without changing mSeekSpeed. For example, 2 becomes 6, and
    /// ResumeSpeed returns it to 2.
    /// </summary>
    public void SetSuperSpeed()
    {
        if (_owner != null)
        {
            _owner.GetComponent<NavMeshAgent>().speed = mSeekSpeed * 3;
        }
    }

    public void ResumeSpeed()
    {
        if (_owner != null)
        {
            _owner.GetComponent<NavMeshAgent>().speed = mSeekSpeed;
        }
    }

    public float GetTimeForAttack()
    {
        return _timeForAttack;
    }

    public void SetAttackDistance(float t)
    {
        AttackDistance = t;
    }

    public float GetAttackDistance()
    {
        return AttackDistance;
    }

    /// <summary>
    /// Each list holds two bounds, [low, high), on a roll from 0 to 99. EnemyAIAgent tests attack,
    /// then attack 3, then skill, so an overlap favours the earlier list.
    /// </summary>
    public List<int> mAttackRange;
    public List<int> mAttack3Range;
    public List<int> mSkillRange;

    /// <summary>
    /// Replaces all three lists on every call. Unlike SetSkillCD, it leaves the running cooldown
    /// timers untouched.
    /// </summary>
    public void SetAIData(int ar1, int ar2, int a3r1, int a3r2, int sr1, int sr2, float skillcd, float attack3cd)
    {
        mAttackRange = new List<int>();
        mAttackRange.Add(ar1);
        mAttackRange.Add(ar2);

        mAttack3Range = new List<int>();
        mAttack3Range.Add(a3r1);
        mAttack3Range.Add(a3r2);

        mSkillRange = new List<int>();
        mSkillRange.Add(sr1);
        mSkillRange.Add(sr2);

        mSkillCD = skillcd;
        mAttack3CD = attack3cd;
    }

    public virtual void SetTarget(RoleController ac)
    {
        _targetRole = ac;
    }

    public RoleController GetController()
    {
        return _owner;
    }

    protected AttackDate _attackdata;
    public AttackDate GetAttackData()
    {
        return _attackdata;
    }

  
    /// <summary>
    /// The base version stores only the attack data. seekrange and safedistance are ignored.
    /// </summary>
    public virtual void Init(AttackDate attackdata, float seekrange, float safedistance)
    {
        _attackdata = attackdata;
    }

	// Use this for initialization
	public void Start ()
    {
        // Until this runs, _owner is null and SetSpeed, SetSuperSpeed and ResumeSpeed leave the
        // NavMeshAgent unchanged.
        _owner = GetComponent<RoleController> ();
        mAttackAction = new AttackActionEx();
        mAttackAction.Init(this);
	}

    /// <summary>
    /// Stays null until ChangeToSeekMode first runs. Until then Update does nothing, cooldowns
    /// included.
    /// </summary>
    public VoidDelegate OnUpDate;
    private int mFrame = 0;
    

    // Update is called once per frame
    public void Update()
    {
        // While paused or after the fight, cooldowns also stop advancing.
        if (IHelp.GetGamePause() || IHelp.GetFightOver())
        {
            return;
        }
        if (OnUpDate != null)
        {
            // Cooldowns tick only while a mode delegate is set. With mSkillCD = 1 the skill frees
            // up about one second after mSkilled was set.
            if (mSkilled)
            {
                mSkillIndex += Time.deltaTime;
                if (mSkillIndex >= mSkillCD)
                {
                    mSkillIndex = 0f;
                    mSkilled = false;
                }
            }
            
            if (mAttack3ed)
            {
                mAttack3Index += Time.deltaTime;
                if (mAttack3Index >= mAttack3CD)
                {
                    mAttack3Index = 0f;
                    mAttack3ed = false;
                }
            }
            
            OnUpDate();
        }       
    }

    /// <summary>
    /// Only queues the mode; nothing changes until ChangeToSeekMode runs.
    /// </summary>
    protected void SetNextSeekMode(int seekMode)
    {
        _change = true;
        _nextSeekMode = seekMode;
    }

    /// <summary>
    /// Applies the queued mode and resets the queue to None. An int outside the switch updates
    /// _currentSeekMode but keeps the old delegate.
    /// </summary>
    protected void ChangeToSeekMode()
    {
        _change = false;

        _currentSeekMode = _nextSeekMode;
        _nextSeekMode = SeeKMode.None;

        _delay = Delay;

        switch (_currentSeekMode)
        {
            case SeeKMode.None:
                OnUpDate = NoneAction;
                break;
            case SeeKMode.FindEnemy:
                // Makes FindEnemy snap the owner's facing toward the target once, on its first
                // active frame.
                mFastFace = true;
                OnUpDate = FindEnemyAction;
                break;
            case SeeKMode.FeintAttack:
                OnUpDate = FeintAttackAction;
                break;
            case SeeKMode.RunAway:
                OnUpDate = RunAwayAction;
                break;
            case SeeKMode.FollowRole:
                OnUpDate = FollowRoleAction;
                break;
            case SeeKMode.Idle:
                OnUpDate = IdleAction;
                break;
        }
    }

    /// <summary>
    /// The base actions only count down _delay. Overrides that call them carry on with their own
    /// logic after the call whether or not the delay has expired.
    /// </summary>
    protected virtual void NoneAction()
    {
        if(_delay > 0)
        {
            _delay -= Time.deltaTime;
            return;
        }
    }

    protected virtual void FindEnemyAction()
    {
        if(_delay > 0)
        {
            _delay -= Time.deltaTime;
            return;
        }
    }

    protected virtual void FeintAttackAction()
    {
        if(_delay > 0)
        {
            _delay -= Time.deltaTime;
            return;
        }
    }

    protected virtual void RunAwayAction()
    {
        if(_delay > 0)
        {
            _delay -= Time.deltaTime;
            return;
        }
    }

    protected virtual void FollowRoleAction()
    {
        if(_delay > 0)
        {
            _delay -= Time.deltaTime;
            return;
        }
    }

    protected virtual void IdleAction()
    {
        if(_delay > 0)
        {
            _delay -= Time.deltaTime;
            return;
        }
    }    
}
