/*
 * Boots the game and bridges Unity to the LSharpDLL.LSharpInterface script layer. Awake reads
 * channel, region, version and number type from DXIGame, builds the remote Config.xml URL and
 * queues a web fetch. Whichever of SetXMLInfo, WebGetFail or CheckOnline first finds mWebInited
 * false sets it and starts StartCheck. StartCheck applies the pay channel and calls
 * CheckUpdate(false), which asks IResManager to prepare assets; its callbacks reach
 * LSharpInterface.Init and AssetsLoadComplete. Afterwards, Unity's Update and LateUpdate, network
 * link flags, server messages, pay results and Umeng analytics calls are all forwarded through
 * this one DontDestroyOnLoad instance.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections;
using System.IO;
using CLRSharp;
using LitJson;
using System.Collections.Generic;

public class CSharpRoot : MonoBehaviour
{
    /// <summary>
    /// Set by InitLSharpEnv from env.GetType("LSharpDLL.LSharpInterface").
    /// </summary>
    ICLRType wantType;
    /// <summary>
    /// env and context are created only by InitLSharpEnv, so RegTypes must run after it or env is
    /// still null.
    /// </summary>
    CLRSharp_Environment env;
    ThreadContext context;
    /// <summary>
    /// Assigned in Awake; if several instances wake, the last one wins.
    /// </summary>
    public static CSharpRoot Instance;

    /// <summary>
    /// Becomes true at the end of InitLSharpEnv even when OnInit threw, because that exception is
    /// caught and logged.
    /// </summary>
    public bool LSharpEnvInited = false;
    /// <summary>
    /// One-shot guard so the startup check begins once, whether the config arrives, the fetch
    /// fails, or the 2 s CheckOnline timeout fires first; PaySetXMLInfo does not check it.
    /// </summary>
    bool mWebInited = false;
    public ResourcesUpdater mUpdater;
    //----------------CallBack Interface-------------------
    IMethod method; // for OnInit
    IMethod methodAssetsLoadComplete; // for AssetsLoadComplete
    IMethod methodUpdate; // for update
    IMethod methodFixedUpdate; // for FixedUpdate
    IMethod methodLateUpdate; // for LateUpdate
    IMethod methodRecieveS2C; // for recieve s2c message
    IMethod methodLinkResult; // for link net result
    IMethod methodFunctionType; // 接口函数
    IMethod methodQuit; // quit
    IMethod methodAllLoaded; // all loaded
    IMethod methodPayCallBack; // pay callback
    IMethod methodExchangeCallBack; // exchange callback
    IMethod methodNetErrorCallBack; // neterror callback

    //----------------CallBack Interface-------------------
    UILabel mUpdateLabel;
    int mClosingIndex;
    bool mClosing = false;

    //----------------网络状态----------------
    public bool LinkSuccessTag = false;
    /// <summary>
    /// Both flags are raised by SetLinkState and consumed in Update, which clears each before
    /// calling OnLinkResult; if both are set in one frame, success (1) is delivered before failure
    /// (0).
    /// </summary>
    public bool LinkFailedTag = false;

    /// <summary>
    /// Appended to URL_SERVER_RES in MoveResFinished to form the resource server URL.
    /// </summary>
    private string URL_ANDROID = "Android";
    private string URL_SERVER_XML = "/unforce/UnforceAndroidXML.xml";
    /// <summary>
    /// Empty until SetXMLInfo copies GameConfig.GetAssetUrl() into it.
    /// </summary>
    private string URL_SERVER_RES = string.Empty;

    private string URL_PATH = "http://data.cdn.example/cdn/DragonFighter/Dancebaby/";
    /// <summary>
    /// Built in Awake from URL_PATH and the four values below; used by WebGet, PayWebGet and
    /// GetServerConfig.
    /// </summary>
    private string URL_SERVER_CONFIG = string.Empty;

    /// <summary>
    /// These defaults are overwritten in Awake by the SDK and Application.version before any URL is
    /// built.
    /// </summary>
    private string CHANNEL_NAME = "DXIGame";
    private string REGION_NAME = "00";
    private string VERSION_NAME = "4.3";
    private string NUM_TYPE = "3";

    private NetReceiver m_Receiver = null;

    /// <summary>
    /// Closes the local version DB before the SDK exit call.
    /// </summary>
    private void OnApplicationQuit()
    {
        DBVersionManager.CloseLocalDB();
        DXIGame.Exit();
    }

    public void SdkExit()
    {
        DXIGame.Exit();
    }

    public string GetChannelName()
    {
        return CHANNEL_NAME;
    }

    public string GetNumType()
    {
        return NUM_TYPE;
    }

    // Use this for initialization
    void Awake()
    {
        Instance = this;

        // Caps rendering at 45 frames per second.
        Application.targetFrameRate = 45;

        IAPPropID.Init();

        CHANNEL_NAME = DXIGame.GetChannelId();
        REGION_NAME = DXIGame.GetRegionID();
        VERSION_NAME = Application.version;
        NUM_TYPE = DXIGame.GetNumType();
        string type = "DXIGame";
        // Only the exact channel id "DXIGame" keeps the "DXIGame" folder; every other channel
        // reads the "NoDXIGame" config.
        if (CHANNEL_NAME != "DXIGame")
        {
            type = "NoDXIGame";
        }
        // Example with the defaults: version "4.3", region "00", number type "3" and channel
        // "DXIGame" give URL_PATH + "4.3/00/3/DXIGame/Config.xml".
        URL_SERVER_CONFIG = URL_PATH + VERSION_NAME + "/" + REGION_NAME + "/" + NUM_TYPE + "/" + type + "/" + "Config.xml";
        Debug.Log(URL_SERVER_CONFIG);

        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", CHANNEL_NAME);
        Umeng.Analytics.SetLogEnabled(false);

        // Keeps this object, and so Instance and all callbacks, alive across scene loads.
        UnityEngine.Object.DontDestroyOnLoad(gameObject);

        // Must come after URL_SERVER_CONFIG is built, since the message copies it.
        WebGet();
    }

    /// <summary>
    /// Timeout path: after 2 s without a web result it starts the check with whatever GameConfig
    /// already holds.
    /// </summary>
    IEnumerator CheckOnline()
    {
        yield return new WaitForSeconds(2f);

        if (!mWebInited)
        {
            Debug.LogError("CheckOnline");
            mWebInited = true;
            StartCoroutine(StartCheck());
        }
    }

    /// <summary>
    /// Calls CheckUpdate(false) after 0.3 s, skipping the pay channel setup and the mWebInited
    /// guard that StartCheck's callers use.
    /// </summary>
    IEnumerator DontCheckUpdate()
    {
        yield return new WaitForSeconds(0.3f);

        CheckUpdate(false);
    }

    /// <summary>
    /// Hands the config request to the web thread through CThreadManager instead of fetching it
    /// here.
    /// </summary>
    void WebGet()
    {
        WebGetMsg msg = new WebGetMsg();
        msg.absolutePath = URL_SERVER_CONFIG;
        msg.SetUrl(URL_SERVER_CONFIG);
        CThreadManager.GetInstance().PushMsg(enumThreadID.enumThread_Web, msg);
    }

    /// <summary>
    /// Failure path of the web fetch; ignored once startup has begun, otherwise starts the check
    /// without remote settings.
    /// </summary>
    public void WebGetFail()
    {
        Debug.LogError("WebGetFail");

        if (mWebInited)
            return;

        mWebInited = true;

        StartCoroutine(StartCheck());
    }

    /// <summary>
    /// Same URL as WebGet but a PayWebGetMsg, whose parsed XML is expected in PaySetXMLInfo to
    /// refresh only the pay channel.
    /// </summary>
    public void PayWebGet()
    {
        PayWebGetMsg msg = new PayWebGetMsg();
        msg.absolutePath = URL_SERVER_CONFIG;
        msg.SetUrl(URL_SERVER_CONFIG);
        CThreadManager.GetInstance().PushMsg(enumThreadID.enumThread_Web, msg);
    }

    /// <summary>
    /// Not guarded by mWebInited, so it can run at any time; it reads only root/PayChannel and
    /// applies it to the SDK at once through SetPayChannel.
    /// </summary>
    public void PaySetXMLInfo(XmlDocument xml)
    {
        Debug.LogError("PaySetXMLInfo");

        GameConfig.SetWebGet(true);

        XmlNode node = null;

        node = xml.SelectSingleNode("root/PayChannel");
        // SelectSingleNode returns null when the node is absent, so a config without PayChannel
        // throws here.
        GameConfig.SetPayChannel(int.Parse(node.Attributes.GetNamedItem("id").Value));
        SetPayChannel();
    }

    /// <summary>
    /// Copies every setting from the config XML into GameConfig, then starts the startup check; a
    /// second delivery is ignored.
    /// </summary>
    public void SetXMLInfo(XmlDocument xml)
    {
        Debug.LogError("SetXMLInfo:" + mWebInited);

        if (mWebInited)
            return;

        // Set before parsing, so a later delivery is ignored even if this parse throws partway and
        // leaves earlier GameConfig values set.
        mWebInited = true;

        GameConfig.SetWebGet(true);

        XmlNode node = null;
        Debug.LogError(node);
        // Nodes without a null check must exist with an integer id attribute; otherwise int.Parse
        // or the null node throws and StartCheck below is not reached.
        node = xml.SelectSingleNode("root/Notice");
        GameConfig.SetNoticeOn(int.Parse(node.Attributes.GetNamedItem("id").Value));
        GameConfig.SetNoticeTitle(node.Attributes.GetNamedItem("title").Value);
        GameConfig.SetNoticeContent(node.Attributes.GetNamedItem("content").Value);
        GameConfig.SetNoticeCopyRight(node.Attributes.GetNamedItem("copyright").Value);

        node = xml.SelectSingleNode("root/White");
        GameConfig.SetWhite(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/PayChannel");
        GameConfig.SetPayChannel(int.Parse(node.Attributes.GetNamedItem("id").Value));

        // Ads, BuyHeroShow, SetVersion and SetExitChannel are optional: when absent, GameConfig
        // keeps its existing value.
        node = xml.SelectSingleNode("root/Ads");
        if (node != null)
            GameConfig.SetShowAds(int.Parse(node.Attributes.GetNamedItem("id").Value));


        node = xml.SelectSingleNode("root/HeroUpdateCharge");
        GameConfig.SetHeroUpdateCharge(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/BabyUpdateCharge");
        GameConfig.SetBabyUpdateCharge(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/EquipUpdateCharge");
        GameConfig.SetEquipUpdateCharge(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/HeroFirstUpdateMax");
        GameConfig.SetHeroFirstUpdateMax(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/EquipFirstUpdateMax");
        GameConfig.SetEquipFirstUpdateMax(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/BabyFirstUpdateMax");
        GameConfig.SetBabyFirstUpdateMax(int.Parse(node.Attributes.GetNamedItem("id").Value));


        node = xml.SelectSingleNode("root/HeroFightUpdateMax");
        GameConfig.SetHeroFightUpdateMax(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/HeroFightStar");
        GameConfig.SetHeroFightStar(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/SkillHeroFirstUpdateMax");
        GameConfig.SetSkillHeroFirstUpdateMax(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/FirstSignVip");
        GameConfig.SetFirstSignVip(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/FightBabyTry");
        GameConfig.SetFightBabyTry(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/NewPlayerChargeMain");
        GameConfig.SetNewPlayerChargeMain(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/NewPlayerChargeSettle");
        GameConfig.SetNewPlayerChargeSettle(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/NewPlayerChargeMission");
        GameConfig.SetNewPlayerChargeMission(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/DragonChargeMain");
        GameConfig.SetDragonChargeMain(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/DragonChargeSettle");
        GameConfig.SetDragonChargeSettle(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/DragonChargeMission");
        GameConfig.SetDragonChargeMission(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/FourDragonChargeMain");
        GameConfig.SetFourDragonChargeMain(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/FourDragonChargeSettle");
        GameConfig.SetFourDragonChargeSettle(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/FourDragonChargeMission");
        GameConfig.SetFourDragonChargeMission(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/CarSkillChargeMain");
        GameConfig.SetCarSkillChargeMain(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/CarSkillChargeSettle");
        GameConfig.SetCarSkillChargeSettle(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/CarSkillChargeMission");
        GameConfig.SetCarSkillChargeMission(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/QianDiChargeMain");
        GameConfig.SetQianDiChargeMain(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/QianDiChargeSettle");
        GameConfig.SetQianDiChargeSettle(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/QianDiChargeMission");
        GameConfig.SetQianDiChargeMission(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/VipChargeMain");
        GameConfig.SetVipChargeMain(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/VipChargeSettle");
        GameConfig.SetVipChargeSettle(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/VipChargeMission");
        GameConfig.SetVipChargeMission(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/CoinOrDiamond");
        GameConfig.SetCoinOrDiamond(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/BuyHeroShow");
        if (node != null)
            GameConfig.SetBuyHeroShow(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/SetVersion");
        if (node != null)
            GameConfig.SetGreenVersion(int.Parse(node.Attributes.GetNamedItem("id").Value));

        node = xml.SelectSingleNode("root/SetExitChannel");
        if (node != null)
            GameConfig.SetExitChannel(int.Parse(node.Attributes.GetNamedItem("id").Value));

        // Read only after all settings are applied, because the asset URL comes from GameConfig.
        URL_SERVER_RES = GameConfig.GetAssetUrl();
        Debug.LogError("SetXMLInfo:end");

        StartCoroutine(StartCheck());
    }

    /// <summary>
    /// Only channel values 0 to 3 reach the SDK, as their decimal string; any other value, such as
    /// 5, makes no SDK call and leaves its channel unchanged.
    /// </summary>
    void SetPayChannel()
    {
        int channel = GameConfig.GetPayChannel();

        if (channel == 0)
        {
            DXIGame.SetPayChannel("0");
        }
        else if (channel == 1)
        {
            DXIGame.SetPayChannel("1");
        }
        else if (channel == 2)
        {
            DXIGame.SetPayChannel("2");
        }
        else if (channel == 3)
        {
            DXIGame.SetPayChannel("3");
        }
    }

    /// <summary>
    /// Fetches the config with Unity's WWW instead of the web thread. A network error or malformed
    /// XML still starts StartCheck, so startup continues with local defaults.
    /// </summary>
    IEnumerator GetServerConfig()
    {
        Debug.Log("GetServerConfig");

        WWW w = new WWW(ComTool.FormatTickUrl(URL_SERVER_CONFIG));

        yield return w;

        if (w.error == null)
        {
            string content = w.text;

            XmlDocument xml = new XmlDocument();
            try
            {
                xml.LoadXml(content);
                SetXMLInfo(xml);
            }
            catch (Exception e)
            {
                Debug.LogError("xml format error:" + e.ToString());

                StartCoroutine(StartCheck());
            }

            // Dispose is reached only when the request itself succeeded.
            w.Dispose();
        }
        else
        {
            Debug.LogError("Config www net error:" + w.error);

            StartCoroutine(StartCheck());
        }
    }

    /// <summary>
    /// Builds the script environment from the DLL bytes. Because isfromFile is forced true, the
    /// bytes are loaded as a runtime assembly and added to the environment's search list; pdbBytes
    /// is read only by the LoadModule branch.
    /// </summary>
    void InitLSharpEnv(byte[] dllBytes, byte[] pdbBytes)
    {
        Debug.LogError("InitLSharpEnv...");

        env = new CLRSharp_Environment(new Logger());
        MemoryStream fs = new MemoryStream(dllBytes);

        
        bool isfromFile = false;
        isfromFile = true;
        if (isfromFile)
        {
            byte[] b = fs.ToArray();
            System.Reflection.Assembly asb = System.Reflection.Assembly.Load(b);
            env.AddSerachAssembly(asb);
        }
        else
        {
            MemoryStream ms = new MemoryStream(pdbBytes);

            env.LoadModule(fs, ms, new Mono.Cecil.Pdb.PdbReaderProvider());
        }

        Debug.LogError("LoadModule LSharpDll.dll done.");

        context = new ThreadContext(env);
        Debug.LogError("Create ThreadContext for L#.");
        //-------------------------------------
        //Load L# Code

        wantType = env.GetType("LSharpDLL.LSharpInterface");
        Debug.LogError("GetType:" + wantType.Name);

        // Init failures are logged and swallowed so the flag below is still set.
        try
        {
            OnInit();
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }

        LSharpEnvInited = true;
    }

    /// <summary>
    /// Always passes false, so this path prepares local assets and never starts a download.
    /// </summary>
    IEnumerator StartCheck()
    {
        Debug.LogError("StartCheck");

        SetPayChannel();

        yield return new WaitForSeconds(0.5f);

        CheckUpdate(false);
    }

    void MovingRes()
    {
    }

    /// <summary>
    /// Points the updater at URL_SERVER_RES + "Android", wires its events, then starts the check.
    /// Each call adds the handlers again, so a second call would fire them twice.
    /// </summary>
    void MoveResFinished()
    {
        DebugTool.Log("MoveResFinished");

        mUpdater.SetResServerUrl(URL_SERVER_RES + URL_ANDROID);

        mUpdater.CheckUpdateEvent += CheckUpdate;
        mUpdater.OnUpdatingEvent += Updating;

        mUpdater.CheckUpdater();
    }

    /// <summary>
    /// false leads to IResManager.Prepare with the prepare and load callbacks; true starts the
    /// download, whose progress is reported through Updating.
    /// </summary>
    void CheckUpdate(bool isNeedUpdate)
    {
        Debug.LogError("CheckUpdate:" + Time.realtimeSinceStartup);

        DebugTool.Log("isNeedUpdate:" + isNeedUpdate);

        if (!isNeedUpdate)
        {
            IResManager.Instance.Prepare(OnAssetsPrepareComplete, OnAssetsLoadComplete);
        }
        else
        {
            Debug.Log("Size:" + mUpdater.UpdateTotalSize + " Num:" + mUpdater.UpdateTotalNumber);
            mUpdater.StartUpdate();
        }
    }

    /// <summary>
    /// Looks up "UI Root/Label" once and caches it. Progress reads, for example, "Size:512
    /// TotalSize:2048Number 3 TotalNum10".
    /// </summary>
    void Updating()
    {
        if (mUpdateLabel == null)
            mUpdateLabel = GameObject.Find("UI Root/Label").GetComponent<UILabel>();

        mUpdateLabel.text = "Size:" + mUpdater.UpdatedSize
                            + " TotalSize:" + mUpdater.UpdateTotalSize
                            + "Number " + mUpdater.UpdatedNumber
                            + " TotalNum" + mUpdater.UpdateTotalNumber;
    }

    /// <summary>
    /// OnInit leads through InitInterface to LSharpInterface.Init.
    /// </summary>
    void OnInit()
    {
        InitInterface();
    }

    void InitInterface()
    {
        LSharpDLL.LSharpInterface.Init();
    }

    /// <summary>
    /// Forwards the frame tick to the script layer, exits through the SDK on Escape (the Android
    /// back key), and delivers queued link results inside Update.
    /// </summary>
    void Update()
    {
        LSharpDLL.LSharpInterface.Update();

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            DXIGame.Exit();
        }

        if (LinkSuccessTag)
        {
            LinkSuccessTag = false;
            OnLinkResult(1);
        }

        if (LinkFailedTag)
        {
            LinkFailedTag = false;
            OnLinkResult(0);
        }
    }

    void FixedUpdate()
    {
    }

    void LateUpdate()
    {
        LSharpDLL.LSharpInterface.LateUpdate();
    }

    /// <summary>
    /// LSharpInterface.Init is also called here, after asset preparation, not only from OnInit.
    /// </summary>
    void OnAssetsPrepareComplete()
    {
        LSharpDLL.LSharpInterface.Init();
    }

    void OnAssetsLoadComplete(string callBackEvent)
    {
        LSharpDLL.LSharpInterface.AssetsLoadComplete(callBackEvent);
    }

    void OnLinkResult(int result)
    {
        LSharpDLL.LSharpInterface.OnLinkResult(result);
    }

    public void ReceiveS2C(byte[] buff, int startIndex, int len)
    {
        LSharpDLL.LSharpInterface.ReceiveS2C(buff, startIndex, len);
    }

    public void FunctionType(int type, string param)
    {
        LSharpDLL.LSharpInterface.FunctionType(type, param);
    }

    /// <summary>
    /// Resolves these generic instantiations through env ahead of use and registers delegate
    /// binders; requires InitLSharpEnv to have created env.
    /// </summary>
    public void RegTypes()
    {
        env.GetType(typeof(List<int>));
        env.GetType(typeof(List<string>));
        env.GetType(typeof(List<Vector2>));
        env.GetType(typeof(List<Vector3>));
        env.GetType(typeof(List<GameObject>));
        env.GetType(typeof(List<object>));
        env.GetType(typeof(BetterList<byte>));
        env.GetType(typeof(Action<object>));
        env.GetType(typeof(List<Action<object>>));
        env.GetType(typeof(Dictionary<string, List<Action<object>>>));
        env.GetType(typeof(Dictionary<string, string>));
        env.GetType(typeof(Dictionary<string, object>));
        env.GetType(typeof(Dictionary<int, object>));
        env.GetType(typeof(Dictionary<string, GameObject>));

        //clrval_binder 是iclrtype到c#类型的转换，如环境类型参数，回传结果，或delegate的固有参数，这些绑定在大多数情况下不需要额外编码
        //只有在非返回参数部分参数的结果导出时需要提供binder。如VoidDelegate(GameObject go) 回调方法，你需要把goiclrtype转换为真实的gameobject对象

        Delegate_Binder.RegBind(typeof(UIEventListener.VoidDelegate), new Delegate_BindTool<GameObject> { });
        // Each binder's type arguments follow the delegate's parameter list: StringObjDelegate
        // gets string and object, VoidDelegate none.
        Delegate_Binder.RegBind(typeof(GameObjectDelegate), new Delegate_BindTool<GameObject> { });
        Delegate_Binder.RegBind(typeof(VoidDelegate), new Delegate_BindTool { });
        Delegate_Binder.RegBind(typeof(StringDelegate), new Delegate_BindTool<string> { });
        Delegate_Binder.RegBind(typeof(ObjectDelegate), new Delegate_BindTool<object> { });
        Delegate_Binder.RegBind(typeof(StringObjDelegate), new Delegate_BindTool<string, object> { });
        Delegate_Binder.RegBind(typeof(Action<object>), new Delegate_BindTool<object> { });
    }

    /// <summary>
    /// 1 means success and any other value failure; only a flag is set, and the script callback
    /// happens on the next Update.
    /// </summary>
    public void SetLinkState(int result)
    {
        if (result == 1)
        {
            LinkSuccessTag = true;
        }
        else
        {
            LinkFailedTag = true;
        }
    }

    /// <summary>
    /// Handles at most one packet per call, from the front of the list. It is removed before
    /// parsing, so a throwing parse does not leave it to be retried, and only sbd.len bytes are
    /// passed on.
    /// </summary>
    void DoNetBuffer()
    {
        List<SocketBuffData> data = CSharpInterface.mCNetLink.GetBuffers();

        if (data == null)
        {
            return;
        }

        if (data.Count > 0)
        {
            SocketBuffData sbd = data[0];

            byte[] buff = sbd.buffer;

            data.RemoveAt(0);

            // 处理数据包
            m_Receiver.OnGetStream(buff, 0, sbd.len);
        }
    }


    public void ProfileSignIn(string userid)
    {
        Umeng.GA.ProfileSignIn(userid);
    }

    public void ProfileSignOff()
    {
        Umeng.GA.ProfileSignOff();
    }

    public void SetUserLevel(int maxLevel)
    {
        Umeng.GA.SetUserLevel(maxLevel);
    }

    public void StartLevel(string level)
    {
        Umeng.GA.StartLevel(level);
    }

    public void FinishLevel(string level)
    {
        Umeng.GA.FinishLevel(level);
    }

    public void FailLevel(string level)
    {
        Umeng.GA.FailLevel(level);
    }

    public void UseItem(string item, int amount, double price)
    {
        //消耗道具
        Umeng.GA.Use(item, amount, price);
    }

    public void BuyItem(string item, int amount, double price)
    {
        //通过现金购买道具
        Umeng.GA.Buy(item, amount, price);
    }

    public void BonusCoin(double coin)
    {
        Umeng.GA.Bonus(coin, Umeng.GA.BonusSource.Wanjiazengsong);
    }

    /// <summary>
    /// Recorded as the "diamond" item with the given amount and a unit price of 10.
    /// </summary>
    public void BonusDiamond(int diamond)
    {
        Umeng.GA.Bonus("diamond", diamond, 10d, Umeng.GA.BonusSource.Wanjiazengsong);
    }

    /// <summary>
    /// Resets timeScale to 1 and notifies the script layer for every result. An id of "-1" takes
    /// the cancel branch and unpauses the game; any other id is mapped to a key whose cost entry
    /// supplies the sale price for Umeng and FA.Instance.Order.
    /// </summary>
    public void PayCallBack(string id, string uipath)
    {
        Time.timeScale = 1f;

        LSharpDLL.LSharpInterface.PlayCallBack(id, uipath);

        if (id != "-1")
        {
            string key = IAPPropID.GetKey(id);

            GiftCostData gc = ConfigManager.Instance.CostConfigClass.GetData(key);

            Umeng.GA.Pay(gc.sale, Umeng.GA.PaySource.DianXin, key, 1, 1);

            FA.Instance.Order(key, (float)gc.sale);
        }
        else
        {
            Debug.LogError("取消购买");
            IHelp.SetGamePause(false);
        }
    }

    /// <summary>
    /// Maps the key back to an id and notifies the script layer only, with no analytics and no
    /// unpause.
    /// </summary>
    public void EditorPayCallBack(string key, string uipath)
    {
        Debug.LogError("EditorPayCallBack:" + key);

        Time.timeScale = 1f;

        string id = IAPPropID.GetId(key);
        LSharpDLL.LSharpInterface.PlayCallBack(id, uipath);
    }

    public void SendEvent(string eventId)
    {
        Umeng.Analytics.Event(eventId);
    }

    public void ExchangeCallBack(string id)
    {
        LSharpDLL.LSharpInterface.ExchangeCallBack(id);
    }

    public void NetErrorCallBack()
    {
        LSharpDLL.LSharpInterface.NetErrorCallBack();
    }

    /// <summary>
    /// Passed to CLRSharp_Environment in InitLSharpEnv so the script runtime's log, error and
    /// warning messages reach the Unity console at the matching level.
    /// </summary>
    public class Logger : ICLRSharp_Logger
    {
        #region ICLRSharp_Logger Members

        public void Log(string str)
        {
            Debug.Log(str);
        }

        public void Log_Error(string str)
        {
            Debug.LogError(str);
        }

        public void Log_Warning(string str)
        {
            Debug.LogWarning(str);
        }

        #endregion
    }
}
