/*
 * Controls the dungeon level select view. InitUI creates UICarbon and registers a CarBonMono with
 * SceneScriptManager. The mono's Update calls OnUpdate each frame, which forwards to
 * UICarbon.OnUpdate while the view is up. DestroyUI unregisters and destroys the mono before the
 * base teardown, and CarbonLevelPath holds asset paths for chapter art.
 */
using UnityEngine;

/// <summary>
/// 进入副本关卡控制器
/// </summary>
public class CarbonController : IController
{
    public const string LevelLoadComplete = "LevelLoadComplete";

    private UICarbon uicarbon;


    private CarBonMono mCarBonMono;

    public CarbonController()
    { 
    }

    private static CarbonController _self = null;

    public static CarbonController getInstance()
    {
        if (_self == null)
        {
            _self = new CarbonController();
        }

        return _self;
    }

    public override int GetAnchor()
    {
        return 9;
    }
    public override bool GetPop()
    {
        return true;
    }
    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }
    public override string GetUIPath()
    {
        return "force/ui/gamelevelui/gamelevelsui";
    }
    /// <summary>
    /// Expects InitUI to have run, because mCarBonMono is used without a null check; calling this
    /// first throws NullReferenceException.
    /// </summary>
    public override void DestroyUI()
    {
        uicarbon = null;
        SceneScriptManager.UnReg(mCarBonMono);
        mCarBonMono.OnDestroy();
        mCarBonMono = null;
        base.DestroyUI();
    }

    /// <summary>
    /// 在进入副本选择难度界面时调用
    /// </summary>
    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }
        uicarbon= new UICarbon();
        base.InitUI(uicarbon);
        mCarBonMono = new CarBonMono();
        mCarBonMono.ClassName = "CarBonMono";
        SceneScriptManager.Reg(mCarBonMono);
    }

    public void OnUpdate()
    {
        // Skips the forward while the view is not initialised, so uicarbon is only used while it
        // is set.
        if (!GetUIInited)
        {
            return;
        }
        uicarbon.OnUpdate();
    }
}

/// <summary>
/// Carries no state and only relays each frame's Update to the controller.
/// </summary>
public class CarBonMono : IMonoBase
{
    public CarBonMono()
    {
    }
    public override void Update()
    {
        base.Update();
        CarbonController.getInstance().OnUpdate();
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
//副本路径记录
public class CarbonLevelPath
{
    //冒险朗峰插图模式
    public const string nChapterPath1 = "force/uinew/dungeon/chapter/chapter1";
    public const string nChapterPath2 = "force/uinew/dungeon/chapter/chapter2";
    public const string nChapterPath3 = "force/uinew/dungeon/chapter/chapter3";
    public const string nChapterPath4 = "force/uinew/dungeon/chapter/chapter4";
    public const string nChapterPath5 = "force/uinew/dungeon/chapter/chapter5";
    public const string nChapterPath6 = "force/uinew/dungeon/chapter/chapter6";
    public const string nChapterPath7 = "force/uinew/dungeon/chapter/chapter7";

    //精英朗峰插图模式
    public const string sChapterPath1 = "force/uinew/dungeon/schapter/chapter1";
}
