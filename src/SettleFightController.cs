/*
 * Opens the fight settlement popup and holds the result data for it: callers store a
 * SettleFightData and an NPC count, and the view reads them back through the getters. DestroyUI
 * does not clear this data, so it stays until it is replaced.
 */
using UnityEngine;

public class SettleFightController
    : IController
{
	private  SettleFightController()
	{
		
	}
	private static SettleFightController _self = null;
	public static SettleFightController getInstance()
	{
		if(_self == null)
		{
			_self = new SettleFightController();		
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
        return "force/ui/settlementui/newsettlementui";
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
        // Before the view is built, the fight skill panel is closed and Time.timeScale is put back
        // to 1, so the settlement runs at normal speed even if the fight was slowed or paused.
        UIManager.CloseUI("force/ui/fightherosui/fightskillui");
        Time.timeScale = 1f;
        UISettle mSettle = new UISettle();
        mSettle.NeedSortOrder = false;
        InitUI(mSettle);
    }
    public void SetFgihtData(SettleFightData data)
    {
        fightdata = data;
    }
    public SettleFightData GetFightData()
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
    private SettleFightData fightdata;

}

public class SettleFightData
{
    public int isWin;
    public int Star;
    public int Gold;
    public int UserTime;
}
