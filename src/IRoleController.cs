/*
 * A state switch keyed by integer action ids. ChangeAction exits the current IRoleAction and
 * enters the one mapped to the new id, and CurrentActionState reports the last requested id.
 */
using System.Collections.Generic;
using UnityEngine;

public class IRoleController
{
    private Belterio.BattleActionField.IRoleAction curState;

    private int mActionStation = -1;

    // 状态列表
    Dictionary<int, Belterio.BattleActionField.IRoleAction> mFSMMap =
        new Dictionary<int, Belterio.BattleActionField.IRoleAction>();

    public int CurrentActionState
    {
        get
        {
            return mActionStation;
        }
    }

    /// <summary>
    ///  改变状态
    /// </summary>
    /// <param name="state"></param>
    public void ChangeAction(int state)
    {
        // Requesting the current id is a no-op, so OnEnter never re-runs for the same state.
        if (mActionStation == state)
        {
            return;
        }

        // The id is recorded and the old state exited before the map lookup. An unmapped id
        // therefore leaves CurrentActionState at that id while curState still points at the exited
        // action.
        mActionStation = state;
        if (curState != null)
        {
            curState.OnExit();
        }

        if (mFSMMap.ContainsKey(state))
        {
            curState = mFSMMap[state];
            curState.OnEnter();
        }
        else{
            if (state == ActionConst.None)
            {
                Debug.LogError("Change Action State Error!!!!! Please Check If Action Name is Correct!!! :" + state);
            }
            else
            {
                Debug.LogError("Change Action State Fail!!!!! Please Check If Action Name is Correct!!! :" + state);
            }
        }
    }
}
