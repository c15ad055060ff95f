/*
 * Controls the revive prompt, choosing between variants by GameConfig.GetGreenVersion. InitUI
 * opens a charge gift offer, UIRelive or UIRelive2. InitMono starts a FightReliveTimerMono bound
 * to a slider and label, which counts down mTime seconds; at zero, the timer calls CloseUi and
 * BlackCloseUi, which ends the fight as lost. ClickNum is shared with that timer, which refills it
 * over time.
 */
using UnityEngine;

/// <summary>
/// 战斗界面控制器类
/// </summary>
public class FightReliveController : IController
{
    private bool mIsFightReliveControll;
    UIRelive mUIRelive;
    UIRelive2 mUIRelive2;
    private  FightReliveTimerMono mFightReliveTimerMono;
    /// <summary>
    /// Countdown length in seconds. InitMono uses it both as the starting count and as the period
    /// over which the bar drains.
    /// </summary>
    int mTime = 6;
    /// <summary>
    /// Starts at 10; the timer adds one every MinusTime seconds while the value is below 10.
    /// </summary>
    int mClickNum = 10;
    float mMinusTime = 0.4f;


    bool mIsShowPay;
    bool mIsNoUi;

    private FightReliveController() { }

    private static FightReliveController _self = null;

    public static  FightReliveController getInstance()
    {
        if (_self == null)
        {
            _self = new FightReliveController();
        }
        return _self;
    }


    /// <summary>
    /// 取界面锚点
    /// </summary>
    /// <returns></returns>
    public override int GetAnchor()
    {
        return (int)UIWindow.UIAnchorStyle.CENTER;
    }

    /// <summary>
    /// 是否弹出模式
    /// </summary>
    /// <returns></returns>
    public override bool GetPop()
    {
        return true;
    }

    public override int GetPopEffect()
    {
        return 1;
    }

    /// <summary>
    /// 弹出模式偏移量
    /// </summary>
    /// <returns></returns>
    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }

    /// <summary>
    /// 界面路径
    /// </summary>
    /// <returns></returns>
    public override string GetUIPath()
    {
        // Versions 0 and 1 load reliveui; any other value loads reliveui2, which is also the path
        // CloseUi closes.
        if (GameConfig.GetGreenVersion() == 0 || GameConfig.GetGreenVersion() == 1)
        {
            return "force/ui/fightherosui/reliveui";
        }
        else
        {
            return "force/ui/fightherosui/reliveui2";
        }
    }

    public bool IsFightReliveControll
    {
        get { return mIsFightReliveControll; }
        set { mIsFightReliveControll = value; }
    }

    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }

        switch (GameConfig.GetGreenVersion())
        {
            case 0:
                // The same id is passed to the gift-count check, as a string, and to the gift
                // controller. When the check passes, the gift window opens instead of the revive
                // window and IsFightReliveControll is set; otherwise the plain revive window is
                // shown.
                if (ServiceManager.ServiceScene.GetMainRole().CheckGiftShopOverCount(1015 + string.Empty, 1))
                {
                    IsFightReliveControll = true;
                    CommonChargeGiftController.GetInstance().Id = 1015;
                    CommonChargeGiftController.GetInstance().InitUi();
                }
                else {
                    ShowRelive();
                }
                break;
            case 1:
                if (mUIRelive == null)
                {
                    mUIRelive = new UIRelive();
                }

                base.InitUI(mUIRelive);
                break;
            case 2:
                ShowRelive2();
                break;
            // Unknown versions open nothing.
            default:
                break;
        }
        return;

    }

    void ShowRelive()
    {
        // The window object is created once and reused on later openings.
        if (mUIRelive == null)
        {
            mUIRelive = new UIRelive();
        }

        base.InitUI(mUIRelive);
    }

    void ShowRelive2()
    {
        if (mUIRelive2 == null)
        {
            mUIRelive2 = new UIRelive2();
        }

        base.InitUI(mUIRelive2);
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
    }
    public void InitMono(UISlider _bar, UILabel _Label) {
        mFightReliveTimerMono = new FightReliveTimerMono();
        mFightReliveTimerMono.ClassName = "FightReliveTimerMono";
        // DontDestroyOnLoad is set before the timer is registered; CloseUi is where it gets
        // unregistered.
        mFightReliveTimerMono.DontDestroyOnLoad = true;
        // The count and the bar period both start at mTime, so the slider empties as the count
        // reaches zero.
        mFightReliveTimerMono.Init(mTime, mTime);
        mFightReliveTimerMono.SetUi(_bar, _Label);
        SceneScriptManager.Reg(mFightReliveTimerMono);
    }

    public void CloseUi()
    {
        SceneScriptManager.UnReg(mFightReliveTimerMono);
        UIManager.CloseUI("force/ui/fightherosui/reliveui2");
    }
    public void BlackCloseUi()
    {
        // Both branches end the fight as lost.
        if (GameConfig.GetGreenVersion() == 2)
        {
            FightManager.GetInstance().FightLose();
        }
        else
        {
            FightManager.GetInstance().FightLose();
        }
    }

    public bool IsNoUi
    {
        get { return mIsNoUi; }
        set { mIsNoUi = value; }
    }

    public bool IsShowPay
    {
        get { return mIsShowPay; }
        set { mIsShowPay = value; }
    }

    public int ClickNum
    {
        get { return mClickNum; }
        set { mClickNum = value; }
    }

    public float MinusTime
    {
        get { return mMinusTime; }
    }

    public int Time
    {
        get { return mTime; }
    }
}
