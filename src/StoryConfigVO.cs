/*
 * Parses story XML into lists of StoryData lines keyed by story id. Each list keeps the document
 * order of that story's child nodes. Data supplies the text, Config parses it once, and GetStory
 * parses on demand.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class StoryConfigVO : BaseConfigVO
{
    private string mData;
    public string XmlName = "story_conf";
    private string mDebugPath = "force/config/story_conf";
    private Dictionary<int, List<StoryData>> mLocalDic;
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
            mLocalDic = new Dictionary<int, List<StoryData>>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            XmlNodeList nodeList = doc.SelectNodes("config/story");
            foreach (XmlNode node in nodeList)
            {
                int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                List<StoryData> list = new List<StoryData>();
                // Every child of a story element is read as one line, so each child must carry id,
                // name, text and icon attributes.
                XmlNodeList cList = node.ChildNodes;
                foreach (XmlNode cNode in cList)
                {
                    StoryData data = new StoryData();
                    int cid = int.Parse(cNode.Attributes.GetNamedItem("id").Value);
                    string cname = cNode.Attributes.GetNamedItem("name").Value;
                    string ctext = cNode.Attributes.GetNamedItem("text").Value;
                    string cicon = cNode.Attributes.GetNamedItem("icon").Value;
                    data.id = id;
                    data.name = cname;
                    data.text = ctext;
                    data.icon = cicon;

                    list.Add(data);
                }
                // A story with no children maps to an empty list; a repeated story id throws from
                // Add.
                mLocalDic.Add(id, list);
            }

            LocalConfiged = true;
        }
    }

    /// <summary>
    /// Unlike the other lookups, this one does not return null. A missing id is logged with
    /// LogError and the indexer then throws KeyNotFoundException, so callers must pass ids that
    /// exist in the data.
    /// </summary>
    public List<StoryData> GetStory(int id)
    {
        if (LocalConfiged == false)
        {
            Config();
        }
        if (!mLocalDic.ContainsKey(id))
        {
            UnityEngine.Debug.LogError("storyid:" + id);
        }
        return mLocalDic[id];
    }
}

public class StoryData
{
    public int id;
    public string name;
    public string text;
    public string icon;
}
