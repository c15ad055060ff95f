/// <summary>
/// Screen of LotteryController, which nothing opens: it holds only what src/ calls on it.
/// </summary>
public class UILottery : UIBase
{
}
