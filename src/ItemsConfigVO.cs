/*
 * Parses the item XML into one table holding both tool items and gear, plus a separate debris shop
 * table, and answers lookups and type-filtered id lists over them. Tool items become PropData and
 * gear becomes EquitmentData, both stored as ItemsData under their id. The two sections therefore
 * share one id space, and an id repeated across them makes Add throw. Data supplies the text and
 * Config parses it once; the single-item getters call Config themselves, while the list and debris
 * methods expect it to have run already.
 */
using System.Collections.Generic;
using System;
using System.Xml;
using UnityEngine;

public class ItemsConfigVO : BaseConfigVO
{

    public string XmlName = "item_conf";

    /// <summary>
    /// Raw XML set through Data; in debug resource mode it is loaded from mDebugPath instead.
    /// </summary>
    private string mData;

    /// <summary>
    /// Tool items and gear together, keyed by item id; the getters cast each entry to its concrete
    /// type.
    /// </summary>
    private Dictionary<int, ItemsData> mLocalDic;
    /// <summary>
    /// Debris shop rows keyed by their own entry id, separate from the item ids.
    /// </summary>
    private Dictionary<int, DebrisShop> mLocalDic2;
    private string mDebugPath = "force/config/item_conf";

    public string Data
    {
        set
        {
            if (IResManager.ResDebug)
            {

                UnityEngine.TextAsset asset = UnityEngine.Resources.Load(mDebugPath, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
                mData = asset.text;

            }
            else
            {
                mData = value;
            }
        }
    }

    /// <summary>
    /// Parses tool items, then gear, then the debris shop. LocalConfiged is set only after all
    /// three succeed, so a failed parse leaves it false and the next call rebuilds both
    /// dictionaries.
    /// </summary>
    public override void Config()
    {
        if (!LocalConfiged)
        {
            mLocalDic = new Dictionary<int, ItemsData>();
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(mData);

            #region 道具
            // Every tool item attribute is required; a missing one makes GetNamedItem return null
            // and the read throws.
            XmlNodeList nodelist = xml.SelectNodes("config/toolitem/field ");
            foreach (XmlNode node in nodelist)
            {
                PropData data = new PropData();
                data.id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                data.icon = node.Attributes.GetNamedItem("icon").Value;
                data.cardmode = node.Attributes.GetNamedItem("model").Value;
                data.type = int.Parse(node.Attributes.GetNamedItem("type").Value);
                data.subtype = int.Parse(node.Attributes.GetNamedItem("subtype").Value);
                data.quality = int.Parse(node.Attributes.GetNamedItem("quality").Value);
                data.name = node.Attributes.GetNamedItem("name").Value;
                data.desc = node.Attributes.GetNamedItem("desc").Value;
                data.sale = int.Parse(node.Attributes.GetNamedItem("sale").Value);
                data.value = int.Parse(node.Attributes.GetNamedItem("attrValue").Value);
                data.cansale = int.Parse(node.Attributes.GetNamedItem("canSell").Value);
                data.maxnum = int.Parse(node.Attributes.GetNamedItem("maxNum").Value);
                data.limittime = int.Parse(node.Attributes.GetNamedItem("limitTime").Value);
                data.kuang = node.Attributes.GetNamedItem("kuang").Value;
                mLocalDic.Add(data.id, data);
            }

            #endregion


            #region 装备
            // props, sets and sets2 are scratch buffers that every gear row reuses.
            string props = string.Empty;
            string[] sets = null;
            string[] sets2 = null;
            nodelist = xml.SelectNodes("config/gear/field");
            foreach (XmlNode node in nodelist)
            {
                EquitmentData data = new EquitmentData();
                data.id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                data.icon = node.Attributes.GetNamedItem("icon").Value;
                data.cardmode = node.Attributes.GetNamedItem("model").Value;
                data.type = int.Parse(node.Attributes.GetNamedItem("type").Value);
                data.subtype = int.Parse(node.Attributes.GetNamedItem("subtype").Value);
                data.evolutionId = int.Parse(node.Attributes.GetNamedItem("evolution").Value);
                // An empty quality attribute defaults to 1; a non-empty one must be an integer.
                string quality = node.Attributes.GetNamedItem("quality").Value;
                if (quality != string.Empty)
                {
                    data.quality = int.Parse(quality);
                }
                else
                {
                    data.quality = 1;
                }
                data.name = node.Attributes.GetNamedItem("name").Value;
                data.desc = node.Attributes.GetNamedItem("desc").Value;
                data.exp = int.Parse(node.Attributes.GetNamedItem("exp").Value);
                data.maxnum = int.Parse(node.Attributes.GetNamedItem("maxNum").Value);
                data.levelmax = int.Parse(node.Attributes.GetNamedItem("level_max").Value);

                // maxbuff is type-amount and needs both parts, so 4-30 gives maxeffecttype 4 and
                // maxeffectnum 30.
                string maxbuffs = node.Attributes.GetNamedItem("maxbuff").Value;
                sets = maxbuffs.Split('-');
                int maxbuffid = int.Parse(sets[0]);
                int maxbuffnum = int.Parse(sets[1]);

                data.maxeffecttype = maxbuffid;
                data.maxeffectnum = maxbuffnum;
                data.baseprops = new List<EquitmentProp>();
                data.inc_props = new List<EquitmentProp>();
                // nature lists base properties as numtype-type-value groups separated by '|', so
                // 1-2-50|1-3-20 gives two entries. A group that does not split on '-', such as an
                // empty attribute, is skipped.
                props = node.Attributes.GetNamedItem("nature").Value;
                sets = props.Split('|');
                if (sets.Length > 0)
                {
                    foreach (string set in sets)
                    {
                        sets2 = set.Split('-');
                        if (sets2.Length > 1)
                        {
                            EquitmentProp p = new EquitmentProp();
                            p.PropNumType = int.Parse(sets2[0]);
                            p.PropType = int.Parse(sets2[1]);
                            p.PropValue = int.Parse(sets2[2]);
                            data.baseprops.Add(p);
                        }
                    }
                }

                // mature uses the same group format and fills inc_props instead.
                props = node.Attributes.GetNamedItem("mature").Value;

                sets = props.Split('|');
                if (sets.Length > 0)
                {
                    foreach (string set in sets)
                    {
                        sets2 = set.Split('-');
                        if (sets2.Length > 1)
                        {
                            EquitmentProp p = new EquitmentProp();
                            p.PropNumType = int.Parse(sets2[0]);
                            p.PropType = int.Parse(sets2[1]);
                            p.PropValue = int.Parse(sets2[2]);
                            data.inc_props.Add(p);
                        }
                    }
                }
                mLocalDic.Add(data.id, data);
            }

            #endregion

            // Each debris shop row maps an entry id to an item id and a cost; a duplicate entry id
            // makes Add throw.
            mLocalDic2 = new Dictionary<int, DebrisShop>();
            nodelist = xml.SelectNodes("config/debrisshop/field");
            foreach (XmlNode node in nodelist)
            {
                DebrisShop data = new DebrisShop();
                data.id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                data.itemid = int.Parse(node.Attributes.GetNamedItem("itemid").Value);
                data.cost = int.Parse(node.Attributes.GetNamedItem("cost").Value);
                mLocalDic2.Add(data.id, data);
            }
            LocalConfiged = true;
        }

    }

    public ItemsData GetItemData(int id)
    {
        if (!LocalConfiged)
        {
            Config();
        }

        if (mLocalDic.ContainsKey(id))
        {
            return mLocalDic[id];
        }
        return null;
    }

    /// <summary>
    /// Runs Config lazily, returns null for an unknown id, and expects the id to belong to a tool
    /// item row because of the cast.
    /// </summary>
    public PropData GetPropData(int id)
    {
        if (!LocalConfiged)
        {
            Config();
        }

        if (mLocalDic.ContainsKey(id))
        {
            return (PropData)mLocalDic[id];
        }
        return null;
    }

    /// <summary>
    /// Same as GetPropData, but the cast expects the id to belong to a gear row.
    /// </summary>
    public EquitmentData GetEquitmentData(int id)
    {
        if (!LocalConfiged)
        {
            Config();
        }

        if (mLocalDic.ContainsKey(id))
        {
            return (EquitmentData)mLocalDic[id];
        }
        return null;
    }

    /// <summary>
    /// Filters on each row's type attribute across both sections: 2 here, 1 in GetAllProp and 5 in
    /// GetAllGem. Results follow dictionary order.
    /// </summary>
    public List<int> GetAllEquipment()
    {
        List<int> equipmentList = new List<int>();
        foreach (ItemsData data in mLocalDic.Values)
        {
            if (data.type == 2)
            {
                equipmentList.Add(data.id);
            }
        }
        return equipmentList;
    }

    public List<int> GetAllProp()
    {
        List<int> propList = new List<int>();
        foreach (ItemsData data in mLocalDic.Values)
        {
            if (data.type == 1)
            {
                propList.Add(data.id);
            }
        }
        return propList;
    }

    public List<int> GetAllGem()
    {
        List<int> propList = new List<int>();
        foreach (ItemsData data in mLocalDic.Values)
        {
            if (data.type == 5)
            {
                propList.Add(data.id);
            }
        }
        return propList;
    }

    /// <summary>
    /// Returns a new list of every debris shop row in dictionary order.
    /// </summary>
    public List<DebrisShop> GetAllDebrisShopData()
    {
        List<DebrisShop> eqsList = new List<DebrisShop>();

        foreach (DebrisShop data in mLocalDic2.Values)
        {

            eqsList.Add(data); ;
        }
        return eqsList;
    }

    /// <summary>
    /// Returns the debris entry's cost, or 0 for an unknown id; Config must have run first.
    /// </summary>
    public int GetItemShopCost(int _id)
    {
        if (mLocalDic2.ContainsKey(_id))
        {
            return mLocalDic2[_id].cost;
        }
        return 0;
    }
}
