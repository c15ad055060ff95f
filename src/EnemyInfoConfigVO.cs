/*
 * Loads per-model placement data from XML and turns each entry's position, size and angle strings
 * into Vector3 values keyed by the modelid attribute. Data and Config follow the usual lazy
 * pattern: the setter stores the XML text or, in resource-debug mode, reads a bundled TextAsset,
 * and GetData parses on first use. An EnemyInfoDetail later applies its three vectors to a
 * Transform through AdaptModel.
 */
using System.Xml;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
public class EnemyInfoConfigVO : BaseConfigVO{
    public string XmlName = "enemymodedetail_conf";

    private string mDebugPath = "force/config/enemymodedetail_conf";
    private string mData;
    private Dictionary<int,EnemyInfoDetail> mLocalDic;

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
            mLocalDic = new Dictionary<int, EnemyInfoDetail>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            XmlNodeList xl = doc.SelectNodes("config/field");
            string[] temp;
            foreach (XmlNode node in xl) {
                EnemyInfoDetail detail = new EnemyInfoDetail();
                // The key comes from modelid, not from an id attribute, and a repeated modelid
                // makes Add throw.
                detail.id = int.Parse(node.Attributes.GetNamedItem("modelid").Value);

                string p = node.Attributes.GetNamedItem("position").Value;
                // position, size and angel are each three comma-separated floats, such as
                // "0,1.5,0". Fewer than three parts throws. float.Parse uses the invariant
                // culture, so '.' is the decimal separator.
                temp = p.Split(new char[] {','});
                detail.position = new Vector3(float.Parse(temp[0], CultureInfo.InvariantCulture), float.Parse(temp[1], CultureInfo.InvariantCulture), float.Parse(temp[2], CultureInfo.InvariantCulture));

                string s = node.Attributes.GetNamedItem("size").Value;
                // Parts past the third are ignored, so "1,2,3,4" gives (1,2,3).
                temp = s.Split(new char[] {','});
                detail.size = new Vector3(float.Parse(temp[0], CultureInfo.InvariantCulture), float.Parse(temp[1], CultureInfo.InvariantCulture), float.Parse(temp[2], CultureInfo.InvariantCulture));

                string a = node.Attributes.GetNamedItem("angel").Value;
                temp = a.Split(new char[] {','});
                detail.angel = new Vector3(float.Parse(temp[0], CultureInfo.InvariantCulture), float.Parse(temp[1], CultureInfo.InvariantCulture), float.Parse(temp[2], CultureInfo.InvariantCulture));

                mLocalDic.Add(detail.id, detail);
            }
            LocalConfiged = true;
        }
    }

    public EnemyInfoDetail GetData(int id){
        if (!LocalConfiged) {
            Config();
        }
        // Returns null for a modelid with no entry, so callers must check the result before
        // calling AdaptModel.
        if (mLocalDic.ContainsKey(id)) {
            return mLocalDic[id];
        }
        return null;
    }
}

public class EnemyInfoDetail {
    public int id;
    public Vector3 position;
    public Vector3 size;
    public Vector3 angel;

    /// <summary>
    /// Writes local values, so the model is placed relative to its parent. angel is read as Euler
    /// degrees, e.g. (0,180,0) turns the model half round the Y axis.
    /// </summary>
    public void AdaptModel(Transform go) {
        go.localPosition = position;
        go.localScale = size;
        go.localRotation = Quaternion.Euler(angel);
    }
}
