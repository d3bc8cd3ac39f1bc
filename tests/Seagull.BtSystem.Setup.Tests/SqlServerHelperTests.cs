using System.Collections.Generic;
using System.Data.SqlClient;
using Seagull.BtSystem.Wizard.LogDb;
using Seagull.BtSystem.Wizard.LogDb.Common;
using Xunit;

namespace Seagull.BtSystem.Setup.Tests
{
	/// <summary>
	/// The database wizard's SQL helper as its script runs and its log use it.
	/// </summary>
	public class SqlServerHelperTests
	{
		[Fact]
		public void PasswordWithPunctuationIsHiddenWhole()
		{
			string logged = SqlServerHelper.HidePassword("Data Source=localhost;User ID=bt;Password=b.t!2024;Initial Catalog=LogTest");

			Assert.Equal("Data Source=localhost;User ID=bt;Password=********;Initial Catalog=LogTest", logged);
		}

		[Fact]
		public void ScriptBlockWithBracesIsLoggedAndItsFailureReported()
		{
			List<string> log = new List<string>();
			Logger.MessageWriteHandler writer = (s, e) => log.Add(e.Message);
			ProgressReporter.Instance.SetBackgroundWorker(null);
			Logger.Instance.OnWriteEntry += writer;
			try
			{
				// No SQL Server here: the command's connection is never opened, so the block fails.
				SqlCommand command = new SqlConnection("Data Source=localhost;Connect Timeout=1").CreateCommand();
				command.CommandText = "PRINT '{setup}'";

				Assert.False(SqlServerHelper.ExecuteDBCommand(command, 3, 4));
			}
			finally
			{
				Logger.Instance.OnWriteEntry -= writer;
			}

			Assert.Contains("Executing SQL script (lines 3 to 4)\r\nPRINT '{setup}'", log);
			Assert.Contains("Database command error", log);
		}
	}
}
