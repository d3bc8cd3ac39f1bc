using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Seagull.BtSystem.Wizard.LogDb;
using Xunit;

namespace Seagull.BtSystem.Setup.Tests
{
	/// <summary>
	/// The database wizard as its Main runs it (LogDBWizardProgram), against the data service; SQL
	/// Server is not on this machine, so its steps fail with the reason.
	/// </summary>
	[Collection("services")]
	public class WizardTests
	{
		const string LocalDatabase = "Data Source=localhost;Initial Catalog=LogTest;User ID=bt;Password=bt;Connect Timeout=1";
		readonly Services m_services;
		readonly List<string> m_log = new List<string>();

		public WizardTests(Services services)
		{
			m_services = services;
			WizardFactory.Instance.ClearCache();
		}

		WizardConfiguration Config
		{
			get { return WizardConfiguration.Instance; }
		}

		/// <summary>
		/// Runs the wizard with no switches; the script drives its window.
		/// </summary>
		DialogResult Run(FormDriver<LogDBWizardForm> driver)
		{
			Logger.MessageWriteHandler log = (s, e) => m_log.Add(e.Message);
			Logger.Instance.OnWriteEntry += log;
			try
			{
				LogDBWizardProgram program = new LogDBWizardProgram();
				program.SetPassive(false);
				Assert.True(program.EvaluateBaseParameters(new string[0]));
				program.Run(null);
				driver.Check();
				return program.Result;
			}
			finally
			{
				Logger.Instance.OnWriteEntry -= log;
				driver.Dispose();
			}
		}

		static void Cancel(Form form)
		{
			((Button)form.CancelButton).PerformClick();
		}

		[Fact]
		public void WizardReadsTheServiceDatabaseAndMovesBackAndForth()
		{
			m_services.SetDatabase(LocalDatabase, true);
			List<EWizardSteps> steps = new List<EWizardSteps>();

			DialogResult result = Run(new FormDriver<LogDBWizardForm>(form =>
			{
				steps.Add(form.CurrentStep.Id);
				form.Next();
				steps.Add(form.CurrentStep.Id);
				form.Next();
				steps.Add(form.CurrentStep.Id);
				form.Back();
				steps.Add(form.CurrentStep.Id);
				Cancel(form);
			}));

			Assert.Equal(new[] { EWizardSteps.Welcome, EWizardSteps.SQLConnectOrInstall, EWizardSteps.SQLSelectServer, EWizardSteps.SQLConnectOrInstall }, steps.ToArray());
			Assert.Equal(DialogResult.Cancel, result);
			// The wizard names this computer's server by the computer's name.
			Assert.Equal(Environment.MachineName, Config.ExistingDataSourceName);
			Assert.Equal("LogTest", Config.ExistingDatabaseName);
		}

		[Fact]
		public void CancelledWizardExitsWithTheErrorCode()
		{
			m_services.SetDatabase(LocalDatabase, true);
			FormDriver<LogDBWizardForm> driver = new FormDriver<LogDBWizardForm>(Cancel);
			try
			{
				typeof(Seagull.BtSystem.Wizard.LogDb.Program).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
				driver.Check();
				Assert.Equal(1, Environment.ExitCode);
			}
			finally
			{
				Environment.ExitCode = 0;
				driver.Dispose();
			}
		}

		[Fact]
		public void ServerThatDoesNotAnswerIsRefusedWithTheReason()
		{
			m_services.SetDatabase(LocalDatabase, true);
			EWizardSteps step = EWizardSteps.Undefined;
			FormDriver<LogDBWizardForm> driver = new FormDriver<LogDBWizardForm>(form =>
			{
				form.Next();
				form.Next();
				form.Next();
				step = form.CurrentStep.Id;
				Cancel(form);
			});

			Run(driver);

			Assert.Equal(EWizardSteps.SQLSelectServer, step);
			string server = Environment.MachineName;
			Assert.Contains("Cannot connect to the data source '" + server + "'.", driver.Messages);
			string tested = m_log.Single(m => m.StartsWith(server + " is not connected."));
			Assert.True(tested.Length > (server + " is not connected.  ").Length);
		}

