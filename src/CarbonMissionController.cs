/*
 * Stores the chapter, section, difficulty type and star count of the dungeon the player clicked,
 * opens the mission detail view and enters the fight. SetClickCarbonInfo must come before
 * GetInCarbon, which passes the stored values to FightManager and loads the map from the config
 * for that type. ReStartCarbon repeats the same entry using the stored values, and RewardState
 * lists the states of the clear reward.
 */
using UnityEngine;


public class CarbonMissionController : IController
{
    public const string MissionSetEvent = "MissionSetEvent";

    private int mClickedChapterId;

    private int mClickedSectionId;

    private int mClickedSectionType;

    private int mStarsNum;


    public CarbonMissionController()
    { 
    }

    private static CarbonMissionController _self = null;
    public static CarbonMissionController getInstance()
    {
        if (_self == null)
        {
            _self = new CarbonMissionController();
        }

        return _self;
    }

    public override int GetAnchor()
    {
        return 4;
    }

    public override bool GetPop()
    {
        return true;
    }

    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }

    public override int GetPopEffect()
    {
        return 1;
    }

    public override string GetUIPath()
    {
        return "force/ui/gamelevelui/missiondetailsui";        
    }
    public override void DestroyUI()
    {
        base.DestroyUI();
    }

    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }
        UICarbonMission tempui = new UICarbonMission();
        base.InitUI(tempui);
    }

    //设置点击的副本信息，用于界面初始化及发送请求
    public void SetClickCarbonInfo(int chapterId, int sectionId, int typeId,int starnum=0)
    {
        // starnum defaults to 0 when a caller passes only three values.
        mClickedChapterId = chapterId;

        mClickedSectionId = sectionId;

        mClickedSectionType = typeId;

        mStarsNum = starnum;
    }

    public int GetClickedChapter()
    {
        return mClickedChapterId;
    }

    public int GetClickedSection()
    {
        return mClickedSectionId;
    }

    public int GetChpaterType()
    {
        return mClickedSectionType;
    }

    public int GetStarNumsSection() 
    {
        return mStarsNum;
    }


    /// <summary>
    /// 进入副本。
    /// 设置大关卡的索引、小章节的ID以及难度类型，然后加载地图，进入战斗场景
    /// </summary>
    public void GetInCarbon()
    {
        FightManager.GetInstance().SetCarbon(mClickedSectionType, mClickedChapterId, mClickedSectionId);        

        SubMissionData config=null;
        // Type 0 reads MissionConfigClass and type 1 reads SMissionConfigClass. Any other type
        // leaves config null, so config.map throws NullReferenceException after FightManager has
        // already been given the values.
        if (mClickedSectionType == 0)
        {
            config = ConfigManager.Instance.MissionConfigClass.GetSubMissionData(mClickedChapterId, mClickedSectionId);
        }
        else if (mClickedSectionType == 1)
        {
            config = ConfigManager.Instance.SMissionConfigClass.GetSubMissionData(mClickedChapterId, mClickedSectionId);
        }
        SwitchLevel.LoadLevel(config.map);
    }

    //重新开始副本，战斗页面重开按钮调用
    public void ReStartCarbon()
    {
        // Uses whatever SetClickCarbonInfo last stored, so changing those values before a restart
        // changes which mission reloads.
        GetInCarbon();
    }
}
//通关奖励领取状态
public class RewardState
{
    public const int NoCanGetState = 1;
    public const int CanGetState = 2;
    public const int IsGetState = 3;
}
