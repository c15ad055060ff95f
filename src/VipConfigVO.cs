/*
 * Parses the VIP configuration XML into two lookups: reward items keyed by "vip-id" strings, and
 * level descriptions with payment id and money keyed by VIP level. Data must be set before Config
 * runs; in resource debug mode the setter ignores the value and loads the bundled text asset.
 * Config builds the lookups once, guarded by LocalConfiged, and the getters call it when needed.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class VipConfigVO :BaseConfigVO{

    private string mData;
    public string XmlName = "vip_conf";
    private string mDebugPath = "force/config/vip_conf";
    Dictionary<string,VipData> mLocalDic;
    Dictionary<int, RewardInfoData> mLocalDic2; 

    public string Data
    {
        set
        {
            // In debug mode the value passed in is ignored.
            if (IResManager.ResDebug)
            {
                var textAsset = Resources.Load(mDebugPath, typeof(TextAsset)) as TextAsset;
                mData = textAsset.text;
            }
            else
            {
                mData = value;
            }
        }
    }

    public override void Config()
    {
        //如果配置没进行初始化，则开始初始化配置
        if (!LocalConfiged)
        {

            //初始化存放VIP的字典
            mLocalDic = new Dictionary<string, VipData>();

            //初始化存放VIP的字典2
            mLocalDic2 = new Dictionary<int, RewardInfoData>();

            //读取XML文档
            var xmldoc = new XmlDocument();

            //初始化内容
            xmldoc.LoadXml(mData);

            //选择VIP节点
            var nodeList = xmldoc.SelectNodes("config/vip/item");

            //遍历道具，初始化VIP内容
            foreach (XmlNode node in nodeList)
            {
                var vipdata = new VipData();
                vipdata.item1 = int.Parse(node.Attributes.GetNamedItem("item1").Value);
                vipdata.num = int.Parse(node.Attributes.GetNamedItem("num").Value);
                vipdata.vip = int.Parse(node.Attributes.GetNamedItem("vip").Value);
                vipdata.id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                // Key made from the level and id, e.g. vip 2 and id 5 give "2-5". Dictionary.Add
                // throws if two items share a key.
                string index = vipdata.vip + "-" + vipdata.id;
                mLocalDic.Add(index, vipdata);
            }

            //选择VIP描述节点
            nodeList = xmldoc.SelectNodes("config/desc/des");

            //遍历道具，初始化VIP描述内容
            foreach (XmlNode node in nodeList)
            {
                var vipInfo = new RewardInfoData();
                vipInfo.vip = int.Parse(node.Attributes.GetNamedItem("vip").Value);
                vipInfo.payid = node.Attributes.GetNamedItem("payid").Value;
                vipInfo.money = int.Parse(node.Attributes.GetNamedItem("money").Value);
                vipInfo.desc = node.Attributes.GetNamedItem("des1").Value;
                // Add throws if two descriptions give the same vip level.
                mLocalDic2.Add(vipInfo.vip, vipInfo);
            }
            LocalConfiged = true;
        }
    }


    public VipData GetVipData(string reward)
    {
          if (!LocalConfiged)
        {
            Config();
        }
        if (mLocalDic.ContainsKey(reward))
        {
            return mLocalDic[reward];
        }
        return null;
    }

    public RewardInfoData GetRewardInfoData(int vip)
    {
        if (!LocalConfiged)
        {
            Config();
        }
        if (mLocalDic2.ContainsKey(vip))
        {
            return mLocalDic2[vip];
        }
        return null;
    }

    /// <summary>
    /// Returns the money of the highest level from 1 up to level, stopping at the first level that
    /// has no description. If levels 1 to 3 exist and level is 5, level 3's money is returned. A
    /// level of 0 or less returns 0.
    /// </summary>
    public int GetVipUpCostMonwy(int level)
    {
        int vipmoney = 0;
        RewardInfoData data = null;
        for (int i = 1; i <= level; i++)
        {
            data = GetRewardInfoData(i);
            if (data == null)
            {
                break;
            }
            vipmoney = data.money;
        }
        return vipmoney;
    }

    /// <summary>
    /// Does not call Config, so the lookups must already be built. Returns 0 when no description
    /// has this level.
    /// </summary>
    public int GetVipUpMoney(int level)
    {

        int vipmoney = 0;
        foreach (RewardInfoData data in mLocalDic2.Values)
        {
            if (level == data.vip)
            {
                vipmoney = data.money;
            }
        }
        return vipmoney;
    } 

}
public class VipData
{
    public int id;
    public int item1;
    public int num;
    public int vip; 
}

public class RewardInfoData
{
    public int vip;
    public string payid;
    public int money;
    public string desc;
}
