// Stand-in for the Unity engine (UnityEngine.Animation, AnimationState, AnimationClip,
// AnimationEvent, WrapMode): holders of the clips and of which one plays. Nothing is animated;
// a clip that does not loop counts as playing until its length has passed in game time. Each frame
// (after Update and coroutines) the playing clip's time moves on by the scaled frame time times the
// state's speed, and the clip's events passed on the way are sent, as Unity does, to the behaviours
// of the object (a looping clip sends them again each loop; a clip switched away by Play/CrossFade/
// Stop sends no more). A placeholder's Animation makes a blank clip for a state asked by name
// (Play, CrossFade, this[name]); GetClip answers only the clips it holds, as in Unity.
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
		int mPlays;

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
		AnimationState Find(string name, bool make = true)
		{
			foreach (AnimationState s in States())
				if (s.name == name)
					return s;
			// On a placeholder for an unwritten prefab, the clip asked for is made, blank.
			if (make && gameObject.mPlaceholder)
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
			AnimationState s = Find(newName, false);
			if (s == null)
			{
				s = new AnimationState { mOwner = this, name = newName };
				States().Add(s);
			}
			s.clip = clip;
		}
		public AnimationClip GetClip(string name)
		{
			AnimationState s = Find(name, false);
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
			mPlays++;
			return true;
		}
		// No blending: the clip starts at once.
		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { mCurrent = null; mPlays++; }

		// Engine.Step: moves the playing clip on by dt and sends the events passed, in [from, to) of
		// each loop; a clip that does not loop sends those up to its end once, its end included.
		internal void Advance(float dt)
		{
			States();
			AnimationState s = mCurrent;
			if (s == null || s.clip == null || dt * s.speed <= 0f)
				return;
			float len = s.clip.length;
			WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : (s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : wrapMode);
			bool loop = mode == WrapMode.Loop || mode == WrapMode.PingPong;
			float from = s.time;
			float to = from + dt * s.speed;
			s.time = to;
			AnimationEvent[] events = s.clip.events;
			if (events.Length == 0 || (!loop && from >= len && len > 0f) || (loop && len <= 0f))
				return;
			int plays = mPlays;
			float start = loop ? from % len : from;
			float left = to - from;
			while (left > 0f)
			{
				float end = loop ? System.Math.Min(len, start + left) : to;
				foreach (AnimationEvent e in events)
				{
					if (e.time < start || (e.time >= end && !(!loop && end >= len && e.time <= len)))
						continue;
					if (!Engine.Send(gameObject, e.functionName, null))
						Debug.LogError("'" + e.functionName + "' AnimationEvent has no receiver! (clip " + s.clip.name + ")");
					if (mPlays != plays || mDestroyed)
						return;
				}
				if (!loop)
					return;
				left -= end - start;
				start = 0f;
			}
		}
	}
}
