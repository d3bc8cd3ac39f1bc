/*
 * Shows security events in a server-mode grid and lets the user narrow them by a view choice (all,
 * login overrides, digital signatures, access denied, custom) and by a time range. The plugin
 * calls PopulateGrid, which either refreshes the bound grid or fills it asynchronously from a
 * server collection; both paths end in DoApplyFilter. DoApplyFilter swaps saved grid layouts
 * between custom and non-custom modes, forces the grouping for the chosen view, and has
 * UpdateFilterString build one criteria string for the grid. Column lookups are rebound whenever
 * the database session changes. View, dates, times and grid layouts persist under the current
 * user's registry through SaveState and LoadState. Localization reapplies resources while keeping
 * the user's times, selections and filter text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using Microsoft.Win32;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Support;
using Seagull.DataViewer.Plugin;
using Seagull.DataViewer.DataAccess;
using static Seagull.DataViewer.Support;
using Seagull.DataViewer.UI;
using Seagull.DataViewer.Reprint.Support;
using Seagull.Security;

namespace Seagull.DataViewer.UserActions {
    /// <summary>
    /// Hosts the filter panel, toolbar and grid, and keeps them in step with the plugin's current
    /// filter type and time span.
    /// </summary>
    internal class Main : UserControl, ILocalizable {
        private const string PromptCodeNone = "NONE";

        private readonly static string RegistryPath = ViewerPlugin.RegistryPath + @"\Main";
        /// <summary>
        /// Registry key holding the grid layout used while the Custom filter type is active.
        /// </summary>
        private readonly static string RegistryPathLastCustomGrid = RegistryPath + @"\LastCustomGrid";
        /// <summary>
        /// Registry key holding the grid layout used by every non-custom filter type; DoApplyFilter
        /// swaps between this key and the custom one.
        /// </summary>
        private readonly static string RegistryPathLastGrid = RegistryPath + @"\LastGrid";

        /// <summary>
        /// Positions of the entries in the m_view combo. They must follow the order of the five
        /// m_view resource items, because CreateFilterString() switches on m_view.SelectedIndex.
        /// </summary>
        private const int IndexFilterAll = 0;
        private const int IndexLoginOverrides = 1;
        private const int IndexDigitalSignatures = 2;
        private const int IndexAccessDenied = 3;
        private const int IndexFilterCustom = 4;

        #region designer

        private System.ComponentModel.IContainer components;
        private LayoutControl m_topLayout;
        private LayoutControlGroup layoutControlGroup1;
        private SimpleButton simpleButton1;
        private SFilterControl m_filter;
        private LayoutControlItem m_filterLayout;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlGroup m_filterLayoutGroup;
        private ComboBoxEdit m_timeSpan;
        private ComboBoxEdit m_view;
        private EmptySpaceItem emptySpaceItem2;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem m_timeSpanLayout;
        private TimeEdit m_timeFrom;
        private SDateEdit m_dateTo;
        private SDateEdit m_dateFrom;
        private EmptySpaceItem emptySpaceItem3;
        private LayoutControlItem m_dateFromLayout;
        private LayoutControlItem m_dateToLayout;
        private LayoutControlItem m_timeFromLayout;
        private EmptySpaceItem emptySpace;
        private TimeEdit m_timeTo;
        private LayoutControlItem m_timeToLayout;
        private SGridControl m_grid;
        private GridColumn m_columnTime;
        private GridColumn m_columnUTC;
        private LayoutControlItem layoutControlItem3;
        private SGridView m_eventsView;
        private EmptySpaceItem emptySpaceItem4;
        private EmptySpaceItem emptySpaceItem5;
        private BarManager barManager;
        private Bar toolBar;
        private BarStaticItem m_titleItem;
        private BarStaticItem barStaticItem2;
        private BarEditItem m_timeSpanItem;
        private RepositoryItemComboBox m_timeSpanItemEdit;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private GridColumn m_columnAction;
        private GridColumn m_columnUser;
        private GridColumn m_columnComputer;
        private GridColumn m_columnLoginOverride;
        private GridColumn m_columnDigitalSignature;
        private GridColumn m_columnApplication;
        private SRepositoryItemLookup m_userLookup;
        private GridView repositoryItemGridLookUpEdit1View;
        private SRepositoryItemLookup m_digitalSignatureLookup;
        private GridView gridView2;
        private SRepositoryItemLookup m_loginOverrideLookup;
        private GridView gridView3;
        private SRepositoryItemLookup m_serverLookup;
        private GridView gridView4;
        private GridColumn gridColumn12;
        private GridColumn gridColumn6;
        private GridColumn gridColumn11;
        private GridColumn gridColumn13;
        private RepositoryItemGridLookUpEdit m_permissionLookup;
        private GridView gridView1;
        private RepositoryItemGridLookUpEdit m_applicationLookup;
        private GridView gridView5;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
        private GridColumn m_columnEventTypeID;
        private RepositoryItemGridLookUpEdit m_eventTypeLookup;
        private GridView gridView6;
        private GridColumn gridColumn3;
        private GridColumn gridColumn4;

        /// <summary>
        /// Disposes the designer container, which owns the bar manager, then lets the base control
        /// release everything else.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout, toolbar and grid. The grid runs in server mode with no session
        /// provider, so it gets its data source later from PopulateGrid. Rows sort by EventDateTime
        /// descending, and the apply button is wired to OnApplyFilterButtonClick here.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Main));
            SuperToolTip superToolTip1 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem1 = new ToolTipTitleItem();
            ToolTipItem toolTipItem1 = new ToolTipItem();
            this.m_topLayout = new LayoutControl();
            this.m_timeTo = new TimeEdit();
            this.m_timeFrom = new TimeEdit();
            this.m_dateTo = new SDateEdit();
            this.m_dateFrom = new SDateEdit();
            this.m_timeSpan = new ComboBoxEdit();
            this.simpleButton1 = new SimpleButton();
            this.m_filter = new SFilterControl();
            this.m_grid = new SGridControl();
            this.m_eventsView = new SGridView();
            this.m_columnTime = new GridColumn();
            this.m_columnUTC = new GridColumn();
            this.m_columnEventTypeID = new GridColumn();
            this.m_eventTypeLookup = new RepositoryItemGridLookUpEdit();
            this.gridView6 = new GridView();
            this.gridColumn3 = new GridColumn();
            this.m_columnUser = new GridColumn();
            this.m_userLookup = new SRepositoryItemLookup();
            this.repositoryItemGridLookUpEdit1View = new GridView();
            this.gridColumn12 = new GridColumn();
            this.m_columnLoginOverride = new GridColumn();
            this.m_loginOverrideLookup = new SRepositoryItemLookup();
            this.gridView3 = new GridView();
            this.gridColumn11 = new GridColumn();
            this.m_columnDigitalSignature = new GridColumn();
            this.m_digitalSignatureLookup = new SRepositoryItemLookup();
            this.gridView2 = new GridView();
            this.gridColumn13 = new GridColumn();
            this.m_columnComputer = new GridColumn();
            this.m_serverLookup = new SRepositoryItemLookup();
            this.gridView4 = new GridView();
            this.gridColumn6 = new GridColumn();
            this.m_columnApplication = new GridColumn();
            this.m_applicationLookup = new RepositoryItemGridLookUpEdit();
            this.gridView5 = new GridView();
            this.gridColumn1 = new GridColumn();
            this.m_columnAction = new GridColumn();
            this.m_permissionLookup = new RepositoryItemGridLookUpEdit();
            this.gridView1 = new GridView();
            this.gridColumn2 = new GridColumn();
            this.gridColumn4 = new GridColumn();
            this.m_view = new ComboBoxEdit();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.m_filterLayoutGroup = new LayoutControlGroup();
            this.layoutControlItem2 = new LayoutControlItem();
            this.m_timeSpanLayout = new LayoutControlItem();
            this.emptySpaceItem3 = new EmptySpaceItem();
            this.m_dateFromLayout = new LayoutControlItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this.emptySpace = new EmptySpaceItem();
            this.m_timeToLayout = new LayoutControlItem();
            this.m_filterLayout = new LayoutControlItem();
            this.emptySpaceItem4 = new EmptySpaceItem();
            this.layoutControlItem5 = new LayoutControlItem();
            this.emptySpaceItem5 = new EmptySpaceItem();
            this.m_dateToLayout = new LayoutControlItem();
            this.m_timeFromLayout = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.barManager = new BarManager(this.components);
            this.toolBar = new Bar();
            this.m_titleItem = new BarStaticItem();
            this.barStaticItem2 = new BarStaticItem();
            this.m_timeSpanItem = new BarEditItem();
            this.m_timeSpanItemEdit = new RepositoryItemComboBox();
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            ((ISupportInitialize)(this.m_topLayout)).BeginInit();
            this.m_topLayout.SuspendLayout();
            ((ISupportInitialize)(this.m_timeTo.Properties)).BeginInit();
            ((ISupportInitialize)(this.m_timeFrom.Properties)).BeginInit();
            ((ISupportInitialize)(this.m_dateTo.Properties.VistaTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.m_dateTo.Properties)).BeginInit();
            ((ISupportInitialize)(this.m_dateFrom.Properties.VistaTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.m_dateFrom.Properties)).BeginInit();
            ((ISupportInitialize)(this.m_timeSpan.Properties)).BeginInit();
            ((ISupportInitialize)(this.m_grid)).BeginInit();
            ((ISupportInitialize)(this.m_eventsView)).BeginInit();
            ((ISupportInitialize)(this.m_eventTypeLookup)).BeginInit();
            ((ISupportInitialize)(this.gridView6)).BeginInit();
            ((ISupportInitialize)(this.m_userLookup)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).BeginInit();
            ((ISupportInitialize)(this.m_loginOverrideLookup)).BeginInit();
            ((ISupportInitialize)(this.gridView3)).BeginInit();
            ((ISupportInitialize)(this.m_digitalSignatureLookup)).BeginInit();
            ((ISupportInitialize)(this.gridView2)).BeginInit();
            ((ISupportInitialize)(this.m_serverLookup)).BeginInit();
            ((ISupportInitialize)(this.gridView4)).BeginInit();
            ((ISupportInitialize)(this.m_applicationLookup)).BeginInit();
            ((ISupportInitialize)(this.gridView5)).BeginInit();
            ((ISupportInitialize)(this.m_permissionLookup)).BeginInit();
            ((ISupportInitialize)(this.gridView1)).BeginInit();
            ((ISupportInitialize)(this.m_view.Properties)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(this.m_filterLayoutGroup)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((ISupportInitialize)(this.m_timeSpanLayout)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((ISupportInitialize)(this.m_dateFromLayout)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((ISupportInitialize)(this.emptySpace)).BeginInit();
            ((ISupportInitialize)(this.m_timeToLayout)).BeginInit();
            ((ISupportInitialize)(this.m_filterLayout)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((ISupportInitialize)(this.m_dateToLayout)).BeginInit();
            ((ISupportInitialize)(this.m_timeFromLayout)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((ISupportInitialize)(this.barManager)).BeginInit();
            ((ISupportInitialize)(this.m_timeSpanItemEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // m_topLayout
            // 
            this.m_topLayout.AllowCustomizationMenu = false;
            resources.ApplyResources(this.m_topLayout, "m_topLayout");
            this.m_topLayout.Controls.Add(this.m_timeTo);
            this.m_topLayout.Controls.Add(this.m_timeFrom);
            this.m_topLayout.Controls.Add(this.m_dateTo);
            this.m_topLayout.Controls.Add(this.m_dateFrom);
            this.m_topLayout.Controls.Add(this.m_timeSpan);
            this.m_topLayout.Controls.Add(this.simpleButton1);
            this.m_topLayout.Controls.Add(this.m_filter);
            this.m_topLayout.Controls.Add(this.m_view);
            this.m_topLayout.LookAndFeel.SkinName = "Blue";
            this.m_topLayout.Name = "m_topLayout";
            this.m_topLayout.Root = this.layoutControlGroup1;
            // 
            // m_timeTo
            // 
            resources.ApplyResources(this.m_timeTo, "m_timeTo");
            this.m_timeTo.Name = "m_timeTo";
            this.m_timeTo.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton()});
            this.m_timeTo.StyleController = this.m_topLayout;
            // 
            // m_timeFrom
            // 
            resources.ApplyResources(this.m_timeFrom, "m_timeFrom");
            this.m_timeFrom.Name = "m_timeFrom";
            this.m_timeFrom.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton()});
            this.m_timeFrom.StyleController = this.m_topLayout;
            // 
            // m_dateTo
            // 
            this.m_dateTo.EditValue = null;
            resources.ApplyResources(this.m_dateTo, "m_dateTo");
            this.m_dateTo.Name = "m_dateTo";
            this.m_dateTo.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("m_dateTo.Properties.Buttons"))))});
            this.m_dateTo.Properties.VistaDisplayMode = DefaultBoolean.False;
            this.m_dateTo.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] {
                new EditorButton()});
            this.m_dateTo.StyleController = this.m_topLayout;
            // 
            // m_dateFrom
            // 
            this.m_dateFrom.EditValue = null;
            resources.ApplyResources(this.m_dateFrom, "m_dateFrom");
            this.m_dateFrom.Name = "m_dateFrom";
            this.m_dateFrom.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("m_dateFrom.Properties.Buttons"))))});
            this.m_dateFrom.Properties.VistaDisplayMode = DefaultBoolean.False;
            this.m_dateFrom.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] {
                new EditorButton()});
            this.m_dateFrom.StyleController = this.m_topLayout;
            // 
            // m_timeSpan
            // 
            resources.ApplyResources(this.m_timeSpan, "m_timeSpan");
            this.m_timeSpan.Name = "m_timeSpan";
            this.m_timeSpan.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("m_timeSpan.Properties.Buttons"))))});
            this.m_timeSpan.Properties.Items.AddRange(new object[] {
                resources.GetString("m_timeSpan.Properties.Items"),
                resources.GetString("m_timeSpan.Properties.Items1"),
                resources.GetString("m_timeSpan.Properties.Items2"),
                resources.GetString("m_timeSpan.Properties.Items3"),
                resources.GetString("m_timeSpan.Properties.Items4")});
            this.m_timeSpan.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            this.m_timeSpan.StyleController = this.m_topLayout;
            // 
            // simpleButton1
            // 
            resources.ApplyResources(this.simpleButton1, "simpleButton1");
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.StyleController = this.m_topLayout;
            resources.ApplyResources(toolTipTitleItem1, "toolTipTitleItem1");
            toolTipItem1.LeftIndent = 6;
            resources.ApplyResources(toolTipItem1, "toolTipItem1");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.simpleButton1.SuperTip = superToolTip1;
            this.simpleButton1.Click += new System.EventHandler(this.OnApplyFilterButtonClick);
            // 
            // m_filter
            // 
            resources.ApplyResources(this.m_filter, "m_filter");
            this.m_filter.Name = "m_filter";
            this.m_filter.SourceControl = this.m_grid;
            // 
            // m_grid
            // 
            resources.ApplyResources(this.m_grid, "m_grid");
            this.m_grid.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.m_grid.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.m_grid.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.m_grid.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.m_grid.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.m_grid.EmbeddedNavigator.Name = "";
            this.m_grid.EmbeddedNavigator.TextStringFormat = resources.GetString("m_grid.EmbeddedNavigator.TextStringFormat");
            this.m_grid.FormsUseDefaultLookAndFeel = false;
            this.m_grid.LookAndFeel.SkinName = "Blue";
            this.m_grid.MainView = this.m_eventsView;
            this.m_grid.Name = "m_grid";
            this.m_grid.RepositoryItems.AddRange(new RepositoryItem[] {
                this.m_userLookup,
                this.m_digitalSignatureLookup,
                this.m_loginOverrideLookup,
                this.m_serverLookup,
                this.m_permissionLookup,
                this.m_applicationLookup,
                this.m_eventTypeLookup});
            this.m_grid.ServerMode = true;
            this.m_grid.SessionProvider = null;
            this.m_grid.UseEmbeddedNavigator = true;
            this.m_grid.ViewCollection.AddRange(new BaseView[] {
                this.m_eventsView});
            // 
            // m_eventsView
            // 
            this.m_eventsView.Appearance.Empty.BackColor = System.Drawing.Color.Gray;
            this.m_eventsView.Appearance.Empty.BackColor2 = System.Drawing.Color.Gray;
            this.m_eventsView.Appearance.Empty.BorderColor = System.Drawing.Color.Gray;
            this.m_eventsView.Appearance.Empty.Options.UseBackColor = true;
            this.m_eventsView.Appearance.Empty.Options.UseBorderColor = true;
            this.m_eventsView.Appearance.FocusedRow.BackColor = System.Drawing.Color.RoyalBlue;
            this.m_eventsView.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.m_eventsView.Appearance.FocusedRow.Options.UseBackColor = true;
            this.m_eventsView.Appearance.FocusedRow.Options.UseForeColor = true;
            this.m_eventsView.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.LightGray;
            this.m_eventsView.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.Black;
            this.m_eventsView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.m_eventsView.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.m_eventsView.BestFitMaxRowCount = 0;
            this.m_eventsView.BorderStyle = BorderStyles.NoBorder;
            this.m_eventsView.Columns.AddRange(new GridColumn[] {
                this.m_columnTime,
                this.m_columnUTC,
                this.m_columnEventTypeID,
                this.m_columnUser,
                this.m_columnLoginOverride,
                this.m_columnDigitalSignature,
                this.m_columnComputer,
                this.m_columnApplication,
                this.m_columnAction});
            this.m_eventsView.EmptyMessage = "There is no data available for this view.";
            this.m_eventsView.GridControl = this.m_grid;
            this.m_eventsView.GroupEnabled = true;
            this.m_eventsView.Name = "m_eventsView";
            this.m_eventsView.OptionsFilter.AllowFilterEditor = false;
            this.m_eventsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_eventsView.RetrievingMessage = "Retrieving Information...";
            this.m_eventsView.SearchMode = false;
            this.m_eventsView.ShowRetrievingMessage = false;
            this.m_eventsView.SortInfo.AddRange(new GridColumnSortInfo[] {
                new GridColumnSortInfo(this.m_columnTime, DevExpress.Data.ColumnSortOrder.Descending)});
            // 
            // m_columnTime
            // 
            this.m_columnTime.AppearanceCell.Options.UseTextOptions = true;
            this.m_columnTime.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            resources.ApplyResources(this.m_columnTime, "m_columnTime");
            this.m_columnTime.FieldName = "EventDateTime";
            this.m_columnTime.Name = "m_columnTime";
            this.m_columnTime.OptionsColumn.AllowEdit = false;
            this.m_columnTime.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this.m_columnTime.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this.m_columnTime.OptionsColumn.ReadOnly = true;
            // 
            // m_columnUTC
            // 
            this.m_columnUTC.AppearanceCell.Options.UseTextOptions = true;
            this.m_columnUTC.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            resources.ApplyResources(this.m_columnUTC, "m_columnUTC");
            this.m_columnUTC.FieldName = "UTC";
            this.m_columnUTC.Name = "m_columnUTC";
            this.m_columnUTC.OptionsColumn.AllowEdit = false;
            this.m_columnUTC.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this.m_columnUTC.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this.m_columnUTC.OptionsColumn.ReadOnly = true;
            this.m_columnUTC.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            // 
            // m_columnEventTypeID
            // 
            resources.ApplyResources(this.m_columnEventTypeID, "m_columnEventTypeID");
            this.m_columnEventTypeID.ColumnEdit = this.m_eventTypeLookup;
            this.m_columnEventTypeID.FieldName = "EventTypeID";
            this.m_columnEventTypeID.Name = "m_columnEventTypeID";
            // 
            // m_eventTypeLookup
            // 
            resources.ApplyResources(this.m_eventTypeLookup, "m_eventTypeLookup");
            this.m_eventTypeLookup.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("m_eventTypeLookup.Buttons"))))});
            this.m_eventTypeLookup.DisplayMember = "Description";
            this.m_eventTypeLookup.Name = "m_eventTypeLookup";
            this.m_eventTypeLookup.ValueMember = "Value";
            this.m_eventTypeLookup.View = this.gridView6;
            // 
            // gridView6
            // 
            this.gridView6.Columns.AddRange(new GridColumn[] {
                this.gridColumn3});
            this.gridView6.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            this.gridView6.Name = "gridView6";
            this.gridView6.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView6.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn3
            // 
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.FieldName = "Description";
            this.gridColumn3.Name = "gridColumn3";
            // 
            // m_columnUser
            // 
            resources.ApplyResources(this.m_columnUser, "m_columnUser");
            this.m_columnUser.ColumnEdit = this.m_userLookup;
            this.m_columnUser.FieldName = "UserID";
            this.m_columnUser.Name = "m_columnUser";
            this.m_columnUser.OptionsColumn.AllowEdit = false;
            this.m_columnUser.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this.m_columnUser.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this.m_columnUser.OptionsColumn.ReadOnly = true;
            // 
            // m_userLookup
            // 
            resources.ApplyResources(this.m_userLookup, "m_userLookup");
            this.m_userLookup.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("m_userLookup.Buttons"))))});
            this.m_userLookup.DisplayMember = "Name";
            this.m_userLookup.Name = "m_userLookup";
            this.m_userLookup.NoneText = "Unknown";
            this.m_userLookup.ValueMember = "UserID";
            this.m_userLookup.View = this.repositoryItemGridLookUpEdit1View;
            // 
            // repositoryItemGridLookUpEdit1View
            // 
            this.repositoryItemGridLookUpEdit1View.Columns.AddRange(new GridColumn[] {
                this.gridColumn12});
            this.repositoryItemGridLookUpEdit1View.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            this.repositoryItemGridLookUpEdit1View.Name = "repositoryItemGridLookUpEdit1View";
            this.repositoryItemGridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.repositoryItemGridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn12
            // 
            resources.ApplyResources(this.gridColumn12, "gridColumn12");
            this.gridColumn12.FieldName = "Name";
            this.gridColumn12.Name = "gridColumn12";
            // 
            // m_columnLoginOverride
            // 
            this.m_columnLoginOverride.AppearanceCell.Options.UseTextOptions = true;
            this.m_columnLoginOverride.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            resources.ApplyResources(this.m_columnLoginOverride, "m_columnLoginOverride");
            this.m_columnLoginOverride.ColumnEdit = this.m_loginOverrideLookup;
            this.m_columnLoginOverride.FieldName = "LoginOverrideID";
            this.m_columnLoginOverride.Name = "m_columnLoginOverride";
            this.m_columnLoginOverride.OptionsColumn.AllowEdit = false;
            this.m_columnLoginOverride.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this.m_columnLoginOverride.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this.m_columnLoginOverride.OptionsColumn.ReadOnly = true;
            // 
            // m_loginOverrideLookup
            // 
            resources.ApplyResources(this.m_loginOverrideLookup, "m_loginOverrideLookup");
            this.m_loginOverrideLookup.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("m_loginOverrideLookup.Buttons"))))});
            this.m_loginOverrideLookup.DisplayMember = "Name";
            this.m_loginOverrideLookup.Name = "m_loginOverrideLookup";
            this.m_loginOverrideLookup.NoneText = "Cancelled";
            this.m_loginOverrideLookup.ValueMember = "UserID";
            this.m_loginOverrideLookup.View = this.gridView3;
            // 
            // gridView3
            // 
            this.gridView3.Columns.AddRange(new GridColumn[] {
                this.gridColumn11});
            this.gridView3.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView3.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn11
            // 
            resources.ApplyResources(this.gridColumn11, "gridColumn11");
            this.gridColumn11.FieldName = "Name";
            this.gridColumn11.Name = "gridColumn11";
            // 
            // m_columnDigitalSignature
            // 
            resources.ApplyResources(this.m_columnDigitalSignature, "m_columnDigitalSignature");
            this.m_columnDigitalSignature.ColumnEdit = this.m_digitalSignatureLookup;
            this.m_columnDigitalSignature.FieldName = "DigitalSignatureID";
            this.m_columnDigitalSignature.Name = "m_columnDigitalSignature";
            this.m_columnDigitalSignature.OptionsColumn.AllowEdit = false;
            this.m_columnDigitalSignature.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this.m_columnDigitalSignature.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this.m_columnDigitalSignature.OptionsColumn.ReadOnly = true;
            // 
            // m_digitalSignatureLookup
            // 
            resources.ApplyResources(this.m_digitalSignatureLookup, "m_digitalSignatureLookup");
            this.m_digitalSignatureLookup.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("m_digitalSignatureLookup.Buttons"))))});
            this.m_digitalSignatureLookup.DisplayMember = "Name";
            this.m_digitalSignatureLookup.Name = "m_digitalSignatureLookup";
            this.m_digitalSignatureLookup.NoneText = "Cancelled";
            this.m_digitalSignatureLookup.ValueMember = "UserID";
            this.m_digitalSignatureLookup.View = this.gridView2;
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new GridColumn[] {
                this.gridColumn13});
            this.gridView2.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn13
            // 
            resources.ApplyResources(this.gridColumn13, "gridColumn13");
            this.gridColumn13.FieldName = "Name";
            this.gridColumn13.Name = "gridColumn13";
            // 
            // m_columnComputer
            // 
            resources.ApplyResources(this.m_columnComputer, "m_columnComputer");
            this.m_columnComputer.ColumnEdit = this.m_serverLookup;
            this.m_columnComputer.FieldName = "ServerID";
            this.m_columnComputer.Name = "m_columnComputer";
            this.m_columnComputer.OptionsColumn.AllowEdit = false;
            this.m_columnComputer.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this.m_columnComputer.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this.m_columnComputer.OptionsColumn.ReadOnly = true;
            // 
            // m_serverLookup
            // 
            resources.ApplyResources(this.m_serverLookup, "m_serverLookup");
            this.m_serverLookup.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("m_serverLookup.Buttons"))))});
            this.m_serverLookup.DisplayMember = "Description";
            this.m_serverLookup.Name = "m_serverLookup";
            this.m_serverLookup.NoneText = "Unknown";
            this.m_serverLookup.ValueMember = "ServerID";
            this.m_serverLookup.View = this.gridView4;
            // 
            // gridView4
            // 
            this.gridView4.Columns.AddRange(new GridColumn[] {
                this.gridColumn6});
            this.gridView4.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            this.gridView4.Name = "gridView4";
            this.gridView4.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView4.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn6
            // 
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.FieldName = "Description";
            this.gridColumn6.Name = "gridColumn6";
            // 
            // m_columnApplication
            // 
            this.m_columnApplication.AppearanceCell.Options.UseTextOptions = true;
            this.m_columnApplication.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            resources.ApplyResources(this.m_columnApplication, "m_columnApplication");
            this.m_columnApplication.ColumnEdit = this.m_applicationLookup;
            this.m_columnApplication.FieldName = "Application";
            this.m_columnApplication.Name = "m_columnApplication";
            this.m_columnApplication.OptionsColumn.AllowEdit = false;
            this.m_columnApplication.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this.m_columnApplication.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this.m_columnApplication.OptionsColumn.ReadOnly = true;
            // 
            // m_applicationLookup
            // 
            resources.ApplyResources(this.m_applicationLookup, "m_applicationLookup");
            this.m_applicationLookup.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("m_applicationLookup.Buttons"))))});
            this.m_applicationLookup.DisplayMember = "ApplicationString";
            this.m_applicationLookup.Name = "m_applicationLookup";
            this.m_applicationLookup.ValueMember = "Application";
            this.m_applicationLookup.View = this.gridView5;
            // 
            // gridView5
            // 
            this.gridView5.Columns.AddRange(new GridColumn[] {
                this.gridColumn1});
            this.gridView5.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            this.gridView5.Name = "gridView5";
            this.gridView5.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView5.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "ApplicationString";
            this.gridColumn1.Name = "gridColumn1";
            // 
            // m_columnAction
            // 
            this.m_columnAction.AppearanceCell.Options.UseTextOptions = true;
            this.m_columnAction.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            resources.ApplyResources(this.m_columnAction, "m_columnAction");
            this.m_columnAction.ColumnEdit = this.m_permissionLookup;
            this.m_columnAction.FieldName = "Permission";
            this.m_columnAction.Name = "m_columnAction";
            this.m_columnAction.OptionsColumn.AllowEdit = false;
            this.m_columnAction.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this.m_columnAction.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this.m_columnAction.OptionsColumn.ReadOnly = true;
            // 
            // m_permissionLookup
            // 
            resources.ApplyResources(this.m_permissionLookup, "m_permissionLookup");
            this.m_permissionLookup.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("m_permissionLookup.Buttons"))))});
            this.m_permissionLookup.DisplayMember = "PermissionString";
            this.m_permissionLookup.Name = "m_permissionLookup";
            this.m_permissionLookup.ValueMember = "Permission";
            this.m_permissionLookup.View = this.gridView1;
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new GridColumn[] {
                this.gridColumn2,
                this.gridColumn4});
            this.gridView1.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "ApplicationString";
            this.gridColumn2.Name = "gridColumn2";
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "PermissionString";
            this.gridColumn4.Name = "gridColumn4";
            // 
            // m_view
            // 
            resources.ApplyResources(this.m_view, "m_view");
            this.m_view.MaximumSize = new System.Drawing.Size(151, 20);
            this.m_view.MinimumSize = new System.Drawing.Size(151, 20);
            this.m_view.Name = "m_view";
            this.m_view.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("m_view.Properties.Buttons"))))});
            this.m_view.Properties.Items.AddRange(new object[] {
                resources.GetString("m_view.Properties.Items"),
                resources.GetString("m_view.Properties.Items1"),
                resources.GetString("m_view.Properties.Items2"),
                resources.GetString("m_view.Properties.Items3"),
                resources.GetString("m_view.Properties.Items4")});
            this.m_view.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            this.m_view.StyleController = this.m_topLayout;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
                this.m_filterLayoutGroup});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1027, 227);
            this.layoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // m_filterLayoutGroup
            // 
            resources.ApplyResources(this.m_filterLayoutGroup, "m_filterLayoutGroup");
            this.m_filterLayoutGroup.ExpandButtonVisible = true;
            this.m_filterLayoutGroup.Items.AddRange(new BaseLayoutItem[] {
                this.layoutControlItem2,
                this.m_timeSpanLayout,
                this.emptySpaceItem3,
                this.m_dateFromLayout,
                this.emptySpaceItem2,
                this.emptySpace,
                this.m_timeToLayout,
                this.m_filterLayout,
                this.emptySpaceItem4,
                this.layoutControlItem5,
                this.emptySpaceItem5,
                this.m_dateToLayout,
                this.m_timeFromLayout});
            this.m_filterLayoutGroup.Location = new System.Drawing.Point(0, 0);
            this.m_filterLayoutGroup.Name = "m_filterLayoutGroup";
            this.m_filterLayoutGroup.Size = new System.Drawing.Size(1025, 225);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.simpleButton1;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(905, 0);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(114, 33);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(114, 33);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(114, 33);
            this.layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem2.TextLocation = Locations.Left;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // m_timeSpanLayout
            // 
            this.m_timeSpanLayout.Control = this.m_timeSpan;
            resources.ApplyResources(this.m_timeSpanLayout, "m_timeSpanLayout");
            this.m_timeSpanLayout.Location = new System.Drawing.Point(0, 31);
            this.m_timeSpanLayout.MaxSize = new System.Drawing.Size(218, 24);
            this.m_timeSpanLayout.MinSize = new System.Drawing.Size(218, 24);
            this.m_timeSpanLayout.Name = "m_timeSpanLayout";
            this.m_timeSpanLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 0, 5);
            this.m_timeSpanLayout.Size = new System.Drawing.Size(218, 24);
            this.m_timeSpanLayout.SizeConstraintsType = SizeConstraintsType.Custom;
            this.m_timeSpanLayout.TextLocation = Locations.Left;
            this.m_timeSpanLayout.TextSize = new System.Drawing.Size(53, 20);
            // 
            // emptySpaceItem3
            // 
            resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
            this.emptySpaceItem3.Location = new System.Drawing.Point(905, 33);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(110, 30);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(114, 70);
            this.emptySpaceItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // m_dateFromLayout
            // 
            this.m_dateFromLayout.Control = this.m_dateFrom;
            resources.ApplyResources(this.m_dateFromLayout, "m_dateFromLayout");
            this.m_dateFromLayout.Location = new System.Drawing.Point(0, 55);
            this.m_dateFromLayout.MaxSize = new System.Drawing.Size(218, 24);
            this.m_dateFromLayout.MinSize = new System.Drawing.Size(218, 24);
            this.m_dateFromLayout.Name = "m_dateFromLayout";
            this.m_dateFromLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 0, 5);
            this.m_dateFromLayout.Size = new System.Drawing.Size(218, 24);
            this.m_dateFromLayout.SizeConstraintsType = SizeConstraintsType.Custom;
            this.m_dateFromLayout.TextLocation = Locations.Left;
            this.m_dateFromLayout.TextSize = new System.Drawing.Size(53, 20);
            // 
            // emptySpaceItem2
            // 
            resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
            this.emptySpaceItem2.Location = new System.Drawing.Point(396, 0);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(110, 30);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(228, 103);
            this.emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpace
            // 
            resources.ApplyResources(this.emptySpace, "emptySpace");
            this.emptySpace.Location = new System.Drawing.Point(624, 0);
            this.emptySpace.Name = "emptySpace";
            this.emptySpace.Size = new System.Drawing.Size(281, 103);
            this.emptySpace.TextSize = new System.Drawing.Size(0, 0);
            // 
            // m_timeToLayout
            // 
            this.m_timeToLayout.Control = this.m_timeTo;
            resources.ApplyResources(this.m_timeToLayout, "m_timeToLayout");
            this.m_timeToLayout.Location = new System.Drawing.Point(218, 79);
            this.m_timeToLayout.MaxSize = new System.Drawing.Size(178, 24);
            this.m_timeToLayout.MinSize = new System.Drawing.Size(178, 24);
            this.m_timeToLayout.Name = "m_timeToLayout";
            this.m_timeToLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 3, 0, 5);
            this.m_timeToLayout.Size = new System.Drawing.Size(178, 24);
            this.m_timeToLayout.SizeConstraintsType = SizeConstraintsType.Custom;
            this.m_timeToLayout.TextAlignMode = TextAlignModeItem.AutoSize;
            this.m_timeToLayout.TextLocation = Locations.Left;
            this.m_timeToLayout.TextSize = new System.Drawing.Size(0, 0);
            this.m_timeToLayout.TextToControlDistance = 0;
            this.m_timeToLayout.TextVisible = false;
            // 
            // m_filterLayout
            // 
            this.m_filterLayout.Control = this.m_filter;
            resources.ApplyResources(this.m_filterLayout, "m_filterLayout");
            this.m_filterLayout.Location = new System.Drawing.Point(0, 103);
            this.m_filterLayout.MinSize = new System.Drawing.Size(153, 34);
            this.m_filterLayout.Name = "m_filterLayout";
            this.m_filterLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 0, 12);
            this.m_filterLayout.Size = new System.Drawing.Size(1019, 98);
            this.m_filterLayout.SizeConstraintsType = SizeConstraintsType.Custom;
            this.m_filterLayout.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 0, 0);
            this.m_filterLayout.TextLocation = Locations.Left;
            this.m_filterLayout.TextSize = new System.Drawing.Size(0, 0);
            this.m_filterLayout.TextToControlDistance = 0;
            this.m_filterLayout.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            resources.ApplyResources(this.emptySpaceItem4, "emptySpaceItem4");
            this.emptySpaceItem4.Location = new System.Drawing.Point(218, 0);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(178, 31);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.m_view;
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(218, 31);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(218, 31);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 5, 5);
            this.layoutControlItem5.Size = new System.Drawing.Size(218, 31);
            this.layoutControlItem5.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem5.TextLocation = Locations.Left;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(53, 20);
            // 
            // emptySpaceItem5
            // 
            resources.ApplyResources(this.emptySpaceItem5, "emptySpaceItem5");
            this.emptySpaceItem5.Location = new System.Drawing.Point(218, 31);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(178, 24);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // m_dateToLayout
            // 
            this.m_dateToLayout.Control = this.m_dateTo;
            resources.ApplyResources(this.m_dateToLayout, "m_dateToLayout");
            this.m_dateToLayout.Location = new System.Drawing.Point(0, 79);
            this.m_dateToLayout.MaxSize = new System.Drawing.Size(178, 24);
            this.m_dateToLayout.MinSize = new System.Drawing.Size(178, 24);
            this.m_dateToLayout.Name = "m_dateToLayout";
            this.m_dateToLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 0, 5);
            this.m_dateToLayout.Size = new System.Drawing.Size(218, 24);
            this.m_dateToLayout.SizeConstraintsType = SizeConstraintsType.Custom;
            this.m_dateToLayout.TextLocation = Locations.Left;
            this.m_dateToLayout.TextSize = new System.Drawing.Size(53, 20);
            // 
            // m_timeFromLayout
            // 
            this.m_timeFromLayout.Control = this.m_timeFrom;
            resources.ApplyResources(this.m_timeFromLayout, "m_timeFromLayout");
            this.m_timeFromLayout.Location = new System.Drawing.Point(218, 55);
            this.m_timeFromLayout.MaxSize = new System.Drawing.Size(178, 24);
            this.m_timeFromLayout.MinSize = new System.Drawing.Size(178, 24);
            this.m_timeFromLayout.Name = "m_timeFromLayout";
            this.m_timeFromLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 3, 0, 5);
            this.m_timeFromLayout.Size = new System.Drawing.Size(178, 24);
            this.m_timeFromLayout.SizeConstraintsType = SizeConstraintsType.Custom;
            this.m_timeFromLayout.TextAlignMode = TextAlignModeItem.AutoSize;
            this.m_timeFromLayout.TextLocation = Locations.Left;
            this.m_timeFromLayout.TextSize = new System.Drawing.Size(0, 0);
            this.m_timeFromLayout.TextToControlDistance = 0;
            this.m_timeFromLayout.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 33);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(222, 33);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(222, 33);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(222, 33);
            this.layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem3.TextLocation = Locations.Left;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextToControlDistance = 0;
            this.layoutControlItem3.TextVisible = false;
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new Bar[] {
                this.toolBar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new BarItem[] {
                this.m_titleItem,
                this.barStaticItem2,
                this.m_timeSpanItem});
            this.barManager.MaxItemId = 3;
            this.barManager.RepositoryItems.AddRange(new RepositoryItem[] {
                this.m_timeSpanItemEdit});
            this.barManager.ShowFullMenusAfterDelay = false;
            this.barManager.ShowShortcutInScreenTips = false;
            this.barManager.UseAltKeyForMenu = false;
            this.barManager.UseF10KeyForMenu = false;
            // 
            // toolBar
            // 
            this.toolBar.BarName = "Tools";
            this.toolBar.DockCol = 0;
            this.toolBar.DockRow = 0;
            this.toolBar.DockStyle = BarDockStyle.Top;
            this.toolBar.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                new LinkPersistInfo(this.m_titleItem),
                new LinkPersistInfo(this.barStaticItem2),
                new LinkPersistInfo(BarLinkUserDefines.Width, this.m_timeSpanItem, "", false, true, true, 121)});
            this.toolBar.OptionsBar.AllowQuickCustomization = false;
            this.toolBar.OptionsBar.DisableClose = true;
            this.toolBar.OptionsBar.DisableCustomization = true;
            this.toolBar.OptionsBar.DrawDragBorder = false;
            this.toolBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.toolBar, "toolBar");
            // 
            // m_titleItem
            // 
            this.m_titleItem.Border = BorderStyles.NoBorder;
            resources.ApplyResources(this.m_titleItem, "m_titleItem");
            this.m_titleItem.Id = 0;
            this.m_titleItem.Name = "m_titleItem";
            this.m_titleItem.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.Alignment = BarItemLinkAlignment.Right;
            this.barStaticItem2.Border = BorderStyles.NoBorder;
            resources.ApplyResources(this.barStaticItem2, "barStaticItem2");
            this.barStaticItem2.Id = 1;
            this.barStaticItem2.Name = "barStaticItem2";
            this.barStaticItem2.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // m_timeSpanItem
            // 
            this.m_timeSpanItem.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.m_timeSpanItem, "m_timeSpanItem");
            this.m_timeSpanItem.Edit = this.m_timeSpanItemEdit;
            this.m_timeSpanItem.Id = 2;
            this.m_timeSpanItem.Name = "m_timeSpanItem";
            // 
            // m_timeSpanItemEdit
            // 
            resources.ApplyResources(this.m_timeSpanItemEdit, "m_timeSpanItemEdit");
            this.m_timeSpanItemEdit.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("m_timeSpanItemEdit.Buttons"))))});
            this.m_timeSpanItemEdit.Items.AddRange(new object[] {
                resources.GetString("m_timeSpanItemEdit.Items"),
                resources.GetString("m_timeSpanItemEdit.Items1"),
                resources.GetString("m_timeSpanItemEdit.Items2"),
                resources.GetString("m_timeSpanItemEdit.Items3")});
            this.m_timeSpanItemEdit.Name = "m_timeSpanItemEdit";
            this.m_timeSpanItemEdit.TextEditStyle = TextEditStyles.HideTextEditor;
            // 
            // Main
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.m_topLayout);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "Main";
            ((ISupportInitialize)(this.m_topLayout)).EndInit();
            this.m_topLayout.ResumeLayout(false);
            ((ISupportInitialize)(this.m_timeTo.Properties)).EndInit();
            ((ISupportInitialize)(this.m_timeFrom.Properties)).EndInit();
            ((ISupportInitialize)(this.m_dateTo.Properties.VistaTimeProperties)).EndInit();
            ((ISupportInitialize)(this.m_dateTo.Properties)).EndInit();
            ((ISupportInitialize)(this.m_dateFrom.Properties.VistaTimeProperties)).EndInit();
            ((ISupportInitialize)(this.m_dateFrom.Properties)).EndInit();
            ((ISupportInitialize)(this.m_timeSpan.Properties)).EndInit();
            ((ISupportInitialize)(this.m_grid)).EndInit();
            ((ISupportInitialize)(this.m_eventsView)).EndInit();
            ((ISupportInitialize)(this.m_eventTypeLookup)).EndInit();
            ((ISupportInitialize)(this.gridView6)).EndInit();
            ((ISupportInitialize)(this.m_userLookup)).EndInit();
            ((ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).EndInit();
            ((ISupportInitialize)(this.m_loginOverrideLookup)).EndInit();
            ((ISupportInitialize)(this.gridView3)).EndInit();
            ((ISupportInitialize)(this.m_digitalSignatureLookup)).EndInit();
            ((ISupportInitialize)(this.gridView2)).EndInit();
            ((ISupportInitialize)(this.m_serverLookup)).EndInit();
            ((ISupportInitialize)(this.gridView4)).EndInit();
            ((ISupportInitialize)(this.m_applicationLookup)).EndInit();
            ((ISupportInitialize)(this.gridView5)).EndInit();
            ((ISupportInitialize)(this.m_permissionLookup)).EndInit();
            ((ISupportInitialize)(this.gridView1)).EndInit();
            ((ISupportInitialize)(this.m_view.Properties)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(this.m_filterLayoutGroup)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((ISupportInitialize)(this.m_timeSpanLayout)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((ISupportInitialize)(this.m_dateFromLayout)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((ISupportInitialize)(this.emptySpace)).EndInit();
            ((ISupportInitialize)(this.m_timeToLayout)).EndInit();
            ((ISupportInitialize)(this.m_filterLayout)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((ISupportInitialize)(this.m_dateToLayout)).EndInit();
            ((ISupportInitialize)(this.m_timeFromLayout)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((ISupportInitialize)(this.barManager)).EndInit();
            ((ISupportInitialize)(this.m_timeSpanItemEdit)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Reads SecuritySupport.SecurityManager on every access, so code that runs after
        /// SecuritySupport.Cleanup gets whatever instance SecuritySupport returns at that point.
        /// </summary>
        private SecurityManager SecurityManager {
            get { return SecuritySupport.SecurityManager; }
        }

        ViewerPlugin m_plugin;
        ImageComboPreQuery m_comboHelper;
        /// <summary>
        /// Selected index of m_timeSpan, returned by LocalizeComboboxes and written back in
        /// LocalizeInvoked after the items have been replaced.
        /// </summary>
        int m_timeSpanIndex;
        /// <summary>
        /// Selected index of m_view, kept for the same localization round trip as m_timeSpanIndex.
        /// </summary>
        int m_viewIndex;
        /// <summary>
        /// Filter type from the previous DoApplyFilter call. It decides which registry layout to
        /// save and which to restore, and SaveState uses it to choose a key. Until the first call
        /// it holds the enum's default value.
        /// </summary>
        FilterTypes m_lastFilter;
        /// <summary>
        /// True while the custom filter control has focus. DoApplyFilter returns early for the
        /// Custom type while it is set.
        /// </summary>
        bool m_filterFocused;
        LookupDatasourceManager m_lookupManager;

        CustomFilterManager m_filterManager;

        /// <summary>
        /// Rows of permission value, application text and permission text. Their column names match
        /// the ValueMember and DisplayMember of m_permissionLookup.
        /// </summary>
        DataTable m_permissionStrings;
        /// <summary>
        /// Rows of application value and text, bound to m_applicationLookup.
        /// </summary>
        DataTable m_applicationStrings;

        #region initialization

        internal Main(ViewerPlugin plugin) {
            m_plugin = plugin;
            InitializeComponent();
            m_filter.InitializeDefaultColumn();
            m_filter.Enter += new System.EventHandler(OnFilterEnter);
            m_filter.Leave += new System.EventHandler(OnFilterLeave);
            Support.CustomizeSuperTip(simpleButton1.SuperTip);
            GeneralPreferences.LanguageChanging += new DelegateCulture(Localize);
            Dock = DockStyle.Fill;
            // The toolbar time span gets its first item before the change handler is attached, so
            // this assignment does not call UpdateTimeSpan. Later assignments, such as the one in
            // LoadState, do call it.
            m_timeSpanItem.EditValue = m_timeSpanItemEdit.Items[0];
            m_timeSpanItem.EditValueChanged += new EventHandler(OnTimeSpanComboEditValueChanged);
            // Gives the filter manager the layout items it shows or hides for custom filtering,
            // and "UTC" as the field its TimeFilterString is built on.
            m_filterManager = new CustomFilterManager(
                m_topLayout,
                m_filterLayoutGroup,
                m_dateFromLayout,
                m_dateToLayout,
                m_timeFromLayout,
                m_timeToLayout,
                layoutControlItem5,
                m_timeSpanLayout,
                m_filterLayout,
                "UTC"
            );
            m_filterManager.FilterUpdateNeeded += new System.EventHandler(OnFilterUpdateNeeded);
            m_filterManager.ViewChanged += new EventHandler(OnFilterManagerViewChanged);
            // Tells the manager which m_view entry is the custom one. This must stay equal to the
            // IndexFilterCustom position used by CreateFilterString().
            m_filterManager.CustomViewIndex = IndexFilterCustom;
            m_filterManager.Update();
            // Restores the saved editor values and layouts once the filter manager has been set
            // up. Any failure inside LoadState is swallowed.
            LoadState();
            // forces this loaded filter to the restored size
            m_timeFromLayout.Size = new System.Drawing.Size(218, 24);
            m_timeToLayout.Size = new System.Drawing.Size(218, 24);
            m_eventsView.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(SGridView.AddCopyToGridViewMenu);
            InitializeColumns();
            // From here on, connecting to or disconnecting from the database clears or rebinds the
            // grid and the lookups through OnSessionChanged.
            XpoDbConnection.Instance.SessionChanged += new DelegateXpoDbConnection(OnSessionChanged);
            UpdateTitle();
            NonResourceManagerLocalize();
            DxHelper.ResizeToContents(Handle, 20, m_timeSpanItem);
        }

        /// <summary>
        /// Registers the date columns, binds each lookup editor to its data source, and sets
        /// per-column filtering and tooltip options.
        /// </summary>
        void InitializeColumns() {
            // register date columns
            m_eventsView.RegisterDateColumn(m_columnTime);
            m_eventsView.RegisterDateColumn(m_columnUTC);
            // set up lookup sources
            m_lookupManager = new LookupDatasourceManager(this, XpoDbConnection.Instance);
            m_lookupManager.RegisterLookup(m_userLookup, typeof(User));
            m_lookupManager.RegisterLookup(m_digitalSignatureLookup, typeof(User));
            m_lookupManager.RegisterLookup(m_loginOverrideLookup, typeof(User));
            m_lookupManager.RegisterLookup(m_serverLookup, typeof(Server));
            m_lookupManager.RegisterLookup(m_eventTypeLookup, typeof(SecurityEventType));
            // set up security strings
            m_permissionStrings = new DataTable();
            m_permissionStrings.Columns.Add(new DataColumn("Permission", typeof(int)));
            m_permissionStrings.Columns.Add(new DataColumn("ApplicationString", typeof(string)));
            m_permissionStrings.Columns.Add(new DataColumn("PermissionString", typeof(string)));
            m_applicationStrings = new DataTable();
            m_applicationStrings.Columns.Add(new DataColumn("Application", typeof(int)));
            m_applicationStrings.Columns.Add(new DataColumn("ApplicationString", typeof(string)));
            // Fills the tables before binding them, so the lookups never show an empty list once
            // bound.
            PopulatePermissionStrings();
            m_permissionLookup.DataSource = m_permissionStrings;
            m_applicationLookup.DataSource = m_applicationStrings;
            m_comboHelper = new ImageComboPreQuery(XpoDbConnection.Instance);
            // don't apply callback filtering to these columns
            GridColumnState state;
            state = new GridColumnState(m_columnComputer);
            state.QueryRowTooltip += new DelegateGridColumnRowTooltip(GetComputerRowDescription);
            state = new GridColumnState(m_columnTime);
            state.ExcludeFromCustomFiltering = true;
            state = new GridColumnState(m_columnUTC);
            state.ExcludeFromCustomFiltering = true;
        }

        /// <summary>
        /// Clears and refills both lookup tables from SecurityPermissions' key sets, using the
        /// texts SecurityManager returns at call time. Clearing first lets LocalizeInvoked call
        /// this again without adding duplicate rows.
        /// </summary>
        private void PopulatePermissionStrings() {
            m_permissionStrings.Rows.Clear();
            int index;
            string applicationText;
            string permissionText;
            foreach (SecurityPermission permission in SecurityPermissions.PermissionMap.Keys) {
                index = (int)permission;
                applicationText = SecurityManager.SecurityApplicationText(permission);
                permissionText = SecurityManager.SecurityPermissionText(permission);
                m_permissionStrings.Rows.Add(index, applicationText, permissionText);
            }
            m_applicationStrings.Rows.Clear();
            foreach (SecurityApplication application in SecurityPermissions.ApplicationMap.Keys) {
                m_applicationStrings.Rows.Add(application, SecurityManager.SecurityApplicationText(application));
            }
        }

        #endregion
        #region internal api

        /// <summary>
        /// Repopulates through the plugin only after the control's handle exists, then rebuilds the
        /// grid criteria. Any exception is swallowed, so a bad filter leaves the grid unchanged.
        /// </summary>
        private void ApplyCustomFilter() {
            try {
                if (Created)
                    m_plugin.Populate();
                UpdateFilterString();
            } catch { }
        }

        private void UpdateTitle() {
            ViewerPluginHelper.UpdateViewTitle(m_plugin, m_titleItem);
        }

        string m_deniedEventValue;
        /// <summary>
        /// Finds the event type whose ResourceName is "IDS_DENIED" on first use and caches its
        /// Value as text. If several types match, the last one wins. If none match, int.MinValue is
        /// used so the criteria stays well formed. The cache is never reset, even when the session
        /// changes.
        /// </summary>
        string DeniedEventValue {
            get {
                if (m_deniedEventValue == null) {
                    XPCollection collection = XpoDbConnection.Instance.CreateCollection(typeof(SecurityEventType));
                    foreach (SecurityEventType type in (IEnumerable)collection) {
                        if (type.ResourceName == "IDS_DENIED")
                            m_deniedEventValue = type.Value.ToString();
                    }
                    if (m_deniedEventValue == null)
                        m_deniedEventValue = int.MinValue.ToString();
                }
                return m_deniedEventValue;
            }
        }

        /// <summary>
        /// Only Denied produces criteria, for example "[EventTypeID] = 7" when the denied type's
        /// value is 7. Every other type returns "", which the callers treat as no extra condition.
        /// </summary>
        private string CreateFilterString(FilterTypes filterType) {
            string filter = "";
            switch (filterType) {
                case FilterTypes.Denied:
                    filter = "[EventTypeID] = " + DeniedEventValue;
                    break;
            }
            return filter;
        }

        /// <summary>
        /// Shows or hides the toolbar's time span label and combo together.
        /// </summary>
        private void SetUpperTimeSpanVisible(bool visible) {
            if (visible) {
                barStaticItem2.Visibility = BarItemVisibility.Always;
                m_timeSpanItem.Visibility = BarItemVisibility.Always;
            }
            else {
                barStaticItem2.Visibility = BarItemVisibility.Never;
                m_timeSpanItem.Visibility = BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// The toolbar time span is visible only when custom filtering is off, because the custom
        /// panel has its own date and time editors.
        /// </summary>
        internal void AllowFilterControls(bool enable) {
            SetUpperTimeSpanVisible(!enable);
            m_filterManager.AllowCustomFilter = enable;
        }

        /// <summary>
        /// Wraps DoApplyFilter in BeginUpdate/EndUpdate so the grid redraws once. The finally block
        /// keeps the update count balanced if DoApplyFilter throws.
        /// </summary>
        internal void ApplyFilter(FilterTypes filterType, TimeSpans timeSpan) {
            try {
                m_eventsView.BeginUpdate();
                DoApplyFilter(filterType, timeSpan);
            }
            finally {
                m_eventsView.EndUpdate();
            }
        }

        /// <summary>
        /// First swaps layouts. Custom or All to a non-custom type restores the last-grid layout,
        /// saving the current one as the custom layout only when the previous type was Custom. Any
        /// type to Custom restores the custom layout, saving the current one only when the previous
        /// type was not All. A move between two non-custom types, such as ByUser to ByComputer,
        /// keeps the current layout. Registry errors are ignored.
        /// </summary>
        internal void DoApplyFilter(FilterTypes filterType, TimeSpans timeSpan) {
            try {
                UpdateTitle();
                SGridView gridView = m_grid.MainView as SGridView;
                if (m_lastFilter == FilterTypes.Custom && filterType != FilterTypes.Custom
                    || m_lastFilter == FilterTypes.All && filterType != FilterTypes.Custom) {
                    try {
                        if (m_lastFilter != FilterTypes.All)
                            gridView.SaveLayoutToRegistry(RegistryPathLastCustomGrid);
                        gridView.RestoreLayoutFromRegistry(RegistryPathLastGrid);
                    }
                    catch { }
                }
                else if (m_lastFilter != FilterTypes.Custom && filterType == FilterTypes.Custom
                    || m_lastFilter == FilterTypes.All && filterType == FilterTypes.Custom) {
                    try {
                        if (m_lastFilter != FilterTypes.All)
                            gridView.SaveLayoutToRegistry(RegistryPathLastGrid);
                        gridView.RestoreLayoutFromRegistry(RegistryPathLastCustomGrid);
                    }
                    catch { }
                }
                m_lastFilter = filterType;
                // In Custom mode the user controls grouping. While the filter editor has focus,
                // nothing past the layout swap runs.
                if (filterType == FilterTypes.Custom) {
                    if (m_filterFocused)
                        return;
                    AllowFilterControls(true);
                    gridView.GroupEnabled = true;
                    UpdateFilterString();
                }
                else {
                    // Non-custom views get fixed grouping, and the group panel, its menu and user
                    // grouping are turned off.
                    UpdateFilterString();
                    AllowFilterControls(false);
                    gridView.OptionsView.ShowGroupPanel = false;
                    gridView.OptionsMenu.EnableGroupPanelMenu = false;
                    gridView.GroupEnabled = false;
                    switch (filterType) {
                        case FilterTypes.ByAction:
                            // Regroups only when Application is not at level 0, Action is not at
                            // level 1, or extra group levels exist. Repeated calls with the same
                            // type therefore leave the layout alone.
                            if ((m_columnApplication.GroupIndex != 0 || m_columnAction.GroupIndex != 1)
                                || gridView.GroupCount > 2) {
                                gridView.ClearGrouping();
                                m_columnApplication.GroupIndex = 0;
                                m_columnAction.GroupIndex = 1;
                                SGridView.ApplyPreferencesToGridView(gridView);
                            }
                            break;
                        case FilterTypes.ByComputer:
                            if (m_columnComputer.GroupIndex != 0 || gridView.GroupCount > 1) {
                                gridView.ClearGrouping();
                                m_columnComputer.GroupIndex = 0;
                                SGridView.ApplyPreferencesToGridView(gridView);
                            }
                            break;
                        case FilterTypes.ByUser:
                            if (m_columnUser.GroupIndex != 0 || gridView.GroupCount > 1) {
                                gridView.ClearGrouping();
                                m_columnUser.GroupIndex = 0;
                                SGridView.ApplyPreferencesToGridView(gridView);
                            }
                            break;
                        // None keeps whatever grouping is present.
                        case FilterTypes.None:
                            break;
                        default:
                            // All, Denied and any other type show ungrouped rows.
                            if (gridView.GroupCount > 0)
                                gridView.ClearGrouping();
                            break;
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The custom view returns m_filter's string as it is. Other views combine a base condition
        /// with the filter manager's time filter. For example, login overrides with time filter T
        /// gives "[LoginOverrideID] IS NOT NULL And T", and the all view gives T alone.
        /// </summary>
        private string CreateFilterString() {
            if (m_view.SelectedIndex == IndexFilterCustom)
                return m_filter.FilterString;
            StringBuilder s = new StringBuilder();
            switch (m_view.SelectedIndex) {
                case IndexLoginOverrides:
                    s.Append("[LoginOverrideID] IS NOT NULL");
                    break;
                case IndexDigitalSignatures:
                    s.Append("[DigitalSignatureID] IS NOT NULL");
                    break;
                case IndexAccessDenied:
                    s.Append(CreateFilterString(FilterTypes.Denied));
                    break;
            }
            string timeFilter = m_filterManager.TimeFilterString;
            if (s.ToString() != "" && timeFilter != "")
                s.Append(" And ");
            s.Append(timeFilter);
            return s.ToString();
        }

        /// <summary>
        /// Runs m_filter.ApplyFilter first. It then builds the criteria from the m_view-based
        /// CreateFilterString() in Custom mode, or otherwise from the plugin's time span on "UTC"
        /// plus the filter type condition.
        /// </summary>
        private void UpdateFilterString() {
            m_filter.ApplyFilter();
            string overallFilter = "";
            if (m_plugin.CurrentFilterType == FilterTypes.Custom) {
                // when in this mode, all the critera is there - dates, etc
                overallFilter = CreateFilterString();
            }
            else {
                string timeCriteria = ViewerPluginHelper.CreateFilterString(m_plugin.CurrentTimeSpan, "UTC");
                string filterCriteria = CreateFilterString(m_plugin.CurrentFilterType);
                if (filterCriteria != "" && timeCriteria != "") {
                    StringBuilder s = new StringBuilder();
                    s.Append(filterCriteria);
                    s.Append(" And ");
                    s.Append(timeCriteria);
                    overallFilter = s.ToString();
                }
                else {
                    // When either part is empty, plain concatenation yields the other one, so no
                    // dangling " And " appears.
                    overallFilter = timeCriteria + filterCriteria;
                }
            }
            DxDataHelper.ApplyCriteriaToGridView(m_eventsView, overallFilter);
        }


        /// <summary>
        /// Refresh the contents of the grid.
        /// </summary>
        public void RefreshGrid() {
            // Refreshes the grid and passes UpdateMainFilter as the callback, so the current
            // filter is reapplied.
            DxHelper.RefreshGrid(m_grid, true, new DelegateUpdate(UpdateMainFilter));
        }

        /// <summary>
        /// Calls DoApplyFilter directly, without the BeginUpdate/EndUpdate pair that ApplyFilter
        /// adds.
        /// </summary>
        private void UpdateMainFilter() {
            try {
                DoApplyFilter(m_plugin.CurrentFilterType, m_plugin.CurrentTimeSpan);
            }
            catch { }
        }


        // called from plugin
        internal void PopulateGrid() {
            // Does nothing while disconnected. A grid that is already bound is only refreshed; an
            // unbound grid is filled asynchronously from GetSecurityEvents.
            if (!XpoDbConnection.Instance.Connected)
                return;
            if (m_grid.DataSource != null)
                RefreshGrid();
            else
                DxHelper.PopulateGridAsync(m_grid, new DelegateGatherCollection(GetSecurityEvents),
                     new DelegateObject(AfterPopulateActions), new DelegateObject(AfterPopulateActions), null);
        }

        /// <summary>
        /// Passed in both completion slots of PopulateGridAsync, so the filter is applied on either
        /// outcome.
        /// </summary>
        private void AfterPopulateActions(object state) {
            try {                
                ApplyFilter(m_plugin.CurrentFilterType, m_plugin.CurrentTimeSpan);
            }
            catch { }
        }

        /// <summary>
        /// Returns a server-mode collection, so the grid queries rows on demand instead of loading
        /// every security event.
        /// </summary>
        private XPServerCollectionSource GetSecurityEvents(object state) {
            return XpoDbConnection.Instance.CreateServerCollection(typeof(SecurityEvent));
        }

        /// <summary>
        /// Looks up the row's Server by its ServerID in the current session. Any failure, such as a
        /// row that is not a SecurityEvent, gives an empty tooltip.
        /// </summary>
        private string GetComputerRowDescription(GridColumnState state, int rowHandle) {
            try {
                SecurityEvent ev = m_eventsView.GetRow(rowHandle) as SecurityEvent;
                Session session = XpoDbConnection.Instance.GetSession(false);
                Server server = session.GetObjectByKey<Server>(ev.ServerID);
                return Server.GetServerTooltip(server);
            }
            catch { return ""; }
        }

        /// <summary>
        /// Restores the values written by SaveState. The whole body sits in one try block, so the
        /// first unguarded read that fails ends restoration. For example, a missing TimeSpan value
        /// leaves the dates, expanded flag and view at their defaults.
        /// </summary>
        private void LoadState() {
            try {
                RegistryKey mainKey = Registry.CurrentUser.OpenSubKey(RegistryPath);
                // With no saved key, the editors get the default twelve-hour window.
                if (mainKey == null) {
                    LoadDefaultState();
                    mainKey.Close();
                    return;
                }
                m_timeSpan.SelectedIndex = (int)mainKey.GetValue("TimeSpan");
                // Prefers the QWord FILETIME value. If it is missing or not a long, the string
                // value "DateFrom" is parsed instead. The other three editors below follow the
                // same pattern.
                try {
                    m_dateFrom.DateTime = DateTime.FromFileTime((long)mainKey.GetValue("DateFromFT"));
                }
                catch {
                    try {
                        m_dateFrom.DateTime = DateTime.Parse((string)mainKey.GetValue("DateFrom"));
                    }
                    catch { }
                }
                try {
                    m_dateTo.DateTime = DateTime.FromFileTime((long)mainKey.GetValue("DateToFT"));
                }
                catch {
                    try {
                        m_dateTo.DateTime = DateTime.Parse((string)mainKey.GetValue("DateTo"));
                    }
                    catch { }
                }
                try {
                    m_timeFrom.Time = DateTime.FromFileTime((long)mainKey.GetValue("TimeFromFT"));
                }
                catch {
                    try {
                        m_timeFrom.Time = DateTime.Parse((string)mainKey.GetValue("TimeFrom"));
                    }
                    catch { }
                }
                try {
                    m_timeTo.Time = DateTime.FromFileTime((long)mainKey.GetValue("TimeToFT"));
                }
                catch {
                    try {
                        m_timeTo.Time = DateTime.Parse((string)mainKey.GetValue("TimeTo"));
                    }
                    catch { }
                }
                // SaveState stores this flag with bool.ToString, so it reads back as "True" or
                // "False".
                m_filterLayoutGroup.Expanded = bool.Parse((string)mainKey.GetValue("FilterExpanded"));
                // An index outside the toolbar items throws and is caught by the outer handler.
                m_timeSpanItem.EditValue = m_timeSpanItemEdit.Items[(int)mainKey.GetValue("UpperTimeSpanIndex")];
                string baseKey = RegistryPath + @"\";
                // Each view's layout lives in a subkey named after the view, for example
                // RegistryPath plus "\m_eventsView".
                foreach (BaseView view in m_grid.ViewCollection) {
                    view.RestoreLayoutFromRegistry(baseKey + view.Name);
                }
                // The view is restored last, after the editors it depends on.
                m_view.SelectedIndex = (int)mainKey.GetValue("View");
                mainKey.Close();
            }
            catch { }
        }

        /// <summary>
        /// With the clock at 14:00, both the from date and the from time become 02:00 and both "to"
        /// editors become 14:00.
        /// </summary>
        private void LoadDefaultState() {
            m_dateFrom.DateTime = DateTime.Now.AddHours(-12);
            m_dateTo.DateTime = DateTime.Now;
            m_timeFrom.Time = DateTime.Now.AddHours(-12);
            m_timeTo.Time = DateTime.Now;
        }

        /// <summary>
        /// Writes the values LoadState reads. Dates and times are stored as FILETIME QWords, and
        /// failures are swallowed.
        /// </summary>
        internal void SaveState() {
            try {
                RegistryKey mainKey = Registry.CurrentUser.CreateSubKey(RegistryPath);
                mainKey.SetValue("View", m_view.SelectedIndex);
                mainKey.SetValue("TimeSpan", m_timeSpan.SelectedIndex);
                mainKey.SetValue("DateFromFT", m_dateFrom.DateTime.ToFileTime(), RegistryValueKind.QWord);
                mainKey.SetValue("DateToFT", m_dateTo.DateTime.ToFileTime(), RegistryValueKind.QWord);
                mainKey.SetValue("TimeFromFT", m_timeFrom.Time.ToFileTime(), RegistryValueKind.QWord);
                mainKey.SetValue("TimeToFT", m_timeTo.Time.ToFileTime(), RegistryValueKind.QWord);
                mainKey.SetValue("FilterExpanded", m_filterLayoutGroup.Expanded.ToString());
                // IndexOf returns -1 when the current value is not in the item list. LoadState's
                // indexer then throws on the next load, and that exception is caught there.
                mainKey.SetValue("UpperTimeSpanIndex", m_timeSpanItemEdit.Items.IndexOf(m_timeSpanItem.EditValue));
                string baseKey = RegistryPath + @"\";
                foreach (BaseView view in m_grid.ViewCollection) {
                    view.SaveLayoutToRegistry(baseKey + view.Name);
                }
                // Also stores the current layout under the key for the last filter mode, so
                // DoApplyFilter's next swap finds it.
                if (m_lastFilter == FilterTypes.Custom)
                    m_grid.MainView.SaveLayoutToRegistry(RegistryPathLastCustomGrid);
                else
                    m_grid.MainView.SaveLayoutToRegistry(RegistryPathLastGrid);
                mainKey.Close();
            }
            catch { }
        }

        /// <summary>
        /// Hides the two spacers while custom filtering is shown, so the custom editors can use
        /// that space.
        /// </summary>
        private void OnFilterManagerViewChanged(object sender, EventArgs e) {
            if (m_filterManager.IsCustomFilterMode) {
                emptySpace.Visibility = LayoutVisibility.Never;
                emptySpaceItem3.Visibility = LayoutVisibility.Never;
            }
            else {
                emptySpace.Visibility = LayoutVisibility.Always;
                emptySpaceItem3.Visibility = LayoutVisibility.Always;
            }
        }

        /// <summary>
        /// Raised by the filter manager when its inputs need the grid filter rebuilt.
        /// </summary>
        private void OnFilterUpdateNeeded(object sender, EventArgs e) {
            ApplyCustomFilter();
        }

        private void OnFilterLeave(object sender, EventArgs e) {
            try {
                m_filterFocused = false;
            }
            catch { }
        }

        /// <summary>
        /// Marks the filter editor as focused so DoApplyFilter skips custom updates while the user
        /// is typing.
        /// </summary>
        private void OnFilterEnter(object sender, EventArgs e) {
            try {
                m_filterFocused = true;
            }
            catch { }
        }

        /// <summary>
        /// Forwards the toolbar time span choice to the plugin through the shared helper.
        /// </summary>
        private void OnTimeSpanComboEditValueChanged(object sender, System.EventArgs e) {
            ViewerPluginHelper.UpdateTimeSpan(m_plugin, m_timeSpanItemEdit, m_timeSpanItem);
        }

        /// <summary>
        /// On disconnect, empties the grid and the lookup sources. On connect, shows the retrieving
        /// state, refills the image combos asynchronously and rebinds the lookups.
        /// </summary>
        private void OnSessionChanged(XpoDbConnection sender) {
            if (!sender.Connected) {
                DxHelper.ClearGridSync(m_grid);
                m_lookupManager.ClearDatasources();
            }
            else {
                DxHelper.SetGridRetrievingSync(m_grid, true);
                m_comboHelper.PopulateAsync(sender.GetSession(false));
                m_lookupManager.SetDatasources();
            }
        }

        /// <summary>
        /// The apply button and the filter manager's update event both go through
        /// ApplyCustomFilter.
        /// </summary>
        private void OnApplyFilterButtonClick(object sender, EventArgs e) {
            ApplyCustomFilter();
        }

        #endregion
        #region ILocalizable

        /// <summary>
        /// LanguageChanging may be raised off the UI thread, so the work is marshalled through
        /// Invoke when needed. Errors are swallowed.
        /// </summary>
        public void Localize(System.Globalization.CultureInfo culture) {
            try {
                if (InvokeRequired) {
                    object[] args = new object[] { culture };
                    Invoke(new DelegateCulture(LocalizeInvoked), args);
                }
                else
                    LocalizeInvoked(culture);
            }
            catch { }
        }

        /// <summary>
        /// Captures the times and filter text first, because reapplying resources overwrites the
        /// editors.
        /// </summary>
        private void LocalizeInvoked(CultureInfo culture) {
            DateTime timeFrom = m_timeFrom.Time, timeTo = m_timeTo.Time;
            string filterString = m_filter.FilterString;

            UiHelper.Localize(this, typeof(Main), culture, false);
            LocalizeComboboxes();
            DxHelper.LocalizeLayout(m_topLayout, typeof(Main));
            m_comboHelper.PopulateAsync(XpoDbConnection.Instance.GetSession(false));
            DxHelper.LocalizeGrid(m_grid, typeof(Main));
            // need to do this explicitly
            m_timeSpan.SelectedIndex = m_timeSpanIndex;
            m_view.SelectedIndex = m_viewIndex;
            ComponentResourceManager resources = UiHelper.GetResourceManager(typeof(Main));
            resources.ApplyResources(simpleButton1.SuperTip.Items[0], "toolTipTitleItem1");
            resources.ApplyResources(simpleButton1.SuperTip.Items[1], "toolTipItem1");
            DxHelper.ResizeToContents(Handle, 20, m_timeSpanItem);
            m_timeFrom.Time = timeFrom;
            m_timeTo.Time = timeTo;
            m_filter.FlushMenu();
            // Detaching and reattaching the source grid makes m_filter take up the grid again
            // after its captions were relocalized. The saved filter text is then restored.
            m_filter.SourceControl = null;
            m_filter.SourceControl = m_grid;
            NonResourceManagerLocalize();
            m_filter.FilterString = filterString;
            m_filter.ApplyFilter();
            // Cleanup runs before the tables are refilled, so the new texts come from
            // SecurityManager as it is after cleanup.
            SecuritySupport.Cleanup();
            PopulatePermissionStrings();
        }

        /// <summary>
        /// These strings come from BtStrings rather than the form's resources, so UiHelper.Localize
        /// does not cover them. The constructor also calls this method.
        /// </summary>
        public void NonResourceManagerLocalize() {
            m_eventsView.EmptyMessage = BtStrings.IDS_PERMISSION_CHECKS_EMPTY;
            m_grid.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_PERMISSION_CHECKS_STRING_FORMAT;
            UpdateTitle();
        }

        private void LocalizeComboboxes() {
            ComponentResourceManager resources = UiHelper.GetResourceManager(typeof(Main));
            // Replaces the items with localized text and returns the selected index, which
            // LocalizeInvoked restores afterwards.
            m_timeSpanIndex = DxHelper.ApplyItemsToCombobox(m_timeSpan,
                resources.GetString("m_timeSpan.Properties.Items"),
                resources.GetString("m_timeSpan.Properties.Items1"),
                resources.GetString("m_timeSpan.Properties.Items2"),
                resources.GetString("m_timeSpan.Properties.Items3"),
                resources.GetString("m_timeSpan.Properties.Items4")
            );
            resources.ApplyResources(barStaticItem2, "barStaticItem2");
            DxHelper.ApplyItemsToCombobox(m_timeSpanItemEdit,
                resources.GetString("m_timeSpanItemEdit.Items"),
                resources.GetString("m_timeSpanItemEdit.Items1"),
                resources.GetString("m_timeSpanItemEdit.Items2"),
                resources.GetString("m_timeSpanItemEdit.Items3")
            );
            // Unlike the other two combos, the toolbar time span is reset to its first entry
            // rather than keeping its previous choice.
            m_timeSpanItem.EditValue = m_timeSpanItemEdit.Items[0];
            m_viewIndex = DxHelper.ApplyItemsToCombobox(m_view,
                resources.GetString("m_view.Properties.Items"),
                resources.GetString("m_view.Properties.Items1"),
                resources.GetString("m_view.Properties.Items2"),
                resources.GetString("m_view.Properties.Items3"),
                resources.GetString("m_view.Properties.Items4")
            );
        }
        #endregion
    }
}
