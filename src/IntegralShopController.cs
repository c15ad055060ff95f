/**
 * 商城模块控制器
 */
using UnityEngine;

public class IntegralShopController : IController
{
	private IntegralShopController ()
	{
	}
	
	private static IntegralShopController _self = null;
	
	public static IntegralShopController getInstance()
	{
		if (_self == null)
		{
			_self = new IntegralShopController ();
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
	
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	
	public override int GetPopEffect()
	{
		return 0;
	}
	
	public override string GetUIPath()
	{
		return "force/ui/integralshopping/integralshopping";
	}
	/// <summary>
	/// Public value defaulting to 1, changed by Setflay and read by Getflay; DestroyUI leaves it as
	/// set.
	/// </summary>
	public int flay=1;
	
	/// <summary>
	/// Set by InitUI and cleared by DestroyUI, so PlayBuySuccessedSound does nothing while no panel
	/// is open.
	/// </summary>
	private UIIntegralShopping mUI;

	public void InitUI()
	{
		// Skips opening while the panel is already shown; DestroyUI resets the flag.
		if(GetUIInited)
		{
			return;
		}
		
		
		mUI = new UIIntegralShopping();
		base.InitUI(mUI);
	}
	
	public void Setflay(int _flay){
		flay=_flay;
	}
	public int Getflay(){
		return flay;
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
