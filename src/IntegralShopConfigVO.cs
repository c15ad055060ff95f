/*
 * Parses the points-shop section config/integral/field into IntegralShopsData rows keyed by id and
 * returns id lists filtered by tab value or hot flag. Data supplies the text and Config parses it
 * once. Only getShopsData runs Config on demand; the list methods read the dictionary directly and
 * need Config to have run first.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class IntegralShopConfigVO : BaseConfigVO
{
    public string XmlName = "integralshop_conf";

    /// <summary>
    /// Raw XML set through Data; in debug resource mode it is loaded from mDebugPath and the
    /// assigned value is ignored.
    /// </summary>
    private string mData;

    private Dictionary<int, IntegralShopsData> mLocaDic;
    private string mDebugPath = "force/config/integralshop_conf";

    public string Data
    {
        set
        {
            if (IResManager.ResDebug)
            {

                TextAsset asset = Resources.Load(mDebugPath, typeof(TextAsset)) as TextAsset;
                mData = asset.text;

            }
            else
            {
                mData = value;
            }
        }
    }


    /// <summary>
    /// Every attribute read here is required and must be an integer. A duplicate id makes Add
    /// throw, which leaves LocalConfiged false so a later call rebuilds the table from scratch.
    /// </summary>
    public override void Config()          //读取并初始化积分充值数据
    {
        if (!LocalConfiged)
        {
            mLocaDic = new Dictionary<int, IntegralShopsData>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);

            XmlNodeList nodeList = doc.SelectNodes("config/integral/field");
            foreach (XmlNode node in nodeList)
            {
                IntegralShopsData data = new IntegralShopsData();
                
                data.tab = int.Parse(node.Attributes.GetNamedItem("tab").Value);
                data.type = int.Parse(node.Attributes.GetNamedItem("type").Value);
                data.id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                data.num = int.Parse(node.Attributes.GetNamedItem("num").Value);
                data.integral = int.Parse(node.Attributes.GetNamedItem("integral").Value);
                data.sales = int.Parse(node.Attributes.GetNamedItem("sales").Value);
                data.hot = int.Parse(node.Attributes.GetNamedItem("hot").Value);
                mLocaDic.Add(data.id, data);
            }

            LocalConfiged = true;
           
        }

    }

   

    /// <summary>
    /// Runs Config lazily, then returns the row, or null for an unknown id.
    /// </summary>
    public IntegralShopsData getShopsData(int id)
    {
        if (!LocalConfiged)
        {
            Config();
        }

        if (mLocaDic.ContainsKey(id))
        {
            return mLocaDic[id];
        }
        return null;
    }
    /// <summary>
    /// Copies all ids in dictionary enumeration order into a new list owned by the caller.
    /// </summary>
    public List<int> GetAllShopsId()
    {
        List<int> shopsidList = new List<int>();
        foreach (int id in mLocaDic.Keys)
        {
            shopsidList.Add(id);
        }
        return shopsidList;
    }
   

    /// <summary>
    /// Returns the ids whose tab is 1. The tab lists below work the same way with 3, 2, 4 and 5,
    /// and each list is empty when no row matches.
    /// </summary>
    public List<int> GetAllHeroShopId()
    {

        List<int> heroidList = new List<int>();

        foreach (IntegralShopsData data in mLocaDic.Values)
        {
             if (data.tab == 1)
            {
                heroidList.Add(data.id);
            }
        }
        return heroidList;
    }

    public List<int> GetAllPanterShopId()
    {
        List<int> panteridList = new List<int>();

        foreach (IntegralShopsData data in mLocaDic.Values)
        {
           if (data.tab == 3)
            {
                panteridList.Add(data.id);
            }
        }
        return panteridList;
    }

    public List<int> GetAllEquipmentShopId()
    {
        List<int> eqidList = new List<int>();
        foreach (IntegralShopsData data in mLocaDic.Values)
        {
            if (data.tab == 2)
            {
                eqidList.Add(data.id);
            }
        }
        return eqidList;
    }

    public List<int> GetAllGemShopId()
    {
        List<int> gemidList = new List<int>();
        foreach (IntegralShopsData data in mLocaDic.Values)
        {
            if (data.tab == 4)
            {
                gemidList.Add(data.id);
            }
        }
        return gemidList;
    }

    public List<int> GetAllPropShopId()
    {
        List<int> propidList = new List<int>();

        foreach (IntegralShopsData data in mLocaDic.Values)
        {
            if (data.tab == 5)
            {
                propidList.Add(data.id);
            }
        }
        return propidList;
    }

    /// <summary>
    /// Selects rows whose hot flag is exactly 1, whatever their tab.
    /// </summary>
    public List<int> GetAllHotShopId()
    {
        List<int> propidList = new List<int>();
        foreach (IntegralShopsData data in mLocaDic.Values)
        {
            if (data.hot == 1)
            {
                propidList.Add(data.id);
            }
        }
        return propidList;
    }

    
}

/// <summary>
/// One points-shop row. The list methods filter on tab and hot, and the other fields are stored as
/// read.
/// </summary>
public class IntegralShopsData
{
    public int id;
    public int tab;
    public int hot;
    public int type;
    public int num;
    public int integral;
    public int sales;
   
}
