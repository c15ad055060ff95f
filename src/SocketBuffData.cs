/// <summary>
/// One block of bytes received on the link; len bytes of buffer are used.
/// </summary>
public class SocketBuffData
{
    public byte[] buffer;
    public int len;
}
