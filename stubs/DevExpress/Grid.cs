// Stands in for the outside UI suite's data grid: the grid control shows the rows of its data source in a plain
// DataGridView; views (grid, layout, card) keep columns, focus, selection, sorting and the row context menu.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;

namespace DevExpress.XtraGrid
{
	public delegate void ViewFocusEventHandler(object sender, ViewFocusEventArgs e);
	public delegate void ViewOperationEventHandler(object sender, ViewOperationEventArgs e);

	public class ViewFocusEventArgs : EventArgs
	{
		public ViewFocusEventArgs(BaseView view) { View = view; }
		public BaseView View { get; }
	}

	public class ViewOperationEventArgs : EventArgs
	{
		public ViewOperationEventArgs(BaseView view) { View = view; }
		public BaseView View { get; }
	}

	public class GridLevelNode
	{
		public string RelationName { get; set; }
		public BaseView LevelTemplate { get; set; }
		public List<GridLevelNode> Nodes { get; } = new List<GridLevelNode>();
	}

	public class GridControl : UserControl, ISupportInitialize
	{
		internal readonly DataGridView Grid;
		object dataSource;
		BaseView mainView;

		public GridControl()
		{
			Grid = new DataGridView
			{
				Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
				AutoGenerateColumns = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersVisible = false,
				BackgroundColor = SystemColors.Window, MultiSelect = false
			};
			Controls.Add(Grid);
			Grid.KeyDown += (s, e) => EditorKeyDown?.Invoke(this, e);
		}

		public object DataSource { get => dataSource; set { dataSource = value; mainView?.Bind(); } }
		public BaseView MainView
		{
			get => mainView;
			set { mainView = value; if (value != null) { value.GridControl = this; value.Bind(); } }
		}
		public List<BaseView> ViewCollection { get; } = new List<BaseView>();
		public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
		public GridLevelNode LevelTree { get; } = new GridLevelNode();
		public DataNavigator EmbeddedNavigator { get; } = new DataNavigator();
		public bool UseEmbeddedNavigator { get; set; }
		public bool FormsUseDefaultLookAndFeel { get; set; }
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		// No detail views are made, so no view is registered or focused after the main one.
		public event ViewFocusEventHandler FocusedViewChanged { add { } remove { } }
		public event ViewOperationEventHandler ViewRegistered { add { } remove { } }
		public event KeyEventHandler EditorKeyDown;
		public void BeginUpdate() { }
		public void EndUpdate() { mainView?.Bind(); }
		public void BeginInit() { }
		public void EndInit() { mainView?.Bind(); }
	}
}

namespace DevExpress.XtraGrid.Columns
{
	public class OptionsColumn
	{
		public bool AllowEdit { get; set; } = true;
		public bool AllowFocus { get; set; } = true;
		public bool AllowMove { get; set; } = true;
		public bool AllowSize { get; set; } = true;
		public bool ReadOnly { get; set; }
		public bool ShowInCustomizationForm { get; set; } = true;
		public DefaultBoolean AllowGroup { get; set; }
		public DefaultBoolean AllowMerge { get; set; }
		public DefaultBoolean AllowSort { get; set; }
	}

	public class OptionsColumnFilter
	{
		public bool AllowFilter { get; set; } = true;
		public bool AllowAutoFilter { get; set; } = true;
	}

	public class GridColumn : Component
	{
		int visibleIndex = -1;
		public string Name { get; set; }
		public string Caption { get; set; }
		public string FieldName { get; set; }
		public bool Visible { get => visibleIndex >= 0; set { if (value != Visible) visibleIndex = value ? int.MaxValue : -1; } }
		public int VisibleIndex { get => visibleIndex; set => visibleIndex = value; }
		public int Width { get; set; } = 75;
		public int MinWidth { get; set; }
		int groupIndex = -1;
		ColumnSortOrder sortOrder;
		public int GroupIndex { get => groupIndex; set { groupIndex = value; View?.Bind(); } }
		public ColumnSortOrder SortOrder { get => sortOrder; set { sortOrder = value; View?.Bind(); } }
		public int AbsoluteIndex => View == null ? -1 : View.Columns.IndexOf(this);
		public ColumnView View { get; internal set; }
		public RepositoryItem ColumnEdit { get; set; }
		public FormatInfo DisplayFormat { get; } = new FormatInfo();
		public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
		public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
		public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
		public ShowButtonModeEnum ShowButtonMode { get; set; }
		public UnboundColumnType UnboundType { get; set; }
	}

