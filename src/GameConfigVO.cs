/*
 * Builds upgrade tables for heroes, equipment and babies from three XML sections. Each table is a
 * level-to-row map wrapped in an UpGradeDataList and stored under keys 1, 2 and 4, matching the
 * UpGradType constants. Every row's tag picks an UpGradeEventData that later decides whether an
 * upgrade reward panel opens. The cost methods look up rows by type and target level and sum one
 * field over a run of levels. None of the lookups call Config, so Config must have run before
 * GetUpdateCost or the two sum methods; until then mLocalDic is null.
 */
using System.Xml;
using System;
using System.Collections.Generic;
using UnityEngine;

// 升级配置数据
public class GameConfigVO : BaseConfigVO {
    public string XmlName = "upgrade_conf";

    private string mDebugPath = "force/config/upgrade_conf";
    private string mData;
    private Dictionary<int,UpGradeDataList> mLocalDic;

    //当前活动掉落道具的英雄
    private int mBabyId;
    private int mBabyNum;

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
            mLocalDic = new Dictionary<int, UpGradeDataList>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            XmlNodeList xl = doc.SelectNodes("config/hero/field");
            UpGradeDataList tdataList = new UpGradeDataList();
            tdataList.mDataList = new Dictionary<int, UpGradeData>();
            // The three sections go through the same steps. Only the section path, the list Type
            // and the class used for free events differ.
            tdataList.Type = (int)UpGradType.Type_Hero;
            foreach (XmlNode node in xl) {
                UpGradeData tdata = new UpGradeData ();
                // Level is read with a capital L. The type attribute is what
                // GeSuperLevelUpCostGold sums, and gold is what GeSuperLevelUpCostCoin sums.
                tdata.level = int.Parse (node.Attributes.GetNamedItem ("Level").Value);
                tdata.type = int.Parse (node.Attributes.GetNamedItem ("type").Value);
                tdata.num = int.Parse (node.Attributes.GetNamedItem ("gold").Value);
                string tagtype = node.Attributes.GetNamedItem("tag").Value;
                UpGradeEventData eventData;
                // A tag of "0" means no event. Otherwise the tag is kind-giftid, e.g. "1-3" makes
                // a free event with gift 3 and "2-5" a pay event with gift 5. Any kind other than
                // 1 counts as pay, and a tag without a dash throws.
                if(tagtype != "0")
                {
                    string[] types = tagtype.Split('-');
                    int type_first = int.Parse(types[0]);
                    int gift_id = int.Parse(types[1]);
                    //城镇免费，战斗界面充值送钻石礼包
                    if (type_first == 1)
                    {
                        eventData = FreeHeroUpGradeEvent.CreatFreeHeroUpGradeEvent(tdata.level,type_first,gift_id);
                    }
                    else
                    {
                        eventData = PayUpGradEvent.CreatPayUpGradEvent(tdata.level,type_first,gift_id);
                    }
                }
                else
                {
                    // A shared do-nothing object stands in, so every row has an event and callers
                    // never need a null check.
                    eventData = NullUpGradeEventData.GetNullUpGrade();
                }
                tdata.tag = tagtype;
                tdata.upgradeEvent = eventData;
                // Rows are keyed by level, and a repeated level within one section makes Add
                // throw.
                tdataList.mDataList.Add (tdata.level, tdata);
            }

            //armor
            XmlNodeList eqpt = doc.SelectNodes("config/eqpt/field");
            UpGradeDataList tdataList1 = new UpGradeDataList();
            tdataList1.mDataList = new Dictionary<int, UpGradeData>();
            tdataList1.Type = (int)UpGradType.Type_Equip;
            foreach (XmlNode node in eqpt)
            {
                UpGradeData tdata = new UpGradeData();
                tdata.level = int.Parse(node.Attributes.GetNamedItem("Level").Value);
                tdata.type = int.Parse(node.Attributes.GetNamedItem("type").Value);
                tdata.num = int.Parse(node.Attributes.GetNamedItem("gold").Value);
                string tagtype = node.Attributes.GetNamedItem("tag").Value;
                UpGradeEventData eventData;
                if (tagtype != "0")
                {
                    string[] types = tagtype.Split('-');
                    int type_first = int.Parse(types[0]);
                    int gift_id = int.Parse(types[1]);
                    //城镇免费，战斗界面充值送钻石礼包
                    if (type_first == 1)
                    {
                        eventData = FreeEquitUpGradeEvent.CreatFreeEquitUpGradeEvent(tdata.level, type_first, gift_id);
                    }
                    else
                    {
                        eventData = PayUpGradEvent.CreatPayUpGradEvent(tdata.level, type_first, gift_id);
                    }
                }
                else
                {
                    eventData = NullUpGradeEventData.GetNullUpGrade();
                }
                tdata.tag = tagtype;
                tdata.upgradeEvent = eventData;
                tdataList1.mDataList.Add(tdata.level, tdata);
            }

