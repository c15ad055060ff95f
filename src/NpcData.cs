/*
 * Loads NPC definitions from an XML text into a dictionary keyed by id and returns them by id. The
 * text arrives through the Data setter. Config parses the config/field elements once into NpcData
 * objects. GetNpcData runs Config on first use. Attributes stored in hundredths are divided by 100
 * into fractions, and optional attributes fall back to the defaults declared on NpcData.
 */
using System.Globalization;
using UnityEngine;

using System.Xml;
using System.Collections.Generic;

public class NpcConfigVO : BaseConfigVO
{
    public string XmlName = "npc_conf";
	
    private string mData;
	
    private Dictionary<int, NpcData> mLocalDic;
	
    private string mDebugPath = "force/config/npc_conf";
	
    /// <summary>
    /// Setting a new value after Config has run changes mData but not the parsed table, because
    /// Config returns early once LocalConfiged is true.
    /// </summary>
    public string Data
    {
        set
        {
            // In resource-debug mode the assigned value is ignored, and the text is read from the
            // Resources asset at mDebugPath instead.
            if (IResManager.ResDebug)
            {
                TextAsset datatextga = Resources.Load(mDebugPath, typeof(TextAsset)) as TextAsset;
                mData = datatextga.text;

            }
            else
            {
                mData = value;
            }
        }
    }

