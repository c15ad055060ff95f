/*
 * Finds which roles an attack hits and applies the hit reaction to the role this component sits
 * on. ReleaseDamageList picks targets by side and filters them through DamageAction and
 * InAttackRange. Each hit id is reported with the hit type through the callback from
 * SetDamageCallBack, so that callback must be set first. SetDamageAction is the receiving side: it
 * turns a fly mode into a role command, then pushes the role back with a tween. A separate id list
 * is filled from trigger events via Push and Pull.
 */
using UnityEngine;
using System.Collections.Generic;

public delegate void IntIntDelegate(int a, int b);
public delegate void IntFloatFloatDelegate(int hittype, float range, float angle);

public class DamageController : MonoBehaviour {

    private IntIntDelegate mDamageCallBack;
    private VoidDelegate mDamageDieCallBack;

    private RoleController mRoleController;

    //伤害列表
    private List<int> mDamageList;
    /// <summary>
    /// Hit count from the last ReleaseDamageList. It is reset and incremented only for role types 0
    /// and 3.
    /// </summary>
    private int mAttackNum;
    private int mRoleType = 1;
    public DamageController(){}
    public void SetRoleType(int type) {
        mRoleType = type;
    }

    public void SetDamageCallBack(IntIntDelegate callBack,VoidDelegate callBack1)
    {
        mDamageCallBack = callBack;
        mDamageDieCallBack = callBack1;
    }

    public int GetAttackNum() {
        return mAttackNum;
    }

    //计算待攻击列表
    public void ReleaseDamageList(int type, float range, float angle) {
        // Types 0 and 3 test every enemy from RoleManager. Any other type tests only the current
        // main role and the baby, each only when not null.
        if (mRoleType == 0 || mRoleType == 3)
        {
            List<RoleController> enemyList = RoleManager.Instance.GetEnemys();
            mAttackNum = 0;
            //逐个计算范围
            if (enemyList != null && enemyList.Count > 0) {
                for (int i = 0; i < enemyList.Count; i++) {
                    DamageAction(enemyList[i],type,range,angle);
                }
            }
        }
        else {
            RoleController mainRole = RoleManager.Instance.GetCurrentMainRole();
            RoleController baby = RoleManager.Instance.GetBaby();
            if (mainRole != null) {
                DamageAction(mainRole, type, range, angle);
            }
            if (baby != null) {
                DamageAction(baby, type, range, angle);
            }
        }
    }

    /// <summary>
    /// Skips dead or inactive roles. The callback is invoked without a null check, so
    /// SetDamageCallBack must run before any release.
    /// </summary>
    private void DamageAction(RoleController role,int hittype, float range, float angle) {
        if (role.GetState() != RoleState.DIE && 
            role.gameObject.activeSelf && 
            InAttackRange(range, angle, transform, role.transform)) {
            mDamageCallBack(role.GetComponent<RoleController>().GetId(), hittype);
            if (mRoleType == 0 || mRoleType == 3)
                mAttackNum++;
        }
    }

    /// <summary>
    /// x is the world x offset multiplied by the owner's forward x, so it is positive in front when
    /// facing +x; z is the raw world z offset. The target must lie within 2.5 in z. Angle 0 accepts
    /// x from -1 up to range when range is at least 1. Angle 180 accepts -range &lt; x &lt;= range.
    /// Any other angle never hits. E.g. range 2, offset (1.5, 0, 3), forward x 1: x passes, z 3
    /// fails, result false.
    /// </summary>
    private bool InAttackRange(float range, float angle, Transform owner, Transform target) {
        bool isInRange = false;
        bool isInAngle = false;
        bool isInHight = false;
        if (owner == null || target == null)
            return false;
        Vector3 diff = new Vector3((target.position - owner.position).x * owner.forward.x, 0, (target.position - owner.position).z);

        if (Mathf.Abs(diff.z) <= 2.5f)
            isInHight = true;
      
        if (angle == 0)
        {
            if (diff.x >= -1 && Mathf.Abs(diff.x) <= range)
            {
                isInAngle = true;
            }
        }
        else if (angle == 180)
        {
            if (diff.x <= range && diff.x > -range)
                isInAngle = true;
        }

        if (isInAngle && isInHight)
            isInRange = true;
        return isInRange;
    }

    public void Clear()
    {
        mDamageList.Clear();
    }

    public List<int> GetDamageList()
    {
        return mDamageList;
    }

    //动态加入攻击列表
    public void Push(int id)
    {
        if (!mDamageList.Contains(id))
        {
            mDamageList.Add(id);
        }
    }

    public void Pull(int id)
    {
        if (mDamageList.Contains(id))
        {
            mDamageList.Remove(id);
        }
    }

    public void SetDamageDie()
    {
        if (mDamageDieCallBack != null)
        {
            mDamageDieCallBack.Invoke();
        }
    }

    /// <summary>
    /// For role type 2, an active warning makes the role ignore the hit entirely, and GetYZ true
    /// forces a plain Hit with no push. Otherwise Hit, HitBack and HitFly map to the Hit, HitFront
    /// and HitFly commands. None or any other value sends no command but still runs PlayBeAttack.
    /// </summary>
    public void SetDamageAction(Vector3 attVec,AttackFlyData data)
    {
        if (mRoleType == 2)
        {
            if (transform.GetComponent<RoleAction>().GetWarning())
            {
                return;
            }

            if (mRoleController.GetYZ())
            {
                mRoleController.SendCommand(ActionConst.Hit);
                return;
            }
        }

        if (data.flymode == AttackFlyData.FlyMode_None) { }
        else if(data.flymode == AttackFlyData.FlyMode_Hit)
        {
            mRoleController.SendCommand(ActionConst.Hit);
        }
        else if(data.flymode == AttackFlyData.FlyMode_HitBack)
        {
            mRoleController.SendCommand(ActionConst.HitFront);
        }
        else if(data.flymode == AttackFlyData.FlyMode_HitFly)
        {
            mRoleController.SendCommand(ActionConst.HitFly);
        }

        PlayBeAttack(attVec, data);
    }

    /// <summary>
    /// Turns toward attVec when it is non-zero. It then tweens the role data.distance backward
    /// along its own forward, clamped by CheckRoleBoard, over data.time seconds; e.g. code 2 moves
    /// it 0.8 units in 0.2 s.
    /// </summary>
    private void PlayBeAttack(Vector3 attVec, AttackFlyData data)
    {
        if (attVec != Vector3.zero) {
            GetComponent<RoleController>().LookAtEnemy(attVec);
        }

        if (data.movetype == 0 || data.distance == 0 || data.time == 0)
            return;

        Vector3 newPos = transform.position - data.distance*transform.forward;
        newPos = mRoleController.CheckRoleBoard(newPos);

        iTween.EaseType tween = ActionHelp.GetCommonTween(data.movetype);

        iTween.MoveTo(gameObject, iTween.Hash("time", data.time, "position", newPos, "easeType", tween));
    }

    /// <summary>
    /// Creates the id list and caches the role controller, so Clear, Push, Pull and SetDamageAction
    /// depend on this having run.
    /// </summary>
    void Awake()
    {
        mDamageList = new List<int>();
        mRoleController = GetComponent<RoleController>();
    }
    
    void Update()
    {
        
    }

    void OnDestroy()
    {
        mDamageCallBack = null;
        mDamageDieCallBack = null;
        mRoleController = null;
    }
}
