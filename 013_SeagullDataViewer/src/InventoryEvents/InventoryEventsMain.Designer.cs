using System.Windows.Forms;
using Seagull.BtSystem.DevExpressUtil;

namespace Seagull.DataViewer.InventoryEvents
{
    partial class InventoryEventsMain
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InventoryEventsMain));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.m_grid = new Seagull.BtSystem.DevExpressUtil.SGridControl();
            this.m_inventoryEventView = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.m_timeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_timeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.m_severityColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_severityCombo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_severityIcons = new DevExpress.Utils.ImageCollection(this.components);
            this.m_messageColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_memoEditText = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit();
            this.m_computerColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_serverLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
            this.gridView4 = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.gridColumn15 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_timeUtcColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.m_partNumberColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_partNumberLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
            this.gridView7 = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_descriptionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_descriptionLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
            this.gridView5 = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_typeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_typeLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
            this.gridView1 = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_userColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_userLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
            this.repositoryItemGridLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_categoryLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
            this.gridView2 = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.gridColumn12 = new DevExpress.XtraGrid.Columns.GridColumn();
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
            this.m_errorButton = new DevExpress.XtraBars.BarButtonItem();
            this.m_warningButton = new DevExpress.XtraBars.BarButtonItem();
            this.m_informationButton = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.m_timeSpanItem = new DevExpress.XtraBars.BarEditItem();
            this.m_timeSpanItemEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_inventoryEventView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_severityCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_severityIcons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_memoEditText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_serverLookup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_partNumberLookup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_descriptionLookup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_typeLookup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_userLookup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_categoryLookup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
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
            this.m_grid.MainView = this.m_inventoryEventView;
            this.m_grid.Name = "m_grid";
            this.m_grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_timeEdit,
            this.m_memoEditText,
            this.repositoryItemTimeEdit1,
            this.m_categoryLookup,
            this.m_serverLookup,
            this.m_typeLookup,
            this.m_descriptionLookup,
            this.m_partNumberLookup,
            this.m_severityCombo,
            this.m_userLookup});
            this.m_grid.ServerMode = true;
            this.m_grid.SessionProvider = null;
            this.m_grid.UseEmbeddedNavigator = true;
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_inventoryEventView});
            // 
            // m_inventoryEventView
            // 
            this.m_inventoryEventView.Appearance.Empty.BackColor = System.Drawing.Color.Gray;
            this.m_inventoryEventView.Appearance.Empty.BackColor2 = System.Drawing.Color.Gray;
            this.m_inventoryEventView.Appearance.Empty.BorderColor = System.Drawing.Color.Gray;
            this.m_inventoryEventView.Appearance.Empty.Options.UseBackColor = true;
            this.m_inventoryEventView.Appearance.Empty.Options.UseBorderColor = true;
            this.m_inventoryEventView.Appearance.FocusedRow.BackColor = System.Drawing.Color.RoyalBlue;
            this.m_inventoryEventView.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.m_inventoryEventView.Appearance.FocusedRow.Options.UseBackColor = true;
            this.m_inventoryEventView.Appearance.FocusedRow.Options.UseForeColor = true;
            this.m_inventoryEventView.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.LightGray;
            this.m_inventoryEventView.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.Black;
            this.m_inventoryEventView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.m_inventoryEventView.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.m_inventoryEventView.BestFitMaxRowCount = 0;
            this.m_inventoryEventView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_inventoryEventView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_timeColumn,
            this.m_severityColumn,
            this.m_messageColumn,
            this.m_computerColumn,
            this.m_timeUtcColumn,
            this.m_partNumberColumn,
            this.m_descriptionColumn,
            this.m_typeColumn,
            this.m_userColumn});
            this.m_inventoryEventView.EmptyMessage = "There is no data available for this view.";
            this.m_inventoryEventView.GridControl = this.m_grid;
            this.m_inventoryEventView.GroupEnabled = true;
            this.m_inventoryEventView.Name = "m_inventoryEventView";
            this.m_inventoryEventView.OptionsDetail.EnableMasterViewMode = false;
            this.m_inventoryEventView.OptionsDetail.ShowDetailTabs = false;
            this.m_inventoryEventView.OptionsFilter.AllowFilterEditor = false;
            this.m_inventoryEventView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_inventoryEventView.OptionsSelection.MultiSelect = true;
            this.m_inventoryEventView.OptionsView.ShowDetailButtons = false;
            this.m_inventoryEventView.RetrievingMessage = "Retrieving Information...";
            this.m_inventoryEventView.SearchMode = false;
            this.m_inventoryEventView.ShowRetrievingMessage = false;
            this.m_inventoryEventView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.m_timeColumn, DevExpress.Data.ColumnSortOrder.Descending)});
            // 
            // m_timeColumn
            // 
            this.m_timeColumn.AppearanceCell.Options.UseTextOptions = true;
            this.m_timeColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.m_timeColumn, "m_timeColumn");
            this.m_timeColumn.ColumnEdit = this.m_timeEdit;
            this.m_timeColumn.FieldName = "DateTime";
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
            // m_severityColumn
            // 
            this.m_severityColumn.AppearanceCell.Options.UseTextOptions = true;
            this.m_severityColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.m_severityColumn, "m_severityColumn");
            this.m_severityColumn.ColumnEdit = this.m_severityCombo;
            this.m_severityColumn.FieldName = "SeverityStringID";
            this.m_severityColumn.MinWidth = 10;
            this.m_severityColumn.Name = "m_severityColumn";
            this.m_severityColumn.OptionsColumn.AllowEdit = false;
            this.m_severityColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_severityColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_severityCombo
            // 
            resources.ApplyResources(this.m_severityCombo, "m_severityCombo");
            this.m_severityCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_severityCombo.Buttons"))))});
            this.m_severityCombo.LargeImages = this.m_severityIcons;
            this.m_severityCombo.Name = "m_severityCombo";
            this.m_severityCombo.SmallImages = this.m_severityIcons;
            // 
            // m_severityIcons
            // 
            this.m_severityIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_severityIcons.ImageStream")));
            // 
            // m_messageColumn
            // 
            this.m_messageColumn.AppearanceCell.Options.UseTextOptions = true;
            this.m_messageColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.m_messageColumn, "m_messageColumn");
            this.m_messageColumn.ColumnEdit = this.m_memoEditText;
            this.m_messageColumn.FieldName = "Text";
            this.m_messageColumn.Name = "m_messageColumn";
            this.m_messageColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_messageColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_messageColumn.OptionsColumn.ReadOnly = true;
            this.m_messageColumn.OptionsFilter.AllowAutoFilter = false;
            this.m_messageColumn.OptionsFilter.AllowFilter = false;
            this.m_messageColumn.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // m_memoEditText
            // 
            this.m_memoEditText.Appearance.BackColor = System.Drawing.Color.RoyalBlue;
            this.m_memoEditText.Appearance.ForeColor = System.Drawing.Color.White;
            this.m_memoEditText.Appearance.Options.UseBackColor = true;
            this.m_memoEditText.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.m_memoEditText, "m_memoEditText");
            this.m_memoEditText.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_memoEditText.Buttons"))))});
            this.m_memoEditText.Name = "m_memoEditText";
            this.m_memoEditText.Parent = null;
            this.m_memoEditText.PopupStartSize = new System.Drawing.Size(400, 300);
            this.m_memoEditText.ReadOnly = true;
            this.m_memoEditText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_memoEditText.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.m_memoEditText.ShowIcon = false;
            // 
            // m_computerColumn
            // 
            this.m_computerColumn.AppearanceCell.Options.UseTextOptions = true;
            this.m_computerColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.m_computerColumn, "m_computerColumn");
            this.m_computerColumn.ColumnEdit = this.m_serverLookup;
            this.m_computerColumn.FieldName = "ComputerId";
            this.m_computerColumn.Name = "m_computerColumn";
            this.m_computerColumn.OptionsColumn.AllowEdit = false;
            this.m_computerColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_computerColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_serverLookup
            // 
            resources.ApplyResources(this.m_serverLookup, "m_serverLookup");
            this.m_serverLookup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_serverLookup.Buttons"))))});
            this.m_serverLookup.DisplayMember = "Description";
            this.m_serverLookup.Name = "m_serverLookup";
            this.m_serverLookup.NoneText = "Unknown";
            this.m_serverLookup.ValueMember = "ServerID";
            this.m_serverLookup.View = this.gridView4;
            // 
            // gridView4
            // 
            this.gridView4.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn15});
            this.gridView4.EmptyMessage = "There is no data available for this view.";
            this.gridView4.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView4.GroupEnabled = true;
            this.gridView4.Name = "gridView4";
            this.gridView4.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView4.OptionsView.ShowGroupPanel = false;
            this.gridView4.RetrievingMessage = "Retrieving Information...";
            this.gridView4.SearchMode = false;
            this.gridView4.ShowRetrievingMessage = false;
            // 
            // gridColumn15
            // 
            resources.ApplyResources(this.gridColumn15, "gridColumn15");
            this.gridColumn15.FieldName = "Description";
            this.gridColumn15.Name = "gridColumn15";
            this.gridColumn15.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn15.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // m_timeUtcColumn
            // 
            this.m_timeUtcColumn.AppearanceCell.Options.UseTextOptions = true;
            this.m_timeUtcColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.m_timeUtcColumn, "m_timeUtcColumn");
            this.m_timeUtcColumn.ColumnEdit = this.repositoryItemTimeEdit1;
            this.m_timeUtcColumn.FieldName = "UTC";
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
            // m_partNumberColumn
            // 
            resources.ApplyResources(this.m_partNumberColumn, "m_partNumberColumn");
            this.m_partNumberColumn.ColumnEdit = this.m_partNumberLookup;
            this.m_partNumberColumn.FieldName = "PartNumberId";
            this.m_partNumberColumn.Name = "m_partNumberColumn";
            this.m_partNumberColumn.OptionsColumn.AllowEdit = false;
            this.m_partNumberColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_partNumberColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_partNumberLookup
            // 
            resources.ApplyResources(this.m_partNumberLookup, "m_partNumberLookup");
            this.m_partNumberLookup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_partNumberLookup.Buttons"))))});
            this.m_partNumberLookup.DisplayMember = "Text";
            this.m_partNumberLookup.Name = "m_partNumberLookup";
            this.m_partNumberLookup.NoneText = "Unknown";
            this.m_partNumberLookup.ValueMember = "Id";
            this.m_partNumberLookup.View = this.gridView7;
            // 
            // gridView7
            // 
            this.gridView7.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn4});
            this.gridView7.EmptyMessage = "There is no data available for this view.";
            this.gridView7.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView7.GroupEnabled = true;
            this.gridView7.Name = "gridView7";
            this.gridView7.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView7.OptionsView.ShowGroupPanel = false;
            this.gridView7.RetrievingMessage = "Retrieving Information...";
            this.gridView7.SearchMode = false;
            this.gridView7.ShowRetrievingMessage = false;
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "Text";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn4.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // m_descriptionColumn
            // 
            resources.ApplyResources(this.m_descriptionColumn, "m_descriptionColumn");
            this.m_descriptionColumn.ColumnEdit = this.m_descriptionLookup;
            this.m_descriptionColumn.FieldName = "DescriptionId";
            this.m_descriptionColumn.Name = "m_descriptionColumn";
            this.m_descriptionColumn.OptionsColumn.AllowEdit = false;
            this.m_descriptionColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_descriptionColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_descriptionLookup
            // 
            resources.ApplyResources(this.m_descriptionLookup, "m_descriptionLookup");
            this.m_descriptionLookup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_descriptionLookup.Buttons"))))});
            this.m_descriptionLookup.DisplayMember = "Text";
            this.m_descriptionLookup.Name = "m_descriptionLookup";
            this.m_descriptionLookup.NoneText = "Unknown";
            this.m_descriptionLookup.ValueMember = "Id";
            this.m_descriptionLookup.View = this.gridView5;
            // 
            // gridView5
            // 
            this.gridView5.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn3});
            this.gridView5.EmptyMessage = "There is no data available for this view.";
            this.gridView5.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView5.GroupEnabled = true;
            this.gridView5.Name = "gridView5";
            this.gridView5.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView5.OptionsView.ShowGroupPanel = false;
            this.gridView5.RetrievingMessage = "Retrieving Information...";
            this.gridView5.SearchMode = false;
            this.gridView5.ShowRetrievingMessage = false;
            // 
            // gridColumn3
            // 
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.FieldName = "Text";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn3.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // m_typeColumn
            // 
            resources.ApplyResources(this.m_typeColumn, "m_typeColumn");
            this.m_typeColumn.ColumnEdit = this.m_typeLookup;
            this.m_typeColumn.FieldName = "TypeId";
            this.m_typeColumn.Name = "m_typeColumn";
            this.m_typeColumn.OptionsColumn.AllowEdit = false;
            this.m_typeColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_typeColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_typeLookup
            // 
            resources.ApplyResources(this.m_typeLookup, "m_typeLookup");
            this.m_typeLookup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_typeLookup.Buttons"))))});
            this.m_typeLookup.DisplayMember = "Text";
            this.m_typeLookup.Name = "m_typeLookup";
            this.m_typeLookup.NoneText = "Unknown";
            this.m_typeLookup.ValueMember = "Id";
            this.m_typeLookup.View = this.gridView1;
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2});
            this.gridView1.EmptyMessage = "There is no data available for this view.";
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView1.GroupEnabled = true;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.RetrievingMessage = "Retrieving Information...";
            this.gridView1.SearchMode = false;
            this.gridView1.ShowRetrievingMessage = false;
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "Text";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn2.OptionsColumn.ShowInCustomizationForm = false;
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
            this.gridColumn1});
            this.repositoryItemGridLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.repositoryItemGridLookUpEdit1View.Name = "repositoryItemGridLookUpEdit1View";
            this.repositoryItemGridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.repositoryItemGridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "Name";
            this.gridColumn1.Name = "gridColumn1";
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
            this.m_categoryLookup.View = this.gridView2;
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn12});
            this.gridView2.EmptyMessage = "There is no data available for this view.";
            this.gridView2.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView2.GroupEnabled = true;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.RetrievingMessage = "Retrieving Information...";
            this.gridView2.SearchMode = false;
            this.gridView2.ShowRetrievingMessage = false;
            // 
            // gridColumn12
            // 
            resources.ApplyResources(this.gridColumn12, "gridColumn12");
            this.gridColumn12.FieldName = "Localized";
            this.gridColumn12.Name = "gridColumn12";
            this.gridColumn12.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn12.OptionsColumn.ShowInCustomizationForm = false;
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
            this.m_timeSpan.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.m_timeSpan.StyleController = this.m_topLayout;
            // 
            // simpleButton1
            // 
            resources.ApplyResources(this.simpleButton1, "simpleButton1");
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.StyleController = this.m_topLayout;
            resources.ApplyResources(toolTipTitleItem1, "toolTipTitleItem2");
            toolTipItem1.LeftIndent = 6;
            resources.ApplyResources(toolTipItem1, "toolTipItem2");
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
            resources.GetString("m_view.Properties.Items1")});
            this.m_view.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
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
            this.m_timeToLayout.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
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
            this.m_timeFromLayout.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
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
            this.barManager.Images = this.m_severityIcons;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_titleItem,
            this.barStaticItem2,
            this.m_timeSpanItem,
            this.m_errorButton,
            this.m_warningButton,
            this.m_informationButton});
            this.barManager.MaxItemId = 6;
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
            new DevExpress.XtraBars.LinkPersistInfo(this.m_errorButton, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_warningButton, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_informationButton, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem2),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.m_timeSpanItem, "", false, true, true, 121)});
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
            // m_errorButton
            // 
            this.m_errorButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.m_errorButton, "m_errorButton");
            this.m_errorButton.Down = true;
            this.m_errorButton.Id = 3;
            this.m_errorButton.ImageIndex = 0;
            this.m_errorButton.ImageIndexDisabled = 0;
            this.m_errorButton.LargeImageIndex = 0;
            this.m_errorButton.LargeImageIndexDisabled = 0;
            this.m_errorButton.Name = "m_errorButton";
            this.m_errorButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // m_warningButton
            // 
            this.m_warningButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.m_warningButton, "m_warningButton");
            this.m_warningButton.Down = true;
            this.m_warningButton.Id = 4;
            this.m_warningButton.ImageIndex = 1;
            this.m_warningButton.ImageIndexDisabled = 1;
            this.m_warningButton.LargeImageIndex = 1;
            this.m_warningButton.LargeImageIndexDisabled = 1;
            this.m_warningButton.Name = "m_warningButton";
            this.m_warningButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // m_informationButton
            // 
            this.m_informationButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.m_informationButton, "m_informationButton");
            this.m_informationButton.Down = true;
            this.m_informationButton.Id = 5;
            this.m_informationButton.ImageIndex = 2;
            this.m_informationButton.ImageIndexDisabled = 2;
            this.m_informationButton.LargeImageIndex = 2;
            this.m_informationButton.LargeImageIndexDisabled = 2;
            this.m_informationButton.Name = "m_informationButton";
            this.m_informationButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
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
            this.m_timeSpanItemEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // barDockControlTop
            // 
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // InventoryEventsMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.m_topLayout);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "InventoryEventsMain";
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_inventoryEventView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_severityCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_severityIcons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_memoEditText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_serverLookup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_partNumberLookup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_descriptionLookup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_typeLookup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_userLookup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_categoryLookup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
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

        private SGridControl m_grid;
        private DevExpress.XtraLayout.LayoutControl m_topLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private Seagull.BtSystem.DevExpressUtil.SFilterControl m_filter;
        private DevExpress.XtraLayout.LayoutControlItem m_filterLayout;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlGroup m_filterLayoutGroup;
        private DevExpress.XtraEditors.ComboBoxEdit m_timeSpan;
        private DevExpress.XtraEditors.ComboBoxEdit m_view;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem m_timeSpanLayout;
        private DevExpress.XtraEditors.TimeEdit m_timeFrom;
        private Seagull.BtSystem.DevExpressUtil.SDateEdit m_dateTo;
        private Seagull.BtSystem.DevExpressUtil.SDateEdit m_dateFrom;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem m_dateFromLayout;
        private DevExpress.XtraLayout.LayoutControlItem m_dateToLayout;
        private DevExpress.XtraLayout.LayoutControlItem m_timeFromLayout;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpace;
        private DevExpress.XtraEditors.TimeEdit m_timeTo;
        private DevExpress.XtraLayout.LayoutControlItem m_timeToLayout;
        private DevExpress.XtraGrid.Columns.GridColumn m_timeColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit m_timeEdit;
        private DevExpress.XtraGrid.Columns.GridColumn m_severityColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_messageColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_computerColumn;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private SRepositoryItemMemoExEdit m_memoEditText;
        private DevExpress.XtraGrid.Columns.GridColumn m_timeUtcColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;

        private SGridView m_inventoryEventView;
        private DevExpress.Utils.ImageCollection m_severityIcons;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar toolBar;
        private DevExpress.XtraBars.BarStaticItem m_titleItem;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        private DevExpress.XtraBars.BarEditItem m_timeSpanItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_timeSpanItemEdit;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private SRepositoryItemLookup m_categoryLookup;
        private SGridView gridView2;
        private SRepositoryItemLookup m_serverLookup;
        private SGridView gridView4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
        private DevExpress.XtraGrid.Columns.GridColumn m_partNumberColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_descriptionColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_typeColumn;
        private SRepositoryItemLookup m_partNumberLookup;
        private SGridView gridView7;
        private SRepositoryItemLookup m_descriptionLookup;
        private SGridView gridView5;
        private SRepositoryItemLookup m_typeLookup;
        private SGridView gridView1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_severityCombo;
        private DevExpress.XtraGrid.Columns.GridColumn m_userColumn;
        private SRepositoryItemLookup m_userLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView repositoryItemGridLookUpEdit1View;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraBars.BarButtonItem m_errorButton;
        private DevExpress.XtraBars.BarButtonItem m_warningButton;
        private DevExpress.XtraBars.BarButtonItem m_informationButton;
    }
}
