/*
 * Shows a two-layout gift pack window for the charge id taken from ManyDragonsGiftController.
 * SetData parses the charge entry's item string into rewards, then fills reward names and star
 * rows in the layout for that id, along with prices, title and poster. ChangeBtn uses the same id
 * and charge data to lock the buy button when the purchase-limit check fails. Buying sends one of
 * two product names tagged with this window's UIPath. The matching pay callback plays a sound, and
 * half a second later it grants the rewards, records the purchase, shows staggered hints and
 * closes the window.
 */
using UnityEngine;
using System.Collections.Generic;
//多龙悠闲礼包
public class UIManyDragonsGift : UIBase
{
    private GameObject m_One;
    private GameObject m_Two;

    private GameObject m_CloseBtn;           // 关闭按钮
    private UILabel m_TitleName;// 标题描述
    private UILabel m_Poster;               //描述 
    private GameObject m_ShopBtn;            // 购买按钮
    private UILabel m_Btn1Label;
    private UILabel m_OldLabel;
    private UILabel m_NowLabel;

    private int m_Id;
    private ChargeData m_ChargeData;
    private List<CarbonReward> m_ListGiftData;

    #region
    private string m_StrItem;
    private string[] m_Arrs;
    #endregion

    // UI初始化
    public override void OnInit()
    {
        base.OnInit();
        Init();
    }

    // 初始化界面
    void Init()
    {
        m_One = transform.FindChild("content/CC/content/one").gameObject;
        m_Two = transform.FindChild("content/CC/content/two").gameObject;
        m_CloseBtn = transform.FindChild("content/CC/content/bg/btn/closebtn").gameObject;
        m_TitleName = transform.FindChild("content/CC/content/bg/tbg/biaotoufont").GetComponent<UILabel>();
        m_Poster = transform.FindChild("content/CC/content/bg/bbg/Label").GetComponent<UILabel>();
        m_ShopBtn = transform.FindChild("content/CC/content/btn/btn").gameObject;
        m_Btn1Label = transform.FindChild("content/CC/content/btn/btn/shop").GetComponent<UILabel>();
        m_OldLabel = transform.FindChild("content/CC/content/btn/oldLabel").GetComponent<UILabel>();
        m_NowLabel = transform.FindChild("content/CC/content/btn/nowLabel").GetComponent<UILabel>();
        m_Btn1Label.text = TextItemManager.getInstance().GetText("buy_format2");
        // SetData must run before ChangeBtn, which reads the m_Id and m_ChargeData that SetData
        // sets.
        SetData();           // 改变UI 界面的信息
        ChangeBtn();
        RisEventListener();  //事件监听

        //一期屏蔽原价
        if (GameConfig.GetWhite() != 1)
        {
            // When GetWhite() is not 1, the button text becomes buy_format3, and both price labels
            // and the Sprite beside them are hidden. Because this runs after SetData, it overrides
            // the prices written there.
            m_Btn1Label.text = TextItemManager.getInstance().GetText("buy_format3");
            m_OldLabel.gameObject.SetActive(false);
            m_NowLabel.gameObject.SetActive(false);
            m_OldLabel.transform.parent.FindChild("Sprite").gameObject.SetActive(false);
        }
    }

    #region 事件监听和接受

    // 注册按钮
    void RisEventListener()
    {
        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
        UIEventListener.Get(m_ShopBtn).onClick = OnClickShop;
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
    }

    // 注销事件
    void RemoveListener()
    {
        UIEventListener.Get(m_CloseBtn).onClick = null;
        UIEventListener.Get(m_ShopBtn).onClick = null;
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
    }

    // 去掉得到遮罩的限购遮罩 
    void ChangeBtn()
    {
        // A false result disables the button's collider so it ignores clicks, and tints its sprite
        // black.
        var shopfull = ServiceManager.ServiceScene.GetMainRole().CheckGiftShopOverCount(m_Id.ToString(), (int)m_ChargeData.astrictctshop);
        if (!shopfull)
        {
            m_ShopBtn.GetComponent<BoxCollider>().enabled = false;
            m_ShopBtn.GetComponent<UISprite>().color = new Color(0, 0, 0, 255);
        }
    }

