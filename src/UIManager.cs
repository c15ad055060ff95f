using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the screens. A screen is its prefab (loaded through IResManager) instantiated
/// under the scene's UI container, joined to its UIBase. Each screen opened gets a higher depth.
/// </summary>
public class UIManager
{
	private const int DEPTH_STEP = 10;

	private static Transform mContainer;
	private static Dictionary<string, UIBase> mUIDic = new Dictionary<string, UIBase>();
	private static List<string> mOrder = new List<string>();
	private static List<GameObject> mAllHidden = new List<GameObject>();

	public static void Init()
	{
		mUIDic.Clear();
		mOrder.Clear();
		mAllHidden.Clear();
	}

	/// <summary>
	/// Called when a scene is loaded: its "UI Root/Camera" becomes the UI camera and the parent of
	/// the screens.
	/// </summary>
	public static void SetContainer()
	{
		GameObject root = GameObjectTool.Find("UI Root");
		Camera camera = root.transform.FindChild("Camera").GetComponent<Camera>();
		IHelp.SetUICamera(camera);
		mContainer = camera.transform;
	}

	public static void OpenUI(string path, UIBase uiBase, bool pop, Vector3 offset, int effect)
	{
		//同一界面再次打开时换掉旧的视图
		if (mUIDic.ContainsKey(path))
		{
			DestroyView(path);
		}
		if (mContainer == null)
		{
			SetContainer();
		}
		Object res = IResManager.Instance.GetRes(path, ComTool.GetABNameByPath(path));
		GameObject go = GameObjectTool.Instantiate(res);
		go.name = ComTool.GetABNameByPath(path);
		go.transform.parent = mContainer;
		go.transform.localPosition = offset;
		go.transform.localScale = Vector3.one;

		uiBase.transform = go.transform;
		uiBase.UIRoot = go;
		uiBase.UIPath = path;
		uiBase.UIDepth = mOrder.Count > 0 ? mUIDic[mOrder[mOrder.Count - 1]].UIDepth + DEPTH_STEP : DEPTH_STEP;
		uiBase.UISortOrder = uiBase.UIDepth;
		UIPanel panel = go.GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.depth = uiBase.UIDepth;
			panel.sortingOrder = uiBase.UISortOrder;
		}
		mUIDic.Add(path, uiBase);
		mOrder.Add(path);
		uiBase.OnInit();
		uiBase.Inited = true;
	}

	/// <summary>
	/// Destroys the screen and its view, then drops its controller's registration so that the
	/// controller can open it again.
	/// </summary>
	public static void CloseUI(string path)
	{
		if (DestroyView(path))
		{
			IController.Remove(path);
		}
	}

	private static bool DestroyView(string path)
	{
		UIBase uiBase;
		if (!mUIDic.TryGetValue(path, out uiBase))
		{
			return false;
		}
		mUIDic.Remove(path);
		mOrder.Remove(path);
		mAllHidden.Remove(uiBase.UIRoot);
		uiBase.Inited = false;
		uiBase.Destroy();
		GameObjectTool.Destroy(uiBase.UIRoot);
		return true;
	}

	//切换场景时关闭所有界面(SwitchLevel.LoadLevel)
	public static void CloseAllUI()
	{
		while (mOrder.Count > 0)
		{
			CloseUI(mOrder[mOrder.Count - 1]);
		}
	}

	public static void ShowUI(string path)
	{
		UIBase uiBase;
		if (mUIDic.TryGetValue(path, out uiBase))
		{
			uiBase.UIRoot.SetActive(true);
		}
	}

	public static void HideUI(string path)
	{
		UIBase uiBase;
		if (mUIDic.TryGetValue(path, out uiBase))
		{
			uiBase.UIRoot.SetActive(false);
		}
	}

	/// <summary>
	/// Hides every shown screen; ShowAllUI shows again those this hid.
	/// </summary>
	public static void HideAllUI()
	{
		foreach (UIBase uiBase in mUIDic.Values)
		{
			if (uiBase.UIRoot.activeSelf)
			{
				uiBase.UIRoot.SetActive(false);
				mAllHidden.Add(uiBase.UIRoot);
			}
		}
	}

	public static void ShowAllUI()
	{
		foreach (GameObject go in mAllHidden)
		{
			if (go != null)
			{
				go.SetActive(true);
			}
		}
		mAllHidden.Clear();
	}
}
