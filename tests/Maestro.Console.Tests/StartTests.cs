using System.IO;
using System.Reflection;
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
		/// A refresh tick while every query thread is busy skips its pass; polling goes on.
		/// </summary>
		[Fact]
		public void PollingGoesOnAfterATickWithAllQueryThreadsBusy()
		{
			ConsoleFixture.WaitFor(() => ConsoleFixture.Field<object>(_console.Window, "_networkDataCollector") != null, "the console does not poll");
			object collector = ConsoleFixture.Field<object>(_console.Window, "_networkDataCollector");
			System.Timers.Timer timer = ConsoleFixture.Field<System.Timers.Timer>(collector, "_refreshTimer");
			FieldInfo cap = collector.GetType().GetField("_maximumQueryingThreadsAllowed", BindingFlags.Instance | BindingFlags.NonPublic);
			object allowed = cap.GetValue(collector);
			cap.SetValue(collector, 0);
			try
			{
				// As the timer raises the tick: AutoReset is off, so the timer has stopped.
				timer.Enabled = false;
				collector.GetType().GetMethod("OnRefreshTimer", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(collector, new object[] { timer, null });
				Assert.True(timer.Enabled, "the refresh timer stayed stopped");
			}
			finally
			{
				cap.SetValue(collector, allowed);
				timer.Enabled = true;
			}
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
