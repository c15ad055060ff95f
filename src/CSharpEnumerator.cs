/*
 * Runs callbacks after a delay through coroutines on one lazily created object that survives scene
 * loads; the four-argument overload captures its arguments in a closure and takes the same path.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs delayed calls as coroutines for code that is not a MonoBehaviour.
/// </summary>
public class CSharpEnumerator : MonoBehaviour
{
	private static CSharpEnumerator mInstance;

	public static CSharpEnumerator Instance
	{
		get
		{
			if (mInstance == null)
			{
				GameObject go = new GameObject("CSharpEnumerator");
				// Without this, a scene load would destroy the object and stop its pending calls.
				UnityEngine.Object.DontDestroyOnLoad(go);
				mInstance = go.AddComponent<CSharpEnumerator>();
			}
			return mInstance;
		}
	}

	//time 秒后调用 callback
	public void YieldReturn(float time, VoidDelegate callback)
	{
		StartCoroutine(DelayCall(time, callback));
	}

	//带参数的延迟调用(FightManager.CreateEnemy)
	public void YieldReturn(float time, int index, int id, int pos, bool delay, Action<int, int, int, bool> callback)
	{
		YieldReturn(time, () => callback(index, id, pos, delay));
	}

	private IEnumerator DelayCall(float time, VoidDelegate callback)
	{
		// WaitForSeconds counts scaled game time, so a zero timeScale holds the call back.
		yield return new WaitForSeconds(time);
		callback();
	}
}
