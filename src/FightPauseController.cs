/*
 * Lazy singleton controller for the centered pause pop-up, which opens with effect 0. InitUI
 * builds the UIPause window once and keeps a reference to it.
 */
using UnityEngine;

/// <summary>
/// 战斗界面控制器类
/// </summary>
public class FightPauseController : IController
{
    UIPause mUIPause;
    private FightPauseController() { }

    private static FightPauseController _self = null;

    public static  FightPauseController getInstance()
    {
        if (_self == null)
        {
            _self = new FightPauseController();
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

    public override int GetPopEffect() { 
        return 0;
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
        return "force/ui/fightherosui/pauseui";
    }

    public void InitUI()
    {
        // Returns early when the window already exists, so a second call doesn't build another
        // pause window.
        if (GetUIInited)
        {
            return;
        }

        mUIPause = new UIPause();

        base.InitUI(mUIPause);
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
    }
}
