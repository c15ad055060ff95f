/*
 * Shows one purchasable charge gift bundle and grants its rewards after payment. On init the
 * window takes the gift id from CommonChargeGiftController and loads that ChargeData from config.
 * It parses the items string into CarbonReward entries and picks one of four price buttons by
 * moneytype. It then builds one CommonChargeGift cell per reward and sizes the frame to the reward
 * count. A shop click calls DXIGame.Pay with a product key chosen by id, and Event_PayCallBack,
 * filtered by UIPath, schedules ConfirmAdd to grant each reward and close the window. Destroy
 * undoes the listeners that RiseventListener registered.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Window for a single charge gift. Init must call GetData before anything that reads m_ChargeData,
/// m_Arrs or m_ListGiftData.
/// </summary>
public class UICommonChargeGift : UIBase
{
    private UIScrollView m_ScrollView;
    private GameObject m_CloseBtn;
    private GameObject m_ShopBtn1;
    private UILabel m_Btn1Label;
    private GameObject m_ShopBtn2;
    private UILabel m_Btn2Label;
    private GameObject m_ShopBtn3;
    private UILabel m_Btn3Label;
    private GameObject m_ShopBtn4;
    private UILabel m_Btn4OldLabel;
    private UILabel m_Btn4NowLabel;
    private UILabel m_Title;
    private UILabel m_Label;
    private UISprite m_Biaotibg;
    private UISprite m_Bigbg;
    private UISprite m_Smallbg;
    private Transform m_ItemList;
    private GameObject m_Item;
    /// <summary>
    /// Set by the first FoundItemList call so cells are created only once; later calls refresh the
    /// existing cells instead.
    /// </summary>
    private bool m_BItemList = false;
    /// <summary>
    /// Cells built by FoundItemList; each one's OnDestroy is called from Destroy.
    /// </summary>
    private List<CommonChargeGift> m_ListCommonChargeGift;
    /// <summary>
    /// Gift config id from the controller; it drives the config lookup, the product key in
    /// OnClickShop and the purchase records in ChangeBtn and ConfirmAdd.
    /// </summary>
    private int m_Id;
    /// <summary>
    /// Count of ';'-separated entries, equal to m_ListGiftData.Count because GetData adds one
    /// reward per entry.
    /// </summary>
    private int m_Count;
    /// <summary>
    /// ChargeData.moneytype; values 1 to 4 select the visible price button, and any other value
    /// leaves all buttons as the prefab set them.
    /// </summary>
    private int m_type;
    private ChargeData m_ChargeData;
    private string m_StrItem;
    /// <summary>
    /// Raw reward entries, each expected as "type,id,num".
    /// </summary>
    private string[] m_Arrs;
    /// <summary>
    /// Parsed rewards; cell i in m_ListCommonChargeGift is built from entry i.
    /// </summary>
    private List<CarbonReward> m_ListGiftData;
    public override void OnInit()
    {
        base.OnInit();
        Init();
    }
    /// <summary>
    /// Looks up child nodes by fixed paths, then fills and lays out the window. A path missing from
    /// the prefab makes the lookup return null, and the chained GetComponent or gameObject access
    /// then throws.
    /// </summary>
    private void Init()
    {
        m_ScrollView = transform.FindChild("content/CC/content/ItemList").GetComponent<UIScrollView>();
        SetSortOrder(m_ScrollView.panel);
        m_CloseBtn = transform.FindChild("content/CC/content/bg/btn/closebtn").gameObject;
        m_ShopBtn1 = transform.FindChild("content/CC/content/btn1").gameObject;
        m_Btn1Label = transform.FindChild("content/CC/content/btn1/Label").GetComponent<UILabel>();
        m_ShopBtn2 = transform.FindChild("content/CC/content/btn2").gameObject;
        m_Btn2Label = transform.FindChild("content/CC/content/btn2/Label").GetComponent<UILabel>();
        m_ShopBtn3 = transform.FindChild("content/CC/content/btn3").gameObject;
        m_Btn3Label = transform.FindChild("content/CC/content/btn3/Label").GetComponent<UILabel>();
        m_ShopBtn4 = transform.FindChild("content/CC/content/btn4/btn4").gameObject;
        m_Btn4OldLabel = transform.FindChild("content/CC/content/btn4/oldLabel").GetComponent<UILabel>();
        m_Btn4NowLabel = transform.FindChild("content/CC/content/btn4/nowLabel").GetComponent<UILabel>();
        m_Title = transform.FindChild("content/CC/content/bg/tbg/biaotoufont").GetComponent<UILabel>();
        m_Label = transform.FindChild("content/CC/content/bg/bbg/Label").GetComponent<UILabel>();
        m_Biaotibg = transform.FindChild("content/CC/content/bg/tbg/biaotoubg").GetComponent<UISprite>();
        m_Bigbg = transform.FindChild("content/CC/content/bg/bbg/bigbg").GetComponent<UISprite>();
        m_Smallbg = transform.FindChild("content/CC/content/bg/bbg/smallbg").GetComponent<UISprite>();
        m_ItemList = transform.FindChild("content/CC/content/ItemList");
        m_Item = transform.FindChild("content/CC/content/one").gameObject;
        // Read from the controller, so the controller's Id has to be set before this UI opens.
        m_Id = CommonChargeGiftController.GetInstance().Id;
        GetData(m_Id);
        m_Title.text = m_ChargeData.name;
        // The config text holds line breaks as the two characters backslash and n, and they become
        // real newlines here, so "a\\nb" shows on two lines.
        string content = ConfigManager.Instance.ChargeConfigClass.GetChargeData(m_Id).poster;
        content = content.Replace("\\n","\n");
        m_Label.text = content;
        m_type = ConfigManager.Instance.ChargeConfigClass.GetChargeData(m_Id).moneytype;
        // chooseBtn shows the button for this money type; ChangeBtn then disables that same button
        // if the purchase limit check fails.
        chooseBtn(m_type);
        ChangeBtn(m_type);
        m_ListCommonChargeGift = new List<CommonChargeGift>();
        m_Count = m_Arrs.Length;
        // Layout handles 1 to 4 rewards. With more, every cell gets a zero position from the
        // unmatched switch and ChoosePosScale leaves the frame sizes unchanged.
        FoundItemList(m_Count);
        ChoosePosScale(m_Count);
        RiseventListener();
		// When GetWhite is not 1, buttons 4 and 1 show the buy_format3 text instead of prices.
		// Their price labels and the sprite beside btn4's labels are hidden.
		if(GameConfig.GetWhite () != 1){
			m_ShopBtn4.transform.FindChild ("shop").GetComponent<UILabel> ().text = TextItemManager.getInstance ().GetText ("buy_format3");
			m_Btn4OldLabel.gameObject.SetActive (false);
			m_Btn4NowLabel.gameObject.SetActive (false);
			m_Btn4NowLabel.transform.parent.FindChild ("Sprite").gameObject.SetActive(false);
			m_ShopBtn1.transform.FindChild ("shop").GetComponent<UILabel> ().text = TextItemManager.getInstance ().GetText ("buy_format3");
			m_ShopBtn1.transform.FindChild ("Label").gameObject.SetActive(false);
		}
		// Called twice on the btn4 shop label, once with each price label's transform.
		LHelp.GreenVersionBlackBtn (GameConfig.GetGreenVersion (), m_ShopBtn4.transform.FindChild ("shop").GetComponent<UILabel> () , m_Btn4OldLabel.transform);
		LHelp.GreenVersionBlackBtn (GameConfig.GetGreenVersion (), m_ShopBtn4.transform.FindChild ("shop").GetComponent<UILabel> () , m_Btn4NowLabel.transform);
        // Under the Healthy green version the close button stays hidden and ShowClose reveals it
        // after 1.5 seconds; otherwise it is shown at once.
        if (GameConfig.GetGreenVersion() == (int)LHelp.GreenVersionId.Healthy)
        {
            m_CloseBtn.gameObject.SetActive(false);
            CSharpEnumerator.Instance.YieldReturn(1.50f,ShowClose);
        }
        else {
            m_CloseBtn.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// The null check covers the delayed call arriving after the button is gone, since Unity's
    /// equality treats a destroyed GameObject as null.
    /// </summary>
    private void ShowClose() {
        if (m_CloseBtn != null) {
            m_CloseBtn.gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// Splits items on ';' and then each entry on ','. For example "1,0,500;4,2001,3" yields two
    /// rewards, (type 1, id 0, num 500) and (type 4, id 2001, num 3). An entry with fewer than
    /// three fields throws IndexOutOfRangeException, and a non-integer field throws
    /// FormatException. This includes an empty items string or a trailing ';', which produce an
    /// empty entry.
    /// </summary>
    private void GetData(int _id)
    {
        m_ChargeData = new ChargeData();
        m_ListGiftData = new List<CarbonReward>();
        m_ChargeData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(_id);
        m_StrItem = m_ChargeData.items;
        m_Arrs = m_StrItem.Split(';');
        foreach (string s in m_Arrs)
        {
            CarbonReward data = new CarbonReward();
            string[] path = s.Split(',');
            data.type = int.Parse(path[0]);
            data.id = int.Parse(path[1]);
            data.num = int.Parse(path[2]);
            m_ListGiftData.Add(data);
        }
    }
    /// <summary>
    /// Activates exactly one of the four buttons for types 1 to 4 and hides the other three. Button
    /// 4 is toggled through its parent, which also holds its old and new price labels. Type 1
    /// formats sale with costmoney_format2, types 2 and 3 show the bare sale number, and type 4
    /// shows saleorig and sale through the beforeprice and nowprice texts.
    /// </summary>
    private void chooseBtn(int _type)
    {
        switch (_type)
        {
            case 1:
                m_ShopBtn1.SetActive(true);
                m_ShopBtn2.SetActive(false);
                m_ShopBtn3.SetActive(false);
                m_ShopBtn4.transform.parent.gameObject.SetActive(false);
                m_Btn1Label.text = string.Format(TextItemManager.getInstance().GetText("costmoney_format2"),m_ChargeData.sale);
                break;
            case 2:
                m_ShopBtn1.SetActive(false);
                m_ShopBtn2.SetActive(true);
                m_ShopBtn3.SetActive(false);
                m_ShopBtn4.transform.parent.gameObject.SetActive(false);
                m_Btn2Label.text = m_ChargeData.sale.ToString();
                break;
            case 3:
                m_ShopBtn1.SetActive(false);
                m_ShopBtn2.SetActive(false);
                m_ShopBtn3.SetActive(true);
                m_ShopBtn4.transform.parent.gameObject.SetActive(false);
                m_Btn3Label.text = m_ChargeData.sale.ToString();
                break;
            case 4:
                m_ShopBtn1.SetActive(false);
                m_ShopBtn2.SetActive(false);
                m_ShopBtn3.SetActive(false);
                m_ShopBtn4.transform.parent.gameObject.SetActive(true);
                m_Btn4OldLabel.text = string.Format(TextItemManager.getInstance().GetText("beforeprice"), m_ChargeData.saleorig);
                m_Btn4NowLabel.text = string.Format(TextItemManager.getInstance().GetText("nowprice"), m_ChargeData.sale);
                break;
        }
    }
    /// <summary>
    /// When CheckGiftShopOverCount returns false for this id and its astrictctshop value, the
    /// button for this type loses its collider so clicks stop reaching OnClickShop. Its sprite is
    /// also tinted black.
    /// </summary>
    private void ChangeBtn(int _type)
    {
        if (!ServiceManager.ServiceScene.GetMainRole().CheckGiftShopOverCount(m_Id.ToString(),m_ChargeData.astrictctshop))
        {
            switch (_type)
            {
                case 1:
                    m_ShopBtn1.GetComponent<BoxCollider>().enabled = false;
                    m_ShopBtn1.GetComponent<UISprite>().color = new Color(0,0,0,255);
                    break;
                case 2:
                    m_ShopBtn2.GetComponent<BoxCollider>().enabled = false;
                    m_ShopBtn2.GetComponent<UISprite>().color = new Color(0, 0, 0, 255);
                    break;
                case 3:
                    m_ShopBtn3.GetComponent<BoxCollider>().enabled = false;
                    m_ShopBtn3.GetComponent<UISprite>().color = new Color(0, 0, 0, 255);
                    break;
                case 4:
                    m_ShopBtn4.GetComponent<BoxCollider>().enabled = false;
                    m_ShopBtn4.GetComponent<UISprite>().color = new Color(0, 0, 0, 255);
                    break;
            }
        }
    }
    /// <summary>
    /// Clones the m_Item template under m_ItemList once per reward, stepping each cell along x. Two
    /// cells sit 190 apart (0, 190), three sit 160 apart (0, 160, 320), four sit 130 apart (0, 130,
    /// 260, 390). Index i reads m_ListGiftData[i], so _count must not exceed that list's size.
    /// </summary>
    private void FoundItemList(int _count)
    {
        // Repeat call: only asks the existing cells to refresh, without reading _count.
        if (m_BItemList)
        {
            for (int i = 0; i < m_ListCommonChargeGift.Count; i++)
            {
                m_ListCommonChargeGift[i].GetShowItem();
            }
            return;
        }
        m_BItemList = true;
        for (int i = 0; i < _count; i++)
        {
            Vector3 Pos;
            Pos = new Vector3();
            switch (_count)
            {
                case 1:
                    Pos = Vector3.zero;
                    break;
                case 2:
                    Pos = new Vector3(i * 190, 0, 0);
                    break;
                case 3:
                    Pos = new Vector3(i * 160, 0, 0);
                    break;
                case 4:
                    Pos = new Vector3(i * 130, 0, 0);
                    break;
            }
            CommonChargeGift compe = null;
            DragItemData item = new DragItemData();
            item.position = Pos;
            item.parent = m_ItemList;
            item.scale = Vector3.one;
            item.root = m_Item;
            item.index = i;
            compe = CommonChargeGift.CreateCommonChargeGift(m_ListGiftData[i],item);
            m_ListCommonChargeGift.Add(compe);
        }
    }
    /// <summary>
    /// Moves the list left so the row of cells is centred and widens the frame per cell. For
    /// example, three cells at 0, 160 and 320 with the list at -155 land at -155, 5 and 165. Each
    /// extra cell widens the big background by 50 and moves the close button about 25 right, half
    /// that growth.
    /// </summary>
    private void ChoosePosScale(int _count)
    {
        switch (_count)
        {
            case 1:
                m_ItemList.transform.localPosition = Vector3.zero;
                m_CloseBtn.transform.localPosition = new Vector3(204f, 189f, 0);
                m_Biaotibg.width = 215;
                m_Bigbg.width = 450;
                m_Smallbg.width = 390;
                break;
            case 2:
                m_ItemList.transform.localPosition = new Vector3(-95f, 0, 0);
                m_CloseBtn.transform.localPosition = new Vector3(229f, 189f, 0);
                m_Biaotibg.width = 225;
                m_Bigbg.width = 500;
                m_Smallbg.width = 440;
                break;
            case 3:
                m_ItemList.transform.localPosition = new Vector3(-155f, 0, 0);
                m_CloseBtn.transform.localPosition = new Vector3(254f, 189f, 0);
                m_Biaotibg.width = 235;
                m_Bigbg.width = 550;
                m_Smallbg.width = 490;
                break;
            case 4:
                m_ItemList.transform.localPosition = new Vector3(-194f, 0, 0);
                m_CloseBtn.transform.localPosition = new Vector3(280f, 189f, 0);
                m_Biaotibg.width = 245;
                m_Bigbg.width = 600;
                m_Smallbg.width = 540;
                break;
        }
    }
    /// <summary>
    /// All four shop buttons share OnClickShop because only one is visible. The pay callback sits
    /// on the global dispatcher and must be removed through RemoveListener, which Destroy calls.
    /// </summary>
    private void RiseventListener()
    {
        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
        UIEventListener.Get(m_ShopBtn1).onClick = OnClickShop;
        UIEventListener.Get(m_ShopBtn2).onClick = OnClickShop;
        UIEventListener.Get(m_ShopBtn3).onClick = OnClickShop;
        UIEventListener.Get(m_ShopBtn4).onClick = OnClickShop;
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
    }
    private void RemoveListener()
    {
        UIEventListener.Get(m_CloseBtn).onClick = null;
        UIEventListener.Get(m_ShopBtn1).onClick = null;
        UIEventListener.Get(m_ShopBtn2).onClick = null;
        UIEventListener.Get(m_ShopBtn3).onClick = null;
        UIEventListener.Get(m_ShopBtn4).onClick = null;
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
    }
    /// <summary>
    /// Runs the controller's one-shot Close callback and clears it so it cannot run twice, then
    /// closes this window by path. If the window was opened from the fight relive flow, closing
    /// without buying loses the fight, and the relive flag is reset either way.
    /// </summary>
    private void OnClickClose(GameObject obj)
    {
        if (CommonChargeGiftController.GetInstance().Close != null)
        {
            CommonChargeGiftController.GetInstance().Close();
            CommonChargeGiftController.GetInstance().Close = null;
        }
        UIManager.CloseUI("force/uinew/chargegift/commonchargegift");
        if (FightReliveController.getInstance().IsFightReliveControll)
        {
            FightManager.GetInstance().FightLose();
        }
        FightReliveController.getInstance().IsFightReliveControll = false;
    }
    /// <summary>
    /// Results for other windows are ignored by comparing uipath with this window's UIPath, the
    /// same path OnClickShop passes to DXIGame.Pay.
    /// </summary>
    private void OnPayCallBack(object obj)
    {
        PayCallBackEventArgs payCallBackEvent = obj as PayCallBackEventArgs;
        if (payCallBackEvent.uipath != UIPath)
        {
            return;
        }
        string id = payCallBackEvent.id;
        // The purchase sound plays only for single-reward gifts; multi-reward gifts get the
        // GainHintController popup in ConfirmAdd instead.
        if (m_ListGiftData.Count < 2)
        {
            PlayBuySuccessedSound();
        }
        // Each known product key grants through ConfirmAdd after 0.5 seconds, and some also
        // dispatch shop events for other listeners. An id matching none of these keys grants
        // nothing here.
        if (IAPPropID.IDContrains("NewPlayer_Charge", id))
        {
            CSharpEnumerator.Instance.YieldReturn(0.5f,ConfirmAdd); 
            IClientEventManager.ClientDispatcher.DispatchEvent(ShopController.Event_ChangeGift3,null);
        }
        else if (IAPPropID.IDContrains("Update_Charge", id))
        {
            CSharpEnumerator.Instance.YieldReturn(0.5f,ConfirmAdd); 
        }
        else if (IAPPropID.IDContrains("Relive_Charge", id))
        {
            CSharpEnumerator.Instance.YieldReturn(0.5f,ConfirmAdd); 
            IClientEventManager.ClientDispatcher.DispatchEvent(ShopController.Event_ChangeDebrisPay,null);
        }
        else if (IAPPropID.IDContrains("BabyExp_300000", id))
        {
            CSharpEnumerator.Instance.YieldReturn(0.5f,ConfirmAdd); 
        }
        else if (IAPPropID.IDContrains("Super_Skill", id))
        {
            CSharpEnumerator.Instance.YieldReturn(0.5f, ConfirmAdd);
            IClientEventManager.ClientDispatcher.DispatchEvent(ShopController.Event_ChangeDebrisPay, null);
        }
    }
    /// <summary>
    /// Maps the gift config id to a product key, passing UIPath so OnPayCallBack can recognise its
    /// own result. Any other id makes the click do nothing.
    /// </summary>
    private void OnClickShop(GameObject obj)
    {
        if(m_Id == 1015)
            DXIGame.Pay("NewPlayer_Charge",UIPath);
        else if (m_Id == 1016)
            DXIGame.Pay("Update_Charge",UIPath);
        else if (m_Id == 1021)
            DXIGame.Pay("Relive_Charge", UIPath);
        else if (m_Id == 1011)
            DXIGame.Pay("BabyExp_300000", UIPath); 
        else if (m_Id == 1013)
            DXIGame.Pay("Super_Skill", UIPath);
    }
    /// <summary>
    /// Records the purchase for this id, then grants every reward by type. stringid keeps the name
    /// or amount text of the reward just processed, and the single-reward hint uses it.
    /// </summary>
    private void ConfirmAdd()
    {
        string stringid = string.Empty;
        ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(m_Id.ToString());
        // The multi-reward summary popup is skipped while the fight relive flow is active.
        if (m_ListGiftData.Count > 1 && !FightReliveController.getInstance().IsFightReliveControll)
        {
            GainHintController.getInstance().InitUI(m_ListGiftData);
        }
        for (int i = 0; i < m_ListGiftData.Count; i++ )
        {
            CarbonReward data = m_ListGiftData[i];
            if (data.type == (int)(CarbonReward.BONUSTYOE.COIN))
            {
                ServiceManager.AddCoin(data.num);
                stringid = string.Format(TextItemManager.getInstance().GetText("coin_formation"), data.num);
            }
            else if (data.type == (int)(CarbonReward.BONUSTYOE.GOLD))
            {
                ServiceManager.AddGold(data.num);
                stringid = string.Format(TextItemManager.getInstance().GetText("gold_formation"), data.num);
            }
            else if (data.type == (int)(CarbonReward.BONUSTYOE.BABYEXP))
            {
                ServiceManager.ServiceScene.GetMainRole().AddBabyExp(data.num);
                stringid = string.Format(TextItemManager.getInstance().GetText("babyexp_formation"), data.num);
            }
            else if (data.type == (int)(CarbonReward.BONUSTYOE.ITEM))
            {
                //复活令
                if (data.id == (int)(PROP_TYPE.Resurrection))
                {
                    // During fight relive the resurrection item is used at once: time scale is
                    // restored to 1, the pause is lifted and the player revived. It is not added
                    // to the inventory and stringid is not set.
                    if (FightReliveController.getInstance().IsFightReliveControll)
                    {
                        Time.timeScale = 1;
                        IHelp.SetGamePause(false);
                        FightManager.GetInstance().Relive();
                    }
                    else
                    {
                        ServiceManager.AddItem(data.id, data.num);
                        ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData(data.id);
                        stringid = item.name;
                    }
                }
                else {
                    ServiceManager.AddItem(data.id, data.num);
                    ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData(data.id);
                    stringid = item.name;
                }
            }
            else if(data.type == (int)(CarbonReward.BONUSTYOE.NPC))
            {
                ServiceManager.AddNPC(data.id);
                HeroData item = ConfigManager.Instance.HeroConfigClass.GetHeroData(data.id);
                stringid = item.name;
            }
            // Sits inside the loop but only fires when there is a single reward, so at most one
            // hint appears.
            if (m_ListGiftData.Count < 2)
            {
                MsgHintController.getInstance().Hint(string.Format(TextItemManager.getInstance().GetText("lottery_hint_get_hint"), stringid));
            }
        }
        // The parameterless close skips the controller's Close callback and FightLose, so a
        // successful relive purchase does not end the fight.
        OnClickClose();
    }
    private void OnClickClose()
    {
        UIManager.CloseUI("force/uinew/chargegift/commonchargegift");
    }
    /// <summary>
    /// Plays the AudioSource on content/CC after 0.2 seconds, and only when the sound setting
    /// equals 1.
    /// </summary>
    public void PlayBuySuccessedSound()
    {
        var vAudio = transform.FindChild("content/CC").GetComponent<AudioSource>();
        if (vAudio != null && IHelp.GetSound() == 1)
        {
            vAudio.PlayDelayed(0.2f);
        }
    }
    /// <summary>
    /// Unregisters the button and pay listeners, then calls each cell's OnDestroy before dropping
    /// references to the data lists.
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();
        RemoveListener();
        for (int i = 0; i < m_ListCommonChargeGift.Count; i++)
        {
            m_ListCommonChargeGift[i].OnDestroy();
            m_ListCommonChargeGift[i] = null;
        }
        m_ChargeData = null;
        m_ListGiftData.Clear();
        m_ListGiftData = null;
        m_ScrollView = null;
    }
}
/// <summary>
/// One reward cell built from the shared template. m_Data is assigned before CreatDragItem so it is
/// already set if creation runs Init, whose SetData reads it.
/// </summary>
public class CommonChargeGift : UIDragItem
{
    private CarbonReward m_Data;
    private UISprite m_Kuang;
    private AsynTexture m_Icon;
    private UILabel m_Num;
    private GameObject m_Star;
    private GameObject m_Effect;
    private Transform m_Suipian;
    public static CommonChargeGift CreateCommonChargeGift(CarbonReward _data, DragItemData _Parameter)
    {
        CommonChargeGift compe = new CommonChargeGift();
        compe.m_Data = _data;
        compe.CreatDragItem(_Parameter);
        return compe;
    }

    public override void Init()
    {
        base.Init();
        m_Kuang = eg.FindChild("kuang").GetComponent<UISprite>();
        m_Icon = eg.FindChild("icon").GetComponent<AsynTexture>();
        m_Num = eg.FindChild("num").GetComponent<UILabel>();
        m_Star = eg.FindChild("star").gameObject;
        m_Effect = eg.FindChild("effect").gameObject;
        m_Suipian = eg.FindChild("Sprite");
        SetData();
        // Called after SetData has assigned the icon texture.
        m_Icon.GetComponent<UITexture>().MakePixelPerfect();
        RisEventListener();
    }
    private void RisEventListener()
    {
        UIEventListener.Get(m_Icon.gameObject).onClick = ClickIcon;
    }
    private void RemoveListener()
    {
        UIEventListener.Get(m_Icon.gameObject).onClick = null;
    }


    /// <summary>
    /// Opens the prop detail popup with a detail type matching the reward kind. Coin, gold and baby
    /// exp pass the amount, while item and NPC pass the id from their config record. Any other
    /// reward type does nothing.
    /// </summary>
    private void ClickIcon(GameObject obj)
    {
        if (m_Data.type == (int)CarbonReward.BONUSTYOE.COIN)
        {
            PropDetailController.getInstance().SetType((int)PropController.TYPE.UIPROPDETAIL_ID);
            PropDetailController.getInstance().SetData(m_Data.num);
            PropDetailController.getInstance().InitUi();
        }else if (m_Data.type == (int)CarbonReward.BONUSTYOE.GOLD)
        {
            PropDetailController.getInstance().SetType((int)PropController.TYPE.UIPROPDETAILOFGOLD_ID);
            PropDetailController.getInstance().SetData(m_Data.num);
            PropDetailController.getInstance().InitUi();
        }else if (m_Data.type == (int)CarbonReward.BONUSTYOE.ITEM)
        {
            ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData(m_Data.id);
            PropDetailController.getInstance().SetType((int)PropController.TYPE.UIPROPDETAIL);
            PropDetailController.getInstance().SetData(item.id);
            PropDetailController.getInstance().InitUi();
        }else if(m_Data.type == (int)CarbonReward.BONUSTYOE.NPC)
        {
            
                HeroData above = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_Data.id);
                PropDetailController.getInstance().SetType((int)PropController.TYPE.UIPROPDETAIL_HERO);
                PropDetailController.getInstance().SetData(above.id);
                PropDetailController.getInstance().InitUi();
            
        }else if(m_Data.type == (int)CarbonReward.BONUSTYOE.BABYEXP)
        {
            PropDetailController.getInstance().SetType((int)PropController.TYPE.UIPROPDETAIL_BABYEXP);
            PropDetailController.getInstance().SetData(m_Data.num);
            PropDetailController.getInstance().InitUi();
        }

    }
    /// <summary>
    /// Fills icon, label, frame and stars from the reward type. For task-class items and NPCs, star
    /// children "0" to "5" are enabled for indices below quality, and the row shifts left 10 per
    /// missing star. For example, quality 4 shows stars 0 to 3 and moves the row 20 left; quality 0
    /// or lower shows none.
    /// </summary>
    private void SetData()
    {
        if (m_Data.type == (int)(CarbonReward.BONUSTYOE.COIN))
        {
            m_Icon.SetData("force/icons/item/coin", Vector3.one);
            m_Star.SetActive(false);
            m_Num.text = TextItemManager.getInstance().GetText("gold") + m_Data.num;
        }
        else if (m_Data.type == (int)(CarbonReward.BONUSTYOE.GOLD))
        {
            m_Icon.SetData("force/icons/item/gold", Vector3.one);
            m_Star.SetActive(false);
            m_Num.text = TextItemManager.getInstance().GetText("diamond") + m_Data.num;
        }
        else if (m_Data.type == (int)(CarbonReward.BONUSTYOE.BABYEXP))
        {
            m_Icon.SetData("force/icons/item/4006", Vector3.one);
            m_Star.SetActive(false);
            m_Num.text =  TextItemManager.getInstance().GetText("babyexp") + m_Data.num;
        }
        else if (m_Data.type == (int)(CarbonReward.BONUSTYOE.ITEM))
        {
            ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData(m_Data.id);
            m_Icon.SetData(item.icon, Vector3.one);
            // Soul-class items show the Sprite overlay; for other items it keeps its prefab state.
            if (item.type == (int)(ItemsData.ClassType.SOUL))
            {
                m_Suipian.gameObject.SetActive(true);
            }
            // Frame code "0" hides the frame, "1" and "2" pick a sprite, and any other value keeps
            // the prefab sprite.
            if (item.kuang == "0")
            {
                m_Kuang.gameObject.SetActive(false);
            }
            else if (item.kuang == "1")
            {
                m_Kuang.spriteName = "iconbg_blue";
            }else if (item.kuang == "2")
            {
                m_Kuang.spriteName = "bg_skill";
            }
            m_Num.text = item.name + "x" + m_Data.num;
            if (item.type == (int)(ItemsData.ClassType.TASK))
            {
                int quality = item.quality;
                for (int i = 0; i < 6; i++)
                {
                    if (quality > i)
                    {
                        m_Star.transform.FindChild(i.ToString()).gameObject.SetActive(true);
                    }
                }
                Vector3 compose = m_Star.transform.localPosition;
                compose.x -= (6 - quality) * 10;
                m_Star.transform.localPosition = compose;
                m_Star.SetActive(true);
            }
            else
            {
                m_Star.SetActive(false);
            }
        }
        else if (m_Data.type == (int)(CarbonReward.BONUSTYOE.NPC))
        {
            HeroData hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_Data.id);
            m_Icon.SetData(hero.icon, Vector3.one);
            m_Num.text = hero.name;
            int quality = hero.quality;
            for (int i = 0; i < 6; i++)
            {
                if (quality > i)
                {
                    m_Star.transform.FindChild(i.ToString()).gameObject.SetActive(true);
                }
            }
            Vector3 compose = m_Star.transform.localPosition;
            compose.x -= (6 - quality) * 10;
            m_Star.transform.localPosition = compose;
            m_Star.SetActive(true);
        }
    }


    /// <summary>
    /// Unhooks the icon click set in RisEventListener and drops the reward reference.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        RemoveListener();
        m_Data = null;
    }
}
