/**
 * 登录模块控制器
 * 登录功能模块控制器 主要用 对子界面的管理
 */
using UnityEngine;

public class LoginController : IController
{
	/// <summary>
	/// The constructor is public, so instances other than the one from getInstance can be made.
	/// </summary>
	public LoginController ()
	{
	}

	private static LoginController _self = null;

	public static LoginController getInstance()
	{
		if (_self == null)
		{
			_self = new LoginController ();
		}
		return _self;
	}

	public override int GetAnchor()
	{
		return 4;
	}

	public override bool GetPop()
	{
		// Returns false where the other controllers return true; IController.InitUI passes this
		// value as the pop argument to UIManager.OpenUI.
		return false;
	}

	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}

	public override string GetUIPath()
	{
		return "force/ui/loginui/loginui";
	}

	public override int GetPopEffect()
	{
		return 0;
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
		UILogin _ui = new UILogin();
		base.InitUI(_ui);
	}
}
