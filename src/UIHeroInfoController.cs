/**
 * 英雄升级模块控制器
 */
using UnityEngine;

public class HeroInfoController : IController
{
	private HeroInfoController ()
	{
		// Starts with an empty record so getHerodata returns an object, not null, before
		// SetHerodata is first called.
		mHerodata = new HerobackData();
	}

	private static HeroInfoController _self = null;
	
	public static HeroInfoController getInstance()
	{
		if (_self == null)
		{
			_self = new HeroInfoController ();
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
		return "force/ui/growupui/herogrowupui";
	}
	
	private HerobackData mHerodata;

    private UIHeroinfo mUI;

	public void InitUI()
	{
		if(GetUIInited)
		{
			return;
		}

        mUI = new UIHeroinfo();

		base.InitUI(mUI);
	}
	
	
	/// <summary>
	/// Dropping mUI makes PlayBuySuccessedSound do nothing until InitUI runs again.
	/// </summary>
	public override void DestroyUI()
	{
		base.DestroyUI();
        mUI = null;
	}
	
	public void SetHerodata(int id, int npcid,int tab)
	{
		HerobackData herobackdata = new HerobackData();
		// The NPC is resolved once here from the main role and kept in npcdata along with the ids
		// and tab.
		NpcObject npc = ServiceManager.ServiceScene.GetMainRole().GetNpc(npcid);
		
		herobackdata.id = id;
		herobackdata.npcid = npcid;
		herobackdata.tab = tab;
		herobackdata.npcdata = npc;
		// Replaces the whole record instead of editing the old one, so a reference taken from an
		// earlier getHerodata keeps the old values.
		mHerodata =  herobackdata;
	}

    public void PlayBuySuccessedSound()
    {
        if (mUI != null)
        {
            mUI.PlayBuySuccessedSound();
        }
    }

	public HerobackData getHerodata()
	{
		return mHerodata;
	}
	
	/// <summary>
	/// Defaults to 0 and is not reset by DestroyUI.
	/// </summary>
	private int inType = 0;
	
	public void SetGetInType(int type)
	{
		inType = type;
	}

	public int GetInType()
	{
		return inType;
	}
}
public class HerobackData
{
	public int id;
	public int npcid;
	public int tab;
	public NpcObject npcdata;

	public HerobackData(){}
}
