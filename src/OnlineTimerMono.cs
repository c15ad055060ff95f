/*
 * Adds up frame time and, each time a full second has built up, resets the sum and calls
 * OnlineAwardController's Timer.
 */
using UnityEngine;

/*计时器Mono,只待挂载计时器脚本*/
public class OnlineTimerMono : IMonoBase
{
    private float mIndex = 0f;

    public OnlineTimerMono()
    {
    }

    public override void Update()
    {
        base.Update();
        mIndex += Time.deltaTime;
        if (mIndex >= 1)
        {
            mIndex = 0;
            OnlineAwardController.getInstance().Timer();
        }
    }
}
