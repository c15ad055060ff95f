/*
 * Builds one VIP tier panel under a given root object, for the tier number held in data. Init
 * finds the child widgets by fixed paths, then Reuse fills in the sprites, price, description,
 * featured hero and seven reward slots from config, and RiseventListener wires the clicks and the
 * pay callback. Reuse compares the role's current VIP level with this panel's tier to choose the
 * purchase view (tcom), the already-reached view (become) or the top-level view. A reward click
 * stores a "tier-slot" key in mTemp, and Title uses it to open a detail window. A matching pay
 * callback raises the role's VIP level and broadcasts refresh events, and Destory unhooks
 * everything.
 */
using UnityEngine;

public class DetailShopVip
{
    GameObject root;
    int data;

    UISprite mVipLv;
    UISprite mVipPic;

    UISprite mVipLv2;

    Transform mTcom;
    Transform mBecome;
    UILabel mBecomelabel;
    UISprite mBecomeSprite;


    int mcurrentlv;

    UISprite mNextlvpic;
    int mnextlv;

    AsynTexture mIconmodel;

    UILabel mRmbbg;

    UISprite mBtnFont1;
    UISprite mBtnFont2;
    Transform mBtnRmbPic;
    UISprite mBtnRmb1;
    UISprite mBtnRmb2;
    UISprite mBtnRmb3;


    UILabel mInfo;


    Transform mStar6;
    Transform mStar5;
    Transform mStar4;
    Transform mStar3;

    AsynTexture mRewardicon;
    UISprite mFrame;
    UISprite mFramebg;

    UILabel mRewardnum;

    int mrmb;



    string reward;

    VipData vipdata;
    RewardInfoData rewardinfodata;

    ItemsData itemdata;

    GameObject mShopBtn;
    UISprite[] mNum;

    AsynTexture t;

    GameObject mVipEffect;

    private string mTemp;

    private int mSortOrder;


    /// <summary>
    /// Factory method. It stores root and the tier before Init runs, because every lookup in Init
    /// and every config key in Reuse reads them. Init runs right away, so the returned panel is
    /// already filled and wired.
    /// </summary>
    public static DetailShopVip CreateDetailShopVip(int _data, GameObject _root)
    {
        DetailShopVip _lv = new DetailShopVip();

        _lv.root = _root;
        _lv.data = _data;
        _lv.Init();
        return _lv;
    }

    public void Init()
    {
        // All lookups use fixed child paths under root. If a path is missing, FindChild yields
        // null and the chained GetComponent or transform access throws.
        mTcom = root.transform.FindChild("tcom");
        mBecome = root.transform.FindChild("become");
        mBecomelabel = mBecome.transform.FindChild("Label").GetComponent<UILabel>();
        mBecomeSprite = mBecome.transform.FindChild("vip").GetComponent<UISprite>();
        

        mVipPic = root.transform.FindChild("sbg/vippic").GetComponent<UISprite>();
        mVipLv = root.transform.FindChild("sbg/vip").GetComponent<UISprite>();

        mVipLv2 = root.transform.FindChild("info/t/vipnum").GetComponent<UISprite>();

        mNextlvpic = root.transform.FindChild("tcom/nextnum/vip").GetComponent<UISprite>();

        mRmbbg = root.transform.FindChild("tcom/table").GetComponent<UILabel>();

        mBtnRmbPic = root.transform.FindChild("tcom/btn/btn/tu");
        mBtnRmb1 = root.transform.FindChild("tcom/btn/btn/num1").GetComponent<UISprite>();
        mBtnRmb2 = root.transform.FindChild("tcom/btn/btn/num2").GetComponent<UISprite>();
        mBtnRmb3 = root.transform.FindChild("tcom/btn/btn/num3").GetComponent<UISprite>();

        mInfo = root.transform.FindChild("info/t/info").GetComponent<UILabel>();

        mIconmodel = root.transform.FindChild("reward/icon/icon").GetComponent<AsynTexture>();
        mShopBtn = root.transform.FindChild("tcom/btn/btn").gameObject;
        mVipEffect = root.transform.FindChild("Effect 1").gameObject;

        mStar6 = root.transform.FindChild("reward/panel/stars6");
        mStar5 = root.transform.FindChild("reward/panel/stars5");
        mStar4 = root.transform.FindChild("reward/panel/stars4");
        mStar3 = root.transform.FindChild("reward/panel/stars3");

        // The five power-digit sprites are stored in reverse of their child names: mNum[0] is
        // child "4" and mNum[4] is child "0". SetText writes digit i into mNum[i].
        mNum = new UISprite[5];
        for (int i = 0; i < 5; i++)
        {
            mNum[i] = root.transform.FindChild("reward/panel/num/" + (4 - i)).GetComponent<UISprite>();
        }

        mBtnRmbPic.gameObject.SetActive( false);
        
        LHelp.SetWhiteBlackBtn(GameConfig.GetWhite(), mShopBtn.transform.FindChild("label").GetComponent<UISprite>());

        // Reuse fills the content and RiseventListener registers the handlers. Reuse registers
        // nothing itself, so it can be called again to refresh without adding listeners twice.
        Reuse();
        RiseventListener();
    }

