/*
 * StartTween starts a descent that lowers the object 0.2 units each frame with x and z unchanged;
 * when the position equals mEndPos the "skill" clip plays, and SkillComplete plays "attack3".
 */
using UnityEngine;

public class SkillMonoEffect : MonoBehaviour {

	private bool mDown = false;
	private Vector3 mEndPos;
	private Vector3 mStartPos;

	// Use this for initialization
	public void StartTween(Vector3 vec1,Vector3 vec2)
	{
		mDown = true;
		mStartPos = vec1;
		mEndPos = vec2;
	}

	void TweenComplete()
	{
		GetComponent<Animation>().Play("skill");
	}

	public void SkillComplete()
	{
		GetComponent<Animation>().Play("attack3");
	}

	public void Attack3DamageCheck()
	{
	}

	public void Attack3Complete()
	{
	}

	// Update is called once per frame
	void Update () {
		if(!mDown)
			return;

		gameObject.transform.position += new Vector3(0.0f,-0.2f,0.0f);

		if(gameObject.transform.position == mEndPos)
		{
			mDown = false;
			TweenComplete();
		}
	}
}
