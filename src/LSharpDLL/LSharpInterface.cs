/*
 * Static entry points that start the client's subsystems and relay frame ticks, network data and
 * callbacks into them. Init brings up settings, scene scripts, networking, services, client
 * events, UI and configuration tables, in that order, and then sets mInit. From then on, Update,
 * FixedUpdate and LateUpdate forward to scene scripts, the user database and the network service.
 * Server bytes are deserialized and dispatched as messages. Connection, payment, exchange, quit
 * and asset-loading results become client events or on-screen hints. FunctionType reacts to a
 * scene change by setting up the loading watch or initializing the matching scene manager.
 */
using System;

namespace LSharpDLL
{
    public static class LSharpInterface
    {
        private static bool mInit = false;
        public static void Init()
        {
            DebugTool.LogWithTime("LSharpInterface->Start Init");
            IHelp.SetSettings();

            SceneScriptManager.Init();
            INetService.Init();
            ServiceManager.Init();
            IClientEventManager.Init();
            UIManager.Init();
            //Data
            //|- 策划表格
            ConfigManager.Instance.Init();

            // mInit is set only after every step has returned, so if any step throws, the update
            // methods stay inactive.
            mInit = true;
            DebugTool.LogWithTime("LSharpInterface->End Init");
        }

        public static void AllLoaded()
        {
            SwitchLevel.LoadLevel("Login");
        }

        public static bool IsNetValid()
        {
            return CSharpInterface.IsValid();
        }
      
        public static void ReceiveS2C(byte[] buff, int startIndex, int len)
        {
            DebugTool.Log("LSharpReceiveS2C:" + len);
            // The message is built from len bytes starting at startIndex. A null result is dropped
            // after the length log.
            INetMsgBaseS2C netMsgBaseS2C = INetMsgBaseS2C.DeserialFromServer(buff, startIndex, len);
            if (netMsgBaseS2C != null)
            {
                DebugTool.Log("DispatchMessage:" + netMsgBaseS2C.GetS2CMsgID());
                INetService.Service.DispatchMessage(netMsgBaseS2C);
            }
        }

        public static void OnLinkResult(int result)
        {
            // Only 0 counts as a failure; any other value counts as success.
            if (result == 0)
            {
                DebugTool.Log("connect server failure...");
                IClientEventManager.ClientDispatcher.DispatchEvent("Event_NetConnectFail", null);
            }
            else
            {
                DebugTool.Log("connect server success...");
                IClientEventManager.ClientDispatcher.DispatchEvent("Event_NetConnectSuccess", null);
            }
        }

        public static void Update()
        {
            if (!mInit) return;
            SceneScriptManager.OnUpdate();
            DBUserInfoManager.Update();
        }

        public static void FixedUpdate()
        {
            if (!mInit) return;
            SceneScriptManager.OnFixedUpdate();
        }

        public static void PlayCallBack(string id,string uipath)
        {
            // No event is raised until IClientEventManager has a dispatcher.
            if (IClientEventManager.ClientDispatcher != null)
            {
                PayCallBackEventArgs tempArgs = new PayCallBackEventArgs();
                tempArgs.id = id;
                tempArgs.uipath = uipath;
                IClientEventManager.ClientDispatcher.DispatchEvent("Event_PayCallBack", tempArgs);
            }
        }

        public static void ExchangeCallBack(string id)
        {
            if (IClientEventManager.ClientDispatcher != null)
            {
                if (id == "-1")//兑换码错误
                {
                    string showstr = TextItemManager.getInstance().GetText("exchange_error");
                    MsgHintController.getInstance().Hint(showstr);
                    return;
                }
                ChargeData cd = null;
                // Only these two ids map to charge entries. Any other id leaves cd null, so
                // nothing is granted and no hint is shown.
                if (id == "10006")
                    cd = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1056);
                else if(id == "dl10002")
                    cd = ConfigManager.Instance.ChargeConfigClass.GetChargeData(2002);
                if (cd != null)
                {
                    string itemsStr = cd.items;//道具字符串
                    // items holds entries of the form type,id,count separated by ';'. For example,
                    // "1,0,50;3,7,2" grants 50 diamonds and 2 of item 7 and builds "<diamond
                    // text>*50 <item name>*2 ". A type other than 1, 2 or 3 is skipped. An entry
                    // with fewer than three fields or with non-numeric text throws.
                    var items = itemsStr.Split(';');
                    var adjunct = string.Empty;
                    for (var i = 0; i < items.Length; i++)
                    {
                        var typeid = int.Parse(items[i].Split(',')[0]);//类型ID
                        var itemid = int.Parse(items[i].Split(',')[1]);//直接类型为道具时，表示道具ID
                        var itemNum = int.Parse(items[i].Split(',')[2]);//道具数量
                        if (typeid == 1)//钻石
                        {
                            ServiceManager.ServiceScene.GetMainRole().AddDiamond(itemNum);
                            adjunct += TextItemManager.getInstance().GetText("diamond") + "*" + itemNum + " ";
                        }
                        if (typeid == 2)//金币
                        {
                            ServiceManager.ServiceScene.GetMainRole().AddGold(itemNum);
                            adjunct += TextItemManager.getInstance().GetText("gold") + "*" + itemNum + " ";
                        }
                        if (typeid == 3)//道具
                        {
                            ServiceManager.AddItem(itemid, itemNum);
                            // The item must exist in the items config, because its name is read
                            // without a null check.
                            ItemsData tdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(itemid);
                            adjunct += tdata.name + "*" + itemNum + " ";
                        }
                    }
                    string m				= TextItemManager.getInstance().GetText("lottery_hint_get_hint");
                    // The localized template receives the accumulated reward text as its first
                    // format argument.
                    string mshowcoinstr		= string.Format(m, adjunct);
                    MsgHintController.getInstance().Hint(mshowcoinstr);
                }
            }
        }

