using System;
using System.Windows.Forms;
using Xunit;

namespace Seagull.BtSystem.Setup.Tests
{
	/// <summary>
	/// The setup dialog opened as its launcher opens it (Program.ShowDialog), against the data
	/// service, whose database is set up on a SQL Server that does not answer.
	/// </summary>
	[Collection("services")]
	public class SetupDialogTests
	{
		const string Database = "Data Source=localhost;Initial Catalog=LogTest;User ID=bt;Password=bt;Connect Timeout=1";
		readonly Services m_services;

		public SetupDialogTests(Services services)
		{
			m_services = services;
			m_services.SetDatabase(Database, true);
		}

		static string Text(Control control, string name)
		{
			return control.Controls.Find(name, true)[0].Text;
		}

		static void Click(Form form, string name)
		{
			((Button)form.Controls.Find(name, true)[0]).PerformClick();
		}

		[Fact]
		public void TabsShowTheServiceAndOkSavesThroughIt()
		{
			string server = null, status = null, service = null, account = null;
			int tabs = 0;
			FormDriver<LogDBSetupForm> driver = new FormDriver<LogDBSetupForm>(form =>
			{
				Control database = form.Controls.Find("databaseControl1", true)[0];
				FormDriver<LogDBSetupForm>.Pump(10000, () => Text(database, "m_Server") != "");
				TabControl tabControl = (TabControl)form.Controls.Find("tcLogDBSetup", true)[0];
				tabs = tabControl.TabCount;
				server = Text(database, "m_Server");
				status = Text(database, "m_Status");
				tabControl.SelectedIndex = 2;
				Control serviceTab = form.Controls.Find("serviceControl1", true)[0];
				FormDriver<LogDBSetupForm>.Pump(3000, () => Text(serviceTab, "m_Logon") != "");
				service = Text(serviceTab, "m_Status");
				account = Text(serviceTab, "m_Logon");
				tabControl.SelectedIndex = 0;
				((CheckBox)form.Controls.Find("m_CacheLog", true)[0]).Checked = false;
				Click(form, "m_SetupOK");
			});

			Program.ShowDialog(IntPtr.Zero, "");
			driver.Check();
			driver.Dispose();

			Assert.Equal(3, tabs);
			Assert.Equal(Environment.MachineName, server);
			Assert.Equal(BtStringResources.BtStrings.IDS_NOTCONNECTED, status);
			Assert.Equal(BtStringResources.BtStrings.IDS_RUNNING, service);
			Assert.False(string.IsNullOrEmpty(account));
			XmlDataService saved = m_services.Read();
			Assert.False(saved.Database.Cache.Enable);
			Assert.Equal(Database, saved.Database.ConnectionString.Value);
			Assert.Empty(driver.Messages);
		}

		[Fact]
		public void HelpOpensTheHelpFileOfTheProgramsFolder()
		{
			FormDriver<LogDBSetupForm> driver = new FormDriver<LogDBSetupForm>(form =>
			{
				Click(form, "m_SetupHelp");
				Click(form, "m_SetupCancel");
			});

			Program.ShowDialog(IntPtr.Zero, "");
			driver.Check();
			driver.Dispose();

			string file = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BtSystem.Configure.chm");
			Assert.Equal(new[] { "The help file '" + file + "' could not be opened." }, driver.Messages);
		}
	}
}
