using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using Seagull.BtSystem.DevExpressUtil;

namespace Seagull.DataViewer.BarTender
{
    internal partial class Main
    {
        #region Component Designer generated code

        /// <summary>
        /// The job grid (its rows open to the job's status changes and messages), the filter panel
        /// above it and the toolbar with the title, the search box and the time span.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Main));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            this.m_grid = new SGridControl();
            this.printJobsView = new ReprintGridView();
            this.gridJobStatus = new SGridView();
            this.gridPrintMessages = new SGridView();
            this.m_statusIcons = new DevExpress.Utils.ImageCollection(this.components);
            this.m_severityIcons = new DevExpress.Utils.ImageCollection(this.components);
            this.m_searchButtonImages = new DevExpress.Utils.ImageCollection(this.components);
            this.m_currentStatusComboEdit = new RepositoryItemImageComboBox();
            this.m_jobStateComboEdit = new RepositoryItemImageComboBox();
            this.m_printMessageSeverityComboEdit = new RepositoryItemImageComboBox();
            this.m_printMessageTypeComboEdit = new RepositoryItemImageComboBox();
            this.m_printMessagesResponseComboEdit = new RepositoryItemImageComboBox();
            this.m_printJobTimeEdit = new RepositoryItemTimeEdit();
            this.m_spooledUtcTimeEdit = new RepositoryItemTimeEdit();
            this.m_jobStatusTimeEdit = new RepositoryItemTimeEdit();
            this.repositoryItemTimeEdit1 = new RepositoryItemTimeEdit();
            this.repositoryItemTimeEdit2 = new RepositoryItemTimeEdit();
            this.repositoryItemTimeEdit3 = new RepositoryItemTimeEdit();
            this.m_memoEditPrintMessages = new SRepositoryItemMemoExEdit();
            this.m_jobStatusDescription = new SRepositoryItemMemoExEdit();
            this.repositoryItemSpinEdit1 = new RepositoryItemSpinEdit();
            this.repositoryItemSpinEdit2 = new RepositoryItemSpinEdit();
            this.repositoryItemSpinEdit3 = new RepositoryItemSpinEdit();
            this.repositoryItemSpinEdit4 = new RepositoryItemSpinEdit();
            this.repositoryItemSpinEdit5 = new RepositoryItemSpinEdit();
            this.repositoryItemSpinEdit6 = new RepositoryItemSpinEdit();
            this.m_printerNameLookup = new SRepositoryItemLookup();
            this.m_serverNameLookup = new SRepositoryItemLookup();
            this.m_jobNameLookup = new SRepositoryItemLookup();
            this.m_userLookup = new SRepositoryItemLookup();
            this.m_formatNameLookup = new SRepositoryItemLookup();
            this.m_formatPathLookup = new SRepositoryItemLookup();
            this.m_childAppNameLookup = new SRepositoryItemLookup();
            this.m_childAppVersionLookup = new SRepositoryItemLookup();
            this.m_childServerNameGridLookup = new SRepositoryItemLookup();
            this.m_childCategoryLookup = new SRepositoryItemLookup();
            this.m_childResponseLookup = new SRepositoryItemLookup();
            this.gridView1 = new GridView();
            this.repositoryItemGridLookUpEdit1View = new GridView();
            this.gridView2 = new GridView();
            this.gridView3 = new GridView();
            this.gridView4 = new GridView();
            this.gridView5 = new GridView();
            this.gridView6 = new GridView();
            this.gridView7 = new GridView();
            this.gridView8 = new GridView();
            this.gridView9 = new GridView();
            this.gridView10 = new GridView();
            this.gridColumn1 = new GridColumn();
            this.gridColumn2 = new GridColumn();
            this.gridColumn3 = new GridColumn();
            this.gridColumn4 = new GridColumn();
            this.gridColumn5 = new GridColumn();
            this.gridColumn6 = new GridColumn();
            this.gridColumn7 = new GridColumn();
            this.gridColumn8 = new GridColumn();
            this.gridColumn9 = new GridColumn();
            this.gridColumn10 = new GridColumn();
            this.gridColumn11 = new GridColumn();
            this.gridColumn12 = new GridColumn();
            this.gridColumn13 = new GridColumn();
            this.gridColumn14 = new GridColumn();
            this.gridColumn15 = new GridColumn();
            this.gridColumn16 = new GridColumn();
            this.gridColumn17 = new GridColumn();
            this.gridColumn18 = new GridColumn();
            this.gridColumn19 = new GridColumn();
            this.gridColumn20 = new GridColumn();
            this.gridColumn21 = new GridColumn();
            this.gridColumn22 = new GridColumn();
            this.gridColumn23 = new GridColumn();
            this.gridColumn24 = new GridColumn();
            this.gridColumn25 = new GridColumn();
            this.gridColumn26 = new GridColumn();
            this.gridColumn29 = new GridColumn();
            this.gridColumn40 = new GridColumn();
            this.TotalPages = new GridColumn();
            this.colChangeDateTime = new GridColumn();
            this.colENU = new GridColumn();
            this.colSeverity = new GridColumn();
            this.colText = new GridColumn();
            this.colEventDateTime = new GridColumn();
            this.colType = new GridColumn();
            this.colResponse = new GridColumn();
            this.colAppName = new GridColumn();
            this.colVersion = new GridColumn();
            this.colServerName2 = new GridColumn();
            this.colNumber = new GridColumn();
            this.m_layout = new LayoutControl();
            this.m_view = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_timeSpan = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_printer = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_dateFrom = new SDateEdit();
            this.m_dateTo = new SDateEdit();
            this.m_timeFrom = new DevExpress.XtraEditors.TimeEdit();
            this.m_timeTo = new DevExpress.XtraEditors.TimeEdit();
            this.m_filter = new SFilterControl();
            this.m_submit = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.m_filterGroup = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.m_timeSpanLayout = new LayoutControlItem();
            this.m_printerLayout = new LayoutControlItem();
            this.m_dateFromLayout = new LayoutControlItem();
            this.m_dateToLayout = new LayoutControlItem();
            this.m_timeFromLayout = new LayoutControlItem();
            this.m_timeToLayout = new LayoutControlItem();
            this.m_filterLayout = new LayoutControlItem();
            this.layoutControlItem7 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this.emptySpaceItem4 = new EmptySpaceItem();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.m_titleItem = new DevExpress.XtraBars.BarStaticItem();
            this.m_searchCombo = new DevExpress.XtraBars.BarEditItem();
            this.m_searchComboEdit = new Seagull.DataViewer.DevExpressUtil.SRepositoryItemSearchBox();
            this.m_searchButton = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.m_timeSpanItem = new DevExpress.XtraBars.BarEditItem();
            this.m_timeSpanEdit = new RepositoryItemComboBox();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((ISupportInitialize)(this.m_grid)).BeginInit();
            ((ISupportInitialize)(this.m_layout)).BeginInit();
            ((ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // m_grid
            // 
            resources.ApplyResources(this.m_grid, "m_grid");
            this.m_grid.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.m_grid.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.m_grid.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.m_grid.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.m_grid.EmbeddedNavigator.Buttons.Remove.Visible = false;
            gridLevelNode1.LevelTemplate = this.gridJobStatus;
            gridLevelNode1.RelationName = "Level1";
            gridLevelNode2.LevelTemplate = this.gridPrintMessages;
            gridLevelNode2.RelationName = "Level2";
            this.m_grid.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] { gridLevelNode1, gridLevelNode2 });
            this.m_grid.MainView = this.printJobsView;
            this.m_grid.Name = "m_grid";
            this.m_grid.RepositoryItems.AddRange(new RepositoryItem[] {
            this.m_currentStatusComboEdit, this.m_jobStateComboEdit, this.m_printMessageSeverityComboEdit, this.m_printMessageTypeComboEdit,
            this.m_printMessagesResponseComboEdit, this.m_printJobTimeEdit, this.m_spooledUtcTimeEdit, this.m_jobStatusTimeEdit,
            this.repositoryItemTimeEdit1, this.repositoryItemTimeEdit2, this.repositoryItemTimeEdit3, this.m_memoEditPrintMessages,
            this.m_jobStatusDescription, this.repositoryItemSpinEdit1, this.repositoryItemSpinEdit2, this.repositoryItemSpinEdit3,
            this.repositoryItemSpinEdit4, this.repositoryItemSpinEdit5, this.repositoryItemSpinEdit6, this.m_printerNameLookup,
            this.m_serverNameLookup, this.m_jobNameLookup, this.m_userLookup, this.m_formatNameLookup, this.m_formatPathLookup,
            this.m_childAppNameLookup, this.m_childAppVersionLookup, this.m_childServerNameGridLookup, this.m_childCategoryLookup,
            this.m_childResponseLookup});
            this.m_grid.ServerMode = true;
            this.m_grid.UseEmbeddedNavigator = true;
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.printJobsView, this.gridJobStatus, this.gridPrintMessages });
            // 
            // printJobsView
            // 
            this.printJobsView.Columns.AddRange(new GridColumn[] {
            this.gridColumn40, this.gridColumn1, this.gridColumn3, this.gridColumn2, this.gridColumn6, this.gridColumn7, this.gridColumn8,
            this.gridColumn4, this.gridColumn10, this.TotalPages, this.gridColumn29, this.gridColumn11, this.gridColumn5, this.gridColumn14,
            this.gridColumn9, this.gridColumn15});
            this.printJobsView.GridControl = this.m_grid;
            this.printJobsView.Name = "printJobsView";
            this.printJobsView.OptionsSelection.MultiSelect = true;
            this.printJobsView.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(this.gridColumn1, DevExpress.Data.ColumnSortOrder.Descending) });
            Column(resources, this.gridColumn40, "gridColumn40", "CurrentJobState", this.m_currentStatusComboEdit);
            Column(resources, this.gridColumn1, "gridColumn1", "SpooledTime", this.m_printJobTimeEdit);
            Column(resources, this.gridColumn3, "gridColumn3", "NameID", this.m_jobNameLookup);
            Column(resources, this.gridColumn2, "gridColumn2", "FormatFileNameID", this.m_formatNameLookup);
            Column(resources, this.gridColumn6, "gridColumn6", "FormatFileNameID", this.m_formatPathLookup);
            Column(resources, this.gridColumn7, "gridColumn7", "PrinterID", this.m_printerNameLookup);
            Column(resources, this.gridColumn8, "gridColumn8", "ServerID", this.m_serverNameLookup);
            Column(resources, this.gridColumn4, "gridColumn4", "UserID", this.m_userLookup);
            Column(resources, this.gridColumn10, "gridColumn10", "TotalLabels", this.repositoryItemSpinEdit1);
            Column(resources, this.TotalPages, "TotalPages", "TotalPages", this.repositoryItemSpinEdit2);
            Column(resources, this.gridColumn29, "gridColumn29", "TotalPagesPrinted", this.repositoryItemSpinEdit3);
            Column(resources, this.gridColumn11, "gridColumn11", "IdenticalCopies", this.repositoryItemSpinEdit4);
            Column(resources, this.gridColumn5, "gridColumn5", "SerializedCopies", this.repositoryItemSpinEdit5);
            Column(resources, this.gridColumn14, "gridColumn14", "SpoolerID", this.repositoryItemSpinEdit6);
            Column(resources, this.gridColumn9, "gridColumn9", "SpooledTimeUTC", this.m_spooledUtcTimeEdit);
            Column(resources, this.gridColumn15, "gridColumn15", "PrintJobID", null);
            // 
            // gridJobStatus
            // 
            this.gridJobStatus.Columns.AddRange(new GridColumn[] { this.colChangeDateTime, this.colENU, this.gridColumn13 });
            this.gridJobStatus.GridControl = this.m_grid;
            this.gridJobStatus.Name = "gridJobStatus";
            Column(resources, this.colChangeDateTime, "colChangeDateTime", "ChangeDateTime", this.m_jobStatusTimeEdit);
            Column(resources, this.colENU, "colENU", "JobStateID", this.m_jobStateComboEdit);
            Column(resources, this.gridColumn13, "gridColumn13", "UTC", this.repositoryItemTimeEdit1);
            // 
            // gridPrintMessages
            // 
            this.gridPrintMessages.Columns.AddRange(new GridColumn[] {
            this.colSeverity, this.colEventDateTime, this.colText, this.colType, this.colResponse, this.colAppName, this.colVersion,
            this.colServerName2, this.colNumber, this.gridColumn12});
            this.gridPrintMessages.GridControl = this.m_grid;
            this.gridPrintMessages.Name = "gridPrintMessages";
            Column(resources, this.colSeverity, "colSeverity", "SeverityID", this.m_printMessageSeverityComboEdit);
            Column(resources, this.colEventDateTime, "colEventDateTime", "EventDateTime", this.repositoryItemTimeEdit3);
            Column(resources, this.colText, "colText", "Text", this.m_memoEditPrintMessages);
            Column(resources, this.colType, "colType", "MessageTypeID", this.m_childCategoryLookup);
            Column(resources, this.colResponse, "colResponse", "ResponseID", this.m_childResponseLookup);
            Column(resources, this.colAppName, "colAppName", "ApplicationID", this.m_childAppNameLookup);
            Column(resources, this.colVersion, "colVersion", "ApplicationID", this.m_childAppVersionLookup);
            Column(resources, this.colServerName2, "colServerName2", "ServerID", this.m_childServerNameGridLookup);
            Column(resources, this.colNumber, "colNumber", "Number", null);
            Column(resources, this.gridColumn12, "gridColumn12", "UTC", this.repositoryItemTimeEdit2);
            // 
            // image combos and look-ups
            // 
            this.m_currentStatusComboEdit.SmallImages = this.m_statusIcons;
            this.m_jobStateComboEdit.SmallImages = this.m_statusIcons;
            this.m_printMessageSeverityComboEdit.SmallImages = this.m_severityIcons;
            Lookup(resources, this.m_printerNameLookup, "m_printerNameLookup", "Description", "PrinterID", this.gridView1, this.gridColumn16);
            Lookup(resources, this.m_serverNameLookup, "m_serverNameLookup", "Name", "ServerID", this.repositoryItemGridLookUpEdit1View, this.gridColumn17);
            Lookup(resources, this.m_jobNameLookup, "m_jobNameLookup", "Name", "JobNameID", this.gridView2, this.gridColumn18);
            Lookup(resources, this.m_userLookup, "m_userLookup", "Name", "UserID", this.gridView8, this.gridColumn19);
            Lookup(resources, this.m_formatNameLookup, "m_formatNameLookup", "Name", "FileNameID", this.gridView9, this.gridColumn20);
            Lookup(resources, this.m_formatPathLookup, "m_formatPathLookup", "Name", "FileNameID", this.gridView10, this.gridColumn21);
            Lookup(resources, this.m_childAppNameLookup, "m_childAppNameLookup", "Name", "ApplicationID", this.gridView4, this.gridColumn22);
            Lookup(resources, this.m_childAppVersionLookup, "m_childAppVersionLookup", "Version", "ApplicationID", this.gridView5, this.gridColumn23);
            Lookup(resources, this.m_childServerNameGridLookup, "m_childServerNameGridLookup", "Name", "ServerID", this.gridView3, this.gridColumn24);
            Lookup(resources, this.m_childCategoryLookup, "m_childCategoryLookup", "Description", "Value", this.gridView6, this.gridColumn25);
            Lookup(resources, this.m_childResponseLookup, "m_childResponseLookup", "Description", "Value", this.gridView7, this.gridColumn26);
            // 
            // m_layout
            // 
            this.m_layout.AllowCustomizationMenu = false;
            resources.ApplyResources(this.m_layout, "m_layout");
            this.m_layout.Controls.Add(this.m_view);
            this.m_layout.Controls.Add(this.m_timeSpan);
            this.m_layout.Controls.Add(this.m_printer);
            this.m_layout.Controls.Add(this.m_dateFrom);
            this.m_layout.Controls.Add(this.m_dateTo);
            this.m_layout.Controls.Add(this.m_timeFrom);
            this.m_layout.Controls.Add(this.m_timeTo);
            this.m_layout.Controls.Add(this.m_filter);
            this.m_layout.Controls.Add(this.m_submit);
            this.m_layout.Name = "m_layout";
            this.m_layout.Root = this.layoutControlGroup1;
            this.m_view.Name = "m_view";
            this.m_view.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(((ButtonPredefines)(resources.GetObject("m_view.Properties.Buttons")))) });
            this.m_view.Properties.Items.AddRange(new object[] {
            resources.GetString("m_view.Properties.Items"),
            resources.GetString("m_view.Properties.Items1"),
            resources.GetString("m_view.Properties.Items2"),
            resources.GetString("m_view.Properties.Items3"),
            resources.GetString("m_view.Properties.Items4")});
            this.m_view.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.m_view.StyleController = this.m_layout;
            this.m_timeSpan.Name = "m_timeSpan";
            this.m_timeSpan.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(((ButtonPredefines)(resources.GetObject("m_timeSpan.Properties.Buttons")))) });
            this.m_timeSpan.Properties.Items.AddRange(new object[] {
            resources.GetString("m_timeSpan.Properties.Items"),
            resources.GetString("m_timeSpan.Properties.Items1"),
            resources.GetString("m_timeSpan.Properties.Items2"),
            resources.GetString("m_timeSpan.Properties.Items3"),
            resources.GetString("m_timeSpan.Properties.Items4")});
            this.m_timeSpan.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.m_timeSpan.StyleController = this.m_layout;
            this.m_printer.Name = "m_printer";
            this.m_printer.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.m_printer.StyleController = this.m_layout;
            this.m_printer.SelectedIndexChanged += new System.EventHandler(this.OnPrinterSelectedIndexChanged);
            this.m_dateFrom.Name = "m_dateFrom";
            this.m_dateFrom.StyleController = this.m_layout;
            this.m_dateTo.Name = "m_dateTo";
            this.m_dateTo.StyleController = this.m_layout;
            this.m_timeFrom.Name = "m_timeFrom";
            this.m_timeFrom.StyleController = this.m_layout;
            this.m_timeTo.Name = "m_timeTo";
            this.m_timeTo.StyleController = this.m_layout;
            this.m_filter.Name = "m_filter";
            this.m_filter.SourceControl = this.m_grid;
            resources.ApplyResources(this.m_submit, "m_submit");
            this.m_submit.Name = "m_submit";
            this.m_submit.StyleController = this.m_layout;
            resources.ApplyResources(toolTipTitleItem1, "toolTipTitleItem1");
            resources.ApplyResources(toolTipItem1, "toolTipItem1");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.m_submit.SuperTip = superToolTip1;
            this.m_submit.Click += new System.EventHandler(this.OnApplyFilterClick);
            // 
            // layout items: the view and time span (left), the date and time range below them, the printer
            // (in the view by printer), the custom filter box below and the apply button (right)
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { this.m_filterGroup });
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1027, 227);
            this.layoutControlGroup1.TextVisible = false;
            this.layoutControlGroup1.GroupBordersVisible = false;
            resources.ApplyResources(this.m_filterGroup, "m_filterGroup");
            this.m_filterGroup.ExpandButtonVisible = true;
            this.m_filterGroup.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem1, this.m_timeSpanLayout, this.m_printerLayout, this.m_dateFromLayout, this.m_dateToLayout,
            this.m_timeFromLayout, this.m_timeToLayout, this.m_filterLayout, this.layoutControlItem7, this.emptySpaceItem1,
            this.emptySpaceItem2, this.emptySpaceItem4});
            this.m_filterGroup.Name = "m_filterGroup";
            this.m_filterGroup.Size = new System.Drawing.Size(1025, 225);
            Item(resources, this.layoutControlItem1, "layoutControlItem1", this.m_view, 0, 0, 218, 31, 53);
            Item(resources, this.m_timeSpanLayout, "m_timeSpanLayout", this.m_timeSpan, 0, 31, 218, 24, 53);
            Item(resources, this.m_printerLayout, "m_printerLayout", this.m_printer, 218, 0, 260, 31, 40);
            Item(resources, this.m_dateFromLayout, "m_dateFromLayout", this.m_dateFrom, 0, 55, 218, 24, 53);
            Item(resources, this.m_dateToLayout, "m_dateToLayout", this.m_dateTo, 0, 79, 218, 24, 53);
            Item(resources, this.m_timeFromLayout, "m_timeFromLayout", this.m_timeFrom, 218, 55, 178, 24, 0);
            Item(resources, this.m_timeToLayout, "m_timeToLayout", this.m_timeTo, 218, 79, 178, 24, 0);
            Item(resources, this.m_filterLayout, "m_filterLayout", this.m_filter, 0, 103, 1019, 98, 0);
            Item(resources, this.layoutControlItem7, "layoutControlItem7", this.m_submit, 905, 0, 114, 33, 0);
            Space(this.emptySpaceItem4, "emptySpaceItem4", 478, 0, 427, 55);
            Space(this.emptySpaceItem1, "emptySpaceItem1", 218, 31, 260, 24);
            Space(this.emptySpaceItem2, "emptySpaceItem2", 396, 55, 623, 48);
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] { this.bar1 });
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Images = this.m_searchButtonImages;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] { this.m_titleItem, this.m_searchCombo, this.m_searchButton, this.barStaticItem1, this.m_timeSpanItem });
            this.barManager.MaxItemId = 5;
            this.barManager.RepositoryItems.AddRange(new RepositoryItem[] { this.m_searchComboEdit, this.m_timeSpanEdit });
            this.bar1.BarName = "Tools";
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_titleItem),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.m_searchCombo, "", true, true, true, 180),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_searchButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem1, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.FixedWidth, this.m_timeSpanItem, "", false, true, true, 121)});
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar1, "bar1");
            this.m_titleItem.Border = BorderStyles.NoBorder;
            this.m_titleItem.Id = 0;
            this.m_titleItem.Name = "m_titleItem";
            this.m_titleItem.TextAlignment = System.Drawing.StringAlignment.Near;
            this.m_searchCombo.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.m_searchCombo.Edit = this.m_searchComboEdit;
            this.m_searchCombo.Id = 1;
            this.m_searchCombo.Name = "m_searchCombo";
            resources.ApplyResources(toolTipTitleItem2, "toolTipTitleItem2");
            resources.ApplyResources(toolTipItem2, "toolTipItem2");
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.m_searchCombo.SuperTip = superToolTip2;
            this.m_searchComboEdit.Name = "m_searchComboEdit";
            this.m_searchButton.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.m_searchButton, "m_searchButton");
            this.m_searchButton.Id = 2;
            this.m_searchButton.Name = "m_searchButton";
            this.barStaticItem1.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barStaticItem1.Border = BorderStyles.NoBorder;
            resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
            this.barStaticItem1.Id = 3;
            this.barStaticItem1.Name = "barStaticItem1";
            this.m_timeSpanItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.m_timeSpanItem.Edit = this.m_timeSpanEdit;
            this.m_timeSpanItem.Id = 4;
            this.m_timeSpanItem.Name = "m_timeSpanItem";
            this.m_timeSpanEdit.Buttons.AddRange(new EditorButton[] { new EditorButton(((ButtonPredefines)(resources.GetObject("m_timeSpanEdit.Buttons")))) });
            this.m_timeSpanEdit.Items.AddRange(new object[] {
            resources.GetString("m_timeSpanEdit.Items"),
            resources.GetString("m_timeSpanEdit.Items1"),
            resources.GetString("m_timeSpanEdit.Items2"),
            resources.GetString("m_timeSpanEdit.Items3")});
            this.m_timeSpanEdit.Name = "m_timeSpanEdit";
            this.m_timeSpanEdit.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            // 
            // Main
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.m_layout);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "Main";
            ((ISupportInitialize)(this.m_grid)).EndInit();
            ((ISupportInitialize)(this.m_layout)).EndInit();
            ((ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
        }

        private static void Column(ComponentResourceManager resources, GridColumn column, string name, string fieldName, RepositoryItem edit)
        {
            resources.ApplyResources(column, name);
            column.FieldName = fieldName;
            column.Name = name;
            column.ColumnEdit = edit;
            column.OptionsColumn.AllowEdit = false;
            column.OptionsColumn.ReadOnly = true;
        }

        private static void Lookup(ComponentResourceManager resources, SRepositoryItemLookup lookup, string name, string displayMember, string valueMember, GridView view, GridColumn column)
        {
            resources.ApplyResources(lookup, name);
            lookup.Buttons.AddRange(new EditorButton[] { new EditorButton(((ButtonPredefines)(resources.GetObject(name + ".Buttons")))) });
            lookup.DisplayMember = displayMember;
            lookup.ValueMember = valueMember;
            lookup.Name = name;
            lookup.View = view;
            view.Columns.AddRange(new GridColumn[] { column });
            column.FieldName = displayMember;
            column.Visible = true;
        }

        private static void Item(ComponentResourceManager resources, LayoutControlItem item, string name, System.Windows.Forms.Control control, int x, int y, int width, int height, int textWidth)
        {
            item.Control = control;
            resources.ApplyResources(item, name);
            item.Location = new System.Drawing.Point(x, y);
            item.Name = name;
            item.Size = new System.Drawing.Size(width, height);
            item.SizeConstraintsType = SizeConstraintsType.Custom;
            item.TextLocation = DevExpress.Utils.Locations.Left;
            item.TextSize = new System.Drawing.Size(textWidth, 20);
            item.TextVisible = textWidth > 0;
        }

        private static void Space(EmptySpaceItem item, string name, int x, int y, int width, int height)
        {
            item.Location = new System.Drawing.Point(x, y);
            item.Name = name;
            item.Size = new System.Drawing.Size(width, height);
        }

        #endregion
    }
}
