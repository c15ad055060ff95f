/*
 * Parses profession entries from the config/field elements of an XML text into OccData objects
 * keyed by id. It uses the same load-once sequence as the other config classes: Data supplies the
 * text, Config parses it once, and GetOccData configures lazily and looks up by id. GetAllOcc
 * lists the loaded ids.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;


public class OccConfigVO : BaseConfigVO
{
    public string XmlName = "occ_conf";
	
    private string mData;
	
    private Dictionary<int, OccData> mLocalDic;
	
    private string mDebugPath = "force/config/occ_conf";
	
    public string Data
    {
        set
        {
            if (IResManager.ResDebug)
            {
                TextAsset datatextga = Resources.Load(mDebugPath, typeof(TextAsset)) as TextAsset;
                mData = datatextga.text;

            }
            else
            {
                mData = value;
            }
        }
    }
	
    /// <summary>
    /// Every attribute read here is required, so a missing one or a repeated id throws, and
    /// LocalConfiged then stays false.
    /// </summary>
    public override void Config()
    {
        if(!LocalConfiged)
        {
            mLocalDic = new Dictionary<int, OccData>();
			
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
            XmlNodeList nodeList = xmlDoc.SelectNodes("config/field");
			
            foreach (XmlNode node in nodeList){
                int id = int.Parse(node.Attributes.GetNamedItem("id").Value);

                string name = node.Attributes.GetNamedItem("name").Value;
                string desc = node.Attributes.GetNamedItem("desc").Value;

              
                // quality comes from the attribute spelled QuityLevel.
                int quality = int.Parse(node.Attributes.GetNamedItem("QuityLevel").Value);

               
                string icon = node.Attributes.GetNamedItem("Icon").Value;
                string modelicon = node.Attributes.GetNamedItem("ModelIcon").Value;
                int skillId = int.Parse(node.Attributes.GetNamedItem("SkillId").Value);              
                int sale = int.Parse(node.Attributes.GetNamedItem("sale").Value); 

                OccData data = new OccData();
                data.id = id;
                data.name = name;
                data.desc = desc;
                data.quality = quality;
                data.icon = icon;
                data.modelicon = modelicon;
                data.skillId = skillId;
                data.sale = sale;

                mLocalDic.Add(id, data);

            }

            LocalConfiged = true;
        }
		
				
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public OccData GetOccData(int id)
    {
        if(!LocalConfiged)
        {
            Config();
        }

        if (mLocalDic.ContainsKey(id))
            return mLocalDic[id];
        return null;
    }

    /// <summary>
    /// Does not call Config, so Config or GetOccData must have run first or mLocalDic is still
    /// null. The result is a new list, so callers may change it without touching the table.
    /// </summary>
    public List<int> GetAllOcc()
    {
        List<int> all = new List<int>();
        foreach (int x in mLocalDic.Keys)
        {
            all.Add(x);
        }

        return all;
    }


}

public class OccData
{
    public int id;//职业ID
    public string name;//职业名称
    public string desc;//描述
    public int quality;//品阶
    public string icon;//图标
    public string modelicon;//模型图
    public int skillId;//技能ID
    public int sale;//出售价格
}
