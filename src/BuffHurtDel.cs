/*
 * Holds a damage-taken percentage, read through GetBeAttPer, for a configured time, then removes
 * itself from its owner. It changes nothing on the owner by itself.
 */
using System.Globalization;
public class BuffHurtDel : IBuffBase {

    public BuffHurtDel() {
    }

    public override void Init(int id, int att, UnityEngine.GameObject model, IFightModel owner) {
        base.Init(id, att, model, owner);
        BuffData data = ConfigManager.Instance.BuffConfigClass.GetBuffData(mId);
        string param = data.param;

        // Param is "percent,duration"; a missing second field throws when indexed.
        string[] arr = param.Split(',');
        this.beattPer = float.Parse(arr[0], CultureInfo.InvariantCulture);
        mContinueTime = float.Parse(arr[1], CultureInfo.InvariantCulture);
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
