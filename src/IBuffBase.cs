/// <summary>
/// Base of the buffs. Init records the id, attack value, model and owner and reads the buff type
/// from the config. OnDestroy destroys the model and clears the owner and type. Subclasses keep
/// their own timers in mTimeIndex and mContinueTime. CreateBuff picks the subclass from the config
/// type, builds and attaches the model, and hands the buff to its owner or, for area buffs, to
/// FightManager.
/// </summary>
public class IBuffBase {
    protected int mId = -1;
    protected float mTimeIndex;
    protected float mContinueTime;
    private int mBuffType = -1;
    protected UnityEngine.GameObject mBuffModel;
    protected IFightModel mOwner;
    protected int mAtt;
    /// <summary>
    /// Both stay 0 unless a subclass sets them, as BuffAddSpeed, BuffAttackAdd and BuffHurtDel do.
    /// </summary>
    protected float attPer;
    protected float beattPer;

    public IBuffBase() {
    }

    public virtual void Init(int id, int att, UnityEngine.GameObject model, IFightModel owner) {
        mId = id;
        mAtt = att;
        var tmp = ConfigManager.Instance.BuffConfigClass.GetBuffData(id);
        mBuffType = tmp.type;
        mBuffModel = model;
        mOwner = owner;
    }

    public int GetId() {
        return mId;
    }

    public float GetAttPer() {
        return attPer;
    }

    public float GetBeAttPer() {
        return beattPer;
    }

    public int GetBuffType() {
        return mBuffType;
    }
    /// <summary>
    /// Returning here does not stop an override, so each subclass here repeats the pause and
    /// fight-over check itself.
    /// </summary>
    public virtual void OnUpdate() {
        if (IHelp.GetGamePause() || IHelp.GetFightOver()) {
            return;
        }
    }

    public virtual void OnDestroy() {
        mBuffType = -1;
        if (mBuffModel != null) {
            GameObjectTool.Destroy(mBuffModel);
            mBuffModel = null;
        }
        mOwner = null;
    }

    public static IBuffBase CreateBuff(int id, int att, IFightModel owner, UnityEngine.Vector3 vec) {
        var tmp = ConfigManager.Instance.BuffConfigClass.GetBuffData(id);
        // A type 1 buff is refused with null when the owner's RoleAction reports a warning, before
        // any model is made.
        if (tmp.type == 1 && owner.mController.GetComponent<RoleAction>().GetWarning()) {
            return null;
        }
        // 创建模型
        string buffModel = tmp.buffModel;
        UnityEngine.GameObject m = null;
        // Without a model path no model object is made, and the buff runs with a null mBuffModel.
        if (buffModel != string.Empty) {
            string strABName = ComTool.GetABNameByPath(buffModel);
               UnityEngine.Object BuffModelObject = IResManager.Instance.GetRes(buffModel,strABName);
            m = GameObjectTool.Instantiate(BuffModelObject);
        }
        IBuffBase buff = null;
        // Type 20 is built with no owner and placed at vec in the fight container, so its config
        // needs a model path. It takes the owner's camp to choose its targets.
        if (tmp.type == BUFF_TYPE.TYPE_20) {
            buff = new BuffAreaHp();
            buff.Init(id, att, m, null);
            (buff as BuffAreaHp).SetCamp(owner.camp);

            m.transform.parent = FightManager.GetInstance().GetContainer();
            m.transform.position = vec;

            FightManager.GetInstance().AddAreaBuff(buff);
        } else {
            switch (tmp.type) {
                case BUFF_TYPE.TYPE_1:
                    buff = new BuffControl();
                    break;

                case BUFF_TYPE.TYPE_2:
                    buff = new BuffAddSpeed();
                    break;

                case BUFF_TYPE.TYPE_3:
                    buff = new BuffDelSpeed();
                    break;

                // Types 4 and 5 share one class, as do types 7 and 8.
                case BUFF_TYPE.TYPE_4:
                case BUFF_TYPE.TYPE_5:
                    buff = new BuffAttackAdd();
                    break;

                case BUFF_TYPE.TYPE_6:
                    buff = new BuffHurtDel();
                    break;

                case BUFF_TYPE.TYPE_7:
                case BUFF_TYPE.TYPE_8:
                    buff = new BuffHpChange();
                    break;

                case BUFF_TYPE.TYPE_9:
                    buff = new BuffInvincible();
                    break;
                default:
                    break;
            }

            buff.Init(id, att, m, owner);
            if (m != null) {
                //模型挂载
                m.transform.parent = owner.GetModel().transform;
                m.transform.localPosition = new UnityEngine.Vector3(0, 0, 0);
                m.transform.localRotation = UnityEngine.Quaternion.identity;
            }

            owner.AddBuff(buff);

        }


        return buff;
    }
}
