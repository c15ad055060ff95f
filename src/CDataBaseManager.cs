/*
 * Keeps one CDBInstance per path in a static dictionary: GetDBInstance builds and caches an
 * instance on first request and returns the cached one afterwards, while CloseDB and CloseAll call
 * Close and drop entries, so a later request for that path builds a new instance.
 */
using System.Collections.Generic;

public static class CDataBaseManager
{
    private static Dictionary<string, CDBInstance> m_DicDataBase = new Dictionary<string, CDBInstance>();

    public static CDBInstance GetDBInstance(string path)
    {
        if (string.IsNullOrEmpty(path)) return null;

        CDBInstance db = null;

        if (m_DicDataBase.TryGetValue(path, out db))
        {
            return db;
        }

        db = new CDBInstance(path);
        m_DicDataBase.Add(path, db);

        return db;
    }


    public static void CloseAll()
    {
        var iter = m_DicDataBase.GetEnumerator();
        while (iter.MoveNext())
        {
            iter.Current.Value.Close();
        }
        m_DicDataBase.Clear();
    }


    public static bool CloseDB(string path)
    {
        CDBInstance db = null;

        if (m_DicDataBase.TryGetValue(path, out db))
        {
            db.Close();
            m_DicDataBase.Remove(path);
            db = null;
            return true;
        }

        return false;
    }

}
