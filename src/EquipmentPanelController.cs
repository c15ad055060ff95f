/*
 * Lazy singleton controller for the centered pop-up equipment panel. SetEquipmentData records
 * which hero and which integer mode the panel works on, and the panel reads them back through
 * GetEquipmentData.
 */
using UnityEngine;

/// <summary>
/// 装备界面控制器类
/// </summary>
public class EquipmentPanelController : IController
{
    private EquipPanelData mData;
    /// <summary>
    /// The constructor is public, so an instance made with new keeps its own data, separate from
    /// the one getInstance returns.
    /// </summary>
    public EquipmentPanelController () { }

    private static EquipmentPanelController _self = null;

    public static EquipmentPanelController getInstance()
    {
        if (_self == null) {
             _self = new EquipmentPanelController();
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

    /// <summary>
    /// 弹出模式偏移量
    /// </summary>
    /// <returns></returns>
    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }

    /// <summary>
    /// 获取界面路径
    /// </summary>
    /// <returns></returns>
    public override string GetUIPath()
    {
        return "force/ui/growupui/equipmentpanel";
    }

    public override int GetPopEffect() {
        return 0;
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
    }

    public void InitUI()
    {
        if (GetUIInited)
        { 
            return;
        }
        UIEquipmentPanel window = new UIEquipmentPanel();

        base.InitUI(window);
    }

    public void SetEquipmentData(int type, NpcObject data) {
        // The record is created on first use and then reused. GetEquipmentData returns null until
        // the first call, and each later call overwrites the same object that earlier readers
        // still hold.
        if (mData == null) {
            mData = new EquipPanelData();
        }
        mData.mType = type;
        mData.mEquipHero = data;
    }

    public EquipPanelData GetEquipmentData() {
        return mData;
    }
}

public class EquipPanelData {
    public NpcObject mEquipHero;
    public int mType;
    public EquipPanelData() { }
}
