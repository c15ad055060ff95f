/*
 * Process-wide registry in which a slot number is the position of its entry in propAll, holding a
 * type code and a name. The order of Push calls therefore defines the slot numbers that CProperty
 * reads from a buffer. Names map to slots through propDic.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 服务器用到的数据网络C2S  
/// </summary>
public static class CPropertyTable
{
    private static List<PropertyData> propAll = new List<PropertyData>();
    private static Dictionary<string, int> propDic = new Dictionary<string, int>();

    public static void Push(int unitType, string name)
    {
        PropertyData item = new PropertyData();
        item.propType = unitType;
        item.propName = name;
        propAll.Add(item);

        if (null != name)
        {
            // A repeated name is pointed at the newest slot, while the older slot stays in the
            // list. A null name still takes a slot but can never be found by name.
            propDic[name] = propAll.Count - 1;
        }
    }

    /// <summary>
    /// A slot outside the list logs an error and returns -1, which no type case in CProperty
    /// matches.
    /// </summary>
    public static int GetType(int nIndex)
    {
        if (propAll.Count <= nIndex || 0 > nIndex)
        {
            UnityEngine.Debug.LogError("propIndex:" + nIndex);
            return -1;
        }

        return propAll[nIndex].propType;
    }

    public static string GetName(int nIndex)
    {
        if (propAll.Count <= nIndex || 0 > nIndex)
        {
            return null;
        }

        return propAll[nIndex].propName;
    }

    public static int GetCount()
    {
        return propAll.Count;
    }

    public static int FindIndex(string name)
    {
        if (null == name)
        {
            return -1;
        }
        if (!propDic.ContainsKey(name))
        {
            return -1;
        }

        int nIndex = propDic[name];
        return nIndex;
    }

    /// <summary>
    /// Afterwards every slot and name lookup fails until the entries are pushed again.
    /// </summary>
    public static void ClearAll()
    {
        propAll.Clear();

        propDic.Clear();
    }
}
