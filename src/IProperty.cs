/*
 * Base for decoders that read values one after another from a byte buffer, sharing one cursor that
 * each Pop method advances by the width it consumed. The numeric pops use BitConverter at the
 * cursor and throw when too few bytes remain, so callers check the length first, as
 * CProperty.HasBytes does. Strings are UTF-16 code units, stored either in a fixed-width field or
 * behind a 2-byte byte-length prefix.
 */
using System;

public class IProperty
{
    protected int index = 0; // buffer当前读取的index
    protected byte[] buffer; // 用来记录/传送etc需要序列化的数据
    public IProperty()
    {
    }
    /// <summary>
    /// A cursor outside the buffer returns 0 but still advances by one.
    /// </summary>
    protected byte PopByte(byte[] buffer)
    {
        if (buffer.Length <= index || 0 > index)
        {
            index++;
            return 0;
        }
        byte result = buffer[index];
        index++;
        return result;
    }

    protected short PopShort(byte[] buffer)
    {
        short result = BitConverter.ToInt16(buffer, index);
        index += 2;
        return result;
    }
    protected int PopInt(byte[] buffer)
    {
        int result = BitConverter.ToInt32(buffer, index);
        index += 4;
        return result;
    }


    protected float PopFloat(byte[] buffer)
    {
        float result = BitConverter.ToSingle(buffer, index);
        index += 4;
        return result;
    }


    protected ulong PopLong(byte[] buffer)
    {
        ulong result = BitConverter.ToUInt64(buffer, index);
        index += 8;
        return result;
    }

    /// <summary>
    /// Reads up to FixedCharLen chars and stops at a zero char, yet always advances the cursor by
    /// the full field width. For example, a 128-char field holding "ab" returns "ab" and moves the
    /// cursor by 256.
    /// </summary>
    protected string PopFixedString(byte[] buffer, int FixedCharLen)
    {
        string result = string.Empty;

        int nIndex = index;
        for (int i = 0; i < FixedCharLen; ++i)
        {
            try
            {
                if (buffer[nIndex] == 0 && buffer[nIndex + 1] == 0)
                {
                    break;
                }

                char back = BitConverter.ToChar(buffer, nIndex);
                nIndex += 2;
                result += back;
            }
            catch
            {
                break;
            }
        }

        index += FixedCharLen * 2;

        return result;
    }
    //按说好的约定： string都是变长string，至少两个字节存储已经后面的长度，<=128
    // MAX_NAME_LEN
    protected string PopString(byte[] buffer)
    {
        string result = string.Empty;

        // The prefix counts bytes, not chars.
        short ssize = PopShort(buffer);
        int size = ssize;
        // A negative or oversized prefix is clamped to the bytes that remain. For example, a
        // prefix of 10 with 6 bytes left gives a size of 6, which is 3 chars.
        if (size < 0 || index < 0 || size > buffer.Length - index)
        {
            size = Math.Max(0, buffer.Length - index);
        }
        int nIndex = index;
        int len = size / 2;
        // An odd size leaves its last byte undecoded, yet the cursor still moves by the full size
        // below.
        for (int i = 0; i < len; ++i)
        {
            try
            {
                    if (buffer[nIndex] == 0 && buffer[nIndex+1] == 0)
                    {
                        break;
                    }

                    char back = BitConverter.ToChar(buffer, nIndex);
                    nIndex += 2;
                    result += back;
            }
            catch
            {
                break;
            }
        }

        index += size;

        return result;
    }
}
