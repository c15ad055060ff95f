/// <summary>
/// NpcObject.isFormation: 0 not placed, 1 the hero in the main formation slot, 4 the baby in its
/// slot (the saved rows and RoleObject use these numbers).
/// </summary>
public enum eHeroPos
{
    Main = 1,
}
