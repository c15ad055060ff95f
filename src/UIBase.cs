using UnityEngine;

/// <summary>
/// View of one screen. UIManager.OpenUI joins it to its instantiated prefab (transform, UIRoot),
/// gives it its path, depth and sort order, then calls OnInit; CloseUI calls Destroy.
/// </summary>
public class UIBase
{
	public Transform transform;
	public GameObject UIRoot;
	public string UIPath = string.Empty;
	public int UIDepth;
	public int UISortOrder;
	//OnInit 之后为 true，关闭时为 false
	public bool Inited;

	public GameObject gameObject
	{
		get { return UIRoot; }
	}

	public UIBase()
	{
	}

	public virtual void OnInit()
	{
	}

	public virtual void UIFresh(object args)
	{
	}

	public virtual void Destroy()
	{
	}

	//子面板(滚动列表等)放在本界面之上
	public void SetSortOrder(UIPanel panel)
	{
		panel.depth = UIDepth + 1;
		panel.sortingOrder = UISortOrder + 1;
	}
}
