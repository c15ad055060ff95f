/*
 * Lazy singleton controller for a buy dialog: SetContent stores an id, a type and the confirm and
 * close callbacks, and InitUI opens the dialog and then passes both callbacks to it. SetContent
 * must therefore run before InitUI, or the dialog receives whatever callbacks remain, which are
 * null after a DestroyUI.
 */
using UnityEngine;

public class IntegralMsgBuyController : IController
{
	private IntegralMsgBuyController()
	{
	}
	private static IntegralMsgBuyController _self = null;

	public static IntegralMsgBuyController getInstance()
	{
		if (_self == null)
		{
			_self = new IntegralMsgBuyController();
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
		return "force/ui/msgboxui/buyui";
	}

	private UIIntegralBuyBox mUIBuyBox;

	public void InitUI()
	{
		if (GetUIInited)
		{
			return;
		}
		mUIBuyBox = new UIIntegralBuyBox();
		base.InitUI(mUIBuyBox);
		mUIBuyBox.SetContent(mOkCallBack, mCloseCallBack);
	}

	public override void DestroyUI()
	{
		base.DestroyUI();
		mOkCallBack = null;
		mCloseCallBack = null;
	}
	
	private int mId;

	private int mType;

	/// <summary>
	/// A field of this class, distinct from IController's private close callback, so base.DestroyUI
	/// does not invoke it; it reaches only the dialog.
	/// </summary>
	private VoidDelegate mCloseCallBack;
	
	private IntIntDelegate mOkCallBack;

	public void SetContent(int id, int type, IntIntDelegate okCallBack, VoidDelegate closeCallBack)
	{
		mId = id;
		mType = type;
		mCloseCallBack = closeCallBack;
		mOkCallBack = okCallBack;
	}

	public int GetId()
	{
		return mId;
	}

	public int GetType()
	{
		return mType;
	}
}
