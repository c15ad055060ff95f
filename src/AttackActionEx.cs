/*
 * Defines integer attack-style constants and a plain data holder for an attacker's settings, which
 * AIAgent.Init stores and GetAttackData returns.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttackMode
{
	public const int None = 0;	
	public const int Normal = 1;
    public const int OnlySkill = 2;
    public const int OnlyAttack = 3;
    public const int HitAndRun = 4;
}

public class AttackDate
{
	public int AttackMode;
	public string AttakerName;
	public float AttackeSpeed;
	public float CoolDown;
	public List<int> mAttackSkills;
    public float AttackRange;
}
