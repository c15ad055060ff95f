/*
 * Looks up game texts and loading tips from XML table text. Init stores the raw text, and Config
 * parses it once into a key-to-text map and a tip list. GetText and GetRandomTips each call Config
 * before reading.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Game texts from the TextConfig table (ConfigManager), parsed on first use:
/// &lt;config&gt;&lt;text&gt;&lt;field id="key" text="..."/&gt;&lt;/text&gt;&lt;tips&gt;&lt;field text="..."/&gt;&lt;/tips&gt;&lt;/config&gt;
/// The tips are the hints shown while loading.
/// </summary>
public class TextItemManager
{
	private static TextItemManager _self;

	public static TextItemManager getInstance()
	{
		if (_self == null)
		{
			_self = new TextItemManager();
		}
		return _self;
	}

	private string mData;
	private bool mConfiged = false;
	private Dictionary<string, string> mTexts = new Dictionary<string, string>();
	private List<string> mTips = new List<string>();

	public void Init(string data)
	{
		mData = data;
		// Clearing the flag makes the next lookup reparse the new text.
		mConfiged = false;
	}

	public void Config()
	{
		if (mConfiged)
		{
			return;
		}
		mTexts.Clear();
		mTips.Clear();
		if (mData != null)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(mData);
			foreach (XmlNode node in doc.SelectNodes("config/text/field"))
			{
				// Assigning through the indexer means a repeated id keeps its last text instead of
				// throwing as Add would.
				mTexts[node.Attributes.GetNamedItem("id").Value] = node.Attributes.GetNamedItem("text").Value;
			}
			foreach (XmlNode node in doc.SelectNodes("config/tips/field"))
			{
				mTips.Add(node.Attributes.GetNamedItem("text").Value);
			}
		}
		mConfiged = true;
	}

	//没有该键时返回键本身
	public string GetText(string key)
	{
		Config();
		string text;
		if (mTexts.TryGetValue(key, out text))
		{
			return text;
		}
		return key;
	}

	public string GetRandomTips()
	{
		Config();
		if (mTips.Count == 0)
		{
			// An empty tip list gives an empty string rather than calling Random.Range with a zero
			// range.
			return string.Empty;
		}
		return mTips[Random.Range(0, mTips.Count)];
	}
}
