using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 战斗相关的数据和逻辑管理控制器
/// </summary>
public class FightManager
{
    /// <summary>
    /// Stored together with mSceneType by SetMapData.
    /// </summary>
    private string mMap = string.Empty;
    private int mSceneType = 1;
    /// <summary>
    /// Chapter and section come from SetCarbon and, with mChapterType, form the level key that
    /// LoadRoleRes passes to CSharpRoot.StartLevel.
    /// </summary>
    private int mChapter = 1;
    private int mSection = 1;
    /// <summary>
    /// Set by SetSectionName and returned unchanged by GetSectionName.
    /// </summary>
    private string mSectionName = string.Empty;
    /// <summary>
    /// Suffix of the role spawn node that InitEnvironment looks up; for example, 2 gives
    /// "FightContainer/RoleCreater_2".
    /// </summary>
    private int mRoleCreatePos = 1;
    /// <summary>
    /// Position of the outgoing hero, which ChangeMainRole reuses to place the incoming hero and
    /// the swap effect.
    /// </summary>
    private Vector3 mLastMainRolePos = Vector3.zero;        //切换主角时记录的位置
    /// <summary>
    /// Text in "type-id" form that ShowTryBuy splits on '-'; an empty value means no purchase
    /// prompt follows a win or a loss.
    /// </summary>
    private string mTryUseInfo = string.Empty;              //试用信息
    /// <summary>
    /// Created anew by each PreLoadRes call; LoadPathRes, LoadSkillRes and LoadNpcRes append to it,
    /// so none of them can run before PreLoadRes; UnLoad sets it back to null.
    /// </summary>
    private List<string> mPreLoadList;                      //预加载列表
    /// <summary>
    /// Becomes true only in OnFightPreLoadComplete and false again in UnLoad.
    /// </summary>
    private bool mResLoaded = false;                        //资源是否已经加载完成
    private GameObject mScene;                              //场景对象
    /// <summary>
    /// The hero the player is currently controlling; ChangeMainRole swaps it for another entry of
    /// mMainFightModels.
    /// </summary>
    private IFightModel mMainFightModel;                    //主角战斗数据
    /// <summary>
    /// Set by CreateEnemyCallBack to the most recently spawned boss; CopyEnemy never sets it.
    /// </summary>
    private IFightModel mMainBossModel;                     //boss战斗数据
    private IFightModel mProtectModel;                      //磨人的小妖精
    /// <summary>
    /// Every hero from the formation, including the benched ones that are shown as little models;
    /// GetModelById and AllHerosDie search this list.
    /// </summary>
    private List<IFightModel> mMainFightModels;             //副本携带角色
    private int mBabyId = 0;                                //宝宝id
    /// <summary>
    /// Built by InitBabyModel; null when the battle has no baby.
    /// </summary>
    private IFightModel mBabyFightModel;                    //宝宝战斗数据
    /// <summary>
    /// Live enemies; InitScript creates the list, the creation methods append to it, RemoveMode
    /// takes out dead ones, and UnLoad destroys and nulls it.
    /// </summary>
    private List<IFightModel> mEnemyFightModel;             //敌人危战斗数据
    /// <summary>
    /// Parent transform of every spawned hero, enemy and effect.
    /// </summary>
    private Transform mFightContrainer;                     //战斗加载的根节点
    private Dictionary<int, Transform> mEnemyCreater;       //敌人创建点
    /// <summary>
    /// Spawn data from SetScenePart, indexed by scene part and then by spawn point;
    /// CreateEnemyCallBack and PlayCreateEnemyEffect read positions from it.
    /// </summary>
    private Dictionary<int, SencePartCreats> mSenceCreaters;//场景分块创建数据
    /// <summary>
    /// Spawn node for the heroes, resolved from mRoleCreatePos in InitEnvironment.
    /// </summary>
    private Transform mRoleCreater;                         //人物入场创建点
    private int mChapterType = 0;                           //当前副本类型
    /// <summary>
    /// When not 0, a boss spawn through CreateEnemy is delayed by 2 seconds and this story plays
    /// once the boss exists.
    /// </summary>
    private int mFightStoryId = 0;                          //整体剧情id
    /// <summary>
    /// Stories keyed by wave number, looked up as the current wave plus one; the same keying
    /// applies to mEnemyInfos.
    /// </summary>
    private Dictionary<int, MStoryData> mStorys;            //本波剧情
    private Dictionary<int, MEnemyInfoData> mEnemyInfos;    //介绍怪物信息
    /// <summary>
    /// Guard that lets only the first of FightWinEvent or FightLose act; UnLoad clears it.
    /// </summary>
    private bool mIsShowFightResult = false;                //是否显示战斗结果
    private ModelStateInstance mModelStateInstance;         //模型状态监视器
    private EnemyHintInstance mEnemyHintInstance;           //场景解锁点
    private AreaBuffInstance mAreaBuffInstance;             //区域buff监视器
    /// <summary>
    /// After LoadRoleRes this holds only the fighting heroes, either the formation or a single
    /// trial hero; InitMainModel builds one model per entry.
    /// </summary>
    private List<NpcObject> mFightMainNpcs;                 //战斗人物
    /// <summary>
    /// Either the formation baby or a level 1 trial baby that LoadRoleRes creates; InitBabyModel
    /// reads it.
    /// </summary>
    private NpcObject mFightBabyNpc;                        //战斗伙伴
    private RenderTexture mRenderTexture;                   //小地图镜头
    /// <summary>
    /// Highest combo reached, kept by SetCombo and written to the main role on a win or a loss.
    /// </summary>
    private int mFightCombo = 0;                            //战斗连击
    private bool mFightStart = false;                       //开始战斗
    private bool mPveBack = false;                          //boss来袭记录
    private bool mPvlBack = false;                          //遇见myl记录
    private int mUIBack = 0;                                //ui记录
    private bool mFightOver = false;                        //战斗时间结束
    private bool mBossDie = false;                          //boss死亡
    /// <summary>
    /// When not 0, LoadRoleRes fights with this one hero instead of the formation.
    /// </summary>
    private int mTryHeroId = 0;                             //试玩角色id
    /// <summary>
    /// Trial baby id from SetTryHeroData; LoadRoleRes overwrites it with the formation baby's npcId
    /// when no trial baby config is found.
    /// </summary>
    private int mTryBaby = 0;                               //试玩宝宝
    private int mCarSkillNum = 0;                           //限时车技能使用次数
    private int mShowFlyUi = 0;                             //查询是否播放过交换出的技能ui   0初始值  1 2 为场上ui
    private int mFlySkillStage = 0;                         //飞行技能cd 0 为初始状态 1 为满血创建时的cd 2 为满血后的cd
    private VoidDelegate mVoidDShowFlyUI = null;            //飞行技能ui回调
    private JoyStick mStick;                                //appmgr input 层
    /// <summary>
    /// Built by SetCarbon or SetLabelFightInfotmation; PreLoadRes, every Init path and the result
    /// handlers call it without a null check, so one of those setters must come first.
    /// </summary>
    private IFightMode mFightMode;                          //战斗模式
    /// <summary>
    /// Npc id of the protected unit; InitProtectModel resets it to 0 once it has built the model,
    /// so the model is built at most once per setting.
    /// </summary>
    private int protectid = 0;                              //保护
    private int FightLabelId = 1;                           //标签战id

    /// <summary>
    /// Assigned only by GetInstance, so UnLoad resets the fields but keeps the same instance.
    /// </summary>
    private static FightManager _self = null;
    /// <summary>
    /// 获取战斗管理器的实例，单例类的接口 调用通过Manager.GetInstance（）获取
    /// </summary>
    /// <returns> Manager 代表战斗管理器的类型.</returns>
    public static FightManager GetInstance()
    {
        // Creates the manager on first use and returns that same object from then on.
        if (_self != null)
        {
            return _self;
        }
        _self = new FightManager();
        return _self;
    }


    /// <summary>
    /// Stores the fly skill UI callback; this class neither calls it nor clears it.
    /// </summary>
    public VoidDelegate VoidDShowFlyUi
    {
        get { return mVoidDShowFlyUI; }
        set { mVoidDShowFlyUI = value; }
    }
    public int ShowFlyUi
    {
        get { return mShowFlyUi; }
        set { mShowFlyUi = value; }
    }
    public int FlySkillStage
    {
        get { return mFlySkillStage; }
        set { mFlySkillStage = value; }
    }  

    /// <summary>
    /// 胜利失败显示完成
    /// </summary>
    /// <returns></returns>
    public bool GetIsShowFightResult()
    {
        // True from the moment FightWinEvent or FightLose starts the result flow until UnLoad.
        return this.mIsShowFightResult;
    }

    /// <summary>
    /// Null until PreLoadRes loads it from Resources, and null again after UnLoad.
    /// </summary>
    public RenderTexture GetEnemyRender()
    {
        return mRenderTexture;
    }

    public int GetCarSkillNum()
    {
        return mCarSkillNum;
    }

    /// <summary>
    /// Returns true only when no trial baby is set and the main role has no formation baby. After
    /// LoadRoleRes has copied a formation baby's npcId into mTryBaby, it returns false even if the
    /// formation later changes.
    /// </summary>
    public bool GetTryBaby()
    {
        var _npc = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
        if (mTryBaby == 0 && _npc == null)
        {
            return true;
        }
        return false;
    }

    public int GetTryHeroId()
    {
        return mTryHeroId;
    }

    public void SetPve(bool pve)
    {
        mPveBack = pve;
    }

    public void SetPvL(bool pvl)
    {
        mPvlBack = pvl;
    }
    /// <summary>
    /// 是否是讨伐恶魔
    /// </summary>
    /// <returns></returns>
    public bool GetPvl()
    {
        return mPvlBack;
    }

    public bool GetPve()
    {
        return mPveBack;
    }

    /// <summary>
    /// Stores an id that GetUIBack returns unchanged.
    /// </summary>
    public void SetUIBack(int id)
    {
        mUIBack = id;
    }

    public int GetUIBack()
    {
        return mUIBack;
    }

    public void SetBossDie(bool _bool)
    {
        mBossDie = _bool;
    }

    /// <summary>
    /// Delegates to the current mode, so a mode must already be set.
    /// </summary>
    public int GetFightType()
    {
        return mFightMode.GetFightType();
    }

    public IFightMode GetFightMode()
    {
        return mFightMode;
    }

    public void SetFightStart(bool _bool)
    {
        mFightStart = _bool;
    }

    public bool GetFightStart()
    {
        return this.mFightStart;
    }

    public bool GetBossDie()
    {
        return this.mBossDie;
    }

    /// <summary>
    /// Keeps the maximum only. For example, calls with 5 and then 3 leave 5, while a later call
    /// with 8 raises it to 8.
    /// </summary>
    public void SetCombo(int _combo)
    {
        if (_combo > mFightCombo)
        {
            mFightCombo = _combo;
        }
    }

    /// <summary>
    /// Returns the same field as mGetChapterType.
    /// </summary>
    public int GetCarbonType()
    {
        return this.mChapterType;
    }

    public string GetSectionName()
    {
        return this.mSectionName;
    }

    public int GetChapter()
    {
        return this.mChapter;
    }

    public int GetSection()
    {
        return this.mSection;
    }

    public int mGetChapterType()
    {
        return this.mChapterType;
    }

    public string GetTryUseInfo()
    {
        return this.mTryUseInfo;
    }

    /// <summary>
    /// 获取敌人战斗数据，用户技能target．
    /// </summary>
    /// <returns></returns>
    public List<IFightModel> GetEnemyModels()
    {
        // Returns the live list rather than a snapshot, so callers see enemies being added and
        // removed; it is null before InitScript and after UnLoad.
        return this.mEnemyFightModel;
    }

    /// <summary>
    /// 获取玩家主角战斗数据　
    /// </summary>
    /// <returns></returns>
    public IFightModel GetMainHero()
    {
        return this.mMainFightModel;
    }

    public IFightModel GetProtectModel()
    {
        return this.mProtectModel;
    }

    /// <summary>
    /// 获取战斗节点容器
    /// </summary>
    /// <returns></returns>
    public Transform GetContainer()
    {
        return this.mFightContrainer;
    }

