/*
 * Changes the hp of each target on one side that stands within a radius of the buff's model, once
 * a second, until its duration ends. No fight model owns it. CreateBuff places its model in the
 * fight container and registers it with FightManager, which is also asked to remove it on expiry.
 */
using System.Globalization;
public class BuffAreaHp : IBuffBase {
    public BuffAreaHp() {
    }

    private int mHp;
    private float mArea;
    private float mIndex;
    private int mCamp;
    private float mPer;

    /// <summary>
    /// The owner passed in is ignored and null goes to the base, so mOwner stays null and SetCamp
    /// chooses the targets instead.
    /// </summary>
    public override void Init(int id, int att, UnityEngine.GameObject model, IFightModel owner) {
        base.Init(id, att, model, null);
        BuffData data = ConfigManager.Instance.BuffConfigClass.GetBuffData(mId);
        string param = data.param;

        mPer = float.Parse(param.Split(',')[0], CultureInfo.InvariantCulture);
        // The amount is floor(percent × attack) plus a flat integer. For example, param
        // "0.5,10,3,8" with attack 101 gives floor(50.5) + 10 = 60, a radius of 3 and 8 seconds.
        mHp = UnityEngine.Mathf.FloorToInt(mPer * mAtt) + int.Parse(param.Split(',')[1]);
        mArea = float.Parse(param.Split(',')[2], CultureInfo.InvariantCulture);
        mContinueTime = float.Parse(param.Split(',')[3], CultureInfo.InvariantCulture);
        mIndex = 0.0f;
    }

    public void SetCamp(int camp) {
        mCamp = camp;
    }

    public override void OnUpdate() {
        base.OnUpdate();
        if (IHelp.GetGamePause() || IHelp.GetFightOver()) {
            return;
        }
        mTimeIndex += UnityEngine.Time.deltaTime;
        mIndex += UnityEngine.Time.deltaTime;
        // A tick fires once the counter passes one second, and the counter restarts from zero,
        // dropping any overshoot.
        if (mIndex > 1.0f) {
            mIndex = 0.0f;
            ChangeHp();
        }
        if (mTimeIndex >= mContinueTime) {
            FightManager.GetInstance().RemoveAreaBuff(this);
           
        }
    }

    private void ChangeHp() {
        // Camp 0 hits the enemy models and camp 1 hits the main role and the baby; any other camp
        // affects nobody.
        if (mCamp == 0) {
            System.Collections.Generic.List<IFightModel> tmp = FightManager.GetInstance().GetEnemyModels();
            for (int i = 0; i < tmp.Count; i++) {
                if (tmp[i] == null || tmp[i].mModel == null) {
                    continue;
                }
                if (UnityEngine.Vector3.Distance(tmp[i].mModel.transform.position, mBuffModel.transform.position) <= mArea) {
                    tmp[i].BuffChangeHp(mHp);
                }
            }
        } else if (mCamp == 1) {
            IFightModel mroruleModel = FightManager.GetInstance().GetMainRole();
            IFightModel mbabyModel = FightManager.GetInstance().GetBaby();
            // Without a main role model, the baby is skipped too.
            if (mroruleModel == null || mroruleModel.GetModel() == null) {
                return;
            }
            // 主角
            if (mroruleModel != null) {
                float dis = UnityEngine.Vector3.Distance(mroruleModel.GetModel().transform.position, mBuffModel.transform.position);
                if (dis <= mArea) {
                    mroruleModel.BuffChangeHp(mHp);
                }
            }
            // 宝宝
            if (mbabyModel != null && mbabyModel.GetModel() != null) {
                float dis = UnityEngine.Vector3.Distance(mbabyModel.GetModel().transform.position, mBuffModel.transform.position);
                if (dis <= mArea) {
                    mbabyModel.BuffChangeHp(mHp);
                }
            }
        }
    }

    public override void OnDestroy() {
        base.OnDestroy();
    }
}
