// Stand-in for the Unity engine (UnityEngine.GameObject): components, activation, Find, messages.
// A placeholder GameObject (from Resources.Load or GameObject.Find of content that isn't written)
// stands in for a prefab: GetComponent<T>() adds T when absent (an abstract T: its nested Blank kind),
// Transform.Find makes missing children.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal Transform mTransform;
		internal bool mActiveSelf = true;
		internal bool mInScene;
		internal bool mPlaceholder;
		internal HashSet<string> mWithout;
		internal bool mKeep;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			if (inScene) Engine.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return mTransform; } }
		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get { for (Transform t = mTransform; t != null; t = t.mParent) if (!t.mGameObject.mActiveSelf) return false; return true; }
		}

		public void SetActive(bool value)
		{
			if (mActiveSelf == value) return;
			bool before = activeInHierarchy;
			mActiveSelf = value;
			if (before != activeInHierarchy) Engine.ActiveChanged(this, !before);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			// As Unity's serializer does, a script's public list and array fields start empty, not null.
			if (c is MonoBehaviour)
				foreach (var f in type.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
					if (f.GetValue(c) == null && (f.FieldType.IsArray || (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))))
						f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
			c.mGameObject = this;
			mComponents.Add(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents) if (type.IsInstanceOfType(c) && !c.mDestroyed) return c;
			if (mPlaceholder && typeof(Component).IsAssignableFrom(type))
			{
				// An abstract kind is answered by its blank concrete kind (a nested class Blank), if it has one.
				if (type.IsAbstract) type = type.GetNestedType("Blank");
				if (type != null) return AddComponent(type);
			}
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in mComponents) if (c.GetType().Name == type && !c.mDestroyed) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in mComponents) if (c is T t && !c.mDestroyed) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(mTransform, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t.mGameObject.activeInHierarchy) return;
			foreach (Component c in t.mGameObject.mComponents) if (c is T x && !c.mDestroyed) list.Add(x);
			foreach (Transform ch in t.mChildren.ToArray()) Collect(ch, includeInactive, list);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = mTransform; t != null; t = t.mParent)
				if (t.mGameObject.activeInHierarchy) foreach (Component c in t.mGameObject.mComponents) if (c is T x && !c.mDestroyed) return x;
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			foreach (Transform t in GetComponentsInChildren<Transform>()) any |= Engine.Send(t.mGameObject, methodName, parameter);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			for (Transform t = mTransform; t != null; t = t.mParent) any |= Engine.Send(t.mGameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}

		// Finds an active object by name or by "a/b/c" path (matching the end of its hierarchy path).
		// A path that no live object has (active or not) answers a placeholder made at that path (scene content),
		// except a screen under "UI Root/Camera" (below).
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			bool inactive = false;
			foreach (GameObject go in Engine.LiveObjects())
			{
				Transform t = go.mTransform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.mGameObject.name == parts[i]) { t = t.mParent; i--; }
				if (i < 0 && (!name.StartsWith("/") || t == null))
				{
					if (go.activeInHierarchy) return go;
					inactive = true;
				}
			}
			if (inactive) return null;
			// The screens under the UI camera are opened by the game (UIManager), never scene content:
			// one not open answers null, as in Unity.
			if (parts.Length > 2 && parts[0] == "UI Root" && parts[1] == "Camera") return null;
			Transform root = null;
			foreach (GameObject go in Engine.LiveObjects())
				if (go.mTransform.mParent == null && go.name == parts[0]) { root = go.mTransform; break; }
			if (root == null)
			{
				GameObject r = new GameObject(parts[0]);
				r.mPlaceholder = true;
				root = r.mTransform;
				// A scene's "UI Root" holds NGUI's UIRoot, which scales it so the screen is 2 units high.
				if (r.name == "UI Root") root.localScale = Vector3.one * (2f / Screen.height);
			}
			return parts.Length == 1 ? root.mGameObject : root.MakePath(string.Join("/", parts, 1, parts.Length - 1)).mGameObject;
		}

	}
}
