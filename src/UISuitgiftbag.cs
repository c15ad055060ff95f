/*
 * Shows the suit gift bags from the charge config as a wrapping horizontal carousel of template
 * clones 500 units apart. Arrow buttons slide the grid with iTween and first move the far bag next
 * to the centre. SuitgiftMono calls the controller's Timer once a second. When the countdown
 * reaches zero the carousel steps right and the count restarts; any arrow press also restarts it.
 * A suit-charge pay callback grants the centred bag's contents and closes the window.
 */
using UnityEngine;
using System.Collections.Generic;
public class UISuitgiftbag : UIBase
{
    UIScrollView mScrollerView;
    Transform mGrid1;
    Transform mGrid2;
    GameObject mSuitgiftbadli;
    GameObject mCloseBtn;
    GameObject mLBtn;
    GameObject mRBtn;
    /// <summary>
    /// Bags keyed by creation order 0 to n-1, which is also the name of each cloned item.
    /// </summary>
    Dictionary<int,SuitgiftBag> mGifts;
    /// <summary>
    /// Current local x target of uigrid1; each step moves it by 500, the same spacing used when
    /// items are placed.
    /// </summary>
    int mXPos = 0;
    /// <summary>
    /// Key of the bag now in the middle of the view; it wraps between 0 and mGifts.Count - 1.
    /// </summary>
    int centerID = 0;
    SuitgiftMono mSuitGiftMono;
    GameObject mShopBtn;
    /// <summary>
    /// Key of the bag whose effects are lit and whose contents Confirm grants; it is set equal to
    /// centerID after each step.
    /// </summary>
    int mBtnPos = 0;
    string mStr;
    string[] mArrs;
    CarbonReward mData;

    public UISuitgiftbag()
    { }

    public override void OnInit()
    {
        base.OnInit();
        Init();
    }

    void Init()
    {
        mScrollerView = transform.FindChild("content/CC/content/scrollview").GetComponent<UIScrollView>();
        SetSortOrder(mScrollerView.panel);
        mGrid1 = mScrollerView.transform.FindChild("uigrid1");
        mGrid2 = mScrollerView.transform.FindChild("uigrid2");
        mSuitgiftbadli = mScrollerView.transform.FindChild("case").gameObject;
        mCloseBtn = transform.FindChild("content/CC/content/bg/btn/closebtn").gameObject;
        mLBtn = transform.FindChild("content/CC/content/btn/Lbtn").gameObject;
        mRBtn = transform.FindChild("content/CC/content/btn/Rbtn").gameObject;
        mShopBtn = transform.FindChild("content/CC/content/btn/btn").gameObject;
        mGifts = new Dictionary<int, SuitgiftBag>();

        mBtnPos = 0;
        // Registers UpdataTime as the countdown callback; the countdown keeps whatever value it
        // already has.
        StartTime();
        InitMono();

		// Bags are made after the mono is registered, and ShowEffect runs after them so that bag 0
		// is lit and the rest are dimmed.
		CreateSuit();

        ShowEffect();

        RisEventListener();
    }

    public void InitMono()
    { 
        mSuitGiftMono = new SuitgiftMono();
        mSuitGiftMono.ClassName = "SuitgiftMono";
        SceneScriptManager.Reg(mSuitGiftMono);
    }


    private void ShowEffect()
    {
        // Lights the three effects of the bag at mBtnPos and hides them on every other bag.
        foreach (int i in mGifts.Keys)
        {
            if (i == mBtnPos)
            {
                mGifts[i].ShowEffect();
            }
            else
            {
                mGifts[i].HideEffect();
            }
        }
    }

    /// <summary>
    /// Shows the effect objects under grid child 0 (paths 0/0 to 0/2 plus /effect) and hides those
    /// of every other child. It looks them up by path rather than through SuitgiftBag; SetEffect1
    /// and SetEffect2 do the same for children 1 and 2.
    /// </summary>
    private void SetEffect0()
    {
        for (int i = 0; i < mGifts.Count; i++)
        {
            if (i != 0)
            {
                for (int j = 0; j < 3; j++)
                {
                    mGrid1.transform.FindChild(i + "/" + j.ToString() + "/effect").gameObject.SetActive(false);
                }
            }
            else
            {
                for (int j = 0; j < 3; j++)
                {
                    mGrid1.transform.FindChild(i + "/" + j.ToString() + "/effect").gameObject.SetActive(true);
                }
            }
        }
    }

