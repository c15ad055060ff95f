/*
 * Lazy singleton controller that opens the gold shop panel through IController.InitUI and keeps
 * that panel so it can forward a purchase sound to it. InitUi must run first; after DestroyUI the
 * stored panel is null and the sound call does nothing.
 */
using UnityEngine;

public class GoldShopController : IController
{
	private GoldShopController ()
	{
	}
	
	private static GoldShopController _self = null;
	
	public static GoldShopController getInstance()
	{
		if (_self == null)
		{
			_self = new GoldShopController ();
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
		return "force/uinew/goldshopui/goldshopui";
	}

    /// <summary>
    /// Set by InitUi and cleared by DestroyUI; null means no panel is open.
    /// </summary>
    private UIGoldshop mUI;

	public void InitUi()
	{
		if(GetUIInited)
		{
			return;
		}

        mUI = new UIGoldshop();

		base.InitUI(mUI);
	}

    public void PlayBuySuccessedSound()
    {
        if (mUI != null)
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
