/*
 * Parses shop XML text into ShopsData records keyed by id and answers lookups over them. Text
 * arrives through the Data setter, or from a Resources asset in debug mode. Config parses it once
 * into mLocaDic, and getShopsData calls Config on demand. The GetAll* methods read mLocaDic
 * directly, so Config must have run before they are called. Each returns a fresh list of ids
 * filtered by tab or hot.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class ShopConfigVO : BaseConfigVO
{

    private string mData;

	public string XmlName = "shop_conf";
    private string mDebugPath = "force/config/shop_conf";

    private Dictionary<int, ShopsData> mLocaDic;


    /// <summary>
    /// Write-only. When IResManager.ResDebug is true, the assigned value is ignored and the text is
    /// read from the TextAsset at mDebugPath. Either way nothing is parsed until Config runs, and
    /// assigning does not reset LocalConfiged.
    /// </summary>
    public string Data
    {
        set
        {
            if (IResManager.ResDebug)
            {
                if (IResManager.ResDebug)
                {
                    TextAsset text = Resources.Load(mDebugPath, typeof(TextAsset)) as TextAsset;
                    mData = text.text;
                }
                else
                {
                    this.mData = value;
                }
            }
            else
            {
                this.mData = value;
            }
        }
    }
    /// <summary>
    /// Parses only while LocalConfiged is false. Every field node must carry all eight attributes
    /// as integers. A missing attribute makes GetNamedItem return null and .Value throw, and a
    /// non-number makes int.Parse throw.
    /// </summary>
    public override void Config()
    {
        if (LocalConfiged == false)
        {
            mLocaDic = new Dictionary<int, ShopsData>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            XmlNodeList nodeList = doc.SelectNodes("config/shop/field");
            foreach (XmlNode node in nodeList)
            {
                ShopsData mShopsData = new ShopsData();
                mShopsData.tab = int.Parse(node.Attributes.GetNamedItem("tab").Value);
                mShopsData.type = int.Parse(node.Attributes.GetNamedItem("type").Value);
                mShopsData.id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                mShopsData.num = int.Parse(node.Attributes.GetNamedItem("num").Value);
                mShopsData.coin = int.Parse(node.Attributes.GetNamedItem("coin").Value);
                mShopsData.gold = int.Parse(node.Attributes.GetNamedItem("gold").Value);
                mShopsData.sales = int.Parse(node.Attributes.GetNamedItem("sales").Value);
                mShopsData.hot = int.Parse(node.Attributes.GetNamedItem("hot").Value);

                // Dictionary.Add throws on a repeated id, so ids must be unique across the whole
                // file.
                mLocaDic.Add(mShopsData.id, mShopsData);
            }

            LocalConfiged = true;
        }
    }

    /// <summary>
    /// Parses on first use and returns null for an unknown id rather than throwing.
    /// </summary>
    public ShopsData getShopsData(int id)
    {
        if (LocalConfiged == false)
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
    /// Copies the keys, so callers can change the returned list without touching mLocaDic.
    /// </summary>
    public List<int> GetAllShopsId()
    {
        List<int> ids = new List<int>();
        foreach (int id in mLocaDic.Keys)
        {
            ids.Add(id);
        }
        return ids;
    }

    /// <summary>
    /// Returns ids whose tab is 1. The sibling methods below do the same for tabs 3, 2, 4 and 5.
    /// Order follows the dictionary's enumeration, and an empty list means no record matched.
    /// </summary>
    public List<int> GetAllHeroShopId()
    {
        List<int> ids = new List<int>();
        foreach (ShopsData data in mLocaDic.Values)
        {
            if (data.tab == 1)
            {
                ids.Add(data.id);
            }
        }
        return ids;
    }
    public List<int> GetAllPanterShopId()
    {
        List<int> ids = new List<int>();
        foreach (ShopsData data in mLocaDic.Values)
        {
            if (data.tab == 3)
            {
                ids.Add(data.id);
            }
        }
        return ids;
    }
    public List<int> GetAllEquipmentShopId()
    {
        List<int> ids = new List<int>();
        foreach (ShopsData data in mLocaDic.Values)
        {
            if (data.tab == 2)
            {
                ids.Add(data.id);
            }
        }
        return ids;
    }

    public List<int> GetAllGemShopId()
    {
        List<int> ids = new List<int>();
        foreach (ShopsData data in mLocaDic.Values)
        {
            if (data.tab == 4)
            {
                ids.Add(data.id);
            }
        }
        return ids;
    }
    public List<int> GetAllPropShopId()
    {
        List<int> ids = new List<int>();
        foreach (ShopsData data in mLocaDic.Values)
        {
            if (data.tab == 5)
            {
                ids.Add(data.id);
            }
        }
        return ids;
    }

    /// <summary>
    /// Filters on hot rather than tab, so one id can appear in two lists. For example, a record
    /// with tab 2 and hot 1 is returned both here and by GetAllEquipmentShopId.
    /// </summary>
    public List<int> GetAllHotShopId()
    {
        List<int> ids = new List<int>();
        foreach (ShopsData data in mLocaDic.Values)
        {
            if (data.hot == 1)
            {
                ids.Add(data.id);
            }
        }
        return ids;
    }
}

public class ShopsData
{
    public int id;
    public int tab;
    public int hot;
    public int type;
    public int num;
    public int coin;
    public int gold;
    public int sales;
}
