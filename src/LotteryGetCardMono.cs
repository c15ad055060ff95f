/*
 * Keeps one multicast callback that others can add to and remove from, and calls it on every
 * Update before the base update runs.
 */
using System;

public class LotteryGetCardMono : IMonoBase
{
    public VoidDelegate mUpdateDelegate = null;

    public LotteryGetCardMono()
    {
    }

    // Methods
    public void SetDelegate(VoidDelegate callback)
    {
        this.mUpdateDelegate = (VoidDelegate) Delegate.Combine(this.mUpdateDelegate, callback);
    }

    public void DelDelegate(VoidDelegate callback)
    {
        this.mUpdateDelegate = (VoidDelegate) Delegate.Remove(this.mUpdateDelegate, callback);
    }

    public override void Update()
    {
        // Delegate.Remove returns null once the last callback is gone, so this check skips the
        // call when nothing is subscribed.
        if (this.mUpdateDelegate != null)
        {
            this.mUpdateDelegate();
        }
        base.Update();
    }
}