    private void SetEffect1()
    {
        for (int i = 0; i < mGifts.Count; i++)
        {
            if (i != 1)
            { 
                for(int j=0;j<3;j++)
                {
                    mGrid1.transform.FindChild(i + "/" + j.ToString() + "/effect").gameObject.SetActive(false);
                }  
            }
            else
            {
                for (int j = 0; j < 3; j++)
                {
                    mGrid1.transform.FindChild(i + "/" + j.ToString() + "/effect").gameObject.SetActive(true);
                }
            }
        }
    }

    private void SetEffect2()
    {
        for (int i = 0; i < mGifts.Count; i++)
        {
            if (i != 2)
            {
                for (int j = 0; j < 3; j++)
                {
                mGrid1.transform.FindChild(i + "/" + j.ToString() + "/effect").gameObject.SetActive(false);
                }
            }
            else
            {
                for (int j = 0; j < 3; j++)
                {
                mGrid1.transform.FindChild(i + "/" + j.ToString() + "/effect").gameObject.SetActive(true);
                }
            }
        }
    }

    private void StartTime()
    {
        int time = SuitgiftbagController.getInstance().GetTime();
        SuitgiftbagController.getInstance().SetTimerCallBack(UpdataTime);
    }

    /// <summary>
    /// Called on every countdown tick, but only the tick that leaves the count at 0 steps the
    /// carousel right and restarts the count at 300. RightBtn has already reset it at that point.
    /// </summary>
    private void UpdataTime()
    {
        int time = SuitgiftbagController.getInstance().GetTime();
        if (time == 0)
        {
            RightBtn(null);
            SuitgiftbagController.getInstance().ReseTime();
        }
    }

    private void RisEventListener()
    {
        UIEventListener.Get(mCloseBtn.gameObject).onClick = CloseBtn;
        UIEventListener.Get(mLBtn.gameObject).onClick = LeftBtn;
        UIEventListener.Get(mRBtn.gameObject).onClick = RightBtn;
        UIEventListener.Get(mShopBtn.gameObject).onClick = ShopBtn;

        // Pay results arrive as a client event; RemoveListener takes the handler off again during
        // Destroy.
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
    }

    private void RemoveListener()
    {
        UIEventListener.Get(mCloseBtn.gameObject).onClick = null;
        UIEventListener.Get(mLBtn.gameObject).onClick = null;
        UIEventListener.Get(mRBtn.gameObject).onClick = null;
        UIEventListener.Get(mShopBtn.gameObject).onClick = null;


        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
    }

    /// <summary>
    /// For each gift id from the config, clones the template, names the clone by its index and
    /// places it at x = index * 500, so three ids give items at 0, 500 and 1000.
    /// </summary>
    private void CreateSuit()
    {
        List<int> mSuitGiftId = ConfigManager.Instance.ChargeConfigClass.GetSuitGiftbagId();
        for (int i = 0; i < mSuitGiftId.Count; i++)
        {
            GameObject SuitgiftbagItem = GameObjectTool.Instantiate(mSuitgiftbadli) as GameObject;
            SuitgiftbagItem.SetActive(true);
            SuitgiftbagItem.name = i + "";
            Vector3 pos = new Vector3(i * 500, 0, 0);
            SuitgiftbagItem.transform.parent = mGrid1;
            SuitgiftbagItem.transform.localPosition = pos;
            SuitgiftbagItem.transform.localScale = Vector3.one;
            SuitgiftBag suit = SuitgiftBag.CreateSuitgiftBag(mSuitGiftId[i], SuitgiftbagItem);
            mGifts.Add(i, suit);
        }
        CheckLeftRightBtn();
    }

    private void CheckLeftRightBtn()
    {    
        // With a single bag there is nothing to scroll to, so both arrows are hidden.
        if (mGifts.Count == 1)
        {
            mLBtn.gameObject.SetActive(false);
            mRBtn.gameObject.SetActive(false);
        }
    }

