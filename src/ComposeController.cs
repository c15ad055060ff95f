/*
 * Singleton controller for the compose popup, set to anchor 4, pop layer on, no pop effect and
 * zero offset. InitUI builds UICompose only while the view is closed, and two event names for it
 * are declared as constants.
 */
using UnityEngine;
/// <summary>
/// 合成controller
/// </summary>
public class ComposeController : IController
{
    public const string ShowUnGetCard = "ShowUnGetCard";
    public const string ChangeHeroData = "ChangeHeroData";
    public ComposeController()
    { 
    }

    private static ComposeController _self = null;
    public static ComposeController getInstance()
    {
        if (_self == null)
        {
            _self = new ComposeController();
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
    public override string GetUIPath()
    {
        return "force/ui/composeui/composeui";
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
        if (GetUIInited)
        {
            return;
        }
        UICompose tempui = new UICompose();
        base.InitUI(tempui);
    }
}
