/*
 * Lazy singleton controller for the centered fight award pop-up, which opens with effect 1. It
 * also holds an id that the window reads through GetId.
 */
using UnityEngine;

/// <summary>
/// 战斗英雄界面控制器类
/// </summary>
public class FightAwardController : IController
{
    UIFightAward mUIFightAward;

    /// <summary>
    /// Default used until SetId is called. DestroyUI does not reset it, so the last id set carries
    /// over to the next opening.
    /// </summary>
    int mId = 1018;

    private FightAwardController() { }

    private static FightAwardController _self = null;

    public static  FightAwardController getInstance()
    {
        if (_self == null)
        {
            _self = new FightAwardController();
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
        return "force/ui/fightherosui/fightawardui";
    }

    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }

        // Created only when no window is built yet; the guard above returns otherwise, so an
        // existing window is never replaced.
        mUIFightAward = new UIFightAward();

        base.InitUI(mUIFightAward);
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
    }

    public void SetId(int id)
    {
        mId = id;
    }

    public int GetId()
    {
        return mId;
    }
}
