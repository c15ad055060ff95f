using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fight camera. In LateUpdate it follows its target through the FCCamera mode on the same
/// object. SetLockPos gives the scene's limits (key 0 the whole scene, 1..N the parts); the part
/// chosen by SetSencePart locks the camera once the look-at point reaches it, and while locked the
/// look-at x stays between that part's lock points. A part with no limits (int.MaxValue) leaves the
/// camera free. Shake offsets the position for a while; a previewed skill camera turns the camera
/// around the look-at point for its duration.
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController Instance = null;
    public SkillCameraList skillCameraList;

    private FCCamera mFollow;
    private Camera mCamera;
    private Transform mTarget;
    private Vector3 mLookAt;
    //false until the first frame on a new target, so the camera jumps to it instead of easing
    private bool mFollowing;

    private Dictionary<int, CameraLimitPos> mLimitPos;
    private int mSencePart;
    private bool mCameraLock;

    private string mShakeAnim;
    private float mShakeTime;
    private float mShakeLeft;
    private float mShakeSize;
    private float mShakeDelay;

    private SkillCamera mSkillCamera;
    private SkillCameraCache mSkillCache = new SkillCameraCache();
    private float mSkillTime;
    private Quaternion mBaseRotation;
    private float mBaseFov;

    void Awake()
    {
        Instance = this;
        mFollow = GetComponent<FCCamera>();
        mCamera = GetComponentInChildren<Camera>();
    }

    public void SetTarget(Transform target)
    {
        mTarget = target;
        mFollowing = false;
    }

    public void SetCameraLock(bool isLock)
    {
        mCameraLock = isLock;
    }

    /// <summary>
    /// True once the current part has caught the camera, until SetCameraLock(false).
    /// </summary>
    public bool GetCameraLock()
    {
        return mCameraLock;
    }

    public void SetLockPos(Dictionary<int, CameraLimitPos> limits)
    {
        mLimitPos = limits;
    }

    public void SetSencePart(int part)
    {
        mSencePart = part;
    }

    public void SetFov(float fov)
    {
        mCamera.fieldOfView = fov;
    }

    /// <summary>
    /// Shakes for time seconds once delay has passed. size is the largest offset in tenths of a
    /// unit; it fades out over the time, except for a looping shake ("..._loop").
    /// </summary>
    public void Shake(string anim, float time, float size, float delay)
    {
        mShakeAnim = anim;
        mShakeTime = time;
        mShakeLeft = time;
        mShakeSize = size;
        mShakeDelay = delay;
    }

    /// <summary>
    /// Plays skillCameraList._skillCameraList[index] from its start.
    /// </summary>
    public void PreviewSkillCamera(int index)
    {
        if (mSkillCamera == null)
        {
            mBaseRotation = transform.rotation;
            mBaseFov = mCamera.fieldOfView;
        }
        mSkillCamera = skillCameraList._skillCameraList[index];
        mSkillTime = 0f;
    }

    void LateUpdate()
    {
        if (mTarget == null)
        {
            return;
        }
        Vector3 pos = transform.position;
        mFollow.UpdatePosAndRotation(mTarget, null, mFollowing && mFollow._targetSpeedCurve != null, ref pos, ref mLookAt);
        mFollowing = true;

        CameraLimitPos limit;
        if (mLimitPos != null && mLimitPos.TryGetValue(mSencePart, out limit) && limit.CheckLock(mLookAt))
        {
            //锁住镜头 防止玩家穿过
            mCameraLock = true;
            float x = Mathf.Clamp(mLookAt.x, limit.LockRightPos.x, limit.LockLeftPos.x);
            pos.x += x - mLookAt.x;
            mLookAt.x = x;
        }

        if (mSkillCamera != null)
        {
            mSkillTime += Time.deltaTime;
            mSkillCamera.Update(mSkillTime, mSkillCache);
            Quaternion rot = mBaseRotation * Quaternion.Euler(mSkillCache.vertical, mSkillCache.horizontal, 0f);
            transform.rotation = rot;
            pos = mLookAt - rot * Vector3.forward * mSkillCache.distance;
            mCamera.fieldOfView = mSkillCache.fieldOfView;
            if (mSkillTime >= mSkillCamera.duration)
            {
                mSkillCamera = null;
                transform.rotation = mBaseRotation;
                mCamera.fieldOfView = mBaseFov;
            }
        }

        if (mShakeLeft > 0f)
        {
            if (mShakeDelay > 0f)
            {
                mShakeDelay -= Time.deltaTime;
            }
            else
            {
                mShakeLeft -= Time.deltaTime;
                float size = mShakeSize * 0.1f;
                if (!mShakeAnim.EndsWith("_loop"))
                {
                    size *= Mathf.Max(mShakeLeft, 0f) / mShakeTime;
                }
                Vector2 offset = Random.insideUnitCircle * size;
                pos += new Vector3(offset.x, offset.y, 0f);
            }
        }
        transform.position = pos;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
