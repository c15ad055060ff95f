/*
 * A lazily created singleton that prepares a level fight. PreLoadRes subscribes to
 * Event_FightPreLoadComplete and resets the fight-over and pause flags. It then gathers skill ids
 * from the main role's occupation plus a fixed baby skill, appends sound, effect and UI paths to
 * mPreLoadList, and stores the main role's formation NPCs. When the completion event arrives,
 * OnFightPreLoadComplete removes its own listener and sets mResLoaded.
 */
using System.Collections.Generic;
using UnityEngine;

public class LabelFightManger
{
    private static LabelFightManger _self;

    private List<string> mPreLoadList = new List<string>();

    private bool mResLoaded;

    private List<NpcObject> mFightMainNpcs;

    private NpcObject mFightBabyNpc;

    public static LabelFightManger GetInstance()
    {
        if (_self != null)
            return _self;
        _self = new LabelFightManger();
        return _self;
    }

    public void PreLoadRes()
    {
        // The handler removes this listener itself, so each PreLoadRes call listens for exactly
        // one completion event.
        IClientEventManager.ClientDispatcher.AddEventListener("Event_FightPreLoadComplete", OnFightPreLoadComplete);

        Debug.LogError("load res start:");
        //战斗开始重置游戏标志位
        IHelp.SetFightOver(false);
        //游戏逻辑暂停标志位
        IHelp.SetGamePause(false);
        List<int> skillList = new List<int>();

        //主角技能配置 需要预下载
        RoleObject mPlayerMe = ServiceManager.ServiceScene.GetMainRole();

        int occId = mPlayerMe.GetOcc();

        // The occupation comes from the main role. A skillId of 0 means the occupation has no
        // skill to preload.
        OccData data = ConfigManager.Instance.OccConfigClass.GetOccData((int)occId);

        int _skillId = data.skillId;
        if (_skillId != 0)
        {
            // The Contains check keeps the occupation skill from being added twice.
            if (!skillList.Contains(_skillId))
                skillList.Add(_skillId);
        }

        //baby增加技能id
        skillList.Add(4006);

        //加载战斗场景音乐
        mPreLoadList.Add(FightSoundPaths.SoundWalkPath);
        mPreLoadList.Add(FightSoundPaths.SoundWinPath);
        mPreLoadList.Add(FightSoundPaths.SoundLosePath);
        mPreLoadList.Add(FightSoundPaths.SoundBoomPath);
        mPreLoadList.Add(FightEffectPaths.EffectBeattackPath);
        mPreLoadList.Add(FightSoundPaths.SoundFightbgPath);
        mPreLoadList.Add(FightSoundPaths.SoundFightBgBossPath);
        mPreLoadList.Add(FightSoundPaths.SoundBossdiePath);
        mPreLoadList.Add(FightSoundPaths.SoundSpeedUpPath);


        mPreLoadList.Add("force/effect/qiehuan");
        mPreLoadList.Add(FightEffectPaths.EffectReBownPath);
        mPreLoadList.Add("force/effect/chusheng");
        mPreLoadList.Add(FightEffectPaths.EffectSmokePath);
        mPreLoadList.Add("force/effect/blue");
        mPreLoadList.Add(FightEffectPaths.EffectRedPath);
        mPreLoadList.Add(FightEffectPaths.EffectArrowPath);
        mPreLoadList.Add(FightEffectPaths.EffectBoomPath);
        mPreLoadList.Add(FightEffectPaths.EffectBossBoomPath);
        mPreLoadList.Add("force/effect/jiasu");
        mPreLoadList.Add("force/ui/fightherosui/fightui");

        // Reads the formation again from ServiceScene instead of reusing mPlayerMe, and keeps it
        // for the fight.
        mFightMainNpcs = ServiceManager.ServiceScene.GetMainRole().GetFormationNpc();
    }

    void OnFightPreLoadComplete(object cea)
    {
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_FightPreLoadComplete", OnFightPreLoadComplete);
        // mResLoaded becomes true only here, once the preload event has fired.
        mResLoaded = true;
    }

    public void FightLose()
    {
    }

    public void FightWin()
    {

    }

    public void UnLoad()
    {
    }

    //复活
    public void Relive()
    {
    }
}
