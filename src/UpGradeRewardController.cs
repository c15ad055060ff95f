/*
 * Queues level-up and other gift events and shows them one at a time in a reward popup.
 * SetOpentype adds events, the view takes them in arrival order with GetUpGradeEvent, and
 * CloseRewardUI closes the popup and, while events remain, reopens it after a short delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpGradeRewardController
    : IController
{
	private UpGradeRewardController()
	{
		mGifts = new List<UpGradeEventData>();
	}
	
	private static UpGradeRewardController _self = null;
	
	public static UpGradeRewardController getInstance()
	{
		if(_self == null)
		{
			_self = new UpGradeRewardController();		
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
        return "force/uinew/chargegift/upgradereward";
    }
	private UIUpGradeReward ui;
    public void InitUI()
    {
        if (GetUIInited == true)
        {
            return;
        }

		// The result depends on GameConfig.GetGreenVersion: 0 and 2 build the popup, while 1 or
		// any other value builds nothing.
		switch (GameConfig.GetGreenVersion())
		{
		case 0:
			ui = new UIUpGradeReward();
			InitUI(ui);
			break;
		case 1:
			break;
		case 2:
			ui = new UIUpGradeReward();
			InitUI(ui);
			break;
		}

    }

	List<UpGradeEventData> mGifts ;

    public void SetOpentype(UpGradeEventData giftdata)
    {
        // CheckGiftAlreadyHave returns true when the gift may be added, so at most one LevelUp
        // event waits in the queue; other types are always appended, duplicates included.
        if (CheckGiftAlreadyHave(giftdata) == true)
        {
            mGifts.Add(giftdata);
        }
    }

    bool CheckGiftAlreadyHave(UpGradeEventData giftdata)
    {
        if (giftdata.GetGiftType == GiftType.GiftType_LevelUp)
        {
            for (int i = 0; i < mGifts.Count; i++)
            {
                if (mGifts[i].GetGiftType == GiftType.GiftType_LevelUp)
                {
                    return false;
                }
            }
        }
        return true;
    }

    public UpGradeEventData GetUpGradeEvent()
    {
        if (mGifts.Count > 0)
        {
            // Takes from the front: with [A, B] it returns A and leaves [B]; it returns null when
            // the queue is empty.
            UpGradeEventData val = mGifts[0];
            mGifts.RemoveAt(0);
            return val;
        }
        return null;
    }


    public override void DestroyUI()
    {
        base.DestroyUI();
    }


    public void CloseRewardUI()
    {
        UIManager.CloseUI("force/uinew/chargegift/upgradereward");
        if (mGifts.Count > 0)
        {
            CSharpEnumerator.Instance.YieldReturn(0.3F, InitUI);
        }
    }
}
