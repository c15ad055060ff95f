/*
 * Singleton popup controller for gem selection, set to anchor 4, pop layer on and no pop effect.
 * Init builds UIChoosegem once, and GetUIInited makes repeat calls do nothing until DestroyUI.
 */
using UnityEngine;
//装备宝石选择界面
public class ChooseGemController : IController
{
    private ChooseGemController()
    { 
    }

    private static ChooseGemController _self = null;
    public static ChooseGemController getInstance()
    {
        if (_self == null)
        {
            _self = new ChooseGemController();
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
        return "force/ui/backpackui/choosegemui";
    }

    public void Init()
    {
        if (GetUIInited)
        {
            return;
        }
        UIChoosegem tempui = new UIChoosegem();
        base.InitUI(tempui);      
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
    }
}
