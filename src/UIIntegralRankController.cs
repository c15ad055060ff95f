/*
 * Lazy singleton controller for a rank panel that also holds a pass count and time pair for that
 * panel to read. SetRank fills a rankpassnumtime created on first use and reused afterwards.
 * GetRamkData returns null until SetRank has run, and DestroyUI drops only the panel object, not
 * the rank data.
 */
using UnityEngine;

public class IntegralRankController : IController
{
	private IntegralRankController ()
	{
	}
	
	private static IntegralRankController _self = null;
	
	public static IntegralRankController getInstance()
	{
		if (_self == null)
		{
			_self = new IntegralRankController ();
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
	
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	
	public override int GetPopEffect()
	{
		return 0;
	}
	
	public override string GetUIPath()
	{
		return "force/uinew/dungeon/labrankui";
	}
	
	private UIIntegralRank mUI;
	
	private rankpassnumtime mRankData;

	public void InitUI()
	{
		if(GetUIInited)
		{
			return;
		}
		mUI = new UIIntegralRank();
		base.InitUI(mUI);
	}
	
	public void SetRank(int _passnum, int _time)
	{
		if(mRankData == null)
		{
			// Created once; later calls overwrite the same object, so references already handed
			// out see the new values.
			mRankData = new rankpassnumtime();
		}
		mRankData.passnum = _passnum;
		mRankData.time = _time;

	}
	
	public rankpassnumtime GetRamkData()
	{
		return mRankData;
	}
	
	public override void DestroyUI()
	{
		base.DestroyUI();

        mUI = null;
	}
}
public class rankpassnumtime
{
	public int passnum;
	public int time;
	public rankpassnumtime(){}
}
