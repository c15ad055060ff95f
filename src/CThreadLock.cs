/*
 * Wraps a Mutex created unowned: Lock waits for it, Lock(ms) returns false on timeout, and UnLock
 * releases it.
 */
using System.Threading;

public class CThreadLock
{
    private Mutex m_lock;

    public CThreadLock()
    {
        this.m_lock = new Mutex(false);
    }

    public bool Lock()
    {
        return m_lock.WaitOne();
    }

    public bool Lock(int ms)
    {
        return m_lock.WaitOne(ms);
    }

    public void UnLock()
    {
        this.m_lock.ReleaseMutex();
    }
}