    public IFightModel GetMainBoss()
    {
        return this.mMainBossModel;
    }

    /// <summary>
    /// Lets callers poll whether the PreLoadRes task has finished.
    /// </summary>
    public bool ResLoaded()
    {
        return this.mResLoaded;
    }

    /// <summary>
    ///战斗资源预加载完成
    /// </summary>
    private void OnFightPreLoadComplete(object cea)
    {
        // Unsubscribes first, so a completion event raised later for another load does not reach
        // this handler again; PreLoadRes subscribes anew each time.
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_FightPreLoadComplete", OnFightPreLoadComplete);
        this.mResLoaded = true;
    }

    /// <summary>
    /// 加载战斗依赖资源
    /// </summary>
    public void PreLoadRes()
    {
        // The listener is registered before AddResTask is queued, so it is in place before the
        // completion event can be raised.
        IClientEventManager.ClientDispatcher.AddEventListener("Event_FightPreLoadComplete", OnFightPreLoadComplete);
        // A new list each time; LoadPathRes, LoadSkillRes and LoadNpcRes, whether called by the
        // mode or by LoadRoleRes below, write into it.
        mPreLoadList = new List<string>();
        // Loaded straight from Resources and kept outside the preload list.
        mRenderTexture = Resources.Load("force/render/EnemyRender", typeof(RenderTexture)) as RenderTexture;
        //根据战斗类型加载对应的加载列表
        mFightMode.PreLoadRes();
        // Besides collecting paths, this fills mFightMainNpcs and mFightBabyNpc, which
        // InitMainModel and InitBabyModel depend on, and starts the level report.
        LoadRoleRes();
        // Hands over the whole list; the manager raises Event_FightPreLoadComplete when done,
        // which sets mResLoaded.
        IResManager.Instance.AddResTask(mPreLoadList, "Event_FightPreLoadComplete");
    }

    //加载路径资源
    public void LoadPathRes(List<string> paths)
    {
        // Appends the paths in order and skips any already present. For example, ["a","b"]
        // followed by ["b","c"] leaves the list as a, b, c.
        for (int i = 0; i < paths.Count; ++i)
        {
            if (!mPreLoadList.Contains(paths[i]))
            {
                mPreLoadList.Add(paths[i]);
            }
        }
    }

    //加载技能资源
    public void LoadSkillRes(List<int> skills, List<int> buff)
    {
        // For each skill, adds its effect, effect_1, sound, skillsound and warning paths when they
        // are non-empty and not yet listed. Buff ids are only added to the caller's buff list;
        // loading the buff models is left to the caller.
        for (int j = 0; j < skills.Count; ++j)
        {
            //技能id
            SkillData _skillData = ConfigManager.Instance.SkillConfigClass.GetSkillData(skills[j]);
            if (_skillData == null)
            {
                Debug.LogError("skillid:" + skills[j]);
            }
            if (_skillData.effect != string.Empty)
            {
                if (!mPreLoadList.Contains(_skillData.effect))
                {
                    mPreLoadList.Add(_skillData.effect);
                }
            }
            if (_skillData.effect_1 != string.Empty)
            {
                if (!mPreLoadList.Contains(_skillData.effect_1))
                {
                    mPreLoadList.Add(_skillData.effect_1);
                }
            }
            if (_skillData.buffid != 0)
            {
                if (!buff.Contains(_skillData.buffid))
                {
                    // Mutates the caller's list, which lets LoadNpcRes load the models of buffs
                    // reached through skills.
                    buff.Add(_skillData.buffid);
                }
            }
            if (_skillData.sound != string.Empty)
            {
                if (!mPreLoadList.Contains(_skillData.sound))
                {
                    mPreLoadList.Add(_skillData.sound);
                }
            }
            if (_skillData.skillsound != string.Empty)
            {
                if (!mPreLoadList.Contains(_skillData.skillsound))
                {
                    mPreLoadList.Add(_skillData.skillsound);
                }
            }
            if (_skillData.warning != string.Empty)
            {
                if (!mPreLoadList.Contains(_skillData.warning))
                {
                    mPreLoadList.Add(_skillData.warning);
                }
            }
        }
    }

    //加载npc资源
    public void LoadNpcRes(List<int> npcs)
    {
        // Collects animation clips, models, sounds, skills and buffs for each npc id from the npc
        // config, then expands the skills and buffs.
        List<string> _actions = new List<string>();
        Debug.LogError("LoadNpcRes");

        List<int> _skills = new List<int>();
        List<int> _buff = new List<int>();
        for (int i = 0; i < npcs.Count; ++i)
        {
            //id 
            NpcData _npcData = ConfigManager.Instance.NpcConfigClass.GetNpcData(npcs[i]);
            if (_npcData == null)
            {
                Debug.Log("npc is miss :" + npcs[i]);
            }
            // The asset bundle name of the model becomes the clip folder; for example, a bundle
            // name "m1" with the clip "run" gives "force/clips/m1/run".
            string _path = ComTool.GetABNameByPath(_npcData.model);
            //动作
            List<ClipData> _clipDataList = ConfigManager.Instance.ClipsConfigClass.GetClips(_path);
            for (int k = 0; k < _clipDataList.Count; ++k)
            {
                ClipData _js = _clipDataList[k];
                string _path1 = "force/clips/" + _path + "/" + _js.clip_name;
                // A clip with an empty name is skipped even though its path was already built.
                if (_js.clip_name != string.Empty)
                {
                    if (!mPreLoadList.Contains(_path1))
                    {
                        mPreLoadList.Add(_path1);
                   }
                }
            }
            //buff
            if (_npcData.buff_id != 0 && !_buff.Contains(_npcData.buff_id))
            {
                _buff.Add(_npcData.buff_id);
            }
            if (_npcData == null)
            {
                Debug.LogError("npc null:" + npcs[i]);
            }
            //模型
            if (!mPreLoadList.Contains(_npcData.model))
            {
                mPreLoadList.Add(_npcData.model);
            }
            //技能
            if (_npcData.skillId1 != 0)
            {
                // Skill ids are deduplicated, and 0 means no skill.
                if (!_skills.Contains(_npcData.skillId1))
                {
                    _skills.Add(_npcData.skillId1);
                }
            }
            if (_npcData.skillId2 != 0)
            {
                if (!_skills.Contains(_npcData.skillId2))
                {
                    _skills.Add(_npcData.skillId2);
                }
            }
            //声音
            if (_npcData.attacksound1 != string.Empty)
            {
                if (!mPreLoadList.Contains(_npcData.attacksound1))
                {
                    mPreLoadList.Add(_npcData.attacksound1);
                }
            }
            if (_npcData.attacksound2 != string.Empty)
            {
                if (!mPreLoadList.Contains(_npcData.attacksound2))
                {
                    mPreLoadList.Add(_npcData.attacksound2);
                }
            }
            if (_npcData.attacksound3 != string.Empty)
            {
                if (!mPreLoadList.Contains(_npcData.attacksound3))
                {
                    mPreLoadList.Add(_npcData.attacksound3);
                }
            }
            if (_npcData.beattacksound != string.Empty)
            {
                if (!mPreLoadList.Contains(_npcData.beattacksound))
                {
                    mPreLoadList.Add(_npcData.beattacksound);
                }
            }
        }
        // Must come before the buff loop, because skills can add more buff ids to _buff.
        LoadSkillRes(_skills, _buff);
        // Adds the model of every collected buff that has one.
        for (int j = 0; j < _buff.Count; ++j)
        {
            BuffData _buffData = ConfigManager.Instance.BuffConfigClass.GetBuffData(_buff[j]);
            if (_buffData == null)
            {
                Debug.LogError("buffid:" + _buff[j]);
            }
            if (_buffData.buffModel != string.Empty)
            {
                if (!mPreLoadList.Contains(_buffData.buffModel))
                {
                    mPreLoadList.Add(_buffData.buffModel);
                }
            }
        }
    }

