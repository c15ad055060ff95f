/*
 * Turns the charge-shop XML into ChargeShopData records keyed by charge_id and answers two
 * queries: one record by id, and the ids of the type-1 entries. The Data setter stores the XML
 * text, and Config parses it only while LocalConfiged is false and then sets that flag. Both
 * queries call Config first when needed, so Data has to be set before either is used.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 支付表
/// </summary>
public class ChargeShopConfigVO : BaseConfigVO
{
	private string mData = null;
	
	private Dictionary<int,ChargeShopData> mLocalDic;
	
	public  string XmlName = "chargeshop_conf";
	
	//机器调试，真机场景需求修改文件目录
	private string mDebugPath = "force/config/chargeshop_conf";
	
	
	/// <summary>
	/// When IResManager.ResDebug is set, the passed value is ignored and the text asset at
	/// mDebugPath is read in its place.
	/// </summary>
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
			mLocalDic = new Dictionary<int, ChargeShopData>();
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(mData);
			
			XmlNodeList configList = xmlDoc.SelectNodes("config/field");
			
			
			foreach(XmlNode singleConfig in configList) {
				 ChargeShopData load = new ChargeShopData();
				load.id = int.Parse(singleConfig.Attributes.GetNamedItem("charge_id").Value);
				load.name = singleConfig.Attributes.GetNamedItem("name").Value;
				load.type = int.Parse(singleConfig.Attributes.GetNamedItem("type").Value);
				load.chargetype = int.Parse(singleConfig.Attributes.GetNamedItem("charge_type").Value);
				load.payid = singleConfig.Attributes.GetNamedItem("payid").Value;
				string buyType = singleConfig.Attributes.GetNamedItem("Purch_type").Value;
				load.Purchtype = buyType;
				// Purch_type needs at least two comma-separated integers: "2,300" gives Ipurchtype
				// 2 and Ipurchnum 300, while a single value makes buyTypes[1] throw.
				string[] buyTypes = buyType.Split(new char[]{','});
				load.Ipurchtype = int.Parse(buyTypes[0]);
				load.Ipurchnum = int.Parse(buyTypes[1]);
				// A repeated charge_id makes Add throw and stops the parse.
				mLocalDic.Add(load.id, load);
			}
			
			LocalConfiged = true;
		}
	}
	
	
	public ChargeShopData GetChargeShopData(int id) {
		if(!LocalConfiged){
			Config();
		}
		if(mLocalDic.ContainsKey(id)){
			return mLocalDic[id];
		}
		
		// An id not in the table returns null rather than throwing.
		return null;
	}
	
	public List<int> GetAllGiftShopId(){
		if(!LocalConfiged){
			Config();
		}
		List<int> ids = new List<int>();
		foreach(ChargeShopData csd in mLocalDic.Values)
		{
			if(csd.type == 1)
			{
				if(!ids.Contains(csd.id))
				{
					// Entry 1001 is left out when GetNumType returns "1" or "2", or returns "0"
					// while GetPayChannel is 0; any other combination keeps it.
					if(csd.id == 1001 )
					{
						string numType = CSharpRoot.Instance.GetNumType();
						if( numType == "1" || numType == "2" )//越狱版
						{
							continue;
						}
						else
						if( numType == "0" )
						{
							if( GameConfig.GetPayChannel() == 0 )
							{
								continue;
							}
						}
					}
					
					ids.Add(csd.id);
				}
			}
		}
		
		return ids;	
	}

	
}

public class ChargeShopData{
	public int id;
	public string name;
	public int type;
	public int chargetype;
	public string Purchtype;
	public string payid;
	public int Ipurchtype;
	public int Ipurchnum;
}
