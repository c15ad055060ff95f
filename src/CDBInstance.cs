using System;
using System.Data;
using UnityEngine;
using Mono.Data.Sqlite;

/// <summary>
/// One SQLite database file, opened on first use and again after Close. The value arrays callers
/// pass are SQL literals ('text' with '' for a quote, or bare numbers): they are bound as
/// parameters. Table, column and column type names go into the SQL as given. A query's reader
/// stays readable until the next command on this database.
/// </summary>
public class CDBInstance
{
    private SqliteConnection mConnection;
    private SqliteTransaction mTransaction;
    private SqliteDataReader mReader; // the last query's, closed by the next command

    public CDBInstance(string path)
    {
        mConnection = new SqliteConnection("Data Source=" + path + ";Pooling=False");
    }

    private SqliteConnection GetConnection()
    {
        if (mConnection.State != ConnectionState.Open)
        {
            mConnection.Open();
        }
        return mConnection;
    }

    // 'a''b' gives a'b; a bare value is bound as written.
    private static string FromLiteral(string value)
    {
        if (value != null && value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\'')
        {
            return value.Substring(1, value.Length - 2).Replace("''", "'");
        }
        return value;
    }

    // Binds values[i] to @p{i}.
    private SqliteCommand NewCommand(string sql, string[] values)
    {
        if (mReader != null)
        {
            mReader.Close();
            mReader = null;
        }
        SqliteCommand cmd = GetConnection().CreateCommand();
        cmd.CommandText = sql;
        for (int i = 0; i < values.Length; i++)
        {
            cmd.Parameters.AddWithValue("@p" + i, FromLiteral(values[i]));
        }
        return cmd;
    }

    private static string Params(int from, int count, string separator)
    {
        string[] names = new string[count];
        for (int i = 0; i < count; i++)
        {
            names[i] = "@p" + (from + i);
        }
        return string.Join(separator, names);
    }

    /// <summary>
    /// colTypes are SQL type clauses, e.g. "INTEGER NOT NULL".
    /// </summary>
    public void CreateTable(string tableName, string[] cols, string[] colTypes)
    {
        string[] defs = new string[cols.Length];
        for (int i = 0; i < cols.Length; i++)
        {
            defs[i] = cols[i] + " " + colTypes[i];
        }
        NewCommand("CREATE TABLE " + tableName + " (" + string.Join(", ", defs) + ")", new string[0]).ExecuteNonQuery();
    }

    /// <summary>
    /// values are in the table's column order.
    /// </summary>
    public void InsertInto(string tableName, string[] values)
    {
        NewCommand("INSERT INTO " + tableName + " VALUES (" + Params(0, values.Length, ", ") + ")", values).ExecuteNonQuery();
    }

    public void UpdateInto(string tableName, string[] cols, string[] colValues, string selectKey, string selectValue)
    {
        string[] sets = new string[cols.Length];
        string[] values = new string[cols.Length + 1];
        for (int i = 0; i < cols.Length; i++)
        {
            sets[i] = cols[i] + " = @p" + i;
            values[i] = colValues[i];
        }
        values[cols.Length] = selectValue;
        NewCommand("UPDATE " + tableName + " SET " + string.Join(", ", sets) + " WHERE " + selectKey + " = @p" + cols.Length, values).ExecuteNonQuery();
    }

    /// <summary>
    /// Deletes the rows where every cols[i] equals colValues[i].
    /// </summary>
    public void DeleteItems(string tableName, string[] cols, string[] colValues)
    {
        string[] conds = new string[cols.Length];
        for (int i = 0; i < cols.Length; i++)
        {
            conds[i] = cols[i] + " = @p" + i;
        }
        NewCommand("DELETE FROM " + tableName + " WHERE " + string.Join(" AND ", conds), colValues).ExecuteNonQuery();
    }

    public void DeleteTabel(string tableName)
    {
        NewCommand("DROP TABLE " + tableName, new string[0]).ExecuteNonQuery();
    }

    /// <summary>
    /// Runs a query built by the caller. Returns null when it fails (e.g. no such table).
    /// </summary>
    public SqliteDataReader ExecuteQuery(string sql)
    {
        try
        {
            SqliteCommand cmd = NewCommand(sql, new string[0]);
            mReader = cmd.ExecuteReader();
            return mReader;
        }
        catch (Exception e)
        {
            Debug.LogError("ExecuteQuery error:" + e.Message);
            return null;
        }
    }

    /// <summary>
    /// Returns false when no transaction could be started. Writes until EndTransaction belong to it.
    /// </summary>
    public bool BeginTransaction()
    {
        try
        {
            mTransaction = GetConnection().BeginTransaction();
            return true;
        }
        catch (Exception e)
        {
            Debug.LogError("BeginTransaction error:" + e.Message);
            return false;
        }
    }

    /// <summary>
    /// Commits the open transaction; does nothing when none is open.
    /// </summary>
    public void EndTransaction()
    {
        if (mTransaction != null)
        {
            mTransaction.Commit();
            mTransaction = null;
        }
    }

    public void Close()
    {
        mTransaction = null;
        mConnection.Close();
    }
}
