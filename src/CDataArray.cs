using System.Collections.Generic;

/// <summary>
/// The body bytes of a custom client message (CMsgCustom).
/// </summary>
public class CDataArray
{
    private List<byte> mData = new List<byte>();

    /// <summary>
    /// Appends the bytes to the message buffer after what is already there.
    /// </summary>
    public void ToStream(BetterList<byte> buffer)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            buffer.Add(mData[i]);
        }
    }
}
