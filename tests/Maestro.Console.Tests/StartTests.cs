using System.IO;
using System.Net;
using System.Windows.Forms;
using Maestro.Application;
using Xunit;

namespace Maestro.Console.Tests
{
	[Collection("Console")]
	public class StartTests
	{
		readonly ConsoleFixture _console;

		public StartTests(ConsoleFixture console)
		{
			_console = console;
		}

		[Fact]
		public void MainWindowShowsThisComputerItsPrintersAndTheirJobs()
		{
			ConsoleFixture.WaitFor(() => _console.Get(() => _console.Window.JobsPane.RowCount) >= 2, "the jobs did not reach the pane");
			Assert.NotNull(_console.Data.FindComputerByName(Dns.GetHostName()));
			Assert.NotNull(_console.Printer("Shipping Labels"));
			Assert.True(_console.Get(() => _console.Window.ComputersPane.RowCount) >= 1);
			Assert.True(_console.Get(() => _console.Window.PrintersPane.RowCount) >= 2);
		}

		/// <summary>
		/// A user denied the console's permission gets the warning and no main window.
		/// </summary>
		[Fact]
		public void DeniedUserIsWarnedAndNoWindowOpens()
		{
			File.WriteAllText(_console.SecuritySettings, "deny Spire_Main\n");
			try
			{
				DialogWatch warning = _console.Answer<Form>(form => form.Close());
				// On the window's thread: Mono's forms keep to one thread.
				_console.Run(delegate { typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }); });
				Assert.True(warning.Answered);
				Assert.Same(_console.Window, MainForm.Instance);
			}
			finally
			{
				File.WriteAllText(_console.SecuritySettings, "");
			}
		}
	}
}
