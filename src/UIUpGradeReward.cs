/*
 * Shows the level-up gift package for the current upgrade event and grants its rewards. Init finds
 * the widgets, reads the event from UpGradeRewardController, and picks one of two layouts from its
 * gift type. Type 1 fills content1 and grants the gift for free on confirm. Type 2 fills content2
 * with a priced shop button that goes through DXIGame.Pay. Both layouts parse the charge config's
 * items string into mGifts and fill up to three slots, and clicking a slot opens
 * PropDetailController for that reward. GetGift does the granting: it runs 0.5 s after a confirm
 * or a matching pay callback, re-parses the items, applies each reward, queues staggered hints and
 * closes the window.
 */
using UnityEngine;
//升级礼包 
public class UIUpGradeReward : UIBase
{
    private UILabel mLabel;
    private UILabel mPasterLabel;
    private float mFCharge;
    private UILabel mLNum;
    private UILabel mRNum;
    private GameObject mCloseBtn;
    private GameObject mShopBtn;
    private UILabel mShopLabel;
    private GameObject mConfirm;
    private UIPanel mUIPanel;
    /// <summary>
    /// Supplies the gift type (1 confirm, 2 shop) and gift id; read in Init, GetGift and CloseBtn.
    /// </summary>
    private UpGradeEventData mEventMode;
    private UpGradeData costdata;
    private ChargeData mChanrgeData;
    //商城模式
    private GameObject mContent1;
    private GameObject mContent2;

