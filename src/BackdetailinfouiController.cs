/*
 * Singleton popup controller for the equipment detail screen, set to anchor 4, pop layer on, pop
 * effect 0, zero offset and the base UI path. It also stores an id through SetId and GetId.
 */
using UnityEngine;
//装备详细界面控制器
public class BackdetailinfouiController : IController
{
    /// <summary>
    /// Set by SetId and returned by GetId; the singleton keeps it across DestroyUI.
    /// </summary>
    private int id;


    private BackdetailinfouiController()
    { 
    }

    private static BackdetailinfouiController _selg = null;


    public static BackdetailinfouiController getInstance()
    {
        if (_selg == null)
        {
            _selg = new BackdetailinfouiController();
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


    public void SetId(int _id)
    {
        id = _id;
    }

    public int GetId()
    {
        return id;
    }
}
