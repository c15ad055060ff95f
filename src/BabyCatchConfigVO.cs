/*
 * Parses the baby-catch table from config/field into BabyCatchData keyed by id, keeping cost,
 * paycode and baby as raw attribute strings. GetData triggers the parse on first use.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

public class BabyCatchConfigVO : BaseConfigVO
{
    public string XmlName = "babycatch_conf";
    private string mData;
    private string mDebugPath = "force/config/babycatch_conf";
    public string Data
    {
        set
        {
            if (IResManager.ResDebug)
            {
                var instance = Resources.Load(mDebugPath, typeof(TextAsset)) as TextAsset;
                mData = instance.text;
            }
            else
            {
                mData = value;
            }
        }
    }
    Dictionary<int, BabyCatchData> mLocalDic = null;
    public override void Config()
    {
        if (!LocalConfiged)
        {
            mLocalDic = new Dictionary<int, BabyCatchData>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);

            XmlNodeList xmlNode = doc.SelectNodes("config/field");
            foreach (XmlNode node in xmlNode)
            {
                int _id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                // cost and baby are stored exactly as written, with no splitting or number parsing
                // here.
                string _cost = node.Attributes.GetNamedItem("cost").Value;
                string _paycode = (node.Attributes.GetNamedItem("paycode").Value);
                string _babyids = node.Attributes.GetNamedItem("baby").Value;

                BabyCatchData data = new BabyCatchData();
                data.id = _id;
                data.cost = _cost;
                data.paycode = _paycode;
                data.baby = _babyids;
                // Uses indexer assignment rather than Add, so a repeated id overwrites the earlier
                // entry instead of throwing. The last entry in document order wins.
                mLocalDic[_id] = data;
            }

            LocalConfiged = true;
        }
    }

    public BabyCatchData GetData(int id)
    {
        if (!LocalConfiged)
        {
            Config();

        }
        if (mLocalDic.ContainsKey(id))
        {
            return mLocalDic[id];

        }
        // An id absent from the table gives null.
        return null;
    }
}
///<summary>
///从服务器读取
///</summary>
public class BabyCatchData
{
    public int id;

    public string paycode;

    public string cost;

    public string baby;
}
