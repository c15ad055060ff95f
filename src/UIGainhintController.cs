/*
 * Lazy singleton controller for a reward hint panel with three content modes kept in mType: 1 for
 * a text string, 2 for a list of OneRewardData and 3 for a list of CarbonReward. Each InitUI
 * overload stores its content and mode first and only then opens the panel if it is not already
 * open. A call while the panel is shown therefore still replaces the text or adds to the lists,
 * which the panel reads through the properties. The panel object is created once and reused across
 * openings, and OneRewardData is a plain type, id and num record.
 */
using UnityEngine;
using System.Collections.Generic;

public class GainHintController : IController
{
	private GainHintController ()
	{
		mOneRewardList = new System.Collections.Generic.List<OneRewardData>();
		mCarbonRewardList = new System.Collections.Generic.List<CarbonReward>();
	}
	
	private static GainHintController _self = null;
	
	public static GainHintController getInstance()
	{
		if (_self == null)
		{
			_self = new GainHintController ();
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
		return "force/uinew/gainhint/gainhintui";
	}
	
	private VoidDelegate mClose;
	
	public VoidDelegate Close
	{
		get{return mClose;}
		set{mClose = value;}
	}
	
	public void InitUI()
	{
		if(GetUIInited)
		{
			return;
		}
		if(mUi == null)
		{
			mUi = new UIGainhint ();
		}
		
		base.InitUI(mUi);
		
	}
	
	
	private int mType;// 1 -- 文字提示;  2 -- 单一类型组合提示; 3 -- 副本类型奖励提供
	private UIGainhint mUi;
	
	private string mRewardStr;

	private List<OneRewardData> mOneRewardList;
	
	private List<CarbonReward> mCarbonRewardList;

	public void InitUI(int _type, int _id, int _num)
	{
		// The three numbers are joined with no separator: type 2, id 105 and num 3 give "21053".
		string reward = "{0}{1}{2}";
		reward = string.Format(reward, _type, _id, _num);
		
		mType = 1;
		mRewardStr = reward;
		
		if(GetUIInited)
		{
			return;
		}
		if(mUi == null)
		{
			mUi = new UIGainhint ();
		}
		
		base.InitUI(mUi);
		
	}

	public void InitUI(string _str)
	{
		// An empty string leaves the mode and text unchanged and opens nothing.
		if(_str == string.Empty)
		{
			return ;
		}

		mType = 1;
		mRewardStr = _str;
		
		if(GetUIInited)
		{
			return;
		}
		if(mUi == null)
		{
			mUi = new UIGainhint ();
		}
		
		base.InitUI(mUi);
	}


	public void InitUI(List<OneRewardData> _list)
	{
		// An empty list returns before mType changes, so the previous mode stays.
		if(_list.Count == 0)
		{
			return ;
		}

		mType = 2;
		// Appended, not replaced: entries from earlier calls stay in the list, and DestroyUI here
		// does not clear it.
		mOneRewardList.AddRange(_list);

		if(GetUIInited)
		{
			return;
		}
		if(mUi == null)
		{
			mUi = new UIGainhint ();
		}
		
		base.InitUI(mUi);
	}

	public void InitUI(List<CarbonReward> _list)
	{
		if(_list.Count == 0)
		{
			return ;
		}
		
		mType = 3;
		// Appended like the OneRewardData list, so earlier entries remain.
		mCarbonRewardList.AddRange(_list);
		
		if(GetUIInited)
		{
			return;
		}
		if(mUi == null)
		{
			mUi = new UIGainhint ();
		}
		
		base.InitUI(mUi);
	}

	public int Type
	{
		get{return mType;}
	}
	
	public string RewardStr
	{
		get{return mRewardStr;}
	}

	public List<OneRewardData> OneRewardList
	{
		get{return mOneRewardList;}
	}
	
	public List<CarbonReward> CarbonRewardList
	{
		get{return mCarbonRewardList;}
	}
	

	public override void DestroyUI()
	{
		base.DestroyUI();
	}

	
}

public class OneRewardData
{
	public int type;
	public int id;
	public int num;
	
	public OneRewardData(){}
	
	public OneRewardData(int _type, int _id, int _num)
	{
		type = _type;
		id = _id;
		num = _num;
	}
}