	public class LayoutViewColumn : GridColumn
	{
		public LayoutViewField LayoutViewField { get; set; }
	}

	public class GridColumnSortInfo
	{
		public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
		public GridColumn Column { get; }
		public ColumnSortOrder SortOrder { get; }
	}

	public class GridColumnCollection : List<GridColumn>
	{
		readonly ColumnView view;
		internal GridColumnCollection(ColumnView view) { this.view = view; }
		public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
		public new void Add(GridColumn column) { column.View = view; base.Add(column); }
		public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }
		public GridColumn ColumnByFieldName(string fieldName) => this[fieldName];
	}

	public class GridColumnSortInfoCollection : List<GridColumnSortInfo>
	{
		public void AddRange(GridColumnSortInfo[] infos) { base.AddRange(infos); }
	}
}

namespace DevExpress.XtraGrid.Menu
{
	public class GridViewMenu
	{
		public List<DXMenuItem> Items { get; } = new List<DXMenuItem>();
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
	public enum ShowFilterPanelMode { Default, ShowAlways, Never }

	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
	public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

	public class FocusedRowChangedEventArgs : EventArgs
	{
		public FocusedRowChangedEventArgs(int focusedRowHandle) { FocusedRowHandle = focusedRowHandle; }
		public int FocusedRowHandle { get; }
	}

	public class CustomColumnDisplayTextEventArgs : EventArgs
	{
		public GridColumn Column { get; internal set; }
		public int RowHandle { get; internal set; }
		public object Value { get; internal set; }
		public string DisplayText { get; set; }
	}

	// The options pages of the views, one class for all: plain settings that don't change what the stand-in shows.
	public class ViewOptions
	{
		public bool ShowGroupPanel { get; set; } = true;
		public bool AllowCellMerge { get; set; }
		public bool ShowDetailButtons { get; set; } = true;
		public bool ShowHeaderPanel { get; set; } = true;
		public bool ShowCardCaption { get; set; } = true;
		public bool ShowCardExpandButton { get; set; } = true;
		public bool AllowHotTrackFields { get; set; } = true;
		public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
		public LayoutViewMode ViewMode { get; set; }
		public bool MultiSelect { get; set; }
		public bool EnableAppearanceFocusedCell { get; set; } = true;
		public bool AllowGroup { get; set; } = true;
		public bool AllowFilter { get; set; } = true;
		public bool AllowFilterEditor { get; set; } = true;
		public bool EnableGroupPanelMenu { get; set; } = true;
		public bool EnableMasterViewMode { get; set; } = true;
		public bool ShowDetailTabs { get; set; } = true;
		public bool AllowExpandEmptyDetails { get; set; }
		public DetailExpandButtonMode SmartDetailExpandButtonMode { get; set; }
		public bool StretchCardToViewWidth { get; set; }
		public bool AllowExpandCollapse { get; set; } = true;
		public bool AllowPanCards { get; set; } = true;
		public ViewOptions Columns => this;
		public bool AddNewColumns { get; set; } = true;
		public bool RemoveOldColumns { get; set; } = true;
	}

	public class ViewAppearances
	{
		public AppearanceObject Empty { get; } = new AppearanceObject();
		public AppearanceObject FocusedRow { get; } = new AppearanceObject();
		public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
		public AppearanceObject Row { get; } = new AppearanceObject();
		public AppearanceObject SelectedRow { get; } = new AppearanceObject();
	}

	public abstract class BaseView : Component, ISupportInitialize
	{
		public string Name { get; set; }
		public GridControl GridControl { get; set; }
		public BorderStyles BorderStyle { get; set; }
		public void BeginInit() { }
		public void EndInit() { Bind(); }
		public virtual void BeginUpdate() { }
		public virtual void EndUpdate() { Bind(); }
		public void RefreshData() { Bind(); }
		internal virtual void Bind() { }
		public virtual object GetRow(int rowHandle) => null;
		public virtual void SaveLayoutToRegistry(string path) { }
		public virtual void RestoreLayoutFromRegistry(string path) { }
	}

