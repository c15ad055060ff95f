/*
 * Runs a two-page detail screen for heroes and for babies. Init finds fixed child paths under the
 * screen's transform, opens the page and sub-panel stored on HeroDetailController, and builds each
 * page's list items the first time that page is shown. Selecting an item sets mPreRoleItem or
 * mPreBabyItem, and most panel fillers and every purchase and upgrade handler read that shared
 * selection. Upgrades spend currency through CostUpData, record levels on HeroDetailController and
 * run gift checks through CheckLevelGift. They then play a timed three-step effect guarded by
 * isLevel. Paid actions return through the pay-callback event, filtered by UIPath, and Destroy
 * removes listeners before releasing the item lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Screen class driven by UITop: OnInit is the entry point that builds everything, UIFresh takes
/// refresh codes from outside, and Destroy tears it down. Nearly every handler assumes Init has
/// completed and a hero or baby item is selected.
/// </summary>
public class UIHeroDetail : UITop
{
    //btn
    private GameObject mPropBtn;
    private GameObject mEquipBtn;
    private GameObject mSkillBtn;

    //right panel
    private Transform mHeroInfoPanel;
    /// <summary>
    /// Right-hand containers for the two pages. ClickRoleEvent and ClickBabyEvent show exactly one
    /// of them, and Init moves both to the same position when the entry type is 2.
    /// </summary>
    private Transform mBabyInfoPanel;

    //left 
    private UIScrollBar mScrollBar;
    /// <summary>
    /// Reset to 0 whenever the page changes or the baby list is reordered, so the list is shown
    /// from its first row.
    /// </summary>
    private UIPanel mScrollView;

    //fight
    private GameObject mFightBtn;
    //Baby
    #region baby var
    private GameObject mBabyComposeBtn;
    /// <summary>
    /// The buy and compose buttons sit under proppanel/lock and the level-up buttons under unlock;
    /// the two effects are switched on and off by the BabyLevelUpCallBack chain.
    /// </summary>
    private GameObject mBabyBuyBtn;
    private GameObject mBabyUpBtn;
    private GameObject mBabyUpBtn2;
    private GameObject mBabyUpEffect;
    private GameObject mBabyUpEffect2;
    #endregion
    //prop

    private Transform mPropPanel;
    /// <summary>
    /// Role upgrade, evolve and buy buttons under proppanel; the two effects belong to the
    /// LevelUpCallBack and HeroExpEffect chains.
    /// </summary>
    private GameObject mRoleUpBtn;
    private GameObject mRoleUpBtn2;
    private GameObject mRoleEvoBtn;
    private GameObject mRoleBuyBtn;
    private GameObject mRoleUpEffect;
    private GameObject mRoleUpEffect2;

    //Equip 

    private Transform mEquipPanel;
    /// <summary>
    /// mEquipUp itself is not clicked: its "bg" child gets the click listener, while its cost/pic
    /// and cost/num children show the next upgrade price.
    /// </summary>
    private GameObject mEquipUp;
    private GameObject mEquipUp2;
    private GameObject mEquipUpEffect;

    //skill
 
    private Transform mSkillPanel;
    /// <summary>
    /// Shown while the car skill level is 0, 1 or 2 and hidden at 3, as decided in SetSkillPanel.
    /// </summary>
    private GameObject mSkillBuyBtn;
    /// <summary>
    /// Its sorting order is raised above the screen so the skill-unlock popup draws over the
    /// panels.
    /// </summary>
    private UIPanel mSkillGetPanel;
    /// <summary>
    /// Popup shown for one second when the selected hero reaches level 5.
    /// </summary>
    private GameObject mSkillGet;
    private GameObject mSkill2Click;
    private GameObject mSkinBtn;

    //Formation
    private Transform mFormationTrans;

    //chose button
    private GameObject mChoseRoleBtn;
    /// <summary>
    /// Page selector buttons; SetBtnActive gives the current page's button its active look and the
    /// other its inactive look.
    /// </summary>
    private GameObject mChoseBabyRtn;

    //Hero list
    private Transform mHerosTrans;
    /// <summary>
    /// Parents for the two lists; each holds one "item" child that InitRoleList and InitBabyList
    /// pass along as the template.
    /// </summary>
    private Transform mBabyTrans;
    private GameObject mHeroItem;
    private GameObject mBabyItem;

    //bool
    private bool mRoleInited = false;
    /// <summary>
    /// Each list is built only once per screen instance, on the first visit to its page.
    /// </summary>
    private bool mBabyInited = false;

    /// <summary>
    /// Both maps are keyed by NpcObject.index. The change-event callbacks look items up with the
    /// int they receive, so that argument must be one of these keys.
    /// </summary>
    Dictionary<int, RoleItem> mRoleList;
    Dictionary<int, BabyItem> mBabyList;

    //page
    private int mPage;

    /// <summary>
    /// Sub-panel to open for the first hero selected: 2 opens equip, 3 opens skill, anything else
    /// stays on prop. SetRoleData resets it to 1 after use, so later selections open the prop tab.
    /// </summary>
    private int mPanelIndex;

    //fightpowerlabel;
    UILabel mFightPowerLabel;

    /// <summary>
    /// Currently selected items, null until the page's first selection. mPage (1 hero, 2 baby, 0
    /// before either page is shown) decides which of them the formation and pay handlers use.
    /// </summary>
    RoleItem mPreRoleItem;
    BabyItem mPreBabyItem;
    /// <summary>
    /// Weapon of the hero last shown by SetWeaponPanel; the equip upgrade handlers and the
    /// Equip_Max payment act on it.
    /// </summary>
    ItemObject mPreWeapon;

    //warning 
    private GameObject mHeroPanel;

    /// <summary>
    /// Name of the active tab button. It starts null, so the first ClickPanelBtn call always runs
    /// and its switch matches no case.
    /// </summary>
    private string btntag;

    /// <summary>
    /// Maps tab button names to the panels they show; filled in Init.
    /// </summary>
    private Dictionary<string, Transform> mTransContain;

    /// <summary>
    /// Written by ClickRoleBuyEvent and read by costMoneyGet and ConfirmAdd, so both rely on a buy
    /// click having happened on this screen instance. SetPropPanel and ClickBabyBuyEvent use local
    /// variables of the same name instead.
    /// </summary>
    private PosRoleData posdata;

    /// <summary>
    /// True while an upgrade effect sequence is running; the up-click handlers return early so
    /// sequences cannot overlap, and the third step of each chain clears it.
    /// </summary>
    private bool isLevel;

    /// <summary>
    /// Whether the max-upgrade offer was already shown on this screen instance. Once set, ordinary
    /// up clicks level directly instead of opening the offer.
    /// </summary>
    private bool mShowRoleFirst;
    private bool mShowBabyFirst;
    private bool mShowEpuipFirst;

    //debug
    private bool isdebug = true;

    /// <summary>
    /// All setup happens in Init, reached through OnInit.
    /// </summary>
    public UIHeroDetail()
	{

	}

	/// <summary>
	/// Runs the base initialisation before Init, so values such as UISortOrder and UIDepth are
	/// available when Init reads them.
	/// </summary>
	public override void OnInit()
    {
        base.OnInit();
        Init();
    }

    /// <summary>
    /// Finds widgets by fixed paths, so the prefab's hierarchy must match. A missing path makes the
    /// .gameObject or GetComponent access that follows it throw.
    /// </summary>
    private void Init()
    {
        //btn
        mPropBtn = transform.FindChild("content/RC/heoinfopanel/btns/btn_prop").gameObject;
        mEquipBtn = transform.FindChild("content/RC/heoinfopanel/btns/btn_equip").gameObject;
        mSkillBtn = transform.FindChild("content/RC/heoinfopanel/btns/btn_skill").gameObject;
        mSkinBtn = transform.FindChild("content/RC/heoinfopanel/btns/btn_skin").gameObject;
        mHeroPanel = transform.FindChild("content/CC/content/hero").gameObject;
        //left
        mScrollView = transform.FindChild("content/LC/content/rolelist/scrollview").GetComponent<UIPanel>();
        // The list's panel is sorted and drawn one step above the screen so its clipped contents
        // render over the screen's own widgets.
        mScrollView.sortingOrder = UISortOrder + 1;
        mScrollView.depth = UIDepth+ 1;

        //right
        mHeroInfoPanel = transform.FindChild("content/RC/heoinfopanel");

        //Hero Prop
        mBabyInfoPanel = transform.FindChild("content/RC/babypanel");

        // Baby buttons are resolved from mBabyInfoPanel, so their paths are relative to
        // content/RC/babypanel.
        mBabyBuyBtn = mBabyInfoPanel.FindChild("proppanel/lock/btn").gameObject;
        mBabyComposeBtn = mBabyInfoPanel.FindChild("proppanel/lock/btn2").gameObject;
        mBabyUpBtn =  mBabyInfoPanel.FindChild("proppanel/unlock/level/unfinal/btn").gameObject;
        mBabyUpBtn2 = mBabyInfoPanel.FindChild("proppanel/unlock/level/unfinal/btn2").gameObject;
        mBabyUpEffect =  mBabyInfoPanel.FindChild("proppanel/effect").gameObject;
        mBabyUpEffect2 = mBabyInfoPanel.FindChild("proppanel/effect2").gameObject;
   
        //skill getpannel
        mSkillGetPanel = transform.FindChild("content/RC/heoinfopanel/skillunlock").GetComponent<UIPanel>();
        // The skill popup's panel is raised above the screen, like the list's scroll view.
        mSkillGetPanel.sortingOrder = UISortOrder + 1;
        mSkillGet = mSkillGetPanel.transform.FindChild("skill").gameObject;


        //Hero prop
        mPropPanel = transform.FindChild("content/RC/heoinfopanel/proppanel");

        // Hero prop widgets are resolved from mPropPanel; lock and unlock are two alternative
        // subtrees that SetPropPanel toggles.
        mRoleUpEffect = mPropPanel.FindChild("effect").gameObject;
        mRoleUpEffect2 = mPropPanel.FindChild("effect2").gameObject;

        mRoleUpBtn = mPropPanel.FindChild("unlock/level/unfinal/btn").gameObject;
        mRoleUpBtn2 = mPropPanel.FindChild("unlock/level/unfinal/btn2").gameObject;
        mRoleEvoBtn = mPropPanel.FindChild("unlock/evo/unfinal/btn").gameObject;
        mRoleBuyBtn = mPropPanel.FindChild("lock/btn").gameObject;

        //hero equip

        mEquipPanel = transform.FindChild("content/RC/heoinfopanel/equippanel");

        // Both equip buttons live under "unfinal", which SetWeaponPanel hides once the weapon
        // reaches its final level.
        mEquipUp = mEquipPanel.FindChild("unfinal/btn").gameObject;
        mEquipUp2 = mEquipPanel.FindChild("unfinal/btn2").gameObject;
        mEquipUpEffect = mEquipPanel.FindChild("effect").gameObject;

        mScrollBar = transform.FindChild("content/LC/content/rolelist/bar").GetComponent<UIScrollBar>();
  
        //hero skill
        mSkillPanel = transform.FindChild("content/RC/heoinfopanel/skillpanel");
        // The skill-2 icon doubles as a button (ClickSkill2Click).
        mSkill2Click = mSkillPanel.transform.FindChild("skill02/icon/pic").gameObject;
        mSkillBuyBtn = mSkillPanel.FindChild("skill03/btn").gameObject;


        //hero fightpower
        mFightPowerLabel = transform.FindChild("content/CC/content/fightpower/Label").GetComponent<UILabel>();

        // The list items are created under these parents by RoleItem.CreatItem and
        // BabyItem.CreatItem.
        mHerosTrans = transform.FindChild("content/LC/content/rolelist/scrollview/heroparent");

        mBabyTrans = transform.FindChild("content/LC/content/rolelist/scrollview/babyparent");

        mHeroItem = mHerosTrans.FindChild("item").gameObject;

        mBabyItem = mBabyTrans.FindChild("item").gameObject;

        //Formation
        mFormationTrans = transform.FindChild("content/CC/content/btn_formation");

        mChoseRoleBtn = transform.FindChild("content/CB/btn_role").gameObject;
        mChoseBabyRtn = transform.FindChild("content/CB/btn_baby").gameObject;

        mFightBtn =  transform.FindChild("content/RB/item_fight").gameObject;
        // The centre hero area is always activated; its drag rotates the model through
        // OnRotateEvent.
        mHeroPanel.SetActive(true);
        // Entry type 1 hides the fight button. Type 2 shows it and shifts both right panels to the
        // same offset. Any other value leaves the prefab layout as it is.
        int typein = HeroDetailController.getInstance().GetTypeIn();
        if(typein == 1)
        {
            mFightBtn.SetActive(false);
        }
        else if(typein == 2)
        {
            mFightBtn.SetActive(true);
            mHeroInfoPanel.localPosition = new Vector3(-197f, 28f, 0);
            mBabyInfoPanel.localPosition = new Vector3(-197f, 28f, 0);
        }
        // Created before the page is selected below, because the first page click fills them
        // through InitRoleList or InitBabyList.
        mRoleList = new Dictionary<int, RoleItem>();
        mBabyList = new Dictionary<int, BabyItem>();

        // Lets ClickPanelBtn turn a clicked tab into the panel it shows.
        mTransContain = new Dictionary<string, Transform>();
        mTransContain[mPropBtn.name] = mPropPanel;
        mTransContain[mEquipBtn.name] = mEquipPanel;
        mTransContain[mSkillBtn.name] = mSkillPanel;

        // Page 1 opens the hero page and any other value opens the baby page. mPanelIndex is read
        // first because ClickRoleEvent leads to SetRoleData, which consumes it.
        int page = HeroDetailController.getInstance().GetPage();
        mPanelIndex = HeroDetailController.getInstance().GetIndex();
        if (page == 1)
        {
            ClickRoleEvent(null);
        }
        else
        {
            ClickBabyEvent(null);
        }
        // Restores the rotation of the main-city role model before this screen's drag handler
        // starts rotating it.
        MainCityController.getInstance().ResumeRoleRote();
        // Listeners are attached last, after the lists and selection exist that the callbacks
        // index into.
        RisEventListener();
    }
    /// <summary>
    /// Refresh hook called from outside with a boxed int; a non-int argument makes the cast throw.
    /// </summary>
    public override void UIFresh(object args)
    {
        int mode = (int)args;
        // Code 101 refreshes a baby unlocked elsewhere: the selected item is unlocked, its
        // formation state and panel are redrawn, the list is reordered and scrolled to the top.
        // mPreBabyItem must already be set.
        if(mode == 101)
        {
            mPreBabyItem.UnLock();
            CheckFormation(mPreBabyItem.npcdata);
            SetBabyPropPanel(mPreBabyItem.npcdata);
            ReSortBabyList();
            this.mScrollBar.value = 0f;
        }
        else if(mode == 102)
        {

        }
    }
    /// <summary>
    /// Builds one RoleItem per hero from config. Its row comes from the hero's index, not from its
    /// position in the list: index 3 gives y = -390.
    /// </summary>
    private void InitRoleList()
    {
        List<NpcObject> hero = ConfigManager.Instance.HeroConfigClass.GetAllHeroId();
        for (int index = 0; index < hero.Count; index++)
        {
            int heroid = hero[index].index;
            float item_height = -130;
            DragItemData item = new DragItemData();
            // Rows are 130 units apart, growing downward.
            item.position = new Vector3(0, item_height * heroid, 0);
            item.scale = Vector3.one;
            item.parent = mHerosTrans;
            item.root = mHeroItem;
            item.index = heroid;
            // The config object is handed to the item; the map key is the same index used for the
            // row.
            RoleItem role = RoleItem.CreatItem(hero[index], (int)heroid, item);
            mRoleList[heroid] = role;
        }
        mRoleInited = true;
    }
    /// <summary>
    /// Moves the existing baby items into the order SoftBabyList computes, without creating items.
    /// Every id it returns must already be in mBabyList, so InitBabyList must have run.
    /// </summary>
    private void ReSortBabyList()
    {
        float begintime = Time.realtimeSinceStartup;
        List<NpcObject> hero = new List<NpcObject>();
        // Starts from an empty list, so both insertion counters in SoftBabyList begin at 0.
        hero = SoftBabyList(hero, ConfigManager.Instance.HeroConfigClass.GetAllBabyId());
         begintime = Time.realtimeSinceStartup;
        float item_height = -130;
        for (int index = 0; index < hero.Count; index++)
        {
            int heroid = hero[index].index;
            BabyItem role = mBabyList[heroid];
            var item = role.GetDragItemData();
            // The row follows the sorted position: the third entry (index 2) goes to y = -260. The
            // new position is written to the item's data and its root transform.
            item.position = new Vector3(0, item_height * (int)(index), 0);
            role.root.transform.localPosition = item.position;
        }
    }
    /// <summary>
    /// Builds baby items in SoftBabyList order, rows 130 units apart, and marks the list built.
    /// </summary>
    private void InitBabyList()
    {
        List<NpcObject> hero = new List<NpcObject>();
        hero = SoftBabyList(hero, ConfigManager.Instance.HeroConfigClass.GetAllBabyId());
        float item_height = -130;
        for (int index = 0; index < hero.Count; index++)
        {
            int heroid = hero[index].index;
            DragItemData item = new DragItemData();
            item.position = new Vector3(0, item_height * (int)(index), 0);
            item.scale = Vector3.one;
            item.parent = mBabyTrans;
            item.root = mBabyItem;
            item.index = heroid;
            BabyItem role = BabyItem.CreatItem(hero[index], heroid, item);
            mBabyList[heroid] = role;
        }
        // Puts the "btm" marker on the last row: with 5 babies it sits at y = -520. With no babies
        // it lands at y = 130.
        mBabyTrans.FindChild("btm").localPosition = new Vector3(0, (hero.Count-1) * item_height, 0);
        mBabyInited = true;
    }
    /// <summary>
    /// Orders babies into three blocks: unlocked first, then locked ones the player has enough
    /// pieces to compose, then the rest. Inside each block the order of LHelp.mFastHeroCountSort is
    /// kept, except that unlocked babies with isFormation 4 are put at the very front. Example with
    /// sorted [A unlocked, B locked and affordable, C unlocked with isFormation 4, D locked and not
    /// affordable]: A goes to 0, B to 1, C to 0, and D is appended, giving [C, A, B, D].
    /// </summary>
    private List<NpcObject> SoftBabyList(List<NpcObject> addlist,List<NpcObject> countlist)
    {
        List<NpcObject> copylist = LHelp.mFastHeroCountSort(countlist);
        // unlockcount is the end of the unlocked block and cancount the end of the composable
        // block. Both start at the current list length, so any existing entries stay in front.
        int unlockcount = addlist.Count;
        int cancount = addlist.Count;
        for (int index = 0; index < copylist.Count; index++)
        {
            bool islock = copylist[index].isLock;
            if (!islock)
            {
                if (copylist[index].isFormation == 4)
                {
                    addlist.Insert(0, copylist[index]);
                }
                else
                {
                    addlist.Insert(unlockcount, copylist[index]);
                }
                // An unlocked insert pushes the composable block down by one, so both counters
                // advance.
                unlockcount++;
                cancount++;
            }
            else
            {
                // A locked baby counts as composable when the player holds at least FreeCost items
                // of FreeType, the same test ClickBabyComposeEvent uses.
                PosBabyData data = ConfigManager.Instance.HeroConfigClass.GetBabyPosDataByIndex(copylist[index].index);
                int count = ServiceManager.ServiceScene.GetMainRole().GetItemNum(data.FreeType);
                int cost = data.FreeCost;
                if (cost <= count)
                {
                    // Only cancount advances, so later unlocked babies are still inserted ahead of
                    // this block.
                    addlist.Insert(cancount, copylist[index]);
                    cancount++;
                }
                else
                {
                    addlist.Add(copylist[index]);
                }
            }
        }
        return addlist;
    }
    /// <summary>
    /// Selects the hero currently in formation. Its index must be a key of mRoleList, or the lookup
    /// throws.
    /// </summary>
    private void ChoseFormationRole()
    {
        NpcObject npcdata = ServiceManager.ServiceScene.GetMainRole().GetFormationRole();
        if (mPreRoleItem != null)
        {
            // The previous selection is cleared first so only one item shows as chosen.
            mPreRoleItem.SetDisChose();
        }
        // The panels are filled, the item is marked chosen and the formation button is updated.
        // Then the main city shows this hero's model.
        mPreRoleItem = mRoleList[npcdata.index];
        SetRoleData(mPreRoleItem);
        mPreRoleItem.SetChose();
        CheckFormation(mPreRoleItem.npcdata);
        MainCityController.getInstance().ShowModelByNpcData(mPreRoleItem.npcdata);
    }
    /// <summary>
    /// Fills the hero page for an item. The prop tab is activated first; a pending mPanelIndex of 2
    /// or 3 then switches to equip or skill once and is reset to 1.
    /// </summary>
    private void SetRoleData(RoleItem item)
    {
        NpcObject npcdata = item.npcdata;
        ClickPanelBtn(mPropBtn);
        if (mPanelIndex == 2)
        {
            mPanelIndex = 1;
            ClickPanelBtn(mEquipBtn);
        }
        else if (mPanelIndex == 3)
        {
            mPanelIndex = 1;
            ClickPanelBtn(mSkillBtn);
        }
        SetPropPanel(npcdata);
        // Locked heroes get only the prop tab. Weapon and skill panels are filled only for
        // unlocked heroes, since SetWeaponPanel needs an owned weapon.
        if (item.npcdata.isLock)
        {
            mEquipBtn.SetActive(false);
            mSkillBtn.SetActive(false);
            mSkinBtn.SetActive(false);
        }
        else
        {
            mEquipBtn.SetActive(true);
            mSkillBtn.SetActive(true);
            mSkinBtn.SetActive(true);
            SetWeaponPanel(npcdata);
            SetSkillPanel(npcdata);
        }
        CheckFormation(npcdata);
    }
    /// <summary>
    /// Fills the hero prop tab: name, four stats with bars, fight power, the optional buff line,
    /// and either the lock (buy) or the unlock (level and evolve) subtree.
    /// </summary>
    private void SetPropPanel(NpcObject npcdata)
    {
        HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(npcdata.npcId);

        Transform lockpanel = mPropPanel.FindChild("lock");
        Transform unlockpanel = mPropPanel.FindChild("unlock");
        UILabel buff = mPropPanel.FindChild("buff").GetComponent<UILabel>();

        UILabel attacknum = mPropPanel.FindChild("props/attack/num").GetComponent<UILabel>();
        UILabel hitnum = mPropPanel.FindChild("props/hp/num").GetComponent<UILabel>();
        UILabel crltnum = mPropPanel.FindChild("props/crlt/num").GetComponent<UILabel>();
        UILabel defnum = mPropPanel.FindChild("props/def/num").GetComponent<UILabel>();

        UISprite attack = mPropPanel.FindChild("props/attack/bar").GetComponent<UISprite>();
        UISprite hp = mPropPanel.FindChild("props/hp/bar").GetComponent<UISprite>();
        UISprite crlt = mPropPanel.FindChild("props/crlt/bar").GetComponent<UISprite>();
        UISprite def = mPropPanel.FindChild("props/def/bar").GetComponent<UISprite>();

        UILabel namel = mPropPanel.FindChild("name/label").GetComponent<UILabel>();

        // Display data comes from the config entry for npcId; the stats come from the NpcObject
        // itself.
        namel.text = herodata.name;

        int attackpoint = npcdata.GetNpcAttack();
        int hppoint = npcdata.GetNpcHp();
        int crltpoint = npcdata.GetNpcCirt();
        int defpoint =npcdata.GetNpcDef();

        attacknum.text = attackpoint.ToString();
        hitnum.text = hppoint.ToString();
        // Crit and defence are shown through text-table format strings; attack and HP are shown as
        // plain numbers.
        string content = TextItemManager.getInstance().GetText("herodetail_cirt");
        crltnum.text = string.Format(content, crltpoint);

        content = TextItemManager.getInstance().GetText("herodetail_def");
        defnum.text = string.Format(content, defpoint);
        // LHelp.SetPorpBarByNumber sizes each bar within a 186-unit width; the third argument
        // differs per stat.
        LHelp.SetPorpBarByNumber(attack, attackpoint,2,186);
        LHelp.SetPorpBarByNumber(hp, hppoint, 1, 186);
        LHelp.SetPorpBarByNumber(crlt, crltpoint,4,186);
        LHelp.SetPorpBarByNumber(def, defpoint,4, 186);

        // The shared fight-power label is also written by SetBabyPropData, so it shows whichever
        // page was filled last.
        mFightPowerLabel.text = npcdata.GetNpcFightPower().ToString();

        //redbuff
        int bufftype = herodata.bufftype;
        int buffnum = herodata.buffnum;


        // Buff type 1 and 2 choose a format string; any other type hides the buff label, otherwise
        // buffnum is formatted into it.
        if(bufftype == 1)
        {
            content = TextItemManager.getInstance().GetText("herodata_buffattack");
        }
        else if(bufftype == 2)
        {
            content = TextItemManager.getInstance().GetText("herodata_buffhp");
        }
        else
        {
            content = string.Empty;
        }
        if(content == string.Empty)
        {
            buff.gameObject.SetActive(false);
        }
        else
        {
            buff.gameObject.SetActive(true);
            buff.text = string.Format(content, buffnum); 
        }


        // Position data is looked up from the selected item's Index, not from the argument, so
        // callers pass the selected hero's data.
        PosRoleData posdata = ConfigManager.Instance.HeroConfigClass.GetPosDataByIndex(mPreRoleItem.Index);

        // Locked heroes show the description and purchase price; unlocked heroes show level-up and
        // evolution.
        if (npcdata.isLock)
        {
            lockpanel.gameObject.SetActive(true);
            unlockpanel.gameObject.SetActive(false);
            UILabel desc = lockpanel.FindChild("desc").GetComponent<UILabel>();
            Transform costgold = lockpanel.FindChild("costyuan");
            Transform costdiamond = lockpanel.FindChild("costdiamond");
            desc.text = herodata.desc;
            //buy prediction
            if (posdata.CostType == 1)
            {
                // CostType 1 shows the costyuan price through costmoney_format and CostType 2
                // shows the diamond count. Other types leave both price objects as they were.
                costgold.gameObject.SetActive(true);
                costdiamond.gameObject.SetActive(false);
                content = TextItemManager.getInstance().GetText("costmoney_format");
                costgold.transform.FindChild("num").GetComponent<UILabel>().text = string.Format(content,posdata.CostNum);
            }
            else if(posdata.CostType == 2)
            {
                costgold.gameObject.SetActive(false);
                costdiamond.gameObject.SetActive(true);
                costdiamond.transform.FindChild("num").GetComponent<UILabel>().text = posdata.CostNum.ToString();
            }
            // When GetWhite is not 1, both prices are hidden and the buy button's label is
            // replaced.
            if(GameConfig.GetWhite() != 1)
            {
                costgold.gameObject.SetActive(false);
                costdiamond.gameObject.SetActive(false);
                mRoleBuyBtn.transform.FindChild("bg/label").GetComponent<UILabel>().text = TextItemManager.getInstance().GetText("buy_format1");
            }
        }
        else
        {
            lockpanel.gameObject.SetActive(false);
            unlockpanel.gameObject.SetActive(true);

            //level
            Transform levelup = unlockpanel.FindChild("level/unfinal");
            // level/final and evo/final are the maxed-out views that replace the upgrade controls.
            Transform levelfinal = unlockpanel.FindChild("level/final");

            Transform evoup = unlockpanel.FindChild("evo/unfinal");
            Transform evoFinal = unlockpanel.FindChild("evo/final");
            // Below levelmax, the price of the next level comes from upgrade table 1 at the
            // current level, which CheckCost also charges. OldLevel and Maxlevel are stored for
            // the gift range used after a Hero_Max payment.
            if (npcdata.level < herodata.levelmax)
            {
                levelup.gameObject.SetActive(true);
                levelfinal.gameObject.SetActive(false);
                UILabel levelcount = levelup.FindChild("num").GetComponent<UILabel>();
                content = TextItemManager.getInstance().GetText("levelformal1");
                UISprite cost = levelup.FindChild("cost/pic").GetComponent<UISprite>();
                UILabel costlabel = levelup.FindChild("cost/num").GetComponent<UILabel>();
                UpGradeData levelcost = ConfigManager.Instance.GameConfigClass.GetUpdateCost(1, npcdata.level);
                // Cost type 1 shows the gold icon and 2 the diamond icon; any other type keeps the
                // previous sprite.
                if(levelcost.type ==1)
                {
                    cost.spriteName = "icon_gold";
                }
                else if(levelcost.type ==2)
                {
                    cost.spriteName = "icon_diamond";
                }
                costlabel.text = levelcost.num.ToString();
                levelcount.text = string.Format(content, npcdata.level);
                HeroDetailController.getInstance().OldLevel = npcdata.level;
                HeroDetailController.getInstance().Maxlevel = herodata.levelmax;
            }
            else
            {
                levelup.gameObject.SetActive(false);
                levelfinal.gameObject.SetActive(true);
            }
            //evo
            if (herodata.id != posdata.GetMaxHeroId())
            {
                // Not yet the last form in the position's chain: current stars and the next form's
                // stars are shown side by side.
                evoup.gameObject.SetActive(true);
                evoFinal.gameObject.SetActive(false);

                Transform star1 = unlockpanel.FindChild("evo/unfinal/star1");
                Transform star2 = unlockpanel.FindChild("evo/unfinal/star2");
                // The next form's hero id is the next entry of mIndexNpcId after this hero's
                // evolutionindex; its quality gives its star count.
                int heroid = posdata.mIndexNpcId[herodata.evolutionindex + 1];
                int star = ConfigManager.Instance.HeroConfigClass.GetHeroData(heroid).quality;
                LHelp.SetStarNumber(herodata.quality, star1, "pic_star", "pic_star2");
                LHelp.SetStarNumber(star, star2, "pic_star", "pic_star2");
            }
            else
            {
                evoup.gameObject.SetActive(false);
                evoFinal.gameObject.SetActive(true);

                Transform fstar = evoFinal.FindChild("star");
                Transform fstar2 = evoFinal.FindChild("star/5");
                // Quality 6 shows the extra star "star/5" and moves the row to x = 1; other
                // qualities hide it and use x = 17.
                if(herodata.quality != 6)
                {
                    fstar.localPosition = new Vector2(17, fstar.localPosition.y);
                    fstar2.gameObject.SetActive(false);
                }
                else 
                {
                    fstar.localPosition = new Vector2(1, fstar.localPosition.y);
                    fstar2.gameObject.SetActive(true);
                }
            }

        }
    }

    /// <summary>
    /// Fills the equip tab for the hero's weapon and stores that weapon in mPreWeapon. Returns at
    /// once for locked heroes, leaving mPreWeapon unchanged.
    /// </summary>
    private void SetWeaponPanel(NpcObject npcdata)
    {
        if (npcdata.isLock)
        {
            return;
        }
        HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(npcdata.npcId);
        // The weapon is fetched by the hero config's weaponid together with the NpcObject's id.
        mPreWeapon = ServiceManager.ServiceScene.GetMainRole().GetWeaonById(herodata.weaponid, npcdata.id);
        UILabel name = mEquipPanel.FindChild("name/name").GetComponent<UILabel>();
        Transform final = mEquipPanel.FindChild("final");
        Transform unfianl = mEquipPanel.FindChild("unfinal");

        EquitmentData data = ConfigManager.Instance.ItemsConfigClass.GetEquitmentData(mPreWeapon.itemid);
        name.text = data.name;

        // The weapon is final once addlevel reaches levelmax - 1: with levelmax 10, addlevel 9
        // shows the final view.
        if (mPreWeapon.addlevel >= data.levelmax - 1)
        {
            final.gameObject.SetActive(true);
            unfianl.gameObject.SetActive(false);

            AsynTexture icon = final.FindChild("weapon/icon/pic").GetComponent<AsynTexture>();
            UILabel attack = final.FindChild("weapon/attack/num").GetComponent<UILabel>();
            UILabel crit = final.FindChild("weapon/crit/num").GetComponent<UILabel>();

            UISprite attackbar = final.FindChild("weapon/attack/bar/bar").GetComponent<UISprite>();
            UISprite critbar = final.FindChild("weapon/crit/bar/bar").GetComponent<UISprite>();

            // The final view shows the attack and the config's maxeffectnum as a crit percentage,
            // with bars in a 162-unit width.
            int attackpoint = mPreWeapon.GetEquitAttack();
            int critnum = data.maxeffectnum;
            attack.text = attackpoint.ToString();
            crit.text = critnum.ToString() + "%";
            icon.SetData(data.icon, Vector3.one);
            LHelp.SetPorpBarByNumber(attackbar, attackpoint,3,162);
            LHelp.SetPorpBarByNumber(critbar, critnum, 4,162);
        }
        else
        {
            // The upgrade view compares the current level with the next. The displayed level is
            // addlevel + 1, so addlevel 0 shows level 1 against level 2.
            final.gameObject.SetActive(false);
            unfianl.gameObject.SetActive(true);

            Transform now = unfianl.FindChild("weapon");
            Transform need = unfianl.FindChild("weapon2");
            Transform buff = unfianl.FindChild("buff/label");

            UISprite cost = mEquipUp.transform.FindChild("cost/pic").GetComponent<UISprite>();
            UILabel costlabel = mEquipUp.transform.FindChild("cost/num").GetComponent<UILabel>();


            // The price is taken from upgrade table 2 at the displayed level, the same key
            // CheckWeaponCost charges.
            int addlevel = mPreWeapon.addlevel + 1;
            UpGradeData levelcost = ConfigManager.Instance.GameConfigClass.GetUpdateCost(2, addlevel);
            if (levelcost.type == 1)
            {
                cost.spriteName = "icon_gold";
            }
            else if (levelcost.type == 2)
            {
                cost.spriteName = "icon_diamond";
            }
            costlabel.text = levelcost.num.ToString();

            now.FindChild("icon/pic").GetComponent<AsynTexture>().SetData(data.icon,Vector3.one);
            need.FindChild("icon/pic").GetComponent<AsynTexture>().SetData(data.icon, Vector3.one);

            // Both icons show the same weapon; only the level, attack and bar differ.
            string content = TextItemManager.getInstance().GetText("levelformal1");
            now.FindChild("level").GetComponent<UILabel>().text = string.Format(content, addlevel);
            now.FindChild("prop/num").GetComponent<UILabel>().text = mPreWeapon.GetEquitAttack().ToString();
            UISprite bar = now.FindChild("bar/bar").GetComponent<UISprite>();
            LHelp.SetPorpBarByNumber(bar, mPreWeapon.GetEquitAttack(),3,162);

            // GetNextAttack supplies the attack for the level after the displayed one.
            need.FindChild("level").GetComponent<UILabel>().text = string.Format(content, addlevel + 1);
            need.FindChild("prop/num").GetComponent<UILabel>().text = mPreWeapon.GetNextAttack().ToString();
            UISprite bar2 = need.FindChild("bar/bar").GetComponent<UISprite>();
            LHelp.SetPorpBarByNumber(bar2, mPreWeapon.GetNextAttack(),3,162);

            // Stored for the gift range used after an Equip_Max payment. SetRoleData runs this
            // after SetPropPanel, so for unlocked heroes these values replace the ones
            // SetPropPanel stored.
            HeroDetailController.getInstance().OldLevel = mPreWeapon.addlevel;
            HeroDetailController.getInstance().Maxlevel = data.levelmax;
        }

    }

    /// <summary>
    /// Fills the three skill slots: two from the hero config and one fixed skill id that every hero
    /// shares.
    /// </summary>
    private void SetSkillPanel(NpcObject npcdata)
    {
        HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(npcdata.npcId);
        SkillData skill1 = ConfigManager.Instance.SkillConfigClass.GetSkillData(herodata.skillId1);
        SkillData skill2 = ConfigManager.Instance.SkillConfigClass.GetSkillData(herodata.skillId2);
        SkillData skill3 = ConfigManager.Instance.SkillConfigClass.GetSkillData(4006);
        AsynTexture icon1 = mSkillPanel.FindChild("skill01/icon/pic").GetComponent<AsynTexture>();
        AsynTexture icon2 = mSkillPanel.FindChild("skill02/icon/pic").GetComponent<AsynTexture>();
        AsynTexture icon3 = mSkillPanel.FindChild("skill03/icon/pic").GetComponent<AsynTexture>();
        UILabel name1 = mSkillPanel.FindChild("skill01/icon/name").GetComponent<UILabel>();
        UILabel name2 = mSkillPanel.FindChild("skill02/icon/name").GetComponent<UILabel>();
        UILabel name3 = mSkillPanel.FindChild("skill03/icon/name").GetComponent<UILabel>();
        UILabel info1 = mSkillPanel.FindChild("skill01/info").GetComponent<UILabel>();
        UILabel info2 = mSkillPanel.FindChild("skill02/info").GetComponent<UILabel>();
        UILabel info3 = mSkillPanel.FindChild("skill03/info").GetComponent<UILabel>();

        GameObject skill2lock = mSkillPanel.FindChild("skill02/lock").gameObject;
        UILabel buff3 = mSkillPanel.FindChild("skill03/count").GetComponent<UILabel>();


        icon1.SetData(skill1.icon, Vector3.one);
        icon2.SetData(skill2.icon, Vector3.one);
        icon3.SetData(skill3.icon, Vector3.one);
        name1.text = skill1.name;
        name2.text = skill2.name;
        name3.text = skill3.name;
        info1.text = skill1.desc;
        info2.text = skill2.desc;
        info3.text = skill3.desc;
        // Skill 2 is locked and its icon blacked out while the selected hero is below level 5. The
        // level is read from mPreRoleItem, not from the argument.
        if (mPreRoleItem.npcdata.level < 5)
        {
            skill2lock.SetActive(true);
            icon2.GetComponent<UITexture>().color = Color.black;
        }
        else
        {
            skill2lock.SetActive(false);
            icon2.GetComponent<UITexture>().color = Color.white;
        }
       // Car skill level 0 shows the locked text, a black icon and the buy button. Levels 1 and 2
       // show the count and keep the buy button. Level 3 hides the buy button.
       int  carlevel = ServiceManager.ServiceScene.GetMainRole().GetCarSkill();
        if (carlevel == 0)
        {
            string content = TextItemManager.getInstance().GetText("herodata_skilllock");
            buff3.text = content;
            if (!mSkillBuyBtn.activeSelf)
            {
                mSkillBuyBtn.SetActive(true);
            }
            icon3.GetComponent<UITexture>().color = Color.black;
        }
        else
        {
            icon3.GetComponent<UITexture>().color = Color.white;
            string content = TextItemManager.getInstance().GetText("herodata_skillcount");
            buff3.text = string.Format(content, carlevel);
            if (carlevel == 3)
            {
                if (mSkillBuyBtn.activeSelf)
                {
                    mSkillBuyBtn.SetActive(false);
                }
            }
            else
            {
                if (!mSkillBuyBtn.activeSelf)
                {
                    mSkillBuyBtn.SetActive(true);
                }
            }
      
        }
    }

    /// <summary>
    /// Fills the baby page for an item and updates the formation button.
    /// </summary>
    private void SetBabayData(BabyItem item)
    {
        NpcObject npcdata = item.npcdata;

        SetBabyPropPanel(npcdata);
        CheckFormation(npcdata);
    }
    /// <summary>
    /// Fills the baby skill slot. An id with no config entry is logged and the previous skill stays
    /// on screen.
    /// </summary>
    private void SetBabySkillData(int skillid)
    {
        SkillData skilldata = ConfigManager.Instance.SkillConfigClass.GetSkillData(skillid);
        if(skilldata ==null)
        {
            Debug.Log("skillid" + skillid);
        }
        if (skilldata != null)
        {
            AsynTexture icon = mBabyInfoPanel.FindChild("skill/pic").GetComponent<AsynTexture>();
            UILabel name = mBabyInfoPanel.FindChild("skill/name").GetComponent<UILabel>();
            UILabel info = mBabyInfoPanel.FindChild("skill/info").GetComponent<UILabel>();
            icon.ClearData();
            icon.SetData(skilldata.icon,Vector3.one);
            name.text = skilldata.name;
            info.text = skilldata.desc;
        }
    }
   
    /// <summary>
    /// Fills the baby prop area: stars, name, three stats and either the lock (buy or compose) or
    /// the unlock (level) subtree. Crit comes from the config value, not from the NpcObject.
    /// </summary>
    private void SetBabyPropData(NpcObject npcdata)
    {
        HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(npcdata.npcId);
        UILabel namel = mBabyInfoPanel.FindChild("name/label").GetComponent<UILabel>();

        UILabel attacknum = mBabyInfoPanel.FindChild("proppanel/props/attack/num").GetComponent<UILabel>();
        UILabel hitnum = mBabyInfoPanel.FindChild("proppanel/props/hp/num").GetComponent<UILabel>();
        UILabel crltnum = mBabyInfoPanel.FindChild("proppanel/props/crlt/num").GetComponent<UILabel>();


        UISprite attack = mBabyInfoPanel.FindChild("proppanel/props/attack/bar").GetComponent<UISprite>();
        UISprite hp = mBabyInfoPanel.FindChild("proppanel/props/hp/bar").GetComponent<UISprite>();
        UISprite crlt = mBabyInfoPanel.FindChild("proppanel/props/crlt/bar").GetComponent<UISprite>();

        Transform star = mBabyInfoPanel.FindChild("stars");
        // Stars follow the config quality, using the same star sprites as the hero evolve view.
        LHelp.SetStarNumber(herodata.quality, star, "pic_star", "pic_star2");

        namel.text = herodata.name;

        //prop
        int attackpoint = npcdata.GetNpcAttack();
        int hppoint = npcdata.GetNpcHp();

        attacknum.text = attackpoint.ToString();
        hitnum.text = hppoint.ToString();
        string content = TextItemManager.getInstance().GetText("herodetail_cirt");
        crltnum.text = string.Format(content, herodata.crit);

        // Baby bars use LHelp.SetBabyPorpBarByNumber with a 186-unit width.
        LHelp.SetBabyPorpBarByNumber(attack, attackpoint,2, 186);
        LHelp.SetBabyPorpBarByNumber(hp, hppoint,1, 186);
        LHelp.SetBabyPorpBarByNumber(crlt, herodata.crit,4, 186);

        // Shares the fight-power label with the hero page.
        mFightPowerLabel.text = npcdata.GetNpcFightPower().ToString();


        // Position data below is looked up from the selected baby's Index, so callers pass
        // mPreBabyItem's data.
        Transform lockpanel = mBabyInfoPanel.FindChild("proppanel/lock");
        Transform unlockpanel = mBabyInfoPanel.FindChild("proppanel/unlock");

        //not unlock
        if (npcdata.isLock)
        {
            lockpanel.gameObject.SetActive(true);
            unlockpanel.gameObject.SetActive(false);
            //buy prediction
            PosBabyData posdata = ConfigManager.Instance.HeroConfigClass.GetBabyPosDataByIndex(mPreBabyItem.Index);
            // Piece progress toward composing: the label shows owned and required counts.
            UILabel piecelabel = lockpanel.FindChild("piece/num").GetComponent<UILabel>();
            UISprite piecebar = lockpanel.FindChild("piece/bar").GetComponent<UISprite>();
            content = TextItemManager.getInstance().GetText("buypiece_format");
            int count = ServiceManager.ServiceScene.GetMainRole().GetItemNum(posdata.FreeType);

            piecelabel.text = string.Format(content, count, posdata.FreeCost);
            // The bar's fill is the share of pieces owned: 3 of 10 gives 0.3, a width of 66 out of
            // 220. More than enough clamps to the full 220, and none hides the bar.
            float width = ((float)count) / ((float)posdata.FreeCost);
            if (width == 0)
            {
                piecebar.gameObject.SetActive(false);
            }
            else
            {
                if (width > 1)
                {
                    width = 1;
                }
                piecebar.gameObject.SetActive(true);
                piecebar.width = (int)(width * 220);
            }
            // Compose looks enabled only when the pieces cover FreeCost, the same test
            // ClickBabyComposeEvent applies.
            if(count < posdata.FreeCost)
            {
                SetBtnActive(mBabyComposeBtn, false);
            }
            else
            {
                SetBtnActive(mBabyComposeBtn, true);
            }

            // CostType picks the buy button's look. Types 1 to 3 show a price, type 4 and types 5
            // to 7 show only text, and any other type leaves the button as it was.
            if (posdata.CostType == 1)
            {
                mBabyBuyBtn.transform.FindChild("cost1").gameObject.SetActive(true);
                mBabyBuyBtn.transform.FindChild("cost2").gameObject.SetActive(false);
                UILabel btnlabel = mBabyBuyBtn.transform.FindChild("label").GetComponent<UILabel>();
                content = TextItemManager.getInstance().GetText("costmoney_format2");
                mBabyBuyBtn.transform.FindChild("cost1/num").GetComponent<UILabel>().text = string.Format(content, posdata.CostNum);
                btnlabel.text = TextItemManager.getInstance().GetText("buy_format2");
            }
            else if (posdata.CostType == 2)
            {
                mBabyBuyBtn.transform.FindChild("cost1").gameObject.SetActive(false);
                mBabyBuyBtn.transform.FindChild("cost2").gameObject.SetActive(true);
                UILabel btnlabel = mBabyBuyBtn.transform.FindChild("label").GetComponent<UILabel>();
                UILabel costlabel2 = mBabyBuyBtn.transform.FindChild("cost2/num").GetComponent<UILabel>();
                costlabel2.text = posdata.CostNum.ToString();
                UISprite cost1 = mBabyBuyBtn.transform.FindChild("cost2/pic").GetComponent<UISprite>();
                if (cost1.spriteName != "icon_diamond")
                {
                    cost1.spriteName = "icon_diamond";
                    cost1.width = 40;
                    cost1.height = 35;
                }
                btnlabel.text = TextItemManager.getInstance().GetText("buy_format2");
            }
            else if (posdata.CostType == 3)
            {
                mBabyBuyBtn.transform.FindChild("cost1").gameObject.SetActive(false);
                mBabyBuyBtn.transform.FindChild("cost2").gameObject.SetActive(true);
                UILabel btnlabel = mBabyBuyBtn.transform.FindChild("label").GetComponent<UILabel>();
                UILabel costlabel2 = mBabyBuyBtn.transform.FindChild("cost2/num").GetComponent<UILabel>();
                // Type 3 shows a gold price in units of ten thousand with integer division: 50000
                // shows "5", and 15000 shows "1".
                string num = (posdata.CostNum / 10000).ToString();
                costlabel2.text = num + "万";
                UISprite cost1 = mBabyBuyBtn.transform.FindChild("cost2/pic").GetComponent<UISprite>();
                if (cost1.spriteName != "icon_gold")
                {
                    cost1.spriteName = "icon_gold";
                    cost1.width = 40;
                    cost1.height = 35;
                }
                btnlabel.text = TextItemManager.getInstance().GetText("buy_format2");
            }
            else if (posdata.CostType == 4)
            {
                // Types 4 to 7 hide both price rows; ClickBabyBuyEvent gives each its own action.
                mBabyBuyBtn.transform.FindChild("cost1").gameObject.SetActive(false);
                mBabyBuyBtn.transform.FindChild("cost2").gameObject.SetActive(false);
                UILabel btnlabel = mBabyBuyBtn.transform.FindChild("label").GetComponent<UILabel>();
                btnlabel.text = TextItemManager.getInstance().GetText("buybaby_format2");
            }
            else if (posdata.CostType == 5)
            {
                mBabyBuyBtn.transform.FindChild("cost1").gameObject.SetActive(false);
                mBabyBuyBtn.transform.FindChild("cost2").gameObject.SetActive(false);
                UILabel btnlabel = mBabyBuyBtn.transform.FindChild("label").GetComponent<UILabel>();
                btnlabel.text = TextItemManager.getInstance().GetText("buybaby_format1");
            }
            else if (posdata.CostType == 6 || posdata.CostType == 7)
            {
                mBabyBuyBtn.transform.FindChild("cost1").gameObject.SetActive(false);
                mBabyBuyBtn.transform.FindChild("cost2").gameObject.SetActive(false);
                UILabel btnlabel = mBabyBuyBtn.transform.FindChild("label").GetComponent<UILabel>();
                btnlabel.text = TextItemManager.getInstance().GetText("buybaby_format1");
            }
            // When GetWhite is not 1, all prices are hidden and the label is moved and replaced,
            // whatever the cost type.
            if (GameConfig.GetWhite() != 1)
            {
                mBabyBuyBtn.transform.FindChild("label").GetComponent<UILabel>().text = TextItemManager.getInstance().GetText("buy_format1");
                mBabyBuyBtn.transform.FindChild("label").transform.localPosition = new Vector3(30f, -3, 0);
                mBabyBuyBtn.transform.FindChild("cost1").gameObject.SetActive(false);
                mBabyBuyBtn.transform.FindChild("cost2").gameObject.SetActive(false);
            }

        }
        else
        {
            lockpanel.gameObject.SetActive(false);
            unlockpanel.gameObject.SetActive(true);

            //level
            Transform levelfinish = unlockpanel.FindChild("level/final");
            // The level label shows current and maximum level through levelformal3.
            Transform levelup = unlockpanel.FindChild("level/unfinal");
            UILabel levellabel = unlockpanel.FindChild("level/num").GetComponent<UILabel>();
            levellabel.text = string.Format(TextItemManager.getInstance().GetText("levelformal3"), npcdata.level, herodata.levelmax);

            // Exactly at levelmax the final view replaces the upgrade controls.
            if (npcdata.level == herodata.levelmax)
            {
                levelfinish.gameObject.SetActive(true);
                levelup.gameObject.SetActive(false);
            }
            else
            {
                levelfinish.gameObject.SetActive(false);
                levelup.gameObject.SetActive(true);
                UILabel levelcost = levelup.FindChild("cost/num").GetComponent<UILabel>();
                UpGradeData cost = ConfigManager.Instance.GameConfigClass.GetUpdateCost(4, npcdata.level);
                // The baby exp price scales with quality: quality 3 gives 0.7, so a table cost of
                // 1000 shows 700. CheckBabyCost uses the same factor when charging.
                float degree = 0.4f + 0.1f*herodata.quality;
                int count = (int)(cost.num *degree);
                int expcount = ServiceManager.ServiceScene.GetMainRole().GetBabyExp();
                string content2 = string.Empty;
                // The format string changes depending on whether the player's baby exp covers the
                // price; both receive the price and the owned amount.
                if (expcount < count)
                {
                   content2 = TextItemManager.getInstance().GetText("herodeatil_babaycost");
                }
                else
                {
                  content2 = TextItemManager.getInstance().GetText("herodeatil_babaycost2");
                }
                levelcost.text = string.Format(content2, count,expcount);
                // Stored for the gift range used after a baby max payment or SuperBabyLevelUp.
                HeroDetailController.getInstance().OldLevel = npcdata.level;
                HeroDetailController.getInstance().Maxlevel = herodata.levelmax;
            }

        }

    }
    /// <summary>
    /// Fills props and the first skill for a baby.
    /// </summary>
    private void SetBabyPropPanel(NpcObject npcdata)
    {
        HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(npcdata.npcId);
        SetBabyPropData(npcdata);
        SetBabySkillData(herodata.skillId1);
    }
    /// <summary>
    /// Selects the baby in formation, or the item keyed 0 when there is none, so mBabyList must
    /// contain that key.
    /// </summary>
    private void ChoseFormationBaby()
    {
        NpcObject npcdata = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
        int npcid = 0;
        if(npcdata != null)
        npcid = npcdata.index;
        if (mPreBabyItem != null)
        {
            mPreBabyItem.SetDisChose();
        }
        mPreBabyItem = mBabyList[npcid];
        SetBabayData(mPreBabyItem);
        // The item is marked chosen only when IsSpawn is true; its data and model are shown either
        // way.
        if (mPreBabyItem.IsSpawn())
            mPreBabyItem.SetChose();
        MainCityController.getInstance().ShowBabyByNpcData(mPreBabyItem.npcdata);
        CheckFormation(mPreBabyItem.npcdata);
    }
    /// <summary>
    /// isFormation 1 or 4 counts as in formation and shows the tag. Otherwise unlocked units get
    /// the formation button and locked ones the lock.
    /// </summary>
    private void CheckFormation(NpcObject data)
    {
        if(data.isFormation == 1 || data.isFormation == 4)
        {
            mFormationTrans.FindChild("btn").gameObject.SetActive(false);
            mFormationTrans.FindChild("tag").gameObject.SetActive(true);
            mFormationTrans.FindChild("lock").gameObject.SetActive(false);
        }
        else
        {
            if(!data.isLock)
            {
                mFormationTrans.FindChild("btn").gameObject.SetActive(true);
                mFormationTrans.FindChild("tag").gameObject.SetActive(false);
                mFormationTrans.FindChild("lock").gameObject.SetActive(false);
            }
            else
            {
                mFormationTrans.FindChild("btn").gameObject.SetActive(false);
                mFormationTrans.FindChild("tag").gameObject.SetActive(false);
                mFormationTrans.FindChild("lock").gameObject.SetActive(true);
            }
  
        }
    }
    /// <summary>
    /// Switches tabs. Clicking the active tab does nothing. Otherwise the new tab is turned on and
    /// its panel shown before the previous tab and panel are turned off.
    /// </summary>
    private void ClickPanelBtn(GameObject go)
    {
        string tag = go.name;
        if(btntag == tag)
        {
            return;
        }
        // The old name is kept for the switch below, because btntag already names the new tab.
        string prvetag = btntag;
        btntag = tag;

        go.transform.FindChild("on").gameObject.SetActive(true);
        go.transform.FindChild("off").gameObject.SetActive(false);
        mTransContain[btntag].gameObject.SetActive(true);
        // Leaving the prop tab also re-runs SetPropPanel for the selected hero.
        switch (prvetag)
        {
            case "btn_prop":
                {
                    mPropBtn.transform.FindChild("on").gameObject.SetActive(false);
                    mPropBtn.transform.FindChild("off").gameObject.SetActive(true);
                    mTransContain[prvetag].gameObject.SetActive(false);
                    SetPropPanel(mPreRoleItem.npcdata);
                }
                break;
            case "btn_equip":
                {
                    mEquipBtn.transform.FindChild("on").gameObject.SetActive(false);
                    mEquipBtn.transform.FindChild("off").gameObject.SetActive(true);
                    mTransContain[prvetag].gameObject.SetActive(false);
                }
                break;
            case "btn_skill":
                {
                    mSkillBtn.transform.FindChild("on").gameObject.SetActive(false);
                    mSkillBtn.transform.FindChild("off").gameObject.SetActive(true);
                    mTransContain[prvetag].gameObject.SetActive(false);
                }
                break;
        }
    }
    /// <summary>
    /// Puts the selected unit of the current page into formation and raises a page-specific event.
    /// Other mPage values change nothing before the button refresh.
    /// </summary>
    private void ClickFormationEvent(GameObject go)
    {
        NpcObject npcdata = null;
      if(mPage == 1)
        {
            npcdata = mPreRoleItem.npcdata;
            // Heroes only need the formation button refreshed; the hero list order does not depend
            // on formation.
            ServiceManager.ServiceScene.GetMainRole().SetHeroFormationOn(npcdata);
            CSharpRoot.Instance.SendEvent("event_015");
        }
        else if(mPage  == 2)
        {
            npcdata = mPreBabyItem.npcdata;
            ServiceManager.ServiceScene.GetMainRole().SetBabyFormationOn(npcdata);
            // The baby list is reordered because SoftBabyList places entries by formation state.
            ReSortBabyList();
            this.mScrollBar.value = 0f;
            CSharpRoot.Instance.SendEvent("event_014");
        }
        CheckFormation(npcdata);
    }
    /// <summary>
    /// Toggles a button's "active" and "disactive" children.
    /// </summary>
    private void SetBtnActive(GameObject btn,bool flag)
    {
        if(flag)
        {
           btn.transform.FindChild("active").gameObject.SetActive(true);
           btn.transform.FindChild("disactive").gameObject.SetActive(false);
        }
        else
        {
            btn.transform.FindChild("disactive").gameObject.SetActive(true);
            btn.transform.FindChild("active").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Shows the hero page. Re-entering the same page does nothing. The list is built on first use,
    /// scrolled to the top, and the formation hero is selected. Init calls it with null.
    /// </summary>
    private void ClickRoleEvent(GameObject go)
    {
        if (mPage == 1)
        {
            return;
        }
        mHerosTrans.gameObject.SetActive(true);
        mBabyTrans.gameObject.SetActive(false);

        mHeroInfoPanel.gameObject.SetActive(true);
        mBabyInfoPanel.gameObject.SetActive(false);

        SetBtnActive(mChoseRoleBtn, true);
        SetBtnActive(mChoseBabyRtn, false);

        if (!mRoleInited)
        {
           InitRoleList();
        }
        // mPage is set before ChoseFormationRole so handlers it triggers see the hero page.
        mPage = 1;
        mScrollBar.value = 0f;

        ChoseFormationRole();
    }
    /// <summary>
    /// Baby counterpart of ClickRoleEvent, ending with the formation baby selected.
    /// </summary>
    private void ClickBabyEvent(GameObject go)
    {
        if (mPage == 2)
        {
            return;
        }
        mHerosTrans.gameObject.SetActive(false);
        mBabyTrans.gameObject.SetActive(true);

        mHeroInfoPanel.gameObject.SetActive(false);
        mBabyInfoPanel.gameObject.SetActive(true);

        SetBtnActive(mChoseRoleBtn, false);
        SetBtnActive(mChoseBabyRtn, true);

        if (!mBabyInited)
        {
            InitBabyList();
        }
        mPage = 2;
        this.mScrollBar.value = 0f;
        ChoseFormationBaby();

    }
    /// <summary>
    /// Buys the selected hero and keeps its position data in the posdata field for costMoneyGet and
    /// ConfirmAdd.
    /// </summary>
    private void ClickRoleBuyEvent(GameObject go)
    {
		posdata = ConfigManager.Instance.HeroConfigClass.GetPosDataByIndex(mPreRoleItem.Index);
		int greenversion = GameConfig.GetGreenVersion();
        int showbuy = GameConfig.GetBuyHeroShow();
        // If showbuy is 1 or the green version is 1, the purchase goes through gift or charge
        // flows. Else, if showbuy is 0, it goes through direct payment or diamonds. Other showbuy
        // values do nothing.
        if(showbuy == 1 ||greenversion == 1)
        {
            // The hero at position index 4 is bought through the gift flow. Its Pay callback
            // unlocks every hero, and shop entry 1051 is marked on the main role.
            if (mPreRoleItem.Index == 4)
            {
                switch (GameConfig.GetGreenVersion())
                {
                    case 0:
                        DXIGame.Pay("SuperDragon", "force/uinew/herodetail/herodetail");
                        DragonNewGiftController.GetInstance().Pay = GetUnLockAllHero;
                        ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(1051.ToString());
                        break;
                    case 1:
                        DragonNewGiftController.GetInstance().Id = 1051;
                        DragonNewGiftController.GetInstance().InitUI();
                        DragonNewGiftController.GetInstance().Pay = GetUnLockAllHero;
                        ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(1051.ToString());
                        break;
                    case 2:
                        DXIGame.Pay("SuperDragon", "force/uinew/herodetail/herodetail");
                        DragonNewGiftController.GetInstance().Pay = GetUnLockAllHero;
                        ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(1051.ToString());
                        break;
                }
            }
            else
            {
                // Other heroes: green versions 0 and 2 pay with in-game currency through
                // costMoneyGet, and version 1 opens the charge dialog with the hero's price and
                // pay code.
                switch(GameConfig.GetGreenVersion())
                {
                    case 0:
                        costMoneyGet();
                        break;
                    case 1:
                         SeldedexChargeController.getInstance().SetPath(UIPath);
                         SeldedexChargeController.getInstance().SetChargeInfo(1, posdata.GetFirstHeroId(), posdata.CostNum, posdata.CostType, posdata.PayCode);
                         SeldedexChargeController.getInstance().InitUI();
                        break;
                    case 2:
                        costMoneyGet();
                        break;
                }
            
            }
        }
        else if (showbuy == 0)
        {
            // CostType 1 starts an external payment; completion arrives through PayCallBack.
            // CostType 2 spends diamonds at once and unlocks the hero. Other types do nothing.
            if (posdata.CostType == 1)
            {
                DXIGame.Pay(posdata.PayCode, UIPath);
            }
            else if(posdata.CostType == 2)
            {
                int diamond = ServiceManager.ServiceScene.GetMainRole().GetDiamond();
                if (posdata.CostNum <= diamond)
                {
                    ServiceManager.ServiceScene.GetMainRole().AddDiamond(-posdata.CostNum);
                    GetUnLockHero();
                }
                else
                {
                    LHelp.GreenVersionNotDiamondCase(GameConfig.GetGreenVersion());
                }
            }
        }
    }
    /// <summary>
    /// Charges the stored posdata price: type 2 in diamonds, type 3 in gold. On success
    /// ConfirmAdd(0) grants the rewards and a currency-change event is dispatched; on failure a
    /// shortage hint is shown.
    /// </summary>
    private void costMoneyGet()
    {
        if (posdata.CostType == 2 || posdata.CostType == 3)
        {
            if (posdata.CostType == 2)
            {
                int ownednum = ServiceManager.ServiceScene.GetMainRole().GetDiamond();
                if (ownednum >= posdata.CostNum)
                {
                    ServiceManager.ServiceScene.GetMainRole().AddDiamond(-posdata.CostNum);
                    ConfirmAdd(0);
					IClientEventManager.ClientDispatcher.DispatchEvent(ShopController.Event_ChangeRoleDia, null);
                }
                else
                {
                    LHelp.GreenVersionNotDiamondCase(GameConfig.GetGreenVersion());
                }
            }
            else if (posdata.CostType == 3)
            {
                int ownednum = ServiceManager.ServiceScene.GetMainRole().GetGold();
                if (ownednum >= posdata.CostNum)
                {
                    ServiceManager.ServiceScene.GetMainRole().AddGold(-posdata.CostNum);
                    ConfirmAdd(0);
					IClientEventManager.ClientDispatcher.DispatchEvent(ShopController.Event_ChangeRoleDia, null);
                }
                else
                {
                    LHelp.GreenVersionNotGoldCase(GameConfig.GetGreenVersion());
                }
            }
        }
        else
        {
        }
    }
    //支付接口
    private void ConfirmAdd(int chargeid)
    {
        // Grants the rewards of a charge entry. A few first-hero ids of the stored posdata pick
        // fixed entries and mark them on the main role's shop; any other hero uses the chargeid
        // argument.
        ShopController.getInstance().PlayBuySuccessedSound();

        ChargeData charge = null;
        if (posdata.GetFirstHeroId() == 3000002)
        {
            charge = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1027);
            ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(1027.ToString());
        }
        else if(posdata.GetFirstHeroId() == 3000003)
        {
            charge = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1028);
            ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(1028.ToString());
        }
        else if (posdata.GetFirstHeroId() == 3000020)
        {
            charge = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1055);
            ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(1055.ToString());
        }
        else
        {
            charge = ConfigManager.Instance.ChargeConfigClass.GetChargeData(chargeid);
        }
        
        // charge.items holds entries "type,id,num" separated by ";": "2,0,100;4,7,1" gives two
        // rewards. A malformed number makes int.Parse throw, and fewer than three fields makes the
        // index access throw.
        List<CarbonReward> rewards = new List<CarbonReward>();
        string rewardcont = charge.items;
        string [] rewardstr = rewardcont.Split(';');
        foreach (String item in rewardstr)
        {
            CarbonReward reward = new CarbonReward();
            string[] strs = item.Split(',');
            reward.type = int.Parse(strs[0]);
            reward.id = int.Parse(strs[1]);
            reward.num = int.Parse(strs[2]);
            rewards.Add(reward);
        }

        string des = string.Empty;
        for (int index = 0; index < rewards.Count; index++)
        {
            CarbonReward reward = rewards[index];
            // Type 2 adds coin, type 1 adds gold and type 6 adds baby exp. Type 3 adds items only
            // for the three listed ids. Type 4 unlocks a unit. Other types are only passed to the
            // hint.
            if (reward.type == 2)
            {
                ServiceManager.AddCoin(reward.num);
                des = string.Format(TextItemManager.getInstance().GetText("coin_formation"), reward.num);
            }
            else if (reward.type == 1)
            {
                ServiceManager.AddGold(reward.num);
                des = string.Format(TextItemManager.getInstance().GetText("gold_formation"), reward.num);
            }
            else if (reward.type == 6)
            {
                ServiceManager.ServiceScene.GetMainRole().AddBabyExp(reward.num);
                des = string.Format(TextItemManager.getInstance().GetText("babyexp_formation"), reward.num);
            }
            else if (reward.type == 3)
            {
                if (reward.id == 4002 || reward.id == 4003 || reward.id == 4004)
                {
                    ServiceManager.AddItem(reward.id, reward.num);
                    ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData(reward.id);
                    des = item.name + "x" + reward.num;
                }
            }
            else if (reward.type == 4)
            {
                // A granted unit is unlocked and saved. A baby also goes into formation when none
                // is in formation. Event_BuyHeroSuccess then reaches HeroUnLockCallBack with the
                // unit's id.
                NpcObject npcdata = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(reward.id);
                if (npcdata.isLock)
                {
                    npcdata.isLock = false;
                    ServiceManager.InsertNpcInfo(npcdata);
                }
                if (npcdata.isBaby == 1)
                {
					NpcObject mformationbaby = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
					if (mformationbaby == null)
					{
						ServiceManager.ServiceScene.GetMainRole().SetBabyFormationOn(npcdata);
					}
                }
                HeroData hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(reward.id);
                des = hero.name;
                IClientEventManager.ClientDispatcher.DispatchEvent("Event_BuyHeroSuccess", reward.id);
            }
        }
        // The gain hint receives every parsed reward, including ones skipped above.
        GainHintController.getInstance().InitUI(rewards);
    }
    //获取所有英雄
    private void GetUnLockAllHero()
    {
        // Pay callback of the gift flow: unlocks every hero item, then redraws the selected hero.
        foreach(RoleItem item in mRoleList.Values)
        {
            item.UnLock();
        }
        SetRoleData(mPreRoleItem);
    }
    //获取英雄
    private void GetUnLockHero()
    {
        // Marks the selected hero unlocked, saves it, updates the list item and redraws its page.
        NpcObject npc = mPreRoleItem.npcdata;
        npc.isLock = false;
        ServiceManager.InsertNpcInfo(npc);
        mPreRoleItem.UnLock();
        SetRoleData(mPreRoleItem);
    }
    /// <summary>
    /// Hero level-up click. When GetHeroFirstUpdateMax is 1 and the green version is not 1, the
    /// first click on this screen opens the max-upgrade offer instead of levelling. Guide condition
    /// 12 skips that offer.
    /// </summary>
    private void ClickRoleUpEvent(GameObject go)
    {
        if (isLevel)
        {
            return;
        }
		int greenversion = GameConfig.GetGreenVersion();
        if (UserGuideController.getInstance().CheckGuideConditionContent(12))
        {
            mShowRoleFirst = true;
        }

		if (GameConfig.GetHeroFirstUpdateMax() == 1 && greenversion != 1)
        {
                if (mShowRoleFirst)
                {
                    LevelUp();
                }
                else
                {
                    mShowRoleFirst = true;
                    MaxUpgradeController.getInstance().SetNpcdata("Hero_Max", mPreRoleItem.npcdata, SuperHeroLevelUp);
                    MaxUpgradeController.getInstance().InitUI();
                }
        }
        else
        {
            LevelUp();
        }

    }
    //升级
    private void LevelUp()
    {
        // CheckCost spends the price first; nothing changes if the player cannot pay.
        if (CheckCost())
        {
            //everytask
            ServiceManager.CheckUserEverydayTask(UserEverydayType.ROLEADD, 1);
            // From level 4: OldLevel 4 and Nowlevel 5, so CheckLevelGift checks level 5 only.
            HeroDetailController.getInstance().OldLevel = mPreRoleItem.npcdata.level;
            HeroDetailController.getInstance().Nowlevel = mPreRoleItem.npcdata.level + 1;
            CheckLevelGift(1, HeroDetailController.getInstance().OldLevel, HeroDetailController.getInstance().Nowlevel);
            //gift
            ServiceManager.ServiceScene.GetMainRole().SetHeroLevelUp(mPreRoleItem.npcdata);
            // The effect chain redraws the panels only after the level change above.
            LevelUpCallBack();
            CSharpRoot.Instance.SendEvent("event_017");
        }
    }
    /// <summary>
    /// First of three timed steps: the first effect now, the refresh and second effect at 0.35 s,
    /// and both effects off with isLevel cleared 0.7 s after that.
    /// </summary>
    private void LevelUpCallBack()
    {
        isLevel = true;
        mRoleUpEffect.SetActive(true);

        CSharpEnumerator.Instance.YieldReturn(0.35f, LevelUpCallBack2);
    }
    private void LevelUpCallBack2()
    {
        // The delayed steps may fire after the screen is destroyed; a null transform stops them.
        if(transform == null)
        {
            return;
        }
		if (GameConfig.GetGreenVersion() == 1)
		{
			Debug.Log("check level up");
			UserGuideController.getInstance().CheckGuideConditionContent(21);
		}
        mRoleUpEffect2.SetActive(true);
        SetPropPanel(mPreRoleItem.npcdata);
        SetSkillPanel(mPreRoleItem.npcdata);
        // Reaching level 5 opens skill 2, the threshold SetSkillPanel uses, so the unlock popup
        // shows that skill for one second.
        if (mPreRoleItem.npcdata.level == 5)
        {
            HeroData data = mPreRoleItem.npcdata.GetHeroData();
            SkillData skildata1 = ConfigManager.Instance.SkillConfigClass.GetSkillData(data.skillId2);
            mSkillGet.transform.FindChild("icon/pic").GetComponent<AsynTexture>().SetData(skildata1.icon, Vector3.one);
            CSharpEnumerator.Instance.YieldReturn(1f, SkillGet);
            mSkillGet.SetActive(true);
        }
        CSharpEnumerator.Instance.YieldReturn(0.7f, LevelUpCallBack3);
    }
    private void LevelUpCallBack3()
    {
        if(transform == null)
        {
            return;
        }
        isLevel = false;
        mRoleUpEffect.SetActive(false);
        mRoleUpEffect2.SetActive(false);
    }
    private void SkillGet()
    {
        if(transform== null)
        {
            return;
        }
        mSkillGet.SetActive(false);
    }
    //检测升级是否合理
    private bool CheckCost()
    {
        // The cost comes from upgrade table 1 at the current level, as shown in SetPropPanel.
        int level = mPreRoleItem.npcdata.level;
        //配置文件获得升级消费
        UpGradeData cost = ConfigManager.Instance.GameConfigClass.GetUpdateCost(1, level);
        return CostUpData(cost);
    }
    //直接升级
    private void ClickRoleUpEvent2(GameObject go)
    {
        // Direct max upgrade. Versions 0 and 2 pay at once once the guide is over and show the
        // offer during it; version 1 always shows the offer, whose callback pays.
        switch(GameConfig.GetGreenVersion())
        {
            case 0:
                if (UserGuideController.getInstance().CheckOver())
                {
                    DXIGame.Pay("Hero_Max", UIPath);
                }
                else
                {
                    MaxUpgradeController.getInstance().SetNpcdata("Hero_Max", mPreRoleItem.npcdata, SuperHeroLevelUp);
                    MaxUpgradeController.getInstance().InitUI();
                }
                break;
            case 1:
                MaxUpgradeController.getInstance().SetNpcdata("Hero_Max", mPreRoleItem.npcdata, SuperHeroLevelUp);
                MaxUpgradeController.getInstance().InitUI();
                break;
            case 2:
                if (UserGuideController.getInstance().CheckOver())
                {
                    DXIGame.Pay("Hero_Max", UIPath);
                }
                else
                {
                    MaxUpgradeController.getInstance().SetNpcdata("Hero_Max", mPreRoleItem.npcdata, SuperHeroLevelUp);
                    MaxUpgradeController.getInstance().InitUI();
                }
                break;
        }
    }
    /// <summary>
    /// The result arrives through PayCallBack's Hero_Max branch.
    /// </summary>
    private void SuperHeroLevelUp()
    {
        DXIGame.Pay("Hero_Max", UIPath);
    }

    #region baby level up
    /// <summary>
    /// Buys or unlocks the selected baby according to its CostType.
    /// </summary>
    private void ClickBabyBuyEvent(GameObject go)
    {
        PosBabyData posdata = ConfigManager.Instance.HeroConfigClass.GetBabyPosDataByIndex(mPreBabyItem.Index);
        int type = posdata.CostType;
        int showbuy = GameConfig.GetBuyHeroShow();
		int greenversion = GameConfig.GetGreenVersion();
        // In charge mode, only cost types outside 2 to 7 open the charge dialog and stop here;
        // types 2 to 7 fall through to the branches below.
        if(showbuy == 1 ||greenversion == 1)
        {
            if (type != 2 && type != 3 && type != 4 && type != 5 && type != 6 && type != 7)
            {
                SeldedexChargeController.getInstance().SetPath(UIPath);
                SeldedexChargeController.getInstance().SetChargeInfo(1, posdata.BabyId, posdata.CostNum, posdata.CostType, posdata.PayCode);
                SeldedexChargeController.getInstance().InitUI();
                return;
            }
           
        }
        Debug.Log("costtype :" + type);
        // Only in-game currency spending grants the baby here; the other types finish through
        // callbacks or only show a dialog.
        bool getbaby = false;
        if (type == 1)
        {
            DXIGame.Pay(posdata.PayCode, UIPath);
        }
        else if (type == 2)
        {
            int num = posdata.CostNum;
            // CostDiamond and CostGold return whether the price was paid.
            bool tag = ServiceManager.ServiceScene.GetMainRole().CostDiamond(num);
            if (!tag)
            {
                LHelp.GreenVersionNotDiamondCase(GameConfig.GetGreenVersion());
            }
            else
            {
                getbaby = true;
            }
        }
        else if (type == 3)
        {
            int num = posdata.CostNum;
            bool tag = ServiceManager.ServiceScene.GetMainRole().CostGold(num);
            if (!tag)
            {
                LHelp.GreenVersionNotGoldCase(GameConfig.GetGreenVersion());
            }
            else
            {
                getbaby = true;
            }
        }
        else if (type == 4)
        {
            // Type 4 only shows a hint, and type 5 opens the VIP gift.
            string mstr = TextItemManager.getInstance().GetText("herodata_babysign");
            MsgHintController.getInstance().Hint(mstr);
        }
        else if (type == 5)
        {
            VipChargeGiftController.GetInstance().InitUi();
        }
        else if(type == 6)
        {
            // Types 6 and 7 open gift entries whose Pay callbacks unlock a fixed group of babies
            // or a single one.
            DragonNewGiftController.GetInstance().Id = 1053;
            DragonNewGiftController.GetInstance().InitUI();
            DragonNewGiftController.GetInstance().Pay = GetUnLockAllBaby;
        }
        else if(type == 7)
        {
            DragonNewGiftController.GetInstance().Id = 1052;
            DragonNewGiftController.GetInstance().InitUI();
            DragonNewGiftController.GetInstance().Pay = GetUnLockBaby;
        }
        if(getbaby)
        {
            GetPreBaby();
        }
    }
    private void GetUnLockAllBaby()
    {
        // Unlocks the list items whose npcId is in the fixed set, then redraws the selected baby.
        foreach (BabyItem item in mBabyList.Values)
        {
            if (item.npcdata.npcId == 3000011 || item.npcdata.npcId == 3000014 || item.npcdata.npcId == 3000015 || item.npcdata.npcId == 3000016)
            {
                item.UnLock();
            }
        }
        CheckFormation(mPreBabyItem.npcdata);
        SetBabyPropPanel(mPreBabyItem.npcdata);
    }
    private void GetUnLockBaby()
    {
        foreach (BabyItem item in mBabyList.Values)
        {
            if (item.npcdata.npcId == 3000013)
            {
                item.UnLock();
            }
        }
        CheckFormation(mPreBabyItem.npcdata);
        SetBabyPropPanel(mPreBabyItem.npcdata);
    }
    private void GetPreBaby()
    {
        NpcObject npc = mPreBabyItem.npcdata;
        Debug.Log("GetPreBaby()+add npc vvv:" + npc.id);

        // The flag is cleared before ChecGetBaby saves the NpcObject.
        npc.isLock = false;
        ChecGetBaby();
    }
    /// <summary>
    /// Finishes getting the selected baby. With no baby in formation it becomes formation state 4,
    /// which SoftBabyList puts first and CheckFormation shows as in formation. It is saved, redrawn
    /// and the list reordered.
    /// </summary>
    private void ChecGetBaby()
    {
        NpcObject npc = mPreBabyItem.npcdata;
       NpcObject npc2 = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
        if (npc2 == null)
        {
            npc.isFormation = 4;
            ServiceManager.ServiceScene.GetMainRole().SetBabyFormation(npc.npcId, 4);
            ServiceManager.InsertNpcInfo(npc);
        }
        else
        {
            ServiceManager.InsertNpcInfo(npc);
        }
        mPreBabyItem.UnLock();
        CheckFormation(npc);
        SetBabyPropPanel(npc);
        ReSortBabyList();
        this.mScrollBar.value = 0f;
    }
    private void ClickBabyComposeEvent(GameObject go)
    {
        PosBabyData posdata = ConfigManager.Instance.HeroConfigClass.GetBabyPosDataByIndex(mPreBabyItem.Index);

        // Compose spends FreeCost items of FreeType when the player holds enough; otherwise it
        // only logs.
        int count = ServiceManager.ServiceScene.GetMainRole().GetItemNum(posdata.FreeType);
        int cost = posdata.FreeCost;
        if(cost <= count)
        {
            ServiceManager.ServiceScene.GetMainRole().DelItem(posdata.FreeType, cost);
            GetPreBaby();
        }
        else
        {
            Debug.Log("合成失败咯，碎片不足");
        }
    }
    /// <summary>
    /// Baby level-up click, built like ClickRoleUpEvent but without the guide check. The offer uses
    /// a pay code chosen by quality.
    /// </summary>
    private void ClickBabyUpEvent(GameObject go)
    {
        if (isLevel)
        {
            return;
        }
		int greenversion = GameConfig.GetGreenVersion();
		if (GameConfig.GetBabyFirstUpdateMax() == 1 && greenversion != 1)
        {
            if (mShowBabyFirst)
            {
                BabyLevelUp();
            }
            else
            {
                mShowBabyFirst = true;
                string id = GetBabyMaxPayCodeByStar(mPreBabyItem.npcdata);
                MaxUpgradeController.getInstance().SetNpcdata(id, mPreBabyItem.npcdata, SuperBabyLevelUp);
                MaxUpgradeController.getInstance().InitUI();
            }
        }
        else
        {
            BabyLevelUp();
        }

    }
    private void BabyLevelUp()
    {
        // CheckBabyCost spends the quality-scaled price first.
        if (CheckBabyCost())
        {
            //everytask
            ServiceManager.CheckUserEverydayTask(UserEverydayType.BABYADD, 1);

            // Gift checks use upgrade table 4 over the single level gained.
            HeroDetailController.getInstance().OldLevel = mPreBabyItem.npcdata.level;
            HeroDetailController.getInstance().Nowlevel = mPreBabyItem.npcdata.level + 1;
            CheckLevelGift(4, HeroDetailController.getInstance().OldLevel, HeroDetailController.getInstance().Nowlevel);
            //gift
            ServiceManager.ServiceScene.GetMainRole().SetHeroLevelUp(mPreBabyItem.npcdata);
            BabyLevelUpCallBack();
            CSharpRoot.Instance.SendEvent("event_016");
        }
    }
    private void BabyLevelUpCallBack()
    {
        isLevel = true;
        mBabyUpEffect.SetActive(true);

        CSharpEnumerator.Instance.YieldReturn(0.35f, BabyLevelUpCallBack2);
    }
    private void BabyLevelUpCallBack2()
    {
        if (transform == null)
        {
            return;
        }
        // Unlike the hero chain, the panel is redrawn before the second effect is shown.
        SetBabyPropPanel(mPreBabyItem.npcdata);
        mBabyUpEffect2.SetActive(true);
        CSharpEnumerator.Instance.YieldReturn(0.7f, BabyLevelUpCallBack3);
    }
    private void BabyLevelUpCallBack3()
    {
        if (transform == null)
        {
            return;
        }
        isLevel = false;
        mBabyUpEffect.SetActive(false);
        mBabyUpEffect2.SetActive(false);
    }//直接升级
    private void ClickBabyUpEvent2(GameObject go)
    {
        // Versions 0 and 2 buy the max level with diamonds at once; version 1 shows the offer
        // first.
        switch (GameConfig.GetGreenVersion())
        {
            case 0:
                SuperBabyLevelUp();
                break;
            case 1:
                string id = GetBabyMaxPayCodeByStar(mPreBabyItem.npcdata);
                MaxUpgradeController.getInstance().SetNpcdata(id, mPreBabyItem.npcdata, SuperBabyLevelUp);
                MaxUpgradeController.getInstance().InitUI();
                break;
            case 2:
                SuperBabyLevelUp();
                break;
        }
    }
    /// <summary>
    /// Maps quality 1 to 6 to a baby max pay code; any other quality returns an empty string.
    /// </summary>
    private string GetBabyMaxPayCodeByStar(NpcObject babydata)
    {
        HeroData  data = ConfigManager.Instance.HeroConfigClass.GetHeroData(babydata.npcId);
        if (data.quality == 1)
        {
            return "Baby_Max1";
        }
        else if (data.quality == 2)
        {
            return "Baby_Max2";
        }
        else if (data.quality == 3)
        {
            return "Baby_Max3";
        }
        else if (data.quality == 4)
        {
            return "Baby_Max4";
        }
        else if (data.quality == 5)
        {
            return "Baby_Max5";
        }
        else if (data.quality == 6)
        {
            return "Baby_Max6";
        }
        return string.Empty;
    }
    private void SuperBabyLevelUp()
    {
        // The diamond price is the config sale value truncated to int: 99.9 charges 99.
        string id = GetBabyMaxPayCodeByStar(mPreBabyItem.npcdata);
        int diamond = ServiceManager.ServiceScene.GetMainRole().GetDiamond();
        GiftCostData cost = ConfigManager.Instance.CostConfigClass.GetData(id);
        if ((int)cost.sale <= diamond)
        {
            ServiceManager.ServiceScene.GetMainRole().AddDiamond(-(int)cost.sale);
            HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(mPreBabyItem.npcdata.npcId);
            // Counted before the super level-up: from level 12 of 20 that is 8 daily-task steps.
            int num = herodata.levelmax - mPreBabyItem.npcdata.level;
            ServiceManager.ServiceScene.GetMainRole().SetHeroSuperLevelUp(mPreBabyItem.npcdata);
            // The gift range comes from the OldLevel and Maxlevel last stored by SetBabyPropData.
            CheckLevelGift(4, HeroDetailController.getInstance().OldLevel, HeroDetailController.getInstance().Maxlevel);
            BabyLevelUpCallBack();
            ServiceManager.CheckUserEverydayTask(UserEverydayType.BABYADD, num);
        }
        else
        {
            MsgHintController.getInstance().Hint(TextItemManager.getInstance().GetText("diamond_error"));
            LHelp.GreenVersionNotDiamondCase(GameConfig.GetGreenVersion());
            return;
        }
    }
    private bool CheckBabyCost()
    {
        int level = mPreBabyItem.npcdata.level;
        //配置文件获得升级消费
        UpGradeData cost = ConfigManager.Instance.GameConfigClass.GetUpdateCost(4, level);
        // The quality factor only matters when CostUpData charges baby exp (type 3).
        float degree = 0.4f + 0.1f * mPreBabyItem.npcdata.GetHeroData().quality;
        return CostUpData(cost, degree);
    }
    #endregion
    /// <summary>
    /// Spends an upgrade price. Type 1 uses gold, type 2 diamonds and type 3 baby exp scaled by
    /// degree and truncated. Each failure shows a hint or gift. Unknown types return false without
    /// spending.
    /// </summary>
    public bool CostUpData(UpGradeData costdata,float degree = 1)
    {
        if(costdata.type == 1)
        {
            bool tag = ServiceManager.ServiceScene.GetMainRole().CostGold(costdata.num);
            if (!tag)
            {
                LHelp.GreenVersionNotGoldCase(GameConfig.GetGreenVersion());
            }
            return tag;
        }
        else if( costdata.type == 2)
        {
            bool tag = ServiceManager.ServiceScene.GetMainRole().CostDiamond(costdata.num);
            if (!tag)
            {
                LHelp.GreenVersionNotDiamondCase(GameConfig.GetGreenVersion());
            }
            return tag;
        }
        else if(costdata.type ==3)
        {
            // Degree 0.7 with a cost of 1000 charges 700.
            int num = (int)(degree*costdata.num);
            bool tag = ServiceManager.ServiceScene.GetMainRole().CostBabyExp(num);
            if(!tag)
            {
                CommonChargeGiftController.GetInstance().Id = 1011;
                CommonChargeGiftController.GetInstance().InitUi();
            }
            return tag;
        }
        return false;
    }
    /// <summary>
    /// Opens the star-up dialog; its callback starts the Hero_MaxEvo payment, and PayCallBack then
    /// applies the star-up.
    /// </summary>
    private void ClickRoleEvoEvent(GameObject go)
    {
        UpStarController.getInstance().SetNpcdata(1,mPreRoleItem.npcdata, HeroStarExoCallBack);
        UpStarController.getInstance().InitUI();
    }
    private void HeroStarExoCallBack()
    {
        HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(mPreRoleItem.npcdata.npcId);
        string id = string.Empty;
        id = "Hero_MaxEvo";
        DXIGame.Pay(id, UIPath);
    }
    /// <summary>
    /// Effect chain after a star-up. The second effect is turned off first so it starts again at
    /// the 0.35 s step.
    /// </summary>
    private void HeroExpEffect1()
    {
        isLevel = true;
        if (mRoleUpEffect2.activeSelf)
        {
            mRoleUpEffect2.SetActive(false);
        }
        mRoleUpEffect.SetActive(true);
        CSharpEnumerator.Instance.YieldReturn(0.35f, HeroExpEffect2);
    }
    private void HeroExpEffect2()
    {
        if (transform == null)
        {
            return;
        }
        mRoleUpEffect2.SetActive(true);
        SetPropPanel(mPreRoleItem.npcdata);
        CSharpEnumerator.Instance.YieldReturn(0.7f, HeroExpEffect3);
    }
    private void HeroExpEffect3()
    {
        if (transform == null)
        {
            return;
        }
        isLevel = false;
        mRoleUpEffect.SetActive(false);
        mRoleUpEffect2.SetActive(false);
    }
    //武器升级
    private void ClickWeaponUpEvent(GameObject go)
    {
        // Weapon level-up click. Same offer logic as the hero, with guide condition 13 and
        // GetEquipFirstUpdateMax.
        if (isLevel)
        {
            return;
        }
		int greenversion = GameConfig.GetGreenVersion();

        if (UserGuideController.getInstance().CheckGuideConditionContent(13))
        {
            mShowEpuipFirst = true;
        }

		if (GameConfig.GetEquipFirstUpdateMax() == 1 && greenversion != 1)
        {
                if (mShowEpuipFirst)
                {
                    EquipLevelUp();
                }
                else
                {
                    mShowEpuipFirst = true;
                    MaxUpgradeController.getInstance().SetItemdata("Equip_Max", mPreWeapon, SuperWeaponLevelUp);
                    MaxUpgradeController.getInstance().InitUI();
                }
        }
        else
        {
            EquipLevelUp();
        }
    }
    private void EquipLevelUp()
    {
        // CheckWeaponCost spends the price first.
        if (CheckWeaponCost())
        {
            //everytask
            ServiceManager.CheckUserEverydayTask(UserEverydayType.EQUITADD, 1);

            // Levels here are displayed levels: addlevel 2 gives OldLevel 3 and Nowlevel 4, so
            // gifts are checked for level 4.
            HeroDetailController.getInstance().OldLevel = mPreWeapon.addlevel + 1;
            HeroDetailController.getInstance().Nowlevel = mPreWeapon.addlevel + 2;
            CheckLevelGift(2, HeroDetailController.getInstance().OldLevel, HeroDetailController.getInstance().Nowlevel);
            //gift
            ServiceManager.ServiceScene.GetMainRole().SetEquipLevelUp(mPreWeapon);
            WeaponLevelUpCallBack();
            CSharpRoot.Instance.SendEvent("event_018");
        }
    }
    /// <summary>
    /// Same three-step timing as the hero chain, with only one equip effect.
    /// </summary>
    private void WeaponLevelUpCallBack()
    {
        isLevel = true;
        mEquipUpEffect.gameObject.SetActive(true);

        CSharpEnumerator.Instance.YieldReturn(0.35f, WeaponLevelUpCallBack2);
    }
    private void WeaponLevelUpCallBack2()
    {
        if (transform == null)
        {
            return;
        }
		if (GameConfig.GetGreenVersion() == 1)
		{
			UserGuideController.getInstance().CheckGuideConditionContent(22);
		}
        // Both weapon and prop panels of the selected hero are redrawn.
        SetWeaponPanel(mPreRoleItem.npcdata);
        SetPropPanel(mPreRoleItem.npcdata);
        CSharpEnumerator.Instance.YieldReturn(0.7f, WeaponLevelUpCallBack3);
    }
    private void WeaponLevelUpCallBack3()
    {
        if (transform == null)
        {
            return;
        }
        isLevel = false;
        mEquipUpEffect.gameObject.SetActive(false);
    }
    //检测升级是否合理
    private bool CheckWeaponCost()
    {
        // Charges upgrade table 2 at the displayed level, the price SetWeaponPanel shows.
        int level = mPreWeapon.addlevel + 1;
        //配置文件获得升级消费
        UpGradeData cost = ConfigManager.Instance.GameConfigClass.GetUpdateCost(2, level);
        return CostUpData(cost);
    }
    //直接升级
    private void ClickWeaponUpEvent2(GameObject go)
    {
        // Same version split as ClickRoleUpEvent2, using the Equip_Max code.
        switch(GameConfig.GetGreenVersion())
        {
            case 0:
                if (UserGuideController.getInstance().CheckOver())
                {
                    DXIGame.Pay("Equip_Max", UIPath);
                }
                else
                {
                    MaxUpgradeController.getInstance().SetItemdata("Equip_Max", mPreWeapon, SuperWeaponLevelUp);
                    MaxUpgradeController.getInstance().InitUI();
                }
                break;
            case 1:
                MaxUpgradeController.getInstance().SetItemdata("Equip_Max", mPreWeapon, SuperWeaponLevelUp);
                MaxUpgradeController.getInstance().InitUI();
                break;
            case 2:
                if (UserGuideController.getInstance().CheckOver())
                {
                    DXIGame.Pay("Equip_Max", UIPath);
                }
                else
                {
                    MaxUpgradeController.getInstance().SetItemdata("Equip_Max", mPreWeapon, SuperWeaponLevelUp);
                    MaxUpgradeController.getInstance().InitUI();
                }
                break;
        }
    }
    /// <summary>
    /// The result arrives through PayCallBack's Equip_Max branch.
    /// </summary>
    private void SuperWeaponLevelUp()
    {
        DXIGame.Pay("Equip_Max", UIPath);
    }
	/// <summary>
	/// Runs the level-gift checks of table type for each level in (oldlevel, newlevel]: from 3 to 6
	/// that is levels 4, 5 and 6. No level runs when newlevel is not above oldlevel.
	/// </summary>
	protected void CheckLevelGift(int type, int oldlevel, int newlevel)
	{
		int mstep = UserGuideController.getInstance().GetStep();
		// Guide steps 4 and 6 skip gift checks entirely.
		if (mstep == 4 || mstep == 6)
		{
			return;
		}
		for (int index = oldlevel + 1; index <= newlevel; index++)
		{
			UpGradeData cost = ConfigManager.Instance.GameConfigClass.GetUpdateCost(type, index);
			// A missing table row is logged and the loop goes on with the next level.
			if (cost == null)
			{
				Debug.LogError("Error! UpGrade Cost is Null , Level :" + index);
			}
			else
			{
                Debug.LogError(cost.upgradeEvent.GetGiftId);
				cost.upgradeEvent.CheckLevelGift(type);
			}
		}
	}


    #region skill
    /// <summary>
    /// Opens the car skill purchase; on return PayCallBack's Strong_Skill branch redraws the skill
    /// panel.
    /// </summary>
    private void ClickSkillBuyEvent(GameObject go)
    {
        CarSkillController.getInstance().SetPath(UIPath);
        CarSkillController.getInstance().InitUI();
        CSharpRoot.Instance.SendEvent("event_028");
    }
    #endregion
    /// <summary>
    /// After the base close, the main city shows the formation hero again instead of the last
    /// browsed model.
    /// </summary>
    protected override void OnClickClose(GameObject go)
    {
        base.OnClickClose(go);
        MainCityController.getInstance().ShowFormationRole();
    }
	/// <summary>
	/// Dragging the hero area rotates the model by the drag's horizontal delta.
	/// </summary>
	private void OnRotateEvent(GameObject go, Vector2 delat)
	{
		MainCityController.getInstance().RotateRole(delat.x);
	}
	/// <summary>
	/// Closing the gift continues into the carbon.
	/// </summary>
	private void OpenNewGift(int _id)
	{
        DragonNewGiftController.GetInstance().Id = _id;
		DragonNewGiftController.GetInstance().InitUI();
		DragonNewGiftController.GetInstance().Close = CarbonMissionController.getInstance().GetInCarbon;
	}
    /// <summary>
    /// Past guide step 6 and outside green version 1, it opens the first gift entry for which
    /// CheckGiftShopOverCount is true, in the order 1051, 1053, 1052, 1055. Otherwise it enters the
    /// carbon directly.
    /// </summary>
    private void ClickFightBtnEvent(GameObject go)
    {
        HeroDetailController.getInstance().IsHerodetail = true;
        if(GameConfig.GetGreenVersion() != 1 && UserGuideController.getInstance().GetStep() > 6)
        {
            if(ServiceManager.ServiceScene.GetMainRole().CheckGiftShopOverCount(1051.ToString(),1))
            {
                OpenNewGift(1051);
                return;
            }
            if(ServiceManager.ServiceScene.GetMainRole().CheckGiftShopOverCount(1053.ToString(),1))
            {
                OpenNewGift(1053);
                return;
            }
            if(ServiceManager.ServiceScene.GetMainRole().CheckGiftShopOverCount(1052.ToString(),1))
            {
                OpenNewGift(1052);
                return;
            }
            if(ServiceManager.ServiceScene.GetMainRole().CheckGiftShopOverCount(1055.ToString(),1))
            {
                OpenNewGift(1055);
                return;
            }
            CarbonMissionController.getInstance().GetInCarbon();
        }
        else
        {
            CarbonMissionController.getInstance().GetInCarbon();
        }
    }
    private void ClickSkill2Click(GameObject go)
    {
        // Version 0 only explains the unlock. Versions 1 and 2 do nothing for max-level heroes,
        // and otherwise offer the max upgrade and show the hint.
        switch(GameConfig.GetGreenVersion())
        {
            case 0:
                string mstr = TextItemManager.getInstance().GetText("fight_skillunlock");
                MsgHintController.getInstance().Hint(mstr);
                break;
            case 1:
                if(mPreRoleItem.npcdata.isLevelMax())
                {
                    return;
                }
                MaxUpgradeController.getInstance().SetNpcdata("Hero_Max", mPreRoleItem.npcdata, SuperHeroLevelUp);
                MaxUpgradeController.getInstance().InitUI();
                string str = TextItemManager.getInstance().GetText("fight_skillunlock");
                MsgHintController.getInstance().Hint(str);
                break;
            case 2:
                if (mPreRoleItem.npcdata.isLevelMax())
                {
                    return;
                }
                MaxUpgradeController.getInstance().SetNpcdata("Hero_Max", mPreRoleItem.npcdata, SuperHeroLevelUp);
                MaxUpgradeController.getInstance().InitUI();
                string str2 = TextItemManager.getInstance().GetText("fight_skillunlock");
                MsgHintController.getInstance().Hint(str2);
                break;
        }
    }
    private void ClickRoleCallBack(object args)
    {
        // The event carries a key of mRoleList; selecting the current item does nothing.
        // mPreRoleItem must already be set.
        int index = (int)args;
        RoleItem role = mRoleList[index];
        if(mPreRoleItem == role)
        {
           return;
        }
        mPreRoleItem.SetDisChose();
        role.SetChose();
        mPreRoleItem = role;
        MainCityController.getInstance().ShowModelByNpcData(mPreRoleItem.npcdata);
        SetRoleData(mPreRoleItem);

    }
    /// <summary>
    /// Baby counterpart; it also accepts having no previous selection.
    /// </summary>
    private void ClickBabyCallBack(object args)
    {
        int index = (int)args;
        BabyItem role = mBabyList[index];
        if (mPreBabyItem == role)
        {
            return;
        }
        // The new item is marked chosen only when IsSpawn is true, as in ChoseFormationBaby.
        if (mPreBabyItem != null)
        {
            mPreBabyItem.SetDisChose();
        }
        if (role.IsSpawn())
            role.SetChose();
        mPreBabyItem = role;
        MainCityController.getInstance().ShowBabyByNpcData(mPreBabyItem.npcdata);
        SetBabayData(mPreBabyItem);

    }
    /// <summary>
    /// Receives the id of a unit granted by ConfirmAdd and refreshes the selection only if it is
    /// that unit on the current page.
    /// </summary>
    private void HeroUnLockCallBack(object args)
    {
        int id = (int)args;

        if (mPage == 1)
        {
            if (id == mPreRoleItem.npcdata.GetHeroData().id)
            {
                mPreRoleItem.UnLock();
                SetRoleData(mPreRoleItem);
            }
        }
        else if (mPage == 2)
        {
            if (id == mPreBabyItem.npcdata.GetHeroData().id)
            {
                ChecGetBaby();
            }
        }
    }
    private void PayCallBack(object args)
    {
        // Payments started by other screens carry a different uipath and are ignored.
        PayCallBackEventArgs pay = args as PayCallBackEventArgs;
        Debug.Log("path 1" + pay.uipath + "path 2 ：" + UIPath);
        if(pay.uipath != UIPath)
        {
            return;
        }
        string id = pay.id;
        // Each check stands alone, so an id matching more than one code runs every matching
        // branch.
        if (IAPPropID.IDContrains("SuperDragon", id))
        {
            ConfirmAdd(1051);
        }
        if (IAPPropID.IDContrains("Hero_1", id)||IAPPropID.IDContrains("Hero_2", id))
        {
            GetUnLockHero();
        }
        if(IAPPropID.IDContrains("Strong_Skill", id))
        {
            ServiceManager.ServiceScene.GetMainRole().BuyCardSkill();
            string mstr = TextItemManager.getInstance().GetText("carskill_success");
            string str = string.Format(mstr, ServiceManager.ServiceScene.GetMainRole().GetCarSkill());
            MsgHintController.getInstance().Hint(str);
            SetSkillPanel(mPreRoleItem.npcdata);
        }
        // Hero and equip max payments use the OldLevel and Maxlevel last stored on
        // HeroDetailController as the gift range.
        if(IAPPropID.IDContrains("Hero_Max", id))
        {
            ServiceManager.ServiceScene.GetMainRole().SetHeroSuperLevelUp(mPreRoleItem.npcdata);
            CheckLevelGift(1, HeroDetailController.getInstance().OldLevel, HeroDetailController.getInstance().Maxlevel);
            LevelUpCallBack();


        }
        if(IAPPropID.IDContrains("Equip_Max", id))
        {
            ServiceManager.ServiceScene.GetMainRole().SetSuperEquipLevelUp(mPreWeapon);
			CheckLevelGift(2, HeroDetailController.getInstance().OldLevel, HeroDetailController.getInstance().Maxlevel);
            WeaponLevelUpCallBack();
        }
        // The baby max code depends on the selected baby's quality, so it is only checked on the
        // baby page.
        if(mPage == 2)
        {
            if(IAPPropID.IDContrains(GetBabyMaxPayCodeByStar(mPreBabyItem.npcdata), id))
            {
                ServiceManager.ServiceScene.GetMainRole().SetHeroSuperLevelUp(mPreBabyItem.npcdata);
                CheckLevelGift(4, HeroDetailController.getInstance().OldLevel, HeroDetailController.getInstance().Maxlevel);
                BabyLevelUpCallBack();
            }
        }
        if(IAPPropID.IDContrains("Hero_MaxEvo", id))
        {
            ServiceManager.ServiceScene.GetMainRole().SetHeroStarUp(mPreRoleItem.npcdata);
            HeroExpEffect1();
            Debug.Log("升星成功");
        }
        if(IAPPropID.IDContrains("Baby_1", id) ||IAPPropID.IDContrains("Baby_2", id) || IAPPropID.IDContrains("Baby_3", id)|| IAPPropID.IDContrains("Baby_4", id)|| IAPPropID.IDContrains("Baby_5", id))
        {
            Debug.Log("get baby cost :" + id);
            GetPreBaby();
        }
    }
    /// <summary>
    /// Registers the dispatcher callbacks and the NGUI click handlers. RemoveListener must remove
    /// the same delegates.
    /// </summary>
    private void RisEventListener()
    {
        IClientEventManager.ClientDispatcher.AddEventListener(HeroDetailController.Event_ChangeRole, ClickRoleCallBack);
        IClientEventManager.ClientDispatcher.AddEventListener(HeroDetailController.Event_ChangeBaby, ClickBabyCallBack);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", PayCallBack);
        IClientEventManager.ClientDispatcher.AddEventListener("Event_BuyHeroSuccess", HeroUnLockCallBack);
      
        UIEventListener.Get(mHeroPanel).onDrag = OnRotateEvent;
        UIEventListener.Get(mPropBtn).onClick = ClickPanelBtn;
        UIEventListener.Get(mEquipBtn).onClick = ClickPanelBtn;
        UIEventListener.Get(mSkillBtn).onClick = ClickPanelBtn;
        UIEventListener.Get(mSkinBtn).onClick = OnclickmSkinBtn;

        UIEventListener.Get(mRoleUpBtn).onClick = ClickRoleUpEvent;
        UIEventListener.Get(mRoleUpBtn2).onClick = ClickRoleUpEvent2;
        UIEventListener.Get(mRoleEvoBtn).onClick = ClickRoleEvoEvent;

        // The weapon up click is attached to the "bg" child, not to the button root.
        UIEventListener.Get(mEquipUp.transform.FindChild("bg").gameObject).onClick = ClickWeaponUpEvent;
        UIEventListener.Get(mEquipUp2).onClick = ClickWeaponUpEvent2;
       
        UIEventListener.Get(mRoleBuyBtn).onClick = ClickRoleBuyEvent;

        UIEventListener.Get(mSkillBuyBtn).onClick = ClickSkillBuyEvent;

        UIEventListener.Get(mFormationTrans.FindChild("btn").gameObject).onClick = ClickFormationEvent;
        
        UIEventListener.Get(mChoseRoleBtn).onClick = ClickRoleEvent;
        UIEventListener.Get(mChoseBabyRtn).onClick = ClickBabyEvent;

        UIEventListener.Get(mBabyBuyBtn).onClick = ClickBabyBuyEvent;
        UIEventListener.Get(mBabyComposeBtn).onClick = ClickBabyComposeEvent;
        UIEventListener.Get(mBabyUpBtn).onClick = ClickBabyUpEvent;
        UIEventListener.Get(mBabyUpBtn2).onClick = ClickBabyUpEvent2;

        UIEventListener.Get(mFightBtn).onClick = ClickFightBtnEvent;
        UIEventListener.Get(mSkill2Click).onClick = ClickSkill2Click;
    }

    /// <summary>
    /// Skins are not offered here; the button only shows a hint.
    /// </summary>
    private void OnclickmSkinBtn(GameObject go)
    {
        MsgHintController.getInstance().Hint(TextItemManager.getInstance().GetText("maincity_skinwarning"));
    }
    /// <summary>
    /// Detaches the dispatcher callbacks and clears the click handlers set in RisEventListener.
    /// </summary>
    private void RemoveListener()
    {
        IClientEventManager.ClientDispatcher.RemoveEventListener(HeroDetailController.Event_ChangeRole, ClickRoleCallBack);
        IClientEventManager.ClientDispatcher.RemoveEventListener(HeroDetailController.Event_ChangeBaby, ClickBabyCallBack);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", PayCallBack);
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_BuyHeroSuccess", HeroUnLockCallBack);
        
        UIEventListener.Get(mPropBtn).onClick = null;
        UIEventListener.Get(mEquipBtn).onClick = null;
        UIEventListener.Get(mSkillBtn).onClick = null;
        UIEventListener.Get(mSkinBtn).onClick = null;

        UIEventListener.Get(mRoleUpBtn).onClick = null;
        UIEventListener.Get(mRoleUpBtn2).onClick = null;
        UIEventListener.Get(mRoleEvoBtn).onClick = null;

        UIEventListener.Get(mEquipUp.transform.FindChild("bg").gameObject).onClick = null;
        UIEventListener.Get(mEquipUp2).onClick = null;

        UIEventListener.Get(mRoleBuyBtn).onClick = null;

        UIEventListener.Get(mFormationTrans.FindChild("btn").gameObject).onClick =  null;

        UIEventListener.Get(mChoseRoleBtn).onClick = null;
        UIEventListener.Get(mChoseBabyRtn).onClick = null;

        UIEventListener.Get(mBabyBuyBtn).onClick = null;
        UIEventListener.Get(mBabyComposeBtn).onClick = null;
        UIEventListener.Get(mBabyUpBtn).onClick = null;
        UIEventListener.Get(mBabyUpBtn2).onClick = null;
        UIEventListener.Get(mFightBtn).onClick = null;

        UIEventListener.Get(mSkill2Click).onClick = null;
    }

    /// <summary>
    /// Listeners are removed first so no callback reaches the fields nulled below. Delayed effect
    /// steps check for a null transform on their own.
    /// </summary>
    public override void Destroy()
    {
        RemoveListener();

        //btn
        mPropBtn = null;
        mEquipBtn = null;
        mSkillBtn = null;
        mSkinBtn = null;
        //prop
        mPropPanel = null;
        mRoleUpEffect = null;
        mRoleUpEffect2 = null;

        mBabyUpEffect = null;
        mBabyUpEffect2 = null;

        mRoleUpBtn = null;
        mRoleUpBtn2 = null;
        mRoleEvoBtn = null;
        mRoleBuyBtn = null;
        //Equip 
        mEquipPanel = null;
        mEquipUp = null;
        mEquipUp2 = null;
        //skill
        mSkillPanel = null;

        //fightpowerLabel
        mFightPowerLabel = null;

        //all role list
        mHerosTrans = null;
        mBabyTrans = null;
        mHeroItem = null;
        mBabyItem = null;
        mFormationTrans = null;
        //chose role panel
        mChoseRoleBtn = null;
        mChoseBabyRtn = null;
        //heros
        foreach (RoleItem role in mRoleList.Values)
        {
            // Each item is told to destroy itself before its map is cleared and dropped.
            role.OnDestroy();
        }
        mRoleList.Clear();
        mRoleList = null;

        foreach (BabyItem role in mBabyList.Values)
        {
            role.OnDestroy();
        }
        mBabyList.Clear();
        mBabyList = null;
        mTransContain.Clear();
        mTransContain = null;
        // The base teardown runs last, after this screen's references are released.
        base.Destroy();
    }

}
