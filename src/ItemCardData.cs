/*
 * Drives one equipment card: it fills the card's UI from an ItemObject, listens on the client
 * dispatcher for level-up events and pay results, and plays effect objects on scheduled callbacks.
 * Use CreatItemCard rather than the constructor alone, because Init sets preLevel, builds the UI,
 * caches the effect objects and registers listeners; OnDestroy removes those listeners. A level-up
 * shows the effect and runs the gift checks. After 0.9 s it fires the completion callback, and 0.3
 * s later it hides the effect. While isStarUp is set, paid level-ups are refused.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ItemCardData : ICard
{
    public const string Event_EquipLevelUp = "Event_EquipLevelUp";

    /// <summary>
    /// The front time runs from effect start to LevelUpOverCallBack; the behind time runs from
    /// there to hiding the effect.
    /// </summary>
    private const float Level_Up_Front_Time = 0.9f;
    private const float Level_Up_Behind_Time = 0.3f;

    private const float Star_Up_Front_Time = 1.1f;
    private const float Star_Up_Behind_Time = 1.9f;

    public ItemCardData(Transform mTran, ItemObject data)
        : base(mTran)
    {
        mData = data;
        if (mData == null)
        {
            Debug.Log("creat data is null");
        }
    }
    protected ItemObject mData;
    private GameObject mLevelUpEffect;

    private GameObject mStarUpEffect;

    /// <summary>
    /// True from showing the level-up effect until StopLevelUpEffect; starting another level-up or
    /// a star-up effect stops a running one first.
    /// </summary>
    private bool isLevelUp = false;

    /// <summary>
    /// Set by StarUpEventTwo, the callback handed to the star-up screen, and cleared in
    /// StarUpOverCallBack. While it is true, LevelUpEvent charges nothing and
    /// SuperLevelUpEventStepOne returns at once.
    /// </summary>
    private bool isStarUp = false;

    public ItemObject CardData { get { return mData; } }

    public static ItemCardData CreatItemCard(Transform mTran, ItemObject data)
    {
        ItemCardData FreeDrawCard = new ItemCardData(mTran, data);
        FreeDrawCard.Init();
        return FreeDrawCard;
    }

    protected override void Init()
    {
        // preLevel is addlevel+1, the same level form passed to CheckLevelGift. Example: addlevel
        // 2 gives preLevel 3, so a later event seen with addlevel 3 calls CheckLevelGift(2, 4) and
        // checks only level 4.
        this.preLevel = mData.addlevel + 1;
        SetsCardUI();
        RisEventListener();
        UnityEngine.Debug.Log("init");
        
    }

    public override void OnDestroy()
    {
        // Unregisters the same two event names and handlers that RisEventListener added, then
        // drops the effect and data references.
        RemoveListener();
        mLevelUpEffect = null;
        mStarUpEffect = null;
        mData = null;
        base.OnDestroy();
    }

    private void RisEventListener()
    {
        IClientEventManager.ClientDispatcher.AddEventListener(Event_EquipLevelUp, LevelUpCallBack);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", PayCallBack);
    }

    private void RemoveListener()
    {
        IClientEventManager.ClientDispatcher.RemoveEventListener(Event_EquipLevelUp, LevelUpCallBack);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", PayCallBack);
    }

    private void LevelUpCallBack(object obj)
    {
        // The payload is an equipment id cast to int. Every card listens, so only the card whose
        // mData.id matches reacts. Gift checks use type 2 here and type 1 on the paid Equip_Max
        // path.
        int id = (int)obj;
        if (id == mData.id)
        {
            PlayLevelUpEffect();
            CheckLevelGift(2, mData.addlevel + 1);
            CSharpEnumerator.Instance.YieldReturn
            (Level_Up_Front_Time, LevelUpOverCallBack);//定时调用。
        }
    }

    private void PlayLevelUpEffect()
    {
        if (isLevelUp)//防止重复调用
        {
            StopLevelUpEffect();
        }
        // Turning the object off before on re-enables it even when it is already active, so
        // Unity's enable events fire again.
        if (mLevelUpEffect.activeSelf)
        {
            mLevelUpEffect.SetActive(false);
        }
        isLevelUp = true;
        mLevelUpEffect.SetActive(true);
    }

    protected override void LevelUpOverCallBack()
    {
        // Runs Level_Up_Front_Time after the effect starts: it fires the registered callback, then
        // schedules the effect to hide after Level_Up_Behind_Time.
        base.LevelUpOverCallBack();
        CSharpEnumerator.Instance.YieldReturn
        (Level_Up_Behind_Time, StopLevelUpEffect);//定时调用。
    }


    private void StopLevelUpEffect()
    {
        isLevelUp = false;
        // The null check lets this scheduled call run after OnDestroy has cleared the reference.
        if (mLevelUpEffect != null)
            mLevelUpEffect.SetActive(false);
    }
    /// <summary>
    /// 是否升级成功。
    /// </summary>
    /// <returns></returns>
    public bool LevelUpEvent()
    {
        // While mIsShow is still true and addlevel is at least 2, an attempt goes to the super
        // level-up step, clears mIsShow and reports failure; later attempts fall through to the
        // paid path. Example: with addlevel 2 the first call returns false without charging, and
        // the second tries PayUpgradeCost(2, 3).
        if (mIsShow && mData.addlevel >= 2)
        {
            SuperLevelUpEventStepOne();
            mIsShow = false;
            return false;
        }
        // isStarUp is tested first, so no cost is charged during a star-up. On a successful charge
        // the main role applies the level change to this item.
        if (!isStarUp && PayUpgradeCost(2, mData.addlevel + 1))
        {
            ServiceManager.ServiceScene.GetMainRole().SetEquipLevelUp(mData);
            return true;
        }
        return false;
    }

    public void SuperLevelUpEventStepOne()
    {
        if (isStarUp)
        {
            return;
        }
      
    }

    private void SuperLevelUpEventStepTwo()
    {
        CSharpRoot.Instance.SendEvent("event_006");
    }
    /// <summary>
    /// 调用升星界面
    /// </summary>
    public void StarUpEventOne()
    {
        // Passes StarUpEventTwo as the callback, so the star-up screen can mark this card as
        // mid-star-up.
        UpStarController.getInstance().SetItemdata(2, mData, StarUpEventTwo);
        UpStarController.getInstance().InitUI();
    }
    /// <summary>
    /// 设置isStarUp为true
    /// </summary>
    public void StarUpEventTwo()
    {
            isStarUp = true;
    }
    /// <summary>
    /// 星级成功，，重新加载UI。
    /// </summary>
    protected override void StarUpOverCallBack()
    {
        base.StarUpOverCallBack();
        // Refreshes the quality-dependent UI before clearing isStarUp, which allows paid level-ups
        // again.
        FrushCardData();
        isStarUp = false;
    }
    /// <summary>
    /// 播放星级动画
    /// </summary>
    private void PlayStarUpEffect()
    {
        if (isLevelUp)
        {
            StopLevelUpEffect();
        }
        if (mStarUpEffect.activeSelf)
        {
            mStarUpEffect.SetActive(false);
        }

        mStarUpEffect.SetActive(true);
    }

    private void PayCallBack(object obj)
    {
        // Here the payload is a product id string, unlike the int in LevelUpCallBack; an id in the
        // Equip_Max group applies the super level-up to this card's item.
        string id = (string)obj;
        if (IAPPropID.IDContrains("Equip_Max", id))
        {
                ServiceManager.ServiceScene.GetMainRole().SetSuperEquipLevelUp(mData);
                PlayLevelUpEffect();
                CheckLevelGift(1, mData.addlevel + 1);
                CSharpEnumerator.Instance.YieldReturn
                (Level_Up_Front_Time, LevelUpOverCallBack);//定时调用。

        }
    }
	
	 private void SetsCardUI()
    {
        SetCardPic();
        SetCardBgQuilty();
        SetCardName();
        SetCardStars();
        SetCardEffect();
        SetCardGem();
    }
	
	    private void SetCardName()
    {
        UILabel lbel = mRoot.FindChild("name").GetComponent<UILabel>();

        if (lbel == null)
            return;

        lbel.text = mData.GetItemData().name;
    }

	
	    private void SetCardGem()
    {
        Transform gems = mRoot.FindChild("diamonds");
        List<ItemObject> gemsData =  ServiceManager.ServiceScene.GetMainRole().GetDiamonodsByEquipmentId(mData.id);

        // There are three gem slots, named 0, 1 and 2. Slot i shows the sprite for gem i's subtype
        // when the item has more than i gems; otherwise its picture is hidden. Example: two gems
        // show slots 0 and 1 and hide slot 2.
        for (int i = 0; i < 3; i++)
        {
            if (i < gemsData.Count)
            {
                ItemsData itemData = ConfigManager.Instance.ItemsConfigClass.GetItemData(gemsData[i].itemid);
                gems.FindChild( i.ToString() + "/pic").gameObject.SetActive(true);
                gems.FindChild(i.ToString() + "/pic").GetComponent<UISprite>().spriteName = LHelp.GetGemSpriteName(itemData.subtype);
            }
            else
            {
                gems.FindChild(i.ToString() + "/pic").gameObject.SetActive(false);
            }
        }
    }
	
	 private void SetCardPic()
    {
        AsynTexture ast = mRoot.FindChild("pic").GetComponent<AsynTexture>();
        if (ast == null)
            return;

        ast.ClearData();
        ast.SetData(mData.GetItemData().cardmode , Vector3.one);

    }
    private void SetCardEffect()
    {
        mLevelUpEffect = mRoot.FindChild("levelupeffect").gameObject;
        mStarUpEffect = mRoot.FindChild("starupeffect").gameObject;
    }
	
	    private void SetCardStars()
    {
        Transform star = mRoot.FindChild("stars");
        if (star == null)
            return;

        int quilty = mData.GetItemData().quality;
        // Stars are children named 1 to childCount, and star i shows when quality is at least i.
        // Example: quality 3 with five stars shows stars 1 to 3 and hides 4 and 5.
        for (int i = 1; i <= star.childCount; i++)
        {
            if (quilty >= i)
            {
                star.FindChild(i.ToString()).gameObject.SetActive(true);
            }
            else
            {
                star.FindChild(i.ToString()).gameObject.SetActive(false);

            }
        }
    }
	
	private void SetCardBgQuilty()
    {
        Transform bg = mRoot.FindChild("bg");
        if (!bg)
            return;

        int quilty = mData.GetItemData().quality;

        // All five background pieces take their sprite from the same quality; the left and right
        // pieces of a row share one name.
        bg.FindChild("top/l").GetComponent<UISprite>().spriteName = LHelp.GetQualityTopSpriteName(quilty);
        bg.FindChild("top/r").GetComponent<UISprite>().spriteName = LHelp.GetQualityTopSpriteName(quilty);
        bg.FindChild("btm/l").GetComponent<UISprite>().spriteName = LHelp.GetQualityBtmSpriteName(quilty);
        bg.FindChild("btm/r").GetComponent<UISprite>().spriteName = LHelp.GetQualityBtmSpriteName(quilty);
        bg.FindChild("centre").GetComponent<UISprite>().spriteName = LHelp.GetQualityCentreSpriteName(quilty);

    }


    #region 

    public override void SetNewCardData(object data)
    {
        // Rebinds the card to new data without re-registering listeners, and resets preLevel so
        // gift checks start from the new item's level.
        mData = (ItemObject)data;
        this.preLevel = mData.addlevel + 1;
        SetsCardUI();
        UnityEngine.Debug.Log("reset");
    }

    public override void FrushCardData()
    {
        // Refreshes only the stars, background and name; the picture and gems keep their earlier
        // state.
        SetCardStars();
        SetCardBgQuilty();
        SetCardName();
    }

    #endregion
}
