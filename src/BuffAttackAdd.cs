/*
 * Holds an attack percentage, read through GetAttPer, for a configured time, then removes itself
 * from its owner. It applies nothing to the owner directly.
 */
using System.Globalization;
public class BuffAttackAdd : IBuffBase {

    public BuffAttackAdd() {
    }

    public override void Init(int id, int att, UnityEngine.GameObject model, IFightModel owner) {
        base.Init(id, att, model, owner);
        BuffData data = ConfigManager.Instance.BuffConfigClass.GetBuffData(mId);
        string param = data.param;

        // Param is "percent,duration"; for example, "0.2,5" gives a percent of 0.2 for five
        // seconds.
        string[] arr = param.Split(',');
        this.attPer = float.Parse(arr[0], CultureInfo.InvariantCulture);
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
