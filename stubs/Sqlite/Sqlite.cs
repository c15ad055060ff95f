// Stand-in for Mono.Data.Sqlite (the SQLite ADO.NET provider shipped with Unity's Mono). No package of that
// name is served, so these thin wrappers hand the work to Microsoft.Data.Sqlite. As in Mono, a command takes
// part in its connection's open transaction by itself.
using System.Data;

namespace Mono.Data.Sqlite
{
	public class SqliteConnection
	{
		internal Microsoft.Data.Sqlite.SqliteConnection mConn;
		internal SqliteTransaction mTransaction;

		public SqliteConnection(string connectionString)
		{
			mConn = new Microsoft.Data.Sqlite.SqliteConnection(connectionString);
		}

		public ConnectionState State { get { return mConn.State; } }

		public void Open()
		{
			mConn.Open();
		}

		public void Close()
		{
			mTransaction = null;
			mConn.Close();
		}

		public SqliteCommand CreateCommand()
		{
			return new SqliteCommand(this);
		}

		public SqliteTransaction BeginTransaction()
		{
			mTransaction = new SqliteTransaction(this, mConn.BeginTransaction());
			return mTransaction;
		}
	}

	public class SqliteTransaction
	{
		SqliteConnection mConnection;
		internal Microsoft.Data.Sqlite.SqliteTransaction mTrans;

		internal SqliteTransaction(SqliteConnection connection, Microsoft.Data.Sqlite.SqliteTransaction trans)
		{
			mConnection = connection;
			mTrans = trans;
		}

		public void Commit()
		{
			mTrans.Commit();
			if (mConnection.mTransaction == this)
				mConnection.mTransaction = null;
		}
	}

	public class SqliteParameter
	{
		internal Microsoft.Data.Sqlite.SqliteParameter mParam;

		internal SqliteParameter(Microsoft.Data.Sqlite.SqliteParameter param)
		{
			mParam = param;
		}
	}

	public class SqliteParameterCollection
	{
		Microsoft.Data.Sqlite.SqliteParameterCollection mParams;

		internal SqliteParameterCollection(Microsoft.Data.Sqlite.SqliteParameterCollection parameters)
		{
			mParams = parameters;
		}

		public SqliteParameter AddWithValue(string parameterName, object value)
		{
			return new SqliteParameter(mParams.AddWithValue(parameterName, value));
		}
	}

	public class SqliteCommand
	{
		SqliteConnection mConnection;
		Microsoft.Data.Sqlite.SqliteCommand mCmd;

		internal SqliteCommand(SqliteConnection connection)
		{
			mConnection = connection;
			mCmd = connection.mConn.CreateCommand();
			Parameters = new SqliteParameterCollection(mCmd.Parameters);
		}

		public string CommandText
		{
			get { return mCmd.CommandText; }
			set { mCmd.CommandText = value; }
		}

		public SqliteParameterCollection Parameters { get; private set; }

		void Enlist()
		{
			// Microsoft.Data.Sqlite throws when a command runs on a connection with a pending
			// transaction but has no Transaction set. So every execution copies in the
			// connection's current one, which is null again after Commit or Close.
			mCmd.Transaction = mConnection.mTransaction != null ? mConnection.mTransaction.mTrans : null;
		}

		public int ExecuteNonQuery()
		{
			Enlist();
			return mCmd.ExecuteNonQuery();
		}

		public SqliteDataReader ExecuteReader()
		{
			Enlist();
			return new SqliteDataReader(mCmd.ExecuteReader());
		}
	}

	public class SqliteDataReader
	{
		Microsoft.Data.Sqlite.SqliteDataReader mReader;

		internal SqliteDataReader(Microsoft.Data.Sqlite.SqliteDataReader reader)
		{
			mReader = reader;
		}

		public int FieldCount { get { return mReader.FieldCount; } }

		public bool Read()
		{
			return mReader.Read();
		}

		public void Close()
		{
			mReader.Close();
		}

		public int GetInt32(int i)
		{
			return mReader.GetInt32(i);
		}

		public string GetString(int i)
		{
			return mReader.GetString(i);
		}
	}
}
