/*
 * Runs a dungeon chapter screen with a normal page and a super page. Each page shows one chapter
 * prefab at a time; prefabs are loaded on demand from a path table and cached per page by chapter
 * number. On init the screen finds its child objects, builds the star reward box and buff icons,
 * and lets CheckTypeIn choose the starting page, chapter and section, either from the dungeon
 * controller's jump data or from the furthest progress. The arrow buttons start a cross-fade
 * between two chapter widgets, which OnUpdate advances each frame; while isChangeChapter is set,
 * page and chapter clicks are ignored. ChapterItem2 wraps one chapter prefab and builds its
 * section items and star-reward states from the player's mission record.
 */
using UnityEngine;
using System.Collections.Generic;
//副本UI整合

public class UIDungeon2 : UITop
{
    /// <summary>
    /// Full pixel width of the star progress bar. SetRewardDisplay scales it by earned over
    /// possible stars, so 9 of 18 stars gives 377 * 0.5 = 188.5, truncated to 188.
    /// </summary>
    const float StarBarLength = 377f;
    //主类
    private int NormalChapterMax = 3;
    private int SuperChapterMax = 3;
    /// <summary>
    /// CheckTypeIn overwrites this with the section part of the player's furthest normal progress.
    /// The 3 only holds before that call.
    /// </summary>
    private int NormalSectionMax = 3;
    private int SuperSectionMax = 3;

    private Transform mNormalChapters;
    private Transform mSuperChapters;
    private GameObject mLeft;
    private GameObject mRight;

    private GameObject mNormalBtn;
    private GameObject mSuperBtn;
    private GameObject mNextBtn;

    private bool mNormalInit;
    private bool mSuperInit;

    private GameObject mHeroPanel;

    /// <summary>
    /// Caches of built chapter items for the normal and super pages, keyed by chapter number.
    /// GetChpater fills them through CreatChapter, and Clear empties them.
    /// </summary>
    private Dictionary<int, ChapterItem2> mChapterNs;
    private Dictionary<int, ChapterItem2> mChapterSs;

    /// <summary>
    /// The chapter currently shown on each page. GetPreChapter picks between them by currentPage.
    /// </summary>
    private ChapterItem2 mPreNormalChapter;
    private ChapterItem2 mPreSuperChapter;
    /// <summary>
    /// Set only in CallBackSectionClick2 and read by ClickEventFightBtn's lock check.
    /// </summary>
    private SectionItem2 mPreSection;

    /// <summary>
    /// Starts at -1 so the first ChangePanel call is never skipped by its same-page check.
    /// Afterwards 0 is the normal page and 1 the super page.
    /// </summary>
    private int currentPage = -1;
    private int currentNormalChapter;
    private int currentSupterChapter;

    //底部链接
    private UILabel mNoviceLabel;

    private UILabel mDragonLabel;
    private UILabel mFourDragonLabel;

    private GameObject mQDALBtn;

    private GameObject mDragonBtn;

    private GameObject mFourDragon;

    private GameObject mSkillBtn;

    private GameObject mRstnbag;

    /// <summary>
    /// Chapter parts of the player's furthest normal and super progress. They are the upper bounds
    /// for arrow navigation.
    /// </summary>
    int currentNormalChapterMax;
    int currentSupterChapterMax;

    /// <summary>
    /// Prefab paths keyed by chapter number, filled in StartPreLoad. CreatChapter indexes these
    /// dictionaries directly, so a chapter number with no entry throws KeyNotFoundException.
    /// </summary>
    Dictionary<int, string> mNLevelPaths;
    Dictionary<int, string> mSLevelPaths;

    /// <summary>
    /// During a chapter change, page1 is the incoming chapter's widget that fades in and page2 is
    /// the outgoing one that fades out.
    /// </summary>
    UIWidget page1;
    UIWidget page2;
    /// <summary>
    /// True while the cross-fade runs. The page and arrow click handlers return at once while it is
    /// set, and OnUpdate advances the fade only while it is set.
    /// </summary>
    private bool isChangeChapter;

    /// <summary>
    /// Holds the single box that InitStarReward creates, so SetRewardDisplay shows only the first
    /// reward state of a chapter.
    /// </summary>
    private List<StarRewardBox> mRewards;

    private UISprite mStarBar;
    private UILabel mSrarNum;

    private Transform mRewardTrans;
    private Transform mBuffTrans;

    private List<FightBuffItem> mFightBuffs;

    /// <summary>
    /// A currentPage of 0 gives the normal chapter. Any other value gives the super chapter,
    /// including -1 before the first ChangePanel.
    /// </summary>
    private ChapterItem2 GetPreChapter()
    {
        if (currentPage == 0)
        {
            return mPreNormalChapter;
        }
        else
        {
            return mPreSuperChapter;
        }
    }

