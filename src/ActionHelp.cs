/// <summary>
/// Helpers shared by the role actions.
/// </summary>
public class ActionHelp
{
    /// <summary>
    /// Ease for an attack move or a knockback by its table move type: 1 slows to a stop, 2 speeds
    /// up, 3 does both; 0 and any other type move evenly.
    /// </summary>
    public static iTween.EaseType GetCommonTween(int movetype)
    {
        switch (movetype)
        {
        case 1:
            return iTween.EaseType.easeOutQuad;
        case 2:
            return iTween.EaseType.easeInQuad;
        case 3:
            return iTween.EaseType.easeInOutQuad;
        default:
            return iTween.EaseType.linear;
        }
    }
}
