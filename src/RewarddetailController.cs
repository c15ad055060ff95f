/*
 * Singleton controller for the task reward detail popup that carries an Id for the view and keeps
 * its UIRewarddetail between InitUi calls.
 */
using UnityEngine;

public class RewarddetailController
    : IController
{
	private int m_Id;
	private UIRewarddetail mUI;
	
	private  RewarddetailController()
	{
		
	}
	
	private static RewarddetailController _self = null;
	
	public static RewarddetailController GetInstance()
	{
		if(_self == null)
		{
			_self = new RewarddetailController();		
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
		return "force/uinew/tasksui/rewarddetailui";
	}
	public void InitUi()
	{
		// There is no GetUIInited guard here: the cached view is reused and InitUI is called each
		// time, and DestroyUI clears mUI so the next open builds a new one.
		if (mUI == null)
        {
            mUI = new UIRewarddetail();
        }
        InitUI(mUI);
	}
	
	public override void DestroyUI()
	{
        base.DestroyUI();
		mUI = null;
	}
	
	 
	public int Id
	{
		get
		{
			return m_Id;
		}
		
		set
		{
			m_Id = value;
		}
	}
}
