/// <summary>
/// Bit helpers for NetEncrypt.
/// </summary>
public static class NetHelp
{
    /// <summary>
    /// value shifted left by n bits; bits past 32 are lost.
    /// </summary>
    public static uint MoveLeftTick(uint value, int n)
    {
        return value << n;
    }
}
