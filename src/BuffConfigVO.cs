/*
 * Parses buff definitions from config/buff elements into BuffData keyed by id. GetBuffData runs
 * the parse on first lookup and returns null for unknown ids.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
public class BuffConfigVO : BaseConfigVO
{
    public string XmlName = "buff_conf";
    private string mData;
    private string mDebugPath = "force/config/buff_conf";
    public string Data
    {
        set
        {
            if (IResManager.ResDebug)
            {
                // In debug mode the asset must exist at mDebugPath. The as cast turns a missing or
                // non-text asset into null, and reading text then throws.
                var instance = Resources.Load(mDebugPath, typeof(TextAsset)) as TextAsset;
                mData = instance.text;
            }
            else
            {
                mData = value;
            }
        }
    }
    Dictionary<int, BuffData> mLocalDic = null;
    public override void Config()
    {
        if (!LocalConfiged)
        {
            mLocalDic = new Dictionary<int, BuffData>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            XmlNodeList xmlNode;
            // Buff elements sit directly under config, not under a field element as in the other
            // tables.
            xmlNode = doc.SelectNodes("config/buff");
            foreach (XmlNode node in xmlNode)
            {
                int _id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                BuffData data = new BuffData();
                data.id = _id;

                data.type = int.Parse(node.Attributes.GetNamedItem("bufftype").Value);    //小于0为负面BUFF

                data.buffModel = node.Attributes.GetNamedItem("buffmodel").Value;
                // buffmodel and param are kept as raw strings, and their format is not checked
                // here.
                data.param = node.Attributes.GetNamedItem("param").Value;
                // A repeated id makes Add throw, leaving LocalConfiged false.
                mLocalDic.Add(_id, data);
            }
            LocalConfiged = true;
        }
    }

    public BuffData GetBuffData(int id)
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
public class BuffData
{
    public int id;
    public int type;
    public string buffModel;

    public string param;
}
