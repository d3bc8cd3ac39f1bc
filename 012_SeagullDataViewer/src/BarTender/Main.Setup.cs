/*
 * Hosts the print-job viewer control: it builds the grid and its lookups, restores saved filter
 * state from the registry, and applies preset or custom filters to the job grid. The constructor
 * wires grid, filter and language events, creates the child-grid, lookup and filter managers, and
 * calls LoadState before the CustomFilterManager is created and updated. LoadState and SaveState
 * share one registry key layout, and the main view's layout is stored under one of two extra paths
 * depending on whether the last filter was Custom. DoApplyFilter tracks the previous filter in
 * m_lastFilter so it can swap those two layouts when moving between Custom and preset filters.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Seagull.BtSystem;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.UI.FunctorLibrary;

using Microsoft.Win32;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.UI;
using Seagull.DataViewer.UI.Layout;
using DevExpress.Xpo;
using Seagull.BtSystem.Client.Support;

namespace Seagull.DataViewer.BarTender {
    internal partial class Main : DevExpress.XtraEditors.XtraUserControl, ILocalizable {
        /// <summary>
        /// Setup order matters: designer components must exist before images and lookups are
        /// attached. Saved state is loaded before the filter manager is built and updated, so the
        /// manager's first Update sees the restored controls.
        /// </summary>
        internal Main(IPrintJobPlugin plugin, bool showDetails) {
            m_plugin = plugin;
            InitializeComponent();
            CustomizeComponent();

            // Initialize the tables for lookup tables.
            InitializeColumns();

            // Sets up filter tooltips.
            m_filter.Enter += new EventHandler(OnFilterEnter);
            // Enter and Leave on the filter box drive the filter tooltips.
            m_filter.Leave += new EventHandler(OnFilterLeave);

            // Lets empty job details be expanded.
            printJobsView.OptionsDetail.AllowExpandEmptyDetails = true;
            printJobsView.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.AlwaysEnabled;
            // Detail rows (job status and print messages) are only offered when the caller asks
            // for details.
            printJobsView.OptionsDetail.EnableMasterViewMode = showDetails;

            // Registers for language changing events.
            GeneralPreferences.LanguageChanging += new DelegateCulture(this.Localize); ;

            // Dock fill inside the view.
            Dock = DockStyle.Fill;

            // Registers with grid control's focus changed events.
            DevExpress.XtraGrid.Views.Grid.GridView parent = m_grid.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            // The main grid view's focused-row changes are forwarded so listeners can react to the
            // selected job.
            parent.FocusedRowChanged += new FocusedRowChangedEventHandler(this.OnGridFocusedRowChanged);

            // Registers with the grid to start listening for all views to update row command state
            m_grid.ViewRegistered += new DevExpress.XtraGrid.ViewOperationEventHandler(OnGridViewRegistered);
            // Views registered later, such as expanded detail views, are hooked too, so row
            // command state follows whichever view has focus.
            m_grid.FocusedViewChanged += new DevExpress.XtraGrid.ViewFocusEventHandler(OnGridFocusedViewChanged);

            // Registers to catch the delete button keypress;
            m_grid.EditorKeyDown += new KeyEventHandler(OnGridEditorKeyDown);

            // Registers to all print jobs to be expandable.
            m_childGridManager = new ChildGridManager(m_grid.MainView as DevExpress.XtraGrid.Views.Grid.GridView, 2, XpoDbConnection.Instance);
            m_childGridManager.AddChildView(0, gridJobStatus, typeof(JobStatus));
            m_childGridManager.AddChildView(1, gridPrintMessages, typeof(PrintMessage));

            // Update child grid view sessions when session changes.
            XpoDbConnection.Instance.SessionChanged += new DelegateXpoDbConnection(OnSessionChanged);

            // Manages copy to file dialogs for the grid.
            parent.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(SGridView.AddCopyToGridViewMenu);
            // Display text for the main grid's cells is adjusted by OnGridCustomColumnDisplayText.
            parent.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(OnGridCustomColumnDisplayText);
            gridJobStatus.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(SGridView.AddCopyToGridViewMenu);
            gridPrintMessages.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(SGridView.AddCopyToGridViewMenu);

            // Grouping is turned off in both detail views.
            gridPrintMessages.GroupEnabled = false;
            gridJobStatus.GroupEnabled = false;
            // The first time-span item is the default. It is set before the change handler is
            // attached, so this assignment does not raise OnTimeSpanComboEditValueChanged. A value
            // restored by LoadState is assigned after the handler is attached.
            m_timeSpanItem.EditValue = this.m_timeSpanEdit.Items[0];
            m_timeSpanItem.EditValueChanged += new EventHandler(OnTimeSpanComboEditValueChanged);

            // Loads the print view state, print view, and filter state.
            LoadState();

            // Initializes the custom filter manager.
            m_filterManager = new CustomFilterManager(m_layout,
                m_filterGroup,
                m_dateFromLayout,
                m_dateToLayout,
                m_timeFromLayout,
                m_timeToLayout,
                layoutControlItem1,
                m_timeSpanLayout,
                m_filterLayout,
                "SpooledTimeUTC");

            // Layout values are set before the first Update call so the initial layout pass uses
            // them.
            m_filterManager.CustomViewIndex = 4;
            m_filterManager.HeightGroupHidden = 30;
            m_filterManager.HeightCustomFilter = 195;
            m_filterManager.HeightTimeSpanCustom = 137;
            m_filterManager.HeightTimeSpanNoCustom = 86;
            m_filterManager.ViewChanged += new EventHandler(this.OnFilterManagerViewChanged);

            // The manager raises FilterUpdateNeeded when the user changes a filter input, and
            // Update then lays out the groups for the restored view.
            m_filterManager.FilterUpdateNeeded += new EventHandler(this.OnFilterUpdateNeeded);
            m_filterManager.Update();
            // Printer-related controls are shown or hidden to match the state just set up.
            UpdatePrinterVisiblity();

            // Initializes the search combo edit.
            m_searchComboEdit.IdleText = BtStrings.IDS_OBJECTVALUESEARCH;
            // The search combo is bound to the plugin, its combo and button controls, and image
            // indexes 0 and 1 of the search-button images added in CustomizeComponent (zoom and
            // clear).
            m_searchComboEdit.Initialize(m_plugin, m_searchCombo, m_searchButton, 0, 1);
            m_searchComboEdit.QueryFocus += OnSearchComboEditQueryFocus;

            // Updates the title bar.
            UpdateTitle();

            // Parent to the filter control to the datagrid to the overlay lookup is ready.
            m_memoEditPrintMessages.Parent = m_grid;
            // The memo and description overlays are parented to the grid, so they are positioned
            // inside it.
            m_jobStatusDescription.Parent = m_grid;

            // The grid filter starts empty; any filter comes from the filter manager's view, not
            // from this box.
            m_filter.FilterString = "";

            // Strings not held in the resource manager are localized by hand here;
            // LanguageChanging handles later language switches.
            NonResourceManagerLocalize();
            DxHelper.ResizeToContents(this.Handle, 20, m_searchCombo, m_timeSpanItem);
        }

        /// <summary>
        /// Binds each lookup editor to the persistent type that fills its list. Both format-name
        /// and format-path lookups draw on FormatName. Image combo items are filled from JobState
        /// and MessageSeverity, with delegates that choose each item's image index. Date columns
        /// are registered per view, and selected columns get row tooltips or are excluded from
        /// customization and custom filtering.
        /// </summary>
        private void InitializeColumns() {
            m_lookupManager = new LookupDatasourceManager(this, XpoDbConnection.Instance);
            m_lookupManager.RegisterLookup(m_printerNameLookup, typeof(Printer));
            m_lookupManager.RegisterLookup(m_serverNameLookup, typeof(Server));
            m_lookupManager.RegisterLookup(m_jobNameLookup, typeof(JobName));
            m_lookupManager.RegisterLookup(m_userLookup, typeof(User));
            m_lookupManager.RegisterLookup(m_formatNameLookup, typeof(FormatName));
            m_lookupManager.RegisterLookup(m_formatPathLookup, typeof(FormatName));

            // Prefills the image combo items for enum-like types from the database through the
            // shared connection.
            m_comboHelper = new ImageComboPreQuery(XpoDbConnection.Instance);
            m_comboHelper.RegisterType(typeof(JobState), m_currentStatusComboEdit.Items);
            m_comboHelper.RegisterType(typeof(MessageSeverity), m_printMessageSeverityComboEdit.Items);
            m_comboHelper.RegisterType(typeof(JobState), m_jobStateComboEdit.Items);
            m_comboHelper.RegisterDelegate(typeof(JobState), new DelegateImageIndex(this.DetermineJobStateImageIndex));
            m_comboHelper.RegisterDelegate(typeof(MessageSeverity), new DelegateImageIndex(this.DetermineSeverityImageIndex));

            // Each view is linked to the column whose combo editor the helper fills.
            m_comboHelper.RegisterView(printJobsView, this.gridColumn40);
            m_comboHelper.RegisterView(gridJobStatus, this.colENU);
            m_comboHelper.RegisterView(gridPrintMessages, this.colSeverity);

            gridPrintMessages.RegisterDateColumn(colEventDateTime);
            gridPrintMessages.RegisterDateColumn(gridColumn12);
            gridJobStatus.RegisterDateColumn(colChangeDateTime);
            gridJobStatus.RegisterDateColumn(gridColumn13);
            printJobsView.RegisterDateColumn(gridColumn1);
            printJobsView.RegisterDateColumn(gridColumn9);

            // cState is reused; each new GridColumnState wraps a different column and is set up
            // right away.
            GridColumnState cState = new GridColumnState(gridColumn40);
            cState.QueryRowTooltip += new DelegateGridColumnRowTooltip(GetStatusRowDescription);
            cState = new GridColumnState(gridColumn7);
            cState.QueryRowTooltip += new DelegateGridColumnRowTooltip(GetPrinterRowDescription);
            // This column is hidden from the column customization list and from custom filtering.
            cState = new GridColumnState(gridColumn15);
            cState.ExcludeFromCustomization = true;
            cState.ExcludeFromCustomFiltering = true;
            cState = new GridColumnState(gridColumn8);
            cState.QueryRowTooltip += new DelegateGridColumnRowTooltip(GetComputerRowDescription);
            cState = new GridColumnState(gridColumn2);
            cState.QueryRowTooltip += new DelegateGridColumnRowTooltip(GetFormatRowDescription);
            cState.ExcludeFromCustomFiltering = true;
            cState = new GridColumnState(gridColumn6);
            cState.QueryRowTooltip += new DelegateGridColumnRowTooltip(GetFormatRowDescription);
            cState.ExcludeFromCustomFiltering = true;
        }

        /// <summary>
        /// Images are added in a fixed order, and an image's position in its collection is its
        /// index. Any code that picks status or severity images by index depends on this order.
        /// </summary>
        private void CustomizeComponent() {
            // Sets up images.
            m_statusIcons.AddImage(DataViewer.Properties.Resources.PrintStart);
            m_statusIcons.AddImage(DataViewer.Properties.Resources.PrintPause);
            m_statusIcons.AddImage(DataViewer.Properties.Resources.PrintCancel);
            m_statusIcons.AddImage(DataViewer.Properties.Resources.PrintComplete);
            m_statusIcons.AddImage(DataViewer.Properties.Resources.PrintError);
            m_statusIcons.AddImage(DataViewer.Properties.Resources.PrintUnknown);
            m_severityIcons.AddImage(BtSystem.UI.Properties.Resources.error);
            m_severityIcons.AddImage(BtSystem.UI.Properties.Resources.Warning);
            m_severityIcons.AddImage(DataViewer.Properties.Resources.Information);
            m_searchButtonImages.AddImage(DataViewer.Properties.Resources.Zoom);
            m_searchButtonImages.AddImage(DataViewer.Properties.Resources.Clear);      
            Support.CustomizeSuperTip(m_submit.SuperTip);
            Support.CustomizeSuperTip(m_searchCombo.SuperTip);
        }

        /// <summary>
        /// Tooltip for the status column, read from the row of whichever view raised the query. A
        /// missing row or a non-PrintJobSummary row throws, and the catch turns any failure into an
        /// empty tooltip.
        /// </summary>
        private string GetStatusRowDescription(GridColumnState state, int rowHandle) {
            try {
                PrintJobSummary printJob = state.View.GetRow(rowHandle) as PrintJobSummary;
                return printJob.CurrentStatusDescription;
            } catch { return ""; }
            
        }

        /// <summary>
        /// Loads the job's LabelFormat by FormatID from the current session and formats its
        /// tooltip. GetSession(false) is called with false, unlike a fresh-session request. Any
        /// failure yields "".
        /// </summary>
        private string GetFormatRowDescription(GridColumnState state, int rowHandle) {
            try {
                PrintJobSummary printJob = printJobsView.GetRow(rowHandle) as PrintJobSummary;
                Session session = XpoDbConnection.Instance.GetSession(false);
                Seagull.DataViewer.DataAccess.LabelFormat format = session.GetObjectByKey<Seagull.DataViewer.DataAccess.LabelFormat>(printJob.FormatID);
                return Seagull.DataViewer.DataAccess.LabelFormat.GetFormatTooltip(format);
            } catch { return ""; }
        }

        /// <summary>
        /// Same pattern as the format tooltip, keyed by ServerID into Server.
        /// </summary>
        private string GetComputerRowDescription(GridColumnState state, int rowHandle) {
            try {
                PrintJobSummary printJob = printJobsView.GetRow(rowHandle) as PrintJobSummary;
                Session session = XpoDbConnection.Instance.GetSession(false);
                Seagull.DataViewer.DataAccess.Server server = session.GetObjectByKey<Seagull.DataViewer.DataAccess.Server>(printJob.ServerID);
                return Seagull.DataViewer.DataAccess.Server.GetServerTooltip(server);
            } catch { return ""; }
        }

        /// <summary>
        /// Same pattern again, keyed by PrinterID into Printer.
        /// </summary>
        private string GetPrinterRowDescription(GridColumnState state, int rowHandle) {
            try {
                PrintJobSummary printJob = printJobsView.GetRow(rowHandle) as PrintJobSummary;
                Session session = XpoDbConnection.Instance.GetSession(false);
                Seagull.DataViewer.DataAccess.Printer printer = session.GetObjectByKey<Seagull.DataViewer.DataAccess.Printer>(printJob.PrinterID);
                return Seagull.DataViewer.DataAccess.Printer.GetPrinterTooltip(printer);
            } catch { return ""; }
        }

        /// <summary>
        /// Enables or disables every date, time, view and filter input together.
        /// </summary>
        public void EnableFilterControls(bool enabled) {
            m_view.Enabled = enabled;
            m_timeSpan.Enabled = enabled;
            m_dateFrom.Enabled = enabled;
            m_dateTo.Enabled = enabled;
            m_timeFrom.Enabled = enabled;
            m_timeTo.Enabled = enabled;
            m_filter.Enabled = enabled;
        }

        /// <summary>
        /// Raises NeedUpdate only when someone is subscribed.
        /// </summary>
        void CallUpdate() {
            if (NeedUpdate != null) {
                NeedUpdate();
            } 
        }

        void CallRowChanged() {
            if (RowChanged != null) {
                RowChanged();
            }
        }

        /// <summary>
        /// Overload whose single object parameter fits callbacks that pass a state object; the
        /// argument is ignored.
        /// </summary>
        void CallRowChanged(object state) {
            if (RowChanged != null) {
                RowChanged();
            }
        }
        /// <summary>
        /// Reads come straight from the view. Writes are sent to the UI thread with a synchronous
        /// Invoke when called from another thread.
        /// </summary>
        public bool SearchMode {
            get { return printJobsView.SearchMode; }
            set {
                if (InvokeRequired) {
                    DelegateBool searchModeDelegate = new DelegateBool(this.SetSearchModeInvoked);
                    Invoke(searchModeDelegate, new object[] { value });
                } else {
                    this.SetSearchModeInvoked(value);
                }
            }
        }
        /// <summary>
        /// Exceptions from the view are swallowed, so a failed switch leaves the previous mode.
        /// </summary>
        private void SetSearchModeInvoked(bool searchMode) {
            try {
                printJobsView.SearchMode = searchMode;
            } catch { }
        }
        /// <summary>
        /// With no subscriber the criteria is the empty string.
        /// </summary>
        string CallQueryPrintJobCriteria() {
            if (QueryPrintJobCriteria != null) { 
                return QueryPrintJobCriteria();
            }
            else {
                return "";
            }
        }
        internal event DelegateUpdate RowChanged;
        internal event DelegateLabelObject LabelRowChanged;
        internal event DelegateUpdate NeedUpdate;
        internal event DelegateCriteria QueryPrintJobCriteria;

        /// <summary>
        /// Returns true when any Server in the server lookup's data source has the local machine's
        /// name, compared without regard to case. Non-Server entries are skipped. An empty list or
        /// any exception, for example a data source the helper cannot read, returns false.
        /// </summary>
        public bool IsThisComputerAvailable() {
            IListServer servers;
            string computerName;

            try {
                servers = DxDataHelper.GetServerList(m_serverNameLookup.DataSource);
                computerName = Seagull.BtSystem.Support.Utils.LocalMachineName.ToLowerInvariant();;
                foreach (object server in servers) {
                    if (server is Server) {
                        Server serverValue = server as Server;
                        if (Seagull.BtSystem.Support.Utils.EqualInvariantCultureIgnoreCase(serverValue.Name, computerName)) {
                            return true;
                        }
                    }
                }
                return false;
            } catch {
                return false;
            }
        }
        internal void LoadState() {
            // OpenSubKey returns null when the key is absent, which is the first-run case handled
            // below.
            RegistryKey theKey = Registry.CurrentUser.OpenSubKey(RegistryPath);
            try {
                if (theKey == null) {
                    LoadDefaultState();
                    return;
                }
                // Each read casts the stored value. A missing value (null) or one of the wrong
                // kind throws, and the outer catch then stops the rest of the load. For example,
                // if "TimeSpan" is missing, no dates, layouts or view are restored, and
                // LoadDefaultState is not called either.
                m_timeSpan.SelectedIndex = (int)theKey.GetValue("TimeSpan");
                try {
                    // Dates and times are first read as FILETIME QWORDs, the format SaveState
                    // writes. If that fails, the string-valued name is parsed instead. If both
                    // fail, the control keeps its current value without ending the load.
                    m_dateFrom.DateTime = DateTime.FromFileTime((long)theKey.GetValue("DateFromFT"));
                } catch {
                    try { m_dateFrom.DateTime = DateTime.Parse((string)theKey.GetValue("DateFrom")); } catch { }
                }
                try {
                    m_dateTo.DateTime = DateTime.FromFileTime((long)theKey.GetValue("DateToFT"));
                } catch {
                    try { m_dateTo.DateTime = DateTime.Parse((string)theKey.GetValue("DateTo")); } catch { }
                }
                try {
                    m_timeFrom.Time = DateTime.FromFileTime((long)theKey.GetValue("TimeFromFT"));
                } catch {
                    try { m_timeFrom.Time = DateTime.Parse((string)theKey.GetValue("TimeFrom")); } catch { }
                }
                try {
                    m_timeTo.Time = DateTime.FromFileTime((long)theKey.GetValue("TimeToFT"));
                } catch {
                    try { m_timeTo.Time = DateTime.Parse((string)theKey.GetValue("TimeTo")); } catch { }
                }
                m_filterGroup.Expanded = bool.Parse((string)theKey.GetValue("FilterExpanded"));
                // The saved index selects a time-span item. An index outside Items throws and ends
                // the load before the grid layouts and view are restored.
                m_timeSpanItem.EditValue = this.m_timeSpanEdit.Items[(int)theKey.GetValue("UpperTimeSpanIndex")];

                string gridPath = RegistryPath + "\\";
                // Restores the all grid views.
                foreach (BaseView view in m_grid.ViewCollection) {
                    // Each view's layout lives in a subkey named after the view, matching the
                    // paths SaveState writes.
                    view.RestoreLayoutFromRegistry(gridPath + view.Name);
                }
                // The view selection is restored last, after the grid layouts.
                m_view.SelectedIndex = (int)theKey.GetValue("View");
            } catch (System.Exception) { 
            } finally {
                if (theKey != null) theKey.Close();
            }
        }

        internal void SaveState() {
            // CreateSubKey opens the key or creates it, so saving works on first run.
            RegistryKey theKey = Registry.CurrentUser.CreateSubKey(RegistryPath);
            try {
                if (theKey == null) {
                    return;
                }

                theKey.SetValue("View", m_view.SelectedIndex);
                theKey.SetValue("TimeSpan", m_timeSpan.SelectedIndex);
                // Dates and times are stored as FILETIME QWORDs so LoadState's primary read path
                // can cast them back to long.
                theKey.SetValue("DateFromFT", m_dateFrom.DateTime.ToFileTime(), RegistryValueKind.QWord);
                theKey.SetValue("DateToFT", m_dateTo.DateTime.ToFileTime(), RegistryValueKind.QWord);
                theKey.SetValue("TimeFromFT", m_timeFrom.Time.ToFileTime(), RegistryValueKind.QWord);
                theKey.SetValue("TimeToFT", m_timeTo.Time.ToFileTime(), RegistryValueKind.QWord);
                theKey.SetValue("FilterExpanded", m_filterGroup.Expanded.ToString());
                // The time-span item is stored as its position in Items, which LoadState uses as
                // an index.
                theKey.SetValue("UpperTimeSpanIndex", this.m_timeSpanEdit.Items.IndexOf(m_timeSpanItem.EditValue));

                //// Serializes the grids status.
                string gridPath = RegistryPath + "\\";

                // Saves all the grid views.
                foreach (BaseView view in m_grid.ViewCollection) {
                    view.SaveLayoutToRegistry(gridPath + view.Name);
                }

                // The main view's layout is also kept under a path for the filter kind in use.
                // DoApplyFilter restores from these paths when switching between Custom and preset
                // filters.
                if ((FilterTypes)m_lastFilter == FilterTypes.Custom) {
                    m_grid.MainView.SaveLayoutToRegistry(RegistryPathLastCustomGrid);
                } else if ((FilterTypes)m_lastFilter != FilterTypes.Custom) {
                    m_grid.MainView.SaveLayoutToRegistry(RegistryPathLastGrid);
                }
            } catch (System.Exception) { 
            } finally {
                if (theKey != null) theKey.Close();
            }
        }

        /// <summary>
        /// First-run defaults cover the last 24 hours: from now minus one day to now.
        /// </summary>
        private void LoadDefaultState() {
            m_dateFrom.DateTime = DateTime.Now.AddDays(-1);
            m_timeFrom.Time = DateTime.Now.AddDays(-1);
            m_dateTo.DateTime = DateTime.Now;
            m_timeTo.Time = DateTime.Now;
        }

        private void UpdateTitle() {
            ViewerPluginHelper.UpdateViewTitle(m_plugin, this.m_titleItem);
        }

        /// <summary>
        /// Shows or hides the toolbar time-span combo together with its static label.
        /// </summary>
        private void SetUpperTimeSpanVisible(bool visible) {
            if (visible) {
                barStaticItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                m_timeSpanItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            } else {
                barStaticItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                m_timeSpanItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
        }
        /// <summary>
        /// The toolbar time span and the custom filter controls are opposites: enabling custom
        /// controls hides the toolbar combo, and disabling them shows it.
        /// </summary>
        internal void AllowCustomControls(bool enable) {
            this.SetUpperTimeSpanVisible(!enable);
            m_filterManager.AllowCustomFilter = enable;
        }

        /// <summary>
        /// BeginUpdate and EndUpdate bracket the change so the grid redraws once, and the finally
        /// block ends the update even if the work throws.
        /// </summary>
        internal void ApplyFilter(FilterTypes filterType, TimeSpans timeSpan) {
            try {
                m_grid.BeginUpdate();
                DoApplyFilter(filterType, timeSpan);
            } finally {
                m_grid.EndUpdate();
            }
        }
        /// <summary>
        /// Applies a filter type to the main view. It swaps saved layouts when crossing between
        /// Custom and preset filters, records the new type, shows or hides custom controls, and
        /// sets preset grouping. All exceptions are swallowed, so a failure leaves the grid partly
        /// updated.
        /// </summary>
        private void DoApplyFilter(FilterTypes filterType, TimeSpans timeSpan) {
            try {
                UpdateTitle(); 
                SGridView view = m_grid.MainView as SGridView;

                // Entering a preset filter from Custom first saves the current layout as the
                // custom layout, then restores the preset layout. For example, when last=Custom
                // and new=ByPrinter, it saves to RegistryPathLastCustomGrid and loads
                // RegistryPathLastGrid. When m_lastFilter is zero, nothing is saved and only the
                // restore runs. Preset-to-preset switches skip both blocks.
                if (((FilterTypes)m_lastFilter == FilterTypes.Custom && filterType != FilterTypes.Custom) ||
                    ((FilterTypes)m_lastFilter == 0 && filterType != FilterTypes.Custom)) {
                    try {
                        if ((FilterTypes)m_lastFilter != 0) {
                            view.SaveLayoutToRegistry(RegistryPathLastCustomGrid);
                        }
                        view.RestoreLayoutFromRegistry(RegistryPathLastGrid);
                    } catch {
                    }
                } if (((FilterTypes)m_lastFilter != FilterTypes.Custom && filterType == FilterTypes.Custom) ||
                    ((FilterTypes)m_lastFilter == 0 && filterType == FilterTypes.Custom)) {
                    // The mirror case: entering Custom saves the preset layout and restores the
                    // custom one. For example, when last=ByComputer and new=Custom, it saves to
                    // RegistryPathLastGrid and loads RegistryPathLastCustomGrid.
                    try {
                        if ((FilterTypes)m_lastFilter != 0) {
                            view.SaveLayoutToRegistry(RegistryPathLastGrid);
                        }
                        view.RestoreLayoutFromRegistry(RegistryPathLastCustomGrid);
                    } catch {
                    }
                }
                // Recorded before the branches below, so the next call compares against this
                // filter type.
                m_lastFilter = filterType;

                // Custom leaves grouping open to the user. The filter string is not rewritten
                // while the filter box has focus, so text being typed is not replaced.
                if (filterType == FilterTypes.Custom) {
                    view.GroupEnabled = true;
                    AllowCustomControls(true);
                    if (this.m_filterFocused) {
                        return;
                    }
                    UpdateFilterString();
                    return;
                }
                // Preset filters always refresh the filter string and hide the custom controls.
                UpdateFilterString();
                AllowCustomControls(false);

                // ByPrinter groups first by the computer column (gridColumn8), then by the printer
                // column (gridColumn7). Grouping is rebuilt only when it differs, so matching
                // grouping and its expansion state are kept.
                if (filterType == FilterTypes.ByPrinter) {
                    if (gridColumn8.GroupIndex != 0 || gridColumn7.GroupIndex != 1 || view.GroupCount != 2) {
                        view.ClearGrouping();
                        gridColumn8.GroupIndex = 0; gridColumn7.GroupIndex = 1;
                        SGridView.ApplyPreferencesToGridView(view);
                    }
                } else if (filterType == FilterTypes.ByComputer) {
                    // ByComputer needs gridColumn8 as the only group. Grouping is rebuilt when
                    // that column is not first or there is more than one group.
                    if (gridColumn8.GroupIndex != 0 || view.GroupCount > 1) {
                        view.ClearGrouping(); gridColumn8.GroupIndex = 0;
                        SGridView.ApplyPreferencesToGridView(view);
                    }
                } else if (filterType == FilterTypes.ByLabelFormat) {
                    // ByLabelFormat groups by the format column gridColumn2 alone, using the same
                    // rebuild test.
                    if (gridColumn2.GroupIndex != 0 || view.GroupCount > 1) {
                        view.ClearGrouping(); gridColumn2.GroupIndex = 0;
                        SGridView.ApplyPreferencesToGridView(view);
                    }
                }else if (filterType != FilterTypes.ByLabelFormat && filterType != FilterTypes.ByPrinter && filterType != FilterTypes.ByComputer && filterType != 0 && view.GroupCount > 0) {
                    view.ClearGrouping();
                }

                // After a preset is applied, grouping is locked, so the user cannot regroup the
                // preset views.
                view.GroupEnabled = false;
            } catch (System.Exception) {
            }
        }
    }
}
