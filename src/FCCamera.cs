using UnityEngine;

/// <summary>
/// Base of the follow modes that CameraController drives (FC2Camera). A mode fills in the camera
/// position and the look-at point for the target. heightOffset lifts the look-at point above the
/// target's root; _targetSpeedCurve maps how far the target moved since the last call to how far
/// the look-at point may follow (used when clamping is on).
/// </summary>
public abstract class FCCamera : MonoBehaviour
{
    public float heightOffset;
    public AnimationCurve _targetSpeedCurve;

    public abstract void UpdatePosAndRotation(Transform target, Transform target2, bool enableClamp, ref Vector3 pos, ref Vector3 lookat);
}
