// Stand-in for iTween (iTween): MoveTo, RotateTo, ScaleTo, ScaleFrom and Stop with Hash arguments
// (keys case-insensitive): time or speed, islocal, position / rotation / scale or x, y, z, easetype
// (an EaseType or its name; default easeOutExpo, unknown names run linear), oncomplete,
// oncompletetarget (default: the target) and oncompleteparams. Each tween is an iTween component on
// the target that runs in Update over game time (Time.deltaTime); a new tween of the same kind
// replaces a running one; at the end oncomplete is sent with SendMessage and the component goes.
// Curves: linear and the quad, cubic, quart, quint, sine, expo, circ and back families.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce, easeInOutBounce,
		easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, punch
	}

	string mType;	// the argument that names the goal: "position", "rotation" or "scale"
	Hashtable mArgs;
	bool mStarted, mStopped, mLocal;
	float mTime, mElapsed;
	Vector3 mFrom, mTo;
	EaseType mEase;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "position"); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotation"); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }

	// Jumps to the given scale now and tweens back to the present one.
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Vector3 now = target.transform.localScale;
		target.transform.localScale = Goal(args, "scale", now);
		args["scale"] = now;
		Launch(target, args, "scale");
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.Kill();
	}

	static void Launch(GameObject target, Hashtable args, string type)
	{
		foreach (iTween t in target.GetComponents<iTween>()) if (t.mType == type) t.Kill();
		iTween tween = target.AddComponent<iTween>();
		tween.mType = type;
		tween.mArgs = args;
	}

	// The named vector if given, else 'from' with any of x, y, z replaced.
	static Vector3 Goal(Hashtable args, string key, Vector3 from)
	{
		if (args.Contains(key)) return (Vector3)args[key];
		if (args.Contains("x")) from.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) from.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) from.z = Convert.ToSingle(args["z"]);
		return from;
	}

	void Kill()
	{
		mStopped = true;
		Destroy(this);
	}

	void Begin()
	{
		mStarted = true;
		mLocal = mArgs.Contains("islocal") && (bool)mArgs["islocal"];
		mFrom = Value();
		mTo = Goal(mArgs, mType, mFrom);
		if (mType == "rotation")
		{
			// Turn the short way round on each axis.
			mTo = new Vector3(mFrom.x + Turn(mFrom.x, mTo.x), mFrom.y + Turn(mFrom.y, mTo.y), mFrom.z + Turn(mFrom.z, mTo.z));
		}
		if (mArgs.Contains("time")) mTime = Convert.ToSingle(mArgs["time"]);
		else if (mArgs.Contains("speed")) mTime = Vector3.Distance(mFrom, mTo) / Convert.ToSingle(mArgs["speed"]);
		else mTime = 1f;
		object ease = mArgs["easetype"];
		if (ease is EaseType) mEase = (EaseType)ease;
		else if (ease == null) mEase = EaseType.easeOutExpo;
		else if (!Enum.TryParse(ease.ToString(), true, out mEase)) mEase = EaseType.linear;
	}

	static float Turn(float from, float to) { return ((to - from) % 360f + 540f) % 360f - 180f; }

	Vector3 Value()
	{
		if (mType == "scale") return transform.localScale;
		if (mType == "rotation") return mLocal ? transform.localEulerAngles : transform.eulerAngles;
		return mLocal ? transform.localPosition : transform.position;
	}

	void Apply(Vector3 v)
	{
		if (mType == "scale") transform.localScale = v;
		else if (mType == "rotation") { if (mLocal) transform.localEulerAngles = v; else transform.eulerAngles = v; }
		else if (mLocal) transform.localPosition = v;
		else transform.position = v;
	}

	void Update()
	{
		if (mStopped) return;
		if (!mStarted) Begin();
		mElapsed += Time.deltaTime;
		float t = mTime > 0f ? Math.Min(mElapsed / mTime, 1f) : 1f;
		Apply(mFrom + (mTo - mFrom) * Ease(mEase, t));
		if (t < 1f) return;
		Kill();
		if (mArgs.Contains("oncomplete"))
		{
			GameObject receiver = mArgs.Contains("oncompletetarget") ? (GameObject)mArgs["oncompletetarget"] : gameObject;
			receiver.SendMessage((string)mArgs["oncomplete"], mArgs["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	// In-curve of the family, turned into the out or in-out form the name asks for.
	static float Ease(EaseType type, float t)
	{
		string name = type.ToString();
		Func<float, float> curve;
		if (name.EndsWith("Quad")) curve = x => x * x;
		else if (name.EndsWith("Cubic")) curve = x => x * x * x;
		else if (name.EndsWith("Quart")) curve = x => x * x * x * x;
		else if (name.EndsWith("Quint")) curve = x => x * x * x * x * x;
		else if (name.EndsWith("Sine")) curve = x => 1f - (float)Math.Cos(x * Math.PI / 2);
		else if (name.EndsWith("Expo")) curve = x => x <= 0f ? 0f : (float)Math.Pow(2, 10 * (x - 1));
		else if (name.EndsWith("Circ")) curve = x => 1f - (float)Math.Sqrt(1 - x * x);
		else if (name.EndsWith("Back")) curve = x => x * x * (2.70158f * x - 1.70158f);
		else return t;
		if (name.StartsWith("easeInOut")) return t < 0.5f ? curve(2 * t) / 2 : 1f - curve(2 - 2 * t) / 2;
		if (name.StartsWith("easeOut")) return 1f - curve(1 - t);
		return curve(t);
	}
}
