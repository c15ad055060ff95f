/*
 * Singleton popup controller for the car skill screen that also carries a path string and one
 * callback. The callback set with SetCallBack is run by Call and dropped in DestroyUI, so it lasts
 * for a single opening of the view. The path is kept.
 */
using UnityEngine;

/// <summary>
/// 车厢节能设置器
/// </summary>
public class CarSkillController : IController
{
    private string path;

    private VoidDelegate mCallBack;

    /// <summary>
    /// The public constructor allows instances besides the getInstance singleton, and state set on
    /// one is not seen by the other.
    /// </summary>
    public CarSkillController()
    { 
    }

    static CarSkillController _self = null;
    public static CarSkillController getInstance()
    {
        if (_self == null)
        {
            _self = new CarSkillController();
        }

        return _self;
    }

    public override int GetAnchor()
    {
        return 4;
    }
    public override bool GetPop()
    {
        return true;
    }
    public override int GetPopEffect()
    {
        return 1;
    }
    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }
    public override string GetUIPath()
    {
        return "force/ui/chargeui/carskillui";
    }
    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }
        UICarSkill tempui = new UICarSkill();
        base.InitUI(tempui);
    }
    public void SetPath(string path)
    {
        this.path = path;
    }

    public string GetPath()
    {
        return path;
    }
    public override void DestroyUI()
    {
        base.DestroyUI();
        mCallBack = null;
    }

    /// <summary>
    /// 设置回调方法
    /// </summary>
    /// <param name="callback"></param>
    public void SetCallBack(VoidDelegate callback)
    {
        mCallBack = callback;
    }

    /// <summary>
    /// 调用回调方法
    /// </summary>
    public void Call()
    {
        // Call does nothing when no callback is set, including after DestroyUI.
        if (mCallBack != null)
        {          
            mCallBack();
        }
    }
}
