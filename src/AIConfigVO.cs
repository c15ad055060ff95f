/*
 * Holds the AI table. The Data setter stores raw XML text, and Config parses each config/field
 * element into an AIData keyed by id. GetAIData looks entries up and runs Config first if it has
 * not yet succeeded. In resource-debug mode the setter ignores the assigned value and reads the
 * text asset at mDebugPath instead.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Serialization;

public class AIConfigVO : BaseConfigVO
{
    public string XmlName = "ai_conf";
    private string mData;
    private string mDebugPath = "force/config/ai_conf";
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
    Dictionary<int, AIData> mLocalDic = null;
    public override void Config()
    {
        if (!LocalConfiged)
        {
            mLocalDic = new Dictionary<int, AIData>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);

            XmlNodeList xmlNode = doc.SelectNodes("config/field");
            foreach (XmlNode node in xmlNode)
            {
                // Both attributes must be present and id must be a valid integer. A repeated id
                // makes Add throw, which leaves LocalConfiged false, so the next lookup rebuilds
                // the dictionary from scratch.
                int _id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                string _path = (node.Attributes.GetNamedItem("path").Value);
                AIData data = new AIData();
                data.id = _id;
                data.path = _path;
                mLocalDic.Add(_id, data);
            }
            LocalConfiged = true;
        }
    }

    public AIData GetAIData(int id)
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
}
public class AIData
{
    public int id;

    public string path;

}
