// Stands in for SQL Server Compact (System.Data.SqlServerCe), the local database engine, which is
// Windows-only: the same classes hand on to SQLite (Microsoft.Data.Sqlite). A database file is a
// SQLite file; its password and encryption are not applied.
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public class SqlCeConnection : SqliteConnection
	{
		// Of a SQL Server Compact connection string only the data source carries over.
		public SqlCeConnection(string connectionString)
			: base(new SqliteConnectionStringBuilder { DataSource = (string)new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"] }.ToString())
		{
		}

		public new SqlCeCommand CreateCommand()
		{
			return new SqlCeCommand { Connection = this };
		}

		protected override DbCommand CreateDbCommand()
		{
			return CreateCommand();
		}
	}

	public class SqlCeCommand : SqliteCommand
	{
		// SQLite lists its tables in sqlite_master rather than INFORMATION_SCHEMA.TABLES.
		public override string CommandText
		{
			get { return base.CommandText; }
			set { base.CommandText = value == null ? null : value.Replace("INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME", "sqlite_master WHERE type = 'table' AND name"); }
		}

		// An integer result fitting an int comes back as one, as COUNT(*) does in SQL Server Compact.
		public override object ExecuteScalar()
		{
			object value = base.ExecuteScalar();
			if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
				return (int)(long)value;
			return value;
		}
	}

	public class SqlCeDataAdapter : DbDataAdapter
	{
		public SqlCeDataAdapter()
		{
		}

		public SqlCeDataAdapter(SqlCeCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}
	}

	public class SqlCeCommandBuilder : DbCommandBuilder
	{
		// Rows are found by key only: SQLite keeps dates as text, which would not compare equal.
		public SqlCeCommandBuilder(SqlCeDataAdapter adapter)
		{
			DataAdapter = adapter;
			ConflictOption = ConflictOption.OverwriteChanges;
			QuotePrefix = "[";
			QuoteSuffix = "]";
		}

		// A size would cut text and dates short.
		protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
		{
			parameter.Size = -1;
		}

		protected override string GetParameterName(int parameterOrdinal)
		{
			return "@p" + parameterOrdinal;
		}

		protected override string GetParameterName(string parameterName)
		{
			return "@" + parameterName;
		}

		protected override string GetParameterPlaceholder(int parameterOrdinal)
		{
			return "@p" + parameterOrdinal;
		}

		// The commands are taken with GetInsertCommand and the like, not while updating.
		protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
		{
		}
	}

	public class SqlCeEngine
	{
		private readonly string _connectionString;

		public SqlCeEngine(string connectionString)
		{
			_connectionString = connectionString;
		}

		public void CreateDatabase()
		{
			using (SqlCeConnection connection = new SqlCeConnection(_connectionString))
			{
				connection.Open();
			}
		}
	}
}
