using System;

/// <summary>
/// Checks the resource server for updated bundles. No resource server is set up for this build, so
/// a check always reports that nothing needs updating.
/// </summary>
public class ResourcesUpdater
{
    public event Action<bool> CheckUpdateEvent;
    public event UpdateStateDelegate OnUpdatingEvent;

    public long UpdateTotalSize = 0;
    public int UpdateTotalNumber = 0;
    public long UpdatedSize = 0;
    public int UpdatedNumber = 0;

    private string mResServerUrl;

    public void SetResServerUrl(string url)
    {
        mResServerUrl = url;
    }

    public void CheckUpdater()
    {
        if (CheckUpdateEvent != null)
        {
            CheckUpdateEvent(UpdateTotalNumber > 0);
        }
    }

    /// <summary>
    /// Nothing to download: reports the (empty) progress once.
    /// </summary>
    public void StartUpdate()
    {
        if (OnUpdatingEvent != null)
        {
            OnUpdatingEvent();
        }
    }
}
