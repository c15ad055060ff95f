using System;

/// <summary>
/// A server-to-client message: the short id first (BitConverter order, as INetMsgBaseC2S.Serial
/// writes it), then the body bytes.
/// </summary>
public class INetMsgBaseS2C
{
    protected int mMsgID;
    public byte[] mBody;

    public int GetS2CMsgID()
    {
        return mMsgID;
    }

    /// <summary>
    /// Returns null when the stream is too short to hold an id.
    /// </summary>
    public static INetMsgBaseS2C DeserialFromServer(byte[] buff, int startIndex, int len)
    {
        if (len < 2)
        {
            return null;
        }
        INetMsgBaseS2C msg = new INetMsgBaseS2C();
        msg.mMsgID = BitConverter.ToInt16(buff, startIndex);
        msg.mBody = new byte[len - 2];
        Array.Copy(buff, startIndex + 2, msg.mBody, 0, len - 2);
        return msg;
    }
}
