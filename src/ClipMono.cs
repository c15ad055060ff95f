/*
 * Plays animations on the object's Animation component and loads missing clips on demand. A
 * missing clip is loaded from a resource path built from the id and the clip name, then added
 * under that name, so later calls find it directly. SetClipData must be called first, since it
 * fetches the Animation component.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClipMono : MonoBehaviour {
    public AnimationClip clip;

    private string mId = string.Empty;
    Animation mAnim;
    List<ClipData> mClipList;
    public void SetClipData(string id, List<ClipData> list)
    {
        mClipList = list;
        mId = id;
        mAnim = GetComponent<Animation>();
    }

    /// <summary>
    /// For id "101" and "run" the path is "force/clips/101/run". A failed load logs an error and
    /// returns null without caching, so every later call retries it.
    /// </summary>
    public AnimationClip GetClip(string animName)
    {
        AnimationClip ac = mAnim.GetClip(animName) as AnimationClip;
        if(ac != null)
        {
            return ac;
        }

        string path = "force/clips/" + mId + "/" + animName;
        string abname = ComTool.GetABNameByPath(path);
        ac = IResManager.Instance.GetRes(path, abname) as AnimationClip;
        if(ac != null)
        {
            mAnim.AddClip(ac, animName);
        }
        else
        {
            Debug.LogError("clip null:" + path);
        }
        return ac;
    }

    public void Play(string clipName)
    {
        AnimationClip clip = mAnim.GetClip(clipName);
        if (clip != null)
        {
            mAnim.Play(clipName);
        }
        else
        {
            GetClip(clipName);
            mAnim.Play(clipName);
        }

        // Records the clip now registered under that name, or null if loading failed.
        this.clip = mAnim.GetClip(clipName);
    }

    public void SetSpeed(string clipName, float speed)
    {
        if(mAnim.GetClip(clipName) == null)
        {
            GetClip(clipName);
        }
        // Skips the speed change when the clip is still missing after the load attempt.
        if (mAnim[clipName] != null)
        {
            mAnim[clipName].speed = speed;
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
