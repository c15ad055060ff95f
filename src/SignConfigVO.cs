/*
 * Parses sign XML into SignData records keyed by the raw sign attribute string. Text is loaded
 * through Data and parsed once in Config, which GetSignData triggers on first use.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class SignConfigVO : BaseConfigVO
{
    private string mData;
    public string XmlName = "sign_conf";
    private string mDebugPath = "force/config/sign_conf";
    private Dictionary<string, SignData> mLocalDic;
    /// <summary>
    /// In debug mode the assigned value is discarded and the TextAsset at mDebugPath is read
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
            mLocalDic = new Dictionary<string, SignData>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            XmlNodeList nodeList = doc.SelectNodes("config/field");
            foreach (XmlNode node in nodeList)
            {
                SignData sign = new SignData();
                // The sign string is split on '-' into day and then vip, so "3-1" gives day 3 and
                // vip 1. A string without a '-' makes temp[1] throw.
                string s = node.Attributes.GetNamedItem("sign").Value;
                string[] temp = s.Split('-');
                sign.day = int.Parse(temp[0]);
                sign.vip = int.Parse(temp[1]);
                sign.type = int.Parse(node.Attributes.GetNamedItem("type").Value);
                sign.id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                sign.num = int.Parse(node.Attributes.GetNamedItem("num").Value);
                // The key is the unsplit string, so a lookup must match its exact text: "03-1"
                // does not find "3-1". A repeated sign string throws from Add.
                mLocalDic.Add(s, sign);
            }

            LocalConfiged = true;
        }
    }

    /// <summary>
    /// Returns null when no record has this exact sign string.
    /// </summary>
    public SignData GetSignData(string sign)
    {
        if (LocalConfiged == false)
        {
            Config();
        }
        if (mLocalDic.ContainsKey(sign))
        {
            return mLocalDic[sign];
        }
        return null;
    }

}

public class SignData
{
    public int day;
    public int vip;
    public int type;
    public int id;
    public int num;
}
