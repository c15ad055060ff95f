/*
 * Parses task XML into three tables: achievement tasks grouped by a value from 0 to 6, everyday
 * tasks keyed by id, and treasure entries keyed by id. Data supplies the text, and Config fills
 * all three tables in one pass under LocalConfiged. None of the getters calls Config, so it must
 * have run before any of them. The GetAll* methods hand back the live dictionaries rather than
 * copies.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class TaskConfigVO : BaseConfigVO
{
    private string mData;
	public string XmlName = "task_conf";
    private string mDebugPath = "force/config/task_conf";
    /// <summary>
    /// Achievement groups. After Config it holds exactly the keys 0 to 6, any of which may map to
    /// an empty list.
    /// </summary>
    private Dictionary<int, List<AchieventmentTaskData>> mLocalDic;
    /// <summary>
    /// Everyday tasks keyed by their id attribute.
    /// </summary>
    private Dictionary<int, EveryDayTaskData> mLocalDic2;
    /// <summary>
    /// Treasure entries keyed by their id attribute.
    /// </summary>
    private Dictionary<int, TaskTreasureData> mLocalDic3;
    /// <summary>
    /// In debug mode the assigned value is ignored and the TextAsset at mDebugPath is read instead.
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
            mLocalDic = new Dictionary<int, List<AchieventmentTaskData>>();
            // One list per group value. They are created up front so that every group key exists
            // even when no node uses it.
            List<AchieventmentTaskData> list = new List<AchieventmentTaskData>();
            List<AchieventmentTaskData> list1 = new List<AchieventmentTaskData>();
            List<AchieventmentTaskData> list2 = new List<AchieventmentTaskData>();
            List<AchieventmentTaskData> list3 = new List<AchieventmentTaskData>();
            List<AchieventmentTaskData> list4 = new List<AchieventmentTaskData>();
            List<AchieventmentTaskData> list5 = new List<AchieventmentTaskData>();
            List<AchieventmentTaskData> list6 = new List<AchieventmentTaskData>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            // Fields under every type element are pooled together; only each field's value
            // attribute decides its group, not the element it sits under.
            XmlNodeList typeList = doc.SelectNodes("config/type");
            foreach (XmlNode node in typeList)
            {
                XmlNodeList nodeList = node.ChildNodes;
                foreach (XmlNode fieldNode in nodeList)
                {
                    AchieventmentTaskData achieventmentData = new AchieventmentTaskData();
                    int value = int.Parse(fieldNode.Attributes.GetNamedItem("value").Value);
                    int id = int.Parse(fieldNode.Attributes.GetNamedItem("id").Value);
                    string name = fieldNode.Attributes.GetNamedItem("name").Value;
                    string desc = fieldNode.Attributes.GetNamedItem("desc").Value;
                    string award = fieldNode.Attributes.GetNamedItem("award").Value;
                    string condition = fieldNode.Attributes.GetNamedItem("condition").Value;
                    achieventmentData.id = id;
                    achieventmentData.name = name;
                    achieventmentData.desc = desc;
                    achieventmentData.award = award;
                    achieventmentData.condition = condition;
                    // A value outside 0 to 6 matches no branch, and that node is dropped without
                    // error. For example, value 3 sends the record to list3, which ends up under
                    // key 3.
                    if (value == 0)
                    {
                        list.Add(achieventmentData);
                    }
                    else if (value == 1)
                    {
                        list1.Add(achieventmentData);

                    }
                    else if (value == 2)
                    {
                        list2.Add(achieventmentData);
                    }
                    else if (value == 3)
                    {
                        list3.Add(achieventmentData);

                    }
                    else if (value == 4)
                    {
                        list4.Add(achieventmentData);
                    }
                    else if (value == 5)
                    {
                        list5.Add(achieventmentData);
                    }
                    else if (value == 6)
                    {
                        list6.Add(achieventmentData);
                    }
                }
            }
            // Keys are added only after all type nodes are read. Ids are not checked across
            // groups, so the same id may appear in several of them.
            mLocalDic.Add(0, list);
            mLocalDic.Add(1, list1);
            mLocalDic.Add(2, list2);
            mLocalDic.Add(3, list3);
            mLocalDic.Add(4, list4);
            mLocalDic.Add(5, list5);
            mLocalDic.Add(6, list6);


            mLocalDic2 = new Dictionary<int, EveryDayTaskData>();
            // typeList is reused for the everyday section. Each child needs id, name, desc, award
            // and condition, and a repeated id throws from Add.
            typeList = doc.SelectNodes("config/everyday");
            foreach (XmlNode node in typeList)
            {
                XmlNodeList nodeList = node.ChildNodes;
                foreach (XmlNode fieldNode in nodeList)
                {
                    EveryDayTaskData achieventmentData = new EveryDayTaskData();
                    int id = int.Parse(fieldNode.Attributes.GetNamedItem("id").Value);
                    string name = fieldNode.Attributes.GetNamedItem("name").Value;
                    string desc = fieldNode.Attributes.GetNamedItem("desc").Value;
                    string award = fieldNode.Attributes.GetNamedItem("award").Value;
                    string condition = fieldNode.Attributes.GetNamedItem("condition").Value;
                    achieventmentData.id = id;
                    achieventmentData.name = name;
                    achieventmentData.desc = desc;
                    achieventmentData.award = award;
                    achieventmentData.condition = condition;

                    mLocalDic2.Add(id, achieventmentData);
                }
            }


            mLocalDic3 = new Dictionary<int, TaskTreasureData>();
            // Treasure entries keep type as a raw string rather than parsing it to an int.
            typeList = doc.SelectNodes("config/treasure");
            foreach (XmlNode node in typeList)
            {
                XmlNodeList nodeList = node.ChildNodes;

                foreach (XmlNode fieldNode in nodeList)
                {
                    TaskTreasureData taskTreasureData = new TaskTreasureData();
                    int id = int.Parse(fieldNode.Attributes.GetNamedItem("id").Value);
                    string name = fieldNode.Attributes.GetNamedItem("name").Value;
                    string type = fieldNode.Attributes.GetNamedItem("type").Value;
                    string award = fieldNode.Attributes.GetNamedItem("award").Value;
                    taskTreasureData.id = id;
                    taskTreasureData.name = name;
                    taskTreasureData.type = type;
                    taskTreasureData.award = award;
                    mLocalDic3.Add(id, taskTreasureData);
                }
            }

            LocalConfiged = true;
        }
    }

    /// <summary>
    /// Returns the internal dictionary, so changes made by a caller alter what later lookups see.
    /// </summary>
    public Dictionary<int, List<AchieventmentTaskData>> GetAllTask()
    {
        return mLocalDic;
    }
    /// <summary>
    /// Returns null for a type outside 0 to 6.
    /// </summary>
    public List<AchieventmentTaskData> GetTaskByType(int type)
    {
        if (mLocalDic.ContainsKey(type))
        {
            return mLocalDic[type];
        }
        return null;
    }
    /// <summary>
    /// Expects a type from 0 to 6: for any other type GetTaskByType returns null and list.Count
    /// throws. Inside a group it scans linearly and returns the first record with the id, or null
    /// if there is none.
    /// </summary>
    public AchieventmentTaskData GetTaskByTypeId(int type, int id)
    {

        List<AchieventmentTaskData> list = GetTaskByType(type);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id == id)
            {
                return list[i];
            }
        }
        return null;
    }
    public Dictionary<int, EveryDayTaskData> GetAllEverydayTask()
    {
        return mLocalDic2;
    }

    /// <summary>
    /// Copies the everyday keys into a new list.
    /// </summary>
    public List<int> GetAllEverydayTaskId()
    {
        List<int> ids = new List<int>();
        foreach (int id in mLocalDic2.Keys)
        {
            ids.Add(id);
        }
        return ids;
    }
    /// <summary>
    /// Looks up by everyday task id and returns null when it is absent.
    /// </summary>
    public EveryDayTaskData GetEverydayTaskByType(int id)
    {
        if (mLocalDic2.ContainsKey(id))
        {
            return mLocalDic2[id];
        }
        return null;
    }

    public Dictionary<int, TaskTreasureData> GetAllTaskTreasure()
    {
        return mLocalDic3;
    }

    /// <summary>
    /// Both treasure getters return null for an unknown id instead of throwing.
    /// </summary>
    public string GetTaskTreasureAward(int id)
    {
        if (mLocalDic3.ContainsKey(id))
        {
            return mLocalDic3[id].award;
        }
        return null;
    }

    public string GetTaskTreasureName(int id)
    {
        if (mLocalDic3.ContainsKey(id))
        {
            return mLocalDic3[id].name;
        }
        return null;
    }
}

public class AchieventmentTaskData
{
    public int id;
    public string name;
    public string desc;
    public int type;
    public string award;
    public string condition;
}
public class EveryDayTaskData
{
    public int id;
    public string name;
    public string desc;
    public string award;
    public string condition;
}
public class TaskTreasureData
{
    public int id;
    public string name;
    public string type;
    public string award;
}
