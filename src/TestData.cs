/*
 * Data holders for player state: chapter and section mission progress, the player's profile, task
 * and guide progress, plus UserDBData, a string-keyed bag of loosely typed values. Only UserDBData
 * has behaviour; the other classes are public fields, some with defaults for progress strings and
 * completion flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserMissionStar
{
	public int section; //0 1 2
	public int star;
}

public class UserMission
{
	public int chapter; //1 2 3
	public List<UserMissionStar> sections;
	public int type; //1 get 0 not//普通模式关卡进度
	public string award_geted = "0_0_0";//0_0_0
}

public class UserInfo
{
	public string userid; //玩家ID
	public string username; //玩家昵称
	public int level; //玩家等级
	public int carskill;//玩家赛车技能，技能点数
	public int babyexp;//宝宝经验值
	public int coin; //玩家携带金币
	public int gold;// 玩家携带钻石
	public int vip;//vip等级
	public string mission;//普通模式的关卡进度
	public int signcout;//当前签到的天数
	public int combo;//连续签到的次数
	public string lastlogin;//最后登陆的时间
	public int babynum;//被宝宝操控的次数
	public int heroawardlevel;//英雄奖励的领取状态，0，1，2...5
	public int equipawardlevel;//装备奖励的领取状态，0，1，2...5
	public int labpoint;//实验室点数
	public int labcount;//实验室的次数
	public string astrictshop;//玩家领取的限时珍藏的最大Id
	public int passnum;//玩家玩撞车的局数
	public int passtime;//玩家撞车的总时间
	public int lotterycount;//玩家连续免费抽卡的次数（最大5次）
}

public class UserDBData
{
	private Dictionary<string, object> mData;
	private bool inited;//是否已经获取了数据库数据
	
	public UserDBData()
	{
		mData = new Dictionary<string, object>();
	}

	public int Length
	{
		get {
			return mData.Count;
		}
	}

	/// <summary>
	/// Uses Dictionary.Add, so setting a key that is already present throws ArgumentException
	/// instead of overwriting it; each key can be set once per instance.
	/// </summary>
	public void SetData(string key, object value)
	{
		mData.Add(key, value);
	}

	/// <summary>
	/// A missing key returns null instead of throwing, so callers cannot tell an absent key from
	/// one stored with a null value.
	/// </summary>
	public object GetData(string key)
	{
		if(mData.ContainsKey(key))
		{
			return mData[key];
		}

		return null;
	}
}

public class UserTaskInfo//任务处理机制
{
	public int id;//任务的ID
	public int type;//任务的类型:0碰撞,1道具,2拥有的英雄数量，3拥有的宝宝数量,4关卡的数量数量,5英雄的升级
	public int tag;//1，每局一次，0表示一日一次
	public int iseverydayTask;//0表示不是每天刷新的，1表示每日刷新
	public string condition;//完成任务的条件
	public string progress = "0";//完成的进度
}

public class UserGuidesInfo
{
	public  int id;
	public  int ispass;//是否完成
	public  string stepstate;//进度1_0_0
}

public class GuideState
{
	public int index;
	public int isPass = 0;//完成状态,默认未完成的
}
