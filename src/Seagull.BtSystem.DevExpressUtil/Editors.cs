using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraTab;

namespace Seagull.BtSystem.DevExpressUtil
{
	/// <summary>
	/// A look-up column editor over a table of the database: shows the display member of the row whose
	/// value member the cell holds, NoneText when none matches; the texts found are kept until flushed.
	/// </summary>
	public class SRepositoryItemLookup : RepositoryItemGridLookUpEdit
	{
		private readonly Dictionary<object, string> m_values = new Dictionary<object, string>();

		public string NoneText { get; set; } = "";

		public void FlushValuesCache()
		{
			lock (m_values)
				m_values.Clear();
		}

		public override string GetDisplayText(object value)
		{
			if (value == null || value is DBNull)
				return NoneText;
			lock (m_values)
			{
				string text;
				if (!m_values.TryGetValue(value, out text))
				{
					IList list = DataSource == null ? null : ListBindingHelper.GetList(DataSource) as IList;
					text = NoneText;
					if (list != null && !string.IsNullOrEmpty(ValueMember) && !string.IsNullOrEmpty(DisplayMember))
					{
						var properties = ListBindingHelper.GetListItemProperties(list);
						foreach (object row in list)
						{
							if (Equals(Convert.ToString(properties[ValueMember]?.GetValue(row)), Convert.ToString(value)))
							{
								text = Convert.ToString(properties[DisplayMember]?.GetValue(row));
								break;
							}
						}
						m_values[value] = text;
					}
				}
				return text;
			}
		}

		/// <summary>
		/// Gives the look-up editor of the column the rows of the table the type maps.
		/// </summary>
		public static void SetDataSource(GridColumn column, Type type, ISessionProvider provider)
		{
			SRepositoryItemLookup lookup = column == null ? null : column.ColumnEdit as SRepositoryItemLookup;
			if (lookup == null)
				return;
			XPCollection rows = new XPCollection(provider.GetSession(false), type);
			rows.Load();
			lookup.FlushValuesCache();
			lookup.DataSource = rows;
		}
	}

	public class SRepositoryItemMemoExEdit : RepositoryItemMemoExEdit
	{
		/// <summary>
		/// The grid whose cells the editor shows.
		/// </summary>
		public GridControl Parent { get; set; }
	}

	public class SXtraTabControl : XtraTabControl, System.ComponentModel.ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }

		/// <summary>
		/// When false, the tab control leaves dialog keys (Ctrl+Tab ...) to the form.
		/// </summary>
		public bool DialogKeyProcessingEnabled { get; set; } = true;

		protected override bool ProcessKeyPreview(ref Message m)
		{
			return DialogKeyProcessingEnabled && base.ProcessKeyPreview(ref m);
		}

		protected override void OnKeyDown(KeyEventArgs ke)
		{
			if (!DialogKeyProcessingEnabled && ke.Control && (ke.KeyCode == Keys.Tab || ke.KeyCode == Keys.PageUp || ke.KeyCode == Keys.PageDown))
				return;
			base.OnKeyDown(ke);
		}
	}

	public class SDateEdit : DateEdit
	{
	}

	/// <summary>
	/// The criteria box of a custom view, with a menu of the source grid's columns that inserts a column
	/// into the criteria.
	/// </summary>
	public class SFilterControl : FilterControl
	{
		private ContextMenuStrip m_menu;
		private GridColumn m_defaultColumn;

		public SFilterControl()
		{
			Controls.OfType<TextBox>().First().MouseUp += (s, e) =>
			{
				if (e.Button == MouseButtons.Right)
					Menu.Show((Control)s, e.Location);
			};
		}

		/// <summary>
		/// The column the menu offers first: the first shown column of the source grid.
		/// </summary>
		public void InitializeDefaultColumn()
		{
			m_defaultColumn = Columns().FirstOrDefault();
			FlushMenu();
		}

		/// <summary>
		/// Drops the column menu so that it is built again, with the columns' current captions.
		/// </summary>
		public void FlushMenu()
		{
			m_menu?.Dispose();
			m_menu = null;
		}

		private IEnumerable<GridColumn> Columns()
		{
			var view = (SourceControl as GridControl)?.MainView as DevExpress.XtraGrid.Views.Base.ColumnView;
			return view == null ? Enumerable.Empty<GridColumn>() : view.Columns.Where(c => c.Visible && !string.IsNullOrEmpty(c.FieldName) && GridColumnState.Of(c)?.ExcludeFromCustomFiltering != true).OrderBy(c => c.VisibleIndex);
		}

		private ContextMenuStrip Menu
		{
			get
			{
				if (m_menu == null)
				{
					m_menu = new ContextMenuStrip();
					var columns = Columns().ToList();
					if (m_defaultColumn != null && columns.Remove(m_defaultColumn))
						columns.Insert(0, m_defaultColumn);
					foreach (GridColumn column in columns)
					{
						GridColumn c = column;
						m_menu.Items.Add(c.Caption ?? c.FieldName, null, (s, e) =>
						{
							ApplyFilter();
							FilterString = (FilterString.Length == 0 ? "" : FilterString + " And ") + "[" + c.FieldName + "] = ";
						});
					}
				}
				return m_menu;
			}
		}
	}

	public class SGridLocalizer : GridLocalizer
	{
	}

	public class SLocalizer : DevExpress.XtraEditors.Controls.Localizer
	{
	}
}