    public void Reuse()
    {
        mSortOrder = VipController.getInstance().GetSortOeder();

        string str = TextItemManager.getInstance().GetText("diamondshoplabel2");
        mBecomelabel.text = str;


        // Tiers 1 to 4 each pick a matching set of sprite names. Any other tier value leaves these
        // sprites as they already were.
        if (data == 1)
        {
            mBecomeSprite.spriteName = "qingtongdoushi";
            mVipLv.spriteName = "qingtongdoushi";
            mVipLv2.spriteName = "vip1";
            mVipPic.spriteName = "qingtongdoushi";
           
        }
        else if (data == 2)
        {
            mBecomeSprite.spriteName = "baiyindoushi";
            mVipLv.spriteName = "baiyindoushi";
            mVipLv2.spriteName = "vip2";
            mVipPic.spriteName = "baiyindoushi";
            
        }
        else if (data == 3)
        {
            mBecomeSprite.spriteName = "huangjindoushi";
            mVipLv.spriteName = "huangjindoushi";
            mVipLv2.spriteName = "vip3";
            mVipPic.spriteName = "huangjindoushi";
           
        }
        else if (data == 4)
        {
            mBecomeSprite.spriteName = "zuanshidoushi";
            mVipLv.spriteName = "zuanshidoushi";
            mVipLv2.spriteName = "vip4";
            mVipPic.spriteName = "zuanshidoushi";
        }
        // The sprites differ in native size, so MakePixelPerfect resizes each widget to its new
        // sprite.
        mBecomeSprite.MakePixelPerfect();
        mVipLv.MakePixelPerfect();
        mVipPic.MakePixelPerfect();

        #region vip

        mcurrentlv = ServiceManager.ServiceScene.GetMainRole().GetVip();



        // Level 4 or above shows the top-level view. It hides the buy button, the next-level
        // picture and the effect, and restyles the price label to show the viplabel2 text. mrmb is
        // not assigned in this branch, so the button digits later use whatever mrmb already held,
        // which is 0 on a fresh panel.
        if (mcurrentlv >= 4)
        {
           
            mShopBtn.SetActive(false);
            mNextlvpic.gameObject.SetActive(false);
            mVipPic.gameObject.SetActive(false);

            mVipEffect.SetActive(false);

            mTcom.gameObject.SetActive(true);
            mBecome.gameObject.SetActive(false);

            mRmbbg.spacingX = 1;
            mRmbbg.fontSize =25;
            mRmbbg.color = new Color(255, 255, 0, 255);
            mRmbbg.transform.localPosition = new Vector3(290, 165,0);
            
            string str1 = TextItemManager.getInstance().GetText("viplabel2");
            mRmbbg.text = str1;
           
            mVipPic.gameObject.SetActive(false);
        }
        else
        {
            // The role already has this tier or higher: the "become" view is shown instead of the
            // purchase block. A lower level shows the purchase block with the effect.
            if (mcurrentlv >= data)
            {
                mTcom.gameObject.SetActive(false);
                mBecome.gameObject.SetActive(true);

                mVipEffect.SetActive(false);
                mVipPic.gameObject.SetActive(false);
            }
            else
            {
                mTcom.gameObject.SetActive(true);
                mBecome.gameObject.SetActive(false);

               
                mVipEffect.SetActive(true);
                mVipPic.gameObject.SetActive(true);
            }

            mnextlv = mcurrentlv + 1;

            // The price comes from the panel's own tier, not from the next level. For example, on
            // the tier-3 panel with the role at level 1, mrmb becomes GetVipUpCostMonwy(3).
            int _nowmoney = ConfigManager.Instance.VipConfigClass.GetVipUpCostMonwy(data);
            int _nextmoney = ConfigManager.Instance.VipConfigClass.GetVipUpCostMonwy(mcurrentlv);
            mrmb = _nowmoney ;
             string str0 = TextItemManager.getInstance().GetText("diamondshoplabel1");
			// string.Format inserts the price into the diamondshoplabel1 text.
			mRmbbg.text = string.Format(str0, mrmb);
		
            mNextlvpic.gameObject.SetActive(true);
            // The picture shows this panel's tier: for example "vip3" on the tier-3 panel,
            // whatever the role's current level is.
            mNextlvpic.spriteName = "vip" + data;

        }

        // Lays out the button's digit sprites from mrmb, so it must come after mrmb is assigned
        // above.
        ChangeBtnFontPos(null);

        #endregion


        rewardinfodata = ConfigManager.Instance.VipConfigClass.GetRewardInfoData(data);
     
        // The config description stores line breaks as a literal backslash followed by n. Replace
        // turns them into real newlines for the label.
        mInfo.text = rewardinfodata.desc.Replace("\\n", "\n");


        // Key "tier-8", for example "2-8", holds the featured hero id in item1. Keys "tier-1" to
        // "tier-7" are the reward slots filled below.
        string v = data + "-" + 8;
        vipdata = ConfigManager.Instance.VipConfigClass.GetVipData(v);
        HeroData heroCfg = ConfigManager.Instance.HeroConfigClass.GetHeroData(vipdata.item1);
        mIconmodel.SetData(heroCfg.modelicon, Vector3.one);
        int _quality = heroCfg.quality;
        ShowStar(_quality);

        // Power is computed from the hero's attack and hp, split into digits by
        // LabelHelp.ParseNum, and drawn with sprite names prefixed "gj".
        int _gj = LHelp.GetHeroPower(heroCfg.attack, heroCfg.hp);
        SetText("gj", LabelHelp.ParseNum(_gj));


        // Slots 1 to 7 each read key "tier-i" and fill child info/d/i. The shared fields are
        // overwritten on each pass, so after the loop they point at slot 7's widgets.
        for (int i = 1; i < 8; i++)
        {
            reward = data + "-" + i;
            vipdata = ConfigManager.Instance.VipConfigClass.GetVipData(reward);

            

            mRewardicon = root.transform.FindChild("info/d/" + i + "/icon").GetComponent<AsynTexture>();
            mFrame = root.transform.FindChild("info/d/" + i + "/kuang").GetComponent<UISprite>();
            mFramebg = root.transform.FindChild("info/d/" + i + "/kuangbg").GetComponent<UISprite>();
            // item1 values 1 and 2 use fixed icon paths with quality-3 frames. 4000007 is read
            // from the occupation config, and every other id from the items config, which also
            // supplies the frame quality.
            if (vipdata.item1 == 1)
            {
              
                string gold = "force/icons/item/gold";
                mRewardicon.SetData(gold, Vector3.one);

                mFrame.spriteName = LHelp.GetFrameSpriteNameByQuality(3);
                mFramebg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(3);

            }
            else if (vipdata.item1 == 2)
            {
                string coin = "force/icons/item/coin";
                mRewardicon.SetData(coin, Vector3.one);

                mFrame.spriteName = LHelp.GetFrameSpriteNameByQuality(3);
                mFramebg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(3);
            }
            else if (vipdata.item1 == 4000007)
            {
                OccData heroData = ConfigManager.Instance.OccConfigClass.GetOccData(vipdata.item1);

                mRewardicon.SetData(heroData.icon, Vector3.one);

                int _itemQuality = heroData.quality;

                mFrame.spriteName = LHelp.GetFrameSpriteNameByQuality(_itemQuality);
                mFramebg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(_itemQuality);
            }
            else
            {
                itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(vipdata.item1);

                mRewardicon.SetData(itemdata.icon, Vector3.one);

                int _itemQuality = itemdata.quality;

                mFrame.spriteName = LHelp.GetFrameSpriteNameByQuality(_itemQuality);
                mFramebg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(_itemQuality);
            }
           
            mRewardnum = root.transform.FindChild("info/d/" + i + "/num").GetComponent<UILabel>();

            mRewardnum.text = vipdata.num + "";
        }
    }

