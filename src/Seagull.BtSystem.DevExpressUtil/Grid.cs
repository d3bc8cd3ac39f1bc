using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.Xpo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.DevExpressUtil
{
	/// <summary>
	/// Hands out sessions on the database the grids read (the viewer's connection).
	/// </summary>
	public interface ISessionProvider
	{
		Session GetSession(bool newSession);
	}

	/// <summary>
	/// A grid that lays the message of its main view (empty, or retrieving) over its rows when it has none.
	/// </summary>
	public class SGridControl : GridControl
	{
		private readonly Label m_message = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleCenter, BackColor = SystemColors.Window, ForeColor = SystemColors.GrayText, Visible = false };
		private readonly DataGridView m_rows;

		public SGridControl()
		{
			m_rows = Controls.OfType<DataGridView>().First();
			Controls.Add(m_message);
			m_message.BringToFront();
			m_rows.DataBindingComplete += (s, e) => UpdateMessage();
			m_rows.RowsAdded += (s, e) => UpdateMessage();
			m_rows.RowsRemoved += (s, e) => UpdateMessage();
			m_rows.CellToolTipTextNeeded += (s, e) =>
			{
				GridColumnState state = e.ColumnIndex < 0 ? null : GridColumnState.Of(m_rows.Columns[e.ColumnIndex].Tag as GridColumn);
				if (state != null && e.RowIndex >= 0)
					e.ToolTipText = state.GetRowTooltip(e.RowIndex) ?? e.ToolTipText;
			};
		}

		public bool ServerMode { get; set; }

		public ISessionProvider SessionProvider { get; set; }

		internal int RowCount => m_rows.Rows.Count;

		internal GridColumn FocusedColumn => m_rows.CurrentCell?.OwningColumn.Tag as GridColumn;

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			UpdateMessage();
		}

		internal void UpdateMessage()
		{
			SGridView view = MainView as SGridView;
			string text = view == null ? null : view.ShowRetrievingMessage ? view.RetrievingMessage : view.EmptyMessage;
			m_message.Visible = !string.IsNullOrEmpty(text) && (view.ShowRetrievingMessage || m_rows.Rows.Count == 0);
			m_message.Text = text;
			int top = m_rows.ColumnHeadersVisible ? m_rows.ColumnHeadersHeight : 0;
			m_message.SetBounds(0, top, Width, Math.Max(0, Height - top));
		}
	}

	/// <summary>
	/// A grid view with the viewer's conventions: a text when it has no rows or is being filled, date columns
	/// kept as ticks in the database, copying to the clipboard and grouping the user may turn off.
	/// </summary>
	public class SGridView : GridView
	{
		private readonly HashSet<GridColumn> m_dateColumns = new HashSet<GridColumn>();
		private string m_emptyMessage = "";
		private string m_retrievingMessage = "";
		private bool m_showRetrievingMessage;
		private bool m_groupEnabled = true;

		public SGridView()
		{
			CustomColumnDisplayText += (s, e) =>
			{
				if (m_dateColumns.Contains(e.Column))
					e.DisplayText = GetDisplayText(e.Column, e.Value);
			};
			ShowGridMenu += (s, e) => ShowRowMenu(s, e);
		}

		/// <summary>
		/// Called as the row menu opens, for a derived view to add its items.
		/// </summary>
		protected virtual void ShowRowMenu(object sender, GridMenuEventArgs e)
		{
		}

		public string EmptyMessage
		{
			get { return m_emptyMessage; }
			set { m_emptyMessage = value; UpdateMessage(); }
		}

		public string RetrievingMessage
		{
			get { return m_retrievingMessage; }
			set { m_retrievingMessage = value; UpdateMessage(); }
		}

		public bool ShowRetrievingMessage
		{
			get { return m_showRetrievingMessage; }
			set { m_showRetrievingMessage = value; UpdateMessage(); }
		}

		/// <summary>
		/// The data source of the grid that shows the view.
		/// </summary>
		public object DataSource
		{
			get { return GridControl?.DataSource; }
		}

		/// <summary>
		/// Set while the rows are the hits of a search rather than a view's filter.
		/// </summary>
		public bool SearchMode { get; set; }

		/// <summary>
		/// Whether the user may group by columns; grouping set by code still applies.
		/// </summary>
		public bool GroupEnabled
		{
			get { return m_groupEnabled; }
			set
			{
				m_groupEnabled = value;
				OptionsCustomization.AllowGroup = value;
				OptionsView.ShowGroupPanel = value;
				OptionsMenu.EnableGroupPanelMenu = value;
			}
		}

		/// <summary>
		/// The column holds a time as DateTime ticks; it is shown as a date and time.
		/// </summary>
		public void RegisterDateColumn(GridColumn column)
		{
			m_dateColumns.Add(column);
		}

		private void UpdateMessage()
		{
			(GridControl as SGridControl)?.UpdateMessage();
		}

		private string GetDisplayText(GridColumn column, object value)
		{
			if (m_dateColumns.Contains(column) && value is long ticks && ticks >= DateTime.MinValue.Ticks && ticks <= DateTime.MaxValue.Ticks)
				return new DateTime(ticks).ToString("G");
			return column.ColumnEdit != null ? column.ColumnEdit.GetDisplayText(value) : column.DisplayFormat.GetDisplayText(value);
		}

		/// <summary>
		/// Adds Copy (the selected rows) to a view's row menu.
		/// </summary>
		public static void AddCopyToGridViewMenu(object sender, GridMenuEventArgs e)
		{
			GridView view = sender as GridView;
			if (view == null || e.Menu == null || !e.HitInfo.InRow)
				return;
			DXMenuItem copy = new DXMenuItem(BtStrings.IDS_COPY);
			copy.Click += (s, a) => Copy(false, view);
			e.Menu.Items.Add(copy);
		}

		/// <summary>
		/// The view options the viewer gives every grid, applied again after its grouping changes.
		/// </summary>
		public static void ApplyPreferencesToGridView(BaseView view)
		{
			GridView grid = view as GridView;
			if (grid == null)
				return;
			grid.FocusRectStyle = DrawFocusRectStyle.RowFocus;
			grid.OptionsView.EnableAppearanceFocusedCell = false;
			grid.RefreshData();
		}

		/// <summary>
		/// Copies the focused cell (cellOnly) or the selected rows, tab separated with a caption line, as text.
		/// </summary>
		public static void Copy(bool cellOnly, GridView view)
		{
			SGridView sview = view as SGridView;
			List<GridColumn> columns = view.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
			if (columns.Count == 0)
				columns = view.Columns.ToList();
			if (cellOnly)
			{
				GridColumn focused = (view.GridControl as SGridControl)?.FocusedColumn;
				if (focused != null)
					columns = new List<GridColumn> { focused };
			}
			int[] rows = cellOnly ? new[] { view.FocusedRowHandle } : view.GetSelectedRows();
			StringBuilder text = new StringBuilder();
			if (!cellOnly)
				text.AppendLine(string.Join("\t", columns.Select(c => c.Caption ?? c.FieldName)));
			foreach (int handle in rows.Where(view.IsValidRowHandle))
			{
				object row = view.GetRow(handle);
				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(row);
				text.Append(string.Join("\t", columns.Select(c =>
				{
					object value = properties[c.FieldName ?? ""]?.GetValue(row);
					return sview != null ? sview.GetDisplayText(c, value) : c.DisplayFormat.GetDisplayText(value);
				})));
				if (!cellOnly)
					text.AppendLine();
			}
			if (text.Length > 0)
				Clipboard.SetText(text.ToString());
		}
	}
}
