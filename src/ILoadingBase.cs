/*
 * Staged loaders that LoadingWatch polls once per frame. Each subclass's Init starts the work, and
 * each OnUpdate advances a set of ready flags: it calls a config manager's Config until that
 * manager reports LocalConfiged, and it polls a scene manager until its resources are loaded. The
 * base class supplies a small timer: YieldReturn clears Excute, and base.OnUpdate sets it again
 * once mTime exceeds the requested delay, so subclass passes are skipped while Excute is false.
 * Once every flag a subclass checks is true, it sets LoadComplete, which the caller reads to move
 * on. Progress fractions go to the LoadingWatch that each loader looks up by name in Init.
 */
using UnityEngine;

/// <summary>
/// 加载基类
/// </summary>
public class ILoadingBase
{
    /// <summary>
    /// Set only by subclasses, once all the flags they check are true. It is never reset here, so a
    /// loader instance serves a single load.
    /// </summary>
    public bool LoadComplete;
    /// <summary>
    /// Starts true so the first pass runs. YieldReturn clears it, and OnUpdate sets it again once
    /// the delay has passed.
    /// </summary>
    public bool Excute = true;
    /// <summary>
    /// Seconds accumulated since the last YieldReturn. Only its comparison with stopTime matters.
    /// </summary>
    public float mTime;
    private float stopTime;

    public ILoadingBase()
    {
    }

    /// <summary>
    /// Every subclass calls this first, so this check runs whenever any loader starts.
    /// </summary>
    public virtual void Init()
    {
        if (!GameConfig.GetWebGet())
        {
            if(CSharpRoot.Instance != null)
                CSharpRoot.Instance.PayWebGet();//支付初始化请求
        }
    }

    /// <summary>
    /// Must run at the top of each subclass OnUpdate, before the Excute check, or a yield would
    /// never end. Example at 60 fps: after YieldReturn(0.1f), mTime reaches 0.1 after about six
    /// frames, and Excute turns true on the first frame where mTime is strictly greater.
    /// </summary>
    public virtual void OnUpdate()
    {
        mTime += Time.deltaTime;
        if (mTime > stopTime)
        {
            Excute = true;
            return;
        }
        return;
    }

    /// <summary>
    /// Does not stop the current pass: the code after the call still runs, and only later passes
    /// are skipped. Repeated calls in one pass just restart the same delay, since each sets mTime
    /// back to zero.
    /// </summary>
    public virtual void YieldReturn(float t)
    {
        stopTime = t;
        mTime = 0f;
        Excute = false;
    }

    public virtual void Destroy()
    {

    }

}

/// <summary>
/// 战斗前加载
/// 1：加载战斗配置
/// 2：预加载所有战斗资源
/// </summary>
public class LoadingFight : ILoadingBase
{
    /// <summary>
    /// mPlayerReady and mSkillConfigReady start true and are not changed here, so only the
    /// remaining flags in the completion check gate this loader.
    /// </summary>
    private bool mPlayerReady = true;
    private bool mResReady = false;
    private bool mSkillConfigReady = true;
    private bool mAIConfigReady = false;
    private bool mActionConfigReady = false;
    private bool mBabyCatchConfigReady = false;

    private LoadingWatch lw;

    public LoadingFight()
        : base()
    {
    }

