// Stands in for the FieldChooser ActiveX control: lists the hidden columns of the report control it
// is given; a double click shows the column again.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using XtremeReportControl;

namespace XtremeControls
{
	[Guid("c61472fc-6f2e-4eca-964f-4fb15ac0d63d")]
	public class FieldChooserView : UserControl, FieldChooser
	{
		readonly ListBox list = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Caption" };
		ReportView report;

		public FieldChooserView()
		{
			Controls.Add(list);
			list.DoubleClick += (s, e) =>
			{
				if (list.SelectedItem is Column column)
				{
					column.Visible = true;
					report.Populate();
				}
			};
		}

		internal ReportView Report
		{
			set
			{
				report = value;
				Fill();
			}
		}

		internal void Fill()
		{
			list.DataSource = ((Columns)report.Columns).List.Where(c => !c.Visible && c.ShowInFieldChooser).ToList();
		}

		public void AboutBox() => throw new NotSupportedException();
	}
}
