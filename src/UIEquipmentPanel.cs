/// <summary>
/// Screen of EquipmentPanelController, which nothing opens: it holds only what src/ calls on it.
/// </summary>
public class UIEquipmentPanel : UIBase
{
}
