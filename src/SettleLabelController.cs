/*
 * Same flow as the fight settlement controller but for the label settlement popup: SetFgihtData
 * and SetFightNpcNum store values that the view reads later, and DestroyUI clears neither.
 */
using UnityEngine;

public class SettleLabelController
    : IController
{
    private SettleLabelController()
    {

    }
    private static SettleLabelController _self = null;
    public static SettleLabelController getInstance()
    {
        if (_self == null)
        {
            _self = new SettleLabelController();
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
        return (int)IController.PopEffect.Lesser;
    }
    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }
    public override string GetUIPath()
    {
        return "force/ui/settlementui/settlementlabui";
    }
    public override void DestroyUI()
    {
        base.DestroyUI();
    }
    public void InitUI()
    {
        if (GetUIInited == true)
        {
            return;
        }
        // Closes the fight skill panel and restores Time.timeScale to 1 first, so the result
        // screen is not shown at a slowed or frozen time scale.
        UIManager.CloseUI("force/ui/fightherosui/fightskillui");
        Time.timeScale = 1f;

        UISettleLabel mSettle = new UISettleLabel();
        InitUI(mSettle);
    }
    public void SetFgihtData(SettleLabelData data)
    {
        fightdata = data;
    }
    public SettleLabelData GetFightData()
    {
        return fightdata;
    }

    public void SetFightNpcNum(int _num)
    {
        mFightNpcNum = _num;
    }
    public int GetFightNpcNum()
    {
        return mFightNpcNum;
    }

    private int mFightNpcNum;
    private SettleLabelData fightdata;
}
/// <summary>
/// Plain result record with public fields; isWin is an int rather than a bool, so the meaning of
/// each value is set by the callers.
/// </summary>
public class SettleLabelData
{
    public int isWin;
    public int Round;
    public int UserTime;
    public int Gold;
    public int Point;
    public int OldPoint;
}
