using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.DevExpressUtil
{
	public delegate void DelegateObject(object state);
	public delegate XPServerCollectionSource DelegateGatherCollection(object state);
	public delegate void Delegate1XpCollection(XPCollection collection);
	public delegate int DelegateImageIndex(string resourceName, string fallbackValue);

	/// <summary>
	/// Grid, editor and layout chores of the views: filling a grid from the database off the UI thread,
	/// its messages while it fills, and loading their texts for the current language.
	/// </summary>
	public static class DxHelper
	{
		/// <summary>
		/// Gathers the grid's data source off the UI thread and reads its rows there; then binds it and calls
		/// populated, or failed when gathering or reading threw.
		/// </summary>
		public static void PopulateGridAsync(GridControl grid, DelegateGatherCollection gather, DelegateObject populated, DelegateObject failed, object state)
		{
			SetGridRetrievingSync(grid, true);
			ThreadPool.QueueUserWorkItem(s =>
			{
				XPServerCollectionSource source = null;
				Exception error = null;
				try
				{
					source = gather(state);
					source.GetList();
				}
				catch (Exception e)
				{
					error = e;
				}
				RunOnGrid(grid, () =>
				{
					SetGridRetrievingInvoked(grid, false);
					if (error == null)
					{
						grid.DataSource = source;
						populated?.Invoke(state);
					}
					else
					{
						System.Diagnostics.Trace.TraceError(error.Message);
						failed?.Invoke(state);
					}
				});
			});
		}

		public static void RefreshGrid(GridControl grid, bool backgroundRefresh)
		{
			RefreshGrid(grid, backgroundRefresh, null);
		}

		/// <summary>
		/// Reads the rows of the grid's data source again (off the UI thread for a background refresh), shows
		/// them and calls refreshed.
		/// </summary>
		public static void RefreshGrid(GridControl grid, bool backgroundRefresh, DelegateUpdate refreshed)
		{
			XPServerCollectionSource source = grid.DataSource as XPServerCollectionSource;
			if (source == null || !backgroundRefresh)
			{
				DxDataHelper.ReloadCollection(grid.DataSource);
				grid.MainView?.RefreshData();
				refreshed?.Invoke();
				return;
			}
			ThreadPool.QueueUserWorkItem(s =>
			{
				try
				{
					source.Reload();
					source.GetList();
				}
				catch (Exception e)
				{
					System.Diagnostics.Trace.TraceError(e.Message);
				}
				RunOnGrid(grid, () =>
				{
					grid.MainView?.RefreshData();
					refreshed?.Invoke();
				});
			});
		}

		public static void ClearGridSync(GridControl grid)
		{
			RunOnGrid(grid, () =>
			{
				grid.DataSource = null;
				SetGridRetrievingInvoked(grid, false);
			});
		}

		public static void SetGridRetrievingSync(GridControl grid, bool retrieving)
		{
			RunOnGrid(grid, () => SetGridRetrievingInvoked(grid, retrieving));
		}

		/// <summary>
		/// Shows (or takes away) the retrieving message of the grid's views; on the UI thread.
		/// </summary>
		public static void SetGridRetrievingInvoked(GridControl grid, bool retrieving)
		{
			foreach (SGridView view in grid.ViewCollection.Concat(new[] { grid.MainView }).OfType<SGridView>().Distinct())
				view.ShowRetrievingMessage = retrieving;
		}

		public static bool IsGridEmpty(GridControl grid)
		{
			ColumnView view = grid.MainView as ColumnView;
			return view == null || !view.IsValidRowHandle(0);
		}

		/// <summary>
		/// Replaces the items of a combo with the texts and keeps the selected position; returns it.
		/// </summary>
		public static int ApplyItemsToCombobox(ComboBoxEdit combo, params string[] items)
		{
			int index = combo.SelectedIndex;
			combo.Properties.Items.Clear();
			combo.Properties.Items.AddRange(items);
			if (index < items.Length)
				combo.SelectedIndex = index;
			return index;
		}

		/// <summary>
		/// Replaces the items of a toolbar combo with the texts; returns their count.
		/// </summary>
		public static int ApplyItemsToCombobox(RepositoryItemComboBox combo, params string[] items)
		{
			combo.Items.Clear();
			combo.Items.AddRange(items);
			return items.Length;
		}

		/// <summary>
		/// Widens each toolbar editor to its longest item plus the padding, in the font of the control.
		/// </summary>
		public static void ResizeToContents(IntPtr handle, int padding, params BarEditItem[] items)
		{
			Control control = Control.FromHandle(handle);
			Font font = control == null ? Control.DefaultFont : control.Font;
			foreach (BarEditItem item in items)
			{
				RepositoryItemComboBox combo = item.Edit as RepositoryItemComboBox;
				if (combo == null || combo.Items.Count == 0)
					continue;
				item.Width = combo.Items.Max(i => TextRenderer.MeasureText(Convert.ToString(i), font).Width) + padding;
			}
		}

		public static void SetSupertipText(SuperToolTip tip, string title, string text)
		{
			if (tip == null)
				return;
			while (tip.Items.Count < 2)
				tip.Items.Add(tip.Items.Count == 0 ? new ToolTipTitleItem() : new ToolTipItem());
			tip.Items[0].Text = title;
			tip.Items[1].Text = text;
		}

		/// <summary>
		/// The value (as text) of the look-up row whose display text is the one given; "" when none is.
		/// </summary>
		public static string FindIdByNonPersistentDisplayText(RepositoryItemGridLookUpEdit lookup, string displayText)
		{
			IList rows = DxDataHelper.GetList(lookup.DataSource);
			if (rows == null)
				return "";
			PropertyDescriptorCollection properties = ListBindingHelper.GetListItemProperties(rows);
			foreach (object row in rows)
			{
				if (string.Equals(Convert.ToString(properties[lookup.DisplayMember]?.GetValue(row)), displayText, StringComparison.CurrentCultureIgnoreCase))
					return Convert.ToString(properties[lookup.ValueMember]?.GetValue(row));
			}
			return "";
		}

		/// <summary>
		/// Loads the captions of the grid's columns from the resources of the type.
		/// </summary>
		public static void LocalizeGrid(GridControl grid, Type type)
		{
			ComponentResourceManager resources = new ComponentResourceManager(type);
			foreach (ColumnView view in grid.ViewCollection.Concat(new[] { grid.MainView }).OfType<ColumnView>().Distinct())
				foreach (GridColumn column in view.Columns.Where(c => !string.IsNullOrEmpty(c.Name)))
					resources.ApplyResources(column, column.Name);
			grid.MainView?.RefreshData();
		}

		public static void LocalizeLayout(LayoutControl layout, Type type)
		{
			if (layout.Root == null)
				return;
			ComponentResourceManager resources = new ComponentResourceManager(type);
			LocalizeItem(layout.Root, resources);
			layout.Invalidate();
		}

		private static void LocalizeItem(BaseLayoutItem item, ComponentResourceManager resources)
		{
			if (!string.IsNullOrEmpty(item.Name))
				resources.ApplyResources(item, item.Name);
			if (item is LayoutControlGroup group)
				foreach (BaseLayoutItem child in group.Items)
					LocalizeItem(child, resources);
		}

		public static void LocalizeTabs(XtraTabControl tabs, Type type)
		{
			ComponentResourceManager resources = new ComponentResourceManager(type);
			foreach (TabPage page in tabs.TabPages)
			{
				if (!string.IsNullOrEmpty(page.Name))
					resources.ApplyResources(page, page.Name);
			}
		}

		private static void RunOnGrid(GridControl grid, MethodInvoker action)
		{
			if (grid.IsDisposed)
				return;
			if (grid.InvokeRequired)
				grid.Invoke(action);
			else
				action();
		}
	}

	/// <summary>
	/// The rows behind the grids' data sources, and their filters.
	/// </summary>
	public static class DxDataHelper
	{
		/// <summary>
		/// Filters the view by the criteria text; an empty text shows all rows.
		/// </summary>
		public static void ApplyCriteriaToGridView(ColumnView view, string criteria)
		{
			view.ActiveFilterString = criteria ?? "";
		}

		public static IList GetList(object source)
		{
			return source == null ? null : ListBindingHelper.GetList(source) as IList;
		}

		public static IListServer GetServerList(object source)
		{
			return GetList(source) as IListServer;
		}

		/// <summary>
		/// Makes the source read its rows again.
		/// </summary>
		public static void ReloadCollection(object source)
		{
			if (source is XPServerCollectionSource server)
				server.Reload();
			else if (source is XPCollection collection)
				collection.Load();
		}
	}
}
