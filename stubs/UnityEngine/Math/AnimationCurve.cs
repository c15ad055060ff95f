// Stand-in for the Unity engine (UnityEngine.AnimationCurve, UnityEngine.Keyframe): a curve of
// keys evaluated by cubic Hermite interpolation over each key's tangents; before the first key and
// after the last the curve holds the end value.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
	}

	[System.Serializable]
	public class AnimationCurve
	{
		List<Keyframe> mKeys = new List<Keyframe>();

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get { return mKeys.ToArray(); }
			set { mKeys = new List<Keyframe>(value); mKeys.Sort((a, b) => a.time.CompareTo(b.time)); }
		}
		public int length { get { return mKeys.Count; } }

		// Inserts the key in time order and answers its index (-1 when a key already has that time).
		public int AddKey(Keyframe key)
		{
			int i = 0;
			while (i < mKeys.Count && mKeys[i].time < key.time)
				i++;
			if (i < mKeys.Count && mKeys[i].time == key.time)
				return -1;
			mKeys.Insert(i, key);
			return i;
		}
		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }

		public float Evaluate(float time)
		{
			int n = mKeys.Count;
			if (n == 0)
				return 0f;
			if (time <= mKeys[0].time)
				return mKeys[0].value;
			if (time >= mKeys[n - 1].time)
				return mKeys[n - 1].value;
			int i = 1;
			while (mKeys[i].time < time)
				i++;
			Keyframe k0 = mKeys[i - 1], k1 = mKeys[i];
			// An infinite tangent makes the segment a step.
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
				return k0.value;
			float dt = k1.time - k0.time;
			float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * dt * k0.outTangent
				+ (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
		}
	}
}