        public static void NetErrorCallBack()
        {
            string showstr = TextItemManager.getInstance().GetText("net_error");
            MsgHintController.getInstance().Hint(showstr);
        }

        public static void Quit()
        {
            // The local database is closed and the profile signed off before the quit event is
            // raised.
            DBUserInfoManager.CloseLocalDB();
            CSharpRoot.Instance.ProfileSignOff();
            if (IClientEventManager.ClientDispatcher != null)
            {
                IClientEventManager.ClientDispatcher.DispatchEvent("Event_QuitGame", null);
            }
        }

        public static void LateUpdate()
        {
            if (!mInit) return;
            // Only the network service is pumped here, and not before Init has completed.
            INetService.Service.OnUpdate();
        }

        public static void AssetsLoadComplete(string callBackEvent)
        {
            // Raises the event named by the caller, with no arguments.
            IClientEventManager.ClientDispatcher.DispatchEvent(callBackEvent, null);
        }

        public static void FunctionType(int type, string param)
        {
            switch (type)
            {
                // Type 0 records param as the current scene name. UI containers and the hint root
                // are set up for that scene before any scene-specific work.
                case 0:
                    SwitchLevel.SetCurrentSceneName(param);
                    SceneScriptManager.SetLoadingState(false);
                    UIManager.SetContainer();
                    MsgHintController.getInstance().SetRoot(IHelp.GetUICamera().transform.parent);
                    if (param == "Loading")
                    {
                        // In the Loading scene, a new LoadingWatch is registered under its class
                        // name, which is how the loaders find it later. The next scene name is
                        // passed on only if it contains "Fight" or is exactly "Main" or "Login".
                        string nextSceneName = SwitchLevel.GetNextSceneName();
                        LoadingWatch loadingWatch = new LoadingWatch();
                        loadingWatch.ClassName = "LoadingWatch";
                        SceneScriptManager.Reg(loadingWatch);
                        if (nextSceneName.Contains("Fight"))
                        {
                            loadingWatch.SetNextLoadingSceneName(nextSceneName);
                        }
                        else if (nextSceneName == "Main")
                        {
                            loadingWatch.SetNextLoadingSceneName("Main");
                        }
                        else if (nextSceneName == "Login")
                        {
                            loadingWatch.SetNextLoadingSceneName("Login");
                        }
                    }
                    else
                    {
                        // Any other scene removes the watch first and then initializes the scene
                        // manager that matches the name.
                        SceneScriptManager.UnReg("LoadingWatch");
                        if (param.Contains("Fight"))
                        {
                            if (FightManager.GetInstance().GetFightMode() is FightLabMode)
                            {
                                FightManager.GetInstance().Init();
                            }
                            else if (FightManager.GetInstance().GetFightMode() is FightLevelMode)
                            {
                                // Guide conditions 2, 3 and 4 are tested in that order, and the
                                // first that holds picks the first, second or third guided fight
                                // setup. If none holds, the normal Init runs. Fight modes other
                                // than FightLabMode and FightLevelMode get no initialization here.
                                if (UserGuideController.getInstance().CheckGuideConditionContent(2))
                                {
                                    FightManager.GetInstance().FirstFightInit();
                                }
                                else if (UserGuideController.getInstance().CheckGuideConditionContent(3))
                                {
                                    FightManager.GetInstance().SecondFightInit();
                                }
                                else if (UserGuideController.getInstance().CheckGuideConditionContent(4))
                                {
                                    FightManager.GetInstance().ThridFightInit();
                                }
                                else
                                {
                                    FightManager.GetInstance().Init();
                                }
                            }
                        }
                        else if (param == "Main")
                        {
                            MainSceneManager.GetInstance().Init();
                        }
                        else if (param == "Login")
                        {
                            LoginSceneManager.GetInstance().Init();
                        }
                    }
                    break;
                // Type 1 and any other value are ignored.
                case 1:
                    break;
            }

        }

        public static void MsgSceneLoaded()
        {
            DebugTool.Log("Send sceneloaded ready...");
            CMsgSceneLoaded sceneLoaded = new CMsgSceneLoaded();
            INetService.Service.SendMsgStruct(sceneLoaded);
        }
    }
}
