/**
 * 商城模块控制器
 * 商城功能模块控制器 主要用 对子界面的管理
 */
using UnityEngine;

public class GiftShoppingController : IController
{
    /// <summary>
    /// Event name string; nothing in this class dispatches it, so senders and listeners elsewhere
    /// must use this constant to match.
    /// </summary>
    public const string GiftShopChangeTab = "GiftShopChangeTab";
    /// <summary>
    /// Public field written by SetGiftShopTab and read by GetGiftShopTab; DestroyUI does not reset
    /// it, so the last tab outlives closing the shop.
    /// </summary>
    public int GiftShopTab;
	
	private GiftShoppingController ()
	{
	}
	
	private static GiftShoppingController _self = null;
	
	/// <summary>
	/// Lazily creates the single instance; the constructor is private, so this is the only way to
	/// get one.
	/// </summary>
	public static GiftShoppingController getInstance()
	{
		if (_self == null)
		{
			_self = new GiftShoppingController ();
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
		// 1 matches PopEffect.Zoom in IController's enum.
		return 1; 
	}
	
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	
	public override string GetUIPath()
	{
		return "force/ui/giftshopping/giftshopping";
	}
	
	public void InitUI()
	{
		// Returns early while the panel is open, so repeated calls do not open a second copy;
		// DestroyUI clears the flag.
		if(GetUIInited)
		{
			return;
		}
		UIGiftShopping _ui = new UIGiftShopping();
		
		base.InitUI(_ui);
	}

    public void SetGiftShopTab(int tab)
    {
        GiftShopTab = tab;
    }

    public int GetGiftShopTab()
    {
        return GiftShopTab;
    }
	
	public override void DestroyUI()
	{
		base.DestroyUI();
	}

}
