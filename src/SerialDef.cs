/// <summary>
/// Holds two shared byte values, a socket zero and an end mark.
/// </summary>
public class SerialDef 
{
	public static byte SOCKET_ZERO = 0;
	public static byte SOCKED_END_MARK = 0xEE;
}
