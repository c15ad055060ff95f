/*
 * Builds one row of the daily task list: it binds the row widgets, looks up the daily task config
 * by id, clamps and shows progress against a single integer target, and parses the award string
 * into CarbonReward entries. A type 7 award is not shown as an icon but adds a completeness text
 * to the description, and on claim it adds task integral. The tag picks the visible button; the go
 * button closes the tasks UI and opens a dungeon or hero detail screen chosen by the config
 * entry's id. The get button grants the rewards, queues staggered hints, updates the daily task on
 * the main role and fires the callback once. CreateTaskDragItem sets the fields, then Init runs
 * InitData and ChooseBtn.
 */
using UnityEngine;
using System.Collections.Generic;

public class EverydayTaskCellItem : UIDragItem
{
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

    private int mId;
    /// <summary>
    /// Button state: 0 shows go, 1 shows get, 2 shows the finished button and hides progress.
    /// </summary>
    private int mTag;
    /// <summary>
    /// Current progress, clamped in Init to the config target and sent back on claim.
    /// </summary>
    private string mCondition;
    /// <summary>
    /// Formatted completeness suffix built from a type 7 reward's num.
    /// </summary>
    private string mConditionText;
    private EveryDayTaskData mData;

    private string mArr;
    private string[] mArrs;
    private List<CarbonReward> m_ListData;

    /// <summary>
    /// 初始化:
    /// </summary>
    public static EverydayTaskCellItem CreateTaskDragItem(Transform t, int _id, int _tag, string _condition, VoidDelegate _callback)
    {
        // Fields are assigned before Init because Init reads mId, mTag, mCondition and transform;
        // unlike the achievement row, root is not set here.
        EverydayTaskCellItem item = new EverydayTaskCellItem();
        item.mId = _id;
        item.callback = _callback;
        item.mTag = _tag;
        item.transform = t;
        item.mCondition = _condition;
        item.Init();
        return item;
    }

    public void Init()
    {
        // Child paths match the achievement row; a missing path makes FindChild return null and
        // the next member access throws.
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

        // Config is looked up by mId alone, and its condition is a single integer target.
        mData = ConfigManager.Instance.TaskConfigClass.GetEverydayTaskByType(mId);

        // Clamp for display and claim: progress "7" with target "5" shows "5/5", progress "2"
        // shows "2/5". Both strings must parse as integers or int.Parse throws.
        if (int.Parse(mCondition) >= int.Parse(mData.condition))
        {
            mCondition = mData.condition;
        }
        mLabelProgress2.text = mCondition + "/" + mData.condition;

        m_ListData = new List<CarbonReward>();

        mArr = mData.award;
        // Entries are separated by ';' and each is type,id,num; "7,0,20;2,0,300" yields a type 7
        // reward of 20 and a type 2 reward of 300. An empty entry throws in int.Parse.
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

        // Init calls ChooseBtn itself after the reward display is filled.
        InitData();

        ChooseBtn(mTag);
    }

