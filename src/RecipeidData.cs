/*
 * Reads recipe entries from config/recipe/field into PieceData records and returns them by piece
 * id through the usual Data, Config and lazy GetData sequence.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class RecipeidConfigVO : BaseConfigVO
{
    public string XmlName = "recipe_conf";
	
    private string mData;
	
    private Dictionary<int, PieceData> mLocalDic;
	
    private string mDebugPath = "force/config/recipe_conf";
	
    public string Data
    {
        set
        {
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
	
	
    public override void Config()
    {
        if(!LocalConfiged)
        {
            mLocalDic = new Dictionary<int, PieceData>();
			
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
			
			// str and temp are reused across iterations to hold each element's mtrl_item text and
			// its parts.
			string str = string.Empty;
			string[] temp = null;
			
            XmlNodeList nodeList = xmlDoc.SelectNodes("config/recipe/field");
			
            foreach (XmlNode node in nodeList)
            {             
                int id = int.Parse(node.Attributes.GetNamedItem("recipeid").Value);
                int destid = int.Parse(node.Attributes.GetNamedItem("destid").Value);

                // mtrl_item has the form type-pieceid-count, so "1-2001-10" gives type 1, piece
                // 2001 and 10 pieces. Parts past the third are ignored, and fewer than three
                // throw.
                str = node.Attributes.GetNamedItem("mtrl_item").Value;
				temp = str.Split('-');

                int type = int.Parse(temp[0]);
                int pieceid = int.Parse(temp[1]);
                int piecenum = int.Parse(temp[2]);


                PieceData data = new PieceData();
				data.index = id;
				data.composeid = destid;
				data.type = type;
				data.pieceid = pieceid;
				data.piecenum = piecenum;
				// The key is the piece id, not the recipe id, so two recipes using the same piece
				// make Add throw.
				mLocalDic.Add(pieceid, data);

            }

            LocalConfiged = true;
        }


    }

    /// <summary>
    /// id here is a piece id; unknown ids return null.
    /// </summary>
    public PieceData GetData(int id)
    {
        if (!LocalConfiged)
        {
            Config();
        }

        if (mLocalDic.ContainsKey(id))
            return mLocalDic[id];
        return null;
    }
}


public class PieceData
{
	public int index;
	public int type;//碎片类型 1装备
	
	public int pieceid;
	public int piecenum;//10进制，二进制的数量，
	public int composeid;
}
