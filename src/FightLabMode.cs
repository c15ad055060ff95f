/*
 * Runs a fight mode built from one mission's round table. Calls must go in this order: SetData
 * loads the mission config and map, PreLoadRes loads shared effects and the first round's assets,
 * Init builds scene parts, camera limits, magic points, the wave manager and UI, and
 * FightStartWave starts wave 1. Round progress is held in preRoundNum. When RemoveModel sees no
 * enemies and no spawning, it advances the round, starts a delay timer and loads that round's
 * assets. OnUpdate starts the next wave once the timer has run out and the load has finished.
 * After the last round, WinCallEvent ends the fight and the settle screen shows rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FightLabMode : IFightMode
{
    private int FightLabelId = 1;
    private FightManager mgrFight;
    private LabelMissionData mLabData;
    private Dictionary<int, LabelRoundData> mLabRounds;
    private FightMono mMono;
    private MagicPointInstance mMagicPointInstance;
    private Dictionary<int, SencePartCreats> mSenceCreaters;
    /// <summary>
    /// Paths still to be loaded for the upcoming round.
    /// </summary>
    private List<string> mLoadList1;
    /// <summary>
    /// Previous-round paths that the upcoming round does not need; they are unloaded two seconds
    /// after a round change.
    /// </summary>
    private List<string> mLoadList2;
    /// <summary>
    /// Paths currently treated as loaded. OnDestroy unloads whatever remains here.
    /// </summary>
    private List<string> mLoadList3;
    /// <summary>
    /// Set when a round's load completes, and consumed by OnUpdate to start exactly one next wave.
    /// </summary>
    private bool mEnmeyLoaded = false;
    private float waitTime;
    /// <summary>
    /// Current round number, starting at 1. Rewards and fight time are looked up by it.
    /// </summary>
    private int preRoundNum = 1;

    private string labpointpath = "force/effect/labeleffects/point";
    private string labicepath = "force/effect/labeleffects/ice";
    private string labfirepath = "force/effect/labeleffects/fire";
    private string labrecoverpath = "force/effect/labeleffects/recover";
    private string labFireBuffpath = "force/effect/buff_huoyan_2";
    private string labIceBuffpath = "force/effect/buff_bingdong";

    public FightLabMode() { }

    public void SetData(int id)
    {
        FightLabelId = id;
        mLabData = ConfigManager.Instance.MissionLabelConfigClass.GetData(FightLabelId);
        mgrFight = FightManager.GetInstance();
        SetFightData();
    }
    public int GetFightType()
    {
        return 2;
    }

    /// <summary>
    /// Must follow SetData, which fills mLabData. It also sets mLabRounds, which Init relies on.
    /// The first round is gathered with first set, so nothing is scheduled; its paths are loaded
    /// together with the effects and then counted as loaded.
    /// </summary>
    public void PreLoadRes()
    {
        List<string> mabypath = new List<string>();
        mLoadList1 = new List<string>();
        mLoadList2 = new List<string>();
        mLoadList3 = new List<string>();
        IHelp.SetFightOver(false);
        IHelp.SetGamePause(false);
        mabypath.Add(labpointpath);
        mabypath.Add(labicepath);
        mabypath.Add(labfirepath);
        mabypath.Add(labrecoverpath);
        mabypath.Add(labFireBuffpath);
        mabypath.Add(labIceBuffpath);
        mLabRounds = mLabData.mRounds;
        LoadNextRoundRes(preRoundNum, true);
        mabypath.AddRange(mLoadList1);
        mgrFight.LoadPathRes(mabypath);
        mLoadList3.AddRange(mLoadList1);
        mLoadList1.Clear();
    }

    /// <summary>
    /// Compares the next round against the loaded set. Everything loaded becomes an unload
    /// candidate; each path the round needs is then removed from the candidates and, if not yet
    /// loaded, queued. Example: loaded {A, B} and the round needs {B, C}, giving candidates {A} and
    /// queue {C}. Two seconds later A is unloaded and dropped from the loaded set, and when the
    /// load completes C joins it, leaving {B, C}.
    /// </summary>
    private void LoadNextRoundRes(int round, bool first = false)
    {
        if (mLoadList3.Count != 0)
        {
            mLoadList2.AddRange(mLoadList3);
        }
        if (mLabRounds.ContainsKey(round))
        {
            LabelRoundData data = mLabRounds[round];
            List<int> ids = new List<int>();
            // Duplicate enemy ids in a round are collapsed, so each NPC's assets are gathered
            // once.
            for (int i = 0; i < data.enemys.Count; i++)
            {
                int id = data.enemys[i].id;
                if (!ids.Contains(id))
                {
                    ids.Add(id);
                }
            }
            List<string> nums = LoadNpcRes(ids);
            for (int i = nums.Count - 1; i >= 0; i--)
            {
                string numloadpath = nums[i];
                if (!mLoadList3.Contains(numloadpath))
                {
                    mLoadList1.Add(numloadpath);
                }
                if (mLoadList2.Contains(numloadpath))
                {
                    mLoadList2.Remove(numloadpath);
                }
            }
            // The first round is loaded by PreLoadRes instead, so no unload or load task starts
            // here.
            if (!first)
            {
                CSharpEnumerator.Instance.YieldReturn(2f, UnLoadRes);
                LoadRes();
            }
        }
    }

    /// <summary>
    /// The listener is added for each load and removed in the handler, so each round's completion
    /// is handled once.
    /// </summary>
    private void LoadRes()
    {
        IResManager.Instance.AddResTask(mLoadList1, "Event_FightLabPreLoadComplete");
        IClientEventManager.ClientDispatcher.AddEventListener("Event_FightLabPreLoadComplete", OnFightPreLoadComplete);
    }

    private void UnLoadRes()
    {
        for (int i = mLoadList2.Count - 1; i >= 0; i--)
        {
            mLoadList3.Remove(mLoadList2[i]);
        }
        IResManager.Instance.UnLoadRes(mLoadList2);
        mLoadList2.Clear();
    }

    private void OnFightPreLoadComplete(object cea)
    {
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_FightLabPreLoadComplete", OnFightPreLoadComplete);
        mLoadList3.AddRange(mLoadList1);
        mLoadList1.Clear();
        mEnmeyLoaded = true;
    }

    /// <summary>
    /// Gathers every asset path a set of NPCs needs. For each NPC it collects its animation clips
    /// under force/clips/&lt;bundle name&gt;/, its model, attack and hit sounds, and the ids of its
    /// skills and buff. It then adds each skill's effects, sounds, warning and buff, and finally
    /// each buff's model. Each path appears once, checked with Contains, and ids of 0 and empty
    /// strings are skipped. An NPC, skill or buff missing from config is logged and skipped.
    /// </summary>
    public List<string> LoadNpcRes(List<int> npcs)
    {
        List<string> npcmodels = new List<string>();
        List<int> skillids = new List<int>();
        List<int> buffids = new List<int>();
        for (int i = 0; i < npcs.Count; i++)
        {
            NpcData datanpc = ConfigManager.Instance.NpcConfigClass.GetNpcData(npcs[i]);
            if (datanpc == null)
            {
                Debug.Log("npc is miss :" + npcs[i]);
                continue;
            }
            string abname = ComTool.GetABNameByPath(datanpc.model);

            List<ClipData> clips = ConfigManager.Instance.ClipsConfigClass.GetClips(abname);
            for (int j = 0; j < clips.Count; j++)
            {
                ClipData clip = clips[j];
                string clippath = "force/clips/" + abname + "/" + clip.clip_name;
                if (clip.clip_name != string.Empty && !npcmodels.Contains(clippath))
                {
                    npcmodels.Add(clippath);
                }
            }
            if (datanpc.buff_id != 0 && !buffids.Contains(datanpc.buff_id))
            {
                buffids.Add(datanpc.buff_id);
            }
            if (datanpc == null)
            {
                Debug.LogError("npc null:" + npcs[i]);
            }
            if (!npcmodels.Contains(datanpc.model))
            {
                npcmodels.Add(datanpc.model);
            }
            if (datanpc.skillId1 != 0 && !skillids.Contains(datanpc.skillId1))
                skillids.Add(datanpc.skillId1);
            if (datanpc.skillId2 != 0 && !skillids.Contains(datanpc.skillId2))
                skillids.Add(datanpc.skillId2);
            if (datanpc.attacksound1 != string.Empty && !npcmodels.Contains(datanpc.attacksound1))
                npcmodels.Add(datanpc.attacksound1);
            if (datanpc.attacksound2 != string.Empty && !npcmodels.Contains(datanpc.attacksound2))
                npcmodels.Add(datanpc.attacksound2);
            if (datanpc.attacksound3 != string.Empty && !npcmodels.Contains(datanpc.attacksound3))
                npcmodels.Add(datanpc.attacksound3);
            if (datanpc.beattacksound != string.Empty && !npcmodels.Contains(datanpc.beattacksound))
                npcmodels.Add(datanpc.beattacksound);
        }
        for (int i = 0; i < skillids.Count; i++)
        {
            SkillData skill = ConfigManager.Instance.SkillConfigClass.GetSkillData(skillids[i]);
            if (skill == null)
            {
                Debug.LogError("skillid:" + skillids[i]);
                continue;
            }
            if (skill.effect != string.Empty && !npcmodels.Contains(skill.effect))
            {
                npcmodels.Add(skill.effect);
            }
            if (skill.effect_1 != string.Empty && !npcmodels.Contains(skill.effect_1))
            {
                npcmodels.Add(skill.effect_1);
            }
            // Buffs reached through skills join the same id list, so the buff pass below covers
            // them too.
            if (skill.buffid != 0 && !buffids.Contains(skill.buffid))
            {
                buffids.Add(skill.buffid);
            }
            if (skill.sound != string.Empty && !npcmodels.Contains(skill.sound))
                npcmodels.Add(skill.sound);
            if (skill.skillsound != string.Empty && !npcmodels.Contains(skill.skillsound))
                npcmodels.Add(skill.skillsound);
            if (skill.warning != string.Empty && !npcmodels.Contains(skill.warning))
                npcmodels.Add(skill.warning);
        }
        for (int i = 0; i < buffids.Count; i++)
        {
            BuffData buff = ConfigManager.Instance.BuffConfigClass.GetBuffData(buffids[i]);
            if (buff == null)
            {
                Debug.LogError("buffid:" + buffids[i]);
                continue;
            }
            if (buff.buffModel != string.Empty && !npcmodels.Contains(buff.buffModel))
            {
                npcmodels.Add(buff.buffModel);
            }
        }
        return npcmodels;
    }

    private void SetFightData()
    {
        mgrFight.SetRoleCreatePos(mLabData.rolecreate);
        mgrFight.SetMapData(mLabData.map, mLabData.sceneType);
    }

    /// <summary>
    /// Needs mLabRounds from PreLoadRes. The wave manager receives the same round table, so rounds
    /// and waves share numbering.
    /// </summary>
    public void Init()
    {
        InitScenePart();
        InitSceneBoard();
        mMono = new FightMono();
        mMono.ClassName = "FightMono";
        mMono.Init(this);
        SceneScriptManager.Reg(mMono);

        mMagicPointInstance = new MagicPointInstance();
        mMagicPointInstance.ClassName = "MagicPointInstance";
        mMagicPointInstance.Init(mLabData.rolecreate);
        SceneScriptManager.Reg(mMagicPointInstance);
        mMagicPointInstance.CreatPoint();
        EnemyWaveManager.GetInstance().Init(mLabRounds);
        FightHeroController.getInstance().InitUI();
        FightHeroController.getInstance().SetFightTime(mLabRounds[preRoundNum].fight_time);
        FightHeroController.getInstance().SetTitleHide();
        FightHeroController.getInstance().SetStarConHide();
    }

    /// <summary>
    /// Frees the camera, switches to the per-part board and starts wave 1 without delay.
    /// </summary>
    public void FightStartWave()
    {
        CameraController.Instance.SetSencePart(mLabData.rolecreate);
        CameraController.Instance.SetCameraLock(false);
        SceneBoardManager.GetInstance().SetBroadType(2);
        EnemyWaveManager.GetInstance().NextWave(false);
    }

    public void SetHideOthers(bool active)
    {
        mMagicPointInstance.PointActive = active;
    }

    /// <summary>
    /// Both outcomes pass through here, and LabGerReward reads the result from the settle data.
    /// preRoundNum goes back to 1 for the next fight.
    /// </summary>
    public void FightWin()
    {
        Debug.Log("win !!!! " );
        SettleLabelData data = new SettleLabelData();
        data = LabGerReward(data);
        SettleLabelController.getInstance().SetFgihtData(data);
        SettleLabelController.getInstance().InitUI();
        preRoundNum = 1;
    }

    public void FightLost()
    {
        FightWin();
    }

    /// <summary>
    /// Unless isWin is 1, the round count drops by one so that only cleared rounds are rewarded.
    /// Losing in round 3 pays round 2's reward, and losing in round 1 gives round 0, which uses a
    /// fixed string. Rewards are 'id,value' pairs split by ';': id 2 adds gold, id 8 adds lab
    /// points after recording the previous total, and other ids are ignored. The round reached and
    /// the time used are passed to SetLabRank.
    /// </summary>
    private SettleLabelData LabGerReward(SettleLabelData data)
    {
        Debug.LogError("preRoundNum" + preRoundNum);
        if (data.isWin != 1)
        {
            preRoundNum--;
        }
        data.Round = preRoundNum;
        string rewardstr = string.Empty;
        if (preRoundNum == 0)
        {
            rewardstr = "2,0;6,0";
        }
        else
        {
            rewardstr = mLabRounds[preRoundNum].reward;
        }
        Debug.LogError(rewardstr);
        string[] rewards = rewardstr.Split(';');
        Debug.LogError("round num :" + data.Round);
        data.UserTime = FightHeroController.getInstance().GetUseLabelTime();
        ServiceManager.ServiceScene.GetMainRole().SetLabRank(data.Round, data.UserTime);
        for (int i = 0; i < rewards.Length; i++)
        {
            string[] rewardvalue = rewards[i].Split(',');
            int id = int.Parse(rewardvalue[0]);
            int value = int.Parse(rewardvalue[1]);
            if (id == 2)
            {
                ServiceManager.ServiceScene.GetMainRole().AddGold(value);
                data.Gold = value;
            }
            else if (id == 8)
            {
                data.OldPoint = ServiceManager.ServiceScene.GetMainRole().GetLabPoint();
                ServiceManager.ServiceScene.GetMainRole().AddLabPoint(value);
                data.Point = value;
            }
        }
        return data;
    }

    /// <summary>
    /// A round ends only when no enemy is left and the wave instance has finished spawning. Example
    /// with three rounds: clearing round 2 makes the count 3, loads round 3's assets and sets its
    /// timer. Clearing round 3 makes the count 4, which is past the number of rounds, so the fight
    /// is won.
    /// </summary>
    public void RemoveModel(IFightModel model)
    {
        if (mgrFight.GetEnemyCount() == 0 && !EnemyWaveManager.GetInstance().Starting())
        {
            preRoundNum++;
            if (preRoundNum <= mLabRounds.Count)
            {
                FightHeroController.getInstance().SetFightTime(mLabRounds[preRoundNum].fight_time);
                waitTime = mLabRounds[preRoundNum].delay_time;
                LoadNextRoundRes(preRoundNum, false);
                // Magic points are created again on odd rounds such as 3 and 5; round 1 got them
                // in Init.
                if (preRoundNum % 2 != 0)
                {
                    mMagicPointInstance.CreatPoint();
                }
            }
            else
            {
                WinCallEvent();
            }
        }
    }

    private void NextWave()
    {
        EnemyWaveManager.GetInstance().NextWave(false);
    }

    /// <summary>
    /// Marks the fight over, ends the running skill monos, resets time scale to 1, shows KO and
    /// pauses, then reports the win after 1.5 seconds.
    /// </summary>
    public void WinCallEvent()
    {
        Debug.LogError("WinCallEvent");
        IHelp.SetFightOver(true);
        FightManager.GetInstance().EndSkillMonoType200();
        FightManager.GetInstance().EndSkillMonoType100();
        Time.timeScale = 1;
        FightHeroController.getInstance().HidePauseBtn();
        FightHeroController.getInstance().ShowKO();
        mgrFight.GamePause();
        CSharpEnumerator.Instance.YieldReturn(1.5f, DelayCallWin);
    }

    private void DelayCallWin()
    {
        FightManager.GetInstance().FightWinEvent();
    }

    public void CheckStarCon(int tag, object data)
    {
       
    }

    public void ShowStarCon()
    {
       
    }

    public void FightReSet()
    {
       
    }

    /// <summary>
    /// The next wave starts only after the round's delay has run out and its assets have loaded,
    /// whichever comes later. Clearing the flag first keeps it to one wave per load.
    /// </summary>
    public void OnUpdate()
    {
        if (IHelp.GetGamePause())
        {
            return;
        }
        if (waitTime > 0)
        {
            waitTime -= Time.deltaTime;
        }
        else
        {
            if (mEnmeyLoaded)
            {
                Debug.LogError("Take Next Wave !!!s");
                mEnmeyLoaded = false;
                NextWave();
            }
        }
    }

    /// <summary>
    /// Expects children of FightContainer/PartTrans named part1 to partN, each holding spawn points
    /// EnemyCreater_1 to EnemyCreater_M; a gap in the numbering leaves FindChild without a match.
    /// Camera limits use key 0 for the whole scene and keys 1..N for the parts, and the camera
    /// starts at part 1.
    /// </summary>
    private void InitScenePart()
    {
        Transform senceParts = GameObjectTool.Find("FightContainer/PartTrans").transform;
        mSenceCreaters = new Dictionary<int, SencePartCreats>();
        Dictionary<int, CameraLimitPos> limitPars = new Dictionary<int, CameraLimitPos>();
        CameraLimitPos senceLimit = CameraLimitPos.CreatScenePos(senceParts);
        limitPars[0] = senceLimit;
        int partnum = senceParts.childCount;
        for (int i = 1; i <= partnum; i++)
        {
            Transform part = senceParts.FindChild("part" + i);
            int childnum = part.childCount;
            SencePartCreats creats = new SencePartCreats();
            creats.mCreatPos = new Dictionary<int, Transform>();
            creats.LockPos = part.position;
            for (int j = 1; j <= childnum; j++)
            {
                Transform creatpos = part.FindChild("EnemyCreater_" + j);
                creats.mCreatPos[j] = creatpos;
            }
            CameraLimitPos limitPos = CameraLimitPos.CreatPos(part, SetPartBoard);
            limitPars[i] = limitPos;
            creats.index = i;
            mSenceCreaters[i] = creats;
        }
        CameraController.Instance.SetLockPos(limitPars);
        CameraController.Instance.SetSencePart(1);
        mgrFight.SetScenePart(mSenceCreaters);
    }

    /// <summary>
    /// The whole-scene board is sized by the BoxCollider on PartTrans and set to type 1.
    /// SetPartBoard later switches it to type 2.
    /// </summary>
    private void InitSceneBoard()
    {
        Transform senceparts = GameObjectTool.Find("FightContainer/PartTrans").transform;
        Vector3 boxsize = senceparts.GetComponent<BoxCollider>().size;
        SceneBoardManager.GetInstance().SetSceneBroad(senceparts.position, boxsize);
        SceneBoardManager.GetInstance().SetBroadType(1);
    }

    private void SetPartBoard(Vector3 pos, Vector3 size)
    {
        SceneBoardManager.GetInstance().SetScenePartBroad(pos, size);
        SceneBoardManager.GetInstance().SetBroadType(2);
    }

    /// <summary>
    /// Unregisters the two scene scripts before destroying them, then unloads every path still in
    /// the loaded set.
    /// </summary>
    public void OnDestroy()
    {
        if (mMagicPointInstance != null)
        {
            SceneScriptManager.UnReg(mMagicPointInstance);
            mMagicPointInstance.OnDestroy();
            mMagicPointInstance = null;
        }
        if (mMono != null)
        {
            SceneScriptManager.UnReg(mMono);
            mMono.OnDestroy();
            mMono = null;
        }
        mEnmeyLoaded = false;
        mLabData = null;
        mLabRounds = null;
        IResManager.Instance.UnLoadRes(mLoadList3);
        mLoadList1.Clear();
        mLoadList2.Clear();
        mLoadList3.Clear();
    }

}
