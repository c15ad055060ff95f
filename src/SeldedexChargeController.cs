/// <summary>
/// A lazily created shared controller for a charge window reports anchor 4, pop-up on, effect 1,
/// zero offset and the prefab path. It builds the UI on demand and stores one charge's type, id,
/// cost, cost type and pay code, plus a path, for other code to read back.
/// </summary>
public class SeldedexChargeController : IController {
    
    public SeldedexChargeController() { }

    private static SeldedexChargeController _self = null;

    /// <summary>
    /// The constructor is public, so instances made with new are separate from this shared one.
    /// </summary>
    public static SeldedexChargeController getInstance() {
        if (_self == null) {
            _self = new SeldedexChargeController();
        }
        return _self;
    }

    private string path;
    private int mHeroIndex;
    private int mChargeType;
    private int mId;
    private int mCost;
    private int mCostType;
    private string mPayCode = string.Empty;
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
        return "force/uinew/chargegift/gift2ui";
    }

    /// <summary>
    /// Skips building while the UI is open, so a second call keeps the first UISeldedexCharge.
    /// </summary>
    public void InitUI() {
        if (GetUIInited) {
            return;
        }
        var ui = new UISeldedexCharge();
        this.InitUI(ui);
    }

    public string GetPayCode() {
        return mPayCode;
    }

    public int GetChargeType() {
        return mChargeType;
    }

    public int GetId() {
        return mId;
    }

    public int GetCost() {
        return mCost;
    }

    public int GetCostType() {
        return mCostType;
    }

    /// <summary>
    /// Overwrites all five values at once; the pay code stays empty until this runs.
    /// </summary>
    public void SetChargeInfo(int chargeType, int id, int cost, int costType, string payCode) {
        mChargeType = chargeType;
        mId = id;
        mCost = cost;
        mCostType = costType;
        mPayCode = payCode;
    }

    /// <summary>
    /// The path is only stored here for later GetPath calls.
    /// </summary>
    public void SetPath(string path)
    {
        this.path = path;
    }
    public string GetPath() {
        return path;
    }
    public override void DestroyUI() {
        base.DestroyUI();
    }
}
