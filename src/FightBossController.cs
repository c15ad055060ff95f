/*
 * Lazy singleton controller for the centered boss pop-up. Besides building the window once, it
 * relays to the window the per-frame update that FightHeroController.OnUpdate sends each frame.
 */
using UnityEngine;

/// <summary>
/// 战斗界面控制器类
/// </summary>
public class FightBossController : IController
{
    UIFightBoss mUIFightBoss;

    private FightBossController() { }

    private static FightBossController _self = null;

    public static FightBossController getInstance()
    {
        if (_self == null)
        {
            _self = new FightBossController();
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
        return "force/uinew/bossui/bossui";
    }

    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }

        mUIFightBoss = new UIFightBoss();

        base.InitUI(mUIFightBoss); 
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
    }

    public void OnUpdate()
    {
        
        // The boss UI gets no update while the game is paused or after the fight has ended.
        if (IHelp.GetGamePause() || IHelp.GetFightOver())
        {
            return;
        }

        // Null until InitUI has run, so updates that arrive before the window exists are dropped
        // instead of throwing.
        if (mUIFightBoss != null)
            mUIFightBoss.OnUpdate();
    }

}
