/*
 * Builds one row of the achievement task list on an existing UI transform: it finds the row's
 * child widgets, looks up the task config by type and id, clamps and shows progress, parses the
 * award string into CarbonReward entries and shows a reward icon and label. The tag passed in
 * picks which of three buttons is visible. The go button closes the tasks UI and opens a hero
 * detail or dungeon screen chosen by task type. The get button grants each reward, queues
 * staggered hints, marks the task on the main role and fires the callback once. CreateTaskDragItem
 * runs Init, which ends in InitData and then ChooseBtn; OnDestroy detaches the get handler and
 * destroys the row.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementTaskCellItem : UIDragItem
{
    /// <summary>
    /// Row root bound in Init; OnDestroy destroys its GameObject.
    /// </summary>
    private Transform transform;

    private AsynTexture mIcon;
    private UISprite mKuang;
    private UILabel mLabelDesc;
    private UILabel mLabelProgress1;
    private UILabel mLabelProgress2;
    private UILabel mLabelAward1;
    private UILabel mLabelAward2;

    private GameObject mBtn;
    private UILabel mBtnLabel;
    private GameObject mBtnGo;
    private UILabel mBtnGoLabel;
    private GameObject mBtnNot;
    private UILabel mBtnNotLabel;

    /// <summary>
    /// Fired after a claim and then cleared, so it runs at most once per item.
    /// </summary>
    private VoidDelegate callback;

    /// <summary>
    /// Selects the destination in OnClickGo and is sent with mId when the task is updated on claim.
    /// </summary>
    private int mType;
    private int mId;
    /// <summary>
    /// Button state: 0 shows go, 1 shows get, 2 shows the finished button and hides progress.
    /// </summary>
    private int mTag;
    private int mAward;
    /// <summary>
    /// Current progress as a string, clamped in Init to the config target and sent back when the
    /// reward is claimed.
    /// </summary>
    private string mCondition;

    private string mCompleteness;

    private AchieventmentTaskData mData;

    /// <summary>
    /// Raw award string, its ';' split entries, and the parsed rewards built from them in Init.
    /// </summary>
    private string mArr;
    private string[] mArrs;
    private List<CarbonReward> m_ListData;

    /// <summary>
    /// 初始化:
    /// </summary>
    public static AchievementTaskCellItem CreateTaskDragItem(Transform t, int type, int id, int tag, string condition, VoidDelegate _callback)
    {
        // Construction and Init happen together, so a returned item already shows its data and has
        // a button handler attached.
        AchievementTaskCellItem item = new AchievementTaskCellItem();
        item.Init(t, type, id, tag, condition, _callback);
        return item;
    }

    /// <summary>
    /// Binds widgets by child path under t, so the prefab needs icon, kuang, info/desc,
    /// info/progressl1, info/progressl2, info/reward1, info/reward2, btnget, btngo and btnnotget
    /// with Label children; a missing path makes FindChild return null and the following member
    /// access throws.
    /// </summary>
    public void Init(Transform t, int type, int id, int tag, string condition, VoidDelegate _callback)
    {
        // Stores the row's GameObject in the inherited root field.
        root = t.gameObject;
        callback = _callback;
        transform = t;

        mIcon = transform.FindChild("icon").GetComponent<AsynTexture>();
        mKuang = transform.FindChild("kuang").GetComponent<UISprite>();
        mLabelDesc = transform.FindChild("info/desc").GetComponent<UILabel>();
        mLabelProgress1 = transform.FindChild("info/progressl1").GetComponent<UILabel>();
        mLabelProgress1.text = "进度：";
        mLabelProgress2 = transform.FindChild("info/progressl2").GetComponent<UILabel>();
        mLabelAward1 = transform.FindChild("info/reward1").GetComponent<UILabel>();
        mLabelAward1.text = "获得奖励:";
        mLabelAward2 = transform.FindChild("info/reward2").GetComponent<UILabel>();

        mBtn = transform.FindChild("btnget").gameObject;
        mBtnLabel = transform.FindChild("btnget/Label").GetComponent<UILabel>();
        mBtnLabel.text = "领取";

        mBtnGo = transform.FindChild("btngo").gameObject;
        mBtnGoLabel = transform.FindChild("btngo/Label").GetComponent<UILabel>();
        mBtnLabel.text = "前往";

        mBtnNot = transform.FindChild("btnnotget").gameObject;
        mBtnNotLabel = transform.FindChild("btnnotget/Label").GetComponent<UILabel>();
        mBtnLabel.text = "领取";

        mType = type;
        mId = id;
        mTag = tag;
        callback = _callback;
        mCondition = condition;

        // Everything after this reads mData's condition, award and desc.
        mData = ConfigManager.Instance.TaskConfigClass.GetTaskByTypeId(mType, mId);

        // The first comma-separated field of the config condition is the target count k; a
        // condition of "10,3" gives k = 10.
        string[] conds = mData.condition.Split(',');

        int k = int.Parse(conds[0]);

        // Progress above the target is clamped for display and for the value sent on claim:
        // current "15" with k = 10 shows "10/10", current "3" shows "3/10". condition must parse
        // as an integer or int.Parse throws.
        if (int.Parse(condition) >= k)
        {
            condition = k.ToString();
            mCondition = k.ToString();
        }

        mLabelProgress2.text = condition + "/" + k;

        m_ListData = new List<CarbonReward>();

        mArr = mData.award;
        // Award entries are separated by ';' and each is type,id,num: "2,0,500;3,1001,2" yields a
        // type 2 reward of 500 and a type 3 reward of two of item 1001. An empty entry, as after a
        // trailing ';', throws in int.Parse.
        mArrs = mArr.Split(';');

        foreach (var item1 in mArrs)
        {
            CarbonReward data = new CarbonReward();
            string[] dd = item1.Split(',');
            data.type = int.Parse(dd[0]);
            data.id = int.Parse(dd[1]);
            data.num = int.Parse(dd[2]);

            m_ListData.Add(data);
        }

        InitData();
    }

    /// <summary>
    /// Fills the description and reward display; with several rewards each matching type overwrites
    /// the same icon and label, so the row shows the last reward of type 1, 2, 3, 4 or 6.
    /// </summary>
    void InitData()
    {
        mLabelDesc.text = mData.desc;

        for (int i = 0; i < m_ListData.Count; i++)
        {
            // Type 7 rewards take the else branch, which only resets the description.
            if (m_ListData[i].type != 7)
            {
                if (m_ListData[i].type == 2)
                {
                    mIcon.SetData("force/icons/item/coin", Vector3.one);
                    mLabelAward2.text = TextItemManager.getInstance().GetText("gold") + m_ListData[i].num;
                }
                else if (m_ListData[i].type == 1)
                {
                    mIcon.SetData("force/icons/item/gold", Vector3.one);
                    mLabelAward2.text = TextItemManager.getInstance().GetText("diamond") + m_ListData[i].num;
                }
                else if (m_ListData[i].type == 6)
                {
                    mIcon.SetData("force/icons/item/4006", Vector3.one);
                    mLabelAward2.text = TextItemManager.getInstance().GetText("babyexp") + m_ListData[i].num;
                }
                else if (m_ListData[i].type == 3)
                {
                    ItemsData itemsdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(m_ListData[i].id);
                    mIcon.SetData(itemsdata.icon, Vector3.one);
                    // The item's kuang value sets the frame: "0" hides it, "1" and "2" pick a
                    // sprite, any other value leaves the prefab sprite.
                    if (itemsdata.kuang == "0")
                    {
                        mKuang.gameObject.SetActive(false);
                    }
                    else if (itemsdata.kuang == "1")
                    {
                        mKuang.spriteName = "iconbg_blue";
                    }
                    else if (itemsdata.kuang == "2")
                    {
                        mKuang.spriteName = "bg_skill";
                    }
                    mLabelAward2.text = itemsdata.name + "x" + m_ListData[i].num;
                }
                else if (m_ListData[i].type == 4)
                {
                    HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(m_ListData[i].id);
                    mIcon.SetData(herodata.icon, Vector3.one);
                    mLabelAward2.text = herodata.name;
                }
            }
            else
            {
                mLabelDesc.text = mData.desc;
            }
        }

        // Buttons are chosen after the reward display, from mTag.
        ChooseBtn(mTag);
    }

    /// <summary>
    /// 选择按钮
    /// </summary>
    /// <param name="index"></param>
    void ChooseBtn(int _index)
    {
        // Branches on the field mTag; tags other than 0, 1 or 2 leave the buttons as the prefab
        // has them and attach no handler.
        if (mTag == 0)//前往:
        {
            mBtn.SetActive(false);
            mBtnGo.SetActive(true);
            mBtnNot.SetActive(false);

            UIEventListener.Get(mBtnGo).onClick = OnClickGo;
        }
        else if (mTag == 1)//领取:
        {
            mBtn.SetActive(true);
            mBtnGo.SetActive(false);
            mBtnNot.SetActive(false);

            UIEventListener.Get(mBtn).onClick = OnClickGet;
        }
        else if (mTag == 2)//成就完成(不能领取):
        {
            mBtn.SetActive(false);
            mBtnGo.SetActive(false);
            mBtnNot.SetActive(true);

            // A finished task hides both progress labels as well.
            mLabelProgress1.gameObject.SetActive(false);
            mLabelProgress2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 前往按钮：
    /// </summary>
    void OnClickGo(GameObject go)
    {
        //type:0-人物成长 1-战力 2-人物收集 3-阅历 4-首饰 5-副本：普通副本 6-副本：英雄副本
        if (mType == 0)
        {
            // Every branch closes the tasks UI before opening the target; types 0 and 4 pass the
            // same SetTypeIn arguments, as do 1 and 3, and 5 and 6 both open the dungeon UI. Types
            // outside 0 to 6 do nothing.
            UIManager.CloseUI("force/uinew/tasksui/tasksui");
            HeroDetailController.getInstance().SetTypeIn(1, 2, 1);
            HeroDetailController.getInstance().InitUI();
        }
        else if (mType == 1)
        {
            UIManager.CloseUI("force/uinew/tasksui/tasksui");
            HeroDetailController.getInstance().SetTypeIn(1, 1, 1);
            HeroDetailController.getInstance().InitUI();
        }
        else if (mType == 2)
        {
            UIManager.CloseUI("force/uinew/tasksui/tasksui");
            HeroDetailController.getInstance().SetTypeIn(1, 1, 2);
            HeroDetailController.getInstance().InitUI();
        }
        else if (mType == 3)
        {
            UIManager.CloseUI("force/uinew/tasksui/tasksui");
            HeroDetailController.getInstance().SetTypeIn(1, 1, 1);
            HeroDetailController.getInstance().InitUI();
        }
        else if (mType == 4)
        {
            UIManager.CloseUI("force/uinew/tasksui/tasksui");
            HeroDetailController.getInstance().SetTypeIn(1, 2, 1);
            HeroDetailController.getInstance().InitUI();
        }
        else if (mType == 5)
        {
            UIManager.CloseUI("force/uinew/tasksui/tasksui");
            DungeonController.getInstance().InitUI();
        }
        else if (mType == 6)
        {
            UIManager.CloseUI("force/uinew/tasksui/tasksui");
            DungeonController.getInstance().InitUI();
        }
    }

    /// <summary>
    /// 领取按钮：
    /// </summary>
    void OnClickGet(GameObject go)
    {
        // Hint text for the current reward; a type not matched below keeps the previous reward's
        // text, or the empty string on the first pass.
        string str = string.Empty;

        for (int i = 0; i < m_ListData.Count; i++)
        {
            CarbonReward data = m_ListData[i];
            if (data.type == 2)
            {
                ServiceManager.AddCoin(data.num);
                str = string.Format(TextItemManager.getInstance().GetText("coin_formation"), data.num);
            }
            else if (data.type == 1)
            {
                ServiceManager.AddGold(data.num);
                str = string.Format(TextItemManager.getInstance().GetText("gold_formation"), data.num);
            }
            else if (data.type == 6)
            {
                ServiceManager.ServiceScene.GetMainRole().AddBabyExp(data.num);
                str = string.Format(TextItemManager.getInstance().GetText("babyexp_formation"), data.num);
            }
            else if (data.type == 3)
            {
                ServiceManager.AddItem(data.id, data.num);
                ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData(data.id);
                str = item.name;
            }
            else if (data.type == 4)
            {
                // Hero reward: the main role's NpcObject for this id is unlocked, put in the baby
                // formation slot only when that slot is empty, then inserted through
                // InsertNpcInfo. GetNpcByNpcId must return an object here, since isLock is written
                // directly.
                NpcObject obj = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(data.id);
                obj.isLock = false;
                NpcObject npc = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
                if (npc == null)
                {
                    ServiceManager.ServiceScene.GetMainRole().SetBabyFormationOn(obj);
                }
                ServiceManager.InsertNpcInfo(obj);
                HeroData data1 = ConfigManager.Instance.HeroConfigClass.GetHeroData(data.id);
                str = data1.name;
            }

            string c = TextItemManager.getInstance().GetText("lottery_hint_get_hint");
            c = string.Format(c, str);
            // Hints are delayed 0.4 per reward index, so three rewards are shown at 0, 0.4 and
            // 0.8.
            MsgHintController.getInstance().DelayHint(c, 0.4f * i);
        }

        // Runs after all rewards are granted and passes the clamped mCondition; the 2 here is the
        // same value ChooseBtn treats as a finished row.
        ServiceManager.ServiceScene.GetMainRole().UpdateUserTaskInfo(mId, mType, 2, "100", 1, mCondition);
        if (callback != null)
        {
            callback();
            callback = null;
        }
    }

    /// <summary>
    /// Base cleanup runs first, then the get handler is detached, references are dropped and the
    /// row GameObject is destroyed if a transform was bound.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        if (mBtn != null)
        {
            UIEventListener.Get(mBtn).onClick = null;
        }
        mLabelDesc = null;
        mBtn = null;
        callback = null;
        if (transform != null)
        {
            GameObjectTool.Destroy(transform.gameObject);
        }
    }
}
