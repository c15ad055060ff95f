/*
 * PlayZB cross-fades to the "skill" clip and times it; Update adds frame time until the clip's
 * length is reached, then cross-fades to "stand" once and stays there.
 */
using UnityEngine;

public class RoleAniEffect : MonoBehaviour {

	private Animation mAnim;
	private AnimationClip mCurrentAnimationClip;
	private float mCurrentLength = 0.0f;
	private float mCurrentIndex = 0.0f;
	/// <summary>
	/// Stays empty until PlayZB runs, which keeps Update idle.
	/// </summary>
	private string mAnimationType = string.Empty;

	// Use this for initialization
	void Start () {
		mAnim = GetComponent<Animation>();
	}

	public void PlayZB()
	{
		mAnimationType = "skill";
		mCurrentAnimationClip = mAnim.GetClip("skill");
		mCurrentIndex = 0.0f;
		mCurrentLength = mCurrentAnimationClip.length;
		mAnim.CrossFade("skill");
	}

	// Update is called once per frame
	void Update () {
		if(mAnimationType == string.Empty)
			return;

		mCurrentIndex += Time.deltaTime;
		if(mCurrentIndex >= mCurrentLength && mAnimationType == "skill")
		{
			mAnimationType = "stand";
			mAnim.CrossFade("stand");
		}
	}
}
