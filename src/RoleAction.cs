/*
 * Drives per-role colour effects by writing _H, _S, _V and _Factor floats onto the materials of
 * the skinned meshes on this object and its children. Start collects those materials. SetHSV,
 * ShowCrazy, ShowHightLight and SetWarning guard against a null list, but SetRage goes through
 * SetS, which does not. A warning flag cycles the hue every frame until cleared. The highlight and
 * rage effects each set a value and restore it after a delay by coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoleAction : MonoBehaviour {
    public const int WARNING_H = 359;

    private List<Material> mMats;

    private float mH = 0f;

    private float mS = 1f;
    private float mV = 1f;

    private bool mHightLighting = false;

    private float mHightLightTime = 0.4f;

    private bool mWarning = false;
    private int mSkillIndex = 0;

    private int mWarningH = WARNING_H;

    private IntDelegate mWarningCallBack;
	// Use this for initialization
	void Start () {
        SkinnedMeshRenderer[] skmeshs = GetComponentsInChildren<SkinnedMeshRenderer>();
        mMats = new List<Material>();

        for (int i = 0; i < skmeshs.Length; i++ ) {
            // Reading .material gives each renderer its own material instance, so these float
            // changes affect only this role.
            mMats.Add(skmeshs[i].material);
        }

        for (int i = 0; i < mMats.Count; i++) {
            mMats[i].SetFloat("_Factor", 0.3f);
            mMats[i].SetFloat("_H", mH);
            mMats[i].SetFloat("_S", mS);
            mMats[i].SetFloat("_V", mV);
        }
	}

    public bool GetWarning()
    {
        return this.mWarning;
    }

    public void SetWarningCallBack(IntDelegate callback)
    {
        this.mWarningCallBack = callback;
    }

    public void SetHSV(float h, float s, float v) {
        this.mH = h;
        this.mS = s;
        this.mV = v;
        if (mMats != null)
        {
            for (int i = 0; i < mMats.Count; i++)
            {
                mMats[i].SetFloat("_H", mH);
                mMats[i].SetFloat("_S", mS);
                mMats[i].SetFloat("_V", mV);
            }
        }
    }

    public void ShowCrazy()
    {
        if (mMats == null)
            return;
        for (int i = 0; i < mMats.Count; i++)
        {
            // Every material's shader is replaced; nothing here switches it back.
            Shader shader = Shader.Find("Custom/belterio-TransparentRim");
            mMats[i].shader = shader;
        }
    }

    /// <summary>
    /// Sets _Factor to 1 for mHightLightTime seconds. While a highlight is running, further calls
    /// are ignored, and nothing happens when the object is inactive in the hierarchy.
    /// </summary>
    public void ShowHightLight()
    {
        if (mHightLighting || mMats == null || !gameObject.activeInHierarchy)
            return;
        for (int i = 0; i < mMats.Count; i++)
        {
            mMats[i].SetFloat("_Factor", 1f);
        }
        mHightLighting = true;

        if (!gameObject.activeSelf)
            return;
        StartCoroutine(DelayResumeHightLight());
    }

    IEnumerator DelayResumeHightLight() {
        yield return new WaitForSeconds(mHightLightTime);
        mHightLighting = false;
        for (int i = 0; i < mMats.Count; i++) {
            mMats[i].SetFloat("_Factor", 0.4f);
        }
    }

    /// <summary>
    /// Turning the warning off restores the stored hue. Turning it on reports the skill index
    /// through the callback, and Update then starts cycling the hue.
    /// </summary>
    public void SetWarning(bool warning,int skillIndex)
    {
        this.mSkillIndex = skillIndex;
        this.mWarning = warning;
        if (!mWarning)
        {
            for (int i = 0; mMats != null && i < mMats.Count; i++)
            {
                mMats[i].SetFloat("_H", mH);
            }
        }
        else
        {
            if (mWarningCallBack != null)
            {
                mWarningCallBack.Invoke(mSkillIndex);
            }
        }
    }

    /// <summary>
    /// Raises saturation to 3 for time seconds, then restores mS. Overlapping calls each start
    /// their own restore coroutine.
    /// </summary>
    public void SetRage(float time)
    {
        SetS();
        StartCoroutine(DelayResumeS(time));
    }

    IEnumerator DelayResumeS(float time) {
        yield return new WaitForSeconds(time);
        ResumeS();
    }

    private void SetH() {
        for (int i = 0; i < mMats.Count; i++) {
            mMats[i].SetFloat("_H", mWarningH);
        }
    }

    private void SetS()
    {
        for (int i = 0; i < mMats.Count; i++)
        {
            mMats[i].SetFloat("_S", 3f);
        }
    }

    private void ResumeS()
    {
        for (int i = 0; i < mMats.Count; i++)
        {
            mMats[i].SetFloat("_S", mS);
        }
    }

    // Update is called once per frame
    void Update () {
        // While warning, the hue steps by 20 each frame and wraps past 359 to 1: from 359 it goes
        // to 1, 21, 41, up to 341, then 361 wraps to 1. The value is not reset when the warning
        // ends.
        if (mWarning)
        {
            mWarningH += 20;
            if (mWarningH > 359) {
                mWarningH = 1;
            }
            SetH();
        }
    }
}
