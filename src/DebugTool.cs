using UnityEngine;

/// <summary>
/// Log helpers over Debug.Log.
/// </summary>
public class DebugTool
{
	public static void Log(string msg)
	{
		Debug.Log(msg);
	}

	public static void LogWithTime(string msg)
	{
		Debug.Log(msg + " time:" + Time.realtimeSinceStartup);
	}
}
