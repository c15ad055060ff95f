using UnityEngine;
using Belterio.BattleActionField;
using LitJson;

/// <summary>
/// Values follow declaration order from 0. Reordering changes what stored numbers mean.
/// </summary>
public enum AttackCallBackEventType
{
    None,
    // 攻击判定动画开始
    ATTACK_BEGIN,
    // 防守方被攻击动作开始
    BE_ATTACK_BEGIN,
    // 攻击动画阶段完成
    ATTACK_ANIMATION_COMPLETE,
}

public enum BeAttackCallBackEventType
{
    None,
    // 回到站立状态
    BACK_ATTACK,
}

public class RoleControllerMono : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    // 逻辑Tick
    void FixedUpdate()
    {
    }

    // 渲染Tick
    void Update()
    {
    }

    ///////////////// 消息回调 //////////////////////
    // 进攻方 动作播放到开始攻击时的回调

    // from animation.
    public void AttackActionCallBack(AttackCallBackEventType type)
    {
    }

    public void AttackComplete()
    {
    }

    public void AttackDamageCheck()
    {
    }

    public void AttackStand()
    {
    }

    public void DieComplete()
    {
    }

    public void BeAttackToStand(BeAttackCallBackEventType type)
    {
        
    }
}