    bool isLeft;
    bool isRight;
    /// <summary>
    /// Moves the grid 500 to the right so the previous bag reaches the centre, first placing that
    /// bag 500 left of the current centre bag. With three bags and centerID 0, minusID wraps to 2,
    /// bag 2 moves to 500 left of bag 0, and centerID becomes 2.
    /// </summary>
    private void LeftBtn(GameObject go)
    {
        if (transform != null)
        {
            isLeft = true;
            if(isRight)
            {
                isRight = false;
            }
            // Any manual step restarts the auto-advance countdown at 300.
            SuitgiftbagController.getInstance().ReseTime();
            mXPos += 500;
            iTween.MoveTo(mGrid1.gameObject, iTween.Hash("x", mXPos, "time", 1, "islocal", true));
            int minusID = centerID - 1;
            if (minusID < 0)
            {
                minusID = mGifts.Count - 1;
            }
            int plusID = centerID;
            if (plusID > mGifts.Count-1)
            {
                plusID = 0;
            }
			Debug.Log("LeftBtn:" + plusID + "=" + minusID + "-500;centerID=" + centerID + "");
            mGifts[minusID].root.transform.localPosition = mGifts[plusID].root.transform.localPosition - new Vector3(500f, 0f, 0f);
            centerID = minusID;
            // Keys 0 to 2 use the path-based SetEffect methods; higher keys fall back to
            // ShowEffect through SuitgiftBag.
            if (centerID == 0)
            {
                mBtnPos = 0;
                SetEffect0();
            }
            else if (centerID == 1)
            {
                mBtnPos = 1;
                SetEffect1();
            }
            else if (centerID == 2)
            {
                mBtnPos = 2;
                SetEffect2();
            }
            else
            {
                mBtnPos = centerID;
                ShowEffect();
            }
        }
    }

    /// <summary>
    /// Mirror of LeftBtn: the grid moves 500 left, and the next bag is placed 500 right of the
    /// centre bag before centerID moves to it; after the last bag it wraps to 0. With three bags
    /// and centerID 2, bag 0 is placed at bag 2's x plus 500 and becomes the centre.
    /// </summary>
    private void RightBtn(GameObject go)
    {
        if (transform != null)
        {
            isRight = true;
            if (isLeft)
            {
                isLeft = false;
            }
            SuitgiftbagController.getInstance().ReseTime();
            mXPos -= 500;
            iTween.MoveTo(mGrid1.gameObject, iTween.Hash("x", mXPos, "time", 1, "islocal", true));
            int minusID = centerID;
            if (minusID < 0)
            {
                minusID = mGifts.Count - 1;
            }
            int plusID = centerID + 1;
            if (plusID > mGifts.Count - 1)
            {
                plusID = 0;
            }
			Debug.Log("RightBtn:" + plusID + "=" + minusID + "+500;centerID=" + centerID + "");
            mGifts[plusID].root.transform.localPosition = mGifts[minusID].root.transform.localPosition + new Vector3(500f, 0f, 0f);
            centerID = plusID;
            if (centerID == 0)
            {
                mBtnPos = 0;
                SetEffect0();
            }
            else if (centerID == 1)
            {
                mBtnPos = 1;
                SetEffect1();
            }
            else if (centerID == 2)
            {
                mBtnPos = 2;
                SetEffect2();
            }
            else
            {
                mBtnPos = centerID;
                ShowEffect();
            }
        }
    }
    
    /// <summary>
    /// The event payload is the purchased good id as a string. Only ids that IAPPropID matches
    /// against Suit_Charge grant the centred bag, close the window and raise Event_UserUserBuyGift.
    /// </summary>
    private void OnPayCallBack(object obj)
    {
        string goodID = (string)obj;
        Debug.Log("get pay : " + goodID);
        if (IAPPropID.IDContrains("Suit_Charge", goodID))
        {
            Confirm();
            CloseBtn(null);
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_UserUserBuyGift", null);
        }
        
    }

    private void ShopBtn(GameObject go)
    {
    }

    private void Confirm()
    {
        // data holds the charge config id of the bag at mBtnPos. After the rewards are granted it
        // is passed as a string to SetAstrictshop.
        int id = mGifts[mBtnPos].data;
       
        GetGiftData(id);
       
        ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(id + "");
    }

