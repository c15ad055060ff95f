/*
 * Parses team gift XML into TeamGiftData entries keyed by position, each with an icon path and a
 * click type. Data supplies the text, Config parses it once, and GetData parses on first use.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class TeamGiftConfigVO : BaseConfigVO
{
    private string mData;

	public string XmlName = "teamgift_conf";
    private string mDebugPath = "force/config/teamgift_conf";

    private Dictionary<int, TeamGiftData> mLocalDic;
    /// <summary>
    /// In debug mode the assigned value is ignored and the TextAsset at mDebugPath is loaded
    /// instead.
    /// </summary>
    public string Data
    {
        set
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
    }
    public override void Config()
    {
        if (LocalConfiged == false)
        {
            mLocalDic = new Dictionary<int, TeamGiftData>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            XmlNodeList nodeList = doc.SelectNodes("config/field");
            foreach (XmlNode node in nodeList)
            {

                // position is the dictionary key, so two fields with the same position make Add
                // throw.
                int position = int.Parse(node.Attributes.GetNamedItem("position").Value);
                string iconpath = node.Attributes.GetNamedItem("icon").Value;
                // The click type comes from the click_type attribute and must be an integer.
                int clicktype = int.Parse(node.Attributes.GetNamedItem("click_type").Value);

                TeamGiftData data = new TeamGiftData();
                data.position = position;
                data.iconpath = iconpath;
                data.clicktype = clicktype;
                mLocalDic.Add(position, data);
            }

            LocalConfiged = true;
        }
    }

    /// <summary>
    /// Returns null when no field has this position.
    /// </summary>
    public TeamGiftData GetData(int pos)
    {
        if (LocalConfiged == false)
        {
            Config();
        }
        if (mLocalDic.ContainsKey(pos))
        {
            return mLocalDic[pos];
        }
        return null;
    }
}

public class TeamGiftData
{
    public int position;
    public string iconpath;
    public int clicktype;
}
