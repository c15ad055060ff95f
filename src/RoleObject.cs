/*
 * Keeps one player's saved profile in memory: currencies and counters, sign-in data, owned heroes
 * and babies in mNpcs, items in mItems, chapter missions, tasks, guides and shop purchases. Most
 * mutators change a field or list entry, then call a static ServiceManager method to save it and
 * often dispatch a client event through IClientEventManager.ClientDispatcher so the interface can
 * refresh. Plain Set methods such as SetNpcs, SetItems or SetSignData only replace in-memory state
 * and save nothing. Derived values such as hero attack, hit points, power and the next stage are
 * recomputed from ConfigManager.Instance data on every call. List getters hand out the live lists,
 * so callers that change them change this profile.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Derives from IBaseObject; Init and Destroy below extend the base versions, calling the base
/// method first.
/// </summary>
public class RoleObject : IBaseObject
{
    public string userid;

    public int id;

    public string name = string.Empty;

    public int level;

    /// <summary>
    /// Single job id that SetOcc sets and saves. It is kept apart from the mOccs list, which AddOcc
    /// fills.
    /// </summary>
    int occ;

    /// <summary>
    /// Raised one step at a time by BuyCardSkill, which stops at 3. SetCarSkill stores any value
    /// without that cap.
    /// </summary>
    int carskill;

    /// <summary>
    /// Spent through CostBabyExp and changed through AddBabyExp, which saves it. SetBabyExp only
    /// loads a value.
    /// </summary>
    int babyexp;

    /// <summary>
    /// Read by GetDiamond, written by SetGold, and changed by AddDiamond and CostDiamond. The
    /// method names cross over, so a change to the "Gold" setter lands here.
    /// </summary>
    int diamond;

    /// <summary>
    /// Read by GetGold, written by SetCoin, and changed by AddGold and CostGold. The "Gold" add and
    /// cost methods act on this field, not on diamond.
    /// </summary>
    int coin;

    /// <summary>
    /// Only grows through AddLabPoint, which saves it and raises Event_GetLabPoint.
    /// </summary>
    int labpoint;

    /// <summary>
    /// Uses counted against GetLabtMaxCount. UseLabCount raises it, FreshLabCount sets it back to
    /// 0, and SetLabCount loads it without saving.
    /// </summary>
    int labcount;

    /// <summary>
    /// Raises the lab limit at 1 or above, and SetVip uses it to choose which baby goes into
    /// formation slot 4.
    /// </summary>
    int vip;

    /// <summary>
    /// 签到状态
    /// </summary>
	bool mSignTag = false;

    /// <summary>
    /// 签到次数
    /// </summary>
    int mSignCount;

    /// <summary>
    /// 上一次签到
    /// </summary>
    string mLastsignin = string.Empty;

    /// <summary>
    /// 上一次登陆
    /// </summary>
    string lastlogin = string.Empty;

    /// <summary>
    /// 历史英雄最高等级
    /// </summary>
    int mHeroMaxLevel = 1;

    /// <summary>
    /// 连击连
    /// </summary>
	int combo;

    /// <summary>
    /// 英雄领取到的等级
    /// </summary>
	int heroawardlevel;

    /// <summary>
    /// 装备领取到的等级
    /// </summary>
	int equipawardlevel;

    /// <summary>
    /// 修罗挑战最高轮次
    /// </summary>
	int passnum;

    /// <summary>
    /// 修罗挑战最高轮次成绩
    /// </summary>
	int passtime;

    /// <summary>
    /// 抽奖次数
    /// </summary>
	int lotterycount;

    /// <summary>
    /// 宝宝值得数目
    /// </summary>
	int babynum;

    /// <summary>
    /// 精英关卡次数
    /// </summary>
	int elitecount;

    /// <summary>
    /// 玩家上一次投放的头像框
    /// </summary>
	public int decoid;

    /// <summary>
    /// 成就点数
    /// </summary>
	int mTaskIntegral;

    /// <summary>
    /// 成就点数领取情况
    /// </summary>
	List<string> mTasktreasure = new List<string>();

    /// <summary>
    /// 申请的限制购买
    /// </summary>
	List<string> astrictshops = new List<string>();

    /// <summary>
    /// 使用的主界面碑文
    /// </summary>
	private string astrictshop = string.Empty;

    /// <summary>
    /// Distinct sign entries. AddSignList skips duplicates, but SetSignData can load any list,
    /// including null, which MarkSign replaces with an empty one.
    /// </summary>
    List<string> mSigns = new List<string>();
    /// <summary>
    /// Joins the entries, putting a comma after each one, the last included. ["a","b"] gives "a,b,"
    /// and an empty list gives an empty string. Throws if SetSignData loaded null and MarkSign has
    /// not run since.
    /// </summary>
    public string GetSignStr()
    {
        string str = string.Empty;
        for (int i = 0; i < mSigns.Count; i++)
        {
            str += mSigns[i] + ",";
        }
        return str;
    }
    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public List<string> GetSignList() { return mSigns; }
    /// <summary>
    /// Contains keeps each string at most once, so signing twice with the same key adds nothing.
    /// </summary>
    public void AddSignList(string _str)
    {
        if (!mSigns.Contains(_str))
            mSigns.Add(_str);
    }
    /// <summary>
    /// Replaces the list reference as given and saves nothing. It is used to load stored data.
    /// </summary>
    public void SetSignData(List<string> list) { mSigns = list; }
    /// <summary>
    /// Records today's sign-in. The count rises only on the first call of each local calendar day,
    /// but ServiceManager.UpdateUserSign runs on every call. mSigns is only created here if null;
    /// no entry is added to it.
    /// </summary>
    public void MarkSign()
    {
        if (mSigns == null)
        {
            mSigns = new List<string>();
        }

        System.DateTime time = System.DateTime.Now;
        // Builds the date without zero padding. Month 3, day 5 gives "<year>-3-5". The comparison
        // below depends on mLastsignin having been written in this same format.
        string timeStr = time.Year + "-" + time.Month + "-" + time.Day;

        // If the stored day differs, the day is stored and the count rises by one. A second call
        // on the same day changes neither and only saves again.
        if (timeStr != mLastsignin)
        {
            SetLastSignin(timeStr);
            AddSignCount();
        }

        ServiceManager.UpdateUserSign();
    }

	public int GetBabyNum()
	{
		return babynum;
	}

	public void SetBabyNum(int num)
	{
		babynum = num;
	}

	/// <summary>
	/// Returns the day string last written by MarkSign or loaded through SetLastSignin.
	/// </summary>
	public string GetLastSigniin()
	{
		return mLastsignin;
	}

	public void SetLastSignin(string _day)
	{
		mLastsignin = _day;
	}

    public string GetLastLogin()
    {
        return lastlogin;
    }
    public void SetLastLogin(string login)
    {
        lastlogin = login;
    }

    public int GetCombo()
    {
        return combo;
    }
    /// <summary>
    /// Only raises the value, so combo holds the best seen. With combo 5, SetCombo(3) is ignored
    /// and SetCombo(8) stores 8. Nothing is saved here.
    /// </summary>
    public void SetCombo(int _combo)
    {
        if (_combo > combo)
            combo = _combo;
    }

    public int GetHeroAwardLevel()
    {
        return heroawardlevel;
    }
    /// <summary>
    /// Loads the value without saving. UpdateHeroAwardLevel is the variant that also saves.
    /// </summary>
    public void SetHeroAwardLevel(int level)
    {
        heroawardlevel = level;
    }
    /// <summary>
    /// Stores any level, even a lower one, then saves through ServiceManager.
    /// </summary>
    public void UpdateHeroAwardLevel(int level)
    {
        heroawardlevel = level;
        ServiceManager.UpdateUserHeroAwardLevel();
    }

    public int GetEquipAwardLevel()
    {
        return equipawardlevel;
    }
    /// <summary>
    /// Loads the value only. UpdateEquipAwardLevel stores and saves.
    /// </summary>
    public void SetEquipAwardLevel(int level)
    {
        equipawardlevel = level;
    }
    public void UpdateEquipAwardLevel(int level)
    {
        equipawardlevel = level;
        ServiceManager.UpdateUserEquipAwardLevel();
    }

    /// <summary>
    /// Live list of purchased limited-shop gift ids. One entry is added per purchase, so the same
    /// id repeats once per buy.
    /// </summary>
    public List<string> GetAstrictshops() { return astrictshops; }
    /// <summary>
    /// Replaces the purchase list reference and saves nothing.
    /// </summary>
    public void SetAstrictshopsData(List<string> list) { astrictshops = list; }

    /// <summary>
    /// Joins the purchase list with a comma after every entry, for example ["1010","1010"] gives
    /// "1010,1010,". It reads the list, not the private astrictshop string field.
    /// </summary>
    public string GetAstrictshop()
    {
        string str = string.Empty;
        for (int i = 0; i < astrictshops.Count; i++)
        {
            str += astrictshops[i] + ",";
        }
        return str;
    }

    /// <summary>
    /// True while "1010" appears fewer than 3 times in the purchase list.
    /// </summary>
    public bool CheckDiamon()
    {
        return CheckGiftShopOverCount("1010", 3);
    }

    /// <summary>
    /// True until "1025" appears once in the purchase list.
    /// </summary>
    public bool CheckSuitLimt()
    {
        return CheckGiftShopOverCount("1025", 1);
    }


    /// <summary>
    /// Purchases left for giftid: num minus the number of matching entries. The result can go below
    /// zero, for example num 3 with two matches gives 1 and with four matches gives -1.
    /// </summary>
    public int GiftShopOverCount(string giftid, int num)
    {
        int count = num;
        for (int i = 0; i < astrictshops.Count; i++)
        {
            if (giftid == astrictshops[i])
            {
                count--;
            }
        }
        return count;
    }

    /// <summary>
    /// Tells whether giftid can still be bought under a limit of num. A num of 0 returns true at
    /// once, with no limit applied. Otherwise it counts down per match and returns false as soon as
    /// the count reaches zero. With num 3, two matches leave 1 and give true; a third match gives
    /// false.
    /// </summary>
    public bool CheckGiftShopOverCount(string giftid, int num)
    {
        int count = num;
        if (count == 0)
        {
            return true;
        }
        for (int i = 0; i < astrictshops.Count; i++ )
        {
            if (giftid == astrictshops[i])
            {
                count--;
                if (count <= 0)
                {
                    return false;
                }
            }
        }
        return true;
      
    }

    /// <summary>
    /// Appends one purchase, duplicates included, since the limit checks count repeats. It then
    /// saves the list.
    /// </summary>
    public void SetAstrictshop(string _astrictshop)
    {
        if (astrictshops == null)
            astrictshops = new List<string>();
        astrictshops.Add(_astrictshop);
        ServiceManager.UpdateAstrictshop();
    }

    /// <summary>
    /// Job ids added by AddOcc. Duplicates are kept.
    /// </summary>
    List<int> mOccs = new List<int>();
    
    /// <summary>
    /// 玩家所拥有的角色
    /// </summary>
    List<NpcObject> mNpcs = new List<NpcObject>();

    /// <summary>
    /// 玩家拥有的物品
    /// </summary>
    List<ItemObject> mItems = new List<ItemObject>();

    /// <summary>
    /// 玩家的章节任务
    /// </summary>
    List<UserMission> mMissions = new List<UserMission>();

    /// <summary>
    /// Stays null until SetUserTasks runs. The task update methods create it on demand.
    /// </summary>
    List<UserTaskInfo> mTasks;

    /// <summary>
    /// Stays null until SetUserGuides runs. The guide methods read it without a null check, so
    /// SetUserGuides must come first.
    /// </summary>
    List<UserGuidesInfo> mGuids;

    /// <summary>
    /// Per-id records of claimed mission star rewards, loaded by SetMissionStars and added to by
    /// UpdateMissionStarGeted.
    /// </summary>
    List<MissionStarObject> mMissionStars = new List<MissionStarObject>();

    /// <summary>
    /// Finds the first owned NPC whose config id npcId matches, or null. GetNpcByNpcId does the
    /// same, while GetNpcById matches the instance id.
    /// </summary>
    public NpcObject GetNpc(int npcid)
    {
        for (int i = mNpcs.Count, j = 0; j < i; j++)
        {
            if (mNpcs[j].npcId == npcid)
            {
                return mNpcs[j];
            }
        }
        return null;
    }

    /// <summary>
    /// Grants a reward by its type code. Type 2 calls ServiceManager.AddCoin and
    /// CSharpRoot.BonusCoin, type 1 calls ServiceManager.AddGold and BonusDiamond, type 3 adds
    /// reward.num of item reward.id, and type 4 adds NPC reward.id. Any other type does nothing.
    /// </summary>
    public void GetGift(CarbonReward reward)
    {
        if (reward.type == 2)
        {
            ServiceManager.AddCoin(reward.num);
            CSharpRoot.Instance.BonusCoin(reward.num);
        }
        else if (reward.type == 1)
        {
            ServiceManager.AddGold(reward.num);
            CSharpRoot.Instance.BonusDiamond(reward.num);
        }
        else if (reward.type == 3)
        {
            ServiceManager.AddItem(reward.id, reward.num);
        }
        else if (reward.type == 4)
        {
            ServiceManager.AddNPC(reward.id);
        }
    }

    /// <summary>
    /// Matches the per-instance id field, not the config npcId. Returns null when there is no
    /// match.
    /// </summary>
    public NpcObject GetNpcById(int id)
    {
        for (int i = mNpcs.Count, j = 0; j < i; j++)
        {
            if (mNpcs[j].id == id)
            {
                return mNpcs[j];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the live NPC list. Adding to or removing from it skips the saves and events that
    /// AddNpcs and DelNpc perform.
    /// </summary>
    public List<NpcObject> GetNpcs()
    {
        return mNpcs;
    }

    /// <summary>
    /// 主角属性加成
    /// </summary>
    /// <param name="type">1 攻击, 2 生命</param>
    public int GetHeroBuffByType(int type)
    {
        // Adds up buffnum from the config of every owned, unlocked, non-baby hero whose bufftype
        // equals type, whether or not it is in formation. Two such heroes with buffnum 5 and 10
        // give 15, which the attack and hit point formulas use as a percentage.
        int i = mNpcs.Count;
        int value = 0;
        for (int j = 0; j < i; j++)
        {
            //宝宝
			if (mNpcs[j].isBaby == 1)
            {
                continue;
            }
            else
            {
                if (!mNpcs[j].isLock)
                {
                    HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(mNpcs[j].npcId);
                    if (data.bufftype == type)
                    {
                        value += data.buffnum;
                    }
                }
            }
        }
        return value;
    }

    /// <summary>
    /// 获得玩家英雄攻击力
    /// </summary>
    /// <param name="obj">玩家英雄</param>
    /// <param name="level">英雄等级</param>
    public int GetHeroAttack(NpcObject obj, int level = 0)
    {
		// A level of 0 means the hero's own level. A non-zero level lets a caller compute attack
		// at another level, such as a preview.
		if (level == 0)
		{
			level = obj.level;
		}
        //宝宝
		if (obj.isBaby == 1)
        {
            // Babies use only the config base plus growth: attack 100, attack_inc 10 at level 5
            // gives 100 + 4 × 10 = 140. No equipment or buff applies.
            HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(obj.npcId);
            int attack = data.attack + (level - 1) * data.attack_inc;
            return attack;
        }

        // Only the weapon slot, subtype 1, adds attack. Armour counts only toward hit points in
        // GetHeroHp.
        ItemObject weapon = GetWeaponByEquitHeroId(obj.id);
        int attEquit = 0;
        if (weapon != null)
        {
            attEquit += weapon.GetEquitAttack();
        }
        // Turns the summed attack buff into a multiplier. A buff of 10 gives 1.1.
        float buff = 1 + GetHeroBuffByType(1) / 100f;

        HeroData data2 = ConfigManager.Instance.HeroConfigClass.GetHeroData(obj.npcId);
        // Base 100, attack_inc 10, level 5 and a weapon worth 20 give 160. With the 1.1 multiplier
        // that becomes 176 once the cast truncates the fraction.
        int attack2 = data2.attack + (level - 1) * data2.attack_inc + attEquit;
        attack2 = (int)(attack2 * buff);
        return attack2;
    }


    
    /// <summary>
    /// 获得玩家英雄生命
    /// </summary>
    /// <param name="obj">玩家英雄</param>
    /// <param name="level">英雄等级</param>
	public int GetHeroHp(NpcObject obj, int level = 0)
    {
		// Same level rule as GetHeroAttack: 0 means the hero's current level.
		if (level == 0)
		{
			level = obj.level;
		}
        //宝宝
		if (obj.isBaby == 1)
        {
			// Babies again use config values only: hp 1000 and hp_inc 50 at level 3 give 1100.
			HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(obj.npcId);
            int hp = data.hp + (level - 1) * data.hp_inc;
            return hp;
        }

        // Both bound items add hit points: the armour (subtype 2) and the weapon (subtype 1).
        ItemObject eqA = GetEquipmentByEquitHeroId(obj.id);
        ItemObject eqB = GetWeaponByEquitHeroId(obj.id);
        int hpaEquit = 0;
        if(eqB!=null)
        {
            hpaEquit+= eqB.GetEquitHp();
        }
        if(eqA!=null)
        {
            hpaEquit+=eqA.GetEquitHp();
        }
        float buff = 1 + GetHeroBuffByType(2) / 100f;

		HeroData data2 = ConfigManager.Instance.HeroConfigClass.GetHeroData(obj.npcId);
		// Hit points 1000, hp_inc 50, level 3 and 100 from equipment give 1200. A hit point buff
		// of 10 multiplies that by 1.1 to 1320, with truncation toward zero.
		int hp2 = (int)((data2.hp + (level - 1) * data2.hp_inc + hpaEquit) * buff);
        return hp2;
    }

    /// <summary>
    /// 获取英雄，排除宝宝
    /// </summary>
    public List<NpcObject> GetHeros()
    {
        // Builds a new list of every NPC whose isBaby is not 1, in whatever formation state.
        List<NpcObject> list = new List<NpcObject>(); ;
        for (int i = 0; i < mNpcs.Count; i++)
        {
            if(mNpcs[i].isBaby!=1)
            {
                list.Add(mNpcs[i]);
            }
        }
        return list;
    }

    public List<NpcObject> GetUnFormationNpc()
    {
        List<NpcObject> list = new List<NpcObject>();
        for (int i = 0; i < mNpcs.Count; i++)
        {
			// Non-baby NPCs with isFormation 0, meaning in none of the formation slots.
			if (mNpcs[i].isBaby == 0 && mNpcs[i].isFormation == 0)
            {
                list.Add(mNpcs[i]);
            }
        }
        return list;
    }

    public NpcObject GetNpcByNpcId(int npcid)
    {
        for (int i = mNpcs.Count, j = 0; j < i; j++)
        {
            if (mNpcs[j].npcId == npcid)
            {
                return mNpcs[j];
            }
        }
        return null;
    }

    /// <summary>
    /// Babies (isBaby 1) that are not in formation.
    /// </summary>
    public List<NpcObject> GeUnFormationtBabys()
    {
        List<NpcObject> list = new List<NpcObject>();
        for (int i = 0; i < mNpcs.Count; i++)
        {
			if (mNpcs[i].isBaby == 1 && mNpcs[i].isFormation == 0)
            {
                list.Add(mNpcs[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the owned baby with this config id. On a miss it adds one through
    /// ServiceManager.AddNPC and returns what that call returns, so this lookup can grant an NPC.
    /// </summary>
    public NpcObject GetBabyNpc(int npcid)
    {
        for (int i = 0; i < mNpcs.Count; i++)
        {
            if (mNpcs[i].npcId == npcid && mNpcs[i].isBaby == 1)
            {
                return mNpcs[i];
            }
        }

        return ServiceManager.AddNPC(npcid);
    }

    /// <summary>
    /// First NPC flagged isFight == 1, or null if none.
    /// </summary>
    public NpcObject GetFightNpc()
    {
        for (int i = 0; i < mNpcs.Count; i++)
        {
            if (mNpcs[i].isFight == 1)
            {
                return mNpcs[i];
            }
        }
        return null;
    }

    /// <summary>
    /// GetFormationNpc already keeps only isFormation == 1, so this returns the first slot-1 NPC,
    /// or null. GetFormationRole returns the last such NPC; the two agree while only one holds slot
    /// 1.
    /// </summary>
    public NpcObject GetMainHeroNpc()
    {
        List<NpcObject> npcs = GetFormationNpc();
        foreach (NpcObject obj in npcs)
        {
            if (obj.isFormation == 1)
                return obj;
        }
        return null;

    }
    /// <summary>
    /// Slot 1 only. Slots 2 and 3, which GetUserPower also counts, and baby slot 4 are left out.
    /// </summary>
    public List<NpcObject> GetFormationNpc()
    {
        List<NpcObject> list = new List<NpcObject>();
        for (int i = 0; i < mNpcs.Count; i++)
        {
            if(mNpcs[i].isFormation==1)
            {
                list.Add(mNpcs[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Scans the whole list and keeps the last slot-1 NPC found. SetHeroFormationOn(NpcObject) uses
    /// it to decide whom to evict.
    /// </summary>
    public NpcObject GetFormationRole()
    {
        NpcObject obj = null;
        for (int i = 0; i < mNpcs.Count; i++)
        {
            if (mNpcs[i].isFormation == 1)
            {
                obj = mNpcs[i];
            }
        }
        return obj;
    }

    /// <summary>
    /// Returns the first baby in slot 4. Any further baby also in slot 4 is reset to 0 and saved,
    /// so this getter also trims slot 4 down to one baby.
    /// </summary>
    public NpcObject GetFormationBabyNpc()
    {
        NpcObject obj = null;
        for (int i = 0; i < mNpcs.Count; i++)
        {
            if (mNpcs[i].isBaby == 1 && mNpcs[i].isFormation == 4)
            {
                if (obj == null)
                {
                    obj = mNpcs[i];
                }
                else
                {
                    mNpcs[i].isFormation = 0;
                    ServiceManager.UpdateNpcInfo(mNpcs[i]);
                }
            }
        }

        return obj;
    }

    /// <summary>
    /// Items attached to equipment instance id through equipitemid, of any item type.
    /// SetEquipmentDiamond uses the count to cap gems at 3.
    /// </summary>
    public List<ItemObject> GetDiamondByEquipid(int id)
    {
		List<ItemObject> list = new List<ItemObject>();
		for (int i = mItems.Count, j = 0; j < i; j++)
		{
			if (mItems[j].equipitemid == id)
			{
				list.Add(mItems[j]);
			}
		}
        return list;
    }


    /// <summary>
    /// Looks up each held item's config and keeps those whose type matches. Type 2 is equipment
    /// here, and the weapon and armour lookups filter it further by subtype.
    /// </summary>
    public List<ItemObject> GetItemsByType(int type)
    {
        List<ItemObject> list = new List<ItemObject>();
        int i = mItems.Count;

        ItemsData data = null;
        for (int j = 0; j < i; j++)
        {
            int resid = mItems[j].itemid;
            data = ConfigManager.Instance.ItemsConfigClass.GetItemData(resid);
            if (data == null)
            {
                Debug.LogError(" id : " + resid);
            }
            if (data.type == type)
            {
                list.Add(mItems[j]);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the first held item with this config id, whatever it is bound to. Only when none
    /// exists does it add one item, bind it to heroid and save the binding.
    /// </summary>
    public ItemObject GetWeaonById(int itemid, int heroid)
    {
        ItemObject obj = GetItem(itemid);
        if (obj == null)
        {
            obj = ServiceManager.AddItem(itemid, 1);
            obj.equipheroid = heroid;
            ServiceManager.UpdateItemInfo(obj);
        }
        return obj;
    }

    /// <summary>
    /// 新增加一个NPC
    /// </summary>
    /// <param name="npc"></param>
    public void AddNpcs(NpcObject npc)
    {
        if (mNpcs == null)
        {
            mNpcs = new List<NpcObject>();
        }

        // Appends without a duplicate check or a save, then raises Event_UIReFresh with code 13.
        mNpcs.Add(npc);
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 13);
    }

    /// <summary>
    /// Loads the NPC list as given. No save and no event.
    /// </summary>
    public void SetNpcs(List<NpcObject> list)
    {
        mNpcs = list;
    }

    /// <summary>
    /// Loads the item list as given. No save and no event.
    /// </summary>
    public void SetItems(List<ItemObject> list)
    {
        mItems = list;
    }

	public void AddItem(ItemObject item)
	{
		if (mItems == null)
		{
			mItems = new List<ItemObject>();
		}

		// Appends the object, then raises Event_UIReFresh with code 14. No save happens here.
		mItems.Add(item);
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 14);
	}

    /// <summary>
    /// 增加已有Item的数量
    /// </summary>
    /// <param name="itemid"></param>
    /// <param name="num"></param>
    public void AddItem(int itemid, int num)
    {
        // Adds num to the first stack with this config id. If none is held, nothing is created. No
        // save or event follows, so the change stays in memory.
        ItemObject item = null;
        for (int i = 0; i < mItems.Count; i++)
        {
            if (mItems[i].itemid == itemid)
            {
                item = mItems[i];
                break;
            }
        }

        if (item != null)
        {
            item.itemnum += num;
        }
    }

    /// <summary>
    /// Count of the first stack with this config id, or 0 when none is held. Later stacks with the
    /// same id are not added in.
    /// </summary>
    public int GetItemNum(int itemid)
    {
        ItemObject item = null;
        for (int i = 0; i < mItems.Count; i++)
        {
            if (mItems[i].itemid == itemid)
            {
                item = mItems[i];
                break;
            }
        }

        if (item != null)
        {
            return item.itemnum;
        }
        return 0 ;
    }

    /// <summary>
    /// Takes num from the first matching stack. At zero or below the stack is removed from memory
    /// and deleted from storage by its instance id. Otherwise the new count is saved. Holding 5:
    /// DelItem(…,5) deletes the stack and DelItem(…,2) saves 3. Nothing happens if none is held.
    /// </summary>
    public void DelItem(int itemid, int num)
    {
        ItemObject item = null;
        for (int i = 0; i < mItems.Count; i++)
        {
            if (mItems[i].itemid == itemid)
            {
                item = mItems[i];
                break;
            }
        }

        if(item!=null)
        {
            item.itemnum-=num;
            if (item.itemnum <= 0)
            {
                mItems.Remove(item);
                ServiceManager.DeleteItemInfo(item.id);
            }
            else
            {
                ServiceManager.UpdateItemInfo(item.id,item.itemnum);
            }
        }
    }

    /// <summary>
    /// 判断是否有这个Item
    /// </summary>
    /// <param name="itemid"></param>
    public ItemObject HasItem(int itemid)
    {
        // Returns null for any item whose config maxnum is 1, even when one is held. Otherwise it
        // returns the first held stack of that id, or null.
        ItemsData data = ConfigManager.Instance.ItemsConfigClass.GetItemData(itemid);
        if (data == null) Debug.Log("item :" + itemid);
        if(data.maxnum == 1)
        {
            return null;
        }
        for (int i = 0; i < mItems.Count; i++)
        {
            if (mItems[i].itemid == itemid)
            {
                return mItems[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 消灭一个角色
    /// </summary>
    /// <param name="id"></param>
    public void DelNpc(int id)
    {
        // Removes the NPC with this instance id from memory and storage. An unknown id does
        // nothing.
        NpcObject npc = null;
        for (int i = 0; i < mNpcs.Count; i++)
        {
            if (mNpcs[i].id == id)
            {
                npc = mNpcs[i];
                break;
            }
        }
        if (npc != null)
        {
            mNpcs.Remove(npc);
            ServiceManager.DeleteNpcInfo(npc.id);
        }
    }

    /// <summary>
    /// 清空角色
    /// </summary>
    public void ClearNpc()
    {
        // Empties the in-memory list only. Stored NPCs are not deleted.
        mNpcs.Clear();
    }

    public List<int> GetOccs()
    {
        return mOccs;
    }

    /// <summary>
    /// Joins job ids with a comma after each, for example [2,5] gives "2,5,".
    /// </summary>
    public string GetOccStr()
    {
        string str = string.Empty;
        for(int i=0;i<mOccs.Count;i++)
        {
            str+=mOccs[i]+",";
        }
        return str;
    }

    public void AddOcc(int occ)
    {
        if (mOccs == null)
            mOccs = new List<int>();
        // No duplicate check, so the same job can appear twice.
        mOccs.Add(occ);
    }

    public bool HasOcc(int occ)
    {
        return mOccs.Contains(occ);
    }

    /// <summary>
    /// 是否已经领取过该Mission的星级奖励
    /// </summary>
    /// <param name="id"></param>
	public bool MissionStarGeted(string id)
	{
		// True only when an entry with this id exists and its isget is non-zero. A missing id
		// gives false.
		bool isget = false;
		for (int i = 0; i < mMissionStars.Count; i++)
		{
			if (mMissionStars[i].id == id)
			{
				if (mMissionStars[i].isget == 0)
				{
					isget = false;
				}
				else
				{
					isget = true;
				}
				break;
			}
		}

		return isget;
	}

	public void UpdateMissionStarGeted(string id)
	{
		// Adds and saves a claimed record only when no entry with this id exists. An existing
		// entry is left as is, even one whose isget is 0, and nothing is saved.
		bool flag = false;
		for (int i = 0; i < mMissionStars.Count; i++)
		{
            if (mMissionStars[i].id == id)
            {
				flag = true;
				break;
			}
		}

		if (!flag)
		{
			MissionStarObject mo = new MissionStarObject();
			mo.id = id;
			mo.isget = 1;
			mMissionStars.Add(mo);

			ServiceManager.InsertUserMissionStar(id,"1");
		}
	}

    /// <summary>
    /// 获取主角的装备武器
    /// </summary>
    /// <param name="id"></param>
    public ItemObject GetWeaponByEquitHeroId(int id)
    {
        // Hero id 0 returns null straight away, since 0 is the equipheroid that UnLoadEquitment
        // writes for unbound items. Otherwise it returns the first type-2 item bound to the hero
        // whose config subtype is 1, the weapon.
        if (id != 0)
        {
            List<ItemObject> obj = GetItemsByType(2);
            for (int i = 0; i < obj.Count; i++)
            {
                if (obj[i].equipheroid == id)
                {
                    ItemsData itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(obj[i].itemid);
                    if (itemdata.subtype == 1)                  
                    {                       
                        return obj[i];
						
                    }
                }
            }
        }

        return null;

    }
    /// <summary>
    /// 获取主角的装备防具
    /// </summary>
    /// <param name="id"></param>
    public ItemObject GetEquipmentByEquitHeroId(int id)
    {
        // Same search as GetWeaponByEquitHeroId, but it keeps config subtype 2, the armour slot.
        if (id != 0)
        {
            List<ItemObject> obj = GetItemsByType(2);

            for (int i = 0; i < obj.Count; i++)
            {
                if (obj[i].equipheroid == id)
                {
                    ItemsData itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(obj[i].itemid);
                    if (itemdata.subtype == 2)
                    {
                        return obj[i];
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 获取装备上面的宝珠
    /// </summary>
    /// <param name="id">装备id</param>
    public List<ItemObject> GetDiamonodsByEquipmentId(int id)
    {
        List<ItemObject> obj = new List<ItemObject>();
        // An id of -1 returns an empty list. Otherwise it keeps items of config type 5 whose
        // equipitemid equals id, unlike GetDiamondByEquipid, which ignores type.
        if (id == -1)
        {
            return obj;
        }

        Debug.Log("id :" + id);
        for (int i = 0; i < mItems.Count; i++)
        {
            ItemsData item = ConfigManager.Instance.ItemsConfigClass.GetItemData(mItems[i].itemid);
            if (mItems[i].equipitemid == id && item.type == 5)
            {
                obj.Add(mItems[i]);
            }
        }

        return obj;
    }

    /// <summary>
    /// 获取宝珠的装备
    /// </summary>
    /// <param name="id"></param>
    public ItemObject GetEquipmentByEquitGemId(int id)
    {
        // Despite its parameter, it matches id against the instance id of type-2 items and returns
        // the first hit or null.
        List<ItemObject> obj = GetItemsByType(2);

        for (int i = 0; i < obj.Count; i++)
        {
            if (obj[i].id == id)
            {
                return obj[i];
            }
        }

        return null;
    }

    public void SetHeroWeapon(NpcObject npc, ItemObject weapon)
    {
        // Any weapon already on the hero is unbound first, through UnLoadEquitment, which saves it
        // and raises its own power event. Replacing a weapon therefore fires Event_PowerChange
        // twice. The new weapon must not be null.
        ItemObject obj = GetWeaponByEquitHeroId(npc.id);
        if (obj != null)
        {
            UnLoadEquitment(obj);
        }
        weapon.equipheroid = npc.id;
        ServiceManager.UpdateItemInfo(weapon);

        IClientEventManager.ClientDispatcher.DispatchEvent("Event_PowerChange", null);
    }

    public void SetHeroEquitment(NpcObject npc, ItemObject equit)
    {
        // Same replace-then-bind order as SetHeroWeapon, applied to the armour slot.
        ItemObject obj = GetEquipmentByEquitHeroId(npc.id);
        if (obj != null)
        {
            UnLoadEquitment(obj);
        }
        equit.equipheroid = npc.id;
        ServiceManager.UpdateItemInfo(equit);
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_PowerChange", null);
    }

    public void SetEquipmentDiamond(ItemObject equit, ItemObject gem)
    {
        // Caps each equipment at 3 attached items. With 2 attached the gem is bound; with 3 its
        // equipitemid is left unchanged, yet it is still saved and the power event still fires.
        int num = GetDiamondByEquipid(equit.id).Count;
        if(num<3)
        {
            gem.equipitemid = equit.id;
        }

        ServiceManager.UpdateItemInfo(gem);
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_PowerChange", null);
    }

    public void UnLoadEquitment(ItemObject equit)
    {
        // 0 marks the item as bound to no hero, which GetWeaponByEquitHeroId relies on.
        equit.equipheroid = 0;
        ServiceManager.UpdateItemInfo(equit);
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_PowerChange", null);
    }

    public void UnLoadGem(ItemObject gem)
    {
        // 0 detaches the gem from any equipment.
        gem.equipitemid = 0;
        ServiceManager.UpdateItemInfo(gem);
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_PowerChange", null);
    }

    public void SetUnLoackHeroDecoid(NpcObject data, int decoid)
    {
        // Stores the frame id on the NPC and saves it. No event is raised.
        data.decoid = decoid;
        ServiceManager.UpdateNpcInfo(data);
    }

    public void SetHeroFormationOn(NpcObject data, int pos)
    {
        // Writes slot pos directly without moving whoever already holds it. Event_OccChange fires
        // only for slot 1.
        data.isFormation = pos;
        ServiceManager.UpdateNpcInfo(data);
        ServiceManager.CheckUserTask(4);

        IClientEventManager.ClientDispatcher.DispatchEvent("Event_PowerChange", null);
        if (pos == 1)
        {
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_OccChange", null);
        }
    }

    public void SetHeroFormationOn(NpcObject data)
    {
        // Moves the current slot-1 holder out, saving it with 0, before placing data in slot 1.
        // Both NPCs are saved, then task type 4 is checked and both events fire.
        NpcObject obj = GetFormationRole();
        if (obj != null)
        {
            obj.isFormation = 0;
            ServiceManager.UpdateNpcInfo(obj);
        }
        data.isFormation = 1;
        ServiceManager.UpdateNpcInfo(data);
        ServiceManager.CheckUserTask(4);

        IClientEventManager.ClientDispatcher.DispatchEvent("Event_PowerChange", null);
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_OccChange", null);
    }

    public void SetBabyFormationOn(NpcObject data)
    {
        // First clears the previous slot-4 baby. SetBabyFormation then sets every baby with data's
        // npcId to 4, sets every other baby to 0 and saves them all, and data is saved once more.
        NpcObject obj = GetFormationBabyNpc();
        if (obj != null)
        {
            obj.isFormation = 0;
            ServiceManager.UpdateNpcInfo(obj);
        }
        data.isFormation = 4;
        SetBabyFormation(data.npcId, 4);
        ServiceManager.UpdateNpcInfo(data);
        ServiceManager.CheckUserTask(4);

        IClientEventManager.ClientDispatcher.DispatchEvent("Event_PowerChange", null);
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_OccChange", null);
    }

    public void SetHeroFormationOff(NpcObject data)
    {
        // Frees the slot and saves. Event_OccChange is not raised, even when slot 1 is vacated.
        data.isFormation = 0;
        ServiceManager.UpdateNpcInfo(data);

        IClientEventManager.ClientDispatcher.DispatchEvent("Event_PowerChange", null);
    }

    public void SetHeroLevelUp(NpcObject data)
    {
        HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(data.npcId);
        // Only below the config levelmax does the level rise, by exactly one. At the cap the call
        // does nothing. mHeroMaxLevel is not updated here.
        if (data.level < herodata.levelmax)
        {
            data.level++;
            ServiceManager.UpdateNpcInfo(data);

            ServiceManager.CheckUserTask(2);
            ServiceManager.CheckUserTask(4);

            IClientEventManager.ClientDispatcher.DispatchEvent("Event_PowerChange", null);
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 1);
            // Carries the NPC instance id, so listeners can tell which hero levelled up.
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_HeroLevelUp", data.id);
        }
    }


	public void SetHeroSuperLevelUp(NpcObject data)
	{
		// Jumps to levelmax without a guard, so it saves and fires events even when already at the
		// cap. Unlike SetHeroLevelUp it raises no Event_HeroLevelUp.
		HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(data.npcId);
		data.level = herodata.levelmax;
		ServiceManager.UpdateNpcInfo(data);

		ServiceManager.CheckUserTask(2);
		ServiceManager.CheckUserTask(4);

		IClientEventManager.ClientDispatcher.DispatchEvent("Event_PowerChange", null);
		IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 1);
	}

    /// <summary>
    /// 装备升级
    /// </summary>
    /// <param name="data"></param>
    public void SetEquipLevelUp(ItemObject data)
    {       
        // The cast throws InvalidCastException if the config entry is not an EquitmentData.
        EquitmentData  equitdata = (EquitmentData )ConfigManager.Instance.ItemsConfigClass.GetItemData(data.itemid);
		// addlevel stays below levelmax - 1 before a step, so with levelmax 10 it can climb from 0
		// to 9 one step at a time. At the cap nothing changes or fires.
		int maxlevel = equitdata.levelmax - 1;
		if (data.addlevel < maxlevel)
		{
			data.addlevel++;
			ServiceManager.UpdateItemInfo(data);

			ServiceManager.CheckUserTask(3);

			IClientEventManager.ClientDispatcher.DispatchEvent("Event_PowerChange", null);
			IClientEventManager.ClientDispatcher.DispatchEvent("Event_EquipLevelUp", data.id);
			IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 2);
		}
    }

	public void SetSuperEquipLevelUp(ItemObject data)
	{
		EquitmentData equitdata = (EquitmentData)ConfigManager.Instance.ItemsConfigClass.GetItemData(data.itemid);
		// Same cap as SetEquipLevelUp, but the item jumps straight to levelmax - 1. It raises no
		// Event_EquipLevelUp and only acts when below the cap.
		int maxlevel = equitdata.levelmax - 1;
		if (data.addlevel < maxlevel)
		{
            data.addlevel = maxlevel;

			ServiceManager.UpdateItemInfo(data);
			ServiceManager.CheckUserTask(3);

			IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 2);
			IClientEventManager.ClientDispatcher.DispatchEvent("Event_PowerChange", null);
		}
	}

    /// <summary>
    /// 英雄升星
    /// </summary>
    /// <param name="data"></param>
    public void SetHeroStarUp(NpcObject data)
    {
        // Evolves the hero to its next form. The old config is read before npcId changes, because
        // its weaponid is needed to find the hero's weapon.
        if (!data.isStarMax())
        {
            HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(data.npcId);
            PosRoleData posdata = ConfigManager.Instance.HeroConfigClass.GetPosDataByIndex(data.index);
            // The next form is the entry after the current evolutionindex in the position table
            // for data.index. For evolutionindex 1, mIndexNpcId[2] becomes the new npcId.
            int newid = posdata.mIndexNpcId[herodata.evolutionindex + 1];
            Debug.Log("  npcid :" + data.npcId + " evo id :" + newid);
            data.npcId = newid;
            HeroData newherodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(newid);
            // Looks the old weapon up by config id alone, or creates one bound to this hero. The
            // item found is then turned into the new form's weapon by changing its itemid in
            // place.
            ItemObject obj = GetWeaonById(herodata.weaponid, data.id);
            int itemid = newherodata.weaponid;
            obj.itemid = itemid;

            ServiceManager.UpdateItemInfo(obj);
            ServiceManager.UpdateNpcInfo(data);

            IClientEventManager.ClientDispatcher.DispatchEvent("Event_PowerChange", null);
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 1);
        }
       
    }

    /// <summary>
    /// 装备升星
    /// </summary>
    /// <param name="data"></param>
    public void SetEquipStarUp(ItemObject data)
    {
        EquitmentData ItemData = (EquitmentData)ConfigManager.Instance.ItemsConfigClass.GetItemData(data.itemid);
        // An evolutionId of 1 or -1 leaves the item unchanged. Any other value becomes the item's
        // new config id, keeping its instance, level and bindings.
        if (ItemData.evolutionId != 1 && ItemData.evolutionId != -1)
        {
            data.itemid = ItemData.evolutionId;

            ServiceManager.UpdateItemInfo(data);

            IClientEventManager.ClientDispatcher.DispatchEvent("Event_PowerChange", null);
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_UIReFresh", 2);
        }
    }

    /// <summary>
    /// 获取物品
    /// </summary>
    /// <param name="id">物品id</param>
    public ItemObject GetItem(int id)
    {
        // First held item whose config itemid matches, not the instance id, or null.
        for (int i = mItems.Count, j = 0; j < i; j++)
        {
            if (mItems[j].itemid == id)
            {
                return mItems[j];
            }
        }
        return null;
    }

    public List<ItemObject> GetItems()
    {
        return mItems;
    }

    /// <summary>
    /// 设置金币数据
    /// </summary>
    /// <param name="_coin"></param>
    public void SetCoin(int _coin)
    {
        // Loads the coin field without saving or raising events.
        coin = _coin;
    }

    /// <summary>
    /// 设置元宝数据
    /// </summary>
    /// <param name="_gold"></param>
    public void SetGold(int _gold)
    {
        // Writes the diamond field, not coin, and saves nothing.
        diamond = _gold;
    }

    public List<ItemObject> GetEquipsByType(int type)
    {
        List<ItemObject> list = new List<ItemObject>();
        for (int i = 0; i < mItems.Count; i++)
        {
            ItemsData itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(mItems[i].itemid);
            // Equipment (type 2) whose subtype equals the argument. GetWeapons and GetEquipment
            // are this search fixed to subtypes 1 and 2.
            if (itemdata.type == 2 && itemdata.subtype == type)
            {
                list.Add(mItems[i]);
            }
        }
        return list;
    }

    public List<ItemObject> GetWeapons()
    {
        List<ItemObject> list = new List<ItemObject>();
        for (int i = 0; i < mItems.Count; i++)
        {
            ItemsData itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(mItems[i].itemid);
            if (itemdata.type == 2 && itemdata.subtype == 1)
            {
                list.Add(mItems[i]);
            }
        }
        return list;
    }


    public List<ItemObject> GetEquipment()
    {
        List<ItemObject> list = new List<ItemObject>();
        for (int i = 0; i < mItems.Count; i++)
        {
            ItemsData itemdata = ConfigManager.Instance.ItemsConfigClass.GetItemData(mItems[i].itemid);
            if (itemdata.type == 2 && itemdata.subtype == 2)
            {
                list.Add(mItems[i]);
            }
        }
        return list;
    }
    /// <summary>
    /// 尝试消费宝宝经验
    /// </summary>
    /// <param name="cost"></param>
    public bool CostBabyExp(int cost)
    {
        // Spends only when enough is held. With exp 50, cost 30 leaves 20 and returns true; cost
        // 60 returns false and changes nothing. A negative cost always passes and adds exp.
        int costvalue = cost;
        int exp = GetBabyExp();
        if (costvalue <= exp)
        {
            AddBabyExp(-costvalue);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 尝试消费元宝
    /// </summary>
    /// <param name="cost"></param>
    public bool CostDiamond(int cost)
    {
        // Checks the diamond balance, then spends through AddDiamond with a negative amount, which
        // also saves and reports the spend.
        int costvalue = cost;
        int gold = GetDiamond();
        if (costvalue <= gold)
        {
            AddDiamond(-costvalue);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 增加元宝并存储
    /// </summary>
    /// <param name="_diamond"></param>
    public void AddDiamond(int _diamond)
    {
        // Adds the signed amount to diamond. A negative amount is a spend.
        diamond += _diamond;
        diamond = Mathf.Min(diamond, int.MaxValue);

        // Saves through UpdateUserGold. A negative amount is also reported to CSharpRoot.UseItem
        // as "diamond" with its absolute value and the code 10.
        ServiceManager.UpdateUserGold();
        if (_diamond < 0)
        {
            CSharpRoot.Instance.UseItem("diamond", Mathf.Abs(_diamond), 10);
        }
        // The event is skipped when no dispatcher exists yet, so the balance can change before the
        // client event system is set up.
        if (IClientEventManager.ClientDispatcher != null)
        {
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_MainPropertyChange", null);
        }
    }

    /// <summary>
    /// 增加Lab点数
    /// </summary>
    /// <param name="_num">数量</param>
    public void AddLabPoint(int _num)
    {
        // Adds the signed amount, saves, and raises Event_GetLabPoint when a dispatcher exists.
        labpoint += _num;
        labpoint = Mathf.Min(labpoint, int.MaxValue);

        ServiceManager.UpdateUserLabPoint();
        if (IClientEventManager.ClientDispatcher != null)
        {
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_GetLabPoint", null);
        }
    }

    /// <summary>
    /// 获取Lab点数
    /// </summary>
    /// <returns>Lab点数</returns>
    public int GetLabPoint()
    {
        return labpoint;
    }

    /// <summary>
    /// 获取Lab越狱每日可进行的最大次数
    /// </summary>
    /// <returns>最大次数</returns>
    public int GetLabtMaxCount()
    {
        // One lab run a day, plus one at VIP level 1 or higher. VIP 0 gives 1 and VIP 3 gives 2.
        int maxcount = 1;
        if (vip >= 1)
        {
            maxcount+=1;
        }
        return maxcount;
    }

    /// <summary>
    /// 获取现在还可进行Lab越狱的次数
    /// </summary>
    /// <returns>剩余次数</returns>
    public int GetLabLeftCount()
    {
        int maxcount = GetLabtMaxCount();
        // With a maximum of 2 and labcount 1, one run is left. If labcount has passed the maximum,
        // for example 3, the result is clamped to 0 and an error is logged.
        int leftCount = maxcount - labcount;
        if (leftCount < 0)
        {
            leftCount = 0;
            Debug.LogError("lab count used beyond maxcount");
        }
        return leftCount;
    }

    public int GetLabCount()
    {
        return labcount;
    }

    public void SetLabCount(int num)
    {
        labcount = num;
    }

    /// <summary>
    /// 使用Lab越狱的次数
    /// </summary>
    public void UseLabCount()
    {
        // Counts one run and saves. There is no check against the maximum here, so GetLabLeftCount
        // is where overuse shows.
        labcount++;
        ServiceManager.UpdateUserLabCount();
    }

    public void FreshLabCount()
    {
        // Resets today's lab runs to 0 and saves.
        labcount = 0;
        ServiceManager.UpdateUserLabCount();
    }

    public int GetEliteMaxCount()
    {
		// The elite limit is a fixed 1, with no VIP bonus.
		int maxcount = 1;
		return maxcount;
	}

	public int GetEliteLeftCount()
	{
		int maxcount = GetEliteMaxCount();
		// Same clamp as GetLabLeftCount: 1 minus the elite runs used, never below 0.
		int leftCount = maxcount - elitecount;
		if (leftCount < 0)
		{
			leftCount = 0;
			Debug.LogError("lab count used beyond maxcount");
		}
		return leftCount;
	}

	public void UseEliteCount()
	{
		// Counts one elite run and saves, with no limit check.
		elitecount++;
		ServiceManager.UpdateUserEliteCount();
	}

	public int GetEliteCount()
	{
		return elitecount;
	}

	public void SetEliteCount(int num)
	{
		elitecount = num;
	}

	public void FreshEliteCount()
	{
		// Resets elite runs to 0 and saves.
		elitecount = 0;
		ServiceManager.UpdateUserEliteCount();
	}


    /// <summary>
    /// 获取元宝
    /// </summary>
    public int GetDiamond()
    {
        return diamond;
    }

    /// <summary>
    /// 尝试消费金币
    /// </summary>
    /// <param name="cost"></param>
    public bool CostGold(int cost)
    {
        int costvalue = cost;
        // Compares the cost with the coin field, then spends through AddGold.
        int coin = GetGold();
        if (costvalue <= coin)
        {
            AddGold(-costvalue);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 增加金币并存储
    /// </summary>
    /// <param name="_gold"></param>
    public void AddGold(int _gold)
    {
        // Changes the coin field despite the method name, saves through UpdateUserCoin, and
        // reports a negative amount to UseItem as "coin" with code 10.
        coin += _gold;
        coin = Mathf.Min(coin, int.MaxValue);

        ServiceManager.UpdateUserCoin();
        if (_gold < 0)
        {
            CSharpRoot.Instance.UseItem("coin", Mathf.Abs(_gold), 10);
        }
        if (IClientEventManager.ClientDispatcher != null)
        {
            IClientEventManager.ClientDispatcher.DispatchEvent("Event_MainPropertyChange", null);
        }
    }

    public int GetGold()
    {
        return coin;
    }

    /// <summary>
    /// 升级vip等级
    /// </summary>
    /// <param name="_vip"></param>
    public void SetVip(int _vip)
    {
        // Maps VIP levels 1 to 4 to baby npc ids 3100001 to 3100004 and puts that baby in slot 4
        // through SetBabyFormation. Any other level maps to 0, which moves every baby out of
        // formation unless one has npcId 0. The event and the save happen in every case.
        vip = _vip;
        int id = 0;
        if (vip == 1)
        {
            id = 3100001;
        }
        else if (vip == 2)
        {
            id = 3100002;
        }
        else if (vip == 3)
        {
            id = 3100003;
        }
        else if (vip == 4)
        {
            id = 3100004;
        }
        SetBabyFormation(id, 4);
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_VipChange", null);
        ServiceManager.UpdateUserVip();
    }

    /// <summary>
    /// 获取vip等级
    /// </summary>
    public int GetVip()
    {
        return vip;
    }

    /// <summary>
    /// 设置职业
    /// </summary>
    /// <param name="_occ"></param>
    public void SetOcc(int _occ)
    {
        // Stores the job, raises Event_OccChange, saves, then raises Event_PowerChange, in that
        // order.
        occ = _occ;
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_OccChange", null);
        ServiceManager.UpdateUserOcc();
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_PowerChange", null);
    }

    /// <summary>
    /// 获取职业
    /// </summary>
    public int GetOcc()
    {
        return occ;
    }

    /// <summary>
    /// 设置商船技能
    /// </summary>
    /// <param name="_carskill"></param>
    public void SetCarSkill(int _carskill)
    {
        carskill = _carskill;
    }

    /// <summary>
    /// 获取商船技能
    /// </summary>
    public int GetCarSkill()
    {
        return carskill;
    }

    public void BuyCardSkill()
    {
        // Stops at 3. From 2 one purchase gives 3 and saves; at 3 the call returns without saving.
        if (carskill >= 3)
        {
            return;
        }

        carskill++;

        ServiceManager.UpdateUserCarSkill();
    }

    /// <summary>
    /// 获取宝宝经验
    /// </summary>
    public int GetBabyExp()
    {
        return babyexp;
    }

    /// <summary>
    /// 设置宝宝经验
    /// </summary>
    /// <param name="exp"></param>
    public void SetBabyExp(int exp)
    {
       babyexp=exp;
    }

    public void AddBabyExp(int num)
    {
        // Adds the signed amount, with no lower bound, and saves.
        babyexp += num;
        ServiceManager.UpdateUserBabyExp();
    }

    /// <summary>
    /// 新增加一个章节任务
    /// </summary>
    /// <param name="mission"></param>
    public void AddMission(UserMission mission)
    {
        // A mission is keyed by type plus chapter. A match is replaced in place, otherwise the
        // mission is appended. Nothing is saved here.
        if (mMissions == null)
        {
            mMissions = new List<UserMission>();
        }

        bool flag = false;
        for (int i = 0; i < mMissions.Count; i++)
        {
            if (mMissions[i].type == mission.type && mMissions[i].chapter == mission.chapter)
            {
                flag = true;
                mMissions[i] = mission;
                break;
            }
        }
        
        if(!flag)
            mMissions.Add(mission);
    }

    public List<UserMission> GetMission()
    {
        return mMissions;
    }

    public string GetMissionStr()
    {
        // Serialises every mission as "chapter,type,award_geted|", then "section,star|" per
        // section, then ";". Chapter 2, type 0, "0_1_0" and sections (1,3),(2,0) give
        // "2,0,0_1_0|1,3|2,0|;".
        if (mMissions == null)
            return string.Empty;
        string str = string.Empty;
        for (int i = 0; i < mMissions.Count; i++)
        {
            UserMission mission = mMissions[i];
            str += mission.chapter + "," + mission.type + "," + mission.award_geted + "|";
            List<UserMissionStar> stars = mission.sections;
            for (int j = 0; j < stars.Count; j++)
            {
                UserMissionStar star = stars[j];
                str += star.section + "," + star.star + "|";
            }
            str += ";";
        }
        return str;
    }

    /// <summary>
    /// 更新领取到的奖励
    /// </summary>    
    public void UpdateRewardMission(int type, int chapter,int index)
    {
        UserMission mine = null;
        for (int i = 0; i < mMissions.Count; i++)
        {
            UserMission mission = mMissions[i];
            if (mission.type == type && mission.chapter == chapter)
            {
                mine = mission;
                break;
            }
        }
       
        // award_geted holds one "0" or "1" per star reward, joined by "_". Marking index 1 of
        // "0_0_0" gives "0_1_0". The mission must exist and index must be in range, or a
        // NullReferenceException or IndexOutOfRangeException results.
        string[] cmds = mine.award_geted.Split('_');
        cmds[index] = "1";
        string str = string.Empty;
        for (int i = 0; i < cmds.Length; i++)
        {
            if (i == 0)
            {
                str += cmds[i];
                Debug.LogError(str);
            }
            else
                str += "_" + cmds[i];
        }
        mine.award_geted = str;
        Debug.LogError(mine.award_geted);
        // Saves after the string has been rebuilt.
        ServiceManager.UpdateUserMission();
    }

    /// <summary>
    /// 更新任务
    /// </summary>    
    public void UpdateMission(int type, int chapter, int section, int star)
    {
        // Records a section result and saves. A missing (type, chapter) mission is first built
        // from config; an existing one keeps the best star per section.
        if (mMissions == null)
        {
            mMissions = new List<UserMission>();
        }
        UserMission mine = null;
        for (int i = 0; i < mMissions.Count; i++)
        {
            UserMission mission = mMissions[i];
            if (mission.type == type && mission.chapter == chapter)
            {
                mine = mission;
                break;
            }
        }

        if (mine == null)
        {
            mine = new UserMission();

            int rsectionNum = 0;
            int rewardNum = 0;
            // Type 0 reads the main mission config and allows a null starrewards list. Any other
            // type reads the SMission config.
            if (type == 0)
            {
                NMissionData data = ConfigManager.Instance.MissionConfigClass.GetMissionData(chapter);
                rsectionNum = data.subs.Count;
                if (data.starrewards != null)
                    rewardNum = data.starrewards.Count;
            }
            else
            {
                SMissionData data = ConfigManager.Instance.SMissionConfigClass.GetMissionData(chapter);
                rsectionNum = data.subs.Count;
                rewardNum = data.starrewards.Count;
            }

            mine.chapter = chapter;
            mine.type = type;
            mine.sections = new List<UserMissionStar>();
            // Builds one "0" per star reward joined by "_", so 3 rewards give "0_0_0". With no
            // rewards award_geted is not set here.
            for (int i = 0; i < rewardNum; i++)
            {
                if (i == 0)
                {
                    mine.award_geted = "0";
                }
                else
                    mine.award_geted += "_0";
            }

            // Sections are numbered from 1 up to the config's sub count. Only the section being
            // reported gets its star; the rest start at 0.
            for (int j = 1; j <= rsectionNum; j++)
            {
                UserMissionStar us = new UserMissionStar();
                us.section = j;
                if (us.section == section)
                {
                    us.star = star;
                }
                else
                {
                    us.star = 0;
                }

                mine.sections.Add(us);             
            }

            AddMission(mine);           
        }
        else
        {
            List<UserMissionStar> sections = mine.sections;
            bool flag = false;
            for (int j = 0; j < sections.Count; j++)
            {
                if (sections[j].section == section)
                {
                    flag = true;
                    // Keeps the best star: a stored 3 is not lowered by a 2. A section not yet
                    // listed is appended with the star given.
                    if (star > sections[j].star)
                        sections[j].star = star;
                    break;
                }
            }

            if (!flag)
            {
                UserMissionStar us = new UserMissionStar();
                us.section = section;
                us.star = star;

                sections.Add(us);              
            } 
        }
        ServiceManager.UpdateUserMission();           
    }

    public UserMission GetUserMission(int type,int chapter)
    {
        // Returns the stored mission or a fresh template. The template is not added to mMissions
        // and not saved, so changes to it are lost unless passed to AddMission.
        UserMission mine = null;
        if (mMissions == null)
        {
            mMissions = new List<UserMission>();
        }
        for (int i = mMissions.Count, j = 0; j < i; j++)
        {
            if (mMissions[j].chapter == chapter && mMissions[j].type == type)
            {
                mine = mMissions[j];
                break;
            }
        }
        if (mine == null)
        {
            mine = new UserMission();

            int sectionNum = 0;
            int rewardNum = 0;
            if (type == 0)
            {
                NMissionData data = ConfigManager.Instance.MissionConfigClass.GetMissionData(chapter);
				if (data == null)
				{
					data = new NMissionData();
					data.subs = new List<SubNMissionData>();
					data.starrewards = new List<StarReward>();

					for (int j = 1; j <= 7; j++)
					{
						SubNMissionData sub = new SubNMissionData();
						data.subs.Add(sub);
					}

					for (int j = 0; j < 3; j++)
					{
						StarReward sub = new StarReward();
						data.starrewards.Add(sub);
					}
				}
                sectionNum = data.subs.Count;
                rewardNum = data.starrewards.Count;
            }
            else
            {
                SMissionData data = ConfigManager.Instance.SMissionConfigClass.GetMissionData(chapter);               
                if (data == null)
                {                    
                    data = new SMissionData();
                    data.subs = new List<SubSMissionData>();
                    data.starrewards = new List<StarReward>();

                    for (int j = 1; j <= 7; j++)
                    {
                        SubSMissionData sub = new SubSMissionData();
                        data.subs.Add(sub);
                    }

                    for (int j = 0; j < 3; j++)
                    {
                        StarReward sub = new StarReward();
                        data.starrewards.Add(sub);
                    }
                }

                if (data.starrewards == null)
                {
                    Debug.LogError(chapter);
                }
                sectionNum = data.subs.Count;
                rewardNum = data.starrewards.Count;
            }

            mine.chapter = chapter;
            mine.type = type;
            mine.sections = new List<UserMissionStar>();
            for (int i = 0; i < rewardNum; i++)
            {
                if (i == 0)
                {
                    mine.award_geted = "0";
                }
                else
                    mine.award_geted += "_0";
            }

            for (int j = 1; j <= sectionNum; j++)
            {
                UserMissionStar us = new UserMissionStar();
                us.section = j;
                us.star = 0;
                mine.sections.Add(us);
            }
        }
        return mine;
    }


    public List<int> GetMissionChapterSection(int type)
    {
        // Returns [chapter, section] of the next stage to play for this mission type. With no
        // mission of the type it returns [1,1].
        int maxchapter = 1;
        UserMission mine = null;
        for (int i = 0; i < mMissions.Count; i++)
        {
            if (type == mMissions[i].type)
            {
                int chapter = mMissions[i].chapter;
                // ">=" lets a later duplicate of the highest chapter replace an earlier one.
                if (chapter >= maxchapter)
                {
                    maxchapter = chapter;
                    mine = mMissions[i];
                }
            }
        }
        if (mine == null)
        {
            List<int> stages=new List<int>();
            stages.Add(1);
            stages.Add(1);
            return stages;
        }
        else
        {
            int maxCount = 0;
            int chapterCount = 0;
            if (type == 0)
            {
                maxCount = ConfigManager.Instance.MissionConfigClass.GetMissionData(maxchapter).subs.Count;
                chapterCount = ConfigManager.Instance.MissionConfigClass.GetMaxChapterAble();
            }
            else
            {
                maxCount = ConfigManager.Instance.SMissionConfigClass.GetMissionData(maxchapter).subs.Count;
                chapterCount = ConfigManager.Instance.SMissionConfigClass.GetMaxChapterAble();
            }
            
            int count = mine.sections.Count;
            int maxsection = 1;
            // maxsection is the section number of the last listed entry with stars, which starts
            // at 1. A chapter with no starred section therefore yields section 2.
            for (int i = 0; i < count; i++)
            {
                UserMissionStar star = mine.sections[i];
                if (star.star > 0)
                {
                    maxsection = star.section;
                }
            }
            List<int> stages = new List<int>();
            // Chapter 3 with 7 sections and stars through 4 gives [3,5]. With all 7 starred and 5
            // chapters available it gives [4,1]. In the last available chapter it stays at
            // [chapter, last section].
            if (maxsection >= maxCount)
            {
                if (maxchapter >= chapterCount)
                {
                    stages.Add(maxchapter);
                    stages.Add(maxCount);
                    return stages;
                }
                else
                {
                    stages.Add(maxchapter + 1);
                    stages.Add(1);
                    return stages;
                }
            }
            else
            {
                stages.Add(maxchapter);
                stages.Add(maxsection + 1);
                return stages;
            }
        }
    }

    public void SetUserTasks(List<UserTaskInfo> tasks) 
    {
        // A null list is replaced by an empty one, so later task calls can rely on mTasks.
        mTasks = tasks;
        if(mTasks==null)
        {
            mTasks = new List<UserTaskInfo>();
        }
    }

    public void SetUserGuides(List<UserGuidesInfo> guids)
    {
        // A null list is replaced by an empty one, which the guide methods rely on.
        mGuids = guids;
        if (mGuids == null)
        {
            mGuids = new List<UserGuidesInfo>();
        }
    }

	public List<UserTaskInfo> GetUserTasks()
	{
		return mTasks;
	}

	/// <summary>
	/// Adds num to a task's progress. condition is the target as a number string. Stored condition
	/// holds progress while tag is 0, and the target once tag becomes 1. A tag of 2 stops every
	/// update.
	/// </summary>
	public void UpdateUserEverydayTaskInfo(int id,int type,int tag,string progress,int iseveryday,string condition,int num)
	{
		if(mTasks==null)
		{
			mTasks = new List<UserTaskInfo>();
		}

		UserTaskInfo taskinfo = null;
		for(int i=0;i<mTasks.Count;i++)
		{
			if(mTasks[i].id==id)
			{
				taskinfo = mTasks[i];
				break;
			}
		}

		if (taskinfo == null)
		{
			taskinfo = new UserTaskInfo();
			taskinfo.id = id;
			taskinfo.tag = tag;
			taskinfo.type = type;
			taskinfo.progress = progress;
			taskinfo.iseverydayTask = iseveryday;
			taskinfo.condition = num.ToString();

			// A new task that reaches its target at once is stored and inserted with tag 1. The
			// tag passed in is overwritten in both branches.
			if (num >= int.Parse(condition))
			{
				taskinfo.tag = 1;
				taskinfo.condition = condition;
				ServiceManager.InsertUserTaskInfo(id,type,1,progress,iseveryday,condition);
			}
			else
			{
				taskinfo.tag = 0;
				taskinfo.condition = num.ToString();
				ServiceManager.InsertUserTaskInfo(id,type,0,progress,iseveryday,num.ToString());
			}
			mTasks.Add(taskinfo);
			
		}
		else
		{
			if (taskinfo.tag == 2)
			{
				return;
			}

			// Target "5" with stored "3": num 1 gives 4, saved as tag 0 with "4". num 2 gives 5,
			// saved as tag 1 with "5". int.Parse throws FormatException on a non-numeric string.
			int ocondition = int.Parse(taskinfo.condition) + num;
			int ncondition = int.Parse(condition);
			taskinfo.condition = ocondition.ToString();
			if (ocondition >= ncondition)
			{
				taskinfo.tag = 1;
				taskinfo.condition = condition;
				ServiceManager.UpdateUserTaskInfo(id,type,1,progress,condition);
			}
			else
			{
				taskinfo.tag = 0;
				taskinfo.condition = ocondition.ToString();
				ServiceManager.UpdateUserTaskInfo(id,type,0,progress,ocondition.ToString());
			}

			// A higher incoming tag overrides the computed one and stores the target as condition,
			// with a second save.
			if (tag > taskinfo.tag)
			{
				taskinfo.tag = tag;
				taskinfo.condition = condition;
				ServiceManager.UpdateUserTaskInfo(id,type,tag,progress,condition);
			}
		}
	}


	/// <summary>
	/// Same flow as UpdateUserEverydayTaskInfo, but progress always grows by exactly 1 per call.
	/// </summary>
	public void UpdateUserTaskInfo2(int id, int type, int tag, string progress, int iseveryday, string condition)
	{
		if (mTasks == null)
		{
			mTasks = new List<UserTaskInfo>();
		}

		UserTaskInfo taskinfo = null;
		for (int i = 0; i < mTasks.Count; i++)
		{
			if (mTasks[i].id == id)
			{
				taskinfo = mTasks[i];
				break;
			}
		}

		if (taskinfo == null)
		{
			taskinfo = new UserTaskInfo();
			taskinfo.id = id;
			taskinfo.tag = tag;
			taskinfo.type = type;
			taskinfo.progress = progress;
			taskinfo.iseverydayTask = iseveryday;

			taskinfo.condition = "1";
			// A new task starts at progress 1, so a target of "1" completes it at once and saves
			// tag 1.
			if(1>= int.Parse(condition))
				{
					taskinfo.tag = 1;
					taskinfo.condition = condition;
                    ServiceManager.InsertUserTaskInfo(id,type,1,progress,iseveryday,"1");
				}
				else
				{
					taskinfo.tag = 0;
					taskinfo.condition = "1";
                    ServiceManager.InsertUserTaskInfo(id,type,0,progress,iseveryday,"1");
				}
			mTasks.Add(taskinfo);

		}
		else
		{
			if (taskinfo.tag == 2)
			{
				return;
			}

            int ocondition = int.Parse(taskinfo.condition) + 1;
			int ncondition = int.Parse(condition);
			taskinfo.condition = ocondition.ToString();
			if (ocondition >= ncondition)
			{
				taskinfo.tag = 1;
				taskinfo.condition = condition;
				ServiceManager.UpdateUserTaskInfo(id, type, 1, progress, condition);
			}
			else
			{
				taskinfo.tag = 0;
				taskinfo.condition = ocondition.ToString();
				ServiceManager.UpdateUserTaskInfo(id, type, 0, progress, ocondition.ToString());
			}

			if (tag > taskinfo.tag)
			{
				taskinfo.tag = tag;
				taskinfo.condition = condition;
				ServiceManager.UpdateUserTaskInfo(id, type, tag, progress, condition);
			}
		}
	}

    public void UpdateUserTaskInfo(int id, int type, int tag, string progress, int iseveryday, string condition)
    {
        if (mTasks == null)
        {
            mTasks = new List<UserTaskInfo>();
        }

        UserTaskInfo taskinfo = null;
        for (int i = 0; i < mTasks.Count; i++)
        {
            if (mTasks[i].id == id)
            {
                taskinfo = mTasks[i];
                break;
            }
        }

        // Progress here is absolute, not added. The target is the first comma-separated field of
        // the task config's condition.
        AchieventmentTaskData data = ConfigManager.Instance.TaskConfigClass.GetTaskByTypeId(type, id);
        string[] cons = data.condition.Split(new char[] { ',' });
        int condcount = int.Parse(cons[0]);

        if (taskinfo == null)
        {
            taskinfo = new UserTaskInfo();
            taskinfo.id = id;
            taskinfo.type = type;
            taskinfo.progress = progress;
            taskinfo.iseverydayTask = iseveryday;
            taskinfo.condition = condition;

            // With a target of 10, passing "7" saves tag 0 and "7", and passing "10" saves tag 1.
            // A later smaller value overwrites a larger one.
            if (int.Parse(condition) >= condcount)
            {
                taskinfo.tag = 1;
                taskinfo.condition = condition;
                ServiceManager.InsertUserTaskInfo(id, type, 1, progress, iseveryday, condition);
            }
            else
            {
                taskinfo.tag = 0;
                taskinfo.condition = condition;
                ServiceManager.InsertUserTaskInfo(id, type, 0, progress, iseveryday, condition);
            }
            mTasks.Add(taskinfo);
        }
        else
        {
            // A tag of 2 freezes the task. The config lookup above still runs first.
            if (taskinfo.tag == 2)
            {
                return;
            }

            if (int.Parse(condition) >= condcount)
            {
                taskinfo.tag = 1;
                taskinfo.condition = condition;
                ServiceManager.UpdateUserTaskInfo(id, type, 1, progress, condition);
            }
            else
            {
                taskinfo.tag = 0;
                taskinfo.condition = condition;
                ServiceManager.UpdateUserTaskInfo(id, type, 0, progress, condition);
            }

            if (tag > taskinfo.tag)
            {
                taskinfo.tag = tag;
                taskinfo.condition = condition;
                ServiceManager.UpdateUserTaskInfo(id, type, tag, progress, condition);
            }
        }
    }

    /// <summary>
    /// 获取玩家已通过的新手指引
    /// </summary>
    public int GetUserGuideStep()
    {
        // Counts guides whose ispass is 1, wherever they sit in the list.
        int step = 0;
        for (int i = 0; i <mGuids.Count ; i++)
        {
            if (mGuids[i].ispass ==1 )
            {
                step++;
            }
        }
        return step;
    }

    /// <summary>
    /// 检查新手是否通过
    /// </summary>
    /// <param name="index"></param>
    public bool CheckGuideStep(int index)
    {
        // index is a list position, not a guide id. An out-of-range index throws.
        return mGuids[index].ispass ==  1;
    }

    public List<UserGuidesInfo> GetUserAllGuideSteps()
    {
        return mGuids;
    }

    public UserGuidesInfo GetPreUserGuideData()
    {
        // First guide not yet passed, in list order. When all have passed it logs an error and
        // returns null.
        for (int i = 0; i < mGuids.Count; i++)
        {
            if (mGuids[i].ispass != 1)
            {
                return mGuids[i];
            }
        }
        Debug.LogError("no get");
        return null;
    }
    /// <summary>
    /// 更新指引
    /// </summary>
    public void UpdateGuideStepInfo()
    {
        // Passes fixed values straight to storage: id 0, ispass 1 and an empty step state. The
        // in-memory list is not changed.
        ServiceManager.UpdateGuideStepInfo(0, 1, string.Empty);
    }

	/// <summary>
	/// 更新指引
	/// </summary>
	public void UpdateGuideStepInfo(int id,int index)
	{
        Debug.LogError("update :" + id + " index :" + index);
		UserGuidesInfo guidesinfo = null;
		for (int i = 0; i < mGuids.Count; i++)
		{
			if (mGuids[i].id == id)
			{
				guidesinfo = mGuids[i];
				break;
			}
		}

		string[] cmds = null;
		string[] tmp = null;
		if (guidesinfo != null)
		{
			cmds = guidesinfo.stepstate.Split(new char[] { '|' });
		}
        else
        {
            Debug.LogError("guid is null!!!!!");
            // An unknown guide id logs and returns without saving.
            return;
        }

        List<GuideState> stateslist = new List<GuideState>();
        int lastindex = 0;
		foreach (string cmd in cmds)
		{
			// Split leaves an empty piece after the trailing "|", and this skip drops it.
			if (cmd == string.Empty)
            {
				continue;
            }

            tmp = cmd.Split(new char[]{','});
            GuideState state = new GuideState();
            state.index = int.Parse(tmp[0]);
            state.isPass = int.Parse(tmp[1]);
            
            UserGuideStepData data = ConfigManager.Instance.UserGuideClasee.GetIndexData(id, state.index);

            // lastindex ends as the highest step index whose config has sendOver set.
            if(data.sendOver && state.index > lastindex)
            {
                lastindex = state.index;
            }

            if(state.index==index)
            {
                state.isPass = 1;
            }
            stateslist.Add(state);
        }
        Debug.LogError("last :" + lastindex + " index :" + index);
        // The guide counts as passed only when the step just marked is that last sendOver step,
        // whatever the other steps hold. "1,1|2,0|3,0|" with step 3 marked, and 3 as the last
        // sendOver step, becomes "1,1|2,0|3,1|" with ispass 1.
        if (lastindex == index)
        {
            guidesinfo.ispass = 1;
        }

        string conds = string.Empty;
        for(int i=0;i<stateslist.Count;i++)
        {
            conds += stateslist[i].index + "," + stateslist[i].isPass + "|";
        }

        guidesinfo.stepstate = conds;
        ServiceManager.UpdateGuideStepInfo(id, guidesinfo.ispass,guidesinfo.stepstate);
	}

    public UserTaskInfo GetUserTaskInfo(int id)
    {
        // Creates an empty list if tasks were never loaded. Returns null when the id is unknown.
        UserTaskInfo taskinfo = null;
        if (mTasks == null)
        {
            mTasks = new List<UserTaskInfo>();
        }
        for (int i = 0; i < mTasks.Count; i++)
        {
            if (mTasks[i].id == id)
            {
                taskinfo = mTasks[i];
                break;
            }
        }
        return taskinfo;
    }

    public void InitEverydayUserTaskInfo()
    {
        UserTaskInfo taskinfo = null;
        if (mTasks == null)
        {
            mTasks = new List<UserTaskInfo>();
        }

        for (int i = 0; i < mTasks.Count; i++)
        {
            // Resets every task whose iseverydayTask is 0 to tag 0 and progress "0", saving each
            // one. The claimed treasure list and the task points are then reset and saved too.
            if(mTasks[i].iseverydayTask==0)
            {
                mTasks[i].tag = 0;
                mTasks[i].condition = "0";

                ServiceManager.UpdateUserTaskInfo(mTasks[i].id, mTasks[i].type, 0, mTasks[i].progress, "0");
            }
        }

        SetTaskTreasure();
        SetTaskIntegral();
    }

    public int GetUserPower()
    {
        int totalPower = 0;
        HeroData hero = null;
        for (int i = 0; i < mNpcs.Count; i++)
        {
            hero = ConfigManager.Instance.HeroConfigClass.GetHeroData(mNpcs[i].npcId);
            // Slots 1 to 3 count full attack and hit points, equipment and buffs included.
            if (mNpcs[i].isFormation >= 1 && mNpcs[i].isFormation <= 3)
            {
                if(hero==null)
                {
                    Debug.LogError(mNpcs[i].npcId);
                }
                totalPower+=LHelp.GetHeroPower(GetHeroAttack(mNpcs[i]), GetHeroHp(mNpcs[i]));
            }

            // The slot-4 baby counts only its config base attack and hp, ignoring level, floored
            // after a multiplier of 1.
            if (mNpcs[i].isFormation == 4)
            {
                totalPower += Mathf.FloorToInt(LHelp.GetHeroPower(hero.attack, hero.hp) * 1);
            }
        }
        return totalPower;
    }

    /// <summary>
    /// 获取战斗装备的武器/防具
    /// </summary>
    /// <param name="type">2装备</param>
    /// <param name="subtype">1武器;2防具</param>
    public ItemObject GetUserFightNpcItem(int type, int subtype)
    {
        // Needs a fight NPC: if GetFightNpc returns null, reading npcobj.id throws. It scans all
        // items and returns the last bound one matching type and subtype.
        NpcObject npcobj = GetFightNpc();
        List<ItemObject> mItems = this.mItems;
        ItemObject obj = null;
        for (int i = 0; i < mItems.Count; i++)
        {
            if (mItems[i].equipheroid == npcobj.id)
            {
                int resid = mItems[i].itemid;
                ItemsData data = ConfigManager.Instance.ItemsConfigClass.GetItemData(resid);
                if (data.type == type && data.subtype == subtype)
                {
                    obj = mItems[i];
                }
            }
        }
        return obj;
    }

    public bool HasQuality5Weapon(int id)
    {
        bool flag = false;
        if (mItems == null)
        {
            return false;
        }
        for(int i=0;i<mItems.Count;i++)
        {
            // Looks for a weapon (type 2, subtype 1) bound to this hero id whose addlevel has
            // reached its config levelmax.
            if(mItems[i].equipheroid==id && mItems[i].GetItemData().type==2 && mItems[i].GetItemData().subtype==1)
            {
                if (mItems[i].addlevel >= (mItems[i].GetItemData() as EquitmentData).levelmax)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void SetBabyFormation(int npcid, int formation)
    {
        // With no NPC list there is nothing to change.
        if (mNpcs == null)
        {
            return;
        }
        for (int i = 0; i < mNpcs.Count; i++)
        {
            // Every baby is touched: the ones with npcid get formation and the others get 0. Each
            // baby is saved, even when unchanged. An npcid that no baby has leaves all of them at
            // 0.
            if (mNpcs[i].isBaby == 1)
            {
                if (mNpcs[i].npcId == npcid)
                {
                    mNpcs[i].isFormation = formation;
                }
                else
                {
                    mNpcs[i].isFormation = 0;
                }
                ServiceManager.UpdateNpcInfo(mNpcs[i]);
            }
        }
    }

    /// <summary>
    /// Every frame id passed to SetDecoid, duplicates included. Nothing here saves it or clears it.
    /// </summary>
    private List<int> decoidList = new List<int>();

    List<BabyHangupObj> mBabyHangUps = new List<BabyHangupObj>();

    /// <summary>
    /// 玩家上一次投放的头像框
    /// </summary>
    public int GetDecoid()
    {
        return decoid;
    }

    //隐藏的设置的头像框做保存
    public void SetDecoid(int m_decoid)
    {
        // Sets the current frame and also appends it to decoidList.
        decoid = m_decoid;
        decoidList.Add(decoid);
    }

    public List<int> GetDecoIdList() { return decoidList; }

    public void SetPassNum(int num)
    {
        // Stores the round count and saves at once, with no comparison against the old value.
        passnum = num;
        ServiceManager.UpdateUserPassnum();
    }

    public void SetPassTime(int time)
    {
        // Stores the time and saves at once. SetLabRank is the method that compares against the
        // stored record.
        passtime = time;

        ServiceManager.UpdateUserPasstime();
    }

    public int GetPassNum()
    {
        return passnum;
    }

    public int GetPassTime()
    {
        return passtime;
    }

    public int GetLotteryCount() { return lotterycount; }

    public void SetLotteryCount(int count) { lotterycount = count; }

    public void AddLotteryCount(int num) 
    { 
        // Adds the signed amount and saves.
        lotterycount += num;
        ServiceManager.UpdateUserLotteryCount();
    }
    /// <summary>
    /// 添加宝宝离线
    /// </summary>
    /// <param name="_data"></param>
    public void AddBabyHangUp(BabyHangupObj _data)
    {
        if (mBabyHangUps == null)
        {
            mBabyHangUps = new List<BabyHangupObj>();
        }
        // Appends without checking cfgid, so GetBabyHangup only finds the first entry with a given
        // cfgid.
        mBabyHangUps.Add(_data);
       
    }

    public BabyHangupObj GetBabyHangup(int _cfgid)
    {
        for (int i = 0; i < mBabyHangUps.Count; i++)
        {
            if (mBabyHangUps[i].cfgid == _cfgid)
            {
                return mBabyHangUps[i];
            }
        }
        return null;
    }

	public void SetBabyHangups(List<BabyHangupObj> scenes)
	{
		// Loads the list as given, without saving.
		mBabyHangUps = scenes;
	}

    public List<BabyHangupObj> GetBabyHangups()
    {
        return mBabyHangUps;
    }

	public void SetName(string _name)
	{
		// Stores the name and saves. No event is raised.
		name = _name;
		ServiceManager.UpdateUserName();
	}

	public string GetName()
	{
		return name;
	}

    //获取头像
    public string GetIconPath()
    {
        // Needs a slot-1 hero: GetMainHeroNpc returns null otherwise, and reading npcId then
        // throws.
        NpcObject mNpcObject = GetMainHeroNpc();
        HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(mNpcObject.npcId);
        return heroData.icon;
    }

    /// <summary>
    /// Becomes true through SetReady. Nothing in this class sets it back, Destroy included.
    /// </summary>
    bool mReady;

    public void SetReady()
    {
        mReady = true;
    }

    public bool GetReady()
    {
        return mReady;
    }

    /// <summary>
    /// 设置修罗成绩
    /// </summary>
    /// <param name="round"></param>
    /// <param name="time"></param>
    public void SetLabRank(int round, int time)
    {
        // A record is more rounds, or the same rounds in less time. SetPassNum and SetPassTime
        // each save separately.
        if (passnum < round || (passnum == round && time < passtime))
        {
            // Stored 5 rounds in 90 replaced by 5 rounds in 80 becomes 5 and 80. A later 4 rounds
            // in 10 is ignored.
            passnum = round;

            passtime = time;
            SetPassNum(passnum);
            SetPassTime(passtime);
        }
    }

    /// <summary>
    /// 历史角色最高等级
    /// </summary>
    public int GetHeroMaxLevel()
    {
        return mHeroMaxLevel;
    }

    /// <summary>
    /// 设置历史角色最高等级
    /// </summary>
    /// <param name="level"></param>
    public void SetHeroMaxLevel(int level)
    {
        // Stores the level as given, with no comparison and no save.
        mHeroMaxLevel = level;
    }

    /// <summary>
    /// 获取签到次数
    /// </summary>
	public int GetSignCount()
    {
        return mSignCount;
    }
    /// <summary>
    /// 设置签到次数
    /// </summary>
    public void SetSignCount(int count)
    {
        mSignCount = count;
    }

    /// <summary>
    /// 增加签到次数
    /// </summary>
    public void AddSignCount()
    {
        // Memory only. MarkSign's UpdateUserSign call is the step that saves the count.
        mSignCount++;
    }

    /// <summary>
    /// 签到礼物给了么
    /// </summary>
    public void SetSignTag(bool flag)
    {
        // Memory only. No save happens here.
        mSignTag= flag;
    }

    /// <summary>
    /// 签到礼物给了么
    /// </summary>
    public bool GetSignTag()
    {
        return mSignTag;
    }

    /// <summary>
    /// 任务星级奖励领取情况
    /// </summary>
    public void SetMissionStars(List<MissionStarObject> list)
    {
        mMissionStars = list;
    }

    /// <summary>
    /// 我是初始化成就数据
    /// </summary>
    public void SetTaskTreasure()
    {
        // Empties the claimed list and saves the empty state. The overload that takes a list only
        // replaces it, without saving.
        mTasktreasure.Clear();
        ServiceManager.UpdateTaskTreasure();
    }

    /// <summary>
    /// 我是初始化成就数据
    /// </summary>
    public void SetTaskTreasure(List<string> list)
    {
        mTasktreasure = list;
    }

    /// <summary>
    /// 添加成就点数已经领取的宝箱
    /// </summary>
    public void AddTaskTreasure(string str)
    {
        // Adds a claim only once, but saves even when it was already present.
        if (!mTasktreasure.Contains(str))
        {
            mTasktreasure.Add(str);
        }
        ServiceManager.UpdateTaskTreasure();
    }

    /// <summary>
    /// 获取成就点数已经领取的宝箱
    /// </summary>
    public string GetTaskTreasureStr()
    {
        // Joins claimed entries with a comma after each, for example ["a"] gives "a,".
        string str = string.Empty;
        for (int i = 0; i < mTasktreasure.Count; i++)
        {
            str += mTasktreasure[i] + ",";
        }
        return str;
    }

    /// <summary>
    /// 获取成就点数已经领取的宝箱
    /// </summary>
    public List<string> GetTaskTreasure()
    {
        return mTasktreasure;
    }

    public void SetTaskIntegral(int num)
    {
        // Adds points and caps them at 100: 90 plus 15 gives 100. Negative amounts lower the total
        // with no floor. The result is saved.
        mTaskIntegral += num;
        if (mTaskIntegral >= 100)
        {
            mTaskIntegral = 100;
        }

        ServiceManager.UpdateTaskIntegral();
    }

    public int GetTaskIntegral()
    {
        return mTaskIntegral;
    }

    /// <summary>
    /// 刷新日常任务
    /// </summary>
    public void SetTaskIntegral()
    {
        // Resets task points to 0 and saves.
        mTaskIntegral = 0;
        ServiceManager.UpdateTaskIntegral();
    }

    public override void Init(int _attack, float _attF, int _def, int _maxHp, int _crit)
    {
        // Sets the combat values through the base class, then zeroes the currencies, lab points,
        // VIP, pass record and baby count. Other counters and all lists are left as they are.
        base.Init(_attack, _attF, _def, _maxHp, _crit);
        diamond = 0;
        coin = 0;
        labpoint = 0;
        vip = 0;
        passnum = 0;
        passtime = 0;
        babynum = 0;
    }

    public override void Destroy()
    {
        // Empties items, NPCs, jobs, missions and tasks in place, so lists already handed out by
        // the getters also become empty. Guides, signs, purchases, star records, hang-ups and
        // scalar fields are kept.
        base.Destroy();
        if (mItems != null)
        {
            mItems.Clear();
        }
        if (mNpcs != null)
        {
            mNpcs.Clear();
        }
        if (mOccs != null)
        {
            mOccs.Clear();
        }
        if (mMissions != null)
        {
            mMissions.Clear();
        }
        if (mTasks != null)
        {
            mTasks.Clear();
        }
    }
}
