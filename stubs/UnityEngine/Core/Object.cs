// Stand-in for the Unity engine (UnityEngine.Object): names, instance ids, Instantiate (copies the
// hierarchy and remaps references into it), Destroy at end of frame, and "destroyed equals null".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int sNextId;
		internal int mInstanceId = ++sNextId;
		internal bool mDestroyed;
		string mName = "";

		public virtual string name { get { return mName; } set { mName = value; } }

		public int GetInstanceID() { return mInstanceId; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && mDestroyed); }
		public override int GetHashCode() { return mInstanceId; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.mKeep = true;
		}

		public static Object Instantiate(Object original) { return Clone(original, null, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, true, position, rotation); }

		static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (ReferenceEquals(srcGo, null))
			{
				// As with the components below, this copies every field, not just the serialized
				// ones that Unity copies.
				Object copy = (Object)original.MemberwiseClone();
				copy.mInstanceId = ++sNextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			// copy the hierarchy, then the components, then remap references into the copy
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<GameObject, GameObject>>();
			GameObject root = CopyTree(srcGo, map, pairs);
			root.name = srcGo.name + "(Clone)";
			foreach (var p in pairs)
				foreach (Component c in p.Key.mComponents)
				{
					if (c is Transform) continue;
					// A memberwise copy carries every field over, private and unserialized ones
					// included, whereas Unity's Instantiate copies only serialized fields and
					// leaves the rest at their initial values.
					Component cc = (Component)c.MemberwiseClone();
					cc.mInstanceId = ++sNextId;
					cc.mGameObject = p.Value;
					if (cc is Behaviour b) b.ResetLifecycle();
					p.Value.mComponents.Add(cc);
					map[c] = cc;
				}
			foreach (var p in pairs)
				foreach (Component c in p.Value.mComponents)
					if (!(c is Transform)) Remap(c, map);
			if (place) { root.transform.position = position; root.transform.rotation = rotation; }
			Engine.Register(root);
			Object result;
			map.TryGetValue(original, out result);
			return result;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<GameObject, GameObject>> pairs)
		{
			GameObject go = new GameObject(src.name, false);
			go.mActiveSelf = src.mActiveSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			go.mPlaceholder = src.mPlaceholder;
			go.mWithout = src.mWithout;
			Transform t = go.transform, st = src.transform;
			t.mLocalPosition = st.mLocalPosition; t.mLocalRotation = st.mLocalRotation; t.mLocalScale = st.mLocalScale;
			map[src] = go; map[st] = t;
			pairs.Add(new KeyValuePair<GameObject, GameObject>(src, go));
			foreach (Transform c in st.mChildren)
			{
				GameObject cg = CopyTree(c.gameObject, map, pairs);
				cg.transform.mParent = t;
				t.mChildren.Add(cg.transform);
			}
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> sFields = new Dictionary<Type, FieldInfo[]>();

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			FieldInfo[] fields;
			Type type = c.GetType();
			if (!sFields.TryGetValue(type, out fields))
			{
				var list = new List<FieldInfo>();
				for (Type t = type; t != typeof(Component) && t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.FieldType.IsValueType && f.FieldType != typeof(string)) list.Add(f);
				sFields[type] = fields = list.ToArray();
			}
			// Only Object references, arrays and List<> fields get new values here; any other
			// reference field, such as an instance of a serializable plain class, stays shared
			// with the original, whereas Unity gives the copy its own instance.
			foreach (FieldInfo f in fields)
			{
				object v = f.GetValue(c);
				if (v == null) continue;
				if (v is Delegate) f.SetValue(c, null); // delegates are not copied by Unity
				else if (v is Object o) { Object n; if (map.TryGetValue(o, out n)) f.SetValue(c, n); }
				else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
				{
					Array na = (Array)a.Clone();
					for (int i = 0; i < na.Length; i++) { Object n; if (na.GetValue(i) is Object e && map.TryGetValue(e, out n)) na.SetValue(n, i); }
					f.SetValue(c, na);
				}
				else if (v is Array arr) f.SetValue(c, arr.Clone());
				else if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
				{
					IList nl = (IList)Activator.CreateInstance(v.GetType(), l);
					for (int i = 0; i < nl.Count; i++) { Object n; if (nl[i] is Object e && map.TryGetValue(e, out n)) nl[i] = n; }
					f.SetValue(c, nl);
				}
			}
		}
	}
}
