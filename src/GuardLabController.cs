/*
 * Lazy singleton controller for the guard lab panel: it supplies the layout settings (anchor 4,
 * popup on, effect 0, zero offset, resource path) that IController.InitUI reads, and opens the
 * panel once until DestroyUI resets the opened flag.
 */
using UnityEngine;

public class GuardLabController : IController
{
	private GuardLabController ()
	{
	}
	
	private static GuardLabController _self = null;
	
	public static GuardLabController getInstance()
	{
		if (_self == null)
		{
			_self = new GuardLabController ();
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
		return "force/ui/guardlabui/guardlabui";
	}

    public void InitUI()
	{
		if(GetUIInited)
		{
			return;
		}
		UIGuardLab _ui = new UIGuardLab();
		
		base.InitUI(_ui);
	}

	
	public override void DestroyUI()
	{
		base.DestroyUI();
	}

}
