/*
 * Defines integer codes that select a floating label's effect, and a plain stat holder whose Init
 * overwrites attack, attack factor, defence, max HP and crit while leaving speeds and currentHp
 * untouched.
 */
using UnityEngine;

public class LabelType{
	public const int RoleDamge=1;
	public const int Heal=2;
	public const int Crit=3;
	public const int Sp=4;
	public const int Miss=5;
	public const int EnemyDamge=6;
	public const int Other=1000;
}

public class IBaseObject {
	public int attack;
	public int def;
	public int maxHp;
	public int currentHp;
	public int crit;
	public int attackSpeed=10;
	public int moveSpeed=10;
	
	public float attF = 0.05f;
	
	public IBaseObject ()
	{
	}
	public virtual void Init (int _attack,float _attF,int _def, int _maxHp, int _crit)
	{
		this.attack = _attack;
		this.attF = _attF;
		this.def = _def;
		this.maxHp = _maxHp;
		this.crit = _crit;
	}
	
	public virtual void Destroy(){
	}
}
