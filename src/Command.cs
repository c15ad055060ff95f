/*
 * Holds the integer command and state codes shared by the controllers and AI agents, which compare
 * RoleController.GetState() against them. The agents also test a raw state 300 that has no
 * constant here.
 */
using UnityEngine;

public class Command
{
    /// <summary>
    /// Sent to clear the current command, for example when an agent stops to attack or idle.
    /// </summary>
    public const int CMD_None = -1;
	
	public const int CMD_Move = 100;
	public const int CMD_StopMove = 101;
	public const int CMD_Stop = 102;

	public const int CMD_Attack = 303;
    public const int CMD_BeAttack = 304;
    public const int CMD_BeAttackBack = 305;
    public const int CMD_BeAttackFly = 306;
    public const int CMD_StandUp = 307;
	public const int CMD_Skill = 400;
	public const int CMD_Warning = 410;
    public const int CMD_Warning1 = 411;
    public const int CMD_Warning2 = 412;
    public const int CMD_Warning3 = 413;
	public const int CMD_Die = 500;
	public const int CMD_Surround = 105;
	public const int CMD_StopSurround = 106;
    public const int CMD_RunAway = 110;
    public const int CMD_StopRunAway = 111;
    public const int CMD_RandomWalk = 112;
}
