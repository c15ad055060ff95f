/// <summary>
/// Screen of PartnerDetailController, which nothing opens: it holds only what src/ calls on it.
/// </summary>
public class UIPartnerDetail : UIBase
{
}
