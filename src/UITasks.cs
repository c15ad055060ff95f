/*
 * Drives a task window with two tabs, daily and achievement tasks, plus a chest bar that fills
 * with the main role's task points and pays out tiered chest rewards at 30, 60 and 100 points.
 * OnInit runs Init, which looks up child widgets by hierarchy path, wires click handlers and opens
 * the daily tab. Each tab builds its list of cell items once, from config task ids merged with the
 * role's saved task info, and rebuilds it whenever a cell invokes the tab's callback. Claimed
 * chest tiers are stored on the main role as the strings "30", "60" and "100", and these keys
 * decide the button state, the box tints and whether a reward is paid. Destroy removes the
 * listeners and destroys every cell item created.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// A UIBase window. All widget fields are filled in Init, so no other member may run before OnInit.
/// </summary>
public class UITasks : UIBase
{
    private GameObject mCloseBtn;

    private GameObject mEverydayTaskBtn;
    private GameObject mEverydayTaskBtnSpriteOn;
    private GameObject mEverydayTaskBtnSpriteOff;
    private UILabel mEverydayTaskBtnLabel;

    private GameObject mAchievementTaskBtn;
    private GameObject mAchievementTaskBtnSpriteOn;
    private GameObject mAchievementTaskBtnSpriteOff;
    private UILabel mAchievementTaskBtnLabel;

    //日常任务
    private GameObject mEverydayTaskItem;
    //成就任务
    private GameObject mAchievementTaskItem;

    /// <summary>
    /// The UIGrid transforms that the instantiated cell rows are parented to. Their parents hold
    /// the scroll UIPanels.
    /// </summary>
    private Transform mEverydayTaskPanel;
    private Transform mAchievementTaskPanel;

    /// <summary>
    /// Live cell items for each tab. They stay null until the tab is first shown, which is how
    /// isShowTask knows whether to build the list.
    /// </summary>
    private List<EverydayTaskCellItem> mEverydayTaskList;
    private List<AchievementTaskCellItem> mAchievementTaskList;

    //宝箱
    private Transform mTreasureBox;
    private UISprite mTreasureBox1;
    private UISprite mTreasureBox11;
    private UILabel mTreasureLabel1;
    private UISprite mTreasureBox2;
    private UISprite mTreasureBox22;
    private UILabel mTreasureLabel2;
    private UISprite mTreasureBox3;
    private UISprite mTreasureBox33;
    private UILabel mTreasureLabel3;

    private UISprite mTreasureLineOn;
    private UISprite mTreasureLineOff;

    private GameObject mTreasureBtn;
    private UISprite mTreasureBtnSprite;
    private UILabel mTreasureBtnLabel;

    private UILabel mTreasureComplete;
    private UILabel mTreasureProportion;

    /// <summary>
    /// Never assigned or read in the members here.
    /// </summary>
    private UILabel mTreasurePoster;

    /// <summary>
    /// Filled width of the progress line in pixels. Once it reaches the full width,
    /// TaskIntegralLabel stops recomputing it.
    /// </summary>
    private int mLineOnWidth;
    private int mLineOffWidth;
    /// <summary>
    /// Pixels of progress line per task point, so that 100 points fill the line. For example, a 500
    /// px background line gives 5.
    /// </summary>
    private float mRatio;

    /// <summary>
    /// Task infos in display order. Each row i of the matching cell list was built from entry i.
    /// </summary>
    private List<UserTaskInfo> mEverydayTaskShowList;
    private List<UserTaskInfo> mAchievementTaskShowList;

    public UITasks()
    {
    }

    public override void OnInit()
    {
        base.OnInit();
        Init();
    }

    private void Init()
    {
        // These paths must match the prefab hierarchy exactly, or the lookups fail.
        mCloseBtn = transform.FindChild("content/CC/content/bg/close").gameObject;

        mEverydayTaskBtn = transform.FindChild("content/CC/content/everydaytaskbtn").gameObject;
        mEverydayTaskBtnSpriteOn = mEverydayTaskBtn.transform.FindChild("on").gameObject;
        mEverydayTaskBtnSpriteOff = mEverydayTaskBtn.transform.FindChild("off").gameObject;
        mEverydayTaskBtnLabel = mEverydayTaskBtn.transform.FindChild("Label").GetComponent<UILabel>();
        mEverydayTaskBtnLabel.text = "日常任务";

        mAchievementTaskBtn = transform.FindChild("content/CC/content/achievementtaskbtn").gameObject;
        mAchievementTaskBtnSpriteOn = mAchievementTaskBtn.transform.FindChild("on").gameObject;
        mAchievementTaskBtnSpriteOff = mAchievementTaskBtn.transform.FindChild("off").gameObject;
        mAchievementTaskBtnLabel = mAchievementTaskBtn.transform.FindChild("Label").GetComponent<UILabel>();
        mAchievementTaskBtnLabel.text = "成就任务";

        // Template rows. Each visible row is a clone of one of these.
        mEverydayTaskItem = transform.FindChild("content/CC/content/everytasktaskitem").gameObject;
        mAchievementTaskItem = transform.FindChild("content/CC/content/achievementtaskitem").gameObject;

        mTreasureBox = transform.FindChild("content/CC/content/treasurebox");
        mTreasureBox1 = mTreasureBox.FindChild("box1").GetComponent<UISprite>();
        mTreasureBox11 = mTreasureBox.FindChild("box1/box1").GetComponent<UISprite>();
        mTreasureLabel1 = mTreasureBox.FindChild("box1Label").GetComponent<UILabel>();
        // Threshold captions under the three chests. isShowTreasureBox1/2/3 replaces them once a
        // tier is claimed.
        mTreasureLabel1.text = "30";

        mTreasureBox2 = mTreasureBox.FindChild("box2").GetComponent<UISprite>();
        mTreasureBox22 = mTreasureBox.FindChild("box2/box2").GetComponent<UISprite>();
        mTreasureLabel2 = mTreasureBox.FindChild("box2Label").GetComponent<UILabel>();
        mTreasureLabel2.text = "60";

        mTreasureBox3 = mTreasureBox.FindChild("box3").GetComponent<UISprite>();
        mTreasureBox33 = mTreasureBox.FindChild("box3/box3").GetComponent<UISprite>();
        mTreasureLabel3 = mTreasureBox.FindChild("box3Label").GetComponent<UILabel>();
        mTreasureLabel3.text = "100";

        mTreasureBtn = mTreasureBox.FindChild("btn").gameObject;
        mTreasureBtnSprite = mTreasureBox.FindChild("btn/Sprite").GetComponent<UISprite>();
        mTreasureBtnLabel = mTreasureBox.FindChild("btn/Label").GetComponent<UILabel>();

        mTreasureLineOn = mTreasureBox.FindChild("line/lineon").GetComponent<UISprite>();
        mTreasureLineOff = mTreasureBox.FindChild("line/lineoff").GetComponent<UISprite>();
        mTreasureProportion = mTreasureBox.FindChild("Label2").GetComponent<UILabel>();

        // The background line's width is the full 100-point length. The filled line starts empty,
        // and TaskIntegralLabel sizes it later.
        mLineOffWidth = mTreasureLineOff.width;
        mTreasureLineOn.width = 0;
        mLineOnWidth = 0;
        mRatio = mLineOffWidth / 100;
        mTreasureProportion.text = ServiceManager.ServiceScene.GetMainRole().GetTaskIntegral() + "/100";

        mEverydayTaskPanel = transform.FindChild("content/CC/everydaytasklist/UIGrid");
        mAchievementTaskPanel = transform.FindChild("content/CC/achievementtasklist/UIGrid");

        // The scroll panels, not the grids, are passed to SetSortOrder.
        SetSortOrder(mEverydayTaskPanel.transform.parent.GetComponent<UIPanel>());
        SetSortOrder(mAchievementTaskPanel.transform.parent.GetComponent<UIPanel>());

        // Handlers are attached before the first tab opens, so the chest button and boxes respond
        // at once.
        RisEventListener();
        isShowTask(true);
    }

    /// <summary>
    /// Switches tabs. true means the daily tab and false means the achievement tab. Each tab's list
    /// is built only on its first visit. Later refreshes come from the cell callbacks, so switching
    /// back and forth does not rebuild rows.
    /// </summary>
    private void isShowTask(bool _isshow)
    {
        if (_isshow)
        {
            mEverydayTaskBtnSpriteOn.SetActive(true);
            mEverydayTaskBtnSpriteOff.SetActive(false);
            mAchievementTaskBtnSpriteOn.SetActive(false);
            mAchievementTaskBtnSpriteOff.SetActive(true);

            mEverydayTaskPanel.gameObject.SetActive(true);
            mAchievementTaskPanel.gameObject.SetActive(false);

            // Only the daily tab shows the chest strip. Its bar and button state are refreshed
            // from the current points on every visit.
            isShowTreasure(true);

            TaskIntegralLabel(ServiceManager.ServiceScene.GetMainRole().GetTaskIntegral());
            if (mEverydayTaskList == null)
            {
                InitEverydayTaskCellData();
            }
        }
        else
        {
            mEverydayTaskBtnSpriteOn.SetActive(false);
            mEverydayTaskBtnSpriteOff.SetActive(true);
            mAchievementTaskBtnSpriteOn.SetActive(true);
            mAchievementTaskBtnSpriteOff.SetActive(false);

            mEverydayTaskPanel.gameObject.SetActive(false);
            mAchievementTaskPanel.gameObject.SetActive(true);

            isShowTreasure(false);

            // Calls CheckUserAchievementTask for indices 0 to 4 before the list may be built, so
            // the achievement rows are built after these checks.
            ServiceManager.CheckUserAchievementTask(0);
            ServiceManager.CheckUserAchievementTask(1);
            ServiceManager.CheckUserAchievementTask(2);
            ServiceManager.CheckUserAchievementTask(3);
            ServiceManager.CheckUserAchievementTask(4);

            if (mAchievementTaskList == null)
            {
                InitAchievementTaskCellData();
            }
        }
    }

    //查看宝箱奖励
    private void OnClickBox1(GameObject go)
    {
        RewarddetailController.GetInstance().Id = 1;
        RewarddetailController.GetInstance().InitUi();
    }

    private void OnClickBox2(GameObject go)
    {
        RewarddetailController.GetInstance().Id = 2;
        RewarddetailController.GetInstance().InitUi();
    }

    private void OnClickBox3(GameObject go)
    {
        RewarddetailController.GetInstance().Id = 3;
        RewarddetailController.GetInstance().InitUi();
    }

    /// <summary>
    /// Sizes the progress line from _num points and updates the chest button. For example, with
    /// mRatio 5 and 42 points, the width is 210 &lt; 500, so the line becomes 210 px and
    /// TreasureSprite gets 210/5 = 42. With 120 points, 600 ≥ 500, so the line is set to full width
    /// and TreasureSprite gets 100.
    /// </summary>
    private void TaskIntegralLabel(int _num)
    {
        // If an earlier call already filled the line, the points are not recomputed and the line
        // stays full.
        if (mLineOnWidth < mRatio * 100)
        {
            mLineOnWidth = (int)(_num * mRatio);
            if (mLineOnWidth < mRatio * 100)
            {
                mTreasureLineOn.width = mLineOnWidth;
                TreasureSprite((int)(mLineOnWidth / mRatio));
            }
            else {
                mTreasureLineOn.width = mTreasureLineOff.width;
                TreasureSprite(100);
            }
        }
        else {
            mTreasureLineOn.width = mTreasureLineOff.width;
            TreasureSprite(100);
        }
        // The ratio text always shows the role's current points, even when they exceed 100.
        mTreasureProportion.text = ServiceManager.ServiceScene.GetMainRole().GetTaskIntegral() + "/100";
    }

    /// <summary>
    /// 领取宝箱提示
    /// </summary>
    /// <param name="_num"></param>
    private void TreasureSprite(int _num)
    {
        if (_num < 30)
        {
            mTreasureBtnSprite.color = new Color(0, 0, 0, 255);
            TreasureBtnBoxOff();
        }
        else if (_num >= 30 && _num < 60)
        {
            if (!ServiceManager.ServiceScene.GetMainRole().GetTaskTreasure().Contains("30"))
            {
                mTreasureBtnSprite.color = new Color(255, 255, 255, 255);
                TreasureBtnBoxOn();
            }
            else {
                mTreasureBtnSprite.color = new Color(0, 0, 0, 255);
                TreasureBtnBoxOff();
            }
        }
        else if (_num >= 60 && _num < 100)
        {
            if (!ServiceManager.ServiceScene.GetMainRole().GetTaskTreasure().Contains("60"))
            {
                mTreasureBtnSprite.color = new Color(255, 255, 255, 255);
                TreasureBtnBoxOn();
            }
            else {
                mTreasureBtnSprite.color = new Color(0, 0, 0, 255);
                TreasureBtnBoxOff();
            }
        }
        else {
            if (!ServiceManager.ServiceScene.GetMainRole().GetTaskTreasure().Contains("100"))
            {
                mTreasureBtnSprite.color = new Color(255, 255, 255, 255);
                TreasureBtnBoxOn();
            }
            else {
                mTreasureBtnSprite.color = new Color(0, 0, 0, 255);
                TreasureBtnBoxOff();
            }
        }

        // These three checks run after the button logic on every call, so the box visuals follow
        // the claimed set, not the current points.
        if (!ServiceManager.ServiceScene.GetMainRole().GetTaskTreasure().Contains("30"))
        {
            isShowTreasureBox1(false);
           
        }
        else {
            isShowTreasureBox1(true);
           
        }

        if (!ServiceManager.ServiceScene.GetMainRole().GetTaskTreasure().Contains("60"))
        {
            isShowTreasureBox2(false);
        }
        else {
            isShowTreasureBox2(true);
        }

        if (!ServiceManager.ServiceScene.GetMainRole().GetTaskTreasure().Contains("100"))
        {
            isShowTreasureBox3(false);
        }
        else {
            isShowTreasureBox3(true);
        }
    }

    /// <summary>
    /// Records a claimed tier together with every lower tier. For example, 60 adds "30" and "60".
    /// So a claim on a higher tier also marks the lower tiers as taken.
    /// </summary>
    private void AddTaskTreasure(int _num)
    {
        if (_num == 30)
        {
            ServiceManager.ServiceScene.GetMainRole().AddTaskTreasure("30");
        }
        else if (_num == 60)
        {
            ServiceManager.ServiceScene.GetMainRole().AddTaskTreasure("30");
            ServiceManager.ServiceScene.GetMainRole().AddTaskTreasure("60");
        }
        else if (_num == 100)
        {
            ServiceManager.ServiceScene.GetMainRole().AddTaskTreasure("30");
            ServiceManager.ServiceScene.GetMainRole().AddTaskTreasure("60");
            ServiceManager.ServiceScene.GetMainRole().AddTaskTreasure("100");
        }
    }

    /// <summary>
    /// The button is made clickable and audible by enabling its BoxCollider and UIPlaySound, not by
    /// changing its active state.
    /// </summary>
    private void TreasureBtnBoxOn()
    {
        mTreasureBtn.GetComponent<BoxCollider>().enabled = true;
        mTreasureBtn.GetComponent<UIPlaySound>().enabled = true;
    }

    private void TreasureBtnBoxOff()
    {
        mTreasureBtn.GetComponent<BoxCollider>().enabled = false;
        mTreasureBtn.GetComponent<UIPlaySound>().enabled = false;
    }

    /// <summary>
    /// Both branches pass _isshow to SetActive, so the strip is shown for true and hidden for
    /// false.
    /// </summary>
    private void isShowTreasure(bool _isshow)
    {
        if (_isshow)
        {
            mTreasureBox.gameObject.SetActive(_isshow);
        }
        else {
            mTreasureBox.gameObject.SetActive(_isshow);
        }
    }

    /// <summary>
    /// Only true changes anything: the box sprites turn black and the caption shows the
    /// "treasureget" text. false leaves the box as it is.
    /// </summary>
    private void isShowTreasureBox1(bool _isshow)
    {
        if (_isshow)
        {
            mTreasureBox1.color = new Color(0, 0, 0, 255);
            mTreasureBox11.color = new Color(0, 0, 0, 255);
            mTreasureLabel1.applyGradient = false;
            mTreasureLabel1.text = TextItemManager.getInstance().GetText("treasureget");
        }
    }

    private void isShowTreasureBox2(bool _isshow)
    {
        if (_isshow)
        {
            mTreasureBox2.color = new Color(0, 0, 0, 255);
            mTreasureBox22.color = new Color(0, 0, 0, 255);
            mTreasureLabel2.applyGradient = false;
            mTreasureLabel2.text = TextItemManager.getInstance().GetText("treasureget");
        }
    }

    private void isShowTreasureBox3(bool _isshow)
    {
        if (_isshow)
        {
            mTreasureBox3.color = new Color(0, 0, 0, 255);
            mTreasureBox33.color = new Color(0, 0, 0, 255);
            mTreasureLabel3.text = TextItemManager.getInstance().GetText("treasureget");
        }
    }

    //日常任务
    private void InitEverydayTaskCellData()
    {
        // The lists are replaced with new ones, so the caller must first destroy any old cells
        // through ClearEverydayData.
        mEverydayTaskList = new List<EverydayTaskCellItem>();
        mEverydayTaskShowList = new List<UserTaskInfo>();
        List<UserTaskInfo> _list = new List<UserTaskInfo>();
        List<int> allid = ConfigManager.Instance.TaskConfigClass.GetAllEverydayTaskId();

        for (int i = 0; i < allid.Count; i++)
        {
            UserTaskInfo _info = ServiceManager.ServiceScene.GetMainRole().GetUserTaskInfo(allid[i]);
            if (_info == null)
            {
                _info = new UserTaskInfo();
                _info.id = allid[i];
                _info.tag = 0;
                _info.type = 0;
                _info.progress = "0";
                _info.iseverydayTask = 0;
                _info.condition = "0";
                _list.Add(_info);
            }
            else
            {
                _list.Add(_info);
            }
        }

        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].tag == 1)
            {
                mEverydayTaskShowList.Add(_list[i]);
            }
        }
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].tag == 0)
            {
                mEverydayTaskShowList.Add(_list[i]);
            }
        }
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].tag == 2)
            {
                mEverydayTaskShowList.Add(_list[i]);
            }
        }
        for (int i = 0; i < mEverydayTaskShowList.Count; i++)
        {
            // Rows are stacked downward 138 units apart. For example, row 2 sits at y = -276
            // inside the grid.
            int _basecount = 128 + 10;
            GameObject go = GameObjectTool.Instantiate(mEverydayTaskItem);
            go.SetActive(true);
            go.name = "everydaytask" + i;
            go.transform.parent = mEverydayTaskPanel;
            go.transform.localPosition = new Vector3(0, i * -_basecount, 0);
            go.transform.localScale = Vector3.one;
            // The cell receives GetEverydayTaskCallBack, so the cell itself can trigger a full
            // rebuild of this list.
            EverydayTaskCellItem _item = EverydayTaskCellItem.CreateTaskDragItem(go.transform, mEverydayTaskShowList[i].id,
                mEverydayTaskShowList[i].tag, mEverydayTaskShowList[i].condition, GetEverydayTaskCallBack);
            mEverydayTaskList.Add(_item);
        }
    }

    //成就任务
    private void InitAchievementTaskCellData()
    {
        mAchievementTaskList = new List<AchievementTaskCellItem>();
        mAchievementTaskShowList = new List<UserTaskInfo>();
        Dictionary<int, List<AchieventmentTaskData>> _tasklist = ConfigManager.Instance.TaskConfigClass.GetAllTask();
        List<UserTaskInfo> _list = new List<UserTaskInfo>();

        foreach (int key in _tasklist.Keys)
        {
            List<AchieventmentTaskData> _kindlist = _tasklist[key];
            for (int i = 0; i < _kindlist.Count; i++)
            {
                int thisid = _kindlist[i].id;
                UserTaskInfo _info = ServiceManager.ServiceScene.GetMainRole().GetUserTaskInfo(thisid);
                if (_info == null)
                {
                    _info = new UserTaskInfo();
                    _info.id = thisid;
                    _info.tag = 0;
                    // The placeholder keeps its kind key as type, which is passed to the cell, and
                    // sets iseverydayTask to 1, whereas the daily placeholder sets 0.
                    _info.type = key;
                    _info.progress = "0";
                    _info.iseverydayTask = 1;
                    _info.condition = "0";
                    _list.Add(_info);
                    break;
                }
                else
                {
                    if (_info.tag != 2)
                    {
                        _list.Add(_info);
                        break;
                    }
                }
            }
        }

        // Only tags 1 and 0 are placed here. Tag 2 entries were already skipped above.
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].tag == 1)
            {
                mAchievementTaskShowList.Add(_list[i]);
            }
        }
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].tag == 0)
            {
                mAchievementTaskShowList.Add(_list[i]);
            }
        }
        for (int i = 0; i < mAchievementTaskShowList.Count; i++)
        {
            int _basecount = 128 + 10;
            GameObject go = GameObjectTool.Instantiate(mAchievementTaskItem);
            go.SetActive(true);
            go.name = "achievementtask" + i;
            go.transform.parent = mAchievementTaskPanel;
            go.transform.localPosition = new Vector3(0, i * -_basecount, 0);
            go.transform.localScale = Vector3.one;
            // Achievement cells also receive the task kind (type), which daily cells do not get.
            AchievementTaskCellItem _item = AchievementTaskCellItem.CreateTaskDragItem(go.transform, mAchievementTaskShowList[i].type, mAchievementTaskShowList[i].id,
                mAchievementTaskShowList[i].tag, mAchievementTaskShowList[i].condition, GetAchievementCallBack);
            mAchievementTaskList.Add(_item);
        }
    }

    /// <summary>
    /// 获取每日任务
    /// </summary>
    private void GetEverydayTaskCallBack()
    {
        ClearEverydayData();
        TaskIntegralLabel(ServiceManager.ServiceScene.GetMainRole().GetTaskIntegral());
        InitEverydayTaskCellData();
    }

    /// <summary>
    /// 获取成就任务
    /// </summary>
    private void GetAchievementCallBack()
    {
        ClearAchievementData();
        InitAchievementTaskCellData();
    }

    /// <summary>
    /// Only called from the callbacks, which exist only after the lists were built, so the lists
    /// are not null here.
    /// </summary>
    private void ClearEverydayData()
    {
        for (int i = 0; i < mEverydayTaskList.Count; i++)
        {
            mEverydayTaskList[i].OnDestroy();
        }
        mEverydayTaskList.Clear();
        mEverydayTaskShowList.Clear();
    }
    private void ClearAchievementData()
    {
        for (int i = 0; i < mAchievementTaskList.Count; i++)
        {
            mAchievementTaskList[i].OnDestroy();
        }
        mAchievementTaskList.Clear();
        mAchievementTaskShowList.Clear();
    }

    /// <summary>
    /// Paired with RemoveListener, which clears the same seven handlers.
    /// </summary>
    private void RisEventListener()
    {
        UIEventListener.Get(mCloseBtn).onClick = CloseBtn;
        UIEventListener.Get(mTreasureBtn).onClick = TreasureGet;
        UIEventListener.Get(mEverydayTaskBtn).onClick = EverydayTaskBtn;
        UIEventListener.Get(mAchievementTaskBtn).onClick = AchievementTaskBtn;
        UIEventListener.Get(mTreasureBox1.gameObject).onClick = OnClickBox1;
        UIEventListener.Get(mTreasureBox2.gameObject).onClick = OnClickBox2;
        UIEventListener.Get(mTreasureBox3.gameObject).onClick = OnClickBox3;
    }

    private void RemoveListener()
    {
        UIEventListener.Get(mCloseBtn).onClick = null;
        UIEventListener.Get(mTreasureBtn).onClick = null;
        UIEventListener.Get(mEverydayTaskBtn).onClick = null;
        UIEventListener.Get(mAchievementTaskBtn).onClick = null;
        UIEventListener.Get(mTreasureBox1.gameObject).onClick = null;
        UIEventListener.Get(mTreasureBox2.gameObject).onClick = null;
        UIEventListener.Get(mTreasureBox3.gameObject).onClick = null;
    }

    private void CloseBtn(GameObject go)
    {
        // Closes the window by the path it is registered under in UIManager.
        UIManager.CloseUI("force/uinew/tasksui/tasksui");
    }

    /// <summary>
    /// Claims every reached tier that is not yet claimed, in one click. The button is disabled
    /// first so a second click cannot arrive during payout. Below 30 points nothing is granted.
    /// </summary>
    private void TreasureGet(GameObject go)
    {
        mTreasureBtnSprite.color = new Color(0, 0, 0, 255);
        TreasureBtnBoxOff();
        int _tasknum = ServiceManager.ServiceScene.GetMainRole().GetTaskIntegral();
        if (_tasknum >= 30 && _tasknum < 60)
        {
            isShowTreasureBox1(true);
            isShowTreasureBox2(false);
            isShowTreasureBox3(false);
            GetRward30();
        }
        else if (_tasknum >= 60 && _tasknum < 100)
        {
            isShowTreasureBox1(true);
            isShowTreasureBox2(true);
            isShowTreasureBox3(false);
            // The order matters. GetRward30 must run before GetRward60, because GetRward60 also
            // marks "30" as claimed, and GetRward30 would then skip its payout.
            GetRward30();
            GetRward60();
        }
        else if (_tasknum >=100)
        {
            isShowTreasureBox1(true);
            isShowTreasureBox2(true);
            isShowTreasureBox3(true);
            GetRward30();
            GetRward60();
            GetRward100();
        }
    }

    /// <summary>
    /// Pays the 30-point chest once. The tier is marked claimed before the rewards are granted. The
    /// award string from config id 1 holds entries split by ';', each "type,id,num". For example,
    /// "2,0,500;3,1001,2" gives 500 of type 2 and two of item 1001. A malformed entry makes
    /// int.Parse throw, after the tier has already been marked.
    /// </summary>
    private void GetRward30()
    {
        List<CarbonReward> _rewardList = new List<CarbonReward>();
        if (!ServiceManager.ServiceScene.GetMainRole().GetTaskTreasure().Contains("30"))
        {
            AddTaskTreasure(30);
            string _res = ConfigManager.Instance.TaskConfigClass.GetTaskTreasureAward(1);
            string[] _res1 = _res.Split(';');
            foreach (var item in _res1)
            {
                CarbonReward _temp = new CarbonReward();
                string[] _res2 = item.Split(',');
                _temp.type = int.Parse(_res2[0]);
                _temp.id = int.Parse(_res2[1]);
                _temp.num = int.Parse(_res2[2]);
                _rewardList.Add(_temp);
            }
            // The list index is passed on so each reward's hint is shown a little later than the
            // previous one.
            for (int i = 0; i < _rewardList.Count; i++)
            {
                GetReward(_rewardList[i], i);
            }
        }
    }
    /// <summary>
    /// Same as GetRward30 for the 60-point tier, using award id 2. AddTaskTreasure(60) also marks
    /// "30".
    /// </summary>
    private void GetRward60()
    {
        List<CarbonReward> _rewardList = new List<CarbonReward>();
        if (!ServiceManager.ServiceScene.GetMainRole().GetTaskTreasure().Contains("60"))
        {
            AddTaskTreasure(60);
            string _res = ConfigManager.Instance.TaskConfigClass.GetTaskTreasureAward(2);
            string[] _res1 = _res.Split(';');
            foreach (var item in _res1)
            {
                CarbonReward _temp = new CarbonReward();
                string[] _res2 = item.Split(',');
                _temp.type = int.Parse(_res2[0]);
                _temp.id = int.Parse(_res2[1]);
                _temp.num = int.Parse(_res2[2]);
                _rewardList.Add(_temp);
            }
            for (int i = 0; i < _rewardList.Count; i++)
            {
                GetReward(_rewardList[i], i);
            }
        }
    }
    /// <summary>
    /// Same as GetRward30 for the 100-point tier, using award id 3. It marks all three tiers.
    /// </summary>
    private void GetRward100()
    {
        List<CarbonReward> _rewardList = new List<CarbonReward>();
        if (!ServiceManager.ServiceScene.GetMainRole().GetTaskTreasure().Contains("100"))
        {
            AddTaskTreasure(100);
            string _res = ConfigManager.Instance.TaskConfigClass.GetTaskTreasureAward(3);
            string[] _res1 = _res.Split(';');
            foreach (var item in _res1)
            {
                CarbonReward _temp = new CarbonReward();
                string[] _res2 = item.Split(',');
                _temp.type = int.Parse(_res2[0]);
                _temp.id = int.Parse(_res2[1]);
                _temp.num = int.Parse(_res2[2]);
                _rewardList.Add(_temp);
            }
            for (int i = 0; i < _rewardList.Count; i++)
            {
                GetReward(_rewardList[i], i);
            }
        }
    }

    /// <summary>
    /// Grants one parsed reward by its type and queues a hint naming it. Type 2 adds coin, type 1
    /// adds gold, type 6 adds baby exp, type 3 adds item id × num, and type 4 unlocks the NPC with
    /// that id. Any other type grants nothing, but the hint is still shown with an empty name.
    /// </summary>
    private void GetReward(CarbonReward reward, int _index)
    {
        string _name = string.Empty;
        if (reward.type == 2)//gold
        {
            ServiceManager.AddCoin(reward.num);
            _name = string.Format(TextItemManager.getInstance().GetText("coin_formation"), reward.num);

        }
        else if (reward.type == 1)
        {
            ServiceManager.AddGold(reward.num);
            _name = string.Format(TextItemManager.getInstance().GetText("gold_formation"), reward.num);
        }
        else if (reward.type == 6)
        {
            ServiceManager.ServiceScene.GetMainRole().AddBabyExp(reward.num);
            _name = string.Format(TextItemManager.getInstance().GetText("babyexp_formation"), reward.num);

        }
        else if (reward.type == 3)//item
        {
            ServiceManager.AddItem(reward.id, reward.num);

            // The item's display name comes from the items config, so reward.id must exist there.
            ItemsData _config = ConfigManager.Instance.ItemsConfigClass.GetItemData(reward.id);
            if (_config.type == 4)
            {
                _name = _config.name + "x" + reward.num;
            }
            else
            {
                _name = _config.name + "x" + reward.num;
            }
        }
        else if (reward.type == 4)//npc
        {
            // Type 4 unlocks the role's NPC with this id. If no baby is in the formation yet, it
            // is placed there before being stored with InsertNpcInfo.
            NpcObject _temp = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(reward.id);
            _temp.isLock = false;
            NpcObject _baby = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
            if (_baby == null)
            {
                //出战
                ServiceManager.ServiceScene.GetMainRole().SetBabyFormationOn(_temp);
            }
            ServiceManager.InsertNpcInfo(_temp);

            HeroData _data = ConfigManager.Instance.HeroConfigClass.GetHeroData(reward.id);

            _name = _data.name;
        }

        string _str = TextItemManager.getInstance().GetText("lottery_hint_get_hint");
        _str = string.Format(_str, _name);
        // The hints are staggered 0.4 s apart by index. For example, the third reward (index 2)
        // appears after 0.8 s.
        MsgHintController.getInstance().DelayHint(_str, 0.4f * _index);
    }

    private void EverydayTaskBtn(GameObject go)
    {
        isShowTask(true);
    }

    private void AchievementTaskBtn(GameObject go)
    {
        isShowTask(false);
    }


    /// <summary>
    /// Each cell list is destroyed only if its tab was ever opened, since an unvisited tab's list
    /// is still null.
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();
        RemoveListener();
        if (mEverydayTaskList != null)
        {
            for (int i = 0; i < mEverydayTaskList.Count; i++)
            {
                mEverydayTaskList[i].OnDestroy();
            }
            mEverydayTaskList.Clear();
            mEverydayTaskList = null;
        }
        if (mAchievementTaskList != null)
        {
            for (int i = 0; i < mAchievementTaskList.Count; i++)
            {
                mAchievementTaskList[i].OnDestroy();
            }
            mAchievementTaskList.Clear();
            mAchievementTaskList = null;
        }
    }
}
