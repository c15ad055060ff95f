/*
 * Reads the compose XML into two recipe lists, hero recipes from config/hero/field and equipment
 * recipes from config/eqpt/field, stored under the ComposeType constants. Each field supplies an
 * index, an id and a stuff string that becomes a list of type/id pairs. GetComposemData runs
 * Config when LocalConfiged is false and then looks up the list by type.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


/// <summary>
/// Keys of the compose dictionary: 0 for hero recipes, 1 for equipment recipes.
/// </summary>
public class ComposeType{
	public const int HeroCompose = 0;
	public const int EquitCompose = 1;
}
/// <summary>
/// 合成表
/// </summary>
public class ComposeConfigVO : BaseConfigVO
{
	private string mData = null;
	
	private Dictionary<int,ComposeListData> mLocalDic;
	
	public  string XmlName = "compose_conf";
	
	//机器调试，真机场景需求修改文件目录
	private string mDebugPath = "force/config/compose_conf";
	
	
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
			mLocalDic = new Dictionary<int, ComposeListData>();
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(mData);
			
			string stuffstr = string.Empty;
			
			string[] datas = null;
			
			string[] datas2 = null;
			
			XmlNodeList configList = xmlDoc.SelectNodes("config/hero/field");
			// Both lists are created before their loops, so after Config both keys are present
			// even when a section has no fields.
			ComposeListData data = new ComposeListData();
			data.ComposeList = new List<ComposeData>();
			
			foreach(XmlNode singleConfig in configList) {
				ComposeData compose = new ComposeData();
				compose.mStuffs = new List<ComposeStuff>();
				compose.index = int.Parse(singleConfig.Attributes.GetNamedItem("index").Value);
				compose.id = int.Parse(singleConfig.Attributes.GetNamedItem("id").Value);
				stuffstr = singleConfig.Attributes.GetNamedItem("stuff").Value;
				// The stuff string is comma-separated "type-id" parts: "1-100,2-205" gives (1,
				// 100) and (2, 205); a part without '-' or with non-numeric text throws.
				datas = stuffstr.Split(new char[]{','});
				
				for(int i = 0; i < datas.Length; i++){
					datas2 = datas[i].Split(new char[]{'-'});
					
					ComposeStuff cs = new ComposeStuff();
					
					cs.type = int.Parse(datas2[0]);
					
					cs.id = int.Parse(datas2[1]);
					
					compose.mStuffs.Add(cs);
				}
				
				data.ComposeList.Add(compose);
			}
			
			
			XmlNodeList configList1 = xmlDoc.SelectNodes("config/eqpt/field");
			ComposeListData data1 = new ComposeListData();
			data1.ComposeList = new List<ComposeData>();
			
			foreach(XmlNode singleConfig in configList1) {
				ComposeData compose = new ComposeData();
				compose.mStuffs = new List<ComposeStuff>();
				compose.index = int.Parse(singleConfig.Attributes.GetNamedItem("index").Value);
				compose.id = int.Parse(singleConfig.Attributes.GetNamedItem("id").Value);
				stuffstr = singleConfig.Attributes.GetNamedItem("stuff").Value;
				datas = stuffstr.Split(new char[]{','});
				for(int i = 0; i < datas.Length; i++){
					datas2 = datas[i].Split(new char[]{'-'});
					
					ComposeStuff cs = new ComposeStuff();
					
					cs.type = int.Parse(datas2[0]);
					
					cs.id = int.Parse(datas2[1]);
					
					compose.mStuffs.Add(cs);
				}
				
				data1.ComposeList.Add(compose);
			}
			
			// Add throws if a key is already present, so these two inserts depend on mLocalDic
			// having just been recreated at the top of Config.
			mLocalDic.Add(ComposeType.HeroCompose, data);
			mLocalDic.Add(ComposeType.EquitCompose, data1);
		}
	}
	
	
	/// <summary>
	/// type is one of the ComposeType constants; any other value returns null.
	/// </summary>
	public ComposeListData GetComposemData(int type) {
		if(!LocalConfiged){
			Config();
		}
		if(mLocalDic.ContainsKey(type)){
			return mLocalDic[type];
		}
		
		return null;
	}
}

public class ComposeListData{
	public List<ComposeData> ComposeList;
}


public class ComposeData{
	public int index;
	public int id;
	public List<ComposeStuff> mStuffs;
}

public class ComposeStuff{
	public int type;
	public int id;
}
