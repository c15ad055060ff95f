/*
 * Parses the lottery XML once into two id-keyed tables and answers lookups from them. Weighted
 * pools come from config/pool, and each pool has child entries that carry an item, a count and a
 * weight. Milestone rewards come from config/lotteryreward/field, and each is tied to a draw count
 * and a pool. Every getter runs Config on first use, so the Data setter must be called before any
 * lookup.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LotteryConfigVO : BaseConfigVO {
	public string XmlName = "lottery_conf";
	private string mData;
    private string mDebugPath = "force/config/lottery_conf";

	public string Data {
		set {
			// In resource debug mode the passed value is ignored and the text is read from the
			// Resources asset at mDebugPath instead.
			if (IResManager.ResDebug) {
				var res = Resources.Load (mDebugPath, typeof(TextAsset)) as TextAsset;
                mData = res.text;
			} else {
				mData = value;
			}
		}
	}


    private Dictionary<int, LotteryListData> mLocalDic;
    private Dictionary<int, LotteryRewardData> mLocalDic2;
    /// <summary>
    /// Fallback reward returned when no milestone threshold is reached; it is set at the end of
    /// Config.
    /// </summary>
    private LotteryRewardData mLastItem;

    public override void Config() {
        // Parsing happens only while the inherited LocalConfiged flag is false; if any step
        // throws, the flag stays false and the next call starts again with fresh dictionaries.
        if (!LocalConfiged) {
            mLocalDic = new Dictionary<int, LotteryListData>();
            mLocalDic2 = new Dictionary<int, LotteryRewardData>();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);

            var nodeList = xmlDoc.SelectNodes("config/pool");

            foreach (XmlNode node in nodeList) {
                LotteryListData listdata = new LotteryListData();
                listdata.itemlist = new List<LotteryItemData>();
                // Every attribute read here is required: a missing one makes GetNamedItem return
                // null so .Value throws, and a repeated pool id makes Add throw.
                var id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                var totaldegree = int.Parse(node.Attributes.GetNamedItem("total_degree").Value);

                listdata.id = id;
                listdata.totaldegree = totaldegree;

                var itemlist = node.ChildNodes;

                foreach (XmlNode data in itemlist) {
                    LotteryItemData itemdata = new LotteryItemData();
                    var itemid = int.Parse(data.Attributes.GetNamedItem("id").Value);
                    var items_id = int.Parse(data.Attributes.GetNamedItem("itemid").Value);
                    var types = int.Parse(data.Attributes.GetNamedItem("type").Value);
                    var num = int.Parse(data.Attributes.GetNamedItem("num").Value);
                    var degree = int.Parse(data.Attributes.GetNamedItem("degree").Value);

                    itemdata.id = itemid;
                    itemdata.type = types;
                    itemdata.num = num;
                    itemdata.degree = degree;
                    itemdata.itemid = items_id;
                    listdata.itemlist.Add(itemdata);
                }
                mLocalDic.Add(id,listdata);
            }

            nodeList = xmlDoc.SelectNodes("config/lotteryreward/field");
            foreach (XmlNode node in nodeList)
            {
                LotteryRewardData listdata = new LotteryRewardData();
                var id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                var items_id = int.Parse(node.Attributes.GetNamedItem("itemid").Value);
                var types = int.Parse(node.Attributes.GetNamedItem("type").Value);
                var nums = int.Parse(node.Attributes.GetNamedItem("num").Value);
                var counts = int.Parse(node.Attributes.GetNamedItem("count").Value);
                var poos = int.Parse(node.Attributes.GetNamedItem("poolid").Value);
                listdata.id =id;
                listdata.itemid =items_id;
                listdata.type =types;
                listdata.num = nums;
                listdata.cout =counts;
                listdata.poolid =poos;
                mLocalDic2.Add(id, listdata);
            }
            // Looks up the reward whose id equals the number of rewards, so ids must run from 1 to
            // N for this to succeed; with ids 1 to 5 it picks id 5.
            mLastItem = mLocalDic2[mLocalDic2.Count];
            LocalConfiged = true;
        }
    }


    /// <summary>
    /// Returns the first reward, in the dictionary's enumeration order, whose cout is at least the
    /// given count, so rows should be listed in ascending cout. With thresholds 10, 30 and 50, a
    /// count of 25 yields the 30 row and a count of 60 yields mLastItem.
    /// </summary>
    public LotteryRewardData GetNestRewardItem(int cout)
    {
        if (!LocalConfiged)
        {
            Config();
        }
        LotteryRewardData reward = null;
        foreach (LotteryRewardData data in mLocalDic2.Values )
        {
            if (data.cout >= cout)
            {
                reward = data;
                break;
            }
        }
        if (reward == null)
        {
            reward = mLastItem;
        }
        return reward;
    }

    public LotteryRewardData GetLastRewardItem()
    {
        if (!LocalConfiged)
        {
            Config();
        }
        Debug.LogError(mLastItem.id);
        return mLastItem;
    }


    public LotteryListData GetDataList(int id)
    {
        if(! LocalConfiged){
            this.Config();
        }
        if(mLocalDic.Keys.Contains(id)){
            return mLocalDic[id];
        }
        return null;
    }
    /// <summary>
    /// Returns the pool with id 0, or null when the config has none.
    /// </summary>
    public LotteryListData GetDataFirst()
    {
        if (!LocalConfiged)
        {
            this.Config();
        }
        if (mLocalDic.Keys.Contains(0))
        {
            return mLocalDic[0];
        }
        return null;
    }
}

public class LotteryListData {
    public int id = 0;//礼包ID

    public int totaldegree = 0;//总权值

    public List<LotteryItemData> itemlist;
}

public class LotteryRewardData
{
    public int id = 0;//礼包ID
    public int poolid;

    public int cout;//抽取多少次奖励
    public int num = 0;//数量
    public int itemid = 0; //对应物品ID表id
    public int type = 0;
}
public class LotteryItemData
{
    public int id =0 ;//礼包ID
    public int itemid = 0; 
    public int type =0;
    public int num = 0;//数量
    public int degree=0;//权值
}
