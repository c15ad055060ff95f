using UnityEngine;

/// <summary>
/// Find, Instantiate and Destroy of scene objects.
/// </summary>
public class GameObjectTool
{
	public static GameObject Find(string path)
	{
		return GameObject.Find(path);
	}

	public static GameObject Instantiate(Object original)
	{
		return Object.Instantiate(original) as GameObject;
	}

	public static void Destroy(Object obj)
	{
		Object.Destroy(obj);
	}
}
