using System;

/// <summary>
/// Resource path helpers.
/// </summary>
public class ComTool
{
	//资源名 = 路径最后一段，如 "force/ui/loginui/loginui" -> "loginui"
	public static string GetABNameByPath(string path)
	{
		return path.Substring(path.LastIndexOf('/') + 1);
	}

	//加时间戳，避免取到缓存
	public static string FormatTickUrl(string url)
	{
		return url + (url.Contains("?") ? "&" : "?") + "tick=" + DateTime.Now.Ticks;
	}
}
