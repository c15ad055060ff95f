using UnityEngine;

/// <summary>
/// Login screen: the start button loads the player's profile and goes to the main city.
/// </summary>
public class UILogin : UIBase
{
	private GameObject mStartBtn;

	public UILogin()
	{
	}

	public override void OnInit()
	{
		base.OnInit();
		mStartBtn = transform.FindChild("StartBtn").gameObject;
		UIEventListener.Get(mStartBtn).onClick = OnClickStart;
	}

	private void OnClickStart(GameObject go)
	{
		// Opens the local DB and reads (or creates) the player of this device.
		ServiceManager.InitService();
		SwitchLevel.LoadLevel("Main");
	}

	public override void Destroy()
	{
		UIEventListener.Get(mStartBtn).onClick = null;
		mStartBtn = null;
		base.Destroy();
	}
}
