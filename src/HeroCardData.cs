/*
 * Builds and drives one hero card from an NpcObject: it fills the card's portrait, nature tag,
 * name, stars, quality background and power digits, and finds the two effect objects.
 * CreatHeroCard is the entry point, and its Init is where event listeners are registered. A
 * matching Event_HeroLevelUp or a "Hero_Max" purchase plays the level-up effect. After
 * Level_Up_Front_Time it refreshes power, and after Level_Up_Behind_Time more it hides the effect.
 * An Evo4/Evo5 purchase plays the star-up effect and refreshes after Star_Up_Front_Time. isStarUp
 * blocks level-ups from star-up start until that refresh. OnDestroy must run so the listeners are
 * removed.
 */
using UnityEngine;

public class HeroCardData : ICard
{
    /// <summary>
    /// Event name this card subscribes to; its payload must be a boxed int hero id, because
    /// LevelUpCallBack casts it to int and compares it with mData.id.
    /// </summary>
    public const string Event_HeroLevelUp = "Event_HeroLevelUp";

    /// <summary>
    /// Delay passed to CSharpEnumerator.YieldReturn between starting a level-up effect and
    /// LevelUpOverCallBack.
    /// </summary>
    private const float Level_Up_Front_Time = 0.9f;
    /// <summary>
    /// Extra delay after LevelUpOverCallBack before StopLevelUpEffect, so a level-up effect stays
    /// on for 0.9 + 0.3 = 1.2 in total.
    /// </summary>
    private const float Level_Up_Behind_Time = 0.3f;
    private const float Star_Up_Front_Time = 1.1f;
    private const float Star_Up_Behind_Time = 1.9f;

    //HERO DATA
    protected NpcObject mData;

    /// <summary>
    /// True while the level-up effect is showing; a new level-up or star-up that starts in that
    /// window first stops it and refreshes power.
    /// </summary>
    private bool isLevelUp;
    /// <summary>
    /// Set through HeroStarUpEventTwo and cleared in StarUpOverCallBack; while true,
    /// HeroLevelUpEvent and SuperHeroLevelUpEventOne do nothing.
    /// </summary>
    private bool isStarUp;
    /// <summary>
    /// Found under mRoot by SetHeroCardEffect; the Play methods read activeSelf on these, so
    /// SetsHeroCardUI must have run first.
    /// </summary>
    private GameObject mLevelUpEffect;
    private GameObject mStarUpEffect;

   

    public HeroCardData(Transform mTran, NpcObject data):base(mTran) 
    {
        this.mData = data;
    
    }
    public NpcObject CardData
    {
        get
        {
            return mData;
        }
    }
    public static HeroCardData CreatHeroCard(Transform mTran, NpcObject data) 
    {
        // Init is not called by the constructor, so a card built with new HeroCardData has no UI
        // filled and no listeners until Init runs.
        HeroCardData hcd = new HeroCardData(mTran, data);
        hcd.Init();
        return hcd;
    }
    protected override void Init()
    {
        base.Init();
        // preLevel is taken from the current level both here and in SetNewCardData.
        preLevel = mData.level;
        SetsHeroCardUI();
        // Listeners are added only here; SetNewCardData reuses the card and does not add them
        // again, so each card holds one subscription per event.
        RisEventListener();
        Debug.Log("init");
    }
    private void SetsHeroCardUI()
    {
        SetHeroNatural();
        SetHeroCardPic();
        SetHeroCardBgQuilty();
        SetHeroCardName();
        SetHeroCardPower();
        SetHeroCardStars();
        // Runs last; it only looks up the effect objects and does not show them.
        SetHeroCardEffect();
    }
    public override void FrushCardData()
    {
        // Refreshes only the quality-driven parts; StarUpOverCallBack calls SetHeroCardPower
        // separately before this.
        SetHeroCardName();
        SetHeroCardStars();
        SetHeroCardBgQuilty();
    }
    /// <summary>
    /// reset data
    /// </summary>
    /// <param name="data"></param>
    public override void SetNewCardData(object data)
    {
        // Cast throws InvalidCastException when data is not an NpcObject, before any field
        // changes.
        mData = (NpcObject)data;
        preLevel = mData.level;
        SetsHeroCardUI();
        Debug.Log("reset");
    }
    public override void OnDestroy()
    {
        
        // Listeners go first so no event reaches the card while its fields are being nulled;
        // delayed callbacks already scheduled can still fire, which is why the over-callbacks
        // check mData for null.
        RemoveListener();
        mLevelUpEffect = null;
        mStarUpEffect = null;
        mData = null;
        base.OnDestroy();
    }
    private void RisEventListener() 
    {
        IClientEventManager.ClientDispatcher.AddEventListener(Event_HeroLevelUp, LevelUpCallBack);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", PayCallBack);
    }
    
