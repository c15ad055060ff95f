/*
 * Shows a single VIP charge gift, identified by a fixed charge id. The window parses the gift's
 * reward string into entries. It removes the hero entry and displays that hero as a 3D model with
 * quality stars. The remaining entries are laid out as icon cells. The buy button starts a
 * platform payment, and a matching pay callback grants the VIP state and the hero. When the
 * sign-in window is not open, the callback also grants every sign-in reward the role has not
 * collected yet, then refreshes other UI and closes. The previously shown main-city model is
 * captured when the window opens and restored when it closes.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

public class UIVipChargeGift : UIBase
{
    private UIScrollView m_ScrollView;
    private GameObject m_CloseBtn;
    private GameObject m_ShopBtn;
    private UILabel m_BtnLabel;

    private Transform m_ItemList;
    private GameObject m_Item;
    private UILabel m_Name;
    private UILabel m_TitleLabel;
    private UILabel m_Poster;
    private UILabel m_Poster1;
    private UILabel m_Poster2;
    private UILabel m_ShopLabel;
    private UILabel m_MoneyLabel;
    private UILabel m_SendLabel;

    private List<VipChargeGift> m_ListVipChargeGift;
    /// <summary>
    /// Set after the first build of the item cells. A later call to FoudItemList then only
    /// refreshes the existing cells instead of creating new ones.
    /// </summary>
    private bool m_BItemList = false;

    private int m_Id;
    private int m_Count;
    private ChargeData m_ChargeData = null;
    private List<CarbonReward> m_ListGiftData = null;
    private CarbonReward m_CarbonReward = null;

    private NpcObject m_Npcdata = null;
    private string m_StrItem;
    private string[] m_Arrs;
    /// <summary>
    /// The model the main city showed before this window opened. OnClickClose puts it back.
    /// </summary>
    private NpcObject prehero;

    private UILabel mchallengePos;
    public UIVipChargeGift() { }
    override public void OnInit()
    {
        base.OnInit();
        Init();
    }

    /// <summary>
    /// GetData must run before the labels are filled, because they read m_ChargeData. It also sets
    /// m_CarbonReward and m_Count, which FoundModel and FoudItemList depend on.
    /// </summary>
    private void Init()
    {
        m_Id = 1012;
        m_ScrollView = transform.FindChild("content/CC/content/ItemList").GetComponent<UIScrollView>();
        SetSortOrder(m_ScrollView.panel);
        m_Name = transform.FindChild("content/CC/content/bg/dragon/name").GetComponent<UILabel>();
        m_TitleLabel = transform.FindChild("content/CC/content/bg/tbg/biaotoufont").GetComponent<UILabel>();
        m_Poster = transform.FindChild("content/CC/content/bg/bbg/Label1").GetComponent<UILabel>();
        m_Poster1 = transform.FindChild("content/CC/content/bg/bbg/Label3").GetComponent<UILabel>();
        m_Poster2 = transform.FindChild("content/CC/content/bg/bbg/Label2").GetComponent<UILabel>();
        m_ShopLabel = transform.FindChild("content/CC/content/btn/shop").GetComponent<UILabel>();
        m_MoneyLabel = transform.FindChild("content/CC/content/btn/Label").GetComponent<UILabel>();
        m_SendLabel = transform.FindChild("content/CC/content/bg/bbg/sprite1/Label").GetComponent<UILabel>();
        m_CloseBtn = transform.FindChild("content/CC/content/bg/btn/closebtn").gameObject;
        m_ShopBtn = transform.FindChild("content/CC/content/btn").gameObject;
        m_BtnLabel = transform.FindChild("content/CC/content/btn/Label").GetComponent<UILabel>();

        m_ItemList = transform.FindChild("content/CC/content/ItemList");
        m_Item = transform.FindChild("content/CC/content/one").gameObject;
        mchallengePos = transform.FindChild("content/CC/content/bg/bbg/Label5").GetComponent<UILabel>();
        m_ListVipChargeGift = new List<VipChargeGift>();
        GetData(m_Id);
        m_TitleLabel.text = m_ChargeData.name;
        m_Poster.text = m_ChargeData.poster;
        m_Poster1.text = "200%";
        m_Poster2.text = TextItemManager.getInstance().GetText("copycustomsreward");
        m_ShopLabel.text = TextItemManager.getInstance().GetText("buy_format2");
        m_MoneyLabel.text = string.Format(TextItemManager.getInstance().GetText("costmoney_format2"), m_ChargeData.sale);
        m_SendLabel.text = TextItemManager.getInstance().GetText("send");
        mchallengePos.text = TextItemManager.getInstance().GetText("vipchallengePos");
        FoundModel();
        FoudItemList();
        RiseventListener();
        ChangeBtn();

        // When this check is true, the buy label is replaced and the price label is hidden.
        if (GameConfig.GetWhite() != 1)
        {
            transform.FindChild("content/CC/content/btn/shop").GetComponent<UILabel>().text = TextItemManager.getInstance().GetText("buy_format3");
            m_BtnLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// If the role's purchase check for this shop id fails, the buy button's collider is disabled
    /// so the button cannot be clicked, and its sprite is recolored.
    /// </summary>
    private void ChangeBtn()
    {
        if (!ServiceManager.ServiceScene.GetMainRole().CheckGiftShopOverCount(m_Id.ToString(), m_ChargeData.astrictctshop))
        {
            m_ShopBtn.GetComponent<BoxCollider>().enabled = false;
            m_ShopBtn.GetComponent<UISprite>().color = new Color(0, 0, 0, 255);
        }
    }

    /// <summary>
    /// The items string is a list of "type,id,num" entries separated by ';'. For example,
    /// "1,0,500;2,7,3" gives two rewards. A malformed entry makes int.Parse or the array index
    /// throw.
    /// </summary>
    void GetData(int _id)
    {
        m_ChargeData = new ChargeData();
        m_ListGiftData = new List<CarbonReward>();
        m_ChargeData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(_id);

        m_StrItem = m_ChargeData.items;
        m_Arrs = m_StrItem.Split(';');
        foreach (string s in m_Arrs)
        {
            CarbonReward m = new CarbonReward();
            string[] m1 = s.Split(',');
            m.type = int.Parse(m1[0]);
            m.id = int.Parse(m1[1]);
            m.num = int.Parse(m1[2]);
            m_ListGiftData.Add(m);
        }
        // Walks the list backwards so that RemoveAt does not shift entries that are still waiting
        // to be checked. If there are several hero entries, m_CarbonReward ends up as the one that
        // comes first in the list.
        for (int i = m_ListGiftData.Count - 1; i >= 0; i--)
        {
            if (m_ListGiftData[i].type == (int)UseType.USE_TYPE_HERO)
            {
                m_CarbonReward = m_ListGiftData[i];
                m_ListGiftData.RemoveAt(i);
            }
        }
        m_Count = m_ListGiftData.Count;

        // This step requires a hero entry. Without one, m_CarbonReward stays null and the next
        // access fails.
        int m_quality = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_CarbonReward.id).quality;
        m_Name.text = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_CarbonReward.id).name;


        // Turns on star objects 0 through quality-1, up to five stars. For example, quality 3
        // shows stars 0, 1 and 2. This code does not hide any stars.
        for (int i = 0; i < 5; i++)
        {
            if (m_quality > i)
            {
                transform.FindChild("content/CC/content/bg/dragon/star/" + i).gameObject.SetActive(true);
            }
        }
    }

    // 找出模型
    private void FoundModel()
    {
        // Stops if the window is already gone. This matters because the method can come back later
        // through the delayed retry below.
        if (null == transform)
        {
            return;
        }
        // Retries every 0.3 seconds until the main city finishes loading. Only after that are the
        // current model read and the gift hero's model shown.
        if (!MainCityController.getInstance().GetLoadComplete())
        {
            CSharpEnumerator.Instance.YieldReturn(0.3f, FoundModel);
            return;
        }

	    transform.FindChild("content/CC/content/hero").gameObject.SetActive(true);
        m_Npcdata = new NpcObject();
		m_Npcdata = ConfigManager.Instance.HeroConfigClass.GetBabyId(m_CarbonReward.id);

		// The current model has to be captured before ShowBabyByNpcData replaces it. Otherwise
		// there is nothing to restore on close.
		prehero = MainCityController.getInstance().GetPreHero();

        MainCityController.getInstance().ShowBabyByNpcData(m_Npcdata);
		
		MainCityController.getInstance().RotateRole(0, -3);
    }

    private void FoudItemList()
    {
        if (m_BItemList)
        {
            for (int i = 0; i < m_ListVipChargeGift.Count; i++)
            {
                m_ListVipChargeGift[i].GetShowItem();
            }
            return;
        }
        m_BItemList = true;

        for (int i = 0; i < m_Count; i++)
        {
            Vector3 v = Vector3.zero;

            // Lays out four cells per row, 94 units apart horizontally and 95 units apart
            // vertically. Row 0 places cell i at x = i*94. Later rows use (i-3)*94 - 47, so cell 4
            // lands at x = 47, y = -95 and cell 5 at x = 141, y = -95.
            int iRow = i / 4;
            int xx = -95;
            int yy = 94;

            if (iRow == 0)
            {
                v = new Vector3(i * yy, iRow * xx, 0.0f);
            }
            else
            {
                v = new Vector3((i - 3) * yy - 47, iRow * xx, 0.0f);
            }
            VipChargeGift item = null;
            DragItemData parameter = new DragItemData();
            parameter.position = v;
            parameter.parent = m_ItemList;
            parameter.scale = Vector3.one;
            parameter.root = m_Item;
            parameter.index = i;
            item = VipChargeGift.CreateVipChargeGift(i, m_ListGiftData[i], parameter);
            m_ListVipChargeGift.Add(item);
        }
    }

    // 绑定按钮事件
    private void RiseventListener()
    {
        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
        UIEventListener.Get(m_ShopBtn).onClick = OnClickShop;
        // The pay callback goes to a global dispatcher, so this listener is removed again in
        // RemoveListener and in OnClickClose.
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
    }

    // 删除事件绑定
    private void RemoveListener()
    {
        UIEventListener.Get(m_CloseBtn).onClick = null;
        UIEventListener.Get(m_ShopBtn).onClick = null;
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
    }

    // 关闭界面
    private void OnClickClose(GameObject obj)
    {
        // Restores the earlier model. If it was a baby, it is shown with ShowBabyByNpcData, and
        // any other model with ShowModelByNpcData. Clearing isOpenSign here means the next
        // purchase is handled as if the sign-in window were closed.
        UIManager.CloseUI("force/uinew/chargegift/vipchargegift");
		if (prehero != null && prehero.isBaby == 1)
		{
			MainCityController.getInstance().ShowBabyByNpcData(prehero);
		}
		else if (prehero != null)
		{
        	MainCityController.getInstance().ShowModelByNpcData(prehero);
		}
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
        VipChargeGiftController.GetInstance().isOpenSign = false;
    }
    private void OnPayCallBack(object obj)
    {
        //按下按钮，弹出touch界面，接收到sdk回调后进入这里
        PayCallBackEventArgs payCallBackEventArgs = obj as PayCallBackEventArgs;
        // The dispatcher broadcasts every payment result. This check drops results started from
        // other windows. The product check below then accepts only "VIP_1" purchases.
        if (payCallBackEventArgs.uipath != this.UIPath)
            return;
        string id = payCallBackEventArgs.id;
        if (IAPPropID.IDContrains("VIP_1", id))
        {
            ConfirmAdd();
        }
    }

    /// <summary>
    /// The result comes back asynchronously through OnPayCallBack, not from this call.
    /// </summary>
    private void OnClickShop(GameObject obj)
    {
        DXIGame.Pay("VIP_1", UIPath);
    }

    public void PlayBuySuccessedSound()
    {
        // The sound plays only when an AudioSource is present and the sound setting returns 1. It
        // starts after a delay of 0.2 seconds.
        AudioSource audioSource = transform.FindChild("content/CC").GetComponent<AudioSource>();
        if (audioSource != null && IHelp.GetSound() == 1)
        {
            audioSource.PlayDelayed(0.2f);
        }
    }

    /// <summary>
    /// Records the purchase for this shop id, sets VIP to 1, and unlocks the gift hero. If no baby
    /// is in the formation yet, it also sets the hero's formation field before saving the hero. The
    /// hero's name fills a "got item" hint.
    /// </summary>
    private void ConfirmAdd()
    {
        PlayBuySuccessedSound();
        string m_Name = string.Empty;

        ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(m_Id.ToString());
        ServiceManager.ServiceScene.GetMainRole().SetVip(1);
        HeroData _HeroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_CarbonReward.id);
        NpcObject _NpcObject = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(m_CarbonReward.id);
        _NpcObject.isLock = false;
        NpcObject g1 = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
        if (g1 == null)
        {
            _NpcObject.isFormation = 4;
        }
        ServiceManager.InsertNpcInfo(_NpcObject);
        m_Name = _HeroData.name;
        string content = TextItemManager.getInstance().GetText("lottery_hint_get_hint");
        content = string.Format(content, m_Name);
        MsgHintController.getInstance().DelayHint(content, 0f);

        //请求签到
        if (!VipChargeGiftController.GetInstance().isOpenSign)
        {
            // These date values are built here but nothing in this method reads them.
            DateTime nowTime = DateTime.Now;
            String date = nowTime.Year + "-" + nowTime.Month + "-" + nowTime.Day;
            int count = ServiceManager.ServiceScene.GetMainRole().GetSignCount();
            List<String> listsignSigned = new List<string>();
            listsignSigned = ServiceManager.ServiceScene.GetMainRole().GetSignList();
            // Visits keys in the form "day-row" for rows 0 and 1 and days 1 through the sign
            // count. For example, a count of 2 visits "1-0", "2-0", "1-1" and "2-1". Only keys
            // missing from the signed list are added and granted.
            for (int j = 0; j <= 1; j++)
            {
                for (int i = 1; i <= count; i++)
                {
                    if (!(listsignSigned.Contains(i + "-" + j)))
                    {
                        ServiceManager.ServiceScene.GetMainRole().AddSignList(i + "-" + j);
                        SignData signData = ConfigManager.Instance.SignConfigClass.GetSignData(i + "-" + j);
                        // Grants by type: 2 adds coins, 1 adds gold, 6 adds baby experience, 3
                        // adds an item and 4 unlocks a hero. For any other type, nothing is
                        // granted and m_Name keeps its previous text.
                        if (signData.type == 2)
                        {
                            ServiceManager.AddCoin(signData.num);
                            m_Name = string.Format(TextItemManager.getInstance().GetText("coin_formation"), signData.num);
                        }
                        else if (signData.type == 1)
                        {
                            ServiceManager.AddGold(signData.num);
                            m_Name = string.Format(TextItemManager.getInstance().GetText("gold_formation"), signData.num);
                        }
                        else if (signData.type == 6)
                        {
                            ServiceManager.ServiceScene.GetMainRole().AddBabyExp(signData.num);
                            m_Name = string.Format(TextItemManager.getInstance().GetText("babyexp_formation"), signData.num);
                        }
                        else if (signData.type == 3)
                        {
                            ServiceManager.AddItem(signData.id, signData.num);
                            ItemsData _ItemsData = ConfigManager.Instance.ItemsConfigClass.GetItemData(signData.id);
                            m_Name = _ItemsData.name;
                        }
                        else if (signData.type == 4)
                        {
                            HeroData _HeroData1 = ConfigManager.Instance.HeroConfigClass.GetHeroData(signData.id);
                            NpcObject _NpcObject1 = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(signData.id);
                            _NpcObject1.isLock = false;
                            NpcObject g2 = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
                            if (g2 == null)
                            {
                                ServiceManager.ServiceScene.GetMainRole().SetBabyFormationOn(_NpcObject1);
                            }
                            ServiceManager.InsertNpcInfo(_NpcObject1);
                            m_Name = _HeroData1.name;
                        }
                        content = TextItemManager.getInstance().GetText("lottery_hint_get_hint");
                        content = string.Format(content, m_Name);
                        // Hints for row 0 appear at once and hints for row 1 after 0.6 seconds, so
                        // the two rows display in sequence.
                        MsgHintController.getInstance().DelayHint(content, 0.6f * j);
                    }
                }
            }
        }
        else
        {
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_RepariSignin", null);
        }


        IClientEventManager.ClientDispatcher.DispatchEvent("Event_RefreshVipBtn", null);
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", (int)RefreshUIType.VIPCHARGEGIFT_BTN_REFRESH);
        // Closes through the same path as the close button. That path restores the earlier model
        // and clears isOpenSign.
        OnClickClose(null);
    }

    /// <summary>
    /// Releases the reward cells and clears the parsed data. Unlike the shop window, base.Destroy
    /// runs here before the listeners are removed.
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();
        RemoveListener();
        for (int i = 0; i < m_ListVipChargeGift.Count; i++)
        {
            m_ListVipChargeGift[i].OnDestroy();
            m_ListVipChargeGift[i] = null;
        }

        m_ChargeData = null;
        m_ListGiftData.Clear();
        m_CarbonReward = null;
        m_Npcdata = null;
        m_Arrs = new string[] { };
    }
}

/// <summary>
/// One reward cell. It shows an icon, a day label, a name or count text and a frame, all chosen
/// from the reward's type. Clicking the icon opens the prop detail view for that reward.
/// </summary>
public class VipChargeGift : UIDragItem
{
    private CarbonReward m_Data = null;
    private AsynTexture m_Icon;
    private UISprite m_Kuang;
    private UILabel m_Name;
    private UILabel m_DayLabel;
    private Transform m_Suipian;
    private int m_Day;

    public VipChargeGift() { }
    public static VipChargeGift CreateVipChargeGift(int _day, CarbonReward _data, DragItemData _Parameter)
    {
        VipChargeGift item = new VipChargeGift();
        item.m_Data = _data;
        item.m_Day = _day;
        item.CreatDragItem(_Parameter);
        return item;
    }
    public override void Init()
    {
        base.Init();
        m_Icon = eg.FindChild("icon").GetComponent<AsynTexture>();
        m_DayLabel = eg.FindChild("num").GetComponent<UILabel>();
        m_Name = eg.FindChild("name").GetComponent<UILabel>();
        m_Kuang = eg.FindChild("kuang").GetComponent<UISprite>();
        m_Suipian = eg.FindChild("suipian");
        SetData();
        RisEventListener();
    }

    // 绑定按钮事件
    private void RisEventListener()
    {
        UIEventListener.Get(m_Icon.gameObject).onClick = ClickIcon;
    }

    // 删除事件绑定
    private void RemoveListener()
    {
        UIEventListener.Get(m_Icon.gameObject).onClick = null;
    }

    void SetData()
    {
        // The day label shows m_Day + 1, so the cell at index 0 reads as day 1.
        m_DayLabel.text = string.Format(TextItemManager.getInstance().GetText("signintitle"), m_Day + 1);
        if (m_Data.type == (int)ItemType.ITEM_COIN)
        {
            m_Icon.SetData("force/icons/item/coin", Vector3.one);
            m_Name.text = "x" + m_Data.num;
        }
        else if (m_Data.type == (int)ItemType.ITEM_GOLD)
        {
            m_Icon.SetData("force/icons/item/gold", Vector3.one);
            m_Name.text = "x" + m_Data.num;
        }
        else if (m_Data.type == (int)ItemType.ITEM_ITEM)
        {
            ItemsData dd = ConfigManager.Instance.ItemsConfigClass.GetItemData(m_Data.id);
            m_Icon.SetData(dd.icon, Vector3.one);
            // An item of config type 4 also shows the "suipian" overlay. The kuang value "0" hides
            // the frame, while "1" and "2" switch it to one of two sprites. Any other value leaves
            // the frame unchanged.
            if (dd.type == 4)
            {
                m_Suipian.gameObject.SetActive(true);
            }
            if (dd.kuang == "0")
            {
                m_Kuang.gameObject.SetActive(false);
            }
            else if (dd.kuang == "1")
            {
                m_Kuang.spriteName = "iconbg_blue";
            }
            else if (dd.kuang == "2")
            {
                m_Kuang.spriteName = "bg_skill";
            }
            m_Name.text = "x" + m_Data.num;
        }
        else if (m_Data.type == (int)ItemType.ITEM_HERO)
        {
            HeroData _HeroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_Data.id);
            m_Icon.SetData(_HeroData.icon, Vector3.one);
            m_Name.text = _HeroData.name;
        }
		else if (m_Data.type == (int)ItemType.ITEM_BABYEXP)
		{
			m_Icon.SetData("force/icons/item/4006", Vector3.one);
			m_Name.text = "x" + m_Data.num;
		}
    }

    // 点击事件
    private void ClickIcon(GameObject obj)
    {
        if (m_Data.type == (int)ItemType.ITEM_COIN)
        {
            PropDetailController.getInstance().SetType((int)PropType.COIN);
            PropDetailController.getInstance().SetData(m_Data.num);
            PropDetailController.getInstance().InitUi();
        }
        else if (m_Data.type == (int)ItemType.ITEM_GOLD)
        {
            PropDetailController.getInstance().SetType((int)PropType.GOLD);
            PropDetailController.getInstance().SetData(m_Data.num);
            PropDetailController.getInstance().InitUi();
        }
        else if (m_Data.type == (int)ItemType.ITEM_HERO)
        {
            HeroData _HeroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_Data.id);
            PropDetailController.getInstance().SetType((int)PropType.HERO);
            PropDetailController.getInstance().SetData(_HeroData.id);
            PropDetailController.getInstance().InitUi();
        }
		else if (m_Data.type == (int)ItemType.ITEM_BABYEXP)
		{
			PropDetailController.getInstance().SetType((int)PropType.BABYEXP);
			PropDetailController.getInstance().SetData(m_Data.num);
			PropDetailController.getInstance().InitUi();
		}
        else if (m_Data.type == (int)ItemType.ITEM_ITEM)
        {
            ItemsData _ItemsData = ConfigManager.Instance.ItemsConfigClass.GetItemData(m_Data.id);
            PropDetailController.getInstance().SetType((int)PropType.TOOLS);
            PropDetailController.getInstance().SetData(_ItemsData.id);
            PropDetailController.getInstance().InitUi();
        }
    }

    /// <summary>
    /// Clears the loaded icon data after the base teardown.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        m_Data = null;
        m_Icon.ClearData();
    }
}
