/*
 * Singleton controller for the partner detail popup, shown centered with the zoom effect, no
 * offset and the path that GetUIPath returns.
 */
using UnityEngine;

public class PartnerDetailController
    : IController
{
	private  PartnerDetailController()
	{
		
	}
	
	private static PartnerDetailController _self = null;
	
	public static PartnerDetailController getInstance()
	{
		if(_self == null)
		{
			_self = new PartnerDetailController();		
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
        return (int)IController.PopEffect.Zoom;
    }
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	public override string GetUIPath()
	{
		return "force/ui/detailui/parnterdetailui";
	}
	public void InitUi()
	{
		// Returns when the view is already built, so repeated calls neither create a second
		// UIPartnerDetail nor run InitUI again.
		if (GetUIInited == true) {
			return ;
		}
		
		UIPartnerDetail mUiPartnerDetail = new UIPartnerDetail();
		InitUI(mUiPartnerDetail);
		
	}
	
	public override void DestroyUI()
	{
        base.DestroyUI();
	}
}
