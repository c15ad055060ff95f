/*
 * Parses the action-detail table into two lookups. Attack entries come from config/attackanim and
 * are keyed by their string id; per-character action entries come from config/actiondetail and are
 * keyed by integer ID. Each action entry holds run and roll values plus a list of attack entries
 * resolved from its underscore-separated attack_id. Config must fill the attack dictionary before
 * the action pass, because the action pass resolves ids through GetAttackData. GetData triggers
 * Config lazily, so the Data setter must have supplied the XML, or ResDebug must be on, before
 * that happens.
 */
using System.Globalization;
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

public class ActionDetailConfigVO : BaseConfigVO
{
    public string XmlName = "action_detail_conf";
    private string mData;
    Dictionary<string, AttackDetailData> mLocalDic2 = null;
    Dictionary<int, ActionDetailData> mLocalDic = null;
    private string mDebugPath = "force/config/action_detail_conf";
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
    public override void Config()
    {

        if (!LocalConfiged)
        {
            mLocalDic = new Dictionary<int, ActionDetailData>();
            mLocalDic2 = new Dictionary<string, AttackDetailData>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            // value and valueConf are reused for every comma-separated attribute below. Each
            // attribute's parts are read by fixed position, so a value with too few parts throws
            // IndexOutOfRangeException.
            string value = string.Empty;
            string[] valueConf;

            XmlNodeList xmlNode;
            xmlNode = doc.SelectNodes("config/attackanim/field");

            foreach (XmlNode node in xmlNode)
            {
                AttackDetailData data = new AttackDetailData();
                // Attack ids are kept as strings, so keys such as "01" and "1" are distinct.
                data.id = node.Attributes.GetNamedItem("id").Value;
                data.index = int.Parse(node.Attributes.GetNamedItem("index").Value);
                data.attack_mode = int.Parse(node.Attributes.GetNamedItem("attack_mode").Value);
                value = node.Attributes.GetNamedItem("attack_move_parameter").Value;
                // For example, attack_move_parameter "1,2.5,0.3" gives move type 1, distance 2.5
                // and time 0.3. Floats use the invariant culture, so a dot decimal parses the same
                // under any device locale.
                valueConf = value.Split(new char[] { ',' });
                data.attackmove_type = int.Parse(valueConf[0]);
                data.attackmove_distance = float.Parse(valueConf[1], CultureInfo.InvariantCulture);
                data.attackmove_time = float.Parse(valueConf[2], CultureInfo.InvariantCulture);

                value = node.Attributes.GetNamedItem("beattack_fly_parameter").Value;
                valueConf = value.Split(new char[] { ',' });
                data.hitfly_anim = int.Parse(valueConf[0]);
                data.hitfly_type = int.Parse(valueConf[1]);
                data.hitfly_distance = float.Parse(valueConf[2], CultureInfo.InvariantCulture);
                data.hitfly_time = float.Parse(valueConf[3], CultureInfo.InvariantCulture);

                value = node.Attributes.GetNamedItem("attack_range_parameter").Value;
                valueConf = value.Split(new char[] { ',' });
                data.attackrange_distance = float.Parse(valueConf[0], CultureInfo.InvariantCulture);
                data.attackrange_anger = float.Parse(valueConf[1], CultureInfo.InvariantCulture);
                value = node.Attributes.GetNamedItem("attack_shake_parameter").Value;
                valueConf = value.Split(new char[] { ',' });
                // The first shake part is kept as raw text, unlike the numeric parts that follow
                // it.
                data.attackshake_anim = (valueConf[0]);
                data.attackshake_time = float.Parse(valueConf[1], CultureInfo.InvariantCulture);
                data.attackshake_size = float.Parse(valueConf[2], CultureInfo.InvariantCulture);
                data.attackshake_delay = float.Parse(valueConf[3], CultureInfo.InvariantCulture);

                value = node.Attributes.GetNamedItem("attack_anim_parameter").Value;
                valueConf = value.Split(new char[] { ',' });
                data.attackanim_name = (valueConf[0]);
                data.attackanim_front = float.Parse(valueConf[1], CultureInfo.InvariantCulture);
                data.attackanim_behind = float.Parse(valueConf[2], CultureInfo.InvariantCulture);
                data.attackanim_long = float.Parse(valueConf[3], CultureInfo.InvariantCulture);

                value = node.Attributes.GetNamedItem("attack_frame_parameter").Value;
                valueConf = value.Split(new char[] { ',' });
                data.attackframe_damge = int.Parse(valueConf[0]);
                data.attackframe_stand = int.Parse(valueConf[1]);
                data.attackframe_complete = int.Parse(valueConf[2]);
                // A repeated attack id makes Add throw, which stops the whole parse with
                // LocalConfiged still false.
                mLocalDic2.Add(data.id, data);
            }

            xmlNode = doc.SelectNodes("config/actiondetail/field");
            foreach (XmlNode node in xmlNode)
            {
                ActionDetailData data = new ActionDetailData();
                data.attackdatas = new List<AttackDetailData>();
                int _id = int.Parse(node.Attributes.GetNamedItem("ID").Value);
                value = node.Attributes.GetNamedItem("run_parameter").Value;
                valueConf = value.Split(new char[] { ',' });
                float _runspeed = float.Parse(valueConf[0], CultureInfo.InvariantCulture);
                float _runspeeddegree = float.Parse(valueConf[1], CultureInfo.InvariantCulture);
                value = node.Attributes.GetNamedItem("roll_move_parameter").Value;
                valueConf = value.Split(new char[] { ',' });

                float _rolltime = float.Parse(valueConf[0], CultureInfo.InvariantCulture);
                float _rolleffect = float.Parse(valueConf[1], CultureInfo.InvariantCulture);

                // For example, attack_id "101_102" yields two lookups, kept in that order. Ids
                // with no matching attack entry are logged and left out, so attackdatas can be
                // shorter than the id list, or empty.
                string ids = (node.Attributes.GetNamedItem("attack_id").Value);
                valueConf = ids.Split(new char[] { '_' });
                for (int i = 0; i < valueConf.Length; i++)
                {
                    AttackDetailData ad = GetAttackData(valueConf[i]);
                    if (ad != null)
                    {
                        data.attackdatas.Add(ad);
                    }
                    else
                        Debug.LogError("Not Get Attack Id :" + valueConf[i]);
                }
                data.id = _id;
                data.runspeed = _runspeed;
                data.runspeeddegree = _runspeeddegree;
                data.rolltime = _rolltime;
                data.rolleffect = _rolleffect;
                // beattack_frozen and desc are not read from the XML here, so they keep their
                // default values.
                mLocalDic.Add(_id, data);
            }
            LocalConfiged = true;
        }
    }

