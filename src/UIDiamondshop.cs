/*
 * Builds and runs the diamond shop window: a horizontally scrolling row of purchasable diamond
 * packs, plus a panel showing the player's VIP rank and what the next rank costs. Init resolves
 * every child widget by path, fills the VIP panel from the main role's current rank, hooks the
 * scroll and click events, then creates one diamondshop item per configured pack under the grid.
 * UIFresh repeats the VIP panel setup when it is called with id 12. The scroll callbacks switch
 * the highlight effects on the first two grid children as the bar moves. Destroy tears down the
 * items and listeners.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UIDiamondshop : UIBase 
{
    private UIScrollView mScrollView;
    private UIScrollBar mScrollBar;
    private GameObject mBgCloseBtn;
    private GameObject mCloseBtn;
    private GameObject mVipBtn;
    private Transform mDiamondItem;
    private GameObject mDiamondli;
    private UILabel mTable;
    private UILabel mBlabel;
    private UISprite mVipL;
    private UISprite mVipRp;
    private UISprite mVipR;
    private UISprite mVipName;
    private UISprite mVipMicon;
    private UISprite mVipMoney;
    private UISprite mVipMoney2;
    /// <summary>
    /// Main role's VIP rank as read in Init or UIFresh; ranks 0 to 3 show an upgrade offer, 4 and
    /// above do not.
    /// </summary>
    private int mCurrentVip;
    /// <summary>
    /// Amount shown as the price of the next VIP rank; it is drawn with digit sprites, so it is
    /// split into tens and units below.
    /// </summary>
    private int mCurrentVipMoney;
    private List<diamondshop> mDiamondShopList;
    /// <summary>
    /// Set after the first DiamondItem call so that later calls refresh the existing items instead
    /// of building the row again.
    /// </summary>
    private bool mBDiamond = false;
    public UIDiamondshop()
    {

    }
    #region 初始化
    public override void OnInit()
    {
        base.OnInit();
        Init();
    }

    public override void UIFresh(System.Object args)
    {
        // args must be a boxed int; unboxing any other type throws InvalidCastException.
        int id = (int)args;
        // Only refresh id 12 is handled, the same value Confirm dispatches with Event_UIReFresh;
        // other ids leave the window unchanged.
        if (id == 12)
        {
            mCurrentVip = ServiceManager.ServiceScene.GetMainRole().GetVip();

            if (mCurrentVip < 4) {
                mVipRp.gameObject.SetActive(false);
                mVipR.gameObject.SetActive(false);

                // Here the shown price is the difference between the cumulative costs of the next
                // and current rank, e.g. 30 and 10 gives 20; Init instead reads GetVipUpMoney for
                // the next rank directly.
                int costNum0 = ConfigManager.Instance.VipConfigClass.GetVipUpCostMonwy(mCurrentVip);
                int costNum1 = ConfigManager.Instance.VipConfigClass.GetVipUpCostMonwy(mCurrentVip + 1);
                mCurrentVipMoney = costNum1 - costNum0;

                mVipL.spriteName = "v0" + mCurrentVip;

                mVipR.spriteName = "v0" + (mCurrentVip + 1);
                // Each of ranks 0 to 3 has its own title sprite; MakePixelPerfect resizes the
                // widget to the new sprite's native size.
                if (mCurrentVip == 0)
                {
                    mVipName.spriteName = "qingtongdoushi";
                    mVipName.GetComponent<UIWidget>().MakePixelPerfect();
                }
                else if (mCurrentVip == 1)
                {
                    mVipName.spriteName = "baiyindoushi";
                    mVipName.GetComponent<UIWidget>().MakePixelPerfect();
                }
                else if (mCurrentVip == 2)
                {
                    mVipName.spriteName = "huangjindoushi";
                    mVipName.GetComponent<UIWidget>().MakePixelPerfect();
                }
                else if (mCurrentVip == 3)
                {
                    mVipName.spriteName = "zuanshidoushi";
                    mVipName.GetComponent<UIWidget>().MakePixelPerfect();
                }

                // Two-digit prices use both digit sprites: 25 gives "v02" in mVipMoney2 and "v05"
                // in mVipMoney. A single digit such as 8 uses only mVipMoney as "v08", and the
                // currency icon moves from x -27 to -21 to stay next to it.
                if (mCurrentVipMoney.ToString().Length > 1)
                {
                    mVipMoney2.gameObject.SetActive(true);
                    mVipMicon.transform.localPosition = new Vector3(-27, 4, 0);
                    mVipMoney2.spriteName = "v0" + mCurrentVipMoney / 10;
                    mVipMoney.spriteName = "v0" + mCurrentVipMoney % 10;
                }
                else
                {
                    mVipMoney2.gameObject.SetActive(false);
                    mVipMicon.transform.localPosition = new Vector3(-21, 4, 0);
                    mVipMoney.spriteName = "v0" + mCurrentVipMoney;
                }
            }
            else {
                // At rank 4 or above there is nothing to buy: the title and price widgets are
                // hidden, the VIP button stops taking clicks, and the table shows the "viplabel2"
                // text instead.
                mVipName.gameObject.SetActive(false);
                mVipBtn.GetComponent<BoxCollider>().enabled = false;
                mVipBtn.GetComponent<UIButtonScale>().enabled = false;

                mVipL.spriteName = "v0" + mCurrentVip;

                mVipRp.gameObject.SetActive(false);
                mVipR.gameObject.SetActive(false);
                mVipMicon.gameObject.SetActive(false);
                mVipMoney.gameObject.SetActive(false);
                mVipMoney2.gameObject.SetActive(false);

                string richText = TextItemManager.getInstance().GetText("viplabel2");
                mTable.text = richText;
            }
        }
    }

    void Init()
    {
        mScrollView = transform.FindChild("content/CC/content/ItemList").GetComponent<UIScrollView>();
        // The scroll view's panel gets this window's sort order so the item list draws with the
        // window.
        base.SetSortOrder(mScrollView.panel);
        mScrollBar = transform.FindChild("content/CC/content/dropdown").GetComponent<UIScrollBar>();
        // The bar starts at 0, the range where ScrollBarValue keeps both highlight effects
        // visible.
        mScrollBar.value = 0;
        mBgCloseBtn = transform.FindChild("bg").gameObject;
        mCloseBtn = transform.FindChild("content/CC/content/btn/closebtn").gameObject;
        mVipBtn = transform.FindChild("content/CC/content/btn/vipbtn").gameObject;
        mDiamondItem = transform.FindChild("content/CC/content/ItemList/uiGrid");
        mDiamondli = transform.FindChild("content/CC/content/one").gameObject;

        mVipL = mVipBtn.transform.FindChild("vipnum").GetComponent<UISprite>();

        mTable = transform.FindChild("content/CC/content/tbg/table").GetComponent<UILabel>();
        mBlabel = transform.FindChild("content/CC/content/tbg/blabel").GetComponent<UILabel>();
        mVipRp = transform.FindChild("content/CC/content/tbg/table/vipicon").GetComponent<UISprite>();
        mVipR = transform.FindChild("content/CC/content/tbg/table/vipnum").GetComponent<UISprite>();
        mVipName = transform.FindChild("content/CC/content/tbg/table/name").GetComponent<UISprite>();
        mVipMicon = transform.FindChild("content/CC/content/tbg/table/icon").GetComponent<UISprite>();
        mVipMoney = transform.FindChild("content/CC/content/tbg/table/num").GetComponent<UISprite>();
        mVipMoney2 = transform.FindChild("content/CC/content/tbg/table/num1").GetComponent<UISprite>();


        // Vip数据
        mCurrentVip = ServiceManager.ServiceScene.GetMainRole().GetVip();
        mVipL.spriteName = "v0" + mCurrentVip;
        // Default texts are set first; the rank 4 and above branch below replaces the table text.
        string richText = TextItemManager.getInstance().GetText("diamondshoplabel3");
        mTable.text = richText;
        string richText2 = TextItemManager.getInstance().GetText("diamondshoplabel4");
        mBlabel.text = richText2;

        if (mCurrentVip < 4)
        {
            mVipRp.gameObject.SetActive(false);
            mVipR.gameObject.SetActive(false);

            // Price of the next rank read straight from config, e.g. rank 2 shows the upgrade
            // money of rank 3.
            mCurrentVipMoney = ConfigManager.Instance.VipConfigClass.GetVipUpMoney(mCurrentVip + 1);

            if (mCurrentVip == 0)
            {
                mVipName.spriteName = "qingtongdoushi";
                mVipName.GetComponent<UIWidget>().MakePixelPerfect();
            }
            else if (mCurrentVip == 1)
            {
                mVipName.spriteName = "baiyindoushi";
                mVipName.GetComponent<UIWidget>().MakePixelPerfect();
            }
            else if(mCurrentVip == 2)
            {
                mVipName.spriteName = "huangjindoushi";
                mVipName.GetComponent<UIWidget>().MakePixelPerfect();
            }
            else if (mCurrentVip == 3)
            {
                mVipName.spriteName = "zuanshidoushi";
                mVipName.GetComponent<UIWidget>().MakePixelPerfect();
            }

            mVipR.spriteName = "v0" + (mCurrentVip + 1);

            if (mCurrentVipMoney.ToString().Length > 1)
            {
                mVipMoney2.gameObject.SetActive(true);
                mVipMicon.transform.localPosition = new Vector3(-27, 4, 0);
                // Unlike UIFresh, Init also places both digit sprites: tens at x -8 and units at x
                // 8, or a lone digit at x 3.
                mVipMoney2.transform.localPosition = new Vector3(-8, 4, 0);
                mVipMoney.transform.localPosition = new Vector3(8, 4, 0);
                mVipMoney2.spriteName = "v0" + mCurrentVipMoney / 10;
                mVipMoney.spriteName = "v0" + mCurrentVipMoney % 10;
            }
            else
            {
                mVipMoney2.gameObject.SetActive(false);
                mVipMicon.transform.localPosition = new Vector3(-21, 4, 0);
                mVipMoney.transform.localPosition = new Vector3(3, 4, 0);
                mVipMoney.spriteName = "v0" + mCurrentVipMoney;
            }
        }
        else
        {
            mVipName.gameObject.SetActive(false);
            mVipBtn.GetComponent<BoxCollider>().enabled = false;
            mVipBtn.GetComponent<UIButtonScale>().enabled = false;

            mVipRp.gameObject.SetActive(false);
            mVipR.gameObject.SetActive(false);
            mVipMicon.gameObject.SetActive(false);
            mVipMoney.gameObject.SetActive(false);
            mVipMoney2.gameObject.SetActive(false);

            string richText2222 = TextItemManager.getInstance().GetText("viplabel2");
            mTable.text = richText2222;
        }

        // Dragging hides the highlight effects; momentum movement re-evaluates them from the
        // scroll bar value.
        mScrollView.onDragStarted += isDragStart;
        mScrollView.onMomentumMove += ScrollBarValue;
        // The list must exist before DiamondItem adds to it and before Destroy walks it.
        mDiamondShopList = new List<diamondshop>();
        RisEventListener();
        DiamondItem();
    }

    void isDragStart()
    {
        // Effects are looked up on the grid children named "0" and "1"; both are hidden as soon as
        // a drag starts.
        mScrollView.transform.FindChild("uiGrid/0/effect").gameObject.SetActive(false);
        mScrollView.transform.FindChild("uiGrid/1/effect").gameObject.SetActive(false);
    }

    void DiamondItem()
    {
        // On any call after the first, each existing item only re-runs GetShowItem and no new
        // items are created.
        if (mBDiamond)
        {
            for (int i = 0; i < mDiamondShopList.Count; i++)
            {
                mDiamondShopList[i].GetShowItem();
            }
            return;
        }
        else
        {
            mBDiamond = true;
        }

        List<int> mDiamondList = ConfigManager.Instance.MoneyConfigClass.GetAllDiamondShop();
        for (int i = 0; i < mDiamondList.Count; i++)
        {
            // Items sit 190 units apart on x in config order, so index 0 is at 0 and index 2 at
            // 380.
            int itemWidth = 190;
            Vector3 position = new Vector3(i * itemWidth, 0, 0);
            diamondshop _diamondshop = null;
            DragItemData mDiamondParameter = new DragItemData();
            mDiamondParameter.position = position;
            mDiamondParameter.parent = mDiamondItem;
            mDiamondParameter.scale = Vector3.one;
            // mDiamondli is the template object each item is built from, and mDiamondItem the grid
            // it is parented to.
            mDiamondParameter.root = mDiamondli;
            mDiamondParameter.index = i;


            _diamondshop = diamondshop.CreateDiamond(mDiamondList[i], mDiamondParameter);
            mDiamondShopList.Add(_diamondshop);
        }
    }

    public void PlayBuySuccessedSound()
    {
        // Plays the AudioSource on content/CC after 0.2 seconds, only when the sound setting
        // equals SOUNDON; without an AudioSource nothing happens.
        AudioSource mp3 = transform.FindChild("content/CC").GetComponent<AudioSource>();
        if (mp3 != null)
        {
            
            if (IHelp.GetSound() == (int)SoundType.SOUNDON)
            {
                mp3.PlayDelayed(0.2f);
            }
        }
    }

    void RisEventListener() {
        // Clicking the background and the close button both close the window.
        UIEventListener.Get(mBgCloseBtn).onClick = CloseBtn;
        UIEventListener.Get(mCloseBtn).onClick = CloseBtn;

        //开通vip
        UIEventListener.Get(mVipBtn).onClick = VipBtn;
    }
    void RemoveListener() {
        UIEventListener.Get(mBgCloseBtn).onClick = null; 
        UIEventListener.Get(mCloseBtn).onClick = null;

        //开通vip
        UIEventListener.Get(mVipBtn).onClick = null;
    }

    void ScrollBarValue()
    {
        // Bar value up to 0.2 shows both effects; above 0.2 up to 0.7 shows only the effect on
        // child "1"; above 0.7 hides both. E.g. 0.5 hides "0" and shows "1".
        if (mScrollBar.value > 0.2f)
        {
            mScrollView.transform.FindChild("uiGrid/0/effect").gameObject.SetActive(false);
            if (mScrollBar.value > 0.7)
                mScrollView.transform.FindChild("uiGrid/1/effect").gameObject.SetActive(false);
            else
                mScrollView.transform.FindChild("uiGrid/1/effect").gameObject.SetActive(true);
        }
        else
        {
            mScrollView.transform.FindChild("uiGrid/0/effect").gameObject.SetActive(true);
            mScrollView.transform.FindChild("uiGrid/1/effect").gameObject.SetActive(true);
        }
    }

    private void CloseBtn(GameObject go)
    {
        // The window is closed by its UI path, which must match the path it was opened with.
        UIManager.CloseUI("force/uinew/diamondshopui/diamondshopui");
    }

    private void VipBtn(GameObject go)
    {
    }

    private void Confirm()
    {
        // Raises the main role to the next rank, shows a hint built from the "buy_vip_success"
        // format with the new rank number, then dispatches Event_UIReFresh with 12, the id UIFresh
        // handles.
        ServiceManager.ServiceScene.GetMainRole().SetVip(mCurrentVip + 1);
        string richText = TextItemManager.getInstance().GetText("buy_vip_success");
        string nameStr = string.Format(richText, (mCurrentVip + 1).ToString());
        MsgHintController.getInstance().Hint(nameStr);
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 12);
    }

    private void Cancel()
    {

    }
    #endregion

    #region 销毁
    public override void Destroy()
    {
        // Items are destroyed one by one so each removes its own Event_PayCallBack listener; their
        // slots are set to null but the list keeps its count.
        base.Destroy();
        for (int i = 0; i < mDiamondShopList.Count; i++)
        {
            mDiamondShopList[i].OnDestroy();
            mDiamondShopList[i] = null;
        }
        RemoveListener();
        mScrollView = null;
        mScrollBar = null;
        mBgCloseBtn = null;
        mVipBtn = null;
        mDiamondItem = null;
        mDiamondli = null;
        mTable = null;
        mVipL = null;
        mVipRp = null;
        mVipR = null;
        mVipMicon = null;
        mVipMoney = null;
        mVipMoney2 = null;
    }
    #endregion
}
