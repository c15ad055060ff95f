/*
 * Base for the panel controllers: subclasses override the virtual layout getters, and InitUI reads
 * them, opens the panel through UIManager.OpenUI, sets the opened flag and registers the
 * controller in a static table keyed by resource path. ShowUI and HideUI act on the same path.
 * DestroyUI resets per-open state and fires a one-shot close callback, and the static Remove looks
 * a controller up by path, destroys it and drops the entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class IController : ClientEventDispatcher
{
	// Pop-up effect codes given to UIManager.OpenUI: 0 none, 1 zoom, 2 lesser (EPopEffect.Slide is 3)
	public enum PopEffect { Zoom = 1, Lesser = 2 }

	public IController ()
	{
	}

    /// <summary>
    /// Shared by all controllers and keyed by GetUIPath, so two controllers with the same path
    /// share one slot.
    /// </summary>
    private static Dictionary<string, IController> mDic = new Dictionary<string, IController>();

    /// <summary>
    /// The first registration for a path is kept; later Push calls with that path are ignored, even
    /// for a different controller.
    /// </summary>
    public static void Push(string path, IController controller)
    {
        if(!mDic.ContainsKey(path))
        {
            mDic.Add(path, controller);
        }
    }

    public static void Remove(string path)
    {
        if(mDic.ContainsKey(path))
        {
            IController controller = mDic[path];
			
			// DestroyUI runs before the entry is dropped, so the close callback fires while the
			// controller is still registered.
			controller.DestroyUI();

            mDic.Remove(path);
        }
    }
	
	private bool mUIInited = false; //是否加载UI

    private object mData;

    private VoidDelegate mCloseCallBack;

    public void SetCloseCallBack(VoidDelegate _callback)
    {
        mCloseCallBack = _callback;
    }
	
	public void SetData(object data)
	{
		mData = data;
	}
	
	public object GetData()
	{
		return mData;
	}
	
	public virtual string GetUIPath()
	{
		return string.Empty;
	}
	
	public virtual bool GetPop()
	{
		return true;
	}
	
	public virtual bool GetHide()
	{
		return false;
	}
	
	//锚点位置
	public virtual int GetAnchor()
	{
		return 4;
	}
	
	//面板位置偏移值
	public virtual Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	
	//弹出特效
	public virtual int GetPopEffect()
	{
		return 0;
	}
	
	public virtual void InitUI(UIBase uiBase)
	{
		string  str_path = GetUIPath();
		bool pop = GetPop();
		int effect = GetPopEffect();
		Vector3 offset = GetOffset();
		UIManager.OpenUI(str_path,uiBase,pop,offset,effect);
		mUIInited = true;
		Push(str_path,this);
	}
	
	public bool GetUIInited
	{
		get{return mUIInited;}
		set{mUIInited = value; }
	}
	
	public virtual void ShowUI()
	{
		string str_path = GetUIPath();
		UIManager.ShowUI(str_path);
	}

	public void HideUI()
	{
		string str_path = GetUIPath();
		UIManager.HideUI(str_path);
	}
	
	/// <summary>
	/// The close callback runs at most once per SetCloseCallBack because it is cleared after the
	/// call; mData is cleared as well, so GetData returns null until SetData runs again.
	/// </summary>
	public virtual void DestroyUI()
	{
		mData = null;
		mUIInited = false;
        if (mCloseCallBack != null)
        {
            mCloseCallBack.Invoke();
            mCloseCallBack = null;
        }
	}
	
}