    /// <summary>
    /// The path dictionaries must exist before Init, because StartPreLoad adds into them.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();
        mNLevelPaths = new Dictionary<int, string>();
        mSLevelPaths = new Dictionary<int, string>();
        Init();
    }

    /// <summary>
    /// Registers seven normal chapters and one super chapter. Dictionary.Add throws on a duplicate
    /// key, so this can run only once per pair of dictionaries.
    /// </summary>
    void StartPreLoad()
    {
        mNLevelPaths.Add(1, "force/uinew/dungeon/chapter/chapter1");
        mNLevelPaths.Add(2, "force/uinew/dungeon/chapter/chapter2");
        mNLevelPaths.Add(3, "force/uinew/dungeon/chapter/chapter3");
        mNLevelPaths.Add(4, "force/uinew/dungeon/chapter/chapter4");
        mNLevelPaths.Add(5, "force/uinew/dungeon/chapter/chapter5");
        mNLevelPaths.Add(6, "force/uinew/dungeon/chapter/chapter6");
        mNLevelPaths.Add(7, "force/uinew/dungeon/chapter/chapter7");

        mSLevelPaths.Add(1, "force/uinew/dungeon/schapter/chapter1");
    }

    /// <summary>
    /// The order matters. Paths are registered before any chapter is built, child lookups come
    /// before the reward box, buffs and listeners that use them, and the chapter caches exist
    /// before CheckTypeIn builds chapters.
    /// </summary>
    void Init()
    {
        StartPreLoad();

        mLeft = transform.FindChild("content/LC/left").gameObject;
        mRight = transform.FindChild("content/RC/right").gameObject;

        mNormalChapters = transform.FindChild("content/CC/content/normal");
        mSuperChapters = transform.FindChild("content/CC/content/super");

        mNormalBtn = transform.FindChild("content/LC/btns/btn_normal").gameObject;
        mSuperBtn = transform.FindChild("content/LC/btns/btn_super").gameObject;


        mBuffTrans = transform.FindChild("content/CB/buffpanel");
        mRewardTrans = transform.FindChild("content/LB/rewardpanel");
        mStarBar = mRewardTrans.FindChild("starpower/bar").GetComponent<UISprite>();
        mSrarNum = mRewardTrans.FindChild("star/num").GetComponent<UILabel>();

        mQDALBtn = transform.FindChild("content/CT/content/item_qdal").gameObject;

        mDragonBtn = transform.FindChild("content/CT/content/item_dragon").gameObject;
        mDragonLabel = transform.FindChild("content/CT/content/item_dragon/label").GetComponent<UILabel>();

        mFourDragon = transform.FindChild("content/CT/content/item_four").gameObject;
        mFourDragonLabel = transform.FindChild("content/CT/content/item_four/label").GetComponent<UILabel>();

        mSkillBtn = transform.FindChild("content/CT/content/item_carskill").gameObject;

        mRstnbag = transform.FindChild("content/CT/content/item_rstn").gameObject;
        // Always hidden here, though RisEventListener still binds its click handler.
        mRstnbag.SetActive(false);

        mChapterNs = new Dictionary<int, ChapterItem2>();
        mChapterSs = new Dictionary<int, ChapterItem2>();


        // CheckTypeIn needs the reward box from InitStarReward, because it ends by calling
        // SetRewardDisplay.
        InitStarReward();
        CheckTypeIn();
        SetBuffDisplay();
        RisEventListener();

        ShowChargeBtn();
    }

    /// <summary>
    /// Each of the four buttons is hidden unless its config getter returns exactly 1. Nothing here
    /// shows them again.
    /// </summary>
    void ShowChargeBtn()
    {
        if (GameConfig.GetQianDiChargeMission() != 1)
        {
            mQDALBtn.SetActive(false);
        }
        if (GameConfig.GetDragonChargeMain() != 1)
        {
            mDragonBtn.SetActive(false);
        }
        if (GameConfig.GetCarSkillChargeMain() != 1)
        {
            mSkillBtn.SetActive(false);
        }
        if (GameConfig.GetFourDragonChargeMain() != 1)
        {
            mFourDragon.SetActive(false);
        }
    }

    /// <summary>
    /// A type of 0 means the screen was opened directly. A type above 0 means it was opened with a
    /// target chapter and section, and a type of 1 also starts the fight flow for that section.
    /// When guide condition 11 holds, both values are forced to 0, which means a direct entry on
    /// the normal page.
    /// </summary>
    void CheckTypeIn()
    {
        int type = DungeonController.getInstance().GetTypeIn();
        int dungeonType = DungeonController.getInstance().GetDungeonType();

        if (UserGuideController.getInstance().CheckGuideConditionContent(11))
        {
            type = 0;
            dungeonType = 0;
        }

        // GetMissionChapterSection returns [chapter, section] of the furthest progress: 0 asks for
        // normal progress and 1 for super.
        List<int> normalMax = ServiceManager.ServiceScene.GetMainRole().GetMissionChapterSection(0);
        currentNormalChapterMax = normalMax[0];
        NormalSectionMax = normalMax[1];
        List<int> SuperMax = ServiceManager.ServiceScene.GetMainRole().GetMissionChapterSection(1);
        currentSupterChapterMax = SuperMax[0];
        SuperSectionMax = SuperMax[1];

        // Runs before any chapter is selected so that currentPage is set. CallBackSectionClick and
        // CallBackSectionClick2 read the page's chapter through GetPreChapter.
        ChangePanel(dungeonType);

        if (type > 0)//跳转过来的
        {
            int chapter = DungeonController.getInstance().GetDungeonChapter();
            int section = DungeonController.getInstance().GetDungeonSection();
            if (dungeonType == 0)
            {
                currentNormalChapter = chapter;
                mPreNormalChapter = GetChpater(0, currentNormalChapter);
                mPreNormalChapter.SetSelect();

                // Only a type of 1 opens the fight flow. CallBackSectionClick2 also records
                // mPreSection.
                if (type == 1)
                {
                    CallBackSectionClick2(section);
                }

                // The super page is still prepared at its furthest chapter, so switching pages
                // shows a chapter.
                currentSupterChapter = SuperMax[0];
                mPreSuperChapter = GetChpater(1, currentSupterChapter);
                mPreSuperChapter.SetSelect();

                // currentPage is 0 here, so the furthest section of the normal chapter is
                // highlighted when the target is the furthest chapter.
                if (chapter == currentNormalChapterMax)
                {
                    CallBackSectionClick(NormalSectionMax);
                }
                SetRewardDisplay(mPreNormalChapter);
            }
            else//超级
            {
                currentNormalChapter = currentNormalChapterMax;
                mPreNormalChapter = GetChpater(0, currentNormalChapter);
                mPreNormalChapter.SetSelect();

                currentSupterChapter = chapter;
                mPreSuperChapter = GetChpater(1, currentSupterChapter);
                mPreSuperChapter.SetSelect();

                // currentPage is 1 in this branch. The furthest super section is highlighted only
                // if its condition check passes.
                if (chapter == currentSupterChapterMax)
                {
                    SubSMissionData data = ConfigManager.Instance.SMissionConfigClass.GetSubMissionData(chapter, SuperSectionMax);
                    if (data.CheckCondition())
                    {
                        CallBackSectionClick(SuperSectionMax);
                    }
                }

                // If the target section fails its condition and the type is 1, the fight flow
                // opens the section before it instead. For example, a failing section 4 opens
                // section 3, and a failing section 1 opens nothing.
                SubSMissionData data2 = ConfigManager.Instance.SMissionConfigClass.GetSubMissionData(chapter, section);
                if (data2.CheckCondition())
                {
                    if (type == 1)
                    {
                        CallBackSectionClick2(section);
                    }
                }
                else
                {
                    if (section > 1 && type == 1)
                    {
                        CallBackSectionClick2(section - 1);
                    }
                }
                // ChangePanel(1) has already hidden the reward panel, so this display is not
                // visible on the super page.
                SetRewardDisplay(mPreNormalChapter);
            }

        }
        else
        {
            // Direct entry selects the furthest chapter on both pages. mSections is keyed from 1,
            // so NormalSectionMax must be one of its keys or the indexer throws.
            currentNormalChapter = currentNormalChapterMax;
            mPreNormalChapter = GetChpater(0, currentNormalChapter);
            mPreNormalChapter.SetSelect();
            SectionItem2 mSctionItem = mPreNormalChapter.mSections[NormalSectionMax];
            mSctionItem.SetSelect();



            currentSupterChapter = currentSupterChapterMax;
            mPreSuperChapter = GetChpater(1, currentSupterChapter);
            mPreSuperChapter.SetSelect();
            int SMax = SuperSectionMax;
            // If the furthest super section fails its condition, the one before it is highlighted.
            // For example, SMax 4 highlights 3, and SMax 1 highlights nothing.
            SubSMissionData data3 = ConfigManager.Instance.SMissionConfigClass.GetSubMissionData(currentSupterChapter, SMax);
            if (data3.CheckCondition())
            {
                mPreSuperChapter.mSections[SMax].SetSelect();
            }
            else
            {
                if (SMax > 1)
                {
                    mPreSuperChapter.mSections[SMax - 1].SetSelect();
                }
            }
            SetRewardDisplay(mPreNormalChapter);
        }
        CheckLeftRightBtn();
        // Clears the controller's jump data so that a later open starts with a type of 0 unless
        // new data is set.
        DungeonController.getInstance().SetDungeonData(0, 0, 0, 0);
    }

    /// <summary>
    /// args must be a boxed int. Only 11 refreshes the counts on the buff items; any other value is
    /// ignored.
    /// </summary>
    public override void UIFresh(object args)
    {
        int type = (int)(args);
        if (type == 11)
        {
            foreach (FightBuffItem item in mFightBuffs)
            {
                item.CheckItemNum();
            }
        }
    }
    /// <summary>
    /// Returns early when the page is already shown. An index other than 0 or 1 toggles nothing but
    /// is still stored in currentPage.
    /// </summary>
    public void ChangePanel(int index)
    {
        if (currentPage == index)
        {
            return;
        }
        if (index == 0)
        {
            mNormalBtn.transform.FindChild("active").gameObject.SetActive(true);
            mNormalBtn.transform.FindChild("disactive").gameObject.SetActive(false);
            mSuperBtn.transform.FindChild("active").gameObject.SetActive(false);
            mSuperBtn.transform.FindChild("disactive").gameObject.SetActive(true);

            mNormalChapters.gameObject.SetActive(true);
            mSuperChapters.gameObject.SetActive(false);
            SetRewardShow(true);
        }
        else if (index == 1)
        {
            mNormalBtn.transform.FindChild("active").gameObject.SetActive(false);
            mNormalBtn.transform.FindChild("disactive").gameObject.SetActive(true);
            mSuperBtn.transform.FindChild("active").gameObject.SetActive(true);
            mSuperBtn.transform.FindChild("disactive").gameObject.SetActive(false);

            mNormalChapters.gameObject.SetActive(false);
            mSuperChapters.gameObject.SetActive(true);
            SetRewardShow(false);
        }
        currentPage = index;
        CheckLeftRightBtn();
    }

    void OnClickTypeBtn1(GameObject go)
    {
        if (isChangeChapter)
        {
            return;
        }
        ChangePanel(0);
    }

    void OnClickTypeBtn2(GameObject go)
    {
        if (isChangeChapter)
        {
            return;
        }
        ChangePanel(1);
    }

    /// <summary>
    /// Moves one chapter back if the result stays within 1 to the furthest chapter. For example,
    /// current 3 goes to 2, and current 1 gives 0 and returns.
    /// </summary>
    void OnClickLeftChapter(GameObject go)
    {
        if (isChangeChapter)
        {
            return;
        }
        int chapter = 0;
        int maxChapter = 0;
        if (currentPage == 0)
        {
            chapter = currentNormalChapter - 1;
            maxChapter = currentNormalChapterMax;
        }
        else if (currentPage == 1)
        {
            chapter = currentSupterChapter - 1;
            maxChapter = currentSupterChapterMax;
        }

        if (chapter < 1 || chapter > maxChapter)
        {
            return;
        }
        GotoChapter(chapter);
        CheckLeftRightBtn();
    }

    /// <summary>
    /// Moves one chapter forward within the same bounds. For example, with current 5 and max 5, the
    /// target 6 is above max and the method returns.
    /// </summary>
    void OnClickRightChapter(GameObject go)
    {
        if (isChangeChapter)
        {
            return;
        }
        int chapter = 0;
        int maxChapter = 0;
        if (currentPage == 0)
        {
            chapter = currentNormalChapter + 1;
            maxChapter = currentNormalChapterMax;
        }
        else if (currentPage == 1)
        {
            chapter = currentSupterChapter + 1;
            maxChapter = currentSupterChapterMax;
        }

        if (chapter < 1 || chapter > maxChapter)
        {
            return;
        }
        GotoChapter(chapter);

        CheckLeftRightBtn();
    }

    /// <summary>
    /// On chapter 1 the left arrow is hidden, and the right arrow shows only if more than one
    /// chapter is unlocked. At or past the furthest chapter, only the left arrow shows. Otherwise
    /// both show. The activeSelf checks skip SetActive calls that would change nothing.
    /// </summary>
    void CheckLeftRightBtn()
    {
        int chapter = 0;
        int maxChapter = 0;
        if (currentPage == 0)
        {
            chapter = currentNormalChapter;
            maxChapter = currentNormalChapterMax;
        }
        else if (currentPage == 1)
        {
            chapter = currentSupterChapter;
            maxChapter = currentSupterChapterMax;
        }

        if (chapter == 1)
        {
            if (mLeft.activeSelf)
            {
                mLeft.gameObject.SetActive(false);
            }
            if (maxChapter == 1)
            {
                if (mRight.activeSelf)
                {
                    mRight.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!mRight.activeSelf)
                {
                    mRight.gameObject.SetActive(true);
                }
            }
        }
        else if (chapter >= maxChapter)
        {
            if (!mLeft.activeSelf)
            {
                mLeft.gameObject.SetActive(true);
            }
            if (mRight.activeSelf)
            {
                mRight.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!mLeft.activeSelf)
            {
                mLeft.gameObject.SetActive(true);
            }
            if (!mRight.activeSelf)
            {
                mRight.gameObject.SetActive(true);
            }
        }

    }

    /// <summary>
    /// The hero detail type-in is set before either path. While guide condition 11 holds, the flow
    /// goes straight into the carbon and skips the lock check. Otherwise mPreSection must already
    /// be set, a locked section shows the condition hint, and an unlocked one opens the hero detail
    /// UI.
    /// </summary>
    void ClickEventFightBtn(GameObject go)
    {
        HeroDetailController.getInstance().SetTypeIn(2, 1, 1);

        if (UserGuideController.getInstance().CheckGuideConditionContent(11))
        {
            CarbonMissionController.getInstance().GetInCarbon();
            return;
        }
        if (mPreSection.IsLock())
        {
            string hint = TextItemManager.getInstance().GetText("dungeonui_condition3");
            MsgHintController.getInstance().Hint(hint);
            return;
        }
        HeroDetailController.getInstance().InitUI();
    }

    /// <summary>
    /// Each gift button sets the gift controller's Id before InitUI so the UI opens with that id,
    /// then sends its event name.
    /// </summary>
    void ClickQDALEvent(GameObject go)
    {
        DragonNewGiftController.GetInstance().Id = 1053;
        DragonNewGiftController.GetInstance().InitUI();
        CSharpRoot.Instance.SendEvent("event_053");
    }

    void ClickDragonEvent(GameObject go)
    {
        DragonNewGiftController.GetInstance().Id = 1051;
        DragonNewGiftController.GetInstance().InitUI();
        CSharpRoot.Instance.SendEvent("event_048");
    }

    void ClickFourDragonEvent(GameObject go)
    {
        DragonNewGiftController.GetInstance().Id = 1052;
        DragonNewGiftController.GetInstance().InitUI();
        CSharpRoot.Instance.SendEvent("event_049");
    }

    void ClickSkillEvent(GameObject go)
    {
        // Passes this UI's path to the skill controller before it opens.
        CarSkillController.getInstance().SetPath(UIPath);
        CarSkillController.getInstance().InitUI();
        CSharpRoot.Instance.SendEvent("event_050");
    }

    void ClickRstnEvent(GameObject go)
    {
        DragonNewGiftController.GetInstance().Id = 1055;
        DragonNewGiftController.GetInstance().InitUI();
        CSharpRoot.Instance.SendEvent("event_055");
    }

    /// <summary>
    /// Only highlights the section in the current page's chapter; it does not set mPreSection or
    /// start a fight. index is a section number from 1.
    /// </summary>
    void CallBackSectionClick(int index)
    {
        SectionItem2 section = GetPreChapter().mSections[index];
        section.SetSelect();
    }

    /// <summary>
    /// Takes object because it is also the "Event_SeletSection" listener, and args must be a boxed
    /// int. It records the section, sends the chapter number, section and page to the carbon
    /// controller, then runs the fight button logic.
    /// </summary>
    void CallBackSectionClick2(object args)
    {
        int index = (int)args;
        SectionItem2 section = GetPreChapter().mSections[index];
        mPreSection = section;
        CarbonMissionController.getInstance().SetClickCarbonInfo(GetPreChapter().Index, index, currentPage, 0);
        Debug.Log("get section click");
        ClickEventFightBtn(null);
    }



    /// <summary>
    /// Builds the chapter on first request and returns the cached item afterwards. A type other
    /// than 0 or 1 returns null.
    /// </summary>
    public ChapterItem2 GetChpater(int type, int chapterindex)
    {
        if (type == 0)
        {
            if (mChapterNs.ContainsKey(chapterindex))
            {
                return mChapterNs[chapterindex];
            }
            return CreatChapter(mNormalChapters, type, chapterindex, mChapterNs);
        }
        else if (type == 1)
        {
            if (mChapterSs.ContainsKey(chapterindex))
            {
                return mChapterSs[chapterindex];
            }
            return CreatChapter(mSuperChapters, type, chapterindex, mChapterSs);
        }
        return null;
    }

    /// <summary>
    /// The path serves as both resource path and file name. The instance is parented under the page
    /// container with its local transform reset, and it is named after its chapter number.
    /// </summary>
    ChapterItem2 CreatChapter(Transform parent, int type, int chapterindex, Dictionary<int, ChapterItem2> list)
    {
        string path = string.Empty;
        if (type == 0)
        {
            path = mNLevelPaths[chapterindex];
        }
        else if (type == 1)
        {
            path = mSLevelPaths[chapterindex];
        }
        string fileName = path;
        Object go = IResManager.Instance.GetRes(path, fileName);
        GameObject item = GameObjectTool.Instantiate(go) as GameObject;

        item.transform.parent = parent;
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.identity;
        item.name = chapterindex.ToString();

        ChapterItem2 chapter = ChapterItem2.CreatChapter(type, chapterindex, item);
        // New chapters start hidden; callers show them with SetSelect. GetChpater checks
        // ContainsKey first, so the Add below does not see duplicates.
        chapter.SetDisSeltect();
        list.Add(chapterindex, chapter);
        return chapter;
    }

    /// <summary>
    /// Captures the incoming widget in page1 and the outgoing one in page2 before updating the
    /// current chapter number. The incoming widget starts active at half alpha, and the fade itself
    /// runs in ChangeChapter.
    /// </summary>
    public void GotoChapter(int chapter)
    {
        if (currentPage == 0)
        {
            ChapterItem2 tempItem1 = GetChpater(currentPage, chapter);
            tempItem1.SetDisSeltect();
            page1 = tempItem1.transform.GetComponent<UIWidget>();

            ChapterItem2 tempItem2 = GetChpater(currentPage, currentNormalChapter);
            page2 = tempItem2.transform.GetComponent<UIWidget>();
            currentNormalChapter = chapter;
        }
        else if (currentPage == 1)
        {
            ChapterItem2 tempItem1 = GetChpater(currentPage, chapter);
            tempItem1.SetSelect();
            page1 = tempItem1.transform.GetComponent<UIWidget>();

            ChapterItem2 tempItem2 = GetChpater(currentPage, currentSupterChapter);
            page2 = tempItem2.transform.GetComponent<UIWidget>();
            currentSupterChapter = chapter;
        }
        page1.alpha = 0.5f;
        page1.gameObject.SetActive(true);
        isChangeChapter = true;
    }

    /// <summary>
    /// Each frame the incoming alpha rises by 2 per second and the outgoing alpha falls by 3 per
    /// second. From 1, the outgoing page reaches 0 in about a third of a second, roughly 20 frames
    /// at 60 fps. Then both alphas snap to their final values, the old page is hidden, and the new
    /// chapter is selected.
    /// </summary>
    void ChangeChapter()
    {

        if (page2.alpha > 0)
        {
            page1.alpha += Time.deltaTime * 2;
            page2.alpha -= Time.deltaTime * 3;
        }
        else
        {
            page1.alpha = 1;
            page2.alpha = 0;
            page2.gameObject.SetActive(false);
            isChangeChapter = false;
            ChapterItem2 select = null;
            if (currentPage == 0)
            {
                select = GetChpater(currentPage, currentNormalChapter);
                mPreNormalChapter = select;
                // Only the normal page automatically highlights the furthest section when it
                // arrives at the furthest chapter.
                if (currentNormalChapter == currentNormalChapterMax)
                {
                    CallBackSectionClick(NormalSectionMax);
                }
            }
            else if (currentPage == 1)
            {
                select = GetChpater(currentPage, currentSupterChapter);
                mPreSuperChapter = select;
            }
            select.SetSelect();
            SetRewardDisplay(select);
        }
    }

    /// <summary>
    /// The owner must call this every frame. Without it a started fade never finishes, and
    /// isChangeChapter keeps blocking clicks.
    /// </summary>
    public void OnUpdate()
    {
        if (isChangeChapter)
        {
            ChangeChapter();
        }
    }

    /// <summary>
    /// The two dispatcher listeners are removed in RemoveListener with the same method groups.
    /// </summary>
    void RisEventListener()
    {
        IClientEventManager.ClientDispatcher.AddEventListener(
            "Event_SeletSection", CallBackSectionClick2);
        UIEventListener.Get(mLeft).onClick = OnClickLeftChapter;
        UIEventListener.Get(mRight).onClick = OnClickRightChapter;
        UIEventListener.Get(mNormalBtn).onClick = OnClickTypeBtn1;
        UIEventListener.Get(mSuperBtn).onClick = OnClickTypeBtn2;

        UIEventListener.Get(mQDALBtn).onClick = ClickQDALEvent;
        UIEventListener.Get(mDragonBtn).onClick = ClickDragonEvent;
        UIEventListener.Get(mFourDragon).onClick = ClickFourDragonEvent;
        UIEventListener.Get(mSkillBtn).onClick = ClickSkillEvent;
        UIEventListener.Get(mRstnbag).onClick = ClickRstnEvent;
        //绑定充值回调接口
        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);

    }

    /// <summary>
    /// Removes both dispatcher listeners and clears the four navigation click handlers.
    /// </summary>
    void RemoveListener()
    {
        IClientEventManager.ClientDispatcher.RemoveEventListener(
            "Event_SeletSection", CallBackSectionClick2);
        UIEventListener.Get(mNormalBtn).onClick = null;
        UIEventListener.Get(mSuperBtn).onClick = null;
        UIEventListener.Get(mLeft).onClick = null;
        UIEventListener.Get(mRight).onClick = null;

        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
    }

    /// <summary>
    /// obj is expected to be PayCallBackEventArgs. Every callback unpauses the game. Only ids in
    /// the "Strong_Skill" group trigger the skill purchase and a success hint, which is formatted
    /// with the role's current skill value.
    /// </summary>
    void OnPayCallBack(object obj)
    {
        PayCallBackEventArgs eventArgs = obj as PayCallBackEventArgs;
        string id = eventArgs.id;
        IHelp.SetGamePause(false);
        if (IAPPropID.IDContrains("Strong_Skill", id))
        {
            ServiceManager.ServiceScene.GetMainRole().BuyCardSkill();
            string msg1 = TextItemManager.getInstance().GetText("carskill_success");
            string msg = string.Format(msg1, ServiceManager.ServiceScene.GetMainRole().GetCarSkill());
            MsgHintController.getInstance().Hint(msg);
        }
    }

    void InitStarReward()
    {
        // A single box is built from the "reward" child.
        mRewards = new List<StarRewardBox>();
        Transform reward = mRewardTrans.FindChild("reward");
        StarRewardBox box = StarRewardBox.CreatReward(null, reward.gameObject);
        mRewards.Add(box);
    }

    void SetRewardShow(bool flag)
    {
        mRewardTrans.gameObject.SetActive(flag);
    }

    //设置副本奖励
    void SetRewardDisplay(ChapterItem2 chapter)
    {
        // Each box gets the chapter's reward state at the same position, and boxes beyond the list
        // get null.
        List<StarRewardState> list = chapter.mRewardList;
        for (int i = 0; i < mRewards.Count; i++)
        {
            if (i < list.Count)
            {
                mRewards[i].SetData(list[i]);
            }
            else
            {
                mRewards[i].SetData(null);
            }
        }

        int StarNum = chapter.GetChapterStar();
        // Possible stars are 3 per section. For example, 10 sections with 12 stars gives f = 0.4
        // and a bar width of 150, from 150.8 truncated. No stars hides the bar.
        int maxStar = chapter.mSections.Count * 3;
        float f = (float)StarNum / (float)maxStar;
        if (f == 0)
        {
            mStarBar.gameObject.SetActive(false);
        }
        else
        {
            if (!mStarBar.gameObject.activeSelf)
            {
                mStarBar.gameObject.SetActive(true);
            }
            mStarBar.width = (int)(StarBarLength * f);
        }
        // The "GetNum" text is formatted with the earned stars as {0} and the possible stars as
        // {1}.
        string text1 = TextItemManager.getInstance().GetText("GetNum");
        mSrarNum.text = string.Format(text1, StarNum, maxStar);
    }
    //增益设置

    void SetBuffDisplay()
    {
        // For each configured buff, the child "buff" plus the buff's index must exist under the
        // buff panel. The items are kept so UIFresh can refresh their counts.
        mFightBuffs = new List<FightBuffItem>();
        List<FightBuffData> datas = ConfigManager.Instance.FightBuffClass.GetAllBuff();
        for (int i = 0; i < datas.Count; i++)
        {
            FightBuffData data = datas[i];
            Transform icon = mBuffTrans.FindChild("buff" + data.index);
            FightBuffItem item = FightBuffItem.CreatItem(data, icon.gameObject);
            mFightBuffs.Add(item);
        }
    }

    /// <summary>
    /// Calls OnDestroy on every cached chapter, then sets both caches to null, so GetChpater must
    /// not run afterwards.
    /// </summary>
    void Clear()
    {
        foreach (ChapterItem2 chapter in mChapterNs.Values)
        {
            chapter.OnDestroy();
        }
        mChapterNs.Clear();
        mChapterNs = null;

        foreach (ChapterItem2 chapter in mChapterSs.Values)
        {
            chapter.OnDestroy();
        }
        mChapterSs.Clear();
        mChapterSs = null;
    }

    /// <summary>
    /// Listeners are removed before the chapter data is cleared, then the base class tears down.
    /// </summary>
    public override void Destroy()
    {
        RemoveListener();
        mLeft = null;
        mRight = null;
        Clear();
        base.Destroy();
    }
}

