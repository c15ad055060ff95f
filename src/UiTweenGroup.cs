/*
 * Plays a list of NGUI tweens whenever the object is enabled, either one after another or all at
 * once. OnEnable rewinds every tween and starts playback. In Sequence mode, Update starts the next
 * tween once the current one has become disabled.
 */
using UnityEngine;
using System.Collections.Generic;
public class UiTweenGroup : MonoBehaviour
{
    public int IndexPlay = 0;
    public List<UITweener> UITweenGroup;

    UITweener mPreTween;
    public TweenPlayType mPlayType = TweenPlayType.Sequence;

    bool isOver;

    public void Start()
    {
    }

    public void OnEnable()
    {
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
        foreach (var each in UITweenGroup)
        {
            each.ResetToBeginning();
        }
        PlayTween();
    }
    void PlayTween()
    {
        if (mPlayType == TweenPlayType.Sequence)
        {
            if (UITweenGroup.Count > IndexPlay)
            {
                mPreTween = UITweenGroup[IndexPlay];
                mPreTween.enabled = true;
                // IndexPlay moves past the started tween, so the next PlayTween call picks the
                // following one. Once it reaches Count, isOver stops Update.
                IndexPlay++;
            }
            else
            {//播放完成
                isOver = true;
            }

        }
        else if (mPlayType == TweenPlayType.ConCurrent)
        {//同时播放
            IndexPlay = UITweenGroup.Count;
            for (int i = 0; i < UITweenGroup.Count; i++)
            {
                UITweenGroup[i].enabled = true;
            }
            isOver = true;
        }
    }

    public void Update()
    {
        if (isOver)
        {
            return;
        }
        //排序模式 
        if (mPreTween != null && mPreTween.enabled == false)
        {
            PlayTween();
        }



    }
}
