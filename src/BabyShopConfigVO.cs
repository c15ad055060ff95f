/*
 * Parses the baby shop list from config/field into BabyShopData, keyed by the sort attribute
 * rather than id. GetData and GetAllBaby both parse on first use.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
public class BabyShopConfigVO : BaseConfigVO
{
    public string XmlName = "baby_conf";
    private string mData;
    private string mDebugPath = "force/config/baby_conf";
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

    Dictionary<int, BabyShopData> mLocalDic = null;
    public override void Config()
    {
        if (!LocalConfiged)
        {
            mLocalDic = new Dictionary<int, BabyShopData>();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            XmlNodeList xmlNode = doc.SelectNodes("config/field");

            foreach (XmlNode node in xmlNode)
            {
                // The id attribute is stored as heroid.
                int _heroid = int.Parse(node.Attributes.GetNamedItem("id").Value);
                int _viplevel = int.Parse(node.Attributes.GetNamedItem("viplevel").Value);
                int _sort = int.Parse(node.Attributes.GetNamedItem("sort").Value);

                BabyShopData data = new BabyShopData();
                data.heroid = _heroid;
                data.viplevel = _viplevel;
                data.index = _sort;

                // Keyed by sort, so GetData expects a sort value. Two rows sharing a sort make Add
                // throw even if their ids differ.
                mLocalDic.Add(_sort, data);
            }

            LocalConfiged = true;
        }
    }

    public BabyShopData GetData(int id)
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
    ///<summary>
    ///获取保姆列表
    ///</summary>
    public List<BabyShopData> GetAllBaby()
    {
        if (!LocalConfiged)
        {
            Config();
        }
        // Returns a fresh list on each call, so callers can reorder or trim it without touching
        // the dictionary. The order follows the dictionary's enumeration, not the sort values.
        List<BabyShopData> tempList = new List<BabyShopData>();
        foreach (var item in mLocalDic.Values)
        {
            tempList.Add(item);
        }
        return tempList;
    }
}

public class BabyShopData
{
    public int index;//索引
    public int viplevel;//开启条件
    public int heroid;
}
