/*
 * Parses skill XML into SkillData records keyed by id, holding timing, cost, text, effect, sound
 * and hurt settings. Data supplies the text, and Config parses it once under LocalConfiged.
 * GetSkillData calls Config on first use. Floats are parsed with the invariant culture, so a '.'
 * decimal point reads the same under any device locale.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

public class SkillConfigVO : BaseConfigVO
{
    private string mData;
	public string XmlName = "skill_conf";
    private string mDebugPath = "force/config/skill_conf";
    private Dictionary<int, SkillData> mLocalDic;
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
            mLocalDic = new Dictionary<int, SkillData>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            XmlNodeList nodeList = doc.SelectNodes("config/skill_list/skill");

            foreach (XmlNode node in nodeList)
            {

                // The id is parsed first because it is both stored on the record and used as the
                // dictionary key at the end of the loop. A repeated id throws from Add.
                int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                SkillData skill = new SkillData();

                skill.id = id;
                // The type field is filled from the clientType attribute, not from an attribute
                // named type.
                skill.type = int.Parse(node.Attributes.GetNamedItem("clientType").Value);
                // float.Parse uses the invariant culture's decimal separator.
                skill.cd = float.Parse(node.Attributes.GetNamedItem("cd").Value, CultureInfo.InvariantCulture);
                skill.per = float.Parse(node.Attributes.GetNamedItem("per").Value, CultureInfo.InvariantCulture);
                skill.playanim = int.Parse(node.Attributes.GetNamedItem("playanim").Value);
                skill.mp = int.Parse(node.Attributes.GetNamedItem("mp").Value);
                skill.name = node.Attributes.GetNamedItem("name").Value;
                skill.icon = node.Attributes.GetNamedItem("icon").Value;
                skill.desc = node.Attributes.GetNamedItem("desc").Value;
                skill.effect = node.Attributes.GetNamedItem("effect").Value;
                // effect_1, effectparent and param are the only optional attributes; when one is
                // absent its field keeps the string.Empty default rather than null. Every other
                // attribute read here must exist, or GetNamedItem returns null and .Value throws.
                if (node.Attributes.GetNamedItem("effect_1") != null)
                {
                    skill.effect_1 = node.Attributes.GetNamedItem("effect_1").Value;
                }

                if (node.Attributes.GetNamedItem("effectparent") != null)
                {
                    skill.effectparent = node.Attributes.GetNamedItem("effectparent").Value;
                }

                if (node.Attributes.GetNamedItem("param") != null)
                {
                    skill.param = node.Attributes.GetNamedItem("param").Value;
                }

                // The sound, shake and hurt values are kept as raw strings; this class does not
                // split them.
                skill.sound = node.Attributes.GetNamedItem("sound").Value;
                skill.skillsound = node.Attributes.GetNamedItem("skillsound").Value;
                skill.shaketype = node.Attributes.GetNamedItem("shaketype").Value;
                skill.hurtframe = node.Attributes.GetNamedItem("hurtframe").Value;
                skill.hurtdistance = node.Attributes.GetNamedItem("hurtdistance").Value;
                skill.hurtparam = node.Attributes.GetNamedItem("hurtparam").Value;
                skill.buffid = int.Parse(node.Attributes.GetNamedItem("buffid").Value);
                skill.warning = node.Attributes.GetNamedItem("warning").Value;

                ///frame (0,2)
                string frameStr = node.Attributes.GetNamedItem("frame").Value;
                // frame is a ';'-separated list of index,value pairs, so "0,2;5,1.5" gives {0: 2,
                // 5: 1.5}. A repeated index throws from Add, and a pair without a comma makes
                // temp[1] throw.
                Dictionary<int, float> frameDic = new Dictionary<int, float>();
                string[] frameArr = frameStr.Split(';');
                for (int i = 0; i < frameArr.Length; i++)
                {
                    string[] temp = frameArr[i].Split(',');
                    int index = int.Parse(temp[0]);
                    float value = float.Parse(temp[1], CultureInfo.InvariantCulture);
                    frameDic.Add(index, value);
                }
                skill.frame = frameDic;

                mLocalDic.Add(id, skill);
            }

            LocalConfiged = true;
        }
    }

    /// <summary>
    /// Parses on first use and returns null for an unknown id.
    /// </summary>
    public SkillData GetSkillData(int id)
    {
        if (LocalConfiged == false)
        {
            Config();
        }
        if (mLocalDic.ContainsKey(id))
        {
            return mLocalDic[id];
        }
        return null;
    }
}

public class SkillData
{
    public int id;
    public int type;
    public float cd;
    public int mp;
    public string name;
    public string icon;
    public string desc;
    public float per;
    public Dictionary<int, float> frame;
    public string hurtframe;
    public string hurtdistance;
    public string hurtparam;
    public int playanim;
    public string shaketype;
    public string effect;
    public string effectparent = string.Empty;
    public string effect_1 = string.Empty;
    public string sound;
    public string param = string.Empty;
    public string warning = string.Empty;
    public string skillsound;
    public int buffid;
}
