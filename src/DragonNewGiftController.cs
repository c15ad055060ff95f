/*
 * Singleton controller for the gift popup at chargegift/dragonnewgift, shown with pop effect 1.
 * Besides the UIDragonNewGift object, it stores an Id, a BabyTry flag and three callbacks (Close,
 * OKCallBack, Pay) in properties without checks.
 */
using UnityEngine;

public class DragonNewGiftController : IController
{
    private UIDragonNewGift mUI;

    private int mid;

    private VoidDelegate mClose;

    private VoidDelegate mPay;

    private bool babyTry;

    private VoidDelegate mOkcallback;

    private DragonNewGiftController()
    { 
    }

    private static DragonNewGiftController _self = null;
    public static DragonNewGiftController GetInstance()
    {
        if (_self == null)
        {
            _self = new DragonNewGiftController();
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
        return "force/uinew/chargegift/dragonnewgift";
    }
    /// <summary>
    /// There is no GetUIInited guard, so an existing mUI is reused; DestroyUI clears it, so the
    /// next call builds a new one.
    /// </summary>
    public void InitUI()
    {
        if (mUI==null)
        {
            mUI = new UIDragonNewGift();
        }
        base.InitUI(mUI);
    }

    /// <summary>
    /// Only mUI is cleared here; Id, BabyTry and the three callbacks keep their last values into
    /// the next opening.
    /// </summary>
    public override void DestroyUI()
    {
        base.DestroyUI();
        mUI = null;
    }

    /// <summary>
    /// None of these properties check their input, and a null callback is stored as given.
    /// </summary>
    public int Id
    {
        get 
        {
            return mid;
        }
        set 
        {
            mid = value;
        }
    }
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

    public VoidDelegate OKCallBack
    {
        get 
        {
            return mOkcallback;
        }

        set
        {
            mOkcallback = value;
        }
    }

    public bool BabyTry
    {
        get
        {
            return babyTry;
        }
        set
        {
            babyTry = value;
        }
    }

    public VoidDelegate Pay
    {
        get
        {
            return mPay;
        }
        set
        {
            mPay = value;
        }
    }
}
