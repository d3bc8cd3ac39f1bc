/*
 * Shows logged messages in a server-mode grid, with a collapsible filter panel above it and a
 * toolbar holding the view title and a time span picker. The constructor builds the controls,
 * connects the filter manager, the severity image combo and the lookup columns to the shared
 * XpoDbConnection, and restores saved settings from the current user's registry. PopulateGrid
 * loads the LogMessage server collection asynchronously the first time and refreshes it after
 * that, handing ApplyFilter to DxHelper in both cases. ApplyFilter sets grouping and toolbar
 * visibility from the plugin's current filter type, then UpdateFilterString sends the criteria to
 * the view. SaveState writes the same values that LoadState reads.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout;
using Microsoft.Win32;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer.Messages
{
    /// <summary>
    /// The messages the applications logged: all, grouped by application or by computer, or filtered
    /// by the custom filter panel; the toolbar holds the view's title and time span.
    /// </summary>
    internal class Main : XtraUserControl
    {
        /// <summary>
        /// The grid layout is stored one level deeper, in a subkey named after the view
        /// (RegistryPath + "\\m_messagesView").
        /// </summary>
        private static readonly string RegistryPath = ViewerPlugin.RegistryPath + "\\Main";
        /// <summary>
        /// Passed to the filter manager as its custom view index. m_view is given four items, so 3
        /// is the last one.
        /// </summary>
        private const int CustomViewIndex = 3;

        private readonly ViewerPlugin m_plugin;
        private IContainer components;
        private SGridControl m_grid;
        private SGridView m_messagesView;
        private GridColumn m_timeColumn, m_timeUtcColumn, m_severityColumn, m_categoryColumn, m_computerColumn, m_applicationColumn, m_messageColumn;
        private RepositoryItemImageComboBox m_severityCombo;
        private SRepositoryItemLookup m_categoryLookup, m_computerLookup, m_applicationLookup;
        private DevExpress.Utils.ImageCollection m_severityIcons;
        private LayoutControl m_topLayout;
        private LayoutControlGroup layoutControlGroup1, m_filterLayoutGroup;
        private LayoutControlItem m_viewLayout, m_timeSpanLayout, m_dateFromLayout, m_dateToLayout, m_timeFromLayout, m_timeToLayout, m_filterLayout, m_applyLayout;
        private ComboBoxEdit m_view, m_timeSpan;
        private SDateEdit m_dateFrom, m_dateTo;
        private TimeEdit m_timeFrom, m_timeTo;
        private SFilterControl m_filter;
        private SimpleButton m_apply;
        private BarManager m_barManager;
        private Bar m_toolBar;
        private BarStaticItem m_titleItem, m_timeSpanLabel;
        private BarEditItem m_timeSpanItem;
        private RepositoryItemComboBox m_timeSpanItemEdit;
        private BarDockControl barDockControlTop;

        private CustomFilterManager m_filterManager;
        private LookupDatasourceManager m_lookupManager;
        private ImageComboPreQuery m_imageComboManager;

        internal Main(ViewerPlugin plugin)
        {
            m_plugin = plugin;
            InitializeComponent();
            Dock = DockStyle.Fill;
            // The order of these images is their index: DetermineSeverityIndex returns 0, 1 and 2
            // for Error, Warning and Information.
            m_severityIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.error);
            m_severityIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.Warning);
            m_severityIcons.AddImage(Seagull.DataViewer.Properties.Resources.Information);

            // The initial value is set before the handler is attached, so it does not call
            // UpdateTimeSpan. The value restored later in LoadState is set after the handler is
            // attached, so it does call it.
            m_timeSpanItem.EditValue = m_timeSpanItemEdit.Items[0];
            m_timeSpanItem.EditValueChanged += (s, e) => ViewerPluginHelper.UpdateTimeSpan(m_plugin, m_timeSpanItemEdit, m_timeSpanItem);
            // "UTC" is the field of m_timeUtcColumn, the column that time filters are built
            // against.
            m_filterManager = new CustomFilterManager(m_topLayout, m_filterLayoutGroup, m_dateFromLayout, m_dateToLayout,
                m_timeFromLayout, m_timeToLayout, m_viewLayout, m_timeSpanLayout, m_filterLayout, "UTC");
            m_filterManager.CustomViewIndex = CustomViewIndex;
            // Panel heights for each filter state. 86 matches the height m_topLayout is given in
            // InitializeComponent.
            m_filterManager.HeightGroupHidden = 1;
            m_filterManager.HeightCustomFilter = 195;
            m_filterManager.HeightTimeSpanCustom = 137;
            m_filterManager.HeightTimeSpanNoCustom = 86;
            // Two triggers rebuild the grid criteria: a change from the filter manager and the
            // Apply button.
            m_filterManager.FilterUpdateNeeded += (s, e) => UpdateFilterString();
            m_apply.Click += (s, e) => UpdateFilterString();

            m_imageComboManager = new ImageComboPreQuery(XpoDbConnection.Instance);
            m_imageComboManager.RegisterType(typeof(MessageSeverity), m_severityCombo.Items);
            // Severity icons are chosen by DetermineSeverityIndex from each severity's fallback
            // text.
            m_imageComboManager.RegisterDelegate(typeof(MessageSeverity), DetermineSeverityIndex);
            m_imageComboManager.RegisterView(m_messagesView, m_severityColumn);
            m_lookupManager = new LookupDatasourceManager(this, XpoDbConnection.Instance);
            m_lookupManager.RegisterLookup(m_categoryLookup, typeof(MessageType));
            m_lookupManager.RegisterLookup(m_computerLookup, typeof(Server));
            m_lookupManager.RegisterLookup(m_applicationLookup, typeof(DataAccess.Application));
            m_messagesView.RegisterDateColumn(m_timeColumn);
            m_messagesView.RegisterDateColumn(m_timeUtcColumn);
            m_messagesView.ShowGridMenu += SGridView.AddCopyToGridViewMenu;
            m_messagesView.EmptyMessage = BtStrings.IDS_NO_DATA;
            XpoDbConnection.Instance.SessionChanged += OnSessionChanged;

            // Saved settings are restored before Update, so the panel layout follows the restored
            // view and date range.
            LoadState();
            m_filterManager.Update();
            m_titleItem.Caption = m_plugin.CurrentFilterName;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Main));
            this.m_grid = new SGridControl();
            this.m_messagesView = new SGridView();
            this.m_timeColumn = new GridColumn();
            this.m_timeUtcColumn = new GridColumn();
            this.m_severityColumn = new GridColumn();
            this.m_categoryColumn = new GridColumn();
            this.m_computerColumn = new GridColumn();
            this.m_applicationColumn = new GridColumn();
            this.m_messageColumn = new GridColumn();
            this.m_severityCombo = new RepositoryItemImageComboBox();
            this.m_categoryLookup = new SRepositoryItemLookup();
            this.m_computerLookup = new SRepositoryItemLookup();
            this.m_applicationLookup = new SRepositoryItemLookup();
            this.m_severityIcons = new DevExpress.Utils.ImageCollection(this.components);
            this.m_topLayout = new LayoutControl();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.m_filterLayoutGroup = new LayoutControlGroup();
            this.m_viewLayout = new LayoutControlItem();
            this.m_timeSpanLayout = new LayoutControlItem();
            this.m_dateFromLayout = new LayoutControlItem();
            this.m_dateToLayout = new LayoutControlItem();
            this.m_timeFromLayout = new LayoutControlItem();
            this.m_timeToLayout = new LayoutControlItem();
            this.m_filterLayout = new LayoutControlItem();
            this.m_applyLayout = new LayoutControlItem();
            this.m_view = new ComboBoxEdit();
            this.m_timeSpan = new ComboBoxEdit();
            this.m_dateFrom = new SDateEdit();
            this.m_dateTo = new SDateEdit();
            this.m_timeFrom = new TimeEdit();
            this.m_timeTo = new TimeEdit();
            this.m_filter = new SFilterControl();
            this.m_apply = new SimpleButton();
            this.m_barManager = new BarManager(this.components);
            this.m_toolBar = new Bar();
            this.m_titleItem = new BarStaticItem();
            this.m_timeSpanLabel = new BarStaticItem();
            this.m_timeSpanItem = new BarEditItem();
            this.m_timeSpanItemEdit = new RepositoryItemComboBox();
            this.barDockControlTop = new BarDockControl();
            ((ISupportInitialize)(this.m_barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // m_grid
            // 
            this.m_grid.Dock = DockStyle.Fill;
            this.m_grid.MainView = this.m_messagesView;
            this.m_grid.Name = "m_grid";
            this.m_grid.RepositoryItems.AddRange(new RepositoryItem[] { this.m_severityCombo, this.m_categoryLookup, this.m_computerLookup, this.m_applicationLookup });
            this.m_grid.ServerMode = true;
            this.m_grid.UseEmbeddedNavigator = true;
            this.m_grid.ViewCollection.AddRange(new BaseView[] { this.m_messagesView });
            this.m_messagesView.Columns.AddRange(new GridColumn[] { this.m_timeColumn, this.m_severityColumn, this.m_categoryColumn,
                this.m_computerColumn, this.m_applicationColumn, this.m_messageColumn, this.m_timeUtcColumn });
            this.m_messagesView.GridControl = this.m_grid;
            this.m_messagesView.Name = "m_messagesView";
            this.m_messagesView.OptionsSelection.MultiSelect = true;
            this.m_messagesView.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(this.m_timeColumn, DevExpress.Data.ColumnSortOrder.Descending) });
            Column(resources, this.m_timeColumn, "m_timeColumn", "EventDateTime", null);
            Column(resources, this.m_severityColumn, "m_severityColumn", "SeverityStringID", this.m_severityCombo);
            Column(resources, this.m_categoryColumn, "m_categoryColumn", "CategoryStringID", this.m_categoryLookup);
            Column(resources, this.m_computerColumn, "m_computerColumn", "ServerID", this.m_computerLookup);
            Column(resources, this.m_applicationColumn, "m_applicationColumn", "ApplicationID", this.m_applicationLookup);
            Column(resources, this.m_messageColumn, "m_messageColumn", "Text", null);
            Column(resources, this.m_timeUtcColumn, "m_timeUtcColumn", "UTC", null);
            this.m_severityCombo.SmallImages = this.m_severityIcons;
            Lookup(this.m_categoryLookup, "m_categoryLookup", "Description", "Value");
            Lookup(this.m_computerLookup, "m_computerLookup", "Description", "ServerID");
            Lookup(this.m_applicationLookup, "m_applicationLookup", "Name", "ApplicationID");
            // 
            // m_topLayout: view and time span (left), date and time range below, custom filter box, apply (right)
            // 
            this.m_topLayout.Dock = DockStyle.Top;
            this.m_topLayout.Name = "m_topLayout";
            this.m_topLayout.Size = new System.Drawing.Size(800, 86);
            this.m_topLayout.Controls.AddRange(new Control[] { this.m_view, this.m_timeSpan, this.m_dateFrom, this.m_dateTo, this.m_timeFrom, this.m_timeTo, this.m_filter, this.m_apply });
            this.m_topLayout.Root = this.layoutControlGroup1;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { this.m_filterLayoutGroup });
            this.layoutControlGroup1.Size = new System.Drawing.Size(800, 227);
            this.layoutControlGroup1.TextVisible = false;
            resources.ApplyResources(this.m_filterLayoutGroup, "m_filterLayoutGroup");
            this.m_filterLayoutGroup.ExpandButtonVisible = true;
            this.m_filterLayoutGroup.Items.AddRange(new BaseLayoutItem[] { this.m_viewLayout, this.m_timeSpanLayout, this.m_dateFromLayout,
                this.m_dateToLayout, this.m_timeFromLayout, this.m_timeToLayout, this.m_filterLayout, this.m_applyLayout });
            this.m_filterLayoutGroup.Size = new System.Drawing.Size(798, 225);
            Combo(resources, this.m_view, "m_view", 4);
            Combo(resources, this.m_timeSpan, "m_timeSpan", 5);
            resources.ApplyResources(this.m_apply, "m_apply");
            this.m_apply.Name = "m_apply";
            this.m_filter.Name = "m_filter";
            this.m_filter.SourceControl = this.m_grid;
            Item(resources, this.m_viewLayout, "m_viewLayout", this.m_view, 0, 0, 218, 31, 53);
            Item(resources, this.m_timeSpanLayout, "m_timeSpanLayout", this.m_timeSpan, 0, 31, 218, 24, 53);
            Item(resources, this.m_dateFromLayout, "m_dateFromLayout", this.m_dateFrom, 0, 55, 218, 24, 53);
            Item(resources, this.m_dateToLayout, "m_dateToLayout", this.m_dateTo, 0, 79, 218, 24, 53);
            Item(resources, this.m_timeFromLayout, "m_timeFromLayout", this.m_timeFrom, 218, 55, 178, 24, 0);
            Item(resources, this.m_timeToLayout, "m_timeToLayout", this.m_timeTo, 218, 79, 178, 24, 0);
            Item(resources, this.m_filterLayout, "m_filterLayout", this.m_filter, 0, 103, 792, 98, 0);
            Item(resources, this.m_applyLayout, "m_applyLayout", this.m_apply, 678, 0, 114, 33, 0);
            // 
            // m_barManager: the view's title, and its time span on the right
            // 
            this.m_barManager.Bars.AddRange(new Bar[] { this.m_toolBar });
            this.m_barManager.DockControls.Add(this.barDockControlTop);
            this.m_barManager.Form = this;
            this.m_barManager.Items.AddRange(new BarItem[] { this.m_titleItem, this.m_timeSpanLabel, this.m_timeSpanItem });
            this.m_barManager.RepositoryItems.AddRange(new RepositoryItem[] { this.m_timeSpanItemEdit });
            this.m_toolBar.BarName = "Tools";
            this.m_toolBar.DockStyle = BarDockStyle.Top;
            this.m_toolBar.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new LinkPersistInfo(this.m_titleItem), new LinkPersistInfo(this.m_timeSpanLabel),
                new LinkPersistInfo(BarLinkUserDefines.FixedWidth, this.m_timeSpanItem, "", false, true, true, 121) });
            this.m_toolBar.OptionsBar.UseWholeRow = true;
            this.m_titleItem.Name = "m_titleItem";
            this.m_timeSpanLabel.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.m_timeSpanLabel, "m_timeSpanLabel");
            this.m_timeSpanLabel.Name = "m_timeSpanLabel";
            this.m_timeSpanItem.Alignment = BarItemLinkAlignment.Right;
            this.m_timeSpanItem.Edit = this.m_timeSpanItemEdit;
            this.m_timeSpanItem.Name = "m_timeSpanItem";
            for (int i = 0; i < 4; i++)
                this.m_timeSpanItemEdit.Items.Add(resources.GetString("m_timeSpanItemEdit.Items" + (i == 0 ? "" : i.ToString())));
            this.m_timeSpanItemEdit.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.barDockControlTop.Dock = DockStyle.Top;
            // 
            // Main
            // 
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.m_topLayout);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "Main";
            ((ISupportInitialize)(this.m_barManager)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Resources are applied first so that the explicit field name, name, editor and read-only
        /// flag set below take precedence.
        /// </summary>
        private static void Column(ComponentResourceManager resources, GridColumn column, string name, string fieldName, RepositoryItem edit)
        {
            resources.ApplyResources(column, name);
            column.FieldName = fieldName;
            column.Name = name;
            column.ColumnEdit = edit;
            column.OptionsColumn.AllowEdit = false;
        }

        private static void Lookup(SRepositoryItemLookup lookup, string name, string displayMember, string valueMember)
        {
            lookup.Name = name;
            lookup.DisplayMember = displayMember;
            lookup.ValueMember = valueMember;
        }

        /// <summary>
        /// Item keys drop the suffix for the first entry. For example, name "m_view" with count 4
        /// reads "m_view.Properties.Items", "…Items1", "…Items2" and "…Items3". Typing is disabled
        /// and the first item is selected.
        /// </summary>
        private static void Combo(ComponentResourceManager resources, ComboBoxEdit combo, string name, int count)
        {
            combo.Name = name;
            for (int i = 0; i < count; i++)
                combo.Properties.Items.Add(resources.GetString(name + ".Properties.Items" + (i == 0 ? "" : i.ToString())));
            combo.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            combo.SelectedIndex = 0;
        }

        /// <summary>
        /// A textWidth of 0 hides the caption, as for the time, filter and apply items. Any other
        /// value sets a label that wide and 20 pixels high.
        /// </summary>
        private static void Item(ComponentResourceManager resources, LayoutControlItem item, string name, Control control, int x, int y, int width, int height, int textWidth)
        {
            item.Control = control;
            resources.ApplyResources(item, name);
            item.Name = name;
            item.Location = new System.Drawing.Point(x, y);
            item.Size = new System.Drawing.Size(width, height);
            item.TextSize = new System.Drawing.Size(textWidth, 20);
            item.TextVisible = textWidth > 0;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the severity image collection and the bar manager, so disposing it
            // releases them.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// resourceName is not used. Only the fallback text picks the icon, and any other value
        /// returns -1.
        /// </summary>
        private int DetermineSeverityIndex(string resourceName, string fallbackValue)
        {
            switch (fallbackValue)
            {
                case "Error":
                    return 0;
                case "Warning":
                    return 1;
                case "Information":
                    return 2;
            }
            return -1;
        }

        /// <summary>
        /// Reads the messages (off the UI thread) the first time, then refreshes them.
        /// </summary>
        internal void PopulateGrid()
        {
            // With no connection, the grid is left unchanged.
            if (!XpoDbConnection.Instance.Connected)
                return;
            // A data source that is already set means the first load has run, so only a refresh is
            // needed.
            if (m_grid.DataSource != null)
            {
                RefreshGrid();
                return;
            }
            // The first callback builds the LogMessage server collection. The other two apply the
            // current view.
            DxHelper.PopulateGridAsync(m_grid, state => XpoDbConnection.Instance.CreateServerCollection(typeof(LogMessage)),
                state => ApplyFilter(), state => ApplyFilter(), null);
        }

        internal void RefreshGrid()
        {
            DxHelper.RefreshGrid(m_grid, true, ApplyFilter);
        }

        /// <summary>
        /// Shows the plug-in's view: the filter panel only for the custom view; the grouping of the
        /// view chosen; the rows of the time span chosen.
        /// </summary>
        internal void ApplyFilter()
        {
            m_titleItem.Caption = m_plugin.CurrentFilterName;
            bool custom = m_plugin.CurrentFilterType == FilterTypes.Custom;
            // The toolbar time span is hidden in the custom view, which uses the panel's own date
            // and time range instead.
            m_timeSpanLabel.Visibility = m_timeSpanItem.Visibility = custom ? BarItemVisibility.Never : BarItemVisibility.Always;
            m_filterManager.AllowCustomFilter = custom;
            // Grouping is user-controlled only in the custom view. The other views clear any
            // grouping and then group by computer or by application when that is the chosen type.
            m_messagesView.GroupEnabled = custom;
            if (!custom)
            {
                m_messagesView.ClearGrouping();
                if (m_plugin.CurrentFilterType == FilterTypes.ByComputer)
                    m_computerColumn.GroupIndex = 0;
                if (m_plugin.CurrentFilterType == FilterTypes.ByApplication)
                    m_applicationColumn.GroupIndex = 0;
            }
            UpdateFilterString();
        }

        private void UpdateFilterString()
        {
            // The filter control applies its edits first, so that FilterString is current when
            // read below.
            m_filter.ApplyFilter();
            string filter;
            // Built-in views filter on the UTC field by the plugin's time span. The custom view
            // uses the filter control's expression when in custom filter mode, and otherwise the
            // manager's date and time range.
            if (m_plugin.CurrentFilterType != FilterTypes.Custom)
                filter = ViewerPluginHelper.CreateFilterString(m_plugin.CurrentTimeSpan, "UTC");
            else if (m_filterManager.IsCustomFilterMode)
                filter = m_filter.FilterString;
            else
                filter = m_filterManager.TimeFilterString;
            DxDataHelper.ApplyCriteriaToGridView(m_messagesView, filter);
        }

        private void OnSessionChanged(XpoDbConnection sender)
        {
            // Any exception is swallowed, so a failure here leaves the grid and lookups as they
            // were.
            try
            {
                if (!sender.Connected)
                {
                    // On disconnect, rows and lookup sources are cleared so that no data from the
                    // old session remains.
                    DxHelper.ClearGridSync(m_grid);
                    m_lookupManager.ClearDatasources();
                }
                else
                {
                    // On connect, the severity items are loaded asynchronously and the lookup
                    // sources are bound again.
                    m_imageComboManager.PopulateAsync(sender.GetSession(false));
                    m_lookupManager.SetDatasources();
                }
            }
            catch { }
        }

        private void LoadState()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
                {
                    if (key == null)
                    {
                        // First run: the custom range starts one day before now. Returning here
                        // also skips the grid layout restore.
                        m_dateFrom.DateTime = DateTime.Now.AddDays(-1);
                        m_timeFrom.Time = DateTime.Now.AddDays(-1);
                        return;
                    }
                    m_filterManager.LoadFromRegistry(key);
                    // The saved index is unboxed as an int and defaults to 0, the first time span.
                    m_timeSpanItem.EditValue = m_timeSpanItemEdit.Items[(int)key.GetValue("UpperTimeSpanIndex", 0)];
                }
                m_messagesView.RestoreLayoutFromRegistry(RegistryPath + "\\" + m_messagesView.Name);
            }
            catch { }
        }

        internal void SaveState()
        {
            try
            {
                // CreateSubKey opens the key, or creates it on first save.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
                {
                    m_filterManager.SaveToRegistry(key);
                    key.SetValue("UpperTimeSpanIndex", m_timeSpanItemEdit.Items.IndexOf(m_timeSpanItem.EditValue));
                }
                // The layout goes to the subkey that LoadState reads with
                // RestoreLayoutFromRegistry.
                m_messagesView.SaveLayoutToRegistry(RegistryPath + "\\" + m_messagesView.Name);
            }
            catch { }
        }
    }
}