    /// <summary>
    /// The LoadingWatch lookup assumes the watch is already registered under that name, because lw
    /// is used without a null check. The fight preload starts here, so OnUpdate only has to poll
    /// ResLoaded.
    /// </summary>
    public override void Init()
    {
        base.Init();
        lw = SceneScriptManager.GetIMonoBase("LoadingWatch") as LoadingWatch;

        FightManager.GetInstance().PreLoadRes();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        if (!Excute)
        {
            return;
        }
        // Completion is checked before any loading work, so the pass that finds all flags true
        // only reports 1 and makes no other calls.
        if (mPlayerReady && mResReady && mSkillConfigReady && mAIConfigReady && mActionConfigReady)
        {
            LoadComplete = true;
            lw.SetProgress(1f);
        }
        else
        {
            if (!mAIConfigReady)
            {
                // Config is called again on each pass until LocalConfiged turns true, so it may
                // run several times. The flag is read right after the call, so a config that
                // finishes synchronously is marked ready in the same pass.
                ConfigManager.Instance.AIConfigClass.Config();
                mAIConfigReady = ConfigManager.Instance.AIConfigClass.LocalConfiged;
            }
            else
            {
                // Once a config is ready, every later pass reaches this branch and yields for 0.1
                // s. This spaces out the polling of the other stages to roughly ten passes a
                // second.
                lw.SetProgress(0.15f);
                YieldReturn(0.1f);
            }
            if (!mActionConfigReady)
            {
                ConfigManager.Instance.ActionDetailConfigClass.Config();
                mActionConfigReady = ConfigManager.Instance.ActionDetailConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.2f);
                YieldReturn(0.1f);
            }
            if (!mBabyCatchConfigReady)
            {
                ConfigManager.Instance.BabyCatchConfigClass.Config();
                mBabyCatchConfigReady = ConfigManager.Instance.BabyCatchConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.2f);
                YieldReturn(0.1f);
            }
            if (!mResReady)
            {
                // Polled on each executed pass. It waits on the preload started in Init.
                mResReady = FightManager.GetInstance().ResLoaded();
                // Resource progress fills the band above 0.2. A manager progress of 0.5 gives 0.2
                // + 0.8 × 0.5 = 0.6, and 1 gives 1.
                float mprogress = 0.2f + 0.8f * IResManager.Instance.GetProgress();

                lw.SetProgress(mprogress);
            }
        }
    }

    /// <summary>
    /// Drops the LoadingWatch reference. The watch calls this just before it unregisters itself.
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();
        lw = null;
    }
}

/// <summary>
/// 登录时加载
/// 1.加载游戏配置
/// 2.加载登录界面资源
/// </summary>
public class LoadingLogin : ILoadingBase
{
    private bool mResReady = false;
    private bool mGameConfigReady = false;
    private bool mChargeConfigReady = false;
    private bool mStoryConfigReady = false;
    private bool mRankConfigReady = false;
    private bool mRandomCinfigReady = false;


    private LoadingWatch lw;

    public LoadingLogin()
        : base()
    {
    }

    /// <summary>
    /// Text items are configured before anything else, and mResReady is reset, so an instance that
    /// is initialized again waits for resources again.
    /// </summary>
    public override void Init()
    {
        base.Init();
        lw = SceneScriptManager.GetIMonoBase("LoadingWatch") as LoadingWatch;
        mResReady = false;
        TextItemManager.getInstance().Config();
        LoginSceneManager.GetInstance().PreLoadRes();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        if (!Excute)
        {
            return;
        }
        // Only the resource, game, story and charge flags decide completion. The rank and
        // random-name stages still run on each pass until they are configured.
        if (mResReady && mGameConfigReady && mStoryConfigReady && mChargeConfigReady)
        {
            lw.SetProgress(1f);
            LoadComplete = true;
        }
        else
        {
            if (!mGameConfigReady)
            {
                ConfigManager.Instance.GameConfigClass.Config();
                mGameConfigReady = ConfigManager.Instance.GameConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.35f);
                // Each ready stage yields 0.1 s. With several stages ready, the calls in one pass
                // restart the same delay.
                YieldReturn(0.1f);
            }
            if (!mStoryConfigReady)
            {
                ConfigManager.Instance.StoryConfigClass.Config();
                mStoryConfigReady = ConfigManager.Instance.StoryConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.45f);
                YieldReturn(0.1f);
            }
            if (!mChargeConfigReady)
            {
                ConfigManager.Instance.ChargeConfigClass.Config();
                mChargeConfigReady = ConfigManager.Instance.ChargeConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.5f);
                YieldReturn(0.1f);
            }
            if (!mResReady)
            {
                mResReady = LoginSceneManager.GetInstance().ResLoaded();
                // Resources fill the band from 0.5 upward. At a manager progress of 0.4 this gives
                // 0.5 + 0.5 × 0.4 = 0.7.
                float mprogress = 0.5f + 0.5f * IResManager.Instance.GetProgress();
                lw.SetProgress(mprogress);
            }
            if (!mRankConfigReady)
            {
                ConfigManager.Instance.RankConfigClass.Config();
                mRankConfigReady = ConfigManager.Instance.RankConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.5f);
                YieldReturn(0.1f);
            }
            if (!mRandomCinfigReady)
            {
                RandomNameManager.getInstance().Config();
                // RandomNameManager reports readiness through GetConfiged instead of
                // LocalConfiged, but it is polled the same way.
                mRandomCinfigReady = RandomNameManager.getInstance().GetConfiged();
            }
            else
            {
                lw.SetProgress(0.5f);
                YieldReturn(0.1f);
            }
        }
    }

    public override void Destroy()
    {
        base.Destroy();
        lw = null;
    }
}