/// <summary>
/// Wraps one instantiated chapter prefab: its name label, its section items keyed by section
/// number, and its star-reward states.
/// </summary>
public class ChapterItem2
{
    public GameObject root;
    public Transform transform;
    public int Type;
    public int Index;

    private UILabel mChapterNmae;
    private Transform mSectionTrans;

    /// <summary>
    /// isShow mirrors the root's active state as set by SetSelect and SetDisSeltect. Inited makes
    /// InitSections run once.
    /// </summary>
    public bool isShow;
    public bool Inited;

    public Dictionary<int, SectionItem2> mSections;
    public List<StarRewardState> mRewardList;

    /// <summary>
    /// The fields are assigned before Init because Init reads transform, Type and Index.
    /// </summary>
    public static ChapterItem2 CreatChapter(int type, int index, GameObject model)
    {
        ChapterItem2 item = new ChapterItem2();
        item.root = model;
        item.transform = model.transform;
        item.Type = type;
        item.Index = index;
        item.Init();
        return item;

    }

    /// <summary>
    /// Any non-zero Type reads the super mission config here. Sections are built before the reward
    /// data.
    /// </summary>
    void Init()
    {
        mSectionTrans = transform.FindChild("levels");
        mChapterNmae = transform.FindChild("name").GetComponent<UILabel>();
        MissionData data = null;
        if (Type == 0)
        {
            data = ConfigManager.Instance.MissionConfigClass.GetMissionData(Index);
        }
        else
        {
            data = ConfigManager.Instance.SMissionConfigClass.GetMissionData(Index);
        }

        mChapterNmae.text = data.name;

        InitSections();

        SetRewardData();
    }