    /// <summary>
    /// Picks a layout by the number of digits in mrmb and names each digit sprite "v0" plus the
    /// digit. For example, 7 gives "v07". A price of four or more digits matches no branch and
    /// changes nothing. Every branch sets the three digit sprites inactive, so only their names
    /// and, in the first two branches, their positions change.
    /// </summary>
    void ChangeBtnFontPos(object  go)
     {
        if (mrmb.ToString().Length == 1)
        {
            mBtnRmbPic.localPosition = new Vector3(-35, 0, 0);
            mBtnRmb1.transform.localPosition = new Vector3(-10, 0, 0);

            mBtnRmb1.gameObject.SetActive(false);
            mBtnRmb2.gameObject.SetActive(false);
            mBtnRmb3.gameObject.SetActive(false);

            
           
                mBtnRmb1.spriteName = "v0" + mrmb;
          
            
        }

        else if (mrmb.ToString().Length == 2)
        {
            mBtnRmbPic.localPosition = new Vector3(-45, 0, 0);
            mBtnRmb1.transform.localPosition = new Vector3(-25, 0, 0);
            mBtnRmb2.transform.localPosition = new Vector3(-5, 0, 0);

            mBtnRmb1.gameObject.SetActive(false);
            mBtnRmb2.gameObject.SetActive(false);
            mBtnRmb3.gameObject.SetActive(false);

            // Splits a two-digit price: 45 gives num1 4 and m2 5.
            int num1 = mrmb / 10;
            int m2 = mrmb % 10;

            
           
                mBtnRmb1.spriteName = "v0" + num1;
                mBtnRmb2.spriteName = "v0" + m2;
         
        }
        else if (mrmb.ToString().Length == 3)
        {

            // The three-digit branch sets no positions, so the digits keep whatever positions they
            // already had.
            mBtnRmb1.gameObject.SetActive(false);
            mBtnRmb2.gameObject.SetActive(false);
            mBtnRmb3.gameObject.SetActive(false);

            // Splits a three-digit price: 128 gives num1 1, m2 (128 - 100) / 10 = 2, and m3 8.
            int num1 = mrmb / 100;
            int m2 = (mrmb - num1 * 100)/10;
            int m3 = mrmb % 10;

           
          
                mBtnRmb1.spriteName = "v0" + num1;
                mBtnRmb2.spriteName = "v0" + m2;
                mBtnRmb3.spriteName = "v0" + m3;
          
           
        }

    }

