// The host example: it does the Unity engine's part. It creates the first scene's object with
// CSharpRoot on it, runs the engine stand-in's frame loop, and reads typed commands that stand in
// for the touch screen and the display:
//   tap <path>     a click on the object at that path (through NGUI's input, UICamera); it lets
//                  go of an object that a drag holds
//   type <path> <text>  puts the text (one word) into the label at that path, as the keyboard does through
//                  NGUI's input field
//   drag <path> <dx> <dy>  presses the object and drags it by that many pixels (UICamera), and holds it
//   wait <seconds> runs frames for that much game time
//   screen         prints each active object under the UI with its path, text and click handler
//   key escape     the back key
//   quit           ends the run (as does the end of the input); the game quits as it does on a device
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Boot();
		string line;
		while (!DXIGame.Exited && (line = Console.ReadLine()) != null)
		{
			if (!Command(line, Console.Out))
			{
				break;
			}
		}
		Quit();
	}

	/// <summary>
	/// The first scene: CSharpRoot starts the game. Each scene that loads reaches the game through
	/// CSharpRoot.FunctionType(0, name), as the scenes' content did. The remote config answers in
	/// real time, so the first frames run at a real pace until the game loads its first scene; the
	/// boot ends when the loading scene has passed.
	/// </summary>
	public static void Boot()
	{
		Engine.SceneLoaded -= OnSceneLoaded;
		Engine.SceneLoaded += OnSceneLoaded;
		GameObject root = new GameObject("CSharpRoot");
		root.AddComponent<CSharpRoot>();
		for (int i = 0; i < 1500 && Application.loadedLevelName == string.Empty; i++)
		{
			Engine.Step();
			Thread.Sleep(10);
		}
		// Then on through the loading screen to the game's first screen.
		for (int i = 0; i < 1500 && Application.loadedLevelName == "Loading"; i++)
		{
			Engine.Step();
		}
	}

	static void OnSceneLoaded(string sceneName)
	{
		// A fight scene held the fight's managers on its objects (found through their Instance):
		// the roles and sounds on FightContainer, the camera rig and the shadow camera with its plane.
		if (sceneName.Contains("Fight"))
		{
			GameObject container = new GameObject("FightContainer");
			container.AddComponent<RoleManager>();
			container.AddComponent<FightSoundManager>();
			GameObject camera = new GameObject("FightCamera");
			IHelp.SetMainCamera(camera.AddComponent<Camera>());
			camera.AddComponent<FC2Camera>();
			camera.AddComponent<CameraController>();
			GameObject shadow = new GameObject("ShadowCamera");
			new GameObject("ShadowPlane").transform.parent = shadow.transform;
			shadow.AddComponent<ShadowCameraController>();
			// The map, as a fight scene lays it: the parts one after another along x (part N from
			// x = 10N - 40 to 10N + 20), each with its bounds, its spawners EnemyCreater_1..3 and its
			// camera lock point (at its right end) in it; the hero starts at RoleCreater_N (a
			// placeholder at the origin) in part 1. The camera locks part N for wave N
			// (FightLevelMode.TakeNextWave) once it is at or left of the part's lock point
			// (CameraLimitPos.CheckLock), and the wave's enemies wait for it: so it locks wherever the
			// hero ended the wave before, and the waves whose enemies come from part 1 (mission_conf)
			// meet them in the part they lock.
			GameObject parts = new GameObject("PartTrans");
			parts.transform.parent = container.transform;
			parts.transform.position = new Vector3(10, 0, 0);
			parts.AddComponent<BoxCollider>().size = new Vector3(80, 10, 20);
			parts.AddComponent<CameraLockPoint>();
			for (int n = 1; n <= 3; n++)
			{
				GameObject part = new GameObject("part" + n);
				part.transform.parent = parts.transform;
				part.transform.position = new Vector3(10 * n - 10, 0, 0);
				part.AddComponent<BoxCollider>().size = new Vector3(60, 10, 20);
				CameraLockPoint point = part.AddComponent<CameraLockPoint>();
				point.LockPointLeft = point.LockPointRight = part.transform.position + new Vector3(30, 0, 0);
				for (int i = 1; i <= 3; i++)
				{
					GameObject creater = new GameObject("EnemyCreater_" + i);
					creater.transform.parent = part.transform;
					creater.transform.position = part.transform.position + new Vector3(-1.5f, 0, i - 2);
				}
			}
		}
		// The main city's scene held the sounds' manager too (the shown hero's win sound; its
		// UnLoad clears the pool).
		if (sceneName == "Main")
		{
			new GameObject("SoundManager").AddComponent<FightSoundManager>();
		}
		CSharpRoot.Instance.FunctionType(0, sceneName);
	}

	public static void Quit()
	{
		CSharpRoot.Instance.gameObject.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Runs one typed command; false when the run ends.
	/// </summary>
	public static bool Command(string line, TextWriter output)
	{
		string[] parts = line.Trim().Split(new char[] { ' ' }, 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		switch (parts[0])
		{
			case "tap":
				GameObject go = FindLive(arg);
				if (go == null || !go.activeInHierarchy)
				{
					output.WriteLine("no active object at " + arg);
				}
				else
				{
					UICamera.Click(go);
				}
				Engine.Step();
				break;
			case "type":
				int end = arg.LastIndexOf(' ');
				GameObject field = end > 0 ? FindLive(arg.Substring(0, end)) : null;
				if (field == null || !field.activeInHierarchy || field.GetComponent<UILabel>() == null)
				{
					output.WriteLine("no active label at " + arg);
				}
				else
				{
					field.GetComponent<UILabel>().text = arg.Substring(end + 1);
				}
				Engine.Step();
				break;
			case "drag":
				string[] drag = arg.Split(' ');
				GameObject held = drag.Length > 2 ? FindLive(string.Join(" ", drag, 0, drag.Length - 2)) : null;
				if (held == null || !held.activeInHierarchy)
				{
					output.WriteLine("no active object at " + arg);
				}
				else
				{
					UICamera.Notify(held, "OnPress", true);
					UICamera.Notify(held, "OnDrag", new Vector2(Number(drag[drag.Length - 2]), Number(drag[drag.Length - 1])));
				}
				Engine.Step();
				break;
			case "wait":
				Engine.Run(Number(arg));
				break;
			case "screen":
				Print(GameObject.Find("UI Root").transform, "UI Root", output);
				break;
			case "key":
				if (arg == "escape")
				{
					Input.SetKeyUp(KeyCode.Escape);
				}
				Engine.Step();
				break;
			case "quit":
				return false;
			case "":
				break;
			default:
				output.WriteLine("unknown command: " + line);
				break;
		}
		return !DXIGame.Exited;
	}

	static float Number(string text)
	{
		return float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The live object at a path of names, without making anything below the scene's top object.
	/// </summary>
	static GameObject FindLive(string path)
	{
		string[] names = path.Split('/');
		Transform t = GameObject.Find(names[0]).transform;
		for (int i = 1; i < names.Length && t != null; i++)
		{
			Transform next = null;
			for (int c = 0; c < t.childCount && next == null; c++)
			{
				if (t.GetChild(c).name == names[i])
				{
					next = t.GetChild(c);
				}
			}
			t = next;
		}
		return t != null ? t.gameObject : null;
	}

	static void Print(Transform t, string path, TextWriter output)
	{
		if (!t.gameObject.activeSelf)
		{
			return;
		}
		string line = path;
		UILabel label = t.GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(label.text))
		{
			line += " \"" + label.text + "\"";
		}
		UISprite sprite = t.GetComponent<UISprite>();
		if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
		{
			line += " [" + sprite.spriteName + "]";
		}
		if (HasClick(t.gameObject))
		{
			line += " (tap)";
		}
		output.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
		{
			Print(t.GetChild(i), path + "/" + t.GetChild(i).name, output);
		}
	}

	static bool HasClick(GameObject go)
	{
		// A tap misses an object whose collider is disabled (UICamera.Click).
		if (Array.Exists(go.GetComponents<Collider>(), c => !c.enabled))
		{
			return false;
		}
		foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
		{
			UIEventListener listener = behaviour as UIEventListener;
			if (listener != null ? listener.onClick != null : behaviour.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				return true;
			}
		}
		return false;
	}
}
