using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Threading;
using Maestro.Library;

namespace Maestro.Service
{
	/// <summary>
	/// One table of the Maestro database, held in memory (DatabaseTableParamters.dataTable): loaded
	/// when the connection is set up, handed out by change time, and written back after a merge.
	/// Subclasses give the provider's connection, adapter and command builder.
	/// </summary>
	internal abstract class DatabaseTableManager : IDisposable
	{
		protected const int LOCK_TIMEOUT = 5000;

		// Only one manager at a time creates the database file and its tables.
		protected static readonly object _dbCreationSyncObject = new object();

		protected DatabaseTableParamters _dbTableParameters;
		protected DbConnection _dbConnection;
		protected string _dbConnectionString;
		protected ReaderWriterLock _dataTableLock = new ReaderWriterLock();
		protected string _syntaxTableExistsCommand = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @tableName";

		protected DatabaseTableManager(DatabaseTableParamters dbTableParameters)
		{
			_dbTableParameters = dbTableParameters;
		}

		protected string SinceTimeKey
		{
			get { return NetworkDataSet.SinceTimeKey(_dbTableParameters.TableName); }
		}

		protected abstract DbConnection CreateDbConnection(string connString);
		protected abstract DbDataAdapter CreateDbDataAdapter(DbCommand dbCommand);
		protected abstract DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter dbDataAdapter);

		public void Initialize(string connectionString)
		{
			_dbConnectionString = connectionString;
			_dbConnection = CreateDbConnection(connectionString);
			InitializeDatabaseConnection();
		}

		protected virtual void InitializeDatabaseConnection()
		{
			LoadDataFromDatabase();
		}

		public virtual bool IsLocalDatabase()
		{
			return false;
		}

		/// <summary>
		/// Copies the rows changed since the caller's since-time into nds and stamps the table's
		/// copy time.
		/// </summary>
		public virtual void GetData(NetworkDataSet nds, Hashtable filterProperties)
		{
			long sinceTicks = 0;
			if (filterProperties != null && filterProperties.ContainsKey(SinceTimeKey))
				sinceTicks = ((DateTime)filterProperties[SinceTimeKey]).Ticks;

			_dataTableLock.AcquireReaderLock(LOCK_TIMEOUT);
			try
			{
				nds.ExtendedProperties[NetworkDataSet.LastUpdatedTimeUtcKey(_dbTableParameters.TableName)] = TimestampProvider.GetCurrentTimestamp().ToBinary();
				DataTable table = nds.Tables[_dbTableParameters.TableName];
				foreach (DataRow row in _dbTableParameters.dataTable.Select(NetworkDataSet.LastUpdatedTicksFilter(sinceTicks)))
					table.LoadDataRow(row.ItemArray, LoadOption.PreserveChanges);
			}
			finally
			{
				_dataTableLock.ReleaseReaderLock();
			}
		}

		/// <summary>
		/// Takes in rows changed elsewhere: a row replaces the one held when it is newer, by
		/// LastUpdatedTicks; the changes are written to the database.
		/// </summary>
		public virtual void MergePeerData(NetworkDataSet nds)
		{
			DataTable table = nds.Tables[_dbTableParameters.TableName];
			_dataTableLock.AcquireWriterLock(LOCK_TIMEOUT);
			try
			{
				foreach (DataRow row in table.Rows)
				{
					DataRow[] rows = _dbTableParameters.dataTable.Select(GenerateSearchFilterExpression(row));
					if (rows.Length == 0)
						_dbTableParameters.dataTable.Rows.Add(row.ItemArray);
					else if ((long)rows[0]["LastUpdatedTicks"] < (long)row["LastUpdatedTicks"])
						rows[0].ItemArray = row.ItemArray;
				}
			}
			finally
			{
				_dataTableLock.ReleaseWriterLock();
			}
			SaveDatabase();
		}

		/// <summary>
		/// The filter that finds row's counterpart by the table's primary key.
		/// </summary>
		protected string GenerateSearchFilterExpression(DataRow row)
		{
			string[] terms = Array.ConvertAll(_dbTableParameters.dataTable.PrimaryKey,
				column => string.Format("{0} = '{1}'", column.ColumnName, Convert.ToString(row[column.ColumnName]).Replace("'", "''")));
			return string.Join(" AND ", terms);
		}

		protected void LoadDataFromDatabase()
		{
			using (DbCommand command = _dbConnection.CreateCommand())
			{
				command.CommandText = _dbTableParameters.SyntaxSelectStatement;
				using (DbDataAdapter adapter = CreateDbDataAdapter(command))
				{
					_dataTableLock.AcquireWriterLock(LOCK_TIMEOUT);
					try
					{
						_dbTableParameters.dataTable.Clear();
						adapter.Fill(_dbTableParameters.dataTable);
					}
					finally
					{
						_dataTableLock.ReleaseWriterLock();
					}
				}
			}
		}

