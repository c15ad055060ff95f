/*
 * Provides the layout settings for one UI panel through a lazily created single instance: anchored
 * at the bottom left, shown as a pop-up with a slide effect, with no offset, and loaded from a
 * fixed resource path. InitUi builds an Adjustments view and passes it to InitUI, returning early
 * once GetUIInited is true.
 */
using UnityEngine;

public class AdjustmentsController : IController
{

    private AdjustmentsController() { }
    private static AdjustmentsController _self = null;

    public static AdjustmentsController getInstance()
    {
        if (_self == null)
        {
            _self = new AdjustmentsController();
        }
        return _self;
    }

    public override int GetAnchor()
    {
        return (int)EPosOption.UT_Leftdown;
    }

    public override bool GetPop()
    {
        return true;
    }

    public override int GetPopEffect()
    {
        return (int)EPopEffect.Slide;
    }

    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }

    public override string GetUIPath()
    {
        return @"force/ui/adjustmentsui/adjustmentsui";
    }

    public void InitUi()
    {
        if (GetUIInited)
        {
            return;
        }

        Adjustments ui = new Adjustments();
        InitUI(ui);
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
    }

}
