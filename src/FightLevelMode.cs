/*
 * Runs one story fight for a chapter and section. SetData must come first: it loads the
 * sub-mission config, parses the win and star conditions and passes map and story data to
 * FightManager. PreLoadRes then resolves any trial hero, baby or car skill and preloads enemy
 * resources. Init builds waves, scene parts, camera limits and the per-frame FightMono. During the
 * fight, callers report removed models, wave starts and star events, and a passed set of win
 * conditions leads to FightManager's win event after a 1.5 second pause. FightWin and FightLost
 * fill the settlement screen, grant rewards and record the result, while StarCheck objects each
 * track one star condition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;

public class FightLevelMode : IFightMode
{
    /// <summary>
    /// Taken from FightManager.GetInstance() in SetData, so it is null until SetData runs and again
    /// after OnDestroy.
    /// </summary>
    private FightManager mgrFight;

    /// <summary>
    /// 0 selects MissionConfigClass and any other value selects SMissionConfigClass, both here and
    /// in FightWin. It is also the first part of the mission id.
    /// </summary>
    private int mChapterType;
    private int mChapter = 1;
    private int mSection = 1;

    private List<Condition> mWinCons;
    private List<Condition> mStarCons;

    /// <summary>
    /// Filled by SetData; PreLoadRes, Init, GetAwardByIndex and FightReSet all read it, so they
    /// must run after SetData.
    /// </summary>
    public SubMissionData mSubMissionData;

    private FightMono mMono;

    /// <summary>
    /// Holds the trial string "type-id" from try_obj. PreLoadRes clears it when the trial is not
    /// needed, and the final value is passed to FightManager.SetTryHeroData.
    /// </summary>
    private string mTryUseInfo;
    private int mTryBaby;

    private int mTryHeroId;

    /// <summary>
    /// Award id to show after a win; 0 or below shows no award panel.
    /// </summary>
    private int mShowFightAward;

    /// <summary>
    /// Set true only in FightWin, and reset to false in PreLoadRes and FightLost.
    /// </summary>
    private bool mWin;

    public bool GetFightWin()
    {
        return mWin;
    }

    /// <summary>
    /// Builds "type-chapter-section", e.g. 0-1-3. FightWin appends "-starIndex" to form the key
    /// that records a claimed star reward, e.g. 0-1-3-2.
    /// </summary>
    public string GetMissionStarId()
    {
        return mChapterType + "-" + mChapter + "-" + mSection;
    }



    /// <summary>
    /// Requires SetData first, for mSubMissionData and mgrFight. Trial type 1 names a hero and type
    /// 2 a baby. Either trial is dropped if the role already has that npc and it is unlocked. Type
    /// 0 is a car skill trial, dropped if the role already owns car skill charges.
    /// </summary>
    public void PreLoadRes()
    {
        mWin = false;
        mTryUseInfo = mSubMissionData.try_obj;
        mTryBaby = 0;
        int carSkill = ServiceManager.ServiceScene.GetMainRole().GetCarSkill();
        // The car skill count is set only on this no-trial path and in the type 0 branch; hero and
        // baby trials leave it untouched.
        if (mTryUseInfo != string.Empty)
        {
            int tryType = int.Parse(mTryUseInfo.Split('-')[0]);
            
            if (tryType == 1)
            {
                int id = int.Parse(mTryUseInfo.Split('-')[1]);
                NpcObject npc = ServiceManager.ServiceScene.GetMainRole().GetNpc(id);
                if (npc != null && !npc.isLock)
                {
                    mTryUseInfo = string.Empty;
                }
                else
                {
                    mTryHeroId = int.Parse(mTryUseInfo.Split('-')[1]);
                }
            }
            else if (tryType == 2)
            {
                int id = int.Parse(mTryUseInfo.Split('-')[1]);
                NpcObject npc = ServiceManager.ServiceScene.GetMainRole().GetNpc(id);
                if (npc != null && !npc.isLock)
                {
                    mTryUseInfo = string.Empty;
                }
                else
                {
                    mTryBaby =int.Parse(mTryUseInfo.Split('-')[1]);
                }
            }
            else if (tryType == 0)
            {
                if (carSkill > 0)
                {
                    mTryUseInfo = string.Empty;
                    mgrFight.SetCarSkillNum(carSkill);
                }
                else
                {
                    // A type 0 trial for a role with no car skill gives two charges for this
                    // fight.
                    FightManager.GetInstance().SetCarSkillNum(2);
                }
            }
        }
        else
        {
            mgrFight.SetCarSkillNum(carSkill);
        }
        // mTryHeroId and mTryBaby are only meaningful for the matching trial type; the other stays
        // at its previous value.
        mgrFight.SetTryHeroData(mTryUseInfo, mTryBaby, mTryHeroId);
        mShowFightAward = mSubMissionData.show_award;
        // Gathers every enemy id from every scene part and round, duplicates included, so
        // FightManager can preload their resources before the fight starts.
        List<int> mEnimeNpcs = new List<int>();
        foreach (SencePartData mSenceData in mSubMissionData.mRoundEnemys.Values)
        {
            foreach (EnemyRoundData roundata in mSenceData.mEnemyRounds)
            {
                foreach (SimpleEnemy enemy in roundata.Enemys)
                {
                    mEnimeNpcs.Add(enemy.id);
                }
            }
        }
        mgrFight.LoadNpcRes(mEnimeNpcs);
    }

    /// <summary>
    /// Spawn data per scene part, keyed 1..N by part number; built in InitScenePart and handed to
    /// FightManager.
    /// </summary>
    private Dictionary<int,SencePartCreats> mSenceCreaters;

    /// <summary>
    /// ShowStarCon must run here before any star event arrives, because the StarCheck check methods
    /// update the UI data object that ShowStarCon creates.
    /// </summary>
    public void Init()
    {
        EnemyWaveManager.GetInstance().Init(mSubMissionData.mRoundEnemys);
        FightHeroController.getInstance().InitUI();
        FightHeroController.getInstance().SetFightTime(mSubMissionData.fight_time);
        ShowStarCon();
        InitScenePart();
        InitSceneBoard();
        // The FightMono is registered with SceneScriptManager and unregistered in OnDestroy;
        // OnDestroy therefore needs Init to have run.
        mMono = new FightMono();
        mMono.ClassName = "FightMono";
        mMono.Init(this);
        SceneScriptManager.Reg(mMono);
    }

    void SetFightData()
    {
        mgrFight.SetRoleCreatePos(mSubMissionData.rolecreate);
        mgrFight.SetSectionName(mSubMissionData.name);
        mgrFight.SetMapData(mSubMissionData.map,mSubMissionData.sceneType);
        mgrFight.SetStory(mSubMissionData.storyid,mSubMissionData.mStroy,mSubMissionData.mEnmeyInfo);
    }

    public void SetHideOthers(bool active)
    {

    }

    /// <summary>
    /// Stores the level key, picks the config table by type, then parses win and star conditions
    /// before pushing fight data. Any later call on this mode depends on this one.
    /// </summary>
    public void SetData(int type, int chapter, int section)
    {
        mChapterType = type;
        mChapter = chapter;
        mSection = section;
        mgrFight = FightManager.GetInstance();
        if (mChapterType == 0)
        {
            mSubMissionData = ConfigManager.Instance.MissionConfigClass.GetSubMissionData(mChapter, mSection);
        }
        else
        {
            mSubMissionData = ConfigManager.Instance.SMissionConfigClass.GetSubMissionData(mChapter, mSection);
            Debug.Log("get section :" + mChapter + " " + mSection);
        }
        mWinCons = mSubMissionData.mWinCons;
        mStarCons = mSubMissionData.mStarCons;
        InitWinCons();
        InitStarCons();
        SetFightData();
    }

    public int GetFightType()
    {
        return 1;
    }



    #region 通关结算处理

    /// <summary>
    /// Reloads the sub-mission from the same table SetData used, so the gold drop comes from
    /// config. A VIP level of 1 or more doubles it, e.g. drop_gold 100 becomes 200. That amount
    /// goes to CSharpRoot.BonusCoin, the role's AddGold and the settlement screen.
    /// </summary>
    public void FightWin()
    {
        mWin = true;
        SubMissionData mSubMissiondata;
        
        if (mChapterType == 0)
        {
            mSubMissiondata = ConfigManager.Instance.MissionConfigClass.GetSubMissionData(mChapter, mSection);
        }
        else
        {
            mSubMissiondata = ConfigManager.Instance.SMissionConfigClass.GetSubMissionData(mChapter, mSection);
        }

        int misson_award = mSubMissiondata.drop_gold ;

   

        int star = GetFightStar();

        // A win always records at least one star, even when no star condition is met.
        if (star == 0)
        {
            star++;
        }

        int usetime = FightHeroController.getInstance().GetUseTime();

        int vipnum = ServiceManager.ServiceScene.GetMainRole().GetVip();
        if (vipnum >= 1)
        {
            misson_award *= 2;
        }
        CSharpRoot.Instance.BonusCoin(misson_award);
        
        SettleFightData settledate = new SettleFightData();

        //胜利
        settledate.isWin = 1;
        settledate.UserTime = usetime;
        settledate.Gold = misson_award;
        settledate.Star = star;
        ServiceManager.ServiceScene.GetMainRole().AddGold(misson_award);
        SettleFightController.getInstance().SetFgihtData(settledate);
        //完成条件领取
        foreach (int packid in mStarChecks.Keys)
        {
            StarCheck starcon = mStarChecks[packid];
            if (!starcon.Content)
            {
                continue;
            }
            bool geted = ServiceManager.ServiceScene.GetMainRole().MissionStarGeted(GetMissionStarId() + "-" + starcon.StarIndex);
            if (geted)
            {
                continue;
            }
            //领取物品
            string getaward = GetAwardByIndex(starcon.StarIndex);
            Debug.LogError(starcon.StarIndex + "   " + getaward);
            // The entry from GetAwardByIndex is "index,itemid,count": -1 pays gold, -2 diamonds,
            // -3 baby experience, and any other id adds that item. For "2,1001,3", item 1001 is
            // added three times.
            string[] getawardinfo = getaward.Split(',');
            //物品id
            int itemid = int.Parse(getawardinfo[1]);
            //数量
            int itemstar = int.Parse(getawardinfo[2]);
            if (itemid == -1)
            {
                ServiceManager.ServiceScene.GetMainRole().AddGold(itemstar);
            }
            else if (itemid == -2)
            {
                ServiceManager.ServiceScene.GetMainRole().AddDiamond(itemstar);
            }
            else if (itemid == -3)
            {
                ServiceManager.ServiceScene.GetMainRole().AddBabyExp(itemstar);
            }
            else
            {
                ServiceManager.AddItem(itemid, itemstar);
            }
            ServiceManager.ServiceScene.GetMainRole().UpdateMissionStarGeted(GetMissionStarId() + "-" + starcon.StarIndex);
        }
        SettleFightController.getInstance().InitUI();
        // Green version 0 or 2 shows the award panel for mShowFightAward; version 1 shows nothing.
        if (mShowFightAward > 0)
        {
            switch (GameConfig.GetGreenVersion())
            {
                case 0:
                    FightAwardController.getInstance().SetId(mShowFightAward);
                    FightAwardController.getInstance().InitUI();
                    break;
                case 1:
                  
                    break;
                case 2:
                    FightAwardController.getInstance().SetId(mShowFightAward);
                    FightAwardController.getInstance().InitUI();
                    break;
            }
        }
        //保存完成章节数据库
        ServiceManager.ServiceScene.GetMainRole().UpdateMission(mChapterType, mChapter, mSection, star);
        string missionName =  mChapterType + "-" + mChapter+ "-" + mSection;
        CSharpRoot.Instance.FinishLevel(missionName);
    }

    /// <summary>
    /// star_get is a ';'-separated list whose entries start with their star index. The first entry
    /// whose index equals starIndex is returned whole. For "1,-1,500;2,1001,3" and index 2 it
    /// returns "2,1001,3"; with no match it returns an empty string.
    /// </summary>
    string GetAwardByIndex(int starIndex)
    {
        SubMissionData subdata =  mSubMissionData;
        string starinfo = subdata.star_get;
        string[] starstr = starinfo.Split(';');
        for (int i = 0; i < starstr.Length; i++)
        {
          string[] info =  starstr[i].Split(',');
          if (int.Parse(info[0]) == starIndex)
          {
              return starstr[i];
          }
        }
        return string.Empty;
    }

    /// <summary>
    /// Fills a losing settlement with only isWin set, then reports the failure under the same
    /// "type-chapter-section" name that FightWin uses.
    /// </summary>
    public void FightLost()
    {
        mWin = false;
        SettleFightData settledate = new SettleFightData();
        settledate.isWin = 0;
        SettleFightController.getInstance().SetFgihtData(settledate);
        SettleFightController.getInstance().InitUI();
        string missionName = mChapterType + "-" + mChapter + "-" + mSection;
        CSharpRoot.Instance.FailLevel(missionName);
    }
    #endregion

    

    #region 各种条件

    /// <summary>
    /// State shared by InitWinCons, OnUpdate and the Check methods. Each win condition type has one
    /// set of fields, so a second condition of the same type overwrites the first.
    /// </summary>
    private int precount;
    private int targetcount;
    private int targetid;
    private float timecount;
    private float timelimit;
    private int timetype;
    /// <summary>
    /// Set when a time condition exists, and gates the per-frame time check in OnUpdate.
    /// </summary>
    private bool OnCheckTime;
    private int roundnum;
    /// <summary>
    /// Wave index read by CheckRountCount. It starts at 1 and is updated in TakeNextWave.
    /// </summary>
    private int nextRound;
    private int roundtype;
    private bool OnRoleCheck;
    private int protectroleid;
    private int roletype;

    /// <summary>
    /// Called when a model leaves the fight. With no enemies left and no wave in progress, the next
    /// wave is queued first. Win conditions are then checked with the removed model, so a kill can
    /// both count toward a target and fail a protect condition.
    /// </summary>
    public void RemoveModel(IFightModel model)
    {
        if (mgrFight.GetEnemyCount() == 0 && !EnemyWaveManager.GetInstance().Starting())
        {
            TakeNextWave();
        }
        CheckWinCon(model);
    }

    public void FightStartWave()
    {
        // The camera's scene part number is one above the wave manager's current wave index.
        int startswave =EnemyWaveManager.GetInstance().GetCurrentWave() + 1;
        CameraController.Instance.SetSencePart(startswave);
        CameraController.Instance.SetCameraLock(false);
        SceneBoardManager.GetInstance().SetBroadType((int)BroadType.FightBroad);
        EnemyWaveManager.GetInstance().NextWaveDelay();
    }

    /// <summary>
    /// nextRound is read after NextWaveDelay, so it holds whatever wave index that call leaves, and
    /// the round condition uses that value.
    /// </summary>
    void TakeNextWave()
    {
        EnemyWaveManager.GetInstance().NextWaveDelay();
        nextRound = EnemyWaveManager.GetInstance().GetCurrentWave();
        CameraController.Instance.SetSencePart(nextRound);
        CameraController.Instance.SetCameraLock(false);
        SceneBoardManager.GetInstance().SetBroadType((int)BroadType.FightSceneBroad);
    }
    /// <summary>
    /// Ends active skills, restores normal time scale, shows KO and pauses the fight.
    /// FightManager's win event is delayed 1.5 seconds through CSharpEnumerator.
    /// </summary>
    public void WinCallEvent()
    {
        Debug.LogError("WinCallEvent");
        IHelp.SetFightOver(true);
        FightManager.GetInstance().EndSkillMonoType200();
        FightManager.GetInstance().EndSkillMonoType100();
        //优化敌人死亡慢动作
        Time.timeScale = 1.0f;
        FightHeroController.getInstance().HidePauseBtn();
        FightHeroController.getInstance().ShowKO();
        mgrFight.GamePause();
        CSharpEnumerator.Instance.YieldReturn(1.5f, DelayCallWin);
    }

    void DelayCallWin()
    {
        FightManager.GetInstance().FightWinEvent();
    }

    /// <summary>
    /// Expects FightContainer/PartTrans to have children named part1..partN, each with children
    /// EnemyCreater_1..M. Camera limit slot 0 covers the whole scene, and slots 1..N cover each
    /// part. Entering a part's limit calls SetPartBoard; the camera starts on part 1.
    /// </summary>
    void InitScenePart()
    {
        Transform partParent = GameObjectTool.Find("FightContainer/PartTrans").transform;
        mSenceCreaters = new Dictionary<int, SencePartCreats>();
        Dictionary<int, CameraLimitPos> mLimitPos = new Dictionary<int, CameraLimitPos>();

        CameraLimitPos scenelimits = CameraLimitPos.CreatScenePos(partParent);
        mLimitPos[0] = scenelimits;

        int senceCount = partParent.childCount;
        for (int i = 1; i <= senceCount; i++)
        {
            Transform scenepart = partParent.FindChild("part" + i);
            int senceCialden = scenepart.childCount;
            SencePartCreats sencecreator = new SencePartCreats();
            sencecreator.mCreatPos = new Dictionary<int, Transform>();
            sencecreator.LockPos = scenepart.position;
            for (int j = 1; j <= senceCialden; j++)
            {
                Transform pos = scenepart.FindChild("EnemyCreater_" + j);
                sencecreator.mCreatPos[j] = pos;
            }

            CameraLimitPos sencelimits = CameraLimitPos.CreatPos(scenepart, SetPartBoard);
            mLimitPos[i] = sencelimits;

            sencecreator.index = i;
            mSenceCreaters[i] = sencecreator;
        }
        CameraController.Instance.SetLockPos(mLimitPos);
        CameraController.Instance.SetSencePart(1);
        mgrFight.SetScenePart(mSenceCreaters);
    }

    /// <summary>
    /// The scene board takes the PartTrans BoxCollider's size at the PartTrans position, and the
    /// board type is set to the whole-scene board until a part board takes over.
    /// </summary>
    void InitSceneBoard()
    {
        Transform partParent = GameObjectTool.Find("FightContainer/PartTrans").transform;
        Vector3 size = partParent.GetComponent<BoxCollider>().size;
        SceneBoardManager.GetInstance().SetSceneBroad(partParent.position, size);

        SceneBoardManager.GetInstance().SetBroadType((int)BroadType.FightSceneBroad);
    }

    /// <summary>
    /// Callback from CameraLimitPos for a scene part: it narrows the board to that part and
    /// switches to the fight board type.
    /// </summary>
    void SetPartBoard(Vector3 pos,Vector3 size)
    {
       
        SceneBoardManager.GetInstance().SetScenePartBroad(pos, size);
        SceneBoardManager.GetInstance().SetBroadType((int)BroadType.FightBroad);
    }

    /// <summary>
    /// Each conparma is '-'-separated. Target kills use "targetId-count", time uses
    /// "timeType-limit", rounds use "roundType-roundCount", and role protection uses "roleType" or
    /// "roleType-npcId". A nonzero npc id is registered with FightManager as the protected model.
    /// </summary>
    void InitWinCons()
    {
        foreach (Condition condition in mWinCons)
        {
            string[] coninfo = condition.conparma.Split('-');
            if (condition.type == WinConTypes.OutTargetCount)
            {
                targetid = int.Parse(coninfo[0]);
                targetcount = int.Parse(coninfo[1]);
                precount = 0;
            }
            else if (condition.type == WinConTypes.InTimeCount)
            {
                timetype = int.Parse(coninfo[0]);
                timelimit = int.Parse(coninfo[1]);
                if (timetype == 2)
                {
                    timecount = 0;
                }
                else if (timetype == 1)
                {
                    timecount = 0;
                }
                OnCheckTime = true;
            }
            else if (condition.type == WinConTypes.OutRoundCount)
            {
                roundtype = int.Parse(coninfo[0]);
                roundnum = int.Parse(coninfo[1]);
                nextRound = 1;
            }
            else if (condition.type == WinConTypes.UnDeadRole)
            {
                OnRoleCheck = true;
                roletype = int.Parse(coninfo[0]);

                if (coninfo.Length > 1)
                {
                    protectroleid = int.Parse(coninfo[1]);
                    if (protectroleid != 0)
                    {
                        mgrFight.SetPortectData(protectroleid);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs each frame through FightMono. Under NotEnoughTime, reaching the limit loses the fight.
    /// Under EnoughTime, reaching it triggers a win check with no model.
    /// </summary>
    public void OnUpdate()
    {
        if (OnCheckTime)
        {
            timecount = FightHeroController.getInstance().GetUseTime();
            if (timetype == TimeTargetData.NotEnoughTime)
            {
                if (timecount >= timelimit)
                {
                    mgrFight.FightLose();
                }
            }
            else if (timetype == TimeTargetData.EnoughTime)
            {
                if (timecount >= timelimit)
                {
                    CheckWinCon(null);
                }
            }
        }
    }
    /// <summary>
    /// Condition types that are absent keep their flag true and count as passed. Conditions are
    /// evaluated in list order, and the first failure returns false. Later conditions are not
    /// evaluated on that call, so their counters do not advance. If all pass and the tutorial does
    /// not hold the win back, WinCallEvent runs.
    /// </summary>
    bool CheckWinCon(IFightModel model)
    {
        bool nowckeck = true;
        bool checktarget = true;
        bool checkTime = true;
        bool checkRoundcount = true;
        bool checkRoleNoDead = true;
        foreach (Condition condition in mWinCons)
        {
            if (condition.type == WinConTypes.OutTargetCount)
            {
                nowckeck = CheckTargetCount(model);
                checktarget = nowckeck;
            }
            else if (condition.type == WinConTypes.InTimeCount)
            {
                nowckeck = CheckTimeLimt();
                checkTime = nowckeck;
            }
            else if (condition.type == WinConTypes.OutRoundCount)
            {
                nowckeck = CheckRountCount();
                checkRoundcount = nowckeck;
            }
            else if (condition.type == WinConTypes.UnDeadRole)
            {
                nowckeck = CheckRoleProtect(model);
                checkRoleNoDead = nowckeck;
            }
            if (!nowckeck)
            {
                return false;
            }
        }
        if (checktarget && checkTime && checkRoundcount && checkRoleNoDead)
        {
            if (!CheckGuideWin())
            {
                WinCallEvent();
            }
        }
        return true;
    }
    #region 引导处理特殊条件
    /// <summary>
    /// 处理引导内容 
    /// </summary>
    bool CheckGuideWin()
    {
        //1.1 剧情模式处理
        if (mChapter == 1)
        {
            //检测攻击到
            if (mSection == 1)
            {
                // Returning true holds back the win while the guide condition for this step is
                // still being met.
                if (UserGuideController.getInstance().CheckGuideConditionContent(2))
                {
                    return true;
                }
            }
            //检测点击到
            else if (mSection == 2)
            {
                if (UserGuideController.getInstance().CheckGuideConditionContent(3))
                {
                    return true;
                }
            }
            //技能 引导处理技能完成后的战斗结束
            else if (mSection == 4)
            {
                // Section 4 advances the guide but does not block the win. Only mChapter is
                // tested, so chapter 1 gets this handling in either chapter type.
                if (UserGuideController.getInstance().CheckGuideConditionContent(4))
                {
                    UserGuideController.getInstance().CurrentKeyOver();
                }
            }
        }
        return false;
    }
    #endregion


    /// <summary>
    /// Each call may add one to precount, so callers must call it once per removal. With targetid
    /// equal to WinTargetData.HeroId, every call counts, including the null-model call from the
    /// timer. Otherwise only a model whose heroId matches counts. Once the target is reached it
    /// stays true; e.g. target 3 passes on the third matching kill.
    /// </summary>
    bool CheckTargetCount(IFightModel model)
    {
        if (precount >= targetcount)
        {
            return true;
        }
        if (targetid == WinTargetData.HeroId)
        {
            precount++;
            if (precount >= targetcount)
            {
                return true;
            }
        }
        else if (model != null && targetid == model.heroId)
        {
            precount++;
            if (precount >= targetcount)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// With a limit of 60, a time of 59 passes NotEnoughTime and fails EnoughTime, and a time of 60
    /// does the reverse. Any other time type passes.
    /// </summary>
    bool CheckTimeLimt()
    {
        if (timetype == TimeTargetData.NotEnoughTime)
        {
            if (timecount >= timelimit)
            {

                return false;
            }
            return true;
        }
        else if (timetype == TimeTargetData.EnoughTime)
        {
            if (timecount >= timelimit)
            {
                return true;
            }
            return false;
        }

        return true;
    }

    /// <summary>
    /// Once nextRound is past roundnum, only round type 1 passes; before that, only
    /// RountTargetData.NotEnoughCount passes. With roundnum 3 and nextRound 4, type 1 wins.
    /// </summary>
    bool CheckRountCount()
    {
        if (nextRound > roundnum)
        {
            return roundtype == 1;
        }
        else
        {
            if (roundtype == RountTargetData.NotEnoughCount)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// The fight is lost when the guarded role is missing, already dead, or is the model being
    /// removed. An unknown role type leaves checkrole null and therefore also loses.
    /// </summary>
    bool CheckRoleProtect(IFightModel model)
    {
        IFightModel checkrole = null;
        if (roletype == FightRoleType.MainRole)
        {
            checkrole = mgrFight.GetMainHero();
        }
        else if (roletype == FightRoleType.Baby)
        {
            checkrole = mgrFight.GetBaby();
        }
        else if (roletype == FightRoleType.ProtectNpc)
        {
            checkrole = mgrFight.GetProtectModel();
        }

        if (checkrole == null || checkrole.IsDie() || (model != null && model.id == checkrole.id))
        {
            mgrFight.FightLose();
            return false;
        }
        return true;
    }

    #endregion

    #region 星评条件

    /// <summary>
    /// Star checks built from mStarCons in list order; the award and claim lookups use each check's
    /// StarIndex, which counts from 1.
    /// </summary>
    public Dictionary<int, StarCheck> mStarChecks;
    void InitStarCons()
    {
        mStarChecks = new Dictionary<int, StarCheck>();
        int packid = 1;
        Debug.Log("mStarCons count:" + mStarCons.Count);
        foreach (Condition condition in mStarCons)
        {
            StarCheck starcon = new StarCheck();
            starcon.StarIndex = packid;
            starcon.InitStarCons(condition);
            packid++;
            mStarChecks[packid] = starcon;
        }
    }

    /// <summary>
    /// Counts met star checks at the moment of the call; FightWin raises a zero result to 1.
    /// </summary>
    int GetFightStar()
    {
        int getstar = 0;
        foreach (StarCheck star in mStarChecks.Values)
        {
            if (star.Content)
            {
                getstar++;
            }
        }
        return getstar;
    }

    /// <summary>
    /// Forwards a star event to every check; each ignores tags other than its own condition type.
    /// </summary>
    public void CheckStarCon(int tag, object data)
    {
        foreach (StarCheck star in mStarChecks.Values)
        {
            star.CheckStarCon(tag, data);
        }
    }

    public void ShowStarCon()
    {
        foreach (StarCheck star in mStarChecks.Values)
        {
            star.ShowStarCon();
        }
    }

    #endregion
    /// <summary>
    /// Restarts the fight by reloading the mission's map level.
    /// </summary>
    public void FightReSet()
    {
        SwitchLevel.LoadLevel(mSubMissionData.map);
    }

    /// <summary>
    /// Unregisters the FightMono before destroying it. Needs Init to have created mMono.
    /// </summary>
    public void OnDestroy()
    {
        Debug.Log("Fight Mode OnDestroy");
        mgrFight = null;
        mWinCons = null;
        mStarCons = null;
        mSubMissionData = null;
        SceneScriptManager.UnReg(mMono);
        mMono.OnDestroy();
        mMono = null;
    }
}
public class WinConTypes
{
    //胜利条件 1 击杀对象 2 限时 3 限回合
    public const int OutTargetCount = 1;
    public const int InTimeCount = 2;
    public const int OutRoundCount = 3;
    public const int UnDeadRole = 4;
}

/// <summary>
/// Tags passed to CheckStarCon use these values to reach the matching StarCheck.
/// </summary>
public class StarConTypes
{
    public const int KillNum = 1;//击杀数量
    public const int HpNum = 2;//Hp增加
    public const int TimeNum = 3;//时间
    public const int SkillKillNum = 4;//技能击杀数量
    public const int ClearLevel = 5;//全清
}

/// <summary>
/// Payload of Event_StarConditionUpdate: the star index, its display text and whether it is
/// currently met.
/// </summary>
public class UIStarConditionData
{
    public int index;
    public string label;
    public bool content;
}
/// <summary>
/// Tracks one star condition. Kill and skill-kill stars start unmet and can only become met. HP,
/// time and clear-level stars start met; time stars can only be lost, while HP stars can be lost
/// and regained.
/// </summary>
public class StarCheck
{
    //可领取条件
    public int StarIndex;
    /// <summary>
    /// Whether the star is currently earned; FightWin reads it for the star count and rewards.
    /// </summary>
    public bool Content = false;

    //条件1 击杀数量
    public int ConditionType = 0;
    /// <summary>
    /// Check method chosen by InitStarCons for the condition type; ClearLevel gets none.
    /// </summary>
    private ObjectDelegate mCheckVoid;
  

    private UIStarConditionData mUidata; 
    public int mStarKillNum = 0;
    private int mStarKillId = 0;
    private int mStarKillNumCount = 0;

    //条件2 Hp增加或者减少多少
    private int mStarHpType = 0;
    public float mStarHpNum = 0;

    //条件3 时间
    public int mStarTimeNum = 0;

    //条件4 技能击杀数量
    private int mStarSkillSkillNum = 0;
    private int mStarSkillSkillId = 0;
    public int mStarSkillSkillNumCount = 0;

    /// <summary>
    /// conparma is '-'-separated: kill and skill-kill use "id-count", HP uses "type-threshold" and
    /// time uses "seconds".
    /// </summary>
    public void InitStarCons(Condition condition)
    {
        string[] coninfo = condition.conparma.Split('-');
        ConditionType = condition.type;
        if (condition.type == StarConTypes.KillNum)
        {
            mStarKillId = int.Parse(coninfo[0]);
            mStarKillNumCount = int.Parse(coninfo[1]);
            mStarKillNum = 0;
            mCheckVoid = CheckKillNum;
        }
        else if (condition.type == StarConTypes.HpNum)
        {
            mStarHpType = int.Parse(coninfo[0]);
            // Parsed with the invariant culture, so a value such as 0.8 reads the same under any
            // device locale.
            mStarHpNum = float.Parse(coninfo[1], CultureInfo.InvariantCulture);
            Content = true;
            mCheckVoid = CheckHpNum;
        }
        else if (condition.type == StarConTypes.TimeNum)
        {
            mStarTimeNum = int.Parse(coninfo[0]);
            mCheckVoid = CheckTimeNum;
            Content = true;
        }
        else if (condition.type == StarConTypes.SkillKillNum)
        {
            mStarSkillSkillId = int.Parse(coninfo[0]);
            mStarSkillSkillNumCount = int.Parse(coninfo[1]);


            mCheckVoid = CheckSkillKillNum;
        }
        else if (condition.type == StarConTypes.ClearLevel)
        {
            Content = true; 
        }
    }

    /// <summary>
    /// Must run before any check method, because those methods modify and resend mUidata. The HP
    /// label shows the threshold as a percent, e.g. 0.8 shows as 80. For SkillKillNum the label
    /// stays null and content false.
    /// </summary>
    public void ShowStarCon()
    {
        mUidata = new UIStarConditionData();
        mUidata.index = StarIndex;
        if (ConditionType == StarConTypes.KillNum)
        {
            mUidata.content = false;
            string cotext = TextItemManager.getInstance().GetText("star_contion_1");
            mUidata.label = string.Format(cotext, mStarKillNum, mStarKillNumCount);
        }
        else if (ConditionType == StarConTypes.HpNum)
        {
            mUidata.content = Content;
            string cotext = TextItemManager.getInstance().GetText("star_contion_2");
            mUidata.label = string.Format(cotext, mStarHpNum * 100);
        }
        else if (ConditionType == StarConTypes.TimeNum)
        {
            mUidata.content = Content;
            string cotext = TextItemManager.getInstance().GetText("star_contion_3");
            mUidata.label = string.Format(cotext, mStarTimeNum);
        }
       
        else if (ConditionType == StarConTypes.SkillKillNum)
        {
         
        }
        else if (ConditionType == StarConTypes.ClearLevel)
        {
            mUidata.content = Content;
            string cotext = TextItemManager.getInstance().GetText("star_contion_5");
            mUidata.label = cotext;
        }

        IClientEventManager.ClientDispatcher.DispatchEvent("Event_StarConditionUpdate", mUidata);
    }

    /// <summary>
    /// Calls this check only when the event tag equals its own condition type.
    /// </summary>
    public void CheckStarCon(int tag, object data)
    {
        if (tag == ConditionType)
        {
            mCheckVoid(data);
        }
    }

    /// <summary>
    /// Counts deaths of the configured hero id, or every death when the id equals
    /// FightRoleType.MainRole. With a target of 5, the fifth counted death marks the star met and
    /// sends one UI update; later deaths are ignored.
    /// </summary>
    void CheckKillNum(object data)
    {
        if (Content)
        {
            return;
        }
        IFightModel checkdie = (IFightModel)data;
        if (checkdie.heroId == mStarKillId || mStarKillId == FightRoleType.MainRole)
        {
            mStarKillNum++;
        }
        Debug.Log("get kill :" + mStarKillNum + " target :" + mStarKillNumCount);
        if (mStarKillNum >= mStarKillNumCount && !Content)
        {
            Debug.LogError("get kill star true");
            Content = true;
            //发送显示数据
            mUidata.content = true;
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_StarConditionUpdate", mUidata);
        }
    }
    /// <summary>
    /// data is an ArrayList of an int HP type and a float value, and only a matching type is
    /// checked. With threshold 0.8, a value of 0.75 loses the star and 0.9 regains it. The UI is
    /// told only when the state changes.
    /// </summary>
    void CheckHpNum(object data)
    {

        ArrayList info = (ArrayList)data;
        int increase = (int)info[0];
        float gainhp = (float)info[1];
        if (mStarHpType == increase)
        {
            Debug.Log("get hp :" + gainhp);
            if (mStarHpNum > gainhp)
            {
                if (!Content)
                {
                    return;
                }
                mUidata.content = false;
                IClientEventManager.ClientDispatcher.DispatchEvent("Event_StarConditionUpdate", mUidata);

                Content = false;

            }
            else if (mStarHpNum <= gainhp)
            {
                if (Content)
                {
                    return;
                }
                mUidata.content = true;
                IClientEventManager.ClientDispatcher.DispatchEvent("Event_StarConditionUpdate", mUidata);
            
                Content = true;
            }
        }
    }
    /// <summary>
    /// data is the used time in seconds. Once it passes mStarTimeNum the star is lost for the rest
    /// of the fight; with 60, a time of 61 loses it.
    /// </summary>
    void CheckTimeNum(object data)
    {
        if (!Content)
        {
            return;
        }
        int usetime = (int)data;
        if (mStarTimeNum < usetime)
        {
            mUidata.content = false;
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_StarConditionUpdate", mUidata);
            Content = false;
        }
    }
    /// <summary>
    /// data is a List&lt;int&gt; whose first value is the skill id. Matching kills are counted
    /// until the target is reached; this path sends no UI update.
    /// </summary>
    void CheckSkillKillNum(object data)
    {
        if (Content)
        {
            return;
        }
        List<int> skillinfo = (List<int>)data;
        int skillid = skillinfo[0];
        if (skillid == mStarSkillSkillId)
        {
            mStarSkillSkillNum++;
            if (mStarSkillSkillNum >= mStarSkillSkillNumCount)
            {
                Content = true;
            }
        }
    }
}
