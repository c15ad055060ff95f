/*
 * Builds the chapter and section mission tables from XML once, on first use. Config reads chapters
 * first, then sections, which attach to their chapter by its number, then star rewards, which
 * SetStarReward also files under a chapter, so each later pass needs the chapters from the first.
 * Sections carry their enemy waves, stories, enemy info, win and star conditions and star
 * thresholds, each parsed from delimited attribute strings. The getters call Config themselves
 * except GetChapterReward, and the Data setter must supply the text beforehand.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using System.Linq;
using UnityEngine;

public class MissionConfigVO : BaseConfigVO
{
	public string XmlName = "mission_conf";
	private string mData;
    private string mDebugPath = "force/config/mission_conf";
	public string Data
	{
		set
		{
			// Under resource debug mode the argument is discarded and the text asset at mDebugPath
			// is loaded instead.
			if (IResManager.ResDebug)
			{
				var res = Resources.Load(mDebugPath, typeof(TextAsset)) as TextAsset;
				mData = res.text;
			}
			else
			{
				mData = value;
			}
		}
	}

	private Dictionary<int, NMissionData> mLocalDic;
    /// <summary>
    /// Starts at 1 and is only raised by Config to the highest chapter_index seen, so it is never
    /// below 1; both getters return it and neither triggers Config.
    /// </summary>
    private int mMaxChapter = 1;
    public int GetMaxChapter ()
	{
		return this.mMaxChapter;
	}

    public int GetMaxChapterAble() {
        return mMaxChapter;
    }

	public override void Config()
	{
		// Runs only while the inherited LocalConfiged flag is false; an exception partway through
		// leaves the flag false, and the next call rebuilds everything from new dictionaries.
		if (!LocalConfiged) {
			mLocalDic = new Dictionary<int, NMissionData> ();
			XmlDocument xmlDoc = new XmlDocument ();
			xmlDoc.LoadXml (mData);

			var nodeList = xmlDoc.SelectNodes ("config/chapter/field");
			foreach (XmlNode node in nodeList) {
				NMissionData missdata = new NMissionData();
				var chapterno = int.Parse (node.Attributes.GetNamedItem ("chapter_index").Value);
				if (chapterno > mMaxChapter) {
					mMaxChapter = chapterno;
				}

				var chaptername = node.Attributes.GetNamedItem ("chapter_name").Value;

				var desc = node.Attributes.GetNamedItem ("chapter_desc").Value;
				
				missdata.no = chapterno;
				missdata.name = chaptername;
				missdata.desc = desc;
                missdata.subs = new List<SubNMissionData>();
				// Add throws on a repeated chapter_index.
				mLocalDic.Add (chapterno, missdata);
			}
            //init sub data
			nodeList = xmlDoc.SelectNodes ("config/section/field");
			foreach (XmlNode node in nodeList) {
				SubNMissionData subMissdata = new SubNMissionData ();

				// Attributes read without a null check are required; GetNamedItem returns null for
				// a missing one and .Value then throws.
				var chapterDeps = int.Parse (node.Attributes.GetNamedItem ("chapter").Value);
				var no = int.Parse (node.Attributes.GetNamedItem ("section_index").Value);


				var name = node.Attributes.GetNamedItem ("name").Value;     
                

				var desc = node.Attributes.GetNamedItem ("desc").Value;
				var isBoss = int.Parse (node.Attributes.GetNamedItem ("isboss").Value);
				var mapPath = node.Attributes.GetNamedItem ("map").Value;




				subMissdata.no = no;

				subMissdata.name = name;
				subMissdata.desc = desc;
				subMissdata.isBoss = isBoss;
				subMissdata.map = mapPath;
				

                if (node.Attributes.GetNamedItem("bossmap") != null)
                {
                    subMissdata.bosspath = node.Attributes.GetNamedItem("bossmap").Value;
				}

				subMissdata.rolecreate =int.Parse(node.Attributes.GetNamedItem("create_pos").Value);
                subMissdata.fightpower = int.Parse(node.Attributes.GetNamedItem("fightpower").Value);
                if (node.Attributes.GetNamedItem("story") != null)
                {
                    subMissdata.storyid =int.Parse(node.Attributes.GetNamedItem("story").Value);
				}

                if (node.Attributes.GetNamedItem("sceneType") != null)
                {
					 
					subMissdata.sceneType = int.Parse(node.Attributes.GetNamedItem("sceneType").Value);
				}
                if (node.Attributes.GetNamedItem("show_award") != null)
                {
                    subMissdata.show_award = int.Parse(node.Attributes.GetNamedItem("show_award").Value);
                }
                if (node.Attributes.GetNamedItem("try_obj") != null)
                {
                    subMissdata.try_obj = node.Attributes.GetNamedItem("try_obj").Value;
                }

                // try_baby is stored only when its text is exactly "1", so the field ends up 0 or
                // 1.
                if (node.Attributes.GetNamedItem("try_baby") != null && node.Attributes.GetNamedItem("try_baby").Value == "1")
                {
                    subMissdata.try_baby = int.Parse(node.Attributes.GetNamedItem("try_baby").Value);
                }

                subMissdata.mRoundEnemys = new Dictionary<int, SencePartData>();
               // monster_arr is required; AnalyzeEnemeyData groups its waves by part index into
               // mRoundEnemys.
               string enemyadat = node.Attributes.GetNamedItem("monster_arr").Value;
               AnalyzeEnemeyData(enemyadat, subMissdata.mRoundEnemys);


                subMissdata.mStroy = new Dictionary<int, MStoryData>();
                if (node.Attributes.GetNamedItem("roundstorys") != null)
                {
                    var storyParam = node.Attributes.GetNamedItem("roundstorys").Value;
                    // A value of "0" means no round stories; otherwise entries are "round-storyid"
                    // separated by '|', and a repeated round keeps the last story. For
                    // "2-101|4-102", rounds 2 and 4 map to stories 101 and 102.
                    if (storyParam != "0")
                    {
                        var storyparam = storyParam.Split('|');
                        for (var i = 0; i < storyparam.Length; i++)
                        {
                            MStoryData mstory = new MStoryData();
                            var param1 = storyparam[i].Split('-');
                            mstory.round = int.Parse(param1[0]);
                            mstory.storyid = int.Parse(param1[1]);

                            subMissdata.mStroy[mstory.round] = mstory;
                        }
                    }
                   
                }


                subMissdata.drop_gold = int.Parse(node.Attributes.GetNamedItem("drop_gold").Value);

                subMissdata.fight_time = node.Attributes.GetNamedItem("time").Value;

                var starap = node.Attributes.GetNamedItem("star_time").Value;
                // Only the first three ';' segments are read, each as "key,value" into starDic.
                // Fewer than three segments or a repeated key throws, and extra segments are
                // ignored. For "1,60;2,90;3,120" the result is {1:60, 2:90, 3:120}.
                var arrStar = starap.Split(';');
                var star1 = arrStar[0];
                var star2 = arrStar[1];
                var star3 = arrStar[2];

                var tt1 = star1.Split(',');
                Dictionary<int, int> dic1 = new Dictionary<int, int>();
                dic1.Add(int.Parse(tt1[0]), int.Parse(tt1[1]));
                var tt2 = star2.Split(',');
                dic1.Add(int.Parse(tt2[0]), int.Parse(tt2[1]));

                var tt3 = star3.Split(',');
                dic1.Add(int.Parse(tt3[0]), int.Parse(tt3[1]));
                

                subMissdata.mEnmeyInfo = new Dictionary<int, MEnemyInfoData>();
                // enemyinfo is required but may be empty; each '|' entry is "round-npcid", and a
                // later entry for the same round replaces the earlier one.
                var enemyinfoParam = node.Attributes.GetNamedItem("enemyinfo").Value;
                if (enemyinfoParam != string.Empty)
                {
                    var enemyinfo = enemyinfoParam.Split('|');
                    for (var i = 0; i < enemyinfo.Length; i++)
                    {
                        MEnemyInfoData einfo = new MEnemyInfoData();
                        var param1 = enemyinfo[i].Split('-');
                        einfo.round = int.Parse(param1[0]);
                        einfo.npcid = int.Parse(param1[1]);
                       

                        subMissdata.mEnmeyInfo [einfo.round] = einfo;
                    }
                }

                // mWinCons stays null when the attribute is absent and is an empty list when the
                // attribute is present but empty. Each '|' entry is split on ',' and only its
                // first two fields are kept, as type and parameter text.
                if (node.Attributes.GetNamedItem("win_con") != null)
                {
                    var win_conParam = node.Attributes.GetNamedItem("win_con").Value;
                    subMissdata.mWinCons = new List<Condition>();
                    if (win_conParam != string.Empty)
                    {
                        var win_conPara = win_conParam.Split('|');
                        foreach (var aa in win_conPara)
                        {
                            var winconpara = aa.Split(',');
                            Condition con = new Condition();
                            con.type = int.Parse(winconpara[0]);
                            con.conparma = winconpara[1];
                            subMissdata.mWinCons.Add(con);
                        }
                    }
                }

                // Parsed the same way as win_con: null when absent, empty when blank, otherwise
                // one Condition per '|' entry.
                if (node.Attributes.GetNamedItem("star_con") != null)
                {
                    var star_conParam = node.Attributes.GetNamedItem("star_con").Value;
                    subMissdata.mStarCons = new List<Condition>();
                    if (star_conParam != string.Empty)
                    {
                        var star_conPara = star_conParam.Split('|');
                        foreach (var aa in star_conPara)
                        {
                            var winconpara = aa.Split(',');
                            Condition con = new Condition();
                            con.type = int.Parse(winconpara[0]);
                            con.conparma = winconpara[1];
                            subMissdata.mStarCons.Add(con);
                        }
                    }
                }
                if (node.Attributes.GetNamedItem("star_get") != null)
                {
                    var star_get = node.Attributes.GetNamedItem("star_get").Value;
                    subMissdata.star_get =star_get;
                }


                if (node.Attributes.GetNamedItem("baby_catch") != null)
                {
                    var baby_catch = int.Parse(node.Attributes.GetNamedItem("baby_catch").Value);
                    subMissdata.baby_catch = baby_catch;
                }



                subMissdata.starDic =dic1;
				// Throws if the section names a chapter that no chapter row defined, which is why
				// chapters are parsed first.
				NMissionData missdata = mLocalDic [chapterDeps];
                missdata.subs.Add(subMissdata);
			}

            nodeList = xmlDoc.SelectNodes("config/reward/field");

            foreach (XmlNode node in nodeList)
            {
                StarReward reward = new StarReward();
                List<CarbonReward> rewards = new List<CarbonReward>();
                reward.chapter = int.Parse(node.Attributes.GetNamedItem("chapter").Value);
                reward.starnum = int.Parse(node.Attributes.GetNamedItem("starnum").Value);
                reward.index = int.Parse(node.Attributes.GetNamedItem("index").Value);
                // Entries are separated by '|'. Types 1 and 2 use "type-num" and leave id 0, while
                // any other type uses "type-id-num". So "1-100|3-2001-5" gives {type 1, num 100}
                // and {type 3, id 2001, num 5}.
                var arrText = node.Attributes.GetNamedItem("rewards").Value;
                var str1 = arrText.Split('|');

                for (var i = 0; i < str1.Length; i++)
                {
                    CarbonReward carbonReward = new CarbonReward();
                    var param1 = str1[i].Split('-');
                    carbonReward.type = int.Parse(param1[0]);

                    
                    carbonReward.id = 0;
                            carbonReward.num = 0;

                    if (carbonReward.type == 2||carbonReward.type ==1)
                    {
                        
                        

                        carbonReward.num = int.Parse(param1[1]);
                    }
                    else {
                        carbonReward.id = int.Parse(param1[1]);
                        carbonReward.num = int.Parse(param1[2]);
                    }
                    rewards.Add(carbonReward);
                }
                reward.rewards = rewards;
                // Files the reward under its chapter, which must already exist in mLocalDic.
                this.SetStarReward(reward.chapter,reward);
            }
			LocalConfiged = true;
		}
	}

    /// <summary>
    /// Each '|' part has the form "index-round;id_pos,id_pos,...", and empty parts, such as after a
    /// trailing '|', are skipped. Every enemy is tagged with the part index, and rounds reach
    /// AddEnemyRound in text order. For "1-1;1001_2,1002_3|1-2;1003_1", part 1 gets round 1 with
    /// two enemies and then round 2 with one.
    /// </summary>
    private void AnalyzeEnemeyData(string data, Dictionary<int, SencePartData> list)
    {
        string[] mPartEnemy = data.Split('|');
        for (int i = 0; i < mPartEnemy.Length; i++)
        {
            if (mPartEnemy[i] == string.Empty)
                continue;
            EnemyRoundData partEnemicData = new EnemyRoundData();
            var tt = mPartEnemy[i].Split(';');
            var t1 = tt[0];
            var arrt1 = t1.Split('-');
            int index = int.Parse(arrt1[0]);
            int Round = int.Parse(arrt1[1]);
            var t2 = tt[1];


            var arrt2 = t2.Split(',');
            List<SimpleEnemy> Enemys = new List<SimpleEnemy>();
            for (int j = 0; j < arrt2.Length; j++)
            {
                var es = arrt2[j];
                var arres = es.Split('_');
                SimpleEnemy enemy = new SimpleEnemy();
                enemy.id = int.Parse(arres[0]);
                enemy.pos = int.Parse(arres[1]);
                enemy.index = index;
                Enemys.Add(enemy);
            }

            partEnemicData.Round = Round;
            partEnemicData.Enemys = Enemys;
            AddEnemyRound(list, index, partEnemicData);
        }
    }

    /// <summary>
    /// Creates the part entry the first time an index appears and appends later rounds to it, so
    /// rounds keep their parse order within a part.
    /// </summary>
    private  void AddEnemyRound(Dictionary<int, SencePartData> list, int index,EnemyRoundData round) {
        if (list.ContainsKey(index))
        {
            list[index].mEnemyRounds.Add(round);
        }
        else {
            SencePartData data = new SencePartData();
            data.mEnemyRounds = new List<EnemyRoundData>();
            data.Index = index;
            data.mEnemyRounds.Add(round);
            list[index] = data;
        }

    }

	/// <summary>
	/// Returns the chapter by its chapter_index, or null when it is unknown.
	/// </summary>
	public NMissionData GetMissionData (int no)
	{
		if (!LocalConfiged)
			Config ();
		if (mLocalDic.ContainsKey (no)) {
			return mLocalDic [no];
		} else {
			return null;
		}
	}
	/// <summary>
	/// 获取副本数据
	/// </summary>
	/// <returns>The sub mission data.</returns>
	/// <param name="no">副本编号</param>
	/// <param name="subNo">子副本编号</param>
	public SubNMissionData GetSubMissionData (int no, int subNo)
	{
		// Scans the chapter's sections in file order and returns the first whose number matches;
		// it returns null when the chapter or the section is missing.
		if (!LocalConfiged)
			Config ();
		if (mLocalDic.ContainsKey (no)) {
			NMissionData t = mLocalDic [no];
            int count = t.subs.Count;
			for (int i = 0; i < count; i++) {
				
                if (t.subs[i].no == subNo) {
                    return t.subs[i];
				}
			}
		} else {
			return null;
		}
		return null;
	}

    /// <summary>
    /// Does not call Config and indexes mLocalDic directly, so Config must already have run and the
    /// chapter must exist; a chapter without reward rows gives null.
    /// </summary>
    public List<StarReward> GetChapterReward(int chapter) {
        return mLocalDic[chapter].starrewards;
    }

    public void SetStarReward(int chapter,StarReward reward)
    {

        // The list is created on the first reward for a chapter, so chapters without rewards keep
        // starrewards null.
        if (mLocalDic[chapter].starrewards == null)
        {
            List<StarReward> list = new List<StarReward>();
            mLocalDic[chapter].starrewards = list;
        }

        // StarReward does not override Equals, so Contains matches only the same instance; each
        // parsed reward is a new object and is therefore added.
        if (!mLocalDic[chapter].starrewards.Contains(reward))
        {
            mLocalDic[chapter].starrewards.Add(reward);
        }
        else
        {
            Debug.Log("have contain reward");
        }
    }
}

public class NMissionData : MissionData
{
    public List<SubNMissionData> subs;
}

public class SubNMissionData : SubMissionData
{
    public SubNMissionData () { 
        
    }

    
}

public class SMissionData : MissionData
{

    public List<SubSMissionData> subs;
}

public class SubSMissionData : SubMissionData
{
    public SubSMissionData()
    {
    }

    public string condition;

    /// <summary>
    /// condition has the form "chapter-section", and an empty one always passes. Otherwise the main
    /// role's progress from GetMissionChapterSection(0), read as chapter then section, must be in a
    /// later chapter, or in the same chapter at an equal or later section. For "2-3", progress 3-1
    /// and 2-3 pass while 2-2 fails.
    /// </summary>
    public bool CheckCondition() {
        if (condition == string.Empty)
        {
            return true;
        }
        var tt = condition.Split('-');
        var aa = int.Parse(tt[0]);
        var bb = int.Parse(tt[1]);
        var temp = ServiceManager.ServiceScene.GetMainRole().GetMissionChapterSection(0);
        if (temp[0] > aa || (temp[0] == aa && temp[1] >= bb)) {
            return true;
        }

        return false;
    }
}

public class MissionData 
{
	public int no;
	public string name;
	public string desc;
    public List<StarReward> starrewards;
}

public class SubMissionData 
{
    public string bosspath = "force/icons/role/1000004";//boss图片
    public int rolecreate = 1;//进入副本时角色的方位
    public int fightmode;
    public int no;//子副本
    public int isBoss;
    public string name;
    public string desc;
    public string map;
    public string enemy;
    public int drop_gold;
    public string fight_time;
    public int fightpower;
    public int sceneType = 3;
    public int show_award;//是否显示本关物品掉落(0不显示 1显示)
    public string try_obj = string.Empty;
    public string star_get = "1,-1,1000;2,-1,1000;3,-1,1000";
    
   

    /// <summary>
    /// Filled from star_time by Config as three key-value pairs.
    /// </summary>
    public Dictionary<int, int> starDic;

    public int storyid;
    public int try_baby;
    public Dictionary<int, MEnemyInfoData> mEnmeyInfo;
    public Dictionary<int, MStoryData> mStroy;

    public List<Condition> mWinCons;
    public List<Condition> mStarCons;

    public int baby_catch;

    /// <summary>
    /// Keyed by the part index from monster_arr; each value holds that part's rounds in parse
    /// order.
    /// </summary>
    public Dictionary<int, SencePartData> mRoundEnemys;

    /// <summary>
    /// Returns the enemy info for the round, or null when none was configured; Config sets
    /// mEnmeyInfo for every section it parses.
    /// </summary>
    public MEnemyInfoData GetMissEnemyInfo(int round) {
        if(mEnmeyInfo.ContainsKey(round)){
            return mEnmeyInfo[round];
        }
        return null;
    }
}

public class StarReward {
    public int chapter;
    public int index;
    public int starnum;
    public List<CarbonReward> rewards;
}

public class CarbonReward {
    public enum BONUSTYOE { GOLD = 1, COIN = 2, ITEM = 3, NPC = 4, BABYEXP = 6 }//type: 1钻石 2金钱 3道具 4英雄 6宝宝经验
    public int type;
    public int id;
    public int num;
}

public class Condition
{
    public int type;
    public string conparma;
}


public class SencePartData
{
    public int Index;
    public List< EnemyRoundData> mEnemyRounds;
}

public class EnemyRoundData
{
    public int Round;
    public List<SimpleEnemy> Enemys;
}

public class MEnemyInfoData
{
    public int round;
    public int npcid;

    public void ShowEnemyInfo() {
        // Sets the NPC on the shared controller instance, then initialises its UI.
        EnemyInfoController.getInstance().SetNpcData(npcid);
        EnemyInfoController.getInstance().InitUI();
    }
}



public class MStoryData
{
    public int round;
    public int storyid;
}