		[Fact]
		public void RemoteServerIsRefusedWithoutTheEdition()
		{
			m_services.SetDatabase("Data Source=otherpc;Initial Catalog=LogTest;User ID=bt;Password=bt;Connect Timeout=1", true);
			EWizardSteps step = EWizardSteps.Undefined;
			FormDriver<LogDBWizardForm> driver = new FormDriver<LogDBWizardForm>(form =>
			{
				form.Next();
				form.Next();
				form.Next();
				step = form.CurrentStep.Id;
				Cancel(form);
			});

			Run(driver);

			Assert.Equal(EWizardSteps.SQLSelectServer, step);
			Assert.Single(driver.Messages, m => m.Contains("needs the") && m.Contains("edition"));
			Assert.DoesNotContain(m_log, m => m.Contains("is not connected"));
		}

		/// <summary>
		/// The steps after a successful server test, walked from the new database name.
		/// </summary>
		[Fact]
		public void InvalidNewDatabaseNameIsRefusedAndCreatingFailsWithTheReason()
		{
			m_services.SetDatabase(LocalDatabase, true);
			List<EWizardSteps> steps = new List<EWizardSteps>();
			string progress = null;
			FormDriver<LogDBWizardForm> driver = new FormDriver<LogDBWizardForm>(form =>
			{
				// As the server test would list them (each SQL Server attempt waits its whole timeout here).
				Config.AllDatabases = new Dictionary<string, bool> { { "logtest", true } };
				Config.NewDatabaseName = "1Log";
				WizardPaginator paginator = new WizardPaginator(WizardFactory.Instance.CreateStep(EWizardSteps.NewDBName));
				paginator.Begin();
				paginator.Next();
				steps.Add(paginator.Current.Id);
				((Control)paginator.Current.Page).Controls.Find("m_txtNewDB", true)[0].Text = "LogNew";
				for (int i = 0; i < 3; i++)
				{
					paginator.Next();
					steps.Add(paginator.Current.Id);
				}
				FormDriver<LogDBWizardForm>.Pump(30000, () => Config.SetupAttempted);
				FormDriver<LogDBWizardForm>.Pump(300, () => false);
				progress = ((Control)paginator.Current.Page).Controls.Find("m_txtCreateDB", true)[0].Text;
				form.Close();
			});

			Run(driver);

			Assert.Equal(new[] { EWizardSteps.NewDBName, EWizardSteps.Maintenance, EWizardSteps.ReadyToSetup, EWizardSteps.SetupProgress }, steps.ToArray());
			Assert.Contains("'1Log' is not a valid database name.", driver.Messages);
			Assert.True(Config.SetupAttempted);
			Assert.False(Config.SetupSuccess);
			Assert.Contains("The database setup failed.", progress);
			Assert.DoesNotContain("is missing", progress);
		}

		[Fact]
		public void SetupWritesTheChosenDatabaseToTheServiceAndFailsWithTheReason()
		{
			m_services.SetDatabase("Data Source=localhost;Initial Catalog=Other;User ID=bt;Password=bt;Connect Timeout=1", false);
			string progress = null;
			FormDriver<LogDBWizardForm> driver = new FormDriver<LogDBWizardForm>(form =>
			{
				// As the server and database pages leave it when an existing database is chosen.
				Config.InstallNewSqlInstance = false;
				Config.ExistingDataSourceName = "localhost";
				Config.ExistingDatabaseName = "LogTest";
				Config.CreateNewDatabase = false;
				WizardPaginator paginator = new WizardPaginator(WizardFactory.Instance.CreateStep(EWizardSteps.ReadyToSetup));
				paginator.Begin();
				paginator.Next();
				FormDriver<LogDBWizardForm>.Pump(30000, () => Config.SetupAttempted);
				FormDriver<LogDBWizardForm>.Pump(300, () => false);
				progress = ((Control)paginator.Current.Page).Controls.Find("m_txtCreateDB", true)[0].Text;
				form.Close();
			});

			Run(driver);

			XmlDataService service = m_services.Read();
			Assert.Equal("data source=" + Environment.MachineName + ";integrated security=SSPI;initial catalog=LogTest", service.Database.ConnectionString.Value);
			Assert.False(service.Settings.SystemDbIsSetup);
			Assert.False(Config.SetupSuccess);
			Assert.Contains("The Data Service cannot access the database.", progress);
		}
	}
}
