/*
 * Reads config/fightdata/field entries into FirstFightData records keyed by index. It keeps the
 * item list as its raw string and parses the story list into integers. GetData parses lazily on
 * first use. Unlike the other config lookups, it indexes the dictionary directly, so an unknown
 * index throws KeyNotFoundException instead of returning null.
 */
using System.Xml;
using System;
using System.Collections.Generic;
using UnityEngine;

//玩家刚刚开始玩游戏时 成就段位比较低时奖励的道具配置
public class FirstFightConfigVO : BaseConfigVO {
    public string XmlName = "firstfight_conf";

    private string mDebugPath = "force/config/firstfight_conf";
    private string mData;
    private Dictionary<int,FirstFightData> mLocalDic;

    public string Data {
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
            mLocalDic = new Dictionary<int, FirstFightData>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            XmlNodeList xl = doc.SelectNodes("config/fightdata/field");

            foreach (XmlNode node in xl) {
                FirstFightData v1 = new FirstFightData();
                // The list is created before parsing, so stored records never hold a null story
                // list.
                v1.storys = new List<int>();
                int index = int.Parse(node.Attributes.GetNamedItem("index").Value);//配置索引
                string item = node.Attributes.GetNamedItem("item").Value;//道具列表
                v1.index = index;
                v1.item = item;
                string story = node.Attributes.GetNamedItem("story").Value;//故事列表
                // Story is comma-separated integers, e.g. "2,5,7" becomes [2,5,7]. An empty value
                // or a trailing comma leaves an empty part that int.Parse rejects.
                string[] t1 = story.Split(new char[] { ',' });
                foreach (string temp in t1) {
                    v1.storys.Add(int.Parse(temp));
                }
                mLocalDic.Add(index, v1);
            }
            LocalConfiged = true;
        }
    }

    public FirstFightData GetData(int index) {
        if (!LocalConfiged){
            Config();
        }
        return mLocalDic[index];
    }
}

public class FirstFightData{
    public int index;//配置的数据索引
    public int babyid;
	public string item;//道具列表
    public List<int> storys;//故事列表
}
