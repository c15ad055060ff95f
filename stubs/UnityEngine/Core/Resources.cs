// Stand-in for the Unity engine (UnityEngine.Resources, TextAsset, PlayerPrefs).
// Resources.Load reads a text asset from Resources/<path>.<any extension> under the repo root
// (GAME_RESOURCES_PATH, else the first folder holding Resources/ found walking up from the current
// directory or from the program's folder). A missing text asset answers null; another asset type
// (ScriptableObject) reads its public fields from Resources/<path>.json when there is one; anything
// else answers a blank placeholder of the type asked (a placeholder GameObject stands in for a prefab).
// A file with Unity's clip extension, Resources/<path>.anim, is an AnimationClip (loaded untyped or as
// AnimationClip), written as a small JSON: {"name", "length", "wrapMode" (a WrapMode name, optional),
// "events": [{"functionName", "time"}]}. A prefab's placeholder holds no child named in the "without"
// list of Resources/<path>.prefab (JSON, when there is one), e.g. a part that makes a kind of enemy;
// it starts with the children at the paths in its "children" list, and those in "hidden" inactive.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] mBytes;
		string mText;
		public TextAsset() : this(new byte[0]) { }
		internal TextAsset(byte[] bytes) { mBytes = bytes; }
		public byte[] bytes { get { return mBytes; } }
		public string text
		{
			get { return mText ?? (mText = new StreamReader(new MemoryStream(mBytes), Encoding.UTF8, true).ReadToEnd()); }
		}
	}

	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> sCache = new Dictionary<(string, Type), Object>();
		static string sRoot;

		// The folder that holds Resources/ (GAME_RESOURCES_PATH may name it, or the Resources folder itself).
		internal static string RootPath
		{
			get
			{
				if (sRoot != null) return sRoot;
				string env = Environment.GetEnvironmentVariable("GAME_RESOURCES_PATH");
				if (!string.IsNullOrEmpty(env))
					return sRoot = Directory.Exists(Path.Combine(env, "Resources")) ? Path.GetFullPath(env) : Path.GetDirectoryName(Path.GetFullPath(env).TrimEnd('/', '\\'));
				foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
					for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return sRoot = d.FullName;
				return sRoot = Directory.GetCurrentDirectory();
			}
		}

		internal static void ClearCache() { sCache.Clear(); sRoot = null; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o;
			if (sCache.TryGetValue((path, systemTypeInstance), out o) && o) return o;
			o = Make(path, systemTypeInstance);
			if (!ReferenceEquals(o, null)) sCache[(path, systemTypeInstance)] = o;
			return o;
		}

		static Object Make(string path, Type type)
		{
			string name = Path.GetFileName(path);
			if (type == typeof(AnimationClip))
			{
				string anim = FindFile(path);
				return anim != null && anim.EndsWith(".anim") ? ReadClip(anim, name) : null;
			}
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				string file = FindFile(path);
				if (file != null && file.EndsWith(".anim") && type == typeof(Object)) return ReadClip(file, name);
				if (file != null && !file.EndsWith(".prefab")) return new TextAsset(File.ReadAllBytes(file)) { name = name };
				if (type == typeof(TextAsset)) return null;
				type = typeof(GameObject);
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name, false);
				go.mPlaceholder = true;
				string prefab = Path.Combine(RootPath, "Resources", path + ".prefab");
				if (File.Exists(prefab))
				{
					JsonElement root = JsonDocument.Parse(File.ReadAllText(prefab)).RootElement, v;
					go.mWithout = new HashSet<string>();
					if (root.TryGetProperty("without", out v)) foreach (JsonElement e in v.EnumerateArray()) go.mWithout.Add(e.GetString());
					if (root.TryGetProperty("children", out v)) foreach (JsonElement e in v.EnumerateArray()) go.transform.MakePath(e.GetString());
					if (root.TryGetProperty("hidden", out v)) foreach (JsonElement e in v.EnumerateArray()) go.transform.MakePath(e.GetString()).gameObject.mActiveSelf = false;
				}
				return type == typeof(GameObject) ? (Object)go : go.GetComponent(type);
			}
			// Another asset (a ScriptableObject) holds the public fields saved in its asset file,
			// written here as Resources/<path>.json.
			string json = Path.Combine(RootPath, "Resources", path + ".json");
			Object asset = File.Exists(json)
				? (Object)JsonSerializer.Deserialize(File.ReadAllText(json), type, new JsonSerializerOptions { IncludeFields = true })
				: (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}

		static AnimationClip ReadClip(string file, string name)
		{
			JsonElement root = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
			JsonElement v;
			AnimationClip clip = new AnimationClip { name = root.TryGetProperty("name", out v) ? v.GetString() : name };
			if (root.TryGetProperty("length", out v)) clip.length = v.GetSingle();
			if (root.TryGetProperty("wrapMode", out v)) clip.wrapMode = (WrapMode)Enum.Parse(typeof(WrapMode), v.GetString());
			if (root.TryGetProperty("events", out v))
				foreach (JsonElement e in v.EnumerateArray())
					clip.AddEvent(new AnimationEvent { functionName = e.GetProperty("functionName").GetString(), time = e.GetProperty("time").GetSingle() });
			return clip;
		}

		static string FindFile(string path)
		{
			string full = Path.Combine(RootPath, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			if (File.Exists(full)) return full;
			string[] found = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
			Array.Sort(found, StringComparer.Ordinal);
			return found.Length > 0 ? found[0] : null;
		}
	}

	// Kept in playerprefs.json under persistentDataPath, written on each change; read again at Engine.Reset.
	public static class PlayerPrefs
	{
		static Dictionary<string, string[]> sValues = new Dictionary<string, string[]>();
		static string sFile;

		static PlayerPrefs() { Load(); }

		internal static void Load()
		{
			sFile = Path.Combine(Application.persistentDataPath, "playerprefs.json");
			sValues = File.Exists(sFile) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(sFile)) : new Dictionary<string, string[]>();
		}
		public static void Save() { File.WriteAllText(sFile, JsonSerializer.Serialize(sValues)); }

		static string Get(string key, string kind)
		{
			string[] v;
			return sValues.TryGetValue(key, out v) && v[0] == kind ? v[1] : null;
		}
		static void Set(string key, string kind, string value) { sValues[key] = new[] { kind, value }; Save(); }

		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, "int"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, "float"); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, "string") ?? defaultValue; }
		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "string", value); }
		public static bool HasKey(string key) { return sValues.ContainsKey(key); }
		public static void DeleteKey(string key) { sValues.Remove(key); Save(); }
		public static void DeleteAll() { sValues.Clear(); Save(); }
	}
}
