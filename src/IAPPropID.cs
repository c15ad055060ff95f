/*
 * Static table from purchase item keys to "A_B" strings; Init must run before any lookup, and
 * SetBaiduCharge clears and refills it. GetIDS returns the whole string, GetId its first part, and
 * GetKey and IDContrains match an id against either part.
 */
using System;
using System.Collections.Generic;

public class IAPPropID{
	/// <summary>
	/// Null until Init runs, so every lookup before that throws a NullReferenceException.
	/// </summary>
	private static Dictionary<string,string> mDic = null;
	/// <summary>
	/// Creates a new dictionary on each call, so calling Init again replaces the table instead of
	/// throwing on duplicate keys.
	/// </summary>
	public static void Init()
	{
		mDic = new Dictionary<string, string>();
		mDic.Add("Coin_20000","001_5434945");
		mDic.Add("Coin_70000","002_5434946");
		mDic.Add("Coin_150000","025_5434947");
		mDic.Add("Coin_300000","004_5434948");
		mDic.Add("Coin_500000","005_5434949");
		mDic.Add("Gold_20","006_5434950");
		mDic.Add("Gold_70","007_5434951");
		mDic.Add("Gold_150","026_5434952");
		mDic.Add("Gold_300","009_5434953");
		mDic.Add("Gold_500","010_5434954");
		mDic.Add("BabyExp_300000","011_5434955");
		mDic.Add("VIP_1","027_5434956");
		mDic.Add("Super_Skill","013_5434957");
		mDic.Add("Strong_Skill","028_5434958");
		mDic.Add("NewPlayer_Charge","015_5434959");
		mDic.Add("Update_Charge","016_5434960");
		mDic.Add("Win_Charge","017_5434961");
		mDic.Add("Relive_Charge","018_5434962");
		mDic.Add("Equip_Max","029_5434963");
		mDic.Add("Hero_Max","030_5434964");
		mDic.Add("UltimateDragon","021_5439153");
		mDic.Add("SuperDragon","022_5443733");
		mDic.Add("DragonTreasure","023_5443734");
		mDic.Add("Hero_MaxEvo","031_5443735");
		mDic.Add("Hero_Evo4","060_5434965");
		mDic.Add("Hero_Evo5","061_5434966");
		mDic.Add("Hero_Evo6","062_5434967");
		mDic.Add("Hero_1","063_5434968");
		mDic.Add("Hero_2","064_5434969");
		mDic.Add("Suit_Charge","065_5434970");
		mDic.Add("Baby_Four","066_5434971");
		mDic.Add("Baby_1","067_5434972");
		mDic.Add("Baby_2","068_5434973");
		mDic.Add("Baby_3","069_5434974");
		mDic.Add("Baby_4","070_5434975");
		mDic.Add("Baby_5","071_5434976");
		mDic.Add("Baby_Max1","072_5434977");
		mDic.Add("Baby_Max2","073_5434978");
		mDic.Add("Baby_Max3","074_5434979");
		mDic.Add("Baby_Max4","075_5434980");
		mDic.Add("Baby_Max5","076_5434981");
		mDic.Add("Baby_Max6","077_5434982");
		mDic.Add("Hangup_Scene1","078_6666666");
	}

	/// <summary>
	/// Refills the table with the same 43 entries Init adds; Init must have run first, since Clear
	/// on the null field throws.
	/// </summary>
	public static void SetBaiduCharge()
	{
		mDic.Clear();
		mDic.Add("Coin_20000","001_5434945");
		mDic.Add("Coin_70000","002_5434946");
		mDic.Add("Coin_150000","025_5434947");
		mDic.Add("Coin_300000","004_5434948");
		mDic.Add("Coin_500000","005_5434949");
		mDic.Add("Gold_20","006_5434950");
		mDic.Add("Gold_70","007_5434951");
		mDic.Add("Gold_150","026_5434952");
		mDic.Add("Gold_300","009_5434953");
		mDic.Add("Gold_500","010_5434954");
		mDic.Add("BabyExp_300000","011_5434955");
		mDic.Add("VIP_1","027_5434956");
		mDic.Add("Super_Skill","013_5434957");
		mDic.Add("Strong_Skill","028_5434958");
		mDic.Add("NewPlayer_Charge","015_5434959");
		mDic.Add("Update_Charge","016_5434960");
		mDic.Add("Win_Charge","017_5434961");
		mDic.Add("Relive_Charge","018_5434962");
		mDic.Add("Equip_Max","029_5434963");
		mDic.Add("Hero_Max","030_5434964");
		mDic.Add("UltimateDragon","021_5439153");
		mDic.Add("SuperDragon","022_5443733");
		mDic.Add("DragonTreasure","023_5443734");
		mDic.Add("Hero_MaxEvo","031_5443735");
		mDic.Add("Hero_Evo4","060_5434965");
		mDic.Add("Hero_Evo5","061_5434966");
		mDic.Add("Hero_Evo6","062_5434967");
		mDic.Add("Hero_1","063_5434968");
		mDic.Add("Hero_2","064_5434969");
		mDic.Add("Suit_Charge","065_5434970");
		mDic.Add("Baby_Four","066_5434971");
		mDic.Add("Baby_1","067_5434972");
		mDic.Add("Baby_2","068_5434973");
		mDic.Add("Baby_3","069_5434974");
		mDic.Add("Baby_4","070_5434975");
		mDic.Add("Baby_5","071_5434976");
		mDic.Add("Baby_Max1","072_5434977");
		mDic.Add("Baby_Max2","073_5434978");
		mDic.Add("Baby_Max3","074_5434979");
		mDic.Add("Baby_Max4","075_5434980");
		mDic.Add("Baby_Max5","076_5434981");
		mDic.Add("Baby_Max6","077_5434982");
		mDic.Add("Hangup_Scene1","078_6666666");
	}
	/// <summary>
	/// Returns the full stored string; an unknown key throws KeyNotFoundException from the indexer.
	/// </summary>
	public static string GetIDS(string key)
	{
		string str = mDic[key];
		return str;
	}
	/// <summary>
	/// Returns the part before the first underscore, e.g. "Gold_70" maps to "007_5434951" and
	/// yields "007".
	/// </summary>
	public static string GetId(string key)
	{
		string str = mDic[key];
		string[] ss = str.Split('_');
		return ss[0];
	}

	/// <summary>
	/// Scans entries in dictionary order and returns the first key whose value has id as either
	/// part, e.g. "5434951" or "007" both give "Gold_70"; returns an empty string when nothing
	/// matches.
	/// </summary>
	public static string GetKey(string id)
	{
		foreach (var item in mDic.Keys) {
			string vv = mDic[item];
			string[] ss = vv.Split('_');
			if(ss[0] == id || ss[1] == id)
			{
				return item;
			}
		}

		return string.Empty;
	}
	/// <summary>
	/// True when id equals either part of the key's value; an unknown key throws like the other
	/// lookups.
	/// </summary>
	public static bool IDContrains(string key,string id)
	{
		string str = mDic[key];
		string[] ss = str.Split('_');
		if(ss[0] == id || ss[1] == id)
		{
			return true;
		}

		return false;
	}
}
