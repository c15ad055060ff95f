// Stand-in for the Unity engine's player loop. `Engine` is a stand-in-only name (Unity has no such
// class): the host and the tests call Engine.Step() / Run(seconds) / Reset(). Each frame advances game
// time by a fixed 0.02 s (times Time.timeScale): Start, FixedUpdate, trigger messages, Update,
// coroutines, animations (their clips' events), LateUpdate, then Destroy and scene loads take effect.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameStep = 0.02f;
		public static event Action<string> SceneLoaded;

		static readonly List<GameObject> sObjects = new List<GameObject>();
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
		static string sPendingScene;
		static AsyncOperation sPendingOp;

		// ---- host entry points ----
		public static void Step()
		{
			Time.Advance();
			// Exactly one fixed step runs per frame while time runs, whatever timeScale is. Unity
			// runs as many fixed steps, zero or more, as the scaled time that passed calls for.
			if (Time.timeScale > 0f)
			{
				StartPending();
				foreach (MonoBehaviour b in Running(true)) Message(b, "FixedUpdate");
				StartPending();
				Collider.StepTriggers();
			}
			StartPending();
			foreach (MonoBehaviour b in Running(true)) Message(b, "Update");
			RunCoroutines();
			foreach (GameObject go in sObjects.ToArray())
				if (!go.mDestroyed && go.activeInHierarchy)
					foreach (Component c in go.mComponents.ToArray()) if (c is Animation a && a.enabled && !a.mDestroyed) a.Advance(Time.deltaTime);
			foreach (MonoBehaviour b in Running(true)) Message(b, "LateUpdate");
			for (int i = 0; i < sDestroys.Count; i++)
				if (sDestroys[i].Value <= Time.time + 1e-4f) { Object o = sDestroys[i].Key; sDestroys.RemoveAt(i--); DestroyNow(o); }
			if (sPendingScene != null) LoadScene();
			Input.EndFrame();
		}

		// Runs frames of the fixed step for that many seconds (unscaled, so it ends while paused too).
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameStep - 1e-4);
			for (int i = 0; i < frames; i++) Step();
		}

		// Destroys every object (DontDestroyOnLoad ones too), resets time, scene, input and reloads PlayerPrefs.
		public static void Reset()
		{
			// OnDestroy may make new objects: a few passes, then the rest go without messages
			for (int pass = 0; pass < 3 && sObjects.Count > 0; pass++)
				foreach (GameObject go in sObjects.ToArray()) if (go.mTransform.mParent == null) DestroyNow(go);
			foreach (GameObject go in sObjects) { go.mDestroyed = true; foreach (Component c in go.mComponents) c.mDestroyed = true; }
			sObjects.Clear(); sCoroutines.Clear(); sDestroys.Clear();
			sPendingScene = null; sPendingOp = null;
			Collider.ResetTriggers();
			Time.Reset();
			Application.sLoadedLevelName = "";
			Input.EndFrame();
			Resources.ClearCache();
			PlayerPrefs.Load();
		}

		// ---- objects ----
		internal static IEnumerable<GameObject> LiveObjects() { return sObjects.ToArray(); }

		internal static void Register(GameObject root)
		{
			var list = new List<GameObject>();
			Subtree(root.mTransform, list);
			foreach (GameObject go in list) if (!go.mInScene) { go.mInScene = true; sObjects.Add(go); }
			foreach (GameObject go in list)
				if (go.activeInHierarchy) foreach (Component c in go.mComponents.ToArray()) Wake(c);
		}
		static void Subtree(Transform t, List<GameObject> list)
		{
			list.Add(t.mGameObject);
			foreach (Transform c in t.mChildren) Subtree(c, list);
		}

		internal static void Added(Component c)
		{
			if (c.mGameObject.mInScene && c.mGameObject.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || c.mDestroyed) return;
			if (!b.mAwoken) { b.mAwoken = true; Message(b, "Awake"); }
			if (b.enabled && !b.mOnEnabled && !c.mDestroyed && c.mGameObject.activeInHierarchy) { b.mOnEnabled = true; Message(b, "OnEnable"); }
		}
		static void Sleep(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.mOnEnabled) { b.mOnEnabled = false; Message(b, "OnDisable"); }
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (!go.mInScene) return;
			var list = new List<GameObject>();
			Subtree(go.mTransform, list);
			foreach (GameObject g in list)
			{
				if (g.activeInHierarchy != nowActive) continue;
				foreach (Component c in g.mComponents.ToArray())
				{
					if (nowActive) Wake(c);
					else { Sleep(c); if (c is MonoBehaviour m) StopCoroutines(m, null); }
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.mGameObject.mInScene || !b.mGameObject.activeInHierarchy || !b.mAwoken) return;
			if (b.enabled) Wake(b); else Sleep(b);
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null) || obj.mDestroyed) return;
			sDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			// Destroying a Transform does nothing here and says nothing; Unity logs an error when
			// asked to destroy one.
			if (ReferenceEquals(obj, null) || obj.mDestroyed) return;
			if (obj is GameObject go)
			{
				var list = new List<GameObject>();
				Subtree(go.mTransform, list);
				foreach (GameObject g in list)
					if (g.activeInHierarchy) foreach (Component c in g.mComponents.ToArray()) Sleep(c);
				foreach (GameObject g in list)
					foreach (Component c in g.mComponents.ToArray()) if (c is Behaviour b && b.mAwoken) Message(b, "OnDestroy");
				if (go.mTransform.mParent != null) go.mTransform.mParent.mChildren.Remove(go.mTransform);
				foreach (GameObject g in list)
				{
					g.mDestroyed = true;
					foreach (Component c in g.mComponents) c.mDestroyed = true;
					if (g.mInScene) sObjects.Remove(g);
				}
			}
			else if (obj is Component c && !(obj is Transform))
			{
				Sleep(c);
				if (c is Behaviour b && b.mAwoken) Message(b, "OnDestroy");
				c.mDestroyed = true;
				c.mGameObject.mComponents.Remove(c);
			}
			else if (!(obj is Transform)) obj.mDestroyed = true;
		}

		// Behaviours of active objects; enabledOnly also asks enabled and started.
		static List<MonoBehaviour> Running(bool enabledOnly)
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in sObjects.ToArray())
			{
				if (go.mDestroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.mComponents)
					if (c is MonoBehaviour m && m.mAwoken && (!enabledOnly || (m.enabled && m.mStarted))) list.Add(m);
			}
			return list;
		}

		// Start comes before a behaviour's first FixedUpdate, trigger message or Update.
		static void StartPending()
		{
			foreach (MonoBehaviour b in Running(false)) if (!b.mStarted && b.isActiveAndEnabled) DoStart(b);
		}

		static void DoStart(MonoBehaviour b)
		{
			b.mStarted = true;
			if (CallMethod(b, FindMethod(b.GetType(), "Start", 0), null) is IEnumerator routine && !b.mDestroyed) StartCoroutine(b, routine);
		}

		// ---- messages (private methods found by reflection, cached per type) ----
		static readonly Dictionary<(Type, string, int), MethodInfo> sMethods = new Dictionary<(Type, string, int), MethodInfo>();

		// The most derived method of that name taking argc (0 or 1) parameters, any visibility.
		static MethodInfo FindMethod(Type type, string name, int argc)
		{
			MethodInfo m;
			if (sMethods.TryGetValue((type, name, argc), out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == argc && !mi.ContainsGenericParameters) { m = mi; break; }
			sMethods[(type, name, argc)] = m;
			return m;
		}
		// SendMessage's pick: with a value, the one-parameter method first; else the one without.
		static MethodInfo FindReceiver(Type type, string name, object arg)
		{
			return arg != null ? FindMethod(type, name, 1) ?? FindMethod(type, name, 0) : FindMethod(type, name, 0) ?? FindMethod(type, name, 1);
		}

		static void Message(Behaviour b, string name) { if (b is MonoBehaviour m && !b.mDestroyed) CallMethod(m, FindMethod(m.GetType(), name, 0), null); }

		// Calls the method if the behaviour has it; exceptions are logged. Answers what it returned.
		internal static object Call(MonoBehaviour b, string name, object arg) { return CallMethod(b, FindReceiver(b.GetType(), name, arg), arg); }
		static object CallMethod(Behaviour b, MethodInfo m, object arg)
		{
			if (m == null) return null;
			try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}
		static void Message(Behaviour b, string name, object arg) { if (b is MonoBehaviour && !b.mDestroyed) CallMethod(b, FindMethod(b.GetType(), name, 1), arg); }

		// SendMessage: every MonoBehaviour of the object; answers whether one had the method.
		internal static bool Send(GameObject go, string name, object arg)
		{
			bool found = false;
			foreach (Component c in go.mComponents.ToArray())
				if (c is MonoBehaviour m && !m.mDestroyed)
				{
					MethodInfo mi = FindReceiver(m.GetType(), name, arg);
					if (mi != null) { found = true; CallMethod(m, mi, arg); }
				}
			return found;
		}

		// Trigger messages go to the enabled behaviours of an active object.
		internal static void SendTrigger(GameObject go, string name, Collider other)
		{
			// Only enabled, started behaviours get trigger messages here; Unity sends
			// OnTriggerEnter and OnTriggerExit to disabled behaviours too.
			if (go.mDestroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.mComponents.ToArray())
				if (c is MonoBehaviour m && m.enabled && m.mStarted) Message(m, name, other);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string method = null)
		{
			var co = new Coroutine { mOwner = b, mRoutine = routine, mMethod = method };
			co.mStack.Push(routine);
			if (!b.mGameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
				co.mDone = true;
				return co;
			}
			sCoroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour b, object which)
		{
			foreach (Coroutine co in sCoroutines.ToArray())
				if (ReferenceEquals(co.mOwner, b) && (which == null || ReferenceEquals(which, co) || ReferenceEquals(which, co.mRoutine) || (which is string s && s == co.mMethod)))
				{ co.mDone = true; sCoroutines.Remove(co); }
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in sCoroutines.ToArray())
			{
				if (co.mDone) continue;
				if (co.mOwner.mDestroyed) { co.mDone = true; sCoroutines.Remove(co); continue; }
				if (Ready(co)) Advance(co);
			}
		}

		static bool Ready(Coroutine co)
		{
			if (co.mFrame >= Time.frameCount) return false;
			object w = co.mWait;
			if (w is WaitForSeconds) return Time.time + 1e-4f >= co.mResumeAt;
			if (w is Coroutine c) return c.mDone;
			if (w is WWW www) return www.isDone;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}

		static void Advance(Coroutine co)
		{
			while (co.mStack.Count > 0 && !co.mDone)
			{
				IEnumerator top = co.mStack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; co.mStack.Clear(); }
				if (co.mDone) return;
				if (!more) { if (co.mStack.Count > 0) co.mStack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.mStack.Push(nested); continue; }
				co.mWait = y;
				co.mFrame = Time.frameCount;
				if (y is WaitForSeconds s) co.mResumeAt = Time.time + s.mSeconds;
				return;
			}
			co.mDone = true;
			sCoroutines.Remove(co);
		}

		// ---- scenes ----
		internal static AsyncOperation RequestScene(string name)
		{
			sPendingScene = name;
			return sPendingOp = new AsyncOperation();
		}

		static void LoadScene()
		{
			string name = sPendingScene;
			AsyncOperation op = sPendingOp;
			sPendingScene = null; sPendingOp = null;
			foreach (GameObject go in sObjects.ToArray())
				if (go.mTransform.mParent == null && !go.mKeep) DestroyNow(go);
			Application.sLoadedLevelName = name;
			Time.LevelLoaded();
			op.isDone = true;
			op.progress = 1f;
			if (SceneLoaded != null)
			{
				try { SceneLoaded(name); } catch (Exception e) { Debug.LogException(e); }
			}
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal string mMethod;
		internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal object mWait;
		internal int mFrame;
		internal float mResumeAt;
		internal bool mDone;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class Time
	{
		static float sTime, sUnscaled, sLevelLoad;
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Here the fixed step follows timeScale and cannot be set. Unity keeps fixedDeltaTime at
		/// its set value, 0.02 by default, whatever timeScale is.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.FrameStep * timeScale; } }
		public static float time { get { return sTime; } }
		/// <summary>
		/// Always equal to time here; in Unity fixedTime is the time of the latest fixed step.
		/// </summary>
		public static float fixedTime { get { return sTime; } }
		/// <summary>
		/// Counts the unscaled fixed steps taken so far, not wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return sUnscaled; } }
		public static float timeSinceLevelLoad { get { return sTime - sLevelLoad; } }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = Engine.FrameStep;
			// Each frame lasts exactly FrameStep, so deltaTime is 0.02 at timeScale 1 and 0.01 at
			// 0.5, where Unity measures the real frame time.
			deltaTime = Engine.FrameStep * timeScale;
			sTime += deltaTime;
			sUnscaled += Engine.FrameStep;
		}
		internal static void LevelLoaded() { sLevelLoad = sTime; }
		internal static void Reset()
		{
			sTime = sUnscaled = sLevelLoad = 0f;
			deltaTime = unscaledDeltaTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
