/// <summary>
/// Closes the local user databases on quit.
/// </summary>
public static class DBVersionManager
{
    /// <summary>
    /// Closes every database DBUserInfoManager opened (the current one and, after a version change,
    /// the old one) and empties the cache, so a later OpenLocalDB opens them afresh.
    /// </summary>
    public static void CloseLocalDB()
    {
        CDataBaseManager.CloseAll();
    }
}
