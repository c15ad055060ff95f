/*
 * Singleton controller for the common charge gift popup, shown with pop effect 1. It keeps the
 * UICommonChargeGift object only while the view is open, plus an Id and a Close callback that last
 * beyond it.
 */
using UnityEngine;

public class CommonChargeGiftController : IController
{
    private VoidDelegate mClose;

    private int m_Id;

    private UICommonChargeGift mUI;
    
    private CommonChargeGiftController()
    { 
    }

    private static CommonChargeGiftController _self = null;
    public static CommonChargeGiftController GetInstance()
    {
        if (_self == null)
        {
            _self = new CommonChargeGiftController();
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
        return "force/uinew/chargegift/commonchargegift";
    }
    /// <summary>
    /// There is no GetUIInited guard: while mUI is set, the same object is passed to base.InitUI
    /// again, and after DestroyUI clears it a new one is built.
    /// </summary>
    public void InitUi()
    {
        if (mUI==null)
        {
            mUI = new UICommonChargeGift();
        }
        base.InitUI(mUI);
    }
    public override void DestroyUI()
    {
        base.DestroyUI();
        mUI = null;
    }

    /// <summary>
    /// Close and Id are not reset by DestroyUI.
    /// </summary>
    public VoidDelegate Close
    {
        get
        {
            return mClose;
        }
        set
        {
            mClose = value;
        }
    }

    public int Id
    {
        get 
        { 
            return m_Id; 
        }
        set
        {
            m_Id = value;
        }
    }

}
