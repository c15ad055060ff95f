/*
 * Lazy singleton controller for the centered fight equipment pop-up. It keeps its window so that
 * ShowNextEquipMent can ask it to display the next equipment info.
 */
using UnityEngine;

public class FightEquipController : IController {

    public FightEquipController() { }

    private static FightEquipController _self = null;

    public static FightEquipController getInstance() {
        if (_self == null) {
            _self = new FightEquipController();
        }
        return _self;
    }


    /// <summary>
    /// 取界面锚点
    /// </summary>
    /// <returns></returns>
    public override int GetAnchor() {
        return (int)UIWindow.UIAnchorStyle.CENTER;

    }

    /// <summary>
    /// 是否弹出模式
    /// </summary>
    /// <returns></returns>
    public override bool GetPop() {
        return true;
    }
    
    /// <summary>
    /// 弹出模式偏移量
    /// </summary>
    /// <returns></returns>
    public override Vector3 GetOffset() {
        return Vector3.zero;
    }

    /// <summary>
    /// 界面路径
    /// </summary>
    /// <returns></returns>
    public override string GetUIPath() {
        return "force/ui/fightherosui/fightequipment";
    }

    UIFightEquip ui;
    public override void DestroyUI() {
        // Cleared on destroy so the reference does not outlive the window it belongs to.
        ui = null;
        base.DestroyUI();
    }

    public void InitUI() {
        if (GetUIInited) {
            return;
        }

        ui = new UIFightEquip();

        base.InitUI(ui);
    }

    public void ShowNextEquipMent() {
        // Needs InitUI to have run since the last DestroyUI; otherwise ui is null and this call
        // throws.
        ui.ShowEquipInfo();
    }
}
