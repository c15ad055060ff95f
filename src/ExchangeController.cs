/*
 * Lazy singleton controller for the centered exchange pop-up, which opens with effect 1. InitUI
 * builds the window once and keeps a reference to it.
 */
using UnityEngine;

/// <summary>
/// 兑换界面控制器类
/// </summary>
public class ExchangeController : IController
{
    UIExchange mUIExchange;

    private ExchangeController() { }

    private static ExchangeController _self = null;

    public static  ExchangeController getInstance()
    {
        if (_self == null)
        {
            _self = new ExchangeController();
        }
        return _self;
    }


    public override int GetAnchor()
    {
        return (int)UIWindow.UIAnchorStyle.CENTER;
    }

    public override bool GetPop()
    {
        return true;
    }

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
        return "force/ui/exchangeui/exchangeui";
    }

    public void InitUI()
    {

        // Skips creation when the window is already up, so mUIExchange keeps pointing at the live
        // window rather than at a second one.
        if (GetUIInited)
        {
            return;
        }

        mUIExchange = new UIExchange();

        base.InitUI(mUIExchange);
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
    }
}
