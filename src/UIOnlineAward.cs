/// <summary>
/// Screen of OnlineAwardController, which nothing opens: it holds only what src/ calls on it.
/// </summary>
public class UIOnlineAward : UIBase
{
}
