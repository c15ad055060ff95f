/*
 * Loads decoration definitions from an XML config into a dictionary keyed by id and serves lookups
 * from it. The Data setter stores the raw XML text. In resource-debug mode it ignores the assigned
 * value and reads a bundled TextAsset instead. Config parses once, guarded by the inherited
 * LocalConfiged flag. Both lookups call Config lazily, so Data must be set before the first
 * lookup.
 */
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
//家园装饰的配置数据
public class DecoConfigVO : BaseConfigVO{
    public string XmlName = "deco_conf";

    private string mDebugPath = "force/config/deco_conf";
    private string mData;
    private Dictionary<int,DecoData> mLocalDic;

    public string Data {
        // In debug mode the asset at mDebugPath must exist, because its text is read directly.
        set {
            if (IResManager.ResDebug){
                TextAsset instance = Resources.Load(mDebugPath, typeof(TextAsset)) as TextAsset;
                mData  = instance.text;
            } else {
                mData = value;
            }
        }
    }
    // 配置解析
    public override void Config() {
        if (!LocalConfiged) {
            mLocalDic = new Dictionary<int, DecoData>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            XmlNodeList xl = doc.SelectNodes("config/field");
            foreach (XmlNode node in xl) {
                // Each of the eight attributes must be present and the integer ones must parse.
                // Otherwise the exception leaves LocalConfiged false, and the next call rebuilds
                // the dictionary from scratch.
                int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                int heroindex = int.Parse(node.Attributes.GetNamedItem("heroindex").Value);
                string name = node.Attributes.GetNamedItem("name").Value;
                string desc = node.Attributes.GetNamedItem("desc").Value;
                int type = int.Parse(node.Attributes.GetNamedItem("type").Value);
                string model = node.Attributes.GetNamedItem("model").Value;
                string icon = node.Attributes.GetNamedItem("icon").Value;
                int cost = int.Parse(node.Attributes.GetNamedItem("cost").Value);
                DecoData detail = new DecoData();
                detail.id = id;
                detail.name = name;
                detail.desc = desc;
                detail.type = type;
                detail.model = model;
                detail.icon = icon;
                detail.cost = cost;
                detail.heroindex = heroindex;
                mLocalDic.Add(id, detail);
            }
            LocalConfiged = true;
        }
    }

    public DecoData GetData(int id){
        if(!LocalConfiged){
            Config();
        }
        // An unknown id yields null rather than throwing.
        if (mLocalDic.ContainsKey(id)) {
            return mLocalDic[id];
        }
        return null;
    }

    //返回所有装饰
    public List<DecoData> GetAllDecoData(){
        if(!LocalConfiged){
            Config();
        }
        // Returns a fresh list, so callers can add or remove entries without touching the cache,
        // though the DecoData objects themselves are shared.
        List<DecoData> temp = new List<DecoData>();
        foreach (DecoData d in mLocalDic.Values){
            temp.Add(d);
        }
        return temp;
    }
}

public class DecoData{
	public int id;
    public int heroindex;
	public string name;
	public string desc;
    public int type;
	public string model;
	public string icon;
    public int cost;
}
