/*
 * Shows inventory events in a server-mode DevExpress grid, with a filter area above it and
 * severity toggle buttons on a toolbar. The constructor connects the designer controls to helper
 * managers: a custom filter manager, a button filter manager, lookup and image-combo managers. It
 * then restores per-user state from the registry and subscribes to language and database-session
 * changes. PopulateGrid fills the grid asynchronously, or refreshes it if it is already bound.
 * Both paths end in DoApplyFilter, which swaps saved layouts between custom and preset modes.
 * UpdateFilterString then joins time, custom and button criteria into one criteria string for the
 * view. Connecting a session fills the lookups, severity items and button criteria; disconnecting
 * clears the grid and lookups.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Seagull.BtSystem.UI;
using Microsoft.Win32;
using DevExpress.XtraEditors;
using Seagull.BtSystem.Support;
using Seagull.DataViewer.DataAccess;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DevExpressUtil;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.Xpo;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraBars;
using System.Drawing;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraEditors.Controls;
using System.Globalization;
using Seagull.DataViewer.AlertPlugin;
using DevExpress.Xpo.DB.Exceptions;
using DevExpress.XtraEditors.Repository;
using Seagull.DataViewer.MaestroSupport;

namespace Seagull.DataViewer.InventoryEvents
{
    internal partial class InventoryEventsMain : UserControl, ILocalizable
    {
        /// <summary>
        /// Key under the current user's hive. It holds the filter manager and button state, the
        /// toolbar time span index, and one subkey per grid view (named after the view) for its
        /// layout.
        /// </summary>
        private static readonly string RegistryPath
            = InventoryEventsPlugin.RegistryPath + "\\Main";
        /// <summary>
        /// Layout the main view uses while the filter type is Custom. DoApplyFilter saves and
        /// restores between this key and RegistryPathLastGrid when the mode flips.
        /// </summary>
        private static readonly string RegistryPathLastCustomGrid
            = RegistryPath + "\\LastCustomGrid";
        private static readonly string RegistryPathLastGrid = RegistryPath + "\\LastGrid";

        /// <summary>
        /// Index in the view combo that the filter manager treats as custom filter mode.
        /// </summary>
        private const int CustomViewIndex = 1;
        private InventoryEventsPlugin m_plugin;
        private int m_timeSpanIndex;
        private int m_viewIndex;
        /// <summary>
        /// Starting at None makes the first DoApplyFilter only restore a saved layout, without
        /// first overwriting either saved key with the designer layout.
        /// </summary>
        private InventoryEventFilterTypes m_lastFilter = InventoryEventFilterTypes.None;
        /// <summary>
        /// Set by the filter control's Enter and Leave handlers. While it is true, DoApplyFilter in
        /// Custom mode returns before rebuilding criteria, so the grid is not requeried while the
        /// user edits the filter.
        /// </summary>
        private bool m_filterFocused;
        private LookupDatasourceManager m_lookupManager;
        private CustomFilterManager m_filterManager;
        private ImageComboPreQuery m_imageComboManager;
        private BarButtonFilterManager m_buttonFilterManager;

        internal InventoryEventsMain(InventoryEventsPlugin plugin)
        {
            m_plugin = plugin;
            InitializeComponent();

            // Order matters: indices 0, 1 and 2 are the error, warning and information icons. The
            // toolbar buttons' ImageIndex values and DetermineSeverityIndex's return values rely
            // on these positions.
            m_severityIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.error);
            m_severityIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.Warning);
            m_severityIcons.AddImage(Seagull.DataViewer.Properties.Resources.Information);

            Support.CustomizeSuperTip(simpleButton1.SuperTip);

            GeneralPreferences.LanguageChanging += new DelegateCulture(Localize);

            Dock = DockStyle.Fill;

            // set up the titlebar combo editor
            m_timeSpanItem.EditValue = m_timeSpanItemEdit.Items[0];
            // The first item is assigned before the handler is attached, so this initial value
            // does not push a time span into the plugin through UpdateTimeSpan.
            m_timeSpanItem.EditValueChanged += new EventHandler(OnTimeSpanComboEditValueChanged);

            // resize the time fields
            m_timeFromLayout.Size = new System.Drawing.Size(218, 24);
            // Widens both time items to 218, the same width as the date and time-span items,
            // replacing the 178 set in the designer.
            m_timeToLayout.Size = new System.Drawing.Size(218, 24);

            // The manager receives the layout items it shows and hides for custom versus preset
            // mode. "UTC" is the field its time criteria compare against.
            m_filterManager = new CustomFilterManager(m_topLayout,
                m_filterLayoutGroup, m_dateFromLayout, m_dateToLayout,
                m_timeFromLayout, m_timeToLayout,
                layoutControlItem5, m_timeSpanLayout,
                m_filterLayout, "UTC");
            m_filterManager.CustomViewIndex = CustomViewIndex;
            m_filterManager.FilterUpdateNeeded +=
                new EventHandler(OnFilterUpdateNeeded);
            m_filterManager.ViewChanged += new EventHandler(OnFilterManagerViewChanged);

            // Set up the button filter manager
            m_buttonFilterManager =
                new BarButtonFilterManager(
                    "[SeverityStringID] = " + int.MinValue.ToString());
            // Each button gets a count callback that rewrites its caption with the number of
            // InventoryEvent rows. The per-button criteria are set later, in
            // SetButtonFilterStrings, once a session is connected.
            m_buttonFilterManager.ButtonDownChanged +=
                new EventHandler(OnFilterButtonDownChanged);
            m_buttonFilterManager.RegisterButton(m_errorButton);
            m_buttonFilterManager.RegisterButtonCountEvent(
                m_errorButton, typeof(InventoryEvent),
                new EventHandler<ButtonCountEventArgs>(
                OnSetErrorCount));
            m_buttonFilterManager.RegisterButton(m_warningButton);
            m_buttonFilterManager.RegisterButtonCountEvent(
                m_warningButton, typeof(InventoryEvent),
                new EventHandler<ButtonCountEventArgs>(
                OnSetWarningCount));
            m_buttonFilterManager.RegisterButton(m_informationButton);
            m_buttonFilterManager.RegisterButtonCountEvent(
                m_informationButton, typeof(InventoryEvent),
                new EventHandler<ButtonCountEventArgs>(
                OnSetInformationCount));

            // Must follow creation of both managers, because LoadState feeds registry values into
            // them. The Update call right after makes the filter manager act on what was loaded.
            LoadState();

            m_filterManager.Update();
            m_filter.FilterString = "";
            m_inventoryEventView.ShowGridMenu +=
                new GridMenuEventHandler(SGridView.AddCopyToGridViewMenu);
            m_inventoryEventView.FocusedRowChanged +=
                new FocusedRowChangedEventHandler(OnInventoryEventViewFocusedRowChanged);
            // Creates m_lookupManager and m_imageComboManager. It must run before the
            // SessionChanged subscription below, because OnSessionChanged uses both.
            InitializeColumns();
            m_filter.InitializeDefaultColumn();

            m_filter.Enter += new EventHandler(OnFilterEnter);
            m_filter.Leave += new EventHandler(OnFilterLeave);

            XpoDbConnection.Instance.SessionChanged +=
                new DelegateXpoDbConnection(OnSessionChanged);

            UpdateTitle();
            // The designer leaves this memo repository item's Parent null; here it is attached to
            // the grid at run time.
            m_memoEditText.Parent = m_grid;
            NonResourceManagerLocalize();
            DxHelper.ResizeToContents(Handle, 20, new BarEditItem[] { m_timeSpanItem });
        }

        /// <summary>
        /// Severity cells show icons through the image combo. Its items are filled from
        /// StringResourcesSeverity by PopulateSync when a session connects, and
        /// DetermineSeverityIndex picks each item's icon. The lookups are registered by data type,
        /// and three of them share InventoryItemString. The two date columns are registered with
        /// the view so both get its date handling.
        /// </summary>
        private void InitializeColumns()
        {
            m_imageComboManager
                = new ImageComboPreQuery(XpoDbConnection.Instance);
            m_imageComboManager.RegisterType(
                typeof(StringResourcesSeverity),
                m_severityCombo.Items);
            m_imageComboManager.RegisterView(
                m_inventoryEventView,
                m_severityColumn);
            m_imageComboManager.RegisterDelegate(
                typeof(StringResourcesSeverity),
                DetermineSeverityIndex);
            m_inventoryEventView.RegisterDateColumn(m_timeColumn);
            m_inventoryEventView.RegisterDateColumn(m_timeUtcColumn);
            m_lookupManager
                = new LookupDatasourceManager(
                    this,
                    XpoDbConnection.Instance);
            m_lookupManager.RegisterLookup(
                m_categoryLookup,
                typeof(StringResourcesCategory));
            m_lookupManager.RegisterLookup(
                m_typeLookup,
                typeof(InventoryItemString));
            m_lookupManager.RegisterLookup(
                m_partNumberLookup,
                typeof(InventoryItemString));
            m_lookupManager.RegisterLookup(
                m_descriptionLookup,
                typeof(InventoryItemString));
            m_lookupManager.RegisterLookup(
                m_serverLookup,
                typeof(Server));
            m_lookupManager.RegisterLookup(
                m_userLookup,
                typeof(User));
            // Supplies a per-row tooltip for the computer column through
            // OnQueryComputerRowDescription.
            GridColumnState computerState 
                = new GridColumnState(m_computerColumn);
            computerState.QueryRowTooltip +=
                new DelegateGridColumnRowTooltip(OnQueryComputerRowDescription);
        }

        /// <summary>
        /// Maps a severity's fallback text to an icon index in m_severityIcons. "Verbose" shares
        /// index 2 with "Information", and any unrecognised text, such as "Debug", falls back to 0,
        /// the error icon.
        /// </summary>
        private int DetermineSeverityIndex(
            string resourceName,
            string fallbackValue)
        {
            switch (fallbackValue)
            {
                case "Error":
                    return 0;
                case "Warning":
                    return 1;
                case "Information":
                case "Verbose":
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Repopulating goes through the plugin and is skipped until the control's handle is
        /// created. Any exception is swallowed, so a failed query leaves the grid as it was.
        /// </summary>
        private void ApplyCustomFilter()
        {
            try
            {
                if (Created)
                {
                    m_plugin.Populate();
                }
            }
            catch
            { }
        }

        private void UpdateTitle()
        {
            ViewerPluginHelper.UpdateViewTitle(m_plugin, m_titleItem);
        }

        /// <summary>
        /// The toolbar's time span label and combo are shown exactly when the filter area is
        /// disabled; AllowFilterControls passes the inverse of its flag here.
        /// </summary>
        private void SetUpperTimeSpanVisible(bool visible)
        {
            if (visible)
            {
                barStaticItem2.Visibility = BarItemVisibility.Always;
                m_timeSpanItem.Visibility = BarItemVisibility.Always;
            }
            else
            {
                barStaticItem2.Visibility = BarItemVisibility.Never;
                m_timeSpanItem.Visibility = BarItemVisibility.Never;
            }
        }

        internal void AllowFilterControls(bool enable)
        {
            SetUpperTimeSpanVisible(!enable);
            // Turning custom filtering on hides the toolbar time span, and turning it off shows
            // it, so only one set of time controls is active at a time.
            m_filterManager.AllowCustomFilter = enable;
        }

        internal void ApplyFilter(
            InventoryEventFilterTypes filterType,
            TimeSpans timeSpan)
        {
            try
            {
                // BeginUpdate and EndUpdate bracket the whole change so the view repaints once.
                // EndUpdate is in a finally block, so it runs even if DoApplyFilter throws.
                m_inventoryEventView.BeginUpdate();
                DoApplyFilter(filterType, timeSpan);
            }
            finally
            {
                m_inventoryEventView.EndUpdate();
            }
        }

        internal void DoApplyFilter(
            InventoryEventFilterTypes filterType,
            TimeSpans timeSpan)
        {
            try
            {
                // The first branch covers moving to any non-Custom type from Custom or None. The
                // second covers moving to Custom from anything else. Example: last All, new Custom
                // saves to LastGrid and restores LastCustomGrid. Calls that stay in the same mode,
                // such as All to GroupByDescription, touch no saved layout. Coming from None
                // nothing is saved, only restored.
                UpdateTitle();
                SGridView view = m_grid.MainView as SGridView;

                if ((m_lastFilter == InventoryEventFilterTypes.Custom
                    && filterType != InventoryEventFilterTypes.Custom)
                    || m_lastFilter == InventoryEventFilterTypes.None
                    && filterType != InventoryEventFilterTypes.Custom)
                {
                    try
                    {
                        if (m_lastFilter != InventoryEventFilterTypes.None)
                        {
                            view.SaveLayoutToRegistry(
                                RegistryPathLastCustomGrid);
                        }
                        view.RestoreLayoutFromRegistry(RegistryPathLastGrid);
                    }
                    catch
                    { }
                }
                else if ((m_lastFilter != InventoryEventFilterTypes.Custom
                    && filterType == InventoryEventFilterTypes.Custom)
                    || m_lastFilter == InventoryEventFilterTypes.None
                    && filterType == InventoryEventFilterTypes.Custom)
                {
                    try
                    {
                        if (m_lastFilter != InventoryEventFilterTypes.None)
                        {
                            view.SaveLayoutToRegistry(RegistryPathLastGrid);
                        }
                        view.RestoreLayoutFromRegistry(RegistryPathLastCustomGrid);
                    }
                    catch
                    { }
                }

                // Recorded before the focus check below, so a skipped refresh still counts as
                // being in Custom mode for the next layout swap.
                m_lastFilter = filterType;

                if (filterType == InventoryEventFilterTypes.Custom)
                {
                    // Severity toggle buttons are hidden in custom mode, and their criteria are
                    // left out unless the filter manager is outside custom mode (see
                    // UpdateFilterString).
                    m_buttonFilterManager.SetButtonsVisible(false);

                    if (m_filterFocused)
                    {
                        // Don't refresh the grid while the filter control has
                        // focus.
                        return;
                    }

                    AllowFilterControls(true);
                    view.GroupEnabled = true;
                    UpdateFilterString();
                }
                else
                {
                    m_buttonFilterManager.SetButtonsVisible(true);
                    // In preset mode the criteria are rebuilt before the filter controls are
                    // disabled. Grouping by the user is then turned off, and only the grouping the
                    // filter type dictates is applied.
                    UpdateFilterString();
                    AllowFilterControls(false);
                    view.GroupEnabled = false;
                    ApplyGroupingByFilterType(filterType);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// For GroupByDescription it regroups only when description is not already the sole group.
        /// Example: GroupIndex 0 with GroupCount 1 leaves the grouping untouched. None leaves
        /// grouping as is, and every other type clears it.
        /// </summary>
        private void ApplyGroupingByFilterType(
            InventoryEventFilterTypes filterType)
        {
            if (filterType == InventoryEventFilterTypes.GroupByDescription)
            {
                if ((m_descriptionColumn.GroupIndex != 0)
                    || (m_inventoryEventView.GroupCount > 1))
                {
                    m_inventoryEventView.ClearGrouping();
                    m_descriptionColumn.GroupIndex = 0;
                    SGridView.ApplyPreferencesToGridView(m_inventoryEventView);
                }
            }
            else if ((filterType != InventoryEventFilterTypes.GroupByDescription)
                && (filterType != InventoryEventFilterTypes.None))
            {
                m_inventoryEventView.ClearGrouping();
            }
        }


        /// <summary>
        /// Every case returns an empty string, so in preset mode UpdateFilterString ends up using
        /// the time criteria alone.
        /// </summary>
        private string CreateFilterString(InventoryEventFilterTypes filterType)
        {
            switch (filterType)
            {
                case InventoryEventFilterTypes.None:
                    return "";
                case InventoryEventFilterTypes.All:
                    return "";
                case InventoryEventFilterTypes.GroupByDescription:
                    return "";
                default:
                    return "";
            }
        }

        /// <summary>
        /// In custom filter mode the filter control's text is returned as typed. Otherwise the
        /// builder holds nothing before the time criteria, so the result is the filter manager's
        /// TimeFilterString, and the " And " join never triggers.
        /// </summary>
        private string CreateFilterString()
        {
            if (m_filterManager.IsCustomFilterMode)
            {
                return m_filter.FilterString;
            }

            StringBuilder sb = new StringBuilder();

            switch (m_view.SelectedIndex)
            {
                case 0:
                    break;
                case 1:
                    break;
            }

            string timeFilterString = m_filterManager.TimeFilterString;

            if (sb.ToString() != "" && timeFilterString != "")
            {
                sb.Append(" And ");
            }

            sb.Append(timeFilterString);

            return sb.ToString();
        }

        /// <summary>
        /// Commits the filter control first. It then builds base criteria: the custom string for a
        /// Custom type, otherwise the plugin's time span on UTC. Example: additional "" and time
        /// "T" gives "T". Severity button criteria are appended with " And " unless both the
        /// manager and the plugin are in custom mode. The result is applied to the view as its
        /// criteria.
        /// </summary>
        private void UpdateFilterString()
        {
            m_filter.ApplyFilter();
            StringBuilder filterString = new StringBuilder();

            if (m_plugin.CurrentFilterType == InventoryEventFilterTypes.Custom)
            {
                filterString.Append(CreateFilterString());
            }
            else
            {
                string timeFilter
                    = ViewerPluginHelper.CreateFilterString(
                        m_plugin.CurrentTimeSpan, "UTC");
                string additionalFilter = CreateFilterString(m_plugin.CurrentFilterType);

                if (additionalFilter != "" && timeFilter != "")
                {
                    StringBuilder fs = new StringBuilder();
                    fs.Append(additionalFilter);
                    fs.Append(" And ");
                    fs.Append(timeFilter);
                    filterString.Append(fs.ToString());
                }
                else if (additionalFilter != "" || timeFilter != "")
                {
                    filterString.Append(timeFilter + additionalFilter);
                }
            }
          
            // Button criteria are skipped only when the filter manager is in custom mode and the
            // plugin's type is Custom; in any other combination they are appended.
            if (!m_filterManager.IsCustomFilterMode
                || m_plugin.CurrentFilterType != InventoryEventFilterTypes.Custom)
            {
                string buttonFilterString
                    = BarButtonFilterManager.CreateCumulativeFilterString(
                    filterString.ToString(), m_inventoryEventView);
                // Counts are computed from buttonFilterString, which is derived before the
                // buttons' own criteria are appended. Each caption therefore reflects the time or
                // custom filter, not the other buttons' state.
                m_buttonFilterManager.UpdateCounts(
                    XpoDbConnection.Instance.GetSession(true),
                    buttonFilterString);
                string buttonString = m_buttonFilterManager.FilterString;

                if (!string.IsNullOrEmpty(filterString.ToString())
                    && !string.IsNullOrEmpty(buttonString))
                {
                    filterString.Append(" And ");
                }

                filterString.Append(buttonString);
            }

            DxDataHelper.ApplyCriteriaToGridView(
                m_inventoryEventView, filterString.ToString());
        }

        /// <summary>
        /// Each button's criteria compare SeverityStringID with the key the image combo associates
        /// with that localized severity string. This needs a populated combo, so it is called only
        /// after PopulateSync in OnSessionChanged.
        /// </summary>
        void SetButtonFilterStrings()
        {
            m_buttonFilterManager.SetFilterString(
                m_errorButton,
                "[SeverityStringID] = " + m_imageComboManager.FindAssociatedValue(
                typeof(StringResourcesSeverity), BtStrings.IDS_ERROR));
            m_buttonFilterManager.SetFilterString(
                m_warningButton,
                "[SeverityStringID] = " + m_imageComboManager.FindAssociatedValue(
                typeof(StringResourcesSeverity), BtStrings.IDS_WARNING));
            m_buttonFilterManager.SetFilterString(
                m_informationButton,
                "[SeverityStringID] = " + m_imageComboManager.FindAssociatedValue(
                typeof(StringResourcesSeverity), BtStrings.IDS_INFORMATION));
        }

        /// <summary>
        /// Refreshes the bound grid and reapplies the current plugin filter through
        /// UpdateMainFilter.
        /// </summary>
        public void RefreshGrid()
        {
            DxHelper.RefreshGrid(
                m_grid,
                true,
                new Seagull.BtSystem.Support.DelegateUpdate(UpdateMainFilter));
        }

        private void UpdateMainFilter()
        {
            try
            {
                DoApplyFilter(m_plugin.CurrentFilterType, m_plugin.CurrentTimeSpan);
            }
            catch { }
        }

        /// <summary>
        /// Does nothing while disconnected. A grid that already has a data source is refreshed
        /// instead of rebound. Otherwise population runs asynchronously, and
        /// AfterPopulatePrinterEvents is passed for both of the helper's completion callbacks.
        /// </summary>
        internal void PopulateGrid()
        {
            if (!XpoDbConnection.Instance.Connected)
            {
                return;
            }
            if (m_grid.DataSource != null)
            {
                RefreshGrid();
                return;
            }
            DxHelper.PopulateGridAsync(
                m_grid,
                new DelegateGatherCollection(GetInventoryEvents),
                new DelegateObject(AfterPopulatePrinterEvents),
                new DelegateObject(AfterPopulatePrinterEvents),
                null);
        }

        /// <summary>
        /// Work to do in the foreground when population
        /// finishes.
        /// </summary>
        /// <param name="state"></param>
        private void AfterPopulatePrinterEvents(object state)
        {
            // Applies the plugin's current filter type and time span inside BeginUpdate and
            // EndUpdate, then raises AfterPopulate. Any exception from either step is swallowed.
            try
            {
                ApplyFilter(m_plugin.CurrentFilterType, m_plugin.CurrentTimeSpan);
                if (AfterPopulate != null)
                {
                    AfterPopulate(this, EventArgs.Empty);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Raised from the focused-row handler with the focused row cast to InventoryEvent, or null
        /// when that row is not one.
        /// </summary>
        public event InventoryEventHandler FocusedEventChanged;
        public event EventHandler AfterPopulate;

        /// <summary>
        /// Null when no row is focused, when the row is not an InventoryEvent, or when the main
        /// view is not a GridView (the resulting exception is caught).
        /// </summary>
        public InventoryEvent CurrentEvent
        {
            get
            {
                try
                {
                    GridView view = m_grid.MainView as GridView;
                    return view.GetRow(view.FocusedRowHandle) as InventoryEvent;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns a server-mode source, so the grid (ServerMode is on in the designer) loads rows
        /// from the database on demand instead of all at once.
        /// </summary>
        private XPServerCollectionSource GetInventoryEvents(object state)
        {
            return XpoDbConnection.Instance.CreateServerCollection(typeof(InventoryEvent));
        }

        /// <summary>
        /// With no saved key, defaults are used and nothing else is read. A missing
        /// UpperTimeSpanIndex value makes the int cast throw. That exception is caught, which also
        /// skips restoring the per-view layouts. The key is closed in finally on every path.
        /// </summary>
        private void LoadState()
        {
            RegistryKey key = null;
            try
            {
                key = Registry.CurrentUser.OpenSubKey(RegistryPath);

                if (key == null)
                {
                    LoadDefaultState();
                    return;
                }

                m_filterManager.LoadFromRegistry(key);
                m_buttonFilterManager.LoadState(key);
                m_timeSpanItem.EditValue
                    = m_timeSpanItemEdit.Items[(int)key.GetValue(
                        "UpperTimeSpanIndex")];

                string viewRegistryPath = RegistryPath + "\\";

                foreach (BaseView view in m_grid.ViewCollection)
                {
                    view.RestoreLayoutFromRegistry(
                        viewRegistryPath + view.Name);
                }
            }
            catch { }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }
            }
        }

        /// <summary>
        /// Defaults to the last 12 hours. Example: run at 14:00, both pickers show 02:00 of the
        /// same day as the start and 14:00 as the end.
        /// </summary>
        private void LoadDefaultState()
        {
            m_dateFrom.DateTime = DateTime.Now.AddHours(-12);
            m_dateTo.DateTime = DateTime.Now;

            m_timeFrom.Time = DateTime.Now.AddHours(-12);
            m_timeTo.Time = DateTime.Now;
        }

        /// <summary>
        /// Writes the same values LoadState reads back: manager state, button state, and the
        /// toolbar combo's item index. It then saves each view's layout, and finally the main
        /// view's layout under the key for the current mode. That way DoApplyFilter's next swap
        /// restores a layout that matches the mode.
        /// </summary>
        internal void SaveState()
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath);
                m_filterManager.SaveToRegistry(key);
                m_buttonFilterManager.SaveState(key);

                key.SetValue(
                    "UpperTimeSpanIndex",
                    m_timeSpanItemEdit.Items.IndexOf(m_timeSpanItem.EditValue));

                string viewRegistryPath = RegistryPath + "\\";

                foreach (BaseView view in m_grid.ViewCollection)
                {
                    view.SaveLayoutToRegistry(viewRegistryPath + view.Name);
                }

                if (m_lastFilter == InventoryEventFilterTypes.Custom)
                {
                    m_grid.MainView.SaveLayoutToRegistry(
                        RegistryPathLastCustomGrid);
                }
                else if (m_lastFilter != InventoryEventFilterTypes.Custom)
                {
                    m_grid.MainView.SaveLayoutToRegistry(
                        RegistryPathLastGrid);
                }

                key.Close();
            }
            catch { }
        }

        /// <summary>
        /// Caption is the count, a space, then the localized plural. Example: a count of 5 gives "5
        /// " followed by the errors string. The warning and information handlers below follow the
        /// same pattern.
        /// </summary>
        private void OnSetErrorCount(
            object sender,
            ButtonCountEventArgs args)
        {
            args.Button.Caption =
                args.Count.ToString() + " " + BtStrings.IDS_ERRORS;
        }

        private void OnSetWarningCount(
            object sender,
            ButtonCountEventArgs args)
        {
            args.Button.Caption =
                args.Count.ToString() + " " + BtStrings.IDS_WARNINGS;
        }

        private void OnSetInformationCount(
            object sender,
            ButtonCountEventArgs args)
        {
            args.Button.Caption =
                args.Count.ToString() + " " + BtStrings.IDS_MAINT_BTMESSAGES;
        }

        /// <summary>
        /// Toggling any severity button rebuilds and reapplies the whole criteria string.
        /// </summary>
        private void OnFilterButtonDownChanged(
            object sender,
            EventArgs e)
        {
            UpdateFilterString();
        }

        void OnInventoryEventViewFocusedRowChanged(
            object sender,
            FocusedRowChangedEventArgs e)
        {
            if (FocusedEventChanged != null)
            {
                FocusedEventChanged(
                    this,
                    m_inventoryEventView.GetRow(e.FocusedRowHandle)
                    as InventoryEvent);
            }
        }

        /// <summary>
        /// Looks up the Server whose key is the row's ComputerId and formats its tooltip. A
        /// non-event row or a failed lookup throws, which is caught and returns empty text.
        /// </summary>
        private string OnQueryComputerRowDescription(
            GridColumnState state,
            int rowHandle)
        {
            try
            {
                InventoryEvent ev
                    = m_inventoryEventView.GetRow(rowHandle)
                    as InventoryEvent;
                Session session = XpoDbConnection.Instance.GetSession(false);
                Server server = session.GetObjectByKey<Server>(ev.ComputerId);
                return Server.GetServerTooltip(server);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Same pattern as the computer tooltip, but for PrinterEvent rows and a Printer found by
        /// PrinterId. Any exception, including a row that is not a PrinterEvent, yields empty text.
        /// </summary>
        private string OnQueryPrinterRowDescription(
            GridColumnState state,
            int rowHandle)
        {
            try
            {
                PrinterEvent ev
                    = m_inventoryEventView.GetRow(rowHandle)
                    as PrinterEvent;
                Session session = XpoDbConnection.Instance.GetSession(false);
                Printer printer = session.GetObjectByKey<Printer>(ev.PrinterId);
                return Printer.GetPrinterTooltip(printer);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// In custom filter mode the three spacer items are hidden and the severity buttons
        /// disappear; preset mode restores both.
        /// </summary>
        void OnFilterManagerViewChanged(object sender, EventArgs e)
        {
            if (m_filterManager.IsCustomFilterMode)
            {
                emptySpace.Visibility = LayoutVisibility.Never;
                emptySpaceItem2.Visibility = LayoutVisibility.Never;
                emptySpaceItem3.Visibility = LayoutVisibility.Never;
                m_buttonFilterManager.SetButtonsVisible(false);
            }
            else
            {
                emptySpace.Visibility = LayoutVisibility.Always;
                emptySpaceItem2.Visibility = LayoutVisibility.Always;
                emptySpaceItem3.Visibility = LayoutVisibility.Always;
                m_buttonFilterManager.SetButtonsVisible(true);
            }
        }

        private void OnTimeSpanComboEditValueChanged(
            object sender,
            EventArgs e)
        {
            // Hands the selected toolbar item to the helper, which updates the plugin's time span
            // from it.
            ViewerPluginHelper.UpdateTimeSpan(
                m_plugin, m_timeSpanItemEdit, m_timeSpanItem);
        }

        /// <summary>
        /// Both the filter manager's update request and the Apply button lead here, repopulating
        /// through the plugin.
        /// </summary>
        private void OnFilterUpdateNeeded(object sender, EventArgs e)
        {
            ApplyCustomFilter();
        }

        private void OnFilterLeave(object sender, EventArgs e)
        {
            try
            {
                m_filterFocused = false;
            }
            catch { }
        }

        private void OnFilterEnter(object sender, EventArgs e)
        {
            try
            {
                m_filterFocused = true;
            }
            catch { }
        }

        /// <summary>
        /// On disconnect the grid and lookup sources are cleared. On connect, lookups get their
        /// sources before the severity combo is filled. SetButtonFilterStrings must come after
        /// PopulateSync, because it reads values from that combo.
        /// </summary>
        void OnSessionChanged(XpoDbConnection sender)
        {
            if (!sender.Connected)
            {
                DxHelper.ClearGridSync(m_grid);
                m_lookupManager.ClearDatasources();
            }
            else
            {
                DxHelper.SetGridRetrievingSync(m_grid, true);
                m_lookupManager.SetDatasources();

                m_imageComboManager.PopulateSync(
                    XpoDbConnection.Instance.GetSession(true));

                SetButtonFilterStrings();
            }            
        }

        private void OnApplyFilterButtonClick(object sender, EventArgs e)
        {
            ApplyCustomFilter();
        }

        /// <summary>
        /// Marshals to the UI thread with Invoke when called from another thread. Any exception
        /// during localization is swallowed.
        /// </summary>
        public void Localize(System.Globalization.CultureInfo culture)
        {
            try
            {
                if (!InvokeRequired)
                {
                    LocalizeInvoked(culture);
                }
                else
                {
                    DelegateCulture del = new DelegateCulture(LocalizeInvoked);
                    Invoke(del, new object[] { culture });
                }
            }
            catch { }
        }


        /// <summary>
        /// Time values and the filter text are captured first, because reapplying resources resets
        /// them; they are written back at the end. The filter control is detached and reattached
        /// before NonResourceManagerLocalize, and the saved filter text is then reapplied.
        /// </summary>
        void LocalizeInvoked(System.Globalization.CultureInfo culture)
        {
            DateTime timeFrom = m_timeFrom.Time;
            DateTime timeTo = m_timeTo.Time;
            string filterString = m_filter.FilterString;

            // localize main form controls
            UiHelper.Localize(this, typeof(InventoryEventsMain), culture, false);
            LocalizeComboboxes();

            // localize the layout and grid
            DxHelper.LocalizeLayout(m_topLayout, typeof(InventoryEventsMain));
            DxHelper.LocalizeGrid(m_grid, typeof(InventoryEventsMain));

            // restore wiped fields
            m_timeSpan.SelectedIndex = m_timeSpanIndex;
            // Uses the indices LocalizeComboboxes returned, so both combos keep their selection
            // after their items are replaced.
            m_view.SelectedIndex = m_viewIndex;
            System.ComponentModel.ComponentResourceManager resources
                = UiHelper.GetResourceManager(typeof(InventoryEventsMain));
            resources.ApplyResources(simpleButton1.SuperTip.Items[0], "toolTipTitleItem1");
            resources.ApplyResources(simpleButton1.SuperTip.Items[1], "toolTipItem1");
            DxHelper.ResizeToContents(Handle, 20, new BarEditItem[] { m_timeSpanItem });
            m_timeFrom.Time = timeFrom;
            m_timeTo.Time = timeTo;

            // restore the filter string and, most importantly,
            // the generated grid column collection
            m_filter.FlushMenu();
            m_filter.SourceControl = null;
            m_filter.SourceControl = m_grid;
            NonResourceManagerLocalize();
            m_filter.FilterString = filterString;
            m_filter.ApplyFilter();
        }

        /// <summary>
        /// Sets text that comes from the string table rather than the form's resources: the
        /// empty-view message and the navigator format. It then refreshes the title and the filter
        /// manager. Called from the constructor and after each language change.
        /// </summary>
        public void NonResourceManagerLocalize()
        {
            m_inventoryEventView.EmptyMessage =
                BtStrings.IDS_NOMESSAGESVIEW;
            m_grid.EmbeddedNavigator.TextStringFormat =
                BtStrings.IDS_MESSAGE_TEXT_STRING_FORMAT;
            UpdateTitle();
            m_filterManager.Update();
        }

        /// <summary>
        /// Replaces the combo items with localized ones. The returned selection indices are stored
        /// for LocalizeInvoked to restore after the layout and grid are localized.
        /// </summary>
        private void LocalizeComboboxes()
        {
            System.ComponentModel.ComponentResourceManager resources
                = UiHelper.GetResourceManager(typeof(InventoryEventsMain));
         
            // time span combo
            m_timeSpanIndex
                = DxHelper.ApplyItemsToCombobox(m_timeSpan,
                    resources.GetString("m_timeSpan.Properties.Items"),
                    resources.GetString("m_timeSpan.Properties.Items1"),
                    resources.GetString("m_timeSpan.Properties.Items2"),
                    resources.GetString("m_timeSpan.Properties.Items3"),
                    resources.GetString("m_timeSpan.Properties.Items4"));

            // title bar time span combo
            resources.ApplyResources(barStaticItem2, "barStaticItem2");
            DxHelper.ApplyItemsToCombobox(m_timeSpanItemEdit,
                resources.GetString("m_timeSpanItemEdit.Items"),
                resources.GetString("m_timeSpanItemEdit.Items1"),
                resources.GetString("m_timeSpanItemEdit.Items2"),
                resources.GetString("m_timeSpanItemEdit.Items3"));
            // Resets the toolbar combo to its first item. Because the change handler is already
            // attached, a different value also updates the plugin's time span through
            // OnTimeSpanComboEditValueChanged.
            m_timeSpanItem.EditValue = m_timeSpanItemEdit.Items[0];

            // view combo
            m_viewIndex
                = DxHelper.ApplyItemsToCombobox(m_view,
                    resources.GetString("m_view.Properties.Items"),
                    resources.GetString("m_view.Properties.Items1"),
                    resources.GetString("m_view.Properties.Items2"),
                    resources.GetString("m_view.Properties.Items3"),
                    resources.GetString("m_view.Properties.Items4"));
        }

        /// <summary>
        /// Disposing the designer container also disposes the components created with it, such as
        /// the bar manager and the severity image collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
