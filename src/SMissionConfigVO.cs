/*
 * Builds a two-level mission table from one XML text in three passes. Chapters come from
 * config/chapter/field, keyed by chapter_index. Sections from config/section/field are appended to
 * their chapter's subs list, and star rewards from config/reward/field are attached through
 * SetStarReward. Chapters must be parsed first, because sections and rewards look up their chapter
 * in mLocalDic and throw if it is missing. Compact attribute strings for enemy waves, round
 * stories, conditions and star times are split into dictionaries and lists on each section.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;


public class SMissionConfigVO : BaseConfigVO
{
    public string XmlName = "smission_conf";
	
    private string mData;
	
    private Dictionary<int, SMissionData> mLocalDic;
	
    private string mDebugPath = "force/config/smission_conf";
	
		
    public string Data
    {
        set
        {
            if (IResManager.ResDebug)
            {
                TextAsset datatextga = Resources.Load(mDebugPath, typeof(TextAsset)) as TextAsset;
                mData = datatextga.text;

            }
            else
            {
                mData = value;
            }
        }
    }
	
	
    /// <summary>
    /// LocalConfiged is set only after all three passes. If any pass throws, it stays false and the
    /// next call rebuilds from a new empty dictionary.
    /// </summary>
    public override void Config()
    {
        if(!LocalConfiged)
        {
            mLocalDic = new Dictionary<int, SMissionData>();
			
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
            XmlNodeList nodeList = xmlDoc.SelectNodes("config/chapter/field");
			

            foreach (XmlNode node in nodeList){
			
				SMissionData temData = new SMissionData();			
					
				int itemNo = int.Parse(node.Attributes.GetNamedItem("chapter_index").Value);				
				string itemName = node.Attributes.GetNamedItem("chapter_name").Value;
				string itemDesc = node.Attributes.GetNamedItem("chapter_desc").Value;
				
				temData.no = itemNo;
				temData.name = itemName;
				temData.desc = itemDesc;
				temData.subs = new List<SubSMissionData>();
			
				// A repeated chapter_index throws here.
				mLocalDic.Add(itemNo, temData);
				
			}
			
			XmlNodeList nodeList2 = xmlDoc.SelectNodes("config/section/field");
			
			
			foreach(XmlNode node in nodeList2)
			{
				
				SubSMissionData smData = new SubSMissionData();
				
				
				int chapterNo = int.Parse(node.Attributes.GetNamedItem("chapter").Value);
				smData.no = int.Parse (node.Attributes.GetNamedItem("section_index").Value);
				smData.name = node.Attributes.GetNamedItem("name").Value;
				smData.desc = node.Attributes.GetNamedItem("desc").Value;
				smData.isBoss = int.Parse (node.Attributes.GetNamedItem ("isboss").Value);
				string conditionStr = node.Attributes.GetNamedItem("condition").Value;
				smData.map = node.Attributes.GetNamedItem("map").Value;
				
				if(node.Attributes.GetNamedItem("bossmap") != null)
				{
					smData.bosspath = node.Attributes.GetNamedItem ("bossmap").Value;					
				}				
				smData.rolecreate = int.Parse (node.Attributes.GetNamedItem ("create_pos").Value);
				
				smData.mRoundEnemys = new Dictionary<int, SencePartData>();
				string enemyArr = node.Attributes.GetNamedItem("monster_arr").Value;
				// monster_arr is parsed into mRoundEnemys, grouped by scene part index;
				// AnalyzeEnemeyData describes the format.
				AnalyzeEnemeyData(enemyArr, smData.mRoundEnemys);
				if(node.Attributes.GetNamedItem("story") != null)
				{
					smData.storyid = int.Parse(node.Attributes.GetNamedItem("story").Value);
				}
				
				smData.mStroy = new Dictionary<int, MStoryData>();
				
				// roundstorys holds round-storyid pairs split by '|', so "2-5|4-7" maps round 2 to
				// story 5 and round 4 to story 7. "0" means none, and a repeated round keeps the
				// last pair.
				if(node.Attributes.GetNamedItem("roundstorys") != null)
				{
					string roundStroy = node.Attributes.GetNamedItem("roundstorys").Value;
					
					if(roundStroy != "0")
					{
						string[] strArr = roundStroy.Split('|');
						
						for(int j = 0; j < strArr.Length; j ++)
						{
							
							MStoryData temp = new MStoryData();
							string[] detailInfo = strArr[j].Split('-');
							
							temp.round = int.Parse (detailInfo[0]);
							temp.storyid = int.Parse (detailInfo[1]);
							smData.mStroy[temp.round] = temp;
						}
					}
					
				}
				
				smData.mEnmeyInfo = new Dictionary<int, MEnemyInfoData>();
				
				// enemyinfo uses the same round-npcid format but is required. A value of "0" or an
				// empty value leaves the dictionary empty.
				string detailStr = node.Attributes.GetNamedItem("enemyinfo").Value;
				if(detailStr != "0" && detailStr != string.Empty)
				{
					string[] strArr2 = detailStr.Split('|');
					
					for(int j = 0; j < strArr2.Length; j ++)
					{
						
						MEnemyInfoData temp = new MEnemyInfoData();
						string[] detailInfo = strArr2[j].Split('-');
						temp.round = int.Parse (detailInfo[0]);
						temp.npcid = int.Parse (detailInfo[1]);
						smData.mEnmeyInfo[temp.round] = temp;
					}
					
				}
				
				// Condition lists are '|'-separated type,parameter pairs, so "1,30|2,abc" gives
				// type 1 with "30" and type 2 with "abc". An absent attribute leaves the list
				// null, and an empty one gives an empty list.
				if(node.Attributes.GetNamedItem("win_con") != null)
				{
				string winCons = node.Attributes.GetNamedItem("win_con").Value;
				smData.mWinCons = new List<Condition>();
				
					if(winCons != string.Empty)
					{
						string[] cons = winCons.Split('|');
						
						
						foreach(string str in cons)
						{
							string[] temps = str.Split(',');
							Condition con = new Condition();
							
							con.type = int.Parse(temps[0]);
							con.conparma = temps[1];
							
							smData.mWinCons.Add(con);
						}					
					}
				}
				
				if(node.Attributes.GetNamedItem("star_con") != null)
				{
				string star = node.Attributes.GetNamedItem("star_con").Value;	
				smData.mStarCons = new List<Condition>();
				if(star != string.Empty)
				{
					string[] cons = star.Split('|');
					
					foreach(string str in cons)
					{
						string[] temps = str.Split(',');
						Condition con = new Condition();
						
						con.type = int.Parse(temps[0]);
						con.conparma = temps[1];
						
						smData.mStarCons.Add(con);
					}
				}
					
				}
				if(node.Attributes.GetNamedItem("star_get") != null)
				{
					string starget = node.Attributes.GetNamedItem("star_get").Value;
					smData.star_get = starget;
				}
				
				if(node.Attributes.GetNamedItem("baby_catch") != null)
				{
					int babycatch = int.Parse(node.Attributes.GetNamedItem("baby_catch").Value);
					smData.baby_catch = babycatch;
				}
				
				smData.condition = conditionStr;
				smData.drop_gold = int.Parse (node.Attributes.GetNamedItem("drop_gold").Value);
				smData.fight_time = node.Attributes.GetNamedItem("time").Value; 
				smData.fightpower = int.Parse(node.Attributes.GetNamedItem("fightpower").Value);
								
				// star_time must hold at least three ';'-separated key,value pairs, so
				// "1,60;2,90;3,120" gives {1:60, 2:90, 3:120}. Only the first three are read, and
				// a repeated key throws.
				string star_time = node.Attributes.GetNamedItem("star_time").Value;
				string[] detailInfo3 = star_time.Split(';');
				string s1 = detailInfo3[0];
				string s2 = detailInfo3[1];
				string s3 = detailInfo3[2];
				string[] detailInfo4;
				Dictionary<int,int> starDic = new Dictionary<int,int>();
				
				detailInfo4 = s1.Split(',');
				starDic.Add(int.Parse(detailInfo4[0]), int.Parse(detailInfo4[1]));
				detailInfo4 = s2.Split(',');
				starDic.Add(int.Parse(detailInfo4[0]), int.Parse(detailInfo4[1]));
				detailInfo4 = s3.Split(',');
				starDic.Add(int.Parse(detailInfo4[0]), int.Parse(detailInfo4[1]));
				
				smData.starDic = starDic;

				// The section's chapter must already exist from the first pass, or the indexer
				// throws KeyNotFoundException.
				SMissionData  parentData = mLocalDic[chapterNo];
				
				parentData.subs.Add(smData);
				
				}//end foreach 			
				
				
				XmlNodeList starNodes = xmlDoc.SelectNodes("config/reward/field");
				
				foreach(XmlNode node in starNodes)
				{
					StarReward data = new StarReward();
					List<CarbonReward> list = new List<CarbonReward>();
					
					data.chapter = int.Parse (node.Attributes.GetNamedItem("chapter").Value);
					data.starnum = int.Parse (node.Attributes.GetNamedItem("starnum").Value);
					data.index = int.Parse (node.Attributes.GetNamedItem("index").Value);
					string rewardStr = node.Attributes.GetNamedItem("rewards").Value;
					
					// Each reward part is dash-separated with the type first. For gold or nugget
					// the second number is the amount and id stays 0. For other types the second
					// number is the id and the third the amount, so 2001-2 after the type gives id
					// 2001 and num 2.
					string[] rewardStrArr = rewardStr.Split('|');
					
					for(int j = 0; j < rewardStrArr.Length; j ++)
					{
						CarbonReward temp = new CarbonReward();
						
						string[] info = rewardStrArr[j].Split('-');
						temp.type = int.Parse(info[0]);
						temp.id = 0;
						temp.num = 0;
						
						if(temp.type == (int)RewardType.gold || temp.type == (int)RewardType.nugget)
						{
							temp.num = int.Parse(info[1]);
						}
						else
						{
							temp.id = int.Parse(info[1]);
							temp.num = int.Parse(info[2]);
						}
						
						list.Add(temp);
					}
					
					data.rewards = list;
					
					SetStarReward(data.chapter, data);
				}
				
				LocalConfiged = true;
        }		
    }
	
	/// <summary>
	/// Counts the chapters loaded, whatever their index values.
	/// </summary>
	public int GetMaxChapter()
	{
		if(!LocalConfiged)
		{
			Config();
		}
		return mLocalDic.Count;
	}
	
	/// <summary>
	/// One less than GetMaxChapter, so with no chapters loaded this is -1.
	/// </summary>
	public int GetMaxChapterAble()
	{
		if(!LocalConfiged)
		{
			Config();
		}
		return mLocalDic.Count - 1;
	}
	
	/// <summary>
	/// data is '|'-separated segments of the form index-round;enemy,enemy, where each enemy is
	/// id_pos. "1-1;1001_2,1002_3|1-2;1003_1" gives scene part 1 with round 1 (enemy 1001 at
	/// position 2, 1002 at 3), then round 2 (1003 at 1). Empty segments, such as one after a
	/// trailing '|', are skipped.
	/// </summary>
	private void AnalyzeEnemeyData(string data, Dictionary<int, SencePartData> list)
	{
		string[] roundStr = data.Split('|');
		
		for(int i = 0; i < roundStr.Length; i ++)
		{
			if(roundStr[i] == string.Empty)
			{
				continue;
			}
			
			
			EnemyRoundData temp = new EnemyRoundData();
			
			string[] info = roundStr[i].Split(';');
			string inStr = info[0];
			string[] inNums = inStr.Split('-');
			int index = int.Parse(inNums[0]);
			int round = int.Parse(inNums[1]);
			string enemysStr = info[1];
			string[] allEnemys = enemysStr.Split(',');
			
			List<SimpleEnemy> temELst = new List<SimpleEnemy>();		
			
			foreach(string oneEnemyStr in allEnemys)
			{
				string[] enemy = oneEnemyStr.Split('_');
				SimpleEnemy enemydata = new SimpleEnemy();
				enemydata.id = int.Parse(enemy[0]);
				enemydata.pos = int.Parse (enemy[1]);
				enemydata.index = index;
				temELst.Add(enemydata);				
			}
			
			temp.Round = round;
			temp.Enemys = temELst;
			
			AddEnemyRound(list, index, temp);

		}
				
	}
	
	/// <summary>
	/// Creates the scene part on the first round seen for an index and appends later rounds in
	/// input order. Round numbers are not sorted or checked for duplicates.
	/// </summary>
	private void AddEnemyRound(Dictionary<int, SencePartData> list, int index,  EnemyRoundData round)
	{
		if(list.ContainsKey(index))
		{
			list[index].mEnemyRounds.Add(round);
		}
		else
		{
			SencePartData temp = new SencePartData();
			temp.mEnemyRounds = new List<EnemyRoundData>();
			temp.Index = index;
			temp.mEnemyRounds.Add(round);
			list[index] = temp;
		}
	}
	

	public SMissionData GetMissionData(int no)
	{
		if(!LocalConfiged)
		{
			Config();
		}
		
		if(mLocalDic.ContainsKey(no))
		{
			return mLocalDic[no];
		}
		return null;
	}
	
	/// <summary>
	/// Searches the chapter's sections in order and returns the first with a matching
	/// section_index. Returns null if the chapter or the section is absent.
	/// </summary>
	public SubSMissionData GetSubMissionData(int no, int subNo)
	{
		if(!LocalConfiged)
		{
			Config();
		}
			
		if(mLocalDic.ContainsKey(no))
        {
            SMissionData data = mLocalDic[no];

            for (int i = 0; i < data.subs.Count; i++)
            {
                if (data.subs[i].no == subNo)
                {
                    return data.subs[i];
                }
            }
        }
        return null;
    }
	
	/// <summary>
	/// Does not run Config and indexes mLocalDic directly, so an unknown chapter throws. A chapter
	/// with no rewards returns null, and the list returned is the one stored on the chapter.
	/// </summary>
	public List<StarReward> GetChapterReward(int chapter)
	{
		return mLocalDic[chapter].starrewards;
	}
	
	/// <summary>
	/// Creates the chapter's reward list on first use. A reward already in the list, by
	/// StarReward's equality, is only logged and not added again. The chapter must already exist.
	/// </summary>
	public void SetStarReward(int chapter, StarReward reward)
	{
		if(mLocalDic[chapter].starrewards == null)
		{
			List<StarReward> tempList = new List<StarReward>();
			mLocalDic[chapter].starrewards = tempList;
		}
		
		if(!mLocalDic[chapter].starrewards.Contains(reward))
		{
			mLocalDic[chapter].starrewards.Add(reward);
		}
		else
		{
			Debug.Log("have contain reward");
		}
	}
}
