using System;
using System.Net.Http;
using System.Xml;
using UnityEngine;

/// <summary>
/// Fetches the remote Config.xml on the web thread and hands the parsed document to
/// CSharpRoot.SetXMLInfo, or calls CSharpRoot.WebGetFail when the fetch or the parse fails. A
/// document that lacks a node SetXMLInfo reads still goes on to the start check. The fetch gives up
/// after a few seconds.
/// </summary>
public class WebGetMsg : CThreadMsg
{
    private static HttpClient mClient = new HttpClient() { Timeout = TimeSpan.FromSeconds(3) };

    public string absolutePath;
    protected string mUrl;
    protected XmlDocument mXml; // null when failed
    protected string mError;

    public void SetUrl(string url)
    {
        mUrl = url;
    }

    public override void OnThread()
    {
        try
        {
            string text = mClient.GetStringAsync(mUrl).Result;
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(text);
            mXml = xml;
        }
        catch (Exception e)
        {
            mError = e.GetBaseException().Message;
        }
    }

    public override void OnMainThread()
    {
        if (mXml != null)
        {
            try
            {
                CSharpRoot.Instance.SetXMLInfo(mXml);
            }
            catch (Exception e)
            {
                Debug.LogError("xml format error:" + e.ToString());

                CSharpRoot.Instance.StartCoroutine("StartCheck");
            }
        }
        else
        {
            Debug.LogError("WebGet " + absolutePath + " failed: " + mError);
            CSharpRoot.Instance.WebGetFail();
        }
    }
}