    /// <summary>
    /// Sums the star counts of all built sections.
    /// </summary>
    public int GetChapterStar()
    {
        int num = 0;
        foreach (SectionItem2 section in mSections.Values)
        {
            num += section.GetSectionStarNum();

        }
        return num;
    }

    /// <summary>
    /// Creates one state per configured chapter reward. Each state carries its claim status, the
    /// reward, the earned stars and the possible stars (3 per section in the mission record), plus
    /// the chapter and type. A Type other than 0 or 1 only logs an error, and rewards stays null.
    /// </summary>
    void SetRewardData()
    {
        mRewardList = new List<StarRewardState>();
        List<StarReward> rewards = null;
        if (Type == 0)
        {
            rewards = ConfigManager.Instance.MissionConfigClass.GetChapterReward(Index);
        }
        else if (Type == 1)
        {
            rewards = ConfigManager.Instance.SMissionConfigClass.GetChapterReward(Index);
        }
        else
        {
            Debug.LogError("get reward data fail mission type :" + Type);
        }
        UserMission mission = ServiceManager.ServiceScene.GetMainRole().GetUserMission(Type, Index);
        int starNum = 0;
        int starMaxNum = 0;
        int count = mission.sections.Count;
        for (int i = 0; i < mission.sections.Count; i++)
        {
            starNum += mission.sections[i].star;
            starMaxNum += 3;
        }
        count = rewards.Count;
        for (int i = 0; i < rewards.Count; i++)
        {
            StarRewardState state = new StarRewardState();
            state.state = GetMissionStarRewardState(mission, rewards[i].starnum, rewards[i].index);
            state.rewarddata = rewards[i];
            state.starnums = starNum;
            state.starmaxnums = starMaxNum;
            state.chapter = mission.chapter;
            state.type = mission.type;
            state.index = rewards[i].index;
            mRewardList.Add(state);
        }


    }

