/*
 * Each frame finds the nearest living enemy registered in RoleManager, locks it as Target and
 * turns the Sign object toward it. Sign is shown only while CanSeekEnemy returns true. Init must
 * supply the owner, and Sign must be assigned before the first Update, since both are read without
 * null checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyCheck : MonoBehaviour {
    public RoleController Target;
    public RoleController _owner;
    public GameObject Sign;
    /// <summary>
    /// Compared against the squared distance in CanInSight, so 30 means a radius of about 5.48
    /// units.
    /// </summary>
    public float SeekRange = 30f;

    public void Init(RoleController owner)
    {
        _owner = owner;
    }

    void Update()
    {
        CheckEnemy();
    }

    /// <summary>
    /// The z angle comes from atan(z/x) on the flattened direction, and 180 is added when x is
    /// negative so the left half-plane is covered. For example, a direction of (-1,0,0) gives
    /// atan(-0) = 0, then 180. A zero direction is skipped so the rotation is never set from an
    /// undefined angle.
    /// </summary>
    protected void UpdateSignTarget()
    {
        Vector3 tempSub = Target.transform.localPosition - _owner.transform.localPosition;
        tempSub.y = 0;
        tempSub.Normalize();
        Vector3 tempRotation = Sign.transform.rotation.eulerAngles;

        bool flip = false;
        if (tempSub.x < 0)
        {
            flip = true;
        }
        tempRotation.y = 0;
        tempRotation.z = Mathf.Atan(tempSub.z / tempSub.x) * 180.0f / Mathf.PI;
        if (flip)
        {
            tempRotation.z += 180;
        }
        if (tempSub != Vector3.zero)
        {
            Sign.transform.rotation = Quaternion.Euler(tempRotation);
        }
    }
    void CheckEnemy()
    {
        if (CanSeekEnemy())
        {
            if (!Sign.activeSelf)
            {
                Sign.SetActive(true);
            }
            UpdateSignTarget();
        }
        else
        {
            if (Sign.activeSelf)
            {
                Sign.SetActive(false);
            }
        }
    }
    private void SetTarget(RoleController _target)
    {
        Target = _target;
    }


    /// <summary>
    /// Returns false while the owner is dead, whatever the distance.
    /// </summary>
    public bool CanInSight()
    {
        bool ret = false;
        if (_owner.GetState() == ActionState.STATE_Die)
        {
            return ret;
        }
        if ((Target.transform.localPosition - _owner.transform.localPosition).sqrMagnitude < SeekRange)
        {
            ret = true;
        }
        else
        {
            ret = false;
        }
        return ret;
    }

    protected bool CanSeekEnemy()
    {
        if (Target != null)
        {
            if (Target.GetState() == ActionState.STATE_Die)
            {
                Target = null;
                return false;
            }
            // A living target already within range makes this return false, which hides Sign. A
            // dead target is dropped so that a new one can be chosen.
            if (CanInSight())
            {
                return false;
            }
        }
        List<RoleController> enemeys = RoleManager.Instance.GetEnemys();
        RoleController currentTarget = null;
        // Picks the living enemy with the smallest world-space distance; on a tie the earlier one
        // in the list is kept.
        for (int i = 0; i < enemeys.Count; ++i)
        {
            if (enemeys[i].GetState() == ActionState.STATE_Die)
                continue;
            if (currentTarget == null)
                currentTarget = enemeys[i];
            else
            {
                if (currentTarget.GetState() != ActionState.STATE_Die)
                {
                    Vector3 sub1 = enemeys[i].transform.position - _owner.transform.position;
                    Vector3 sub2 = currentTarget.transform.position - _owner.transform.position;
                    if (sub1.magnitude < sub2.magnitude)
                    {
                        currentTarget = enemeys[i];
                    }
                }
            }
        }
        //target也许是空的null,当层中没有活着的思结束这个方法
        if (currentTarget == null)
        {
            return false;
        }
        if (Target == null)
        {
            SetTarget(currentTarget);
            return true;
        }
        //锁定之前可能已经目标了
        else
        {
            //锁定最近的目标不变
            if (currentTarget == Target)
            {
                return true;
            }
            //没有锁定最近的目标，切换到目标
            else
            {
                SetTarget(currentTarget);
                return true;
            }
        }


    }
}
