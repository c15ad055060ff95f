/*
 * Singleton popup controller for the equipment main screen, set to anchor 4, pop layer on, pop
 * effect 0, zero offset and the base UI path.
 */
using UnityEngine;
//装备主界面控制器
public class BackpackIconController : IController
{
    private BackpackIconController()
    { 

    }

    private static BackpackIconController _selg = null;


    public static BackpackIconController getInstance()
    {
        if (_selg == null)
        {
            _selg = new BackpackIconController();
        }

        return _selg;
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
        return base.GetUIPath();
    }
    /// <summary>
    /// Returns early when already initialised; no UI object is created here.
    /// </summary>
    public void InitUi()
    {
        if (GetUIInited)
        {
            return;
        }
    }
    public override void DestroyUI()
    {
        base.DestroyUI();
    }

}
