using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxXtremeReportControl;
using XtremeReportControl;
using Xunit;
using Actions = Maestro.Application.Printers.Actions;

namespace Maestro.Console.Tests
{
	[Collection("Console")]
	public class PrinterTests
	{
		readonly ConsoleFixture _console;

		public PrinterTests(ConsoleFixture console)
		{
			_console = console;
		}

		int JobCount(string printerGuid)
		{
			int count = 0;
			foreach (NetworkDataSet.JobsRow job in _console.Data.Jobs)
			{
				if (job.PrinterGuid == printerGuid)
					count++;
			}
			return count;
		}

		bool Paused(string printerGuid)
		{
			NetworkDataSet.PrinterStatusRow status = _console.Data.FindPrinterStatus(printerGuid);
			return status != null && (status.StatusFlags & 1) != 0;
		}

		/// <summary>
		/// Each action on the stand-in printer shows in the console after the service's next update.
		/// </summary>
		[Fact]
		public void PrinterActionsReachTheServiceAndComeBack()
		{
			ConsoleFixture.WaitFor(() => _console.Printer("Office Laser") != null, "the printer is not listed");
			string guid = _console.Printer("Office Laser").PrinterGuid;
			List<string> printers = new List<string> { guid };

			_console.Run(delegate { Actions.PausePrinting(printers); });
			ConsoleFixture.WaitFor(() => Paused(guid), "not paused");
			_console.Run(delegate { Actions.ResumePrinting(printers); });
			ConsoleFixture.WaitFor(() => !Paused(guid), "not resumed");

			_console.Run(delegate { Actions.Feed(printers); });
			ConsoleFixture.WaitFor(() => JobCount(guid) == 1, "the printer command was not spooled");
			string file = Path.GetTempFileName();
			File.WriteAllText(file, "^XA^XZ");
			try
			{
				_console.Run(delegate { Actions.SendFileToPrinter(printers, new string[] { file }); });
			}
			finally
			{
				File.Delete(file);
			}
			ConsoleFixture.WaitFor(() => JobCount(guid) == 2, "the file was not spooled");

			_console.AnswerMessage(DialogResult.Yes);
			_console.Run(delegate { Actions.CancelAllJobs(printers); });
			ConsoleFixture.WaitFor(() => JobCount(guid) == 0, "the jobs were not cancelled");

			// Renamed in place in the printers list, Enter ending the edit.
			AxReportControl report = ConsoleFixture.Field<AxReportControl>(_console.Window.PrintersPane, "printersReport");
			_console.Run(delegate
			{
				foreach (ReportRow row in report.Rows)
					row.Selected = row.Record != null && (string)row.Record.Tag == guid;
				_console.Window.PrintersPane.printerMenu_Rename_Click(null, null);
				TextBox box = ((Control)report.GetOcx()).Controls[0].Controls.OfType<TextBox>().Single();
				box.Text = "Office Laser 2";
				typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
			});
			ConsoleFixture.WaitFor(() => _console.Printer("Office Laser 2") != null, "not renamed");

			_console.AnswerMessage(DialogResult.Yes);
			_console.Run(delegate { Actions.DeletePrinter(printers); });
			ConsoleFixture.WaitFor(() => _console.Data.FindPrinter(guid) == null, "not deleted");
		}
	}
}
