/*
 * Shows a new-player dragon gift pack window. On init it finds its widgets and reads the charge id
 * from DragonNewGiftController. That id picks one of four background textures, and the charge
 * entry's item string is parsed into a reward list. The buy button starts a store payment for a
 * product name chosen by the id, and the result comes back on the shared Event_PayCallBack event,
 * handled only when its uipath matches this window. A matching purchase grants the rewards,
 * records the purchase count, runs the controller's one-shot Pay callback and closes the window;
 * Destroy removes the listeners Init added.
 */
using System.Collections.Generic;
using UnityEngine;

// 紫宝龙套新手专享礼包
public class UIDragonNewGift : UIBase
{
    #region UI的组价
    private GameObject mTexture1;
    private GameObject mTexture2;
    private GameObject mTexture3;
    private GameObject mTexture4;

    private GameObject m_CloseBtn;           // 关闭按钮
    private GameObject m_ShopBtn;            // 购买按钮
    private UILabel m_OldShopLabel;          // 之前的价格
    private UILabel m_NowShopLabel;          // 现在的价格
    private UILabel m_BtnText;
    private Transform m_trandes;
    #endregion

    #region 购买后更新信息
    private bool m_BItemList;
    private int m_Id;
    private ChargeData m_ChargeData;
    List<CarbonReward> m_ListGiftData;
    CarbonReward m_CarbonReward;
    private NpcObject m_Npcdata;
    #endregion

    #region  字符串解析
    private string m_StrItem;
    private string[] m_Arrs;
    #endregion

    private NpcObject prehero;
    private int astrictshopnum;

    #region unity自带方法
    public override void OnInit()
    {
        base.OnInit();
        Init();
    }
    #endregion

    #region 相关逻辑方法
    // 初始化界面
    void Init()
    {
        //UI赋值
        mTexture1 = transform.FindChild("content/CC/content/bg/bbg/texture1").gameObject;
        mTexture2 = transform.FindChild("content/CC/content/bg/bbg/texture2").gameObject;
        mTexture3 = transform.FindChild("content/CC/content/bg/bbg/texture3").gameObject;
        mTexture4 = transform.FindChild("content/CC/content/bg/bbg/texture4").gameObject;
        m_CloseBtn = transform.FindChild("content/CC/content/bg/btn/closebtn").gameObject;
        m_ShopBtn = transform.FindChild("content/CC/content/btn/btn").gameObject;
        m_trandes = transform.FindChild("content/CC/content/btn/trandes");
        m_OldShopLabel = transform.FindChild("content/CC/content/btn/trandes/oldLabel").GetComponent<UILabel>();
        m_NowShopLabel = transform.FindChild("content/CC/content/btn/trandes/nowLabel").GetComponent<UILabel>();
        m_BtnText = transform.FindChild("content/CC/content/btn/btn/shop").GetComponent<UILabel>();

        LHelp.GreenVersionBlackBtn(GameConfig.GetGreenVersion(), m_BtnText, m_trandes);

        //ios审批
        if (GameConfig.GetGreenVersion() == 2)
        {
            // When GameConfig.GetGreenVersion() returns 2, the close button starts hidden and
            // ShowClose turns it back on 1.5 seconds later through CSharpEnumerator.
            m_CloseBtn.gameObject.SetActive(false);
            CSharpEnumerator.Instance.YieldReturn(1.5f, ShowClose);
        }
        else
        {
            m_CloseBtn.gameObject.SetActive(true);
        }

        // The id must be read before SetData, because both the texture choice and the
        // charge-config lookup depend on it.
        m_Id = DragonNewGiftController.GetInstance().Id;

        // 改变UI 界面的信息
        SetData(m_Id);

        //事件监听
        RiseventListener();
    }

    void ShowClose()
    {
        // A Unity object destroyed before the 1.5 s delay ends compares equal to null, so this
        // check skips the call once the window is gone.
        if (m_CloseBtn != null)
        {
            m_CloseBtn.gameObject.SetActive(true);
        }
    }


