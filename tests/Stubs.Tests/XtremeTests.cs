using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AxXtremeReportControl;
using XtremeReportControl;
using Xunit;

namespace Stubs.Tests
{
	public class XtremeTests
	{
		/// <summary>
		/// A report control placed on a form the way the designers place it.
		/// </summary>
		static AxReportControl NewReport(Form form)
		{
			AxReportControl report = new AxReportControl();
			((ISupportInitialize)report).BeginInit();
			report.Dock = DockStyle.Fill;
			form.Controls.Add(report);
			((ISupportInitialize)report).EndInit();
			report.Columns.Add(0, "Job", 100, true);
			report.Columns.Add(1, "Pages", 60, true);
			foreach (int pages in new[] { 3, 12, 7 })
			{
				ReportRecord record = report.Records.Add();
				record.AddItem("Job " + pages);
				record.AddItem(pages);
				record.Tag = pages;
			}
			return report;
		}

		static ReportRow FirstRowShown(AxReportControl report)
		{
			for (int y = 0; y < report.Height; y++)
			{
				ReportRow row = report.HitTest(10, y).Row;
				if (row != null)
				{
					return row;
				}
			}
			return null;
		}

		[Fact]
		public void AddedRecordsAreShownSortedWithSelectionReported()
		{
			using (Form form = new Form { ClientSize = new Size(300, 200) })
			{
				AxReportControl report = NewReport(form);
				int selectionChanges = 0;
				report.SelectionChanged += (s, e) => selectionChanges++;
				report.SortOrder.Add(report.Columns.Find(1));
				report.Columns.Find(1).SortAscending = false;
				report.Populate();
				form.Show();
				Application.DoEvents();

				ReportRow first = FirstRowShown(report);
				Assert.Equal(3, report.Rows.Count);
				Assert.Equal(12, first.Record.Tag);
				first.Selected = true;
				Assert.Equal(1, report.SelectedRows.Count);
				Assert.True(selectionChanges > 0);
			}
		}

		[Fact]
		public void SavedLayoutRestoresHiddenColumnAndGrouping()
		{
			using (Form form = new Form())
			{
				AxReportControl report = NewReport(form);
				report.GroupsOrder.Add(report.Columns.Find(0));
				ReportControlGlobalSettings settings = new ReportControlGlobalSettingsClass();
				PropExchange saved = settings.CreatePropExchange();
				saved.CreateAsXML(false, "Jobs");
				report.DoPropExchange(saved);

				report.Columns.Find(1).Visible = false;
				report.GroupsOrder.DeleteAll();
				PropExchange loaded = settings.CreatePropExchange();
				loaded.CreateAsXML(true, "Jobs");
				loaded.Value = saved.Value;
				report.DoPropExchange(loaded);
				report.Populate();

				Assert.True(report.Columns.Find(1).Visible);
				Assert.Equal(1, report.GroupsOrder.Count);
				Assert.True(report.Rows[0].GroupRow);
				Assert.Equal(6, report.Rows.Count);
			}
		}
	}
}
