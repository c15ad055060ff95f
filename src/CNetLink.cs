using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// A TCP link to the game server. A background thread connects, reports the result through
/// CSharpRoot.SetLinkState, then stores each block it reads in the list GetBuffers returns.
/// </summary>
public class CNetLink
{
    private TcpClient mClient;
    private List<SocketBuffData> mBuffers = new List<SocketBuffData>();

    public void Connect(string serverIP, int port)
    {
        Close();
        TcpClient client = new TcpClient();
        mClient = client;
        Thread thread = new Thread(() => Receive(client, serverIP, port));
        thread.IsBackground = true;
        thread.Start();
    }

    private void Receive(TcpClient client, string serverIP, int port)
    {
        try
        {
            client.Connect(serverIP, port);
        }
        catch (Exception)
        {
            CSharpRoot.Instance.SetLinkState(0);
            return;
        }
        CSharpRoot.Instance.SetLinkState(1);
        try
        {
            NetworkStream stream = client.GetStream();
            while (true)
            {
                byte[] buff = new byte[4096];
                int len = stream.Read(buff, 0, buff.Length);
                if (len <= 0)
                {
                    break;
                }
                SocketBuffData data = new SocketBuffData();
                data.buffer = buff;
                data.len = len;
                lock (mBuffers)
                {
                    mBuffers.Add(data);
                }
            }
        }
        catch (Exception)
        {
            // The link was closed.
        }
    }

    /// <summary>
    /// The received blocks, oldest first; the caller removes what it has handled.
    /// </summary>
    public List<SocketBuffData> GetBuffers()
    {
        return mBuffers;
    }

    public bool IsConnected()
    {
        return mClient != null && mClient.Connected;
    }

    public void Send(byte[] bytes)
    {
        mClient.GetStream().Write(bytes, 0, bytes.Length);
    }

    public void Close()
    {
        if (mClient != null)
        {
            mClient.Close();
            mClient = null;
        }
    }
}
