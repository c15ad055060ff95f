/*
 * Activates the assigned object mDelay seconds after this component starts; with no object
 * assigned it does nothing.
 */
using UnityEngine;
using System.Collections;

public class DelayActive : MonoBehaviour {
	public float mDelay = 0;
	public GameObject mObj;
	// Use this for initialization
	void Start () {
		if (mObj != null) {
			StartCoroutine(delay());
		}
	}


	IEnumerator delay()
	{
		yield return new WaitForSeconds(mDelay);
		mObj.SetActive(true);
	}
}
