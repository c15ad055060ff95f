/*
 * Links the network thread and the main loop. DispatchMessage, called from the service thread,
 * appends incoming messages under m_MsgListLock, and OnUpdate takes at most one message from the
 * front per call and invokes the callback registered for its id. Outgoing messages are serialized
 * into a reused buffer and passed to CSharpInterface.SendC2S only while the connection reports
 * valid. Each message id holds at most one callback.
 */
using System.Collections.Generic;
using System.Threading;

public class NetService
{
    private BetterList<byte> m_varOutBuffer = null;
    private BetterList<byte> m_varStructBuffer = null;

    private List<INetMsgBaseS2C> m_msgFromServer;
    private CThreadLock m_MsgListLock;

    private CThreadLock m_Lock;

    Dictionary<int, ObjectDelegate> mNetCallBack;

    public NetService()
    {
        m_Lock = new CThreadLock();
        m_MsgListLock = new CThreadLock();
        m_varOutBuffer = new BetterList<byte>();
        m_varStructBuffer = new BetterList<byte>();
        m_msgFromServer = new List<INetMsgBaseS2C>();
        mNetCallBack = new Dictionary<int, ObjectDelegate>();

    }

    public void Close()
    {
        m_Lock.Lock();
        m_Lock.UnLock();
        CSharpInterface.CloseNet();
        mNetCallBack.Clear();
    }

    /// <summary>
    /// A second registration for the same id keeps the first callback and only logs.
    /// </summary>
    public void AddListener(int msgId, ObjectDelegate callBack)
    {
        if (!mNetCallBack.ContainsKey(msgId))
        {
            mNetCallBack.Add(msgId, callBack);
        }
        else
        {
            DebugTool.Log("AddListener error: " + msgId + " call back exist");
        }
    }
    public void RemoveListener(int msgId)
    {
        if (mNetCallBack.ContainsKey(msgId))
        {
            mNetCallBack[msgId] = null;
            mNetCallBack.Remove(msgId);
        }
        else
        {
            DebugTool.Log("RemoveListener error: " + msgId + " call back exist");
        }
    }
    /// <summary>
    /// Handles one message per call, so three queued messages need three calls. The lock covers
    /// only the dequeue, and the callback runs after it is released, so DispatchMessage is not held
    /// up by a handler.
    /// </summary>
    public void OnUpdate()
    {
        INetMsgBaseS2C msg = null;
        m_MsgListLock.Lock();
        if (m_msgFromServer.Count != 0)
        {
            msg = m_msgFromServer[0];
            m_msgFromServer.RemoveAt(0);
        }
        m_MsgListLock.UnLock();
        if (null != msg)
        {
            int msg_id = msg.GetS2CMsgID();
            // Messages with a negative id are dropped without a callback.
            if (0 > msg_id)
            {
                return;
            }
            if (mNetCallBack.ContainsKey(msg_id))
            {

                mNetCallBack[msg_id](msg);
            }
            else
            {
                // A message whose id has no callback is logged and dropped, not requeued.
                DebugTool.Log("protocol error: " + msg_id + " call back not register");
            }
        }
    }
    public void Link(string serverIP, int port)
    {
        CSharpInterface.InitNet(serverIP, port);
    }

    public bool IsValid()
    {
        bool result = CSharpInterface.IsValid();
        return result;
    }

    public void SendCustomMsg(CDataArray dr)
    {
        CMsgCustom msgHead = new CMsgCustom();
        msgHead.dataArray = dr;
        SendMsgStruct(msgHead);
    }
    // service线程 添加Msg
    public void DispatchMessage(INetMsgBaseS2C msgFromS)
    {
        if (null != msgFromS)
        {
            m_MsgListLock.Lock();
            m_msgFromServer.Add(msgFromS);
            m_MsgListLock.UnLock();
        }
    }

    /// <summary>
    /// Returns false for a null message or an invalid connection, and in that case the message is
    /// discarded, not queued.
    /// </summary>
    public bool SendMsgStruct(INetMsgBaseC2S msg)
    {
        if (null != msg)
        {
            if (IsValid() == true)
            {
                m_varStructBuffer.Clear();

                m_varOutBuffer.Clear();

                // Serial writes the id and then the fields into the cleared buffer, and exactly
                // buffer.size bytes are sent.
                msg.Serial(m_varOutBuffer);

                CSharpInterface.SendC2S(m_varOutBuffer, 0, m_varOutBuffer.size);

                m_varOutBuffer.Clear();

                return true;
            }
        }
        return false;
    }

}
