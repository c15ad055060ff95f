using UnityEngine;

/// <summary>
/// Fetches Config.xml again for the pay channel and hands it to CSharpRoot.PaySetXMLInfo; a failed
/// fetch goes to CSharpRoot.WebGetFail.
/// </summary>
public class PayWebGetMsg : WebGetMsg
{
    public override void OnMainThread()
    {
        if (mXml != null)
        {
            CSharpRoot.Instance.PaySetXMLInfo(mXml);
        }
        else
        {
            Debug.LogError("PayWebGet " + absolutePath + " failed: " + mError);
            CSharpRoot.Instance.WebGetFail();
        }
    }
}
