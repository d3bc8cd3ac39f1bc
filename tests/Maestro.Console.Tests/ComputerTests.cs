using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using AxXtremeReportControl;
using Maestro.Application;
using Maestro.Application.Computers;
using Xunit;

namespace Maestro.Console.Tests
{
	[Collection("Console")]
	public class ComputerTests
	{
		readonly ConsoleFixture _console;

		public ComputerTests(ConsoleFixture console)
		{
			_console = console;
		}

		static void AddByName(AddComputersForm form, string name)
		{
			ConsoleFixture.Field<RadioButton>(form, "addComputerRadioButton").Checked = true;
			ConsoleFixture.Field<TextBox>(form, "addComputerTextBox").Text = name;
			ConsoleFixture.Field<Button>(form, "buttonStart").PerformClick();
		}

		/// <summary>
		/// A name that answers is detected (no error event); one that does not is refused with an
		/// error event; this computer may not be removed.
		/// </summary>
		[Fact]
		public void AddsComputersByNameAndRefusesUnknownOnes()
		{
			ConsoleFixture.WaitFor(() => _console.Data.FindComputerByName(Dns.GetHostName()) != null, "this computer is not listed");
			string guid = _console.Data.FindComputerByName(Dns.GetHostName()).ComputerGuid;
			_console.Run(delegate { Actions.AddComputers(); });
			AddComputersForm form = _console.Get(() => (AddComputersForm)System.Windows.Forms.Application.OpenForms["AddComputersForm"]);

			_console.Run(delegate { AddByName(form, "no-such-computer.invalid"); });
			ConsoleFixture.WaitFor(() => _console.Get(() => _console.Window.EventsPane.LastMessage).Contains("no-such-computer.invalid"), "the unknown name was not refused");

			int errors = _console.Get(() => _console.Window.EventsPane.ErrorCount);
			ConsoleFixture.WaitFor(() => _console.Get(() => ConsoleFixture.Field<Button>(form, "buttonStart").Enabled && ConsoleFixture.Field<Button>(form, "buttonStart").Text == "Start"), "the search did not end");
			_console.Run(delegate { AddByName(form, "127.0.0.1"); });
			ConsoleFixture.WaitFor(() => _console.Get(() => ConsoleFixture.Field<Button>(form, "buttonStart").Text == "Start"), "the detection did not end");
			Assert.Equal(errors, _console.Get(() => _console.Window.EventsPane.ErrorCount));
			_console.Run(delegate { form.Close(); });

			Assert.False(_console.Get(() => Actions.RemoveComputerAllowed(new List<string> { guid })));
		}

		[Fact]
		public void ComputersPaneGroupsAndExpands()
		{
			ConsoleFixture.WaitFor(() => _console.Get(() => _console.Window.ComputersPane.RowCount) >= 1, "no computer listed");
			AxReportControl report = ConsoleFixture.Field<AxReportControl>(_console.Window.ComputersPane, "computerReport");
			_console.Run(delegate { ConsoleFixture.Field<ToolStripMenuItem>(_console.Window.ComputersPane, "computerMenu_GroupBy_OperatingSystem").PerformClick(); });
			Assert.Equal(1, _console.Get(() => report.GroupsOrder.Count));

			_console.Run(delegate { ConsoleFixture.Field<ToolStripMenuItem>(_console.Window.ComputersPane, "computerMenu_CollapseAllGroups").PerformClick(); });
			int collapsed = _console.Get(() => report.Rows.Count);
			_console.Run(delegate { ConsoleFixture.Field<ToolStripMenuItem>(_console.Window.ComputersPane, "computerMenu_ExpandAllGroups").PerformClick(); });
			Assert.True(_console.Get(() => report.Rows.Count) > collapsed);

			_console.Run(delegate { ConsoleFixture.Field<ToolStripMenuItem>(_console.Window.ComputersPane, "computerMenu_GroupBy_None").PerformClick(); });
			Assert.Equal(0, _console.Get(() => report.GroupsOrder.Count));
		}

		/// <summary>
		/// A right click on the header beyond the last column hits no column: the column menu opens
		/// without the column's own items.
		/// </summary>
		[Fact]
		public void HeaderRightClickBeyondTheLastColumnOpensTheColumnMenu()
		{
			AxReportControl report = ConsoleFixture.Field<AxReportControl>(_console.Window.ComputersPane, "computerReport");
			object helper = ConsoleFixture.Field<object>(_console.Window.ComputersPane, "reportHelper");
			ContextMenuStrip columnMenu = ConsoleFixture.Field<ContextMenuStrip>(helper, "_columnContextMenu");
			try
			{
				_console.Run(delegate { helper.GetType().GetMethod("Handle_MouseUpEvent").Invoke(helper, new object[] { report, new _DReportControlEvents_MouseUpEvent(2, 0, 100000, 2) }); });
				Assert.True(_console.Get(() => columnMenu.Visible));
				Assert.False(_console.Get(() => columnMenu.Items[2].Available));
			}
			finally
			{
				_console.Run(delegate { columnMenu.Close(); });
			}
		}

		/// <summary>
		/// The report helper keeps a selected row selected over a populate when its records are
		/// tagged with a type other than string.
		/// </summary>
		[Fact]
		public void ReportHelperKeepsTheSelectionOfRowsTaggedWithOtherTypes()
		{
			bool selected = _console.Get(delegate
			{
				using (Form form = new Form())
				{
					AxReportControl report = new AxReportControl();
					((ISupportInitialize)report).BeginInit();
					form.Controls.Add(report);
					((ISupportInitialize)report).EndInit();
					report.Columns.Add(0, "Version", 100, true);
					Type type = typeof(MainForm).Assembly.GetType("Maestro.Application.Controls.ReportControlHelper`1").MakeGenericType(typeof(Version));
					object helper = Activator.CreateInstance(type, report);
					((XtremeReportControl.ReportRecord)type.GetMethod("AddRecord", new[] { typeof(Version) }).Invoke(helper, new object[] { new Version(1, 0) })).AddItem("1.0");
					type.GetMethod("Populate").Invoke(helper, null);
					report.Rows[0].Selected = true;
					type.GetMethod("Populate").Invoke(helper, null);
					return report.Rows[0].Selected;
				}
			});
			Assert.True(selected);
		}
	}
}
