/*
 * Builds, for each property node's id in the animation XML, a list of ClipData with one entry per
 * name in clipNames, each holding that attribute's semicolon-separated time values. Config parses
 * once behind LocalConfiged, and GetClips calls it on demand and returns null for an unknown id.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

//动作节点配置
public class ClipsConfigVO : BaseConfigVO
{
	private string mData = null;
	
	private Dictionary<string, List<ClipData>> mLocalDic;
	
	public  string XmlName = "anim_conf";
	
	//机器调试，真机场景需求修改文件目录
	private string mDebugPath = "force/config/anim_conf";
	
	
	/// <summary>
	/// The order here is the order of each returned list, and every name must exist as an attribute
	/// on each property node, or reading its Value throws.
	/// </summary>
	private string[] clipNames = new string[]{
		"run",
		"dance",
		"damage2",
		"attack4",
		"attack1",
		"skill2",
		"flyskill",
		"damage1",
		"standup",
		"attack3",
		"die",
		"win",
		"attack2",
		"damage3",
		"skill1",
		"fly"
	};
	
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
			mLocalDic = new Dictionary<string, List<ClipData>>();
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(mData);
			
			XmlNodeList configList = xmlDoc.SelectNodes("root/property");
			
			
			foreach(XmlNode singleConfig in configList) {
				string id = singleConfig.Attributes.GetNamedItem("id").Value;
				
				List<ClipData> clips = new List<ClipData>();
				
				for(int i = 0; i < clipNames.Length; i++){
					ClipData clip = new ClipData();
					clip.clip_name = clipNames[i];
					List<string> time = new List<string>();
					string times = singleConfig.Attributes.GetNamedItem(clip.clip_name).Value;
					// "0.3;;0.8;" yields ["0.3", "0.8"]; an empty attribute yields an empty list
					// rather than null.
					if(times != string.Empty){
						string[] timeArr = times.Split(new char[]{';'});
						for(int j = 0; j < timeArr.Length; j++){
							if(timeArr[j] != string.Empty){
								time.Add(timeArr[j]);
							}	
						}
					}
					
					clip.fun_time = time;
					clips.Add(clip);
				}
				
				// A repeated id makes Add throw.
				mLocalDic.Add(id, clips);
			}
			
			LocalConfiged = true;
		}
	}
	
	
	public List<ClipData> GetClips(string id) {
		if(!LocalConfiged){
			Config();
		}
		if(mLocalDic.ContainsKey(id)){
			return mLocalDic[id];
		}
		
		return null;
	}
	
}

public class ClipData{
	public string clip_name;
	public List<string> fun_time;
}
