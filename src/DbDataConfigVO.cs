/*
 * Parses an XML description of database tables per version: each config/DbData node carries a
 * version, each of its child elements is a table named by the element name, and each grandchild
 * gives a column's type and key. Config builds this once behind LocalConfiged; GetDbDataByVersion
 * parses on demand, then DbDataStuct.GetTaleStuct finds a table by name, both returning null when
 * absent.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class  DbDataConfigVO : BaseConfigVO
{
	private string mData = null;
	
	private Dictionary<string,DbDataStuct> mLocalDic;
	
	public string XmlName = "dbdata_conf";
	
	//机器调试，真机场景需求修改文件目录
	private string mDebugPath = "force/config/dbdata_conf";
	
	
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
			mLocalDic = new Dictionary<string, DbDataStuct>();
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(mData);
			
			XmlNodeList configList = xmlDoc.SelectNodes("config/DbData");
			
			
			foreach(XmlNode singleConfig in configList) {
				DbDataStuct data = new DbDataStuct();
				data.mTableStuct = new Dictionary<string, DbTabelStuct>();
				string ver = singleConfig.Attributes.GetNamedItem("version").Value;
				data.VersionId = ver;
				
				foreach(XmlNode node in singleConfig.ChildNodes)
				{
					// The element name itself is the table name, so two sibling elements with the
					// same name make Add throw.
					string name = node.Name;
					DbTabelStuct dStuct = new DbTabelStuct();
					dStuct.TabelName = name;
					dStuct.Property = new List<DbData>();
					
					foreach(XmlNode node1 in node.ChildNodes)
					{
						string type = node1.Attributes.GetNamedItem("type").Value;
						string key = node1.Attributes.GetNamedItem("key").Value;
						DbData datat = new DbData();
						datat.type = type;
						datat.key = key;
						
						dStuct.Property.Add(datat);
					}
					
					data.mTableStuct.Add(name, dStuct);
				}
				
				// A repeated version makes Add throw.
				mLocalDic.Add(ver, data);
			}
			
			LocalConfiged = true;
		}
	}
	
	public DbDataStuct GetDbDataByVersion(string versionid) {
		if(!LocalConfiged){
			Config();
		}
		if(mLocalDic.ContainsKey(versionid)){
			return mLocalDic[versionid];
		}
		return null;
	}
	
}

public class DbDataStuct
{
	public string VersionId;
	
	public Dictionary<string,DbTabelStuct> mTableStuct;
	
	public DbTabelStuct GetTaleStuct(string name)
	{
		// Covers instances created without a table dictionary, returning null just as for an
		// unknown name.
		if(mTableStuct == null)
		{
			return null;
		}
		if(mTableStuct.ContainsKey(name)){
			return mTableStuct[name];
		}
		return null;
	}
}


public class DbTabelStuct{
	public string TabelName;
	
	public List<DbData> Property;
}


public class DbData{
	public string type;
	public string key;
}
