/*
 * Keeps the player's save data in a local SQLite file, one file per client version. OpenLocalDB
 * has to run first: it creates the write queues, sets the open database and loads the table schema
 * (DbDataStuct) for the current bundle version. When a file exists for the recorded old version
 * and that version differs from the bundle version, it creates a new file and copies every table
 * across, using each version's schema. Reads build the column list from the schema and map reader
 * columns to keys by position. Writes either run at once in their own transaction or are queued,
 * and repeated Update calls drain the queues one item per step.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

public class DBUserInfoManager
{
    /// <summary>
    /// The connection that every read and write in this class uses. OpenLocalDB sets it, and during
    /// migration it ends up pointing at the new file.
    /// </summary>
    static CDBInstance mLocalDBInstance;

    /// <summary>
    /// Writes waiting for Update, which takes them in first-in, first-out order. OpenLocalDB
    /// creates these lists, so a non-forced write before that throws.
    /// </summary>
    static List<DBInsertData> mListInsert;
    static List<DBUpdateData> mListUpdate;
    static List<DBDeleteData> mListDelete;
    static List<DbDeleteTable> mListDeleteTabel;

    /// <summary>
    /// Counts Update calls. A step runs when the count goes above mTime, so with 15 the counts are
    /// 1..15 and the 16th call runs a step and resets to 0. Forced writes set it to mTime so that
    /// the very next Update runs a step.
    /// </summary>
    static int mTimeIndex = 0; //隔15帧执行操作
    static int mTime = 15;

    /// <summary>
    /// Schema for the current bundle version. GetUserInfo and the table getters read columns
    /// according to it.
    /// </summary>
    static DbDataStuct dbStuct; //在这里获取最新的数据表结构

    #region SqlCondition
    /// <summary>
    /// Filled with string.Format. Values go inside single quotes, so callers double any quote
    /// inside them first, as GetTabelItemByKeyValue does.
    /// </summary>
    static string Sql_Query_SimpleItem = "SELECT {0} FROM {1} WHERE {2} = '{3}'";
    static string Sql_Query_AllItem = "SELECT {0} FROM {1}";
    static string Sql_Query_UserInfo2 = "SELECT {0} FROM {1} WHERE userid = '{2}'";
    #endregion

    //废方法
    static string Sql_Query_UserInfo = "SELECT userid , username , level, carskill,coin,gold,vip,mission,signcount,combo,lastlogin,babynum,heroawardlevel,equipawardlevel,labpoint,labcount,astrictshop,passnum,passtime,lotterycount FROM UserInfoTable WHERE userid = '{0}'";

    static string Sql_Query_UserNpc = "SELECT id , npcid , strengthlevel , isfight ,isformation,isbaby FROM UserNpcTable";

    static string Sql_Query_UserItem = "SELECT id , itemid , strengthlevel , addlevel ,itemnum ,equipheroid, equipitemid FROM UserItemTable";

    static string Sql_Query_UserTask = "SELECT id ,type, tag , progress FROM UserTaskTable";

    static string Sql_Query_UserGuide = "SELECT id ,ispass,step FROM UserGuideStepTable";

    public static CDBInstance GetLocalDBInstance()
    {
        return mLocalDBInstance;
    }
    /// <summary>
    /// Closes the connection but leaves mLocalDBInstance set.
    /// </summary>
    public static void CloseLocalDB()
    {
        if (mLocalDBInstance != null)
        {
            mLocalDBInstance.Close();
        }
    }
    /// <summary>
    /// Three cases. If no file exists for the recorded version, a new file is created for the
    /// bundle version and all tables are made. If the file exists and the versions match, it is
    /// opened as it is. If they differ, the data is migrated into a new file.
    /// </summary>
    public static void OpenLocalDB()
    {

        //初始化队列
        mListInsert = new List<DBInsertData>();
        mListUpdate = new List<DBUpdateData>();
        mListDelete = new List<DBDeleteData>();
        mListDeleteTabel = new List<DbDeleteTable>();

        // The old version falls back to an empty string, and the file check below still uses it.
        // Only an existing file takes the reuse or migrate path.
        string newversion = PlayerPrefs.GetString("Bundle Version", "1.0");
        string oldversion = PlayerPrefs.GetString("user_client_version", string.Empty);
        Debug.LogError("this version :" + newversion + " old version : " + oldversion);

        // Each version has its own file: the version string is formatted into
        // GameConfig.DBUserInfoLocalPath.
        string path = string.Format(GameConfig.DBUserInfoLocalPath, oldversion);
        Debug.LogError("old path :" + path);
        //获取最新的数据库结构
        dbStuct = ConfigManager.Instance.DbDataConfigClass.GetDbDataByVersion(newversion);

        //存在旧的db
        if (File.Exists(path))
        {
            //获取旧的数据库
            mLocalDBInstance = CDataBaseManager.GetDBInstance(path);
            //如果新版本和本地版本不一致，则说明需要转换数据了
            if (oldversion != newversion)
            {

                // A second instance on the old file is kept as the read source, because
                // mLocalDBInstance is pointed at the new file below.
                CDBInstance dbInstance = CDataBaseManager.GetDBInstance(path);


                //然后创建新的db
                string newfilepath = string.Format(GameConfig.DBUserInfoLocalPath, newversion);
                // File.Create makes the file empty, cutting any existing one to zero length. The
                // stream is closed so that the file handle is not held while GetDBInstance opens
                // it.
                FileStream stream = File.Create(newfilepath);
                stream.Close();
                stream.Dispose();

                mLocalDBInstance = CDataBaseManager.GetDBInstance(newfilepath);

                //创新的数据库中创建表
                if (mLocalDBInstance.BeginTransaction())
                {
                    Debug.LogError("start creat table");
                    CreatUserInfoTable("UserInfoTable", mLocalDBInstance);
                    CreatUserInfoTable("UserItemTable", mLocalDBInstance);
                    CreatUserInfoTable("UserNpcTable", mLocalDBInstance);
                    CreatUserInfoTable("UserTaskTable", mLocalDBInstance);
                    CreatUserInfoTable("UserGuideStepTable", mLocalDBInstance);
                    CreatUserInfoTable("UserMissionStarTable", mLocalDBInstance);
                    CreatUserInfoTable("UserBabyHangupTable", mLocalDBInstance);
                    mLocalDBInstance.EndTransaction();
                }

                //获取数据
                //获取旧数据库数据结构
                DbDataStuct oldStuck = ConfigManager.Instance.DbDataConfigClass.GetDbDataByVersion(oldversion);
                // The user row is found by the device's unique identifier. GetTabelItemByKeyValue
                // returns null when no row matches.
                UserDBData userInfo = GetTabelItemByKeyValue("UserInfoTable", dbInstance, oldStuck, "userid", SystemInfo.deviceUniqueIdentifier);
                List<UserDBData> userNpcs = GetTableAllItem("UserNpcTable", dbInstance, oldStuck);
                List<UserDBData> userItems = GetTableAllItem("UserItemTable", dbInstance, oldStuck);
                List<UserDBData> userTasks = GetTableAllItem("UserTaskTable", dbInstance, oldStuck);
                List<UserDBData> userGuides = GetTableAllItem("UserGuideStepTable", dbInstance, oldStuck);
                List<UserDBData> userBabyHangups = GetTableAllItem("UserBabyHangupTable", dbInstance, oldStuck);
                List<UserDBData> userMissionStars = GetTableAllItem("UserMissionStarTable", dbInstance, oldStuck);

                //转移数据
                //1.userInfo
                DbTabelStuct newTable = dbStuct.GetTaleStuct("UserInfoTable");
                // Keeps the columns both schemas share and gives new-only columns 0 or an empty
                // string.
                UserDBData newUserInfo = ShiftTableDateFromOldToNew(userInfo, oldStuck.GetTaleStuct("UserInfoTable"), newTable);
                string[] datas = new string[newTable.Property.Count];
                for (int i = 0; i < newTable.Property.Count; i++)
                {
                    // Values are put in new-schema column order, turned to strings, and wrapped in
                    // quotes with inner quotes doubled, e.g. O'Neil becomes 'O''Neil'.
                    datas[i] = "'" + newUserInfo.GetData(newTable.Property[i].key).ToString().Replace("'", "''") + "'";
                }
                // force makes the row go into the new file now, in its own transaction, instead of
                // waiting in the queue.
                InsertInfo("UserInfoTable", datas, true);

                //2.userNpc
                newTable = dbStuct.GetTaleStuct("UserNpcTable");
                List<UserDBData> userNewNpcs = ShiftTableDateFromOldToNew(userNpcs, oldStuck.GetTaleStuct("UserNpcTable"), newTable);
                for (int j = 0; j < userNewNpcs.Count; j++)
                {
                    datas = new string[newTable.Property.Count];
                    for (int i = 0; i < newTable.Property.Count; i++)
                    {
                        datas[i] = "'" + userNewNpcs[j].GetData(newTable.Property[i].key).ToString().Replace("'", "''") + "'";
                    }
                    InsertInfo("UserNpcTable", datas, true);
                }

                //userItem
                newTable = dbStuct.GetTaleStuct("UserItemTable");
                List<UserDBData> userNewItems = ShiftTableDateFromOldToNew(userItems, oldStuck.GetTaleStuct("UserItemTable"), newTable);
                for (int j = 0; j < userNewItems.Count; j++)
                {
                    datas = new string[newTable.Property.Count];
                    for (int i = 0; i < newTable.Property.Count; i++)
                    {
                        datas[i] = "'" + userNewItems[j].GetData(newTable.Property[i].key).ToString().Replace("'", "''") + "'";
                    }
                    InsertInfo("UserItemTable", datas, true);
                }

                //userTaskTable
                newTable = dbStuct.GetTaleStuct("UserTaskTable");
                List<UserDBData> userNewTasks = ShiftTableDateFromOldToNew(userTasks, oldStuck.GetTaleStuct("UserTaskTable"), newTable);
                for (int j = 0; j < userNewTasks.Count; j++)
                {
                    datas = new string[newTable.Property.Count];
                    for (int i = 0; i < newTable.Property.Count; i++)
                    {
                        datas[i] = "'" + userNewTasks[j].GetData(newTable.Property[i].key).ToString().Replace("'", "''") + "'";
                    }
                    InsertInfo("UserTaskTable", datas, true);
                }

                //userGuide
                newTable = dbStuct.GetTaleStuct("UserGuideStepTable");
                // Guide configuration, read by index below.
                var stepDic = ConfigManager.Instance.UserGuideClasee.GetAllSteps();
                List<UserDBData> userNewGuides = ShiftTableDateFromOldToNew(userGuides, oldStuck.GetTaleStuct("UserGuideStepTable"), newTable);

                // Pads the guide table up to the configured guide count. With 3 migrated rows and
                // 5 configured guides, rows are built for stepDic[3] and stepDic[4], unpassed.
                if (userNewGuides.Count < stepDic.Count)
                {
                    for (int i = userNewGuides.Count; i < stepDic.Count; i++)
                    {
                        UserDBData userData = new UserDBData();
                        StepDataDic cfg = stepDic[i];
                        userData.SetData("id", cfg.id);
                        userData.SetData("ispass", 0);
                        string stepstr = string.Empty;
                        for (int j = 0; j < cfg.mUserSteps.Count; j++)
                        {
                            // Each step adds its index and an unpassed flag. Steps with indexes 1
                            // and 2 give "1,0|2,0|".
                            stepstr += cfg.mUserSteps[j].index + ",0|";
                        }
                        userData.SetData("step", stepstr);
                        userNewGuides.Add(userData);
                    }
                }
                for (int j = 0; j < userNewGuides.Count; j++)
                {
                    datas = new string[newTable.Property.Count];
                    for (int i = 0; i < newTable.Property.Count; i++)
                    {
                        datas[i] = "'" + userNewGuides[j].GetData(newTable.Property[i].key).ToString().Replace("'", "''") + "'";
                    }
                    InsertInfo("UserGuideStepTable", datas, true);
                }

                newTable = dbStuct.GetTaleStuct("UserBabyHangupTable");
                List<UserDBData> userNewBabyHangups = ShiftTableDateFromOldToNew(userBabyHangups, oldStuck.GetTaleStuct("UserBabyHangupTable"), newTable);
                for (int j = 0; j < userNewBabyHangups.Count; j++)
                {
                    datas = new string[newTable.Property.Count];
                    for (int i = 0; i < newTable.Property.Count; i++)
                    {
                        datas[i] = "'" + userNewBabyHangups[j].GetData(newTable.Property[i].key).ToString().Replace("'", "''") + "'";
                    }
                    InsertInfo("UserBabyHangupTable", datas, true);
                }

                newTable = dbStuct.GetTaleStuct("UserMissionStarTable");
                List<UserDBData> userNewMissionStars = ShiftTableDateFromOldToNew(userMissionStars, oldStuck.GetTaleStuct("UserMissionStarTable"), newTable);
                for (int j = 0; j < userNewMissionStars.Count; j++)
                {
                    datas = new string[newTable.Property.Count];
                    for (int i = 0; i < newTable.Property.Count; i++)
                    {
                        datas[i] = "'" + userNewMissionStars[j].GetData(newTable.Property[i].key).ToString().Replace("'", "''") + "'";
                    }
                    InsertInfo("UserMissionStarTable", datas, true);
                }
                // The version is saved only after every table has been copied. If anything throws
                // before this, the next OpenLocalDB sees the old version again and repeats the
                // migration, recreating the new file empty.
                PlayerPrefs.SetString("user_client_version", newversion);
            }
        }
        else
        {
            //如果不存在旧的，那么则重新创建一个新的
            Debug.LogError("creat new db");
            // On a fresh install the version is recorded before the file and tables are created.
            PlayerPrefs.SetString("user_client_version", newversion);
            path = string.Format(GameConfig.DBUserInfoLocalPath, newversion);
            FileStream stream = File.Create(path);
            stream.Close();
            stream.Dispose();

            mLocalDBInstance = CDataBaseManager.GetDBInstance(path);

            //开始创建所有表 
            if (mLocalDBInstance.BeginTransaction())
            {
                Debug.LogError("start creat table");
                CreatUserInfoTable("UserInfoTable", mLocalDBInstance);
                CreatUserInfoTable("UserItemTable", mLocalDBInstance);
                CreatUserInfoTable("UserNpcTable", mLocalDBInstance);
                CreatUserInfoTable("UserTaskTable", mLocalDBInstance);
                CreatUserInfoTable("UserGuideStepTable", mLocalDBInstance);
                CreatUserInfoTable("UserMissionStarTable", mLocalDBInstance);
                CreatUserInfoTable("UserBabyHangupTable", mLocalDBInstance);

                //提交更改
                mLocalDBInstance.EndTransaction();
            }
        }
    }

    /// <summary>
    /// 转移数据
    /// </summary>
    static UserDBData ShiftTableDateFromOldToNew(UserDBData olddate, DbTabelStuct oldStuct, DbTabelStuct newStuct)
    {
        // keys starts with every new-schema column and loses each one copied from the old row,
        // leaving only the new-only columns. Columns found only in the old schema are dropped.
        // Example: old {id, level}, new {id, level, decoid} copies id and level, and InitData sets
        // decoid to 0 if it is int.
        UserDBData newData = new UserDBData();
        List<string> keys = new List<string>();
        foreach (DbData data in newStuct.Property)
        {
            keys.Add(data.key);
        }
        foreach (DbData data in oldStuct.Property)
        {
            foreach (DbData data2 in newStuct.Property)
            {
                if (data2.key == data.key)
                {
                    newData.SetData(data.key, olddate.GetData(data.key));
                    keys.Remove(data.key);
                }
            }
        }
        if (keys.Count > 0)
        {
            // Walks backwards over the remaining keys. keys is not changed inside the loop, so the
            // order has no effect on the result.
            for (int i = keys.Count - 1; i >= 0; --i)
            {
                foreach (DbData data in newStuct.Property)
                {
                    if (data.key == keys[i])
                    {
                        InitData(newData, data.key, data.type);
                    }
                }
            }
        }
        return newData;
    }
    static List<UserDBData> ShiftTableDateFromOldToNew(List<UserDBData> olddates, DbTabelStuct oldStuct, DbTabelStuct newStuct)
    {
        List<UserDBData> datas = new List<UserDBData>();
        // An empty input gives an empty list, so tables without rows insert nothing.
        if (olddates.Count == 0)
        {
            return datas;
        }
        for (int i = 0; i < olddates.Count; i++)
        {
            UserDBData data = ShiftTableDateFromOldToNew(olddates[i], oldStuct, newStuct);
            datas.Add(data);
        }
        return datas;
    }
    #region GetDataMethod
    /// <summary>
    /// Builds a column list such as "id,npcid,strengthlevel" and reads column i as the schema's
    /// i-th property. Columns typed neither int nor string are not stored. Returns an empty list
    /// when the table has no rows and null when the query gives no reader.
    /// </summary>
    public static List<UserDBData> GetTableAllItem(string tablename, CDBInstance dbInstance, DbDataStuct stuct)
    {
        DbTabelStuct table = stuct.GetTaleStuct(tablename);
        string itemstring = string.Empty;
        for (int i = 0; i < table.Property.Count; i++)
        {
            itemstring += table.Property[i].key;
            // No comma after the last column.
            itemstring += i == table.Property.Count - 1 ? string.Empty : ",";
        }
        SqliteDataReader reader = dbInstance.ExecuteQuery(string.Format(Sql_Query_AllItem, itemstring, tablename));
        if (reader != null)
        {
            List<UserDBData> datas = new List<UserDBData>();
            while (reader.Read())
            {
                UserDBData data = new UserDBData();
                for (int i = 0; i < table.Property.Count; i++)
                {
                    if (table.Property[i].type == DbDefine.Db_Int)
                    {
                        data.SetData(table.Property[i].key, reader.GetInt32(i));
                    }
                    else if (table.Property[i].type == DbDefine.Db_String)
                    {

                        data.SetData(table.Property[i].key, reader.GetString(i));
                    }
                }
                datas.Add(data);
            }
            return datas;
        }
        return null;
    }

    /// <summary>
    /// Same column mapping as GetTableAllItem, with a WHERE on key. Only the first matching row is
    /// read, and null is returned when there is no reader or no row.
    /// </summary>
    public static UserDBData GetTabelItemByKeyValue(string tablename, CDBInstance dbInstance, DbDataStuct stuct, string key, string value)
    {
        DbTabelStuct table = stuct.GetTaleStuct(tablename);
        string itemstring = string.Empty;
        for (int i = 0; i < table.Property.Count; i++)
        {
            itemstring += table.Property[i].key;
            itemstring += i == table.Property.Count - 1 ? string.Empty : ",";
        }

        // Doubles single quotes so the value stays one SQL string literal.
        string safeValue = value != null ? value.Replace("'", "''") : value;
        SqliteDataReader reader = dbInstance.ExecuteQuery(string.Format(Sql_Query_SimpleItem, itemstring, tablename, key, safeValue));
        //获取用户数据成功
        if (reader != null && reader.Read())
        {
            UserDBData data = new UserDBData();

            for (int i = 0; i < table.Property.Count; i++)
            {
                string dataKey = table.Property[i].key;
                string dataType = table.Property[i].type;
                if (dataType == DbDefine.Db_Int)
                {
                    data.SetData(dataKey, reader.GetInt32(i));
                }
                else if (dataType == DbDefine.Db_String)
                {
                    data.SetData(dataKey, reader.GetString(i));
                }
            }
            return data;
        }
        //获取用户数据失败
        return null;
    }

    /// <summary>
    /// 得到用户的数据
    /// </summary>
    /// <param name="userid"></param>
    /// <param name="tablename"></param>
    /// <returns></returns>
    public static UserDBData GetUserInfo(string userid, string tablename)
    {
        // Uses the open database with the current schema, so it should be called only after
        // OpenLocalDB.
        return GetTabelItemByKeyValue(tablename, mLocalDBInstance, dbStuct, "userid", userid);
    }
    #endregion
    #region CreatTable
    /// <summary>
    /// Always uses the schema for the current bundle version, whichever instance is passed. Int
    /// columns become INTEGER NOT NULL and string columns TEXT NOT NULL; other types leave a null
    /// entry in colvalues.
    /// </summary>
    public static void CreatUserInfoTable(string tablename, CDBInstance dbInstance)
    {
        Debug.Log("start creat:" + tablename);
        string newversion = PlayerPrefs.GetString("Bundle Version", "1.0");
        DbDataStuct stuck = ConfigManager.Instance.DbDataConfigClass.GetDbDataByVersion(newversion);
        DbTabelStuct table = stuck.GetTaleStuct(tablename);

        string[] cols = new string[table.Property.Count];
        string[] colvalues = new string[table.Property.Count];
        for (int i = 0; i < table.Property.Count; i++)
        {
            cols[i] = table.Property[i].key;
            if (table.Property[i].type == DbDefine.Db_Int)
            {
                colvalues[i] = DbDefine.Int_DefaultValue;
            }
            else if (table.Property[i].type == DbDefine.Db_String)
            {
                colvalues[i] = DbDefine.String_DefaultValue;
            }
        }
        dbInstance.CreateTable(tablename, cols, colvalues);
        Debug.Log("creat:" + tablename + "table over");
    }
    #endregion

    #region UserUserData
    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="data"></param>
    /// <param name="key"></param>
    /// <param name="type"></param>
    public static void InitData(UserDBData data, string key, string type)
    {
        // Types other than int and string leave the key unset.
        if (type == DbDefine.Db_Int)
        {
            data.SetData(key, 0);
        }
        else if (type == DbDefine.Db_String)
        {
            data.SetData(key, string.Empty);
        }
    }
    /// <summary>
    /// Maps by position: reader column i takes the schema's i-th key and type. The loop runs to
    /// reader.FieldCount, so the reader must not have more columns than the schema has properties.
    /// </summary>
    public static void SetUserData(UserDBData data, DbTabelStuct table, SqliteDataReader reader)
    {
        int num = table.Property.Count;
        for (int i = 0; i < reader.FieldCount; i++)
        {
            string dataKey = table.Property[i].key;
            string dataType = table.Property[i].type;
            if (dataType == DbDefine.Db_Int)
            {
                data.SetData(dataKey, reader.GetInt32(i));
            }
            else if (dataType == DbDefine.Db_String)
            {
                data.SetData(dataKey, reader.GetString(i));
            }
        }
    }

    /// <summary>
    /// Each field is unboxed with (int), so these keys must exist in the current schema as int
    /// columns.
    /// </summary>
    public static List<NpcObject> GetUserNpcs()
    {
        List<NpcObject> objs = new List<NpcObject>();
        List<UserDBData> datas = GetTableAllItem("UserNpcTable", mLocalDBInstance, dbStuct);

        for (int i = 0; i < datas.Count; i++)
        {
            NpcObject obj = new NpcObject();
            obj.id = (int)datas[i].GetData("id");
            obj.npcId = (int)datas[i].GetData("npcid");
            obj.level = (int)datas[i].GetData("level");
            obj.isFight = (int)datas[i].GetData("isfight");
            obj.isFormation = (int)datas[i].GetData("isformation");
            obj.isBaby = (int)datas[i].GetData("isbaby");
            obj.decoid = (int)datas[i].GetData("decoid");
            objs.Add(obj);
        }
        return objs;
    }
   /// <summary>
   /// Reads six int columns and passes them to the BabyHangupObj constructor in this order.
   /// </summary>
   public static List<BabyHangupObj> UserUserBabyHangups()
    {
        List<BabyHangupObj> objs = new List<BabyHangupObj>();
        List<UserDBData> datas = GetTableAllItem("UserBabyHangupTable", mLocalDBInstance, dbStuct);

        for (int i = 0; i < datas.Count; i++)
        {
            int cfgID = (int)datas[i].GetData("cfgid");
            int havetype = (int)datas[i].GetData("havetype");
            int currenttype = (int)datas[i].GetData("currenttype");
            int babyid = (int)datas[i].GetData("babyid");
            int starttime = (int)datas[i].GetData("starttime");
            int endtime = (int)datas[i].GetData("endtime");
            BabyHangupObj obj = new BabyHangupObj(cfgID,havetype,currenttype,babyid,starttime,endtime);
            objs.Add(obj);
        }
        return objs;
    }

    /// <summary>
    /// Maps each UserItemTable row to an ItemObject. Every listed column is unboxed as int.
    /// </summary>
    public static List<ItemObject> GetUserItems()
    {
        List<ItemObject> objs = new List<ItemObject>();
        List<UserDBData> datas = GetTableAllItem("UserItemTable", mLocalDBInstance, dbStuct);

        for (int i = 0; i < datas.Count; i++)
        {
            ItemObject obj = new ItemObject();
            obj.id = (int)datas[i].GetData("id");
            obj.itemid = (int)datas[i].GetData("itemid");
            obj.strengthlevel = (int)datas[i].GetData("strengthlevel");
            obj.addlevel = (int)datas[i].GetData("addlevel");
            obj.itemnum = (int)datas[i].GetData("itemnum");
            obj.equipheroid = (int)datas[i].GetData("equipheroid");
            obj.equipitemid = (int)datas[i].GetData("equipitemid");

            objs.Add(obj);
        }
        return objs;
    }
    /// <summary>
    /// 得到用户所有任务数据
    /// </summary>
    /// <returns></returns>
    public static List<UserTaskInfo> GetUserTasks()
    {
        List<UserTaskInfo> objs = new List<UserTaskInfo>();
        List<UserDBData> datas = GetTableAllItem("UserTaskTable", mLocalDBInstance, dbStuct);
        for (int i = 0; i < datas.Count; i++)
        {
            UserTaskInfo obj = new UserTaskInfo();
            obj.id = (int)datas[i].GetData("id");
            obj.type = (int)datas[i].GetData("type");
            obj.tag = (int)datas[i].GetData("tag");
            obj.progress = (string)datas[i].GetData("progress");
            obj.iseverydayTask = (int)datas[i].GetData("iseverydaytask");
            obj.condition = (string)datas[i].GetData("condition");
            objs.Add(obj);
        }
        return objs;
    }

    /// <summary>
    /// 得到用户的关卡评价数据
    /// </summary>
    /// <returns></returns>
    public static List<MissionStarObject> GetUserMissionStar()
    {
        List<MissionStarObject> objs = new List<MissionStarObject>();
        List<UserDBData> datas = GetTableAllItem("UserMissionStarTable", mLocalDBInstance, dbStuct);
        for (int i = 0; i < datas.Count; i++)
        {
            MissionStarObject obj = new MissionStarObject();
            obj.id = (string)datas[i].GetData("id");
            obj.isget = (int)datas[i].GetData("isget");
            objs.Add(obj);
        }
        return objs;
    }

    /// <summary>
    /// The step column holds the "index,flag|" string built during migration.
    /// </summary>
    public static List<UserGuidesInfo> GetUserGuides()
    {
        List<UserGuidesInfo> objs = new List<UserGuidesInfo>();
        List<UserDBData> datas = GetTableAllItem("UserGuideStepTable", mLocalDBInstance, dbStuct);

        for (int i = 0; i < datas.Count; i++)
        {
            UserGuidesInfo obj = new UserGuidesInfo();
            obj.id = (int)datas[i].GetData("id");
            obj.ispass = (int)datas[i].GetData("ispass");
            obj.stepstate = (string)datas[i].GetData("step");
            objs.Add(obj);
        }
        return objs;
    }
    /// <summary>
    /// 插入数据，此方法是非立即执行
    /// </summary>
    /// <param name="tableName">表名</param>
    /// <param name="valueArray">值数组</param>
    public static void InsertInfo(string tableName, string[] valueArray, bool force = false)
    {
        if (force)
        {
            if (mLocalDBInstance.BeginTransaction())
            {
                mLocalDBInstance.InsertInto(tableName, valueArray);
                mLocalDBInstance.EndTransaction();
            }
        }
        else
        {
            DBInsertData data = new DBInsertData();
            data.tableName = tableName;
            data.valueArray = valueArray;
            mListInsert.Add(data);
        }
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    /// <param name="tableName">表名</param>
    /// <param name="cols">列名</param>
    /// <param name="colsvalues">值</param>
    /// <param name="selectkey">索引列名</param>
    /// <param name="selectvalue">索引值</param>
    public static void UpdateInfo(string tableName, string[] cols, string[] colsvalues, string selectkey, string selectvalue, bool force = false)
    {
        if (force)
        {
            // The inserts queued before it run first, so the row it changes is there.
            while (mListInsert.Count > 0)
            {
                // Setting the counter to mTime makes the next Update go over it and run a step.
                // The step that empties the insert queue may also run one queued update, delete
                // and table delete.
                mTimeIndex = mTime;
                Update();
            }
            if (mLocalDBInstance.BeginTransaction())
            {
                mLocalDBInstance.UpdateInto(tableName, cols, colsvalues, selectkey, selectvalue);
                mLocalDBInstance.EndTransaction();
            }
        }
        else
        {
            DBUpdateData data = new DBUpdateData();
            data.tableName = tableName;
            data.cols = cols;
            data.colsvalues = colsvalues;
            data.selectkey = selectkey;
            data.selectvalue = selectvalue;
            mListUpdate.Add(data);
        }
    }

    /// <summary>
    /// 删除某一行数据
    /// </summary>
    /// <param name="tableName"></param>
    /// <param name="cols"></param>
    /// <param name="colsvalues"></param>
    public static void DeleteInfo(string tableName, string[] cols, string[] colsvalues, bool force = false)
    {
        // Like UpdateInfo, a forced delete first drains the insert queue, so rows queued for
        // insertion exist before it runs.
        if (force)
        {
            while (mListInsert.Count > 0)
            {
                mTimeIndex = mTime;
                Update();
            }
            if (mLocalDBInstance.BeginTransaction())
            {
                mLocalDBInstance.DeleteItems(tableName, cols, colsvalues);
                mLocalDBInstance.EndTransaction();
            }
        }
        else
        {
            DBDeleteData data = new DBDeleteData();
            data.tableName = tableName;
            data.cols = cols;
            data.colsvalues = colsvalues;
            mListDelete.Add(data);
        }
    }

    /// <summary>
    /// 删除整个表
    /// </summary>
    /// <param name="tableName"></param>
    public static void DeleteTable(string tableName, bool force)
    {
        // Unlike the other forced writes, this does not drain the insert queue first.
        if (force)
        {
            if (mLocalDBInstance.BeginTransaction())
            {
                mLocalDBInstance.DeleteTabel(tableName);
                mLocalDBInstance.EndTransaction();
            }
        }
        else
        {
            DbDeleteTable data = new DbDeleteTable();
            data.tableName = tableName;
            mListDeleteTabel.Add(data);
        }
    }

    /// <summary>
    /// 执行队列
    /// </summary>
    public static void Update()
    {

        // Without an open database the counter does not advance.
        if (mLocalDBInstance == null)
        {
            return;
        }
        mTimeIndex++; //当隔15帧时执行列队操作
        if (mTimeIndex > mTime)
        {
            mTimeIndex = 0;
            // At most one insert per step, taken from the front of the queue.
            if (mListInsert != null && mListInsert.Count > 0)
            {
                DBInsertData data = mListInsert[0];
                mListInsert.RemoveAt(0);
                if (mLocalDBInstance.BeginTransaction())
                {
                    mLocalDBInstance.InsertInto(data.tableName, data.valueArray);
                    mLocalDBInstance.EndTransaction();
                }
            }
            // Updates and deletes wait for the inserts queued before them, whose rows they change.
            if (mListUpdate != null && mListUpdate.Count > 0 && mListInsert.Count == 0)
            {
                DBUpdateData data = mListUpdate[0];
                mListUpdate.RemoveAt(0);
                mLocalDBInstance.UpdateInto(data.tableName, data.cols, data.colsvalues, data.selectkey, data.selectvalue);
            }
            if (mListDelete != null && mListDelete.Count > 0 && mListInsert.Count == 0)
            {
                DBDeleteData data = mListDelete[0];
                mListDelete.RemoveAt(0);
                mLocalDBInstance.DeleteItems(data.tableName, data.cols, data.colsvalues);
                mLocalDBInstance.EndTransaction();
            }
            // Table deletes do not wait for pending inserts.
            if (mListDeleteTabel != null && mListDeleteTabel.Count > 0)
            {

                DbDeleteTable data = mListDeleteTabel[0];
                mListDeleteTabel.RemoveAt(0);
                mLocalDBInstance.DeleteTabel(data.tableName);
                mLocalDBInstance.EndTransaction();
            }
        }
    }
    #endregion
}

/// <summary>
/// 插入表所需要的数据结构
/// </summary>
public class DBInsertData
{
    public string tableName;
    /// <summary>
    /// OpenLocalDB passes values already quoted, in the schema's column order.
    /// </summary>
    public string[] valueArray;
}
/// <summary>
/// 更新表所需要的数据结构
/// </summary>
public class DBUpdateData
{
    public string tableName;
    /// <summary>
    /// cols and colsvalues are matched by index.
    /// </summary>
    public string[] cols;
    public string[] colsvalues;
    public string selectkey;
    public string selectvalue;
}
/// <summary>
/// 删除表信息需要的数据结构
/// </summary>
public class DBDeleteData
{
    public string tableName;
    public string[] cols;
    public string[] colsvalues;
}

/// <summary>
/// 删除一个表
/// </summary>
public class DbDeleteTable
{
    /// <summary>
    /// Name of the table to drop when Update reaches this entry.
    /// </summary>
    public string tableName;
}
public class DbDefine
{
    /// <summary>
    /// Type tags compared with each schema property's type throughout DBUserInfoManager.
    /// </summary>
    public static string Db_Int = "int";
    public static string Db_String = "string";
    /// <summary>
    /// Column declarations that CreatUserInfoTable puts into CREATE TABLE for each type.
    /// </summary>
    public static string Int_DefaultValue = "INTEGER NOT NULL";
    public static string String_DefaultValue = "TEXT NOT NULL";
}
