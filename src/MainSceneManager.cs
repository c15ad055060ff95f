/*
 * Lazily created singleton that prepares and tears down the main city scene. PreLoadRes builds a
 * deduplicated list of asset paths and hands it to IResManager together with a completion event.
 * The listener for that event sets mResLoaded and builds the hint UI. Init sets up the city UI and
 * background music and decides whether to open the notice and sign-in windows, while UnLoad
 * releases the same list and resets the flags so that PreLoadRes can run again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class MainSceneManager
{
    private static MainSceneManager _self = null;
    private bool mResLoaded = false;
    private bool mLoading = false;
    private List<string> mPreLoadList;
    /// <summary>
    /// True until the first Init, so "event_020" is sent once for the life of the singleton.
    /// </summary>
    private bool mFirstMain = true;
    /// <summary>
    /// Cleared by the first Init on either branch, so the notice window can open only on that first
    /// call.
    /// </summary>
    private bool isFirst = true;

    public static MainSceneManager GetInstance()
    {
        if (_self != null)
        {
            return _self;
        }
        _self = new MainSceneManager();
        return _self;
    }
    public bool ResLoaded()
    {
        return mResLoaded;
    }

    public bool Loading()
    {
        return mLoading;
    }

    /// <summary>
    /// Removes itself so that a later PreLoadRes can register again without a duplicate callback.
    /// The hint UI path matches the one queued in PreLoadRes.
    /// </summary>
    private void OnMainPreLoadComplete(object cea)
    {
        mResLoaded = true;
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_MainSceneLoadComplete", OnMainPreLoadComplete);

        //主城也提前加载提示UI
        if (!MsgHintController.getInstance().Inited)
        {
            UnityEngine.Object hmObj = IResManager.Instance.GetRes("force/ui/msgboxui/hintui", "hintui");
            MsgHintController.getInstance().Init(hmObj);
        }
    }

    /// <summary>
    /// 预加载资源
    /// </summary>
    public void PreLoadRes()
    {
        // mLoading is not cleared on completion, so this guard also blocks a reload after a
        // finished load until UnLoad resets it.
        if (mLoading.Equals(true))
        {
            return;
        }
        mLoading = true;
        // The listener is registered before the request goes out at the end of this method, so the
        // completion event already has a handler.
        IClientEventManager.ClientDispatcher.AddEventListener("Event_MainSceneLoadComplete", OnMainPreLoadComplete);
        mPreLoadList = new List<string>();
        //主场景
        mPreLoadList.Add("force/uinew/maincity/uimaincity");

        //主城也提前加载提示UI
        if (!MsgHintController.getInstance().Inited)
        {
            mPreLoadList.Add("force/ui/msgboxui/hintui");
        }

        //主城背景音乐
        mPreLoadList.Add("force/sound/mainbg");

        //章节选择缩略图
        mPreLoadList.Add("force/uinew/dungeon/chapter/chapter1");
        mPreLoadList.Add("force/uinew/dungeon/chapter/chapter2");
        mPreLoadList.Add("force/uinew/dungeon/chapter/chapter3");
        mPreLoadList.Add("force/uinew/dungeon/chapter/chapter4");
        mPreLoadList.Add("force/uinew/dungeon/chapter/chapter5");
        mPreLoadList.Add("force/uinew/dungeon/chapter/chapter6");
        mPreLoadList.Add("force/uinew/dungeon/chapter/chapter7");
        mPreLoadList.Add("force/uinew/dungeon/schapter/chapter1");

        //主宠物、战宠预加载
        List<NpcObject> heroList = ConfigManager.Instance.HeroConfigClass.GetAllHeroId();
        for (int i = 0; i < heroList.Count; i++)
        {
            HeroData hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(heroList[i].npcId);

            // Several heroes can share a model or sound, and the Contains checks keep each path in
            // the list only once.
            if (!mPreLoadList.Contains(hero.model))
            {
                mPreLoadList.Add(hero.model);
            }
            if (hero.win_sound != string.Empty)
            {
                if (!mPreLoadList.Contains(hero.win_sound))
                {
                    mPreLoadList.Add(hero.win_sound);
                }
            }

            //模型的动作
            string heroAb = ComTool.GetABNameByPath(hero.model);
            List<ClipData> heroClips = ConfigManager.Instance.ClipsConfigClass.GetClips(heroAb);
            for (int j = 0; j < heroClips.Count; j++)
            {
                ClipData clip = heroClips[j];
                string clipIdentity = "force/clips/" + heroAb + "/" + clip.clip_name;
                // Clips with empty names are skipped even though their path was already built.
                if (clip.clip_name != string.Empty)
                {
                    if (!mPreLoadList.Contains(clipIdentity))
                    {
                        mPreLoadList.Add(clipIdentity);
                    }
                }
            }

        }

        //装饰物
        List<DecoData> decoList = ConfigManager.Instance.DecoConfigClass.GetAllDecoData();
        foreach (DecoData deco in decoList)
        {
            if(deco.model != string.Empty)
            {
                if (!mPreLoadList.Contains(deco.model))
                {
                    mPreLoadList.Add(deco.model);
                }
            }
        }

        //宝宝的预加载
        List<NpcObject> babyList = ConfigManager.Instance.HeroConfigClass.GetAllBabyId();
        // Babies queue their model and clips like heroes do, but no win sound.
        for (int i = 0; i < babyList.Count; i++)
        {
            HeroData hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(babyList[i].npcId);

            if (!mPreLoadList.Contains(hero.model))
            {
                mPreLoadList.Add(hero.model);
            }

            //模型的动作
            string heroAb = ComTool.GetABNameByPath(hero.model);
            List<ClipData> heroClips = ConfigManager.Instance.ClipsConfigClass.GetClips(heroAb);
            for (int j = 0; j < heroClips.Count; j++)
            {
                ClipData clip = heroClips[j];
                string clipIdentity = "force/clips/" + heroAb + "/" + clip.clip_name;
                if (clip.clip_name != string.Empty)
                {
                    if (!mPreLoadList.Contains(clipIdentity))
                    {
                        mPreLoadList.Add(clipIdentity);
                    }
                }
            }
        }
        
        //发送预加载资源请求
        IResManager.Instance.AddResTask(mPreLoadList, "Event_MainSceneLoadComplete");
    }

    /// <summary>
    /// 进场初始化
    /// </summary>
    public void Init()
    {
        IHelp.SetSettings();
        
        SceneBGSoundManager.Instance.SetVolume(0.4f);
        MainCityController.getInstance().InitUI();

        UnityEngine.Object bgSoundObj = IResManager.Instance.GetRes("force/sound/mainbg", "mainbg");
        SceneBGSoundManager.Instance.Play(bgSoundObj);

        //首次主城，首次对话
        if (mFirstMain == true)
        {
            mFirstMain = false;
            CSharpRoot.Instance.SendEvent("event_020");
        }
        
        // The notice opens only on the first Init, when the notice config value is 1 and guide
        // condition 15 is not met. OpenSignCallBack runs the sign-in check again when the notice
        // closes.
        if (isFirst == true && GameConfig.GetNoticeOn() == 1 && !UserGuideController.getInstance().CheckGuideConditionContent(15))//关闭时给回调事件
        {
            isFirst = false;
            NoticeController.getInstance().SetOverCallBack(OpenSignCallBack);
            NoticeController.getInstance().InitUI();
        }
        else
        {
            isFirst = false;
        }

        // Both branches set the sign tag to true. The sign-in window opens after 0.2 seconds only
        // when the stored last sign-in differs from today's "Year-Month-Day" string, which has no
        // zero padding, so a single-digit month gives a single digit.
        if (UserGuideController.getInstance().CheckGuideConditionContent(15) || ServiceManager.ServiceScene.GetMainRole().GetSignCount() > 7 || ServiceManager.ServiceScene.GetMainRole().GetSignTag())
        {
            ServiceManager.ServiceScene.GetMainRole().SetSignTag(true);
        }
        else
        {
            ServiceManager.ServiceScene.GetMainRole().SetSignTag(true);
            DateTime now = DateTime.Now;
            string day = now.Year + "-" + now.Month + "-" + now.Day; 

            if (ServiceManager.ServiceScene.GetMainRole().GetLastSigniin() != day)
            {
                CSharpEnumerator.Instance.YieldReturn(0.2f, OpenSigninUi);
            }
        }

        //检索新手引导
        if (!UserGuideController.getInstance().CheckOver())
        {
            UserGuideController.getInstance().StartCheck();
            UserGuideController.getInstance().CheckGuideConditionContent(14);
            UserGuideController.getInstance().CheckGuideConditionContent(9);
        }
    }

    /// <summary>
    /// Runs when the notice window closes and repeats the sign-in decision made in Init.
    /// </summary>
    private void OpenSignCallBack()
    {
        if (UserGuideController.getInstance().CheckGuideConditionContent(15) || ServiceManager.ServiceScene.GetMainRole().GetSignCount() > 7 || ServiceManager.ServiceScene.GetMainRole().GetSignTag())
        {
            ServiceManager.ServiceScene.GetMainRole().SetSignTag(true);
        }
        else
        {
            ServiceManager.ServiceScene.GetMainRole().SetSignTag(true);
            DateTime now = DateTime.Now;
            string day = now.Year + "-" + now.Month + "-" + now.Day;

            if (ServiceManager.ServiceScene.GetMainRole().GetLastSigniin() != day)
            {
                CSharpEnumerator.Instance.YieldReturn(0.2f, OpenSigninUi);
            }
        }
    }

    private void OpenSigninUi()
    {
        SigninController.getInstance().InitUI();
    }

    /// <summary>
    /// Compares only the weekday name saved in PlayerPrefs. It returns true and saves the new name
    /// on the first call on a different weekday, so the same weekday a week later counts as already
    /// shown.
    /// </summary>
    private bool CheckTodayShowed()
    {
        string oldDay = PlayerPrefs.GetString("signdata", string.Empty);
        if (oldDay != DateTime.Now.DayOfWeek.ToString())
        {
            string todayStr = DateTime.Now.DayOfWeek.ToString();
            PlayerPrefs.SetString("signdata", todayStr);
            return true;
        }

       return false;
    }

    /// <summary>
    /// 退场注销
    /// </summary>
    public void UnLoad()
    {
        MainCityController.getInstance().UnLoad();
        IResManager.Instance.UnLoadRes(mPreLoadList);
        
        mPreLoadList.Clear();
        mPreLoadList = null;
        FightSoundManager.Instance.Destroy();
        mResLoaded = false;
        mLoading = false;
    }
}