    private void RemoveListener()
    {
        IClientEventManager.ClientDispatcher.RemoveEventListener(Event_HeroLevelUp, LevelUpCallBack);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", PayCallBack);
    }
    private void SetHeroCardEffect()
    {
        mLevelUpEffect = mRoot.FindChild("levelupeffect").gameObject;
        mStarUpEffect = mRoot.FindChild("starupeffect").gameObject;
    }
    private void SetHeroNatural()
    {
        // A natural value of 0 hides the whole tag instead of picking a sprite.
        if (mData.GetHeroData().natural!=0)
        {
            mRoot.FindChild("tag").gameObject.SetActive(true);
            mRoot.FindChild("tag/nature").GetComponent<UISprite>().spriteName = LHelp.GetNatualSpriteName(mData.GetHeroData().natural);
        }
        else
        {
            mRoot.FindChild("tag").gameObject.SetActive(false);
        }
    }
    private void SetHeroCardPic()
    {
        AsynTexture mAsynTexture = mRoot.FindChild("pic").GetComponent<AsynTexture>();
        if (mAsynTexture == null)
        {
            return;
        }
        mAsynTexture.ClearData();
        mAsynTexture.SetData(mData.GetHeroData().modelicon,Vector3.one);
    }
    private void SetHeroCardName()
    {
        UILabel mNameLabel = mRoot.FindChild("name").GetComponent<UILabel>();
        if (mNameLabel == null)
        {
            return;
        }
        mNameLabel.text = mData.GetHeroData().name;
    }
    private void SetHeroCardStars()
    {
        Transform pStars = mRoot.FindChild("stars");
        if (pStars == null)
        {
            return;
        }
        // Stars use quality: children named "1" to childCount are on up to quality, e.g. quality 3
        // with 5 children turns on 1–3 and off 4–5.
        int num = mData.GetHeroData().quality;
        for (int i = 1; i <= pStars.childCount; i++)
        {
            if (num>=i)
            {
                pStars.FindChild(i.ToString()).gameObject.SetActive(true);
            }
            else
            {
                pStars.FindChild(i.ToString()).gameObject.SetActive(false);
            }
        }
    }
    public void SetHeroCardPower()
    {
        Transform mFightPower = mRoot.FindChild("power");
        Transform mFightNum = mFightPower.FindChild("num");
        if (mFightPower == null || mFightNum == null)
        {
            return;
        }
        // Six digit sprites, ordered from child "5" down to child "0" so array index 0 is the
        // leftmost place.
        UISprite[] array = new UISprite[6];
        array[0] = mFightNum.FindChild("5").GetComponent<UISprite>();
        array[1] = mFightNum.FindChild("4").GetComponent<UISprite>();
        array[2] = mFightNum.FindChild("3").GetComponent<UISprite>();
        array[3] = mFightNum.FindChild("2").GetComponent<UISprite>();
        array[4] = mFightNum.FindChild("1").GetComponent<UISprite>();
        array[5] = mFightNum.FindChild("0").GetComponent<UISprite>();
        int heroatk = ServiceManager.ServiceScene.GetMainRole().GetHeroAttack(mData, 0);
        int herohp = ServiceManager.ServiceScene.GetMainRole().GetHeroHp(mData, 0);
        int num = LHelp.GetHeroPower(heroatk, herohp);
        // The number row is shifted left 17 units per unused digit place, e.g. power 1234 has 4
        // digits, pos = 6 − 4 = 2, x = −34.
        int pos = array.Length - num.ToString().Length;
        Vector3 vector = mFightNum.localPosition;
        vector.x = -pos * 17;
        mFightNum.localPosition = vector;
        LHelp.SetFightPowerNum("gj",LabelHelp.ParseNum(num),array);
    }
    private void SetHeroCardBgQuilty()
    {
        Transform cardbg = mRoot.FindChild("bg");
        // Unity's bool conversion is false for a missing or destroyed Transform, so no background
        // means no change.
        if (!cardbg)
        {
            return;
        }
        int quilty = mData.GetHeroData().quality;
        cardbg.FindChild("top/l").GetComponent<UISprite>().spriteName = LHelp.GetQualityTopSpriteName(quilty);
        cardbg.FindChild("top/r").GetComponent<UISprite>().spriteName = LHelp.GetQualityTopSpriteName(quilty);
        cardbg.FindChild("btm/l").GetComponent<UISprite>().spriteName = LHelp.GetQualityBtmSpriteName(quilty);
        cardbg.FindChild("btm/r").GetComponent<UISprite>().spriteName = LHelp.GetQualityBtmSpriteName(quilty);
        cardbg.FindChild("centre").GetComponent<UISprite>().spriteName = LHelp.GetQualityCentreSpriteName(quilty);
    }
    private void LevelUpCallBack(object obj)
    {
        // Every card gets this event; only the card whose hero id matches reacts.
        int heroid = (int)obj;
        if (heroid == mData.id)
        {
            Debug.Log("in level call back");
            PlayLevelUpEffect();
            CheckLevelGift(1, mData.level);
            CSharpEnumerator.Instance.YieldReturn(Level_Up_Front_Time, LevelUpOverCallBack);
        }
    }
    private void PayCallBack(object obj)
    {
        string _id = (string)obj;
        // Checked separately from the star-up test below, so an id that satisfies both runs both
        // branches.
        if (IAPPropID.IDContrains("Hero_Max", _id))
        {
            ServiceManager.ServiceScene.GetMainRole().SetHeroSuperLevelUp(mData);
            PlayLevelUpEffect();
            CheckLevelGift(1, mData.level);
            CSharpEnumerator.Instance.YieldReturn(Level_Up_Front_Time, LevelUpOverCallBack);
        }
        if (IAPPropID.IDContrains("Hero_Evo4", _id)|| IAPPropID.IDContrains("Hero_Evo5", _id))
        {
            ServiceManager.ServiceScene.GetMainRole().SetHeroStarUp(mData);
            PlayStarUpEffect();
            CSharpEnumerator.Instance.YieldReturn(Star_Up_Front_Time, StarUpOverCallBack);
            Debug.Log("升星成功");
        }
    }
    /// <summary>
    /// 普通英雄升级
    /// </summary>
    public bool HeroLevelUpEvent()
    {
        // While mIsShow is set outside a level guide, the first call opens the super level-up
        // screen instead, clears mIsShow and reports false; later calls go on to a normal
        // level-up.
        if (mIsShow && !UserGuideController.getInstance().isLevelGuide())
        {
            SuperHeroLevelUpEventOne();
            mIsShow = false;
            return false;
        }
        // Returns true only when no star-up is pending and PayUpgradeCost accepts; the level
        // change itself goes through the main role.
        if (!isStarUp && PayUpgradeCost(1,mData.level))
        {
            ServiceManager.ServiceScene.GetMainRole().SetHeroLevelUp(mData);
            return true;
        }
        return false;
    }
    /// <summary>
    /// 超级英雄升级第一步MaxUpgradeController
    /// </summary>
    public void SuperHeroLevelUpEventOne() 
    {
        // A pending star-up blocks opening the super level-up screen.
        if (isStarUp)
        {
            return;
        }
        MaxUpgradeController.getInstance().InitUI();
    }
    private void SuperHeroLevelUpEventTwo()
    {
        CSharpRoot.Instance.SendEvent("event_006");
    }
    /// <summary>
    /// 英雄升星第一步
    /// </summary>
    public void HeroStarUpEventOne()
    {
        // HeroStarUpEventTwo is handed to UpStarController as the callback, so isStarUp becomes
        // true only when that controller invokes it.
        UpStarController.getInstance().SetNpcdata(1,mData,HeroStarUpEventTwo);
        UpStarController.getInstance().InitUI();
    }