    /// <summary>
    /// Rewards parsed from the charge config; entry i is shown in the slot named i, which
    /// ClickIconEvnt relies on to map a clicked slot back to its reward.
    /// </summary>
    private System.Collections.Generic.List<CarbonReward> mGifts;
    /// <summary>
    /// Set on the first confirm and never reset, so in confirm mode only one GetGift is scheduled
    /// per window, whether it came from the confirm button or the close button.
    /// </summary>
    private bool mConfirmed;
    public override void OnInit()
    {
        base.OnInit();
        Init();
    }
    private void Init()
    {
        // Takes the UIPanel on the parent of "content"; sortingOrder 1000 draws it above panels
        // with a lower order.
        mUIPanel = transform.FindChild("content").parent.GetComponent<UIPanel>();
        mUIPanel.sortingOrder = 1000;
        mContent1 = transform.FindChild("content/CC/content1").gameObject;
        mContent2 = transform.FindChild("content/CC/content2").gameObject;
        mLabel = transform.FindChild("content/CC/tbg/biaotoufont").GetComponent<UILabel>();
        mPasterLabel = transform.FindChild("content/CC/bbg/Label").GetComponent<UILabel>();
        mLNum = mContent1.transform.FindChild("L/num").GetComponent<UILabel>();
        mRNum = mContent1.transform.FindChild("R/num").GetComponent<UILabel>();
        mCloseBtn = transform.FindChild("content/CC/closebtn").gameObject;
        mShopBtn = mContent2.transform.FindChild("btn2").gameObject;
        mShopLabel = mContent2.transform.FindChild("btn2/Label 1").GetComponent<UILabel>();
        mConfirm = mContent1.transform.FindChild("btn").gameObject;
        mLabel.text = TextItemManager.getInstance().GetText("upgradegiftname");
        // Must be read before ChangeType, because both layout setups use its GetGiftId to find the
        // charge data.
        mEventMode = UpGradeRewardController.getInstance().GetUpGradeEvent();

        // Gift types other than 1 or 2 leave both content objects in their prefab state and mGifts
        // null.
        ChangeType(mEventMode.GetGiftType);
        LHelp.SetWhiteBlackBtn(GameConfig.GetWhite(), mShopBtn.transform.FindChild("Sprite").GetComponent<UISprite>());
       
        // Button handlers are bound only after every widget reference above has been found.
        RisEventListener();
    }
    private void ChangeType(int flag)
    {
        switch (flag)
        {
            case 1:
                SetConfirm();
                break;
            case 2:
                SetShopInfo();
                break;
        }
    }
    //商城购买
    private void SetShopInfo()
    {
        //计费系统相关
        mContent1.SetActive(false);
        mContent2.SetActive(true);
        // The event's gift id keys the charge config; the poster text goes to the bottom label in
        // both modes.
        mChanrgeData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(mEventMode.GetGiftId);        
        mPasterLabel.text = mChanrgeData.poster;
        
        // The shop button shows the sale price through the "costmoney_format2" format string.
        mShopLabel.text = string.Format(TextItemManager.getInstance().GetText("costmoney_format2"), mChanrgeData.sale);
        string nocharge = TextItemManager.getInstance().GetText("packagecharge");
        
        //礼包
        mFCharge = mChanrgeData.sale;
        mGifts = new System.Collections.Generic.List<CarbonReward>();
        string items = mChanrgeData.items;
        // Entries are separated by ';' and each holds "type,id,num", e.g. "1,0,500;4,1001,1" gives
        // two rewards. Every entry needs three integer fields, or int.Parse throws and setup
        // stops.
        string[] keyValues = items.Split(';');
        foreach (string item in keyValues)
        {
            CarbonReward reward = new CarbonReward();
            string[] vs = item.Split(',');
            reward.type = int.Parse(vs[0]);
            reward.id = int.Parse(vs[1]);
            reward.num = int.Parse(vs[2]);
            mGifts.Add(reward);
        }
        int numCount = mGifts.Count;
        // The layout has three slots named "0", "1" and "2". Rewards past the third are not shown,
        // and slots with no reward are hidden.
        int max = 3;
        for (int i = 0; i < max; i++)
        {
            Transform itemtra = mContent2.transform.FindChild(i.ToString());
            if (i < mGifts.Count)
            {
                AsynTexture icon = itemtra.transform.FindChild("icon").GetComponent<AsynTexture>();
                Transform star = itemtra.transform.FindChild("star");
                GameObject effectGo = itemtra.transform.FindChild("effect").gameObject;
                UILabel numlabel = itemtra.transform.FindChild("num").GetComponent<UILabel>();
                Transform scroll = itemtra.transform.FindChild("Sprite");

                CarbonReward reward = mGifts[i];
                Vector3 pos = itemtra.transform.localPosition;
                // Shifts each shown slot by (count - 3) * 80 on x. With 3 gifts there is no shift,
                // with 2 gifts each moves +80, and with 1 gift it moves +160.
                pos.x -= (numCount - 3)*80;
                itemtra.transform.localPosition = pos;
                // Each branch sets the icon, the label, and the visibility of the star row and of
                // the "Sprite" overlay for one reward type.
                if (reward.type == (int)ItemType.Coin)
                {
                    icon.SetData("force/icons/item/coin", Vector3.one);
                    star.gameObject.SetActive(false);
                    numlabel.text = TextItemManager.getInstance().GetText("gold") + "x" + reward.num;
                    // Only the coin branch hides the effect; other types keep its prefab state.
                    effectGo.SetActive(false);
                    scroll.gameObject.SetActive(false);
                }
                else if (reward.type == (int)ItemType.Diamond)
                {
                    icon.SetData("force/icons/item/gold", Vector3.one);
                    star.gameObject.SetActive(false);
                    numlabel.text = TextItemManager.getInstance().GetText("diamond") + "x" + reward.num;
                    scroll.gameObject.SetActive(false);
                }
                else if (reward.type == (int)ItemType.BabyExp)
                {
                    icon.SetData("force/icons/item/4006", Vector3.one);
                    star.gameObject.SetActive(false);
                    // Unlike coin and diamond, the baby exp label appends the amount with no "x".
                    numlabel.text = TextItemManager.getInstance().GetText("babyexp") + reward.num;
                    scroll.gameObject.SetActive(false);
                }
                else if (reward.type == (int)ItemType.Item)
                {
                    ItemsData idata = ConfigManager.Instance.ItemsConfigClass.GetItemData(reward.id);
                    icon.SetData(idata.icon, Vector3.one);
                    numlabel.text = idata.name;
                    // Only items of type 2 show a star row, with as many stars as the item's
                    // quality.
                    if (idata.type == 2)
                    {
                        int level = idata.quality;
                        // Enables star children "0".."5" for n below the quality, so quality 4
                        // turns on 0 to 3. Higher children are not switched off here and keep
                        // their prefab state.
                        for (int n = 0; n < 6; n++)
                        {
                            if (level > n)
                            {
                                star.FindChild(n.ToString()).gameObject.SetActive(true);
                            }
                        }
                        Vector3 p = star.localPosition;
                        // Moves the star row left by (6 - quality) * 10, e.g. quality 4 moves it
                        // 20 units.
                        p.x -= (6 - level) * 10;
                        star.localPosition = p;
                        star.gameObject.SetActive(true);
                    }else
                    {
                        star.gameObject.SetActive(false);
                    }
                    // Piece items show the "Sprite" overlay; every other item hides it.
                    if (idata.type == (int)PropItemType.Piece)
                    {
                        scroll.gameObject.SetActive(true);
                    }
                    else
                    {
                        scroll.gameObject.SetActive(false);
                    }
                  
                }
                else if (reward.type == (int)ItemType.Hero)
                {
                    HeroData hdata = ConfigManager.Instance.HeroConfigClass.GetHeroData(reward.id);
                    icon.SetData(hdata.icon, Vector3.one);
                    numlabel.text = hdata.name;
                    int level = hdata.quality;
                    // Heroes always show the star row, filled and shifted by quality the same way
                    // as type-2 items.
                    for (int n = 0; n < 6; n++)
                    {
                        if (level > n)
                        {
                            star.FindChild(n.ToString()).gameObject.SetActive(true);
                        }
                    }
                    Vector3 p = star.localPosition;
                    p.x -= (6 - level) * 10;
                    star.localPosition = p;
                    star.gameObject.SetActive(true);
                    scroll.gameObject.SetActive(false);
                }
                // The slot object's name is its index into mGifts when clicked.
                UIEventListener.Get(itemtra.gameObject).onClick = ClickIconEvnt;
            }
            else
            {
                itemtra.gameObject.SetActive(false);
            }
        }
    }


