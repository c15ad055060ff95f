/*
 * Loads the shop's gold and diamond price rows from XML into one table keyed by id. Gold rows
 * carry a diamond price and diamond rows an rmb price, and both also keep typ, amount, icon and
 * payid. Lookups by id parse on first use, while the two listing methods read the table directly.
 */
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 商店
/// </summary>
public class MoneyConfigVO : BaseConfigVO
{
    public string XmlName = "money_conf";
    private string mData;
    private string mDebugPath = "force/config/money_conf";

    public string Data
    {
        set
        {
            // With resource debug mode on, the value passed in is ignored and the text comes from
            // the Resources asset at mDebugPath.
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



    private Dictionary<int, MoneyData> mLocalDic;
    public override void Config()
    {
        // Parses only while the inherited LocalConfiged flag is false; every attribute is
        // required, and a failure leaves the flag false for a retry.
        if (!LocalConfiged)
        {

            mLocalDic = new Dictionary<int, MoneyData>();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);

            var nodeList = xmlDoc.SelectNodes("config/gold/field");
            foreach (XmlNode node in nodeList)
            {
                MoneyData moneydata = new MoneyData();
                var typ = int.Parse(node.Attributes.GetNamedItem("typ").Value);
                var id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                var diamond = int.Parse(node.Attributes.GetNamedItem("diamond").Value);
                var num = int.Parse(node.Attributes.GetNamedItem("num").Value);
                var icon = node.Attributes.GetNamedItem("icon").Value;
                var payid = node.Attributes.GetNamedItem("payid").Value;


                moneydata.typ = typ;
                moneydata.id = id;
                moneydata.diamond = diamond;
                moneydata.num = num;
                moneydata.icon = icon;
                moneydata.payid = payid;
 


                mLocalDic.Add(id, moneydata);
            }

             nodeList = xmlDoc.SelectNodes("config/diamond/field");
            foreach (XmlNode node in nodeList)
            {
                MoneyData moneydata = new MoneyData();
                var typ = int.Parse(node.Attributes.GetNamedItem("typ").Value);
                var id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                var rmb = int.Parse(node.Attributes.GetNamedItem("rmb").Value);
                var num = int.Parse(node.Attributes.GetNamedItem("num").Value);
                var icon = node.Attributes.GetNamedItem("icon").Value;
                var payid = node.Attributes.GetNamedItem("payid").Value;


                moneydata.typ = typ;
                moneydata.id = id;
                moneydata.rmb = rmb;
                moneydata.num = num;
                moneydata.icon = icon;
                moneydata.payid = payid;

                // Both sections share one dictionary, so an id used in the gold section and again
                // here makes Add throw.
                mLocalDic.Add(moneydata.id, moneydata);
            }

            LocalConfiged = true;
        }
    }



    public MoneyData GetMoneyData(int id)
    {
        if (!LocalConfiged)
        {
            Config();
        }
        // Returns null for an id found in neither section.
        if (mLocalDic.ContainsKey(id))
        {
            return mLocalDic[id];
        }
        return null;
    }

    /// <summary>
    /// Does not call Config, so Config must have run first. Selects rows by typ 1 rather than by
    /// source section, in dictionary enumeration order.
    /// </summary>
    public List<int> GetAllGoldShopId()
    {
        List<int> goldshoppath = new List<int>();
        foreach (MoneyData m in mLocalDic.Values) {
            if (m.typ == 1) {
                goldshoppath.Add(m.id);
            }
        }

        return goldshoppath;
    }

    /// <summary>
    /// Works like GetAllGoldShopId but for typ 2, and it also relies on Config having run.
    /// </summary>
    public List<int> GetAllDiamondShop()
    {
        List<int> goldshoppath = new List<int>();
        foreach (MoneyData m in mLocalDic.Values)
        {
            if (m.typ == 2)
            {
                goldshoppath.Add(m.id);
            }
        }

        return goldshoppath;
    }


}
