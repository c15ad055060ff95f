/*
 * Runs a numbered tutorial whose position is a step and an index within that step. The singleton
 * controller reads each position's data from config. It polls every frame through a registered
 * updater until the object at the configured click path is active, then shows the guide overlay on
 * it. TakeNextStep later advances the position through DelayClick. The same controller runs three
 * scripted fights as integer state machines: story and info callbacks add one to the state,
 * pausing and resuming the fight around each one. UserGuideCheckStep is the per-frame pump, with
 * one slot for the UI search and one for the fight check. Condition codes in GuideCondition feed
 * CheckGuideConditionContent, and some of those codes also jump the guide to another step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Singleton that holds the tutorial position (mStep, mIndex) and is shared by the UI search, the
/// fight scripts and the condition checks; CurrentKeyOver reports that position to the main role.
/// </summary>
public class UserGuideController : IController
{

    /// <summary>
    /// Set true only when FindUIUpdate finds the target object, and false again in CloseUI; IsGuide
    /// returns it.
    /// </summary>
    private bool isGuide = false;
    /// <summary>
    /// Current guide step; CheckOver compares it with mMaxStep, and most condition checks test it
    /// against fixed step numbers.
    /// </summary>
    private int mStep;
    /// <summary>
    /// Position within the step, starting at 1; DelayClick moves it by the config's indexadd.
    /// </summary>
    private int mIndex = 1;
    private int mMaxStep = 0;
    /// <summary>
    /// Data for the current (mStep, mIndex), reloaded only in StartUserGuide; DelayClick and
    /// CheckReward read it, so StartUserGuide must have run before them.
    /// </summary>
    UserGuideStepData mData;
    /// <summary>
    /// Step-level data whose condition gates the first index of a step in CheckCondition.
    /// </summary>
    StepDataDic mStepData;
    UIUserGuide UserGuideUi;
    UserGuideCheckStep CheckMono;
    /// <summary>
    /// Seconds FindUIUpdate must accumulate between GameObjectTool.Find attempts; with 0.2 at 60
    /// frames a second, one search happens about every 13 frames.
    /// </summary>
    float mTimeRange = 0.2f;
    /// <summary>
    /// Path FindUIUpdate searches for; once the object is found it is emptied, which makes later
    /// FindUIUpdate calls return at once.
    /// </summary>
    private string mClickPath;
    /// <summary>
    /// Object the overlay points at; when it is non-null, StartUserGuide opens the overlay directly
    /// instead of starting a search. TakeNextStep and the step jumps reset it to null.
    /// </summary>
    GameObject mClickUI;
    float mTime = 0;
    /// <summary>
    /// Latch that makes SetStep accept only one non-negative step until Clear resets it.
    /// </summary>
    bool mInited = false;
    /// <summary>
    /// Called from CloseUI when the overlay hides; InfoStart and the boss warning add handlers to
    /// it, and InfoCallBack sets it to null.
    /// </summary>
    public VoidDelegate CloseDelegate;
    bool mBossDead = false;
    private int storyIndex;
    private JoyStick mStick;
    /// <summary>
    /// Stops a fight state from starting its story more than once across frames; PlotCallBack and
    /// the state-advancing callbacks clear it.
    /// </summary>
    bool mStartPlot = false;
    /// <summary>
    /// Same one-shot guard for info overlays; InfoCallBack and SecondInfo clear it.
    /// </summary>
    bool mStartInfo = false;
    /// <summary>
    /// Seconds spent in the current fight state; each fight check adds the frame delta at its end,
    /// and every state change resets it to 0.
    /// </summary>
    float mFightTime = 0;
    /// <summary>
    /// Current fight state, compared with the FightStateN constants; callbacks add 1 to move on,
    /// and -1 means no scripted fight.
    /// </summary>
    int state = -1;
    /// <summary>
    /// Story ids from the fight config, read at storyIndex, which only plot callbacks advance.
    /// </summary>
    List<int> mStorys;


    /// <summary>
    /// Private, so only getInstance builds it. Registers CheckMono with SceneScriptManager so its
    /// Update runs every frame, loads the saved step from the main role, and reads the total step
    /// count.
    /// </summary>
    private UserGuideController()
    {
        CheckMono = new UserGuideCheckStep();
        CheckMono.DontDestroyOnLoad = true;
        CheckMono.ClassName = "CheckMono";
        SceneScriptManager.Reg(CheckMono);
        int step = ServiceManager.ServiceScene.GetMainRole().GetUserGuideStep();
        // mInited is still false here, so a saved step of 0 or more latches and later SetStep
        // calls are ignored.
        SetStep(step);
        mMaxStep = ConfigManager.Instance.UserGuideClasee.GetTotalStepCount();
    }

    static UserGuideController _self = null;
    /// <summary>
    /// Creates the controller on first call and returns the same one afterwards; there is no
    /// locking.
    /// </summary>
    public static UserGuideController getInstance()
    {
        if (_self == null)
        {
            _self = new UserGuideController();
        }
        return _self;
    }

    public override int GetAnchor()
    {
        return (int)eAnchors.Center;
    }
    public override bool GetPop()
    {
        return true;
    }
    public override int GetPopEffect()
    {
        return 0;
    }
    public override Vector3 GetOffset()
    {
        return new Vector3(0, 0, 0);
    }
    public override string GetUIPath()
    {
        return "force/uinew/userguide/userguideui";
    }

    /// <summary>
    /// Returns early if the base already reports the UI as initialised, so repeated calls from
    /// fight starts and OpenUI build only one UIUserGuide.
    /// </summary>
    public void InitUI()
    {
        if(GetUIInited)
        {
            return;
        }
        UserGuideUi = new UIUserGuide();
        base.InitUI(UserGuideUi);
    }

    /// <summary>
    /// Clears both pump slots before the base teardown, so neither the UI search nor a fight check
    /// runs against the removed overlay.
    /// </summary>
    public override void DestroyUI()
    {
        CheckMono.SetDelegate(null);
        CheckMono.SetFightDelegate(null);
        base.DestroyUI();
    }

    /// <summary>
    /// True only at step 5.
    /// </summary>
    public bool isLevelGuide()
    {
        if (mStep == 5)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unregisters and destroys the pump and nulls the field; the null check turns a second call
    /// into a no-op.
    /// </summary>
    public void UserGuideOver()
    {
        if(CheckMono!=null)
        {
            Debug.Log("un load mono");
            SceneScriptManager.UnReg(CheckMono);
            CheckMono.OnDestroy();
            CheckMono = null;
        }
    }

    /// <summary>
    /// Writes step 2 directly, without going through the latch in SetStep.
    /// </summary>
    public void SetFirst()
    {
        mStep = 2;
    }

    public bool IsGuide()
    {
        return isGuide;
    }

    /// <summary>
    /// Once latched, later calls are ignored. A negative step is stored but does not latch:
    /// SetStep(-1) then SetStep(3) gives step 3 latched, and a following SetStep(4) changes
    /// nothing.
    /// </summary>
    public void SetStep(int step)
    {
        if(mInited)
        {
            return;
        }
        if(step>=0)
        {
            mInited = true;
        }
        mStep = step;
    }
    /// <summary>
    /// Acts only when the given step is the current one; it then jumps to the given index and
    /// starts it.
    /// </summary>
    public void SetSpecialIndex(int step,int index)
    {
        if(step!=mStep)
        {
            return;
        }
        mIndex = index;
        StartUserGuide();
    }
    public int GetStep()
    {
        return mStep;
    }
    public int GetCurIndex()
    {
        return mIndex;
    }

    /// <summary>
    /// Back to step 0 index 1 with the latch released, so the next SetStep is accepted;
    /// OnContinueUserGuide relies on this.
    /// </summary>
    public void Clear()
    {
        mStep = 0;
        mIndex = 1;
        mData = null;
        mInited = false;
    }

    public void StartCheck()
    {
        if(CheckOver())
        {
            return;
        }
        // The guide starts from GetInitOver once the overlay's open event arrives; the overlay's
        // OnInit sends it while InitUI opens it, so the listener goes first.
        IClientEventManager.ClientDispatcher.AddEventListener("Event_UserGuideOpen", GetInitOver);
        InitUI();
    }

    public void CheckStep(int step,int index)
    {
        if(CheckOver())
        {
            return;
        }
        if (step != mStep || index != mIndex)
        {
            return;
        }
    }
    /// <summary>
    /// Removes itself first, so only the first open event counts. If condition 1 holds, the current
    /// position belongs to a fight, and the guide is left for the fight code to start.
    /// </summary>
    void GetInitOver(object args)
    {
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_UserGuideOpen", GetInitOver);
        bool ret = CheckGuideConditionContent(1);
        if(ret == false)
        {
            StartUserGuide();
        }
    }
    /// <summary>
    /// Runs after TakeNextStep's delay. It advances the index by indexadd, and if config has no
    /// entry there, moves to index 1 of the next step. For example, step 3 index 2 with indexadd 1
    /// goes to index 3; if (3,3) has no data, it goes to step 4 index 1.
    /// </summary>
    void DelayClick()
    {       
        mIndex += mData.indexadd;
        UserGuideStepData tmp = ConfigManager.Instance.UserGuideClasee.GetIndexData(mStep, mIndex);
        if(tmp == null)
        {
            mStep++;
            mIndex = 1;           
        }
        // mData still holds the entry that was just finished, because only StartUserGuide reloads
        // it, so findNext is the old entry's flag.
        bool finishNext = mData.findNext;

        // Without findNext the overlay is hidden first; if the new position satisfies condition 1,
        // the guide stops here and the fight scripts take over.
        if(finishNext == false)
        {
            CloseUI();
            bool state = CheckGuideConditionContent(1);
            if(state == true)
            {
                return;
            }
        }
        // Past the last step only the overlay field is dropped; otherwise the new position starts.
        if (CheckOver())
        {
            DestoryUI();
        }
        else
        {
            StartUserGuide();
        }
        
    }
    void CloseUI()
    {
        isGuide = false;
        UserGuideUi.HideUserGuide();
        if (CloseDelegate != null)
        {
            CloseDelegate();
        }
    }
    /// <summary>
    /// Only nulls the field and does not call DestroyUI; OpenUI re-initialises whenever the base
    /// reports the UI is not initialised.
    /// </summary>
    void DestoryUI()
    {
        UserGuideUi = null;
    }
    /// <summary>
    /// Shows the overlay on mClickUI with the given delay, re-creating the UI first if the base
    /// says it is gone.
    /// </summary>
    void OpenUI(float delay)
    {
        if(!GetUIInited)
        {
            Debug.Log("re open");
            InitUI();
        }
        UserGuideUi.ShowUserGuide(mClickUI, delay);
    }
    /// <summary>
    /// Step jumps call this before changing mStep, so the pair reported is the position being left.
    /// </summary>
    public void CurrentKeyOver()
    {
        ServiceManager.ServiceScene.GetMainRole().UpdateGuideStepInfo(mStep, mIndex);
    }

    /// <summary>
    /// Clears mClickUI so the next StartUserGuide searches again, then hands DelayClick to
    /// CSharpEnumerator with the delay. CheckReward runs in this same call and reads mData for the
    /// entry just completed.
    /// </summary>
    public void TakeNextStep(float delay)
    {
        mClickUI = null;
        CSharpEnumerator.Instance.YieldReturn(delay, DelayClick);
        CheckReward();
    }
    /// <summary>
    /// Reward types: -1 means none, 2 adds num gold, 1 adds num diamonds, 4 adds NPC id, and 3 adds
    /// num of item id; any other type grants nothing.
    /// </summary>
    void CheckReward()
    {
        CarbonReward reward = mData.reward;
        if (reward.type == -1)
        {
            return;
        }
        if (reward.type == 2)
        {
            ServiceManager.ServiceScene.GetMainRole().AddGold(reward.num);
        }
        else if (reward.type == 1)
        {
            ServiceManager.ServiceScene.GetMainRole().AddDiamond(reward.num);
        }
        else if (reward.type == 4)
        {
            ServiceManager.AddNPC(reward.id);
        }
        else if (reward.type == 3)
        {
            ServiceManager.AddItem(reward.id, reward.num);
        }
    }
    /// <summary>
    /// Two phases. With no target yet, it resets the timer and installs FindUIUpdate in the pump's
    /// single UI slot, replacing whatever was there. FindUIUpdate then sets mClickUI and calls this
    /// again, which takes the else branch and opens the overlay after the configured delay.
    /// </summary>
    public void StartUserGuide()
    {  
        mData = ConfigManager.Instance.UserGuideClasee.GetIndexData(mStep, mIndex);
        mStepData = ConfigManager.Instance.UserGuideClasee.GetTargetStep(mStep);
        mClickPath = mData.clickPath;
        if (mClickUI == null)
        {
            mTime = 0;
            CheckMono.SetDelegate(FindUIUpdate);
        }
        else
        {
            OpenUI(mData.delay);
        }
    }
    /// <summary>
    /// DelDelegate empties the UI slot whatever was installed in it, so this stops any UI search.
    /// </summary>
    public void StopUserGuide()
    {
          CheckMono.DelDelegate(FindUIUpdate);
          mTime = 0;
    }
    /// <summary>
    /// Only index 1 of a step is gated; any later index passes. Type 0 always passes; types 11 and
    /// unlisted types always fail. Config text in parme is parsed with int.Parse, which throws on
    /// text that is not a number.
    /// </summary>
    bool CheckCondition()
    {
        bool ret = false;
        if(mIndex!=1)
        {
            return true;
        }
        if (mStepData.condition.type == 0)
        {
            ret = true;
        }
        else if (mStepData.condition.type == 1)
        {
            // parme is "id_chapter_section"; e.g. "0_2_3" passes when the role's progress for id 0
            // is in a chapter after 2, or in chapter 2 at section 3 or later. A missing field or a
            // non-number throws from the array index or int.Parse.
            string targetStr = mStepData.condition.parme;
            string[] strs = targetStr.Split('_');
            int id = int.Parse(strs[0]);
            int chapter = int.Parse(strs[1]);
            int section = int.Parse(strs[2]);
            List<int> ids = ServiceManager.ServiceScene.GetMainRole().GetMissionChapterSection(id);
            if (chapter < ids[0] || (chapter == ids[0] && section <= ids[1]))
            {
                ret = true;
            }
        }
        else if (mStepData.condition.type == 2)
        {
            // Type 2 sums the stars of every section of every mission; sections with 3, 2 and 3
            // stars give 8, which meets a target of 8.
            int targetStar = int.Parse(mStepData.condition.parme);
            List<UserMission> missions = ServiceManager.ServiceScene.GetMainRole().GetMission();
            int temStar = 0;
            for (int i = 0; i < missions.Count; i++)
            {
                for (int j = 0; j < missions[i].sections.Count; j++)
                {
                    temStar += missions[i].sections[j].star;
                }
            }
            if (temStar >= targetStar)
            {
                ret = true;
            }
        }
        else if (mStepData.condition.type == 3)
        {
            // Type 3 parme is two numbers joined by '_'. It passes when the item is owned and
            // either the second number is 1 and the item is equipped on any hero, or its
            // equipheroid equals the second number; so a second number of 0 needs the item
            // unequipped.
            string str = mStepData.condition.parme;
            string[] strs = str.Split('_');
            int targetItemId = int.Parse(strs[0]);
            int targetItemEquipHeroId = int.Parse(strs[1]);
            ItemObject selfItem = ServiceManager.ServiceScene.GetMainRole().GetItem(targetItemId);

            if (selfItem != null)
            {
                if (selfItem.equipheroid != 0 && targetItemEquipHeroId == 1)
                {
                    ret = true;
                }
                else if (selfItem.equipheroid == targetItemEquipHeroId)
                {
                    ret = true;
                }
            }

        }
        else if (mStepData.condition.type == 4)
        {
            // Type 4 passes when the item's itemnum is at least the second number; a missing item
            // fails.
            string str = mStepData.condition.parme;
            string[] strs = str.Split('_');
            int targetItemId = int.Parse(strs[0]);
            int targetItemLevel = int.Parse(strs[1]);
            ItemObject selfItem = ServiceManager.ServiceScene.GetMainRole().GetItem(targetItemId);
            if (selfItem != null && selfItem.itemnum >= targetItemLevel)
            {
                ret = true;
            }
        }
        else if (mStepData.condition.type == 9)
        {
            // Type 9 passes when an object exists at the path; type 10 below is its opposite.
            string path = mStepData.condition.parme;
            GameObject tmp = GameObjectTool.Find(path);
            if (tmp != null)
            {
                ret = true;
            }
        }
        else if (mStepData.condition.type == 12)
        {
            // Type 12 starts true, and finding any of the '|'-separated paths makes it false, so
            // it passes only when none of them exists.
            string[] paths = mStepData.condition.parme.Split('|');
            ret = true;
            for (int i = 0; i < paths.Length; i++)
            {
                GameObject tmp = GameObjectTool.Find(paths[i]);
                if (tmp != null)
                {
                    ret = false;
                    break;
                }
            }
        }
        else if (mStepData.condition.type == 10)
        {
            string path = mStepData.condition.parme;
            GameObject tmp = GameObjectTool.Find(path);
            if (tmp == null)
            {
                ret = true;
            }
        }
        else if (mStepData.condition.type == 11)
        {

        }
        return ret;
    }

    /// <summary>
    /// Called every frame by the pump. An empty path means the search is over, and a failed
    /// condition keeps waiting without advancing the timer.
    /// </summary>
    void FindUIUpdate()
    {
        if(mClickPath == string.Empty)
        {
            return;
        }
        if(!CheckCondition())
        {
            return;
        }
        // The timer resets after each search whether or not it succeeds; an object that exists but
        // is inactive counts as not found.
        if (mTime > mTimeRange)
        {
            GameObject clickUI = GameObjectTool.Find(mClickPath);
            mTime = 0;
            if (clickUI != null && clickUI.activeSelf)
            {   
                isGuide = true;
                mClickUI = clickUI;       
                // StartUserGuide reloads mClickPath from mData, so the path is emptied after that
                // call; emptying it first would let StartUserGuide fill it in again.
                StartUserGuide();
                mClickPath = string.Empty;
                CheckMono.DelDelegate(FindUIUpdate);
            }
            else
            {
                
            }
        }
        // Added after the check, so just after a reset the timer starts at one frame's delta.
        mTime += (Time.deltaTime);
    }

    /// <summary>
    /// True once mStep reaches mMaxStep; with 9 steps, steps 0 to 8 run and step 9 is over.
    /// </summary>
    public bool CheckOver()
    {
        if(mStep>mMaxStep-1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true when the condition for the given type holds at the current position. Types 9,
    /// 12, 13, 14, 21 and 22 can also move the position and call StartUserGuide; of these, only
    /// type 9 and the cost branches of 12 and 13 return true. Unlisted types return false.
    /// </summary>
    public bool CheckGuideConditionContent(int type)
    {
        
        if(type == 1)
        {
            // Type 1 holds at step 1, at step 3 past index 2, and at step 8; GetInitOver and
            // DelayClick treat these positions as handled by fight code.
            if (mStep == 1 || (mStep == 3 && mIndex > 2) || mStep == 8)
            {
                return true;
            } 
        }
        else if(type == 2)
        {
            if(mStep == 1)
            {
                //目前只判断第一章1-1
                
                int cChapter = CarbonMissionController.getInstance().GetClickedChapter();
                int cSection = CarbonMissionController.getInstance().GetClickedSection();
                int type1 = FightManager.GetInstance().mGetChapterType(); 
                if(type1 == 0)
                {
                    if (cChapter == 1 && cSection == 1)
                    {
                        return true;
                    }
                }
                

            }
        }
        else if(type == 3)
        {
            if(mStep == 3)
            {
                Debug.LogError("check ConditionInSecondFight ");
                int cChapter = CarbonMissionController.getInstance().GetClickedChapter();
                int cSection = CarbonMissionController.getInstance().GetClickedSection();
                int type1 = FightManager.GetInstance().mGetChapterType();
                if (type1 == 0)
                {
                    if (cChapter == 1 && cSection == 2)
                    {
                        return true;
                    }
                }
            }
        }
        else if(type == 4)
        {
            if(mStep == 8)
            {

                int cChapter = CarbonMissionController.getInstance().GetClickedChapter();
                int cSection = CarbonMissionController.getInstance().GetClickedSection();
                int type1 = FightManager.GetInstance().mGetChapterType();
                if (type1 == 0)
                {
                    if (cChapter == 1 && cSection == 4)
                    {
                        return true;
                    }
                }
            }

        }
        else if (type == 9)
        {
            if(mStep == 3)
            {
                
                // Type 9 uses the role's progress for id 0, not the clicked level, and restarts
                // step 3 from index 1 when that progress is chapter 1 section 2.
                List<int> ids = ServiceManager.ServiceScene.GetMainRole().GetMissionChapterSection(0);
                int chapter = ids[0];
                int section = ids[1];
                int type1 = FightManager.GetInstance().mGetChapterType();
                if (mStep == 3 && type1 == 0 && chapter == 1 && section == 2)
                {
                    mIndex = 1;
                    StartUserGuide();
                    return true;
                }
            }
            
        }
        else if(type == 10)
        {
            if (mStep == 3)
            {
                List<int> ids = ServiceManager.ServiceScene.GetMainRole().GetMissionChapterSection(0);
                int chapter = ids[0];
                int section = ids[1];
                int type1 = FightManager.GetInstance().mGetChapterType();
                if (type1 == 0 && chapter == 1 && section == 2)
                {
                    return true;
                }
            }
        }
        else if(type == 11)
        {
            // Type 11 holds for every step below 4, including negative ones.
            if(mStep<4)
            {
                return true;
            }
        }
        else if(type == 12)
        {
            if(mStep == 4)
            {
                
                // Type 12 at step 4: a role at max level reports progress and jumps to step 5. A
                // role that can still pay the cost keeps the guide where it is and returns true.
                // Otherwise it reports progress and jumps to index 2 of step 4.
                NpcObject curRole = ServiceManager.ServiceScene.GetMainRole().GetFormationRole();
               
                if(curRole.isLevelMax())
                {
                    // 这里跳过第五步
                    CurrentKeyOver();    
                    mStep = 5;
                    mIndex = 1;
                    StartUserGuide();
                }
                else
                {
                   if (curRole.isCostContent() == true)
                    {
                        return true;
                    }
                   CurrentKeyOver();
                   mIndex = 2;
                   StartUserGuide();
                
                }
            }
            
        }
        else if(type == 13)
        {
            if(mStep == 6)
            {
                NpcObject curRole = ServiceManager.ServiceScene.GetMainRole().GetFormationRole();
                // Type 13 applies the same three-way choice to the formation role's weapon at step
                // 6, but the max-level case jumps to step 8 and clears mClickUI so a fresh search
                // starts.
                ItemObject weapon = ServiceManager.ServiceScene.GetMainRole().GetWeaonById(curRole.GetHeroData().weaponid, curRole.id);
                if(weapon.isLevelMax())
                {
                    // 这里跳过第七步
                    CurrentKeyOver();    
                    mStep = 8;
                    mIndex = 1;
                    mClickUI = null;
                    StartUserGuide();
                }
                else
                {
                      if (weapon.isCostContent() == true)
                    {
                        return true;
                    }
                      
                      CurrentKeyOver();
                      mIndex = 2;
                      StartUserGuide();
                }
              
            }
        }
        else if(type == 14)
        {
            // Type 14 moves step 2 to step 3 index 1; FightWinPlotCallBack uses it after the first
            // fight.
            if(mStep ==2)
            {
                CurrentKeyOver();
                mStep = 3;
                mIndex = 1;
                mClickUI = null;
                StartUserGuide();
            }
        }
        else if(type == 15)
        {
            if(mStep == 0)
            {
                return true;
            }
        }
        else if(type == GuideCondition.ConditionSkipHeroUp)
        {
            if(mStep == 4)
            {
                CurrentKeyOver();
                mStep = 5;
                mIndex = 1;
                mClickUI = null;
                StartUserGuide();
            }
        }
        else if(type == GuideCondition.ConditionSkipEquipUp)
        {
            if(mStep == 6)
            {
                CurrentKeyOver();
                mStep = 7;
                mIndex = 1;
                mClickUI = null;
                StartUserGuide();
            }

        }
        return false;
    }

    public bool FirstBoss()
    {  
        return mBossDead;
    }

    /// <summary>
    /// Resets the fight script to its first plot, makes sure the overlay exists, and finds the
    /// JoyStick under the UI camera's parent. Stopping the UI search before installing
    /// StartCheckFight1 keeps a pending FindUIUpdate from running during the fight.
    /// </summary>
    public void FirstFightStart()
    {
        state = FightState1.State_Plot1;
        storyIndex = 0;
        mFightTime = 0;
        mIndex = 1;
        getInstance().InitUI();
        mStick = IHelp.GetUICamera().transform.parent.FindChild("InputManager").GetComponent<JoyStick>();
        FirstFightData data = ConfigManager.Instance.FirstFightConfigClass.GetData(1);
        mStorys = data.storys;
        StopUserGuide();
        CheckMono.SetFightDelegate(StartCheckFight1);
    }
    /// <summary>
    /// Same setup for fight 2 with config 2; unlike the other two starts, it leaves mIndex
    /// unchanged.
    /// </summary>
    public void SecondFightStart()
    {
        state = FightState2.State_Plot1;
        storyIndex = 0;
        mFightTime = 0;
        getInstance().InitUI();
        mStick = IHelp.GetUICamera().transform.parent.FindChild("InputManager").GetComponent<JoyStick>();
        FirstFightData data = ConfigManager.Instance.FirstFightConfigClass.GetData(2);
        mStorys = data.storys;
        StopUserGuide();
        CheckMono.SetFightDelegate(StartCheckFight2);
    }
    public void ThridFightStart()
    {
        state = FightState3.State_Plot1;
        storyIndex = 0;
        mFightTime = 0;
        mIndex = 1;
        getInstance().InitUI();
        mStick = IHelp.GetUICamera().transform.parent.FindChild("InputManager").GetComponent<JoyStick>();
        FirstFightData data = ConfigManager.Instance.FirstFightConfigClass.GetData(3);
        mStorys = data.storys;
        StopUserGuide();
        CheckMono.SetFightDelegate(StartCheckFight3);
    }

   /// <summary>
   /// Called every frame by the pump; while a skill is active or the result screen shows, it
   /// returns before the timer line, so state time does not grow. States run in order: 1 starts the
   /// opening story, 2 shows the attack info after 1s, 3 plays a story 0.5s into wave 2, 4 plays
   /// the skill story 2s later, 5 shows the skill info, 6 plays a story on wave 3, 7 shows the HP
   /// info, and 8 plays the win story once no enemies remain and 2s have passed.
   /// </summary>
   public void StartCheckFight1()
    {
        
        if(FightSkillManager.GetInstance().GetSkillState())
        {
            return;
        }

        if (FightManager.GetInstance().GetIsShowFightResult())
        {
            return;
        }

        if(state == FightState1.State_Plot1)
        {
            if(!mStartPlot)
            {                
                mStartPlot = true;
                GamePause();
                StoryController.getInstance().SetStoryId(mStorys[storyIndex],FirstPlotCallBack);
                StoryController.getInstance().InitUI();
            }
        }
        else if(state == FightState1.State_Attack_Info)
        {

            if (!mStartInfo && mFightTime>1)
            {
               InfoStart();
            }
        }
        else if(state ==FightState1.State_Plot2)
        {
            // While the wave is not 2, the timer is reset each frame, so the 0.5s counts from the
            // frame wave 2 is seen.
            if(!mStartPlot&&EnemyWaveManager.GetInstance().GetCurrentWave()==2)
            {
                if(mFightTime>0.5f)
                {
                    Debug.Log("Plot2 ");
                    mStartPlot = true;
                    GamePause();
                    StoryController.getInstance().SetStoryId(mStorys[storyIndex], PlotCallBack);
                    StoryController.getInstance().InitUI();
                }
            }
            else
            {
                mFightTime = 0;
            }
        } 
        else if(state == FightState1.State_Plot3)
        {
            // The else branch returns before the timer line, so state time stops growing until the
            // wave-2 check passes.
            if(!mStartPlot && EnemyWaveManager.GetInstance().GetCurrentWave() == 2)
            {
                if(mFightTime>2)
                {
                    mStartPlot = true;
                    GamePause();
                    StoryController.getInstance().SetStoryId(mStorys[storyIndex], SkillPlotCallBack);
                    StoryController.getInstance().InitUI();
                }
            }
            else
            {
                return;
            }
            
        }
        else if(state == FightState1.State_Skill_Info)
        {
            if(!mStartInfo)
            {
                InfoStart();
            }
        }
        else if(state == FightState1.State_Plot4)
        {
            if(!mStartPlot &&EnemyWaveManager.GetInstance().GetCurrentWave() == 3)
            {
                mStartPlot = true;
                GamePause();
                StoryController.getInstance().SetStoryId(mStorys[storyIndex], PlotCallBack);
                StoryController.getInstance().InitUI();
            }
        }
        else if(state == FightState1.State_Hp_Info)
        {
            if(!mStartInfo)
            {
                int hp = FightManager.GetInstance().GetMainHero().currentHp;
                int maxHp = FightManager.GetInstance().GetMainHero().maxHp;
                // Float division: 540 of 1000 gives 0.54, which is below 0.6 and triggers;
                // otherwise the hint appears once more than 6 seconds have passed in this state.
                float per = (float)hp / (float)maxHp;
                if (per < 0.6f||mFightTime>6)
                {
                    FightHeroController.getInstance().ShowFirstHp();
                    InfoStart();
                }
            }
        }
        else if(state == FightState1.State_Plot5)
        {
            if(!mStartPlot && FightManager.GetInstance().GetEnemyCount() == 0)
            {
                if(mFightTime>2)
                {
                    mStartPlot = true;
                    GamePause();
                    StoryController.getInstance().SetStoryId(mStorys[storyIndex], FightWinPlotCallBack);
                    StoryController.getInstance().InitUI();
                }
            }
            else
            {
                return;
            }

        }
        mFightTime+=Time.deltaTime;
    }

    /// <summary>
    /// Fight 2 order: 1 is the opening story, which starts the waves; 2 shows the MP hint after 2s;
    /// 3 shows the power skill after 1s; 4 plays a story 2s into wave 2; 5 plays a story on wave 3
    /// once a boss exists and 1s has passed, turning the camera to it; 6 shows the kill hint below
    /// 80% boss HP; 7 plays the win story 1s after no enemies remain.
    /// </summary>
    public void StartCheckFight2()
    {
        if (FightSkillManager.GetInstance().GetSkillState())
        {
            return;
        }
        if (FightManager.GetInstance().GetIsShowFightResult())
        {
            return;
        }
        if (state == FightState2.State_Plot1)
        {
            if (!mStartPlot)
            {
                mStartPlot = true;
                GamePause();
                StoryController.getInstance().SetStoryId(mStorys[storyIndex], SecondPlotCallBack);
                StoryController.getInstance().InitUI();
            }
        }
        else if (state == FightState2.State_Power_Info)
        {
            
            if(mFightTime>2&&!mStartInfo)
            {
                FightHeroController.getInstance().ShowMpSprit();
                InfoStart();
            }
            
        }
        else if(state == FightState2.State_Power_Click)
        {
            if (mFightTime > 1 && !mStartInfo)
            {
                Debug.Log("show skill");
                FightHeroController.getInstance().ShowPowerSkill();
                InfoStart();
            }
        }
        else if(state == FightState2.State_Plot2)
        {
            if (!mStartPlot && EnemyWaveManager.GetInstance().GetCurrentWave() == 2)
            {
                if (mFightTime > 2)
                {
                    mStartPlot = true;
                    GamePause();
                    StoryController.getInstance().SetStoryId(mStorys[storyIndex], PlotCallBack);
                    StoryController.getInstance().InitUI();
                }
            }
            else
            {
                return;
            }
        }
        else if(state == FightState2.State_Plot3)
        {
            if(!mStartPlot &&EnemyWaveManager.GetInstance().GetCurrentWave() == 3)
            {
                if (FightManager.GetInstance().GetMainBoss() != null && mFightTime > 1)
                {
                    mStartPlot = true;
                    GamePause();
                    CameraController.Instance.SetTarget(FightManager.GetInstance().GetMainBoss().GetModel().transform);
                    ShadowCameraController.Instance.SetTarget(FightManager.GetInstance().GetMainBoss().GetModel().transform);
                    StoryController.getInstance().SetStoryId(mStorys[storyIndex], PlotCallBack);
                    StoryController.getInstance().InitUI();
                }
            }
            else
            {
                return;
            }
        }
        //kill
        else if(state == FightState2.State_Kill_Info)
        {
      
           if(!mStartInfo)
           {
               IFightModel boss = FightManager.GetInstance().GetMainBoss();
               if (boss != null)
               {
                   int hp = boss.currentHp;
                   int maxHp = boss.maxHp;
                   // For example, a boss at 700 of 1000 HP gives 0.7, below 0.8, so the kill hint
                   // opens.
                   float per = (float)hp / (float)maxHp;
                   if (per < 0.8f)
                   {
                       FightHeroController.getInstance().ShowFirstKill();
                       InfoStart();
                   }
               }
           }
        }
        else if(state == FightState2.State_Plot4)
        {
          if(!mStartPlot && FightManager.GetInstance().GetEnemyCount() == 0)
           {
               if(mFightTime>1)
               {
                 mStartPlot = true;
                 GamePause();
                 StoryController.getInstance().SetStoryId(mStorys[storyIndex], FightWinPlotCallBack);
                 StoryController.getInstance().InitUI();
               }
           }
           else
           {
               mFightTime = 0;
           }
          
        }
        mFightTime += Time.deltaTime;
    }

    /// <summary>
    /// Fight 3 plays its story on wave 3. It then waits until the boss's RoleAction reports a
    /// warning and 0.5s has passed, and shows an info overlay placed around the boss's screen
    /// position.
    /// </summary>
    public void StartCheckFight3()
    {
        if (FightSkillManager.GetInstance().GetSkillState())
        {
            return;
        }
        if (FightManager.GetInstance().GetIsShowFightResult())
        {
            return;
        }
        if (state == FightState3.State_Plot1)
        {
            if(!mStartPlot&& EnemyWaveManager.GetInstance().GetCurrentWave()==3)
            {
                mStartPlot = true;
                GamePause();
                StoryController.getInstance().SetStoryId(mStorys[storyIndex], PlotCallBack);
                StoryController.getInstance().InitUI();
            }
        }
        else if (state == FightState3.State_BossSkill_Warnging)
        {
            IFightModel boss = FightManager.GetInstance().GetMainBoss();
            if (boss != null)
            {
                if(boss.GetModel().GetComponent<RoleAction>() ==null)
                {
                    return;
                }
                bool isWarning = FightManager.GetInstance().GetMainBoss().GetModel().GetComponent<RoleAction>().GetWarning();
                if (!mStartInfo && isWarning == true && mFightTime > 0.5f)
                {
                    FightHeroController.getInstance().ShowMask();
                    Vector3 pos = FightManager.GetInstance().GetMainBoss().GetModel().transform.position;
                    UserGuideStepData data = ConfigManager.Instance.UserGuideClasee.GetIndexData(mStep,mIndex);
                    Debug.Log("show skill :" + mStep + "  " + mIndex);
                    pos = Pos3Dto2D(pos);
                    // Writes the text and arrow positions into the data object returned for the
                    // current step and index; InfoStart then calls StartUserGuide, which loads
                    // data for that same step and index.
                    data.textPos = new Vector3(-300, 200, 0)+pos;
                    data.arrowPos = new Vector3(0, 100, 0) + pos;
                    Debug.LogError("boss pos :" + pos);
                    UserGuideUi.SetBlak(false);
                    InfoStart();
                    // InfoStart has already added InfoCallBack. CloseUI invokes the combined
                    // delegate it reads, so HideMask still runs even though InfoCallBack sets the
                    // field to null during that call.
                    CloseDelegate += HideMask;
                }
            }
            else
            {
                return;
            }
        }
        mFightTime += Time.deltaTime;
    }
    /// <summary>
    /// Projects a world point to the screen with the main camera, maps that screen point through
    /// the overlay's "Camera" child, drops z, and divides x and y by the constant 0.002777778f to
    /// get overlay coordinates.
    /// </summary>
    Vector3 Pos3Dto2D(Vector3 pos)
    {
        Vector3 result = IHelp.GetMainCamera().WorldToScreenPoint(pos);
        result = UserGuideUi.transform.FindChild("Camera").GetComponent<Camera>().ScreenToWorldPoint(result);
        result.z = 0;
        result.x = result.x / 0.002777778f;
        result.y = result.y / 0.002777778f;
        return result;
    }
    public void StartCheckFight4()
    {
        if (FightSkillManager.GetInstance().GetSkillState())
        {
            return;
        }

        if (state == FightState4.State_Plot1)
        {

        }
    }
    /// <summary>
    /// Starts the first wave, marks the fight as started and shows the attack hint before the
    /// shared PlotCallBack advances the state.
    /// </summary>
    void FirstPlotCallBack()
    {
        FightManager.GetInstance().TakStartFighteWave();
        FightHeroController.getInstance().ShowFirstAttack();
        FightManager.GetInstance().SetFightStart(true);
        PlotCallBack();
    }
    void SkillPlotCallBack()
    {
        FightHeroController.getInstance().ShowFirstSkill();
        PlotCallBack();
    }

    /// <summary>
    /// Ends fight 1 or fight 2: clears the fight slot, reports progress, moves to the next step at
    /// index 1, and fires the level mode's win event. The cast throws if the fight mode is not a
    /// FightLevelMode. If the fight ran at step 1, mStep becomes 2, condition 14 moves it to step 3
    /// and starts it, and the last line starts step 3 index 1 again.
    /// </summary>
    void FightWinPlotCallBack()
    {
        Debug.Log("call win!!");
        CheckMono.DelFightDelegate(StartCheckFight1);
        CurrentKeyOver();
        IHelp.SetFightOver(true);
        mStep++;
        mIndex = 1;
        mStartPlot = false;
        mFightTime = 0;
        FightLevelMode mode = (FightLevelMode)FightManager.GetInstance().GetFightMode();
        mode.WinCallEvent();
        CheckGuideConditionContent(14);
        StartUserGuide();
    }

    void SecondPlotCallBack()
    {
        Debug.LogError("SecondPlotCallBack");
        FightManager.GetInstance().TakStartFighteWave();
        FightManager.GetInstance().SetFightStart(true);
        PlotCallBack();
    }

    void KillPlotCallBack()
    {
        PlotCallBack();
    }

    void CarSkillCallBack()
    {
        FightHeroController.getInstance().ShowCarSkill();
        PlotCallBack();
    }

    void HideMask()
    {
        UserGuideUi.SetBlak(true);
        FightHeroController.getInstance().HideMask();
    }

    /// <summary>
    /// Shared end of a story: resumes play and moves both storyIndex and state forward by one, so
    /// mStorys must list one id for each plot state, in order.
    /// </summary>
    void PlotCallBack()
    {
        UserGuideUi.HideUserGuide();
        GameResume();
        storyIndex += 1;
        state += 1;
        mStartPlot = false;
        mFightTime = 0;
    }
    /// <summary>
    /// Sets mStartInfo first so later frames do not repeat this. Unlike GamePause, it uses mStick
    /// without a null check. Adding InfoCallBack means closing the overlay resumes play and
    /// advances the state.
    /// </summary>
    void InfoStart()
    {
        mStartInfo = true;
        mStick.SetPause();
        IHelp.SetGamePause(true);
        FightManager.GetInstance().GetMainHero().mController.SetCommandNone();
        StartUserGuide();
        RoleManager.Instance.SetEnemeyStop();
        CloseDelegate += InfoCallBack;
    }
    /// <summary>
    /// Setting CloseDelegate to null drops every handler, including HideMask, so each info must add
    /// its handlers again.
    /// </summary>
    void InfoCallBack()
    {
        IHelp.SetGamePause(false);
        mStick.SetResume();
        CloseDelegate = null;
        GameResume();
        state += 1;
        mStartInfo = false;
        mFightTime = 0;
        RoleManager.Instance.ResumeEnemy();
    }
    /// <summary>
    /// Points both cameras back at the main hero and opens the boss UI before advancing like any
    /// other story.
    /// </summary>
    void BossPlotCallBack()
    {
        CameraController.Instance.SetTarget(FightManager.GetInstance().GetMainHero().GetModel().transform);
        ShadowCameraController.Instance.SetTarget(FightManager.GetInstance().GetMainHero().GetModel().transform);
        FightBossController.getInstance().InitUI();
        Debug.LogError("show boss");
        PlotCallBack();
    }
    /// <summary>
    /// Hides the stick, freezes enemies and skills, pauses the game and clears the hero's current
    /// command; GameResume reverses all of these except the cleared command.
    /// </summary>
    void GamePause()
    {
        if(mStick!=null)
        {
            mStick.gameObject.SetActive(false);
        }
        RoleManager.Instance.SetEnemeyStop();
        IHelp.SetGamePause(true);
        FightSkillController.getInstance().SetPause(true);
        FightManager.GetInstance().GetMainHero().mController.SetCommandNone();
    }
    
    void GameResume()
    {
        RoleManager.Instance.ResumeEnemy();
        IHelp.SetGamePause(false);
        if (mStick != null)
        {
            mStick.gameObject.SetActive(true);
        }
        FightSkillController.getInstance().SetPause(false);
    }
    /// <summary>
    /// Opens the award window only when GetGreenVersion returns 0; the state advances in either
    /// case.
    /// </summary>
    void SecondShowGift()
    {
        if(GameConfig.GetGreenVersion() == 0)
        {
            FightAwardController.getInstance().SetId(1009);
            FightAwardController.getInstance().InitUI();
        }     
        state += 1;
        mStartPlot = false;
        mFightTime = 0;
    }
    /// <summary>
    /// Closes the overlay by its path, leaves PvE and loads "Main". It replaces the role's NPC list
    /// with the one from DBUserInfoManager, then adds one new formation NPC built from fixed
    /// values.
    /// </summary>
    void SecondWinPlotCallBack()
    {
        state = -1;
        UIManager.CloseUI("force/uinew/userguide/userguideui");
        IHelp.SetFightOver(true);
        FightManager.GetInstance().SetPve(false);
        SwitchLevel.LoadLevel("Main");
        ServiceManager.ServiceScene.GetMainRole().ClearNpc();
        // The index is set to 3 only so that CurrentKeyOver reports (step, 3) before the step
        // advances to index 1.
        mIndex = 3;
        CurrentKeyOver();
        mStep++;
        mIndex = 1;
        mStartPlot = false;
        mFightTime = 0;
        List<NpcObject> npcs = DBUserInfoManager.GetUserNpcs();
        ServiceManager.ServiceScene.GetMainRole().SetNpcs(npcs);
        NpcObject data = new NpcObject();
        data.id = ServiceManager.ServiceScene.GetRandomNpcId();
        data.isFight = 1;
        data.isFormation = 1;
        data.npcId = 3000015;
        data.level = 1;
        data.isBaby = 0;
        ServiceManager.ServiceScene.GetMainRole().AddNpcs(data);
        ServiceManager.InsertNpcInfo(data);

    }
    /// <summary>
    /// Parses fight 2's item field with int.Parse, which throws on text that is not a number, opens
    /// the equipment window for it, and advances like a story.
    /// </summary>
    void SecondPlot2CallBack()
    {
        FirstFightData data = ConfigManager.Instance.FirstFightConfigClass.GetData(2);
        int id = int.Parse(data.item);
        FightEquipController.getInstance().SetData(id);
        FightEquipController.getInstance().InitUI();
        storyIndex += 1;
        state += 1;
        mStartPlot = false;
        mFightTime = 0;
    }
    /// <summary>
    /// Drops all close handlers, advances the state and shows the next equipment.
    /// </summary>
    void SecondInfo()
    {      
        CloseDelegate = null;
        state += 1;
        mStartInfo = false;
        mFightTime = 0;
        FightEquipController.getInstance().ShowNextEquipMent();
    }
}

/// <summary>
/// States in the order StartCheckFight1 visits them; callbacks move on by adding 1, so the values
/// must stay consecutive.
/// </summary>
public class FightState1
{
    public const int State_Plot1 = 1;
    public const int State_Attack_Info = 2;
    public const int State_Plot2 = 3;
    public const int State_Plot3 = 4;
    public const int State_Skill_Info = 5;
    public const int State_Plot4 = 6;
    public const int State_Hp_Info = 7;
    public const int State_Plot5 = 8;
}
/// <summary>
/// States for StartCheckFight2, numbered consecutively for the same reason.
/// </summary>
public class FightState2
{
    public const int State_Plot1 = 1;
    public const int State_Power_Info = 2;
    public const int State_Power_Click = 3;
    public const int State_Plot2 = 4;
    public const int State_Plot3 = 5;
    public const int State_Kill_Info = 6;
    public const int State_Plot4 = 7;
}
/// <summary>
/// After the boss-warning info closes, the state becomes 3, which no branch matches, so
/// StartCheckFight3 then only advances the timer.
/// </summary>
public class FightState3
{
    public const int State_Plot1 = 1;
    public const int State_BossSkill_Warnging = 2;
}
/// <summary>
/// Of these values, only State_Plot1 is compared anywhere in this file.
/// </summary>
public class FightState4
{
    public const int State_Plot1 = 1;
    public const int State_Attack_Info = 2;
    public const int State_Plot2 = 3;
    public const int State_Stick_Info = 4;
    public const int State_Plot3 = 5;
    public const int State_Skill_Info = 6;
    public const int State_Plot4 = 7;
    public const int State_Hp_Info = 8;
    public const int State_Plot5 = 9;
}
/// <summary>
/// Per-frame pump with one slot for the UI search and one for the fight check.
/// </summary>
public class UserGuideCheckStep : IMonoBase
{
    float Delay = 0.1f;
    public int State;
    public VoidDelegate mUpdateDelegate;
    public VoidDelegate mFightUpdate;
    public UserGuideCheckStep()
    {

    }
    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Replaces the slot's callback rather than adding to it.
    /// </summary>
    public void SetDelegate(VoidDelegate callback)
    {
        mUpdateDelegate = callback;
    }

    /// <summary>
    /// Empties the slot whatever callback is passed.
    /// </summary>
    public void DelDelegate(VoidDelegate callback)
    {
        mUpdateDelegate = null;
    }

    public void SetFightDelegate(VoidDelegate callback)
    {
        mFightUpdate = callback;
    }

    public void DelFightDelegate(VoidDelegate callback)
    {
        mFightUpdate = null;
    }
    /// <summary>
    /// Runs the UI slot before the fight slot each frame. A callback may clear its own slot during
    /// the call, because the field is read before each invocation.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if (mUpdateDelegate != null)
        {
            mUpdateDelegate();
        }
        if(mFightUpdate!=null)
        {
            mFightUpdate();
        }
    }

    /// <summary>
    /// Moves the guide on by one index, or to index 1 of the next step when config has no next
    /// index. For example, from (4,2) with no (4,3) it calls Clear to release the latch, latches
    /// step 5, and starts (5,1).
    /// </summary>
    public void OnContinueUserGuide()
    {
        if (UserGuideController.getInstance() != null)
        {
            int step = UserGuideController.getInstance().GetStep();
            int index = UserGuideController.getInstance().GetCurIndex();
            UserGuideStepData data = ConfigManager.Instance.UserGuideClasee.GetIndexData(step, index + 1);
            if (data == null)
            {
                UserGuideController.getInstance().Clear();
                UserGuideController.getInstance().SetStep(step + 1);
                UserGuideController.getInstance().SetSpecialIndex(step + 1, 1);
            }
            else
            {
                UserGuideController.getInstance().SetSpecialIndex(step, index + 1);
            }
        }
    }
}

/// <summary>
/// Numbers passed as the type to CheckGuideConditionContent; most of its branches test the literal
/// values, and only 21 and 22 are matched through these names.
/// </summary>
public class GuideCondition
{
    public const int ConditionInGuideFight = 1;

    /// <summary>
    /// 1-1
    /// </summary>
    public const int ConditionInFirstFight = 2;

    /// <summary>
    /// 1-2
    /// </summary>
    public const int ConditionInSecondFight = 3;

    /// <summary>
    /// 1-4
    /// </summary>
    public const int ConditionInThirdFight = 4;

    public const int ConditionNotInHeroDetail = 11;

    /// <summary>
    /// 英雄可升级
    /// </summary>
    public const int ConditionNeedHeroUp = 12;
    /// <summary>
    /// 武器可升级
    /// </summary>
    public const int ConditionNeedEquipUp = 13;

    public const int ConditionBabyCatch = 14;

    public const int ConditionSignIn = 15;

    public const int ConditionBuffStart = 9;

    public const int ConditionNeedPowerBuff = 10;

    public const int ConditionSkipHeroUp = 21;

    public const int ConditionSkipEquipUp = 22;

}
