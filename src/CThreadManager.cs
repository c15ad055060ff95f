using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// One background worker thread per enumThreadID, started with its first message. Messages on a
/// thread run in the order pushed. Each message's OnMainThread is called from a coroutine on
/// CSharpRoot, in the first frame after its worker part is done.
/// </summary>
public class CThreadManager
{
    private static CThreadManager mInstance;

    private Dictionary<enumThreadID, BlockingCollection<CThreadMsg>> mQueues = new Dictionary<enumThreadID, BlockingCollection<CThreadMsg>>();

    public static CThreadManager GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new CThreadManager();
        }
        return mInstance;
    }

    /// <summary>
    /// Main thread only.
    /// </summary>
    public void PushMsg(enumThreadID threadId, CThreadMsg msg)
    {
        BlockingCollection<CThreadMsg> queue;
        if (!mQueues.TryGetValue(threadId, out queue))
        {
            queue = new BlockingCollection<CThreadMsg>();
            mQueues.Add(threadId, queue);
            Thread thread = new Thread(() => Run(queue));
            thread.Name = threadId.ToString();
            thread.IsBackground = true;
            thread.Start();
        }
        queue.Add(msg);
        CSharpRoot.Instance.StartCoroutine(WaitDone(msg));
    }

    private static void Run(BlockingCollection<CThreadMsg> queue)
    {
        foreach (CThreadMsg msg in queue.GetConsumingEnumerable())
        {
            try
            {
                msg.OnThread();
            }
            finally
            {
                msg.SetDone();
            }
        }
    }

    private static IEnumerator WaitDone(CThreadMsg msg)
    {
        while (!msg.IsDone())
        {
            yield return null;
        }
        msg.OnMainThread();
    }
}
