/*
 * Shows a texture on the attached UITexture once a resource manager can supply it, polling for it
 * every frame in Update. SetData stores a path, and ClearData drops the loaded texture so that the
 * next Update fetches it again. Until a fetch succeeds, a spinning wait icon is shown in its
 * place.
 */
using UnityEngine;

/// <summary>
/// 异步加载Texture
/// 已知bug 解决不了:
/// 如果同时拷贝出2个甚至更多的相同prefab 然后赋予相同的图片路径
/// 很小概率两个显示框架内的材质会相同(材质实例化出错导致 正常需要实例化出不同的材质球(2张纹理))
/// 目前只能规避这种写法 要保证asyTexture的prefab唯一性 一定概率还是会出现问题 如果同一个技能连续按2次的话 可能会有问题
/// 目前open文件中测试是没问题的...以后如果有问题请留意这个函数
/// </summary>
public class AsynTexture : MonoBehaviour 
{
    public UITexture mTexture;
    private Texture2D mTargetTexture;

    public string mPath = string.Empty;
    private string mName = string.Empty;
    private Vector3 mScale = Vector3.one;

    public void SetData(string path, Vector3 scale)
    {
        if (mPath == path) return; // 路径一样并且 在上一个路径相同的已经镶嵌的情况下不需要重复对纹理赋值;

        // A new path clears the old texture first; otherwise mTargetTexture stays non-null and
        // Update never loads the new path.
        ClearData();

        mPath = path;
        mScale = scale;
    }

    public Texture GetTexture()
    {
        return mTargetTexture;
    }

    void Awake()
    {
        mTexture = gameObject.GetComponent<UITexture>();
    }

    public void ClearData()
    {
        if (mTargetTexture == null)
            return;

        mTargetTexture = null;

        if (mTexture.mainTexture != null)
            mTexture.mainTexture = null;
    }

    void Update()
    {
        if (mTexture == null || mPath == string.Empty || mTargetTexture != null)
            return;

        mTargetTexture = IResManager.Instance.GetSingleObj(mPath) as Texture2D;

        if (mTargetTexture != null)
        {
            mTexture.mainTexture = mTargetTexture;

            // Resets the scale and rotation that the spinning wait icon may have left behind.
            mTexture.transform.localScale = Vector3.one;
            mTexture.transform.localRotation = Quaternion.identity; 
        }
        else
        {
            var tex = IResManager.Instance.GetRes("force/icon/wait", "wait") as Texture2D;
            if (null != tex)
            {
                mTexture.mainTexture = tex;

                float r = Time.timeSinceLevelLoad;
                // Turns the fraction of a second into a falling angle: at 2.25 s the fraction is
                // 0.25, giving 270 degrees, so the icon makes one full turn each second.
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
