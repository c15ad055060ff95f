using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// <para>游戏UI适配，and 解决场景背景带UIWIDGET时导致UI场景过大的问题</para>
/// </summary>
public class SetUIRoot : MonoBehaviour 
{
    public bool Inited = false;

    /// <summary>
    /// Reference aspect of about 16:9.
    /// </summary>
    private float mAspect = 1.7777f;

    public List<GameObject> mScaleTpFitList = new List<GameObject>();

    void Start()
    {
        //这里是适配全屏小腿图片缩放
        if(!Inited)
            SetAdapte();
    }

    public void SetAdapte()
    {
        // Needs an object named "UI Root" in the scene and a UIWidget on this object.
        Transform trans = GameObject.Find("UI Root").transform;
        gameObject.GetComponent<UIWidget>().SetAnchor(trans);

        float w = (float)Screen.width / (float)Screen.height;

        Vector3 scale = Vector3.one;

        // In landscape y is squeezed: a 2.0 aspect gives a y scale of 1.7777/2, about 0.889. In
        // portrait x is squeezed the same way: a 0.5 aspect gives 1.7777*0.5, about 0.889.
        if (w > 1)
            scale = new Vector3(1, mAspect / w, 1);
        else
            scale = new Vector3(mAspect * w, 1, 1);

        //系统自动处理的缩放适配列表
        if (mScaleTpFitList.Count != 0)
        {
            for (int i = 0; i < mScaleTpFitList.Count; i++)
            {
                mScaleTpFitList[i].transform.localScale = scale;
            }
        }
        // Inited keeps Start from repeating an earlier SetAdapte call.
        Inited = true;

    }

}
