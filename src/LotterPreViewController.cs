/*
 * Lazy singleton controller for the lottery card preview panel, supplying the anchor, popup flag,
 * effect code 1 (Zoom) and path that IController.InitUI passes to UIManager.OpenUI; InitUI opens
 * the panel once until DestroyUI clears the opened flag.
 */
using UnityEngine;

public class LotterPreViewController : IController
{
	public LotterPreViewController ()
	{
	}
	
	private static LotterPreViewController _self = null;
	
	public static LotterPreViewController getInstance()
	{
		if (_self == null)
		{
			_self = new LotterPreViewController ();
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
		return 1;
	}
	
	public override string GetUIPath()
	{
		return "force/ui/lotteryui/lotterycardsui";
	}
	
	public override void DestroyUI()
	{
		base.DestroyUI();
	}
	
	public void InitUI()
	{
		if(GetUIInited)
		{
			return;
		}
		UILotterPreView _ui = new UILotterPreView();
		
		base.InitUI(_ui);
	}
	
}
