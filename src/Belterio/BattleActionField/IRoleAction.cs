using UnityEngine;
namespace Belterio.BattleActionField
{
    /// <summary>
    /// 动作
    /// </summary>
    public interface IRoleAction 
    {
        void OnEnter(); //进入

        void OnExit();  //结束

        /// <summary>
        /// OnPause and OnResume have no IAction counterpart; IAction exposes only OnBehavior and
        /// OnDestroy.
        /// </summary>
        void OnPause();
        void OnResume();
        void OnBehavior(float delta);//行为

        void OnDestroy();
    }
}
