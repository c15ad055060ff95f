/*
 * Runs a code-exchange dialog. The OK button sends the trimmed text of the Name label to
 * FA.Instance.Exchange, or shows the "exchange_null" hint when the label is empty. The cancel
 * button closes the dialog by its UI path, and Destroy unhooks both buttons.
 */
using UnityEngine;

public class UIExchange : UIBase
{
	private GameObject mClose;
	private GameObject mOk;
	private UILabel mLabel;
	public UIExchange ()
	{
	}

	public override void OnInit ()
	{
		base.OnInit ();
		InitUI ();
	}

	private void InitUI ()
	{
		mClose = transform.FindChild ("content/CC/content/btncancel").gameObject;
		mOk = transform.FindChild ("content/CC/content/btnok").gameObject;

		mLabel = transform.FindChild("content/CC/content/Name").GetComponent<UILabel>();
		RigEventListener ();

	}


	private void RigEventListener ()
	{
		UIEventListener.Get (mOk).onClick = OnClickExchange;
		UIEventListener.Get (mClose).onClick = OnClickClose;
	}

	private void RemoveEventListener ()
	{
		UIEventListener.Get (mOk).onClick = null;
		UIEventListener.Get (mClose).onClick = null;
	}

	private void OnClickExchange(GameObject go)
	{
		// The empty check runs on the untrimmed text before anything is sent.
		if(mLabel.text == string.Empty)
		{
			var text = TextItemManager.getInstance().GetText("exchange_null");
			MsgHintController.getInstance().Hint(text);
			return;
		}
		FA.Instance.Exchange(mLabel.text.Trim());
	}

	private void OnClickClose(GameObject go)
	{
		// Closes by its fixed resource path, so this must match the path the dialog was opened
		// with.
		UIManager.CloseUI("force/ui/exchangeui/exchangeui");
	}





	public override void Destroy ()
	{
		base.Destroy ();
		RemoveEventListener ();
		mClose = null;
		mOk = null;
		mLabel = null;
	}
}
