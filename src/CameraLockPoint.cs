/*
 * Scene component holding the two points that CameraLimitPos reads as its lock bounds.
 */
using UnityEngine;


public class CameraLockPoint : MonoBehaviour
{
    // 锁定处理镜头位置
    public Vector3 LockPointLeft;

    //释放镜头位置
    public Vector3 LockPointRight;
}
