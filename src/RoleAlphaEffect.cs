using UnityEngine;

public class RoleAlphaEffect : MonoBehaviour {
	private bool mStart = false;
	private float mAlpha = 1.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!mStart)
			return;

		// Drops 0.05 per frame, so it reaches 0 in about 20 frames, whatever the frame rate.
		mAlpha -= 0.05f;
		if(mAlpha < 0.0f)
		{
			mAlpha = 0.0f;
			mStart = false;
		}


		SetAlpha(mAlpha);
	}

	public void SetAlphaHide()
	{
		mStart = true;
	}

	/// <summary>
	/// Needs a child named "1" whose material has an _Alpha property.
	/// </summary>
	void SetAlpha(float alpha)
	{
		transform.FindChild("1").GetComponent<Renderer>().material.SetFloat("_Alpha",alpha);
	}
}
