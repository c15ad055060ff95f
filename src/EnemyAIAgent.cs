/*
 * Runs a chaser AI that targets the main player by default. FindEnemy steers the NavMeshAgent
 * toward the target and switches to FeintAttack once in attack range. FeintAttack faces the target
 * and, every GetTimeForAttack seconds, picks attack, attack 3 or skill from a roll. Choosing the
 * skill starts a warning phase, which freezes navigation updates and fires skill 2 when the
 * warning countdown ends. Assassins run at triple speed while far from the target. Both modes
 * return to FindEnemy or None as range and death checks change.
 */
using System;
using UnityEngine;

public class EnemyAIAgent : AIAgent
{
    /// <summary>
    /// Seconds to wait before backing away in RunAwayAfterAttackAction. It is reset to 3 when that
    /// method hands back to a chase mode.
    /// </summary>
    private float _delayrun = 3f;

    public override void Init(AttackDate attackdata, float seekrange, float safedistance)
    {
        _attackdata = attackdata;
    }

    /// <summary>
    /// Ignores the current target, so the mode, delay and one-time facing are not restarted. A new
    /// target forces FindEnemy immediately.
    /// </summary>
    public override void SetTarget(RoleController ac)
    {
        if (_targetRole == ac)
        {
            return;
        }
        base.SetTarget(ac);
        SetNextSeekMode(SeeKMode.FindEnemy);
        ChangeToSeekMode();
    }
		
	/// <summary>
	/// With no target it adopts the main role and returns false, so range checks start on the next
	/// call. The range limit is max(SeekDistance², 25), at least 5 units.
	/// </summary>
	public bool CanSeekTarget()
	{
        bool ret = false;
        if (_targetRole == null)
        {
            _targetRole = CommandManager.GetInstance().GetMainRoleController();
            return ret;
        }
        if (_targetRole.GetState() == Command.CMD_Die || _owner.GetState() == Command.CMD_Die || _owner.GetState() == Command.CMD_Stop)
        {
            return ret;
        }
		if ((_targetRole.transform.localPosition - _owner.transform.localPosition).sqrMagnitude < Mathf.Max(SeekDistance * SeekDistance, 25))
		{
            ret = true;
		}else{
			ret = false;
		}
		return ret;
	}

    /// <summary>
    /// The limit 2*2 + 2*2 = 8 means a distance above about 2.83 units.
    /// </summary>
    public bool NeedSuperSpeed()
    {
        if (_owner.GetRoleType() != RoleType.Assassin)
        {
            return false;
        }
        bool ret = false;
        if (_targetRole == null)
        {
            _targetRole = CommandManager.GetInstance().GetMainRoleController();
            return ret;
        }
        if (_targetRole.GetState() == Command.CMD_Die || _owner.GetState() == Command.CMD_Die || _owner.GetState() == Command.CMD_Stop)
        {
            return ret;
        }
        if ((_targetRole.transform.localPosition - _owner.transform.localPosition).sqrMagnitude > 2 * 2 + 2*2)
        {
            ret = true;
        }
        else
        {
            ret = false;
        }
        return ret;
    }

    /// <summary>
    /// AttackDistance 3.5 gives a limit of 12.25. The limit never drops below 1 unit.
    /// </summary>
    public bool CanAttackTarget()
    {
        bool ret = false;
		if(_targetRole == null)
		{
			_targetRole = CommandManager.GetInstance().GetMainRoleController();
			return false;
		}
        if (_targetRole.GetState() == Command.CMD_Die || _owner.GetState() == Command.CMD_Die || _owner.GetState() == Command.CMD_Stop)
        {
            return ret;
        }
        if ((_targetRole.transform.localPosition - _owner.transform.localPosition).sqrMagnitude < Mathf.Max(GetAttackDistance() * GetAttackDistance(), 1))
        {
            ret = true;
        }
        else
        {
            ret = false;
        }
        return ret;
    }

