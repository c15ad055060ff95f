/*
 * Forwards each Unity Update to the fight mode's OnUpdate after the base update, once Init has
 * supplied the mode.
 */
using UnityEngine;

public class FightMono : IMonoBase {

    private IFightMode mFightMode;

    public void Init(IFightMode mode)
    {
        mFightMode = mode;
    }

    public override void Update ()
    {
        base.Update();
        if (mFightMode != null)
        {
            mFightMode.OnUpdate();
        }
    }

    public override void OnDestroy ()
    {
        base.OnDestroy();
        mFightMode = null;
    }
}