    void InitData()
    {
        mLabelDesc.text = mData.desc;

        for (int i = 0; i < m_ListData.Count; i++)
        {
            // Types 1, 2, 3, 4 and 6 each overwrite the same icon and label, so the last such
            // reward is the one shown.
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
                    // kuang "0" hides the frame, "1" and "2" pick a sprite, any other value leaves
                    // the prefab sprite.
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
                // The completeness text is formatted with the reward's num and appended to the
                // config description; with two type 7 entries only the last suffix remains.
                mConditionText = string.Format(TextItemManager.getInstance().GetText("completeness"), m_ListData[i].num);
                mLabelDesc.text = mData.desc + mConditionText;
            }
        }
    }

    /// <summary>
    /// 选择按钮
    /// </summary>
    /// <param name="index"></param>
    void ChooseBtn(int _index)
    {
        // Branches on the field mTag; tags other than 0, 1 or 2 attach no handler.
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

            mLabelProgress1.gameObject.SetActive(false);
            mLabelProgress2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 领取按钮：
    /// </summary>
    void OnClickGet(GameObject go)
    {
        // Hint text for the current reward; an unmatched type keeps the previous reward's text, or
        // the empty string on the first pass.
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
                // GetNpcByNpcId must return an object here, since isLock is written directly; the
                // hero is put in the baby formation slot only when that slot is empty.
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
            else if (data.type == 7)
            {
                // Type 7, shown only as text in InitData, is granted here as task integral.
                ServiceManager.ServiceScene.GetMainRole().SetTaskIntegral(data.num);
                str = string.Format(TextItemManager.getInstance().GetText("completeness2"), data.num);
            }

            string c = TextItemManager.getInstance().GetText("lottery_hint_get_hint");
            c = string.Format(c, str);
            // Hints are delayed 0.4 per reward index: 0, 0.4, 0.8 for three rewards.
            MsgHintController.getInstance().DelayHint(c, 0.4f * i);
        }

        // Runs after all rewards are granted and passes the clamped mCondition with the constant
        // arguments as they stand.
        ServiceManager.ServiceScene.GetMainRole().UpdateUserEverydayTaskInfo(mId, 2, 2, "100", 0, mCondition, 1);
        if (callback != null)
        {
            callback();
            callback = null;
        }
    }

    /// <summary>
    /// 前往按钮：
    /// </summary>
    void OnClickGo(GameObject go)
    {
        // Branches on the config entry's id, not on mId; ids 1, 6, 7 and 8 open the dungeon UI
        // directly, id 2 sets dungeon data first, ids 3 to 5 open hero detail with different
        // SetTypeIn arguments, other ids do nothing.
        if (mData.id == 1)
        {
            UIManager.CloseUI("force/uinew/tasksui/tasksui");
            DungeonController.getInstance().InitUI();
        }
        else if (mData.id == 2)
        {
            UIManager.CloseUI("force/uinew/tasksui/tasksui");
            DungeonController.getInstance().SetDungeonData(0, 1, 0, 0);
            DungeonController.getInstance().InitUI();
        }
        else if (mData.id == 3)
        {
            UIManager.CloseUI("force/uinew/tasksui/tasksui");
            HeroDetailController.getInstance().SetTypeIn(1, 1, 2);
            HeroDetailController.getInstance().InitUI();
        }
        else if (mData.id == 4)
        {
            UIManager.CloseUI("force/uinew/tasksui/tasksui");
            HeroDetailController.getInstance().SetTypeIn(1, 1, 1);
            HeroDetailController.getInstance().InitUI();
        }
        else if (mData.id == 5)
        {
            UIManager.CloseUI("force/uinew/tasksui/tasksui");
            HeroDetailController.getInstance().SetTypeIn(1, 2, 1);
            HeroDetailController.getInstance().InitUI();
        }
        else if (mData.id == 6)
        {
            UIManager.CloseUI("force/uinew/tasksui/tasksui");
            DungeonController.getInstance().InitUI();
        }
        else if (mData.id == 7)
        {
            UIManager.CloseUI("force/uinew/tasksui/tasksui");
            DungeonController.getInstance().InitUI();
        }
        else if (mData.id == 8)
        {
            UIManager.CloseUI("force/uinew/tasksui/tasksui");
            DungeonController.getInstance().InitUI();
        }
    }

    /// <summary>
    /// Clears both the get and go click handlers, drops references and destroys the row GameObject
    /// if a transform was bound.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        if (mBtn != null)
        {
            UIEventListener.Get(mBtn).onClick = null;
        }

        UIEventListener.Get(mBtnGo).onClick = null;

        mLabelDesc = null;
        mBtn = null;
        callback = null;
        if (transform != null)
        {
            GameObjectTool.Destroy(transform.gameObject);
        }
    }
}
