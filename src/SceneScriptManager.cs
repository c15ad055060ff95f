using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the registered IMonoBase scripts, driven by LSharpInterface.Update/FixedUpdate. An active
/// script gets Awake and Start (until its Awaked/Started flags are set) before its Update; UnReg
/// calls OnDestroy. Starting a scene load drops every script that is not DontDestroyOnLoad.
/// </summary>
public class SceneScriptManager
{
	private class DelayCall
	{
		public float time;
		public VoidDelegate callback;
	}

	private static List<IMonoBase> mScripts = new List<IMonoBase>();
	private static List<DelayCall> mDelayCalls = new List<DelayCall>();
	private static bool mLoading = false;
	private static float mSlowEndTime = -1f;

	public static void Init()
	{
		mScripts.Clear();
		mDelayCalls.Clear();
		mLoading = false;
		mSlowEndTime = -1f;
	}

	public static void Reg(IMonoBase mono)
	{
		if (!mScripts.Contains(mono))
		{
			mScripts.Add(mono);
		}
	}

	public static void UnReg(IMonoBase mono)
	{
		if (mScripts.Remove(mono))
		{
			mono.OnDestroy();
		}
	}

	public static void UnReg(string className)
	{
		IMonoBase mono = GetIMonoBase(className);
		while (mono != null)
		{
			UnReg(mono);
			mono = GetIMonoBase(className);
		}
	}

	public static IMonoBase GetIMonoBase(string className)
	{
		for (int i = 0; i < mScripts.Count; i++)
		{
			if (mScripts[i].ClassName == className)
			{
				return mScripts[i];
			}
		}
		return null;
	}

	public static bool HasIMonoBase(string className)
	{
		return GetIMonoBase(className) != null;
	}

	public static void OnUpdate()
	{
		if (mSlowEndTime >= 0f && Time.realtimeSinceStartup >= mSlowEndTime)
		{
			mSlowEndTime = -1f;
			Time.timeScale = 1f;
		}
		if (mLoading)
		{
			return;
		}
		// A script may register or unregister scripts while it runs, so a copy is walked.
		IMonoBase[] scripts = mScripts.ToArray();
		for (int i = 0; i < scripts.Length; i++)
		{
			IMonoBase mono = scripts[i];
			if (!mono.Activate || !mScripts.Contains(mono))
			{
				continue;
			}
			if (!mono.Awaked)
			{
				mono.Awake();
			}
			if (!mono.Started)
			{
				mono.Start();
			}
			if (mScripts.Contains(mono))
			{
				mono.Update();
			}
		}
		DelayCall[] calls = mDelayCalls.ToArray();
		for (int i = 0; i < calls.Length; i++)
		{
			calls[i].time -= Time.deltaTime;
			if (calls[i].time <= 0f && mDelayCalls.Remove(calls[i]))
			{
				calls[i].callback();
			}
		}
	}

	public static void OnFixedUpdate()
	{
		if (mLoading)
		{
			return;
		}
		IMonoBase[] scripts = mScripts.ToArray();
		for (int i = 0; i < scripts.Length; i++)
		{
			IMonoBase mono = scripts[i];
			if (mono.Activate && mono.Started && mScripts.Contains(mono))
			{
				mono.FixedUpdate();
			}
		}
	}

	//延迟调用，按游戏时间计
	public static void SetDelayCall(float time, VoidDelegate callback)
	{
		DelayCall call = new DelayCall();
		call.time = time;
		call.callback = callback;
		mDelayCalls.Add(call);
	}

	//慢镜头：time 秒(真实时间)内时间缩放为 scale
	public static void TimeSlow(float time, float scale)
	{
		Time.timeScale = scale;
		mSlowEndTime = Time.realtimeSinceStartup + time;
	}

	/// <summary>
	/// true when a scene load starts: scripts that are not DontDestroyOnLoad are dropped and the
	/// rest wait; false when the new scene is loaded.
	/// </summary>
	public static void SetLoadingState(bool loading)
	{
		mLoading = loading;
		if (loading)
		{
			IMonoBase[] scripts = mScripts.ToArray();
			for (int i = 0; i < scripts.Length; i++)
			{
				if (!scripts[i].DontDestroyOnLoad)
				{
					UnReg(scripts[i]);
				}
			}
			mDelayCalls.Clear();
		}
	}
}
