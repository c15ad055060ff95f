/*
 * On start, walks every direct child of this object, reads the events of sixteen named clips from
 * each child's Animation component, and saves them as one XML file in the project's data folder;
 * Update does nothing.
 */
using UnityEngine;
using System.Xml;

public class AnimationEditor : MonoBehaviour {

	string[] clipNames = new string[]{ "run", "dance", "damage2", "attack4", "attack1", "skill2", "flyskill", "damage1", "standup", "attack3", "die", "win", "attack2","damage3", "skill1", "fly" };
	// Use this for initialization
	void Start () {
		int count = transform.childCount;
		string _str = "<root>";
		for( int i = 0; i < count; i++ )
		{
			Transform _role = transform.GetChild(i);
			Animation ani = _role.GetComponent<Animation>();

			// Each child becomes one property element keyed by its name, with one attribute per
			// clip holding "function,time;" pairs (two events give two such pairs); a clip the
			// child lacks gets an empty attribute.
			string _s = "<property id= \""+ _role.name + "\" ";
			for( int j = 0 ; j < clipNames.Length; j++ )
			{
				AnimationClip clip = ani.GetClip( clipNames[j] );
				string _p = string.Empty;
				if( clip != null )
				{
					AnimationEvent[] _evts = clip.events;
					string _t = string.Empty;
					for(int k = 0; k < _evts.Length ; k++ )
					{
						_t += _evts[k].functionName + "," + _evts[k].time + ";";
					}

					_p += clipNames[j] + "=\"" + _t + "\" ";
				}
				else
				{
					_p += clipNames[j] + "=\"\" ";
				}

				_p += " ";

				_s += _p;
			}
			_s += "/>";

			_str += _s;
		}

		_str += "</root>";
		XmlDocument _doc = new XmlDocument();
			_doc.LoadXml(_str);
			_doc.Save(Application.dataPath +  "/anim_conf.xml");

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
