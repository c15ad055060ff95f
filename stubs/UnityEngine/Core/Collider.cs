// Stand-in for the Unity engine (UnityEngine.Collider, BoxCollider): no physics, only trigger messages.
// Each fixed step, two enabled BoxColliders on active objects whose boxes (center and size scaled by
// lossyScale, at the transform's position, axis-aligned) begin or stop overlapping get
// OnTriggerEnter / OnTriggerExit, sent to the behaviours of both objects with the other collider.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		static readonly HashSet<(Collider, Collider)> sTouching = new HashSet<(Collider, Collider)>();

		internal virtual bool WorldBox(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }

		internal static void ResetTriggers() { sTouching.Clear(); }

		internal static void StepTriggers()
		{
			var boxes = new List<(Collider c, Vector3 min, Vector3 max)>();
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (go.mDestroyed || !go.activeInHierarchy) continue;
				foreach (Component comp in go.mComponents)
				{
					Vector3 min, max;
					if (comp is Collider c && c.enabled && !c.mDestroyed && c.WorldBox(out min, out max)) boxes.Add((c, min, max));
				}
			}
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					var a = boxes[i]; var b = boxes[j];
					if (ReferenceEquals(a.c.mGameObject, b.c.mGameObject)) continue;
					if (a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z)
						now.Add(a.c.mInstanceId < b.c.mInstanceId ? (a.c, b.c) : (b.c, a.c));
				}
			var live = new HashSet<Collider>();
			foreach (var b in boxes) live.Add(b.c);
			foreach (var p in new List<(Collider, Collider)>(sTouching))
			{
				if (now.Contains(p)) continue;
				sTouching.Remove(p);
				// like Unity, no exit message when a collider was disabled, deactivated or destroyed
				if (!live.Contains(p.Item1) || !live.Contains(p.Item2)) continue;
				Engine.SendTrigger(p.Item1.mGameObject, "OnTriggerExit", p.Item2);
				Engine.SendTrigger(p.Item2.mGameObject, "OnTriggerExit", p.Item1);
			}
			foreach (var p in now)
			{
				if (!sTouching.Add(p)) continue;
				Engine.SendTrigger(p.Item1.mGameObject, "OnTriggerEnter", p.Item2);
				Engine.SendTrigger(p.Item2.mGameObject, "OnTriggerEnter", p.Item1);
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override bool WorldBox(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			Vector3 c = transform.position + Vector3.Scale(center, s);
			Vector3 half = Vector3.Scale(size, s) * 0.5f;
			min = c - half; max = c + half;
			return true;
		}
	}
}
