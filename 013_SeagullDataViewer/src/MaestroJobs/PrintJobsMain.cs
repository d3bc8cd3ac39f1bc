/*
 * Shows print jobs from the database in a server-mode grid, with each job's printer events as a
 * detail level, under a filter area (view combo, time span, date and time range, filter editor)
 * and a toolbar time span combo. The plugin drives loading. PopulateGrid either refreshes the
 * bound grid or starts an asynchronous load, and AfterPopulatePrinterEvents then applies the
 * plugin's current filter type and time span. DoApplyFilter builds a criteria string, swaps grid
 * layouts between custom and indexed modes, and sets grouping. CustomFilterManager raises
 * FilterUpdateNeeded, which sends control back to the plugin through Populate. Filter state, the
 * toolbar time span and view layouts are kept under the current user's registry key, read in the
 * constructor and written by SaveState.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

using System.Data;
using System.Drawing;

using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Support;
using Seagull.DataViewer.DataAccess;

using DevExpress.Xpo;
using DevExpress.Xpo.DB.Exceptions;

using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.DataViewer.MaestroJobs
{
    internal class PrintJobsMain : UserControl, ILocalizable
    {
        #region Constants

        /// <summary>
        /// Index of the custom entry in the m_view combo. It is handed to CustomFilterManager and
        /// is also a case label in CreateFilterString, so both must agree with the combo's item
        /// order.
        /// </summary>
        private const int CustomViewIndex = 3;
        /// <summary>
        /// Per-user registry key for this control, opened under HKEY_CURRENT_USER by LoadState and
        /// SaveState. Each grid view's layout is stored beneath it under the view's Name.
        /// </summary>
        private static readonly string RegistryPath = MaestroJobsPlugin.RegistryPath + "\\" + "Main";
        /// <summary>
        /// Layout slot for the main view while the custom filter mode is active. DoApplyFilter
        /// writes the current layout to one slot and reads the other when the mode switches.
        /// </summary>
        private static readonly string RegistryPathLastCustomGrid = RegistryPath + "\\" + "LastCustomGrid";
        /// <summary>
        /// Layout slot for the main view while a predefined filter type is active. It is the
        /// counterpart of RegistryPathLastCustomGrid.
        /// </summary>
        private static readonly string RegistryPathLastGrid = RegistryPath + "\\" + "LastGrid";

        #endregion

        #region Private variables

        #region Designer

        private System.ComponentModel.IContainer components;

        private DevExpress.XtraLayout.LayoutControl m_topLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private SFilterControl m_filter;
        private DevExpress.XtraLayout.LayoutControlItem m_filterLayout;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlGroup m_filterLayoutGroup;
        private DevExpress.XtraEditors.ComboBoxEdit m_timeSpan;
        private DevExpress.XtraEditors.ComboBoxEdit m_view;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem m_timeSpanLayout;
        private DevExpress.XtraEditors.TimeEdit m_timeFrom;
        private SDateEdit m_dateTo;
        private SDateEdit m_dateFrom;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem m_dateFromLayout;
        private DevExpress.XtraLayout.LayoutControlItem m_dateToLayout;
        private DevExpress.XtraLayout.LayoutControlItem m_timeFromLayout;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpace;
        private DevExpress.XtraEditors.TimeEdit m_timeTo;
        private DevExpress.XtraLayout.LayoutControlItem m_timeToLayout;

        /// <summary>
        /// Server-mode grid whose main view is m_jobsView. m_eventsView is attached as the "Level1"
        /// detail level in InitializeComponent.
        /// </summary>
        private SGridControl m_grid;

        private DevExpress.XtraGrid.Columns.GridColumn m_timeColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit m_timeEdit;

        private DevExpress.XtraGrid.Columns.GridColumn m_clientColumn;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;

        private DevExpress.XtraGrid.Columns.GridColumn m_timeUtcColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private SGridView m_jobsView;
        /// <summary>
        /// Job state images, filled in the constructor. Their positions must match the constants in
        /// DetermineJobStateImageIndex.
        /// </summary>
        private DevExpress.Utils.ImageCollection m_statusIcons;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar toolBar;
        private DevExpress.XtraBars.BarStaticItem m_titleItem;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        /// <summary>
        /// Toolbar time span selector. SetUpperTimeSpanVisible shows it only while the custom
        /// filter controls are disabled.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem m_timeSpanItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_timeSpanItemEdit;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraGrid.Columns.GridColumn m_printerColumn;
        private SRepositoryItemLookup m_printerLookup;
        private SGridView gridView6;
        private DevExpress.XtraGrid.Columns.GridColumn m_documentColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_userColumn;

        private DevExpress.XtraGrid.Columns.GridColumn m_sizeColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_totalPagesColumn;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;

        private DevExpress.XtraGrid.Columns.GridColumn m_currentStatusColumn;
        private SGridView m_eventsView;
        private DevExpress.XtraGrid.Columns.GridColumn m_severityColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_categoryColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_textColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_eventTimeColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_eventTimeUtcColumn;
        private SRepositoryItemLookup m_categoryLookup;
        private SGridView gridView3;
        private SRepositoryItemMemoExEdit m_textMemoEdit;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn m_computerColumn;
        private SRepositoryItemLookup m_computerLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn m_errorsColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_numberOfWarnings;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_severityImageCombo;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_jobStatusImageCombo;
        /// <summary>
        /// Severity images, filled in the constructor in the order error, warning, information,
        /// which DetermineSeverityIndex relies on.
        /// </summary>
        private DevExpress.Utils.ImageCollection m_severityIcons;
        private SRepositoryItemLookup m_userLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView repositoryItemGridLookUpEdit1View;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit4;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit5;

        #endregion

        /// <summary>
        /// Backing delegate for the FocusedRowChanged event. OnJobsViewFocusedRowChanged invokes
        /// it.
        /// </summary>
        private MaestroJobHandler m_focusedRowChanged;
        private MaestroJobsPlugin m_plugin;
        /// <summary>
        /// Selected index of m_timeSpan, taken from DxHelper.ApplyItemsToCombobox in
        /// LocalizeComboboxes and reapplied in LocalizeInvoked after the items are reloaded.
        /// </summary>
        private int m_timeSpanIndex = 0;
        /// <summary>
        /// Selected index of m_view, captured and reapplied across localization the same way as
        /// m_timeSpanIndex.
        /// </summary>
        private int m_viewIndex = 0;
        /// <summary>
        /// Filter type applied by the previous DoApplyFilter call. It stays None until the first
        /// call, which tells DoApplyFilter there is no current layout worth saving.
        /// </summary>
        private MaestroJobFilterTypes m_lastFilter = MaestroJobFilterTypes.None;
        /// <summary>
        /// True while the filter editor has input focus. In custom mode DoApplyFilter then returns
        /// before rebuilding the filter string.
        /// </summary>
        private bool m_filterFocused = false;
        private LookupDatasourceManager m_lookupManager;
        private CustomFilterManager m_filterManager;
        private ChildGridManager m_gridManager;
        private ImageComboPreQuery m_comboManager;

        #endregion

        #region Constructor/Disose

        /// <summary>
        /// Disposes the designer container, which owns the image collections and the bar manager,
        /// before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Builds the designer-defined UI. The grid gets m_jobsView as its main view and
        /// m_eventsView as a detail level, lookup editors keyed by printer, user, server and
        /// category IDs, and read-only columns. The layout control hosts the filter editors, and
        /// the bar manager holds the title and time span toolbar. Captions and combo items come
        /// from the class resources, which LocalizeComboboxes and LocalizeInvoked read again by the
        /// same keys.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PrintJobsMain));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.m_eventsView = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.m_severityColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_severityImageCombo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_severityIcons = new DevExpress.Utils.ImageCollection(this.components);
            this.m_categoryColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_categoryLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
            this.gridView3 = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.m_textColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_textMemoEdit = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit();
            this.m_eventTimeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_eventTimeUtcColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_grid = new Seagull.BtSystem.DevExpressUtil.SGridControl();
            this.m_jobsView = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.m_timeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_timeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.m_clientColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_timeUtcColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.m_printerColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_printerLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
            this.gridView6 = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_documentColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_userColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_userLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
            this.repositoryItemGridLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_sizeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.m_totalPagesColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.m_currentStatusColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_jobStatusImageCombo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_statusIcons = new DevExpress.Utils.ImageCollection(this.components);
            this.m_computerColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_computerLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_errorsColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.m_numberOfWarnings = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.m_topLayout = new DevExpress.XtraLayout.LayoutControl();
            this.m_timeTo = new DevExpress.XtraEditors.TimeEdit();
            this.m_timeFrom = new DevExpress.XtraEditors.TimeEdit();
            this.m_dateTo = new Seagull.BtSystem.DevExpressUtil.SDateEdit();
            this.m_dateFrom = new Seagull.BtSystem.DevExpressUtil.SDateEdit();
            this.m_timeSpan = new DevExpress.XtraEditors.ComboBoxEdit();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.m_filter = new Seagull.BtSystem.DevExpressUtil.SFilterControl();
            this.m_view = new DevExpress.XtraEditors.ComboBoxEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.m_filterLayoutGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_timeSpanLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.m_dateFromLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpace = new DevExpress.XtraLayout.EmptySpaceItem();
            this.m_timeToLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_filterLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.m_dateToLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_timeFromLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.toolBar = new DevExpress.XtraBars.Bar();
            this.m_titleItem = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.m_timeSpanItem = new DevExpress.XtraBars.BarEditItem();
            this.m_timeSpanItemEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_eventsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_severityImageCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_severityIcons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_categoryLookup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_textMemoEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_jobsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_printerLookup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_userLookup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_jobStatusImageCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusIcons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_computerLookup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_topLayout)).BeginInit();
            this.m_topLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTo.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFrom.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpan.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_view.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_filterLayoutGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpanLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFromLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeToLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_filterLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateToLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeFromLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpanItemEdit)).BeginInit();
            this.SuspendLayout();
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
            this.m_eventsView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_eventsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_severityColumn,
            this.m_categoryColumn,
            this.m_textColumn,
            this.m_eventTimeColumn,
            this.m_eventTimeUtcColumn});
            this.m_eventsView.EmptyMessage = "There is no data available for this view.";
            this.m_eventsView.GridControl = this.m_grid;
            this.m_eventsView.GroupEnabled = true;
            this.m_eventsView.Name = "m_eventsView";
            this.m_eventsView.OptionsFilter.AllowFilterEditor = false;
            this.m_eventsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_eventsView.OptionsSelection.MultiSelect = true;
            this.m_eventsView.RetrievingMessage = "Retrieving Information...";
            this.m_eventsView.SearchMode = false;
            this.m_eventsView.ShowRetrievingMessage = false;
            this.m_eventsView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.m_eventTimeColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
            resources.ApplyResources(this.m_eventsView, "m_eventsView");
            // 
            // m_severityColumn
            // 
            resources.ApplyResources(this.m_severityColumn, "m_severityColumn");
            this.m_severityColumn.ColumnEdit = this.m_severityImageCombo;
            this.m_severityColumn.FieldName = "SeverityStringID";
            this.m_severityColumn.Name = "m_severityColumn";
            this.m_severityColumn.OptionsColumn.AllowEdit = false;
            this.m_severityColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_severityColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_severityColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_severityColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_severityImageCombo
            // 
            resources.ApplyResources(this.m_severityImageCombo, "m_severityImageCombo");
            this.m_severityImageCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_severityImageCombo.Buttons"))))});
            this.m_severityImageCombo.LargeImages = this.m_severityIcons;
            this.m_severityImageCombo.Name = "m_severityImageCombo";
            this.m_severityImageCombo.SmallImages = this.m_severityIcons;
            // 
            // m_severityIcons
            // 
            this.m_severityIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_severityIcons.ImageStream")));
            // 
            // m_categoryColumn
            // 
            resources.ApplyResources(this.m_categoryColumn, "m_categoryColumn");
            this.m_categoryColumn.ColumnEdit = this.m_categoryLookup;
            this.m_categoryColumn.FieldName = "CategoryStringID";
            this.m_categoryColumn.Name = "m_categoryColumn";
            this.m_categoryColumn.OptionsColumn.AllowEdit = false;
            this.m_categoryColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_categoryColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_categoryColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_categoryColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_categoryLookup
            // 
            resources.ApplyResources(this.m_categoryLookup, "m_categoryLookup");
            this.m_categoryLookup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_categoryLookup.Buttons"))))});
            this.m_categoryLookup.DisplayMember = "Localized";
            this.m_categoryLookup.Name = "m_categoryLookup";
            this.m_categoryLookup.NoneText = "Unknown";
            this.m_categoryLookup.ValueMember = "StringID";
            this.m_categoryLookup.View = this.gridView3;
            // 
            // gridView3
            // 
            this.gridView3.EmptyMessage = "There is no data available for this view.";
            this.gridView3.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView3.GroupEnabled = true;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView3.OptionsView.ShowGroupPanel = false;
            this.gridView3.RetrievingMessage = "Retrieving Information...";
            this.gridView3.SearchMode = false;
            this.gridView3.ShowRetrievingMessage = false;
            // 
            // m_textColumn
            // 
            resources.ApplyResources(this.m_textColumn, "m_textColumn");
            this.m_textColumn.ColumnEdit = this.m_textMemoEdit;
            this.m_textColumn.FieldName = "Text";
            this.m_textColumn.Name = "m_textColumn";
            this.m_textColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_textColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_textColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_textColumn.OptionsColumn.ReadOnly = true;
            this.m_textColumn.OptionsFilter.AllowFilter = false;
            this.m_textColumn.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // m_textMemoEdit
            // 
            this.m_textMemoEdit.Appearance.BackColor = System.Drawing.Color.RoyalBlue;
            this.m_textMemoEdit.Appearance.ForeColor = System.Drawing.Color.White;
            this.m_textMemoEdit.Appearance.Options.UseBackColor = true;
            this.m_textMemoEdit.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.m_textMemoEdit, "m_textMemoEdit");
            this.m_textMemoEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_textMemoEdit.Buttons"))))});
            this.m_textMemoEdit.Name = "m_textMemoEdit";
            this.m_textMemoEdit.Parent = null;
            this.m_textMemoEdit.PopupStartSize = new System.Drawing.Size(300, 300);
            this.m_textMemoEdit.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_textMemoEdit.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.m_textMemoEdit.ShowIcon = false;
            // 
            // m_eventTimeColumn
            // 
            resources.ApplyResources(this.m_eventTimeColumn, "m_eventTimeColumn");
            this.m_eventTimeColumn.FieldName = "DateTime";
            this.m_eventTimeColumn.Name = "m_eventTimeColumn";
            this.m_eventTimeColumn.OptionsColumn.AllowEdit = false;
            this.m_eventTimeColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_eventTimeColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_eventTimeColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_eventTimeColumn.OptionsColumn.ReadOnly = true;
            this.m_eventTimeColumn.OptionsFilter.AllowAutoFilter = false;
            this.m_eventTimeColumn.OptionsFilter.AllowFilter = false;
            // 
            // m_eventTimeUtcColumn
            // 
            resources.ApplyResources(this.m_eventTimeUtcColumn, "m_eventTimeUtcColumn");
            this.m_eventTimeUtcColumn.FieldName = "UTC";
            this.m_eventTimeUtcColumn.Name = "m_eventTimeUtcColumn";
            this.m_eventTimeUtcColumn.OptionsColumn.AllowEdit = false;
            this.m_eventTimeUtcColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_eventTimeUtcColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_eventTimeUtcColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_eventTimeUtcColumn.OptionsColumn.ReadOnly = true;
            this.m_eventTimeUtcColumn.OptionsFilter.AllowAutoFilter = false;
            this.m_eventTimeUtcColumn.OptionsFilter.AllowFilter = false;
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
            gridLevelNode1.LevelTemplate = this.m_eventsView;
            gridLevelNode1.RelationName = "Level1";
            this.m_grid.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.m_grid.LookAndFeel.SkinName = "Blue";
            this.m_grid.MainView = this.m_jobsView;
            this.m_grid.Name = "m_grid";
            this.m_grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_timeEdit,
            this.repositoryItemTimeEdit1,
            this.m_printerLookup,
            this.m_categoryLookup,
            this.m_textMemoEdit,
            this.m_computerLookup,
            this.m_severityImageCombo,
            this.m_jobStatusImageCombo,
            this.m_userLookup,
            this.repositoryItemSpinEdit1,
            this.repositoryItemSpinEdit2,
            this.repositoryItemSpinEdit3,
            this.repositoryItemSpinEdit4,
            this.repositoryItemSpinEdit5});
            this.m_grid.ServerMode = true;
            this.m_grid.SessionProvider = null;
            this.m_grid.UseEmbeddedNavigator = true;
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_jobsView,
            this.m_eventsView});
            // 
            // m_jobsView
            // 
            this.m_jobsView.Appearance.Empty.BackColor = System.Drawing.Color.Gray;
            this.m_jobsView.Appearance.Empty.BackColor2 = System.Drawing.Color.Gray;
            this.m_jobsView.Appearance.Empty.BorderColor = System.Drawing.Color.Gray;
            this.m_jobsView.Appearance.Empty.Options.UseBackColor = true;
            this.m_jobsView.Appearance.Empty.Options.UseBorderColor = true;
            this.m_jobsView.Appearance.FocusedRow.BackColor = System.Drawing.Color.RoyalBlue;
            this.m_jobsView.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.m_jobsView.Appearance.FocusedRow.Options.UseBackColor = true;
            this.m_jobsView.Appearance.FocusedRow.Options.UseForeColor = true;
            this.m_jobsView.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.LightGray;
            this.m_jobsView.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.Black;
            this.m_jobsView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.m_jobsView.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.m_jobsView.BestFitMaxRowCount = 0;
            this.m_jobsView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_jobsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_timeColumn,
            this.m_clientColumn,
            this.m_timeUtcColumn,
            this.m_printerColumn,
            this.m_documentColumn,
            this.m_userColumn,
            this.m_sizeColumn,
            this.m_totalPagesColumn,
            this.gridColumn1,
            this.m_currentStatusColumn,
            this.m_computerColumn,
            this.m_errorsColumn,
            this.m_numberOfWarnings});
            this.m_jobsView.EmptyMessage = "There is no data available for this view.";
            this.m_jobsView.GridControl = this.m_grid;
            this.m_jobsView.GroupEnabled = true;
            this.m_jobsView.Name = "m_jobsView";
            this.m_jobsView.OptionsDetail.ShowDetailTabs = false;
            this.m_jobsView.OptionsFilter.AllowFilterEditor = false;
            this.m_jobsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_jobsView.OptionsSelection.MultiSelect = true;
            this.m_jobsView.RetrievingMessage = "Retrieving Information...";
            this.m_jobsView.SearchMode = false;
            this.m_jobsView.ShowRetrievingMessage = false;
            this.m_jobsView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.m_timeColumn, DevExpress.Data.ColumnSortOrder.Descending)});
            resources.ApplyResources(this.m_jobsView, "m_jobsView");
            // 
            // m_timeColumn
            // 
            this.m_timeColumn.AppearanceCell.Options.UseTextOptions = true;
            this.m_timeColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.m_timeColumn, "m_timeColumn");
            this.m_timeColumn.ColumnEdit = this.m_timeEdit;
            this.m_timeColumn.FieldName = "CreatedDateTime";
            this.m_timeColumn.Name = "m_timeColumn";
            this.m_timeColumn.OptionsColumn.AllowEdit = false;
            this.m_timeColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_timeColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_timeColumn.OptionsColumn.ReadOnly = true;
            this.m_timeColumn.OptionsFilter.AllowFilter = false;
            // 
            // m_timeEdit
            // 
            resources.ApplyResources(this.m_timeEdit, "m_timeEdit");
            this.m_timeEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_timeEdit.DisplayFormat.FormatString = "g";
            this.m_timeEdit.EditFormat.FormatString = "g";
            this.m_timeEdit.Name = "m_timeEdit";
            this.m_timeEdit.ReadOnly = true;
            // 
            // m_clientColumn
            // 
            this.m_clientColumn.AppearanceCell.Options.UseTextOptions = true;
            this.m_clientColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.m_clientColumn, "m_clientColumn");
            this.m_clientColumn.FieldName = "Client";
            this.m_clientColumn.Name = "m_clientColumn";
            this.m_clientColumn.OptionsColumn.AllowEdit = false;
            this.m_clientColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_clientColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_timeUtcColumn
            // 
            this.m_timeUtcColumn.AppearanceCell.Options.UseTextOptions = true;
            this.m_timeUtcColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.m_timeUtcColumn, "m_timeUtcColumn");
            this.m_timeUtcColumn.ColumnEdit = this.repositoryItemTimeEdit1;
            this.m_timeUtcColumn.FieldName = "CreatedUTC";
            this.m_timeUtcColumn.Name = "m_timeUtcColumn";
            this.m_timeUtcColumn.OptionsColumn.AllowEdit = false;
            this.m_timeUtcColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_timeUtcColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_timeUtcColumn.OptionsColumn.ReadOnly = true;
            this.m_timeUtcColumn.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemTimeEdit1
            // 
            resources.ApplyResources(this.repositoryItemTimeEdit1, "repositoryItemTimeEdit1");
            this.repositoryItemTimeEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemTimeEdit1.DisplayFormat.FormatString = "g";
            this.repositoryItemTimeEdit1.EditFormat.FormatString = "g";
            this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
            // 
            // m_printerColumn
            // 
            resources.ApplyResources(this.m_printerColumn, "m_printerColumn");
            this.m_printerColumn.ColumnEdit = this.m_printerLookup;
            this.m_printerColumn.FieldName = "PrinterId";
            this.m_printerColumn.Name = "m_printerColumn";
            this.m_printerColumn.OptionsColumn.AllowEdit = false;
            this.m_printerColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_printerColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_printerLookup
            // 
            resources.ApplyResources(this.m_printerLookup, "m_printerLookup");
            this.m_printerLookup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_printerLookup.Buttons"))))});
            this.m_printerLookup.DisplayMember = "Description";
            this.m_printerLookup.Name = "m_printerLookup";
            this.m_printerLookup.NoneText = "Unknown";
            this.m_printerLookup.ValueMember = "PrinterID";
            this.m_printerLookup.View = this.gridView6;
            // 
            // gridView6
            // 
            this.gridView6.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2});
            this.gridView6.EmptyMessage = "There is no data available for this view.";
            this.gridView6.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView6.GroupEnabled = true;
            this.gridView6.Name = "gridView6";
            this.gridView6.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView6.OptionsView.ShowGroupPanel = false;
            this.gridView6.RetrievingMessage = "Retrieving Information...";
            this.gridView6.SearchMode = false;
            this.gridView6.ShowRetrievingMessage = false;
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "Description";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn2.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // m_documentColumn
            // 
            resources.ApplyResources(this.m_documentColumn, "m_documentColumn");
            this.m_documentColumn.FieldName = "Document";
            this.m_documentColumn.Name = "m_documentColumn";
            this.m_documentColumn.OptionsColumn.AllowEdit = false;
            this.m_documentColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_documentColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_userColumn
            // 
            resources.ApplyResources(this.m_userColumn, "m_userColumn");
            this.m_userColumn.ColumnEdit = this.m_userLookup;
            this.m_userColumn.FieldName = "UserId";
            this.m_userColumn.Name = "m_userColumn";
            this.m_userColumn.OptionsColumn.AllowEdit = false;
            this.m_userColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_userColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_userLookup
            // 
            resources.ApplyResources(this.m_userLookup, "m_userLookup");
            this.m_userLookup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_userLookup.Buttons"))))});
            this.m_userLookup.DisplayMember = "Name";
            this.m_userLookup.Name = "m_userLookup";
            this.m_userLookup.NoneText = "Unknown";
            this.m_userLookup.ValueMember = "UserID";
            this.m_userLookup.View = this.repositoryItemGridLookUpEdit1View;
            // 
            // repositoryItemGridLookUpEdit1View
            // 
            this.repositoryItemGridLookUpEdit1View.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn4});
            this.repositoryItemGridLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.repositoryItemGridLookUpEdit1View.Name = "repositoryItemGridLookUpEdit1View";
            this.repositoryItemGridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.repositoryItemGridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "Name";
            this.gridColumn4.Name = "gridColumn4";
            // 
            // m_sizeColumn
            // 
            resources.ApplyResources(this.m_sizeColumn, "m_sizeColumn");
            this.m_sizeColumn.ColumnEdit = this.repositoryItemSpinEdit1;
            this.m_sizeColumn.FieldName = "Size";
            this.m_sizeColumn.Name = "m_sizeColumn";
            this.m_sizeColumn.OptionsColumn.AllowEdit = false;
            this.m_sizeColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_sizeColumn.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.IsFloatValue = false;
            this.repositoryItemSpinEdit1.Mask.EditMask = resources.GetString("repositoryItemSpinEdit1.Mask.EditMask");
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // m_totalPagesColumn
            // 
            resources.ApplyResources(this.m_totalPagesColumn, "m_totalPagesColumn");
            this.m_totalPagesColumn.ColumnEdit = this.repositoryItemSpinEdit2;
            this.m_totalPagesColumn.FieldName = "TotalPages";
            this.m_totalPagesColumn.Name = "m_totalPagesColumn";
            this.m_totalPagesColumn.OptionsColumn.AllowEdit = false;
            this.m_totalPagesColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_totalPagesColumn.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit2
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit2, "repositoryItemSpinEdit2");
            this.repositoryItemSpinEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit2.IsFloatValue = false;
            this.repositoryItemSpinEdit2.Mask.EditMask = resources.GetString("repositoryItemSpinEdit2.Mask.EditMask");
            this.repositoryItemSpinEdit2.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.ColumnEdit = this.repositoryItemSpinEdit3;
            this.gridColumn1.FieldName = "PrintedPages";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit3
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit3, "repositoryItemSpinEdit3");
            this.repositoryItemSpinEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit3.IsFloatValue = false;
            this.repositoryItemSpinEdit3.Mask.EditMask = resources.GetString("repositoryItemSpinEdit3.Mask.EditMask");
            this.repositoryItemSpinEdit3.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.repositoryItemSpinEdit3.Name = "repositoryItemSpinEdit3";
            // 
            // m_currentStatusColumn
            // 
            resources.ApplyResources(this.m_currentStatusColumn, "m_currentStatusColumn");
            this.m_currentStatusColumn.ColumnEdit = this.m_jobStatusImageCombo;
            this.m_currentStatusColumn.FieldName = "CurrentStateId";
            this.m_currentStatusColumn.Name = "m_currentStatusColumn";
            this.m_currentStatusColumn.OptionsColumn.AllowEdit = false;
            this.m_currentStatusColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_currentStatusColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_jobStatusImageCombo
            // 
            resources.ApplyResources(this.m_jobStatusImageCombo, "m_jobStatusImageCombo");
            this.m_jobStatusImageCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_jobStatusImageCombo.Buttons"))))});
            this.m_jobStatusImageCombo.LargeImages = this.m_statusIcons;
            this.m_jobStatusImageCombo.Name = "m_jobStatusImageCombo";
            this.m_jobStatusImageCombo.SmallImages = this.m_statusIcons;
            // 
            // m_statusIcons
            // 
            this.m_statusIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_statusIcons.ImageStream")));
            // 
            // m_computerColumn
            // 
            resources.ApplyResources(this.m_computerColumn, "m_computerColumn");
            this.m_computerColumn.ColumnEdit = this.m_computerLookup;
            this.m_computerColumn.FieldName = "ServerID";
            this.m_computerColumn.Name = "m_computerColumn";
            this.m_computerColumn.OptionsColumn.AllowEdit = false;
            this.m_computerColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_computerColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_computerLookup
            // 
            resources.ApplyResources(this.m_computerLookup, "m_computerLookup");
            this.m_computerLookup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_computerLookup.Buttons"))))});
            this.m_computerLookup.DisplayMember = "Description";
            this.m_computerLookup.Name = "m_computerLookup";
            this.m_computerLookup.NoneText = "Unknown";
            this.m_computerLookup.ValueMember = "ServerID";
            this.m_computerLookup.View = this.gridView1;
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn3});
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn3
            // 
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.FieldName = "Description";
            this.gridColumn3.Name = "gridColumn3";
            // 
            // m_errorsColumn
            // 
            resources.ApplyResources(this.m_errorsColumn, "m_errorsColumn");
            this.m_errorsColumn.ColumnEdit = this.repositoryItemSpinEdit4;
            this.m_errorsColumn.FieldName = "NumberOfErrors";
            this.m_errorsColumn.Name = "m_errorsColumn";
            this.m_errorsColumn.OptionsColumn.AllowEdit = false;
            this.m_errorsColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_errorsColumn.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit4
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit4, "repositoryItemSpinEdit4");
            this.repositoryItemSpinEdit4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit4.IsFloatValue = false;
            this.repositoryItemSpinEdit4.Mask.EditMask = resources.GetString("repositoryItemSpinEdit4.Mask.EditMask");
            this.repositoryItemSpinEdit4.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.repositoryItemSpinEdit4.Name = "repositoryItemSpinEdit4";
            // 
            // m_numberOfWarnings
            // 
            resources.ApplyResources(this.m_numberOfWarnings, "m_numberOfWarnings");
            this.m_numberOfWarnings.ColumnEdit = this.repositoryItemSpinEdit5;
            this.m_numberOfWarnings.FieldName = "NumberOfWarnings";
            this.m_numberOfWarnings.Name = "m_numberOfWarnings";
            this.m_numberOfWarnings.OptionsColumn.AllowEdit = false;
            this.m_numberOfWarnings.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_numberOfWarnings.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit5
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit5, "repositoryItemSpinEdit5");
            this.repositoryItemSpinEdit5.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit5.IsFloatValue = false;
            this.repositoryItemSpinEdit5.Mask.EditMask = resources.GetString("repositoryItemSpinEdit5.Mask.EditMask");
            this.repositoryItemSpinEdit5.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.repositoryItemSpinEdit5.Name = "repositoryItemSpinEdit5";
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
            this.m_timeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_timeTo.StyleController = this.m_topLayout;
            // 
            // m_timeFrom
            // 
            resources.ApplyResources(this.m_timeFrom, "m_timeFrom");
            this.m_timeFrom.Name = "m_timeFrom";
            this.m_timeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_timeFrom.StyleController = this.m_topLayout;
            // 
            // m_dateTo
            // 
            this.m_dateTo.EditValue = null;
            resources.ApplyResources(this.m_dateTo, "m_dateTo");
            this.m_dateTo.Name = "m_dateTo";
            this.m_dateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_dateTo.Properties.Buttons"))))});
            this.m_dateTo.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.False;
            this.m_dateTo.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_dateTo.StyleController = this.m_topLayout;
            // 
            // m_dateFrom
            // 
            this.m_dateFrom.EditValue = null;
            resources.ApplyResources(this.m_dateFrom, "m_dateFrom");
            this.m_dateFrom.Name = "m_dateFrom";
            this.m_dateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_dateFrom.Properties.Buttons"))))});
            this.m_dateFrom.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.False;
            this.m_dateFrom.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_dateFrom.StyleController = this.m_topLayout;
            // 
            // m_timeSpan
            // 
            resources.ApplyResources(this.m_timeSpan, "m_timeSpan");
            this.m_timeSpan.Name = "m_timeSpan";
            this.m_timeSpan.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_timeSpan.Properties.Buttons"))))});
            this.m_timeSpan.Properties.Items.AddRange(new object[] {
            resources.GetString("m_timeSpan.Properties.Items"),
            resources.GetString("m_timeSpan.Properties.Items1"),
            resources.GetString("m_timeSpan.Properties.Items2"),
            resources.GetString("m_timeSpan.Properties.Items3"),
            resources.GetString("m_timeSpan.Properties.Items4")});
            this.m_timeSpan.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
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
            // m_view
            // 
            resources.ApplyResources(this.m_view, "m_view");
            this.m_view.MaximumSize = new System.Drawing.Size(151, 20);
            this.m_view.MinimumSize = new System.Drawing.Size(151, 20);
            this.m_view.Name = "m_view";
            this.m_view.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_view.Properties.Buttons"))))});
            this.m_view.Properties.Items.AddRange(new object[] {
            resources.GetString("m_view.Properties.Items"),
            resources.GetString("m_view.Properties.Items1"),
            resources.GetString("m_view.Properties.Items2"),
            resources.GetString("m_view.Properties.Items3")});
            this.m_view.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_view.StyleController = this.m_topLayout;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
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
            this.m_filterLayoutGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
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
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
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
            this.m_timeSpanLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_timeSpanLayout.TextLocation = DevExpress.Utils.Locations.Left;
            this.m_timeSpanLayout.TextSize = new System.Drawing.Size(53, 20);
            // 
            // emptySpaceItem3
            // 
            resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
            this.emptySpaceItem3.Location = new System.Drawing.Point(905, 33);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(110, 30);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(114, 70);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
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
            this.m_dateFromLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_dateFromLayout.TextLocation = DevExpress.Utils.Locations.Left;
            this.m_dateFromLayout.TextSize = new System.Drawing.Size(53, 20);
            // 
            // emptySpaceItem2
            // 
            resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
            this.emptySpaceItem2.Location = new System.Drawing.Point(396, 0);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(110, 30);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(228, 103);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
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
            this.m_timeToLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_timeToLayout.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AlignInLayout;
            this.m_timeToLayout.TextLocation = DevExpress.Utils.Locations.Left;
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
            this.m_filterLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_filterLayout.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 0, 0);
            this.m_filterLayout.TextLocation = DevExpress.Utils.Locations.Left;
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
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Left;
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
            this.m_dateToLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_dateToLayout.TextLocation = DevExpress.Utils.Locations.Left;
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
            this.m_timeFromLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_timeFromLayout.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AlignInLayout;
            this.m_timeFromLayout.TextLocation = DevExpress.Utils.Locations.Left;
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
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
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
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.toolBar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_titleItem,
            this.barStaticItem2,
            this.m_timeSpanItem});
            this.barManager.MaxItemId = 3;
            this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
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
            this.toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_titleItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem2),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.FixedWidth, this.m_timeSpanItem, "", false, true, true, 121)});
            this.toolBar.OptionsBar.AllowQuickCustomization = false;
            this.toolBar.OptionsBar.DisableClose = true;
            this.toolBar.OptionsBar.DisableCustomization = true;
            this.toolBar.OptionsBar.DrawDragBorder = false;
            this.toolBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.toolBar, "toolBar");
            // 
            // m_titleItem
            // 
            this.m_titleItem.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.m_titleItem, "m_titleItem");
            this.m_titleItem.Id = 0;
            this.m_titleItem.Name = "m_titleItem";
            this.m_titleItem.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barStaticItem2.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.barStaticItem2, "barStaticItem2");
            this.barStaticItem2.Id = 1;
            this.barStaticItem2.Name = "barStaticItem2";
            this.barStaticItem2.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // m_timeSpanItem
            // 
            this.m_timeSpanItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.m_timeSpanItem, "m_timeSpanItem");
            this.m_timeSpanItem.Edit = this.m_timeSpanItemEdit;
            this.m_timeSpanItem.Id = 2;
            this.m_timeSpanItem.Name = "m_timeSpanItem";
            // 
            // m_timeSpanItemEdit
            // 
            resources.ApplyResources(this.m_timeSpanItemEdit, "m_timeSpanItemEdit");
            this.m_timeSpanItemEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_timeSpanItemEdit.Buttons"))))});
            this.m_timeSpanItemEdit.Items.AddRange(new object[] {
            resources.GetString("m_timeSpanItemEdit.Items"),
            resources.GetString("m_timeSpanItemEdit.Items1"),
            resources.GetString("m_timeSpanItemEdit.Items2"),
            resources.GetString("m_timeSpanItemEdit.Items3")});
            this.m_timeSpanItemEdit.Name = "m_timeSpanItemEdit";
            this.m_timeSpanItemEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // barDockControlTop
            // 
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // barDockControlBottom
            // 
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            // 
            // barDockControlLeft
            // 
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            // 
            // barDockControlRight
            // 
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            // 
            // PrintJobsMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.m_topLayout);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "PrintJobsMain";
            ((System.ComponentModel.ISupportInitialize)(this.m_eventsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_severityImageCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_severityIcons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_categoryLookup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_textMemoEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_jobsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_printerLookup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_userLookup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_jobStatusImageCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusIcons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_computerLookup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_topLayout)).EndInit();
            this.m_topLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_timeTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTo.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFrom.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpan.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_view.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_filterLayoutGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpanLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFromLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeToLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_filterLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateToLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeFromLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpanItemEdit)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Internal events handlers

        /// <summary>
        /// Lets other code follow the focused job. Subscribers receive the sender and the focused
        /// row cast to MaestroJob, which is null when that row is not a job.
        /// </summary>
        public event MaestroJobHandler FocusedRowChanged
        {
            add
            {
                this.m_focusedRowChanged += value;
            }
            remove
            {
                this.m_focusedRowChanged -= value;
            }
        }

        /// <summary>
        /// Raised by AfterPopulatePrinterEvents once an asynchronous load has finished and the
        /// current filter has been applied.
        /// </summary>
        public event EventHandler AfterPopulate;

        #endregion

        #region Constructor

        /// <summary>
        /// Construction order matters. The plugin must be set before any filter code runs. The
        /// filter manager must exist before LoadState calls LoadFromRegistry on it.
        /// InitializeColumns must create m_comboManager before NonResourceManagerLocalize uses it.
        /// </summary>
        internal PrintJobsMain(MaestroJobsPlugin plugin)
        {            
            this.m_plugin = plugin;

            this.InitializeComponent();

            // Status icons
            this.m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintStart);
            // Together with the line above, these images fill indices 0 to 5: printing, paused,
            // cancelled, complete, error and unknown. DetermineJobStateImageIndex returns those
            // indices, so reordering these calls shows the wrong icons.
            this.m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintPause);
            this.m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintCancel);
            this.m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintComplete);
            this.m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintError);
            this.m_statusIcons.AddImage(Seagull.DataViewer.Properties.Resources.PrintUnknown);

            // Severity icons
            this.m_severityIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.error);
            // With the error image above, this gives indices 0 to 2 for error, warning and
            // information, matching DetermineSeverityIndex.
            this.m_severityIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.Warning);
            this.m_severityIcons.AddImage(Seagull.DataViewer.Properties.Resources.Information);

            Support.CustomizeSuperTip(this.simpleButton1.SuperTip);
            // Language changes may arrive off the UI thread. Localize marshals them onto this
            // control's thread when needed.
            GeneralPreferences.LanguageChanging += this.Localize;

            this.Dock = DockStyle.Fill;

            // Time span change
            this.m_timeSpanItem.EditValue = this.m_timeSpanItemEdit.Items[0];
            // The default value is set before the handler is attached, so this first assignment
            // does not call ViewerPluginHelper.UpdateTimeSpan.
            this.m_timeSpanItem.EditValueChanged += this.OnTimeSpanComboEditValueChanged;

            // These replace the 178-pixel widths given to the time layout items in
            // InitializeComponent.
            this.m_timeFromLayout.Size = new System.Drawing.Size(218, 24);
            this.m_timeToLayout.Size = new System.Drawing.Size(218, 24);
  
            // Initialize filter managment
            this.m_filterManager = new CustomFilterManager(
                this.m_topLayout, this.m_filterLayoutGroup,
                this.m_dateFromLayout,
                this.m_dateToLayout,
                this.m_timeFromLayout,
                this.m_timeToLayout,
                this.layoutControlItem5,
                this.m_timeSpanLayout,
                this.m_filterLayout,
                "CreatedUTC");
            // Tells the filter manager which m_view entry stands for the custom filter mode.
            this.m_filterManager.CustomViewIndex = PrintJobsMain.CustomViewIndex;
            // A requested filter update goes through ApplyCustomFilter to the plugin's Populate.
            // ViewChanged only toggles the spacer items.
            this.m_filterManager.FilterUpdateNeeded += this.OnFilterUpdateNeeded;
            this.m_filterManager.ViewChanged += this.OnFilterManagerViewChanged;

            // Event grid
            this.m_gridManager = new ChildGridManager(this.m_jobsView, 1, XpoDbConnection.Instance);
            // Binds child relation 0 of each job row to m_eventsView using the PrinterEvent type.
            // This matches the single detail level node set up in InitializeComponent.
            this.m_gridManager.AddChildView(0, this.m_eventsView, typeof(PrinterEvent));

            this.m_eventsView.ShowGridMenu += SGridView.AddCopyToGridViewMenu;
            // This overrides the designer value of true, so the events detail view cannot be
            // grouped.
            this.m_eventsView.GroupEnabled = false;

            // The designer leaves the memo editor's Parent null. It is attached to the grid only
            // once the grid exists.
            this.m_textMemoEdit.Parent = this.m_grid;

            // Restores the saved filter, toolbar and layout state, or falls back to a twelve-hour
            // date range when the registry key is absent. It must run after the filter manager is
            // created and before Update reads that state.
            this.LoadState();

            this.m_filterManager.Update();
            // Starts with an empty filter editor regardless of any filter text in the restored
            // state.
            this.m_filter.FilterString = string.Empty;

            // Columns
            this.m_jobsView.ShowGridMenu += SGridView.AddCopyToGridViewMenu;
            this.m_jobsView.FocusedRowChanged += this.OnJobsViewFocusedRowChanged;

            // This creates m_comboManager and m_lookupManager, which OnSessionChanged and
            // NonResourceManagerLocalize use later.
            this.InitializeColumns();
            this.m_filter.InitializeDefaultColumn();

            this.m_filter.Enter += this.OnFilterEnter;
            this.m_filter.Leave += this.OnFilterLeave;

            // Subscribe to database updates
            XpoDbConnection.Instance.SessionChanged += this.OnSessionChanged;

            this.UpdateTitle();
            this.NonResourceManagerLocalize();

            DxHelper.ResizeToContents(this.Handle, 20, this.m_timeSpanItem);
        }

        #endregion

        #region Private initialization

        /// <summary>
        /// Connects the grid to its database-backed helpers. Image combo items for severity and job
        /// state are pre-queried through ImageComboPreQuery. Date columns are registered with their
        /// views. Lookup editors get data sources by entity type. Row tooltips are attached for the
        /// printer, computer and status columns.
        /// </summary>
        private void InitializeColumns()
        {            
            // Prequery
            this.m_comboManager = new ImageComboPreQuery(XpoDbConnection.Instance);

            // Each entity type is tied to the item list that ImageComboPreQuery fills when
            // PopulateAsync runs.
            this.m_comboManager.RegisterType(typeof(StringResourcesSeverity), this.m_severityImageCombo.Items);
            this.m_comboManager.RegisterType(typeof(JobState), this.m_jobStatusImageCombo.Items);

            // Registers which view and column show each image combo.
            this.m_comboManager.RegisterView(this.m_jobsView, this.m_currentStatusColumn);
            this.m_comboManager.RegisterView(this.m_eventsView, this.m_severityColumn);

            // These delegates turn each item's fallback text into an image index for its combo.
            this.m_comboManager.RegisterDelegate(typeof(StringResourcesSeverity), this.DetermineSeverityIndex);
            this.m_comboManager.RegisterDelegate(typeof(JobState), this.DetermineJobStateImageIndex);

            // Date columns
            this.m_jobsView.RegisterDateColumn(this.m_timeColumn);
            // Both local and UTC creation time columns are registered as date columns, and so are
            // the two event time columns below.
            this.m_jobsView.RegisterDateColumn(this.m_timeUtcColumn);

            this.m_eventsView.RegisterDateColumn(this.m_eventTimeColumn);
            this.m_eventsView.RegisterDateColumn(this.m_eventTimeUtcColumn);

            // Lookup connections
            this.m_lookupManager = new LookupDatasourceManager(this, XpoDbConnection.Instance);

            // The entity types must expose the ValueMember keys set in InitializeComponent
            // (PrinterID, StringID, ServerID, UserID) so the column IDs resolve to display text.
            this.m_lookupManager.RegisterLookup(this.m_printerLookup, typeof(Printer));
            this.m_lookupManager.RegisterLookup(this.m_categoryLookup, typeof(StringResourcesCategory));
            this.m_lookupManager.RegisterLookup(this.m_computerLookup, typeof(Server));
            this.m_lookupManager.RegisterLookup(this.m_userLookup, typeof(User));

            // Each GridColumnState supplies a per-row tooltip through its QueryRowTooltip handler.
            GridColumnState state = new GridColumnState(this.m_printerColumn);
            state.QueryRowTooltip += this.GetPrinterRowDescription;

            state = new GridColumnState(this.m_computerColumn);
            state.QueryRowTooltip += this.GetComputerRowDescription;

            state = new GridColumnState(this.m_currentStatusColumn);
            state.QueryRowTooltip += this.GetStatusRowDescription;
        }

        #endregion

        #region Filtering Techniques

        /// <summary>
        /// Asks the plugin to repopulate, which leads back into PopulateGrid. Nothing happens until
        /// the control's handle exists, so filter events raised during construction have no effect.
        /// Any exception is swallowed.
        /// </summary>
        private void ApplyCustomFilter()
        {
            try
            {
                if (this.Created)
                {
                    this.m_plugin.Populate();
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Private methods

        private void UpdateTitle()
        {
            ViewerPluginHelper.UpdateViewTitle((IViewerPlugin)this.m_plugin, this.m_titleItem);
        }

        /// <summary>
        /// The toolbar label and the time span combo are always shown or hidden together.
        /// </summary>
        private void SetUpperTimeSpanVisible(bool visible)
        {
            if (visible)
            {
                this.barStaticItem2.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                this.m_timeSpanItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            }
            else
            {
                this.barStaticItem2.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                this.m_timeSpanItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Enabling the custom filter controls hides the toolbar time span, since the filter area
        /// has its own date and time range. Disabling them shows it again.
        /// </summary>
        internal void AllowFilterControls(bool enable)
        {
            this.SetUpperTimeSpanVisible(!enable);
            this.m_filterManager.AllowCustomFilter = enable;
        }
        
        /// <summary>
        /// Wraps DoApplyFilter in BeginUpdate and EndUpdate so the layout restore, criteria and
        /// grouping changes are repainted once. The finally block ensures EndUpdate runs whatever
        /// DoApplyFilter does.
        /// </summary>
        internal void ApplyFilter(MaestroJobFilterTypes filterType, TimeSpans timeSpan)
        {
            try 
            { 
                this.m_jobsView.BeginUpdate();

                this.DoApplyFilter(filterType, timeSpan);
            }
            finally 
            { 
                this.m_jobsView.EndUpdate(); 
            }
        }

        /// <summary>
        /// Applies a filter type and time span to the main view. It switches the stored layout when
        /// moving between custom and predefined modes, remembers the type, and either enables the
        /// custom controls or applies the predefined criteria and grouping. The timeSpan argument
        /// is not read. The criteria take the time span from the plugin's CurrentTimeSpan inside
        /// UpdateFilterString. All exceptions are swallowed.
        /// </summary>
        internal void DoApplyFilter(MaestroJobFilterTypes filterType, TimeSpans timeSpan)
        {
            try
            {
                this.UpdateTitle();

                SGridView view = this.m_grid.MainView as SGridView;

                // This branch covers moving to a predefined type from Custom or from None. For
                // example, Custom to JobsWithErrors saves the custom layout and restores the
                // indexed one. None to JobsWithErrors only restores the indexed layout. Moving
                // from one predefined type to another matches neither branch and leaves the layout
                // alone.
                if (this.m_lastFilter == MaestroJobFilterTypes.Custom && filterType != MaestroJobFilterTypes.Custom ||
                    this.m_lastFilter == MaestroJobFilterTypes.None && filterType != MaestroJobFilterTypes.Custom)
                {
                    try
                    {
                        // Save custom grid layout and restore indexed one
                        if (this.m_lastFilter != MaestroJobFilterTypes.None)
                        {
                            view.SaveLayoutToRegistry(PrintJobsMain.RegistryPathLastCustomGrid);
                        }

                        view.RestoreLayoutFromRegistry(PrintJobsMain.RegistryPathLastGrid);
                    }
                    catch
                    {
                    }
                }
                else if (this.m_lastFilter != MaestroJobFilterTypes.Custom && filterType == MaestroJobFilterTypes.Custom ||
                         this.m_lastFilter == MaestroJobFilterTypes.None && filterType == MaestroJobFilterTypes.Custom)
                {
                    try
                    {
                        // Save indexed grid layout and restore custom one
                        if (this.m_lastFilter != MaestroJobFilterTypes.None)
                        {
                            view.SaveLayoutToRegistry(PrintJobsMain.RegistryPathLastGrid);
                        }

                        view.RestoreLayoutFromRegistry(PrintJobsMain.RegistryPathLastCustomGrid);
                    }
                    catch
                    {
                    }
                }
                
                // The type is recorded before the early return below, so the layout mode stays
                // correct even when the filter text is not reapplied.
                this.m_lastFilter = filterType;

                // Custom filter view
                if (filterType == MaestroJobFilterTypes.Custom)
                {
                    // While the user is in the filter editor, the filter string, controls and
                    // grouping are left as they are.
                    if (this.m_filterFocused)
                    {
                        return;
                    }

                    // Custom mode shows the filter controls, hides the toolbar time span, and lets
                    // the user group freely.
                    this.AllowFilterControls(true);
                    view.GroupEnabled = true;
                    this.UpdateFilterString();
                    return;
                }
                
                // Normal filter view
                this.UpdateFilterString();
                // Predefined modes disable the custom controls and user grouping. Grouping is then
                // set by ApplyGroupingByFilterType.
                this.AllowFilterControls(false);
                view.GroupEnabled = false;

                // Apply grouping by type
                this.ApplyGroupingByFilterType(filterType);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the main view's grouping for a predefined type. JobsByComputer groups by client.
        /// JobsByComputerAndPrinter groups by client and then printer. Every other type removes
        /// grouping.
        /// </summary>
        private void ApplyGroupingByFilterType(MaestroJobFilterTypes filterType)
        {
            // Jobs by Computer
            if (filterType == MaestroJobFilterTypes.JobsByComputer)
            {
                // Grouping is rebuilt only when it differs from a single client group. For
                // example, coming from client-plus-printer grouping (GroupCount 2) clears it and
                // groups by client alone.
                if (this.m_clientColumn.GroupIndex != 0 || this.m_jobsView.GroupCount > 1)
                {
                    // Make jobs grouping by computer name
                    this.m_jobsView.ClearGrouping();
                    this.m_clientColumn.GroupIndex = 0;

                    SGridView.ApplyPreferencesToGridView(this.m_jobsView);
                }

                return;
            }

            // Jobs by Computer and Printer 
            if (filterType == MaestroJobFilterTypes.JobsByComputerAndPrinter)
            {
                // All three conditions are needed: client at level 0, printer at level 1, and
                // exactly two groups. Anything else is cleared and rebuilt.
                if (this.m_clientColumn.GroupIndex != 0 || this.m_printerColumn.GroupIndex != 1 || this.m_jobsView.GroupCount != 2)
                {
                    // Make jobs grouping by computer name and then printer
                    this.m_jobsView.ClearGrouping();
                    this.m_clientColumn.GroupIndex = 0;
                    this.m_printerColumn.GroupIndex = 1; 

                    SGridView.ApplyPreferencesToGridView(this.m_jobsView);
                }

                return;
            }

            // Others
            if (filterType != MaestroJobFilterTypes.JobsByComputerAndPrinter &&
                filterType != MaestroJobFilterTypes.JobsByComputer)
            {
                this.m_jobsView.ClearGrouping();
            }
        }
        
        /// <summary>
        /// Returns the criteria fragment for a predefined type, in DevExpress criteria syntax. Only
        /// the warnings and errors types filter rows. The computer types only group, so they and
        /// all others return an empty string.
        /// </summary>
        private string CreateFilterString(MaestroJobFilterTypes filterType)
        {
            switch (filterType)
            {
                case MaestroJobFilterTypes.None:
                    return "";
                case MaestroJobFilterTypes.All:
                    return "";
                case MaestroJobFilterTypes.JobsWithErrors:
                    return "[NumberOfErrors] > 0";
                case MaestroJobFilterTypes.JobsWithWarnings:
                    return "[NumberOfWarnings] > 0";
                case MaestroJobFilterTypes.JobsByComputer:
                    return "";
                case MaestroJobFilterTypes.JobsByComputerAndPrinter:
                    return "";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Builds criteria for the custom mode. In custom filter mode the filter editor's text is
        /// returned as it stands, with no time condition added. Otherwise, m_view index 1 adds the
        /// warnings condition and index 2 the errors condition, while 0, CustomViewIndex and any
        /// other index add none. The filter manager's time filter is then appended.
        /// </summary>
        private string CreateFilterString()
        {
            if (this.m_filterManager.IsCustomFilterMode)
            {
                return this.m_filter.FilterString;
            }

            StringBuilder builder = new StringBuilder();

            switch (this.m_view.SelectedIndex)
            {
                case 1: // Warnings
                    builder.Append(this.CreateFilterString(MaestroJobFilterTypes.JobsWithWarnings));
                    break;
                case 2: // Errors
                    builder.Append(this.CreateFilterString(MaestroJobFilterTypes.JobsWithErrors));
                    break;
                case 0: // Plain
                    break;
                case CustomViewIndex: // Custom
                    break;
            }

            // Add time span filter
            string timeFilter = this.m_filterManager.TimeFilterString;

            // " And " is inserted only when both parts are non-empty. Index 2 with time filter T
            // gives "[NumberOfErrors] > 0 And T", and index 0 with T gives just T.
            if (builder.ToString() != String.Empty && timeFilter != String.Empty)
            {
                builder.Append(" And ");
            }

            builder.Append(timeFilter);

            return builder.ToString();
        }

        /// <summary>
        /// Commits the filter editor's text, then computes the jobs view criteria. When the
        /// plugin's type is Custom, the criteria come from CreateFilterString(). Otherwise they
        /// combine the plugin's time span on CreatedUTC with the type's fragment.
        /// </summary>
        private void UpdateFilterString()
        {
            // Apply string from combo to grid filter control
            this.m_filter.ApplyFilter();
            
            // Update grid filter string
            string filterString = string.Empty;

            if (this.m_plugin.CurrentFilterType == MaestroJobFilterTypes.Custom)
            {
                // Custom filter
                filterString = this.CreateFilterString();
            }
            else
            {
                // Indexed filter
                string timeFilter    = ViewerPluginHelper.CreateFilterString(this.m_plugin.CurrentTimeSpan, "CreatedUTC");
                string imagePrefixes = this.CreateFilterString(this.m_plugin.CurrentFilterType);

                if (imagePrefixes != String.Empty && timeFilter != String.Empty)
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append(imagePrefixes).Append(" And ").Append(timeFilter);

                    filterString = builder.ToString();
                }
                else if (imagePrefixes != String.Empty || timeFilter != String.Empty)
                {
                    // Exactly one part is non-empty here, so plain concatenation yields that part.
                    // For example, All with a time span gives only the time condition. When both
                    // parts are empty, filterString stays empty.
                    filterString = timeFilter + imagePrefixes;
                }
            }

            DxDataHelper.ApplyCriteriaToGridView(this.m_jobsView, filterString);
        }

        /// <summary>
        /// Refreshes the bound grid through DxHelper and hands it UpdateMainFilter, so the plugin's
        /// current filter is applied again as part of the refresh.
        /// </summary>
        public void RefreshGrid()
        {
            DxHelper.RefreshGrid(this.m_grid, true, this.UpdateMainFilter);
        }
        
        /// <summary>
        /// Calls DoApplyFilter directly, without the BeginUpdate and EndUpdate pair that
        /// ApplyFilter adds. Exceptions are swallowed.
        /// </summary>
        private void UpdateMainFilter()
        {
            try
            {
                // Apply filter to main grid view
                this.DoApplyFilter(this.m_plugin.CurrentFilterType, this.m_plugin.CurrentTimeSpan);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Does nothing while the database is disconnected. An existing data source is refreshed
        /// rather than rebuilt. The first call loads asynchronously through GetMaestroJobs, with
        /// the same completion handler passed for both callback arguments.
        /// </summary>
        internal void PopulateGrid()
        {
            if (!XpoDbConnection.Instance.Connected)
            {
                return;
            }

            if (this.m_grid.DataSource != null)
            {
                this.RefreshGrid(); 
                return;
            }

            DxHelper.PopulateGridAsync(this.m_grid, this.GetMaestroJobs, this.AfterPopulatePrinterEvents, this.AfterPopulatePrinterEvents, null);
        }
        
        /// <summary>
        /// Runs after an asynchronous load. It applies the plugin's current filter type and time
        /// span, then raises AfterPopulate. Exceptions from either step, including from
        /// subscribers, are swallowed.
        /// </summary>
        private void AfterPopulatePrinterEvents(object state)
        {
            try
            {
                this.ApplyFilter(this.m_plugin.CurrentFilterType, this.m_plugin.CurrentTimeSpan);

                // Notify
                if (this.AfterPopulate != null)
                {
                    this.AfterPopulate(this, EventArgs.Empty);
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Internal properties

        /// <summary>
        /// Returns the focused main-view row as a MaestroJob. The result is null when the row is
        /// not a job or when anything throws, for example if MainView is not a GridView.
        /// </summary>
        public MaestroJob CurrentJob
        {
            get
            {
                try
                {
                    GridView view = this.m_grid.MainView as GridView;
                    return view.GetRow(view.FocusedRowHandle) as MaestroJob;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// The state argument is ignored. Each call creates a new server-mode collection of
        /// MaestroJob.
        /// </summary>
        private XPServerCollectionSource GetMaestroJobs(object state)
        {
            return XpoDbConnection.Instance.CreateServerCollection(typeof(MaestroJob));
        }

        #endregion

        #region Registry operations

        /// <summary>
        /// Reads state written by SaveState: filter manager settings, then the toolbar time span
        /// index, then each view's layout. UpperTimeSpanIndex must be present as an integer.
        /// Otherwise the cast or indexing throws, the catch skips the remaining layout restore, and
        /// the key is still closed.
        /// </summary>
        private void LoadState()
        {
            Microsoft.Win32.RegistryKey subKey = null;

            try
            {
                subKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(PrintJobsMain.RegistryPath);

                if (subKey == null)
                {
                    this.LoadDefaultState();
                    return;
                }

                // Load CustomFilterManager
                this.m_filterManager.LoadFromRegistry(subKey);
                
                // Load speciality
                this.m_timeSpanItem.EditValue = this.m_timeSpanItemEdit.Items[(int)subKey.GetValue("UpperTimeSpanIndex")];

                // Load GridView layout
                string path = PrintJobsMain.RegistryPath + "\\";

                // Each view is restored from the key named after it, for example RegistryPath plus
                // "\m_jobsView". SaveState writes the same names.
                foreach (GridView view in this.m_grid.ViewCollection)
                {
                    view.RestoreLayoutFromRegistry(path + view.Name);
                }
            }
            catch
            {
            }
            finally
            {
                if (subKey != null)
                {
                    subKey.Close();
                }
            }
        }

        /// <summary>
        /// Used only when no saved key exists. Both the date and time editors get the last twelve
        /// hours; at 15:00 the range runs from 03:00 the same day to 15:00.
        /// </summary>
        private void LoadDefaultState()
        {
            this.m_dateFrom.DateTime = DateTime.Now.AddHours(-12);
            this.m_dateTo.DateTime   = DateTime.Now;

            this.m_timeFrom.Time = DateTime.Now.AddHours(-12);
            this.m_timeTo.Time   = DateTime.Now;
        }

        /// <summary>
        /// Creates or opens the key and writes the filter manager state, the toolbar time span
        /// index found with IndexOf, and every view's layout. The main view's layout is also copied
        /// into the slot for the current mode, so DoApplyFilter's next switch restores it.
        /// Exceptions are swallowed.
        /// </summary>
        internal void SaveState()
        {
            try
            {
                Microsoft.Win32.RegistryKey subKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(PrintJobsMain.RegistryPath);

                // Save CustomFilterManager
                this.m_filterManager.SaveToRegistry(subKey);

                // Save speciality
                subKey.SetValue("UpperTimeSpanIndex", this.m_timeSpanItemEdit.Items.IndexOf(this.m_timeSpanItem.EditValue));

                // Save GridView layout
                string path = PrintJobsMain.RegistryPath + "\\";

                foreach (GridView view in this.m_grid.ViewCollection)
                {
                    view.SaveLayoutToRegistry(path + view.Name);
                }

                // Custom mode goes to the custom slot. Every other value of m_lastFilter, None
                // included, goes to the indexed slot.
                if (this.m_lastFilter == MaestroJobFilterTypes.Custom)
                {
                    this.m_grid.MainView.SaveLayoutToRegistry(PrintJobsMain.RegistryPathLastCustomGrid);
                }
                else if (this.m_lastFilter != MaestroJobFilterTypes.Custom)
                {
                    this.m_grid.MainView.SaveLayoutToRegistry(PrintJobsMain.RegistryPathLastGrid);
                }

                subKey.Close();
            }
            catch
            {
            }
        }

        #endregion

        #region Grid column state delegates

        /// <summary>
        /// Tooltip for the computer column. It loads the job's Server by ServerID from the current
        /// session and formats it with Server.GetServerTooltip. A non-job row or any lookup failure
        /// gives an empty string.
        /// </summary>
        private string GetComputerRowDescription(GridColumnState state, int rowHandle)
        {
            try
            {
                MaestroJob job = this.m_jobsView.GetRow(rowHandle) as MaestroJob;
                DevExpress.Xpo.Session session = XpoDbConnection.Instance.GetSession(false);
                Server server = session.GetObjectByKey<Server>(job.ServerID);
                return Server.GetServerTooltip(server);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Tooltip for the status column, from the JobState description for the job's
        /// CurrentStateId. It reads the row through the view held by the column state. Any failure
        /// gives an empty string.
        /// </summary>
        private string GetStatusRowDescription(GridColumnState state, int rowHandle)
        {
            try
            {
                MaestroJob job = state.View.GetRow(rowHandle) as MaestroJob;
                JobState st = JobState.GetJobState(job.CurrentStateId);
                return st.Description;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Tooltip for the printer column, from the Printer found by the job's PrinterId. Any
        /// failure gives an empty string.
        /// </summary>
        private string GetPrinterRowDescription(GridColumnState state, int rowHandle)
        {
            try
            {
                MaestroJob job = this.m_jobsView.GetRow(rowHandle) as MaestroJob;
                DevExpress.Xpo.Session session = XpoDbConnection.Instance.GetSession(false);
                Printer printer = session.GetObjectByKey<Printer>(job.PrinterId);
                return Printer.GetPrinterTooltip(printer);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Maps a severity's fallback text to an m_severityIcons index: Error is 0, Warning is 1,
        /// and Information and Verbose share 2. Any other text also gets 0, the error image.
        /// resourceName is not read.
        /// </summary>
        private int DetermineSeverityIndex(string resourceName, string fallbackValue)
        {
            switch (fallbackValue)
            {
                case "Error": return 0;
                case "Warning": return 1;
                case "Information": return 2;
                case "Verbose": return 2;
            }

            // Not found
            return 0;
        }

        /// <summary>
        /// Maps a job state's fallback text to an m_statusIcons index. The constants must follow
        /// the order of the AddImage calls in the constructor. Unrecognised text returns -1, which
        /// is not an index into that collection.
        /// </summary>
        private int DetermineJobStateImageIndex(string resourceName, string fallbackValue)
        {
            // Indices of the status icons
            const int printing = 0;
            const int paused = 1;
            const int cancelled = 2;
            const int complete = 3;
            const int error = 4;
            const int unknown = 5;

            switch (fallbackValue)
            {
                case "Creating": return printing; 
                case "Queued": return printing; 
                case "Sending": return printing; 
                case "Resumed": return printing;
                case "Restarting": return printing;
                case "Paused": return paused;
                case "Sent": return complete; 
                case "Sent (Printing Verified)": return complete; 
                case "Cancelled": return cancelled;
                case "Error": return error; 
                case "Unknown": return unknown; 
            }

            // Not found
            return -1;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Forwards focus changes to FocusedRowChanged subscribers. Rows that are not MaestroJob,
        /// such as group rows, are passed as null.
        /// </summary>
        private void OnJobsViewFocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Notify
            if (this.m_focusedRowChanged != null)
            {
                this.m_focusedRowChanged(sender, this.m_jobsView.GetRow(this.m_jobsView.FocusedRowHandle) as MaestroJob);
            }
        }

        /// <summary>
        /// In custom filter mode the three spacer items are hidden. In the other modes they are
        /// shown again.
        /// </summary>
        private void OnFilterManagerViewChanged(object sender, EventArgs e)
        {
            if (this.m_filterManager.IsCustomFilterMode)
            {
                this.emptySpace.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                this.emptySpaceItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                this.emptySpaceItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
            else 
            {
                this.emptySpace.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                this.emptySpaceItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                this.emptySpaceItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
        }

        /// <summary>
        /// Passes the toolbar combo and its item list to the shared helper, which updates the
        /// plugin's time span.
        /// </summary>
        private void OnTimeSpanComboEditValueChanged(object sender, EventArgs e)
        {
            ViewerPluginHelper.UpdateTimeSpan((IViewerPlugin)this.m_plugin, this.m_timeSpanItemEdit, this.m_timeSpanItem);
        }

        /// <summary>
        /// Filter manager requests follow the same path as the apply button, through
        /// ApplyCustomFilter to the plugin.
        /// </summary>
        void OnFilterUpdateNeeded(object sender, EventArgs e)
        {
            this.ApplyCustomFilter();
        }

        /// <summary>
        /// Clears the focus flag so DoApplyFilter applies custom filters again.
        /// </summary>
        private void OnFilterLeave(object sender, EventArgs e)
        {
            try
            {
                this.m_filterFocused = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the focus flag that makes DoApplyFilter skip rebuilding the filter in custom mode.
        /// </summary>
        private void OnFilterEnter(object sender, EventArgs e)
        {
            try
            {
                this.m_filterFocused = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// On disconnect, the grid and the lookup data sources are cleared. On connect, the grid is
        /// marked as retrieving, lookups are rebound, and image combo items are refilled
        /// asynchronously from the new session. The jobs themselves are not reloaded here.
        /// </summary>
        private void OnSessionChanged(XpoDbConnection sender)
        {
            if (!sender.Connected)
            {
                DxHelper.ClearGridSync(this.m_grid);

                this.m_lookupManager.ClearDatasources();
            }
            else
            {
                DxHelper.SetGridRetrievingSync(this.m_grid, true);

                this.m_lookupManager.SetDatasources();

                this.m_comboManager.PopulateAsync(sender.GetSession(false));
            }
        }

        private void OnApplyFilterButtonClick(object sender, EventArgs e)
        {
            this.ApplyCustomFilter();
        }

        #endregion

        #region Localization

        /// <summary>
        /// Runs LocalizeInvoked on the control's thread, using Invoke when called from another
        /// thread. Exceptions are swallowed.
        /// </summary>
        public void Localize(CultureInfo culture)
        {
            try
            {
                if (!this.InvokeRequired)
                {
                    this.LocalizeInvoked(culture);
                }
                else
                {
                    this.Invoke(new DelegateCulture(this.LocalizeInvoked), new object[] { culture });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applying resources resets editor values, so the time range and filter text are captured
        /// first and restored afterwards. Combo items are reloaded before the saved indices are
        /// reselected. Detaching and reattaching SourceControl makes the filter control bind to the
        /// grid again.
        /// </summary>
        void LocalizeInvoked(CultureInfo culture)
        {
            // Save time filter state
            DateTime from = this.m_timeFrom.Time;
            DateTime to = this.m_timeTo.Time;

            // Save grid filter string
            string filterString = this.m_filter.FilterString;

            // Localize themselves           
            UiHelper.Localize(this, typeof(PrintJobsMain), culture, false);
            this.LocalizeComboboxes();

            // Localize layout
            DxHelper.LocalizeLayout(this.m_topLayout, typeof(PrintJobsMain));
            // Localize Grid
            DxHelper.LocalizeGrid(this.m_grid, typeof(PrintJobsMain));

            // These indices were set by LocalizeComboboxes just above, so the selections survive
            // the item reload.
            this.m_timeSpan.SelectedIndex = this.m_timeSpanIndex;
            this.m_view.SelectedIndex = this.m_viewIndex;

            System.ComponentModel.ComponentResourceManager resources = UiHelper.GetResourceManager(typeof(PrintJobsMain));
            // Items 0 and 1 are the title and body added to the button's tooltip in
            // InitializeComponent.
            resources.ApplyResources(this.simpleButton1.SuperTip.Items[0], "toolTipTitleItem1");
            resources.ApplyResources(this.simpleButton1.SuperTip.Items[1], "toolTipItem1");

            DxHelper.ResizeToContents(this.Handle, 20, this.m_timeSpanItem);

            // Restore time filter state
            this.m_timeFrom.Time = from;
            this.m_timeTo.Time = to;

            this.m_filter.FlushMenu();
            this.m_filter.SourceControl = null;
            this.m_filter.SourceControl = this.m_grid;

            // This runs before the saved filter text is restored, so the filter manager's Update
            // sees the localized controls first.
            this.NonResourceManagerLocalize();

            // Restore grid filter string
            this.m_filter.FilterString = filterString;
            this.m_filter.ApplyFilter();
        }

        /// <summary>
        /// Sets the texts that do not come from the class resources, refills the image combo items
        /// from the current session, and updates the title and filter manager. The constructor
        /// calls it after InitializeColumns, because it needs m_comboManager.
        /// </summary>
        public void NonResourceManagerLocalize()
        {
            this.m_jobsView.EmptyMessage = BtStrings.IDS_NOMESSAGESVIEW;
            this.m_grid.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_MESSAGE_TEXT_STRING_FORMAT;
            this.m_eventsView.EmptyMessage = BtStrings.IDS_NO_DATA;

            this.m_comboManager.PopulateAsync(XpoDbConnection.Instance.GetSession(false));
            this.UpdateTitle();
            this.m_filterManager.Update();
        }

        /// <summary>
        /// Reloads the items of the filter time span, toolbar time span and view combos from
        /// resources for the current culture. It keeps the returned selection indices for
        /// LocalizeInvoked.
        /// </summary>
        private void LocalizeComboboxes()
        {
            System.ComponentModel.ComponentResourceManager resources = UiHelper.GetResourceManager(typeof(PrintJobsMain));

            // uppper time span combobox
            this.m_timeSpanIndex = DxHelper.ApplyItemsToCombobox(this.m_timeSpan,
                resources.GetString("m_timeSpan.Properties.Items"),
                resources.GetString("m_timeSpan.Properties.Items1"),
                resources.GetString("m_timeSpan.Properties.Items2"),
                resources.GetString("m_timeSpan.Properties.Items3"),
                resources.GetString("m_timeSpan.Properties.Items4"));

            // Reapplies the caption of the toolbar label shown beside the time span combo.
            resources.ApplyResources(this.barStaticItem2, "barStaticItem2");

            // upper time span combobox in toolbar
		    DxHelper.ApplyItemsToCombobox(this.m_timeSpanItemEdit,
			    resources.GetString ("m_timeSpanItemEdit.Items"),
			    resources.GetString ("m_timeSpanItemEdit.Items1"),
			    resources.GetString ("m_timeSpanItemEdit.Items2"),
			    resources.GetString ("m_timeSpanItemEdit.Items3"));

            // A language change resets the toolbar time span to its first item. Because the
            // EditValueChanged handler is attached by now, a changed value also goes through
            // OnTimeSpanComboEditValueChanged.
            this.m_timeSpanItem.EditValue = this.m_timeSpanItemEdit.Items[0];

            // view combobox
		    this.m_viewIndex = DxHelper.ApplyItemsToCombobox(this.m_view,
			    resources.GetString ("m_view.Properties.Items"),
			    resources.GetString ("m_view.Properties.Items1"),
			    resources.GetString ("m_view.Properties.Items2"),
			    resources.GetString ("m_view.Properties.Items3"),
                resources.GetString("m_view.Properties.Items4"));
        }
        #endregion
    }
}
