/*
 * Controls a guard lab window that closes when its background is clicked and that shows or hides a
 * rule panel. The panel starts hidden; clicking the rule button's label shows it, and clicking the
 * panel itself hides it.
 */
using UnityEngine;

public class UIGuardLab : UIBase
{
	Transform mClose;
	UILabel mRuleBtn;
	Transform mRule;
	Transform mCloseRuleBtn;
	public override void OnInit()
	{
		base.OnInit();
		Init();
	}
	
	private void Init()
	{
		mClose = transform.FindChild("content/CC/content/bigbg");
		mRuleBtn = transform.FindChild("content/CC/content/rulebtn/Sprite/Label").GetComponent<UILabel>();

		mRule = transform.FindChild("content/CC/content/ruleitem");
		mRule.gameObject.SetActive(false);

		RisEventListener();
	}
	
	
	private void RisEventListener()
	{	UIEventListener.Get(mClose.gameObject).onClick = OnClickClose;
		UIEventListener.Get(mRuleBtn.gameObject).onClick = OnClickRuleBtn;
		UIEventListener.Get(mRule.gameObject).onClick = OnClickCloseRuleBtn;
	}
	
	private void RemoveListener()
	{
		UIEventListener.Get(mClose.gameObject).onClick = null;
		UIEventListener.Get(mRuleBtn.gameObject).onClick = null;
		UIEventListener.Get(mRule.gameObject).onClick = null;
	}
	private void OnClickClose(GameObject go)
	{
		UIManager.CloseUI("force/ui/guardlabui/guardlabui");
	}
	
	private void OnClickRuleBtn(GameObject go)
	{
		mRule.gameObject.SetActive(true);
	}
	
	private void OnClickCloseRuleBtn(GameObject go)
	{
		mRule.gameObject.SetActive(false);
	}
}
