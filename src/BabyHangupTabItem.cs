/*
 * Represents one entry in a drag list of heroes for a hangup panel. CreateItem stores the NPC
 * record and the slot index, then calls CreatDragItem. The overridden Init finds the child
 * widgets, fills them from the hero config and hooks the click handler. Selection is tracked by
 * isChose together with a tag object and a scale tween, which SetChose and SetDisChose switch. A
 * click on a locked item picks an unlock path from the slot's PosBabyData cost type. A click on an
 * unlocked item dispatches a change event carrying the number parsed from eg's name.
 */
using System;
using UnityEngine;
/// <summary>
/// Drag item.
/// </summary>
public class BabyHangupTabItem: UIDragItem
{

    /// <summary>
    /// Its npcId keys the hero config lookup. isLock and hangup drive what is shown, and the unlock
    /// flow writes isLock and isFormation back.
    /// </summary>
    public NpcObject mNpcdata;//英雄数据
    /// <summary>
    /// Filled in SetData from the hero config. Its name also goes into the hint shown after an
    /// unlock.
    /// </summary>
    public HeroData mHeroData;
    /// <summary>
    /// Slot index passed to CreateItem. It is read only to fetch the slot's PosBabyData when a
    /// locked item is clicked.
    /// </summary>
    private int mIndex;

    private GameObject mTag;

    private TweenScale mTween;

    private UISprite mKuang;
    private AsynTexture mIcon;
    private UILabel mName;
    private UILabel mHangup;
    private GameObject mLock;
    /// <summary>
    /// Read by ClickItemEvent: a click on an item already chosen does nothing.
    /// </summary>
    public bool isChose = false;//是否是当前选中状态


    /// <summary>
    /// Data and index are set before CreatDragItem is called, so they are in place for anything
    /// that call sets up.
    /// </summary>
    public static BabyHangupTabItem CreateItem(NpcObject data ,int index, DragItemData _parameter)
    {
        BabyHangupTabItem mCookitem = new BabyHangupTabItem();

        mCookitem.mNpcdata = data;
        mCookitem.mIndex = index;
        mCookitem.CreatDragItem(_parameter);
        return mCookitem;
        
       
    }

    public override void Init()
    {
        base.Init();

        mTag = eg.FindChild("tag").gameObject;
        mTween = eg.FindChild("tween").GetComponent<TweenScale>();
        mKuang = eg.FindChild("tween/kuang").GetComponent<UISprite>();
        mIcon = eg.FindChild("tween/pic").GetComponent<AsynTexture>();
        mName = eg.FindChild("tween/name").GetComponent<UILabel>();

        mLock = eg.FindChild("tween/lock").gameObject;
        mHangup = eg.FindChild("tween/hangup").GetComponent<UILabel>();
        // SetData must come after the lookups above, because it writes into the widgets they
        // found.
        SetData();
        RidEventListener();
        
    }


    private void SetData()
    {

        // The config result is used without a null check, so every NPC shown needs an entry for
        // its npcId.
        mHeroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(mNpcdata.npcId);

        mIcon.SetData(mHeroData.icon,Vector3.one);
        mName.text = mHeroData.name;

        mHangup.text = TextItemManager.getInstance().GetText("babyhangup");
      
        
        // A locked item shows the lock in place of the name. UnLock reverses exactly this pair.
        if (mNpcdata.isLock)
        {
            mLock.SetActive(true);
            mName.gameObject.SetActive(false);
        }

        else
        {
            mLock.SetActive(false);
            mName.gameObject.SetActive(true);
        }

        // The hangup label follows the NPC's hangup flag, whatever the lock state.
        mHangup.gameObject.SetActive(mNpcdata.hangup);
        
    }

    /// <summary>
    /// 解锁
    /// </summary>
    public void UnLock()
    {
        // Changes only the widgets. The callers that need it set mNpcdata.isLock themselves.
        mLock.SetActive(false);
        mName.gameObject.SetActive(true);
    }

    
    /// <summary>
    /// 设置点中时的操作
    /// </summary>
    public void SetChose()
    {
        isChose = true;
        mTag.SetActive(true);
        // The tween is enabled before PlayForward so that it animates.
        mTween.enabled = true;
        mTween.PlayForward();
    }