    //加载主角
    private void LoadRoleRes()
    {
        //acitve
        List<int> _skills = new List<int>();
        // Skill and buff ids are gathered across the whole team and expanded only once, after all
        // heroes and the baby have been visited.
        List<int> _buff = new List<int>();
        // Skill 4006 is preloaded for every battle, whatever the team.
        _skills.Add(4006);
        //sound
        mPreLoadList.Add("force/sound/boom");
        mPreLoadList.Add("force/sound/bossdie");
        mPreLoadList.Add("force/sound/fightbg");
        mPreLoadList.Add("force/sound/lose");
        mPreLoadList.Add("force/sound/jiasu");
        mPreLoadList.Add("force/sound/walk");
        mPreLoadList.Add("force/sound/win");
        mPreLoadList.Add("force/sound/winaction");
        mPreLoadList.Add("force/sound/fightbgboss");
        //effect
        mPreLoadList.Add("force/effect/beattack");
        mPreLoadList.Add("force/effect/baozha");
        mPreLoadList.Add("force/effect/baozhaboss");
        mPreLoadList.Add("force/effect/win_jinbi");
        mPreLoadList.Add("force/effect/fuhuo");
        mPreLoadList.Add("force/effect/red");
        mPreLoadList.Add("force/effect/yan");
        mPreLoadList.Add("force/effect/rolearrow");
        mPreLoadList.Add("force/effect/buff_jiasu_hong");
        mPreLoadList.Add("force/effect/buff_jiasu_huang");
        mPreLoadList.Add("force/effect/buff_jiasu_lan");
        mPreLoadList.Add("force/effect/bianshen");
        //HeroUI
        mPreLoadList.Add("force/ui/fightherosui/fightui");
        mPreLoadList.Add("force/ui/battlelabel/numlabel");

        // The HP bar model.
        mPreLoadList.Add("force/model/hp");
        // A trial hero replaces the whole formation with a single entry.
        if (mTryHeroId == 0)
        {
            mFightMainNpcs = ServiceManager.ServiceScene.GetMainRole().GetFormationNpc();
        }
        else
        {
            // The synthetic hero gets a fresh id from GetRandomNpcId, level 1, and isFight and
            // isFormation set to 1.
            NpcObject _npc = new NpcObject();
            _npc.id = ServiceManager.ServiceScene.GetRandomNpcId();
            _npc.npcId = mTryHeroId;
            _npc.level = 1;
            _npc.isFight = 1;
            _npc.isFormation = 1;
            mFightMainNpcs = new List<NpcObject>();
            mFightMainNpcs.Add(_npc);
        }

        // An extra npc with hero id 3000011 is appended only so that its assets are collected; it
        // is removed again after the loop.
        NpcObject guida = new NpcObject();
        guida.id = ServiceManager.ServiceScene.GetRandomNpcId();
        guida.npcId = 3000011;
        mFightMainNpcs.Add(guida);
        //add baby
        mFightBabyNpc = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
        // The formation baby is appended for the same reason and removed after the loop too.
        if (mFightBabyNpc != null)
        {
            mFightMainNpcs.Add(mFightBabyNpc);
        }
        NpcObject _Nsc = null;
        HeroData _cfg = null;
        for (int i = 0; i < mFightMainNpcs.Count; ++i)
        {
            _Nsc = mFightMainNpcs[i];
            // Every entry, including the extra npc and the baby, is looked up in the hero config,
            // not the npc config.
            _cfg = ConfigManager.Instance.HeroConfigClass.GetHeroData(_Nsc.npcId);
            if (_cfg == null)
            {
                Debug.LogError("hero null:" + _Nsc.npcId);
            }
            // Clip paths follow the same "force/clips/<bundle>/<clip>" pattern as LoadNpcRes.
            string _path1 = ComTool.GetABNameByPath(_cfg.model);
            List<ClipData> _clipDataList = ConfigManager.Instance.ClipsConfigClass.GetClips(_path1);
            for (int k = 0; k < _clipDataList.Count; ++k)
            {
                ClipData _js = _clipDataList[k];
                string _path = "force/clips/" + _path1 + "/" + _js.clip_name;
                if (_js.clip_name != string.Empty)
                {
                    if (!mPreLoadList.Contains(_path))
                    {
                        mPreLoadList.Add(_path);
                    }
                }
            }
            //模型
            if (mFightMainNpcs[i].decoid != 0)
            {
                // A non-zero decoid adds that decoration's model when it has one.
                DecoData deco = ConfigManager.Instance.DecoConfigClass.GetData(mFightMainNpcs[i].decoid);
                if (deco.model != string.Empty && !mPreLoadList.Contains(deco.model))
                {
                    mPreLoadList.Add(deco.model);
                }
            }
            // The shared SFX effect and the fly models are checked only when this hero's model is
            // new to the list, so a model that appears twice is handled once.
            if (!mPreLoadList.Contains(_cfg.model))
            {
                mPreLoadList.Add(_cfg.model);
                if (!mPreLoadList.Contains("force/effect/Efect_SFX"))
                {
                    mPreLoadList.Add("force/effect/Efect_SFX");
                }
                // Each fly model is chosen by a substring of the hero's model path; for example, a
                // path containing "3000002" adds "force/model/card2_2/fly/3000002".
                if (_cfg.model.Contains("3000001") && !mPreLoadList.Contains("force/model/card2_2/fly/3000001"))
                {
                    mPreLoadList.Add("force/model/card2_2/fly/3000001");
                }
                if (_cfg.model.Contains("3000002") && !mPreLoadList.Contains("force/model/card2_2/fly/3000002"))
                {
                    mPreLoadList.Add("force/model/card2_2/fly/3000002");
                }
                if (_cfg.model.Contains("3000003") && !mPreLoadList.Contains("force/model/card2_2/fly/3000003"))
                {
                    mPreLoadList.Add("force/model/card2_2/fly/3000003");
                }
                if (_cfg.model.Contains("3000023") && !mPreLoadList.Contains("force/model/card2_2/fly/3000023"))
                {
                    mPreLoadList.Add("force/model/card2_2/fly/3000023");
                }


                if (_cfg.model.Contains("3000004") && !mPreLoadList.Contains("force/model/card2_2/fly/3000004"))
                {
                    mPreLoadList.Add("force/model/card2_2/fly/3000004");
                }
            }
            //技能
            if (_cfg.skillId1 != 0)
            {
                // Hero skills join the shared skill list, ignoring 0 and duplicates.
                if (!_skills.Contains(_cfg.skillId1))
                {
                    _skills.Add(_cfg.skillId1);
                }
            }
            if (_cfg.skillId2 != 0)
            {
                if (!_skills.Contains(_cfg.skillId2))
                {
                    _skills.Add(_cfg.skillId2);
                }
            }
            //声音
            if (_cfg.attacksound1 != string.Empty)
            {
                if (!mPreLoadList.Contains(_cfg.attacksound1))
                {
                    mPreLoadList.Add(_cfg.attacksound1);
                }
            }
            if (_cfg.attacksound2 != string.Empty)
            {
                if (!mPreLoadList.Contains(_cfg.attacksound2))
                {
                    mPreLoadList.Add(_cfg.attacksound2);
                }
            }
            if (_cfg.attacksound3 != string.Empty)
            {
                if (!mPreLoadList.Contains(_cfg.attacksound3))
                {
                    mPreLoadList.Add(_cfg.attacksound3);
                }
            }
            if (_cfg.beattacksound != string.Empty)
            {
                if (!mPreLoadList.Contains(_cfg.beattacksound))
                {
                    mPreLoadList.Add(_cfg.beattacksound);
                }
            }
            // Heroes also contribute their win sound, which PlayWinAction plays later.
            if (_cfg.win_sound != string.Empty)
            {
                if (!mPreLoadList.Contains(_cfg.win_sound))
                {
                    mPreLoadList.Add(_cfg.win_sound);
                }
            }
        }
        // After this cleanup mFightMainNpcs holds only the fighting heroes, which InitMainModel
        // requires.
        mFightMainNpcs.Remove(guida);
        if (mFightBabyNpc != null)
        {
            mFightMainNpcs.Remove(mFightBabyNpc);
        }
        //去掉guide
        _cfg = null;
        // The trial baby's config wins when it exists. Otherwise the formation baby is used, and
        // its npcId is copied into mTryBaby; for example, with mTryBaby 0 and a formation baby of
        // npcId 7, _cfg comes from 7 and mTryBaby becomes 7.
        if (mTryBaby != 0)
        {
            _cfg = ConfigManager.Instance.HeroConfigClass.GetHeroData(mTryBaby);
        }
        if (_cfg == null)
        {
            if (mFightBabyNpc != null)
            {
                _cfg = ConfigManager.Instance.HeroConfigClass.GetHeroData(mFightBabyNpc.npcId);
                mTryBaby = mFightBabyNpc.npcId;
            }
        }
        else
        {
            // A trial baby is a new level 1 NpcObject with isFormation 4 and isFight 0, and it
            // replaces any formation baby for this battle.
            mFightBabyNpc = new NpcObject();
            mFightBabyNpc.id = ServiceManager.ServiceScene.GetRandomNpcId();
            mFightBabyNpc.npcId = mTryBaby;
            mFightBabyNpc.level = 1;
            mFightBabyNpc.isFormation = 4;
            mFightBabyNpc.isFight = 0;
        }
        // The protected unit's model is listed here, while protectid stays set so that
        // InitProtectModel can build the unit later.
        if (protectid !=0)
        {
            HeroData _cfg2 = ConfigManager.Instance.HeroConfigClass.GetHeroData(protectid);
            mPreLoadList.Add(_cfg2.model);
        }
        // Adds the baby's model, attack and hit sounds and skills, whichever way the baby was
        // chosen.
        if (_cfg != null)
        {
            if (!mPreLoadList.Contains(_cfg.model))
            {
                mPreLoadList.Add(_cfg.model);
            }
            if (_cfg.attacksound1 != string.Empty)
            {
                if (!mPreLoadList.Contains(_cfg.attacksound1))
                {
                    mPreLoadList.Add(_cfg.attacksound1);
                }
            }
            if (_cfg.attacksound2 != string.Empty)
            {
                if (!mPreLoadList.Contains(_cfg.attacksound2))
                {
                    mPreLoadList.Add(_cfg.attacksound2);
                }
            }
            if (_cfg.attacksound3 != string.Empty)
            {
                if (!mPreLoadList.Contains(_cfg.attacksound3))
                {
                    mPreLoadList.Add(_cfg.attacksound3);
                }
            }
            if (_cfg.beattacksound != string.Empty)
            {
                if (!mPreLoadList.Contains(_cfg.beattacksound))
                {
                    mPreLoadList.Add(_cfg.beattacksound);
                }
            }
            // The skill expansion below matches LoadSkillRes but fills the local buff list
            // directly.
            if (!_skills.Contains(_cfg.skillId1) && _cfg.skillId1 != 0)
            {
                _skills.Add(_cfg.skillId1);
            }
            if (!_skills.Contains(_cfg.skillId2) && _cfg.skillId2 != 0)
            {
                _skills.Add(_cfg.skillId2);
            }
        }
        //注册技能音效
        for (int j = 0; j < _skills.Count; ++j)
        {
            //id
            int _skill = _skills[j];
            //cfg
            SkillData _skillData = ConfigManager.Instance.SkillConfigClass.GetSkillData(_skill);
            // Skills come from heroes, the baby and the fixed 4006; their buffs are gathered for
            // the loop that follows.
            if (_skillData == null)
            {
                Debug.LogError("skillid:" + _skills[j]);
            }
            if (_skillData.effect != string.Empty)
            {
                if (!mPreLoadList.Contains(_skillData.effect))
                {
                    mPreLoadList.Add(_skillData.effect);
                }
            }
            if (_skillData.effect_1 != string.Empty)
            {
                if (!mPreLoadList.Contains(_skillData.effect_1))
                {
                    mPreLoadList.Add(_skillData.effect_1);
                }
            }
            if (_skillData.buffid != 0)
            {
                if (!_buff.Contains(_skillData.buffid))
                {
                    _buff.Add(_skillData.buffid);
                }
            }
            if (_skillData.sound != string.Empty)
            {
                if (!mPreLoadList.Contains(_skillData.sound))
                {
                    mPreLoadList.Add(_skillData.sound);
                }
            }
            if (_skillData.skillsound != string.Empty)
            {
                if (!mPreLoadList.Contains(_skillData.skillsound))
                {
                    mPreLoadList.Add(_skillData.skillsound);
                }
            }
            if (_skillData.warning != string.Empty)
            {
                if (!mPreLoadList.Contains(_skillData.warning))
                {
                    mPreLoadList.Add(_skillData.warning);
                }
            }
        }
        //注册buffe模型
        for (int j = 0; j < _buff.Count; ++j)
        {
            // Runs after the skill loop so that buffs reached through skills are included.
            BuffData _buffData = ConfigManager.Instance.BuffConfigClass.GetBuffData(_buff[j]);
            if (_buffData == null)
            {
                Debug.LogError("buffid:" + _buff[j]);
            }
            if (_buffData.buffModel != string.Empty)
            {
                if (!mPreLoadList.Contains(_buffData.buffModel))
                {
                    mPreLoadList.Add(_buffData.buffModel);
                }
            }
        }

        // The level key is "type-chapter-section"; for example, type 1, chapter 2 and section 3
        // give "1-2-3".
        string _str = mChapterType + "-" + mChapter + "-" + mSection;
        CSharpRoot.Instance.StartLevel(_str);
    }

    /// <summary>
    /// 首次副本战斗初始化
    /// </summary>
    public void FirstFightInit()
    {
        // The order matters: InitEnvironment resolves the container and spawn node that the model
        // builders use, and InitScript creates the enemy list and the state monitor that
        // AddToStateModel needs. AddToStateModel silently does nothing if the monitor is missing.
        // This path does not start a wave itself.
        InitEnvironment();//初始化战斗场景
        InitScript();//初始化战斗脚本
        InitMainModel();
        InitBabyModel();
        FightHeroController.getInstance().InitFirstUI();
        UserGuideController.getInstance().FirstFightStart();
        mFightMode.Init();
    }

    /// <summary>
    /// Same setup as FirstFightInit, with the second guide UI and guide start; no wave is started
    /// here.
    /// </summary>
    public void SecondFightInit()
    {
        InitEnvironment();//初始化战斗场景
        InitScript();//初始化战斗脚本
        InitMainModel();
        InitBabyModel();
        FightHeroController.getInstance().InitSecondUI();
        UserGuideController.getInstance().SecondFightStart();
        mFightMode.Init();
    }

    /// <summary>
    /// 第三关引导
    /// </summary>
    public void ThridFightInit()
    {
        //timer
        InitEnvironment();//初始化战斗场景
        // Unlike the first two guide paths this one starts the first wave, but it builds no
        // protect model and sets up no hero UI.
        InitScript();//初始化战斗脚本
        InitMainModel();
        InitBabyModel();
        UserGuideController.getInstance().ThridFightStart();
        mFightMode.Init();
        TakStartFighteWave();
    }



    /// <summary>
    /// 非新手引导战斗初始化
    /// </summary>
    public void InitCommon()
    {
        //timer
        InitEnvironment();//初始化战斗场景
        // The regular battle path, and the only one that also builds the protect model.
        InitScript();//初始化战斗脚本
        InitMainModel();
        InitBabyModel();
        InitProtectModel();
        mFightMode.Init();
        // The wave starts last, once every model and the mode are ready.
        TakStartFighteWave();
    }

    /// <summary>
    /// Creates a new enemy list and new monitors for each battle; the monitors run through
    /// SceneScriptManager until UnLoad unregisters them.
    /// </summary>
    private void InitScript()
    {
        //敌人列表
        mEnemyFightModel = new List<IFightModel>();
        //model 状态监视器
        mModelStateInstance = new ModelStateInstance();
        mModelStateInstance.ClassName = "ModelStateInstance";
        mModelStateInstance.Init();
        // Registering the monitor is what lets it run during the scene; UnLoad removes it with
        // UnReg.
        SceneScriptManager.Reg(mModelStateInstance);
        //区域buff模型监视器
        mAreaBuffInstance = new AreaBuffInstance();
        mAreaBuffInstance.ClassName = "AreaBuffInstance";
        mAreaBuffInstance.Init();
        // Area buffs added through AddAreaBuff are held by this monitor.
        SceneScriptManager.Reg(mAreaBuffInstance);
        //技能工厂
        FightSkillManager.GetInstance().Init();
        //战报
        BattleLabelManager.Instance.Init();
    }

