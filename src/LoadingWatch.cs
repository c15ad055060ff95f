/*
 * Scene script for the loading scene. Awake builds the progress bar UI; if the prefab is not
 * cached yet, it fetches it first and builds the UI when the preload event arrives. Update creates
 * the loader that matches the next scene name and pumps it until LoadComplete. It then waits until
 * at least mLoadingTime seconds have passed since Awake, requests an async load of the target
 * scene, destroys the loader and unregisters itself.
 */
using UnityEngine;
using System.Collections.Generic;
public class LoadingWatch : IMonoBase
{
    /// <summary>
    /// Created on the first Update from the next scene name and released once the level load has
    /// been requested.
    /// </summary>
    private ILoadingBase mLoadBase;

    /// <summary>
    /// Seconds since Awake. With mLoadingTime at 3, the next scene starts no sooner than three
    /// seconds after the watch wakes.
    /// </summary>
    private float mLoadingIndex;
    private float mLoadingTime = 3f;

    private string mNextLoadingSceneName = string.Empty;

    private float mCurrentProgress;
    private float mMaxProgress = 1.0f;

    private AsynTexture mTexture;
    private UILabel mTips;

    /// <summary>
    /// True only while the progress bar prefab has to be fetched first. Init reads it and then
    /// resets it.
    /// </summary>
    private bool isfirst = false;

    public LoadingWatch()
        : base()
    {
    }

    public void SetNextLoadingSceneName(string name)
    {
        this.mNextLoadingSceneName = name;
    }

    public override void Awake()
    {
        base.Awake();
        mLoadingIndex = 0f;

        string path = "force/ui/progressbarui/progressbarui";
        string abname = ComTool.GetABNameByPath(path);
        Object obj = IResManager.Instance.GetRes(path,abname);
        // When the prefab is already cached, the UI is built at once. Otherwise Init waits for the
        // preload event.
        if(obj == null)
        {
            isfirst = true;
            Preload();
            return;
        }

        Init();
    }

    private void OnLoadingPreLoadComplete(object cea)
    {
        Init();
        // The listener is removed after the first completion, so Init runs once per preload.
        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_LoadingWatchLoadComplete",OnLoadingPreLoadComplete);
    }

    private void Preload()
    {
        List<string> paths = new List<string>();
        paths.Add("force/ui/progressbarui/progressbarui");
        IClientEventManager.ClientDispatcher.AddEventListener("Event_LoadingWatchLoadComplete", OnLoadingPreLoadComplete);
        // The same event name is passed to the resource task and registered as the listener, which
        // is how completion reaches OnLoadingPreLoadComplete.
        IResManager.Instance.AddResTask(paths, "Event_LoadingWatchLoadComplete");
    }

    private void Init()
    {
        // Requires an object named "UI Root" in the scene, because the bar is parented under it.
        Transform parent = GameObjectTool.Find("UI Root").GetComponent<Transform>();

        string path = "force/ui/progressbarui/progressbarui";
        string abname = ComTool.GetABNameByPath(path);
        Object obj = IResManager.Instance.GetRes(path,abname);

        GameObject go = GameObjectTool.Instantiate(obj);
        go.name = "progressbarui";

        go.transform.parent = parent;
        go.transform.localPosition = Vector3.one;
        go.transform.localScale = Vector3.one;

        if(!isfirst)
        {
            mTexture = go.transform.FindChild("content/CC/Panel/Texture").GetComponent<AsynTexture>();
        
            // Integer Random.Range excludes the upper bound, so this picks one of Loading1 to
            // Loading4.
            int extIndex = Random.Range(1,5);

            mTexture.SetData("force/icons/loading/Loading" + extIndex,Vector3.zero);

        }else 
        {
            // On a load where the prefab had to be fetched, the notice object is shown and no
            // background texture is set.
            GameObject goo = go.transform.FindChild("content/CC/LoadingNotice").gameObject;
            goo.SetActive(true);
        }



        mTips = go.transform.FindChild("content/CB/Label").GetComponent<UILabel>();
        mTips.text = TextItemManager.getInstance().GetRandomTips();


        isfirst = false;
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
        mLoadingIndex += Time.deltaTime;
        // The loader is chosen here rather than in Awake, so it uses the name set by
        // SetNextLoadingSceneName after registration. A name containing "Fight" is checked first,
        // so it takes precedence over the exact matches.
        if (null == mLoadBase)
        {
            if (mNextLoadingSceneName.Contains("Fight"))
            {
                mLoadBase = new LoadingFight();
                mLoadBase.Init();
            }
            else if (mNextLoadingSceneName == "Main")
            {
                mLoadBase = new LoadingMain();
                mLoadBase.Init();
            }
            else if (mNextLoadingSceneName == "Login")
            {
                mLoadBase = new LoadingLogin();
                mLoadBase.Init();
            }
        }
        if (mLoadBase.LoadComplete)
        {
            // Example: if the loader completes at 1.2 s, the switch waits until mLoadingIndex
            // reaches 3 s. If it completes at 4 s, the switch happens on the following frame.
            if (mLoadingIndex >= mLoadingTime)
            {
                if (mNextLoadingSceneName.Contains("Fight"))
                {
                    Application.LoadLevelAsync(mNextLoadingSceneName);
                }
                else if (mNextLoadingSceneName == "Main")
                {
                    Application.LoadLevelAsync("Main");
                }
                else if (mNextLoadingSceneName == "Login")
                {
                    Application.LoadLevelAsync("Login");
                }
                mLoadBase.Destroy();
                mLoadBase = null;
                // The loader is destroyed, and the watch unregisters itself right after the async
                // load is requested.
                SceneScriptManager.UnReg(this);
            }
        }
        else
        {
            mLoadBase.OnUpdate();
        }
    }

    public void SetProgress(float progress)
    {
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
