/// <summary>
/// Screen of ChooseGemController, which nothing opens: it holds only what src/ calls on it.
/// </summary>
public class UIChoosegem : UIBase
{
}