		protected void SaveDatabase()
		{
			_dataTableLock.AcquireWriterLock(LOCK_TIMEOUT);
			try
			{
				_dbConnection.Open();
				using (DbCommand command = _dbConnection.CreateCommand())
				{
					command.CommandText = _dbTableParameters.SyntaxSelectStatement;
					using (DbDataAdapter adapter = CreateDbDataAdapter(command))
					using (DbCommandBuilder builder = CreateDbCommandBuilder(adapter))
					{
						adapter.InsertCommand = builder.GetInsertCommand();
						adapter.UpdateCommand = builder.GetUpdateCommand();
						adapter.DeleteCommand = builder.GetDeleteCommand();
						adapter.Update(_dbTableParameters.dataTable);
					}
				}
			}
			finally
			{
				_dbConnection.Close();
				_dataTableLock.ReleaseWriterLock();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing && _dbConnection != null)
				_dbConnection.Dispose();
		}
	}

	/// <summary>
	/// A table of the shared system database (SQL Server or OLE DB), through the provider's factory.
	/// </summary>
	internal class SqlDatabaseTableManager : DatabaseTableManager
	{
		private DbProviderFactory _factory;

		public SqlDatabaseTableManager(DatabaseTableParamters dbTableParameters, DbProviderFactory factory)
			: base(dbTableParameters)
		{
			_factory = factory;
		}

		protected override DbConnection CreateDbConnection(string connString)
		{
			DbConnection connection = _factory.CreateConnection();
			connection.ConnectionString = connString;
			return connection;
		}

		protected override DbDataAdapter CreateDbDataAdapter(DbCommand dbCommand)
		{
			DbDataAdapter adapter = _factory.CreateDataAdapter();
			adapter.SelectCommand = dbCommand;
			return adapter;
		}

		protected override DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter dbDataAdapter)
		{
			DbCommandBuilder builder = _factory.CreateCommandBuilder();
			builder.DataAdapter = dbDataAdapter;
			return builder;
		}
	}

	internal static class DatabaseSchema
	{
		/// <summary>
		/// CREATE TABLE text for a data set table: key columns NVARCHAR(256), other text NTEXT.
		/// </summary>
		public static string CreateTableSyntax(DataTable table)
		{
			string[] columns = new string[table.Columns.Count];
			for (int i = 0; i < columns.Length; i++)
				columns[i] = ColumnDefinition(table, table.Columns[i]);
			string[] key = Array.ConvertAll(table.PrimaryKey, column => column.ColumnName);
			return string.Format("CREATE TABLE {0} ({1}, PRIMARY KEY ({2}))", table.TableName, string.Join(", ", columns), string.Join(", ", key));
		}

		/// <summary>
		/// Adds to the database table the columns of the data set table that it lacks.
		/// </summary>
		public static void UpdateDatabaseTableSchema(DbConnection connection, DbDataAdapter adapter, DataTable table)
		{
			DataTable stored = new DataTable();
			using (DbCommand select = connection.CreateCommand())
			{
				select.CommandText = "SELECT * FROM " + table.TableName;
				adapter.SelectCommand = select;
				adapter.FillSchema(stored, SchemaType.Source);
			}
			foreach (DataColumn column in table.Columns)
			{
				if (stored.Columns.Contains(column.ColumnName))
					continue;
				connection.Open();
				try
				{
					using (DbCommand alter = connection.CreateCommand())
					{
						alter.CommandText = string.Format("ALTER TABLE {0} ADD {1}", table.TableName, ColumnDefinition(table, column));
						alter.ExecuteNonQuery();
					}
				}
				finally
				{
					connection.Close();
				}
			}
		}

		private static string ColumnDefinition(DataTable table, DataColumn column)
		{
			string type;
			if (column.DataType == typeof(string))
				type = Array.IndexOf(table.PrimaryKey, column) >= 0 ? "NVARCHAR(256)" : "NTEXT";
			else if (column.DataType == typeof(int) || column.DataType == typeof(ushort))
				type = "INT";
			else if (column.DataType == typeof(uint) || column.DataType == typeof(long))
				type = "BIGINT";
			else if (column.DataType == typeof(bool))
				type = "BIT";
			else if (column.DataType == typeof(double))
				type = "FLOAT";
			else
				type = "DATETIME";
			return column.ColumnName + " " + type;
		}
	}
}
