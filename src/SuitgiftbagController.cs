/*
 * Singleton controller for the gift-bag window. It gives the UI framework the window's anchor,
 * popup flag, popup effect and prefab path, and keeps a countdown in mTime. An outside tick lowers
 * the countdown through Timer, which calls the registered callback while the count is still at or
 * above zero.
 */
using UnityEngine;

public class SuitgiftbagController : IController
{
    VoidDelegate mTimerCallBack;

    /// <summary>
    /// Countdown in ticks. It starts at 300; ReseTime sets it back to 300 and ReseTimeTitle sets it
    /// to 800.
    /// </summary>
    int mTime = 300;
    
    static SuitgiftbagController _self = null;
    public static SuitgiftbagController getInstance()
    {
        if (_self == null)
        {
            _self = new SuitgiftbagController();
        }
        return _self;
    }
    //界面状态?
    public override int GetAnchor()
    {
        return (int)UIType.TitleEx.SUITGIFTBAG;
    }
    //界面激活其他界面
    public override bool GetPop()
    {
        return true;
    }
    //弹出框动画
    public override int GetPopEffect()
    {
        return 1;
    }
    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }

    public override string GetUIPath()
    {
        return "force/ui/suitgiftbagui/suitgiftbagui";
    }

    /// <summary>
    /// Builds the UISuitgiftbag view only once; while the UI is already initialised, calls return
    /// early.
    /// </summary>
    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }
        UISuitgiftbag uiSuitgiftbag = new UISuitgiftbag();
        base.InitUI(uiSuitgiftbag);


    }

    public void SetTimerCallBack(VoidDelegate callback)
    {
        mTimerCallBack = callback;
    }

    public int GetTime()
    {
        return mTime;
    }

    public void ReseTime()
    {
        mTime = 300;
    }

    public void ReseTimeTitle()
    {
        mTime = 800;
    }

    /// <summary>
    /// Each call lowers the count by one. From 300, the first 300 calls fire the callback, the last
    /// of them seeing 0. Later calls drop to -1, are clamped back to 0 and do not fire until a
    /// reset.
    /// </summary>
    public void Timer()
    {
        mTime--;
        if (mTime >= 0)
        {
            if (mTimerCallBack != null)
            {
                mTimerCallBack();
            }
        }
        else
        {
            mTime = 0;
        }
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
    }
} 
