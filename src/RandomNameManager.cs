/*
 * Builds a random name from XML table text. Init stores the raw text and marks it unparsed, and
 * Config parses it once into first-part and last-part lists. GetName calls Config, then joins one
 * random pick from each list.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Random player names from the name_conf table (ConfigManager): a first part and a last part,
/// &lt;config&gt;&lt;first&gt;&lt;field name="..."/&gt;&lt;/first&gt;&lt;last&gt;&lt;field name="..."/&gt;&lt;/last&gt;&lt;/config&gt;
/// </summary>
public class RandomNameManager
{
	private static RandomNameManager _self;

	public static RandomNameManager getInstance()
	{
		if (_self == null)
		{
			_self = new RandomNameManager();
		}
		return _self;
	}

	private string mData;
	private bool mConfiged = false;
	private List<string> mFirst = new List<string>();
	private List<string> mLast = new List<string>();

	public void Init(string data)
	{
		mData = data;
		// Clearing the flag makes the next Config reparse the new text.
		mConfiged = false;
	}

	public void Config()
	{
		if (mConfiged)
		{
			return;
		}
		mFirst.Clear();
		mLast.Clear();
		// With no text given, both lists stay empty and GetName returns an empty string.
		if (mData != null)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(mData);
			foreach (XmlNode node in doc.SelectNodes("config/first/field"))
			{
				mFirst.Add(node.Attributes.GetNamedItem("name").Value);
			}
			foreach (XmlNode node in doc.SelectNodes("config/last/field"))
			{
				mLast.Add(node.Attributes.GetNamedItem("name").Value);
			}
		}
		mConfiged = true;
	}

	public bool GetConfiged()
	{
		return mConfiged;
	}

	public string GetName()
	{
		Config();
		string name = string.Empty;
		if (mFirst.Count > 0)
		{
			// Random.Range with int arguments excludes the upper bound, so the index runs from 0
			// to Count-1.
			name += mFirst[Random.Range(0, mFirst.Count)];
		}
		if (mLast.Count > 0)
		{
			name += mLast[Random.Range(0, mLast.Count)];
		}
		return name;
	}
}
