/*
 * Counts down an online-reward timer that starts at 300 ticks and exposes a popup view for it.
 * getInstance builds the one controller and calls InitMono, which registers an OnlineTimerMono
 * with SceneScriptManager. That mono calls Timer about once a second, and each call lowers mTime
 * and runs the callback set by SetTimerCallBack. ResetTime starts the count again.
 */
using UnityEngine;

public class OnlineAwardController
    : IController
{
	private UIOnlineAward mUIOnlineAward;
    private OnlineTimerMono mOnlineTimerMono;//秒表
    private VoidDelegate mTimerCallBack;

    /// <summary>
    /// The constructor is public, so an instance made with new skips InitMono and gets no ticking
    /// timer; getInstance is the path that wires the timer up.
    /// </summary>
    public OnlineAwardController()
    {

    }

    private static OnlineAwardController _self = null;

    public static OnlineAwardController getInstance()
    {
        if (_self == null)
        {
            _self = new OnlineAwardController();
            _self.InitMono();
        }

        return _self;
    }

	private int mTime = 300;

    
	public override int GetAnchor()
	{
		return (int)UIWidget.Pivot.Center;
	}
	public override bool GetPop()
	{
		return true;
	}
    public override int GetPopEffect()
    {
        return (int)IController.PopEffect.Zoom;
    }
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	public override string GetUIPath()
	{
		return "force/ui/chargeui/onlineawardui";
	}
	public void InitUI()
	{
		if (GetUIInited == true) {
			return ;
		}

        mUIOnlineAward = new UIOnlineAward();
        InitUI(mUIOnlineAward);
    }

    public override void DestroyUI()
	{
        base.DestroyUI();
	}

    //倒计时
    public void SetTimerCallBack(VoidDelegate callback)
    {
        mTimerCallBack = callback;
    }

    public int GetTime()
    {
        return this.mTime;
    }

    public void ResetTime()
    {
        mTime = 300;
    }

    public void Timer()
    {
        // Trace: at 1 the call drops to 0 and fires the callback; at 0 it drops to -1, is clamped
        // back to 0 and fires nothing, so the callback stays silent until ResetTime.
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

    public void InitMono()
    {
        this.mOnlineTimerMono = new OnlineTimerMono();
        this.mOnlineTimerMono.ClassName = "OnlineTimerMono";
        this.mOnlineTimerMono.DontDestroyOnLoad = true;

        SceneScriptManager.Reg(this.mOnlineTimerMono);
    }
}
