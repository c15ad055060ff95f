/// <summary>
/// A job for a CThreadManager worker: OnThread runs on the worker thread, then OnMainThread runs
/// on the main thread in a later frame.
/// </summary>
public class CThreadMsg
{
    private volatile bool mDone = false;

    public bool IsDone()
    {
        return mDone;
    }

    public void SetDone()
    {
        mDone = true;
    }

    /// <summary>
    /// Worker thread: must not touch the engine.
    /// </summary>
    public virtual void OnThread()
    {
    }

    public virtual void OnMainThread()
    {
    }
}
