/*
 * Holds data for the star-up popup: SetNpcdata or SetItemdata stores a type, the target object and
 * an OK callback, the view reads them back, and ClickOK runs the callback.
 */
using UnityEngine;

public class Openmode
{
    public int mType;
    public int mlevel;
    public int id;
}
public class UpStarController
    : IController
{
	public int type = 0;
	public NpcObject npcdata;
	public ItemObject itemdata;
	public VoidDelegate mOnClick;

	private  UpStarController()
	{
		
	}
	
	private static UpStarController _self = null;
	
	public static UpStarController getInstance()
	{
		if(_self == null)
		{
			_self = new UpStarController();		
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
		return "force/uinew/growupui/upstar";
	}

    public void InitUI()
    {
        if (GetUIInited == true)
        {
            return;
        }

        UIUpStar mUpStar = new UIUpStar();
        InitUI(mUpStar);
    }
    public void ClickOK()
    {
        // The callback is not cleared, so each ClickOK runs it again until a setter replaces it.
        if (mOnClick != null)
        {
            mOnClick();
        }
    }
    public void SetNpcdata(int _type, NpcObject _data, VoidDelegate _onClick)
    {
        // type and mOnClick are shared with SetItemdata, so whichever setter ran last decides
        // them; the other data field keeps its older object.
        type = _type;
        npcdata = _data;
        mOnClick = _onClick;
    }
    public NpcObject GetNpcdata()
    {
        // npcdata must be set first: the log line reads npcdata.id and throws
        // NullReferenceException on null. GetItemObject has the same rule for itemdata.
        Debug.Log("get :" + npcdata.id);
        return npcdata;
    }
	public ItemObject GetItemObject()
	{
		Debug.Log("get :" + itemdata.itemid);
		return itemdata;
	}
    public int GetType()
    {
        return type;
    }
    public void SetItemdata(int _type, ItemObject _data, VoidDelegate _onClick)
    {
        Debug.Log("set :" + _type);
        type = _type;
        itemdata = _data;
        mOnClick = _onClick;
    }
	public override void DestroyUI()
	{
        base.DestroyUI();
	}
}
