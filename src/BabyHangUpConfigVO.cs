/*
 * Parses the baby-hangup table from config/babyhangup/field into BabyHangupData keyed by id,
 * splitting the cost and cleancd attributes into typed parts. GetAllBabyHangup joins that static
 * table with the main role's runtime BabyHangupObj entries. For any configured id the role lacks,
 * it creates a default entry and registers it with the role. Both lookups parse on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

public class BabyHangUpConfigVO : BaseConfigVO
{
    public string XmlName = "babyhangup_conf";
    private string mData;
    private string mDebugPath = "force/config/babyhangup_conf";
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
    Dictionary<int, BabyHangupData> mLocalDic = null;
    public override void Config()
    {
        if (!LocalConfiged)
        {
            mLocalDic = new Dictionary<int, BabyHangupData>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);

            XmlNodeList xmlNode = doc.SelectNodes("config/babyhangup/field");
            foreach (XmlNode node in xmlNode)
            {
                BabyHangupData data = new BabyHangupData();
                data.id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                data.name = node.Attributes.GetNamedItem("name").Value;
                data.picpath = node.Attributes.GetNamedItem("picpath").Value;
                data.cd = int.Parse(node.Attributes.GetNamedItem("cd").Value);
                data.reward = node.Attributes.GetNamedItem("reward").Value;
                string cost = node.Attributes.GetNamedItem("cost").Value;
                // cost needs three comma-separated parts. For example, "2,50,x" gives price type
                // 2, price number 50 and pay text "x". Fewer parts throw IndexOutOfRangeException.
                string[] valueConf = cost.Split(new char[] { ',' });
                data.pricetype = int.Parse(valueConf[0]);
                data.pricenum = int.Parse(valueConf[1]);
                data.pricepay = valueConf[2];
                string cleancd = node.Attributes.GetNamedItem("cleancd").Value;
                valueConf = cleancd.Split(new char[] { ',' });
                data.cleantype = int.Parse(valueConf[0]);
                data.cleannum = float.Parse(valueConf[1]);
                data.cleanpay = valueConf[2];
                // The object is added before fixreward and currencyreward are filled. Because it
                // is stored by reference, the dictionary entry still receives those two values.
                mLocalDic.Add(data.id, data);

                data.fixreward = node.Attributes.GetNamedItem("fixreward").Value;
                data.currencyreward = node.Attributes.GetNamedItem("currencyreward").Value;
            }

            LocalConfiged = true;
        }
    }

    public BabyHangupData GetData(int id)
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

    /// <summary>
    /// Has side effects. Each configured id without a matching entry on the main role gets a new
    /// BabyHangupObj with haveType 0, which is added to the role and then returned in the list.
    /// </summary>
    public List<BabyHangupObj> GetAllBabyHangup()
    {
        if (!LocalConfiged)
        {
            Config();
        }
        List<BabyHangupObj> tempList = new List<BabyHangupObj>();
        foreach (var item in mLocalDic.Values)
        {
            int id = item.id;
            // GetMainRole is called on every iteration, so the main role must exist whenever this
            // runs.
            BabyHangupObj hang = ServiceManager.ServiceScene.GetMainRole().GetBabyHangup(id);
            if (hang == null)
            {
                hang = new BabyHangupObj(id, 0);
                ServiceManager.ServiceScene.GetMainRole().AddBabyHangUp(hang);
            }
            tempList.Add(hang);
        }
        return tempList;
    }
}
public class BabyHangupData
{
    public int id;
    public string name;
    public string picpath;
    public int cd;

    public int pricetype;

    public int pricenum;

    public string pricepay;

    public int cleantype;

    public float cleannum;
    public string cleanpay;

    public string reward;

    public string fixreward;
    public string currencyreward;
}
/// <summary>
/// 保姆的操作
/// </summary>
public class BabyHangupObj
{
    public int cfgid;
    public int haveType;
    public int currentType;
    public int babyid;
    public int startTime;
    public int endTime;
    /// <summary>
    /// Only cfgid is required; the other values default to haveType 1 and zeros. GetAllBabyHangup
    /// passes 0 explicitly for haveType.
    /// </summary>
    public BabyHangupObj(int _cfgid, int _havetype=1, int _currenttype=0, int _babyid=0, int _starttime=0, int _endtine=0)
    {
        cfgid = _cfgid;
        haveType = _havetype;
        currentType = _currenttype;
        babyid = _babyid;
        startTime = _starttime;
        endTime = _endtine;
    }
}
/// <summary>
/// Pairs an integer Probability with one OneRewardData. Config here does not create it.
/// </summary>
public class RandomReward
{
    public int Probability;
    public OneRewardData RewardData;

}
