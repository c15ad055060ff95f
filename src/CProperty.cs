/*
 * Holds a set of typed property values keyed by slot number in CPropertyTable, filled either by
 * decoding a server byte buffer or through the typed setters. DeserialStream reads a 2-byte entry
 * count, then for each entry a 2-byte slot number and a value whose width comes from that slot's
 * type in CPropertyTable, so the table must be populated before any decoding. Decoding uses the
 * buffer and read cursor inherited from IProperty and returns early once too few bytes remain. The
 * getters and setters resolve a name to a slot and reject any type mismatch, while Append and
 * ToUserProperty merge into another set or copy values out by name.
 */
using System.Collections.Generic;

public class CProperty : IProperty
{
    //  r>property的data都在第一次协议的时候就有了. 故可以直接记录
    // update时，只是覆盖当前的内容. 不需要对m_DicProp进行清除
    private Dictionary<int, CPropertyData> m_DicPropData;

    public CProperty()
    {
        m_DicPropData = new Dictionary<int, CPropertyData>();
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy, so any change made through it changes this
    /// instance.
    /// </summary>
    public Dictionary<int, CPropertyData> GetData()
    {
        return m_DicPropData;
    }

    public int GetIndex()
    {
        return this.index;
    }

    /// <summary>
    /// Moves the cursor to _index before decoding, so a caller can skip a header it has already
    /// read. The one-argument overload keeps whatever cursor is already set.
    /// </summary>
    public void DeserialStream(byte[] _buffer, int _index)
    {
        index = _index;
        DeserialStream(_buffer);
    }
    /// <summary>
    /// Trace with the cursor at 0 and a count of 1 for slot 3 of type 2: the count takes 2 bytes,
    /// the slot number 2 more, 4 bytes are checked, the int is read and stored under key 3, and the
    /// cursor ends at 8.
    /// </summary>
    public void DeserialStream(byte[] _buffer)
    {
        buffer = _buffer;
        // A buffer with fewer than two bytes left changes nothing, and entries already stored are
        // kept.
        if (!HasBytes(2))
        {
            return;
        }
        short nSize = PopShort(buffer);
        // Each pass reads one slot number and one value. An early return keeps every entry decoded
        // so far, and a negative count skips the loop.
        for (short i = 0; i < nSize; ++i)
        {
            CPropertyData prop = null;
            if (!HasBytes(2))
            {
                return;
            }
            short nIndex = PopShort(buffer);
            // GetType logs an error and returns -1 for a slot outside the table. GetUnitSize(-1)
            // is 0, so the check below passes and the default branch stores nothing for that slot.
            int unitType = CPropertyTable.GetType(nIndex);
            // For strings (type 5) only the 2-byte length prefix is checked here, because
            // PopString clamps the body to the bytes that remain.
            if (!HasBytes(GetUnitSize(unitType)))
            {
                return;
            }
            // Type codes decoded here: 0 byte, 1 short, 2 int, 3 float, 5 UTF-16 string, 6
            // unsigned 64-bit. Any other code, including 7 (double), is not decoded.
            switch (unitType)
            {

                //0 byte 等同 PropUnitType.BYTE 
                case 0:
                    {
                        byte unitByteVal = PopByte(buffer);
                        prop = new CPropertyData();
                        prop.Init(unitType, unitByteVal);
                        break;
                    }

                case 1:
                    {
                        short unitShortVal = PopShort(buffer);
                        prop = new CPropertyData();
                        prop.Init(unitType, unitShortVal);
                        break;
                    }
                case 2:
                    {
                        int unitIntVal = PopInt(buffer);
                        prop = new CPropertyData();
                        prop.Init(unitType, unitIntVal);
                        break;
                    }
                case 3:
                    {
                        float unitFloatVal = PopFloat(buffer);
                        prop = new CPropertyData();
                        prop.Init(unitType, unitFloatVal);
                        break;
                    }

                case 6:
                    {
                        ulong unitULongVal = PopLong(buffer);
                        prop = new CPropertyData();
                        prop.Init(unitType, unitULongVal);
                        break;
                    }
                case 5:
                    {
                        string unitWideStrVal = PopString(buffer);
                        prop = new CPropertyData();
                        prop.Init(unitType, unitWideStrVal);
                        break;
                    }
                default:
                    {
                        prop = null;
                        break;
                    }
            }
            // Indexing by slot overwrites an earlier value for that slot, so a repeated update
            // replaces the value instead of adding a second one.
            if (prop != null)
            {
                string keyName = GetKeyName(nIndex);
                m_DicPropData[nIndex] = prop;
            }
        }
    }
    /// <summary>
    /// Copies each stored value into a name-keyed CDataProperty using the table's current type and
    /// name for the slot. Byte values are widened to short first, and type 7 entries fall through
    /// to default and are left out.
    /// </summary>
    public CDataProperty ToUserProperty()
    {
        CDataProperty data = new CDataProperty();

        var iter = m_DicPropData.GetEnumerator();
        while (iter.MoveNext())
        {
            int unitType = CPropertyTable.GetType(iter.Current.Key);
            string propName = CPropertyTable.GetName(iter.Current.Key);
            switch (unitType)
            {
                case 0:
                    data.Add(propName, (short)iter.Current.Value.GetByte());
                    break;
                case 1:
                    data.Add(propName, iter.Current.Value.GetShort());
                    break;
                case 2:
                    data.Add(propName, iter.Current.Value.GetInt());
                    break;
                case 3:
                    data.Add(propName, iter.Current.Value.GetFloat());
                    break;
                case 6:
                    data.Add(propName, iter.Current.Value.GetLong());
                    break;
                case 5:
                    data.Add(propName, iter.Current.Value.GetWideStr());
                    break;
                default:
                    break;
            }
        }

        return data;
    }

    /// <summary>
    /// All setters follow the same pattern. An unknown name, or a slot whose table type differs
    /// from the setter's type, leaves the set unchanged and reports no error. Otherwise a fresh
    /// CPropertyData replaces any earlier entry.
    /// </summary>
    public void SetByte(string propname, byte val)
    {
        int index = CPropertyTable.FindIndex(propname);
        if (index == -1)
        {
            return;
        }
        if (CPropertyTable.GetType(index) != 0)
        {
            return;
        }

        CPropertyData pData = new CPropertyData();
        pData.Init(0, val);
        m_DicPropData[index] = pData;
    }


    public void SetShort(string propname, short val)
    {
        int index = CPropertyTable.FindIndex(propname);
        if (index == -1)
        {
            return;
        }
        if (CPropertyTable.GetType(index) != 1)
        {
            return;
        }

        CPropertyData pData = new CPropertyData();
        pData.Init(1, val);
        m_DicPropData[index] = pData;
    }

    public void SetInt(string propname, int val)
    {
        int index = CPropertyTable.FindIndex(propname);
        if (index == -1)
        {
            return;
        }
        if (CPropertyTable.GetType(index) != 2)
        {
            return;
        }

        CPropertyData pData = new CPropertyData();
        pData.Init(2, val);
        m_DicPropData[index] = pData;
    }

    public void SetFloat(string propname, float val)
    {
        int index = CPropertyTable.FindIndex(propname);
        if (index == -1)
        {
            return;
        }
        if (CPropertyTable.GetType(index) != 3)
        {
            return;
        }

        CPropertyData pData = new CPropertyData();
        pData.Init(3, val);
        m_DicPropData[index] = pData;
    }

    public void SetString(string propname, string val)
    {
        int index = CPropertyTable.FindIndex(propname);
        if (index == -1)
        {
            return;
        }
        if (CPropertyTable.GetType(index) != 5)
        {
            return;
        }

        CPropertyData pData = new CPropertyData();
        pData.Init(5, val);
        m_DicPropData[index] = pData;
    }

    /// <summary>
    /// Type 7 has no typed getter in this class, so a stored double is read back through
    /// GetPropData.
    /// </summary>
    public void SetDouble(string propname, double val)
    {
        int index = CPropertyTable.FindIndex(propname);
        if (index == -1)
        {
            return;
        }
        if (CPropertyTable.GetType(index) != 7)
        {
            return;
        }

        CPropertyData pData = new CPropertyData();
        pData.Init(7, val);
        m_DicPropData[index] = pData;

    }

    public void SetLong(string propname, ulong val)
    {
        int index = CPropertyTable.FindIndex(propname);
        if (index == -1)
        {
            return;
        }
        if (CPropertyTable.GetType(index) != 6)
        {
            return;
        }

        CPropertyData pData = new CPropertyData();
        pData.Init(6, val);
        m_DicPropData[index] = pData;
    }

    /// <summary>
    /// Returns the stored object itself, so changes made to it through CPropertyData setters show
    /// up in this set. Returns null for an unknown name or a slot with no value yet.
    /// </summary>
    public CPropertyData GetPropData(string propname)
    {
        int index = CPropertyTable.FindIndex(propname);
        if (index == -1)
        {
            return null;
        }
        if (!m_DicPropData.ContainsKey(index))
        {
            return null;
        }
        return m_DicPropData[index];
    }

    /// <summary>
    /// All getters return the caller's default when the name is unknown, the table type differs, or
    /// no value is stored yet. For example, GetInt("x", 5) on a slot of type 0 returns 5.
    /// </summary>
    public byte GetByte(string propname, byte defaultVal)
    {
        int index = CPropertyTable.FindIndex(propname);
        if (index == -1)
        {
            return defaultVal;
        }
        if (CPropertyTable.GetType(index) != 0)
        {
            return defaultVal;
        }

        if (!m_DicPropData.ContainsKey(index))
        {
            return defaultVal;
        }

        return m_DicPropData[index].GetByte();
    }

    public short GetShort(string propname, short sDefault)
    {
        int index = CPropertyTable.FindIndex(propname);
        if (index == -1)
        {
            return sDefault;
        }
        if (CPropertyTable.GetType(index) != 1)
        {
            return sDefault;
        }

        if (!m_DicPropData.ContainsKey(index))
        {
            return sDefault;
        }

        return m_DicPropData[index].GetShort();
    }

    public int GetInt(string propname, int nDefault)
    {
        int index = CPropertyTable.FindIndex(propname);
        if (index == -1)
        {
            return nDefault;
        }
        if (CPropertyTable.GetType(index) != 2)
        {
            return nDefault;
        }

        if (!m_DicPropData.ContainsKey(index))
        {
            return nDefault;
        }

        return m_DicPropData[index].GetInt();
    }

    public ulong GetLong(string propname, ulong lDefault)
    {
        int index = CPropertyTable.FindIndex(propname);
        if (index == -1)
        {
            return lDefault;
        }
        if (CPropertyTable.GetType(index) != 6)
        {
            return lDefault;
        }

        if (!m_DicPropData.ContainsKey(index))
        {
            return lDefault;
        }

        return m_DicPropData[index].GetLong();
    }

    public float GetFloat(string propname, float fDefault)
    {
        int index = CPropertyTable.FindIndex(propname);
        if (index == -1)
        {
            return fDefault;
        }
        if (CPropertyTable.GetType(index) != 3)
        {
            return fDefault;
        }

        if (!m_DicPropData.ContainsKey(index))
        {
            return fDefault;
        }

        return m_DicPropData[index].GetFloat();
    }

    public string GetWideStr(string propname, string strDefault)
    {
        int index = CPropertyTable.FindIndex(propname);
        if (index == -1)
        {
            return strDefault;
        }
        if (CPropertyTable.GetType(index) != 5)
        {
            return strDefault;
        }

        if (!m_DicPropData.ContainsKey(index))
        {
            return strDefault;
        }
        return m_DicPropData[index].GetWideStr();
    }

    /// <summary>
    /// Copies every entry of other into this set by slot, replacing existing values. A null or
    /// empty other does nothing. The CPropertyData objects are shared, not cloned.
    /// </summary>
    public void Append(CProperty other)
    {
        if (other == null)
        {
            return;
        }
        int nSize = other.GetCount();
        if (0 >= nSize)
        {
            return;
        }

        Dictionary<int, CPropertyData> data = other.GetData();

        var iter = data.Keys.GetEnumerator();
        while (iter.MoveNext())
        {
            int nIndex = iter.Current;

            string keyName = other.GetKeyName(nIndex);
            if (m_DicPropData.ContainsKey(nIndex))
            {
                m_DicPropData[nIndex] = data[nIndex];
            }
            else
            {
                m_DicPropData.Add(nIndex, data[nIndex]);
            }
        }
    }

    string GetKeyName(int nIndex)
    {
        return CPropertyTable.GetName(nIndex);
    }

    /// <summary>
    /// True when at least count bytes remain after the cursor. For example, with a length of 10 and
    /// the cursor at 8, HasBytes(2) is true and HasBytes(4) is false. A null buffer or a negative
    /// cursor gives false.
    /// </summary>
    private bool HasBytes(int count)
    {
        return buffer != null && index >= 0 && count >= 0 && buffer.Length - index >= count;
    }

    /// <summary>
    /// Returns the payload width for each type code. Type 5 returns 2, which covers only the length
    /// prefix. Unknown codes return 0.
    /// </summary>
    private static int GetUnitSize(int unitType)
    {
        switch (unitType)
        {
            case 0: return 1;
            case 1: return 2;
            case 2: return 4;
            case 3: return 4;
            case 6: return 8;
            case 5: return 2;
            default: return 0;
        }
    }


    public int GetCount()
    {
        return m_DicPropData.Count;
    }

    /// <summary>
    /// Drops the values and the buffer but leaves the read cursor where it is.
    /// DeserialStream(buffer, index) resets the cursor.
    /// </summary>
    public void Clear()
    {
        m_DicPropData.Clear();
        buffer = null;
    }
}