	public class ColumnView : BaseView
	{
		public const int InvalidRowHandle = int.MinValue;
		int lastFocused = InvalidRowHandle;
		DataGridView hooked;
		IList boundList;

		public ColumnView() { Columns = new GridColumnCollection(this); }
		public GridColumnCollection Columns { get; }
		public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
		public ViewOptions OptionsView { get; } = new ViewOptions();
		public ViewOptions OptionsSelection => OptionsView;
		public ViewOptions OptionsFilter => OptionsView;
		public ViewOptions OptionsCustomization => OptionsView;
		public ViewOptions OptionsBehavior => OptionsView;
		public ViewOptions OptionsMenu => OptionsView;
		public ViewOptions OptionsDetail => OptionsView;
		public ViewOptions OptionsLayout => OptionsView;
		public ViewOptions OptionsMultiRecordMode => OptionsView;
		public ViewOptions OptionsSingleRecordMode => OptionsView;
		public ViewAppearances Appearance { get; } = new ViewAppearances();
		public int BestFitMaxRowCount { get; set; }
		CriteriaOperator activeFilter;
		// A server source reads only the rows the filter matches; other sources show all their rows.
		public CriteriaOperator ActiveFilterCriteria { get => activeFilter; set { activeFilter = value; Bind(); } }
		public string ActiveFilterString { get => activeFilter?.ToString() ?? ""; set => ActiveFilterCriteria = CriteriaOperator.Parse(value); }
		public event FocusedRowChangedEventHandler FocusedRowChanged;
		public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;

		DataGridView Grid => GridControl?.MainView == this ? GridControl.Grid : null;

		internal int RowCount => Grid?.Rows.Count ?? 0;
		public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < RowCount;
		public override object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? Grid.Rows[rowHandle].DataBoundItem : null;

		public int FocusedRowHandle
		{
			get => Grid?.CurrentRow?.Index ?? InvalidRowHandle;
			set
			{
				var g = Grid;
				if (g == null || !IsValidRowHandle(value)) return;
				var cell = g.Rows[value].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
				if (cell != null) g.CurrentCell = cell;
			}
		}

		public int[] GetSelectedRows()
		{
			var g = Grid;
			if (g == null) return new int[0];
			var rows = g.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
			return rows.Length > 0 || g.CurrentRow == null ? rows : new[] { g.CurrentRow.Index };
		}
		public bool IsRowSelected(int rowHandle) => GetSelectedRows().Contains(rowHandle);
		public int GetRowHandle(int listSourceIndex)
		{
			var list = boundList;
			if (list == null || listSourceIndex < 0 || listSourceIndex >= list.Count) return InvalidRowHandle;
			for (int i = 0; i < RowCount; i++) if (ReferenceEquals(Grid.Rows[i].DataBoundItem, list[listSourceIndex])) return i;
			return InvalidRowHandle;
		}
		public void SelectRow(int rowHandle) { if (IsValidRowHandle(rowHandle)) Grid.Rows[rowHandle].Selected = true; }
		public void ClearSelection() { Grid?.ClearSelection(); }
		public void MakeRowVisible(int rowHandle, bool invalidate) { if (IsValidRowHandle(rowHandle)) Grid.FirstDisplayedScrollingRowIndex = rowHandle; }

		internal override void Bind()
		{
			var g = Grid;
			if (g == null) return;
			if (hooked != g)
			{
				hooked = g;
				g.CurrentCellChanged += (s, e) => { if (Grid != null) OnFocusChanged(); };
				g.CellFormatting += OnCellFormatting;
				g.ColumnHeaderMouseClick += OnHeaderClick;
				g.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right && Grid != null) OnRightClick(e.Location); };
			}
			g.MultiSelect = OptionsSelection.MultiSelect;
			g.DataSource = null;
			g.Columns.Clear();
			var shown = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
			if (shown.Count == 0) shown = Columns.ToList();
			foreach (var c in shown.Where(c => !string.IsNullOrEmpty(c.FieldName)))
				g.Columns.Add(new DataGridViewTextBoxColumn
				{
					DataPropertyName = c.FieldName, Name = c.FieldName, HeaderText = c.Caption ?? c.FieldName, Tag = c,
					Width = c.Width, SortMode = DataGridViewColumnSortMode.Programmatic, DefaultCellStyle = { Font = c.AppearanceCell.Font }
				});
			if (this is LayoutView && OptionsView.StretchCardToViewWidth && g.Columns.Count > 0) g.Columns[g.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			g.AutoGenerateColumns = g.Columns.Count == 0;
			var source = GridControl.DataSource;
			if (source is XPServerCollectionSource server) source = server.GetList(activeFilter);
			boundList = source == null ? null : ListBindingHelper.GetList(source) as IList;
			g.DataSource = Sorted(source);
			lastFocused = InvalidRowHandle;
			OnFocusChanged();
		}

