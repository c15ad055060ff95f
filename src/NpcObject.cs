/*
 * Derives combat numbers for one owned hero. Hero config is fetched by npcId and cached. Attack
 * and HP come from the main role's GetHeroAttack and GetHeroHp with a level argument of 0, level+1
 * or levelmax, and LHelp.GetHeroPower turns each attack/HP pair into fight power. Crit and defence
 * each add a hero max-level bonus and a weapon max-level bonus, chosen by type code 1 or 2.
 */
using UnityEngine;

public class NpcObject {
	
	public int id;
	public int npcId;
	public int level;
	public int isFight;//0  1
	public int isFormation;//0  1
	public int isBaby;
	public bool isLock;
	public int index;
	public int decoid;
	public bool hangup;
	private HeroData herodata;
	
	public NpcObject(){
	}
	
	public HeroData GetHeroData(){
		if(herodata==null || this.herodata.id!=npcId){
			herodata=ConfigManager.Instance.HeroConfigClass.GetHeroData(npcId);
		}
		
		return herodata;
	}
	
	
	public int GetNpcNextFightPower(){
		int attack=GetNpcNextAttack();
		int hp=GetNpcNextHp();
		return LHelp.GetHeroPower(attack,hp);
	}
	
	public int GetNpcFightPower(){
		int attack=GetNpcAttack();
		int hp=GetNpcHp();
		return LHelp.GetHeroPower(attack,hp);
	}
	
	public int GetNpcFightPowerMax(){
		int attack=GetNpcAttackMax();
		int hp=GetNpcHpMax();
		return LHelp.GetHeroPower(attack,hp);
	}
	
	
	public bool isLevelMax(){
		return this.level>=GetHeroData().levelmax;
	}
	
	public bool isCostContent(){
		// Unlike ItemObject, this looks up table 1 at the current level rather than level+1; the
		// balance types and the strict comparison match ItemObject.
		UpGradeData upCost = ConfigManager.Instance.GameConfigClass.GetUpdateCost(1, level);
		int cost=0;
		
		if (upCost.type == 1) {
			cost=ServiceManager.ServiceScene.GetMainRole().GetGold() ;
		} else if (upCost.type == 2) {
			cost=ServiceManager.ServiceScene.GetMainRole().GetDiamond();
		}else if (upCost.type == 3) {
			cost=ServiceManager.ServiceScene.GetMainRole().GetBabyExp();
		}
		
		return upCost.num < cost;
	}
	
	
	public bool isStarMax(){
		PosRoleData posdata=ConfigManager.Instance.HeroConfigClass.GetPosDataByIndex(this.index);
		
		// Max star means npcId equals the highest hero id of the position config for index.
		return this.npcId == posdata.GetMaxHeroId();
		
	}
	
	
	public int GetNpcCirt(){
		int all=GetHeroData().crit + AddMaxBuff(1) + AddEquipBuff(1);
		return all;
	}
	
	public int GetNpcDef(){
		// Defence starts from the config's hurtmiss value.
		int all=GetHeroData().hurtmiss + AddMaxBuff(2) + AddEquipBuff(2);
		return all;
	}
	
	
	
	private int AddEquipBuff(int type){
		int a=0;
		// The weapon is found by the hero's weaponid and this object's id. Its bonus applies from
		// addlevel levelmax-1 onward, the level ItemObject.isLevelMax treats as maxed (levelmax 10
		// needs addlevel 9), and only when maxeffecttype equals type.
		ItemObject weaon=ServiceManager.ServiceScene.GetMainRole().GetWeaonById(GetHeroData().weaponid,id);
		EquitmentData equit=ConfigManager.Instance.ItemsConfigClass.GetEquitmentData(weaon.itemid);
		if(weaon.addlevel>=equit.levelmax-1){
			int maxEffectType=equit.maxeffecttype;
			int maxEffectNum=equit.maxeffectnum;
			
			if(maxEffectType==type){
				a=maxEffectNum; 
			}
		}
		
		return a;
	}
	
	private int AddMaxBuff(int type){
		
		HeroData data=GetHeroData();
		int effectValue=0;
		// Example: with levelmax 60, level 60 and maxbufftype 1, maxbuffnum goes to crit and
		// defence gets 0.
		if(level>=data.levelmax){
			int s_type=data.maxbufftype;
			int num=data.maxbuffnum;
			if(s_type==type){
				effectValue=num;
			}
		}
		return effectValue;
	}
	
	
	
	public int GetNpcAttackMax(){
		
		return ServiceManager.ServiceScene.GetMainRole().GetHeroAttack(this,GetHeroData().levelmax);
	}
	
	public int GetNpcHpMax(){
		
		return ServiceManager.ServiceScene.GetMainRole().GetHeroHp(this,GetHeroData().levelmax);
	}
	
	public int GetNpcAttack(){
		int attack=ServiceManager.ServiceScene.GetMainRole().GetHeroAttack(this,0);
		
		return attack;
	}
	
	
	public int GetNpcNextAttack(){
		int next_attack=ServiceManager.ServiceScene.GetMainRole().GetHeroAttack(this,this.level+1);
		return next_attack;
	}
	
	
	public int GetNpcNextHp(){
		int next_hp=ServiceManager.ServiceScene.GetMainRole().GetHeroHp(this,this.level+1);
		
		return next_hp;
	}
	
	
	
	
	
	public int GetNpcHp(){
		
		int hp=ServiceManager.ServiceScene.GetMainRole().GetHeroHp(this,0);
		return hp;
	}
	
	
	
	

}
