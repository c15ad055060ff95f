/*
 * SetMoveInfo picks one of three fixed end points (step 1, step 2, any other value the third) and
 * a speed in units per second; Update then moves the object toward that point each frame and stops
 * once it arrives.
 */
using UnityEngine;

public class ShadowPlane : MonoBehaviour {
	bool mMove = false;
	Vector3 mEndPos;
	Vector3 mEndPos1 = new Vector3(6.7f,-2.3f,0.9f);
	Vector3 mEndPos2 = new Vector3(6.7f,-2.3f,16.55f);
	Vector3 mEndPos3 = new Vector3(6.7f,-2.3f,33.23f);
	float mMoveSpeed = 3.0f;
	// Use this for initialization
	public void SetMoveInfo(int step,float speed)
	{
		mMove = true;
		mMoveSpeed = speed;
		if(step == 1)
		{
			mEndPos = mEndPos1;
		}
		else if(step == 2)
		{
			mEndPos = mEndPos2;
		}
		else
		{
			mEndPos = mEndPos3;
		}
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!mMove)return;
		gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position,mEndPos,mMoveSpeed*Time.deltaTime);
		if(gameObject.transform.position == mEndPos)
		{
			mMove = false;
		}
	}
}
