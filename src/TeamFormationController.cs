/*
 * Controller for the team formation popup. It holds a type number and the previously picked
 * FormationItem for the view, and exposes string keys and two int codes, MainCityIn and FightIn,
 * that other code can share.
 */
using UnityEngine;

public class TeamFormationController
    : IController
{
	public const string SetHeroPosition = "SetHeroPosition";
	public const string ChangeHeroData = "ChangeHeroData";
	public const string ShowCard = "ShowCard";
	public const string ShowBabyCard = "ShowBabyCard";
	public const string ShowParnterCard = "ShowParnterCard";
	public const string ShowWeaponCard = "ShowWeaponCard";
	public const string ShowEquipCard = "ShowEquipCard";
	public const string SetHeroEquitment = "SetHeroEquitment";
	public const string SetHeroWeapon = "SetHeroWeapon";
	
	public const int MainCityIn = 1;
	public const int FightIn = 2;
	
	/// <summary>
	/// Public constructor: new gives a separate instance that getInstance does not return.
	/// </summary>
	public TeamFormationController()
	{
		
	}
	
	private static TeamFormationController _self = null;
	
	public static TeamFormationController getInstance()
	{
		if(_self == null)
		{
			_self = new TeamFormationController();		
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
		return "force/ui/teamfrmation/teamfomationui";
	}


    public override int GetPopEffect()
    {
        return (int)IController.PopEffect.Lesser;
    }
	public override void DestroyUI()
	{
        base.DestroyUI();
		// Only the picked item is reset on close; mType keeps its last value until SetType is
		// called again.
		mPreItem = null;
	}

    /// <summary>
    /// Stores any int; nothing here limits it to MainCityIn or FightIn. Like GetType below, the
    /// name hides object.GetType for calls made through this class.
    /// </summary>
    public void SetType(int type)
    {
        mType = type;
    }

    public int GetType()
    {
        return mType;
    }


    public void InitUI()
    {
        if (GetUIInited == true)
        {
            return;
        }
		
		UITeamFormation mUI = new UITeamFormation();
        InitUI(mUI);
    }

    public void SetPreItem(FormationItem item)
    {
        mPreItem = item;
    }

    public FormationItem GetPreItem()
    {
        return mPreItem;
    }

    private FormationItem mPreItem;
    private int mType;
}