    private void GetGiftData(int giftid)
    {
        ChargeData chargedata = ConfigManager.Instance.ChargeConfigClass.GetChargeData(giftid);
        List<CarbonReward> giftitems = new List<CarbonReward>();
        mStr = chargedata.items;
        // items is a ';'-separated list of 'type,id,num' triples; for example "2,0,100;3,15,1"
        // grants 100 coin, then one of item 15.
        mArrs = mStr.Split(';');

        foreach (string s in mArrs)
        {
            CarbonReward data = new CarbonReward();
            string[] proArr = s.Split(',');
            data.type = int.Parse(proArr[0]);
            data.id = int.Parse(proArr[1]);
            data.num = int.Parse(proArr[2]);
            giftitems.Add(data);
        }
        string content = string.Empty;
        // Each entry is granted and announced: type 2 adds coin, 1 adds gold, 3 adds an item and
        // names it, and 4 adds an NPC named from hero data. Hints are spaced 0.4 seconds apart, so
        // the third entry's hint appears after 0.8 seconds.
        for (int i = 0; i < mArrs.Length; i++)
        {
            mData = giftitems[i];
            if (mData.type == 2)
            {
                ServiceManager.AddCoin(mData.num);
                content = string.Format(TextItemManager.getInstance().GetText("coin_formation"), mData.num);
            }
            else if(mData.type == 1)
            {
                ServiceManager.AddGold(mData.num);
                content = string.Format(TextItemManager.getInstance().GetText("gold_formation"), mData.num);
            }
            else if (mData.type == 3)
            {
                ServiceManager.AddItem(mData.id, mData.num);
                ItemsData items = ConfigManager.Instance.ItemsConfigClass.GetItemData(mData.id);
                content = items.name;
            }
            else if (mData.type == 4)
            {
                ServiceManager.AddNPC(mData.id);
                HeroData npc = ConfigManager.Instance.HeroConfigClass.GetHeroData(mData.id);
                content = npc.name;
            }
            
            string HintContent = TextItemManager.getInstance().GetText("lottery_hint_get_hint");
            HintContent = string.Format(HintContent,content);
            MsgHintController.getInstance().DelayHint(HintContent, 0.4f * i);
        }
    }

    private void CloseBtn(GameObject go)
    {
        UIManager.CloseUI("force/ui/suitgiftbagui/suitgiftbagui");
    }

    /// <summary>
    /// Removes the button listeners and the pay event, and unregisters the mono so this window no
    /// longer ticks the countdown. It then releases each bag's references before dropping the
    /// dictionary.
    /// </summary>
    public override void Destroy()
    {
        RemoveListener();
        if (mSuitGiftMono != null)
        {
            SceneScriptManager.UnReg(mSuitGiftMono);
            mSuitGiftMono = null;
        }
        foreach(SuitgiftBag g in mGifts.Values)
        {
            g.OnDestroy();
        }
        mGifts.Clear();
        mGifts = null;
        base.Destroy();
    }
    


}

/// <summary>
/// Adds up frame time and calls the controller's Timer once the sum reaches one second. The sum
/// then resets to 0, so a 1.03-second total drops the 0.03 overshoot.
/// </summary>
public class SuitgiftMono : IMonoBase
{
    float index = 0;
    public SuitgiftMono()
    { 
    }

    public override void Update()
    {
        base.Update();
        index += Time.deltaTime;
        if (index >= 1)
        {
            index = 0;
            SuitgiftbagController.getInstance().Timer();
        }
    }
}



/// <summary>
/// One carousel item: it reads its charge config by id, fills the icon, name, sale label and three
/// reward slots under children 0 to 2, and opens a detail window when a slot icon is clicked.
/// </summary>
public class SuitgiftBag
{
    public GameObject root;
    /// <summary>
    /// Charge config id of this bag, not its carousel key.
    /// </summary>
    public int data;
    AsynTexture mIcon;
    UILabel mName;
    private GameObject mShopBtn;
    UILabel mLabel;
    ChargeData chargedata;
    string[] mArr;
    string str;
    CarbonReward mReward;
    List<CarbonReward> mGifts;
    GameObject[] mStar;
    List<GameObject> mEffects;
    public static SuitgiftBag CreateSuitgiftBag(int _data, GameObject _root)
    {
        SuitgiftBag suitgiftBag = new SuitgiftBag();
        suitgiftBag.root = _root;
        suitgiftBag.data = _data;
        suitgiftBag.Init();
        return suitgiftBag;
    }
    private void Init()
    {
        mIcon = root.transform.FindChild("head/icon").GetComponent<AsynTexture>();
        mName = root.transform.FindChild("kuangbg/name").GetComponent<UILabel>();
        mShopBtn = root.transform.FindChild("btn").gameObject;
        mLabel = root.transform.FindChild("Label").GetComponent<UILabel>();
        mEffects = new List<GameObject>();
        // Expects three child slots named 0, 1 and 2, each with an effect object.
        for (int i = 0; i < 3; i++)
        {
            mEffects.Add(root.transform.FindChild(i + "/effect").gameObject);
        }
        mReward = new CarbonReward();
        mGifts = new List<CarbonReward>();

        SetData();
    }

