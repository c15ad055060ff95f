/*
 * Per-frame hook: callers add or remove callbacks on a multicast delegate, and each Update invokes
 * every registered callback before the base Update.
 */
using UnityEngine;

public class UserGuideMono : IMonoBase
{

    public VoidDelegate mUpdateDelegate;

    public void SetDelegate(VoidDelegate callback)
    {
        mUpdateDelegate += callback;
    }

    public void DelDelegate(VoidDelegate callback)
    {
        mUpdateDelegate -= callback;
    }

    public override void Update()
    {
        if (mUpdateDelegate != null)
        {
            mUpdateDelegate();
        }
        base.Update();
    }

}
