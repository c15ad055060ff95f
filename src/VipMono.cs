/*
 * Queues texture and name pairs, then plays them one at a time on a particle effect. Update pops
 * one entry each time more than mTime (0.5 s) has built up, puts its texture into the effect's
 * material, shows a hint with the name, and plays the effect and its child systems.
 */
using UnityEngine;
using System.Collections.Generic;
public class VipMono : IMonoBase
{
    private ParticleSystem mPs;
    private List<string> mNameList;
    private List<AsynTexture> mTargetTextureList;
    private bool mPlay;
    private float mTime = 0.5f;
    private float mTimeIndex;

    /// <summary>
    /// Must run before Update plays anything, because Update uses mPs.
    /// </summary>
    public void Init(ParticleSystem ps)
    {
        mPs = ps;
        mTimeIndex = 0;
    }

    /// <summary>
    /// Both lists are created on first use and appended together, so index 0 of each always refers
    /// to the same entry.
    /// </summary>
    public void Add(AsynTexture t, string name)
    {
        if (mTargetTextureList == null)
        {
            mTargetTextureList = new List<AsynTexture>();
        }
        if (mNameList == null)
        {
            mNameList = new List<string>();
        }
        mPlay = true;
        mTargetTextureList.Add(t);
        mNameList.Add (name);
    }
    public override void Update()
    {
        base.Update();
        if (mPlay == false)
        {
            return;
        }
        // With three entries queued, they play at roughly 0.5, 1.0 and 1.5 seconds. mPlay stays
        // true once the queue is empty, and Update then just keeps resetting the timer.
        mTimeIndex += Time.deltaTime;
        if (mTimeIndex > mTime)
        {
            mTimeIndex = 0;
            if (mTargetTextureList.Count > 0)
            {
                AsynTexture _t = mTargetTextureList[0];
                string _name = mNameList[0];
                mNameList.RemoveAt(0);
                mTargetTextureList.RemoveAt(0);
                mPs.gameObject.SetActive(true);
                // Renderer.material returns this renderer's own material instance, so the texture
                // swap affects only this effect.
                mPs.GetComponent<Renderer>().material.SetTexture("_MainTex", _t.GetTexture());
                string str0 = TextItemManager.getInstance().GetText("lottery_hint_get_hint");
                string str2 = string.Format(str0, _name);
                MsgHintController.getInstance().Hint(str2);
                mPs.Play();
                // Child particle systems are played one by one as well.
                for (int i = 0; i < mPs.transform.childCount; i++)
                {
                    ParticleSystem _ps = mPs.transform.GetChild(i).GetComponent<ParticleSystem>();
                    if (_ps != null)
                    {
                        _ps.Play();
                    }
                }
            }
        }
    }
}
