/// <summary>
/// A shared controller for the VIP window reports its layout and prefab path and builds the UI once
/// per opening. It forwards effects to that UI and keeps a queue of ids plus a few values set by
/// other code.
/// </summary>
public class VipController : IController { 
    private VipController() {
        mListId = new System.Collections.Generic.List<int>();
    }

    private static VipController _self = null;

    public static VipController getInstance() {
        if (_self == null) {
            _self = new VipController();
        }
        return _self;
    }
    /// <summary>
    /// Used as a first-in, first-out queue: Setliatid appends and Getid takes from the front.
    /// </summary>
    public System.Collections.Generic.List<int> mListId;
    private int mid;
    public int VipPos;
    public int sortOeder;
    public override int GetAnchor() {
        return 4;
    }
    public override bool GetPop() {
        return true;
    }
    public override int GetPopEffect() {
        return 0;
    }
    public override UnityEngine.Vector3 GetOffset() {
        return UnityEngine.Vector3.zero;
    }
    public override string GetUIPath() {
        return "force/ui/vipui/vipui";
    }
    private bool mTryBaby;
    private UIVip mUI;
    public void InitUI() {
        if (GetUIInited) {
            return;
        }
        mUI = new UIVip();
        this.InitUI(mUI);
    }
    /// <summary>
    /// 点击domirecommend,store存储vip&lt;lv&gt;和vip&lt;lv&gt;store的id,传递到vip界面
    /// </summary>
    public void Setliatid(int id) {
        mListId.Add(id);
    }
    /// <summary>
    /// 根据Vip的ID获取相关武将的ID
    /// </summary>
    public int Getid() {
        // After ids 7 and 9 are queued, calls return 7, then 9, then 9 again, since an empty queue
        // returns the last id taken (0 before any).
        if (mListId.Count > 0) {
            mid = mListId[0];
            mListId.RemoveAt(0);
            return mid;
        }
        return mid;
    }

    /// <summary>
    /// Returns the live list, so changes made by callers affect the queue.
    /// </summary>
    public System.Collections.Generic.List<int> GetListid() {
        return mListId;
    }
    public void ShowVipEffect(AsynTexture texture, string name) {
        // Effects requested before InitUI has built the UI are dropped.
        if (mUI != null) {
            mUI.ShowEffect(texture, name);
        }
    }

    public void SetTryBaby(bool b) {
        mTryBaby = b;
    }

    public bool GetTryBaby() {
        return mTryBaby;
    }

    public void SetSortOeder(int _num)
    {
        this.sortOeder = _num;
    }

    public int GetSortOeder()
    {
        return this.sortOeder;
    }
    public void SetVipPos(int _pos)
    {
        this.VipPos = _pos;
    }
    
    public int GetVipPos()
    {
        return this.VipPos;
    }
    public override void DestroyUI() {
        base.DestroyUI();
        mTryBaby = false;

        UnityEngine.Debug.LogError("destroyui");
    }
}