    public void HeroStarUpEventTwo() 
    {
        isStarUp = true;
    }




    protected override void LevelUpOverCallBack()
    {
        // This runs from a delayed callback and may fire after OnDestroy has nulled mData.
        if (mData == null)
        {
            return;
        }
        base.LevelUpOverCallBack();
        SetHeroCardPower();
        CSharpEnumerator.Instance.YieldReturn(Level_Up_Behind_Time, StopLevelUpEffect);

    }
    protected override void StarUpOverCallBack()
    {
        if (mData == null)
        {
            return;
        }
        base.StarUpOverCallBack();
        SetHeroCardPower();
        FrushCardData();
        // Cleared last, after power and quality visuals are refreshed, so level-ups are allowed
        // again.
        isStarUp = false;
    }
    private void PlayLevelUpEffect() 
    {
        // An effect still running from an earlier level-up is cut short and its power update
        // applied now.
        if (isLevelUp)
        {
            StopLevelUpEffect();
            SetHeroCardPower();
        }
        // Turning the effect off before on restarts it when it is already active.
        if (mLevelUpEffect.activeSelf)
        {
            mLevelUpEffect.SetActive(false);
        }
        isLevelUp = true;
        mLevelUpEffect.SetActive(true);
        
    }
    private void PlayStarUpEffect()
    {
        // Star-up only ends a running level-up effect; it does not set isLevelUp.
        if (isLevelUp)
        {
            StopLevelUpEffect();
            SetHeroCardPower();
        }
        if (mStarUpEffect.activeSelf)
        {
            mStarUpEffect.SetActive(false);
        }
        mStarUpEffect.SetActive(true);
    }
    private void StopLevelUpEffect()
    {
        isLevelUp = false;
        // The null check covers the delayed call arriving after OnDestroy nulled the field.
        if (mLevelUpEffect != null)
        {
            mLevelUpEffect.SetActive(false);
        }
    }
}