    /// <summary>
    /// Builds mLocalDic from mData. A missing required attribute or an unparsable number throws.
    /// LocalConfiged is set only after the loop, so a failed run leaves it false and the next call
    /// starts again with a new empty dictionary.
    /// </summary>
    public override void Config()
    {
        if(!LocalConfiged)
        {
            mLocalDic = new Dictionary<int, NpcData>();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
            XmlNodeList nodeList = xmlDoc.SelectNodes("config/field");

            foreach (XmlNode node in nodeList)
            {
                // id becomes the dictionary key, so a repeated id makes the Dictionary.Add at the
                // end of the loop throw.
                int id = int.Parse(node.Attributes.GetNamedItem("id").Value);

                string name = node.Attributes.GetNamedItem("name").Value;
                string desc = node.Attributes.GetNamedItem("desc").Value;

                int attack = int.Parse(node.Attributes.GetNamedItem("Attack").Value);
                // float.Parse uses the invariant culture, so the decimal separator in the XML is
                // '.'.
                float attackCD = float.Parse(node.Attributes.GetNamedItem("AttackCD").Value, CultureInfo.InvariantCulture);
                // Stored in hundredths: an AttackCD of 150 becomes 1.5, and an AttackDistance of
                // 300 becomes 3.
                attackCD /= 100;
                float attackDistance = float.Parse(node.Attributes.GetNamedItem("AttackDistance").Value, CultureInfo.InvariantCulture);
                attackDistance /= 100;

                int boomTime = int.Parse(node.Attributes.GetNamedItem("BoomTime").Value);

                int def = int.Parse(node.Attributes.GetNamedItem("Def").Value);
                int hp = int.Parse(node.Attributes.GetNamedItem("MaxHp").Value);
                int crit = int.Parse(node.Attributes.GetNamedItem("Crit").Value);

                string icon = node.Attributes.GetNamedItem("Icon").Value;
                string model = node.Attributes.GetNamedItem("Model").Value;
                string skillId = node.Attributes.GetNamedItem("SkillId").Value;
                int intelligence = int.Parse(node.Attributes.GetNamedItem("IQ").Value);
                int aiId = int.Parse(node.Attributes.GetNamedItem("AI").Value);
                int isBoss = int.Parse(node.Attributes.GetNamedItem("isBoss").Value);
                int hurtMiss = int.Parse(node.Attributes.GetNamedItem("HurtMiss").Value);
                int speed = int.Parse (node.Attributes.GetNamedItem ("Speed").Value);
				
				// remote_speed is optional: when absent it is 0, and when present it is divided by
				// 100, so 250 gives 2.5.
				float remote_speed = 0f;
				if(node.Attributes.GetNamedItem("remote_speed") != null)
				{
					remote_speed = float.Parse (node.Attributes.GetNamedItem ("remote_speed").Value, CultureInfo.InvariantCulture);
					remote_speed /= 100;
				}

                string attack1 = node.Attributes.GetNamedItem("AttackSound1").Value;
                string attack2 = node.Attributes.GetNamedItem("AttackSound2").Value;
                string attack3 = node.Attributes.GetNamedItem("AttackSound3").Value;
                string beattack = node.Attributes.GetNamedItem("BeAttackSound").Value;
                float scale = float.Parse(node.Attributes.GetNamedItem("scale").Value, CultureInfo.InvariantCulture);
                int detailId = int.Parse(node.Attributes.GetNamedItem("detail_id").Value);
                int hpbarnum = int.Parse(node.Attributes.GetNamedItem("HpBarNum").Value);
                string typestr = node.Attributes.GetNamedItem("type_desc").Value;
                string trait = node.Attributes.GetNamedItem("desc_feat").Value;
				string skillname = node.Attributes.GetNamedItem ("skill_desc").Value;
                // scale is also in hundredths, so 120 becomes 1.2.
                scale /= 100;
				// warning_time defaults to 3 when absent. Unlike the other float fields, it is
				// taken as written without dividing by 100.
				float warning_time = 3f;
				if(node.Attributes.GetNamedItem("warning_time") != null)
				{
					warning_time = float.Parse(node.Attributes.GetNamedItem("warning_time").Value, CultureInfo.InvariantCulture);
				}

                int buff_id = 0;
                if (node.Attributes.GetNamedItem("buff_id") != null)
                {
                    buff_id = int.Parse(node.Attributes.GetNamedItem("buff_id").Value);
                }
				// Any model string containing this substring gets buff 8001, overriding whatever
				// buff_id the XML gave.
				if(model.Contains("2000005"))
				{
					buff_id = 8001;
				}
                NpcData data = new NpcData();
                data.id = id;
                data.name = name;
                data.desc = desc;
                data.attack = attack;
                data.attackcd = attackCD;
                data.attackDistance = attackDistance;
                data.boomtime = boomTime;
                data.def = def;
                data.hp = hp;
                data.crit = crit;
                data.icon = icon;
                data.model = model;
                // SkillId holds up to two ids split by '|'. "101|102" fills skillId1 and skillId2,
                // "101" leaves skillId2 at 0, and an empty string leaves both at 0. Parts past the
                // second are ignored.
                if (skillId != string.Empty)
                {
                    string[] temp = skillId.Split('|');
                    data.skillId1 = int.Parse(temp[0]);
                    if (temp.Length > 1)
                    {
                        data.skillId2 = int.Parse(temp[1]);
                    }
                }
                data.isBoss = isBoss;
                data.hurtmiss = hurtMiss;
                data.speed = speed;
				data.remote_speed = remote_speed;
                data.iq = intelligence;
                data.ai = aiId;
                data.attacksound1 = attack1;
                data.attacksound2 = attack2;
                data.attacksound3 = attack3;
                data.beattacksound = beattack;
                data.scale = scale;
                data.detail_id = detailId;
                data.hpbarnum = hpbarnum;
                data.warning_time = warning_time;
                data.trait = trait;
                data.type = typestr;
				data.skillname = skillname;
                data.buff_id = buff_id;

                // h, s and v are optional hundredths; 80 would give 0.8. When one is absent, the
                // NpcData default of 1 stays.
                if (node.Attributes.GetNamedItem("h") != null)
                {
                    float h = float.Parse(node.Attributes.GetNamedItem("h").Value, CultureInfo.InvariantCulture);
                    h = h / 100;
                    data.h = h;
                }
                if (node.Attributes.GetNamedItem("s") != null)
                {
                    float s = float.Parse(node.Attributes.GetNamedItem("s").Value, CultureInfo.InvariantCulture);
                    s = s / 100;
                    data.s = s;
                }
                if (node.Attributes.GetNamedItem("v") != null)
                {
                    float v = float.Parse(node.Attributes.GetNamedItem("v").Value, CultureInfo.InvariantCulture);
                    v = v / 100;
                    data.v = v;
                }
                // add_mp and the yz_* attributes are optional; absent ones keep the NpcData field
                // defaults (mp 0, yz_max 100, yz_del 5, yz_timer 5, yz_timer_add 10).
                if (node.Attributes.GetNamedItem("add_mp") != null)
                {
                    int mp = int.Parse(node.Attributes.GetNamedItem("add_mp").Value);
                    data.mp = mp;
                }

                if (node.Attributes.GetNamedItem("yz_max") != null)
                {
                    int yz_max = int.Parse(node.Attributes.GetNamedItem("yz_max").Value);
                    data.yz_max = yz_max;
                }
                if (node.Attributes.GetNamedItem("yz_del") != null)
                {
                    int yz_del = int.Parse(node.Attributes.GetNamedItem("yz_del").Value);
                    data.yz_del = yz_del; 
                }
                if (node.Attributes.GetNamedItem("yz_timer") != null)
                {
                    int yz_timer= int.Parse(node.Attributes.GetNamedItem("yz_timer").Value);
                    data.yz_timer = yz_timer;
                }
                if (node.Attributes.GetNamedItem("yz_timer_add") != null)
                {
                    int yz_timer_add = int.Parse(node.Attributes.GetNamedItem("yz_timer_add").Value);
                    data.yz_timer_add = yz_timer_add;
                }

                mLocalDic.Add(id, data);
            }

            LocalConfiged = true;
        }
    }

