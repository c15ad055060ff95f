/*
 * While enabled, loops with no end: wait 3 seconds, enable the TweenPosition for 0.9 seconds,
 * disable it, then start a fresh copy of the same coroutine.
 */
using UnityEngine;
using System.Collections;

public class DelayTween : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		StartCoroutine(ContinueTween());

	}
	
	IEnumerator ContinueTween()
	{
		yield return new WaitForSeconds(3.0f);
	
		GetComponent<TweenPosition>().enabled = true;
		yield return new WaitForSeconds(0.9f);
		GetComponent<TweenPosition>().enabled = false;

		StartCoroutine(ContinueTween());
	}
}
