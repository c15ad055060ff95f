/*
 * Builds a gift shop window with a vertical list of tab buttons and a matching set of content
 * panels, one of each per gift shop id read from config. Tabs and panels are stored in two
 * dictionaries keyed by the id's string form. A tab click sends the event "GiftShopChangeTab"
 * carrying the tab's root name, and that one event drives both ChangeTab and ChangeInfo. As a
 * result, exactly one tab shows its "on" state and one panel is visible at a time. The window
 * first opens on the tab index the controller reports. Listeners are registered in Init and
 * removed in Destroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGiftShopping : UIBase
{
    private UIScrollView mScrollerViewTab;
    private UIScrollBar mScrollerBarTab;
    private Transform mScrollerViewInfo;
    private GameObject mClose;

    private Transform mTabParent;
    private GameObject mTabItem;

    private Transform mInfoParent;
    private GameObject mInfoItem;

    /// <summary>
    /// Keyed by gift id string, such as "12" for id 12. The same key must come back as the event
    /// payload for the lookup in ChangeTab to work.
    /// </summary>
    public Dictionary<string, GiftTabItem> mGIftTabItems;
    public Dictionary<string, GiftInfoItem> mGIftInfoItems;
    /// <summary>
    /// The currently highlighted tab. It stays null until the first ChangeTab, which is why
    /// ChangeTab checks it before switching the old tab off.
    /// </summary>
    private GiftTabItem mGiftTabItem;
    private GiftInfoItem mGiftInfoItem;
    private List<int> mIdList;
    private List<string> mAstrictshopsList;
    private int mTabNum;
    public UIGiftShopping() { }
    override public void OnInit()
    {
        base.OnInit();
        Init();
    }
    /// <summary>
    /// The order matters here: both dictionaries must be filled before ChangeTab and ChangeInfo
    /// run. Otherwise the initial lookup of mTabNum fails with a missing key.
    /// </summary>
    private void Init()
    {
        mScrollerViewTab = transform.FindChild("content/CC/content/tab/itemlist").GetComponent<UIScrollView>();
        SetSortOrder(mScrollerViewTab.panel);
        mScrollerViewInfo = transform.FindChild("content/CC/content/info/itemlist");

        mTabParent = mScrollerViewTab.transform.FindChild("uigrid/gifttab");
        mTabItem = mTabParent.FindChild("tab").gameObject;

        mInfoParent = mScrollerViewInfo.transform.FindChild("uigrid");
        mInfoItem = mInfoParent.FindChild("giftinfo").gameObject;

        mClose = transform.FindChild("content/CC/content/bg/btn/closebtn").gameObject;

        mIdList = ConfigManager.Instance.ChargeShopConfigClass.GetAllGiftShopId();
        mAstrictshopsList = ServiceManager.ServiceScene.GetMainRole().GetAstrictshops();

        mGIftTabItems = new Dictionary<string, GiftTabItem>();
        mGIftInfoItems = new Dictionary<string, GiftInfoItem>();

        InitTabList();
        InitInfoList();
        // This value is converted with ToString and used as a dictionary key. It therefore has to
        // equal one of the gift ids, not a position in the list.
        mTabNum = GiftShoppingController.getInstance().GetGiftShopTab();
        ChangeTab(mTabNum);
        ChangeInfo(mTabNum);
        RisEventListener();
    }

    /// <summary>
    /// 生成礼包界面
    /// </summary>
    private void InitTabList()
    {
        for (int i = 0; i < mIdList.Count; i++)
        {
            // Each tab sits 85 units below the previous one. For example, index 0 is at y = 0 and
            // index 2 is at y = -170.
            float g = -85;
            GiftTabItem item = null;
            DragItemData parameter = new DragItemData();

            parameter.position = new Vector3(0f, i * g, 0f);
            parameter.scale = Vector3.one;
            parameter.parent = mTabParent;
            parameter.root = mTabItem;
            parameter.index = mIdList[i];
            item = GiftTabItem.CreateItem(mIdList[i], parameter);
            mGIftTabItems.Add(mIdList[i].ToString(), item);
        }
    }

    /// <summary>
    /// 增加礼包内物品
    /// </summary>
    private void InitInfoList()
    {
        for (int i = 0; i < mIdList.Count; i++)
        {
            // Every panel is placed at the same local origin and stays active. Which one shows is
            // left entirely to Activetrue and Activefalse in ChangeInfo.
            GameObject info = GameObjectTool.Instantiate(mInfoItem);
            info.SetActive(true);
            info.name = mIdList[i] + string.Empty;
            Vector3 infoVec = new Vector3(0f, 0f, 0f);
            info.transform.parent = mInfoParent;
            info.transform.localPosition = infoVec;
            info.transform.localScale = Vector3.one;
            GiftInfoItem giftInfoItem = GiftInfoItem.CreateItem(mIdList[i], info);
            mGIftInfoItems.Add(mIdList[i].ToString(), giftInfoItem);
        }
    }

    // 绑定按钮事件
    private void RisEventListener()
    {
        // Both handlers are registered on the same event name, so a single dispatch switches the
        // tab and the panel together.
        GiftShoppingController.getInstance().AddEventListener("GiftShopChangeTab", ChangeTab);
        GiftShoppingController.getInstance().AddEventListener("GiftShopChangeTab", ChangeInfo);
        UIEventListener.Get(mClose.gameObject).onClick = CloseUI;
    }

    // 删除事件绑定
    private void RemoveListener()
    {
        GiftShoppingController.getInstance().RemoveEventListener("GiftShopChangeTab", ChangeTab);
        GiftShoppingController.getInstance().RemoveEventListener("GiftShopChangeTab", ChangeInfo);
        UIEventListener.Get(mClose.gameObject).onClick = null;
    }
    
    /// <summary>
    /// 切换页签按钮
    /// </summary>
    private void ChangeTab(object args)
    {
        string num = args.ToString();
        if (mGiftTabItem != null)
        {
            mGiftTabItem.BtnOffItem();
        }
        mGiftTabItem = mGIftTabItems[num];
        mGiftTabItem.BtnOnItem();
    }

    /// <summary>
    /// 切换礼包内物品
    /// </summary>
    private void ChangeInfo(object args)
    {
        string num = args.ToString();
        if (mGiftInfoItem != null)
        {
            mGiftInfoItem.Activefalse();
        }
        mGiftInfoItem = mGIftInfoItems[num];
        mGiftInfoItem.Activetrue();
    }

    // 关闭界面
    private void CloseUI(GameObject go)
    {
        UIManager.CloseUI("force/ui/giftshopping/giftshopping");
    }
    /// <summary>
    /// Removes the listeners first so that no tab event can reach items that are being torn down.
    /// The loops index through mIdList, which relies on the dictionaries holding exactly the ids in
    /// that list.
    /// </summary>
    public override void Destroy()
    {
        RemoveListener();
        for (int i = 0; i < mGIftTabItems.Count; i++)
        {
            mGIftTabItems[mIdList[i].ToString()].OnDestroy();
            mGIftTabItems[mIdList[i].ToString()] = null;
        }
        for (int i = 0; i < mGIftInfoItems.Count; i++)
        {
            mGIftInfoItems[mIdList[i].ToString()].Destroy();
            mGIftInfoItems[mIdList[i].ToString()] = null;
        }
        mIdList.Clear();
        mIdList = null;
        base.Destroy();
    }
}


/// <summary>
/// A single tab button that holds its gift id in mData. It shows either an "on" or an "off" child,
/// and both children carry the config name as their label. Clicking either child reports the tab's
/// root name to the shop window through the controller event.
/// </summary>
public class GiftTabItem:UIDragItem
{
    public int mData;
    private GameObject mOnBtn;
    private GameObject mOffBtn;
    private string mName;

    private UILabel mOnLabel;
    private UILabel mOffLabel;

    private List<int> mIdList;
    public GiftTabItem() { }
    public static GiftTabItem CreateItem(int _data, DragItemData _parameter)
    {
        GiftTabItem item = new GiftTabItem();
        item.mData = _data;
        item.CreatDragItem(_parameter);
        return item;
    }
    /// <summary>
    /// The tab starts in the "off" state. The window later calls BtnOnItem on whichever tab is
    /// selected.
    /// </summary>
    public override void Init()
    {
        base.Init();
        mOnBtn = eg.FindChild("on").gameObject;
        mOffBtn = eg.FindChild("off").gameObject;
        mOnBtn.SetActive(false);
        mOffBtn.SetActive(true);
        mOnLabel = eg.FindChild("on/Label").GetComponent<UILabel>();
        mOffLabel = eg.FindChild("off/Label").GetComponent<UILabel>();
        SetData();
        RisEventListener();
    }

    private void SetData()
    {
        mIdList = ConfigManager.Instance.ChargeShopConfigClass.GetAllGiftShopId();

        ChargeShopData mChargeShopData = ConfigManager.Instance.ChargeShopConfigClass.GetChargeShopData(mData);
        mName = mChargeShopData.name;
        mOnLabel.text = mName;
        mOffLabel.text = mName;
    }

    // 绑定按钮事件
    private void RisEventListener()
    {
        // Both states get the same handler, so clicking an already selected tab sends the event
        // again. The window then switches that same tab off and back on.
        UIEventListener.Get(mOnBtn).onClick = ClickComPoseItemEvent;
        UIEventListener.Get(mOffBtn).onClick = ClickComPoseItemEvent;
    }

    // 删除事件绑定
    private void RemoveListener()
    {
        UIEventListener.Get(root).onClick = null;
        UIEventListener.Get(mOnBtn).onClick = null;
        UIEventListener.Get(mOffBtn).onClick = null;
    }

    public void BtnOffItem()
    {
        mOnBtn.SetActive(false);
        mOffBtn.SetActive(true);
    }

    public void BtnOnItem()
    {
        mOnBtn.SetActive(true);
        mOffBtn.SetActive(false);
    }

    private void ClickComPoseItemEvent(GameObject go)
    {
        // The payload is the root object's name. The window uses it as the dictionary key, so it
        // has to match the gift id string.
        GiftShoppingController.getInstance().DispatchEvent("GiftShopChangeTab", root.name);
    }

    private void ClickTabBtn(GameObject Go)
    {
        for (int i = 0; i < mIdList.Count; i++)
        {
            if ((i + string.Empty) == root.name)
            {
                root.transform.FindChild("on").gameObject.SetActive(true);
                root.transform.FindChild("off").gameObject.SetActive(false);
            }
            else
            {
                root.transform.parent.FindChild((i + string.Empty) + "/on").gameObject.SetActive(false);
                root.transform.parent.FindChild((i + string.Empty) + "/off").gameObject.SetActive(true);
            }
        }
    }

    public override void OnDestroy()
    {
        mIdList.Clear();
        mIdList = null;
        base.OnDestroy();
    }
}