    /// <summary>
    /// 加载战斗场景
    /// </summary>
    private void InitEnvironment()
    {
        //setsetting
        IHelp.SetSettings();
        // Background volume is set to half before the scene objects are resolved.
        SceneBGSoundManager.Instance.SetVolume(0.5f);
        //初始化场景
        InitSence();
        //战斗文件夹加载
        mFightContrainer = GameObjectTool.Find("FightContainer").transform;
        // Finding the container and the spawn node by name depends on the scene hierarchy; both
        // must exist, because .transform is read straight away.
        string creatorpath = "FightContainer/RoleCreater_" + mRoleCreatePos;
        mRoleCreater = GameObjectTool.Find(creatorpath).transform;
        Camera _ui = IHelp.GetUICamera();
        // The joystick sits under the UI camera's parent in a child named InputManager, the same
        // object that SetInputJoy turns on and off.
        mStick = _ui.transform.parent.FindChild("InputManager").GetComponent<JoyStick>();
        FightSoundManager.Instance.SetStaticSoundPath("force/sound/walk");
        // Overwrites the value InitSence just found, again by the name "scene".
        mScene = GameObject.Find("scene");
        // Background music starts 1.5 seconds later in DelayPlayBGSound.
        CSharpEnumerator.Instance.YieldReturn(1.5f, DelayPlayBGSound);
    }

    private void DelayPlayBGSound()
    {
        // Takes the clip from the preloaded resources, so PreLoadRes must have finished.
        Object obj = IResManager.Instance.GetRes("force/sound/fightbg", "fightbg");
        SceneBGSoundManager.Instance.Play(obj);
    }

    public void SetScenePart(Dictionary<int, SencePartCreats> senceCreat)
    {
        // Must be set before any enemy spawns or spawn effect, and must be non-null when UnLoad
        // runs, since UnLoad calls Clear on it.
        mSenceCreaters = senceCreat;
    }

    private void FightWin()
    {
        //set fight over
        IHelp.SetFightOver(true);
        // Setting the fight-over flag first makes RemoveFightModel, RemoveMode and the enemy
        // creation methods ignore later deaths and spawns.
        UIManager.CloseUI("force/ui/fightherosui/pauseui");
        MsgBoxController.getInstance().DestroyUI();
        SceneBGSoundManager.Instance.Pause();
        FightSoundManager.Instance.PlaySound("force/sound/win");
        // The best combo is saved before the mode takes over.
        ServiceManager.ServiceScene.GetMainRole().SetCombo(mFightCombo);
        SetFightStart(false);
        SetBossDie(false);
        SetInputJoy(false);
        IHelp.SetFightOver(true);
        GamePause();
        RoleManager.Instance.SetEnemeyStop();
        FightManager.GetInstance().GetMainHero().mController.SetCommandNone();
        // The mode's win handling comes last, after input, AI and commands have all been stopped.
        mFightMode.FightWin();
    }

    /// <summary>
    /// Mirrors FightWin with the lose sound and FightLost on the mode.
    /// </summary>
    private void FightFail()
    {
        IHelp.SetFightOver(true);
        UIManager.CloseUI("force/ui/fightherosui/pauseui");
        MsgBoxController.getInstance().DestroyUI();
        SceneBGSoundManager.Instance.Pause();
        FightSoundManager.Instance.PlaySound("force/sound/lose");
        SetFightStart(false);
        SetBossDie(false);
        SetInputJoy(false);
        IHelp.SetFightOver(true);
        GamePause();
        RoleManager.Instance.SetEnemeyStop();
        FightManager.GetInstance().GetMainHero().mController.SetCommandNone();
        ServiceManager.ServiceScene.GetMainRole().SetCombo(mFightCombo);
        mFightMode.FightLost();
    }

    /// <summary>
    /// 从战斗管理去除对象
    /// </summary>
    /// <param name="model"></param>
    private void RemoveMode(IFightModel model)
    {
        // Does nothing once the fight is over.
        if (IHelp.GetFightOver())
        {
            return;
        }
        if (mEnemyFightModel.Contains(model))
        {
            // A dying boss switches the music back to the normal battle track; any other enemy
            // gets an explosion effect and sound at its position.
            if (model.boss == 1)
            {
                //播放主角战斗声音
                Object obj = IResManager.Instance.GetRes("force/sound/fightbg", "fightbg");
                SceneBGSoundManager.Instance.Play(obj);
            }
            else
            {
                //播放敌人boom
                FightSkillManager.GetInstance().PlayEffect(model.GetPosition(), mFightContrainer, "force/effect/baozha");
                FightSoundManager.Instance.PlaySound("force/sound/boom");
            }
            // The star check is told about the kill, with tag 1, before the enemy leaves the list.
            CheckStar(1, model);
            mEnemyFightModel.Remove(model);
        }
        else if (model.id == mMainFightModel.id)
        {
            //玩家挂了
            CheckHeroDeadEvent();
        }
        else if (mBabyFightModel != null && mBabyFightModel.id == model.id)
        {
            // A dead baby is set to state 500 and hidden, and every enemy that still has a model
            // retargets the main role controller.
            mBabyFightModel.SetState(500);
            mBabyFightModel.HideModel();
            for (int i = 0; i < mEnemyFightModel.Count; ++i)
            {
                if (mEnemyFightModel[i] != null && mEnemyFightModel[i].GetModel() != null)
                {
                    AIBehaviorContrller _aic = mEnemyFightModel[i].GetAIAgent();
                    _aic.SetTarget(CommandManager.GetInstance().GetMainRoleController());
                }
            }
        }
        // The mode hears about every removal that reaches this point, whatever branch ran above; a
        // benched hero falls through to this call alone.
        mFightMode.RemoveModel(model);
    }
    /// <summary>
    /// 检查玩家的死亡事件
    /// </summary>
    public void CheckHeroDeadEvent()
    {
        // The battle is paused before either prompt shows, so nothing advances while the player
        // decides.
        GamePause();
        // With at least one item 4005, a box shows the count formatted into the ReliveTips_1 text,
        // with Relive and FightLose as its two choices; with none, the relive UI opens instead.
        int _num = ServiceManager.ServiceScene.GetMainRole().GetItemNum(4005);
        if (_num > 0)
        {
            string _text = TextItemManager.getInstance().GetText("ReliveTips_1");
            string _str = string.Format(_text, _num.ToString());
            MsgBoxController.getInstance().SetContent(_str, Relive, FightLose, 1);
            MsgBoxController.getInstance().InitUI();
        }
        else
        {
            //弹出r重生界面
            Debug.LogError("提示付费");
            FightReliveController.getInstance().InitUI();
        }
    }

    /// <summary>
    /// 加载初始战斗人物
    /// </summary>
    public void InitMainModel()
    {
        //eventdata
        mMainFightModels = new List<IFightModel>();

        // Every formation hero is spawned at the role spawn point. LoadRoleRes must have filled
        // mFightMainNpcs, and the assets must be loaded, because GetRes returns them from the
        // preload.
        for (int i = 0; i < mFightMainNpcs.Count; ++i)
        {
            NpcObject _Nsc = mFightMainNpcs[i];
            HeroData _cfg = ConfigManager.Instance.HeroConfigClass.GetHeroData(_Nsc.npcId);

            int _bodyuniqueid = _Nsc.id;
            string path = ComTool.GetABNameByPath(_cfg.model);
            // The asset bundle name from the model path is passed to GetRes along with the path
            // itself.
            Object res = IResManager.Instance.GetRes(_cfg.model, path);
            GameObject _hero = GameObjectTool.Instantiate(res);
            _hero.transform.parent = mFightContrainer;
            _hero.transform.localPosition = mRoleCreater.transform.position;
            // Heroes spawn facing a yaw of 270 degrees.
            _hero.transform.localRotation = Quaternion.Euler(new Vector3(0f, 270f, 0f));
            _hero.name = "role_" + _bodyuniqueid.ToString();
            //箭头
            Object _res = IResManager.Instance.GetRes("force/effect/rolearrow", "rolearrow");
            GameObject _arrow = GameObjectTool.Instantiate(_res);
            _arrow.transform.parent = _hero.transform;
            _arrow.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            _arrow.transform.localPosition = Vector3.zero;
            _arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            _arrow.name = "rolearrow";
    
            int _bodyid = _cfg.quality;

            RoleController _rc = _hero.GetComponent<RoleController>();
            _rc.SetId(_bodyuniqueid);
            RoleManager.Instance.AddMainRole(_rc);

            //技能加成
            int _hp = 0;
            int _attack = 0;
            // Base attack and HP come from the player's data for this NpcObject, not straight from
            // the hero config.
            _attack = ServiceManager.ServiceScene.GetMainRole().GetHeroAttack(_Nsc);
            _hp = ServiceManager.ServiceScene.GetMainRole().GetHeroHp(_Nsc);
            // Dungeon buff 0 scales attack by 1 + effectnum / 100, truncated to an int; for
            // example, attack 200 with effectnum 20 gives 240. Using it also reports the item use,
            // an event and task progress.
            bool _dugeonbuffuse = DungeonController.getInstance().UseBuffByIndex(0);
            if (_dugeonbuffuse)
            {
                float _i = 1 + ((float)(DungeonController.getInstance().GetBuffByIndex(0).effectnum) / 100);
                _attack = (int)((float)_attack * _i);
              
                CSharpRoot.Instance.UseItem("PreAttack", 1, 1);
          
                CSharpRoot.Instance.SendEvent("event_003");
    
                ServiceManager.CheckUserEverydayTask(8, 1);
                ServiceManager.CheckUserAchievementTask(6);
            }


            // Dungeon buff 1 scales HP the same way; for example, HP 800 with effectnum 50 gives
            // 1200.
            bool _dugeonbuffuse1 = DungeonController.getInstance().UseBuffByIndex(1);
            if (_dugeonbuffuse1)
            {
                float _i = 1 + ((float)(DungeonController.getInstance().GetBuffByIndex(1).effectnum) / 100);
                _hp = (int)((float)_hp * _i);
               
                CSharpRoot.Instance.UseItem("PreHP", 1, 1);
            
                CSharpRoot.Instance.SendEvent("event_002");
               
                ServiceManager.CheckUserEverydayTask(8, 1);
                ServiceManager.CheckUserAchievementTask(6);
            }
            bool _dugeonbuffuse2;
            // When guide condition 10 holds, buff 2 counts as used without asking the dungeon
            // controller, and its effectnum is still read as the MP passed to SetMpBuff.
            if (UserGuideController.getInstance().CheckGuideConditionContent(10))
            {
                _dugeonbuffuse2 = true;
            }
            else
            {
                _dugeonbuffuse2 = DungeonController.getInstance().UseBuffByIndex(2);
            }
            if (_dugeonbuffuse2)
            {
                int _mp = DungeonController.getInstance().GetBuffByIndex(2).effectnum;
                FightHeroController.getInstance().SetMpBuff(_mp);
              
                CSharpRoot.Instance.UseItem("PreNu", 1, 1);
              
                CSharpRoot.Instance.SendEvent("event_004");
               
                ServiceManager.CheckUserEverydayTask(8, 1);
                ServiceManager.CheckUserAchievementTask(6);
            }

            int _miss = _cfg.hurtmiss;
            // Heroes are created with model type 0 and defence 0; crit and dodge come from the
            // hero config.
            IFightModel _fm = IFightModel.CreateModel(0, 0, _bodyuniqueid, _Nsc.npcId, _hp, _attack, 0, _cfg.crit, _cfg.hurtmiss, _hero);
            // The entry whose isFormation is Main becomes the controlled hero; if several match,
            // the last one wins, and if none match, mMainFightModel is not set here and the calls
            // after the loop fail on it.
            if (_Nsc.isFormation == (int)eHeroPos.Main)
            {
                _Nsc.isFight = (int)eHeroStatus.Ready;
                mMainFightModel = _fm;
                RoleManager.Instance.SetMainRole(_rc);
            }
            else
            {
                // Benched heroes are marked NoInTeam and shown as little models until
                // ChangeMainRole brings them in.
                _Nsc.isFight = (int)eHeroStatus.NoInTeam;
                _fm.ShowLittleModel();
            }
            // All heroes are kept so that GetModelById can find them for swaps.
            mMainFightModels.Add(_fm);
        }
        //初始进来都是以主角为center的摇杆
        ShadowCameraController.Instance.SetTarget(mMainFightModel.GetModel().transform);
        // Only the controlled hero is bound to input and added to the state monitor; ResetControls
        // does the same for a swapped-in hero.
        CommandManager.GetInstance().SetRole(mMainFightModel.GetModel());
        AddToStateModel(mMainFightModel);
        //eventdata
        CameraController.Instance.SetTarget(mMainFightModel.GetModel().transform);
    }

