/*
 * Holds camera lock bounds read from a board's CameraLockPoint and BoxCollider, and CheckLock
 * reports whether a position is held by the camera lock. Bounds made by CreatScenePos start
 * locked. Others lock the first time x reaches the check point, passing the board centre and
 * collider size to the callback.
 */
using UnityEngine;
/// <summary>
/// 镜头限制区域.
/// </summary>

public class CameraLimitPos
{
	//虚拟范围左边
	public Vector3 LockCheckPos;

    //镜头左边
	public Vector3 LockLeftPos;
    //镜头右边
	public Vector3 LockRightPos;
    
    //板块中心点
    private Vector3 BoardPos;
    //板块长宽
    private Vector3 BoardSize;

    private Vector3Delegate mCallBack;
    private bool isLock = false;

    public static CameraLimitPos CreatScenePos(Transform part) {
        CameraLimitPos pos = CreatPos(part,null);
        // Starting locked keeps CheckLock away from the branch that calls the callback, which is
        // null here.
        pos.isLock = true;
        return pos;
    }

    public static CameraLimitPos CreatPos(Transform part, Vector3Delegate callback)
    {
        CameraLimitPos pos = new CameraLimitPos();
        CameraLockPoint point = part.GetComponent<CameraLockPoint>();
        pos.LockCheckPos = point.LockPointLeft;
        pos.LockLeftPos = point.LockPointLeft;
        pos.LockRightPos = point.LockPointRight;

        BoxCollider coll = part.GetComponent<BoxCollider>();
        pos.BoardPos = part.position;
        pos.BoardSize = coll.size;

        pos.mCallBack = callback;
        return pos;
    }

	public bool CheckLock(Vector3 pos)
	{
        bool b = false;
        // Nothing in this class clears isLock once it is set, so the callback fires at most once
        // per instance.
        if (pos.x <= LockCheckPos.x && !isLock)
        {
            isLock = true;
            mCallBack(BoardPos, BoardSize);
            b = true;
        }
        else if (isLock)
        {
            //锁住了要做的事情  防止玩家穿过镜头
            if (pos.x > LockLeftPos.x || pos.x < LockRightPos.x)
            {
                b = true;
            }
        }
        return b;
	}

    private bool CheckLeftPos(Vector3 pos)
    {
        if (pos.x <= LockLeftPos.x)
        {
            return true;
        }
        return false;
    }

    private bool CheckRightPos(Vector3 pos)
    {
        if (pos.x >= LockRightPos.x)
        {
            return true;
        }
        return false;
    }

}
