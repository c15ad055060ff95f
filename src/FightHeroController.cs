/*
 * Drives the main in-fight HUD: it builds the fight window and a registered UIFightMono, forwards
 * game events to the window, and runs the fight clock. OnUpdate, called each frame, ticks the
 * skill controller and the enemy waves even while paused. Only when not paused does it go on to
 * the HUD, the boss window and the clock. The clock counts whole seconds in one of three modes set
 * by SetFightTime, loses the fight when a countdown reaches zero, and feeds the time to star
 * checks. Most forwarders assume InitUI has already created the window; only a few guard against
 * null.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
/// <summary>
/// 战斗界面控制器类
/// </summary>
public class FightHeroController : IController
{
    UIFightHero mUIFightHero;
    UIFightMono mUIFightMono;

    List<NpcObject> mHeroDataList;
    int mSkillId1;
    
    /// <summary>
    /// Wave counters shown by the HUD; SetWave replaces both and then asks the window to refresh.
    /// </summary>
    int mCurrentWave = 1;
    int mMaxWave = 3;

    // 开始准备时间
    float mShowKaishiTime = 0.7f;
    // 显示开始了？
    bool mShowKaishied;
    // 时间间隔
    float mFloatTime;
    /// <summary>
    /// Star thresholds in seconds, keyed 1 to 3; GetFightStar reads all three keys.
    /// </summary>
    Dictionary<int, int> mStarTime;
    /// <summary>
    /// Full fight length and the live clock value; mLeftTime counts down or up depending on
    /// timetype.
    /// </summary>
    int mFightTime = 300;
    int mLeftTime = 300;
    // 时间开关
    bool mStartTimer;
    /// <summary>
    /// Seconds elapsed in mode 3, read by GetUseLabelTime; reset by ShowKaishi and DestroyUI.
    /// </summary>
    float mLabTime;
    //Baby挂掉按钮点击数量
    int mMpBuffNum;
    /// <summary>
    /// Clock mode. Mode 1 counts down and loses at zero, and mode 2 counts up. Mode 3 counts down,
    /// loses at zero, and also counts elapsed seconds in mLabTime. Any other value leaves the clock
    /// value unchanged.
    /// </summary>
    int timetype;

    /// <summary>
    /// Set by InitFirstUI and InitSecondUI, and cleared once CheckUserGuideUi has consumed them.
    /// </summary>
    bool mStartFirst;
    bool mStartSecond;
    //通知主界面改变按键
    VoidDelegate mSetShou;
    private FightHeroController() { }

    private static FightHeroController _self = null;

    public void SetFightTime(string _time)
    {
        // Expects "mode-seconds": for example, "1-120" gives countdown mode with 120 seconds. A
        // missing dash or a non-number throws. mFloatTime is not reset here, so a partial second
        // already accumulated carries into the new clock.
        string[] spArray = _time.Split('-');
        timetype = int.Parse(spArray[0]);
        mFightTime = int.Parse(spArray[1]);
        mLeftTime = mFightTime;
        mStartTimer = true;
    }

    void OnTiming()
    {
        // Accumulates frame time and ticks once per whole second, keeping the remainder. For
        // example, 0.98 plus a 0.05 frame gives 1.03, which makes one tick and carries 0.03.
        mFloatTime = mFloatTime + Time.deltaTime;
        //剩余时间1秒钟刷新一次
        if (mFloatTime > 1.0f)
        {
            mFloatTime = mFloatTime - 1.0f;
            if (timetype == 1)
            {
                mLeftTime--;
                if(mLeftTime <= 0)
                {
                    FightManager.GetInstance().FightLose();
                }
            }
            else if (timetype == 2)
            {
                mLeftTime++;
            }
            else if(timetype == 3)
            {
                mLeftTime--;
                mLabTime++;
                if (mLeftTime <= 0)
                {
                    FightManager.GetInstance().FightLose();
                }
            }
            // The label update and the star check run on every tick, whichever mode is active.
            mUIFightHero.SetTimeLabel(mLeftTime);
            //刷新用时计数
            FightManager.GetInstance().CheckStar(3, GetUseTime());
        }
    }

    public void SetFightTime(int _time)
    {
        // This integer overload always selects mode 3 and restarts the sub-second accumulator, so
        // the first tick comes a full second later.
        timetype = 3;
        mFightTime = _time;
        mLeftTime = _time;
        mFloatTime = 0;
        mStartTimer = true;
    }

    public Dictionary<int, int> GetStarTime()
    {
        return mStarTime;
    }

    public void SetStarConHide()
    {
        mUIFightHero.HideStarConPanel();
    }

    public void SetTitleHide()
    {
        mUIFightHero.HideTitle();
    }
    public void ShowShou()
    {
        mUIFightHero.ShowShou();
    }

    public int GetFightTime()
    {
        return mLeftTime;
    }

    public int GetUseTime()
    {
        // Mode 1 returns elapsed seconds: a 120-second fight with 45 left gives 75. Other modes
        // return mLeftTime as it is, which is the elapsed time in mode 2 and the remaining time in
        // mode 3.
        if (timetype == 1)
        {
            return mFightTime - mLeftTime;
        }
        else
        {
            return mLeftTime;
        }
    }

    public int GetUseLabelTime()
    {
        return (int)mLabTime;
    }

    public void ResumeFightTime()
    {
        mStartTimer = true;
    }

    public void StopFightTime()
    {
        mStartTimer = false;
    }
    public void SetWave(int wave, int maxWave)
    {
        mCurrentWave = wave;
        mMaxWave = maxWave;
        ChangeWave();
    }

    public void ChangeWave()
    {
        mUIFightHero.ChangeWave();
    }

    public int GetCurrentWave()
    {
        return mCurrentWave;
    }

    public int GetMaxWave()
    {
        return mMaxWave;
    }
    public void ShowKO()
    {
        mUIFightHero.ShowKO();
    }
    public void ShowLabelWave()
    {
        mUIFightHero.ShowRound();
    }
    // 开始战斗
    void ShowKaishi()
    {
        // Clears the sub-second and elapsed counters, so the clock starts counting from a
        // whole-second boundary.
        mFloatTime = 0;
        mLabTime = 0;
        mShowKaishied = false;
        mUIFightHero.ShowKaishi();
    }

    public void SetChangeHeroCD(bool _bool)
    {
        if (mUIFightHero != null)
        {
            mUIFightHero.SetChangeHeroCD(_bool);
        }
    }

    public static  FightHeroController getInstance()
    {
        if (_self == null)
        {
            _self = new FightHeroController();
        }
        return _self;
    }

    public void SetData(List<NpcObject> data)
    {
        mHeroDataList = data;
    }

    public List<NpcObject> GetData()
    {
        return mHeroDataList;
    }




    /// <summary>
    /// 取界面锚点
    /// </summary>
    /// <returns></returns>
    public override int GetAnchor()
    {
        return (int)UIWindow.UIAnchorStyle.CENTER;

    }

    /// <summary>
    /// 是否弹出模式
    /// </summary>
    /// <returns></returns>
    public override bool GetPop()
    {
        return false;
    }

    public override int GetPopEffect()
    {
        return 0;
    }
    /// <summary>
    /// 弹出模式偏移量
    /// </summary>
    /// <returns></returns>
    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }

    /// <summary>
    /// 界面路径
    /// </summary>
    /// <returns></returns>
    public override string GetUIPath()
    {
        return "force/ui/fightherosui/fightui"; 
    }

    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }

        mUIFightHero = new UIFightHero();
     
        base.InitUI(mUIFightHero);
        // A UIFightMono is registered with SceneScriptManager alongside the window; DestroyUI
        // unregisters and destroys it.
        mUIFightMono = new UIFightMono();
        mUIFightMono.ClassName = "UIFightMono";
        SceneScriptManager.Reg(mUIFightMono);
    }

    public void HidePauseBtn()
    {
        mUIFightHero.HidePause();
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
        if (mUIFightMono != null)
        {
            SceneScriptManager.UnReg(mUIFightMono);
            mUIFightMono.OnDestroy();
            mUIFightMono = null;
        }
        // Resets the clock flags, accumulators, fight length, wave and buff count to their
        // starting values. mLeftTime and timetype are set again by the next SetFightTime call.
        mStartTimer = false;
        mShowKaishied = false;
        mFloatTime = 0;
        mLabTime = 0;
        mFightTime = 300;
        mCurrentWave = 1;
        mMpBuffNum = 0;
    }

    public void OnUpdate()
    {
        if (IHelp.GetFightOver())
        {
            return;
        }
        // Skill and wave updates run before the pause check, so they keep going while the game is
        // paused.
        FightSkillController.getInstance().OnUpdate();
        EnemyWaveManager.GetInstance().OnUpdate();
        if (IHelp.GetGamePause() )
        {
            return;
        }
        // Everything below stops while paused. The clock also needs mStartTimer, which
        // StopFightTime and ResumeFightTime toggle.
        mUIFightHero.OnUpdate();
        FightBossController.getInstance().OnUpdate();
        // 时间战斗
        if (!mStartTimer)
        {
            return;
        }

        OnTiming();
    }
    //按钮开关
    public void SetClickPress(bool b)
    {
        if (mUIFightHero != null)
        {
            mUIFightHero.SetClickPress(b);
        }
    }

    //关卡一二，引导界面
    public void CheckUserGuideUi()
    {
        // Each flag triggers its guide setup once and is then cleared.
        if (mStartFirst)
        {
            mStartFirst = false;
            mUIFightHero.InitFirstFightUi();
        }
        if (mStartSecond)
        {
            mStartSecond = false;
            mUIFightHero.InitSecondFightUi();
        }
    }

    public void SetTimeLabel(int time)
    {
        mUIFightHero.SetTimeLabel(time);
    }

    public void Combo()
    {
        mUIFightHero.Combo();
    }

    public void SelectHeroDie(int id)
    {
    }

    public void ShowDanger(bool show)
    {
        mUIFightHero.ShowDanger(show);
    }

    public void ShowGoHint(bool show)
    {
        mUIFightHero.ShowGoHint(show);
    }

    public bool GetGoHintActive()
    {
        return mUIFightHero.GetGoHintActive();
    }

    public void SetHeroData()
    {
        mUIFightHero.SetHeroData();
    }

    public int GetFightStar()
    {
        // Converts elapsed seconds to stars against descending thresholds. With thresholds {1:180,
        // 2:120, 3:60}, 50 seconds gives 3 stars, 90 gives 2, 150 gives 1 and 200 gives 0. The
        // dictionary must hold keys 1, 2 and 3, or the indexer throws.
        int spendTime = mFightTime - mLeftTime;
        if (spendTime > mStarTime[2] && spendTime <= mStarTime[1])
        {
            return 1;
        }
        if (spendTime > mStarTime[3] && spendTime <= mStarTime[2])
        {
            return 2;
        }
        if (spendTime <= mStarTime[3])
        {
            return 3;
        }
        return 0;
    }

    public void ChangeHero(int id)
    {
    }

    public void ShowBossHp(int id, int maxHp)
    {
        mUIFightHero.ShowBoss(id, maxHp);
    }

    public void HideBossHp()
    {
        mUIFightHero.HideBossHp();
    }

    public void ChangeBossHp(int hp)
    {
        mUIFightHero.ChangeBossHp(hp); 
    }

    public void ChangeBossYZ(int max_yz, int current_yz)
    {
        mUIFightHero.ChangeBossYZ(max_yz, current_yz);
    }
    
    public void SetSkillId1(int skillId)
    {
        mSkillId1 = skillId;
    }

    public int GetSkillId1()
    {
        return mSkillId1;
    }

    public void ChangeHp(int hp,bool isbaby = false)
    {
        mUIFightHero.ChangeHp(hp, isbaby);
    }

    public void SetMpBuff(int num)
    {
        // Adds to the running count rather than replacing it: two calls with 1 leave 2. DestroyUI
        // sets it back to zero.
        mMpBuffNum += num;
    }

    public int GetMpBuff()
    {
        return mMpBuffNum;
    }

    public void AddMp(float mp)
    {
        if (mUIFightHero != null)
        {
            mUIFightHero.KillEnemyAddMp(mp);
        }
    }

    public void Relive()
    {
        mUIFightHero.Relive();
    }

    public void InitFirstUI()
    {

        // The flag stays set after the direct call below, so a later CheckUserGuideUi runs the
        // first-fight setup once more and then clears the flag.
        mStartFirst = true;
        InitUI();
        mUIFightHero.InitFirstFightUi();
    }

    public void InitSecondUI()
    {
        mStartSecond = true;
        InitUI();
        mUIFightHero.InitSecondFightUi();
    }

    public void ShowMask()
    {
        mUIFightHero.ShowMask();
    }

    public void HideMask()
    {
        mUIFightHero.HideMask();
    }

    public void ShowMpSprit()
    {
        mUIFightHero.ShowMpSprit();
    }

    public void ShowCarSkill()
    {
        mUIFightHero.ShowCarSkill();
    }

    public void ShowFirstAttack()
    {
        mUIFightHero.FirstAttackShow();

    }

    public void ShowPowerSkill()
    {
        Debug.Log("show skill");
        mUIFightHero.ShowPowerSkill();
    }

    public void ShowFirstSkill()
    {
        mUIFightHero.ShowFirstSkill();
    }

    public void ShowFirstHp()
    {
        mUIFightHero.ShowFirstHp();
    }

    public void ShowFirstChange()
    {
        mUIFightHero.ShowFirstChange();
    }

    public void ShowFirstChangeHide()
    {
        mUIFightHero.ShowFirstChangeHide();
    }

    public void ShowFirstKill()
    {
        mUIFightHero.ShowFirstKill();
    }

    public void ShowFirstBaby()
    {
        mUIFightHero.ShowBaby();
    }

    /// <summary>
    /// Holds a delegate for other code to read or replace; nothing in this class invokes it.
    /// </summary>
    public VoidDelegate SetShou
    {
        get { return mSetShou; }
        set { mSetShou = value; }
    }
}

public class FightHeroData
{
    public int id;
    public int pos;
    public int hp;
    public int sp;
    public List<int> skid;
}
