/*
 * Loads rank tiers from config/rank/field elements into RankData objects keyed by id, using the
 * same Data, Config and lazy lookup sequence as the other config classes. It can also return all
 * ids or all entries.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class RankConfigVO : BaseConfigVO
{
    public string XmlName = "Rank_conf";
	
    private string mData;
	
    private Dictionary<int, RankData> mLocalDic;
	
    private string mDebugPath = "force/config/Rank_conf";
	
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

    public override void Config()
    {
        // A repeated id throws from Dictionary.Add and leaves LocalConfiged false.
        if (!LocalConfiged)
        {
            mLocalDic = new Dictionary<int, RankData>();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
            XmlNodeList nodeList = xmlDoc.SelectNodes("config/rank/field");

            foreach (XmlNode node in nodeList)
            {
                int id = int.Parse(node.Attributes.GetNamedItem("id").Value);

                string name = node.Attributes.GetNamedItem("name").Value;
                int passnum = int.Parse(node.Attributes.GetNamedItem("passnum").Value);
                int time = int.Parse(node.Attributes.GetNamedItem("time").Value);
                // The change attribute is stored as rankchange.
                int change = int.Parse(node.Attributes.GetNamedItem("change").Value);

           

                RankData data = new RankData();
                data.id = id;
                data.name = name;
                data.passnum = passnum;
                data.time = time;
                data.rankchange = change;           
                mLocalDic.Add(id, data);

                
            }

            LocalConfiged = true;
        }


    }

    /// <summary>
    /// Configures on first use and returns null for an unknown id.
    /// </summary>
    public RankData GetRankData(int id)
    {
        if (!LocalConfiged)
        {
            Config();
        }

        if (mLocalDic.ContainsKey(id))
            return mLocalDic[id];
        return null;
    }

    /// <summary>
    /// Neither this nor GetAllRankData calls Config, so a configuring method must run first or
    /// mLocalDic is null.
    /// </summary>
    public List<int> GetAllRankId()
    {
        List<int> rank = new List<int>();
        foreach (var i in mLocalDic.Keys)
        {
            rank.Add(i);
        }

        return rank;
    }
	
	/// <summary>
	/// The list is new but holds the same RankData objects as the table, so editing an entry
	/// changes what GetRankData returns.
	/// </summary>
	public List<RankData> GetAllRankData()
	{
		List<RankData> list = new List<RankData>();
		
		foreach (var i in mLocalDic.Values)
		{
			list.Add(i);
		}
		
		return list;
	}
}




public class RankData
{
    public int id;
    public string name;//名次名称
    public int passnum;//累计通关次数/第几层
    public int time;//冲关时间
    public int rankchange;//奖品变化情况
}
