/*
 * Singleton controller for the purchase hint box popup, shown with pop effect 1. Besides opening
 * UIBuyhintBox, it stores a confirm callback (BuyOk) and a Key string.
 */
using UnityEngine;
//购买提示框控制器
public class BuyHintBoxController : IController
{
    private UIBuyhintBox mUIbuyhintBox;

    private StringDelegate mButOk;

    private string mKey;

    private BuyHintBoxController()
    { 
    }

    private static BuyHintBoxController _self = null;
    public static BuyHintBoxController getInstance()
    {
        if (_self == null)
        {
            _self = new BuyHintBoxController();
        }

        return _self;
    }

    public override int GetAnchor()
    {
        return 4;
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
        return "force/uinew/msgboxui/buyhintboxui";
    }

    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }
        mUIbuyhintBox = new UIBuyhintBox();
        base.InitUI(mUIbuyhintBox);
    }

    /// <summary>
    /// BuyOk and Key store values without checks and are not cleared by DestroyUI, so a value set
    /// for one box stays until it is overwritten.
    /// </summary>
    public StringDelegate BuyOk
    {
        get
        {
            return mButOk;
        }
        set
        {
            mButOk = value;
        }
    }

    public string Key
    {
        get
        {
            return mKey;
        }
        set
        {
            mKey = value;
        }
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
    }
}
