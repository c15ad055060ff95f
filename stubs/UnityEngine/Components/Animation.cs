// Stand-in for the Unity engine (UnityEngine.Animation, AnimationState, AnimationClip,
// AnimationEvent, WrapMode): holders of the clips and of which one plays. Nothing is animated;
// a clip that does not loop counts as playing until its length has passed in game time.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationEvent
	{
		public string functionName = "";
		public float time;
	}

	public class AnimationClip : Object
	{
		List<AnimationEvent> mEvents = new List<AnimationEvent>();

		public float length;
		public float frameRate = 30f;
		public WrapMode wrapMode;

		public AnimationEvent[] events { get { return mEvents.ToArray(); } }
		public void AddEvent(AnimationEvent evt) { mEvents.Add(evt); }
	}

	public class AnimationState
	{
		internal Animation mOwner;

		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public WrapMode wrapMode;

		public float length { get { return clip != null ? clip.length : 0f; } }
	}

	public class Animation : Behaviour
	{
		List<AnimationState> mStates = new List<AnimationState>();
		AnimationState mCurrent;
		float mStartTime;

		public AnimationClip clip;
		public WrapMode wrapMode;

		public AnimationState this[string name] { get { return Find(name); } }

		public bool isPlaying
		{
			get
			{
				States();
				if (mCurrent == null)
					return false;
				WrapMode mode = mCurrent.wrapMode != WrapMode.Default ? mCurrent.wrapMode : (mCurrent.clip != null && mCurrent.clip.wrapMode != WrapMode.Default ? mCurrent.clip.wrapMode : wrapMode);
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever)
					return true;
				return (Time.time - mStartTime) * System.Math.Abs(mCurrent.speed) <= mCurrent.length;
			}
		}

		// A copy made by Instantiate shares the source's states at first: it takes copies of its own.
		List<AnimationState> States()
		{
			if (mStates.Count > 0 && mStates[0].mOwner != this)
			{
				List<AnimationState> own = new List<AnimationState>();
				foreach (AnimationState s in mStates)
					own.Add(new AnimationState { mOwner = this, name = s.name, clip = s.clip, speed = s.speed, time = s.time, wrapMode = s.wrapMode });
				mStates = own;
				mCurrent = mCurrent != null ? Find(mCurrent.name) : null;
			}
			return mStates;
		}
		AnimationState Find(string name)
		{
			foreach (AnimationState s in States())
				if (s.name == name)
					return s;
			// On a placeholder for an unwritten prefab, the clip asked for is made, blank.
			if (gameObject.mPlaceholder)
			{
				AnimationState made = new AnimationState { mOwner = this, name = name, clip = new AnimationClip() };
				made.clip.name = name;
				mStates.Add(made);
				return made;
			}
			return null;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = Find(newName);
			if (s == null)
			{
				s = new AnimationState { mOwner = this, name = newName };
				States().Add(s);
			}
			s.clip = clip;
		}
		public AnimationClip GetClip(string name)
		{
			AnimationState s = Find(name);
			return s != null ? s.clip : null;
		}

		// Answers false when there is no clip of that name, as in Unity.
		public bool Play(string animation)
		{
			AnimationState s = Find(animation);
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			mCurrent = s;
			s.time = 0f;
			mStartTime = Time.time;
			return true;
		}
		// No blending: the clip starts at once.
		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { mCurrent = null; }
	}
}
