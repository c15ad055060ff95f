// Stand-in for the Unity engine (UnityEngine.Application, Screen, SystemInfo, LayerMask, Debug, Input,
// KeyCode): scene loads go through Engine (at the end of the frame); folders come from the environment.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static string sLoadedLevelName = "";

		public static string loadedLevelName { get { return sLoadedLevelName; } }
		public static void LoadLevel(string name) { Engine.RequestScene(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestScene(name); }

		// GAME_DATA_PATH, else ~/.program-data; made when absent.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".program-data");
				Directory.CreateDirectory(path);
				return path;
			}
		}
		// The folder of the game's data: here the repo root that holds Resources/.
		public static string dataPath { get { return Resources.RootPath; } }
		// The bundle version the game would read from its player settings; "4.3" for this stand-in.
		public static string version { get { return "4.3"; } }
		public static int targetFrameRate = -1;
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class SystemInfo
	{
		// A GUID kept in a file of persistentDataPath, so it stays the same for that folder.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "device-id");
				if (File.Exists(file)) return File.ReadAllText(file).Trim();
				string id = Guid.NewGuid().ToString("N");
				File.WriteAllText(file, id);
				return id;
			}
		}
		public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
	}

	public static class LayerMask
	{
		// Unity's built-in layers, and the project's own layer "UserGuide" (no layer table is in the repo).
		static readonly string[] sNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "", "", "UserGuide" };
		public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(sNames, layerName); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}

	public enum KeyCode { Escape = 27 }

	// Answers what the host told it for this frame (Input.SetKeyUp / SetMouseButtonUp, stand-in-only
	// setters); cleared at the end of each frame.
	public static class Input
	{
		static readonly System.Collections.Generic.HashSet<KeyCode> sKeysUp = new System.Collections.Generic.HashSet<KeyCode>();
		static readonly bool[] sMouseUp = new bool[3];

		public static bool GetKeyUp(KeyCode key) { return sKeysUp.Contains(key); }
		public static bool GetMouseButtonUp(int button) { return button >= 0 && button < sMouseUp.Length && sMouseUp[button]; }

		public static void SetKeyUp(KeyCode key) { sKeysUp.Add(key); }
		public static void SetMouseButtonUp(int button) { sMouseUp[button] = true; }

		internal static void EndFrame() { sKeysUp.Clear(); Array.Clear(sMouseUp, 0, sMouseUp.Length); }
	}
}