    //是否显示整个场景
    public void SetSceneActive(bool active)
    {
        if (mScene != null)
        {
            mScene.SetActive(active);
        }
    }

    public void SetFightOthersActive(bool active)
    {
        // Passed straight to the mode.
        mFightMode.SetHideOthers(active);
    }

    //设置怪物是否显示与存在
    public void SetEnemyActive(bool active)
    {
        // Shows or hides every enemy and its HP bar, skipping null entries and entries without a
        // model.
        for (int i = 0; i < mEnemyFightModel.Count; ++i)
        {
            if (mEnemyFightModel[i] != null && mEnemyFightModel[i].GetModel() != null)
            {
                if (!active)
                {
                    mEnemyFightModel[i].HideModel();
                    mEnemyFightModel[i].HideHpBar();
                }
                else
                {
                    mEnemyFightModel[i].ShowModel();
                    mEnemyFightModel[i].ShowHpBar();
                }
            }
        }
    }
    //设置怪物大小模型
    public void SetEnemyLittle(bool active)
    {
        for (int i = 0; i < mEnemyFightModel.Count; ++i)
        {
            if (mEnemyFightModel[i] != null && mEnemyFightModel[i].GetModel() != null)
            {
                // false shrinks each enemy, hides its bar and pauses its AI; true restores the
                // full model, the bar and the AI.
                if (!active)
                {
                    mEnemyFightModel[i].ShowLittleModel();
                    mEnemyFightModel[i].HideHpBar();
                    mEnemyFightModel[i].SetAiPause(true);
                }
                else
                {
                    mEnemyFightModel[i].ShowBigModel();
                    mEnemyFightModel[i].ShowHpBar();
                    mEnemyFightModel[i].SetAiPause(false);
                }
            }
        }
    }

    /// <summary>
    /// Hiding pauses the baby's AI and commands as well as hiding its model and bar.
    /// </summary>
    public void SetBabyActive(bool active)
    {
        if (mBabyFightModel != null && mBabyFightModel.GetModel() != null)
        {
            if (!active)
            {
                mBabyFightModel.SetAiPause(true);
                mBabyFightModel.HideModel();
                mBabyFightModel.HideHpBar();
                mBabyFightModel.GetController().SetCommandPause();
            }
            else
            {
                // A dead baby stays hidden when shown again, but its AI and commands still resume.
                if (!mBabyFightModel.IsDie())
                {
                    mBabyFightModel.ShowModel();
                    mBabyFightModel.ShowHpBar();
                }
                mBabyFightModel.SetAiPause(false);
                mBabyFightModel.GetController().SetCommandResume();
                // The leader is refreshed because the main hero may have changed while the baby
                // was hidden.
                if (mMainFightModel != null && mMainFightModel.mController != null)
                {
                    mBabyFightModel.GetAIAgent().SetLeader(mMainFightModel.mController);
                }
            }
        }
    }

    /// <summary>
    /// Builds the baby's fight model from mFightBabyNpc and does nothing when there is no baby.
    /// </summary>
    public void InitBabyModel()
    {
        //是否有宝宝
        NpcObject _babyobj = null;
        if (mFightBabyNpc != null)
        {
            _babyobj = mFightBabyNpc;
        }
        if (_babyobj == null)
        {
            return;
        }
        NpcObject _Nsc = _babyobj;
        int hid = _Nsc.npcId;
        HeroData _cfg = ConfigManager.Instance.HeroConfigClass.GetHeroData(hid);

        int _bodyuniqueid = _Nsc.id;
        string path = ComTool.GetABNameByPath(_cfg.model);
        Object res = IResManager.Instance.GetRes(_cfg.model, path);
        GameObject _hero = GameObjectTool.Instantiate(res);
        _hero.transform.parent = mFightContrainer;
        // The baby spawns 2.5 units along z from the hero spawn point, facing a yaw of -90
        // degrees.
        _hero.transform.localPosition = mRoleCreater.transform.position + new Vector3(0, 0, 2.5f);
        _hero.name = "role_" + _bodyuniqueid.ToString();
        _hero.transform.localRotation = Quaternion.Euler(new Vector3(0f, -90f, 0f));
        RoleController _rc = _hero.GetComponent<RoleController>();
        _rc.SetId(_bodyuniqueid);
        RoleManager.Instance.AddMainRole(_rc);
        int _hp = _cfg.hp;
        //技能加成
        int _attack = ServiceManager.ServiceScene.GetMainRole().GetHeroAttack(_Nsc);       
        int _newhp = ServiceManager.ServiceScene.GetMainRole().GetHeroHp(_Nsc);

        // The baby uses model type 3, with HP and attack from the player's data for its NpcObject.
        IFightModel _fm = IFightModel.CreateModel(3, 0, _bodyuniqueid, hid, _newhp, _attack, 0, _cfg.crit, _cfg.hurtmiss, _hero);
        mBabyFightModel = _fm;
        // The AI table is chosen by the baby's formation index: index to position config, position
        // config to AI config, AI config to a Resources path.
        PosBabyData _pdata = ConfigManager.Instance.HeroConfigClass.GetBabyPosDataByIndex(_Nsc.index);
        AIData _aidata = ConfigManager.Instance.AIConfigClass.GetAIData(_pdata.Ai);
        Debug.Log("get ai path :" + _aidata.path);
        Belterio.BattleAIField.AI_StateTable _stateTable = (Belterio.BattleAIField.AI_StateTable)Resources.Load(_aidata.path, typeof(Belterio.BattleAIField.AI_StateTable));
        AIBehaviorContrller _aic = AIBehaviorContrller.CreatAIController(_rc, _stateTable);
        _fm.SetAIAgent(_aic);
        AddToStateModel(_fm);
    }

    /// <summary>
    /// Builds the protected unit once from protectid.
    /// </summary>
    public void InitProtectModel()
    {
        //是否有保护对象
        NpcObject _babyobj = null;
        if (protectid != 0)
        {
            _babyobj = new NpcObject();
            _babyobj.id = ServiceManager.ServiceScene.GetRandomNpcId();
            _babyobj.npcId = protectid;
            _babyobj.level = 1;
            _babyobj.isFormation = 4;
            _babyobj.isFight = 0;
            // Resetting protectid means a second call in the same battle finds nothing to build.
            protectid = 0;
        }
        if (_babyobj == null)
        {
            return;
        }
        NpcObject _Nsc = _babyobj;
        int hid = _Nsc.npcId;
        HeroData _cfg = ConfigManager.Instance.HeroConfigClass.GetHeroData(hid);
        Debug.LogError("load part :" + _cfg.model);
        int _bodyuniqueid = _Nsc.id;
        string path = ComTool.GetABNameByPath(_cfg.model);
        Object res = IResManager.Instance.GetRes(_cfg.model, path);
        GameObject _hero = GameObjectTool.Instantiate(res);
        _hero.transform.parent = mFightContrainer;
        // Uses the same offset from the spawn point as the baby.
        _hero.transform.localPosition = mRoleCreater.transform.position + new Vector3(0, 0, 2.5f);
        _hero.name = "role_" + _bodyuniqueid.ToString();
        RoleController _rc = _hero.GetComponent<RoleController>();
        _rc.SetId(_bodyuniqueid);
        RoleManager.Instance.AddMainRole(_rc);
        int _hp = _cfg.hp;
        //技能加成
        int _newhp = ServiceManager.ServiceScene.GetMainRole().GetHeroHp(_Nsc);
        int _newattack = ServiceManager.ServiceScene.GetMainRole().GetHeroAttack(_Nsc);
        // Built as model type 3, like the baby.
        IFightModel _fm = IFightModel.CreateModel(3, 0, _bodyuniqueid, hid, _newhp, _newattack, 0, _cfg.crit, _cfg.hurtmiss, _hero);
        mProtectModel = _fm;
        //ai 
        Belterio.BattleAIField.AI_StateTable _stateTable = (Belterio.BattleAIField.AI_StateTable)Resources.Load("force/AIConfig/state/babystate", typeof(Belterio.BattleAIField.AI_StateTable));
    
        // Always uses the fixed babystate AI table instead of a config lookup.
        AIBehaviorContrller _aic = AIBehaviorContrller.CreatAIController(_rc, _stateTable);

        _fm.SetAIAgent(_aic);

        AddToStateModel(_fm);
    }

    //初始化
    public void Init()
    {
        // Same as InitCommon.
        InitCommon();
    }

    //操作相关

    //添加到状态监视器
    public void AddToStateModel(IFightModel model)
    {
        // Silently skips the model when InitScript has not run yet.
        if (mModelStateInstance != null)
        {
            mModelStateInstance.Add(model);
        }
    }

    //获取主角的其他角色战斗信息
    public List<IFightModel> GetOtherFightModels()
    {
        // Returns a new, empty list on every call.
        List<IFightModel> _other = new List<IFightModel>();
        return _other;
    }

    /// <summary>
    /// 重新设置controml
    /// </summary>
    private void ResetControls()
    {
        // Rebinds everything that follows the controlled hero after a swap: shadow camera, role
        // manager, command input, state monitor and main camera.
        ShadowCameraController.Instance.SetTarget(mMainFightModel.GetModel().transform);
        RoleController _rc = mMainFightModel.GetModel().GetComponent<RoleController>();
        RoleManager.Instance.SetMainRole(_rc);
        CommandManager.GetInstance().SetRole(mMainFightModel.GetModel());
        CommandManager.GetInstance().ResetCommand();
        AddToStateModel(mMainFightModel);
        CameraController.Instance.SetTarget(mMainFightModel.GetModel().transform);
        //baby
        if (mBabyFightModel != null)
        {
            // The baby follows the new hero.
            AIBehaviorContrller _aic = mBabyFightModel.GetAIAgent();
            _aic.SetLeader(mMainFightModel.GetController());
        }
        //修正boss
        for (int i = 0; i < mEnemyFightModel.Count; ++i)
        {
            // Every enemy with a model retargets the new hero's RoleController.
            if (mEnemyFightModel[i] != null && mEnemyFightModel[i].GetModel() != null)
            {
                AIBehaviorContrller _aic = mEnemyFightModel[i].GetAIAgent();
                _aic.SetTarget(_rc);
            }
        }
    }

    //充值获得了宝宝，需要刷新宝宝
    public void InitVipBuyBabyModel()
    {
        // Builds the baby in the middle of a battle, after the player gains one.
        Debug.LogError("InitBuyBabyModel");
        // Rereads the formation baby, so any trial baby is ignored here.
        mFightBabyNpc = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
        InitBabyModel();
        // Only clears the global pause flag; AI and commands paused by GamePause are not resumed
        // here.
        IHelp.SetGamePause(false);
    }


    /// <summary>
    /// 替换上阵的主角
    /// </summary>
    public void ChangeMainRole(int lastid, int newid)
    {
        // Both branches perform the same swap; the lastid != -1 branch also requires a current
        // hero. newid must match a model that GetModelById can find.
        if (lastid != -1)
        {
            if (mMainFightModel != null)
            {
                //交换记录位置
                mLastMainRolePos = RoleManager.Instance.GetMainRolePos();
                // The old hero is hidden and the new one is shown full size at the old position.
                mMainFightModel.HideModel();
                IFightModel _model = GetModelById(newid);
                _model.ShowBigModel();
                _model.ShowModel();
                mMainFightModel = _model;
                mMainFightModel.SetPosition(mLastMainRolePos);
                // The controls have to be rebound after the swap, or input, cameras, baby and
                // enemies would keep pointing at the hidden hero.
                ResetControls();
                FightHeroController.getInstance().SetHeroData();
                FightSkillManager.GetInstance().PlayEffect(mLastMainRolePos, mFightContrainer, "force/effect/qiehuan");
            }
        }
        else
        {
            mLastMainRolePos = RoleManager.Instance.GetMainRolePos();
            mMainFightModel.HideModel();
            IFightModel _model = GetModelById(newid);
            _model.ShowBigModel();
            _model.ShowModel();
            mMainFightModel = _model;
            mMainFightModel.SetPosition(mLastMainRolePos);
            ResetControls();
            FightHeroController.getInstance().SetHeroData();
            FightSkillManager.GetInstance().PlayEffect(mLastMainRolePos, mFightContrainer, "force/effect/qiehuan");
        }
    }

