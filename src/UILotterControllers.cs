/*
 * Lottery controller: it opens the lottery panel, draws cards from weighted pools read from
 * ConfigManager, passes drawn results to listeners by event and credits a drawn item to the main
 * role. LotteryReward picks a pool for each draw from the player's lottery count, the guide step
 * and configured guaranteed rewards, and GetLotteryItem then rolls within that pool.
 * SetDrawCardList and AddItemInBack are separate calls that nothing in this class links to
 * LotteryReward.
 */
using UnityEngine;
using System.Collections.Generic;

public class LotteryController : IController
{
	/// <summary>
	/// Public constructor, so instances other than the one from getInstance can exist.
	/// </summary>
	public LotteryController ()
	{
	}
	
	private static LotteryController _self = null;
	
	public static LotteryController getInstance()
	{
		if (_self == null)
		{
			_self = new LotteryController ();
		}
		return _self;
	}
	
	public override int GetAnchor()
	{
		// Anchor 9, where the other controllers use 4.
		return 9;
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
		return "force/ui/lotteryui/lotteryui";
	}
	
	public override void DestroyUI()
	{
		base.DestroyUI();
	}
	
	public void InitUI()
	{
		if(GetUIInited)
		{
			return;
		}
		UILottery _ui = new UILottery();
		base.InitUI(_ui);
	}

	public void SetDrawCardList(List<LotteryItem> list)
	{
		int len = list.Count;
		// Only lists of exactly 1 or 10 items raise an event; any other length dispatches nothing.
		if (len == 1)
		{
			DispatchEvent(EventDrawSingleCard, list);
		}
		else if (len == 10)
		{
			DispatchEvent(EventDrawTenCard, list);
		}
	}
	
	public const string EventDrawSingleCard = "EventDrawSingleCard";

	public const string EventDrawTenCard = "EventDrawTenCards";

	public void AddItemInBack(LotteryItem item)
	{
		// Type 2 credits gold, 3 an item and 4 an NPC; any other type adds nothing, but the three
		// task checks below still run.
		if(item.type == 2)
		{
			ServiceManager.ServiceScene.GetMainRole().AddGold(item.num);
		}
		else if(item.type == 3)
		{
			ServiceManager.AddItem(item.itemid, item.num);
		}
		else if(item.type == 4)
		{
			ServiceManager.AddNPC(item.itemid);
		}
		//抽卡新手教程
		ServiceManager.CheckUserTask(5);
		ServiceManager.CheckUserTask(6);
		ServiceManager.CheckUserTask(7);
	}
	
	private const int FirstLotteryPoorId = 8;
	private const int UnLuckLotteryPoorId = 3;
	private const int UnLuckLotteryCount = 5;
	
	private int CheckMustGetReward(int count, int oldtype)
	{
		LotteryRewardData data = ConfigManager.Instance.LotteryConfigClass.GetNestRewardItem(count);
		if(data == null)
		{
			return oldtype;
		}
		Debug.LogError("lottery count :" + count +" reward count :" + data.cout + "type :" + oldtype);
		// The configured entry counts only when its count equals this draw's count exactly; for
		// example, draw 10 with an entry for 10 uses that entry's pool id, and otherwise oldtype
		// is kept.
		if(data.cout == count)
		{
			return data.poolid;
		}
		return oldtype;
	}
	
	public List<LotteryItem> LotteryReward(int lotterytype, int type, int count)
	{
		List<LotteryItem> list = new List<LotteryItem>();
		// Read once before the loop; draw i uses current + i, and the stored count advances only
		// after the loop.
		int current = ServiceManager.ServiceScene.GetMainRole().GetLotteryCount();
		bool isCheckMust = false;
		if( lotterytype == LotteryType.PropLottery || lotterytype == LotteryType.HeroLottery)
		{
			isCheckMust = true;
		}
		for(int i=0; i<count; i++)
		{
			int _type	= type;
			Debug.LogError("lottery card : " + (current+i));
			// The pool is overridden in order: counts of 5 or lower take pool 3, guide step 8
			// takes pool 8, and for prop or hero lotteries a matching configured reward decides
			// last. Example: current 4 and count 3 give pool 3 for draws 4 and 5, then the
			// requested type for draw 6.
			if(CheckUnLuckyLotteryIsTrue(current+i))
			{
				_type = 3;
			}
			if(CheckFirstLotteryIsTrue())
			{
				_type = 8;
			}
			if(isCheckMust)
			{
				_type = CheckMustGetReward((current+i), _type);
			}
			LotteryItem item = GetLotteryItem(_type, false);
			list.Add(item);
		}
		// Only prop and hero lotteries advance the stored count, so for other lottery types
		// current is the same on every call.
		if(isCheckMust)
		{
			ServiceManager.ServiceScene.GetMainRole().AddLotteryCount(count);
		}
		return list;
	}
	
	private bool CheckFirstLotteryIsTrue()
	{
		Debug.Log("in first lottery :" + UserGuideController.getInstance().GetStep());
		return (UserGuideController.getInstance().GetStep() == 8 );
	}
	
	private bool CheckUnLuckyLotteryIsTrue(int count)
	{
		// Inclusive: counts 0 through 5 qualify.
		return count <= UnLuckLotteryCount;
	}
	
	//根据读取文件来 准备 奖池随机算法
	private LotteryItem GetLotteryItem(int type, bool canEmpty)
	{
		LotteryListData data = ConfigManager.Instance.LotteryConfigClass.GetDataList(type);
		int totalweight = 0;
		// The upper bound of Random.Range(int, int) is exclusive. With degrees 30 and 70 and
		// totaldegree 100, the roll runs from 1 to 100, and the first item wins when roll ≤ 30.
		int roll = Random.Range (1, data.totaldegree + 1);
		for (int i= 0; i<data.itemlist.Count; i++)
		{
			// Running sum of weights; for example, degrees 20, 50, 30 with roll 60 pass 20, then
			// reach 70 and return the second item.
			totalweight += data.itemlist[i].degree;
			if(totalweight >= roll)
			{
				// Each call returns a new LotteryItem holding the chosen entry's type, id and
				// amount.
				return new LotteryItem(){ type = data.itemlist[i].type, itemid = data.itemlist[i].itemid, num = data.itemlist[i].num };
			}
		}
		// Reached only when the weights sum to less than the roll; with canEmpty false the method
		// calls itself and rolls again with a new random number.
		if(canEmpty)
		{
			return null;
		}
		else
		{
			return GetLotteryItem(type, canEmpty);
		}
	}
}

public class LotteryItem
{
	public int type;
	public int itemid;
	public int num;
}
public class LotteryType
{
	public const int TotalLottery = 1;

	public const int PropLottery = 2;

	public const int HeroLottery = 3;

}