    //初始化 多龙悠闲礼包
    void SetData()
    {
        m_Id = ManyDragonsGiftController.GetInstance().Id;
        m_ChargeData = new ChargeData();
        m_ListGiftData = new List<CarbonReward>();
        m_ChargeData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(m_Id);
        m_StrItem = m_ChargeData.items;
        // This uses the same 'type,id,num' entries separated by ';' as the dragon pack; a
        // malformed entry throws from the indexing or int.Parse.
        m_Arrs = m_StrItem.Split(';');
        for (int i = 0; i < m_Arrs.Length; i++)
        {
            CarbonReward temp = new CarbonReward();
            string[] pair = m_Arrs[i].Split(',');
            temp.type = int.Parse(pair[0]);
            temp.id = int.Parse(pair[1]);
            temp.num = int.Parse(pair[2]);
            m_ListGiftData.Add(temp);
        }

        // Id 1029 uses layout one, where each reward is read as an item (type 3) or otherwise as a
        // hero. Id 1030 uses layout two and treats every reward as a hero. Reward i fills the
        // child named 'name' plus i, so the layout needs one such child per reward; other ids
        // leave both layouts untouched.
        switch (m_Id)
        {
            case 1029:               //套装礼包
                m_One.SetActive(true);
                m_Two.SetActive(false);
                for (int i = 0; i < m_ListGiftData.Count; i++)
                {
                    Transform nametemp = m_One.transform.FindChild("name" + i);
                    Transform starroot = nametemp.FindChild("star");
                    if (m_ListGiftData[i].type == 3)
                    {
                        ItemsData itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(m_ListGiftData[i].id);
                        var quality = itemdata.quality;
                        nametemp.GetComponent<UILabel>().text = itemdata.name;
                        // Stars 0 through quality-1 are switched on, and the row then moves left
                        // 10 units per star below five. For example, quality 3 lights stars 0, 1
                        // and 2 and shifts x by -20.
                        for (int j = 0; j < 5; j++)
                        {
                            if (quality > j)
                            {
                                starroot.FindChild(j.ToString()).gameObject.SetActive(true);
                            }
                        }
                        Vector3 temppos = starroot.localPosition;
                        temppos.x -= (5 - quality) * 10;
                        starroot.localPosition = temppos;
                    }
                    else
                    {
                        HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_ListGiftData[i].id);
                        var quality = herodata.quality;
                        nametemp.GetComponent<UILabel>().text = herodata.name;
                        for (int j = 0; j < 5; j++)
                        {
                            if (quality > j)
                            {
                                starroot.FindChild(j.ToString()).gameObject.SetActive(true);
                            }
                        }
                        Vector3 temppos = starroot.localPosition;
                        temppos.x -= (5 - quality) * 10;
                        starroot.localPosition = temppos;
                    }
                }
                break;
            case 1030:           //宝宝礼包
                m_One.SetActive(false);
                m_Two.SetActive(true);
                for (int i = 0; i < m_ListGiftData.Count; i++)
                {
                    HeroData itemdata = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_ListGiftData[i].id);
                    var quality = itemdata.quality;
                    Transform nametemp = m_Two.transform.FindChild("name" + i);
                    nametemp.GetComponent<UILabel>().text = itemdata.name;
                    Transform starroot = nametemp.FindChild("star");
                    for (int j = 0; j < 5; j++)
                    {
                        if (quality > j)
                        {
                            starroot.FindChild(j.ToString()).gameObject.SetActive(true);
                        }
                    }
                    Vector3 temppos = starroot.localPosition;
                    temppos.x -= (5 - quality) * 10;
                    starroot.localPosition = temppos;
                }
                break;
            default:
                break;
        }

        m_OldLabel.text = string.Format(TextItemManager.getInstance().GetText("beforeprice"), m_ChargeData.saleorig);
        m_NowLabel.text = string.Format(TextItemManager.getInstance().GetText("nowprice"), m_ChargeData.sale);

        // The title and poster come straight from the charge entry.
        m_TitleName.text = m_ChargeData.name;
        m_Poster.text = m_ChargeData.poster;
    }


    // 关闭
    void OnClickClose(GameObject obj)
    {
        UIManager.CloseUI("force/uinew/chargegift/manydragonsgift");
    }

    // 支付回调
    void OnPayCallBack(object obj)
    {
        var tempargs = obj as PayCallBackEventArgs;
        if (tempargs.uipath != UIPath)
            return;
        string tempid = tempargs.id;
        // The sound plays for any purchase routed to this window, but rewards are granted only
        // when the product id matches the one for m_Id, after a 0.5 s delay.
        PlayBuySuccessedSound();
        if (m_Id == 1029)
        {
            if (IAPPropID.IDContrains("Suit_Charge", tempid))
            {
                CSharpEnumerator.Instance.YieldReturn(0.5f, ConfirmAdd);
            }

        }
        else
        {
            if (IAPPropID.IDContrains("Baby_Four", tempid))
            {
                CSharpEnumerator.Instance.YieldReturn(0.5f, ConfirmAdd);
            }
        }
    }

    // 点击购买按钮
    void OnClickShop(GameObject obj)
    {
        // Id 1029 buys Suit_Charge and every other id buys Baby_Four, matching the checks in
        // OnPayCallBack.
        if (m_Id == 1029)
        {
            DXIGame.Pay("Suit_Charge", UIPath);
        }
        else
        {
            DXIGame.Pay("Baby_Four", UIPath);
        }

    }

    /// <summary>
    /// 充值声音
    /// </summary>
    public void PlayBuySuccessedSound()
    {
        AudioSource kAudio = transform.FindChild("content/CC").GetComponent<AudioSource>();
        if (kAudio != null && IHelp.GetSound() == 1)
        {
            kAudio.PlayDelayed(0.2f);
        }
    }


    // 购买成功走这个方法
    void ConfirmAdd()
    {
        // Event_ChangeGift3 is dispatched and the purchase counted through SetAstrictshop before
        // any reward is granted.
        IClientEventManager.ClientDispatcher.DispatchEvent(ShopController.Event_ChangeGift3, null);
        ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(m_Id.ToString());
        string text = string.Empty;
        for (int i = 0; i < m_ListGiftData.Count; i++)
        {
            CarbonReward tempreward = m_ListGiftData[i];
            // Only types 3 (added as items) and 4 (unlocking the main role's NPC) are granted
            // here, and an unlocked NPC is saved without any formation change.
            if (tempreward.type == 3)
            {
                ServiceManager.AddItem(tempreward.id, tempreward.num);
                ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData(tempreward.id);
                text = item.name;
            }
            else if (tempreward.type == 4)
            {
                NpcObject manyll = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(tempreward.id);
                if (manyll.isLock)
                {
                    manyll.isLock = false;
                    ServiceManager.InsertNpcInfo(manyll);
                }
                HeroData item = ConfigManager.Instance.HeroConfigClass.GetHeroData(tempreward.id);
                text = item.name;
            }
            string hintText = TextItemManager.getInstance().GetText("lottery_hint_get_hint");
            hintText = string.Format(hintText, text);
            // Each reward gets a hint delayed by 0.4 s times its index, so three rewards show
            // hints at 0, 0.4 and 0.8 s.
            MsgHintController.getInstance().DelayHint(hintText, 0.4f * i);

        }
        // Passing null works because the close handler ignores its argument.
        OnClickClose(null);
    }
    #endregion

    //清理数据
    public override void Destroy()
    {
        base.Destroy();
        // Listener removal comes before the parsed data below is released, so no pay callback
        // arrives after the reward list is cleared.
        RemoveListener();
        m_ChargeData = null;
        m_ListGiftData.Clear();
        m_Arrs = new string[] { };

    }
}