    /// <summary>
    /// Returns null for an unknown id rather than throwing.
    /// </summary>
    public ActionDetailData GetData(int id)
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
    /// Only called during Config. It reads mLocalDic2 directly, so it needs the attack pass to have
    /// run first.
    /// </summary>
    private AttackDetailData GetAttackData(string id)
    {
        if (mLocalDic2.ContainsKey(id))
        {
            return mLocalDic2[id];
        }
        return null;
    }


}
/// <summary>
/// 角色动作数据结构体
/// </summary>
public class ActionDetailData
{
    public int id;

    public float runspeed;

    public float runspeeddegree;

    public float rolltime;
    public float rolleffect;

    public float beattack_frozen;

    /// <summary>
    /// Holds the same AttackDetailData instances stored in the attack dictionary, so one attack
    /// object can appear in several actions and a change to it shows everywhere.
    /// </summary>
    public List<AttackDetailData> attackdatas;

    public string desc;
}
public class AttackDetailData
{
    public string id;
    public int index;
    public int attack_mode;
    #region 技能参数
    /// <summary>
    /// Fields in this region are filled by position from the comma-separated attack_*_parameter
    /// attributes in Config.
    /// </summary>
    public int attackmove_type;
    public float attackmove_distance;
    public float attackmove_time;

    public int hitfly_anim;
    public int hitfly_type;
    public float hitfly_distance;
    public float hitfly_time;

    public float attackrange_distance;
    public float attackrange_anger;

    public string attackshake_anim;
    public float attackshake_delay;
    public float attackshake_time;
    public float attackshake_size;

    public string attackanim_name;
    public float attackanim_front;
    public float attackanim_behind;
    public float attackanim_long;

    /// <summary>
    /// These three come from attack_frame_parameter and must each parse as an integer.
    /// </summary>
    public int attackframe_damge;
    public int attackframe_stand;
    public int attackframe_complete;

    #endregion
}
