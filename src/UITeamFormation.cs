/// <summary>
/// Screen of TeamFormationController, which nothing opens: it holds only what src/ calls on it.
/// </summary>
public class UITeamFormation : UIBase
{
}
