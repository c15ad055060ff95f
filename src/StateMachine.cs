/// <summary>
/// 各状态AI行为机
/// </summary>
public class StateMachine
{
	/// <summary>
	/// ChangeState treats none as the deliberate empty state: it clears curState without logging an
	/// error.
	/// </summary>
	public const string none = "none";
	public const string idle = "idle";
	public const string surrounding = "surrounding";
	public const string inattack = "inattack";
	public const string leave = "leave";
	public const string findenemy = "findenemy";
    public const string followrole = "followrole";

	
}
