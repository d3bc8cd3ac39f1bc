using System.Reflection;
using System.Windows.Forms;
using Maestro;
using Maestro.Application;
using Microsoft.Win32;
using Maestro.Application.Configuration;
using Xunit;

namespace Maestro.Console.Tests
{
	[Collection("Console")]
	public class SetupDialogTests
	{
		readonly ConsoleFixture _console;

		public SetupDialogTests(ConsoleFixture console)
		{
			_console = console;
		}

		ToolStripMenuItem MenuItem(int menu, int item)
		{
			return (ToolStripMenuItem)((ToolStripMenuItem)_console.Window.MainMenuStrip.Items[menu]).DropDownItems[item];
		}

		[Fact]
		public void ViewSettingsAndNetworkSetupSaveTheirSettings()
		{
			_console.Answer<ViewSettingsForm>(form => { ConsoleFixture.Field<NumericUpDown>(form, "numericRecentJobs").Value = 42; ConsoleFixture.Field<Button>(form, "buttonOK").PerformClick(); });
			_console.Run(delegate { MenuItem(1, 9).PerformClick(); });
			using (RegistryKey settings = RegistryUtility.OpenKey("UserRoot:Settings"))
				Assert.Equal(42, RegistryUtility.GetInt(settings, "Recent Jobs", 0));

			_console.Answer<NetworkSetupForm>(form => { ConsoleFixture.Field<NumericUpDown>(form, "numericMaxConnections").Value = 3; ConsoleFixture.Field<Button>(form, "buttonOK").PerformClick(); });
			_console.Run(delegate { MenuItem(4, 1).PerformClick(); });
			Assert.Equal(3, GlobalSettings.MaximumConnectionsPerSecond);
		}

		/// <summary>
		/// With no SQL Server to reach, the database setup says it could not connect and Network
		/// Setup cannot take the SQL Server storage.
		/// </summary>
		[Fact]
		public void DatabaseSetupReportsAServerItCannotReach()
		{
			DialogWatch failure = null;
			DialogWatch setup = _console.Answer<NetworkSetupForm>(network =>
			{
				_console.Answer<DatabaseSetupForm>(database =>
				{
					failure = _console.Answer<Form>(box => box.Close(), box => box.GetType().Name == "MessageBoxForm");
					ConsoleFixture.Field<ComboBox>(database, "comboBoxServerName").Text = "127.0.0.1,1";
					ConsoleFixture.Field<ComboBox>(database, "comboBoxLogin").Text = "sa";
					ConsoleFixture.Field<TextBox>(database, "textBoxPassword").Text = "secret";
					ConsoleFixture.Field<ComboBox>(database, "comboBoxDatabaseName").Text = "Maestro";
					// The user leaving the field enables OK.
					typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ConsoleFixture.Field<ComboBox>(database, "comboBoxDatabaseName"), new object[] { System.EventArgs.Empty });
					ConsoleFixture.Field<Button>(database, "buttonOK").PerformClick();
				});
				ConsoleFixture.Field<RadioButton>(network, "radioButtonSQLServer").Checked = true;
				ConsoleFixture.Field<Button>(network, "buttonDatabaseSetup").PerformClick();
				Assert.False(ConsoleFixture.Field<Button>(network, "buttonOK").Enabled);
				ConsoleFixture.Field<Button>(network, "buttonCancel").PerformClick();
			});
			_console.Run(delegate { MenuItem(4, 1).PerformClick(); });

			Assert.Null(setup.Error);
			Assert.StartsWith("Could not connect to database server", failure.Text);
		}
	}
}
