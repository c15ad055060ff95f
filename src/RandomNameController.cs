/*
 * Singleton controller for the random-name popup, shown centered with the Lesser pop effect
 * instead of Zoom.
 */
using UnityEngine;

public class RandomNameController
    : IController
{
	
	private  RandomNameController()
	{
		
	}
	
	private static RandomNameController _self = null;
	
	public static RandomNameController getInstance()
	{
		if(_self == null)
		{
			_self = new RandomNameController();		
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
    public override int GetPopEffect()
    {
        return (int)IController.PopEffect.Lesser;
    }
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	public override string GetUIPath()
	{
		return "force/ui/randomnameui/randomnameui";
	}
	public void InitUI()
	{
		// Skips setup when the view exists, so only the first call after DestroyUI creates a
		// UIRandomName.
		if (GetUIInited == true) {
			return ;
		}

        UIRandomName mUIRandom = new UIRandomName();
        InitUI(mUIRandom);
	}
	public override void DestroyUI()
	{
        base.DestroyUI();
	}
}