    /// <summary>
    /// num.nums holds five digit strings, one per mNum slot. The first loop hides slots from index
    /// 4 downward while their digit is zero and stops at the first nonzero digit. For example,
    /// digits {3,2,1,0,0} hide mNum[4] and mNum[3]. The second loop names each still-active slot
    /// head plus its digit, such as "gj3". SetText never reactivates a slot. int.Parse throws on a
    /// non-numeric entry.
    /// </summary>
    public void SetText(string head, NumHelp num)
    {


        for (int i = 4; i >= 0; i--)
        {
            if (int.Parse(num.nums[i]) == 0)
            {
                mNum[i].gameObject.SetActive(false);
            }
            else
            {
                break;
            }
        }
        for (int i = 0; i <= 4; i++)
        {
            if (mNum[i].gameObject.activeSelf)
            {
                mNum[i].spriteName = head + num.nums[i];
            }
        }
    }

    /// <summary>
    /// Shows exactly one star group for qualities 3 to 6. Any other value leaves all four groups
    /// unchanged.
    /// </summary>
    void ShowStar(int starnum)
    {
        switch (starnum)
        {
            case 3:
                mStar3.gameObject.SetActive(true);
                mStar4.gameObject.SetActive(false);
                mStar5.gameObject.SetActive(false);
                mStar6.gameObject.SetActive(false);
                break;
            case 4:
             mStar3.gameObject.SetActive(false);
                mStar4.gameObject.SetActive(true);
                mStar5.gameObject.SetActive(false);
                mStar6.gameObject.SetActive(false);
                break;
            case 5:
                mStar3.gameObject.SetActive(false);
                mStar4.gameObject.SetActive(false);
                mStar5.gameObject.SetActive(true);
                mStar6.gameObject.SetActive(false);
                break;
            case 6:
                mStar3.gameObject.SetActive(false);
                mStar4.gameObject.SetActive(false);
                mStar5.gameObject.SetActive(false);
                mStar6.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Each of the seven reward icons gets its own OpenTitleN handler. The pay listener sits on a
    /// global dispatcher, so it stays registered until RemoveListener runs through Destory.
    /// </summary>
    void RiseventListener()
    {

        UIEventListener.Get(mShopBtn).onClick = this.ShopVipBtn;
        UIEventListener.Get(root.transform.FindChild("info/d/" + 1 + "/icon").gameObject).onClick = this.OpenTitle1;
        UIEventListener.Get(root.transform.FindChild("info/d/" + 2 + "/icon").gameObject).onClick = this.OpenTitle2;
        UIEventListener.Get(root.transform.FindChild("info/d/" + 3 + "/icon").gameObject).onClick = this.OpenTitle3;
        UIEventListener.Get(root.transform.FindChild("info/d/" + 4 + "/icon").gameObject).onClick = this.OpenTitle4;
        UIEventListener.Get(root.transform.FindChild("info/d/" + 5 + "/icon").gameObject).onClick = this.OpenTitle5;
        UIEventListener.Get(root.transform.FindChild("info/d/" + 6 + "/icon").gameObject).onClick = this.OpenTitle6;
        UIEventListener.Get(root.transform.FindChild("info/d/" + 7 + "/icon").gameObject).onClick = this.OpenTitle7;

        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
          
    }

    void RemoveListener()
    { UIEventListener.Get(mShopBtn).onClick =null;
    UIEventListener.Get(mRewardicon.gameObject).onClick =null;

    IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
    }

    /// <summary>
    /// Each OpenTitleN stores the key "tier-N" for its slot, then Title looks that key up. For
    /// example, slot 3 on the tier-2 panel gives "2-3".
    /// </summary>
    void OpenTitle1(GameObject go)
    {
        mTemp = data + "-" + 1;
        Title();

    }
    void OpenTitle2(GameObject go)
    {
        mTemp = data + "-" + 2;
        Title();

    }
    void OpenTitle3(GameObject go)
    {
        mTemp = data + "-" + 3;
        Title();
    }
    void OpenTitle4(GameObject go)
    {
        mTemp = data + "-" + 4;
        Title();
    }
    void OpenTitle5(GameObject go)
    {
        mTemp = data + "-" + 5;
        Title();
    }
    void OpenTitle6(GameObject go)
    {
        mTemp = data + "-" + 6;
        Title();
    }
    void OpenTitle7(GameObject go)
    {
        mTemp = data + "-" + 7;
        Title();

    }

    /// <summary>
    /// Opens the detail window that fits the reward, always calling SetType, then SetData, then
    /// InitUi. item1 1 and 2 open the prop detail as types 3 and 2 with the amount. 4000007 opens
    /// prop type 4 with the id. Items of type 2 open the equipment detail, and all other items open
    /// prop type 1 with the item id.
    /// </summary>
    void Title()
    {

        VipData _vipdata = ConfigManager.Instance.VipConfigClass.GetVipData(mTemp);
        if (_vipdata.item1 == 1)
        {
            PropDetailController.getInstance().SetType(3);
            PropDetailController.getInstance().SetData(_vipdata.num);
            PropDetailController.getInstance().InitUi();
        }
        else if (_vipdata.item1 == 2)
        {
            PropDetailController.getInstance().SetType(2);
            PropDetailController.getInstance().SetData(_vipdata.num);
            PropDetailController.getInstance().InitUi();
        }
        else if (_vipdata.item1 == 4000007)
        {
            PropDetailController.getInstance().SetType(4);
            PropDetailController.getInstance().SetData(_vipdata.item1);
            PropDetailController.getInstance().InitUi();
        }
        else
        {
            ItemsData _itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(_vipdata.item1);
            if (_itemdata.type == 2)
            {
                EquitmentDetailController.getInstance().SetType(4);
                EquitmentDetailController.getInstance().SetData(_itemdata.id);
                EquitmentDetailController.getInstance().InitUi();
            }
            else
            {
                PropDetailController.getInstance().SetType(1);
                PropDetailController.getInstance().SetData(_itemdata.id);
                PropDetailController.getInstance().InitUi();
            }
        }
    }

    /// <summary>
    /// The payload is cast to string, so a non-string payload throws. Each panel instance registers
    /// its own listener, so the payid check makes only the panel whose payid matches the key
    /// confirm.
    /// </summary>
    void OnPayCallBack(object obj)
    {

        string key = (string)obj;
        Debug.Log(key);
        if (IAPPropID.IDContrains(rewardinfodata.payid, key))
        {
           Debug.Log (key);
            Confirm();
        }
    }


    /// <summary>
    /// The button only sends "event_008". Completion arrives later through Event_PayCallBack.
    /// </summary>
    void ShopVipBtn(GameObject go)
    {
        CSharpRoot.Instance.SendEvent("event_008");
    }

    /// <summary>
    /// Sets the role's VIP to this tier, then reads it back. The loop runs from mcurrentlv, cached
    /// at the last Reuse, up to the new level, skipping the starting level, and registers each
    /// newly gained level's featured hero. For example, going from 1 to 3 registers "2-8" and
    /// "3-8". If the level read back is below mcurrentlv, nothing is registered.
    /// </summary>
    void Confirm()
    {
        ServiceManager.ServiceScene.GetMainRole().SetVip(data);
		int _mcurrentlv1 = ServiceManager.ServiceScene.GetMainRole().GetVip();
        for (int i = mcurrentlv; i <= _mcurrentlv1; i++)
        {
            if (i != mcurrentlv)
            {

                string v = i + "-" + 8;
                vipdata = ConfigManager.Instance.VipConfigClass.GetVipData(v);

                VipController.getInstance().Setliatid(vipdata.item1);
            }
        }
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_ShowGetHeroPanel", data);
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", (int)UIReFreshtype.TYPE_VIP_UI_REFRESH);
       
    }

    void Cancel()
    {

    }

    /// <summary>
    /// Listeners are removed first, because they still reference this panel's handlers and fields.
    /// After that the cached references are cleared.
    /// </summary>
    public void Destory()
    {
        
        RemoveListener();

        root = null;

        mVipLv = null;

        mVipLv2 = null;

        mNextlvpic = null;

        mIconmodel = null;

        
        mRmbbg = null;


        mBtnRmb1 = null;
        mBtnRmb2 = null;

        mInfo =null;

        mStar6 = null;

        mStar5 = null;
        mStar4 = null;
        mStar3 = null;

        mRewardicon = null;


        mFrame = null;
        mFramebg = null;

        mRewardnum = null;

        vipdata = null;
        rewardinfodata = null;

        itemdata = null;

        mShopBtn = null;

        mNum = null;

        t = null;

        mVipEffect = null;



    }
}