    public IFightModel GetMainRole()
    {
        return mMainFightModel;
    }

    public IFightModel GetBaby()
    {
        return mBabyFightModel;
    }




    /// <summary>
    /// 加载战斗场景
    /// </summary>
    private void InitSence()
    {
        // Finds the scene root by name.
        mScene = GameObjectTool.Find("scene");
    }

    /// <summary>
    /// 创建怪物阻挡
    /// </summary>
    /// <param name="door"></param>
    public GameObject CreatDoor(EnemyDoor door)
    {
        // Always returns null; no blocker is created.
        return null;
    }

    public void CreateEnemy(SimpleEnemy enemydata, bool delay)
    {
        //是否有boss，延迟加载，预警加载
        NpcData _npcdata = ConfigManager.Instance.NpcConfigClass.GetNpcData(enemydata.id);
        // Only a boss in a battle with a story is delayed, by 2 seconds, with the same arguments
        // forwarded to CreateEnemyCallBack; every other enemy is created at once.
        if (_npcdata.isBoss == 1)
        {
           
            if (mFightStoryId != 0)
            {
                CSharpEnumerator.Instance.YieldReturn(2f, enemydata.index, enemydata.id, enemydata.pos, delay, CreateEnemyCallBack);
                return;
            }
           
        }
        // enemydata.pos is a spawn point index into the scene part, not a position.
        CreateEnemyCallBack(enemydata.index, enemydata.id, enemydata.pos, delay);
    }

    /// <summary>
    /// 克隆
    /// </summary>
    public void CopyEnemy(int enemyId, Vector3 vec, int hp, int attack, int def, int crit)
    {
        // Spawns a copy with explicit stats at a position local to the container, and does nothing
        // once the fight is over.
        if (IHelp.GetFightOver())
        {
            return;
        }
        //id
        NpcData _ndata = ConfigManager.Instance.NpcConfigClass.GetNpcData(enemyId);
        // Each spawned enemy gets a fresh id from GetRandomNpcId, which also names its object
        // "npc_<id>".
        int _bodyuniqueid = ServiceManager.ServiceScene.GetRandomNpcId();
        if (_ndata == null)
        {
            Debug.LogError("npc null:" + enemyId);
        }
        string _path = ComTool.GetABNameByPath(_ndata.model);
        // The model must already be loaded, because GetRes returns it from the preload.
        Object _obj = IResManager.Instance.GetRes(_ndata.model, _path);
        GameObject _npc = GameObjectTool.Instantiate(_obj);

        AIData _aidata = ConfigManager.Instance.AIConfigClass.GetAIData(_ndata.ai);
        RoleController _rc = _npc.GetComponent<RoleController>();
        // The AI table path comes from the npc's AI config entry.
        Belterio.BattleAIField.AI_StateTable _stateTable = (Belterio.BattleAIField.AI_StateTable)Resources.Load(_aidata.path, typeof(Belterio.BattleAIField.AI_StateTable));
        AIBehaviorContrller _aic = AIBehaviorContrller.CreatAIController(_rc, _stateTable);
        _rc.SetId(_bodyuniqueid);
        // The role manager must know the enemy before the fight model is built.
        RoleManager.Instance.AddEnemyRole(_rc);

        _npc.transform.parent = mFightContrainer;
        // Placed relative to the container, unlike CreateEnemyCallBack, which places enemies in
        // world space at a spawn point.
        _npc.transform.localPosition = vec;
        _npc.name = "npc_" + _bodyuniqueid.ToString();
        int _type = 1;
        // A boss uses model type 2, clears the boss-dead flag and shows the boss HP bar with the
        // given HP.
        if (_ndata.isBoss == 1)
        {
            SetBossDie(false);
            _type = 2;
            FightHeroController.getInstance().ShowBossHp(enemyId, hp);
        }
        //OjbectEnent
        _rc.SetHp(hp);
        //跨线程正确性
        IFightModel _fm = IFightModel.CreateModel(_type, _ndata.isBoss, _bodyuniqueid, enemyId, hp, attack, def, crit, _ndata.hurtmiss, _npc);
        _fm.GetPosition();
        // Registered in the enemy list and the state monitor before its AI agent is attached.
        mEnemyFightModel.Add(_fm);
        AddToStateModel(_fm);
        _fm.SetAIAgent(_aic);
    }

    /// <summary>
    /// 2debug接口
    /// </summary>
    /// <param name="enemyId"></param>
    /// <param name="vec"></param>
    public void CopyEnemy(int enemyId, Vector3 vec)
    {
        //oc
        if (IHelp.GetFightOver())
        {
            return;
        }
        // Like the overload above, but with HP, attack, defence and crit taken from the npc
        // config.
        NpcData _ndata = ConfigManager.Instance.NpcConfigClass.GetNpcData(enemyId);
        int _bodyuniqueid = ServiceManager.ServiceScene.GetRandomNpcId();
        string _path = ComTool.GetABNameByPath(_ndata.model);
        Object _obj = IResManager.Instance.GetRes(_ndata.model, _path);
        GameObject _npc = GameObjectTool.Instantiate(_obj);
        AIData _aidata = ConfigManager.Instance.AIConfigClass.GetAIData(_ndata.ai);
        RoleController _rc = _npc.GetComponent<RoleController>();
        Belterio.BattleAIField.AI_StateTable _stateTable = (Belterio.BattleAIField.AI_StateTable)Resources.Load(_aidata.path, typeof(Belterio.BattleAIField.AI_StateTable));
    
        AIBehaviorContrller _aic = AIBehaviorContrller.CreatAIController(_rc, _stateTable);
        _rc.SetId(_bodyuniqueid);
        RoleManager.Instance.AddEnemyRole(_rc);

        _npc.transform.parent = mFightContrainer;
        _npc.transform.localPosition = vec;
        _npc.name = "npc_" + _bodyuniqueid.ToString();
        //测试
        int _hp = _ndata.hp;
        // Stats come directly from the npc config.
        int _attack = _ndata.attack;
        int _def = _ndata.def;
        int _crit = _ndata.crit;
        int _type = 1;
        if (_ndata.isBoss == 1)
        {
            SetBossDie(false);
            _type = 2;
            FightHeroController.getInstance().ShowBossHp(enemyId, _hp);
        }
        _rc.SetHp(_hp);
        //跨线程正确性
        IFightModel _fm = IFightModel.CreateModel(_type, _ndata.isBoss, _bodyuniqueid, enemyId, _hp, _attack, _def, _crit, _ndata.hurtmiss, _npc);
        _fm.GetPosition();
        mEnemyFightModel.Add(_fm);
        AddToStateModel(_fm);
        _fm.SetAIAgent(_aic);
       
    }


    /// <summary>
    /// Spawns one enemy at a spawn point of a scene part. It runs directly from CreateEnemy or
    /// after the boss delay, and does nothing once the fight is over.
    /// </summary>
    private void CreateEnemyCallBack(int senceindex, int enemyId, int creator, bool isdelay)
    {
        //不克隆，eventdata
        if (IHelp.GetFightOver())
        {
            // Checked again because the fight can end during the 2 second boss delay.
            return;
        }
        NpcData _ndata = ConfigManager.Instance.NpcConfigClass.GetNpcData(enemyId);
        int _bodyuniqueid = ServiceManager.ServiceScene.GetRandomNpcId();
        string _path = ComTool.GetABNameByPath(_ndata.model);
        Object _obj = IResManager.Instance.GetRes(_ndata.model, _path);
        // Only logs a missing model; Instantiate below still receives it.
        if (_obj == null)
        {
            Debug.Log("Creat Enemy Id" + _bodyuniqueid + " is Null");
        }
        GameObject _npc = GameObjectTool.Instantiate(_obj);
        AIData _aidata = ConfigManager.Instance.AIConfigClass.GetAIData(_ndata.ai);
        RoleController _rc = _npc.GetComponent<RoleController>();
        Belterio.BattleAIField.AI_StateTable _stateTable = (Belterio.BattleAIField.AI_StateTable)Resources.Load(_aidata.path, typeof(Belterio.BattleAIField.AI_StateTable));
      
        AIBehaviorContrller _aic = AIBehaviorContrller.CreatAIController(_rc, _stateTable);
        _rc.SetId(_bodyuniqueid);
        RoleManager.Instance.AddEnemyRole(_rc);

        _npc.transform.parent = mFightContrainer;
        // The world position of spawn point creator in scene part senceindex; SetScenePart must
        // have supplied both indices.
        Vector3 vec = mSenceCreaters[senceindex].mCreatPos[creator].position;
        // Set in world space, unlike the local placement in CopyEnemy.
        _npc.transform.position = vec;
        _npc.name = "npc_" + _bodyuniqueid.ToString();
        //测试
        int _hp = _ndata.hp;
        int _attack = _ndata.attack;
        int _def = _ndata.def;
        int _crit = _ndata.crit;
        int _type = 1;
        if (_ndata.isBoss == 1)
        {
            SetBossDie(false);
            _type = 2;
            FightHeroController.getInstance().ShowBossHp(enemyId, _hp);
        }
        _rc.SetHp(_hp);
        //跨线程正确性
        IFightModel _fm = IFightModel.CreateModel(_type, _ndata.isBoss, _bodyuniqueid, enemyId, _hp, _attack, _def, _crit, _ndata.hurtmiss, _npc);
        _fm.GetPosition();
        mEnemyFightModel.Add(_fm);
        AddToStateModel(_fm);
        _fm.SetAIAgent(_aic);
        // A delayed spawn starts with its AI paused.
        _fm.SetAiPause(isdelay);

        // The spawn effect is requested through the wave manager.
        EnemyWaveManager.GetInstance().CreateEnemyEffect(senceindex, creator, _ndata.isBoss);
      
        // Only bosses from this path become mMainBossModel.
        if (_ndata.isBoss == 1)
        {
            mMainBossModel = _fm;
            //EventData
            if (mFightStoryId != 0)
            {
                // The story pauses the battle and turns input off; StoryCallBack undoes both when
                // the story ends.
                PlayStory(mFightStoryId, StoryCallBack);
            }
        }
    }

    /// <summary>
    /// 创建怪物特效
    /// </summary>
    /// <param name="senceindex"></param>
    /// <param name="creator"></param>
    /// <param name="isBoss"></param>
    public void PlayCreateEnemyEffect(int senceindex, int creator, int isBoss)
    {
        // Plays the spawn effect at the spawn point's world position: "chusheng" for a normal
        // enemy and "fuhuo" for a boss.
        Vector3 vec = mSenceCreaters[senceindex].mCreatPos[creator].position;
        Vector3 _pos = vec;

        if (isBoss != 1)
        {
            //播放特效。
            FightSkillManager.GetInstance().PlayEffect(_pos, mFightContrainer, "force/effect/chusheng");
            return;
        }
        FightSkillManager.GetInstance().PlayEffect(_pos, mFightContrainer, "force/effect/fuhuo");
    }

    /// <summary>
    /// 游戏暂停
    /// </summary>
    public void GamePause()
    {
        // Sets the global pause flag and stops the controlled hero's commands and AI, the baby's
        // and protected unit's AI and commands when they are alive, the joystick, and every enemy.
        IHelp.SetGamePause(true);
        if (mMainFightModel != null)
        {
            mMainFightModel.mController.SetCommandNone();
            mMainFightModel.SetAiPause(true);
        }
        if (mBabyFightModel != null && !mBabyFightModel.IsDie())
        {
            mBabyFightModel.SetAiPause(true);
            mBabyFightModel.mController.SetCommandPause();
        }
        if (mProtectModel != null && !mProtectModel.IsDie())
        {
            mProtectModel.SetAiPause(true);
            mProtectModel.mController.SetCommandPause();
        }
        if (mStick != null)
        {
            mStick.SetPause();
        }
        // Every entry is assumed non-null with a controller.
        for (int i = 0; i < mEnemyFightModel.Count; ++i)
        {
            mEnemyFightModel[i].SetAiPause(true);
            mEnemyFightModel[i].mController.SetCommandPause();
        }
    }