    private void ClickIconEvnt(GameObject go)
    {
        // Slot names "0".."2" parse to the list position of the reward that slot displays.
        int index = int.Parse(go.name);
        CarbonReward reward = mGifts[index];
        // Each reward type maps to a detail type code: coin 2, diamond 3, baby exp 6, item 1, hero
        // 5. Currencies pass their amount as data, while items and heroes pass the config id.
        if (reward.type == (int)ItemType.Coin)
        {
            PropDetailController.getInstance().SetType(2);
            PropDetailController.getInstance().SetData(reward.num);
            PropDetailController.getInstance().InitUi();
        }
        else if (reward.type == (int)ItemType.Diamond)
        {
            PropDetailController.getInstance().SetType(3);
            PropDetailController.getInstance().SetData(reward.num);
            PropDetailController.getInstance().InitUi();
        }
        else if (reward.type == (int)ItemType.BabyExp)
        {
            PropDetailController.getInstance().SetType(6);
            PropDetailController.getInstance().SetData(reward.num);
            PropDetailController.getInstance().InitUi();
        }
        else if (reward.type == (int)ItemType.Item)
        {
            // Passes the id read back from the item config rather than reward.id directly.
            ItemsData idata = ConfigManager.Instance.ItemsConfigClass.GetItemData(reward.id);
            PropDetailController.getInstance().SetType(1);
            PropDetailController.getInstance().SetData(idata.id);
            PropDetailController.getInstance().InitUi();
        }
        else if (reward.type == (int)ItemType.Hero)
        {
            HeroData hdata = ConfigManager.Instance.HeroConfigClass.GetHeroData(reward.id);
            PropDetailController.getInstance().SetType(5);
            PropDetailController.getInstance().SetData(hdata.id);
            PropDetailController.getInstance().InitUi();
        }
    }
    //点击获取
    private void SetConfirm()
    {
        mContent1.SetActive(true);
        mContent2.SetActive(false);
        // Same parsing and slot layout as SetShopInfo, but fills content1 and sets no price label.
        mChanrgeData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(mEventMode.GetGiftId);
        mPasterLabel.text = mChanrgeData.poster;
        //礼包
        mGifts = new System.Collections.Generic.List<CarbonReward>();
        string items = mChanrgeData.items;
        string[] keyValues = items.Split(';');
        foreach (string item in keyValues)
        {
            CarbonReward reward = new CarbonReward();
            string[] vs = item.Split(',');
            reward.type = int.Parse(vs[0]);
            reward.id = int.Parse(vs[1]);
            reward.num = int.Parse(vs[2]);
            mGifts.Add(reward);
        }
        int numCount = mGifts.Count;
        int max = 3;
        for (int i = 0; i < max; i++)
        {
            // content1 has its own three slots named "0".."2", laid out by the same rules as the
            // shop slots.
            Transform itemtra = mContent1.transform.FindChild(i.ToString());
            if (i < mGifts.Count)
            {
                AsynTexture icon = itemtra.transform.FindChild("icon").GetComponent<AsynTexture>();
                Transform star = itemtra.transform.FindChild("star");
                GameObject effectGo = itemtra.transform.FindChild("effect").gameObject;
                UILabel numlabel = itemtra.transform.FindChild("num").GetComponent<UILabel>();
                Transform scroll = itemtra.transform.FindChild("Sprite");

                CarbonReward reward = mGifts[i];
                Vector3 pos = itemtra.transform.localPosition;
                // Same offset rule as the shop slots: 2 gifts give +80 and 1 gift gives +160 on x.
                pos.x -= (numCount - 3) * 80;
                itemtra.transform.localPosition = pos;
                if (reward.type == (int)ItemType.Coin)
                {
                    icon.SetData("force/icons/item/coin", Vector3.one);
                    star.gameObject.SetActive(false);
                    numlabel.text = TextItemManager.getInstance().GetText("gold") + "x" + reward.num;
                    effectGo.SetActive(false);
                    scroll.gameObject.SetActive(false);
                }
                else if (reward.type == (int)ItemType.Diamond)
                {
                    icon.SetData("force/icons/item/gold", Vector3.one);
                    star.gameObject.SetActive(false);
                    numlabel.text = TextItemManager.getInstance().GetText("diamond") + "x" + reward.num;
                    scroll.gameObject.SetActive(false);
                }
                else if (reward.type == (int)ItemType.BabyExp)
                {
                    icon.SetData("force/icons/item/4006", Vector3.one);
                    star.gameObject.SetActive(false);
                    numlabel.text = TextItemManager.getInstance().GetText("babyexp") + reward.num;
                    scroll.gameObject.SetActive(false);
                }
                else if (reward.type == (int)ItemType.Item)
                {
                    ItemsData idata = ConfigManager.Instance.ItemsConfigClass.GetItemData(reward.id);
                    icon.SetData(idata.icon, Vector3.one);
                    numlabel.text = idata.name;
                    if (idata.type == 2)
                    {
                        int level = idata.quality;
                        for (int n = 0; n < 6; n++)
                        {
                            if (level > n)
                            {
                                star.FindChild(n.ToString()).gameObject.SetActive(true);
                            }
                        }
                        Vector3 p = star.localPosition;
                        p.x -= (6 - level) * 10;
                        star.localPosition = p;
                        star.gameObject.SetActive(true);
                    }else
                    {
                        star.gameObject.SetActive(false);
                    }
                    if (idata.type == (int)PropItemType.Piece)
                    {
                        scroll.gameObject.SetActive(true);
                    }
                    else
                    {
                        scroll.gameObject.SetActive(false);
                    }

                }
                else if (reward.type == (int)ItemType.Hero)
                {
                    HeroData hdata = ConfigManager.Instance.HeroConfigClass.GetHeroData(reward.id);
                    icon.SetData(hdata.icon, Vector3.one);
                    numlabel.text = hdata.name;
                    int level = hdata.quality;
                    for (int n = 0; n < 6; n++)
                    {
                        if (level > n)
                        {
                            star.FindChild(n.ToString()).gameObject.SetActive(true);
                        }
                    }
                    Vector3 p = star.localPosition;
                    p.x -= (6 - level) * 10;
                    star.localPosition = p;
                    star.gameObject.SetActive(true);
                    scroll.gameObject.SetActive(false);
                }
                UIEventListener.Get(itemtra.gameObject).onClick = ClickIconEvnt;
            }
            else
            {
                itemtra.gameObject.SetActive(false);
            }
        }
    }

