/*
 * Stays on its owner for a configured number of seconds and then removes itself. It stores nothing
 * besides its duration and changes nothing on the owner itself.
 */
using System.Globalization;
public class BuffInvincible : IBuffBase {

    public BuffInvincible() {
    }

    public override void Init(int id, int att, UnityEngine.GameObject model, IFightModel owner) {
        base.Init(id, att, model, owner);
        BuffData data = ConfigManager.Instance.BuffConfigClass.GetBuffData(mId);
        string param = data.param;
        // The whole param is one duration in seconds.
        mContinueTime = float.Parse(param, CultureInfo.InvariantCulture);
    }

    public override void OnUpdate() {
        base.OnUpdate();
        if (IHelp.GetGamePause() || IHelp.GetFightOver()) {
            return;
        }
        mTimeIndex += UnityEngine.Time.deltaTime;
        if (mTimeIndex >= mContinueTime
        && mOwner != null) {
            mOwner.RemoveBuff(this);
        }
    }

    public override void OnDestroy() {
        base.OnDestroy();
    }
}
