/// <summary>
/// NpcObject.isFight in a fight: 1 the hero now fighting (RoleObject looks for it), 0 a hero that
/// waits outside the team until it is swapped in.
/// </summary>
public enum eHeroStatus
{
    NoInTeam = 0,
    Ready = 1,
}
