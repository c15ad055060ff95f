/*
 * Runs a four-tab shop screen. InitUI looks up the scroll view, the per-tab item containers, the
 * template items and the tab buttons, opens the tab chosen by ShopController, and then subscribes
 * to shop and payment events. ChangePanel is the single switch between tabs: the hero, debris and
 * gift tabs build their cells on first visit and only refresh them afterwards, while the skin tab
 * just shows a hint. Cell events report a list index that selects the current hero or gift cell.
 * PayCallBack uses that selection when a purchase for this screen completes, granting rewards
 * parsed from charge config strings through ConfirmAdd or ConfirmAdd2. Destroy unsubscribes
 * everything before tearing down the cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIShopping : UITop
{
    private UIScrollView mScrollView;
    private UIScrollBar mScrollBar;
    /// <summary>
    /// Grid under the scroll view that holds the three per-tab containers (hero, debris and gift);
    /// only the active tab's container is shown.
    /// </summary>
    private Transform mUigrid;
    private Transform mHeroItemList;
    private Transform mDebrisItemList;
    private Transform mGiftItemList;

    /// <summary>
    /// Template objects passed as the root when cells are created, one for each tab.
    /// </summary>
    private GameObject mHeroItem;
    private GameObject mDebrisItem;
    private GameObject mGiftItem;

    private GameObject mHeroBtn;
    private GameObject mSkinBtn;
    private GameObject mDebrisBtn;
    private GameObject mGiftBtn;

    /// <summary>
    /// Hero cells in config order, so a cell's index equals its position here; mShopHeroCell is the
    /// one last picked through Event_ChangeRole and is the target of hero purchase updates.
    /// </summary>
    private List<ShopHeroCell> mShopHeroCellList;
    private ShopHeroCell mShopHeroCell;

    private List<ShopDebrisCell> mShopDebrisCellList;

    private Transform mLabPointPanel;

    /// <summary>
    /// Gift cells in config order; mShopGiftCell is the last one picked through either gift
    /// selection event, and every gift purchase branch reads its ChargeData.
    /// </summary>
    private List<ShopGiftCell> mShopGiftCellList;
    private ShopGiftCell mShopGiftCell;

    private List<NpcObject> mNpcObjDataList;
    private List<ChargeGiftShopData> mChargeGiftShopDataList;
    private List<DecoData> mDebrisShopDataList;

    /// <summary>
    /// Set once a tab's cells are built; later visits to that tab only refresh the existing cells.
    /// </summary>
    private bool mIsHero;
    private bool mIsDebris;
    private bool mIsGift;

    private int mRoleIndex;
    private int mDevrisIndex;
    private int mGiftIndex;

    /// <summary>
    /// Tab currently shown (1 hero, 3 debris, 4 gift); the skin tab never sets it. ConfirmAdd reads
    /// it to decide where the reward text comes from.
    /// </summary>
    private int mCurrentFlag = 0;
    /// <summary>
    /// Tab to open at start; InitUI replaces this value with ShopController's before it is used.
    /// </summary>
    private int mFlag = 1;

    public override void OnInit()
    {
        // Base initialisation runs before any of the lookups in InitUI.
        base.OnInit();
        InitUI();
    }

    private void InitUI()
    {
        // Every lookup uses a fixed child path under this screen; if a node is renamed, FindChild
        // returns null and the chained call that follows throws.
        mScrollView = transform.FindChild("content/CC/content/itemlist").GetComponent<UIScrollView>();
        SetSortOrder(mScrollView.panel);
        mScrollBar = transform.FindChild("content/CC/content/dropdown").GetComponent<UIScrollBar>();
        mUigrid = mScrollView.transform.FindChild("uigrid");
        mHeroItemList = mUigrid.FindChild("hero");
        mDebrisItemList = mUigrid.FindChild("debris");
        mGiftItemList = mUigrid.FindChild("gift");

        mHeroItem = transform.FindChild("content/CC/content/heroitem").gameObject;
        mDebrisItem = transform.FindChild("content/CC/content/debrisitem").gameObject;
        mGiftItem = transform.FindChild("content/CC/content/giftitem").gameObject;

        mHeroBtn = transform.FindChild("content/CC/content/btn/herobtn").gameObject;
        mSkinBtn = transform.FindChild("content/CC/content/btn/skinbtn").gameObject;
        mDebrisBtn = transform.FindChild("content/CC/content/btn/debrisbtn").gameObject;
        mGiftBtn = transform.FindChild("content/CC/content/btn/giftbtn").gameObject;

        mLabPointPanel = transform.FindChild("content/CC/content/ponit/lab_point");

        mShopHeroCellList = new List<ShopHeroCell>();
        mShopDebrisCellList = new List<ShopDebrisCell>();
        mShopGiftCellList = new List<ShopGiftCell>();

        // Start with no tab built and the lab point panel hidden; ChooseDebrisBtn shows the panel
        // only while the debris tab is active.
        mIsHero = false;
        mIsDebris = false;
        mIsGift = false;
        mLabPointPanel.gameObject.SetActive(false);

        // The hero list is loaded before ChangePanel because flag 1 opens the hero tab, which
        // builds one cell per entry of this list.
        mFlag = ShopController.getInstance().Getflay();
        mNpcObjDataList = ConfigManager.Instance
            .HeroConfigClass.GetAllHeroId();

        ChangePanel(mFlag);

        // Subscribing comes last; RemoveListener in Destroy undoes each of these subscriptions.
        RisEventListener();

    }

    public void PlayBuySuccessedSound()
    {
        // Looks up the AudioSource on every call. It plays with a 0.2 second delay only when the
        // sound setting returns 1, and does nothing if the node has no AudioSource.
        var source = transform.FindChild("content/CC").GetComponent<AudioSource>();
        if (source != null && IHelp.GetSound() == 1)
        {
            source.PlayDelayed(0.2f);
        }
    }

    private void ChangePanel(int flag)
    {
        // Each tab case resets the scroll bar value to 0, loads that tab's data, opens it and sets
        // every button's on/off state, so exactly one tab container stays visible.
        switch (flag)
        {
            //英雄
            case 1:
                mCurrentFlag = 1;
                mScrollBar.value = 0f;
                OpenHero();
                ChooseHeroBtn(true);
                ChooseSkinBtn(false);
                ChooseDebrisBtn(false);
                ChooseGiftBtn(false);
                break;
            //皮肤
            case 2:
                // Skin tab: only shows a text hint; the current tab, its flag and the button
                // states stay as they were.
                mScrollBar.value = 0f;
                string str = TextItemManager.getInstance().
                    GetText("maincity_skinwarning");
                MsgHintController.getInstance().Hint(str);
                break;
            //碎片
            case 3:
                mScrollBar.value = 0f;
                mCurrentFlag = 3;
                mScrollBar.value = 0f;
                // Debris config is fetched on every visit, but OpenDebris builds cells from it
                // only on the first.
                mDebrisShopDataList = ConfigManager.Instance
                    .DecoConfigClass.GetAllDecoData();
                OpenDebris();
                ChooseHeroBtn(false);
                ChooseSkinBtn(false);
                ChooseDebrisBtn(true);
                ChooseGiftBtn(false);
                break;
            //礼包
            case 4:
                mCurrentFlag = 4;
                mScrollBar.value = 0f;
                // Gift config is likewise re-read on every visit, while OpenGift builds cells from
                // it only once.
                mChargeGiftShopDataList = ConfigManager.Instance
                    .ChargeConfigClass.GetChargeGiftShopData();
                OpenGift();
                ChooseHeroBtn(false);
                ChooseSkinBtn(false);
                ChooseDebrisBtn(false);
                ChooseGiftBtn(true);
                break;        
        }
    }

    private void CheckGift()
    {
        // Counts unlocked heroes at list positions 1 and 2 only, because the loop runs for i = 1
        // and i = 2. When both are unlocked and GiftShopOverCount for id 1029 with limit 1 is
        // above zero, it records that charge id through SetAstrictshop.
        int num = 0;
        for (int i = 1; i < 3; i++)
        {
            if (!mNpcObjDataList[i].isLock)
            {
                num++;
            }
        }
        if (num >= 2)
        {
            if (ServiceManager.ServiceScene.GetMainRole()
                .GiftShopOverCount(1029.ToString(), 1) > 0)
            {
                ServiceManager.ServiceScene.GetMainRole()
                    .SetAstrictshop(1029.ToString());
            }
        }
    }
    
    //选中
    private void ChooseHeroBtn(bool isTrue)
    {
        // Each tab button has "on" and "off" children shown opposite to each other; passing true
        // also shows that tab's item container.
        mHeroBtn.transform.FindChild("on").gameObject.SetActive(isTrue);    
        mHeroBtn.transform.FindChild("off").gameObject.SetActive(!isTrue);
        mHeroItemList.gameObject.SetActive (isTrue);
    }

    private void ChooseSkinBtn(bool isTrue)
    {
        mSkinBtn.transform.FindChild("on").gameObject.SetActive(isTrue);    
        mSkinBtn.transform.FindChild("off").gameObject.SetActive(!isTrue);
    }

    private void ChooseDebrisBtn(bool isTrue)
    {
        mDebrisBtn.transform.FindChild("on").gameObject.SetActive(isTrue);    
        mDebrisBtn.transform.FindChild("off").gameObject.SetActive(!isTrue);
        mDebrisItemList.gameObject.SetActive(isTrue);
        // The lab point display belongs to the debris tab and follows its visibility.
        mLabPointPanel.gameObject.SetActive(isTrue);
    }

    private void ChooseGiftBtn(bool isTrue)
    {
        mGiftBtn.transform.FindChild("on").gameObject.SetActive(isTrue);    
        mGiftBtn.transform.FindChild("off").gameObject.SetActive(!isTrue);
        mGiftItemList.gameObject.SetActive (isTrue);
    }

    //点击
    private void OpenHero(GameObject go)
    {
        // Click handlers match the onClick delegate signature and ignore the clicked object; each
        // one routes through ChangePanel.
        ChangePanel(1);
    }   

    private void OpenSkin(GameObject go)
    {
        ChangePanel(2);
    }

    private void OpenDebris(GameObject go)
    {
        ChangePanel(3);
    }

    private void OpenGift(GameObject go)
    {
        ChangePanel(4);
    }

    private void ChooseRoleCallBack(object obj)
    {
        // The event payload is unboxed as an int index. A non-int payload throws
        // InvalidCastException, and an index outside the built list throws
        // ArgumentOutOfRangeException.
        mRoleIndex = (int)obj;
        mShopHeroCell = mShopHeroCellList[mRoleIndex];
        Debug.Log("mRoleIndex:" + mRoleIndex);
    }

    private void ChooseRoleDiaCallBack(object obj)
    {
        // Resets the button of the last picked hero cell, which relies on ChooseRoleCallBack
        // having set mShopHeroCell first.
        mShopHeroCell.ChangeBtnType(false);
    }

    private void ChooseGiftCellBack(object obj)
    {
        // Both gift selection events pick the cell the same way, so either one leaves the same
        // selection for the pay handlers.
        mGiftIndex = (int)obj;
        mShopGiftCell = mShopGiftCellList[mGiftIndex];
    }

    private void ChooseGiftCellBackIcon(object obj)
    {
        mGiftIndex = (int)obj;
        mShopGiftCell = mShopGiftCellList[mGiftIndex];
    }

    private void ChooseGiftCellBackPay(object obj)
    {
        // Records the purchase against the selected cell's charge id, then shows its remaining
        // count. For id 1014 the count is 3 minus GetCarSkill, so 2 owned shows 1; other ids ask
        // GiftShopOverCount with the entry's astrictctshop limit.
        ServiceManager.ServiceScene.GetMainRole()
            .SetAstrictshop(mShopGiftCell.ChargeData.id.ToString());
        if (mShopGiftCell.ChargeData.id == 1014)
        {
            mShopGiftCell.ShowShopCount(3 - ServiceManager.ServiceScene.GetMainRole()
                .GetCarSkill());
        }
        else
        {
            mShopGiftCell.ShowShopCount(ServiceManager.ServiceScene.GetMainRole()
                .GiftShopOverCount(mShopGiftCell.ChargeData.id.ToString(), mShopGiftCell.ChargeData.astrictctshop));
        }
    }
    private void ChooseDebrisCellBack(object obj)
    {
        // Every debris cell re-checks its state, not only the picked one, and the lab point label
        // is then rewritten from the main role's current value.
        mDevrisIndex = (int)obj;
        ShopDebrisCell cell = mShopDebrisCellList[mDevrisIndex];
        foreach (ShopDebrisCell item in mShopDebrisCellList)
        {
            item.CheckState();
        }

        CheckLabPoint();
    }
	//新手后再次购买刷新更新
	private void DragonNewPay()
	{
		// Refreshes the selected gift cell's remaining count when one is selected. When the
		// controller's current Id is 1051, it also resets the button of every built hero cell.
		if (mShopGiftCell != null) {
			mShopGiftCell.ShowShopCount (ServiceManager.ServiceScene.GetMainRole ()
				.GiftShopOverCount (mShopGiftCell.ChargeData.id.ToString (), mShopGiftCell.ChargeData.astrictctshop));
		}
		//超值英雄
		if (DragonNewGiftController.GetInstance ().Id == 1051 && mShopHeroCellList != null && mShopHeroCellList.Count != 0) {
			for (int i = 0; i < mShopHeroCellList.Count; i++) {
				mShopHeroCellList [i].ChangeBtnType (false);
			}
		}
	}

    private void PayCallBack(object obj)
    {

        PayCallBackEventArgs arg = obj as PayCallBackEventArgs;
		// Hands DragonNewPay to DragonNewGiftController whenever a payment came from the dragon
		// new-gift screen. This happens before the ownership check below, so it runs even though
		// that path is not this screen's.
		if (arg.uipath == "force/uinew/chargegift/dragonnewgift") {
			DragonNewGiftController.GetInstance ().Pay = DragonNewPay;
		}
        //自己的界面才继续执行
        if (arg.uipath != UIPath)
            return;
        // Only payments whose uipath equals this screen's UIPath reach this point. Each check
        // below is a separate if, so an id that matches several product names runs every matching
        // branch.
        string id = arg.id;
        //1027
        if (IAPPropID.IDContrains("Hero_1", id))
        {
            // Hero_1, Hero_2 and SuperDragon grant the rewards of charge ids 1027, 1028 and 1051
            // through ConfirmAdd2, then reset the selected hero cell's button; a hero cell must
            // have been picked first.
            ConfirmAdd2(1027);
            mShopHeroCell.ChangeBtnType(false);
        }
        //1028
        if (IAPPropID.IDContrains("Hero_2", id))
        {
            ConfirmAdd2(1028);
            mShopHeroCell.ChangeBtnType(false);
        }
        if (IAPPropID.IDContrains("SuperDragon", id))
        {
            ConfirmAdd2(1051);
            mShopHeroCell.ChangeBtnType(false);
        }
        if (IAPPropID.IDContrains("UltimateDragon", id))
        {
            // These two products only refresh the selected gift cell's remaining count; no rewards
            // are granted here.
            mShopGiftCell.ShowShopCount(ServiceManager.ServiceScene.GetMainRole()
                        .GiftShopOverCount(mShopGiftCell.ChargeData.id.ToString(), mShopGiftCell.ChargeData.astrictctshop));
        }
        if (IAPPropID.IDContrains("DragonTreasure", id))
        {
            mShopGiftCell.ShowShopCount(ServiceManager.ServiceScene.GetMainRole()
                   .GiftShopOverCount(mShopGiftCell.ChargeData.id.ToString(), mShopGiftCell.ChargeData.astrictctshop));
        }
        if (IAPPropID.IDContrains("NewPlayer_Charge", id) ||
            IAPPropID.IDContrains("Suit_Charge", id) ||
             IAPPropID.IDContrains("Baby_Four", id) ||
            IAPPropID.IDContrains("Baby_1", id))
        {
            // Grants the selected gift cell's items (on the gift tab mCurrentFlag is 4), records
            // the purchase under its id, then refreshes the remaining count.
            ConfirmAdd();
            ServiceManager.ServiceScene.GetMainRole()
                .SetAstrictshop(mShopGiftCell.ChargeData.id.ToString());
            mShopGiftCell.ShowShopCount (ServiceManager.ServiceScene.GetMainRole()
                .GiftShopOverCount (mShopGiftCell.ChargeData.id.ToString (), mShopGiftCell.ChargeData.astrictctshop));
        }
        if (IAPPropID.IDContrains("Strong_Skill", id))
        {
            // Skill purchases stop at 3. With 3 or more already owned, only the max hint is shown
            // and nothing is recorded. Otherwise one is bought, the success text is formatted with
            // the new count, and the cell shows 3 minus it: 1 owned becomes 2 and the cell shows
            // 1.
            int count = ServiceManager.ServiceScene.GetMainRole().GetCarSkill();
            if (count >= 3)
            {
                string strskillMax = TextItemManager.getInstance().GetText("carskill_max");
                MsgHintController.getInstance().Hint(strskillMax);
                return;
            }
            ServiceManager.ServiceScene.GetMainRole().BuyCardSkill();
            string strSkillSucc = TextItemManager.getInstance().GetText("carskill_success");
            string strsuccessed = string.Format(strSkillSucc, ServiceManager.ServiceScene.GetMainRole().GetCarSkill());
            MsgHintController.getInstance().Hint(strsuccessed);
            ServiceManager.ServiceScene.GetMainRole()
                .SetAstrictshop(mShopGiftCell.ChargeData.id.ToString());
            mShopGiftCell.ShowShopCount(3 - ServiceManager.ServiceScene.GetMainRole().GetCarSkill());
        }

        if (IAPPropID.IDContrains("Super_Skill", id) ||
            IAPPropID.IDContrains("Relive_Charge", id))
        {
            // Rewards come from the selected gift cell; no purchase record or count refresh is
            // made for these products.
            ConfirmAdd();
        }
    }

    private void ConfirmAdd()
    {
        // The items string lists rewards separated by ';', each written as 'type,id,num'. For
        // example, '2,0,500;3,10,2' yields a coin reward of 500 and item 10 twice. The string is
        // taken from the selected gift cell when the gift tab is current.
        List<CarbonReward> rewardList = new List<CarbonReward>();
        string items = "";
        if (mCurrentFlag == 4)
        {
            items = mShopGiftCell.ChargeData.items;
        }
        //普通商城的购买
        else if (mCurrentFlag == 3)
        {
        }
        string[] a = items.Split(';');
        for (int i = 0; i < a.Length; i++)
        {
            CarbonReward reward = new CarbonReward();
            string[] everyReward = a[i].Split(',');
            // int.Parse throws FormatException on a non-numeric field, and an entry with fewer
            // than three fields throws IndexOutOfRangeException. Because all entries are parsed
            // first, either error stops the method before any reward is granted.
            reward.type = int.Parse(everyReward[0]);
            reward.id = int.Parse(everyReward[1]);
            reward.num = int.Parse(everyReward[2]);
            rewardList.Add(reward);
        }
        //calc coin
        string building = "";
        // Grants run in list order: type 2 adds coin, 1 gold, 6 baby exp, 3 an item and 4 a hero.
        // A type outside these grants nothing and leaves building holding the previous reward's
        // text.
        for (int i = 0; i < rewardList.Count; i++)
        {
            CarbonReward reward = rewardList[i];
            if (reward.type == 2)
            {
                ServiceManager.AddCoin(reward.num);
                building = string.Format (TextItemManager.getInstance().GetText("coin_formation"), reward.num);
            }
            else if (reward.type == 1)
            {
                ServiceManager.AddGold(reward.num);
                building = string.Format (TextItemManager.getInstance().GetText("gold_formation"), reward.num);
            }
            else if (reward.type == 6)
            {
                ServiceManager.ServiceScene.GetMainRole().AddBabyExp(reward.num);
                building = string.Format (TextItemManager.getInstance().GetText("babyexp_formation"), reward.num);
            }
            else if (reward.type == 3)
            {
                ServiceManager.AddItem(reward.id, reward.num);
                ItemsData itemsData = ConfigManager.Instance
                    .ItemsConfigClass.GetItemData(reward.id);
                building = itemsData.name;
            }
            else if (reward.type == 4)
            {
                // A hero reward unlocks the NPC and saves it only if it was locked. A baby NPC is
                // also placed in the formation when no baby is there yet.
                NpcObject npc = ServiceManager.ServiceScene.GetMainRole()
                    .GetNpcByNpcId(reward.id);
                if (npc.isLock)
                {
                    npc.isLock = false;
                    ServiceManager.InsertNpcInfo(npc);
                }
				if (npc.isBaby == 1) {
					NpcObject formationNpc = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
					if (formationNpc == null) {
						ServiceManager.ServiceScene.GetMainRole().SetBabyFormationOn(npc);
					}
				}
                HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(reward.id);
                building = heroData.name;
            }

            string str = TextItemManager.getInstance().GetText("lottery_hint_get_hint");
            str = string.Format(str, building);
            // Hints are staggered 0.4 seconds apart by index, so the third reward's hint appears
            // after 0.8 seconds.
            MsgHintController.getInstance().DelayHint(str, 0.4f*i);
        }
    }
    private void ConfirmAdd2(int _id)
    {
        // Same parsing and granting as ConfirmAdd, but the items come from the charge config entry
        // for _id, and the purchase is recorded under that id before anything is granted.
        string building = "";
        string items = ConfigManager.Instance
             .ChargeConfigClass.GetChargeData(_id).items;
        ServiceManager.ServiceScene.GetMainRole()
            .SetAstrictshop(_id.ToString());
        List<CarbonReward> rewardList = new List<CarbonReward>();
        string[] a = items.Split(';');
        for (int i = 0; i < a.Length; i++)
        {
            CarbonReward reward = new CarbonReward();
            string[] everyReward = a[i].Split(',');
            reward.type = int.Parse(everyReward[0]);
            reward.id = int.Parse(everyReward[1]);
            reward.num = int.Parse(everyReward[2]);
            rewardList.Add(reward);
        }
        for (int i = 0; i < rewardList.Count; i++)
        {
            CarbonReward reward = rewardList[i];
            if (reward.type == 2)
            {
                ServiceManager.AddCoin(reward.num);
                building = string.Format (TextItemManager.getInstance().GetText("coin_formation"), reward.num);
            }
            else if (reward.type == 1)
            {
                ServiceManager.AddGold(reward.num);
                building = string.Format (TextItemManager.getInstance().GetText("gold_formation"), reward.num);
            }
            else if (reward.type == 6)
            {
                ServiceManager.ServiceScene.GetMainRole().AddBabyExp(reward.num);
                building = string.Format (TextItemManager.getInstance().GetText("babyexp_formation"), reward.num);
            }
            else if (reward.type == 3)
            {
                ServiceManager.AddItem(reward.id, reward.num);
                ItemsData itemsData = ConfigManager.Instance
                    .ItemsConfigClass.GetItemData(reward.id);
                building = itemsData.name;
            }
            else if (reward.type == 4)
            {
                NpcObject npc = ServiceManager.ServiceScene.GetMainRole()
                    .GetNpcByNpcId(reward.id);
                if (npc.isLock)
                {
                    npc.isLock = false;
                    ServiceManager.InsertNpcInfo(npc);
                }
				if (npc.isBaby == 1) {
					NpcObject formationNpc = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
					if (formationNpc == null) {
						ServiceManager.ServiceScene.GetMainRole().SetBabyFormationOn(npc);
					}
				}
                HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(reward.id);
                building = heroData.name;
            }
            string str = TextItemManager.getInstance().GetText("lottery_hint_get_hint");
            str = string.Format(str, building);
            MsgHintController.getInstance().DelayHint(str, 0.4f*i);
        }
    }
    private void RisEventListener()
    {
        // Each dispatcher subscription must have a matching RemoveEventListener in RemoveListener,
        // using the same event key and method, or the handler stays registered.
        IClientEventManager.ClientDispatcher
            .AddEventListener(ShopController.Event_ChangeRole, ChooseRoleCallBack);
        IClientEventManager.ClientDispatcher
            .AddEventListener(ShopController.Event_ChangeRoleDia, ChooseRoleDiaCallBack);
        IClientEventManager.ClientDispatcher
           .AddEventListener(ShopController.Event_ChangeGift, ChooseGiftCellBack);
        IClientEventManager.ClientDispatcher
           .AddEventListener(ShopController.Event_ChangeGift2, ChooseGiftCellBackIcon);
        IClientEventManager.ClientDispatcher
           .AddEventListener(ShopController.Event_ChangeGift3, ChooseGiftCellBackPay);
        IClientEventManager.ClientDispatcher
           .AddEventListener(ShopController.Event_ChangeDebris, ChooseDebrisCellBack);
        IClientEventManager.ClientDispatcher
            .AddEventListener("Event_PayCallBack", PayCallBack);

        // Button clicks go through NGUI's UIEventListener; assigning onClick replaces any earlier
        // handler on that button.
        UIEventListener.Get(mHeroBtn).onClick = OpenHero;    
        UIEventListener.Get(mSkinBtn).onClick = OpenSkin;    
        UIEventListener.Get(mDebrisBtn).onClick = OpenDebris;    
        UIEventListener.Get(mGiftBtn).onClick = OpenGift;    
    }

    void RemoveListener()
    {
        IClientEventManager.ClientDispatcher
            .RemoveEventListener(ShopController.Event_ChangeRole, ChooseRoleCallBack);
        IClientEventManager.ClientDispatcher
           .RemoveEventListener(ShopController.Event_ChangeRoleDia, ChooseRoleDiaCallBack);
        IClientEventManager.ClientDispatcher
          .RemoveEventListener(ShopController.Event_ChangeGift, ChooseGiftCellBack);
        IClientEventManager.ClientDispatcher
          .RemoveEventListener(ShopController.Event_ChangeGift2, ChooseGiftCellBackIcon);
        IClientEventManager.ClientDispatcher
           .RemoveEventListener(ShopController.Event_ChangeGift3, ChooseGiftCellBackPay);
        IClientEventManager.ClientDispatcher
            .RemoveEventListener(ShopController.Event_ChangeDebris, ChooseDebrisCellBack);
        IClientEventManager.ClientDispatcher
            .RemoveEventListener("Event_PayCallBack", PayCallBack);

        // Clearing onClick drops the handlers, so the buttons stop calling into this screen.
        UIEventListener.Get(mHeroBtn).onClick = null;
        UIEventListener.Get(mSkinBtn).onClick = null;
        UIEventListener.Get(mDebrisBtn).onClick = null;
        UIEventListener.Get(mGiftBtn).onClick = null;

    }

    private void OpenHero()
    {
        // The first visit builds one cell per hero entry; later visits just call GetShowItem on
        // each existing cell, so the hero list from InitUI is read for building only once.
        if (mIsHero)
        {
            for (int i = 0; i < mShopHeroCellList.Count; i++)
            {
                mShopHeroCellList[i].GetShowItem();
            }
            return;
        }
        mIsHero = true;
        for (int i = 0; i < mNpcObjDataList.Count; i++)
        {
            // Cells sit in two columns: x is (i % 2) * 540 and y is (i / 2) * -165. So i = 3 lands
            // at (540, -165) and i = 4 at (0, -330).
            int colomn = (i / 2) * (-165);
            int row = (i % 2) * 540;
            ShopHeroCell cell = null;
            DragItemData dragItemData = new DragItemData();
            Vector3 pos = new Vector3(row, colomn, 0);
            dragItemData.position = pos;
            dragItemData.parent = mHeroItemList;
            dragItemData.scale = Vector3.one;
            dragItemData.root = mHeroItem;
            dragItemData.index = i;
            // The index passed here is the same one cells report back in events, and it matches
            // the cell's position in mShopHeroCellList.
            cell = ShopHeroCell.CreateHeroItem(i, mNpcObjDataList[i], dragItemData);
            mShopHeroCellList.Add(cell);
        }
    }

    private void OpenDebris()
    {
        if (mIsDebris)
        {
            for (int i = 0; i < mShopDebrisCellList.Count; i++)
            {
                mShopDebrisCellList[i].GetShowItem();
            }
            return;
        }
        mIsDebris = true;
        // The lab point label is filled before the debris cells are built, using the same
        // two-column layout as the hero tab.
        CheckLabPoint();
        for (int i = 0; i < mDebrisShopDataList.Count; i++)
        {
            int colomn = (i / 2) * (-165);
            int row = (i % 2) * 540;
            ShopDebrisCell cell = null;
            DragItemData dragItemData = new DragItemData();
            Vector3 pos = new Vector3(row, colomn, 0);
            dragItemData.position = pos;
            dragItemData.parent = mDebrisItemList;
            dragItemData.scale = Vector3.one;
            dragItemData.root = mDebrisItem;
            dragItemData.index = i;
            cell = ShopDebrisCell.CreateDebrisItem(i, mDebrisShopDataList[i], dragItemData);
            mShopDebrisCellList.Add(cell);
        }
    }

    private void CheckLabPoint()
    {
        // Writes the main role's current lab point count into the num label; it runs on the first
        // debris build and after each debris cell event.
        int num = ServiceManager.ServiceScene.GetMainRole()
            .GetLabPoint();
        mLabPointPanel.FindChild("num").GetComponent<UILabel>().text = num.ToString();
    }

    private void OpenGift()
    {
        if (mIsGift)
        {
            for (int i = 0; i < mShopGiftCellList.Count; i++)
            {
                mShopGiftCellList[i].GetShowItem();
            }
            return;
        }
        mIsGift = true;
        // The loop stops at Count - 1, so the last gift config entry gets no cell; cell indices
        // still match their list positions.
        for (int i = 0; i < mChargeGiftShopDataList.Count - 1; i++)
        {
            int colomn = (i / 2) * (-165);
            int row = (i % 2) * 540;
            ShopGiftCell cell = null;
            DragItemData dragItemData = new DragItemData();
            Vector3 pos = new Vector3(row, colomn, 0);
            dragItemData.position = pos;
            dragItemData.parent = mGiftItemList;
            dragItemData.scale = Vector3.one;
            dragItemData.root = mGiftItem;
            dragItemData.index = i;
            cell = ShopGiftCell.CreateGiftItem(i, mChargeGiftShopDataList[i], dragItemData);
            mShopGiftCellList.Add(cell);
        }
    }
    public override void Destroy()
    {
        // Listeners are removed first, so no event reaches cells after they are destroyed; each
        // list is then emptied, and base.Destroy runs last.
        RemoveListener();
        for (int i = 0; i < mShopHeroCellList.Count; i++)
        {
            mShopHeroCellList[i].OnDestroy();
        }
        mShopHeroCellList.Clear();

        for (int i = 0; i < mShopDebrisCellList.Count; i++)
        {
            mShopDebrisCellList[i].OnDestroy();
        }
        mShopDebrisCellList.Clear();

        for (int i = 0; i < mShopGiftCellList.Count; i++)
        {
            mShopGiftCellList[i].OnDestroy();
        }
        mShopGiftCellList.Clear();
        base.Destroy();
    }


}