    private void RisEventListener()
    {
        UIEventListener.Get(mCloseBtn.gameObject).onClick = CloseBtn;
        UIEventListener.Get(mShopBtn.gameObject).onClick = ShopBtn;
        UIEventListener.Get(mConfirm.gameObject).onClick = ConfirmBtn;
        // Event_PayCallBack is global, so OnPayCallBack filters callbacks by UIPath.
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", new ObjectDelegate(OnPayCallBack));
    }
    private void RemoveListener()
    {
        UIEventListener.Get(mCloseBtn.gameObject).onClick = null;
        UIEventListener.Get(mShopBtn.gameObject).onClick = null;
        UIEventListener.Get(mConfirm.gameObject).onClick = null;
        // Called from Destroy so the global pay event stops reaching this window once it is gone.
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", new ObjectDelegate(OnPayCallBack));
    }

    private void ShopBtn(GameObject go)
    {
        // Starts a payment for the "Update_Charge" product and tags it with this window's UIPath.
        // The result comes back through Event_PayCallBack.
        DXIGame.Pay("Update_Charge", UIPath);
    }
    private void OnPayCallBack(object obj)
    {
        // Callbacks tagged with another window's UIPath return here, before any sound plays.
        PayCallBackEventArgs eventdata = obj as PayCallBackEventArgs;

        if (eventdata.uipath != UIPath)
        {//不属于自己界面
            return;
        }
        string tid = eventdata.id;
        // The purchase sound plays for any callback addressed to this window, before the product
        // id is checked.
        PlayBuySuccessedSound();
        // Rewards are granted only when the returned id belongs to the "Update_Charge" group;
        // mConfirmed is not consulted on this path.
        if (IAPPropID.IDContrains("Update_Charge", tid))
        {
            // GetGift runs 0.5 s later through CSharpEnumerator, after the sound (itself delayed
            // 0.2 s) has begun.
            CSharpEnumerator.Instance.YieldReturn(0.5f, GetGift);
        }
    }