    /// <summary>
    /// 游戏恢复
    /// </summary>
    public void GameResume()
    {
        // Unlike GamePause, this does not touch the controlled hero, whose commands were cleared
        // rather than paused.
        IHelp.SetGamePause(false);
        if (mBabyFightModel != null && !mBabyFightModel.IsDie())
        {
            mBabyFightModel.SetAiPause(false);
            mBabyFightModel.mController.SetCommandResume();
        }
        if (mProtectModel != null && !mProtectModel.IsDie())
        {
            mProtectModel.SetAiPause(false);
            mProtectModel.mController.SetCommandResume();
        }
        for (int i = 0; i < mEnemyFightModel.Count; ++i)
        {
            mEnemyFightModel[i].SetAiPause(false);
            mEnemyFightModel[i].mController.SetCommandResume();
        }
        if (mStick != null)
        {
            mStick.SetResume();
        }
    }

    //设置摇杆
    public void SetInputJoy(bool flag)
    {
        //InputEnable
        UnityEngine.Camera _ui = IHelp.GetUICamera();
        // Turns the whole InputManager object on or off; this is separate from pausing the
        // joystick through mStick.
        _ui.transform.parent.FindChild("InputManager").gameObject.SetActive(flag);
    }

    //播放剧情回合
    private void PlayStoryRound(int id, VoidDelegate callback)
    {
        // Used for the stories of later waves; its callback also advances the wave.
        GamePause();
        SetInputJoy(false);
        StoryController.getInstance().SetStoryId(id, callback);
        StoryController.getInstance().InitUI();
    }

    /// <summary>
    /// Used for the boss story; it differs from PlayStoryRound only in the log line and the
    /// callback that callers pass.
    /// </summary>
    private void PlayStory(int id, VoidDelegate callback)
    {
        Debug.LogError("play round :" + id);
        GamePause();
        SetInputJoy(false);
        StoryController.getInstance().SetStoryId(id, callback);
        StoryController.getInstance().InitUI();
    }

    /// <summary>
    /// Once a wave story ends, the battle resumes, the wave's enemy info shows, and the next wave
    /// starts.
    /// </summary>
    private void StoryCalBackRound()
    {
        StoryCallBack();
        CheckEnemyInfo();
        // The wave starts only after the story, so its enemies do not spawn during the dialogue.
        EnemyWaveManager.GetInstance().NextWave(true);
    }
    /// <summary>
    /// Undoes the pause and input lock set by PlayStory and PlayStoryRound.
    /// </summary>
    private void StoryCallBack()
    {
        GameResume();
        SetInputJoy(true);
    }

