/*
 * Runs a name-keyed finite state machine for one role's AI. CreatAIController binds the role,
 * builds the seek mode from the table's seek settings, creates one stateBehavior per table entry
 * and then enters idle, so the table must be set before InitSeekMode and InitState run. Each
 * Update, unless paused, first drives the seek mode with scaled fixed time and then the current
 * state with accumulated scaled time. ChangeState swaps states by name, and OnDestroy releases
 * every state, the seek mode and the role references.
 */
using UnityEngine;
using System.Collections.Generic;
using Belterio.BattleAIField;

/// <summary>
/// AI初始化指定行为逻辑
/// </summary>
public class AIBehaviorContrller
{
	protected RoleController selfCC;
    protected RoleController targetCC;
    protected RoleController leaderCC;
	
	private Dictionary<string,IState> mFSMMap = new Dictionary<string, IState>();

	/// <summary>
	/// Total scaled seconds fed to states. It grows on every unpaused frame and is not reset when
	/// the state changes. At 60 fps and a time scale of 0.5 it grows by about 0.0083 per frame.
	/// </summary>
	private float mActionRealTime;

	private IState curState;
	private AI_StateTable allStates;
    private ISeekMode seekMode;

    private bool debug = true;
    private float mTimeRate = 1f;
    private string ailaststate = StateMachine.none;

	public AIBehaviorContrller ()
	{
	}

	public RoleController GetSelfCC()
	{
		return this.selfCC;
	}
    public RoleController GetLeaderCC()
    {
        return this.leaderCC;
    }
    public RoleController GetTargetCC()
    {
        return this.targetCC;
    }
	
	public static AIBehaviorContrller CreatAIController(RoleController _selfcc, AI_StateTable table)
	{
        AIBehaviorContrller controller = new AIBehaviorContrller();
        controller.selfCC = _selfcc;
		controller.allStates = table;
        controller.InitSeekMode();
		controller.InitState();
		controller.ChangeState(StateMachine.idle);
		return controller;
	}

    public virtual void SetTarget(RoleController ac)
    {
        this.targetCC = ac;
        // ac must not be null, because its transform is passed on to the role.
        selfCC.SetTarget(ac.transform);
    }
    public virtual void SetLeader(RoleController ac)
    {
        this.leaderCC = ac;
        selfCC.SetLeader(ac.transform);
    }

    private bool isPause;
    public bool IsPause
    {
        get { return isPause; }
    }
    public void SetPause(bool flag)
    {
        isPause = flag;
    }

    public void SetTimeScale(float scale)
    {
        mTimeRate = scale;
    }
	
	public void Update()
	{
        if (isPause) { return; }
        if (seekMode != null)
        { 
            // The seek mode gets absolute fixed time multiplied by the rate, not a per-frame
            // delta. At fixedTime 10 and rate 2 it receives 20.
            seekMode.OnSeek(Time.fixedTime * mTimeRate); 
        }
		if (curState != null)
		{
			mActionRealTime = mActionRealTime + Time.deltaTime * mTimeRate;
			curState.OnUpdate(mActionRealTime);	
		}
	}
	
	public void InitState()
	{
		foreach (AI_StateItem item in allStates.allStates)
		{
			// An entry with the same stateName as an earlier one overwrites it, so the last entry
			// wins.
			mFSMMap[item.stateName] = new Belterio.BattleAIField.stateBehavior(this,item);
		}
	}
	
	public string CurrentAIState
	{
		get{ return ailaststate; }
	}

	/// <summary>
	/// Asking for the current name does nothing. For an unknown name, the old state still exits and
	/// the name is recorded, and curState is cleared.
	/// </summary>
	public void ChangeState(string state)
	{
        if (ailaststate == state) 
        { 
            return;
        }
        else
        {
            ailaststate = state;
            // The previous state exits before the lookup, even when the new name is unknown.
            if (curState != null)
            {
                curState.OnExit();
            }
            if (mFSMMap.ContainsKey(state))
            {
                curState = mFSMMap[state];
            }
            else
            {
                curState = null;
                if (state != StateMachine.none)
                {
                    Debug.LogError("Change AI State Fail!!!!! Please Check If State Name is Correct!!! :" + state);
                }
            }
        }
	}
	
	private void ClearState()
	{
		// The keys are copied first so the loop can write null into the dictionary without
		// changing the collection it enumerates.
		List<string> fsmkeys = new List<string>(mFSMMap.Keys);
		foreach(string key in fsmkeys)
		{
			mFSMMap[key].OnDestroy();
			mFSMMap[key] = null;
		}
		mFSMMap.Clear();
        mFSMMap = null;
	}

    public void InitSeekMode()
    {
        this.seekMode = SeekModeType1.CreatSeekMode(this.allStates.seekMode.type,this,this.allStates.seekMode);
    }

    public int GetTargetNum()
    {
        return this.seekMode.GetTargetNums();
    }
    public int GetParnterNum()
    {
        return this.seekMode.GetParnterNums();
    }
	
	/// <summary>
	/// Afterwards the map is null, so the controller must not get further ChangeState calls. Update
	/// then does nothing, because curState and seekMode are both null.
	/// </summary>
	public virtual void OnDestroy()
	{
        allStates = null;
        curState = null;
		ClearState();
        this.seekMode.OnDestroy();
        this.seekMode = null;
        selfCC = null;
        targetCC = null;
        leaderCC = null;
	}
}