    // 改变UI 界面的信息
    void SetData(int _id)
    {
        // Ids 1051, 1052, 1053 and 1055 each show exactly one of the four textures and hide the
        // rest; any other id leaves them as the prefab set them.
        if (_id == 1051)
        {
            mTexture1.SetActive(true);
            mTexture2.SetActive(false);
            mTexture3.SetActive(false);
            mTexture4.SetActive(false);
        }
        else if (_id == 1052)
        {
            mTexture1.SetActive(false);
            mTexture2.SetActive(true);
            mTexture3.SetActive(false);
            mTexture4.SetActive(false);
        }
        else if (_id == 1053)
        {
            mTexture1.SetActive(false);
            mTexture2.SetActive(false);
            mTexture3.SetActive(true);
            mTexture4.SetActive(false);
        }
        else if (_id == 1055)
        {
            mTexture1.SetActive(false);
            mTexture2.SetActive(false);
            mTexture3.SetActive(false);
            mTexture4.SetActive(true);
        }
        
        m_ChargeData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(_id);

        //限购到达次数 灰掉
        bool shopfull = ServiceManager.ServiceScene.GetMainRole().CheckGiftShopOverCount(_id.ToString(), (int)m_ChargeData.astrictctshop);
        // When CheckGiftShopOverCount returns false, the buy button's collider is switched off so
        // it takes no clicks, and its sprite is tinted black.
        if (!shopfull)
        {
            m_ShopBtn.GetComponent<BoxCollider>().enabled = false;
            m_ShopBtn.GetComponent<UISprite>().color = new Color(0, 0, 0, 255);
        }

        m_OldShopLabel.text = string.Format(TextItemManager.getInstance().GetText("beforeprice"), m_ChargeData.saleorig);
        m_NowShopLabel.text = string.Format(TextItemManager.getInstance().GetText("nowprice"), m_ChargeData.sale);

        m_ListGiftData = new List<CarbonReward>();
        m_StrItem = m_ChargeData.items;

        // Entries are split by ';' and each entry holds 'type,id,num' split by ','. For example
        // '3,2001,5;2,0,100' gives two rewards: 5 of item 2001 with type 3, and 100 with type 2.
        // An entry with fewer than three integer fields makes the indexing or int.Parse throw.
        m_Arrs = m_StrItem.Split(';');

        for (int i = 0; i < m_Arrs.Length; i++)
        {
            CarbonReward tempcarbon = new CarbonReward();
            string[] pair = m_Arrs[i].Split(',');

            tempcarbon.type = int.Parse(pair[0]);
            tempcarbon.id = int.Parse(pair[1]);
            tempcarbon.num = int.Parse(pair[2]);

            m_ListGiftData.Add(tempcarbon);
        }
    }

    // 注册按钮
    void RiseventListener()
    {
        // Assigning onClick replaces any earlier handler rather than adding one; the pay event
        // listener is paired with the RemoveEventListener call in RemoveListener.
        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
        UIEventListener.Get(m_ShopBtn).onClick = OnClickShop;
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
    }

    // 注销按钮
    void RemoveListener()
    {
        UIEventListener.Get(m_CloseBtn).onClick = null;
        UIEventListener.Get(m_ShopBtn).onClick = null;
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
    }

    // 点击关闭按钮
    void OnClickClose(GameObject obj)
    {
        // The controller's Close callback runs at most once per assignment, because it is invoked
        // and then cleared.
        if (DragonNewGiftController.GetInstance().Close != null)
        {
            DragonNewGiftController.GetInstance().Close();
            DragonNewGiftController.GetInstance().Close = null;
        }

        //体验服，飞出宝宝没被购买时需要解除暂停
        if (DragonNewGiftController.GetInstance().BabyTry)
        {
            IHelp.SetGamePause(false);
            DragonNewGiftController.GetInstance().BabyTry = false;
        }

        IHelp.SetGamePause(false);
        HeroDetailController.getInstance().IsHerodetail = false;
        UIManager.CloseUI("force/uinew/chargegift/dragonnewgift");
    }

    // 点击关闭按钮
    void OnClickClose()
    {
        // This overload is used after a purchase. It clears the Close callback without calling it
        // and leaves the game pause alone, because OnPayCallBack has already lifted it.
        DragonNewGiftController.GetInstance().Close = null;
        HeroDetailController.getInstance().IsHerodetail = false;
        UIManager.CloseUI("force/uinew/chargegift/dragonnewgift");
    }

