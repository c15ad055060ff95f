/*
 * Runs a chapter-select screen with two pages: normal chapters (type 0) and super chapters (type
 * 1). Chapter prefabs are created on first request from per-type path tables and cached by chapter
 * index, and each page tracks its current chapter and the highest chapter the main role has
 * reached. The left and right arrows move between chapter 1 and that highest chapter. Each move
 * starts a cross-fade that OnUpdate advances, so the owner must call OnUpdate every frame. While
 * the fade runs, the page and arrow buttons ignore clicks.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICarbon :UITop
{

	#region 界面组件
	private Transform mNormalChapters;
	private Transform mSuperChapters;
	
	private GameObject mReturn;
	private GameObject mLeft;
	private GameObject mRight;
	private GameObject mNromalBtn;
	private GameObject mSuperBtn;
	private GameObject mNextBtn;
	private GameObject mShop;
	private GameObject mVip;
	private GameObject mSuit;
	private GameObject mSkill;
	private GameObject mBaoshi;
	#endregion


	#region 界面控制参数
    /// <summary>
    /// Replaced in InitUI by the maximum chapter from the mission config.
    /// </summary>
    private int NormalChapterMax = 3;
    private int SuperChapterMax = 3;

    public float StarBarLength = 502f;

    public Dictionary<int,CarbonChapter> NormalChapters;
    public Dictionary<int, CarbonChapter> SuperChapters;
    CarbonChapter mPreNormalChapter;
    CarbonChapter mPreSuperChapter;

    /// <summary>
    /// Chapter shown on each page. The ...Max fields hold the role's progress chapter, which is the
    /// highest chapter that navigation allows.
    /// </summary>
    int currentNormalChapter;
    int currentSupterChapter;
    int currentNormalChapterMax;
    int currentSupterChapterMax;
    /// <summary>
    /// Starts at -1 so that the first ChangePanel call is never skipped by its same-page check.
    /// </summary>
    int currentPage = -1;

    /// <summary>
    /// Maps chapter index to prefab path, one map per page type. The same path also serves as the
    /// resource key.
    /// </summary>
    Dictionary<int, string> mNLevelPaths;
    Dictionary<int, string> mSLevelPaths;
    /// <summary>
    /// Delegates run on every OnUpdate call. AddTask ignores duplicates.
    /// </summary>
    List<VoidDelegate> mTaskList = new List<VoidDelegate>();

    /// <summary>
    /// During a fade, page1 is the incoming chapter widget and page2 is the outgoing one.
    /// </summary>
    UIWidget page1;
    UIWidget page2;
    /// <summary>
    /// True while a fade is running. It blocks page and chapter clicks until ChangeChapter
    /// finishes.
    /// </summary>
    bool isChangeChapter = false;
    #endregion

    public override void OnInit()
    {
        base.OnInit();
        mNLevelPaths = new Dictionary<int, string>();
        mSLevelPaths = new Dictionary<int, string>();
        InitUI();
    }


    /// <summary>
    /// Only chapters 1 to 7 on the normal page and chapter 1 on the super page have paths. Asking
    /// CreatChapter for any other index throws KeyNotFoundException from the dictionary indexer.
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

    void InitUI()
    {
        // Must run before GetChpater below, because CreatChapter reads these path tables.
        StartPreLoad();
        mLeft = transform.FindChild("content/LC/left").gameObject;
        mRight = transform.FindChild("content/RC/right").gameObject;
        mNormalChapters = transform.FindChild("content/CC/normal");
        mSuperChapters = transform.FindChild("content/CC/super");


        mNromalBtn = transform.FindChild("content/LC/btns/btn_normal").gameObject;
        mSuperBtn = transform.FindChild("content/LC/btns/btn_super").gameObject;

        NormalChapterMax = ConfigManager.Instance.MissionConfigClass.GetMaxChapter();
        SuperChapterMax = ConfigManager.Instance.SMissionConfigClass.GetMaxChapter();


        NormalChapters = new Dictionary<int, CarbonChapter>();
        SuperChapters = new Dictionary<int, CarbonChapter>();

        // cs[0] is used as both the current chapter and the navigation limit, so the screen opens
        // on the role's furthest chapter.
        List<int> cs = ServiceManager.ServiceScene.GetMainRole().GetMissionChapterSection(EMLevelMissionType.EM_LEVEL_MISSION_TYPE_NORMAL);
        currentNormalChapter = cs[0];
        currentNormalChapterMax = cs[0];
        int section = cs[1];

        // Decides which page is shown first; it is passed to ChangePanel once both pages have a
        // chapter open.
        int type = FightManager.GetInstance().GetCarbonType();

        // The current chapter of each page is created, opened and remembered as that page's
        // previous chapter. Only one page is visible at a time, so both can stay open.
        CarbonChapter c = GetChpater(0, currentNormalChapter);
        c.Open();
        mPreNormalChapter = c;

        cs = ServiceManager.ServiceScene.GetMainRole().GetMissionChapterSection(EMLevelMissionType.EM_LEVEL_MISSION_TYPE_SUPER);
        currentSupterChapter = cs[0];
        currentSupterChapterMax = cs[0];
        section = cs[1];

        CarbonChapter sc = GetChpater(1, currentSupterChapter);
        sc.Open();

        Debug.LogError(sc.transform.gameObject.activeSelf);
        mPreSuperChapter = sc;
        ChangePanel(type);

        RisEventListener();
    }

    void ShowChargeBtn()
    {

    }

    /// <summary>
    /// Returns the cached chapter for the type and index, or creates and caches it. Any type other
    /// than 0 or 1 gives null.
    /// </summary>
    public CarbonChapter GetChpater(int type, int chapterindex)
    {
        if(type == 0)
        {
            if (NormalChapters.ContainsKey(chapterindex))
            {
                return NormalChapters[chapterindex];
            }
            else
            {
                return CreatChapter(mNormalChapters, type, chapterindex, NormalChapters);
            }
        }
        else if(type == 1)
        {
            if (SuperChapters.ContainsKey(chapterindex))
            {
                return SuperChapters[chapterindex];
            }
            else
            {
                return CreatChapter(mSuperChapters, type, chapterindex, SuperChapters);
            }
        }

        return null;
    }

    /// <summary>
    /// Loads the prefab and instantiates it under the page root. It then resets the local transform
    /// so the chapter sits at the root's origin, names it by index, and builds a CarbonChapter from
    /// the role's UserMission for that type and chapter. The chapter is returned closed. GetChpater
    /// checks the cache first, so the dictionary Add never sees a duplicate key.
    /// </summary>
    CarbonChapter CreatChapter(Transform parent,int type, int chapterindex, Dictionary<int, CarbonChapter> list)
    {
        string path = string.Empty;
        if(type == 0)
        {
            path = mNLevelPaths[chapterindex];
        }
        else if(type == 1)
        {
            path = mSLevelPaths[chapterindex];
        }
        string key = path;
        Object res = IResManager.Instance.GetRes(path, key);
        GameObject temp = GameObjectTool.Instantiate(res) as GameObject;
        temp.transform.parent = parent;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = Vector3.zero;
        temp.transform.localRotation = Quaternion.identity;
        temp.name = chapterindex + "";
        UserMission um = ServiceManager.ServiceScene.GetMainRole().GetUserMission(type, chapterindex);
        CarbonChapter cp = CarbonChapter.CreatChapter(um, temp);
        cp.Close();

        list.Add(chapterindex, cp);

        return cp;
    }


    /// <summary>
    /// Switches which chapter root is visible and flips the active and disactive children of both
    /// tab buttons. Any index other than 0 or 1 only records currentPage. It then refreshes the
    /// arrows for the page's chapter.
    /// </summary>
    public void ChangePanel(int index)
    {
        if(currentPage == index)
        {
            return;
        }
        if(index == 0)
        {
            mNormalChapters.gameObject.SetActive(true);
            mSuperChapters.gameObject.SetActive(false);

            mNromalBtn.transform.FindChild("active").gameObject.SetActive(true);
            mNromalBtn.transform.FindChild("disactive").gameObject.SetActive(false);
            mSuperBtn.transform.FindChild("active").gameObject.SetActive(false);
            mSuperBtn.transform.FindChild("disactive").gameObject.SetActive(true);
        }
        else if(index == 1)
        {
            mNormalChapters.gameObject.SetActive(false);
            mSuperChapters.gameObject.SetActive(true);
            mNromalBtn.transform.FindChild("active").gameObject.SetActive(false);
            mNromalBtn.transform.FindChild("disactive").gameObject.SetActive(true);
            mSuperBtn.transform.FindChild("active").gameObject.SetActive(true);
            mSuperBtn.transform.FindChild("disactive").gameObject.SetActive(false);
        }
        currentPage = index;

        CheckLeftRightBtn();
    }


    void RisEventListener()
    {
        UIEventListener.Get(mLeft).onClick = OnClickLeftChapter;
        UIEventListener.Get(mRight).onClick = OnClickRightChapter;
        UIEventListener.Get(mNromalBtn).onClick = OnClickNormalBtn;
        UIEventListener.Get(mSuperBtn).onClick = OnClickSuperBtn;
        UIEventListener.Get(mNextBtn).onClick = OnClickNextBtn;


        UIEventListener.Get(mShop).onClick = OnClickShopBtn;
        UIEventListener.Get(mVip).onClick = OnClickVipBtn;
        UIEventListener.Get(mSuit).onClick = OnClickSuitBtn;
        UIEventListener.Get(mSkill).onClick = OnClickSkillBtn;
        UIEventListener.Get(mBaoshi).onClick = OnClickBaoshiBtn;
    }

    void OnClickShopBtn(GameObject go)
    {
        ShopController.getInstance().InitUI();
    }
    void OnClickSuitBtn(GameObject go)
    {
        // The tab is set before InitUI so the gift shop opens on that tab.
        GiftShoppingController.getInstance().SetGiftShopTab(1025);
        GiftShoppingController.getInstance().InitUI();
    }

    void OnClickVipBtn(GameObject go)
    {
        VipController.getInstance().InitUI();
    }

    void OnClickSkillBtn(GameObject go)
    {
        GiftShoppingController.getInstance().SetGiftShopTab(1028);
        GiftShoppingController.getInstance().InitUI();
    }

    void OnClickBaoshiBtn(GameObject go)
    {
        GiftShoppingController.getInstance().SetGiftShopTab(1010);
        GiftShoppingController.getInstance().InitUI();
    }

    void RemoveListener()
    {
        UIEventListener.Get(mLeft).onClick = null;
        UIEventListener.Get(mRight).onClick = null;
        UIEventListener.Get(mNromalBtn).onClick = null;
        UIEventListener.Get(mSuperBtn).onClick = null;

        UIEventListener.Get(mShop).onClick = null;
        UIEventListener.Get(mSuit).onClick = null;
        UIEventListener.Get(mVip).onClick = null;
        UIEventListener.Get(mSkill).onClick = null;
        UIEventListener.Get(mBaoshi).onClick = null;
    }

    void OnClickNormalBtn(GameObject go)
    {
        if (isChangeChapter)
        {
            return;
        }
        ChangePanel(0);
    }

    void OnClickSuperBtn(GameObject go)
    {
        if (isChangeChapter)
        {
            return;
        }
        ChangePanel(1);
    }

    void OnClickNextBtn(GameObject go)
    {

    }
    void OnClickLeftChapter(GameObject go)
    {
        if (isChangeChapter)
        {
            return;
        }
        // c and m stay 0 on any page other than 0 or 1, so the range check returns at once.
        int c = 0;
        int m = 0;
        if (currentPage == 0)
        {
            c = currentNormalChapter - 1;
            m = currentNormalChapterMax;
        }
        else if (currentPage == 1)
        {
            c = currentSupterChapter -1;
            m = currentSupterChapterMax;
        }

        // Keeps the target within 1 to the progress chapter. From chapter 1 the target is 0, so
        // the click is ignored.
        if (c < 1 || c > m)
        {
            return;
        }

        GotoChapter(c);

        // Runs after GotoChapter has already stored the new index, so the arrows match the target
        // chapter and not the one fading out.
        CheckLeftRightBtn();
    }


    void OnClickRightChapter(GameObject go)
    {
        if (isChangeChapter)
        {
            return;
        }

        int c = 0;
        int m = 0;
        if (currentPage == 0)
        {
            c = currentNormalChapter + 1;
            m = currentNormalChapterMax;
        }
        else if (currentPage == 1)
        {
            c = currentSupterChapter + 1;
            m = currentSupterChapterMax;
        }

        // At chapter 3 with a limit of 3, the target is 4 and the click is ignored.
        if (c < 1 || c > m)
        {
            return;
        }

        GotoChapter(c);

        CheckLeftRightBtn();
    }

    /// <summary>
    /// Shows the left arrow unless the page is on chapter 1. Shows the right arrow unless the page
    /// is on its limit, or on chapter 1 with a limit of 1. For example, chapter 2 of 4 shows both.
    /// activeSelf is checked first so SetActive is only called when the state changes.
    /// </summary>
    void CheckLeftRightBtn()
    {

        int c = 0;
        int m = 0;
        if (currentPage == 0)
        {
            c = currentNormalChapter;
            m = currentNormalChapterMax;
        }
        else if (currentPage == 1)
        {
            c = currentSupterChapter;
            m = currentSupterChapterMax;
        }
        if (c == 1)
        {
            if (mLeft.activeSelf)
            {
                mLeft.gameObject.SetActive(false);
            }
            if (m == 1)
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
        else if (c >= m)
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


    #region 切换章节动画
    /// <summary>
    /// Public per-frame step called from outside this class. It runs the queued tasks, then
    /// advances the chapter fade while one is active.
    /// </summary>
    public void OnUpdate()
    {
        if(mTaskList.Count != 0)
        {
            for (int i = 0; i < mTaskList.Count; i++ )
            {
                mTaskList[i]();
            }

        }
        if(isChangeChapter)
        {
            ChangeChapter();
        }
    }
    void AddTask(VoidDelegate call)
    {
        if (!mTaskList.Contains(call))
        {
            mTaskList.Add(call);
        }
    }
    void RemoveTask(VoidDelegate call)
    {
        if(mTaskList.Contains(call))
        {
            mTaskList.Remove(call);
        }
    }

    /// <summary>
    /// Takes the target chapter as page1 at half alpha and makes it active. The page's current
    /// chapter becomes page2. The current index is updated before the fade runs, so later arrow
    /// checks and ChangeChapter use the target. On the super page the target is closed and then
    /// reopened before the fade starts.
    /// </summary>
    public void GotoChapter(int chapter)
    {
        if(currentPage == 0)
        {
            CarbonChapter c = GetChpater(currentPage, chapter);
            c.Close();
            page1 = c.transform.GetComponent<UIWidget>();
            page2 = GetChpater(currentPage, currentNormalChapter).transform.GetComponent<UIWidget>();
            currentNormalChapter = chapter;
        }
        else if(currentPage == 1)
        {
            CarbonChapter c = GetChpater(currentPage, chapter);
            c.Close();
            c.Open();
            page1 = c.transform.GetComponent<UIWidget>();
            page2 = GetChpater(currentPage, currentSupterChapter).transform.GetComponent<UIWidget>();
            currentSupterChapter = chapter;
        }

        page1.alpha = 0.5f;
        page1.gameObject.SetActive(true);
        isChangeChapter = true;
    }

    /// <summary>
    /// While the outgoing alpha is above 0, the incoming page gains 2 per second and the outgoing
    /// page loses 3. From alpha 1, the outgoing page reaches 0 after about a third of a second, and
    /// the incoming page has risen from 0.5 to about 1.17 by then. Both values are then snapped to
    /// 1 and 0, the old page is hidden and the flag is cleared. The new chapter is opened and
    /// stored as the page's previous chapter.
    /// </summary>
    void ChangeChapter()
    {
        if(page2.alpha > 0)
        {
            page1.alpha += Time.deltaTime * 2;
            page2.alpha -= Time.deltaTime * 3;
        }
        else
        {
            page1.alpha = 1f;
            page2.alpha = 0f;
            page2.gameObject.SetActive(false);
            isChangeChapter = false;
            
            CarbonChapter c = null;
            if (currentPage == 0)
            {
                c = GetChpater(currentPage, currentNormalChapter);
                mPreNormalChapter = c;
            }
            else if(currentPage == 1)
            {
                c = GetChpater(currentPage, currentSupterChapter);
                mPreSuperChapter = c;
            }
            c.Open();
        }
    }
    #endregion

    public override void Destroy()
    {
        // Only the return and arrow references are dropped before the base teardown.
        mReturn = null;
        mLeft = null;
        mRight = null;

        base.Destroy();
    }


}