		// The rows of the source, ordered by the grouped and sorted columns.
		object Sorted(object source)
		{
			var sorts = Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).Select(c => new GridColumnSortInfo(c, c.SortOrder == ColumnSortOrder.Descending ? c.SortOrder : ColumnSortOrder.Ascending))
				.Concat(SortInfo).Concat(Columns.Where(c => c.SortOrder != ColumnSortOrder.None).Select(c => new GridColumnSortInfo(c, c.SortOrder)))
				.GroupBy(s => s.Column).Select(g => g.First()).ToList();
			var list = source == null ? null : ListBindingHelper.GetList(source) as IList;
			if (sorts.Count == 0 || list == null || list.Count == 0) return source;
			var props = ListBindingHelper.GetListItemProperties(list);
			IOrderedEnumerable<object> rows = null;
			foreach (var s in sorts)
			{
				var p = props[s.Column.FieldName];
				if (p == null) continue;
				Func<object, object> key = r => p.GetValue(r);
				bool desc = s.SortOrder == ColumnSortOrder.Descending;
				rows = rows == null ? (desc ? list.Cast<object>().OrderByDescending(key, Comparer<object>.Default) : list.Cast<object>().OrderBy(key, Comparer<object>.Default))
					: (desc ? rows.ThenByDescending(key, Comparer<object>.Default) : rows.ThenBy(key, Comparer<object>.Default));
			}
			return rows == null ? source : new RowList(rows, props);
		}

