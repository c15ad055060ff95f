/// <summary>
/// Screen of EquipmentInfoController, which nothing opens: it holds only what src/ calls on it.
/// </summary>
public class UIEquipmentinfo : UIBase
{
}
