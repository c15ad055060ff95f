using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the game's resources through Resources.Load. A path names a resource, or a folder of
/// resources when the name asked differs from the path's last part ("force/config/xmldata" holds
/// XMLConfig and one text per table). AddResTask loads its list, ten paths a frame, and, when all are
/// loaded, hands its event name to the callback that Prepare was given.
/// </summary>
public class IResManager : MonoBehaviour
{
	/// <summary>
	/// When set, the config tables read their own files (force/config/xxx) instead of the
	/// xmldata folder.
	/// </summary>
	public static bool ResDebug = false;

	private const int PATHS_PER_FRAME = 10;

	private static IResManager mInstance;

	public static IResManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				GameObject go = new GameObject("IResManager");
				Object.DontDestroyOnLoad(go);
				mInstance = go.AddComponent<IResManager>();
			}
			return mInstance;
		}
	}

	private class ResTask
	{
		public List<string> paths;
		public string eventName;
		public int loaded;
	}

	private Dictionary<string, Object> mRes = new Dictionary<string, Object>();
	private Dictionary<string, Object> mSingleObj = new Dictionary<string, Object>();
	private List<ResTask> mTasks = new List<ResTask>();
	private StringDelegate mLoadComplete;

	public void Prepare(VoidDelegate prepareComplete, StringDelegate loadComplete)
	{
		mLoadComplete = loadComplete;
		prepareComplete();
	}

	public void AddResTask(List<string> paths, string eventName)
	{
		ResTask task = new ResTask();
		task.paths = new List<string>(paths);
		task.eventName = eventName;
		mTasks.Add(task);
	}

	void Update()
	{
		if (mTasks.Count == 0)
		{
			return;
		}
		ResTask task = mTasks[0];
		if (task.loaded < task.paths.Count)
		{
			for (int i = 0; i < PATHS_PER_FRAME && task.loaded < task.paths.Count; i++)
			{
				string path = task.paths[task.loaded];
				if (!mRes.ContainsKey(path))
				{
					mRes[path] = Resources.Load(path);
				}
				task.loaded++;
			}
			return;
		}
		mTasks.RemoveAt(0);
		if (mLoadComplete != null)
		{
			mLoadComplete(task.eventName);
		}
		else
		{
			LSharpDLL.LSharpInterface.AssetsLoadComplete(task.eventName);
		}
	}

	//当前任务的加载进度 0~1，没有任务时为 1
	public float GetProgress()
	{
		if (mTasks.Count == 0 || mTasks[0].paths.Count == 0)
		{
			return 1f;
		}
		return (float)mTasks[0].loaded / mTasks[0].paths.Count;
	}

	public bool HasRes(string path)
	{
		return mRes.ContainsKey(path);
	}

	/// <summary>
	/// The resource, or the one called name in the folder path; loaded now if no task loaded it.
	/// </summary>
	public Object GetRes(string path, string name)
	{
		string key = name == ComTool.GetABNameByPath(path) ? path : path + "/" + name;
		Object obj;
		if (!mRes.TryGetValue(key, out obj))
		{
			obj = Resources.Load(key);
			mRes[key] = obj;
		}
		return obj;
	}

	//单张贴图
	public Object GetSingleObj(string path)
	{
		Object obj;
		if (!mSingleObj.TryGetValue(path, out obj))
		{
			obj = Resources.Load(path, typeof(Texture2D));
			mSingleObj[path] = obj;
		}
		return obj;
	}

	public void UnLoadRes(List<string> paths)
	{
		List<string> keys = new List<string>(mRes.Keys);
		for (int i = 0; i < paths.Count; i++)
		{
			foreach (string key in keys)
			{
				if (key == paths[i] || key.StartsWith(paths[i] + "/"))
				{
					mRes.Remove(key);
				}
			}
		}
	}
}
