/*
 * Runs a one-shot delayed explosion. SetCallBack stores the callback and a jittered fuse.
 * SetDamage starts the fuse only once and shows the timer effect. The coroutine then calls the
 * callback once and drops it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class BoomAI : MonoBehaviour
{
    VoidDelegate mBoomCallBack;
    bool mStartTime;
    float mBoomTime = 100f;

    public void SetCallBack(VoidDelegate callback, int boomtime)
    {
        mBoomCallBack = callback;
        // Jitters the fuse by -0.5 to +1.5 seconds. For example, boomtime 3 gives 2.5 to 4.5.
        mBoomTime = boomtime + UnityEngine.Random.Range(-0.5f, 1.5f);
    }

    public void SetDamage()
    {
        // Later hits are ignored, so only one countdown coroutine ever runs.
        if (mStartTime)
        {
            return;
        }
        mStartTime = true;

        Transform child = transform.FindChild("boom_timer_effect");
        if (child != null)
        {
            child.gameObject.SetActive(true);
        }

        StartCoroutine(DelayBoom());
    }

    IEnumerator DelayBoom()
    {
        // Multiplying by Time.timeScale offsets WaitForSeconds' own scaling. At timeScale 0.5, a
        // fuse of 3 waits 1.5 scaled seconds, which take about 3 real seconds.
        yield return new WaitForSeconds(mBoomTime * Time.timeScale);
        
        if (mBoomCallBack != null)
        {
            mBoomCallBack();
            mBoomCallBack = null;
        }
    }

    private void OnDestroy()
    {
        mBoomCallBack = null;
    }
}
