/**
 * 英雄详细模块控制器
 */
using UnityEngine;

public class HeroDetailController : IController
{
	private static HeroDetailController _self;
	
	private HeroDetailController ()
	{
	}

	/// <summary>
	/// MainCityIn and FightIn are values for the type argument of SetTypeIn; HeroPage and BabyPage
	/// are values for its page argument.
	/// </summary>
	public const int MainCityIn = 1;

	public const int FightIn = 2;

	public const int HeroPage = 1;

	public const int BabyPage = 2;

	private bool mIsHerodetail;
	
	private int mType;

	private int mPage;
	
	private int mIndex;
	
	/// <summary>
	/// Tab values for SetTypeIn's index; HeroPropIndex is the default when no index is given.
	/// </summary>
	public const int HeroPropIndex = 1; 
	
	public const int HeroWeaponIndex = 2;
	
	public const int HeroSkillIndex = 3;
	
    /// <summary>
    /// Event name strings; nothing in this class dispatches them.
    /// </summary>
    public static string Event_ChangeRole = "Event_ChangeRole";
	
    public static string Event_ChangeBaby = "Event_ChangeBaby";
	
    public static HeroDetailController getInstance()
	{
		if (_self == null)
		{
			_self = new HeroDetailController ();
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
		return "force/uinew/herodetail/herodetail";
	}
	
	public void InitUI()
	{
		if(GetUIInited)
		{
			return;
		}
		
		UIHeroDetail _ui = new UIHeroDetail();
		
		base.InitUI(_ui);
	}
	
	public override void DestroyUI()
	{
		base.DestroyUI();
	}
	
	/// <summary>
	/// Separate from mType: SetType and GetType use this field, while SetTypeIn and GetTypeIn use
	/// mType.
	/// </summary>
	int type;
	
	/// <summary>
	/// 0 -主角   1 -婴儿
	/// </summary>
	/// <param name="_type">Type.</param>
	public void SetType(int _type)
	{
		type = _type;
	}
	
	public int GetType()
	{
		return type;
	}


    /// <summary>
    /// OldLevel, Nowlevel and Maxlevel are plain stored values; the class computes nothing from
    /// them and DestroyUI leaves them as they are.
    /// </summary>
    int oldlevel;

    /// <summary>
    /// 从外部传入
    /// </summary>
    public int OldLevel
    {
        get { return oldlevel; }
        set { oldlevel = value; }
    }

    int nowlevel;

    /// <summary>
    /// 用于标志当前满XXX个角色升级
    /// </summary>
    public int Nowlevel
    {
        get { return nowlevel; }
        set { nowlevel = value; }
    }

    int maxlevel;

    /// <summary>
    /// 服务器推送
    /// </summary>
    public int Maxlevel
    {
        get { return maxlevel; }
        set { maxlevel = value; }
    }

	/// <summary>
	/// Records the entry point, page and tab in one call; calling it again overwrites all three.
	/// </summary>
	public void SetTypeIn( int type, int page, int index = HeroDetailController.HeroPropIndex)
	{
		mType = type;
		mPage = page;
		mIndex = index;
	}
	
	public int GetTypeIn()
	{
		return mType;
	}
	
	public int GetPage()
	{
		return mPage;
	}
	
	public int GetIndex()
	{
		return mIndex;
	}
	

	/// <summary>
	/// Plain flag; nothing in this class reads it.
	/// </summary>
	public bool IsHerodetail{
		set{mIsHerodetail = value;}
		get{return mIsHerodetail;}
	}
}
