/*
 * Parses the hero configuration XML into lookup tables and builds the player's hero and baby NPC
 * objects for each position on demand. Data supplies the XML text, or in debug resource mode loads
 * it from Resources, and Config then parses it once. GetHeroData and GetBabysData call Config
 * themselves, while the position and NPC methods assume it has already run. Config reads the hero
 * rows first and groups those with an evolution suit into PosRoleData entries keyed by suit; the
 * rolepos section then adds costs to those entries and maps slot indexes to suits, and the babypos
 * section fills PosBabyData by index. The NPC getters look up the main role's owned NPCs and add
 * locked level-1 placeholders for any that are missing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;
using System.Xml;


public class HeroConfigVO: BaseConfigVO {

	public string XmlName = "hero_conf";
	
	/// <summary>
	/// Raw XML text that Config parses; it stays null until Data is set.
	/// </summary>
	private string mData;

    /// <summary>
    /// Every hero row keyed by its id; a duplicate id makes Add throw during Config.
    /// </summary>
    private Dictionary<int, HeroData> mLocalDic;
	/// <summary>
	/// Maps a role slot index to an evolution suit id, which is the key into mLocalDic3; if an
	/// index repeats, the last rolepos row wins.
	/// </summary>
	private Dictionary<int, int> mLocalDic2;
    /// <summary>
    /// Maps an evolution suit id to slot data listing each evolution stage's hero id; SetHeroInPos
    /// builds the entries and the rolepos rows add costs to them.
    /// </summary>
    private Dictionary<int, PosRoleData> mLocalDic3;
    /// <summary>
    /// Baby slot data keyed by the babypos index; if an index repeats, the last row wins.
    /// </summary>
    private Dictionary<int, PosBabyData> mLocalDic4;
	
	private string mDebugPath = "force/config/hero_conf";

	public string Data {
		set {
			// When IResManager.ResDebug is on, the assigned value is ignored and the text is
			// loaded from Resources at mDebugPath, so a TextAsset must exist there.
			if (IResManager.ResDebug) {
				
				TextAsset asset = Resources.Load(mDebugPath,typeof(TextAsset)) as TextAsset ;
				mData = asset.text;
				
			} else {
				mData = value;
			}
		}
	}

    /// <summary>
    /// Builds all four tables in one pass over the XML. LocalConfiged is set only at the very end,
    /// so if any row fails to parse the flag stays false and the next call starts again with fresh
    /// dictionaries.
    /// </summary>
    public override void Config() {
        if (!LocalConfiged) {
            mLocalDic = new Dictionary<int, HeroData>();
			mLocalDic2 = new Dictionary<int, int>();
            mLocalDic3 = new Dictionary<int, PosRoleData>();
            mLocalDic4 = new Dictionary<int, PosBabyData>();
            XmlDocument xml = new XmlDocument();
			xml.LoadXml(mData);

            // Each hero row must carry every attribute read below with .Value. A missing one makes
            // GetNamedItem return null and the read throws. Only Weaponid, WinSound, MainSound,
            // remote_speed, add_mp, add_mp_per, h, s and v are optional.
            XmlNodeList nodelist = xml.SelectNodes("config/field/field");
			foreach (XmlNode node in nodelist) {
				int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
				string name = node.Attributes.GetNamedItem("name").Value;
				string desc = node.Attributes.GetNamedItem("desc").Value;
				int quality = int.Parse (node.Attributes.GetNamedItem("QuityLevel").Value);
				int attack_num = int.Parse(node.Attributes.GetNamedItem ("Attack").Value);
				int attack_num_add = int.Parse(node.Attributes.GetNamedItem ("AttackInc").Value);
				int hp = int.Parse (node.Attributes.GetNamedItem ("MaxHp").Value);
				int hp_add = int.Parse(node.Attributes.GetNamedItem ("MaxHpInc").Value);
                int crit = int.Parse(node.Attributes.GetNamedItem("Crit").Value);
                int natural = int.Parse(node.Attributes.GetNamedItem("natural").Value);
				string icon = node.Attributes.GetNamedItem ("Icon").Value;
				string model = node.Attributes.GetNamedItem("Model").Value;
				string shopicon = node.Attributes.GetNamedItem ("shopicon").Value;
                string skills = node.Attributes.GetNamedItem("SkillId").Value;
                int isbaby = int.Parse(node.Attributes.GetNamedItem("isBaby").Value);
                int hurtmiss = int.Parse(node.Attributes.GetNamedItem("HurtMiss").Value);
                int sale = int.Parse(node.Attributes.GetNamedItem("sale").Value);
                string attacksound1 = node.Attributes.GetNamedItem("AttackSound1").Value;
                string attacksound2 = node.Attributes.GetNamedItem("AttackSound2").Value;
                string attacksound3 = node.Attributes.GetNamedItem("AttackSound3").Value;
                string beattacksound = node.Attributes.GetNamedItem("BeAttackSound").Value;
				int levelmax = int.Parse (node.Attributes.GetNamedItem ("level_max").Value);
				int detaiId = int.Parse( node.Attributes.GetNamedItem ("detail_id").Value);
				// Percentages are parsed with the invariant culture so a dot is the decimal mark
				// whatever the device locale; attackpef 150 becomes 1.5.
				float attack_pef = float.Parse (node.Attributes.GetNamedItem ("attackpef").Value, CultureInfo.InvariantCulture) / 100.0f; 
				float def_pef = float.Parse (node.Attributes.GetNamedItem ("defendpef").Value, CultureInfo.InvariantCulture) / 100.0f;
				string evolution = node.Attributes.GetNamedItem ("evolution2").Value;
                int weaponId = 0; 
                if (node.Attributes.GetNamedItem("Weaponid") != null) {
                    weaponId = int.Parse(node.Attributes.GetNamedItem("Weaponid").Value);
                }
				string win_sound = string.Empty; //扩展的声音数据 胜利
				if(node.Attributes.GetNamedItem("WinSound") != null) {
					win_sound = node.Attributes.GetNamedItem("WinSound").Value;
				}
				string main_sound = string.Empty; //扩展的声音数据 登场
				if(node.Attributes.GetNamedItem("MainSound") != null) {
					main_sound = node.Attributes.GetNamedItem("MainSound").Value;
				}
                int evoId = 0;
                int evoIndex = 0;
                // evolution2 holds suit-stage, so 3-2 gives suit 3 and stage 2. An empty value or
                // -1 leaves both at 0, and the hero joins no position.
                if (evolution != string.Empty && evolution != "-1") {
                    string[] sets = evolution.Split('-');
                    evoId = int.Parse(sets[0]);
                    evoIndex = int.Parse(sets[1]);
                }
				float remote_speed = 0.0f;
				if(node.Attributes.GetNamedItem("remote_speed") != null) {
					remote_speed = float.Parse(node.Attributes.GetNamedItem("remote_speed").Value, CultureInfo.InvariantCulture) / 100.0f;
				}
				
				// The add_mp attribute is read into add_hp and later stored in heroData.add_mp.
				// When the attribute is absent the value is 8, not the HeroData field default of
				// 30. add_mp_per is a percentage, so 50 gives 0.5, with a default of 1.
				float add_hp = 8.0f;
				float add_mp = 1.0f;
				if(node.Attributes.GetNamedItem("add_mp") != null) {
					add_hp = float.Parse(node.Attributes.GetNamedItem("add_mp").Value, CultureInfo.InvariantCulture);
				}
				if(node.Attributes.GetNamedItem("add_mp_per") != null) {
					add_mp = float.Parse(node.Attributes.GetNamedItem("add_mp_per").Value, CultureInfo.InvariantCulture) * 1.0f / 100.0f;
				}
                // add and max-buff use type-amount, so 5-20 gives type 5 and amount 20. The
                // literal 0 means no buff and leaves both at 0.
                string addbuff = node.Attributes.GetNamedItem("add").Value;
                int add = 0;
                int addnum = 0;
                if (addbuff != "0") {
                    string[] sets = addbuff.Split('-');
                    add = int.Parse(sets[0]);
                    addnum = int.Parse(sets[1]);
                }
                string maxbuff = node.Attributes.GetNamedItem("max-buff").Value;
                int max = 0;
                int maxnum = 0;
                if (maxbuff != "0") {
                    string[] sets = maxbuff.Split('-');
                    max = int.Parse(sets[0]);
                    maxnum = int.Parse(sets[1]);
                }

				// This replaces any value parsed from remote_speed above, so every hero ends up
				// storing 0.24.
				remote_speed = 0.24f; //修改英雄子弹速度
                HeroData heroData = new HeroData();
				heroData.id = id;
				heroData.name = name;
				heroData.desc = desc;
                heroData.natural = natural;
				heroData.quality = quality;
				heroData.attack = attack_num;
				heroData.attack_inc = attack_num_add;
				heroData.hp = hp;
				heroData.hp_inc = hp_add;
                heroData.crit = crit;
				heroData.icon = icon;
                heroData.modelicon = shopicon;
				heroData.model = model;
				heroData.shopicon = shopicon;
                // SkillId must hold at least two ids separated by '|', such as 101|102, and only
                // the first two are kept.
                string[] sets1 = skills.Split('|');
                heroData.skillId1 = int.Parse(sets1[0]);
				heroData.skillId2 = int.Parse(sets1[1]);
                heroData.isbaby = isbaby;
                heroData.hurtmiss = hurtmiss;
				heroData.attacksound1 = attacksound1;
				heroData.attacksound2 = attacksound2;
				heroData.attacksound3 = attacksound3;
				heroData.beattacksound = beattacksound;
				heroData.sale = sale;
				heroData.levelmax = levelmax;
				heroData.detail_id = detaiId;
				heroData.attack_pef = attack_pef;
				heroData.defend_pef = def_pef;
				heroData.remote_speed = remote_speed;
				
				heroData.add_mp = add_hp;
				heroData.add_mp_per = add_mp;
                heroData.evolutionsuit = evoId;
                heroData.evolutionindex = evoIndex;
                heroData.bufftype = add;
                heroData.buffnum = addnum;
                heroData.weaponid = weaponId;
                heroData.maxbufftype = max;
                heroData.maxbuffnum = maxnum;
				heroData.win_sound = win_sound;
				heroData.main_sound = main_sound;
				
				// h, s and v are optional percentages, so s=80 gives 0.8. When absent, the field
				// defaults 1, 1 and 1 remain.
				if (node.Attributes.GetNamedItem("h") != null) {
					float h = float.Parse(node.Attributes.GetNamedItem("h").Value, CultureInfo.InvariantCulture);
					h = h / 100.0f;
					heroData.h = h;
				}
				
				if (node.Attributes.GetNamedItem("s") != null) {
					float s = float.Parse(node.Attributes.GetNamedItem("s").Value, CultureInfo.InvariantCulture);
					s = s / 100.0f;
					heroData.s = s;
				}
				
				if (node.Attributes.GetNamedItem("v") != null) {
					float v = float.Parse(node.Attributes.GetNamedItem("v").Value, CultureInfo.InvariantCulture);
					v = v / 100.0f;
					heroData.v = v;
				}

                // A hero with an evolution suit is registered under that suit here, before the
                // rolepos section runs, because that section expects the entry to exist already.
                if (evoId != 0) {
                    SetHeroInPos(heroData);
                }
                mLocalDic.Add(id, heroData);

			}

            // Each rolepos row maps a slot index to a suit id whose PosRoleData must already exist
            // from the hero rows, or the mLocalDic3 lookup throws. cost is type-amount-code and
            // needs all three parts; 1-50-A gives CostType 1, CostNum 50 and PayCode A.
            nodelist = xml.SelectNodes("config/rolepos/field");
			foreach (XmlNode node in nodelist) {
                int index = int.Parse(node.Attributes.GetNamedItem("index").Value);
                int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                string cost = node.Attributes.GetNamedItem("cost").Value;
                mLocalDic2[index] = id;

                string[] sets = cost.Split('-');
                int costType = int.Parse(sets[0]);
                int costnum = int.Parse(sets[1]);
				string code = sets[2];
                mLocalDic3[id].CostType = costType;
                mLocalDic3[id].CostNum = costnum;
				mLocalDic3[id].PayCode = code;
			}
			
			// Unlike rolepos, a baby row may leave cost (type-amount-code) and free (type-amount)
			// empty, which leaves those fields at 0 or null.
			nodelist = xml.SelectNodes("config/babypos/field");
			foreach (XmlNode node in nodelist) {
                PosBabyData data = new PosBabyData();
				int index = int.Parse(node.Attributes.GetNamedItem("index").Value);
                int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
				int ai = int.Parse(node.Attributes.GetNamedItem("ai").Value);
                string cost = node.Attributes.GetNamedItem("cost").Value;
				if(cost != string.Empty) {
					string[] sets = cost.Split('-');
	                int costType = int.Parse(sets[0]);
	                int costnum = int.Parse(sets[1]);
					string code = sets[2];
	                data.CostType = costType;
	                data.CostNum = costnum;
					data.PayCode = code;
				}
				
				string free = node.Attributes.GetNamedItem("free").Value;
				if(free != string.Empty) {
					string[] sets = free.Split('-');
	                int freeType = int.Parse(sets[0]);
	                int freeCost = int.Parse(sets[1]);
	                data.FreeType = freeType;
	                data.FreeCost = freeCost;
				}
				
				data.Index = index;
				data.BabyId = id;
				data.Ai = ai;
				mLocalDic4[index] = data;

			}
            LocalConfiged = true;
			
        }
    }


    /// <summary>
    /// Records the hero's id under its evolution stage in the PosRoleData for its suit, creating
    /// the entry with an empty stage map the first time the suit appears. If the same suit and
    /// stage repeat, the later hero id wins.
    /// </summary>
    private void SetHeroInPos(HeroData data) {
        int evoId = data.evolutionsuit;
        if (mLocalDic3.ContainsKey(evoId)) {
            mLocalDic3[evoId].mIndexNpcId[data.evolutionindex] = data.id;
        }
        else {
            PosRoleData posData = new PosRoleData();
            posData.mIndexNpcId = new Dictionary<int, int>();
            posData.RoleId = evoId;
            mLocalDic3[evoId] = posData;
            mLocalDic3[evoId].mIndexNpcId[data.evolutionindex] = data.id; 
        }
    }

	//根据ID获得HeroData
	public HeroData GetHeroData(int id) {
        // Runs Config lazily, then returns null for an unknown id.
        if (!LocalConfiged) {
            Config();
        }
        if (mLocalDic.ContainsKey(id)) {
            return mLocalDic[id];
        }
        return null;
	}
	
	/// <summary>
	/// Collects every hero whose isbaby is exactly 1, in dictionary order, after running Config if
	/// needed.
	/// </summary>
	public List<HeroData> GetBabysData() {
		List<HeroData> list = new List<HeroData>();
        if (!LocalConfiged) {
            Config();
        }
        foreach(HeroData data in mLocalDic.Values) {
			if(data.isbaby == 1) {
				list.Add(data);
			}
		}
		return list;
	}
	
	/// <summary>
	/// This method does not call Config, so Config must have run first; it returns null for an
	/// unknown slot index.
	/// </summary>
	public PosRoleData GetPosDataByIndex(int index) {
		if(mLocalDic2.ContainsKey(index)) {
			return mLocalDic3[ mLocalDic2[index] ];
		}
		return null;
	}

    /// <summary>
    /// Picks the highest evolution stage of the slot's suit that the main role owns, scanning
    /// stages from mIndexNpcId.Count down to 1, so stage keys must run from 1 to Count or the
    /// lookup throws. If no stage is owned, it creates a locked level-1 non-baby NPC for stage 1
    /// and adds it to the main role. For example, with stages 1 to 3 and only stage 2 owned, stage
    /// 3 gives null, stage 2 is found and the loop breaks.
    /// </summary>
    public NpcObject GetHeroDataByIndex(int index) {
        NpcObject npc = null;
        int id = mLocalDic2[index];
        for (int i = mLocalDic3[id].mIndexNpcId.Count; i >= 1; i--) {
            int npcId = mLocalDic3[id].mIndexNpcId[i];
            npc = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(npcId);

            if (npc == null && i == 1) {
                npc = new NpcObject();
                npc.id = ServiceManager.ServiceScene.GetRandomNpcId();
                npc.npcId = npcId;
                npc.level = 1;
                npc.isBaby = 0;
				npc.isLock = true;
                ServiceManager.ServiceScene.GetMainRole().AddNpcs(npc);
            }
            else if (npc != null) {
                break;
            }
        }
        return npc;
    }
	
	/// <summary>
	/// Resolves every rolepos slot through GetHeroDataByIndex, which may add placeholder NPCs to
	/// the main role, and tags each result with its slot index.
	/// </summary>
	public List<NpcObject> GetAllHeroId() {
        List<NpcObject> idList = new List<NpcObject>();
		foreach(int index in mLocalDic2.Keys) {
            NpcObject npc = GetHeroDataByIndex(index);
            npc.index = index; 
            idList.Add(npc);
		}
		return idList;
	}
	
	/// <summary>
	/// Returns one NPC per baby slot, stamped with the slot index. For any slot baby the main role
	/// does not yet own, it first adds a locked level-1 baby NPC.
	/// </summary>
	public List<NpcObject> GetAllBabyId() {
		List<NpcObject> idList = new List<NpcObject>();
		foreach(PosBabyData data in mLocalDic4.Values) {
			int id = data.BabyId;
			NpcObject npc = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(id);
			if(npc == null) {
                npc = new NpcObject();
				npc.id = ServiceManager.ServiceScene.GetRandomNpcId();
                npc.npcId = id;
                npc.level = 1;
                npc.isBaby = 1;
				npc.isLock = true;
                ServiceManager.ServiceScene.GetMainRole().AddNpcs(npc);
            }
            npc.index = data.Index;
            idList.Add(npc);
		}
		return idList;
	}
    
	
	/// <summary>
	/// Returns the NPC for the first baby slot whose BabyId matches, adding a locked placeholder if
	/// the main role lacks it. If no slot holds that baby, it returns null and leaves the main role
	/// unchanged.
	/// </summary>
	public NpcObject GetBabyId(int _id) {
		foreach(PosBabyData data in mLocalDic4.Values) {			
			if(data.BabyId == _id) {
				NpcObject npc = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(_id);
				if(npc == null) {
	                npc = new NpcObject();
					npc.id = ServiceManager.ServiceScene.GetRandomNpcId();
	                npc.npcId = _id;
	                npc.level = 1;
	                npc.isBaby = 1;
					npc.isLock = true;
	                ServiceManager.ServiceScene.GetMainRole().AddNpcs(npc);
	            }
				return npc;
			}
		}
		return null;
	}
	
	public PosBabyData GetBabyPosDataByIndex(int index) {
		// Returns null for an unknown index; Config must have run first.
		if(mLocalDic4.ContainsKey(index)) {
			return mLocalDic4[index];
		}
		return null;
	}

}

/// <summary>
/// One hero row as parsed by Config. h, s and v default to 1 and add_mp to 30, but Config always
/// overwrites add_mp.
/// </summary>
public class HeroData {
    public int id;//标示id
    public string name;//名称
    public string desc;//描述
    public int natural;//品质
    public int quality;//成就
    public int attack;//武力
    public int attack_inc;//武力成长
    public int hp;//生命
    public int hp_inc;//生命成长
    public int crit;//初始暴击率
    public string icon;//图标的ID
    public string modelicon;//英雄界面的图标
    public string shopicon;//商店的图标★
    public string model;////模型的id
    public int skillId1;
    public int skillId2; //技能id
    public int isbaby;//0英雄 其他孩子
    public int hurtmiss;//躲闪
    public string attacksound1;//攻击音效
    public string attacksound2;
    public string attacksound3;
    public string beattacksound;//被攻击音效
    public int sale;//成就出售
    public int levelmax;//培养上限
    public int detail_id;
    public float attack_pef;//攻击加成
    public float defend_pef; //防御加成
    public int evolutionId;//进化需要的id
    public float remote_speed; //远程兵种发射子弹的速度比例
    public float add_mp = 30.0f;
    public float add_mp_per = 1.0f;
    public int weaponid;
    public int bufftype; //增加buff
    public int buffnum; //增加强度  
    public int evolutionsuit; //进化外观
    public int evolutionindex; //进化部件
    public string win_sound;//胜利语音
	public string main_sound;//登场语音
	public int maxbufftype; //增加buff
    public int maxbuffnum; //增加强度

    public float h = 1;
    public float s = 1;
    public float v = 1;
}

/// <summary>
/// Slot data for one evolution suit. RoleId is the suit id, mIndexNpcId maps stage number to hero
/// id, and the cost fields come from the matching rolepos row.
/// </summary>
public class PosRoleData {
    public int RoleId;
    public int CostType;
    public int CostNum;
	public string PayCode;
    public Dictionary<int, int> mIndexNpcId;

    /// <summary>
    /// Returns the hero id at the largest stage key. With an empty map, max stays 0 and the lookup
    /// of key 0 throws unless that key exists.
    /// </summary>
    public int GetMaxHeroId() {
        int max = 0;
        foreach (int index in mIndexNpcId.Keys) {
            if (max < index) {
                max = index;
            }
        }
        return mIndexNpcId[max];
    }

    /// <summary>
    /// Returns the hero id at the smallest stage key, so stages 1, 2 and 3 give stage 1's id. With
    /// an empty map it looks up int.MaxValue and throws.
    /// </summary>
    public int GetFirstHeroId() {
        int max = int.MaxValue;
        foreach (int index in mIndexNpcId.Keys) {
            if (max > index) {
                max = index;
            }
        }
        return mIndexNpcId[max];
    }

}

/// <summary>
/// One babypos row; the cost and free fields stay 0 or null when their attributes are empty.
/// </summary>
public class PosBabyData {
	public int Index;
	public int BabyId;
	public int CostType;
    public int CostNum;
	public string PayCode;
    public int FreeType;
    public int FreeCost;
    public int Ai;
}