/// <summary>
/// 登录成功时加载
/// 1.加载使用配置
/// 2.加载主城资源
/// </summary>
public class LoadingMain : ILoadingBase
{
    private bool mItemConfigReady = false;
    private bool mOccConfigReady = false;
    private bool mHeroConfigReady = false;
    private bool mNpcConfigReady = false;
    private bool mMissionConfigReady = false;
    private bool mSMissionConfigReady = false;
    private bool mSkillConfigReady = false;
    private bool mRoleReady = false;
    private bool mResReady = false;
    private bool mSigninConfigReady = false;
    private bool mShopsConfigReady = false;
    private bool mTaskConfigReady = false;
    private bool mMoneyConfigReady = false;
    private bool mVipConfigReady = false;
    private bool mChargeShopConfigReady = false;
    private bool mIntegralShopingConfigReady = false;
    private bool mBuffConfigReady = false;
    private bool mClipsConfigReady = false;
    private bool mDecoConfigReady = false;

    private LoadingWatch lw;
    private float mDelayTime = 2f;
    private float mDelayIndex;

    private bool mPreloaded;

    public LoadingMain()
        : base()
    {
    }

    /// <summary>
    /// Unlike the other loaders, Init starts no resource preload. The preload begins in the
    /// resource stage of OnUpdate.
    /// </summary>
    public override void Init()
    {
        base.Init();
        mPreloaded = false;
        lw = SceneScriptManager.GetIMonoBase("LoadingWatch") as LoadingWatch;
        mRoleReady = false;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        if (!Excute)
        {
            return;
        }
        // All seventeen flags in this check must be true. Signin and shop configs are still polled
        // below but are not part of the check.
        if (mRoleReady && mResReady && mOccConfigReady && mHeroConfigReady && mNpcConfigReady && mMissionConfigReady && mSkillConfigReady && mSMissionConfigReady && mItemConfigReady && mTaskConfigReady && mMoneyConfigReady && mVipConfigReady && mChargeShopConfigReady && mIntegralShopingConfigReady && mBuffConfigReady && mClipsConfigReady && mDecoConfigReady)
        {
            lw.SetProgress(1f);
            LoadComplete = true;
        }
        else
        {
            if (mRoleReady == false)
            {
                // The main role must exist when this runs, because GetMainRole's result is used
                // directly. Its readiness is polled on each pass.
                mRoleReady = ServiceManager.ServiceScene.GetMainRole().GetReady();
            }
            else
            {
                lw.SetProgress(0.2f);
                // Yields here last 0.05 s, half as long as in the other loaders, so once stages
                // are ready the other stages are polled roughly twenty times a second.
                YieldReturn(0.05f);
            }
            if (!mHeroConfigReady)
            {
                ConfigManager.Instance.HeroConfigClass.Config();
                mHeroConfigReady = ConfigManager.Instance.HeroConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.35f);
                YieldReturn(0.05f);
            }
            if (!mNpcConfigReady)
            {
                ConfigManager.Instance.NpcConfigClass.Config();
                mNpcConfigReady = ConfigManager.Instance.NpcConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.45f);
                YieldReturn(0.05f);
            }
            if (!mMissionConfigReady)
            {
                ConfigManager.Instance.MissionConfigClass.Config();
                mMissionConfigReady = ConfigManager.Instance.MissionConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.45f);
                YieldReturn(0.05f);
            }
            if (!mSMissionConfigReady)
            {
                ConfigManager.Instance.SMissionConfigClass.Config();
                mSMissionConfigReady = ConfigManager.Instance.SMissionConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.5f);
                YieldReturn(0.05f);
            }
            if (!mSkillConfigReady)
            {
                ConfigManager.Instance.SkillConfigClass.Config();
                mSkillConfigReady = ConfigManager.Instance.SkillConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.55f);
                YieldReturn(0.05f);
            }
            if (!mOccConfigReady)
            {
                ConfigManager.Instance.OccConfigClass.Config();
                mOccConfigReady = ConfigManager.Instance.OccConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.65f);
                YieldReturn(0.05f);
            }
            if (!mItemConfigReady)
            {
                ConfigManager.Instance.ItemsConfigClass.Config();
                mItemConfigReady = ConfigManager.Instance.ItemsConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.7f);
                YieldReturn(0.05f);
            }
            if (!mSigninConfigReady)
            {
                ConfigManager.Instance.SignConfigClass.Config();
                mSigninConfigReady = ConfigManager.Instance.SignConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.72f);
                YieldReturn(0.05f);
            }
            if (!mShopsConfigReady)
            {
                ConfigManager.Instance.ShopConfigClass.Config();
                mShopsConfigReady = ConfigManager.Instance.ShopConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.75f);
                YieldReturn(0.05f);
            }
            if (!mMoneyConfigReady)
            {
                ConfigManager.Instance.MoneyConfigClass.Config();
                mMoneyConfigReady = ConfigManager.Instance.MoneyConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.75f);
                YieldReturn(0.05f);
            }
            if (!mTaskConfigReady)
            {
                ConfigManager.Instance.TaskConfigClass.Config();
                mTaskConfigReady = ConfigManager.Instance.TaskConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.75f);
                YieldReturn(0.05f);
            }
            if (!mVipConfigReady)
            {
                ConfigManager.Instance.VipConfigClass.Config();
                mVipConfigReady = ConfigManager.Instance.VipConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.75f);
                YieldReturn(0.05f);
            }
            if (!mChargeShopConfigReady)
            {
                ConfigManager.Instance.ChargeShopConfigClass.Config();
                mChargeShopConfigReady = ConfigManager.Instance.ChargeShopConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.75f);
                YieldReturn(0.05f);
            }
            if (!mIntegralShopingConfigReady)
            {
                ConfigManager.Instance.IntegralShopClass.Config();
                mIntegralShopingConfigReady = ConfigManager.Instance.IntegralShopClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.75f);
                YieldReturn(0.05f);
            }
            if (!mBuffConfigReady)
            {
                ConfigManager.Instance.BuffConfigClass.Config();
                mBuffConfigReady = ConfigManager.Instance.BuffConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.75f);
                YieldReturn(0.05f);
            }
            if (!mClipsConfigReady)
            {
                ConfigManager.Instance.ClipsConfigClass.Config();
                mClipsConfigReady = ConfigManager.Instance.ClipsConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.75f);
                YieldReturn(0.05f);
            }
            if (!mDecoConfigReady)
            {
                ConfigManager.Instance.DecoConfigClass.Config();
                mDecoConfigReady = ConfigManager.Instance.DecoConfigClass.LocalConfiged;
            }
            else
            {
                lw.SetProgress(0.75f);
                YieldReturn(0.05f);
            }
            if (!mResReady)
            {
                // A preload is requested whenever MainSceneManager reports that it is not loading.
                // While it reports loading, the pass only polls ResLoaded.
                if (MainSceneManager.GetInstance().Loading() == false)
                {
                    MainSceneManager.GetInstance().PreLoadRes();
                }
                mResReady = MainSceneManager.GetInstance().ResLoaded();
                // Resources fill the last quarter. A manager progress of 0.8 gives 0.75 + 0.25 ×
                // 0.8 = 0.95.
                float mprogress = 0.75f + 0.25f * IResManager.Instance.GetProgress();
                lw.SetProgress(mprogress);
            }
        }
    }

    public override void Destroy()
    {
        base.Destroy();
        lw = null;
    }
}