    //取得这一章节的奖励状态

    // return 1 未达成，2 已达成未领取， 3 已领取
    public int GetMissionStarRewardState(UserMission mission, int stars, int index)
    {
        // award_geted holds '_'-separated claim flags, and index picks one of them. For example,
        // "1_0_0" with index 1 gives 0. Then a 15-star threshold with 12 earned returns 1, and
        // with 15 earned returns 2. Any non-zero flag returns 3. int.Parse throws on a non-numeric
        // part, and an index past the last part throws.
        int state = 0;
        int getstate = 0;
        int allstar = 0;
        for (int i = 0; i < mission.sections.Count; i++)
        {
            allstar += mission.sections[i].star;
        }
        string[] temp = mission.award_geted.Split(new char[] { '_' });
        getstate = int.Parse(temp[index]);
        if (getstate == 0)
        {
            if (stars > allstar)
            {
                return 1;
            }
            return 2;
        }
        return 3;
    }

    /// <summary>
    /// For each section record i (from 1), the child named i under "levels" gets a SectionItem2
    /// built with the type, chapter number, section number and earned stars.
    /// </summary>
    void InitSections()
    {
        if (!Inited)
        {
            Inited = true;
            UserMission mission = ServiceManager.ServiceScene.GetMainRole().GetUserMission(Type, Index);
            mSections = new Dictionary<int, SectionItem2>();
            int count = mission.sections.Count;
            for (int i = 1; i <= count; i++)
            {
                UserMissionStar sectiondata = mission.sections[i - 1];
                Transform sectiontrans = mSectionTrans.FindChild(i.ToString());
                SectionItem2 section = SectionItem2.CreatItem(Type, Index, i, sectiondata.star, sectiontrans);
                mSections.Add(i, section);
            }
        }
    }

    /// <summary>
    /// Shows the chapter prefab and records it as shown.
    /// </summary>
    public void SetSelect()
    {
        isShow = true;
        root.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the chapter prefab and records it as not shown.
    /// </summary>
    public void SetDisSeltect()
    {
        isShow = false;
        root.gameObject.SetActive(false);
    }

    /// <summary>
    /// Calls OnDestroy on each section item, then empties the dictionary.
    /// </summary>
    void ClearSection()
    {
        foreach (SectionItem2 section in mSections.Values)
        {
            section.OnDestroy();
        }
        mSections.Clear();
    }

    /// <summary>
    /// Drops the object references first, then clears the sections, which are still in the
    /// dictionary at that point.
    /// </summary>
    public void OnDestroy()
    {
        root = null;
        transform = null;
        mChapterNmae = null;
        mSectionTrans = null;
        ClearSection();
    }
}
