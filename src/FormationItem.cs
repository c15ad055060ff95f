/// <summary>
/// A slot of the team formation: its position and what stands on it (an NpcObject, or null).
/// </summary>
public class FormationItem
{
	public int Position;
	public object data;
}
