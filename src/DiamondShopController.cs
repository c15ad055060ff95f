/*
 * Singleton controller for the diamond shop popup that keeps its UIDiamondshop while open so the
 * buy-success sound can be played on it.
 */
using UnityEngine;
//钻石购买界面控制器
public class DiamondShopController : IController
{
    private UIDiamondshop mUI;

    private DiamondShopController()
    { 
    }

    private static DiamondShopController _self = null;
    public static DiamondShopController getInstance()
    {
        if (_self == null)
        {
            _self = new DiamondShopController();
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
        return 0;
    }
    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }
    public override string GetUIPath()
    {
        return "force/uinew/diamondshopui/diamondshopui";
    }
    public void InitUi()
    {
        if (GetUIInited)
        {
            return;
        }
        // Built only on the first InitUi of each opening, because GetUIInited returns early
        // otherwise.
        mUI = new UIDiamondshop();
        base.InitUI(mUI);
    }

    /// <summary>
    /// Does nothing before InitUi and after DestroyUI has cleared mUI.
    /// </summary>
    public void PlayBuySuccessedSound()
    {
        if (mUI!=null)
        {
            mUI.PlayBuySuccessedSound();
        }
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
        mUI = null;
    }
}