    /// <summary>
    /// Expects _targetRole to be set; unlike the checks above, it does not adopt the main role.
    /// SafeDistance 3 gives a limit of 9, and the minimum is 3.
    /// </summary>
    public bool CanSafeTarget()
    {
		bool ret = false;
        if (_targetRole.GetState() == Command.CMD_Die || _owner.GetState() == Command.CMD_Stop)
		{
			return ret;
		}
        if ((_targetRole.transform.localPosition - _owner.transform.localPosition).sqrMagnitude < Mathf.Max(SafeDistance * SafeDistance, 3))
        {
            ret = true;
        }
        else
        {
            ret = false;
        }
        return ret;
    }

    /// <summary>
    /// Flattens to the horizontal plane. When both positions coincide the vector is zero and the
    /// facing is kept.
    /// </summary>
    protected void UpdateFaceTarget()
    {
        Vector3 forward = _targetRole.transform.localPosition - _owner.transform.localPosition;
        forward.y = 0;
        forward.Normalize();
        if (forward != Vector3.zero)
        {
            _owner.transform.forward = forward;
        }
    }
	
	protected override void NoneAction()
	{
		base.NoneAction();
	}
		
	protected override void FindEnemyAction()
	{
		base.FindEnemyAction();
		
		// Cleared so that only requests made in this frame trigger a switch.
		_change = false;

        // Super speed is switched on here and switched off only when an assassin reaches attack
        // range.
        if (NeedSuperSpeed())
        {
            SetSuperSpeed();
            _owner.SetSuperSpeed(true);
        }
		if(CanSeekTarget())
		{
            if (mFastFace)
            {
                mFastFace = false;
                UpdateFaceTarget();
            }

            bool runstop = false;
            // States in which the owner cannot move, including raw state 300. The agent is halted
            // and the frame ends, so the check repeats every frame until the state clears.
            if (_owner.GetState() == Command.CMD_Skill || _owner.GetState() == Command.CMD_Stop || _owner.GetState() == 300 || _owner.GetState() == Command.CMD_BeAttack || _owner.GetState() == Command.CMD_BeAttackBack || _owner.GetState() == Command.CMD_BeAttackFly || _owner.GetState() == Command.CMD_StandUp || _owner.GetState() == Command.CMD_Die)
            {
                runstop = true;
                GetComponent<NavMeshAgent>().enabled = false;
                GetComponent<NavMeshAgent>().enabled = true;

                transform.GetComponent<NavMeshAgent>().Stop();
            }

            if (runstop)
            {
                return;
            }

            // While a warning is pending, the destination is left alone.
            if (!mWarninged)
            {
                transform.GetComponent<NavMeshAgent>().Resume();
                transform.GetComponent<NavMeshAgent>().destination = _targetRole.transform.localPosition;
                _owner.SetCommandMove();
            }
								
			if(CanAttackTarget())
			{
                if (_owner.GetRoleType() == RoleType.Assassin)
                {
                    ResumeSpeed();
                    _owner.SetSuperSpeed(false);
                }
                GetComponent<NavMeshAgent>().enabled = false;
                GetComponent<NavMeshAgent>().enabled = true;
                transform.GetComponent<NavMeshAgent>().Stop();

				// Movement is halted and the command cleared before FeintAttack begins.
				SetNextSeekMode(SeeKMode.FeintAttack);
                _owner.SendCommand(Command.CMD_None);
			}
		}else{
            // A target out of range leaves the owner in FindEnemy, retrying each frame, unless the
            // owner itself is dead.
            if (_owner.GetState() == Command.CMD_Die)
            {
                SetNextSeekMode(SeeKMode.None);                
            }
        }
		if(_change){
			ChangeToSeekMode();
		}
	}
	
