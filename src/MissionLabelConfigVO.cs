/*
 * Parses label missions from XML once into a table keyed by mission id. Each config/labelenemys
 * node supplies the mission's position, map, power and scene type. Each of its child nodes
 * supplies one round with its enemies, boss flag, time, story, delay and reward text. GetData
 * triggers parsing on first use, so the Data setter must be called first.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using UnityEngine;

public class MissionLabelConfigVO : BaseConfigVO
{
	public string XmlName = "mission_label_conf";
	private string mData;
    private string mDebugPath = "force/config/mission_label_conf";
	public string Data
	{
		set
		{
			// When resource debug mode is on, the given text is ignored and the Resources asset at
			// mDebugPath is loaded.
			if (IResManager.ResDebug)
			{
				var res = Resources.Load(mDebugPath, typeof(TextAsset)) as TextAsset;
				mData = res.text;
			}
			else
			{
				mData = value;
			}
		}
	}
	
	
	private Dictionary<int, LabelMissionData> mLocalDic;
    public override void Config()
	{
		// Parsing is skipped once the inherited LocalConfiged flag is set; a failure partway
		// through leaves it unset, so the next call retries.
		if (!LocalConfiged) {

            mLocalDic = new Dictionary<int, LabelMissionData>();
            
			XmlDocument xmlDoc = new XmlDocument ();
			xmlDoc.LoadXml (mData);

            var nodeList = xmlDoc.SelectNodes("config/labelenemys");
			foreach (XmlNode node in nodeList) {
                LabelMissionData missdata = new LabelMissionData();
                missdata.mRounds = new Dictionary<int, LabelRoundData>();
                // All attributes here and on each round are read without null checks, so every one
                // is required; a repeated mission id or round number makes Add throw.
                missdata.id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                missdata.rolecreate = int.Parse(node.Attributes.GetNamedItem("create_pos").Value);
                missdata.desc = node.Attributes.GetNamedItem("desc").Value;
                missdata.map = node.Attributes.GetNamedItem("map").Value;
                missdata.fightpower = int.Parse(node.Attributes.GetNamedItem("fightpower").Value);
                missdata.sceneType = int.Parse(node.Attributes.GetNamedItem("sceneType").Value);
				
				var roundsnodeList = node.ChildNodes;
				foreach (XmlNode roundnode in roundsnodeList) {
                    LabelRoundData round = new LabelRoundData();
                    round.enemys = new List<SimpleEnemy>();
					var roundno = int.Parse (roundnode.Attributes.GetNamedItem ("round").Value);
                   
					var monstersp= roundnode.Attributes.GetNamedItem ("monster_arr").Value;
                    var isboss = int.Parse(roundnode.Attributes.GetNamedItem("isboss").Value);
                    var fight_time = int.Parse(roundnode.Attributes.GetNamedItem("time").Value);
                    var stroy = int.Parse(roundnode.Attributes.GetNamedItem("story").Value);
                    // The delay is parsed as a whole number and stored in a float field.
                    var delay = int.Parse(roundnode.Attributes.GetNamedItem("delay").Value);
                    var reward = roundnode.Attributes.GetNamedItem("reward").Value;
                    // An empty monster_arr gives a round with no enemies; otherwise entries are
                    // "id_pos" separated by ','. So "2001_1,2002_3" yields enemy 2001 at position
                    // 1 and enemy 2002 at position 3.
                    if (monstersp != string.Empty) { 
                        string[] monsterpp =monstersp.Split(',');
                        for (var i = 0;i<monsterpp.Length;i++){
                            SimpleEnemy enemy = new SimpleEnemy();
                            var _item = monsterpp[i].Split('_');
                            var enemyid = int.Parse(_item[0]);
                            var pos = int.Parse(_item[1]);
                            // Every enemy takes the mission's create_pos value as its index.
                            enemy.index = missdata.rolecreate;
                            enemy.id = enemyid;
                            enemy.pos = pos;
                            round.enemys.Add(enemy);
                        }
                    }

                    round.round = roundno;
                    round.fight_time = fight_time;
                    round.stroyid = stroy;
                    round.delay_time = delay;
                    round.reward = reward;

                    // Only a value of 1 marks a boss round; any other number counts as not a boss.
                    if (isboss == 1)
                    {
                        round.isBoss = true;
                    }
                    else {
                        round.isBoss = false;
                    }

                    missdata.mRounds.Add(roundno, round);
				}

                mLocalDic.Add(missdata.id, missdata);
			}

			this.LocalConfiged = true;
		}
	}

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public LabelMissionData GetData(int id) {
        if (!LocalConfiged)
            Config();
        if (mLocalDic.ContainsKey(id)) {
            return mLocalDic[id];
        }
        return null;
    }
}

public class LabelMissionData
{
    public int rolecreate = 1;//进入副本时角色的方位

    public int id;
    public string desc;
    public string map;
    public int fightpower;
    public int sceneType = 3; 

    public Dictionary<int, LabelRoundData> mRounds;

}

public class LabelRoundData
{
    public int round;
    public List<SimpleEnemy> enemys;
    public bool isBoss;
    public int fight_time;
    public int stroyid;
    public float delay_time;//秒
    public string reward;
}

public class SimpleEnemy {

    public int index;
    public int id;
    public int pos;
}
