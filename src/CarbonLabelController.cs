/*
 * Singleton controller that opens the label dungeon view and starts its fight. GetFightStart
 * copies the main role's car skill count into FightManager, sets label fight information 1, loads
 * the map of label mission 1 from config and then uses up one of the role's label counts.
 */
using UnityEngine;

/// <summary>
/// 进入副本关卡控制器
/// </summary>
public class CarbonLabelController : IController
{
    public const string Event_GetLabPoint = "Event_GetLabPoint";

    public const string Event_GetLabCount = "Event_GetLabCount";

    public CarbonLabelController()
    { 
    }

    private static CarbonLabelController _self = null;

    public static CarbonLabelController getInstance()
    {
        if (_self == null)
        {
            _self = new CarbonLabelController();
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
        return "force/uinew/dungeon/gamelabelui";
    }
    public override void DestroyUI()
    {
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
        UICarbonLabel tempui = new UICarbonLabel();
        base.InitUI(tempui);
    }

    public void GetFightStart()
    {
        FightManager.GetInstance().SetCarSkillNum(ServiceManager.ServiceScene.GetMainRole().GetCarSkill());
        FightManager.GetInstance().SetLabelFightInfotmation(1);
        // The mission id is fixed at 1, so every start loads the same map.
        LabelMissionData model = ConfigManager.Instance.MissionLabelConfigClass.GetData(1);
        SwitchLevel.LoadLevel(model.map);
        ServiceManager.ServiceScene.GetMainRole().UseLabCount();
    }
}
