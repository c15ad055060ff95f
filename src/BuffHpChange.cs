/*
 * Applies a fixed hp change to its owner once a second for a configured duration, then removes
 * itself. Buff types 7 and 8 both use it.
 */
using System.Globalization;
public class BuffHpChange : IBuffBase {

    public BuffHpChange() {
    }

    private float mHpPer;
    private int mHpBase;
    private float mIndex;
    private int mChangeHp;
    private int mAttack;
    public override void Init(int id, int att, UnityEngine.GameObject model, IFightModel owner) {
        base.Init(id, att, model, owner);
        BuffData data = ConfigManager.Instance.BuffConfigClass.GetBuffData(mId);
        string param = data.param;

        string[] arr = param.Split(',');
        mHpPer = float.Parse(arr[0], CultureInfo.InvariantCulture);
        mHpBase = int.Parse(arr[1]);
        mContinueTime = float.Parse(arr[2], CultureInfo.InvariantCulture);
        mIndex = 0.0f;

        // The amount is floored once, here. Attack 200 with param "0.1,5,6" gives floor(200 × 0.1
        // + 5) = 25 per tick for six seconds.
        mChangeHp = UnityEngine.Mathf.FloorToInt(att * mHpPer + mHpBase);
    }

    public override void OnUpdate() {
        base.OnUpdate();
        if (IHelp.GetGamePause() || IHelp.GetFightOver()) {
            return;
        }
        // The tick is checked before expiry, so a tick that lands on the last frame is still
        // applied.
        mIndex += UnityEngine.Time.deltaTime;
        if (mIndex > 1.0f) {
            if (mOwner != null) {
                mOwner.BuffChangeHp(mChangeHp);
            }
            mIndex = 0.0f;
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
