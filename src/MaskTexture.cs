/*
 * Polls each frame for a texture from AysnResManager and binds it as _MainTex on the attached
 * UITexture's material, showing a spinning wait icon until it arrives.
 */
using UnityEngine;

/// <summary>
/// 异步加载Texture
/// </summary>
public class MaskTexture : MonoBehaviour 
{
    public UITexture mTexture;
    private Texture2D mTargetTexture;
    private string mPath = string.Empty;
    private string mName = string.Empty;
    private Vector3 mScale = Vector3.one;


    public void SetData(string path, Vector3 scale)
    {
        // There is no same-path check or clearing here, so once a texture is loaded, a new path
        // takes effect only after ClearData.
        mPath = path;
        mScale = scale;
    }

    void Awake()
    {
        mTexture = gameObject.GetComponent<UITexture>();
    }

    public void ClearData()
    {
        // Drops only the reference; the material keeps its texture until the next load replaces
        // it.
        if (mTargetTexture != null)
            mTargetTexture = null;
    }

    void Update()
    {
        if (mTexture == null || mPath == string.Empty || mTargetTexture != null)
            return;

        //换了AysnResManager自动卸载
        mTargetTexture = AysnResManager.Instance.GetTexture2D(mPath);

        if (mTargetTexture != null)
        {
            mTexture.material.SetTexture("_MainTex", mTargetTexture);
            mTexture.transform.localScale = Vector3.one;
            mTexture.transform.localRotation = Quaternion.identity;
        }
        else
        {
            UnityEngine.Texture2D tex = IResManager.Instance.GetRes("force/icon/wait", "wait") as UnityEngine.Texture2D;
            if (null != tex)
            {
                // The wait icon goes to mainTexture while a loaded texture goes to the material,
                // so the two cases set different slots.
                mTexture.mainTexture = tex;

                float r = Time.timeSinceLevelLoad;
                r = 360 - 360 * (r - Mathf.Floor(r));
                mTexture.transform.localEulerAngles = new Vector3(0, 0, r);
                mTexture.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }

    }

    void OnDestroy()
    {
        mTexture = null;
        mTargetTexture = null;
    }
}
