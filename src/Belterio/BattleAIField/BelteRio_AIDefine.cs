using UnityEngine;

namespace Belterio.BattleAIField
{
    /// <summary>
    /// AI识别者
    /// </summary>
    public interface AIRecognizeLevel
    {
        /// <summary>
        /// Every member returns void: each reports a state change and gives the caller nothing
        /// back.
        /// </summary>
        void Init(AIBehaviorContrller mgr);

        //通知AI，自己进入闲置状态
        void AIIdle();

        //通知AI，自己进入包围状态
        void AISurround();

        //通知AI，自己进入攻击状态
        void AIAttack();

        //通知AI，自己进入离开状态
        void AILeave();

        //通知AI，自己进入锁定敌人状态
        void AISeeKEnemy();

        //通知AI，自己进入跟随状态
        void AIFollowRole();

        void Destroy();
    }

    /// <summary>
    /// 状态
    /// </summary>
    public interface IState
    {
        void OnInit();//初始化

        /// <summary>
        /// delta is passed on every update call; OnInit, OnExit and OnDestroy take no arguments.
        /// </summary>
        void OnUpdate(float delta);//状态时调用

        void OnExit(); //　结束调用

        void OnDestroy();
    }

    /// <summary>
    ///  行为
    /// </summary>
    public interface IAction
    {
        void OnBehavior(float delta);
        void OnDestroy();
    }

    /// <summary>
    ///  搜索队友
    /// </summary>
    public interface ISeekMode
    {
        /// <summary>
        /// OnSeek returns nothing, so the counts are read only through these two getters.
        /// </summary>
        int GetTargetNums();

        int GetParnterNums();

        void OnSeek(float delta);//搜索队友 ,目标数量

        void OnDestroy();
    }

    /// <summary>
    ///  条件类型
    /// </summary>
    public enum HpConditionType
    {
        /// <summary>
        /// Values start at 1, so default(HpConditionType) is 0 and names neither condition.
        /// </summary>
        HpLess = 1,//低于何值进入新状态

        HpHigher = 2, //高于何值进入新状态

    }
}
