/*
 * Renders a shadow map from this object's camera each frame and publishes the map and the camera's
 * projection matrix as shader globals.
 */
using UnityEngine;

public class ShadowLight : MonoBehaviour {
    //新增的阴影相机
    private Camera mShadowCamera;
    //阴影深度贴图
    private RenderTexture mShadowMap;
    //渲染阴影Shdader
    private Shader mShader;

    void Awake() {
        mShadowCamera = GetComponent<Camera>();
        mShader = Shader.Find("Custom/belterio-lightmap(shadow)");
        //判断当前显卡平台是否支持当前贴图的颜色格式，尽量用低的颜色格式，提高品质。
        if (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.RGB565)) {
            // The map is 512 square with no depth buffer; 16-bit formats are tried before the
            // 32-bit fallback.
            mShadowMap = RenderTexture.GetTemporary(512, 512, 0, RenderTextureFormat.RGB565);
        } else if (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.ARGB4444)) {
            mShadowMap = RenderTexture.GetTemporary(512, 512, 0, RenderTextureFormat.ARGB4444);
        } else {
            mShadowMap = RenderTexture.GetTemporary(512, 512, 0, RenderTextureFormat.ARGB32);
        }
        mShadowCamera.targetTexture = mShadowMap;
    }

    void Update() {
        Shader.SetGlobalTexture("_shadowMap", mShadowMap);
        Shader.SetGlobalMatrix("_lightMap", mShadowCamera.projectionMatrix);
        // With no replacement tag, the whole view is drawn with the shadow shader into the target
        // texture set in Awake.
        mShadowCamera.RenderWithShader(mShader, null);
    }

    void OnDestroy() {
        if (null != mShadowMap) {
            // The temporary texture is returned to the pool, not destroyed.
            RenderTexture.ReleaseTemporary(mShadowMap);
            mShadowMap = null;
        }
    }
}
