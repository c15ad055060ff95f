/*
 * Awake sets the static Instance and finds the ShadowPlane child; once SetTarget supplies a
 * transform, each frame activates that child if inactive and copies the target's world position to
 * this object.
 */
using UnityEngine;

public class ShadowCameraController : MonoBehaviour {

	public static ShadowCameraController Instance = null;
	private Transform mTarget;
	private GameObject mPlane;

	public void SetTarget(Transform t)
	{
		mTarget = t;
	}

	void Awake()
	{
		Instance = this;
		mPlane = transform.FindChild("ShadowPlane").gameObject;
	}

	// Update is called once per frame
	void Update () {
		if(mTarget == null)
			return;

		if(mTarget != null)
		{
			if(mPlane != null && !mPlane.activeSelf)
				mPlane.SetActive(true);

			transform.position = new Vector3(mTarget.position.x,mTarget.position.y,mTarget.position.z);
		}
	}

	void Destroy()
	{
		mTarget = null;
	}
}