	protected override void FeintAttackAction()
	{
		base.FeintAttackAction();
		
		_change = false;
        // Warning phase. The countdown falls each frame, and at zero skill 2 fires unless the
        // owner is dead or stopped. The skill cooldown starts either way. With _timeForWarning = 3
        // the skill comes about 3 seconds after it was chosen.
        if (mWarninged)
        {
            if (_timeForWarningIndex <= 0f)
            {
                if (_owner.GetState() != Command.CMD_Die && _owner.GetState() != Command.CMD_Stop)
                {
                    _owner.ForcePlaySkill(2);
                }
                                
                mSkilled = true;
                mSkillIndex = 0;
                mWarninged = false;
                _timeForWarningIndex = GetTimeForWarning();
            }
            else
            {
                _timeForWarningIndex -= Time.deltaTime;
            }
            // No range checks or mode changes happen during a warning.
            return;
        }

		if(CanAttackTarget())
		{
            bool preventskill = false;
            // Knocked-down states and raw state 300 skip both facing and attack decisions for this
            // frame.
            if (_owner.GetState() == Command.CMD_BeAttackFly || _owner.GetState() == Command.CMD_StandUp || _owner.GetState() == 300)
            {
                preventskill = true;
            }
            if (preventskill)
            {
                return;
            }
            UpdateFaceTarget();                        

            // One decision per GetTimeForAttack seconds. _timeForAttack = 5 means a roll about
            // every 5 seconds while in range.
            if (_timeForWander <= 0)
			{
				_timeForWander = GetTimeForAttack();

                if (mAttackRange != null && mAttack3Range != null && mSkillRange != null)
                {
                    // With ranges [0,60), [60,80) and [80,100), a roll of 72 picks attack 3. That
                    // branch only starts the attack-3 cooldown and sends no command here.
                    int rnd = UnityEngine.Random.Range(0, 100);
                    if (rnd >= mAttackRange[0] && rnd < mAttackRange[1])
                    {
                        //attack1
                        _owner.SendCommand(Command.CMD_Attack);
                    }
                    else if (rnd >= mAttack3Range[0] && rnd < mAttack3Range[1])
                    {
                        if (mAttack3ed)
                        {
                        }
                        else
                        {
                            mAttack3ed = true;
                            mAttack3Index = 0;
                        }
                    }
                    else if (rnd >= mSkillRange[0] && rnd < mSkillRange[1])
                    {
                        if (mSkilled)
                        {
                        }
                        else
                        {
                            // Only starts the warning and clears the command. The skill itself
                            // fires from the warning phase on later frames.
                            if (!mWarninged)
                            {
                                mWarninged = true;
                                if (_owner != null)
                                {
                                    _owner.SetCommandNone();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without AI data, every decision is a plain attack.
                    _owner.SendCommand(Command.CMD_Attack);
                }
			}
			else
			{
				_timeForWander -= Time.deltaTime;
			}
		}
        else if (CanSeekTarget())
        {
            // The target has left attack range but is still within seek range, so the owner chases
            // again.
            SetNextSeekMode(SeeKMode.FindEnemy);
        }
        else
        {
            if (_owner.GetState() == Command.CMD_Die)
            {
                SetNextSeekMode(SeeKMode.None);               
            }
        }
        if (_change)
        {
            ChangeToSeekMode();
        }
	}
	
	/// <summary>
	/// Retreat helper. While _timeForWander is positive, it counts down both timers. Once _delayrun
	/// reaches 0 and the target is within safe distance, it moves straight away from the target;
	/// otherwise it stands and faces the target. After the wander time runs out and the target is
	/// within seek range, it resets _delayrun and picks FeintAttack or FindEnemy. It uses ret
	/// rather than _change, so only its own request triggers the switch.
	/// </summary>
	protected void RunAwayAfterAttackAction()
	{
        bool ret = false;
        if (_timeForWander > 0)
        {
            _timeForWander -= Time.deltaTime;
            
            _delayrun -= Time.deltaTime;
            if (CanSafeTarget() && _delayrun <= 0)
            {
                Vector3 vec = _owner.transform.localPosition - _targetRole.transform.localPosition;
                _owner.SendCommand(Command.CMD_Move, vec.normalized);
            }
            else
            {
                _owner.SendCommand(Command.CMD_None);
                UpdateFaceTarget();
            }            
        }
        else if (CanSeekTarget())
        {
            _delayrun = 3f;
            ret = true;
			if(CanAttackTarget()){				
            	SetNextSeekMode(SeeKMode.FeintAttack);
			}else{
				SetNextSeekMode(SeeKMode.FindEnemy);
			}
        }
        if (ret)
        {
            ChangeToSeekMode();
        }
        
	}

    protected override void RunAwayAction()
    {
        base.RunAwayAction();
    }

    protected override void FollowRoleAction()
    {
        base.FollowRoleAction();
    }

    protected override void IdleAction()
    {
        base.IdleAction();
    }    
}
