/*
 * Parses the cost XML into GiftCostData keyed by the id attribute, once behind LocalConfiged;
 * GetData runs that parse on first use and returns null for an unknown id.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class  CostConfigVO : BaseConfigVO
{
	private string mData = null;
	
	private Dictionary<string,GiftCostData> mLocalDic;
	
	public string XmlName = "cost_conf";
	
	//机器调试，真机场景需求修改文件目录
	private string mDebugPath = "force/config/cost_conf";
	
	
	public string Data { set {
			if(IResManager.ResDebug){
				TextAsset ta = Resources.Load(mDebugPath,typeof(TextAsset)) as TextAsset; 
				mData = ta.text;
			}else {
				mData = value; 
			}
		}
	}
	
	public override void Config ()
	{	
		if(!LocalConfiged) {
			mLocalDic = new Dictionary<string, GiftCostData>();
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(mData);
			
			XmlNodeList configList = xmlDoc.SelectNodes("config/field");
			
			
			foreach(XmlNode singleConfig in configList) {
				string showId = singleConfig.Attributes.GetNamedItem("id").Value;
				string name = singleConfig.Attributes.GetNamedItem("name").Value;
				// Parsed with float.Parse under the current culture's number format, then widened
				// to double when stored in sale.
				float sale = float.Parse(singleConfig.Attributes.GetNamedItem("sale").Value);
				GiftCostData load = new GiftCostData();
				load.name = name;
				load.showPay = showId;
				load.sale = sale;
				// A repeated id makes Add throw.
				mLocalDic.Add(showId, load);
			}
			
			
			LocalConfiged = true;
		}
	}
	
	public GiftCostData GetData(string id) {
		if(!LocalConfiged){
			Config();
		}
		if(mLocalDic.ContainsKey(id)){
			return mLocalDic[id];
		}
		return null;
	}
	
}

/// <summary>
/// One cost entry; showPay holds the same id string used as its dictionary key.
/// </summary>
public class GiftCostData{
	public string name;
	public string showPay;
	public double sale;
}
