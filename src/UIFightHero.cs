/*
 * Runs the in-fight HUD. Init finds every widget by its hierarchy path, reads the hero, item and
 * skill settings, and hooks up button handlers and client events. OnUpdate then does nothing until
 * Inited is set; after that, each frame it refreshes item counts, drains cooldown fills, moves the
 * rage bar, expires the combo counter, runs the fly-mode countdown and ticks the boss HP data. The
 * skill and item buttons share one pattern: run guard checks, start a cooldown by setting the
 * overlay fill to 1 and raising a flag, then play a behavior through FightSkillManager. Purchases
 * finish in OnPayCallBack, which replays the same skill paths. Destroy removes the listeners that
 * RisEventListener added.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using LitJson;
using System.Security.Cryptography;
using Mono.Data.Sqlite;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

public class UIFightHero : UIBase
{
    /// <summary>
    /// Pixel length of the time-star track. InitTimeStars places star i at x = 134 * overtime /
    /// fightTime + 6 * i. For example, a fight of 120 with a star at 60 gives overtime 60 and x =
    /// 67 + 6i.
    /// </summary>
    private const int TimeStarLength = 134;
    /// <summary>
    /// Added to a star's overtime to form the second threshold that InitTimeStars passes to
    /// FightStar.CreatStar.
    /// </summary>
    private const int TimeStarHintTime = 10;
    /// <summary>
    /// Cooldown length in seconds for each button. The matching Cd method drains the fill by 1/cold
    /// per second. Init and SetHeroSkill overwrite several of these defaults: mAttack1Cold becomes
    /// 15, mAttack3Cold comes from skill 4006, and mAttack2Cold and mAttack4Cold come from the
    /// hero's two skills.
    /// </summary>
    private float mAttack1Cold = 1f;
    private float mAttack2Cold = 2f;
    private float mAttack4Cold = 2f;
    private float mAttack3Cold = 3f;
    /// <summary>
    /// Both item buttons cool down for 12 seconds. CdItem0 and CdItem1 drain their fills at this
    /// rate.
    /// </summary>
    private float mItem0Cold = 12f;
    private float mItem1Cold = 12f;
    /// <summary>
    /// Shared lock of 1 second that starts after skill 2, 3 or 4 or a paid skill. CdAll counts it
    /// down and resets it to 1. Only mAttack1Btn and mAttack3Btn refuse to fire while isCdAll is
    /// true.
    /// </summary>
    private float cdAll = 1f;
    /// <summary>
    /// Fill sprite for elapsed fight time, together with the star markers. Both stay null unless
    /// InitTimeStars runs for fight type 1, which is why SetTimeLabel checks each for null.
    /// </summary>
    private UISprite timebar;
    private List<FightStar> mTimeStars;
    private GameObject mTimeBarEffect;
    private GameObject mGoHint;
    private GameObject mAttack0;
    private GameObject mNu0;
    private GameObject mAttack1;
    private UISprite mAttack1_1;
    private UILabel mCDLabel1;
    private UILabel mNumLabel1;
    private GameObject mAttack2;
    private UISprite mAttack2_1;
    private UILabel mCDLabel2;
    private GameObject mNu2;
    private GameObject mAttack4;
    private UISprite mAttack4_1;
    private UILabel mCDLabel4;
    private GameObject mNu4;
    private GameObject mAttack4Lock;
    /// <summary>
    /// Set by SetHeroSkill when the hero's level is below 5. While it is true, mAttack4Btn shows an
    /// unlock or upgrade prompt instead of casting.
    /// </summary>
    private bool attack4lock = false;
    private GameObject mAttack3;
    private UISprite mAttack3_1;
    private UILabel mCDLabel3;
    private UILabel mMoneyLabel3;
    private GameObject mClickTWT;
    private GameObject mClickTWTbtn0;
    private GameObject mClickTWTbtn1;		
    private GameObject mItem0;
    private UISprite mItem0_1;
    private UILabel mItem0Label;
    private UILabel mCDItemLabel0;
    private GameObject mItemDiamond0;
    private GameObject mItemEffect0;
    private GameObject mItem1;
    private UISprite mItem1_1;
    private UILabel mCDItemLabel1;
    private GameObject mNu;
    private GameObject mMpLock1;
    private GameObject mMpLock2;
    private GameObject mSound;
    private GameObject mMask;
    /// <summary>
    /// One flag per cooldown. While a flag is true, OnUpdate shows that button's overlay sprite and
    /// calls its Cd method, and the button handler refuses the click.
    /// </summary>
    private bool isCdAll = false;
    private bool isCd1 = false;
    private bool isCd2 = false;
    private bool isCd3 = false;
    private bool isCd4 = false;
    private bool itemCd0 = false;
    private bool itemCd1 = false;
    /// <summary>
    /// Rage state. mCurrentMp is the current value. mMpChange is the per-frame delta that OnUpdate
    /// applies through ChangeMpSprite: it equals mMpAdd while filling and mMpDel while the rage
    /// buff drains it. Both rates come from per-second values divided by
    /// Application.targetFrameRate.
    /// </summary>
    private float mCurrentMp = 0;
    private float mMpChange = 0;
    private float mMpAdd = 0;
    private float mMpDel = 0;
    /// <summary>
    /// Rage cap and full bar width in pixels. SetMpInfo overwrites both from hero quality: 300/158,
    /// 450/225 or 600/298.
    /// </summary>
    private float mMaxMp = 600;
    private int mMaxSizeX = 158;
    /// <summary>
    /// Rage drained per second while the buff runs. It also converts rage into buff seconds: 600
    /// rage / 30 = 20 seconds in PlayNu.
    /// </summary>
    private float mMpDelPersecond = 30f;
    private float mAddMpPer = 1f;
    private UISprite mMpSprite;
    private Transform mHeroTrans;
    private List<HeroItem> herolists;
    private HeroItem mBabyItem;
    private int mHeroId;
    /// <summary>
    /// Hero model string from config. PlayNu checks it for substrings to choose which buff id to
    /// create.
    /// </summary>
    private string mMainModelName = string.Empty;
    /// <summary>
    /// -1 means no skill is assigned yet. mAttack2Btn and mAttack4Btn return early until
    /// SetHeroSkill stores the hero's skill ids.
    /// </summary>
    private int mSkillId1 =-1;
    private int mSkillId2 = -1;
    private UILabel mSkill3NumLabel;
    private UILabel mTimeLabel;
    private UILabel mSectionLabel;
    /// <summary>
    /// Total fight duration. SetTimeLabel divides elapsed time by it to get the timebar fill.
    /// </summary>
    private int mFightTime = 0;
    private List<FightHeroSelect> mHeroSelects;
    private List<Transform> mHeroSelectUIs;
    private int mLastSelectId = 0;
    private Transform mCombo;
    private UISprite mComboNum0;
    private UISprite mComboNum1;
    private GameObject mNums;
    /// <summary>
    /// Seconds since the last Combo call. Once it passes mComboTime (2 s), OnUpdate resets the
    /// count and hides the counter.
    /// </summary>
    private float mComboIndex = 0;
    private float mComboTime = 2f;
    private int mComboNum = 0;
    private bool mComboing = false;
    private GameObject mDanger;
    private GameObject mPause;
    private UILabel mWaveLabel;
    private GameObject mBossPanel;
    private int mMaxBossHp = 100;
    private int mCurrentBossHp = 100;
    private int mMaxBossWidth;
    private int mMinBossWidth;
    private GameObject mKO;
    private GameObject mRound;
    private bool mItemChanged = false;
    /// <summary>
    /// Hold state of the basic attack button. While it is true, OnUpdate issues an attack command
    /// every 0.2 s, timed by mClickPressIndex.
    /// </summary>
    private bool mClickPressed = false;
    private float mClickPressIndex = 0;
    /// <summary>
    /// Phase timers of 0.15 s each for the blinking tap hints. mClickCD1/2 drive the fly-mode hand,
    /// and mClick1/2 drive the skill 3 hint.
    /// </summary>
    private float mClickCD1 = 0.15f;
    private float mClickCD2 = 0.15f;
    private float mClick1 = 0.15f;
    private float mClick2 = 0.15f;
    /// <summary>
    /// Enables the repeating 15-second timer in OnUpdate. Destroy clears it.
    /// </summary>
    private bool isStartTime = true;
    private GameObject mTryBaby;
    private Transform mWinConPanel;
    private Transform mStarConPanel;
    private GameObject mShowStarBtn;
    private GameObject mShou;
    /// <summary>
    /// True while fly mode replaces the skill bar. It makes basic attack taps advance FlySkillStage
    /// instead of attacking.
    /// </summary>
    private bool mFlyIsShow = false;
    private GameObject mJian;
    private GameObject mClickTra;
    private GameObject mClickHandOn;
    private GameObject mClickHandOff;
    private GameObject mSkill1Tra;
    private GameObject mSkill2Tra;
    private GameObject mSkill3Tra;
    private GameObject mSkill4Tra;
    private GameObject mItem1Tra;
    private GameObject mItem2Tra;
    private bool mFlyIsCD = false;
    private Transform mFlyItem;
    private UISprite mFlyBarbg;
    private UISprite mFlyBar;
    private UILabel mFlyBarLabel;
    /// <summary>
    /// Fly countdown. mFlyCD is the remaining seconds. mFixedFlyCD holds the starting value so
    /// ShengFlyCD can scale the bar.
    /// </summary>
    private float mFlyCD = 0;
    private float mFixedFlyCD = 0;
    private UILabel mStarLabel1;
    private UILabel mStarLabel2;
    private UILabel mStarLabel3;
    private UISprite mStarPic1;
    private UISprite mStarPic2;
    private UISprite mStarPic3;
    private UITweener mStarTween;
    /// <summary>
    /// Whether the star condition panel is slid out. ClickStarArrowEvent toggles it and HideStarCon
    /// clears it.
    /// </summary>
    private bool isShowStar = false;
    private bool mShowKOed = false;
    private bool isShowTWT = false;
	/// <summary>
	/// mtime collects frame time up to 1 second. mtime1 counts whole seconds for the 15-second
	/// skill 3 hint cycle.
	/// </summary>
	private float mtime = 0;
	private float mtime1 = 0;
	/// <summary>
	/// Created on the first ShowBoss call. It must exist before ChangeBossHp or ChangeBossYZ is
	/// called, since both call it without a null check.
	/// </summary>
	private BossHpData mBossHpData;


    /// <summary>
    /// Caches the fly-mode widgets and the normal skill buttons that fly mode hides. OnInit calls
    /// this after Init and before ShowFlyUi, because ShowFlyUi uses both these fields and mAttack0
    /// from Init.
    /// </summary>
    private void FlyInit()
    {
        mJian = transform.FindChild("content/RB/content/skillitem/skill0/Btn/jian").gameObject;
        mClickTra = transform.FindChild("content/RB/content/skillitem/skill0/Btn/dianji").gameObject;
        mClickHandOn = mClickTra.transform.FindChild("Btn1").gameObject;
        mClickHandOff = mClickTra.transform.FindChild("Btn0").gameObject;

        mSkill1Tra = transform.FindChild("content/RB/content/skillitem/skill1").gameObject;
        mSkill2Tra = transform.FindChild("content/RB/content/skillitem/skill2").gameObject;
        mSkill3Tra = transform.FindChild("content/RB/content/skillitem/skill3").gameObject;
        mSkill4Tra = transform.FindChild("content/RB/content/skillitem/skill4").gameObject;
        mItem1Tra = transform.FindChild("content/RB/content/skillitem/item0").gameObject;
        mItem2Tra = transform.FindChild("content/RB/content/skillitem/item1").gameObject;

        mFlyItem = transform.FindChild("content/CB/flyitem");
        mFlyBarbg = mFlyItem.FindChild("barbg").GetComponent<UISprite>();
        mFlyBar = mFlyItem.FindChild("bar").GetComponent<UISprite>();
        mFlyBarLabel = mFlyItem.FindChild("barlabel").GetComponent<UILabel>();
    }

    /// <summary>
    /// Shows or hides the whole skill bar and the fly bar together. Passing true shows them.
    /// </summary>
    private void Hide(bool isShow)
    {
        transform.FindChild("content/RB/content/skillitem").gameObject.SetActive(isShow);
        transform.FindChild("content/CB/flyitem").gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Switches between the normal skill bar and the fly-mode tap prompt. In fly mode the basic
    /// attack collider grows to 400x400 and moves off-centre so a larger area accepts taps. Outside
    /// fly mode it returns to 160x160.
    /// </summary>
    private void ShowFlyUi(bool isShow)
    {
        mJian.gameObject.SetActive(!isShow);
        mClickTra.SetActive(isShow);
        mSkill1Tra.SetActive(!isShow);
        mSkill2Tra.SetActive(!isShow);
        mSkill3Tra.SetActive(!isShow);
        mSkill4Tra.SetActive(!isShow);
        mItem1Tra.SetActive(!isShow);
        mItem2Tra.SetActive(!isShow);


        mFlyItem.gameObject.SetActive(isShow);
        mFlyIsShow = isShow;


        if (isShow)
        {
            mFlyBar.width = 360;
            this.mAttack0.GetComponent<BoxCollider>().center = new Vector3(-130f, 115f, 0f);
            this.mAttack0.GetComponent<BoxCollider>().size = new Vector3(400f, 400f, 0f);
        }
        else 
        {
            this.mAttack0.GetComponent<BoxCollider>().center = Vector3.zero;
            this.mAttack0.GetComponent<BoxCollider>().size = new Vector3(160f, 160f, 0);        
        }


        // Every call, whether showing or hiding, reloads the countdown from skill 4006's cd and
        // keeps a copy for bar scaling.
        mFlyCD = ConfigManager.Instance.SkillConfigClass.GetSkillData(4006).cd;
        mFixedFlyCD = mFlyCD;
        mFlyBarLabel.text = mFlyCD.ToString();
    }

    /// <summary>
    /// Runs each frame while fly mode is shown. The bar width is floor(360 / fixed * remaining +
    /// 5): a 10 s countdown with 5 s left gives floor(180 + 5) = 185, and at 0 s it gives 5. The
    /// width test of 18 therefore passes once the time reaches zero. Setting ShowFlyUi to 0 on
    /// FightManager keeps OnUpdate in hide mode.
    /// </summary>
    private void ShengFlyCD()
    {
        mFlyCD -= Time.deltaTime;
        mFlyBar.width = Mathf.FloorToInt(360f / this.mFixedFlyCD * mFlyCD + 5);
        mFlyBarLabel.text = IHelp.GetFloatDot(mFlyCD, 1);

        if (this.mFlyBar.width <= 18 && this.mFlyCD <= 0)
        {
            this.ShowFlyUi(false);
            FightManager.GetInstance().ShowFlyUi = 0;
        }
    }

    /// <summary>
    /// Two-phase blink of the fly-mode hand. For the first 0.15 s nothing changes. The "on" hand
    /// then shows while mClickCD2 counts a second 0.15 s, after which the "off" hand returns and
    /// both timers reset, giving a cycle of about 0.3 s.
    /// </summary>
    private void ShengFlyClickCD()
    {
        this.mClickCD1 -= Time.deltaTime;

        if (mClickCD1 <= 0)
        {
            mClickHandOn.SetActive(true);
            mClickHandOff.SetActive(false);

            mClickCD2 -= Time.deltaTime;
        }

        if (mClickCD2 <= 0)
        {
            mClickHandOn.SetActive(false);
            mClickHandOff.SetActive(true);

            mClickCD1 = 0.15f;
            mClickCD2 = 0.15f;
        }
    }
	/// <summary>
	/// Same two-phase 0.15 s blink as ShengFlyClickCD, applied to the skill 3 tap hint. It runs
	/// only while isShowTWT is set.
	/// </summary>
	private void TianwutaiClickCD() 
	{
		this.mClick1 -= Time.deltaTime;
		
		if(mClick1 <= 0)
		{
			mClickTWTbtn0.SetActive(true);
			mClickTWTbtn1.SetActive(false);
			
			mClick2 -= Time.deltaTime;
		}
		
		if (mClick2 <= 0)
		{			
			mClickTWTbtn0.SetActive(false);
			mClickTWTbtn1.SetActive(true);
			
			mClick1 = 0.15f;
			mClick2 = 0.15f;
		}
	}

    /// <summary>
    /// Order matters: Init fills the widget fields, FlyInit caches the fly widgets, and
    /// ShowFlyUi(false) then starts the panel in normal, non-fly mode.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();
        this.Init();
        this.FlyInit();
        this.ShowFlyUi(false);
    }

   

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init() {		
        // herolists must exist before CreateHeroUI adds the main hero entry later in this method.
        herolists = new List<HeroItem>();

        mAttack0 = transform.FindChild("content/RB/content/skillitem/skill0/Btn/Btn0").gameObject;
        mNu0 = transform.FindChild("content/RB/content/skillitem/skill0/Btn/nu").gameObject;

        //技能1
        mAttack1 = transform.FindChild("content/RB/content/skillitem/skill1/Btn/Btn1").gameObject;
        mShou = transform.FindChild("content/RB/content/skillitem/skill1/shou").gameObject;
        mAttack1_1 = transform.FindChild("content/RB/content/skillitem/skill1/Btn/Btn1bg").GetComponent<UISprite>();
        mCDLabel1 = transform.FindChild("content/RB/content/skillitem/skill1/Btn/LabelCD").GetComponent<UILabel>();
        mAttack2 = transform.FindChild("content/RB/content/skillitem/skill2/Btn/Btn2").gameObject;
        mAttack2_1 = transform.FindChild("content/RB/content/skillitem/skill2/Btn/Btn2bg").GetComponent<UISprite>();
        mCDLabel2 = transform.FindChild("content/RB/content/skillitem/skill2/Btn/LabelCD").GetComponent<UILabel>();
        mNu2 = transform.FindChild("content/RB/content/skillitem/skill2/Btn/nu").gameObject;


        mAttack4 = transform.FindChild("content/RB/content/skillitem/skill4/Btn/Btn2").gameObject;
        mAttack4_1 = transform.FindChild("content/RB/content/skillitem/skill4/Btn/Btn2bg").GetComponent<UISprite>();
        mCDLabel4 = transform.FindChild("content/RB/content/skillitem/skill4/Btn/LabelCD").GetComponent<UILabel>();
        mNu4 = transform.FindChild("content/RB/content/skillitem/skill4/Btn/nu").gameObject;
        mAttack4Lock = transform.FindChild("content/RB/content/skillitem/skill4/Btn/lock").gameObject;

        mAttack3 = transform.FindChild("content/RB/content/skillitem/skill3/Btn/Btn3").gameObject;
        mAttack3_1 = transform.FindChild("content/RB/content/skillitem/skill3/Btn/Btn3bg").GetComponent<UISprite>();
        mCDLabel3 = transform.FindChild("content/RB/content/skillitem/skill3/Btn/LabelCD").GetComponent<UILabel>();
        mSkill3NumLabel = transform.FindChild("content/RB/content/skillitem/skill3/Btn/Label").GetComponent<UILabel>();
        mMoneyLabel3 = transform.FindChild("content/RB/content/skillitem/skill3/Btn/LabelMoney").GetComponent<UILabel>();
        mClickTWT = transform.FindChild("content/RB/content/skillitem/skill3/Btn/dianji3").gameObject;
        mClickTWTbtn0 = mClickTWT.transform.FindChild("Btn0").gameObject;
        mClickTWTbtn1 = mClickTWT.transform.FindChild("Btn1").gameObject;
        // The skill 3 tap hint starts hidden. OnUpdate's 15-second timer reveals it, in green
        // version 2 only.
        mClickTWT.SetActive(false);

        mNumLabel1 = transform.FindChild("content/RB/content/skillitem/skill1/Btn/Label").GetComponent<UILabel>();

        mTimeLabel = transform.FindChild("content/CT/TimeLabel").GetComponent<UILabel>();
        mSectionLabel = transform.FindChild("content/CT/SectionLabel").GetComponent<UILabel>();
        mWaveLabel = transform.FindChild("content/RB/content/LabelWave").GetComponent<UILabel>();
        mHeroTrans = transform.FindChild("content/LT/content/player");
        mCombo = transform.FindChild("content/RT/combo");
        mNums = transform.FindChild("content/RT/combo/nums").gameObject;
        mComboNum0 = transform.FindChild("content/RT/combo/nums/num0").GetComponent<UISprite>();
        mComboNum1 = transform.FindChild("content/RT/combo/nums/num1").GetComponent<UISprite>();

        mDanger = transform.FindChild("content/CC/Sprite").gameObject;
        mMpSprite = transform.FindChild("content/LT/content/player/sp/power").GetComponent<UISprite>();
        mSound = transform.FindChild("content/RB/content/skillitem/sound").gameObject;


        mItem0 = transform.FindChild("content/RB/content/skillitem/item0/Btn/Btn3").gameObject;
        mItem0_1 = transform.FindChild("content/RB/content/skillitem/item0/Btn/Btn3bg").GetComponent<UISprite>();
        mItem0Label = transform.FindChild("content/RB/content/skillitem/item0/Btn/Label").GetComponent<UILabel>();
        mCDItemLabel0 = transform.FindChild("content/RB/content/skillitem/item0/Btn/LabelCD").GetComponent<UILabel>();
        mItemDiamond0 = transform.FindChild("content/RB/content/skillitem/item0/Btn/diamond").gameObject;
        mItemEffect0 = transform.FindChild("content/RB/content/skillitem/item0/Btn/quan").gameObject;

		
		
		//蒙版
        mMask = transform.FindChild("mask").gameObject;
		

        mItem1 = transform.FindChild("content/RB/content/skillitem/item1/Btn/Btn3").gameObject;
        mItem1_1 = transform.FindChild("content/RB/content/skillitem/item1/Btn/Btn3bg").GetComponent<UISprite>();
        mCDItemLabel1 = transform.FindChild("content/RB/content/skillitem/item1/Btn/LabelCD").GetComponent<UILabel>();
        mNu = transform.FindChild("content/RB/content/skillitem/item1/Btn/nu").gameObject;
        mMpLock1 = transform.FindChild("content/LT/content/player/sp/lock1").gameObject;
        mMpLock2 = transform.FindChild("content/LT/content/player/sp/lock2").gameObject;
        mPause = transform.FindChild("content/CT/stop").gameObject;
        mBossPanel = transform.FindChild("content/RT/boss").gameObject;

        this.mGoHint = transform.FindChild("content/CC/hint").gameObject;
        this.mKO = transform.FindChild("content/CC/KO").gameObject;
        this.mRound = transform.FindChild("content/CC/round").gameObject;

        
        this.mTryBaby=transform.FindChild("content/LT/content/player/trybaby").gameObject;
        this.mWinConPanel = transform.FindChild("content/LC/winconpanel");
        this.mStarConPanel = transform.FindChild("content/LC/starconpanel");
        this.mShowStarBtn = mStarConPanel.FindChild("arrow").gameObject;

        this.mSectionLabel.text = FightManager.GetInstance().GetSectionName();

        // Green version 2 shrinks the skill 3 price label to 60%.
        if (GameConfig.GetGreenVersion() == 2)
            mMoneyLabel3.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		// If guide condition 10 is already met, the hand on the rage button is hidden now. The
		// delegate lets FightHeroController hide it later.
		if (UserGuideController.getInstance().CheckGuideConditionContent(10))
		{
			SetmNuShou();
		}
        FightHeroController.getInstance().SetShou = new VoidDelegate(SetmNuShou);

		
        // The star panel fields and tween must be ready before ClickStarArrowEvent runs at the end
        // of Init.
        this.InitFightStarCondition();
        // Applies the starting rage buff through KillEnemyAddMp. That method returns early if
        // there is no main role or its state is 500.
        int mp = FightHeroController.getInstance().GetMpBuff();
        this.KillEnemyAddMp(mp);

        mTimeLabel.gameObject.SetActive(false);
		
        RoleObject mainrole = ServiceManager.ServiceScene.GetMainRole();
        int item1 = mainrole.GetItemNum(4001);
        this.mItem0Label.text = item1.ToString();

        // With no item 4001 left, the diamond icon shows; mItem0Btn then charges 10 diamonds
        // instead.
        if (item1 <= 0)
        {
            mItemDiamond0.SetActive(true);
        }
        else
        {
            mItem0Label.gameObject.SetActive(true);
            mItemDiamond0.SetActive(false);
        }

        // CreateHeroUI must run before SetHeroData, which indexes herolists[0].
        this.CreateHeroUI();
        this.SetHeroData();
		
        mHeroSelectUIs = new List<Transform>();
        // The loop runs once, so it collects only the selection slot "content/CB/0".
        for (int i = 0; i < 1; i++)
        {
            Transform tra = transform.FindChild("content/CB/" + i);
            mHeroSelectUIs.Add(tra);
        }

        // Only the main hero is added here. Relive later clears isDie on every entry.
        mHeroSelects = new List<FightHeroSelect>();
        IFightModel mainhero = FightManager.GetInstance().GetMainRole();

        this.SetMpInfo();
        HeroData hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(mainhero.heroId);
        
        FightHeroSelect fightHeroSelect = new FightHeroSelect();
        fightHeroSelect.id = mainhero.id;
        fightHeroSelect.isFight = 1;
        fightHeroSelect.isDie = 0;
        fightHeroSelect.heroId = mainhero.heroId;
        fightHeroSelect.icon = hero.icon;
        mHeroSelects.Add(fightHeroSelect);
        this.mLastSelectId = mainhero.id;
		

        SkillData skill3 = ConfigManager.Instance.SkillConfigClass.GetSkillData(4006);
        mAttack3Cold = skill3.cd;
        int item2 = ServiceManager.ServiceScene.GetMainRole().GetItemNum(4006);
        this.mSkill3NumLabel.text = item2.ToString();
        // With no item 4006 left, the green version decides what the button shows: versions 0 and
        // 1 show the price label, version 2 shows neither label. Other values leave the labels as
        // they are.
        if (item2 <= 0)
        {
            switch (GameConfig.GetGreenVersion())
            {
                case 0:
                    mMoneyLabel3.gameObject.SetActive(true);
                    mSkill3NumLabel.gameObject.SetActive(false);
                    break;
                case 1:
                    mMoneyLabel3.gameObject.SetActive(true);
                    mSkill3NumLabel.gameObject.SetActive(false);
                    break;
                case 2:
                    mMoneyLabel3.gameObject.SetActive(false);
                    mSkill3NumLabel.gameObject.SetActive(false);
                    break;
            }

        }
        else
        {
            this.mMoneyLabel3.gameObject.SetActive(false);
            this.mSkill3NumLabel.gameObject.SetActive(true);
        }

        mAttack1Cold = 15f;
        int num = FightManager.GetInstance().GetCarSkillNum();
        this.mNumLabel1.text = num.ToString();

		
        this.RisEventListener();
        FightHeroController.getInstance().CheckUserGuideUi();
        // A non-empty try-use string has the form "type-id", and both parts are parsed with
        // int.Parse. The game pauses while the try-use UI is open, so the fight is not started
        // here; with an empty string, the fight starts immediately.
        string try_use = FightManager.GetInstance().GetTryUseInfo();

        if (try_use!=string.Empty)
        {
            IHelp.SetGamePause(true);
            int type=int.Parse(try_use.Split('-')[0]);
            int id=int.Parse(try_use.Split('-')[1]);
            TryUseController.getInstance().SetType(type);
            TryUseController.getInstance().SetId(id);
            TryUseController.getInstance().InitUI(); 
        }
        else {
            FightManager.GetInstance().SetFightStart(true);
        }
		
        // Slides the star condition panel out at fight start. ClickStarArrowEvent also schedules
        // it to hide again after 4 seconds.
        this.ShowChargeBtn();
        this.ClickStarArrowEvent(null);
    }
    /// <summary>
    /// SetmNuShou
    /// </summary>
    private void SetmNuShou()
    {
        // Hides the hand marker on the rage button. FightHeroController.SetShou also points here.
        mNu.transform.FindChild("shou").gameObject.SetActive(false);
    }


    /// <summary>
    /// 设置Mp信息
    /// </summary>
    private void SetMpInfo()
    {
        // Converts per-second rates into per-frame deltas. With add_mp 60 and a target frame rate
        // of 30, the bar fills by 2 per frame; drain is -30/30 = -1 per frame. Filling starts as
        // the active mode.
        IFightModel mainhero = FightManager.GetInstance().GetMainRole();
        HeroData hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(mainhero.heroId);
        mMpAdd = hero.add_mp / Application.targetFrameRate;
        mMainModelName = hero.model;
        mMpDel = -mMpDelPersecond / Application.targetFrameRate;
        mMpChange = mMpAdd;
        mAddMpPer = hero.add_mp_per;

        //MaxMp
        if (hero.quality <= 3)
        {
            mMaxMp = 300;
            mMaxSizeX = 158;
        }
        else if (hero.quality == 4)
        {
            mMaxMp = 450;
            mMaxSizeX = 225;
            mMpLock1.gameObject.SetActive(false);
            mMpLock2.gameObject.SetActive(true);
        }
        else if (hero.quality >= 5)
        {
            mMaxMp = 600;
            mMaxSizeX = 298;
            mMpLock1.gameObject.SetActive(false);
            mMpLock2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the hand marker on the car skill button. mAttack1Btn hides it again on a successful
    /// use.
    /// </summary>
    public void ShowShou()
    {
        mShou.SetActive(true);
    }

    public void SetFightWinCondition()
    {
    }



    /// <summary>
    /// Caches the three condition rows. Resetting the tween to its start leaves the panel closed
    /// until ClickStarArrowEvent plays it forward.
    /// </summary>
    public void InitFightStarCondition()
    {
        this.mStarLabel1 = mStarConPanel.FindChild("condition/condition1/condition").GetComponent<UILabel>();
        this.mStarLabel2 = mStarConPanel.FindChild("condition/condition2/condition").GetComponent<UILabel>();
        this.mStarLabel3 = mStarConPanel.FindChild("condition/condition3/condition").GetComponent<UILabel>();

        this.mStarPic1 = mStarConPanel.FindChild("condition/condition1/star").GetComponent<UISprite>();
        this.mStarPic2 = mStarConPanel.FindChild("condition/condition2/star").GetComponent<UISprite>();
        this.mStarPic3 = mStarConPanel.FindChild("condition/condition3/star").GetComponent<UISprite>();

        this.mStarTween = mStarConPanel.GetComponent<UITweener>();
        this.mStarTween.ResetToBeginning();
    }

    /// <summary>
    /// Toggles the star panel. Opening plays the tween forward, turns the arrow, and schedules
    /// HideStarCon after 4 seconds. If the player has already closed it, HideStarCon's isShowStar
    /// check makes that delayed call do nothing.
    /// </summary>
    private void ClickStarArrowEvent(GameObject go)
    {
        if (!isShowStar)
        {
            this.isShowStar = true;
            this.mStarTween.enabled = true;
            this.mStarTween.PlayForward();
            this.mShowStarBtn.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
            SceneScriptManager.SetDelayCall(4f, HideStarCon);
        }
        else
        {
            this.HideStarCon();
        }
    }

    /// <summary>
    /// Also serves as the delayed call from ClickStarArrowEvent. The null check on transform stops
    /// it from touching widgets after the panel is gone.
    /// </summary>
    private void HideStarCon()
    {
        if (!this.isShowStar || this.transform == null)
            return;


        this.mStarTween.enabled = true;		
        this.mStarTween.PlayReverse();
        this.mShowStarBtn.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, -90));
        this.isShowStar = false;
    }

    /// <summary>
    /// Stops the star tween, with the same guard against running after the panel is gone.
    /// </summary>
    private void ResumeMove()
    {
        if (this.transform == null)
            return;

        this.mStarTween.enabled = false;
    }

    /// <summary>
    /// Event payload index 1 to 3 selects the row to update. Any other index is ignored.
    /// </summary>
    private void StarConditionCallBack(object args)
    {
        UIStarConditionData data = (UIStarConditionData)args;
        if (data.index == 1)
        {
            this.SetStarConUI(this.mStarLabel1, this.mStarPic1, data.content, data.label);
        }
        else if (data.index == 2)
        {
            this.SetStarConUI(this.mStarLabel2, this.mStarPic2, data.content, data.label);
        }
        else if (data.index == 3)
        {
            this.SetStarConUI(this.mStarLabel3, this.mStarPic3, data.content, data.label);
        }
    }

    /// <summary>
    /// A met condition shows green text and "pic_star"; an unmet one shows gray text and
    /// "pic_star2". The sprite name is assigned only when it changes.
    /// </summary>
    private void SetStarConUI(UILabel label, UISprite star, bool content, string conlabel)
    {
        string sprite = string.Empty;
        if (content)
        {
            sprite = "pic_star";
            label.color = Color.green;
        }
        else
        {
            sprite = "pic_star2";
            label.color = Color.gray;
        }

        label.text = conlabel;
        if (star.spriteName != sprite)
        {
            star.spriteName = sprite;
        }
    }

    /// <summary>
    /// Runs after SetHeroData, so it can only hide the try-baby button. It hides it unless baby-try
    /// config is 1 and the green version is not 1.
    /// </summary>
    private void ShowChargeBtn()
    {
        if (GameConfig.GetFightBabyTry() != 1 || GameConfig.GetGreenVersion() == 1)
            mTryBaby.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the KO banner and schedules DelayHideKO through CSharpEnumerator with a delay value of
    /// 2.
    /// </summary>
    public void ShowKO()
    {
        if (this.mShowKOed && this.mKO == null)
            return;
        this.mShowKOed = true;
        this.mKO.SetActive(true);
        CSharpEnumerator.Instance.YieldReturn(2, DelayHideKO);
    }

    /// <summary>
    /// Fills the round banner from the "guidelab_nextroundhint" text, using the current wave as
    /// argument 0. ReClearRound is scheduled with a delay value of 3.
    /// </summary>
    public void ShowRound()
    {
        this.mRound.gameObject.SetActive(true);
        int wave = FightHeroController.getInstance().GetCurrentWave();
        UILabel label = mRound.transform.FindChild("label").GetComponent<UILabel>();
        string str = TextItemManager.getInstance().GetText("guidelab_nextroundhint");
        str = string.Format(str, wave);
        label.text = str;
        CSharpEnumerator.Instance.YieldReturn(3, ReClearRound);
    }


    /// <summary>
    /// Resets and re-enables every tween under the round banner so the next ShowRound replays it
    /// from the start. It then hides the banner and restores the label and background alpha to 1.
    /// </summary>
    private void ReClearRound()
    {
        if (this.mRound == null)
            return;

        UITweener[] tweens = this.mRound.GetComponentsInChildren<UITweener>();
        for (int i = 0, imax = tweens.Length; i < imax; i++)
        {
            tweens[i].ResetToBeginning();
            tweens[i].enabled = true;
        }

        this.mRound.gameObject.SetActive(false);
        UILabel label = mRound.transform.FindChild("label").GetComponent<UILabel>();
        UISprite sprite = mRound.transform.FindChild("bg").GetComponent<UISprite>();
        label.alpha = 1;
        sprite.alpha = 1;
    }


    /// <summary>
    /// Delayed follow-up to ShowKO. The null check covers a panel that was destroyed before the
    /// delay ran out.
    /// </summary>
    private void DelayHideKO()
    {
        if (this.mKO != null)
        {
            this.mKO.SetActive(false);
        }
    }


    public void HideTitle()
    {
        this.mSectionLabel.gameObject.SetActive(false);
    }

    public void HideStarConPanel()
    {
        this.mStarConPanel.gameObject.SetActive(false);
    }

    public void ShowKaishi()
    {
        if (IHelp.GetSound() == 1)
        {
        }

        CSharpEnumerator.Instance.YieldReturn(2, DelayHideKaishi);
    }


    private void DelayHideKaishi()
    {
    }


    //设置波次
    public void SetWave()
    {
        // The "WaveNum" text is formatted with the current wave as {0} and the maximum wave as
        // {1}. The first call also reveals the wave label and its sibling "Label".
        int wave = FightHeroController.getInstance().GetCurrentWave();
        int maxwave = FightHeroController.getInstance().GetMaxWave();

        string str = TextItemManager.getInstance().GetText("WaveNum");

        if (!mWaveLabel.gameObject.activeSelf)
        {
            mWaveLabel.transform.parent.FindChild("Label").gameObject.SetActive(true);
            mWaveLabel.gameObject.SetActive(true);
        }

        mWaveLabel.text = string.Format(str, wave.ToString(), maxwave.ToString());
    }


    public void ChangeWave()
    {
        SetWave();
    }


    /// <summary>
    /// The HP item's highlight ring follows the danger overlay, so healing is highlighted when
    /// SetHeroData finds HP at or below 30%.
    /// </summary>
    public void ShowDanger(bool show)
    {
        mDanger.SetActive(show);

        if (show)
        {
            mItemEffect0.SetActive(true);
        }
        else
        {
            mItemEffect0.SetActive(false);
        }
    }


    public void ShowGoHint(bool show)
    {
        this.mGoHint.SetActive(show);
    }

    public bool GetGoHintActive()
    {
        return this.mGoHint.activeSelf;
    }

	/// <summary>
    /// 连击
    /// </summary>
    public void Combo() {
        // Each hit adds one, restarts the 2-second idle timer, and reports the count to
        // FightManager before the display cap of 99 is applied. The count is split into two digit
        // sprites: 47 gives "d4" and "d7", and 5 gives "d0" and "d5". Stopping iTween first lets
        // rapid hits restart the 0.3-to-1 scale pop.
        this.mComboing = true;
        this.mComboNum++;
        this.mComboIndex = 0;

        if (mComboNum > 0)
        {
            mCombo.gameObject.SetActive(true);
        }
        FightManager.GetInstance().SetCombo(mComboNum);

        if (mComboNum > 99)
        {
            mComboNum = 99;
        }

        int x = mComboNum / 10;
        int y = mComboNum - x * 10;

        mComboNum0.spriteName = "d" + x;
        mComboNum1.gameObject.SetActive(true);
        mComboNum1.spriteName = "d" + y;

        iTween.Stop(mCombo.gameObject);
        mCombo.localScale = new Vector3(0.3f, 0.3f, 1f);
        iTween.ScaleTo(mCombo.gameObject, iTween.Hash("time", 0.2f, "scale", new Vector3(1f, 1f, 1f), "easeType", iTween.EaseType.easeOutBack));
    }

    /// <summary>
    /// The argument is the remaining seconds, so the timebar fill is the elapsed fraction: a 120 s
    /// fight with 90 s left gives 30/120 = 0.25. Only stars that are still alive receive the new
    /// time.
    /// </summary>
    public void SetTimeLabel(int time)
    {
        if (this.mTimeLabel != null)
        {
            if (!this.mTimeLabel.gameObject.activeSelf)
                this.mTimeLabel.gameObject.SetActive(true);
            this.mTimeLabel.text = IHelp.GetTimeFormal(time);
        }

        if (this.timebar!=null)
        {
            int overtime=this.mFightTime-time;
            float fill=(float)overtime/(float)this.mFightTime;

            timebar.fillAmount = fill;
        }

        if (this.mTimeStars!=null)
        {
            for (int i = 0; i < mTimeStars.Count; i++)
            {
                if (!mTimeStars[i].Alive())
                    continue;

                this.mTimeStars[i].GetTime(time);
            }
        }
    }

    /// <summary>
    /// 初始化时间之星
    /// </summary>
    public void InitTimeStars() {
        // Only fight type 1 builds the time stars. starTimes must contain keys 1, 2 and 3, or the
        // Dictionary indexer throws. Each star's overtime is fightTime minus its star time, and
        // that value sets both its x position and its hint thresholds.
        if (FightManager.GetInstance().GetFightType() == 1)
        {
            mFightTime = FightHeroController.getInstance().GetFightTime();
            timebar = transform.FindChild("content/CT/stars/shader").GetComponent<UISprite>();
            mTimeStars = new List<FightStar>();


            Dictionary<int, int> starTimes = FightHeroController.getInstance().GetStarTime();

            for (int i = 1; i < 4;i++ )
            {
                Transform trans = transform.FindChild("content/CT/stars/" + i);
                
                int overtime=mFightTime-starTimes[i];
                Debug.Log("overtime :" + overtime + "  mFightTime" + mFightTime);
                trans.localPosition = new Vector3((float)TimeStarLength * overtime / mFightTime + 6 * i, 0, 0);
                
                FightStar star = FightStar.CreatStar(trans, overtime, mFightTime - starTimes[i] + TimeStarHintTime);
                mTimeStars.Add(star);
            }
        }
    }
	
	/// <summary>
	/// Polls item counts every frame, so the labels stay correct whatever changed the inventory.
	/// The diamond icon and label are toggled only on a change of state, which avoids calling
	/// SetActive every frame.
	/// </summary>
	public void OnUpdate() {
		if(!Inited)
		{
			return;
		}
		RoleObject mainrole = ServiceManager.ServiceScene.GetMainRole();
        int item1 = mainrole.GetItemNum(4001);
        int item2 = mainrole.GetItemNum(4006);
        mItem0Label.text = item1.ToString();
        mSkill3NumLabel.text = item2.ToString();

        int num = FightManager.GetInstance().GetCarSkillNum();
        this.mNumLabel1.text = num.ToString();

        if (item1 <= 0)
        {
            if (!mItemDiamond0.activeSelf)
            {
                mItemDiamond0.SetActive(true);
            }
        }
        else
        {
            if (mItemDiamond0.activeSelf)
            {
                mItemDiamond0.SetActive(false);
                mItem0Label.gameObject.SetActive(true);
            }
        }

        // With no item 4006 left, the count label hides. The price label is shown only when
        // GetWhite is 1 and the green version is 0.
        if (item2 <= 0)
        {
            this.mSkill3NumLabel.gameObject.SetActive(false);
            if (GameConfig.GetWhite() == 1 && GameConfig.GetGreenVersion() == 0)
            {
                if (!this.mMoneyLabel3.gameObject.activeSelf)
                    this.mMoneyLabel3.gameObject.SetActive(true);
            }
        }
        else
        {
            if (this.mMoneyLabel3.gameObject.activeSelf)
                this.mMoneyLabel3.gameObject.SetActive(false);
        }


        // Each cooldown overlay is shown exactly while its flag is set, and its Cd method runs
        // only on those frames.
        if (this.isCdAll)
        {
            CdAll();
        }

        this.mAttack4_1.gameObject.SetActive(isCd4);
        if (isCd4)
        {
            Cd4();
        }

        this.mAttack3_1.gameObject.SetActive(isCd3);
        if (isCd3)
        {
            Cd3();
        }

        this.mAttack2_1.gameObject.SetActive(isCd2);
        if (isCd2)
        {
            Cd2();
        }

        this.mAttack1_1.gameObject.SetActive(isCd1);
        if (isCd1)
        {
            Cd1();
        }

        // FightManager.ShowFlyUi acts as a request code: 1 asks to show fly mode and is changed to
        // 3 so showing happens once, and 0 asks to hide. ShengFlyCD writes 0 when the countdown
        // ends.
        if (FightManager.GetInstance().ShowFlyUi == 1)
        {
            FightManager.GetInstance().ShowFlyUi = 3;
            this.ShowFlyUi(true);
        }
        if (FightManager.GetInstance().ShowFlyUi == 0)
        {
            this.ShowFlyUi(false);
        }

        if (this.mFlyIsShow)
        {
            ShengFlyCD();
			ShengFlyClickCD();			
        }

        this.mItem0_1.gameObject.SetActive(itemCd0);
        if (itemCd0)
        {
            CdItem0();
        }

        this.mItem1_1.gameObject.SetActive(itemCd1);
        if (itemCd1)
        {
            CdItem1();
        }

        // Ends the combo after more than mComboTime seconds pass without another Combo call.
        if (mComboing)
        {
            this.mComboIndex += Time.deltaTime;

            if (mComboIndex > mComboTime)
            {
                this.mComboing = false;
                this.mComboIndex = 0;
                this.mComboNum = 0;
                mCombo.gameObject.SetActive(false);
            }
        }
        // Applies the per-frame rage delta. This is where filling and draining actually happen.
        this.ChangeMpSprite(mMpChange);
		
        for (int i = 0; i < herolists.Count; i++)
        {
            herolists[i].OnUpdate();
        }

        // Holding the basic attack button repeats an attack command every 0.2 s. A mouse-button
        // release anywhere also ends the hold.
        if (mClickPressed)
        {
            mClickPressIndex += Time.deltaTime;
            if (mClickPressIndex > 0.2f)
            {
                mClickPressIndex = 0;
                CommandManager.GetInstance().SetAttackCommand();
            }
        }


        if (Input.GetMouseButtonUp(0))
        {
            mClickPressed = false;
        }

        if (mBossHpData != null)
        {
            mBossHpData.OnUpdate();
        }

        if(isShowTWT)
        {
			TianwutaiClickCD();
        }
		
		// mtime1 counts whole seconds. When it passes 14 it resets, and in green version 2 the
		// skill 3 tap hint appears and starts blinking. mAttack3Btn resets the count and hides the
		// hint.
		if(isStartTime)
		{
			mtime += Time.deltaTime;
			
			if(mtime >= 1)
			{
				mtime = 0;
				mtime1++;
			}
			
			if(mtime1 >14)
			{
				mtime1=0;

				if (GameConfig.GetGreenVersion() == 2)
				{
					isShowTWT = true; 
					mClickTWT.SetActive(true);
				}       
				
			}
		}
    }


    /// <summary>
    /// Sets the hold state from outside and restarts the 0.2 s repeat timer.
    /// </summary>
    public void SetClickPress(bool b)
    {
        mClickPressed = b;
        mClickPressIndex = 0;
    }


    /// <summary>
    /// Passes the cooldown state to every hero slot.
    /// </summary>
    public void SetChangeHeroCD(bool _bool)
    {
        for (int i = 0; i < herolists.Count; i++)
        {
            herolists[i].SetCD(_bool);
        }
    }


    /// <summary>
    /// 击杀敌人增加次数
    /// </summary>
    public void KillEnemyAddMp(float addmp)
    {
        // No rage is added when the main role is missing or in state 500. Otherwise the gain is
        // scaled by the hero's add_mp_per multiplier, and the hero's buff time becomes current
        // rage / drain rate: 300 rage at 30 per second gives 10 s.
        IFightModel hero = FightManager.GetInstance().GetMainRole();
        if (hero == null)
        {
            return;
        }

        if (hero.state == 500)
        {
            return;
        }

        addmp *= mAddMpPer;
        ChangeMpSprite(addmp);

        float time = this.mCurrentMp / this.mMpDelPersecond;
        hero.ChangeBuffTime(time);
        
    }
    
    /// <summary>
    /// 改变怒气条
    /// </summary>
    public void ChangeMpSprite(float mp)
    {
        // Rage is capped at mMaxMp. Reaching the cap lights the rage button, unless buff 2001,
        // 2002 or 2003 is already active; in that case the method returns before updating the bar
        // width. The width is floor(current / max * full width): 150 of 300 at 158 px gives 79.
        this.mCurrentMp += mp;
        if (mCurrentMp > mMaxMp)
        {
            mCurrentMp = mMaxMp;

            IFightModel hero = FightManager.GetInstance().GetMainRole();
            if (hero != null)
            {
                if (hero.HasBuff(2001) || hero.HasBuff(2002) || hero.HasBuff(2003))
                    return;

                mNu.gameObject.SetActive(true);
                mNu0.gameObject.SetActive(false);
                mNu2.gameObject.SetActive(false);
                mNu4.gameObject.SetActive(false);
            }
        }

        float per = (this.mCurrentMp / this.mMaxMp);
        if (!this.mMpSprite.transform.gameObject.activeSelf)
            this.mMpSprite.transform.gameObject.SetActive(true);
        this.mMpSprite.width = Mathf.FloorToInt(per * this.mMaxSizeX);

        // There is no lower clamp. On the frame rage reaches or passes zero, mMpChange goes back
        // to filling and every rage marker hides, which ends the drain started by PlayNu.
        if (this.mCurrentMp <= 0)
        {
            this.mMpChange = mMpAdd;
            mNu.gameObject.SetActive(false);
            mNu0.gameObject.SetActive(false);
            mNu2.gameObject.SetActive(false);
            mNu4.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 改变HP
    /// </summary>
    /// <param name="hp"></param>
    public void ChangeHp(int hp, bool isBaby)
    {
        // Slot 0 of herolists is always the main hero. The baby has its own item.
        if (!isBaby)
        {
            HeroItem curHeroItem = herolists[0];
            curHeroItem.ChangeHp(hp);
        }
        else
        {
            mBabyItem.ChangeHp(hp);
        }
    }

    /// <summary>
    /// Resets the main hero slot to the model's maxHp. Used after a paid star-up or level-up
    /// changes that value.
    /// </summary>
    private void ResetHp()
    {
        IFightModel mainHero = FightManager.GetInstance().GetMainRole();
        HeroItem mainHeroItem = herolists[0];
        mainHeroItem.ReSetHp(mainHero.maxHp);
    }

    /// <summary>
    /// Revives each active hero slot but, unlike Relive, leaves the baby and the selection state
    /// alone.
    /// </summary>
    private void ReSetHp()
    {
        for (int i = 0; i < this.herolists.Count; i++)
        {
            if (herolists[i].GetActive())
            {
                herolists[i].Relive();
            }
        }
    }

    /// <summary>
    /// 复活
    /// </summary>
    public void Relive()
    {
        // Revives the visible hero slots, marks every selection entry alive, and revives the baby
        // if it is shown.
        for (int i = 0; i < this.herolists.Count; i++)
        {
            if (herolists[i].GetActive())
            {
                herolists[i].Relive();
            }
        }

        for (int i = 0; i < this.mHeroSelects.Count; i++)
        {
            mHeroSelects[i].isDie = 0;
        }

        if (mBabyItem != null && mBabyItem.GetActive())
        {
            mBabyItem.Relive();
        }
    }


    /// <summary>
    /// 显示boss
    /// </summary>
    public void ShowBoss(int id, int maxHp)
    {
        // The first boss creates the HP panel data and opens FightBossController's UI. Later
        // bosses reuse the same data through ReSetBoss.
        if (mBossHpData == null)
        {
            mBossHpData = BossHpData.CreatBossHp(mBossPanel, id, maxHp);
            FightBossController.getInstance().InitUI();
        }
        else
        {
            mBossHpData.ReSetBoss(id, maxHp);
        }
    }

    public void HideBossHp()
    {
        // Hides the boss panel without discarding mBossHpData, so a later ShowBoss reuses it.
        mBossPanel.gameObject.SetActive(false);
    }

    public void ChangeBossHp(int hp)
    {
        this.mBossHpData.ChangeHp(hp);
    }
	
    public void ChangeBossYZ(int max_yz, int current_yz)
    {
        this.mBossHpData.ChangeYZ(max_yz, current_yz);
    }

    /// <summary>
    /// Tutorial setup that hides every skill, item and rage widget. The Show* methods below bring
    /// them back one at a time as the guide reaches them.
    /// </summary>
    public void InitFirstFightUi()
    {
        this.mAttack0.transform.parent.gameObject.SetActive(false);
        this.mAttack1.transform.parent.gameObject.SetActive(false);
        this.mAttack2.transform.parent.gameObject.SetActive(false);
        this.mAttack3.transform.parent.gameObject.SetActive(false);
        this.mAttack4.transform.parent.gameObject.SetActive(false);
        this.mItem0.transform.parent.gameObject.SetActive(false);
        this.mItem0.transform.parent.FindChild("Label").gameObject.SetActive(false);
        this.mItem1.transform.parent.FindChild("Label").gameObject.SetActive(false);
        this.mItem1.transform.parent.gameObject.SetActive(false);
        this.mMpSprite.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Later tutorial fights hide fewer widgets: the second hides the car skill, skill 3, rage item
    /// and rage bar, and the third hides only the car skill.
    /// </summary>
    public void InitSecondFightUi()
    {
        this.mAttack1.transform.parent.gameObject.SetActive(false);
        this.mAttack3.transform.parent.gameObject.SetActive(false);
        this.mItem1.transform.parent.FindChild("Label").gameObject.SetActive(false);
        this.mItem1.transform.parent.gameObject.SetActive(false);
        this.mMpSprite.transform.parent.gameObject.SetActive(false);
    }

    public void InitThridFightUi()
    {
        this.mAttack1.transform.parent.gameObject.SetActive(false);
    }

    public void ShowMask()
    {
        this.mMask.gameObject.SetActive(true);
    }

    public void HideMask()
    {
        this.mMask.gameObject.SetActive(false);
    }

    public void ShowMpSprit()
    {
        this.mMpSprite.transform.parent.gameObject.SetActive(true);
    }

    public void ShowCarSkill()
    {
        this.mAttack1.transform.parent.gameObject.SetActive(true);
    }

    public void FirstAttackShow()
    {
        this.mAttack0.transform.parent.gameObject.SetActive(true);
    }

    public void ShowPowerSkill()
    {
        Debug.Log("show power skill");
        this.mItem1.transform.parent.gameObject.SetActive(true);
    }

    public void ShowFirstSkill()
    {
        this.mAttack2.transform.parent.gameObject.SetActive(true);
        this.mAttack4.transform.parent.gameObject.SetActive(true);
    }

    public void ShowFirstHp()
    {
        this.mItem0.transform.parent.gameObject.SetActive(true);
    }

    public void ShowFirstChange()
    {
        this.transform.FindChild("content/CB/hero1").gameObject.SetActive(true);
    }

    public void ShowFirstChangeHide()
    {
        this.transform.FindChild("content/CB/hero1").gameObject.SetActive(false);
    }

    public void ShowFirstKill()
    {
        this.mAttack3.transform.parent.gameObject.SetActive(true);
    }

    public void ShowBaby()
    {
        IFightModel mBaby = FightManager.GetInstance().GetBaby();
        if (mBaby != null)
        {
        }
    }



    public override void Destroy()
    {
        // Releases the boss data, detaches every listener added in RisEventListener, and stops the
        // 15-second timer.
        base.Destroy();

		if (this.mBossHpData != null)
		{
			mBossHpData.OnDestroy();
		}
		
        this.RemoveListener();
        this.isStartTime = false;
    }





    /// <summary>
    /// 初始化英雄
    /// </summary>
    private void CreateHeroUI()
    {
        // Only "hero0" becomes a hero slot, so herolists holds one entry. The baby gets a separate
        // HeroItem.
        string str = "hero0";
        GameObject mainHeroGo = mHeroTrans.FindChild(str).gameObject;
        HeroItem mainHeroItem = HeroItem.CreateHero(mainHeroGo);
        herolists.Add(mainHeroItem);

        GameObject go = mHeroTrans.FindChild("baby").gameObject;
        mBabyItem = HeroItem.CreateHero(go);
    }

    /// <summary>
    /// 设置UI
    /// </summary>
    public void SetHeroData()
    {
        // The danger overlay shows at or below 30% HP: 300 of 1000 is exactly 0.3 and counts.
        // Every slot is cleared before the main hero and any other fight models are written in, so
        // stale data does not stay in a slot.
        IFightModel mainHero = FightManager.GetInstance().GetMainRole();
        float hpper = (float)mainHero.currentHp / (float)mainHero.maxHp;
        if (hpper <= 0.3f)
        {
            ShowDanger(true);
        }
        else
        {
            ShowDanger(false);
        }
        List<IFightModel> heroModels = FightManager.GetInstance().GetOtherFightModels();

        for (int i = 0; i < herolists.Count; i++)
        {
            herolists[i].Clear();
        }

        HeroData mainData = ConfigManager.Instance.HeroConfigClass.GetHeroData(mainHero.heroId);
        herolists[0].InitData(mainHero.id, mainHero.heroId, mainData.icon, mainHero.currentHp, mainHero.maxHp, true);
        herolists[0].SetActive(true);


        for (int i = 0; i < heroModels.Count; i++)
        {
            int index = i + 1;
            HeroData tempdata = ConfigManager.Instance.HeroConfigClass.GetHeroData(heroModels[i].heroId);
            herolists[index].InitData(heroModels[i].id,heroModels[i].heroId, tempdata.icon, heroModels[i].currentHp, heroModels[i].maxHp,true);
            herolists[index].SetActive(true);
        }

        // Skill icons and cooldowns are set before the baby slot, since they depend only on the
        // hero id.
        SetHeroSkill();

        IFightModel baby = FightManager.GetInstance().GetBaby();
        if (baby != null)
        {
            HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(baby.heroId);
            mBabyItem.InitData(baby.id, baby.heroId, data.icon, baby.currentHp, baby.maxHp, false);
            mBabyItem.SetActive(true);

        }
        bool tryvipbaby = FightManager.GetInstance().GetTryBaby();
        if (tryvipbaby)
            this.mTryBaby.SetActive(true);
        else
            this.mTryBaby.SetActive(false);
    }

    private void SetHeroSkill()
    {
        // A try hero (id above 0) is treated as level 5, which unlocks skill 4. Otherwise the
        // formation role's npc id and level are used.
        int herotryid = FightManager.GetInstance().GetTryHeroId();
        int tyjiguang=0;

        if (herotryid>0)
        {
            this.mHeroId = herotryid;
            tyjiguang = 5;
        }
        else
        {
            NpcObject obj=ServiceManager.ServiceScene.GetMainRole().GetFormationRole();
            this.mHeroId = obj.npcId;
            tyjiguang = obj.level;
        }

        HeroData data=ConfigManager.Instance.HeroConfigClass.GetHeroData(mHeroId);
        SkillData mSkillData1 = ConfigManager.Instance.SkillConfigClass.GetSkillData(data.skillId1);
        mAttack2.GetComponent<AsynTexture>().ClearData();
        mAttack2.GetComponent<AsynTexture>().SetData(mSkillData1.icon, Vector3.one);
        mAttack2Cold = mSkillData1.cd;
        mSkillId1 = data.skillId1;


        SkillData mSkillData2 = ConfigManager.Instance.SkillConfigClass.GetSkillData(data.skillId2);
        mAttack4.GetComponent<AsynTexture>().ClearData();
        mAttack4.GetComponent<AsynTexture>().SetData(mSkillData2.icon, Vector3.one);

        // Below level 5 the second skill shows a lock icon and a black tint, and attack4lock sends
        // clicks to the unlock path.
        if (tyjiguang<5)
        {
            attack4lock = true;
            mAttack4Lock.SetActive(true);
            mAttack4.GetComponent<UITexture>().color = Color.black;
        }
        else
        {
            attack4lock = false;
            mAttack4Lock.SetActive(false);
            mAttack4.GetComponent<UITexture>().color = Color.white;
        }

        mAttack4Cold = mSkillData2.cd;
        mSkillId2 = data.skillId2;
    }

    private void OnItemChange(object obj)
    {
        // Records the first main-property change event; later events leave the flag as it is.
        if (mItemChanged)
        {
            return;
        }

        this.mItemChanged = true;
    }

    private void RisEventListener()
    {
        // Each registration here has a matching removal in RemoveListener. The event names and
        // handlers must stay identical there, or handlers keep firing after the panel is
        // destroyed.
        IClientEventManager.ClientDispatcher.AddEventListener("Event_MainPropertyChange", OnItemChange);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_QuitGame", OnQuitGame);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_TryBabyGet", OnTryBabyCallBack);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_StarConditionUpdate", StarConditionCallBack);

        UIEventListener.Get(mAttack0).onPress = mAttack0Btn;
        UIEventListener.Get(mAttack0).onClick = mAttack0BtnClick;

        UIEventListener.Get(mAttack1).onClick = mAttack1Btn;
        UIEventListener.Get(mAttack2).onClick = mAttack2Btn;
        UIEventListener.Get(mAttack3).onClick = mAttack3Btn;

        UIEventListener.Get(mAttack4).onClick = mAttack4Btn;
        UIEventListener.Get(mItem0).onClick = mItem0Btn;
        UIEventListener.Get(mItem1).onClick = mItem1Btn;
        UIEventListener.Get(mPause).onClick = OnClickPause;
        UIEventListener.Get(mTryBaby).onClick = OnClickTryBaby;
        UIEventListener.Get(mShowStarBtn).onClick = ClickStarArrowEvent;
    }

    private void RemoveListener()
    {
        // Mirrors RisEventListener exactly; Destroy calls it.
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_MainPropertyChange", OnItemChange);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_QuitGame", OnQuitGame);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_TryBabyGet", OnTryBabyCallBack);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_StarConditionUpdate", StarConditionCallBack);

        UIEventListener.Get(mAttack0).onPress = null;
        UIEventListener.Get(mAttack0).onClick = null;

        UIEventListener.Get(mAttack1).onClick = null;
        UIEventListener.Get(mAttack2).onClick = null;
        UIEventListener.Get(mAttack3).onClick = null;

        UIEventListener.Get(mAttack4).onClick = null;
        UIEventListener.Get(mItem0).onClick = null;
        UIEventListener.Get(mItem1).onClick = null;
        UIEventListener.Get(mPause).onClick = null;
        UIEventListener.Get(mTryBaby).onClick = null;
        UIEventListener.Get(mShowStarBtn).onClick = null;
    }


    private void OnTryBabyCallBack(object obj)
    {
        // After the baby is bought, this hides the try button, builds the baby model, and fills
        // the baby slot when a model now exists.
        Debug.LogError("OnTryBabyCallBack");
        this.mTryBaby.SetActive(false);
        FightManager.GetInstance().InitVipBuyBabyModel();        
        IFightModel mBaby = FightManager.GetInstance().GetBaby();
        if (mBaby != null)
        {
            HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(mBaby.heroId);
            mBabyItem.InitData(mBaby.id, mBaby.heroId, data.icon, mBaby.currentHp, mBaby.maxHp, false);
            mBabyItem.SetActive(true);

        }
    }

    private void OnQuitGame(object obj)
    {
    }

    private void OnPayCallBack(object obj)
    {
        // Unpauses first, because every purchase flow paused the game, then branches on the
        // product id. A skill purchase plays the skill only while the fight is running and the
        // hero is present and not in state 102 or 500.
        PayCallBackEventArgs args = obj as PayCallBackEventArgs;
        string id = args.id;

        IHelp.SetGamePause(false);
        if (IAPPropID.IDContrains("Super_Skill", id))
        {
            if (IHelp.GetFightOver() || IHelp.GetPlayWinAction() || !FightManager.GetInstance().GetFightStart())
            {
                return;
            }

            IFightModel Hero = FightManager.GetInstance().GetMainRole();
            if (Hero == null)
            {
                return;
            }
            if (Hero.mController.GetState() == 102)
            {
                return;
            }

            if (Hero.mController.GetState() == 500)
            {
                return;
            }


            // The paid skill 3 starts its own cooldown and the shared lock, then counts daily task
            // 7 and achievement 5 just like an item-based use.
            if (!isCd3)
            {
                mAttack3_1.fillAmount = 1;
                isCd3 = true;
                this.isCdAll = true;
            }

            FightSkillManager.GetInstance().PlayBehavior(4006, Hero);
            SkillData skillData = ConfigManager.Instance.SkillConfigClass.GetSkillData(4006);
            if (skillData.skillsound != string.Empty)
            {
                FightSoundManager.Instance.PlaySound(skillData.skillsound);
            }

            ServiceManager.CheckUserEverydayTask(7, 1);			
            ServiceManager.CheckUserAchievementTask(5);
        }
        else if (IAPPropID.IDContrains("Strong_Skill", id))
        {
            // The purchase is recorded before the fight checks, so it counts even if the fight has
            // ended.
            ServiceManager.ServiceScene.GetMainRole().BuyCardSkill();

            if (IHelp.GetFightOver() || IHelp.GetPlayWinAction() || !FightManager.GetInstance().GetFightStart())
            {
                return;
            }

            IFightModel Hero = FightManager.GetInstance().GetMainRole();
            if (Hero == null)
            {
                return;
            }
            if (Hero.mController.GetState() == 102)
            {
                return;
            }

            if (Hero.mController.GetState() == 500)
            {
                return;
            }

            if (!isCd1)
            {
                mAttack1_1.fillAmount = 1;
                isCd1 = true;
                isCdAll = true;
            }

            FightSkillManager.GetInstance().PlayBehavior(4005, Hero);
            SkillData skillData = ConfigManager.Instance.SkillConfigClass.GetSkillData(4006);
            if (skillData.skillsound != string.Empty)
            {
                FightSoundManager.Instance.PlaySound(skillData.skillsound);
            }
			
			CSharpRoot.Instance.SendEvent("event_039");
			
            // One bought charge is spent at once on behavior 4005, so the count shown is
            // GetCarSkill() minus 1.
            int num = ServiceManager.ServiceScene.GetMainRole().GetCarSkill() - 1;
            FightManager.GetInstance().SetCarSkillNum(num);
            this.mNumLabel1.text = num.ToString();
        }
        else if (IAPPropID.IDContrains("Hero_Evo4", id) || IAPPropID.IDContrains("Hero_Evo5", id) || IAPPropID.IDContrains("Hero_Evo6", id))
        {
            // After a star-up, the main role's stats and rage settings are reloaded, then rage is
            // filled and HP reset. The bar catches up on the next OnUpdate through ChangeMpSprite.
            int _id = FightManager.GetInstance().GetMainRole().id;
            NpcObject npc = ServiceManager.ServiceScene.GetMainRole().GetNpcById(_id);


            ServiceManager.ServiceScene.GetMainRole().SetHeroStarUp(npc);
            this.ResetMainRoleInfo();
            this.SetMpInfo();
            this.mCurrentMp = mMaxMp;
            ResetHp();
        }
        else if (IAPPropID.IDContrains("Hero_Max", id))
        {
            int _id = FightManager.GetInstance().GetMainRole().id;
            NpcObject npc = ServiceManager.ServiceScene.GetMainRole().GetNpcById(_id);


            // A level-up also reruns SetHeroSkill, which can clear the skill 4 lock.
            ServiceManager.ServiceScene.GetMainRole().SetHeroSuperLevelUp(npc);
            string str = TextItemManager.getInstance().GetText("fight_level_up");
            MsgHintController.getInstance().Hint(str);
            this.SetHeroSkill();
            this.ResetMainRoleInfo();
            this.mCurrentMp = mMaxMp;
            ResetHp();
        }
    }

    private void CloseQuitGame()
    {
        IHelp.SetGamePause(false);
    }

    /// <summary>
    /// Freezes time and sets the pause flag before opening the pause UI.
    /// </summary>
    private void OnClickPause(GameObject go)
    {
        Time.timeScale = 0;
        IHelp.SetGamePause(true);

        FightPauseController.getInstance().InitUI();
    }

    public void HidePause()
    {
        // Hides the pause button.
        mPause.SetActive(false);
    }

    public void ResetMainRoleInfo()
    {
        // Recomputes attack and HP for the main role's npc. Dungeon buff 0 scales attack and buff
        // 1 scales HP by effectnum percent: HP 1000 with effectnum 20 gives 1000 * 1.2 = 1200, and
        // the int cast truncates any fraction. Each buff used also reports an item use and an
        // event.
        int id = FightManager.GetInstance().GetMainRole().id;
        NpcObject npc = ServiceManager.ServiceScene.GetMainRole().GetNpcById(id);
        IFightModel model = FightManager.GetInstance().GetMainRole();

        model.heroId = npc.npcId;
        int _atk = ServiceManager.ServiceScene.GetMainRole().GetHeroAttack(npc, 0);
        int _hp = ServiceManager.ServiceScene.GetMainRole().GetHeroHp(npc, 0);

        bool usebuff_1 = DungeonController.getInstance().UseBuffByIndex(0);
        if (usebuff_1)
        {
            //地牢无出牌攻击力加成
            UnityEngine.Debug.Log("get attack buff");
            float modulus = 1 + DungeonController.getInstance().GetBuffByIndex(0).effectnum / 100.0f;
            _atk = (int)(_atk * modulus);

            CSharpRoot.Instance.UseItem("PreAttack", 1, 1);
			CSharpRoot.Instance.SendEvent("event_003");
        }

        bool usebuff_2 = DungeonController.getInstance().UseBuffByIndex(1);
        if (usebuff_2)
        {
            //地牢无出牌HP加成
            UnityEngine.Debug.Log("get hp buff");
            float modulus = 1 + DungeonController.getInstance().GetBuffByIndex(1).effectnum / 100.0f;
            _hp = (int)(_hp * modulus);
			
			CSharpRoot.Instance.UseItem("PreHP", 1, 1);
			CSharpRoot.Instance.SendEvent("event_002");
        }
		
		

        IFightModel mainhero = FightManager.GetInstance().GetMainRole();
        if (mainhero != null)
        {
            // The model's max and current HP are both set to the new value before its own ResetHp
            // runs.
            mainhero.maxHp = _hp;
            mainhero.currentHp = _hp;
            mainhero.attack = _atk;
            mainhero.ResetHp();
        }
    }

    /// <summary>
    /// Pauses and opens the gift dialog with id 1053.
    /// </summary>
    private void OnClickTryBaby(GameObject go)
    {
        IHelp.SetGamePause(true);
        DragonNewGiftController.GetInstance().Id = 1053;
        DragonNewGiftController.GetInstance().InitUI();
    }

    /// <summary>
    /// In fly mode each tap only advances FlySkillStage. Otherwise a single attack command is sent,
    /// but not after the fight has ended, during the win action, before the fight starts, while
    /// behavior "SkillMonoType200" runs, or in hero state 102.
    /// </summary>
    private void mAttack0BtnClick(GameObject go)
    {
        if (this.mFlyIsShow)
        {
            FightManager.GetInstance().FlySkillStage++;
            return;
        }
        if (IHelp.GetFightOver() || IHelp.GetPlayWinAction() || !FightManager.GetInstance().GetFightStart())
        {
            return;
        }

        if (FightSkillManager.GetInstance().HasBehavior("SkillMonoType200"))
        {
            return;
        }

        IFightModel Hero = FightManager.GetInstance().GetMainRole();
        if (Hero == null)
        {
            return;
        }
        if (Hero.mController.GetState() == 102)
        {
            return;
        }

        CommandManager.GetInstance().SetAttackCommand();
    }

    /// <summary>
    /// Tracks holding the button for repeated attacks, with the same guards as the click. Release
    /// clears the hold and restarts its timer.
    /// </summary>
    private void mAttack0Btn(GameObject go, bool pressed)
    {
        if (this.mFlyIsShow)
            return;
        IFightModel Hero = FightManager.GetInstance().GetMainRole();
        if (Hero == null)
        {
            return;
        }
        if (Hero.mController.GetState() == 102)
        {
            return;
        }

        if (FightSkillManager.GetInstance().HasBehavior("SkillMonoType200"))
        {
            return;
        }

        if (pressed)
        {
            mClickPressed = true;
        }
        else
        {
            mClickPressed = false;
            mClickPressIndex = 0;
        }
    }

    /// <summary>
    /// Uses a car skill charge if one is left. With no charges, 3 or more purchases already made
    /// shows the "carskill_max" hint; otherwise the game freezes and the green version decides what
    /// follows. Version 1 shows a hint and resumes at once, versions 0 and 2 open the
    /// CarSkillController purchase UI, and any other value stays paused with no UI.
    /// </summary>
    private void mAttack1Btn(GameObject go)
    {
        if (IHelp.GetFightOver() || IHelp.GetPlayWinAction() || !FightManager.GetInstance().GetFightStart())
        {
            return;
        }

        if (isCdAll)
        {
            return;
        }

        if (isCd1)
        {
            return;
        }

        if (FightSkillManager.GetInstance().HasBehavior("SkillMonoType200"))
        {
            return;
        }
        IFightModel hero = FightManager.GetInstance().GetMainRole();
        if (hero == null)
        {
            return;
        }
        if (hero.mController.GetState() == 400)
        {
            return;
        }


        int num = FightManager.GetInstance().GetCarSkillNum();
        if (num >= 1)
        {
            num--;
            this.mNumLabel1.text = num.ToString();
            FightManager.GetInstance().SetCarSkillNum(num);
        }
        else
        {
            int buynum = ServiceManager.ServiceScene.GetMainRole().GetCarSkill();
            if (buynum >= 3)
            {
                string str = TextItemManager.getInstance().GetText("carskill_max");
                MsgHintController.getInstance().Hint(str);
                return;
            }

            Time.timeScale = 0;
            IHelp.SetGamePause(true);			
			
			if(GameConfig.GetGreenVersion() ==1)
			{
				MsgHintController.getInstance().Hint(TextItemManager.getInstance().GetText("carskill_numerror"));
				Time.timeScale = 1;
				IHelp.SetGamePause(false);
			}
			else if(GameConfig.GetGreenVersion() == 0)
			{
				CarSkillController.getInstance().SetPath(UIPath);
				CarSkillController.getInstance().InitUI();

			}
			else if(GameConfig.GetGreenVersion() ==2) 
			{
				CarSkillController.getInstance().SetPath(UIPath);
				CarSkillController.getInstance().InitUI();
			} 
			
            return;
        }
        
		CSharpRoot.Instance.SendEvent("event_039");
		
        mShou.SetActive(false);

        // A successful use resets FlySkillStage before playing behavior 4005, then plays skill
        // 4006's sound.
        FightManager.GetInstance().FlySkillStage = 0;
        FightSkillManager.GetInstance().PlayBehavior(4005, hero);
        SkillData skillData = ConfigManager.Instance.SkillConfigClass.GetSkillData(4006);
        if (skillData.skillsound != string.Empty)
        {
            FightSoundManager.Instance.PlaySound(skillData.skillsound);
        }
    }

    /// <summary>
    /// Drains the fill by 1/cold per second and shows the remaining time as fill * cold. It ends at
    /// a fill of 0.02 or less, which with a 15 s cooldown is about 0.3 s early, and resets the fill
    /// to 1 for the next use.
    /// </summary>
    private void Cd1()
    {
        if (this.isCd1)
        {
            this.mAttack1_1.fillAmount -= 1f / mAttack1Cold * Time.deltaTime;

            if (!this.mCDLabel1.gameObject.activeSelf)
                this.mCDLabel1.gameObject.SetActive(true);
            float currenttime = this.mAttack1_1.fillAmount * this.mAttack1Cold;
            mCDLabel1.text = IHelp.GetFloatDot(currenttime, 1);


            if (this.mAttack1_1.fillAmount <= 0.02)
            {
                mAttack1_1.fillAmount = 1;
                this.isCd1 = false;
                this.mCDLabel1.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Casts the hero's first skill. It checks hero state 102 and 400 and its own cooldown but not
    /// the shared lock. A cast starts cooldown 2 and the shared lock, shows the skill name through
    /// FightSkillController, and retargets the camera.
    /// </summary>
    private void mAttack2Btn(GameObject go)
    {
        if (IHelp.GetFightOver() || IHelp.GetPlayWinAction() || !FightManager.GetInstance().GetFightStart())
        {
            return;
        }
        IFightModel Hero = FightManager.GetInstance().GetMainRole();
        if (Hero == null)
        {
            return;
        }
        if (Hero.mController.GetState() == 102)
        {
            return;
        }

        if (Hero == null || mSkillId1 == -1)
        {
            return;
        }

        if (Hero.mController.GetState() == 400)
        {
            return;
        }
        if (isCd2)
        {
            return;
        }

        if (FightSkillManager.GetInstance().HasBehavior("SkillMonoType200"))
        {
            return;
        }

        SkillData skilldata = ConfigManager.Instance.SkillConfigClass.GetSkillData(mSkillId1);

        if (!isCd2)
        {
            mAttack2_1.fillAmount = 1;
            isCd2 = true;
            this.isCdAll = true;
        }

        HeroData data=ConfigManager.Instance.HeroConfigClass.GetHeroData(mHeroId);
        FightSkillManager.GetInstance().PlayBehavior(mSkillId1, Hero);
        FightSkillController.getInstance().SetIFightSkillData(Hero, mSkillId1, skilldata.name, false);
        FightSkillController.getInstance().InitUI();
        FightManager.GetInstance().SetCameraTarget();
        
        if (skilldata.skillsound != string.Empty)
        {
            FightSoundManager.Instance.PlaySound(skilldata.skillsound);
        }
    }

    /// <summary>
    /// Same drain-and-finish-at-0.02 cycle as Cd1, using mAttack2Cold from the hero's first skill.
    /// </summary>
    private void Cd2()
    {
        if (this.isCd2)
        {
            this.mAttack2_1.fillAmount -= 1f / mAttack2Cold * Time.deltaTime;
            if (!this.mCDLabel2.gameObject.activeSelf)
                this.mCDLabel2.gameObject.SetActive(true);
            float currenttime = this.mAttack2_1.fillAmount * this.mAttack2Cold;
            mCDLabel2.text = IHelp.GetFloatDot(currenttime, 1);

            if (this.mAttack2_1.fillAmount <= 0.02)
            {
                mAttack2_1.fillAmount = 1;
                this.isCd2 = false;
                this.mCDLabel2.gameObject.SetActive(false);
            }
        }
    }
    
    private void SuperHeroLevelUp()
    {
        // Starts the "Hero_Max" purchase. The result arrives in OnPayCallBack, which levels the
        // hero up and reloads its skills.
        DXIGame.Pay("Hero_Max",UIPath);
    }

    /// <summary>
    /// Casts the hero's second skill with the same guards as mAttack2Btn, plus the level lock.
    /// </summary>
    private void mAttack4Btn(GameObject go)
    {
        if (IHelp.GetFightOver() || IHelp.GetPlayWinAction() || !FightManager.GetInstance().GetFightStart())
        {
            return;
        }
        IFightModel Hero = FightManager.GetInstance().GetMainRole();
        if (Hero == null)
        {
            return;
        }
        if (Hero.mController.GetState() == 102)
        {
            return;
        }

        if (Hero == null || mSkillId2 == -1)
        {
            return;
        }

        Debug.LogError("state:" + Hero.mController.GetState());
        if (Hero.mController.GetState() == 400)
        {
            return;
        }

        if (isCd4)
        {
            return;
        }

        if (FightSkillManager.GetInstance().HasBehavior("SkillMonoType200"))
        {
            return;
        }

        // While locked, the skill never casts. Green version 1 shows only a hint. Otherwise, when
        // GetHeroFightUpdateMax is 1 and the npc is not at max level, the game pauses and the
        // upgrade dialog opens with SuperHeroLevelUp as its buy action.
        if (attack4lock)
        {            
			CSharpRoot.Instance.SendEvent("event_038");
			
			if(GameConfig.GetGreenVersion() ==1)
			{
				string str = TextItemManager.getInstance().GetText("fight_skillunlock");
                MsgHintController.getInstance().Hint(str);			
			}
			else if(GameConfig.GetHeroFightUpdateMax()==1)
			{
				int _id = FightManager.GetInstance().GetMainRole().id;
                NpcObject npc = ServiceManager.ServiceScene.GetMainRole().GetNpcById(_id);
                if (npc.isLevelMax())
                    return;
				IHelp.SetGamePause(true);
                MaxUpgradeController.getInstance().SetNpcdata("Hero_Max", npc, SuperHeroLevelUp);
                MaxUpgradeController.getInstance().InitUI();
				string str = TextItemManager.getInstance().GetText("fight_skillunlock");
                MsgHintController.getInstance().Hint(str);
			}
			
			return;
        }

        SkillData skilldata = ConfigManager.Instance.SkillConfigClass.GetSkillData(mSkillId2);

        if (!isCd4)
        {
            mAttack4_1.fillAmount = 1;
            isCd4 = true;
            this.isCdAll = true;
        }

        HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(mHeroId);
        FightSkillManager.GetInstance().PlayBehavior(mSkillId2, Hero);
        FightSkillController.getInstance().SetIFightSkillData(Hero, mSkillId2, skilldata.name, false);
        FightSkillController.getInstance().InitUI();
        FightManager.GetInstance().SetCameraTarget();
        if (skilldata.skillsound != string.Empty)
        {
            FightSoundManager.Instance.PlaySound(skilldata.skillsound);
        }
    }

    /// <summary>
    /// Same drain cycle as Cd1, using mAttack4Cold from the hero's second skill.
    /// </summary>
    private void Cd4()
    {
        if (this.isCd4)
        {
            this.mAttack4_1.fillAmount -= 1f / mAttack4Cold * Time.deltaTime;
            if (!this.mCDLabel4.gameObject.activeSelf)
                this.mCDLabel4.gameObject.SetActive(true);
            float currenttime = this.mAttack4_1.fillAmount * this.mAttack4Cold;
            mCDLabel4.text = IHelp.GetFloatDot(currenttime, 1);

            if (this.mAttack4_1.fillAmount <= 0.02)
            {
                mAttack4_1.fillAmount = 1;
                this.isCd4 = false;
                this.mCDLabel4.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Skill 3 runs on item 4006. Clicking hides the tap hint and restarts the 15-second timer
    /// before the item check. With no item, the game pauses and "Super_Skill" is bought; the skill
    /// then plays from OnPayCallBack, not here.
    /// </summary>
    private void mAttack3Btn(GameObject go)
    {
        if (IHelp.GetFightOver() || IHelp.GetPlayWinAction() || !FightManager.GetInstance().GetFightStart())
        {
            return;
        }

        if (isCdAll)
        {
            return;
        }

        if (isCd3)
        {
            return;
        }

        IFightModel Hero = FightManager.GetInstance().GetMainRole();
        if (Hero == null)
        {
            return;
        }
		
		CSharpRoot.Instance.SendEvent("event_023");
		
		mClickTWT.SetActive(false);
		mtime1=0;
		
		isShowTWT = false;
        int item2 = ServiceManager.ServiceScene.GetMainRole().GetItemNum(4006);
        if (item2 >= 1)
        {
            ServiceManager.ServiceScene.GetMainRole().DelItem(4006, 1);
            mSkill3NumLabel.text = (item2 - 1) + string.Empty;

            ServiceManager.CheckUserEverydayTask(7, 1);			
            ServiceManager.CheckUserAchievementTask(5);

            // When the count label reaches "0", it is swapped for the price label, so the next
            // click shows the purchase path.
            if (mSkill3NumLabel.text == "0")
            {
                this.mSkill3NumLabel.gameObject.SetActive(false);
                this.mMoneyLabel3.gameObject.SetActive(true);
            }

        }
        else
        {
            IHelp.SetGamePause(true);
            DXIGame.Pay("Super_Skill",UIPath);
            return;
        }

        CSharpRoot.Instance.UseItem("doulongchuji", 1, 1);

		
        if (!isCd3)
        {
            mAttack3_1.fillAmount = 1;
            isCd3 = true;
            this.isCdAll = true;
        }

        FightSkillManager.GetInstance().PlayBehavior(4006, Hero);
        SkillData skillData = ConfigManager.Instance.SkillConfigClass.GetSkillData(4006);
        if (skillData.skillsound != string.Empty)
        {
            FightSoundManager.Instance.PlaySound(skillData.skillsound);
        }

    }

    /// <summary>
    /// Same drain cycle as Cd1, using mAttack3Cold from skill 4006.
    /// </summary>
    private void Cd3()
    {
        if (this.isCd3)
        {
            this.mAttack3_1.fillAmount -= 1f / mAttack3Cold * Time.deltaTime;
            if (!this.mCDLabel3.gameObject.activeSelf)
                this.mCDLabel3.gameObject.SetActive(true);
            float currenttime = this.mAttack3_1.fillAmount * this.mAttack3Cold;
            mCDLabel3.text = IHelp.GetFloatDot(currenttime, 1);

            if (this.mAttack3_1.fillAmount <= 0.02)
            {
                mAttack3_1.fillAmount = 1;
                this.isCd3 = false;
                this.mCDLabel3.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Counts the 1-second shared lock down and releases it once 0.01 or less remains, ready for
    /// the next skill.
    /// </summary>
    private void CdAll()
    {
        if (this.isCdAll)
        {
            this.cdAll -= Time.deltaTime;
            if (cdAll <= 0.01)
            {
                this.isCdAll = false;
                this.cdAll = 1f;
            }
        }
    }

    private void OKToShop()
    {
        // Opens the shop with flag 5 and unpauses through CloseShop when it closes.
        ShopController.getInstance().Setflay(5);
        ShopController.getInstance().SetCloseCallBack(CloseShop);
        ShopController.getInstance().InitUI();
    }

    private void CloseShop()
    {
        IHelp.SetGamePause(false);
    }

    /// <summary>
    /// Purchase dialog callbacks that only clear the pause flag.
    /// </summary>
    private void OKToSDKBisha()
    {
        IHelp.SetGamePause(false);
    }

    private void CancelBuy()
    {
        IHelp.SetGamePause(false);
    }

    /// <summary>
    /// The heal item is blocked while its cooldown runs, when the fight is over, in hero state 500,
    /// or during "SkillMonoType200". It uses item 4001, or 10 diamonds if none are left. With fewer
    /// than 10 diamonds, the game pauses; green version 1 shows a hint and resumes, and other
    /// versions go through LHelp with CloseNotDiamondshop to unpause.
    /// </summary>
    private void mItem0Btn(GameObject go)
    {
        if (IHelp.GetFightOver())
        {
            return;
        }

        if (itemCd0)
        {
            return;
        }

        IFightModel Hero = FightManager.GetInstance().GetMainRole();
        if (Hero == null)
        {
            return;
        }

        if (Hero.state == 500)
        {
            return;
        }

        if (FightSkillManager.GetInstance().HasBehavior("SkillMonoType200"))
        {
            return;
        }

        //HP
        int item1 = ServiceManager.ServiceScene.GetMainRole().GetItemNum(4001);
        if (item1 >= 1)
        {
            ServiceManager.ServiceScene.GetMainRole().DelItem(4001, 1);
            mItem0Label.text = (item1 - 1) + string.Empty;
        }
        else
        {
            //zuan
            int diamond = ServiceManager.ServiceScene.GetMainRole().GetDiamond();

            if (diamond < 10)
            {
                IHelp.SetGamePause(true);
                if (GameConfig.GetGreenVersion() == 1)
                {
                    MsgHintController.getInstance().Hint(TextItemManager.getInstance().GetText("diamond_error"));
                    IHelp.SetGamePause(false);
                }
                else
                {
                    LHelp.GreenVersionNotDiamondCase(GameConfig.GetGreenVersion(), CloseNotDiamondshop);
                }
                return;
            }
            ServiceManager.ServiceScene.GetMainRole().AddDiamond(-10);
        }

        if (!itemCd0)
        {
            mItem0_1.fillAmount = 1;
            itemCd0 = true;
        }

        CSharpRoot.Instance.UseItem("HP", 1, 1);

        mSound.SetActive(true);
        mSound.SetActive(false);

        //20%血量 +1000
        int addhp = Mathf.FloorToInt(Hero.maxHp * 0.2f) + 1000;
        Hero.AddHp(addhp);
		
		CSharpRoot.Instance.SendEvent("event_001");
    }

    /// <summary>
    /// Called by LHelp.GreenVersionNotDiamondCase to clear the pause when its dialog closes.
    /// </summary>
    private void CloseNotDiamondshop()
    {
        IHelp.SetGamePause(false);
    }

    /// <summary>
    /// Same drain cycle as Cd1, using the 12 s heal item cooldown.
    /// </summary>
    private void CdItem0()
    {
        if (itemCd0)
        {
            mItem0_1.fillAmount -= 1f / mItem0Cold * Time.deltaTime;
            if (!this.mCDItemLabel0.gameObject.activeSelf)
                this.mCDItemLabel0.gameObject.SetActive(true);
            float currenttime = this.mItem0_1.fillAmount * this.mItem0Cold;
            mCDItemLabel0.text = IHelp.GetFloatDot(currenttime, 1);

            if (this.mItem0_1.fillAmount <= 0.02)
            {
                mItem0_1.fillAmount = 1;
                this.itemCd0 = false;
                this.mCDItemLabel0.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// heroup exocallback
    /// </summary>
    private void HeroStarExoCallBack()
    {
        // Maps the current quality to the next star-up product: 3 gives "Hero_Evo4", 4 gives
        // "Hero_Evo5", and 5 gives "Hero_Evo6". Any other quality passes an empty id to Pay. The
        // purchase finishes in OnPayCallBack.
        int _id = FightManager.GetInstance().GetMainRole().id;
        NpcObject npc = ServiceManager.ServiceScene.GetMainRole().GetNpcById(_id);
        HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(npc.npcId);
        string _pay=string.Empty;
        if (heroData.quality == 3)
            _pay = "Hero_Evo4";
        else if (heroData.quality == 4)
            _pay = "Hero_Evo5";
        else if(heroData.quality == 5)
            _pay = "Hero_Evo6";

        DXIGame.Pay(_pay,UIPath);
    }

    /// <summary>
    /// The rage button uses the full bar for a speed buff. When rage is below max, a try hero
    /// returns silently. Otherwise versions 0 and 2 can pause and open the star-up dialog, and
    /// version 1 only hints, in each case only while the npc is not at max star.
    /// </summary>
    private void mItem1Btn(GameObject go)
    {
        if (IHelp.GetFightOver())
        {
            return;
        }

        if (itemCd1)
        {
            return;
        }

        IFightModel Hero = FightManager.GetInstance().GetMainRole();
        if (Hero == null)
        {
            return;
        }

        if (Hero.mController.GetState() == 102)
        {
            return;
        }

        if (Hero.state == 500)
        {
            return;
        }
        if (FightSkillManager.GetInstance().HasBehavior("SkillMonoType200"))
        {
            return;
        }

        if (mCurrentMp < mMaxMp)
        {
            if (FightManager.GetInstance().GetTryHeroId() != 0)
                return;

            //怒气未满，提示升级
            int _id = FightManager.GetInstance().GetMainRole().id;
            NpcObject npc = ServiceManager.ServiceScene.GetMainRole().GetNpcById(_id);
            switch (GameConfig.GetGreenVersion())
            {
                case 0:
                    if (GameConfig.GetHeroFightStar() == 1 && !npc.isStarMax())
                    {
                        IHelp.SetGamePause(true);
                        UpStarController.getInstance().SetNpcdata(1, npc, HeroStarExoCallBack);
                        UpStarController.getInstance().InitUI();
                        MsgHintController.getInstance().Hint(TextItemManager.getInstance().GetText("upstaterror"));
                    }
                    break;
                case 1:
                    if (!npc.isStarMax())
                    {
                        MsgHintController.getInstance().Hint(TextItemManager.getInstance().GetText("upstaterror"));
                    }
                    break;
                case 2:
                    if (GameConfig.GetHeroFightStar() == 1 && !npc.isStarMax())
                    {
                        IHelp.SetGamePause(true);
                        UpStarController.getInstance().SetNpcdata(1, npc, HeroStarExoCallBack);
                        UpStarController.getInstance().InitUI();
                        MsgHintController.getInstance().Hint(TextItemManager.getInstance().GetText("upstaterror"));
                    }
                    break;
            }
            return;
        }
        else
        {
            this.PlayNu();
        }
    }

    private void PlayNu()
    {
        // Starts the 12 s item cooldown and picks the buff from the model name: 2001, 2002, or
        // 2003 for anything else. The buff lasts max / drain rate seconds, for example 600 / 30 =
        // 20 s.
        IFightModel Hero = FightManager.GetInstance().GetMainRole();		
		
        if (!itemCd1)
        {
            mItem1_1.fillAmount = 1;
            itemCd1 = true;
        }

        FightSoundManager.Instance.PlaySound("force/sound/jiasu");
		
		#region add buff
		int buffid = 0;
        if (mMainModelName.Contains("3000001") || mMainModelName.Contains("3000008"))
        {
            buffid = 2001;
        }
        else if (mMainModelName.Contains("3000002"))
        {
            buffid = 2002;
        }
        else
        { 
            buffid = 2003;
        }

        float time = mMaxMp / mMpDelPersecond;
        IBuffBase buff = IBuffBase.CreateBuff(buffid, 0, Hero, Hero.mModel.transform.position);
        (buff as BuffAddSpeed).SetContinueTime(time);
		#endregion


        // Switches the rage bar to draining and shows the per-skill rage markers. ChangeMpSprite
        // turns them off again when rage reaches zero.
        mMpChange = mMpDel;
        mNu.gameObject.SetActive(false);
        mNu0.gameObject.SetActive(true);
        mNu2.gameObject.SetActive(true);
        mNu4.gameObject.SetActive(true);

        CSharpRoot.Instance.SendEvent("event_037");
    }

    /// <summary>
    /// Same drain cycle as Cd1, using the 12 s rage item cooldown.
    /// </summary>
    private void CdItem1()
    {
        if (itemCd1)
        {
            mItem1_1.fillAmount -= 1f / mItem1Cold * Time.deltaTime;
            if (!this.mCDItemLabel1.gameObject.activeSelf)
                this.mCDItemLabel1.gameObject.SetActive(true);
            float currenttime = this.mItem1_1.fillAmount * this.mItem1Cold;
            mCDItemLabel1.text = IHelp.GetFloatDot(currenttime, 1);

            if (this.mItem1_1.fillAmount <= 0.02)
            {
                mItem1_1.fillAmount = 1;
                this.itemCd1 = false;
                this.mCDItemLabel1.gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Leaves the fight by loading the "Main" scene.
    /// </summary>
    private void mStopBtn(GameObject go)
    {
        SwitchLevel.LoadLevel("Main");
    }

}
