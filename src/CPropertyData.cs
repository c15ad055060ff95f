/*
 * Stores one property value as BitConverter bytes together with a type code, and converts between
 * that byte form and typed values. Each Init overload sets both the type and the bytes. The Set
 * methods log and refuse when the stored type differs, but the Get methods read the bytes without
 * checking the type. Strings are kept as two bytes per UTF-16 code unit in the platform's byte
 * order, and Copy gives another instance its own copy of the bytes.
 */
using System;
using System.Text;

public class CPropertyData
{
    /// <summary>
    /// Holds the BitConverter output for the value. It is null for a null or empty string set
    /// through Init.
    /// </summary>
    private byte[] m_buffer;
    private int m_nType;

    public CPropertyData()
    {
    }
    public int GetUnitType()
    {
        return m_nType;
    }
    /// <summary>
    /// Formats the value through the matching typed getter. Float and double use the current
    /// culture's ToString, and an unknown type gives an empty string.
    /// </summary>
    public string GetValue()
    {
        switch (this.m_nType)
        {
            case 0:
                return this.GetByte().ToString();
            case 1:
                return this.GetShort().ToString();
            case 2:
                return this.GetInt().ToString();
            case 3:
                return this.GetFloat().ToString();
            case 7:
                return this.GetDouble().ToString();
            case 6:
                return this.GetLong().ToString();
            case 5:
                return this.GetWideStr();
            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// The 1-byte array is replaced right away by the 2-byte form of the value widened to short.
    /// GetByte reads element 0, which holds the value on little-endian platforms.
    /// </summary>
    public void Init(int type, byte val)
    {
        m_buffer = new byte[1];
        m_nType = type;
        this.m_buffer = BitConverter.GetBytes((short)val);
    }
    public void Init(int type, short val)
    {
        m_buffer = new byte[2];
        m_nType = type;
        this.m_buffer = BitConverter.GetBytes(val);
    }
    public void Init(int type, int val)
    {
        m_buffer = new byte[4];
        m_nType = type;
        this.m_buffer = BitConverter.GetBytes(val);
    }

    public void Init(int type, float val)
    {
        m_buffer = new byte[4];
        m_nType = type;
        this.m_buffer = BitConverter.GetBytes(val);
    }

    public void Init(int type, ulong val)
    {
        m_buffer = new byte[8];
        m_nType = type;
        this.m_buffer = BitConverter.GetBytes(val);
    }
    public void Init(int type, double val)
    {
        m_buffer = new byte[8];
        m_nType = type;
        this.m_buffer = BitConverter.GetBytes(val);
    }

    /// <summary>
    /// A null or empty string stores a null buffer, which GetWideStr turns back into an empty
    /// string. For example, "ab" becomes 4 bytes, two per char.
    /// </summary>
    public void Init(int type, string val)
    {
        if (val == null || val.Length == 0)
        {
            this.m_buffer = null;
        }
        else
        {
            this.m_buffer = new byte[val.Length * 2];

            char[] cTmp = val.ToCharArray();
            for (int i = 0; i < cTmp.Length; i++)
            {
                byte[] tmp = BitConverter.GetBytes(cTmp[i]);
                m_buffer[2 * i] = tmp[0];
                m_buffer[2 * i + 1] = tmp[1];
            }
        }
        m_nType = type;
    }

    /// <summary>
    /// Uses the same 2-byte short form as the byte Init, so GetByte reads it the same way.
    /// </summary>
    public bool SetByte(byte val)
    {
        if (m_nType != 0)
        {
            UnityEngine.Debug.Log("SetByte type error!");
            return false;
        }
        this.m_buffer = BitConverter.GetBytes((short)val);
        return true;
    }

    public bool SetShort(short val)
    {
        if (m_nType != 1)
        {
            UnityEngine.Debug.Log("SetShort type error!");
            return false;
        }
        this.m_buffer = BitConverter.GetBytes(val);
        return true;
    }

    public bool SetInt(int val)
    {
        if (m_nType != 2)
        {
            UnityEngine.Debug.Log("SetInt type error!");
            return false;
        }
        this.m_buffer = BitConverter.GetBytes(val);
        return true;
    }

    public bool SetFloat(float val)
    {
        if (m_nType != 3)
        {
            UnityEngine.Debug.Log("SetFloat type error!");
            return false;
        }
        this.m_buffer = BitConverter.GetBytes(val);
        return true;
    }

    public bool SetLong(ulong val)
    {
        if (m_nType != 6)
        {
            UnityEngine.Debug.Log("SetLong type error!");
            return false;
        }
        this.m_buffer = BitConverter.GetBytes(val);
        return true;

    }

    /// <summary>
    /// val must not be null, because its Length is read first. An empty string gives a zero-length
    /// buffer, which GetWideStr reads as empty.
    /// </summary>
    public bool SetWideStr(string val)
    {
        if (m_nType != 5)
        {
            UnityEngine.Debug.Log("SetWideStr type error!");
            return false;
        }

        this.m_buffer = new byte[val.Length * 2];
        char[] cTmp = val.ToCharArray();
        for (int i = 0; i < cTmp.Length; i++)
        {
            byte[] tmp = BitConverter.GetBytes(cTmp[i]);
            m_buffer[2 * i] = tmp[0];
            m_buffer[2 * i + 1] = tmp[1];

        }

        return true;
    }

    public bool SetDouble(double val)
    {
        if (m_nType != 7)
        {
            UnityEngine.Debug.Log("SetDouble type error!");
            return false;
        }
        this.m_buffer = BitConverter.GetBytes(val);
        return true;
    }

    /// <summary>
    /// No getter checks the type. BitConverter reads from offset 0 and throws when the buffer is
    /// shorter than the requested width, for example GetLong on a 4-byte int value.
    /// </summary>
    public byte GetByte()
    {
        return this.m_buffer[0];
    }

    public short GetShort()
    {
        return BitConverter.ToInt16(this.m_buffer, 0);
    }

    public int GetInt()
    {
        return BitConverter.ToInt32(this.m_buffer, 0);
    }
    public float GetFloat()
    {
        return BitConverter.ToSingle(this.m_buffer, 0);
    }
    public ulong GetLong()
    {
        return BitConverter.ToUInt64(m_buffer, 0);
    }

    public double GetDouble()
    {
        return BitConverter.ToDouble(this.m_buffer, 0);
    }

    /// <summary>
    /// Rebuilds the string from byte pairs. Unlike IProperty.PopString, it does not stop at a zero
    /// char.
    /// </summary>
    public string GetWideStr()
    {
        if (this.m_buffer == null || this.m_buffer.Length == 0)
        {
            return string.Empty;
        }
        else
        {
            string str = string.Empty;
            for (int i = 0; i < this.m_buffer.Length; i += 2)
            {
                char cTmp = BitConverter.ToChar(this.m_buffer, i);
                str += cTmp;
            }
            return str;
        }
    }

    /// <summary>
    /// Copies from this instance into other, giving other a new byte array so that later changes to
    /// either side are not shared.
    /// </summary>
    public void Copy(CPropertyData other)
    {
        other.m_nType = m_nType;

        if (this.m_buffer == null)
        {
            other.m_buffer = null;
        }
        else
        {
            other.m_buffer = new byte[this.m_buffer.Length];
            Buffer.BlockCopy(this.m_buffer, 0, other.m_buffer, 0, this.m_buffer.Length);
        }
    }
}
