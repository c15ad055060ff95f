/*
 * Lazy singleton controller for the centered pop-up equipment info window. It configures the
 * window through the IController overrides, builds it once in InitUI, and carries the equipment
 * item and tab the window should show, plus an untyped extra data slot.
 */
using UnityEngine; 
using ProtoBuf; 
 
/// <summary>
/// 装备信息控制器类
/// </summary>
public class EquipmentInfoController : IController
{
    EquipmentbackData mEquipmentdata;
    /// <summary>
    /// Seeds an empty record so that, before SetEquipment runs, getEquipmentdata returns tab 0 with
    /// null itemdata rather than null.
    /// </summary>
    private EquipmentInfoController()
    {
        mEquipmentdata = new EquipmentbackData();
    }

    private static EquipmentInfoController _self = null;

    public static EquipmentInfoController getInstance()
    {
        if (_self == null)
        {
            _self = new EquipmentInfoController();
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
    /// 弹出模式效果
    /// </summary>
    public override int GetPopEffect()
    {
        return 0;
    }

    /// <summary>
    /// 弹出模式效果偏移量
    /// </summary>
    /// <returns></returns>
    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }

    /// <summary>
    /// 获取UI路径
    /// </summary>
    /// <returns></returns>
    public override string GetUIPath()
    {
        return "force/ui/growupui/equipgrowupui";
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    public void InitUI()
    {
        // Returns early when the window is already built, so repeated calls don't create a second
        // UIEquipmentinfo.
        if (GetUIInited)
        {
            return;
        }

        UIEquipmentinfo window = new UIEquipmentinfo();

        base.InitUI(window);
    }
    
    /// <summary>
    /// 销毁UI
    /// </summary>
    public override void DestroyUI()
    {
        base.DestroyUI();
    }

    public void SetEquipment(ItemObject itemdata,int tab)
    {
        // Builds a new record on each call instead of mutating the old one, so a reference taken
        // earlier from getEquipmentdata keeps the previous item and tab.
        EquipmentbackData vo = new EquipmentbackData();
        vo.tab = tab;
        vo.itemdata = itemdata;
        mEquipmentdata = vo;
    }

    public EquipmentbackData getEquipmentdata()
    {
        return mEquipmentdata;
    }

    /// <summary>
    /// Opaque payload passed through unchanged; readers must know its runtime type to cast it back.
    /// </summary>
    private object mData;

    public void SetData(object data)
    {
        mData = data;
    }

    public object GetData()
    {
        return mData;
    }
}

public class EquipmentbackData
{
    public int tab = 0;
    public ItemObject itemdata = null;

}
