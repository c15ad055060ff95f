// Stand-in for NGUI (UITweener, TweenPosition, TweenScale, TweenAlpha, AnimatedAlpha): a tween moves its
// object from 'from' to 'to' over 'duration' seconds of game time (unscaled if ignoreTimeScale) in
// Update, after 'delay'; a Once tween disables itself when it ends, Loop restarts, PingPong turns back.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	bool mForward = true;
	bool mStarted;
	float mDelayLeft;
	float mFactor;

	float amountPerDelta { get { return (duration > 0f ? 1f / duration : 1000f) * (mForward ? 1f : -1f); } }

	protected void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			return;
		}
		mFactor += amountPerDelta * delta;
		if (style == Style.Loop && (mFactor > 1f || mFactor < 0f))
		{
			mFactor -= (float)Math.Floor(mFactor);
		}
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mForward = !mForward;
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 1f : (mFactor < 0f ? 0f : mFactor);
			Sample(mFactor, true);
			// A finished Once tween only disables itself here. NGUI's tween also fires its
			// onFinished listeners, which this stub does not have.
			enabled = false;
		}
		else Sample(mFactor, false);
	}

	protected void OnDisable() { mStarted = false; }

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		mForward = forward;
		// This only enables the tween. NGUI's Play also runs Update at once, so here the first
		// sample waits for the next frame.
		enabled = true;
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mForward ? 0f : 1f;
		Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float val = factor < 0f ? 0f : (factor > 1f ? 1f : factor);
		if (method == Method.EaseIn) val = 1f - (float)Math.Sin(0.5 * Math.PI * (1f - val));
		else if (method == Method.EaseOut) val = (float)Math.Sin(0.5 * Math.PI * val);
		else if (method == Method.EaseInOut) val = val - (float)(Math.Sin(val * 2 * Math.PI) / (2 * Math.PI));
		OnUpdate(val, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// What a placeholder answers for GetComponent<UITweener>(): a tween that moves nothing.
	public class Blank : UITweener
	{
		protected override void OnUpdate(float factor, bool isFinished) { }
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from + (to - from) * factor; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished) { AnimatedAlpha.Apply(gameObject, from + (to - from) * factor); }
}

// Keeps the widget's (or else the panel's) alpha at 'alpha'.
public class AnimatedAlpha : MonoBehaviour
{
	public float alpha = 1f;

	void OnEnable() { Apply(gameObject, alpha); }

	void Update() { Apply(gameObject, alpha); }

	internal static void Apply(GameObject go, float a)
	{
		UIWidget w = go.GetComponent<UIWidget>();
		// This stub sets the widget's alpha, or else the panel's. NGUI's AnimatedAlpha sets both
		// when both are present.
		if (w != null) w.alpha = a;
		else
		{
			UIPanel p = go.GetComponent<UIPanel>();
			if (p != null) p.alpha = a;
		}
	}
}
