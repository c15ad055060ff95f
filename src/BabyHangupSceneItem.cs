/*
 * Draws and drives one foster-scene card by pairing a slot record (mObjData) with its config row
 * (mCfgData), and redraws the card through ItemType after the slot's haveType or currentType
 * changes. Clicks on the card's button move a slot through several stages: buying it with
 * diamonds, gold or a payment, choosing a baby, a timed foster period, an optional paid skip of
 * the remaining time, and harvesting a reward. Each change is written back through ServiceManager
 * before the redraw. The card talks to the surrounding window only through BabyHangupController
 * fields and dispatched events. While a foster is running it keeps a BabaHangUpMono countdown
 * registered with SceneScriptManager, which ConfirmCleanCd, ChooseChangeBtnType and OnDestroy
 * unregister.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BabyHangupSceneItem : UIDragItem {
    //全局变量（数据加UI,数据从服务器获取，UI从配置获取）
    //数据
    private BabyHangupObj mObjData;
    /// <summary>
    /// Config row looked up in SetData from mObjData.cfgid; supplies the price, foster length cd,
    /// skip cost and reward ids.
    /// </summary>
    private BabyHangupData mCfgData;
    //UI
    private GameObject mLightbg;//光效
    private AsynTexture mBabyIcon;//宝宝图标
    private UILabel mBabyName;//宝宝名称
    private GameObject mAddBtn;//添加宝宝按钮
    private AsynTexture mSceneIcon;//场景图标
    private UILabel mSceneName;//场景标题
    private Transform mSceneType1;//条件①（未领取→领取）
    private UILabel mType1Label;//无需文字
    private Transform mSceneType2;//条件②（正在寄养)
    private UILabel mType2Label1;//过期时间
    private UILabel mType2Label2;//过期时间
    private UISprite mBtn;//按钮条件
    private UILabel mBtnlabel;//按标签显示
    private Transform mBtn2;//按钮② 条件3（已收获）
    private UISprite mBtn2sprite;//按钮②（未领取）
    private UILabel mBtn2label;//按钮②（未领取）标签
    private  Transform mCondition1;//条件1 领取
    private Transform mCondition2;//条件2 寄养
    private UILabel mCondition2Label2;//倒计时
    //定时器
    private BabaHangUpMono mMono;
    //变量
    private float mCleancdDia;
    private float mCleancdGold;
    public BabyHangupSceneItem() { }


    /// <summary>
    /// The slot record is assigned before the drag item is built, because Init reads mObjData
    /// through SetData and ItemType.
    /// </summary>
    public static BabyHangupSceneItem CreateItem(BabyHangupObj _data,DragItemData _parameter)
    {
        BabyHangupSceneItem ret = new BabyHangupSceneItem();
        ret.mObjData = _data;
        ret.CreatDragItem(_parameter);
        return ret;
    }


    /// <summary>
    /// Caches widgets under eg by fixed child paths, so renaming a prefab child breaks the matching
    /// lookup. It clears the controller's chosen scene name so ClickTypeBtn starts with no scene
    /// selected, then fills the card and hooks its button and events.
    /// </summary>
    public override void Init()
    {
        base.Init();

        mBabyIcon = eg.FindChild("baby/babypic").GetComponent<AsynTexture>();
        mBabyName = eg.FindChild("baby/babyname").GetComponent<UILabel>();
        mAddBtn = eg.FindChild("baby/add").gameObject;

        mSceneIcon = eg.FindChild("scene/scenepic").GetComponent<AsynTexture>();
        mSceneName = eg.FindChild("scene/title/name").GetComponent<UILabel>();

        mLightbg = eg.FindChild("scene/light").gameObject;

        mBtn = eg.FindChild("btn").GetComponent<UISprite>();
        mBtnlabel = eg.FindChild("btn/label").GetComponent<UILabel>();

        mBtn2 = eg.FindChild("btn/dia");
        mBtn2sprite = mBtn2.FindChild("sprite").GetComponent<UISprite>();
        mBtn2label = mBtn2.FindChild("label").GetComponent<UILabel>();

        mCondition1 = eg.FindChild("scene/type1");
        mCondition2 = eg.FindChild("scene/type2");
        mCondition2Label2 = mCondition2.FindChild("label2").GetComponent<UILabel>();

        BabyHangupController.GetInstance().ChooseSceneName = string.Empty;//左侧选择添加的场景，

        SetData();
        RidEventListener();
    }

    void SetData()
    {
        // Must run before the lines below and before ItemType, which all read mCfgData. The baby
        // name starts as the generic choose text, and SetBabyData replaces it once a baby id is
        // set.
        mCfgData = ConfigManager.Instance.BabyHangupConfigClass.GetData(mObjData.cfgid);
        mSceneIcon.SetData(mCfgData.picpath, Vector3.one);
        mSceneName.text = mCfgData.name;
        mBabyName.text = TextItemManager.getInstance().GetText("choosebaby");

        // The highlight starts off; OnChoose turns it on when this card becomes the selected
        // scene.
        OffChoose();
        ItemType();
    }
    //点击选中
    public void OnChoose()
    {
        mLightbg.SetActive(true);
    }
    //取消选中
    public void OffChoose()
    {
        mLightbg.SetActive(false);
    }

    /// <summary>
    /// Redraws the button and status panels from the current state. Owned slots use the plain text
    /// label. Unowned slots show their price by pricetype: 1 shows a diamond icon and number, 2 a
    /// gold icon and number, and 3 the buy text. Any other pricetype leaves the button content
    /// unchanged.
    /// </summary>
    public void ItemType()
    {         
        //1.已获得的场景根据类型显示按钮等等信息
        if (mObjData.haveType == 1)
        {
            mBtn2.gameObject.SetActive(false);
            mBtnlabel.gameObject.SetActive(true);
            //已获得场景的状态分3类
            if (mObjData.currentType == 2)
            {
                    // Current time in seconds as an int. A foster already past endTime is switched
                    // to ready-to-harvest and written back before drawing, so it shows as
                    // harvestable.
                    int current = int.Parse(LHelp.GetTimeStamp(true));
                    if (current >= mObjData.endTime)
                    {
                        mObjData.currentType = 1;
                        ServiceManager.UpdateBabyHangupInfo(mObjData);
                    }
                    else
                    {
                        //1.有定时器的项 状态应为是寄养状态，还应添加定时器
                        int value = mObjData.endTime - current - 1;//mObjData.endTime已经经转化后的时间戳单位为秒
                        // Example: endTime 1000 and current 940 show 59 on the label, while the
                        // timer below is given the full 60.
                        mCondition2Label2.text = LHelp.GetTimeFormal(value);

                        //2.已经入组的场景，添加触发器，到时改变寄养状态，刷新场景列表
                        mMono = new BabaHangUpMono();
                        mMono.ClassName = "BabyHangupMono";
                        mMono.Init(mObjData.endTime - current, mCondition2Label2, mObjData.cfgid);
                        SceneScriptManager.Reg(mMono);
                    }

                // Runs after the expiry check, so the card shows currentType as that check may
                // have changed it.
                ChooseCurrentType(mObjData.currentType);
                SetBabyData(mObjData.babyid);

            }
            //是否领取，保证进游戏前玩家不选场景时状态重置读表
            else if (mObjData.currentType == 1)
                {
                    // Empty and ready slots need no timer; they draw the same way as any other
                    // state besides 2.
                    ChooseCurrentType(mObjData.currentType);
                    SetBabyData(mObjData.babyid);
                }
                else
                {
                    ChooseCurrentType(mObjData.currentType);
                    SetBabyData(mObjData.babyid);
                }
            
        }
        else
        //2.与服务器无交互的ui，类型1:钻石，类型2：金币，类型3：支付
        {
            // For an unowned card, the hidden panels and the add icon below are applied whatever
            // the pricetype is.
            switch (mCfgData.pricetype)
            {
                case 1:
                    mBtn2.gameObject.SetActive(true);
                    mBtnlabel.gameObject.SetActive(false);
                    mBtn.spriteName = "btn_green";
                    mBtn2sprite.spriteName = "icon_diamond";
                    mBtn2label.text = mCfgData.pricenum.ToString();
                    break;
                case 2:
                    mBtn2.gameObject.SetActive(true);
                    mBtnlabel.gameObject.SetActive(false);
                    mBtn.spriteName = "btn_green";
                    mBtn2sprite.spriteName = "icon_gold";
                    mBtn2label.text = mCfgData.pricenum.ToString();
                    break;
                case 3:
                    mBtn2.gameObject.SetActive(false);
                    mBtnlabel.gameObject.SetActive(true);
                    mBtn.spriteName = "btn_green";
                    mBtnlabel.text = TextItemManager.getInstance().GetText("buy_format2");//"购买";
                    break;
            }
            // Hides both status panels and shows the add icon instead of a baby picture, the same
            // look as an empty owned slot.
            SetCondition(1);
            mBabyIcon.gameObject.SetActive(false);
            mAddBtn.gameObject.SetActive(true);
        }
    }
    //按照服务器场景当前类型显示
    void ChooseCurrentType(int _type)
    {
        switch (_type)
        {
            case 0:
                mBtn.spriteName = "btn_brown";
                mBtnlabel.text = TextItemManager.getInstance().GetText("hanguptype0");//"招收宝宝";
                SetCondition(1);
                mBabyIcon.gameObject.SetActive(false);
                mAddBtn.gameObject.SetActive(true);
                break;
            case 1:
                mBtn.spriteName = "btn_green";
                mBtnlabel.text = TextItemManager.getInstance().GetText("hanguptype1");//"开始收获";
                SetCondition(2);
                mBabyIcon.gameObject.SetActive(true);
                mAddBtn.gameObject.SetActive(false);
                break;
            case 2:
                mBtn.spriteName = "btn_green";
                mBtnlabel.text = TextItemManager.getInstance().GetText("hanguptype2");//"清除CD";
                SetCondition(3);
                mBabyIcon.gameObject.SetActive(true);
                mAddBtn.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Id 0 means no baby: only the name is reset, and the icon keeps what it showed, which
    /// ChooseCurrentType hides for state 0. Otherwise the hero config supplies the icon and name.
    /// </summary>
    void SetBabyData(int _id)
    {
        if (_id == 0)
        {
            mBabyName.text = TextItemManager.getInstance().GetText("choosebaby");
            return;
        }
        HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(_id);
        mBabyIcon.SetData(heroData.icon, Vector3.one);
        mBabyName.text = heroData.name;
    }

    /// <summary>
    /// 1 hides both status panels, 2 shows only type1, and 3 shows only type2. Other values leave
    /// the panels as they are.
    /// </summary>
    void SetCondition(int _show)
    {
        switch (_show)
        {
            case 1:
                mCondition1.gameObject.SetActive(false);
                mCondition2.gameObject.SetActive(false);
                break;
            case 2:
                mCondition1.gameObject.SetActive(true);
                mCondition2.gameObject.SetActive(false);
                break;
            case 3:
                mCondition1.gameObject.SetActive(false);
                mCondition2.gameObject.SetActive(true);
                break;
        }
    }
    //按钮回调
    public void ClickTypeBtn(GameObject go)
    {
        

        //2.已获得的场景：类型0:空置,类型1：可收获，类型2：寄养中
        if (mObjData.haveType == 1)
        {
            if (mObjData.currentType == 0)
            {
                //从其他场景切换过来，直接修改
                if (BabyHangupController.GetInstance().ChooseSceneName!=string.Empty&&BabyHangupController.GetInstance().ChooseSceneName!=eg.name)
                {
                    IClientEventManager.ClientDispatcher.DispatchEvent(BabyHangupController.Event_RepChooseBaby, null);
                }

                // A baby is picked, and this card is the selected scene or no scene was selected,
                // so fostering starts. Example: now 5000 and cd 3600 give startTime 5000 and
                // endTime 8600. The record is written before the event and the redraw, and the
                // redraw creates the countdown.
                if (BabyHangupController.GetInstance().isChooseBaby)
                {
                    BabyHangupController.GetInstance().isChooseBaby = false;
                    mObjData.currentType = 2;
                    mObjData.babyid = BabyHangupController.GetInstance().ChooseBabyData.id;

                    int value = int.Parse(LHelp.GetTimeStamp(true));
                    mObjData.startTime = value;
                    mObjData.endTime = value + mCfgData.cd;
                    ServiceManager.UpdateBabyHangupInfo(mObjData);

                    //1.把宝宝包含的父亲放到寄养组队中
                    IClientEventManager.ClientDispatcher.DispatchEvent(BabyHangupController.Event_BabyRisk, mObjData.babyid);
                    //2.刷新
                    ItemType();
                    return;
                }

                //这是本次选中的场景
                if (BabyHangupController.GetInstance().ChooseSceneName == eg.name)
                {
                    // This card is already selected but no baby has been picked, so only a hint is
                    // shown.
                    MsgHintController.getInstance().Hint(TextItemManager.getInstance().GetText("nochoosebaby"));
                    return;
                }

                // A click on an unselected empty card highlights it, tells the window, and
                // remembers its name. The event payload is int.Parse of the object name, which the
                // window uses as a list position, so the name has to be numeric.
                OnChoose();
                //广播左侧宝宝列表显示
                IClientEventManager.ClientDispatcher.DispatchEvent(BabyHangupController.Event_ChangeScene,int.Parse(eg.name));
                BabyHangupController.GetInstance().ChooseSceneName = eg.name;
                return;
            }
            // Harvest. Event_BabyRisk is sent while babyid still holds the baby, before the fields
            // are zeroed. The card then returns to empty, stays selected for the next baby, and
            // the reward is granted last.
            if (mObjData.currentType == 1)
            {
                //广播
                IClientEventManager.ClientDispatcher.DispatchEvent(BabyHangupController.Event_BabyRisk, mObjData.babyid);                

                mObjData.currentType = 0;
                mObjData.babyid = 0;
                mObjData.startTime = 0;
                mObjData.endTime = 0;
                ServiceManager.UpdateBabyHangupInfo(mObjData);
                ItemType();
                OnChoose();
                IClientEventManager.ClientDispatcher.DispatchEvent(BabyHangupController.Event_ChangeScene, int.Parse(eg.name));
                BabyHangupController.GetInstance().ChooseSceneName = eg.name;
                ConfirmAddReward();
                return;
            }
            if (mObjData.currentType == 2)
            {
                
                // Skip cost is cleannum per remaining minute from the timer, or cleannum once when
                // the timer reports 0 minutes or no timer exists. Example: cleannum 2 with 15
                // minutes costs 30, and with 0 minutes costs 2. A cost of 0 shows no prompt, and
                // any other cost below 1 is raised to 1. cleantype 3 and unknown types do nothing.
                switch (mCfgData.cleantype)
                {
                    case 1:
                        mCleancdDia = mCfgData.cleannum;

                        if (mMono!=null)
                        {
                            mCleancdDia = mCfgData.cleannum * mMono.CurrentTimeMin;
                            //防止时间太短，计算为小于1
                            if (mMono.CurrentTimeMin == 0)
                            {
                                mCleancdDia = mCfgData.cleannum;
                            }
                        }
                        
                        
                        if (mCleancdDia!=0)
                        {
                            if (mCleancdDia < 1)
                            {
                                mCleancdDia = 1;
                            }
                            // ConfirmDia is handed to the message box as its callback, and the
                            // amount shown is the same int value ConfirmDia later charges.
                            MsgBoxController.getInstance().SetContent(String.Format(TextItemManager.getInstance().GetText("cleancdhint"),(int)mCleancdDia,TextItemManager.getInstance().GetText("diamond")), ConfirmDia, 2);
                            MsgBoxController.getInstance().InitUI();
                        }                                                
                        break;
                    case 2:
                        mCleancdGold = mCfgData.cleannum;
                        if (mMono != null)
                        {
                            mCleancdGold = mCfgData.cleannum * mMono.CurrentTimeMin;
                            //防止时间太短，计算为小于1
                            if (mMono.CurrentTimeMin == 0)
                            {
                                mCleancdGold = mCfgData.cleannum;
                            }
                        }
                        if (mCleancdGold != 0)
                        {
                            if (mCleancdGold < 1)
                            {
                                mCleancdGold = 1;
                            }
                            MsgBoxController.getInstance().SetContent(String.Format(TextItemManager.getInstance().GetText("cleancdhint"), (int)mCleancdGold, TextItemManager.getInstance().GetText("gold")), ConfirmGold, 2);
                            MsgBoxController.getInstance().InitUI();
                        }
                        break;
                    case 3:
                        break;
                }
                return;
            }

            return;
        }

        //未获得的場景，类型1:钻石，类型2：金币，类型3：支付
        switch (mCfgData.pricetype)
        {
            case 1:
                int dia = mCfgData.pricenum;
                bool isDia = ServiceManager.ServiceScene.GetMainRole().CostDiamond(dia);
                if (!isDia)
                {
                    MsgHintController.getInstance().Hint(TextItemManager.getInstance().GetText("notdiamondshopadd")); //钻石不足
                    LHelp.GreenVersionNotDiamondCase(GameConfig.GetGreenVersion(), null);
                }
                else
                {
                    ConfirmAddScene();
                }
                break;
            case 2:
                int gold = mCfgData.pricenum;
                bool isGold = ServiceManager.ServiceScene.GetMainRole().CostGold(gold);
                if (!isGold)
                {
                    MsgHintController.getInstance().Hint(TextItemManager.getInstance().GetText("notgoldshopadd"));//"金币不足"
                    LHelp.GreenVersionNotGoldCase(GameConfig.GetGreenVersion());
                }
                else
                {
                    ConfirmAddScene();
                }
                break;
            case 3:
                DXIGame.Pay(mCfgData.pricepay, "force/uinew/babyhangup/babyhangup");
                break;
        }

    }
    /// <summary>
    /// 确认清除CD金钻回调
    /// </summary>
    void ConfirmDia()
    {
            // Charges the truncated skip cost; on success ConfirmCleanCd ends the foster early.
            bool isDia = ServiceManager.ServiceScene.GetMainRole().CostDiamond((int)mCleancdDia);
            if (!isDia)
            {
                MsgHintController.getInstance().Hint(TextItemManager.getInstance().GetText("notdiamondshopadd")); //钻石不足
                LHelp.GreenVersionNotDiamondCase(GameConfig.GetGreenVersion(), null);
            }
            else
            {
                ConfirmCleanCd();
            }
        
    }
    /// <summary>
    /// Same as ConfirmDia, charging gold with mCleancdGold.
    /// </summary>
    void ConfirmGold()
    {
       bool isGold = ServiceManager.ServiceScene.GetMainRole().CostGold((int)mCleancdGold);
            if (!isGold)
            {
                MsgHintController.getInstance().Hint(TextItemManager.getInstance().GetText("notgoldshopadd")); //金币不足
                LHelp.GreenVersionNotGoldCase(GameConfig.GetGreenVersion());
            }
            else
            {
                ConfirmCleanCd();
            }        
    }

    /// <summary>
    /// Ends a foster: marks the slot ready to harvest, writes it back, unregisters the countdown so
    /// it stops updating, and redraws. ChooseChangeBtnType does the same when the timer's event
    /// arrives.
    /// </summary>
    void ConfirmCleanCd()
    {
        mObjData.currentType = 1;
        ServiceManager.UpdateBabyHangupInfo(mObjData);
        if (mMono != null)
        {
            SceneScriptManager.UnReg(mMono);
        }
        ItemType();
    }

    /// <summary>
    /// 确认获得场景
    /// </summary>
    void ConfirmAddScene()
    {
        //2.处理界面ui
        mObjData.haveType = 1;
        mObjData.currentType = 0;
        mObjData.babyid = 0;
        mObjData.startTime = 0;
        mObjData.endTime = 0;
        ServiceManager.InsertBabyHangupInfo(mObjData);
        ItemType();
        BabyHangupController.GetInstance().PlayBuySuccessedSound();
        MsgHintController.getInstance().Hint(String.Format(TextItemManager.getInstance().GetText("gethangupscene"),mCfgData.name));
    }
    /// <summary>
    /// 结算奖励
    /// </summary>
    void ConfirmAddReward()
    {
        List<OneRewardData> rewardInfos = new List<OneRewardData>();
        OneRewardData onerewarddata = BabyHangupController.GetInstance().GetOneRandomReward(mCfgData.reward);
        OneRewardData fixreward = BabyHangupController.GetInstance().GetFixReward(mCfgData.fixreward);
        OneRewardData currencyreward = BabyHangupController.GetInstance().GetCurrencyReward(mCfgData.currencyreward);

        if (onerewarddata != null)
        {
            rewardInfos.Add(onerewarddata);
        }
        if (fixreward != null)
        {
            rewardInfos.Add(fixreward);
        }
        if (currencyreward != null)
        {
            rewardInfos.Add(currencyreward);
        }

        GainHintController.getInstance().InitUI(rewardInfos);
        BabyHangupController.GetInstance().PlayBuySuccessedSound();

        for (int i = 0; i < rewardInfos.Count; i++)
        {
            OneRewardData _reward = rewardInfos[i];
            if (2 == _reward.type)
            {
                ServiceManager.AddCoin(_reward.num);
            }
            else if (1 == _reward.type)
            {
                ServiceManager.AddGold(_reward.num);
            }
            else if (6 == _reward.type)
            {
                ServiceManager.ServiceScene.GetMainRole().AddBabyExp(_reward.num);
            }
            else if (3 == _reward.type)
            {
                ServiceManager.AddItem(_reward.id, _reward.num);
                ItemsData itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(_reward.id);
            }
            else if (4 == _reward.type)
            {
                // An NPC that is already unlocked is left as it is. A newly unlocked baby NPC gets
                // isFormation 4 only when GetFormationBabyNpc returns null, and the unlocked NPC
                // is saved with InsertNpcInfo.
                NpcObject ncoobject = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(_reward.id);
                if (ncoobject.isLock)
                {
                    ncoobject.isLock = false;
                    if (ncoobject.isBaby == 1)
                    {
                        NpcObject Parentcoobject = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
                        if (Parentcoobject == null)
                        {
                            ncoobject.isFormation = 4;
                        }
                    }
                     ServiceManager.InsertNpcInfo(ncoobject);
                }
                HeroData npcData = ConfigManager.Instance.HeroConfigClass.GetHeroData(_reward.id);
            }

        }
    }


    /// <summary>
    /// Every card receives this event, and only the one whose cfgid equals the int payload switches
    /// to ready-to-harvest, unregisters its timer and redraws.
    /// </summary>
    void ChooseChangeBtnType(object obj)
    {
        int scenecfgid = (int)obj;
        if (mObjData.cfgid == scenecfgid)
        {
            mObjData.currentType = 1;
            ServiceManager.UpdateBabyHangupInfo(mObjData);
            if (mMono != null)
            {
                SceneScriptManager.UnReg(mMono);
            }
            ItemType();
        }
    }

    /// <summary>
    /// Every card receives payment results. Results for other UI paths, for cards not sold by
    /// payment, or for products that IAPPropID.IDContrains does not match to this card's pricepay
    /// are ignored. A match grants the slot.
    /// </summary>
    void PayCallBack(object obj)
    {
        PayCallBackEventArgs pcb = obj as PayCallBackEventArgs;
        if (!string.Equals(pcb.uipath, "force/uinew/babyhangup/babyhangup"))
        {
            return;
        }

        if (mCfgData.pricetype!=3)
        {
            return;
        }
        string id = pcb.id;

        if (IAPPropID.IDContrains(mCfgData.pricepay, id))
        {
            ConfirmAddScene();
        }
    }

    /// <summary>
    /// Pairs with RemoveListener, which removes the same handlers and is called from OnDestroy.
    /// </summary>
    void RidEventListener()
    {
        UIEventListener.Get(mBtn.gameObject).onClick = ClickTypeBtn;
        IClientEventManager.ClientDispatcher.AddEventListener(BabyHangupController.Event_ChooseBabyHangupId, ChooseChangeBtnType);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", PayCallBack);
    }

    void RemoveListener()
    {
        UIEventListener.Get(mBtn.gameObject).onClick = null;
        IClientEventManager.ClientDispatcher.RemoveEventListener(BabyHangupController.Event_ChooseBabyHangupId, ChooseChangeBtnType);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", PayCallBack);

    }
    /// <summary>
    /// Listener and timer cleanup runs only when isSpawn is set; the base teardown runs in both
    /// cases.
    /// </summary>
    public override void OnDestroy()
    {
        if (isSpawn)
        {
            RemoveListener();
            if (mMono != null)
            {
                SceneScriptManager.UnReg(mMono);
            }
        }
        base.OnDestroy();
    }
}
