/*
 * Speeds up its owner for a configured time and also carries attack and damage-taken percentages
 * for other code to read through the base getters. Init applies the speed at once. When time runs
 * out, OnUpdate restores normal speed and removes the buff from its owner.
 */
using System.Globalization;
public class BuffAddSpeed : IBuffBase {

    public BuffAddSpeed() {
    }

    private float mBeAttackPer;
    private float mRunSpeed = 1.0f;
    private float mAttackPer = 1.0f;
    public override void Init(int id, int att, UnityEngine.GameObject model, IFightModel owner) {
        base.Init(id, att, model, owner);
        BuffData data = ConfigManager.Instance.BuffConfigClass.GetBuffData(mId);
        string param = data.param;
        // The config param holds four comma-separated numbers: run speed, attack percent, duration
        // in seconds and damage-taken percent. Fewer fields throw when indexed.
        mRunSpeed = float.Parse(param.Split(',')[0], CultureInfo.InvariantCulture);
        mAttackPer = float.Parse(param.Split(',')[1], CultureInfo.InvariantCulture);
        this.attPer = this.mAttackPer;
        mContinueTime = float.Parse(param.Split(',')[2], CultureInfo.InvariantCulture);
        mBeAttackPer = float.Parse(param.Split(',')[3], CultureInfo.InvariantCulture);
        this.beattPer = this.mBeAttackPer;
        if (owner != null && owner.mController != null) {
            owner.mController.ChangeSpeed(mRunSpeed, 1.0f);
        }
    }

    /// <summary>
    /// Restarts the countdown with a new duration without applying the speed again.
    /// </summary>
    public void SetContinueTime(float ctime) {
        mContinueTime = ctime;
        mTimeIndex = 0.0f;
    }

    public override void OnUpdate() {
        base.OnUpdate();
        if (IHelp.GetGamePause() || IHelp.GetFightOver()) {
            return;
        }
        mTimeIndex += UnityEngine.Time.deltaTime;
        if (mTimeIndex >= mContinueTime
        && mOwner != null) {
            if(mOwner.mController != null) {
                mOwner.mController.ChangeSpeed(1.0f, 1.0f);
            }
            mOwner.RemoveBuff(this);
        }
    }

    public override void OnDestroy() {
        base.OnDestroy();
    }
}