    private void SetData()
    {
        chargedata = ConfigManager.Instance.ChargeConfigClass.GetChargeData(data);
        str = chargedata.items;
        mArr = str.Split(';');
        foreach (string s in mArr)
        {
            CarbonReward data = new CarbonReward();
            string[] proArr = s.Split(',');
            data.type = int.Parse(proArr[0]);
            data.id = int.Parse(proArr[1]);
            data.num = int.Parse(proArr[2]);
            mGifts.Add(data);
        }
        string icon = chargedata.giftpic;
        mIcon.SetData(icon, Vector3.one);
        // Only the first three reward entries get a slot. Types 3 and 4 set the frame, background
        // and icon by quality; other types leave the slot's sprites as they are but still get the
        // click handler.
        for (int i = 0; i < 3;i++)
        {
            Transform g = root.transform.FindChild(i+"");
            AsynTexture _icon = g.transform.FindChild("headpic").GetComponent<AsynTexture>();
            UISprite _kuangImg = g.transform.FindChild("kuang").GetComponent<UISprite>();
            UISprite _backImg = g.transform.FindChild("back").GetComponent<UISprite>();
            mReward = mGifts[i];
            
            if (mReward.type == 3)
            {
                ItemsData items = ConfigManager.Instance.ItemsConfigClass.GetItemData(mReward.id);
                _kuangImg.spriteName = LHelp.GetFrameSpriteNameByQuality(items.quality);
                _backImg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(items.quality);
                _icon.SetData(items.icon, Vector3.one);
                
            }
            else if (mReward.type == 4)
            {
                HeroData hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(mReward.id);
                _kuangImg.spriteName = LHelp.GetFrameSpriteNameByQuality(hero.quality);
                _backImg.spriteName = LHelp.GetFrameBackSpriteNameByQuality(hero.quality);
                _icon.SetData(hero.icon, Vector3.one);
            }
            UIEventListener.Get(_icon.gameObject).onClick = ClickIconEvent;
        }
        string Content = TextItemManager.getInstance().GetText("packagecharge");
        mLabel.text = string.Format(Content, chargedata.sale);
        mName.text = chargedata.name;
    }

    public void ShowEffect()
    {
        foreach (GameObject g in mEffects)
        {
            g.SetActive(true);
        }
    }

    public void HideEffect()
    {
        foreach (GameObject g in mEffects)
        {
            g.SetActive(false);
        }
    }


    /// <summary>
    /// The clicked icon's parent name is the slot index, so a click under child 1 shows the second
    /// reward. It also sets the countdown to 800, giving more ticks before the carousel advances.
    /// </summary>
    private void ClickIconEvent(GameObject go)
    {
        SuitgiftbagController.getInstance().ReseTimeTitle();
        int id = int.Parse(go.transform.parent.name);
        CarbonReward reward = mGifts[id];
        if (reward.type == 3)
        {
            ItemsData items = ConfigManager.Instance.ItemsConfigClass.GetItemData(reward.id);
            EquitmentDetailController.getInstance().SetType((int)UIInfo.ForeShowEquipCase);
            EquitmentDetailController.getInstance().SetData(items.id);    
            EquitmentDetailController.getInstance().InitUi();
        }
        else if (reward.type == 4)
        {
            NpcObject npcobj = new NpcObject();
            npcobj.npcId = reward.id;
            npcobj .isFormation = 0;
            npcobj.level = 1;
            HeroDetailController.getInstance().SetType((int)HeroInfoType.HERO_HANDBOOK);
            HeroDetailController.getInstance().SetData(npcobj);
            HeroDetailController.getInstance().InitUI();
        }
        
    }


    void ShowStar(int quality)
    { 
        for (int i = 0; i < quality; i++)
	    {
            mStar[i].gameObject.SetActive(true);
	    }
    }

    void RisEventListener()
    {
        UIEventListener.Get(mShopBtn.gameObject).onClick = ShopBtn;
    }

    void RemoveListener()
    {
        UIEventListener.Get(mShopBtn.gameObject).onClick = null;
    }

    private void ShopBtn(GameObject go)
    {
        Debug.Log(data);
    }

    /// <summary>
    /// Drops references and empties the lists; the cloned GameObject itself is not destroyed here.
    /// </summary>
    public void OnDestroy()
    {
        root = null;
        mIcon = null;
        mName = null;
        mShopBtn = null;
        mLabel = null;
        chargedata = null;
        mReward = null;
        mArr = null;
        mGifts.Clear();
        mGifts = null;
        mStar = null;
        mEffects.Clear();
        mEffects = null;
    }
}
