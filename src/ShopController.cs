/*
 * Singleton controller for the shop popup. It keeps the built UIShopping so PlayBuySuccessedSound
 * can reach it, a public flay value (default 1) set and read through Setflay and Getflay, and a
 * try-use flag that DestroyUI clears. The Event_ names are shared string keys.
 */
using UnityEngine;

public class ShopController
    : IController
{
	/// <summary>
	/// These are static, not const, so any code can reassign the keys at run time.
	/// </summary>
	public static string Event_ChangeRole = "Event_ChangeRole";
    public static string Event_ChangeRoleDia = "Event_ChangeRoleDia";
	public static string Event_ChangeDebris = "Event_ChangeDebris";
	public static string Event_ChangeDebrisPay = "Event_ChangeDebrisPay";
	public static string Event_ChangeGift = "Event_ChangeGift";
	public static string Event_ChangeGift2 = "Event_ChangeGift2";
	public static string Event_ChangeGift3 = "Event_ChangeGift3";
    public int flay = 1;
	private static ShopController _self;
    private bool mTryUse = false;
    private UIShopping mUI;


    private ShopController()
    {
		
    }
	
    public static ShopController getInstance()
    {
        if (_self == null)
        {
            _self = new ShopController();
        }
		
        return _self;
    }
	
    public override int GetAnchor()
    {
        return (int)UIWidget.Pivot.Center;
    }
    public override bool GetPop()
    {
        return true;
    }
    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }

    public override int GetPopEffect()
    {
        return (int)IController.PopEffect.Lesser;   
    }

  public override string GetUIPath()
    {
        return "force/uinew/shopping/shopping";
    } 

    public void InitUI()
    {
        if (GetUIInited == true)
        {
            return;
        }

        mUI = new UIShopping();

        InitUI(mUI);
    }

    public void SetTryUse(bool b)
    {
        mTryUse = b;
    }


    public void Setflay(int _flay)
    {
        flay = _flay;
    }

    public int Getflay()
    {
        return flay;
    }

    public void PlayBuySuccessedSound()
    {
        // mUI is null before InitUI and after DestroyUI, so the sound request is dropped while the
        // shop is closed.
        if (mUI != null)
        {
            mUI.PlayBuySuccessedSound();
        }
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
        // mTryUse is reset on every close, so a try-use request lasts for only one opening of the
        // shop.
        mUI = null;
        if (mTryUse == true)
        {
            mTryUse = false;
        }
    }

}