    // 支付回调
    void OnPayCallBack(object obj)
    {
        var tempargs = obj as PayCallBackEventArgs;
        // Every open gift window hears Event_PayCallBack; comparing uipath with this window's
        // UIPath keeps it from granting rewards for another window's purchase.
        if (tempargs.uipath != UIPath)
            return;
        string tempid = tempargs.id;
        IHelp.SetGamePause(false);
        // The three product checks are separate ifs, so each check that matches grants the reward
        // list and records the purchase. UltimateDragon also dispatches Event_TryBabyGet before
        // granting.
        if (IAPPropID.IDContrains("DragonTreasure", tempid))
        {
            ConfirmAdd();
            ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(m_Id.ToString());
        }
        if (IAPPropID.IDContrains("UltimateDragon", tempid))
        {
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_TryBabyGet", null);
            ConfirmAdd();
            ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(m_Id.ToString());
        }
        if (IAPPropID.IDContrains("SuperDragon", tempid))
        {
            ConfirmAdd();
            ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(m_Id.ToString());
        }
    }

    // 点击购买按钮
    void OnClickShop(GameObject obj)
    {
        // Id 1051 buys SuperDragon, 1052 DragonTreasure and 1053 UltimateDragon. UIPath is passed
        // so the later pay callback can be matched back to this window.
        if (m_Id == 1051)
        {
            DXIGame.Pay("SuperDragon", UIPath);
        }
        if (m_Id == 1052)
        {
            DXIGame.Pay("DragonTreasure", UIPath);
        }
        if (m_Id == 1053)
        {
            DXIGame.Pay("UltimateDragon", UIPath);
        }
    }

    //充值声音
    public void PlayBuySuccessedSound()
    {
        AudioSource kAudio = transform.FindChild("content/CC").GetComponent<AudioSource>();
        // The sound plays only when an AudioSource sits on content/CC and the sound setting reads
        // 1, and it starts 0.2 s later.
        if (kAudio != null && IHelp.GetSound() == 1)
        {
            kAudio.PlayDelayed(0.2f);
        }
    }

    // 确定添加所购买道具英雄金币等
    void ConfirmAdd()
    {
        // When IsHerodetail is set, GainHintController gets GetInCarbon as its close callback
        // before InitUI shows the reward list.
        if (HeroDetailController.getInstance().IsHerodetail)
        {
            GainHintController.getInstance().Close = CarbonMissionController.getInstance().GetInCarbon;
        }
        GainHintController.getInstance().InitUI(m_ListGiftData);

        // Rewards are granted by type: 2 adds coin, 1 gold, 6 baby experience, 3 an item by id,
        // and 4 unlocks the main role's NPC with that id. Any other type is shown in the hint but
        // grants nothing here.
        for (int i = 0; i < m_ListGiftData.Count; i++)
        {
            CarbonReward tempreward = m_ListGiftData[i];

            if (tempreward.type == 2)
            {
                ServiceManager.AddCoin(tempreward.num);
            }
            else if (tempreward.type == 1)
            {
                ServiceManager.AddGold(tempreward.num);
            }
            else if (tempreward.type == 6)
            {
                ServiceManager.ServiceScene.GetMainRole().AddBabyExp(tempreward.num);
            }
            else if (tempreward.type == 3)
            {
                ServiceManager.AddItem(tempreward.id, tempreward.num);
                ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData(tempreward.id);
            }
            else if (tempreward.type == 4)
            {
                NpcObject manyll = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(tempreward.id);
                if (manyll.isLock)
                {
                    manyll.isLock = false;
                    // A newly unlocked NPC with isBaby 1 is put into formation (isFormation 4)
                    // only when the role has no formation baby yet, and the NPC is then saved
                    // through InsertNpcInfo. An NPC that is already unlocked is left unchanged.
                    if (manyll.isBaby == 1)
                    {
                        NpcObject fam = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
                        if (fam == null)
                        {
                            manyll.isFormation = 4;
                        }
                    }

                    ServiceManager.InsertNpcInfo(manyll);
                }
                HeroData item = ConfigManager.Instance.HeroConfigClass.GetHeroData(tempreward.id);
            }
        }

        // The controller's Pay callback fires once and is then cleared, like Close.
        if (DragonNewGiftController.GetInstance().Pay != null)
        {
            DragonNewGiftController.GetInstance().Pay();
            DragonNewGiftController.GetInstance().Pay = null;
        }

        // A refresh event carries 102 for id 1052 and 103 for id 1053; other ids send none.
        if (m_Id == 1052)
        {
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 102);
        }
        else if (m_Id == 1053)
        {
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 103);
        }
        OnClickClose();
    }
    #endregion


    public override void Destroy()
    {
        base.Destroy();
        // This pairs with RiseventListener, so a destroyed window no longer receives pay callbacks
        // or clicks.
        RemoveListener();
    }
}
