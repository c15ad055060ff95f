/// <summary>
/// Screen of LotterPreViewController, which nothing opens: it holds only what src/ calls on it.
/// </summary>
public class UILotterPreView : UIBase
{
}
