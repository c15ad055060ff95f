/*
 * Singleton controller for the charge gift popup (pop effect 1) that also carries a path string
 * and a BabyTry flag. DestroyUI resets the flag to false, so each opening starts without it unless
 * SetBabyTry is called again; the path is left unchanged.
 */
using UnityEngine;

/// <summary>
/// 节能车厢购买器
/// </summary>
public class DragonChargeController : IController
{
    private string path;

    private bool mBabyTry;

    /// <summary>
    /// The public constructor allows a separate instance whose path and flag are not seen through
    /// getInstance.
    /// </summary>
    public DragonChargeController()
    { 
    }

    static DragonChargeController _self = null;
    public static DragonChargeController getInstance()
    {
        if (_self == null)
        {
            _self = new DragonChargeController();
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
        return "force/uinew/chargegift/gift1ui";
    }
    public void InitUI()
    {
        if (GetUIInited)
        {
            return;
        }
        UIDragonCharge tempui = new UIDragonCharge();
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
        mBabyTry = false;
    }

    public bool GetBabyTry()
    {
        return mBabyTry;
    }
    public void SetBabyTry(bool b)
    {
        mBabyTry = b;
    }
}
