/*
 * Loads the login scene's assets through a lazily created single instance. PreLoadRes subscribes
 * to a completion event, then hands two resource paths to IResManager together with that event's
 * name. When the event fires, OnLoginPreLoadComplete sets the flag that ResLoaded reports and
 * unsubscribes. Init then sets up the login UI and plays the preloaded background sound, and
 * UnLoad releases the same path list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LoginSceneManager  
{
    bool mResLoaded = false;
    public LoginSceneManager() { }
    private static LoginSceneManager _self = null;
    public static LoginSceneManager GetInstance()
    {
        if (_self != null)
        {
            return _self;
        }
        _self = new LoginSceneManager();
        return _self;
    }

    public bool ResLoaded()
    {
        return mResLoaded;
    }

    void OnLoginPreLoadComplete(System.Object cea)
    {
        mResLoaded = true;

        // The handler unsubscribes itself, so each PreLoadRes call produces at most one completion
        // callback.
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_LoginSceneLoadComplete", OnLoginPreLoadComplete);
    }
    List<string> mPreLoadList;
    public void PreLoadRes()
    {
        IClientEventManager.ClientDispatcher.AddEventListener("Event_LoginSceneLoadComplete", OnLoginPreLoadComplete);

        mPreLoadList = new List<string>();
        mPreLoadList.Add("force/ui/loginui/loginui");
        mPreLoadList.Add("force/sound/loginbg");
        IResManager.Instance.AddResTask(mPreLoadList, "Event_LoginSceneLoadComplete");
    }

    public void Init()
    {
        LoginController.getInstance().InitUI();
        IHelp.SetSettings();

        SceneBGSoundManager.Instance.SetVolume(0.5f);

        UnityEngine.Object gobj = IResManager.Instance.GetRes("force/sound/loginbg", "loginbg");
        SceneBGSoundManager.Instance.Play(gobj);
        
    }

    public void UnLoad()
    {
        // Must follow PreLoadRes, because it releases the list built there; the list is null
        // afterwards.
        IResManager.Instance.UnLoadRes(mPreLoadList);
        mPreLoadList.Clear();
        mPreLoadList = null;
    }

}
