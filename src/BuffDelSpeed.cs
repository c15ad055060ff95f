/*
 * Changes its owner's run and attack speed for a configured time, then sets both back to 1.0 and
 * removes itself from its owner.
 */
using System.Globalization;
public class BuffDelSpeed : IBuffBase {

    public BuffDelSpeed() {
    }

    private float mRunSpeed = 1.0f;
    private float mAttackSpeed = 1.0f;
    public override void Init(int id, int att, UnityEngine.GameObject model, IFightModel owner) {
        base.Init(id, att, model, owner);
        BuffData data = ConfigManager.Instance.BuffConfigClass.GetBuffData(mId);
        string param = data.param;
        // Param is "run,attack,duration"; for example, "0.5,0.8,3" passes 0.5 and 0.8 to
        // ChangeSpeed for three seconds.
        mRunSpeed = float.Parse(param.Split(',')[0], CultureInfo.InvariantCulture);
        mAttackSpeed = float.Parse(param.Split(',')[1], CultureInfo.InvariantCulture);
        mContinueTime = float.Parse(param.Split(',')[2], CultureInfo.InvariantCulture);

        if (owner != null && owner.mController != null) {
            owner.mController.ChangeSpeed(mRunSpeed, mAttackSpeed);
        }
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
                // Both speeds go back to 1.0, not to whatever values were set before this buff.
                mOwner.mController.ChangeSpeed(1.0f, 1.0f);
            }
            mOwner.RemoveBuff(this);
        }
    }

    public override void OnDestroy() {
        base.OnDestroy();
    }
}
