/*
 * Top resource bar that shows the main role's gold and diamond counts and offers a back button
 * plus shop shortcuts. OnInit finds the child objects, binds the clicks and an
 * Event_MainPropertyChange listener, then fills the labels. Each such event re-reads both values.
 * Subclasses can hide or show the bar items and override closing, and SetTopClose decides whether
 * the default back click closes this UI.
 */
using UnityEngine;

public class UITop : UIBase
{

    protected GameObject mBtnClose;
    private UILabel mLabelGold;
    private GameObject mBtnAddGold;

    private UILabel mLabelDiamond;
    private GameObject mBtnAddDiamond;

    private GameObject mBtnSetting;

    protected UISprite mTitleLabel;

    private GameObject mGoldTrans;
    private GameObject mDiamondTrans;
    private GameObject mTitleTrans;
    
    /// <summary>
    /// True by default; when false the back button click does nothing unless a subclass overrides
    /// OnClickClose.
    /// </summary>
    private bool mTopClose;
    
    public UITop()
    {
        mTopClose = true;
    }
    public void SetTopClose(bool close)
    {
        mTopClose = close;
    }

    public override void OnInit()
    {
        base.OnInit();

        mBtnClose = transform.FindChild("content/RT/item_back/pic").gameObject;

        mGoldTrans = transform.FindChild("content/RT/item_gold").gameObject;
        mDiamondTrans = transform.FindChild("content/RT/item_diamond").gameObject;

        mLabelGold = transform.FindChild("content/RT/item_gold/num").GetComponent<UILabel>();
        mLabelDiamond = transform.FindChild("content/RT/item_diamond/num").GetComponent<UILabel>();

        mBtnAddDiamond = transform.FindChild("content/RT/item_diamond/btn").gameObject;
        mBtnAddGold = transform.FindChild("content/RT/item_gold/btn").gameObject;

        mTitleTrans = transform.FindChild("content/RT/item_back").gameObject;
        RisEventListener();
        InitInfo();
    }

    private void RisEventListener()
    {
        UIEventListener.Get(mBtnClose).onClick = OnClickClose;
        UIEventListener.Get(mBtnAddGold).onClick = OnClickAddCoin;
        // The diamond add button calls OnClickAddGold, which opens the diamond shop.
        UIEventListener.Get(mBtnAddDiamond).onClick = OnClickAddGold;
        // Paired with the removal in RemoveListener so the dispatcher stops calling GetCoin after
        // Destroy.
        IClientEventManager.ClientDispatcher.AddEventListener("Event_MainPropertyChange", GetCoin);
    }

    private void RemoveListener()
    {
        UIEventListener.Get(mBtnClose).onClick = null;
        UIEventListener.Get(mBtnAddGold).onClick = null;
        UIEventListener.Get(mBtnAddDiamond).onClick = null;
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_MainPropertyChange", GetCoin);
    }

    void InitInfo()
    {
        // Both values are read fresh from the main role and formatted with IHelp.GetNumFormat; the
        // labels are written only when both were found.
        int gold = ServiceManager.ServiceScene.GetMainRole().GetGold();
        int diamond = ServiceManager.ServiceScene.GetMainRole().GetDiamond();
        if (mLabelGold != null && mLabelDiamond !=null)
        {
            mLabelGold.text = IHelp.GetNumFormat(gold);
            mLabelDiamond.text = IHelp.GetNumFormat(diamond);
        }
    }
    /// <summary>
    /// Hides and shows the same three items: the gold block, the diamond block and the back/title
    /// block.
    /// </summary>
    protected void HideContent()
    {
        mGoldTrans.SetActive(false);
        mDiamondTrans.SetActive(false);
        mTitleTrans.SetActive(false);
    }
    protected void ShowContent()
    {
        mGoldTrans.SetActive(true);
        mDiamondTrans.SetActive(true);
        mTitleTrans.SetActive(true);
    }
    private void OnClickAddCoin(GameObject go)
    {
        GoldShopController.getInstance().InitUi();
    }
    private void OnClickAddGold(GameObject go)
    {
        DiamondShopController.getInstance().InitUi();
    }

    //请求返回的时候回调
    private void GetCoin(object arg)
    {
        InitInfo();
    }

    protected virtual void OnClickClose(GameObject go)
    {
        // Closes by this UI's own UIPath, unlike the tips popups, which close a fixed path.
        if (mTopClose)
        {
            UIManager.CloseUI(UIPath);
        }
    }
  
    /// <summary>
    /// Listeners are removed first, while the button fields still reference their objects.
    /// </summary>
    public override void Destroy()
    {
        RemoveListener();
        mBtnClose = null;
        mLabelGold = null;
        mBtnAddGold = null;
        mLabelDiamond = null;
        mBtnAddDiamond = null;
        mBtnSetting = null;
        base.Destroy();
    }
}
