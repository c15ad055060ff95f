/*
 * Singleton controller for the try-use popup that keeps the built UITryUse and a type and id pair
 * that callers set for the view.
 */
using UnityEngine;

public class TryUseController
    : IController
{
	/// <summary>
	/// Both start at -1 until set, and DestroyUI does not reset them, so a later open sees the last
	/// values unless they are set again.
	/// </summary>
	private int mType = -1;
	private int mId = -1;
	private UITryUse mUITryUse;
	
	private  TryUseController()
	{
		
	}
	
	private static TryUseController _self = null;
	
	public static TryUseController getInstance()
	{
		if(_self == null)
		{
			_self = new TryUseController();		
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
		return "force/ui/tryuse/tryuseui";
	}

    public void InitUI()
    {
        if (GetUIInited == true)
        {
            return;
        }
        mUITryUse = new UITryUse();
        InitUI(mUITryUse);
    }
	
	public override void DestroyUI()
	{
        base.DestroyUI();
	}
	
	public  void SetType(int type)
	{
		mType = type;
	}
	
	public int GetType()
	{
		return mType;
	}
	public  void SetId(int id)
	{
		mId = id;
	}
	
	public int GetId()
	{
		return mId;
	}
}
