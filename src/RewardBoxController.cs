/*
 * Singleton-style controller for the star reward box popup, with two string keys, RewardBoxOpen
 * and RewardBoxClose, that other code can share.
 */
using UnityEngine;

public class RewardBoxController
    : IController
{
	public const string RewardBoxOpen = "RewardBoxOpen";
	public const string RewardBoxClose = "RewardBoxClose";
	
	/// <summary>
	/// The constructor is public, so getInstance is not the only way to make one; code that uses
	/// new gets a separate controller with its own UI state.
	/// </summary>
	public RewardBoxController()
	{
		
	}
	
	private static RewardBoxController _self = null;
	
	public static RewardBoxController getInstance()
	{
		if(_self == null)
		{
			_self = new RewardBoxController();		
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
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	public override string GetUIPath()
	{
		return "force/uinew/dungeon/starrewardui";
	}


    public override int GetPopEffect()
    {
        return (int)IController.PopEffect.Zoom;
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
        UIRewardBox mc = new UIRewardBox();
        InitUI(mc);
	}


}
