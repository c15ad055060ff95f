/*
 * Lazy singleton controller for the centered equipment detail pop-up. It carries an integer type,
 * one of the DetailType codes, that the window reads through GetType. Its pop effect depends on
 * whether the user guide has finished.
 */
using UnityEngine;

/// <summary>
/// 装备详细功能界面控制器
/// </summary>
public class EquitmentDetailController : IController
{
    private int type;
    private EquitmentDetailController() { }

    private static EquitmentDetailController _self = null;

    public static EquitmentDetailController getInstance()
    {
        if (_self == null)
        {
            _self = new EquitmentDetailController();
        }
        return _self;
    }

    /// <summary>
    /// 取界面锚点
    /// </summary>
    /// <returns></returns>
    public override int GetAnchor()
    {
        return (int)UIWindow.UIAnchorStyle.CENTER;
    }

    /// <summary>
    /// 是否弹出模式
    /// </summary>
    /// <returns></returns>
    public override bool GetPop()
    {
        return true;
    }

    public override int GetPopEffect()
    {
        // While the user guide is still running, the window opens with effect 0; once CheckOver
        // reports true, it uses effect 1.
        if (!UserGuideController.getInstance().CheckOver())
        {
            return 0;
        }
        return 1;
    }
    /// <summary>
    /// 弹出模式偏移量
    /// </summary>
    /// <returns></returns>
    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }

    /// <summary>
    /// 界面路径
    /// </summary>
    /// <returns></returns>
    public override string GetUIPath()
    {
        return "force/ui/detailui/equipmentdetailui";
    }

    public void InitUi()
    {
        if (GetUIInited)
        {
            return;
        }

        UIEquitmentDetail window = new UIEquitmentDetail();

        base.InitUI(window);
    }



    public override void DestroyUI()
    {
        base.DestroyUI();
    }

    public void SetType(int _type) {
        // Kept across DestroyUI, so the last type set stays in place for the next opening unless
        // SetType is called again.
        type = _type;
    }

    /// <summary>
    /// Hides object.GetType: a call through an EquitmentDetailController-typed reference returns
    /// this int, which is 0 before any SetType.
    /// </summary>
    public int GetType() {
        return type;
    }
}

/// <summary>
/// Integer codes 1 to 7 meant to be passed to SetType.
/// </summary>
public class DetailType {
    public const int Type_1 = 1;
    public const int Type_2 = 2;
    public const int Type_3 = 3;
    public const int Type_4 = 4;
    public const int Type_5 = 5;
    public const int Type_6 = 6;
    public const int Type_7 = 7;
}
