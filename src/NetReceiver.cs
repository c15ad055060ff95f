/// <summary>
/// Hands a received block to the game as one server message.
/// </summary>
public class NetReceiver
{
    public void OnGetStream(byte[] buff, int startIndex, int len)
    {
        CSharpRoot.Instance.ReceiveS2C(buff, startIndex, len);
    }
}
