/*
 * Drives the dungeon chapter select view and fight buffs. InitUI runs new-player guide checks 12
 * and 13 while the guide is not over, builds UIDungeon2 and registers a DungeonMono whose Update
 * calls OnUpdate each frame until DestroyUI unregisters it. SetDungeonData stores the entry mode,
 * type, chapter and section for the getters. Buffs are switched on per number in PlayerPrefs under
 * "buff" plus that number, and UseBuffByIndex spends one matching item from the main role.
 */
using UnityEngine;
using LitJson;
/// <summary>
/// 副本选择目录控制器
/// </summary>
public class DungeonController : IController
{
    public const string Event_SeletChapter = "Event_SeletChapter";

    public const string Event_SeletSection = "Event_SeletSection";

    public const int Again = 1;

    public const int Next = 2;

    private DungeonMono mDungeonMono;


    private UIDungeon2 uidungeon;

    private int mTypeIn;
    private int mType;
    private int mChapter;
    private int mSection;
    public DungeonController()
    { 
    }

    private static DungeonController _self = null;
    public static DungeonController getInstance()
    {
        if (_self == null)
        {
            _self = new DungeonController();
        }

        return _self;
    }

    public override int GetAnchor()
    {
        return 9;
    }
    public override bool GetPop()
    {
        return true;
    }
    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }
    public override string GetUIPath()
    {
        return "force/uinew/dungeon/dungeonui2";
    }
    /// <summary>
    /// Like CarbonController, this needs InitUI to have run, because mDungeonMono is used without a
    /// null check.
    /// </summary>
    public override void DestroyUI()
    {
        uidungeon = null;
        SceneScriptManager.UnReg(mDungeonMono);
        mDungeonMono.OnDestroy();
        mDungeonMono = null;
        base.DestroyUI();
    }
    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }
        //2~5级新手引导
        if (!UserGuideController.getInstance().CheckOver())
        {
            // Reached only while CheckOver reports the guide unfinished, and run before the UI is
            // built.
            UserGuideController.getInstance().CheckGuideConditionContent(12);
            UserGuideController.getInstance().CheckGuideConditionContent(13);
        }
        uidungeon = new UIDungeon2();
        base.InitUI(uidungeon);
        mDungeonMono = new DungeonMono();
        mDungeonMono.ClassName = "UIDungeon";
        SceneScriptManager.Reg(mDungeonMono);
    }
    
    public void OnUpdate()
    {
        if (!GetUIInited)
        {
            return;
        }
        uidungeon.OnUpdate();
    }

    #region 进入模式
    public int GetTypeIn()
    {
        return mTypeIn;
    }
    #endregion

    #region 副本信息
    public int GetDungeonType()
    {
        return mType;
    }
    public int GetDungeonChapter()
    {
        return mChapter;
    }
    public int GetDungeonSection()
    {
        return mSection;
    }
    public void SetDungeonData(int typein,int type, int chapter, int section)
    {
        mTypeIn = typein;        
            mType = type;
            mChapter = chapter;
            mSection = section;       
    }
    /// <summary>
    /// A flag of 1 means equipped; CheckBuffByType and UseBuffByIndex treat any other stored value
    /// as off.
    /// </summary>
    public void SetBuffEquip(int type, int flag)
    {
        PlayerPrefs.SetInt("buff"+type, flag);
    }

    public FightBuffData GetBuffByIndex(int index)
    {
        return ConfigManager.Instance.FightBuffClass.GetDataByIndex(index);
    }

    public bool CheckBuffByType(int type)
    {
        return PlayerPrefs.GetInt("buff" + type, 0) == 1;
    }

    /// <summary>
    /// The same number is both the PlayerPrefs key suffix and the config index, so a buff set with
    /// SetBuffEquip(n, 1) is used by UseBuffByIndex(n). For index 2: if "buff2" is not 1, it
    /// returns false at once. Otherwise the config at index 2 gives the item id; with at least one
    /// such item, one is deleted and true is returned. With none, "buff2" is set to 0, switching
    /// the buff off, and false is returned.
    /// </summary>
    public bool UseBuffByIndex(int index)
    {
        //第一步检测是否装备

        bool isEquip = PlayerPrefs.GetInt("buff"+index,0) == 1;
        if (!isEquip)
        {
            return isEquip;
        }
        //第二步检测是否身上有道具
        FightBuffData data = ConfigManager.Instance.FightBuffClass.GetDataByIndex(index);
        int itemNum = ServiceManager.ServiceScene.GetMainRole().GetItemNum(data.itemid);
        if (itemNum > 0)
        {
            //使用道具
            ServiceManager.ServiceScene.GetMainRole().DelItem(data.itemid, 1);
            return true;
        }
        else
        {
            SetBuffEquip(index, 0);
            return false;
        }
    }
    #endregion
}
/// <summary>
/// 副本关卡选择目录用于更新星星进度条
/// </summary>
public class DungeonMono : IMonoBase
{
    public DungeonMono()
    { 
    }

    /// <summary>
    /// Relays each frame to the controller, which skips the work while the view is not initialised.
    /// </summary>
    public override void Update()
    {
        base.Update();
        DungeonController.getInstance().OnUpdate();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
