/*
 * Runs the foster window: a left row with one tab per configured baby and a right row with one
 * BabyHangupSceneItem card per configured slot, each laid out at a fixed spacing. Selection is
 * shared through BabyHangupController's isChooseBaby, ChooseBabyData and ChooseSceneName, and
 * through four dispatched events that this window handles. Picking a scene moves the highlight and
 * plays the tab list tween forward. Picking a baby records it and re-clicks the selected card so
 * fostering can start there, and Event_BabyRisk flips a tab's hangup flag. Destroy tears down the
 * cards and tabs and removes the listeners.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBabyHangup : UITop {
    // 标签列表
    private UIScrollView mTabScrollView;
    private UIScrollBar mTabScrollBar;
    private Transform mTabListItem;
    private GameObject mTabItem;
    private List<NpcObject> mNpcObjList;
    /// <summary>
    /// Tabs in creation order; ChoseBabyCallBack uses the event payload as a position in this list.
    /// </summary>
    private List<BabyHangupTabItem> mBabyHangupTabItemList;
    /// <summary>
    /// Last selected tab, deselected when another is picked or a reset event arrives.
    /// </summary>
    private BabyHangupTabItem mPreTabItem;
    //标签左右按钮
    private GameObject mTabLeftBtn;
    private GameObject mTabRightBtn;
    // 场景列表
    private UIScrollView mSceneScrollView;
    private UIScrollBar mSceneScrollBar;
    private Transform mSceneListItem;
    private GameObject mSceneItem;
    /// <summary>
    /// Slot records from config, handed one by one to the scene cards; ChoseBabyCallBack scans
    /// their babyid.
    /// </summary>
    private List<BabyHangupObj> mBabyHangupObjList;
    private List<BabyHangupSceneItem> mBabyHangupSceneItemList;
    /// <summary>
    /// Last selected card; ChoseBabyCallBack clicks it again after a baby is picked.
    /// </summary>
    private BabyHangupSceneItem mPreSceneItem;
    //标签列表动效
    private TweenPosition mTabItemListTween;

    public UIBabyHangup() { }


    public override void OnInit()
    {
        base.OnInit();
        Init();
    }


    //初始化
    void Init()
    {
        //---tabitmelist
        mTabScrollView = transform.FindChild("content/CB/content/tabitemlist").GetComponent<UIScrollView>();
        mTabScrollBar = transform.FindChild("content/CB/content/tabdropdown").GetComponent<UIScrollBar>();
        SetSortOrder(mTabScrollView.panel);
        mTabScrollBar.value = 0;

        mTabListItem = transform.FindChild("content/CB/content/tabitemlist/uigrid");
        mTabItem = mTabListItem.FindChild("tabitem").gameObject;
        mNpcObjList = new List<NpcObject>();
        mBabyHangupTabItemList = new List<BabyHangupTabItem>();

        //---sceneitemlist
        mSceneScrollView = transform.FindChild("content/CC/content/sceneitemlist").GetComponent<UIScrollView>();
        mSceneScrollBar = transform.FindChild("content/CC/content/scenedropdown").GetComponent<UIScrollBar>();
        SetSortOrder(mSceneScrollView.panel);
        mSceneScrollBar.value = 0;

        mSceneListItem = transform.FindChild("content/CC/content/sceneitemlist/uigrid");
        mSceneItem = transform.FindChild("content/CC/content/sceneitem").gameObject;
        mBabyHangupSceneItemList = new List<BabyHangupSceneItem>();

        mBabyHangupObjList = new List<BabyHangupObj>();

        //标签动效
        mTabItemListTween = transform.FindChild("content/CB/content").GetComponent<TweenPosition>();

        //标签左右箭头
        mTabLeftBtn = transform.FindChild("content/CC/content/btn/leftbtn").gameObject;
        mTabRightBtn = transform.FindChild("content/CC/content/btn/rightbtn").gameObject;
        

        InitTabItemList();//初始化左侧宝宝标签
        InitSceneItemList();//初始化右侧宝宝场景列表（初始化宝宝数据，寄养场景）

        RisEventListener();

        mTabLeftBtn.SetActive(false);
        mTabRightBtn.SetActive(false);



    }

    // 初始化左侧宝宝标签列表
    void InitTabItemList()
    {
        // One tab per config baby at x = 116 * i, so the fourth sits at 348. A baby is marked
        // hangup when its npcId equals the babyid of any slot the main role holds, and the inner
        // loop stops at the first match. DragItemData.index takes the config index, while
        // CreateItem also gets the loop position i.
        List<NpcObject> configlist = ConfigManager.Instance.HeroConfigClass.GetAllBabyId();

        List<BabyHangupObj> hangList = ServiceManager.ServiceScene.GetMainRole().GetBabyHangups();
        
        int length = 116;
        for (int i = 0; i < configlist.Count; i++)
        {
            int index = configlist[i].index;
            DragItemData DragItemData = new DragItemData();
            DragItemData.position = new Vector3(length * i, 0, 0);
            DragItemData.scale = Vector3.one;
            DragItemData.parent = mTabListItem;
            DragItemData.root = mTabItem;
            DragItemData.index = index;//对应宝宝对应场景注册UI标识

            for (int k = 0; k < hangList.Count; k++)
            {
                if (configlist[i].npcId == hangList[k].babyid)
                {
                    configlist[i].hangup = true;
                    break;
                }
            }

            BabyHangupTabItem babyHangupTabItem = BabyHangupTabItem.CreateItem(configlist[i], i, DragItemData);
            mBabyHangupTabItemList.Add(babyHangupTabItem);
        }
    }

    // 初始化右侧场景列表
    void InitSceneItemList()
    {
        //初始化场景列表
        mBabyHangupObjList = ConfigManager.Instance.BabyHangupConfigClass.GetAllBabyHangup();

        int length = 252;
        for (int i = 0; i < mBabyHangupObjList.Count; i++)
        {
            DragItemData DragItemData = new DragItemData();
            DragItemData.position = new Vector3(length * i, 0, 0);
            DragItemData.scale = Vector3.one;
            DragItemData.parent = mSceneListItem;
            DragItemData.root = mSceneItem;
            DragItemData.index = i;//对应场景UI

            BabyHangupSceneItem babyHangupSceneItem = BabyHangupSceneItem.CreateItem(mBabyHangupObjList[i], DragItemData);
            mBabyHangupSceneItemList.Add(babyHangupSceneItem);
        }

    }

    // 宝宝标签列表排序
    List<NpcObject> ComparisonGetBabyList(List<NpcObject> _list, List<NpcObject> _configlist)
    {
        // Unlocked babies with isFormation 4 go to the front, other unlocked ones after the
        // unlocked block, and locked ones whose FreeType item count covers FreeCost after those;
        // the rest are appended. Example with an empty _list: unlocked A, affordable locked B,
        // unlocked C with isFormation 4 and unaffordable D give [C, A, B, D]. Returns _list itself
        // with the entries added.
        List<NpcObject> canFormationBabys = LHelp.mFastHeroCountSort(_configlist);
        int unLockIndex = _list.Count;
        int unAchieveIndex = _list.Count;
        for (int i = 0; i < canFormationBabys.Count; i++)
        {
            bool isLock = canFormationBabys[i].isLock;
            if (isLock == false)
            {
                //宝宝出战中或出征中 靠前
                if (canFormationBabys[i].isFormation == 4)
                {
                    _list.Insert(0, canFormationBabys[i]);
                }
                else
                {
                    _list.Insert(unLockIndex, canFormationBabys[i]);
                }
                unLockIndex++;
                unAchieveIndex++;
            }
            else
            {
                PosBabyData npcData = ConfigManager.Instance.HeroConfigClass.GetBabyPosDataByIndex(canFormationBabys[i].index);
                int itemCount = ServiceManager.ServiceScene.GetMainRole().GetItemNum(npcData.FreeType);
                int freecost = npcData.FreeCost;
                if (freecost <= itemCount)
                {
                    _list.Insert(unAchieveIndex, canFormationBabys[i]);
                    unAchieveIndex++;
                }
                else
                {
                    _list.Add(canFormationBabys[i]);
                }
            }
        }
        return _list;
    }

    //左侧宝宝标签选中
    void ChoseBabyCallBack(object args)
    {
        // The payload is a position in the tab list. A baby already set as babyid in any slot
        // record is refused with a hint. Otherwise the previous tab is deselected and the
        // controller records the choice. The last selected card is then clicked with null, so an
        // empty owned slot starts fostering at once.
        int index = (int)args;
        BabyHangupTabItem babytab = mBabyHangupTabItemList[index];
        int babyId = babytab.mHeroData.id;

        for (int i = 0; i < mBabyHangupObjList.Count; i++)
        {
            if (mBabyHangupObjList[i].babyid == babyId)
            {
                MsgHintController.getInstance().Hint(TextItemManager.getInstance().GetText("babynowhangup"));
                return;
            }
        }

        if (mPreTabItem != null)
        {
            mPreTabItem.SetDisChose();
        }

        BabyHangupController.GetInstance().isChooseBaby = true;
        BabyHangupController.GetInstance().ChooseBabyData = babytab.mHeroData;
        babytab.SetChose();
        mPreTabItem = babytab;

        if (mPreSceneItem!=null)
        {
            mPreSceneItem.ClickTypeBtn(null);//处于普通条件的状态，点击变为当前
        }
    }

    //重置标签选择条件
    void RepChooseBabyCallback(object args)
    {
        // Clears the tab highlight and isChooseBaby; a card sends this when a different card was
        // the selected scene. mPreTabItem itself is kept.
        if (mPreTabItem != null)
        {
            mPreTabItem.SetDisChose();
        }
        BabyHangupController.GetInstance().isChooseBaby = false;
    }

    //右侧宝宝场景选中与否
    void ChoseSceneBack(object args)
    {
        // The payload is int.Parse of the card's object name, used as a position in
        // mBabyHangupSceneItemList, so card names must match their positions. Moves the highlight
        // and plays the tab list tween forward.
        int index = (int)args;
        BabyHangupSceneItem scenetItem = mBabyHangupSceneItemList[index];

        if (mPreSceneItem != null)
        {
            mPreSceneItem.OffChoose();
        }
        scenetItem.OnChoose();
        mPreSceneItem = scenetItem;

        mTabItemListTween.PlayForward();
    }

    //某宝宝在寄养中否
    bool WhetherHangup(List<BabyHangupObj> _list, int id)
    {
        // Returns true at the first slot whose babyid equals id, and false for an empty list or no
        // match.
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].babyid == id)
            {
                return true;
            }
        }
        return false;
    }

    public override void UIFresh(object args)
    {
        //解锁宝宝Tab
        int type = (int)args;
        UnLockTab(type);
    }

    //解锁新的宝宝并刷新列表，同时播放动画
    void UnLockTab(int type)
    {
        // Each case unlocks every tab whose hero id is in that case's list, and several tabs can
        // match. Type values other than those three cases change nothing.
        int count = mBabyHangupTabItemList.Count;
        switch (type)
        {
            case 101:
                for (int i = 0; i < count; i++)
                {
                    if (mBabyHangupTabItemList[i].mHeroData.id == 3000012)
                    {
                        mBabyHangupTabItemList[i].UnLock();
                    }
                }
                break;
            case 102:
                for (int i = 0; i < count; i++)
                {
                    if (mBabyHangupTabItemList[i].mHeroData.id == 3000013)
                    {
                        mBabyHangupTabItemList[i].UnLock();
                    }
                }
                break;
            case 103:
                for (int i = 0; i < count; i++)
                {
                    if (mBabyHangupTabItemList[i].mHeroData.id == 3000011 || mBabyHangupTabItemList[i].mHeroData.id == 3000014 || mBabyHangupTabItemList[i].mHeroData.id == 3000015 || mBabyHangupTabItemList[i].mHeroData.id == 3000016)
                    {
                        mBabyHangupTabItemList[i].UnLock();
                    }
                }
                break;
        }
    }

    //寄养结束解除场景中父亲与宝宝的关联
    void UnRisk(object args)
    {
        // Cards send this both when a foster starts and when it is harvested, so toggling hangup
        // rather than setting it flips the tab on at the start and back off at harvest. Every tab
        // with that npcId is toggled and deselected.
        int babyNpcid = (int)args;
        for (int i = 0; i < mBabyHangupTabItemList.Count; i++)
        {
            if (mBabyHangupTabItemList[i].mNpcdata.npcId == babyNpcid)
            {
                mBabyHangupTabItemList[i].mNpcdata.hangup = !mBabyHangupTabItemList[i].mNpcdata.hangup;
                mBabyHangupTabItemList[i].SetDisChose();
            }
        }
        mTabItemListTween.PlayReverse();//时长结束了也是回到原来的坐标
    }

    /// <summary>
    /// 关闭界面回调
    /// </summary>
    protected override void OnClickClose(GameObject go)
    {
        base.OnClickClose(go);
        // Clears the picked-baby flag so closing the window leaves no pending choice for the
        // cards.
        BabyHangupController.GetInstance().isChooseBaby = false;        
    }
    //购买成功后播放音效
    public void PlayBuySuccessedSound()
    {
        // Plays with a 0.2 second delay, only when the content/CC node has an AudioSource and
        // IHelp.GetSound() returns 1.
        AudioSource audio = transform.FindChild("content/CC").GetComponent<AudioSource>();
        if (audio != null && IHelp.GetSound() == 1)
            audio.PlayDelayed(0.2f);
    }


    /// <summary>
    /// Pairs with RemoveListener, which Destroy calls.
    /// </summary>
    void RisEventListener()
    {
        IClientEventManager.ClientDispatcher.AddEventListener(BabyHangupController.Event_ChangeBaby, ChoseBabyCallBack);
        IClientEventManager.ClientDispatcher.AddEventListener(BabyHangupController.Event_RepChooseBaby, RepChooseBabyCallback);
        IClientEventManager.ClientDispatcher.AddEventListener(BabyHangupController.Event_ChangeScene, ChoseSceneBack);
        IClientEventManager.ClientDispatcher.AddEventListener(BabyHangupController.Event_BabyRisk, UnRisk);
    }

    void RemoveListener()
    {
        IClientEventManager.ClientDispatcher.RemoveEventListener(BabyHangupController.Event_ChangeBaby, ChoseBabyCallBack);
        IClientEventManager.ClientDispatcher.RemoveEventListener(BabyHangupController.Event_RepChooseBaby, RepChooseBabyCallback);
        IClientEventManager.ClientDispatcher.RemoveEventListener(BabyHangupController.Event_ChangeScene, ChoseSceneBack);
        IClientEventManager.ClientDispatcher.RemoveEventListener(BabyHangupController.Event_BabyRisk, UnRisk);
    }

    public override void Destroy()
    {
        base.Destroy();
        // Each card's OnDestroy is called so it can remove its own listeners and timer, then the
        // scene list is cleared. The tabs are destroyed, both selection references are dropped and
        // this window's listeners are removed.
        for (int i = 0; i < mBabyHangupSceneItemList.Count; i++)
        {
            mBabyHangupSceneItemList[i].OnDestroy();
        }
        mBabyHangupSceneItemList.Clear();
        for (int i = 0; i < mBabyHangupTabItemList.Count; i++)
        {
            mBabyHangupTabItemList[i].OnDestroy();
        }
        mPreTabItem = null;
        mPreSceneItem = null;
        RemoveListener();
    }
}