    /// <summary>
    /// Runs Config lazily on the first call and returns null for an unknown id rather than
    /// throwing. The returned object is the shared instance in the table, so changes to it are seen
    /// by later callers.
    /// </summary>
    public NpcData GetNpcData(int id)
    {
        if(!LocalConfiged)
        {
            Config();
        }

        if (mLocalDic.ContainsKey(id))
            return mLocalDic[id];
        return null;
    }
}

/// <summary>
/// Filled only by NpcConfigVO.Config; the initialised fields below are the values kept when their
/// optional XML attribute is missing.
/// </summary>
public class NpcData
{
    public int id;
    public string name;//NPC名称
    public string type;//类型
    public string trait;//特质
    public string skillname;//技能名称
    public string desc;//NPC描述

    public int attack;//攻击
    public float attackcd;//攻击冷却时间
    public int boomtime;//爆炸时间
    public int def;//防御
    public int hp;//血量
    public int crit;//暴击
    public string icon;//图标
    public string model;//模型
    public int isBoss;//是否是boss
    public int skillId1;//技能1
    public int skillId2;//技能2
    public int iq;//智力
    public int ai;//AI类型
    public int hurtmiss;//验证时间外伤害丢失值
    public int speed;//移动速度m/s
	public float remote_speed;//远程移动速度m/s
    public float attackDistance;//攻击距离 cm
    public int hpbarnum;//挂载血条
    public string attacksound1;//攻击语音1
    public string attacksound2;//攻击语音2
    public string attacksound3;//攻击语音3
    public string beattacksound;//受击语音
    public float scale;//模型缩放
    public int detail_id;//NPC头像资源
    public int buff_id;

    public int mp;

    //血条颜色
    public float h = 1; //百分比，色调
    public float s = 1;//饱和度
    public float v = 1;//亮度

    public float warning_time = 3; //验证类型怪物被命中时间

    //一般规则：当 yz_max 为-1 时所有数值无效，下面是验证类怪破坏类型
    public int yz_max = 100;// 表示在 yz_timer_add 时间内没有受到 yz_del 影响
    public int yz_del = 5; 
    public int yz_timer = 5;//在时间内持续扣血
    public int yz_timer_add = 10;//持续多长时间失败，>0有效
}
