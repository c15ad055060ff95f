using UnityEngine;

public class ShadowMap : MonoBehaviour {

	public RenderTexture t;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Reassigns t every frame, so a changed texture appears at once.
		GetComponent<Renderer>().material.mainTexture = t;
	}
}
