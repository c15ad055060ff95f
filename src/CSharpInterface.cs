/// <summary>
/// The game's entry to its server link. Until InitNet connects, IsValid is false and nothing is
/// sent or received.
/// </summary>
public static class CSharpInterface
{
    public static CNetLink mCNetLink = new CNetLink();

    public static void InitNet(string serverIP, int port)
    {
        mCNetLink.Connect(serverIP, port);
    }

    public static bool IsValid()
    {
        return mCNetLink.IsConnected();
    }

    public static void SendC2S(BetterList<byte> buffer, int startIndex, int len)
    {
        byte[] bytes = new byte[len];
        for (int i = 0; i < len; i++)
        {
            bytes[i] = buffer[startIndex + i];
        }
        mCNetLink.Send(bytes);
    }

    public static void CloseNet()
    {
        mCNetLink.Close();
    }
}
