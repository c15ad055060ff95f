/*
 * Opens a tip popup for heroes, equipment, props, gems or pieces. InitUI stores the value with
 * SetData and the type in mType, then builds a UIHeroTips; GetUIPath picks the path from mType.
 */
using UnityEngine;

/// <summary>
/// Type codes 1 to 5 for TipsController.mType.
/// </summary>
public class TipsType
{
    public const int Type_Hero = 1;
    public const int Type_Equip = 2;
    public const int Type_Prop = 3;
    public const int Type_Gem = 4;
    public const int Type_Piece = 5;
}

public class TipsController : IController
{
	
	private  TipsController()
	{
		
	}
	
	private static TipsController _self = null;
	
	public  int mType;
	
	public static TipsController getInstance()
	{
		if(_self == null)
		{
			_self = new TipsController();		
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
        // All five known types map to the same herotipsui path; any other value, including the
        // default 0 before InitUI runs, gives null.
        if (mType == TipsType.Type_Hero)
        {
            return "force/ui/tipsui/herotipsui";
        }
        else if (mType == TipsType.Type_Equip)
        {
            return "force/ui/tipsui/herotipsui";
        }
        else if (mType == TipsType.Type_Prop)
        {
            return "force/ui/tipsui/herotipsui";
        }
        else if (mType == TipsType.Type_Gem)
        {
            return "force/ui/tipsui/herotipsui";
        }
        else if (mType == TipsType.Type_Piece)
        {
            return "force/ui/tipsui/herotipsui";
        }

		return null;
    }
    public void InitUI(int type, object value)
    {
        // When the tip is already open, the call returns before SetData, so a new value and type
        // are ignored until the open tip is destroyed.
        if (GetUIInited == true)
        {
            return;
        }

        SetData(value);
        mType = type;
        UIHeroTips m_HeroTips = new UIHeroTips();
        InitUI(m_HeroTips);
    }
	public override void DestroyUI()
	{
		base.DestroyUI();
	}



    public void ShowTips( int type, object value )
    {
    }
}
