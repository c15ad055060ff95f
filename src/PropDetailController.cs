/*
 * Singleton controller for the item detail popup that also keeps an int, set through SetType,
 * which callers read back with GetType.
 */
using UnityEngine;

public class PropDetailController
    : IController
{
	/// <summary>
	/// Holds whatever int SetType last received; nothing here checks it against DataType, and it is
	/// kept across DestroyUI.
	/// </summary>
	private int  type;
	// Kinds of SetType: the data is an item id, a coin/diamond/exp amount, an occ, hero or skill id
	public enum DataType { Item = 1, Coin = 2, Gold = 3, Occ = 4, Hero = 5, BabyExp = 6, Skill = 7 }
	
	private  PropDetailController()
	{
		
	}
	
	private static PropDetailController _self = null;
	
	public static PropDetailController getInstance()
	{
		if(_self == null)
		{
			_self = new PropDetailController();		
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
		return "force/uinew/detailui/itemdetailui";
	}
	public void InitUi()
	{
		if (GetUIInited == true) {
			return ;
		}
		
		UIPropDetail mUIPropDetail = new UIPropDetail();
		InitUI(mUIPropDetail);
	}
	public void SetType(int _type)
	{
		type = _type;
	}
	/// <summary>
	/// Declared without override, so it hides object.GetType: calls made through a
	/// PropDetailController reference return this int.
	/// </summary>
	public int GetType()
	{
		return type;
	}
	
	public override void DestroyUI()
	{
        base.DestroyUI();
	}
}
