/*
 * Answers stat and upgrade questions for one owned item. Static data is fetched from the items
 * config by itemid and cached, while balances and socketed gems come from the main role. Attack
 * and HP apply only to config type 2, subtype 1 for attack and subtype 2 for HP. Each equals the
 * base value plus addlevel times the per-level increment, and the Next variants add one more
 * increment.
 */
using UnityEngine;

public class ItemObject {
	
	public int id;
	public int itemid;
	public int strengthlevel;
	public int addlevel;
	public int itemnum;
	public CProperty netProperty;
	public int equipheroid;
	public int equipitemid;
	private ItemsData itemdata;
	
	public int baseType=-1;
	public ItemObject(){
	}
	
	public virtual void InitType(int type){
		this.baseType=type;
	}
	
	public ItemsData GetItemData(){
		// Reloads whenever itemid no longer matches the cached entry, so changing itemid needs no
		// manual reset.
		if(itemdata==null || this.itemdata.id!=itemid){
			itemdata=ConfigManager.Instance.ItemsConfigClass.GetItemData(itemid);
		}
		return itemdata;
	}
	
	public virtual void Reset(){
		if(this.netProperty!=null){
			this.netProperty.Clear();
			this.netProperty=null;
		}
	}
	
	public bool isCostContent(){
		// Costs come from table 2 at the next add level. Type 1, 2 or 3 picks gold, diamond or
		// baby exp, and any other type leaves the balance at 0. The comparison is strict, so it
		// returns false when the balance equals the cost.
		UpGradeData upCost = ConfigManager.Instance.GameConfigClass.GetUpdateCost(2, addlevel+1);
		
		int cost=0;
		if (upCost.type == 1) {
			cost=ServiceManager.ServiceScene.GetMainRole ().GetGold();
		} else if (upCost.type == 2) {
			cost=ServiceManager.ServiceScene.GetMainRole ().GetDiamond();
		}else if (upCost.type == 3) {
			cost=ServiceManager.ServiceScene.GetMainRole ().GetBabyExp();
		}
		
		return upCost.num < cost;
	}
	
	public bool isLevelMax(){
		return ((EquitmentData)this.GetItemData()).levelmax == addlevel + 1;
	}
	
	
	public bool isStarMax(){
		
		return ((EquitmentData)this.GetItemData()).evolutionId ==-1 || ((EquitmentData)this.GetItemData()).evolutionId ==1 ;
		
	}
	
	public int GetNextAttack(){
		int all = 0;
		all=this.GetEquitAttack();
		if (this.GetItemData().type == 2 && this.GetItemData().subtype == 1) {
			
				all += ((EquitmentData)this.GetItemData()).inc_props[0].PropValue;
			
		}
		return all;
	}
	
	
	public int GetNextHp(){
		int all = 0;
		all=this.GetEquitHp();
		if (this.GetItemData().type == 2 && this.GetItemData().subtype == 2) {
			all += ((EquitmentData)this.GetItemData()).inc_props[0].PropValue;
		}
		return all;
	}
	
	public int GetEquitAttack(){
		int all=0;
		if(this.GetItemData().type == 2 && this.GetItemData().subtype  == 1){
			EquitmentData equit=(EquitmentData)this.GetItemData();
			// Example: base 100, increment 20 and addlevel 3 give 100 + 3*20 = 160.
			all= equit.baseprops[0].PropValue + this.addlevel * equit.inc_props[0].PropValue ;
		}
		
		return all;
	}
	
	public int GetEquitHp(){
		int all=0;
		if(this.GetItemData().type == 2 && this.GetItemData().subtype  == 2){
			EquitmentData equit=(EquitmentData)this.GetItemData();
			all= equit.baseprops[0].PropValue + this.addlevel * equit.inc_props[0].PropValue ;
		}
		
		// Socketed gems of subtype 1, 2 or 3 add their value whatever the item type.
		System.Collections.Generic.List<ItemObject> diamonds=ServiceManager.ServiceScene.GetMainRole().GetDiamondByEquipid(id);
		
		for(int i=0;i<diamonds.Count;i++){
			PropData diamond=((PropData)ConfigManager.Instance.ItemsConfigClass.GetItemData(diamonds[i].itemid));
			
			if(diamond.subtype==1 || diamond.subtype==2 || diamond.subtype==3) {
				all+=diamond.value;
			}
		}
		

		
		return all;
	}
	
	
	
	
	
}