            //baby
            XmlNodeList baby = doc.SelectNodes("config/baby/field");
            UpGradeDataList tdataList_baby = new UpGradeDataList();
            tdataList_baby.mDataList = new Dictionary<int, UpGradeData>();
            tdataList_baby.Type = (int)UpGradType.Type_Baby;
            foreach (XmlNode node in baby)
            {
                UpGradeData tdata = new UpGradeData();
                tdata.level = int.Parse(node.Attributes.GetNamedItem("Level").Value);
                tdata.type = int.Parse(node.Attributes.GetNamedItem("type").Value);
                tdata.num = int.Parse(node.Attributes.GetNamedItem("gold").Value);
                string tagtype = node.Attributes.GetNamedItem("tag").Value;
                UpGradeEventData eventData;
                if (tagtype != "0")
                {
                    string[] types = tagtype.Split('-');
                    int type_first = int.Parse(types[0]);
                    int gift_id = int.Parse(types[1]);
                    //城镇免费，战斗界面充值送钻石礼包
                    if (type_first == 1)
                    {
                        // Free baby gifts reuse the equipment event, so they are gated by, and
                        // recorded in, the role's equipment award level.
                        eventData = FreeEquitUpGradeEvent.CreatFreeEquitUpGradeEvent(tdata.level, type_first, gift_id);
                    }
                    else
                    {
                        eventData = PayUpGradEvent.CreatPayUpGradEvent(tdata.level, type_first, gift_id);
                    }
                }
                else
                {
                    eventData = NullUpGradeEventData.GetNullUpGrade();
                }
                tdata.tag = tagtype;
                tdata.upgradeEvent = eventData;//这里是每一个类型的升级之后对应的一个事件，是由等级和类型和礼包类型决定
                tdataList_baby.mDataList.Add(tdata.level, tdata);
            }

            // No table is stored for Type_Settle (3), so cost lookups with that type return null
            // or 0.
            mLocalDic.Add(1, tdataList);
            mLocalDic.Add(2, tdataList1);
            mLocalDic.Add(4, tdataList_baby);//因为战斗类型有1，2，3 所以这里战斗之后类型加起来既是时分享类型  这里加1就是分享掉落英雄baby
            LocalConfiged = true;
        }
    }

    //level 表示 升级之后的等级
    public UpGradeData GetUpdateCost(int type,int level) {
        // Returns null when the type has no table or the level has no row.
        if (mLocalDic.ContainsKey(type) && mLocalDic[type].mDataList.ContainsKey(level))
            return mLocalDic[type].mDataList[level];
        return null;
    }

    //批量升级时候所需要的金币
    public int GeSuperLevelUpCostCoin(int type, int level, int num) {
        int cost = 0;
        UpGradeData data = null;
        // Sums num over target levels level to level+num-1 and stops at the first missing row.
        // E.g. level 5 with num 3 adds rows 5, 6 and 7, but if row 7 is absent only rows 5 and 6
        // count. A num of 0 or less returns 0.
        for (int i = level; i < level + num; i++) {
            data = GetUpdateCost(type, i);
            if (data == null) {
                break;
            }
            cost += data.num;
        }
        return cost;
    }

    //升级所需要的钻石  或者觉醒所需要的道具
    public int GeSuperLevelUpCostGold(int type, int level, int num) {
        int cost = 0;
        UpGradeData data = null;
        for (int i = level; i < level + num; i++) {
            data = GetUpdateCost(type, i);
            if (data == null) {
                break;
            }
            // Walks the levels the same way as the coin sum, but adds each row's type field (the
            // type attribute) instead of gold.
            cost += data.type;
        }
        return cost;
    }

    /// <summary>
    /// 获取卡牌活动掉落英雄 
    /// </summary>
    /// <returns>The baby identifier.</returns>
    public int GetBabyId()
    {
        return mBabyId;
    }
    /// <summary>
    /// 获取抽取到该英雄的概率
    /// </summary>
    /// <returns>The baby number.</returns>
    public int GetBabyNum()
    {
        return mBabyNum;
    }
}

/// <summary>
/// Type holds one of the UpGradType constants, and mDataList maps each target level to its row.
/// </summary>
public class UpGradeDataList
{
    public int Type;
    public Dictionary<int, UpGradeData> mDataList;
}

public class UpGradeData {
    public int level = 0;
    public int type = 0;
    public int num = 0;
    public string tag;
    public UpGradeEventData upgradeEvent;
}

/// <summary>
/// These values are the categories PayUpGradEvent.CheckLevelGift compares against, and the table
/// keys Config uses.
/// </summary>
public class UpGradType
{
    public const int Type_Hero = 1;
    public const int Type_Equip = 2;
    public const int Type_Settle = 3;
    public const int Type_Baby = 4; 
    
}