    /// <summary>
    /// 取消上一个操作
    /// </summary>
    public void SetDisChose()
    {
        isChose = false;
        mTag.SetActive(false);
        // The tween plays back without being disabled. The hangup label is re-synced from
        // mNpcdata.hangup on every deselect.
        mTween.PlayReverse();
        mHangup.gameObject.SetActive(mNpcdata.hangup);
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    /// <param name="go"></param>
    private void ClickItemEvent(GameObject go)
    {
        if (isChose)
            return;

        if (mNpcdata.isLock)
        {
         
          

             // Unlock terms come from the slot at mIndex, not from the hero.
             PosBabyData posdata = ConfigManager.Instance.HeroConfigClass.GetBabyPosDataByIndex(mIndex) ;

             int costtype = posdata.CostType;

             int BuyHeroShow = GameConfig.GetBuyHeroShow();
             int GreenVersion = GameConfig.GetGreenVersion();

             // When either config value equals 1, cost types outside 2 to 7 go to the charge
             // controller and the method returns. For example, costtype 1 with BuyHeroShow 1 opens
             // the charge UI and skips the direct pay call below.
             if ((BuyHeroShow == 1 || GreenVersion == 1))
             {
                 if (costtype != 2 && costtype != 3 && costtype != 4 && costtype != 5 && costtype != 6 && costtype != 7)
                 {
                     SeldedexChargeController.getInstance().SetPath("force/uinew/babyhangup/babyhangup");
                     SeldedexChargeController.getInstance().SetChargeInfo(1, posdata.BabyId, posdata.CostNum, posdata.CostType, posdata.PayCode);
                     SeldedexChargeController.getInstance().InitUI();
                     return;
                 }

             }
             

              // Dispatch by cost type. A type that matches no branch leaves the item as it is.
              if (costtype == 1)
             {
                 // Only starts payment with the slot's pay code; this branch neither unlocks the
                 // item nor changes mNpcdata.
                 DXIGame.Pay(posdata.PayCode, "force/uinew/babyhangup/babyhangup");
             }

             else if (costtype == 2)
             {
                 int cost = posdata.CostNum;

                 // CostDiamond's boolean result decides the branch. On false, the shortfall
                 // handler runs and nothing is unlocked.
                 bool isenugh = ServiceManager.ServiceScene.GetMainRole().CostDiamond(cost);

                 if (!isenugh)
                 {
                     LHelp.GreenVersionNotDiamondCase(GameConfig.GetGreenVersion(), null);
                     return;
                 }
                else
                 {
                      // When GetFormationBabyNpc returns null, this NPC gets isFormation 4 before
                      // it is inserted.
                      NpcObject ser_npcdata = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();

                                   if (ser_npcdata == null)
                                   {
                                         mNpcdata.isFormation = 4;
                    
                                   }


                                    // isLock is cleared before InsertNpcInfo, so the inserted
                                    // record is already unlocked. UnLock then updates the widgets
                                    // and a hint names the hero.
                                    mNpcdata.isLock = false;
                                     ServiceManager.InsertNpcInfo(mNpcdata);

                                     UnLock();

                                     MsgHintController.getInstance().Hint(String.Format(TextItemManager.getInstance().GetText("lottery_hint_get_hint"), mHeroData.name));

                 }


             }

            else if (costtype == 3)
             {
                 
                 int cost = posdata.CostNum;
                 // Same flow as the diamond branch, but charging gold and using the gold shortfall
                 // handler.
                 bool isenugh = ServiceManager.ServiceScene.GetMainRole().CostGold(cost);

                 if (!isenugh)
                 {
                     LHelp.GreenVersionNotGoldCase(GameConfig.GetGreenVersion());
                     return;
                 }

                 else
                 {
                     NpcObject ser_npcdata = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();

                     if (ser_npcdata == null)
                     {
                         mNpcdata.isFormation = 4;

                     }

                     mNpcdata.isLock = false;
                     ServiceManager.InsertNpcInfo(mNpcdata);

                     UnLock();

                     MsgHintController.getInstance().Hint(String.Format(TextItemManager.getInstance().GetText("lottery_hint_get_hint"), mHeroData.name));

                 }
             }

            else if (costtype == 4)
             {
                 // Cost type 4 only shows a text hint and leaves the item locked.
                 string msg= TextItemManager.getInstance().GetText("herodata_babysign");
                 MsgHintController.getInstance().Hint(msg);
                 return;
             }

            else if (costtype == 5)
            {
                VipChargeGiftController.GetInstance().InitUi();
            }

            else if (costtype == 6)
            {

                // Types 6 and 7 differ only in the Id set before InitUI. UnLock is then assigned
                // as Pay, replacing any earlier callback, and it updates only the widgets.
                DragonNewGiftController.GetInstance().Id = 1053;
                DragonNewGiftController.GetInstance().InitUI();

                DragonNewGiftController.GetInstance().Pay = UnLock;
            }
            else if (costtype == 7)
            {
                DragonNewGiftController.GetInstance().Id = 1052;
                DragonNewGiftController.GetInstance().InitUI();

                DragonNewGiftController.GetInstance().Pay = UnLock;
            }


              
              
            

        }

        else
        {

            // The event carries eg's name parsed as an int. A non-numeric name makes int.Parse
            // throw FormatException.
            int index = int.Parse(eg.name);
            IClientEventManager.ClientDispatcher.DispatchEvent(BabyHangupController.Event_ChangeBaby, index);
        }




    }




    private void RidEventListener()
    {
        // Assigning rather than adding the delegate means a repeated call does not make one click
        // fire twice.
        UIEventListener.Get(eg.gameObject).onClick = ClickItemEvent;
    }



    private void RemoveListener()
    {
        UIEventListener.Get(eg.gameObject).onClick = null;
    }


    public override void OnDestroy()
    {
        // The listener is removed only when isSpawn is set. base.OnDestroy runs either way.
        if (isSpawn)
            RemoveListener();
        base.OnDestroy();
    }




}
