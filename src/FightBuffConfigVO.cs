/*
 * Parses buff entries into a dictionary keyed by index. In each entry, the effect and cost
 * attributes each pack a type and a value as a dash-separated pair. Every lookup calls Config
 * lazily. After that, callers can fetch an entry by index (direct), by item id (a linear scan), or
 * take all entries. The Data setter either keeps the passed XML or, in resource-debug mode, loads
 * a bundled TextAsset.
 */
using System.Xml;
using System;
using System.Collections.Generic;
using UnityEngine;
//装备/使用道具时，所提供的临时效果的配置数据
public class FightBuffConfigVO : BaseConfigVO{
    public string XmlName = "fightbuff_conf";

    private string mDebugPath = "force/config/fightbuff_conf";
    private string mData;
    private Dictionary<int,FightBuffData> mLocalDic;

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
            mLocalDic = new Dictionary<int, FightBuffData>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            XmlNodeList xl = doc.SelectNodes("config/field");
            foreach (XmlNode node in xl) {
                int index = int.Parse(node.Attributes.GetNamedItem("index").Value);
                int itemid = int.Parse(node.Attributes.GetNamedItem("itemid").Value);
                //buff作用时提供的效果类型和提供的效果（结果）值
                string effec = node.Attributes.GetNamedItem("effect").Value;
                // "3-50" gives effecttype 3 and effectnum 50. A value without a dash throws. A
                // leading minus sign splits into an empty first part that int.Parse rejects, so
                // negative numbers cannot be written here.
                string[] temp = effec.Split(new char[] {'-'});
                int intEft = int.Parse(temp[0]);
                int intEft2 = int.Parse(temp[1]);
                //buff作用时的消耗类型和消耗值
                string cost = node.Attributes.GetNamedItem("cost").Value;
                // Cost uses the same type-value form, e.g. "2-100" gives costtype 2 and costnum
                // 100.
                temp = cost.Split(new char[] {'-'});
                int intCosetype = int.Parse(temp[0]);
                int intCosenum = int.Parse(temp[1]);
                string icon = node.Attributes.GetNamedItem("icon").Value;
                FightBuffData detail = new FightBuffData();
                detail.index = index;
                detail.itemid = itemid;
                detail.effecttype = intEft;
                detail.effectnum = intEft2;
                detail.costtype = intCosetype;
                detail.costnum = intCosenum;
                detail.iconpath = icon;
                // The key is index, not itemid, and a repeated index makes Add throw.
                mLocalDic.Add(index, detail);
            }
            LocalConfiged = true;
        }
    }

    /// <summary>
    /// 通过类型索引获取对应的类型道具数据
    /// </summary>
    /// <returns>The data by index.</returns>
    /// <param name="index">Index.</param>
    public FightBuffData GetDataByIndex(int index) {
        if(!LocalConfiged){
            Config();
        }
        if (mLocalDic.ContainsKey(index)) {
            return mLocalDic[index];
        }
        return null;
    }

    /// <summary>
    /// 通过配置id获取道具数据
    /// </summary>
    /// <returns>The data by ID.</returns>
    /// <param name="id">道具在配置文件中的id</param>
    public FightBuffData GetFightBuffData(int id) {
        if(!LocalConfiged){
            Config();
        }
        // If several entries share an itemid, whichever one the dictionary yields first is
        // returned. No match gives null.
        foreach (FightBuffData d in mLocalDic.Values){
            if (d.itemid == id) {
                return d;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取当前配置的所有道具数据
    /// </summary>
    /// <returns>All buff data.</returns>
    public List<FightBuffData> GetAllBuff() {
        if(!LocalConfiged){
            Config();
        }
        // Builds a new list, so changing it does not alter the cached dictionary.
        List<FightBuffData> buffList = new List<FightBuffData>();
        foreach (FightBuffData d in mLocalDic.Values){
            buffList.Add(d);
        }
        return buffList;
    }

}

public class FightBuffData{
	public int index;
	public int itemid;
	public int effecttype;
	public int effectnum;
	public string iconpath;
    public int costtype;
    public int costnum;
}
