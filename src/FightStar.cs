/*
 * Tracks one star that reacts to a timer value passed into GetTime. It starts its tween when the
 * value drops to mDangerTime, then hides when it drops to mOverTime; Alive turns false after that.
 */
using UnityEngine;

public class FightStar{

    Transform mRoot;

    int mOverTime;

    int mDangerTime;
    
    public static FightStar CreatStar(Transform _root,int overtime,int dangertime)
    {
        FightStar star = new FightStar();
        star.mRoot = _root;

        star.mOverTime = overtime;

        star.mDangerTime = dangertime;
        return star;
    }

    int state = 0;
    public bool Alive()
    {
        return state != -1;
    }
	public void GetTime(int time){
        // Only one transition is checked per call, so the two steps always happen on separate
        // calls.
        if (state == 0)
        {
            if (time <= mDangerTime)
            {
                ShowEffct();
                state = 1;
            }
        }
        else if (state == 1)
        {
            if (time <= mOverTime)
            {
                HideStar();
                state = -1;
            }
        }
	}
    void HideStar()
    {
        mRoot.gameObject.SetActive(false);
    }

    void ShowEffct()
    {
        mRoot.GetComponent<UITweener>().enabled = true;
    }

}
