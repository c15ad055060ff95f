/*
 * Follow camera that puts the look-at point at the target's position raised by the height offset,
 * and the camera at a fixed translation from that point, ignoring the target's rotation.
 */
using UnityEngine;

// Follow third person camera component
public class FC2Camera : FCCamera
{
    public Vector3 translation;

    #region implemented abstract members of FCCamera

    public override void UpdatePosAndRotation(Transform target, Transform target2, bool enableClamp, ref Vector3 pos, ref Vector3 lookat)
    {
        Vector3 lastTargetPos = lookat;

        // Align clamp基准点在角色根节点
        lookat = target.position + Vector3.up * heightOffset;
        if (enableClamp == true)
        {
            Vector3 targetMove = lookat - lastTargetPos;
            float moveDist = targetMove.magnitude;
            if (moveDist > Mathf.Epsilon)
            {
                // The inherited speed curve caps each step: if the target moved 2 and the curve
                // gives 0.5, the look-at point moves 0.5 toward it.
                moveDist = Mathf.Min(this._targetSpeedCurve.Evaluate(moveDist), moveDist);
                lookat = lastTargetPos + targetMove.normalized * moveDist;
            }
        }

        pos = lookat + translation;
    }

    #endregion
}