    private void ConfirmBtn(GameObject go)
    {
        // A repeated confirm or close click returns here, so the gift is not scheduled twice.
        if (mConfirmed)
        {
            return;
        }
        mConfirmed = true;
        PlayBuySuccessedSound();
        CSharpEnumerator.Instance.YieldReturn(0.5f, GetGift);
    }

    private void GetGift() 
    {
        // Re-reads the charge config and rebuilds mGifts rather than trusting the list built
        // during layout, so granting depends only on the event's gift id.
        mChanrgeData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(mEventMode.GetGiftId);
        mGifts = new System.Collections.Generic.List<CarbonReward>();
        string items = mChanrgeData.items;
        string[] keyValues = items.Split(';');
        foreach (string item in keyValues)
        {
            CarbonReward reward = new CarbonReward();
            string[] vs = item.Split(',');
            reward.type = int.Parse(vs[0]);
            reward.id = int.Parse(vs[1]);
            reward.num = int.Parse(vs[2]);
            mGifts.Add(reward);
        }
        int count = mGifts.Count;
        for (int i = 0; i < count; i++)
        {
            CarbonReward reward = mGifts[i];
            string name = string.Empty;
            //发送服务器
            if (reward.type == (int)ItemType.Coin)
            {
                // Coins and diamonds go both to ServiceManager and to CSharpRoot's bonus call.
                ServiceManager.AddCoin(reward.num);
                CSharpRoot.Instance.BonusCoin(reward.num);
                name = string.Format(TextItemManager.getInstance().GetText("coin_formation"), reward.num.ToString()) ;
            }
            else if (reward.type == (int)ItemType.Diamond)
            {
                ServiceManager.AddGold(reward.num);
                CSharpRoot.Instance.BonusDiamond(reward.num);
                name = string.Format(TextItemManager.getInstance().GetText("gold_formation"), reward.num.ToString()); 
            }
            else if (reward.type == (int)ItemType.BabyExp)
            {
                // Baby exp is added to the main role from ServiceScene.
                ServiceManager.ServiceScene.GetMainRole().AddBabyExp(reward.num);
                name = string.Format(TextItemManager.getInstance().GetText("babyexp_formation"), reward.num.ToString()); 
            }
            else if (reward.type == (int)ItemType.Item)
            {
                // Items are granted by id and amount; the item config is read only for the hint
                // name.
                ServiceManager.AddItem(reward.id, reward.num);
                ItemsData idata = ConfigManager.Instance.ItemsConfigClass.GetItemData(reward.id);
                name = idata.name;
            }
            else if (reward.type == (int)ItemType.Hero)
            {
                // Heroes are granted by id alone; reward.num is not used.
                ServiceManager.AddNPC(reward.id);
                HeroData hdata = ConfigManager.Instance.HeroConfigClass.GetHeroData(reward.id);
                name = hdata.name;
            }
            else if (reward.type == (int)ItemType.Skill)
            {

            }
            string message = TextItemManager.getInstance().GetText("lottery_hint_get_hint");
            message = string.Format(message, name);
        
            // Hints are staggered by 0.4 s per reward, so the third one appears at 0.8 s.
            MsgHintController.getInstance().DelayHint(message, 0.4f * i);
        }
        // The window closes right after the hints are queued; the hints show on their own delays.
        UpGradeRewardController.getInstance().CloseRewardUI();
    }
    public void PlayBuySuccessedSound()
    {
        // Looks for an AudioSource on "content/CC" and plays it 0.2 s later, only if one exists
        // and the sound setting is on.
        AudioSource musicSource = transform.FindChild("content/CC").GetComponent<AudioSource>();
        if (musicSource != null && IHelp.GetSound() == (int)SoundState.SOUND_ON)
        {
            musicSource.PlayDelayed(0.2f);
        }
    }
    private void CloseBtn(GameObject go)
    {
        //1点击获取
        if (mEventMode.GetGiftType == 1)
        {
            ConfirmBtn(null);
        }
        else if (mEventMode.GetGiftType == 2)
        {
            UpGradeRewardController.getInstance().CloseRewardUI();
        }
    }
    public override void Destroy()
    {
        // Listeners are removed before base.Destroy tears the window down.
        RemoveListener();
        base.Destroy();
    }
    

}
