/*
 * Parses the charge table in two passes: gift entries under config/gift into ChargeData keyed by
 * id, and shop entries under config/shop into ChargeGiftShopData keyed by giftid. Only
 * GetChargeData parses lazily. GetSuitGiftbagId and both GetChargeGiftShopData overloads read the
 * dictionaries directly, so Config must have run before they are called.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
public class ChargeConfigVO : BaseConfigVO
{
    public string XmlName = "charge_conf";
    private string mData;
    private string mDebugPath = "force/config/charge_conf";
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
    Dictionary<int, ChargeData> mLocalDic = null;
    Dictionary<int, ChargeGiftShopData> mLocalDic2 = null;
    public override void Config()
    {
        if (!LocalConfiged)
        {
            mLocalDic = new Dictionary<int, ChargeData>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            XmlNodeList xmlNode = doc.SelectNodes("config/gift/field");

            foreach (XmlNode node in xmlNode)
            {
                int _id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                string _poster = node.Attributes.GetNamedItem("poster").Value;
                int _moneytype = int.Parse(node.Attributes.GetNamedItem("moneytype").Value);

                int tt = int.Parse(node.Attributes.GetNamedItem("sale").Value);

                // sale and sale_orig are integers in hundredths. For example, 600 becomes 6.0 and
                // 1250 becomes 12.5, and the 1.0f factor makes the division a float division
                // rather than an integer one.
                float _sale = tt * 1.0f / 100f;

                int ttt = int.Parse(node.Attributes.GetNamedItem("sale_orig").Value);

                float _saleorig = ttt * 1.0f / 100f;

                string _items = node.Attributes.GetNamedItem("item").Value;
                string _name = node.Attributes.GetNamedItem("name").Value;
                string _giftpic = node.Attributes.GetNamedItem("giftpic").Value;
                // The XML attribute is spelled astrictsshop, while the field it fills is
                // astrictctshop.
                int _astrictshop = int.Parse(node.Attributes.GetNamedItem("astrictsshop").Value);
                ChargeData data = new ChargeData();
                data.id = _id;
                data.poster = _poster;
                data.moneytype = _moneytype;
                data.giftpic = _giftpic;
                data.name = _name;
                data.sale = _sale;
                data.saleorig = _saleorig;
                data.items = _items;
                data.astrictctshop = _astrictshop;
                mLocalDic.Add(_id, data);
            }

            // The shop dictionary is only created here, after the gift pass, so a failure in the
            // gift pass leaves it null.
            mLocalDic2 = new Dictionary<int, ChargeGiftShopData>();
            xmlNode = doc.SelectNodes("config/shop/field");
            foreach (XmlNode node in xmlNode)
            {
                ChargeGiftShopData data = new ChargeGiftShopData();
                data.id = int.Parse(node.Attributes.GetNamedItem("giftid").Value);
                data.icon = node.Attributes.GetNamedItem("icon").Value;
                data.poster = node.Attributes.GetNamedItem("poster").Value;
                // A repeated giftid makes Add throw.
                mLocalDic2.Add(data.id, data);
            }
            LocalConfiged = true;
        }
    }

    public ChargeData GetChargeData(int id)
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
    /// 获取2元礼包
    /// </summary>
    public List<int> GetSuitGiftbagId()
    {
        // Scans every gift entry and collects only those whose id equals 1025. The list holds that
        // id once if it is present and is empty otherwise.
        List<int> ret = new List<int>();
        foreach (var item in mLocalDic.Values)
        {
            if (item.id == 1025)
            {
                ret.Add(item.id);
            }
        }
        return ret;
    }

    /// <summary>
    /// Returns null for an unknown giftid.
    /// </summary>
    public ChargeGiftShopData GetChargeGiftShopData(int id)
    {
        if (mLocalDic2.ContainsKey(id))
        {
            return mLocalDic2[id];
        }
        return null;
    }
    /// <summary>
    /// Builds a new list from the shop dictionary in its enumeration order, dropping one id only on
    /// the UC pay channel.
    /// </summary>
    public List<ChargeGiftShopData> GetChargeGiftShopData()
    {
        List<ChargeGiftShopData> tempList = new List<ChargeGiftShopData>();
        foreach (var item in mLocalDic2.Values)
        {
            if (GameConfig.GetPayChannel() == PayChannelType.UC && item.id == 1015)
            {//UC屏蔽888充值
                continue;
            }
            tempList.Add(item);
        }
        return tempList;
    }
}
public class ChargeData
{
    public int id;
    public string poster;
    public int moneytype;
    public string items;
    public float sale;
    public float saleorig;
    public string name;
    public string giftpic;
    public int astrictctshop;
}
public class ChargeGiftShopData
{
    public int id;
    public string icon;
    public string poster;
}