    /// <summary>
    /// 根据id获取敌人，为替换主角和宝宝作准备
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public IFightModel GetModelById(int id)
    {
        // Searches the baby first, then the heroes, then the enemies, and returns the first id
        // match, or null.
        if (mBabyFightModel != null && mBabyFightModel.id == id)
        {
            return mBabyFightModel;
        }
        for (int i = 0; i < mMainFightModels.Count; ++i)
        {
            if (mMainFightModels[i].id == id)
            {
                return mMainFightModels[i];
            }
        }
        for (int i = 0; i < mEnemyFightModel.Count; ++i)
        {
            if (mEnemyFightModel[i].id == id)
            {
                return mEnemyFightModel[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns true when no hero is alive, and also for an empty list.
    /// </summary>
    private bool AllHerosDie()
    {
        bool _die = true;
        for (int i = 0; i < mMainFightModels.Count; ++i)
        {
            if (!mMainFightModels[i].IsDie())
            {
                _die = false;
                break;
            }
        }
        return _die;
    }

    /// <summary>
    /// Returns 0 when the list is missing or empty.
    /// </summary>
    public int GetEnemyCount()
    {
        if (mEnemyFightModel == null)
        {
            return 0;
        }
        if (mEnemyFightModel.Count == 0)
        {
            return 0;
        }
        return mEnemyFightModel.Count;
    }

    /// <summary>
    /// 测试结算
    /// </summary>
    public void TestSetAllDie()
    {
        // Test helper that deals 100000 damage to the controlled hero and to every enemy, using
        // the hero's current attack fly data.
        mMainFightModel.SetDamageAction(Vector3.zero, -100000, false, true, mMainFightModel.GetController().GetCurrentAttackFlyData());
        for (int i = 0; i < mEnemyFightModel.Count; ++i)
        {
            mEnemyFightModel[i].SetDamageAction(Vector3.zero, -100000, false, true, mMainFightModel.GetController().GetCurrentAttackFlyData());
        }
    }

    /// <summary>
    /// Same as TestSetAllDie, but for enemies only.
    /// </summary>
    public void TestSetAllEnemyDie()
    {
        for (int i = 0; i < mEnemyFightModel.Count; ++i)
        {
            mEnemyFightModel[i].SetDamageAction(Vector3.zero, -100000, false, true, mMainFightModel.GetController().GetCurrentAttackFlyData());
        }
    }

    /// <summary>
    /// Starting the first wave is delegated to the mode.
    /// </summary>
    public void TakStartFighteWave()
    {
        //trigger init

        mFightMode.FightStartWave();
    }

    /// <summary>
    /// 设置相机目标
    /// </summary>
    public void SetCameraTarget()
    {
        // Points the main camera at the controlled hero, if there is one.
        if (mMainFightModel != null)
        {
            CameraController.Instance.SetTarget(mMainFightModel.mModel.transform);
        }
    }

    /// <summary>
    /// Looks ahead to the next wave: with current wave 0 it checks key 1. If that wave has a story
    /// it plays, returns true and shows the enemy info afterwards; otherwise the enemy info shows
    /// now and the result is false. SetStory must have set both dictionaries.
    /// </summary>
    public bool CheckStory()
    {
        //检查本波是否有剧情
        int _wave = EnemyWaveManager.GetInstance().GetCurrentWave() + 1;
        if (mStorys.ContainsKey(_wave))
        {
            PlayStoryRound(mStorys[_wave].storyid, StoryCalBackRound);
            return true;
        }
        else
        {
            CheckEnemyInfo();
        }
        return false;
    }

    /// <summary>
    /// Shows the next wave's enemy introduction when one is keyed for it.
    /// </summary>
    bool CheckEnemyInfo()
    {
        //检查本波是否有怪物介绍
        int _wave = EnemyWaveManager.GetInstance().GetCurrentWave() + 1;

        if (mEnemyInfos.ContainsKey(_wave))
        {
            mEnemyInfos[_wave].ShowEnemyInfo();
            return true;
        }
        return false;
    }
    /// <summary>
    /// 游戏里清楚对象
    /// </summary>
    /// <param name="model"></param>
    public void RemoveFightModel(IFightModel model)
    {
        // Same fight-over check as RemoveMode; external code removes models through this method.
        if (IHelp.GetFightOver())
        {
            return;
        }

        RemoveMode(model);
    }
    /// <summary>
    /// 触发星级任务
    /// </summary>
    /// <param name="tag"></param>
    /// <param name="data"></param>
    public void CheckStar(int tag, object data)
    {
        // Passes the star condition event, with its tag and data, to the mode.
        mFightMode.CheckStarCon(tag, data);
    }
    /// <summary>
    /// 复活
    /// </summary>
    public void Relive()
    {
        // Clears the fight-over flag, revives the hero and the baby, re-links the baby to the
        // hero, consumes one item 4005, reports the use, and resumes the battle.
        IHelp.SetFightOver(false);
        if (mMainFightModel != null)
        {
            mMainFightModel.ReLive();
        }
        if (mBabyFightModel != null)
        {
            mBabyFightModel.ReLive();
            AIBehaviorContrller _aic = mBabyFightModel.GetAIAgent();
            _aic.SetLeader(mMainFightModel.GetController());
        }
        FightHeroController.getInstance().Relive();
        FightHeroController.getInstance().ShowDanger(false);
        // Consumes the item that CheckHeroDeadEvent counted.
        ServiceManager.ServiceScene.GetMainRole().DelItem(4005, 1);
        CSharpRoot.Instance.UseItem("fuhuoquan", 1, 1);
        GameResume();
    }

    /// <summary>
    /// Plays the victory pose and hands over to WinActionCallBack when the animation ends.
    /// </summary>
    private void PlayWinAction()
    {
        if (mMainFightModel != null)
        {
            // Input is turned off and the camera is moved to frame the hero for the pose.
            IHelp.SetPlayWinAction(true);
            SetInputJoy(false);
            CameraController.Instance.SetSencePart(int.MaxValue);
            CameraController.Instance.SetFov(-72.8f);
            CameraController.Instance.transform.localEulerAngles = new Vector3(11, -179.54f, 0);
            CameraController.Instance.SetTarget(mMainFightModel.mModel.transform);
            // Turns the hero to face the main camera.
            mMainFightModel.mModel.transform.forward = -IHelp.GetMainCamera().transform.forward;
            mMainFightModel.HideHpBar();
            UIManager.HideAllUI();
            // Hides enemies by the "npc" in their object names.
            HideEnemyModel();
            if (mBabyFightModel != null)
            {
                mBabyFightModel.GetModel().SetActive(false);
                mBabyFightModel.HideHpBar();
            }
            //sound
            var _npc = ServiceManager.ServiceScene.GetMainRole().GetMainHeroNpc();
            // The win sound comes from the player's main hero record, which can differ from the
            // hero currently on the field.
            HeroData _heroj = ConfigManager.Instance.HeroConfigClass.GetHeroData(_npc.npcId);

            FightSoundManager.Instance.PlaySound(_heroj.win_sound);
            mMainFightModel.mController.PlayWinAction(WinActionCallBack);
        }
    }

    /// <summary>
    /// 播放胜利金币特效
    /// </summary>
    public void PlayWinMoneyEffect(Transform t)
    {
        // Only fight type 1 plays the coin effect at t and then hides t.
        if (mFightMode.GetFightType() == 1)
        {
           
            FightSkillManager.GetInstance().PlayEffect(t.position, mFightContrainer, "force/effect/win_jinbi");
            t.gameObject.SetActive(false);
        }
    }



    private void HideEnemyModel()
    {
        // Walks the container's children, since heroes and enemies share that parent.
        int _childcount = mMainFightModel.mModel.transform.parent.childCount;
        for (int i = 0; i < _childcount; ++i)
        {
            Transform _t = mMainFightModel.mModel.transform.parent.GetChild(i);
            // Matches the "npc_<id>" names given when enemies spawn.
            if (_t.name.Contains("npc"))
            {
                _t.gameObject.SetActive(false);
            }
        }
    }

    void WinActionCallBack()
    {
        // With trial info, the battle stays paused while the purchase prompt shows; otherwise the
        // win completes at once.
        if (mTryUseInfo != string.Empty)
        {
            IHelp.SetGamePause(true);
            ShowTryBuy(true);
        }
        else
        {
            WinCallBack();
        }
    }

    /// <summary>
    /// Parses mTryUseInfo as "type-id"; for example, "1-3000001" gives type 1 and id 3000001. Text
    /// that does not split into two integers throws here.
    /// </summary>
    private void ShowTryBuy(bool win)
    {
        int _type = int.Parse(mTryUseInfo.Split(new char[] { '-' })[0]);
        int _gsid = int.Parse(mTryUseInfo.Split(new char[] { '-' })[1]);

        switch (_type)
        {
            case 0://速度
                // When GetGreenVersion returns 1, no prompt shows and the result completes at
                // once; otherwise the prompt's close callback completes it.
                if (GameConfig.GetGreenVersion() != 1)
                {
                    if (win)
                    {
                        VoidDelegate _vdd = new VoidDelegate(WinCallBack);
                        CarSkillController.getInstance().SetCallBack(_vdd);
                       
                    }
                    else
                    {
                        VoidDelegate _vdd = new VoidDelegate(LoseCallBack);
                        CarSkillController.getInstance().SetCallBack(_vdd);
                       
                    }

                    // The car skill prompt for type 0.
                    CarSkillController.getInstance().InitUI();
                }
                else
                {
                    if (win)
                    {
                        WinCallBack();
                    }
                    else
                    {
                        LoseCallBack();
                    }
                }

                break;

            case 1://gemini

                if (GameConfig.GetGreenVersion() != 1)
                {

                    // Both id branches open the same gift page.
                    if (_gsid == 3000001)
                    {
                        if (win)
                        {
                            VoidDelegate _vdd = new VoidDelegate(WinCallBack);
                            DragonNewGiftController.GetInstance().SetCloseCallBack(_vdd);
                            
                        }
                        else
                        {
                            VoidDelegate _vdd = new VoidDelegate(LoseCallBack);
                            DragonNewGiftController.GetInstance().SetCloseCallBack(_vdd);
                            
                        }
                        DragonNewGiftController.GetInstance().Id = (int)ShopList.DraconianGiftFightingTip;
                        DragonNewGiftController.GetInstance().InitUI();
                    }
                    else
                    {
                        if (win)
                        {
                            VoidDelegate _vdd = new VoidDelegate(WinCallBack);
                            DragonNewGiftController.GetInstance().SetCloseCallBack(_vdd);
                            
                        }
                        else
                        {
                            VoidDelegate _vdd = new VoidDelegate(LoseCallBack);
                            DragonNewGiftController.GetInstance().SetCloseCallBack(_vdd);
                            
                        }
                        DragonNewGiftController.GetInstance().Id = (int)ShopList.DraconianGiftFightingTip;
                        DragonNewGiftController.GetInstance().InitUI();
                    }
                }
                else
                {
                    if (win)
                    {
                        WinCallBack();
                    }
                    else
                    {
                        LoseCallBack();
                    }
                }

                break;


            // Type 2 opens the Draconian gift page; a type other than 0, 1 or 2 calls neither
            // WinCallBack nor LoseCallBack.
            case 2://limit bundle
                if (GameConfig.GetGreenVersion() != 1)
                {

                    if (win)
                    {
                        VoidDelegate _vdd = new VoidDelegate(WinCallBack);
                        DragonNewGiftController.GetInstance().SetCloseCallBack(_vdd);
                        
                    }
                    else
                    {
                        VoidDelegate _vdd = new VoidDelegate(LoseCallBack);
                        DragonNewGiftController.GetInstance().SetCloseCallBack(_vdd);
                        
                    }
                    DragonNewGiftController.GetInstance().Id = (int)ShopList.Draconian;
                    DragonNewGiftController.GetInstance().InitUI();
                   
                }
                else
                {
                    if (win)
                    {
                        WinCallBack();
                    }
                    else
                    {
                        LoseCallBack();
                    }
                }

                break;

        }
    }

    /// <summary>
    /// 当战斗胜利时候如果不给同伙弹出试用框，直接调用胜利
    /// </summary>
    public void FightWinEvent()
    {
        // Only the first of FightWinEvent and FightLose takes effect, so a win cannot follow a
        // loss or repeat.
        if (mIsShowFightResult)
        {
            return;
        }
        mIsShowFightResult = true;
        PlayWinAction();
    
    }

    /// <summary>
    /// Clears the type 200 skill behaviour and restores the hero to full size.
    /// </summary>
    public void EndSkillMonoType200()
    {
        FightSkillManager.GetInstance().ClearSkillMono();
        mMainFightModel.ShowBigModel();
    }


    /// <summary>
    /// Clears the type 100 skill behaviour.
    /// </summary>
    public void EndSkillMonoType100()
    {
        FightSkillManager.GetInstance().ClearSkillMono100();
    }

    /// <summary>
    /// The pause flag is cleared before FightWin, which pauses the battle again through GamePause.
    /// </summary>
    void WinCallBack()
    {
        IHelp.SetGamePause(false);
        UserGuideController.getInstance().StartCheck();
        FightWin();

    }

    /// <summary>
    /// Completes a loss; FightFail sets the pause itself.
    /// </summary>
    void LoseCallBack()
    {
        UserGuideController.getInstance().StartCheck();
        FightFail();
    }

    /// <summary>
    /// Opens the gift suit tab and completes the win when it closes.
    /// </summary>
    void ShowWinSuit()
    {
        GiftShoppingController.getInstance().SetGiftShopTab((int)ShopList.GiftSuit);
        GiftShoppingController.getInstance().SetCloseCallBack(WinCallBack);
        GiftShoppingController.getInstance().InitUI();
    }

    /// <summary>
    /// Opens the shop and completes the win when it closes.
    /// </summary>
    void ShowWinShop()
    {
        ShopController.getInstance().SetCloseCallBack(WinCallBack);
        ShopController.getInstance().InitUI();
    }

    void ShowLoseSuit()
    {
        GiftShoppingController.getInstance().SetGiftShopTab((int)ShopList.GiftSuit);
        GiftShoppingController.getInstance().SetCloseCallBack(LoseCallBack);
        GiftShoppingController.getInstance().InitUI();
    }

    void ShowLoseShop()
    {
        ShopController.getInstance().SetCloseCallBack(LoseCallBack);
        ShopController.getInstance().InitUI();
    }

    /// <summary>
    /// Entry point for a loss: it shows the purchase prompt when trial info exists, otherwise
    /// completes the loss at once.
    /// </summary>
    public void FightLose()
    {
        if (mIsShowFightResult)
        {
            return;
        }
        mIsShowFightResult = true;
        if (mTryUseInfo != string.Empty)
        {
            IHelp.SetGamePause(true);
            ShowTryBuy(false);

        }
        else
        {
            LoseCallBack();
        }
    }

    //添加区域buff
    public void AddAreaBuff(IBuffBase buff)
    {
        // Needs InitScript to have created the monitor; it is null after UnLoad.
        mAreaBuffInstance.Add(buff);
    }

    //删除区域buff
    public void RemoveAreaBuff(IBuffBase buff)
    {
        mAreaBuffInstance.Remove(buff);
    }

    /// <summary>
    /// 开发版的卸载资源
    /// </summary>
    public void UnLoad()
    {
        // Ends the battle: it releases the preloaded assets, resets the per-battle flags and trial
        // data, tears down the managers and monitors, and destroys all fight models. The mode and
        // the chapter data stay until the next SetCarbon or SetLabelFightInfotmation.
        Debug.LogError("fight unload");
        // The same list that PreLoadRes queued is passed back for unloading.
        IResManager.Instance.UnLoadRes(mPreLoadList);
        if (mRenderTexture != null)
        {
            mRenderTexture = null;
        }
        mPreLoadList = null;
        mResLoaded = false;
        //释放
        mSenceCreaters.Clear();
        // mSenceCreaters, mEnemyFightModel and mFightMainNpcs are dereferenced here and below, so
        // a battle must have been set up.
        mSenceCreaters = null;
        mIsShowFightResult = false;
        IHelp.SetPlayWinAction(false);
        mTryHeroId = 0;
        mTryBaby = 0;
        mCarSkillNum = 0;
       
        //event
        mFightStoryId = 0;

        mTryUseInfo = string.Empty;
        EnemyWaveManager.GetInstance().Unload();
        FightHeroController.getInstance().DestroyUI();
        FightSoundManager.Instance.Destroy();
        CommandManager.GetInstance().UnLoad();
        SceneBGSoundManager.Instance.Destroy();
        //clear  pool
        ObjectPool.Instance.Destroy();
        // The monitors are unregistered so that they stop running after the battle.
        if (mModelStateInstance != null)
        {
            SceneScriptManager.UnReg(mModelStateInstance);
            mModelStateInstance = null;
        }
        if (mAreaBuffInstance != null)
        {
            SceneScriptManager.UnReg(mAreaBuffInstance);
            mAreaBuffInstance = null;
        }
        // The controlled hero, the baby and the protected unit are destroyed and their fields
        // nulled.
        if (mMainFightModel != null)
        {
            mMainFightModel.Destroy();
            mMainFightModel = null;
        }
        if (mBabyFightModel != null)
        {
            mBabyFightModel.Destroy();
            mBabyFightModel = null;
        }
        if (mProtectModel != null)
        {
            mProtectModel.Destroy();
            mProtectModel = null;
        }
        // Every non-null enemy is destroyed before the list is cleared.
        for (int i = 0; i < mEnemyFightModel.Count; ++i)
        {
            if (mEnemyFightModel[i] != null)
            {
                mEnemyFightModel[i].Destroy();
            }
        }
        mMainBossModel = null;
        mEnemyFightModel.Clear();
        mEnemyFightModel = null;
        // After the enemies: a boss still standing plays its coin effect through it as it goes.
        FightSkillManager.GetInstance().Unload();
        //single
        if (mEnemyHintInstance != null)
        {
            SceneScriptManager.Reg(mEnemyHintInstance);
            mEnemyHintInstance.OnDestroy();
            mEnemyHintInstance = null;
        }
        // The NPC lists are cleared so that the next LoadRoleRes rebuilds them.
        mFightMainNpcs.Clear();
        mFightMainNpcs = null;
        mFightBabyNpc = null;
        //main
        mStick = null;
        // Both global flags are reset so that the next battle starts unpaused and not over.
        IHelp.SetGamePause(false);
        IHelp.SetFightOver(false);
    }

    private void ClearFightMode()
    {
        Debug.Log("clear fight mode");
        // Lets the old mode tear itself down before a new one replaces it.
        if (mFightMode != null)
        {
            mFightMode.OnDestroy();
            mFightMode = null;
        }
    }

    /// <summary>
    /// Replaces the mode with a label fight for the given id.
    /// </summary>
    public void SetLabelFightInfotmation(int id)
    {
        ClearFightMode();
        FightLabelId = id;
        FightLabMode _mode = new FightLabMode();
        _mode.SetData(id);
        mFightMode = _mode;
    }

    /// <summary>
    /// Replaces the mode with a level fight and stores type, chapter and section for the level key
    /// and the getters.
    /// </summary>
    public void SetCarbon(int type, int chapter, int section)
    {
        ClearFightMode();
        Debug.Log("reset carbon");
        mChapter = chapter;
        mSection = section;
        mChapterType = type;
        FightLevelMode _mode = new FightLevelMode();
        _mode.SetData(type, chapter, section);
        mFightMode = _mode;
    }

    public void SetSectionName(string name)
    {
        mSectionName = name;
    }

    /// <summary>
    /// 设置对话
    /// </summary>
    public void SetStory(int stroyid, Dictionary<int, MStoryData> stroys, Dictionary<int, MEnemyInfoData> enemeyinfos)
    {
        //play statory round
        mFightStoryId = stroyid;
        // Both dictionaries are keyed by wave number, which CheckStory and CheckEnemyInfo look up
        // as the current wave plus one.
        mStorys = stroys;
        mEnemyInfos = enemeyinfos;
    }

    /// <summary>
    /// Must run before PreLoadRes, which reads these values; UnLoad resets all three.
    /// </summary>
    public void SetTryHeroData(string usrinfo, int baby, int heroid)
    {
        mTryUseInfo = usrinfo;
        mTryBaby = baby;
        mTryHeroId = heroid;
    }

    /// <summary>
    /// Stored and returned by GetCarSkillNum; UnLoad resets it to 0.
    /// </summary>
    public void SetCarSkillNum(int num)
    {
        mCarSkillNum = num;
    }

    /// <summary>
    /// Only stored here.
    /// </summary>
    public void SetMapData(string path, int type)
    {
        mMap = path;
        mSceneType = type;
    
    }

    /// <summary>
    /// Must be set before InitEnvironment, which builds the spawn node name from it.
    /// </summary>
    public void SetRoleCreatePos(int pos)
    {
        mRoleCreatePos = pos;
    }

    /// <summary>
    /// Must be set before PreLoadRes, which lists the unit's model, and before InitCommon, which
    /// builds the unit.
    /// </summary>
    public void SetPortectData(int npcid)
    {
        protectid = npcid;
    }
}
