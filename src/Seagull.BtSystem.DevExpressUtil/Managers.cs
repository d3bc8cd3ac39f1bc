using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Win32;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.DevExpressUtil
{
	public delegate string DelegateGridColumnRowTooltip(GridColumnState state, int rowHandle);

	/// <summary>
	/// A table row that shows a string resource: its name in the string table and the text the database
	/// holds when the table has none.
	/// </summary>
	public interface IResourceString
	{
		string ResourceName { get; }
		string FallbackText { get; }
	}

	/// <summary>
	/// What the views keep about one of their columns: the tooltip of its cells and whether the user's
	/// custom filter and the column chooser offer it.
	/// </summary>
	public class GridColumnState
	{
		private static readonly ConditionalWeakTable<GridColumn, GridColumnState> s_states = new ConditionalWeakTable<GridColumn, GridColumnState>();

		public GridColumnState(GridColumn column)
		{
			Column = column;
			s_states.Remove(column);
			s_states.Add(column, this);
		}

		public GridColumn Column { get; }

		public ColumnView View
		{
			get { return Column.View; }
		}

		public bool ExcludeFromCustomFiltering { get; set; }

		public bool ExcludeFromCustomization
		{
			get { return !Column.OptionsColumn.ShowInCustomizationForm; }
			set { Column.OptionsColumn.ShowInCustomizationForm = !value; }
		}

		/// <summary>
		/// Asked for the tooltip of the column's cell in a row.
		/// </summary>
		public event DelegateGridColumnRowTooltip QueryRowTooltip;

		internal static GridColumnState Of(GridColumn column)
		{
			GridColumnState state;
			return column != null && s_states.TryGetValue(column, out state) ? state : null;
		}

		internal string GetRowTooltip(int rowHandle)
		{
			return QueryRowTooltip == null ? null : QueryRowTooltip(this, rowHandle);
		}
	}

	/// <summary>
	/// Fills image combo editors with the rows of small tables of named values (states, severities ...),
	/// each shown by its string in the current language, and refreshes the views that show them.
	/// </summary>
	public class ImageComboPreQuery
	{
		private readonly ISessionProvider m_provider;
		private readonly Dictionary<Type, List<ItemCollection<ImageComboBoxItem>>> m_items = new Dictionary<Type, List<ItemCollection<ImageComboBoxItem>>>();
		private readonly Dictionary<Type, DelegateImageIndex> m_images = new Dictionary<Type, DelegateImageIndex>();
		private readonly List<ColumnView> m_views = new List<ColumnView>();

		public ImageComboPreQuery(ISessionProvider provider)
		{
			m_provider = provider;
		}

		public void RegisterType(Type type, ItemCollection<ImageComboBoxItem> items)
		{
			if (!m_items.ContainsKey(type))
				m_items[type] = new List<ItemCollection<ImageComboBoxItem>>();
			m_items[type].Add(items);
		}

		public void RegisterDelegate(Type type, DelegateImageIndex imageIndex)
		{
			m_images[type] = imageIndex;
		}

		public void RegisterView(ColumnView view, params GridColumn[] columns)
		{
			if (!m_views.Contains(view))
				m_views.Add(view);
		}

		public void PopulateAsync(Session session)
		{
			ThreadPool.QueueUserWorkItem(s =>
			{
				try
				{
					PopulateSync(session);
				}
				catch (Exception e)
				{
					System.Diagnostics.Trace.TraceError(e.Message);
				}
			});
		}

		public void PopulateSync(Session session)
		{
			foreach (KeyValuePair<Type, List<ItemCollection<ImageComboBoxItem>>> type in m_items)
			{
				XPCollection rows = new XPCollection(session, type.Key);
				rows.Load();
				XPMemberInfo key = session.Dictionary.GetClassInfo(type.Key).KeyMember;
				DelegateImageIndex imageIndex;
				m_images.TryGetValue(type.Key, out imageIndex);
				List<ImageComboBoxItem> items = new List<ImageComboBoxItem>();
				foreach (object row in rows)
				{
					IResourceString text = row as IResourceString;
					string resourceName = text == null ? null : text.ResourceName;
					string fallback = text == null ? Convert.ToString(row) : text.FallbackText;
					string description = string.IsNullOrEmpty(resourceName) ? null : BtStrings.ResourceManager.GetString(resourceName, BtStrings.Culture);
					items.Add(new ImageComboBoxItem(description ?? fallback, key.GetValue(row), imageIndex == null ? -1 : imageIndex(resourceName, fallback)));
				}
				foreach (ItemCollection<ImageComboBoxItem> collection in type.Value)
				{
					lock (collection)
					{
						collection.Clear();
						collection.AddRange(items);
					}
				}
			}
			foreach (ColumnView view in m_views)
			{
				GridControl grid = view.GridControl;
				if (grid != null && grid.IsHandleCreated)
					grid.BeginInvoke(new MethodInvoker(view.RefreshData));
			}
		}

		/// <summary>
		/// The value of the type's row shown with the description; int.MinValue (no row) when none is.
		/// </summary>
		public object FindAssociatedValue(Type type, string description)
		{
			List<ItemCollection<ImageComboBoxItem>> collections;
			if (m_items.TryGetValue(type, out collections))
			{
				foreach (ItemCollection<ImageComboBoxItem> items in collections)
					lock (items)
						foreach (ImageComboBoxItem item in items)
							if (item.Description == description)
								return item.Value;
			}
			return int.MinValue;
		}
	}

	/// <summary>
	/// Gives the look-up editors of a view the rows of their tables, and takes them away on disconnect.
	/// </summary>
	public class LookupDatasourceManager
	{
		private readonly Control m_owner;
		private readonly ISessionProvider m_provider;
		private readonly List<KeyValuePair<RepositoryItemGridLookUpEdit, Type>> m_lookups = new List<KeyValuePair<RepositoryItemGridLookUpEdit, Type>>();

		public LookupDatasourceManager(Control owner, ISessionProvider provider)
		{
			m_owner = owner;
			m_provider = provider;
		}

		public void RegisterLookup(RepositoryItemGridLookUpEdit lookup, Type type)
		{
			m_lookups.Add(new KeyValuePair<RepositoryItemGridLookUpEdit, Type>(lookup, type));
		}

		/// <summary>
		/// Reads each table once (on the calling thread) and gives its rows to the editors that show it.
		/// </summary>
		public void SetDatasources()
		{
			Session session = m_provider.GetSession(true);
			Dictionary<Type, XPCollection> tables = new Dictionary<Type, XPCollection>();
			foreach (Type type in m_lookups.Select(l => l.Value).Distinct())
			{
				XPCollection rows = new XPCollection(session, type);
				rows.Load();
				tables[type] = rows;
			}
			OnOwner(() =>
			{
				foreach (KeyValuePair<RepositoryItemGridLookUpEdit, Type> lookup in m_lookups)
					lookup.Key.DataSource = tables[lookup.Value];
				FlushCaches();
			});
		}

		public void ClearDatasources()
		{
			OnOwner(() =>
			{
				foreach (KeyValuePair<RepositoryItemGridLookUpEdit, Type> lookup in m_lookups)
					lookup.Key.DataSource = null;
				FlushCaches();
			});
		}

		public void FlushCaches()
		{
			foreach (SRepositoryItemLookup lookup in m_lookups.Select(l => l.Key).OfType<SRepositoryItemLookup>())
				lookup.FlushValuesCache();
		}

		private void OnOwner(MethodInvoker action)
		{
			if (m_owner.InvokeRequired)
				m_owner.Invoke(action);
			else
				action();
		}
	}

	/// <summary>
	/// Registers the detail views of a master view, one per relation (named after the type of its rows),
	/// in the master grid's level tree.
	/// </summary>
	public class ChildGridManager
	{
		private readonly GridView m_master;

		public ChildGridManager(GridView master, int relationCount, ISessionProvider provider)
		{
			m_master = master;
		}

		public void AddChildView(int relation, GridView child, Type type)
		{
			GridControl grid = m_master.GridControl;
			if (grid != null)
				grid.LevelTree.Nodes.Add(new GridLevelNode { RelationName = type.Name, LevelTemplate = child });
		}
	}

	public class ButtonCountEventArgs : EventArgs
	{
		public ButtonCountEventArgs(BarButtonItem button, int count)
		{
			Button = button;
			Count = count;
		}

		public BarButtonItem Button { get; }
		public int Count { get; }
	}

	/// <summary>
	/// Toggle buttons that each add a condition to a view's filter (any pressed one matches), and the
	/// count of rows each would show.
	/// </summary>
	public class BarButtonFilterManager
	{
		private readonly string m_noneFilter;
		private readonly List<BarButtonItem> m_buttons = new List<BarButtonItem>();
		private readonly Dictionary<BarButtonItem, string> m_filters = new Dictionary<BarButtonItem, string>();
		private readonly List<Tuple<BarButtonItem, Type, EventHandler<ButtonCountEventArgs>>> m_counts = new List<Tuple<BarButtonItem, Type, EventHandler<ButtonCountEventArgs>>>();

		/// <param name="noneFilter">The filter while no button is pressed.</param>
		public BarButtonFilterManager(string noneFilter)
		{
			m_noneFilter = noneFilter;
		}

		public event EventHandler ButtonDownChanged;

		public void RegisterButton(BarButtonItem button)
		{
			button.ButtonStyle = BarButtonStyle.Check;
			m_buttons.Add(button);
			button.ItemClick += (s, e) => ButtonDownChanged?.Invoke(this, EventArgs.Empty);
		}

		public void RegisterButtonCountEvent(BarButtonItem button, Type type, EventHandler<ButtonCountEventArgs> handler)
		{
			m_counts.Add(Tuple.Create(button, type, handler));
		}

		public void SetFilterString(BarButtonItem button, string filter)
		{
			m_filters[button] = filter;
		}

		public void SetButtonsVisible(bool visible)
		{
			foreach (BarButtonItem button in m_buttons)
				button.Visibility = visible ? BarItemVisibility.Always : BarItemVisibility.Never;
		}

		/// <summary>
		/// The conditions of the pressed buttons, any of which matches.
		/// </summary>
		public string FilterString
		{
			get
			{
				List<string> filters = m_buttons.Where(b => b.Down && m_filters.ContainsKey(b)).Select(b => "(" + m_filters[b] + ")").ToList();
				if (filters.Count == 0)
					return m_noneFilter;
				return filters.Count == 1 ? filters[0] : "(" + string.Join(" Or ", filters) + ")";
			}
		}

		/// <summary>
		/// Counts, for each button, the rows of its type that the filter and its own condition match.
		/// </summary>
		public void UpdateCounts(Session session, string filter)
		{
			foreach (Tuple<BarButtonItem, Type, EventHandler<ButtonCountEventArgs>> count in m_counts)
			{
				string own;
				m_filters.TryGetValue(count.Item1, out own);
				string criteria = string.Join(" And ", new[] { filter, own }.Where(f => !string.IsNullOrEmpty(f)).Select(f => "(" + f + ")"));
				XPCollection rows = new XPCollection(session, count.Item2, CriteriaOperator.Parse(criteria));
				rows.Load();
				count.Item3(this, new ButtonCountEventArgs(count.Item1, rows.Count));
			}
		}

		/// <summary>
		/// The filter the counts start from: the view's filter as the caller builds it.
		/// </summary>
		public static string CreateCumulativeFilterString(string filter, ColumnView view)
		{
			return filter ?? "";
		}

		public void LoadState(RegistryKey key)
		{
			foreach (BarButtonItem button in m_buttons)
			{
				object down = key.GetValue(button.Name + "Down");
				if (down is string text)
					button.Down = bool.Parse(text);
			}
		}

		public void SaveState(RegistryKey key)
		{
			foreach (BarButtonItem button in m_buttons)
				key.SetValue(button.Name + "Down", button.Down.ToString());
		}
	}
}
