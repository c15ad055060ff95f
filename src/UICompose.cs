/// <summary>
/// Screen of ComposeController, which nothing opens: it holds only what src/ calls on it.
/// </summary>
public class UICompose : UIBase
{
}