		class RowList : ArrayList, ITypedList
		{
			readonly PropertyDescriptorCollection props;
			public RowList(IEnumerable<object> rows, PropertyDescriptorCollection props) : base(rows.ToList()) { this.props = props; }
			public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) => props;
			public string GetListName(PropertyDescriptor[] listAccessors) => "";
		}

		void OnHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			var c = Grid?.Columns[e.ColumnIndex].Tag as GridColumn;
			if (c == null || c.OptionsColumn.AllowSort == DefaultBoolean.False) return;
			var order = c.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
			foreach (var o in Columns) o.SortOrder = ColumnSortOrder.None;
			SortInfo.Clear();
			c.SortOrder = order;
			Bind();
		}

		void OnFocusChanged()
		{
			int now = FocusedRowHandle;
			if (now == lastFocused) return;
			lastFocused = now;
			FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(now));
		}

		void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			var c = Grid?.Columns[e.ColumnIndex].Tag as GridColumn;
			if (c == null || e.RowIndex < 0) return;
			string text = c.ColumnEdit != null ? c.ColumnEdit.GetDisplayText(e.Value) : c.DisplayFormat.GetDisplayText(e.Value);
			if (CustomColumnDisplayText != null)
			{
				var a = new CustomColumnDisplayTextEventArgs { Column = c, RowHandle = e.RowIndex, Value = e.Value, DisplayText = text };
				CustomColumnDisplayText(this, a);
				text = a.DisplayText;
			}
			e.Value = text;
			e.FormattingApplied = true;
		}

		internal virtual void OnRightClick(Point p) { }

		public override void SaveLayoutToRegistry(string path)
		{
			using (var key = LayoutKey(path, true))
				foreach (var c in Columns.Where(c => !string.IsNullOrEmpty(c.Name)))
					key.SetValue(c.Name, string.Join(",", c.VisibleIndex, c.Width, (int)c.SortOrder, c.GroupIndex));
		}

		public override void RestoreLayoutFromRegistry(string path)
		{
			using (var key = LayoutKey(path, false))
			{
				if (key == null) return;
				foreach (var c in Columns.Where(c => !string.IsNullOrEmpty(c.Name)))
				{
					var v = (key.GetValue(c.Name) as string)?.Split(',');
					if (v == null || v.Length != 4) continue;
					c.VisibleIndex = int.Parse(v[0]); c.Width = int.Parse(v[1]); c.SortOrder = (ColumnSortOrder)int.Parse(v[2]); c.GroupIndex = int.Parse(v[3]);
				}
			}
			Bind();
		}

		static Microsoft.Win32.RegistryKey LayoutKey(string path, bool write)
		{
			const string hkcu = "HKEY_CURRENT_USER\\";
			if (path.StartsWith(hkcu, StringComparison.OrdinalIgnoreCase)) path = path.Substring(hkcu.Length);
			return write ? Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path) : Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path);
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
	public enum DetailExpandButtonMode { Default, AlwaysEnabled, CheckAllDetails, CheckDefaultDetail }

	public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);

	public class GridMenuEventArgs : EventArgs
	{
		public GridMenuEventArgs(GridViewMenu menu, GridHitInfo hitInfo) { Menu = menu; HitInfo = hitInfo; }
		public GridViewMenu Menu { get; set; }
		public GridHitInfo HitInfo { get; }
	}

	public class GridView : ColumnView
	{
		public DrawFocusRectStyle FocusRectStyle { get; set; }
		public int GroupCount { get => Columns.Count(c => c.GroupIndex >= 0); set { } }
		public int GetRowLevel(int rowHandle) => 0;
		public int GetParentRowHandle(int rowHandle) => InvalidRowHandle;
		public bool GetRowExpanded(int rowHandle) => false;
		public int GetVisibleRowHandle(int rowVisibleIndex) => rowVisibleIndex;
		public void ClearGrouping() { foreach (var c in Columns) c.GroupIndex = -1; Bind(); }
		public event GridMenuEventHandler ShowGridMenu;

		public GridHitInfo CalcHitInfo(Point p)
		{
			var g = GridControl?.Grid;
			var hit = g?.HitTest(p.X, p.Y);
			return new GridHitInfo
			{
				RowHandle = hit != null && hit.RowIndex >= 0 ? hit.RowIndex : InvalidRowHandle,
				Column = hit != null && hit.ColumnIndex >= 0 ? g.Columns[hit.ColumnIndex].Tag as GridColumn : null
			};
		}

		internal override void OnRightClick(Point p)
		{
			var hit = CalcHitInfo(p);
			if (hit.InRow && !GetSelectedRows().Contains(hit.RowHandle)) FocusedRowHandle = hit.RowHandle;
			var menu = new GridViewMenu();
			var args = new GridMenuEventArgs(menu, hit);
			ShowGridMenu?.Invoke(this, args);
			if (args.Menu == null || args.Menu.Items.Count == 0) return;
			var strip = new ContextMenuStrip();
			foreach (var item in args.Menu.Items)
			{
				var i = item;
				strip.Items.Add(new ToolStripMenuItem(i.Caption, i.Image, (s, e) => i.PerformClick()) { Enabled = i.Enabled });
			}
			strip.Show(GridControl.Grid, p);
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
	public class GridHitInfo
	{
		public int RowHandle { get; internal set; }
		public GridColumn Column { get; internal set; }
		public bool InRow => RowHandle >= 0;
	}
}

namespace DevExpress.XtraGrid.Views.Layout
{
	public enum LayoutViewMode { SingleRecord, Row, Column, MultiRow, MultiColumn, Carousel }

	public class LayoutViewField : DevExpress.XtraLayout.LayoutControlItem
	{
		public int EditorPreferredWidth { get; set; }
		public ContentAlignment ImageAlignment { get; set; }
	}

	public class LayoutViewCard : DevExpress.XtraLayout.LayoutControlGroup
	{
		public GroupElementLocation ExpandButtonLocation { get; set; }
	}

	// Shows its rows as rows of the grid, one line per card; a card stretched to the view's width fills it with its last column.
	public class LayoutView : ColumnView
	{
		public Size CardMinSize { get; set; }
		public LayoutViewCard TemplateCard { get; set; }
	}
}

namespace DevExpress.XtraGrid.Views.Card
{
	public class CardView : ColumnView
	{
	}
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
	public class GridBand : Component
	{
	}

	public class BandedGridView : GridView
	{
	}
}

namespace DevExpress.XtraGrid.Localization
{
	public class GridLocalizer
	{
		public static GridLocalizer Active { get; set; } = new GridLocalizer();
	}
}
