using UnityEngine;
using System.Collections;

public class DelayAddPool : MonoBehaviour {
	public float DelayTime = 3;
	// Use this for initialization
	IEnumerator Start () {
		// Passes this object to ObjectPool.Instance.AddPool DelayTime seconds after Start.
		yield return new WaitForSeconds(DelayTime);
		ObjectPool.Instance.AddPool(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
