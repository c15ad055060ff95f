/*
 * Drives a role's basic attack from its attack data. Init binds an AIAgent, fetches its
 * RoleController and AttackDate, and copies the name, mode and cooldown. Behavior is then called
 * repeatedly and dispatches on the attack mode. ActionState holds the shared state codes that
 * other classes compare against, such as the die state.
 */
using UnityEngine;
using LitJson;

public class ActionState
{
    public const int STATE_Error = -100;
    public const int STATE_None = -1;
    public const int STATE_Move = 100;
    public const int STATE_StopMove = 101;
    public const int STATE_Stop = 102;
    public const int STATE_Surround = 105;
    public const int STATE_RunAway = 110;
    public const int STATE_Attack = 300;
    public const int STATE_BeAttack =304;
    public const int STATE_BeAttackBack = 305;
    public const int STATE_BeAttackFly = 306;
    public const int STATE_StandUp = 307;
    public const int STATE_Skill = 400;
    public const int STATE_Waring = 401;
    public const int STATE_Die = 500;
}


public abstract class Action
{

    public abstract void Behavior();
    public virtual void Init(AIAgent owner)
    {
    }
}

public class AttackActionEx : Action
{
    public AIAgent mOwnerAI;
    RoleController mOwnerController;
    protected AttackDate mAttackData;
    //当前攻击数据相关:
    protected string mAttackName;
    protected int mAttackMode;
    protected float mAttackCd;
    float _preCd;
    /// <summary>
    /// mAttackMode, mAttackCd and _preCd are filled only by SetData, which Init calls.
    /// </summary>
    public override void Init(AIAgent owner)
    {
        mOwnerAI = owner;
        mOwnerController = mOwnerAI.GetController();
        
        mAttackData = mOwnerAI.GetAttackData();
        SetData(mAttackData);
    }

    private void SetData(AttackDate mAttackData)
    {
            mAttackName = mAttackData.AttakerName;
            mAttackMode = mAttackData.AttackMode;
            mAttackCd = mAttackData.CoolDown;
            _preCd = 0;
    }
    /// <summary>
    /// Fires on the first call after Init because _preCd starts at 0, then counts down by frame
    /// time. The firing call itself does not subtract, so with CoolDown 0.5 and 0.25 s frames, two
    /// calls count down to 0 and the third sends the next attack.
    /// </summary>
    protected void NormalAction()
    {
        if (_preCd <= 0f)
        {
            _preCd = mAttackCd;
            mOwnerController.SendCommand((int)CommandType.Attack);
        }
        else
        {
            _preCd -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Uses the same cooldown gate as NormalAction and is reached through mode 3.
    /// </summary>
    protected void OnlyAttackAction()
    {
        if (_preCd <= 0f)
        {
            _preCd = mAttackCd;
            mOwnerController.SendCommand((int)CommandType.Attack);
        }
        else
        {
            _preCd -= Time.deltaTime;
        }
    }

    protected void OnlySkillAction()
    {
    }

    protected void HitAndRunAction()
    {
    }

    /// <summary>
    /// Must follow Init, since mOwnerController and mAttackMode are set there. Modes 2 and 4 reach
    /// empty methods, and any value outside 0 to 4 does nothing.
    /// </summary>
    public override void Behavior()
    {
        if (mAttackMode ==0)
        {
            Debug.LogWarning("this"+mOwnerAI.name+"have no attackmode");
        }
        else if (mAttackMode == 1)
        {
            NormalAction();
        }
        else if (mAttackMode ==3)
        {
            OnlyAttackAction();
        }
        else if (mAttackMode == 2)
        {
            OnlySkillAction();
        }
        else if (mAttackMode == 4)
        {
            HitAndRunAction();
        }
    }
}
