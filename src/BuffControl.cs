/*
 * Halts its owner for a configured number of seconds. Init stops the owner's command and disables
 * its nav mesh. On expiry the buff clears the command if the controller is in state 102, then
 * removes itself.
 */
using System.Globalization;
public class BuffControl : IBuffBase {

    public BuffControl() {
    }

    public override void Init(int id, int att, UnityEngine.GameObject model, IFightModel owner) {
        base.Init(id, att, model, owner);
        if (mOwner != null && mOwner.mController != null) {
            mOwner.mController.SetCommandStop();
            mOwner.mController.SetNaveMeshDisable();
        }
        BuffData data = ConfigManager.Instance.BuffConfigClass.GetBuffData(mId);
        string param = data.param;

        // The whole param is one duration in seconds; extra commas make the parse throw.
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
            if (mOwner.mController != null && mOwner.mController.GetState() == 102) {
                mOwner.mController.SetCommandNone();
            }
            mOwner.RemoveBuff(this);
        }
    }

    public override void OnDestroy() {
        base.OnDestroy();
    }
}
