/*
 * Runs a companion AI that trails a leader at a random offset, chases the nearest living enemy
 * within SeekDistance, and idles once close enough to the leader. SetLeader starts it in
 * FollowRole. FollowRole steers the NavMeshAgent to the leader's position plus an offset chosen
 * once per approach. Idle and FollowRole both check for enemies and switch to FindEnemy when one
 * is in range. FindEnemy and FeintAttack first run the inherited EnemyAIAgent chase-and-attack
 * logic through base, then fall back to FollowRole when no enemy qualifies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BabyAIAgent : EnemyAIAgent
{
	protected Vector3 _targetPosition;
	private RoleController _leader;

    /// <summary>
    /// Applies FollowRole immediately instead of waiting for the next action to switch.
    /// </summary>
    public void SetLeader(RoleController leader)
    {
        _leader = leader;
        SetNextSeekMode(SeeKMode.FollowRole);
        ChangeToSeekMode();
    }
	
	/// <summary>
	/// Returns false while the owner is in raw state 300. When the leader has died it clears
	/// _leader and returns false, so CanSafeInLeader also fails from then on.
	/// </summary>
	protected bool CanFollowLeader()
	{
		bool ret = false;
		int currentstate = _owner.GetState ();
        if (currentstate == 300)
        {
            return false;
        }
		if (_leader != null) {
			if(_leader.GetState() == Command.CMD_Die)
			{
				_leader = null;
				return ret;
			}
			ret = true;
		}
		return ret;
	}

    /// <summary>
    /// Picks the nearest living enemy by world distance. A dead current target is cleared, and the
    /// method returns false for that frame. If the nearest enemy is already the target, it returns
    /// true without a range check. Otherwise the enemy must lie within max(SeekDistance², 25), at
    /// least 5 units. With SeekDistance = 1000 the limit is 1,000,000.
    /// </summary>
    protected bool CanSeekEnemy()
    {
        bool ret = false;

        if (_targetRole != null && _targetRole.GetState() == Command.CMD_Die)
        {
            _targetRole = null;
            return false;
        }

        List<RoleController> lists = RoleManager.Instance.GetEnemys();
        RoleController target = null;
        for (int i = 0; i < lists.Count; i++)
        {
            if (lists[i].GetState() == Command.CMD_Die)
            {
                continue;
            }
            if (target == null)
            {
                target = lists[i];
            }
            else
            {
                if (target.GetState() == Command.CMD_Die)
                {
                    continue;
                }
                Vector3 vec1 = lists[i].transform.position - _owner.transform.position;
                Vector3 vec2 = target.transform.position - _owner.transform.position;
                if (vec1.magnitude < vec2.magnitude)
                {
                    target = lists[i];
                }
            }
        }
        if (target == null)
        {
            return false;
        }

        if (target == _targetRole)
        {
            return true;
        }

        if ((target.transform.localPosition - _owner.transform.localPosition).sqrMagnitude < Mathf.Max(SeekDistance * SeekDistance, 25))
        {
            // Goes through the EnemyAIAgent override, which switches to FindEnemy at once for a
            // new target.
            SetTarget(target);
            ret = true;
        }
        else
        {
            ret = false;
        }
        
        return ret;
    }

	/// <summary>
	/// Requires a living leader within max(SafeDistance², 1). SafeDistance = 3 gives 9, a radius of
	/// 3 units.
	/// </summary>
	protected bool CanSafeInLeader()
	{
		bool ret = false;
		if (_leader == null) {
			return ret;		
		}
		if (_leader.GetState () == Command.CMD_Die) {
			return ret;
		}
        if ((_leader.transform.localPosition - _owner.transform.localPosition).sqrMagnitude < Mathf.Max(SafeDistance * SafeDistance, 1) )
		{
            ret = true;
		}else{
			ret = false;
		}
		return ret;
	}
	
	/// <summary>
	/// Picks a random point in a disc of radius SelfDistance on the XZ plane. The point is stored
	/// as an offset that FollowRoleAction adds to the leader's position. The Vector3.one returned
	/// without a leader is not stored.
	/// </summary>
	public Vector3 CountTargetToSetWay()
	{
        if (_leader != null)
        {
            Vector2 vec = UnityEngine.Random.insideUnitCircle * SelfDistance;
            _targetPosition = Vector3.zero;
            _targetPosition.x += vec.x;
            _targetPosition.z += vec.y;

            return _targetPosition;
        }

        return Vector3.one;
	}

    protected override void FeintAttackAction()
    {
        base.FeintAttackAction();

        if (!CanSeekEnemy())
        {
            SetNextSeekMode(SeeKMode.FollowRole);
            ChangeToSeekMode();
        }
    }

    /// <summary>
    /// Clears _change after base, so only this frame's requests count. The enemy check runs second
    /// and overwrites a FollowRole request, so chasing wins.
    /// </summary>
    protected override void IdleAction()
    {
        base.IdleAction();
        
        _change = false;
        if (!CanSafeInLeader())
        {
            SetNextSeekMode(SeeKMode.FollowRole);
        }
        if (CanSeekEnemy())
        {
            SetNextSeekMode(SeeKMode.FindEnemy);
        }

        if (_change)
        {
            ChangeToSeekMode();
        }
    }

    protected override void FindEnemyAction()
    {
        base.FindEnemyAction();

        if (!CanSeekEnemy())
        {            
            SetNextSeekMode(SeeKMode.FollowRole);
            ChangeToSeekMode();
        }       
    }
	
	/// <summary>
	/// Ensures the facing and the offset are chosen once per approach. Leaving FollowRole resets
	/// it, so the next approach picks a fresh offset.
	/// </summary>
	bool getposition = false;
	bool inAttack = false;
	protected override void FollowRoleAction()
	{
        base.FollowRoleAction();
		
		// Returns before any enemy check, so while the leader is missing or dead this action does
		// nothing further.
		if (! CanFollowLeader()) {
			return ;
		}
		_change = false;		

		if (!getposition) {
			Vector3 forward = _leader.transform.localPosition - _owner.transform.localPosition;
            forward.y = 0;
            forward.Normalize();
            if (forward != Vector3.zero)
            {
                _owner.transform.forward = forward;
            }
			getposition = true;
			CountTargetToSetWay();
		}

        if (CanSeekEnemy())
        {
            getposition = false;
            SetNextSeekMode(SeeKMode.FindEnemy);
            GetComponent<NavMeshAgent>().Stop();
            GetComponent<NavMeshAgent>().enabled = false;
            GetComponent<NavMeshAgent>().enabled = true;
        }
        else if (CanSafeInLeader())
        {
            getposition = false;
            GetComponent<NavMeshAgent>().Stop();
            GetComponent<NavMeshAgent>().enabled = false;
            GetComponent<NavMeshAgent>().enabled = true;

            SetNextSeekMode(SeeKMode.Idle);
            _owner.SendCommand(Command.CMD_None);            
        }

		// With no switch requested, the agent keeps re-targeting the leader's current position
		// plus the stored offset each frame.
		if(!_change){
			//自动寻路模块朝向目标
			GetComponent<NavMeshAgent>().Resume();		
			GetComponent<NavMeshAgent>().destination = _leader.transform.position + _targetPosition;
			_owner.SetCommandMove();
		}else{
			ChangeToSeekMode();
		}
	}

    /// <summary>
    /// Only queues FindEnemy and halts navigation. The switch happens when a later ChangeToSeekMode
    /// call applies the queue.
    /// </summary>
    public void ForceToSeekEnemy()
    {
        getposition = false;
        SetNextSeekMode(SeeKMode.FindEnemy);
        GetComponent<NavMeshAgent>().Stop();
        GetComponent<NavMeshAgent>().enabled = false;
        GetComponent<NavMeshAgent>().enabled = true;
    }
	
	protected override void NoneAction()
	{
		base.NoneAction();
	}

    protected override void RunAwayAction()
    {
        base.RunAwayAction();
    }
}
