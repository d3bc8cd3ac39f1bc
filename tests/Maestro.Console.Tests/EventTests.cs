using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using AxXtremeReportControl;
using EventSystem.Configuration;
using Maestro.Application;
using Maestro.Application.Events;
using Maestro.Library.Networking;
using XtremeReportControl;
using Xunit;
using Actions = Maestro.Application.Printers.Actions;

namespace Maestro.Console.Tests
{
	[Collection("Console")]
	public class EventTests
	{
		readonly ConsoleFixture _console;

		public EventTests(ConsoleFixture console)
		{
			_console = console;
		}

		bool HasEvent(int messageID)
		{
			return _console.Data.Events.Select("MessageID = " + messageID).Length > 0;
		}

		bool ServiceHasEvent(int messageID)
		{
			NetworkDataSet nds = new NetworkDataSet();
			nds.MergeExternal(_console.Proxy.GetNetworkDataSet(NetworkDataType.Events, new Hashtable()));
			return nds.Events.Select("MessageID = " + messageID).Length > 0;
		}

		/// <summary>
		/// The service's computer events reach the events pane, its printer events do not (the
		/// edition without licence data has no printer and job events), and the status bar's
		/// warning count filters the pane to the warnings.
		/// </summary>
		[Fact]
		public void EventsPaneShowsTheServiceEventsOfTheEditionAndFiltersThem()
		{
			ConsoleFixture.WaitFor(() => HasEvent(Messages.Computer.ServiceStarted), "the service's start event did not arrive");

			ConsoleFixture.WaitFor(() => _console.Printer("Shipping Labels") != null, "the printer is not listed");
			List<string> printers = new List<string> { _console.Printer("Shipping Labels").PrinterGuid };
			_console.Run(delegate { Actions.PausePrinting(printers); });
			_console.Run(delegate { Actions.ResumePrinting(printers); });
			ConsoleFixture.WaitFor(() => ServiceHasEvent(Messages.Printer.Paused), "the service raised no printer event");
			Thread.Sleep(3000);
			Assert.False(HasEvent(Messages.Printer.Paused));

			AxReportControl report = ConsoleFixture.Field<AxReportControl>(_console.Window.EventsPane, "eventsReport");
			int all = _console.Get(() => report.Rows.Count);
			StatusStrip statusStrip = ConsoleFixture.Field<StatusStrip>(_console.Window, "statusStrip");
			_console.Run(delegate { ((ToolStripStatusLabel)statusStrip.Items[1]).PerformClick(); });
			Assert.Equal(_console.Get(() => _console.Window.EventsPane.WarningCount), _console.Get(() => report.Rows.Count));
			Assert.True(_console.Get(() => report.Rows.Count) < all, "rows " + all + " -> " + _console.Get(() => report.Rows.Count));
		}

		/// <summary>
		/// View Settings' events filter dialog (010's message selection) shows the tracked messages
		/// ticked and saves a changed one: unticking job message 205 in the list blocks it.
		/// </summary>
		[Fact]
		public void EventsFilterDialogSavesItsChoice()
		{
			string tracked = DataManager.Instance.GetEventFilterString(true);
			Assert.DoesNotContain("205", DataManager.Instance.GetEventFilterString(false));

			_console.Answer<ViewSettingsForm>(settings =>
			{
				_console.Answer<EventsFilterForm>(filter =>
				{
					MessageSelectionControl selection = ConsoleFixture.Field<MessageSelectionControl>(filter, "_messageSelection");
					ListView list = (ListView)((Control)ConsoleFixture.Field<AxReportControl>(selection, "messageReport").GetOcx()).Controls[0];
					foreach (ListViewItem item in list.Items)
					{
						if (((ReportRow)item.Tag).Record != null && (string)((ReportRow)item.Tag).Record.Tag == "205")
							item.Checked = false;
					}
					ConsoleFixture.Field<Button>(filter, "buttonOK").PerformClick();
				});
				ConsoleFixture.Field<Button>(settings, "eventsPaneMessagesButton").PerformClick();
				settings.DialogResult = DialogResult.Cancel;
			});
			_console.Run(delegate { ConsoleFixture.Field<ToolStripMenuItem>(_console.Window, "viewMenu").DropDownItems[9].PerformClick(); });

			Assert.Contains("205", DataManager.Instance.GetEventFilterString(false));
			DataManager.Instance.SetEventFilterString(tracked);
		}

		/// <summary>
		/// Each exception in one script output becomes an event whose context holds only its own
		/// children.
		/// </summary>
		[Fact]
		public void ScriptExceptionsKeepTheirOwnContext()
		{
			string output = "<PrintScript><Exception><Computer Name=\"ScriptHostA\"/></Exception><Exception><Computer Name=\"ScriptHostB\"/></Exception></PrintScript>";
			_console.Run(delegate { _console.Window.EventsPane.AddScriptException(new List<string> { output }); });

			string context = _console.Get(() => ((NetworkDataSet.EventsRow)_console.Data.Events.Select("ComputerName = 'ScriptHostB'")[0]).ContextData);
			Assert.Equal("<Event><Computer Name=\"ScriptHostB\" /></Event>", context);
		}
	}
}
