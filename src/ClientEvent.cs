using System.Collections.Generic;


public class ClientEventArgs
{
    //事件内容
    public object data;
}

/// <summary>
/// 通知消息
/// </summary>
public class ClientNotificationArgs
{
    /// <summary>
    /// 通知的消息
    /// </summary>
    public string msg;
    /// <summary>
    /// 通知的参数
    /// </summary>
    public object data;
}

/// <summary>
/// 事件
/// </summary>
public class ClientEventDispatcher
{
    /// <summary>
    /// 事件监听列表
    /// </summary>
    private Dictionary<string, List<ObjectDelegate>> mListeners;

    /// <summary>
    /// 构造函数
    /// </summary>
    public ClientEventDispatcher()
    {
        mListeners = new Dictionary<string, List<ObjectDelegate>>();
    }

    /// <summary>
    /// 添加事件监听委托
    /// </summary>
    /// <param name="msg">消息ID</param>
    /// <param name="listener">处理委托事件</param>
    public void AddEventListener(string msg, ObjectDelegate listener)
    {
        //此处防止空引用
        if (mListeners == null) mListeners = new Dictionary<string, List<ObjectDelegate>>();

        // Duplicates are not checked, so adding the same listener twice makes it run twice per
        // dispatch.
        if (!mListeners.ContainsKey(msg))
        {
            var list = new List<ObjectDelegate> { listener };
            mListeners[msg] = list;
        }
        else
        {
            mListeners[msg].Add(listener);
        }
    }

    /// <summary>
    /// 移除事件监听委托
    /// </summary>
    /// <param name="msg">消息ID</param>
    /// <param name="listener">处理委托事件</param>
    public void RemoveEventListener(string msg, ObjectDelegate listener)
    {
        // Removes one occurrence of the listener. An emptied list stays in the dictionary under
        // its message.
        if (mListeners == null) return;
        if (!mListeners.ContainsKey(msg)) return;
        var list = mListeners[msg];
        if (list.Contains(listener))
        {
            list.Remove(listener);
        }
        
    }


    /// <summary>
    /// 触发监听事件
    /// </summary>
    /// <param name="msg">监听的消息</param>
    /// <param name="e">传递的数据</param>
    public void DispatchEvent(string msg, object e)
    {
        if (mListeners == null)
            return;

        if (!mListeners.ContainsKey(msg))
            return;

        var list = new List<ObjectDelegate>(mListeners[msg]);

        // A copy of the list is walked, so listeners added or removed during dispatch take effect
        // from the next dispatch.
        for (int i = 0; i < list.Count; i++)
        {
            var listener = list[i];
            if (listener != null) listener(e);
        }
    }

    /// <summary>
    /// 销毁CLIENT事件管理器
    /// </summary>
    public void Destroy()
    {
        // After this call, dispatch and remove do nothing until AddEventListener creates a new
        // dictionary.
        if (mListeners != null)
        {
            mListeners.Clear();
            mListeners = null;
        }
    }
}
