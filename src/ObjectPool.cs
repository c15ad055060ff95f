/*
 * Keeps hidden effect objects in lists keyed by GameObject name. AddPool deactivates an object and
 * files it, and InPool drops destroyed entries first. GetPool takes the last one added back out
 * and reactivates it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of effect objects kept by name: AddPool hides one, GetPool shows one again.
/// </summary>
public class ObjectPool
{
	private static ObjectPool mInstance;

	public static ObjectPool Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new ObjectPool();
			}
			return mInstance;
		}
	}

	private Dictionary<string, List<GameObject>> mPool = new Dictionary<string, List<GameObject>>();

	public void AddPool(GameObject go)
	{
		List<GameObject> list;
		// Objects are grouped by go.name, so GetPool must be asked with exactly that name,
		// including any suffix the name carries.
		if (!mPool.TryGetValue(go.name, out list))
		{
			list = new List<GameObject>();
			mPool.Add(go.name, list);
		}
		go.SetActive(false);
		if (!list.Contains(go))
		{
			list.Add(go);
		}
	}

	public bool InPool(string name)
	{
		List<GameObject> list;
		if (!mPool.TryGetValue(name, out list))
		{
			return false;
		}
		//场景切换时已销毁的去掉
		list.RemoveAll(go => go == null);
		return list.Count > 0;
	}

	public GameObject GetPool(string name)
	{
		if (!InPool(name))
		{
			return null;
		}
		List<GameObject> list = mPool[name];
		// Taking from the end means the most recently pooled object comes back first.
		GameObject go = list[list.Count - 1];
		list.RemoveAt(list.Count - 1);
		go.SetActive(true);
		return go;
	}

	public void Destroy()
	{
		foreach (List<GameObject> list in mPool.Values)
		{
			foreach (GameObject go in list)
			{
				if (go != null)
				{
					Object.Destroy(go);
				}
			}
		}
		mPool.Clear();
	}
}
