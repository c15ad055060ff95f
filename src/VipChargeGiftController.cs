/// <summary>
/// A shared controller for a gift window reports its layout and prefab path, builds the UI through
/// InitUi, and keeps an isOpenSign flag for other code.
/// </summary>
public class VipChargeGiftController : IController {
    private VipChargeGiftController() { }

    private static VipChargeGiftController _self = null;

    public static VipChargeGiftController GetInstance() {
        if (_self == null) {
            _self = new VipChargeGiftController();
        }
        return _self;
    }

    private bool m_IsOpenSign;

    private UIVipChargeGift mUI;

    public override int GetAnchor() {
        return 4;
    }

    public override bool GetPop() {
        return true;
    }

    public override int GetPopEffect() {
        return 1;
    }
    
    public override UnityEngine.Vector3 GetOffset() {
        return UnityEngine.Vector3.zero;
    }

    public override string GetUIPath() {
        return "force/uinew/chargegift/vipchargegift";
    }

    /// <summary>
    /// An existing UI object is reused, and base InitUI is called on every call. DestroyUI drops
    /// the object, so the next call builds a new one.
    /// </summary>
    public void InitUi() {
        if (mUI == null) {
            mUI = new UIVipChargeGift();
        }
        this.InitUI(mUI);
    }

    public override void DestroyUI() {
        base.DestroyUI();
        mUI = null;
    }

    public bool isOpenSign {
        get { return m_IsOpenSign; }
        set { m_IsOpenSign = value; }
    }
}
