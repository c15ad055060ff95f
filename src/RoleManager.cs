/*
 * Keeps the scene's registries of player-side roles and enemies and answers queries on them:
 * nearest living enemy, nearest boss, damage range and angle by role and attack type, and a
 * main-role position cached every frame. Instance is set in Awake and cleared in OnDestroy, which
 * also empties and drops both lists, so callers such as EnemyCheck depend on it only within that
 * window. Add and delete calls ignore duplicate and absent roles, only logging them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoleManager : MonoBehaviour {
    public const string TAG_ROLE = "role", TAG_NPC = "npc";//角色与敌人的GameObject.tag

    public List<RoleController> mMainRoles;
    public List<RoleController> mEnemeys;
    RoleController mMainRole;
    Vector3 mMainRolePos;

    float mDamageDistance = 4f;
    float mBossDamageDistance = 4.5f;
    float mDamageAngle = 50f;
    float mDamageAngle2 = 90f;
    float mDamageRound = 360f;
    /// <summary>
    /// Role type 2 is handled as a boss throughout this class: it selects the boss range and angle
    /// and is the only type GetNeastBoss considers.
    /// </summary>
    float mBossDamageAngle = 60f;

    public Vector3 GetMainRolePos()
    {
        return mMainRolePos;
    }

    static RoleManager _instance = null;
    public static RoleManager Instance
    {
        get
        {
            return _instance;
        }
    }

    public float GetDamageDistance(int type)
    {
        if (type == 2)
            return mBossDamageDistance;
        return mDamageDistance;
    }

    /// <summary>
    /// A boss gets 60 degrees whatever the attack type. Otherwise attack type 1 gives 50, 2 gives
    /// 90, 3 gives a full 360, and any other value falls back to 50.
    /// </summary>
    public float GetDamageAngle(int type, int attacktype)
    {
        if (type == 2)
            return mBossDamageAngle;
        if (attacktype == 1)
            return mDamageAngle;
        if (attacktype == 2)
            return mDamageAngle2;
        if (attacktype == 3)
            return mDamageRound;
        return mDamageAngle;
        
    }

    void Awake()
    {
        _instance = this;

        mMainRoles = new List<RoleController>();
        mEnemeys = new List<RoleController>();
    }

    void OnDestroy()
    {
        _instance = null;

        mMainRoles.Clear();
        mMainRoles = null;

        mEnemeys.Clear();
        mEnemeys = null;
    }

    void Start()
    {
    }

    public RoleController GetCurrentMainRole()
    {
        return mMainRole;
    }

    /// <summary>
    /// Returns the first registered main role of role type 3, or null when there is none.
    /// </summary>
    public RoleController GetBaby()
    {
        for (int i = 0; i < mMainRoles.Count; ++i)
        {
            if (mMainRoles[i].GetRoleType() == 3)
            {
                return mMainRoles[i];
            }
        }
        return null;
    }
    public void SetMainRole(RoleController mainrole)
    {
        mMainRole = mainrole;
    }

    public void AddMainRole(RoleController role)
    {

        if (!mMainRoles.Contains(role))
        {
            mMainRoles.Add(role);
        }
        else
        {
            Debug.Log("Role List Is Have Role");
        }
    }

    public void DeleteMainRole(RoleController role)
    {
        if (mMainRoles.Contains(role))
        {
            mMainRoles.Remove(role);
        }
        else
        {
            Debug.Log("Role List Have No Role");
        }
    }

    public void AddEnemyRole(RoleController role)
    {
        if (!mEnemeys.Contains(role))
        {
            mEnemeys.Add(role);
        }
        else
        {
            Debug.Log("Enemy List Is Have Role");
        }
    }

    public void DeleteEnemyRole(RoleController role)
    {
        if (mEnemeys.Contains(role))
        {
            mEnemeys.Remove(role);
        }
        else
        {
            Debug.Log("Role List Have No Role");
        }
    }

    public List<RoleController> GetEnemys()
    {
        return mEnemeys;
    }

    /// <summary>
    /// Pauses every registered enemy; ResumeEnemy reverses this by calling SetCommandResume on each
    /// one.
    /// </summary>
    public void SetEnemeyStop()
    {
        for (int i = 0; i < mEnemeys.Count; i++)
        {
            mEnemeys[i].SetCommandPause();
        }
    }

    public void ResumeEnemy()
    {
        for (int i = 0; i < mEnemeys.Count; i++)
        {
            mEnemeys[i].SetCommandResume();
        }
    }



    /// <summary>
    /// Returns the nearest living enemy to role by local-position distance, with no range limit.
    /// Returns null when role is null or no living enemy is registered.
    /// </summary>
    public RoleController GetNestEnemy(RoleController role)
    {
        RoleController ret = null;
        float mind = float.MaxValue;
        for(int i=0;i<mEnemeys.Count;i++)
        {
            if (role == null || mEnemeys[i] == null || mEnemeys[i].GetState() == ActionState.STATE_Die)
                continue;
            float distance = Vector3.Distance(role.transform.localPosition, mEnemeys[i].transform.localPosition);
            if (distance < mind)
            {
                mind = distance;
                ret = mEnemeys[i];
            }
        }
        return ret;
    }

    /// <summary>
    /// Runs the same search around the main role but capped at 15 units. For example, enemies at 8
    /// and 20 yield the one at 8, and with all enemies beyond 15 the result is null.
    /// </summary>
    public Transform GetNeastEnemy()
    {
        //主角最远距离
        float MAXDist=15f;
        float dis = 100f;
        RoleController ret = null;
        for(int i=0;i<mEnemeys.Count;i++)
        {
            if (mMainRole == null || mEnemeys[i] == null || mEnemeys[i].GetState() == ActionState.STATE_Die)
                continue;
            float distance = Vector3.Distance(mMainRole.transform.localPosition, mEnemeys[i].transform.localPosition);
            if (distance < MAXDist && distance < dis)
            {
                dis = distance;
                ret = mEnemeys[i];
            }
        }
        if (ret == null)
        {
            return null;
        }
        return ret.transform;
    }

    /// <summary>
    /// Looks only at role type 2 within 5 units of the main role, and does not check for the die
    /// state.
    /// </summary>
    Transform GetNeastBoss()
    {
        //主角最远距离
        float MAXDist = 5f;
        float dis = 100f;
        RoleController ret = null;
        for (int i = 0; i < mEnemeys.Count; i++)
        {
            if(mEnemeys[i].GetRoleType()==2)
            {
                if (mMainRole == null || mEnemeys[i] == null)
                    continue;
                float distance = Vector3.Distance(mMainRole.transform.localPosition, mEnemeys[i].transform.localPosition);
                if (distance < MAXDist && distance < dis)
                {
                    dis = distance;
                    ret = mEnemeys[i];
                }
            }
            
        }
        if (ret == null)
        {
            return null;
        }
        return ret.transform;
    }

    public bool HasBossForward(Transform main)
    {
        Transform boss=GetNeastBoss();
        if(boss==null)
        {
            return false;
        }
        // Requires the x components of the two forward vectors to have opposite signs, for example
        // 0.8 and -0.6 give -0.48. A zero on either side gives 0 and returns false; the boss must
        // then also report GetYZ or a warning.
        if(main.forward.x*boss.forward.x<0)
        {
            //以前boss目标在正前，现在变为方向背对主角(面向阻挡区域)
            if (boss.GetComponent<RoleController>().GetYZ() || boss.GetComponent<RoleAction>().GetWarning())
            {
                return true;
            }
        }
        return false;
    }

    public List<RoleController> GetMainRoles()
    {
        return mMainRoles;
    }

    /// <summary>
    /// Both delayed helpers run their coroutine on this manager, wait 5 seconds and skip objects
    /// destroyed in the meantime. If this manager's object is deactivated or destroyed first, the
    /// coroutine stops with it.
    /// </summary>
    public void DelayDestroy(GameObject go)
    {
        if(this.transform!=null)
        {
            StartCoroutine(DelayDestroyEffect(go));
        }
    }

    public void DelayAddPool(GameObject go)
    {
        if (this.transform != null)
        {
            StartCoroutine(DelayAddPoolEffect(go));
        }
    }

    IEnumerator DelayAddPoolEffect(GameObject go)
    {
        yield return new WaitForSeconds(5f);
        if (go!=null)
        {
            ObjectPool.Instance.AddPool(go);
        }
    }
    IEnumerator DelayDestroyEffect(GameObject go)
    {
        yield return new WaitForSeconds(5f);
        if (go != null)
        {
            Destroy(go);
        }
    }

    /// <summary>
    /// Caches the main role's world position each frame. When no main role is set, the last value
    /// is kept, and GetMainRolePos keeps returning it.
    /// </summary>
    void Update()
    {
        if (mMainRole != null)
        {
            mMainRolePos = mMainRole.transform.position;
        }
    }
}
