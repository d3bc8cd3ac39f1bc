namespace Seagull.DataViewer.BarTender
{
    internal partial class Details
    {

        private global::System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {

            if (disposing) {
                if (this.components != null) {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private global::Seagull.BtSystem.DevExpressUtil.SXtraTabControl m_tabs;
        private global::DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private global::DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private global::DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private global::DevExpress.XtraTab.XtraTabPage xtraTabPage4;
        private global::Seagull.BtSystem.DevExpressUtil.SGridControl m_labels;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn17;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn18;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn19;
        private global::DevExpress.XtraEditors.Repository.RepositoryItemImageEdit m_labelPreviewChildGridItem;
        private global::Seagull.BtSystem.DevExpressUtil.SGridControl m_printMessages;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn20;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn21;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn22;
        private global::DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn23;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn24;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn25;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn26;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn27;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn28;
        private global::Seagull.BtSystem.DevExpressUtil.SGridControl m_jobStatus;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private global::DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit2;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
        private global::System.Windows.Forms.WebBrowser m_web;
        private global::Seagull.BtSystem.DevExpressUtil.SGridView gridView5;
        private global::Seagull.BtSystem.DevExpressUtil.SGridView gridView4;
        private global::Seagull.BtSystem.DevExpressUtil.SGridView gridView3;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private global::DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_severityComboEdit;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private global::DevExpress.Utils.ImageCollection m_messageIcons;
        private global::DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_typeComboEdit;
        private global::DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_responseComboEdit;
        private global::DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_jobStatusDescriptionComboEdit;
        private global::DevExpress.Utils.ImageCollection m_statusIcons;
        private global::DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_objectTypeComboEditLabels;
        private global::Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit m_objectStringEdit;
        private ReprintGridView gridLabels;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private global::Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit m_memoEditPrintMessage;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private global::DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit4;
        private global::DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit3;
        private global::DevExpress.XtraBars.BarManager barManager1;
        private global::DevExpress.XtraBars.Bar m_toolbar;
        private global::DevExpress.XtraBars.BarDockControl barDockControlTop;
        private global::DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private global::DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private global::DevExpress.XtraBars.BarDockControl barDockControlRight;
        private global::DevExpress.XtraBars.BarButtonItem m_printToolbarButton;
        private global::DevExpress.XtraBars.BarButtonItem m_copyToolbarButton;
        private global::DevExpress.Utils.ImageCollection m_toolbarIcons;
        private global::DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private global::DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_appNameCombo;
        private global::DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_appVersionCombo;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
        private global::Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup m_messageTypeLookup;
        private global::DevExpress.XtraGrid.Views.Grid.GridView repositoryItemGridLookUpEdit1View;
        private global::Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup m_messageResponseLookup;
        private global::DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private global::Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup m_messageAppNameLookup;
        private global::DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private global::Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup m_messageAppVersionLookup;
        private global::DevExpress.XtraGrid.Views.Grid.GridView gridView6;
        private global::Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup m_messageServerLookup;
        private global::DevExpress.XtraGrid.Views.Grid.GridView gridView7;
        private global::Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup m_objectTypeLookup;
        private global::DevExpress.XtraGrid.Views.Grid.GridView gridView8;
        private global::Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup m_objectNameLookup;
        private global::DevExpress.XtraGrid.Views.Grid.GridView gridView9;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn16;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn29;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn30;
        private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn31;
        private global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit3;
        private global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit4;
        private global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit5;
        private global::Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit m_statusDescription;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new global::System.ComponentModel.Container();

            global::System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Details));
            global::DevExpress.Utils.SuperToolTip superToolTip1 = new global::DevExpress.Utils.SuperToolTip();
            global::DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new global::DevExpress.Utils.ToolTipTitleItem();
            global::DevExpress.Utils.ToolTipItem toolTipItem1 = new global::DevExpress.Utils.ToolTipItem();
            global::DevExpress.Utils.SuperToolTip superToolTip2 = new global::DevExpress.Utils.SuperToolTip();
            global::DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new global::DevExpress.Utils.ToolTipTitleItem();
            global::DevExpress.Utils.ToolTipItem toolTipItem2 = new global::DevExpress.Utils.ToolTipItem();
            global::DevExpress.Utils.SuperToolTip superToolTip3 = new global::DevExpress.Utils.SuperToolTip();
            global::DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new global::DevExpress.Utils.ToolTipTitleItem();
            global::DevExpress.Utils.ToolTipItem toolTipItem3 = new global::DevExpress.Utils.ToolTipItem();
            this.m_tabs = new Seagull.BtSystem.DevExpressUtil.SXtraTabControl();
            this.xtraTabPage1 = new global::DevExpress.XtraTab.XtraTabPage();
            this.m_web = new System.Windows.Forms.WebBrowser();
            this.xtraTabPage2 = new global::DevExpress.XtraTab.XtraTabPage();
            this.m_jobStatus = new Seagull.BtSystem.DevExpressUtil.SGridControl();
            this.gridView3 = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.gridColumn10 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit2 = new global::DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.gridColumn11 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.m_jobStatusDescriptionComboEdit = new global::DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_statusIcons = new global::DevExpress.Utils.ImageCollection(this.components);
            this.gridColumn8 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit4 = new global::DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.gridColumn12 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.m_statusDescription = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit();
            this.xtraTabPage3 = new global::DevExpress.XtraTab.XtraTabPage();
            this.m_printMessages = new Seagull.BtSystem.DevExpressUtil.SGridControl();
            this.gridView4 = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.gridColumn20 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.m_severityComboEdit = new global::DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_messageIcons = new global::DevExpress.Utils.ImageCollection(this.components);
            this.gridColumn21 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.m_memoEditPrintMessage = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit();
            this.gridColumn22 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit1 = new global::DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.gridColumn23 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.m_messageTypeLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
            this.repositoryItemGridLookUpEdit1View = new global::DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn13 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn24 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.m_messageResponseLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
            this.gridView1 = new global::DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn14 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn25 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.m_messageAppNameLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
            this.gridView2 = new global::DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn15 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn26 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.m_messageAppVersionLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
            this.gridView6 = new global::DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn16 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn27 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.m_messageServerLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
            this.gridView7 = new global::DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn29 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn28 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit1 = new global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn7 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit3 = new global::DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.m_responseComboEdit = new global::DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_typeComboEdit = new global::DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_appVersionCombo = new global::DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_appNameCombo = new global::DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.xtraTabPage4 = new global::DevExpress.XtraTab.XtraTabPage();
            this.m_labels = new Seagull.BtSystem.DevExpressUtil.SGridControl();
            this.gridLabels = new ReprintGridView();
            this.gridColumn1 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit2 = new global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn2 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit3 = new global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn6 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit4 = new global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn3 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.m_objectNameLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
            this.gridView9 = new global::DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn30 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.m_objectTypeLookup = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemLookup();
            this.gridView8 = new global::DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn31 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.m_objectStringEdit = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit();
            this.gridColumn9 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit5 = new global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.m_objectTypeComboEditLabels = new global::DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridView5 = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.gridColumn17 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn18 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn19 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.m_labelPreviewChildGridItem = new global::DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
            this.barManager1 = new global::DevExpress.XtraBars.BarManager(this.components);
            this.m_toolbar = new global::DevExpress.XtraBars.Bar();
            this.m_copyToolbarButton = new global::DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new global::DevExpress.XtraBars.BarButtonItem();
            this.m_printToolbarButton = new global::DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new global::DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new global::DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new global::DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new global::DevExpress.XtraBars.BarDockControl();
            this.m_toolbarIcons = new global::DevExpress.Utils.ImageCollection(this.components);
            ((global::System.ComponentModel.ISupportInitialize)(this.m_tabs)).BeginInit();
            this.m_tabs.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_jobStatus)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit2)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_jobStatusDescriptionComboEdit)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_statusIcons)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit4)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_statusDescription)).BeginInit();
            this.xtraTabPage3.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_printMessages)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_severityComboEdit)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_messageIcons)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_memoEditPrintMessage)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_messageTypeLookup)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_messageResponseLookup)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_messageAppNameLookup)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_messageAppVersionLookup)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView6)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_messageServerLookup)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView7)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit3)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_responseComboEdit)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_typeComboEdit)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_appVersionCombo)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_appNameCombo)).BeginInit();
            this.xtraTabPage4.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_labels)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridLabels)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_objectNameLookup)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView9)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_objectTypeLookup)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView8)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_objectStringEdit)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_objectTypeComboEditLabels)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_labelPreviewChildGridItem)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_toolbarIcons)).BeginInit();
            this.SuspendLayout();
            // 
            // m_tabs
            // 
            this.m_tabs.DialogKeyProcessingEnabled = true;
            resources.ApplyResources(this.m_tabs, "m_tabs");
            this.m_tabs.Name = "m_tabs";
            this.m_tabs.SelectedTabPage = this.xtraTabPage1;
            this.m_tabs.TabPages.AddRange(new global::DevExpress.XtraTab.XtraTabPage[] {
                this.xtraTabPage1,
                this.xtraTabPage2,
                this.xtraTabPage3,
                this.xtraTabPage4});
            this.m_tabs.SelectedPageChanged += new global::DevExpress.XtraTab.TabPageChangedEventHandler(this.OnTabsSelectedPageChanged);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.m_web);
            this.xtraTabPage1.Name = "xtraTabPage1";
            resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
            // 
            // m_web
            // 
            this.m_web.AllowWebBrowserDrop = false;
            resources.ApplyResources(this.m_web, "m_web");
            this.m_web.IsWebBrowserContextMenuEnabled = false;
            this.m_web.MinimumSize = new global::System.Drawing.Size(20, 20);
            this.m_web.Name = "m_web";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.m_jobStatus);
            this.xtraTabPage2.Name = "xtraTabPage2";
            resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
            // 
            // m_jobStatus
            // 
            resources.ApplyResources(this.m_jobStatus, "m_jobStatus");
            this.m_jobStatus.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.m_jobStatus.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.m_jobStatus.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.m_jobStatus.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.m_jobStatus.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.m_jobStatus.EmbeddedNavigator.Name = "";
            this.m_jobStatus.EmbeddedNavigator.TextStringFormat = resources.GetString("m_jobStatus.EmbeddedNavigator.TextStringFormat");
            this.m_jobStatus.FormsUseDefaultLookAndFeel = false;
            this.m_jobStatus.MainView = this.gridView3;
            this.m_jobStatus.Name = "m_jobStatus";
            this.m_jobStatus.RepositoryItems.AddRange(new global::DevExpress.XtraEditors.Repository.RepositoryItem[] {
                this.repositoryItemTimeEdit2,
                this.m_jobStatusDescriptionComboEdit,
                this.repositoryItemTimeEdit4,
                this.m_statusDescription});
            this.m_jobStatus.ServerMode = true;
            this.m_jobStatus.SessionProvider = null;
            this.m_jobStatus.UseEmbeddedNavigator = true;
            this.m_jobStatus.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.gridView3});
            // 
            // gridView3
            // 
            this.gridView3.Appearance.Empty.BackColor = global::System.Drawing.Color.Gray;
            this.gridView3.Appearance.Empty.BackColor2 = global::System.Drawing.Color.Gray;
            this.gridView3.Appearance.Empty.BorderColor = global::System.Drawing.Color.Gray;
            this.gridView3.Appearance.Empty.Options.UseBackColor = true;
            this.gridView3.Appearance.Empty.Options.UseBorderColor = true;
            this.gridView3.Appearance.FocusedRow.BackColor = global::System.Drawing.Color.RoyalBlue;
            this.gridView3.Appearance.FocusedRow.ForeColor = global::System.Drawing.Color.White;
            this.gridView3.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridView3.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridView3.Appearance.HideSelectionRow.BackColor = global::System.Drawing.Color.LightGray;
            this.gridView3.Appearance.HideSelectionRow.ForeColor = global::System.Drawing.Color.Black;
            this.gridView3.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridView3.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridView3.Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[] {
                this.gridColumn10,
                this.gridColumn11,
                this.gridColumn8,
                this.gridColumn12});
            this.gridView3.EmptyMessage = "There is no data available for this view.";
            this.gridView3.GridControl = this.m_jobStatus;
            this.gridView3.GroupEnabled = true;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsCustomization.AllowGroup = false;
            this.gridView3.OptionsFilter.AllowFilterEditor = false;
            this.gridView3.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView3.OptionsSelection.MultiSelect = true;
            this.gridView3.OptionsView.ShowGroupPanel = false;
            this.gridView3.RetrievingMessage = "Retrieving Information...";
            this.gridView3.SearchMode = false;
            this.gridView3.ShowRetrievingMessage = false;
            this.gridView3.SortInfo.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
                new global::DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn10, global::DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridColumn10
            // 
            this.gridColumn10.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn10.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn10, "gridColumn10");
            this.gridColumn10.ColumnEdit = this.repositoryItemTimeEdit2;
            this.gridColumn10.FieldName = "ChangeDateTime";
            this.gridColumn10.Name = "gridColumn10";
            this.gridColumn10.OptionsColumn.AllowEdit = false;
            this.gridColumn10.OptionsColumn.AllowGroup = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn10.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn10.OptionsColumn.AllowSort = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn10.OptionsColumn.ReadOnly = true;
            this.gridColumn10.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemTimeEdit2
            // 
            resources.ApplyResources(this.repositoryItemTimeEdit2, "repositoryItemTimeEdit2");
            this.repositoryItemTimeEdit2.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemTimeEdit2.DisplayFormat.FormatString = "g";
            this.repositoryItemTimeEdit2.EditFormat.FormatString = "g";
            this.repositoryItemTimeEdit2.Name = "repositoryItemTimeEdit2";
            // 
            // gridColumn11
            // 
            this.gridColumn11.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn11.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn11, "gridColumn11");
            this.gridColumn11.ColumnEdit = this.m_jobStatusDescriptionComboEdit;
            this.gridColumn11.FieldName = "JobStateID";
            this.gridColumn11.Name = "gridColumn11";
            this.gridColumn11.OptionsColumn.AllowEdit = false;
            this.gridColumn11.OptionsColumn.AllowGroup = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn11.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn11.OptionsColumn.AllowSort = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn11.OptionsColumn.ReadOnly = true;
            this.gridColumn11.OptionsFilter.AllowFilter = false;
            // 
            // m_jobStatusDescriptionComboEdit
            // 
            resources.ApplyResources(this.m_jobStatusDescriptionComboEdit, "m_jobStatusDescriptionComboEdit");
            this.m_jobStatusDescriptionComboEdit.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_jobStatusDescriptionComboEdit.Buttons"))))});
            this.m_jobStatusDescriptionComboEdit.LargeImages = this.m_statusIcons;
            this.m_jobStatusDescriptionComboEdit.Name = "m_jobStatusDescriptionComboEdit";
            this.m_jobStatusDescriptionComboEdit.SmallImages = this.m_statusIcons;
            // 
            // m_statusIcons
            // 
            this.m_statusIcons.ImageStream = ((global::DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_statusIcons.ImageStream")));
            // 
            // gridColumn8
            // 
            this.gridColumn8.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn8.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn8, "gridColumn8");
            this.gridColumn8.ColumnEdit = this.repositoryItemTimeEdit4;
            this.gridColumn8.FieldName = "UTC";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.AllowEdit = false;
            this.gridColumn8.OptionsColumn.AllowGroup = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn8.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn8.OptionsColumn.AllowSort = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn8.OptionsColumn.ReadOnly = true;
            this.gridColumn8.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemTimeEdit4
            // 
            resources.ApplyResources(this.repositoryItemTimeEdit4, "repositoryItemTimeEdit4");
            this.repositoryItemTimeEdit4.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemTimeEdit4.DisplayFormat.FormatString = "g";
            this.repositoryItemTimeEdit4.EditFormat.FormatString = "g";
            this.repositoryItemTimeEdit4.Name = "repositoryItemTimeEdit4";
            this.repositoryItemTimeEdit4.ReadOnly = true;
            // 
            // gridColumn12
            // 
            resources.ApplyResources(this.gridColumn12, "gridColumn12");
            this.gridColumn12.ColumnEdit = this.m_statusDescription;
            this.gridColumn12.FieldName = "Description";
            this.gridColumn12.Name = "gridColumn12";
            this.gridColumn12.OptionsColumn.AllowGroup = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn12.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn12.OptionsColumn.AllowSort = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn12.OptionsColumn.ReadOnly = true;
            this.gridColumn12.OptionsFilter.AllowFilter = false;
            this.gridColumn12.ShowButtonMode = global::DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // m_statusDescription
            // 
            this.m_statusDescription.Appearance.BackColor = global::System.Drawing.Color.RoyalBlue;
            this.m_statusDescription.Appearance.ForeColor = global::System.Drawing.Color.White;
            this.m_statusDescription.Appearance.Options.UseBackColor = true;
            this.m_statusDescription.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.m_statusDescription, "m_statusDescription");
            this.m_statusDescription.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_statusDescription.Buttons"))))});
            this.m_statusDescription.Name = "m_statusDescription";
            this.m_statusDescription.Parent = null;
            this.m_statusDescription.PopupStartSize = new global::System.Drawing.Size(400, 300);
            this.m_statusDescription.ReadOnly = true;
            this.m_statusDescription.ScrollBars = global::System.Windows.Forms.ScrollBars.Vertical;
            this.m_statusDescription.ShowDropDown = global::DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.m_statusDescription.ShowIcon = false;
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.m_printMessages);
            this.xtraTabPage3.Name = "xtraTabPage3";
            resources.ApplyResources(this.xtraTabPage3, "xtraTabPage3");
            // 
            // m_printMessages
            // 
            resources.ApplyResources(this.m_printMessages, "m_printMessages");
            this.m_printMessages.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.m_printMessages.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.m_printMessages.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.m_printMessages.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.m_printMessages.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.m_printMessages.EmbeddedNavigator.Name = "";
            this.m_printMessages.EmbeddedNavigator.TextStringFormat = resources.GetString("m_printMessages.EmbeddedNavigator.TextStringFormat");
            this.m_printMessages.FormsUseDefaultLookAndFeel = false;
            this.m_printMessages.MainView = this.gridView4;
            this.m_printMessages.Name = "m_printMessages";
            this.m_printMessages.RepositoryItems.AddRange(new global::DevExpress.XtraEditors.Repository.RepositoryItem[] {
                this.m_memoEditPrintMessage,
                this.repositoryItemTimeEdit1,
                this.m_severityComboEdit,
                this.m_responseComboEdit,
                this.m_typeComboEdit,
                this.repositoryItemTimeEdit3,
                this.m_appVersionCombo,
                this.m_appNameCombo,
                this.m_messageTypeLookup,
                this.m_messageResponseLookup,
                this.m_messageAppNameLookup,
                this.m_messageAppVersionLookup,
                this.m_messageServerLookup,
                this.repositoryItemSpinEdit1});
            this.m_printMessages.ServerMode = true;
            this.m_printMessages.SessionProvider = null;
            this.m_printMessages.UseEmbeddedNavigator = true;
            this.m_printMessages.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.gridView4});
            // 
            // gridView4
            // 
            this.gridView4.Appearance.Empty.BackColor = global::System.Drawing.Color.Gray;
            this.gridView4.Appearance.Empty.BackColor2 = global::System.Drawing.Color.Gray;
            this.gridView4.Appearance.Empty.BorderColor = global::System.Drawing.Color.Gray;
            this.gridView4.Appearance.Empty.Options.UseBackColor = true;
            this.gridView4.Appearance.Empty.Options.UseBorderColor = true;
            this.gridView4.Appearance.FocusedRow.BackColor = global::System.Drawing.Color.RoyalBlue;
            this.gridView4.Appearance.FocusedRow.ForeColor = global::System.Drawing.Color.White;
            this.gridView4.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridView4.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridView4.Appearance.HideSelectionRow.BackColor = global::System.Drawing.Color.LightGray;
            this.gridView4.Appearance.HideSelectionRow.ForeColor = global::System.Drawing.Color.Black;
            this.gridView4.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridView4.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridView4.Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[] {
                this.gridColumn20,
                this.gridColumn21,
                this.gridColumn22,
                this.gridColumn23,
                this.gridColumn24,
                this.gridColumn25,
                this.gridColumn26,
                this.gridColumn27,
                this.gridColumn28,
                this.gridColumn7});
            this.gridView4.EmptyMessage = "There is no data available for this view.";
            this.gridView4.GridControl = this.m_printMessages;
            this.gridView4.GroupEnabled = true;
            this.gridView4.Name = "gridView4";
            this.gridView4.OptionsFilter.AllowFilterEditor = false;
            this.gridView4.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView4.OptionsSelection.MultiSelect = true;
            this.gridView4.OptionsView.ShowGroupPanel = false;
            this.gridView4.RetrievingMessage = "Retrieving Information...";
            this.gridView4.SearchMode = false;
            this.gridView4.ShowRetrievingMessage = false;
            // 
            // gridColumn20
            // 
            this.gridColumn20.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn20.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn20, "gridColumn20");
            this.gridColumn20.ColumnEdit = this.m_severityComboEdit;
            this.gridColumn20.FieldName = "SeverityID";
            this.gridColumn20.Name = "gridColumn20";
            this.gridColumn20.OptionsColumn.AllowEdit = false;
            this.gridColumn20.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn20.OptionsColumn.ReadOnly = true;
            // 
            // m_severityComboEdit
            // 
            resources.ApplyResources(this.m_severityComboEdit, "m_severityComboEdit");
            this.m_severityComboEdit.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_severityComboEdit.Buttons"))))});
            this.m_severityComboEdit.Items.AddRange(new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("m_severityComboEdit.Items"), resources.GetString("m_severityComboEdit.Items1"), ((int)(resources.GetObject("m_severityComboEdit.Items2")))),
            new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("m_severityComboEdit.Items3"), resources.GetString("m_severityComboEdit.Items4"), ((int)(resources.GetObject("m_severityComboEdit.Items5")))),
            new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("m_severityComboEdit.Items6"), resources.GetString("m_severityComboEdit.Items7"), ((int)(resources.GetObject("m_severityComboEdit.Items8"))))});
            this.m_severityComboEdit.LargeImages = this.m_messageIcons;
            this.m_severityComboEdit.Name = "m_severityComboEdit";
            this.m_severityComboEdit.SmallImages = this.m_messageIcons;
            // 
            // m_messageIcons
            // 
            this.m_messageIcons.ImageStream = ((global::DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_messageIcons.ImageStream")));
            // 
            // gridColumn21
            // 
            this.gridColumn21.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn21.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn21, "gridColumn21");
            this.gridColumn21.ColumnEdit = this.m_memoEditPrintMessage;
            this.gridColumn21.FieldName = "Text";
            this.gridColumn21.Name = "gridColumn21";
            this.gridColumn21.OptionsColumn.AllowGroup = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn21.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn21.OptionsColumn.ReadOnly = true;
            this.gridColumn21.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn21.OptionsFilter.AllowFilter = false;
            this.gridColumn21.ShowButtonMode = global::DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // m_memoEditPrintMessage
            // 
            this.m_memoEditPrintMessage.Appearance.BackColor = global::System.Drawing.Color.RoyalBlue;
            this.m_memoEditPrintMessage.Appearance.ForeColor = global::System.Drawing.Color.White;
            this.m_memoEditPrintMessage.Appearance.Options.UseBackColor = true;
            this.m_memoEditPrintMessage.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.m_memoEditPrintMessage, "m_memoEditPrintMessage");
            this.m_memoEditPrintMessage.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_memoEditPrintMessage.Buttons"))))});
            this.m_memoEditPrintMessage.Name = "m_memoEditPrintMessage";
            this.m_memoEditPrintMessage.Parent = null;
            this.m_memoEditPrintMessage.PopupStartSize = new global::System.Drawing.Size(400, 300);
            this.m_memoEditPrintMessage.ReadOnly = true;
            this.m_memoEditPrintMessage.ScrollBars = global::System.Windows.Forms.ScrollBars.Vertical;
            this.m_memoEditPrintMessage.ShowDropDown = global::DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.m_memoEditPrintMessage.ShowIcon = false;
            // 
            // gridColumn22
            // 
            this.gridColumn22.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn22.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn22, "gridColumn22");
            this.gridColumn22.ColumnEdit = this.repositoryItemTimeEdit1;
            this.gridColumn22.FieldName = "EventDateTime";
            this.gridColumn22.Name = "gridColumn22";
            this.gridColumn22.OptionsColumn.AllowEdit = false;
            this.gridColumn22.OptionsColumn.AllowGroup = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn22.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn22.OptionsColumn.ReadOnly = true;
            this.gridColumn22.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemTimeEdit1
            // 
            resources.ApplyResources(this.repositoryItemTimeEdit1, "repositoryItemTimeEdit1");
            this.repositoryItemTimeEdit1.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemTimeEdit1.DisplayFormat.FormatString = "g";
            this.repositoryItemTimeEdit1.EditFormat.FormatString = "g";
            this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
            this.repositoryItemTimeEdit1.ReadOnly = true;
            // 
            // gridColumn23
            // 
            this.gridColumn23.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn23.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn23, "gridColumn23");
            this.gridColumn23.ColumnEdit = this.m_messageTypeLookup;
            this.gridColumn23.FieldName = "MessageTypeID";
            this.gridColumn23.Name = "gridColumn23";
            this.gridColumn23.OptionsColumn.AllowEdit = false;
            this.gridColumn23.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn23.OptionsColumn.ReadOnly = true;
            // 
            // m_messageTypeLookup
            // 
            resources.ApplyResources(this.m_messageTypeLookup, "m_messageTypeLookup");
            this.m_messageTypeLookup.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_messageTypeLookup.Buttons"))))});
            this.m_messageTypeLookup.DisplayMember = "Description";
            this.m_messageTypeLookup.Name = "m_messageTypeLookup";
            this.m_messageTypeLookup.NoneText = "[EditValue is null]";
            this.m_messageTypeLookup.ValueMember = "Value";
            this.m_messageTypeLookup.View = this.repositoryItemGridLookUpEdit1View;
            // 
            // repositoryItemGridLookUpEdit1View
            // 
            this.repositoryItemGridLookUpEdit1View.Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[] {
                this.gridColumn13});
            this.repositoryItemGridLookUpEdit1View.FocusRectStyle = global::DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.repositoryItemGridLookUpEdit1View.Name = "repositoryItemGridLookUpEdit1View";
            this.repositoryItemGridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.repositoryItemGridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn13
            // 
            resources.ApplyResources(this.gridColumn13, "gridColumn13");
            this.gridColumn13.FieldName = "Description";
            this.gridColumn13.Name = "gridColumn13";
            // 
            // gridColumn24
            // 
            this.gridColumn24.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn24.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn24, "gridColumn24");
            this.gridColumn24.ColumnEdit = this.m_messageResponseLookup;
            this.gridColumn24.FieldName = "ResponseID";
            this.gridColumn24.Name = "gridColumn24";
            this.gridColumn24.OptionsColumn.AllowEdit = false;
            this.gridColumn24.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn24.OptionsColumn.ReadOnly = true;
            // 
            // m_messageResponseLookup
            // 
            resources.ApplyResources(this.m_messageResponseLookup, "m_messageResponseLookup");
            this.m_messageResponseLookup.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_messageResponseLookup.Buttons"))))});
            this.m_messageResponseLookup.DisplayMember = "Description";
            this.m_messageResponseLookup.Name = "m_messageResponseLookup";
            this.m_messageResponseLookup.NoneText = "[EditValue is null]";
            this.m_messageResponseLookup.ValueMember = "Value";
            this.m_messageResponseLookup.View = this.gridView1;
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[] {
                this.gridColumn14});
            this.gridView1.FocusRectStyle = global::DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn14
            // 
            resources.ApplyResources(this.gridColumn14, "gridColumn14");
            this.gridColumn14.FieldName = "Description";
            this.gridColumn14.Name = "gridColumn14";
            // 
            // gridColumn25
            // 
            this.gridColumn25.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn25.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn25, "gridColumn25");
            this.gridColumn25.ColumnEdit = this.m_messageAppNameLookup;
            this.gridColumn25.FieldName = "ApplicationID";
            this.gridColumn25.Name = "gridColumn25";
            this.gridColumn25.OptionsColumn.AllowEdit = false;
            this.gridColumn25.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn25.OptionsColumn.ReadOnly = true;
            // 
            // m_messageAppNameLookup
            // 
            resources.ApplyResources(this.m_messageAppNameLookup, "m_messageAppNameLookup");
            this.m_messageAppNameLookup.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_messageAppNameLookup.Buttons"))))});
            this.m_messageAppNameLookup.DisplayMember = "Name";
            this.m_messageAppNameLookup.Name = "m_messageAppNameLookup";
            this.m_messageAppNameLookup.NoneText = "[EditValue is null]";
            this.m_messageAppNameLookup.ValueMember = "ApplicationID";
            this.m_messageAppNameLookup.View = this.gridView2;
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[] {
                this.gridColumn15});
            this.gridView2.FocusRectStyle = global::DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn15
            // 
            resources.ApplyResources(this.gridColumn15, "gridColumn15");
            this.gridColumn15.FieldName = "Name";
            this.gridColumn15.Name = "gridColumn15";
            // 
            // gridColumn26
            // 
            this.gridColumn26.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn26.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn26, "gridColumn26");
            this.gridColumn26.ColumnEdit = this.m_messageAppVersionLookup;
            this.gridColumn26.FieldName = "ApplicationID";
            this.gridColumn26.Name = "gridColumn26";
            this.gridColumn26.OptionsColumn.AllowEdit = false;
            this.gridColumn26.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn26.OptionsColumn.ReadOnly = true;
            // 
            // m_messageAppVersionLookup
            // 
            resources.ApplyResources(this.m_messageAppVersionLookup, "m_messageAppVersionLookup");
            this.m_messageAppVersionLookup.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_messageAppVersionLookup.Buttons"))))});
            this.m_messageAppVersionLookup.DisplayMember = "Version";
            this.m_messageAppVersionLookup.Name = "m_messageAppVersionLookup";
            this.m_messageAppVersionLookup.NoneText = "[EditValue is null]";
            this.m_messageAppVersionLookup.ValueMember = "ApplicationID";
            this.m_messageAppVersionLookup.View = this.gridView6;
            // 
            // gridView6
            // 
            this.gridView6.Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[] {
                this.gridColumn16});
            this.gridView6.FocusRectStyle = global::DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView6.Name = "gridView6";
            this.gridView6.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView6.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn16
            // 
            resources.ApplyResources(this.gridColumn16, "gridColumn16");
            this.gridColumn16.FieldName = "Version";
            this.gridColumn16.Name = "gridColumn16";
            // 
            // gridColumn27
            // 
            this.gridColumn27.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn27.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn27, "gridColumn27");
            this.gridColumn27.ColumnEdit = this.m_messageServerLookup;
            this.gridColumn27.FieldName = "ServerID";
            this.gridColumn27.Name = "gridColumn27";
            this.gridColumn27.OptionsColumn.AllowEdit = false;
            this.gridColumn27.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn27.OptionsColumn.ReadOnly = true;
            // 
            // m_messageServerLookup
            // 
            resources.ApplyResources(this.m_messageServerLookup, "m_messageServerLookup");
            this.m_messageServerLookup.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_messageServerLookup.Buttons"))))});
            this.m_messageServerLookup.DisplayMember = "Description";
            this.m_messageServerLookup.Name = "m_messageServerLookup";
            this.m_messageServerLookup.NoneText = "[EditValue is null]";
            this.m_messageServerLookup.ValueMember = "ServerID";
            this.m_messageServerLookup.View = this.gridView7;
            // 
            // gridView7
            // 
            this.gridView7.Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[] {
                this.gridColumn29});
            this.gridView7.FocusRectStyle = global::DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView7.Name = "gridView7";
            this.gridView7.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView7.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn29
            // 
            resources.ApplyResources(this.gridColumn29, "gridColumn29");
            this.gridColumn29.FieldName = "Description";
            this.gridColumn29.Name = "gridColumn29";
            // 
            // gridColumn28
            // 
            this.gridColumn28.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn28.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn28, "gridColumn28");
            this.gridColumn28.ColumnEdit = this.repositoryItemSpinEdit1;
            this.gridColumn28.FieldName = "Number";
            this.gridColumn28.Name = "gridColumn28";
            this.gridColumn28.OptionsColumn.AllowEdit = false;
            this.gridColumn28.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn28.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // gridColumn7
            // 
            this.gridColumn7.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn7.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn7, "gridColumn7");
            this.gridColumn7.ColumnEdit = this.repositoryItemTimeEdit3;
            this.gridColumn7.FieldName = "UTC";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowEdit = false;
            this.gridColumn7.OptionsColumn.AllowGroup = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn7.OptionsColumn.ReadOnly = true;
            this.gridColumn7.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemTimeEdit3
            // 
            resources.ApplyResources(this.repositoryItemTimeEdit3, "repositoryItemTimeEdit3");
            this.repositoryItemTimeEdit3.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemTimeEdit3.DisplayFormat.FormatString = "g";
            this.repositoryItemTimeEdit3.EditFormat.FormatString = "g";
            this.repositoryItemTimeEdit3.Name = "repositoryItemTimeEdit3";
            this.repositoryItemTimeEdit3.ReadOnly = true;
            // 
            // m_responseComboEdit
            // 
            resources.ApplyResources(this.m_responseComboEdit, "m_responseComboEdit");
            this.m_responseComboEdit.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_responseComboEdit.Buttons"))))});
            this.m_responseComboEdit.Name = "m_responseComboEdit";
            // 
            // m_typeComboEdit
            // 
            resources.ApplyResources(this.m_typeComboEdit, "m_typeComboEdit");
            this.m_typeComboEdit.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_typeComboEdit.Buttons"))))});
            this.m_typeComboEdit.Name = "m_typeComboEdit";
            // 
            // m_appVersionCombo
            // 
            resources.ApplyResources(this.m_appVersionCombo, "m_appVersionCombo");
            this.m_appVersionCombo.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_appVersionCombo.Buttons"))))});
            this.m_appVersionCombo.Name = "m_appVersionCombo";
            // 
            // m_appNameCombo
            // 
            resources.ApplyResources(this.m_appNameCombo, "m_appNameCombo");
            this.m_appNameCombo.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_appNameCombo.Buttons"))))});
            this.m_appNameCombo.Name = "m_appNameCombo";
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Controls.Add(this.m_labels);
            this.xtraTabPage4.Name = "xtraTabPage4";
            resources.ApplyResources(this.xtraTabPage4, "xtraTabPage4");
            // 
            // m_labels
            // 
            resources.ApplyResources(this.m_labels, "m_labels");
            this.m_labels.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.m_labels.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.m_labels.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.m_labels.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.m_labels.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.m_labels.EmbeddedNavigator.Name = "";
            this.m_labels.EmbeddedNavigator.TextStringFormat = resources.GetString("m_labels.EmbeddedNavigator.TextStringFormat");
            this.m_labels.FormsUseDefaultLookAndFeel = false;
            this.m_labels.MainView = this.gridLabels;
            this.m_labels.Name = "m_labels";
            this.m_labels.RepositoryItems.AddRange(new global::DevExpress.XtraEditors.Repository.RepositoryItem[] {
                this.m_objectTypeComboEditLabels,
                this.m_objectStringEdit,
                this.m_objectTypeLookup,
                this.m_objectNameLookup,
                this.repositoryItemSpinEdit2,
                this.repositoryItemSpinEdit3,
                this.repositoryItemSpinEdit4,
                this.repositoryItemSpinEdit5});
            this.m_labels.ServerMode = true;
            this.m_labels.SessionProvider = null;
            this.m_labels.UseEmbeddedNavigator = true;
            this.m_labels.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.gridLabels});
            // 
            // gridLabels
            // 
            this.gridLabels.Appearance.Empty.BackColor = global::System.Drawing.Color.Gray;
            this.gridLabels.Appearance.Empty.BackColor2 = global::System.Drawing.Color.Gray;
            this.gridLabels.Appearance.Empty.BorderColor = global::System.Drawing.Color.Gray;
            this.gridLabels.Appearance.Empty.Options.UseBackColor = true;
            this.gridLabels.Appearance.Empty.Options.UseBorderColor = true;
            this.gridLabels.Appearance.FocusedRow.BackColor = global::System.Drawing.Color.RoyalBlue;
            this.gridLabels.Appearance.FocusedRow.ForeColor = global::System.Drawing.Color.White;
            this.gridLabels.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridLabels.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridLabels.Appearance.HideSelectionRow.BackColor = global::System.Drawing.Color.LightGray;
            this.gridLabels.Appearance.HideSelectionRow.ForeColor = global::System.Drawing.Color.Black;
            this.gridLabels.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridLabels.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridLabels.Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[] {
                this.gridColumn1,
                this.gridColumn2,
                this.gridColumn6,
                this.gridColumn3,
                this.gridColumn4,
                this.gridColumn5,
                this.gridColumn9});
            this.gridLabels.EmptyMessage = "There is no data available for this view.";
            this.gridLabels.GridControl = this.m_labels;
            this.gridLabels.GroupCount = 1;
            this.gridLabels.GroupEnabled = false;
            this.gridLabels.Name = "gridLabels";
            this.gridLabels.OptionsFilter.AllowFilterEditor = false;
            this.gridLabels.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridLabels.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridLabels.OptionsSelection.MultiSelect = true;
            this.gridLabels.OptionsView.ShowGroupPanel = false;
            this.gridLabels.RetrievingMessage = "Retrieving Information...";
            this.gridLabels.SearchMode = false;
            this.gridLabels.ShowRetrievingMessage = false;
            this.gridLabels.SortInfo.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
                new global::DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn2, global::DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridColumn1
            // 
            this.gridColumn1.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn1.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.ColumnEdit = this.repositoryItemSpinEdit2;
            this.gridColumn1.FieldName = "PrintedPageNumber";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            this.gridColumn1.UnboundType = global::DevExpress.Data.UnboundColumnType.Integer;
            // 
            // repositoryItemSpinEdit2
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit2, "repositoryItemSpinEdit2");
            this.repositoryItemSpinEdit2.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
            // 
            // gridColumn2
            // 
            this.gridColumn2.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.ColumnEdit = this.repositoryItemSpinEdit3;
            this.gridColumn2.FieldName = "JobLabelNumber";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn2.OptionsColumn.ReadOnly = true;
            this.gridColumn2.UnboundType = global::DevExpress.Data.UnboundColumnType.Integer;
            // 
            // repositoryItemSpinEdit3
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit3, "repositoryItemSpinEdit3");
            this.repositoryItemSpinEdit3.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit3.Name = "repositoryItemSpinEdit3";
            // 
            // gridColumn6
            // 
            this.gridColumn6.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn6.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.ColumnEdit = this.repositoryItemSpinEdit4;
            this.gridColumn6.FieldName = "PageLabelNumber";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            this.gridColumn6.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn6.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit4
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit4, "repositoryItemSpinEdit4");
            this.repositoryItemSpinEdit4.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit4.Name = "repositoryItemSpinEdit4";
            // 
            // gridColumn3
            // 
            this.gridColumn3.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn3.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.ColumnEdit = this.m_objectNameLookup;
            this.gridColumn3.FieldName = "ObjectNameID";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn3.OptionsColumn.ReadOnly = true;
            // 
            // m_objectNameLookup
            // 
            resources.ApplyResources(this.m_objectNameLookup, "m_objectNameLookup");
            this.m_objectNameLookup.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_objectNameLookup.Buttons"))))});
            this.m_objectNameLookup.DisplayMember = "Name";
            this.m_objectNameLookup.Name = "m_objectNameLookup";
            this.m_objectNameLookup.NoneText = "[EditValue is null]";
            this.m_objectNameLookup.ValueMember = "ObjectNameID";
            this.m_objectNameLookup.View = this.gridView9;
            // 
            // gridView9
            // 
            this.gridView9.Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[] {
                this.gridColumn30});
            this.gridView9.FocusRectStyle = global::DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView9.Name = "gridView9";
            this.gridView9.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView9.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn30
            // 
            resources.ApplyResources(this.gridColumn30, "gridColumn30");
            this.gridColumn30.FieldName = "Name";
            this.gridColumn30.Name = "gridColumn30";
            // 
            // gridColumn4
            // 
            this.gridColumn4.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn4.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.ColumnEdit = this.m_objectTypeLookup;
            this.gridColumn4.FieldName = "TypeID";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn4.OptionsColumn.ReadOnly = true;
            // 
            // m_objectTypeLookup
            // 
            resources.ApplyResources(this.m_objectTypeLookup, "m_objectTypeLookup");
            this.m_objectTypeLookup.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_objectTypeLookup.Buttons"))))});
            this.m_objectTypeLookup.DisplayMember = "Description";
            this.m_objectTypeLookup.Name = "m_objectTypeLookup";
            this.m_objectTypeLookup.NoneText = "[EditValue is null]";
            this.m_objectTypeLookup.ValueMember = "Value";
            this.m_objectTypeLookup.View = this.gridView8;
            // 
            // gridView8
            // 
            this.gridView8.Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[] {
                this.gridColumn31});
            this.gridView8.FocusRectStyle = global::DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView8.Name = "gridView8";
            this.gridView8.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView8.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn31
            // 
            resources.ApplyResources(this.gridColumn31, "gridColumn31");
            this.gridColumn31.FieldName = "Description";
            this.gridColumn31.Name = "gridColumn31";
            // 
            // gridColumn5
            // 
            this.gridColumn5.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn5.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.ColumnEdit = this.m_objectStringEdit;
            this.gridColumn5.FieldName = "ObjectString";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn5.OptionsColumn.ReadOnly = true;
            this.gridColumn5.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn5.OptionsFilter.AllowFilter = false;
            this.gridColumn5.ShowButtonMode = global::DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // m_objectStringEdit
            // 
            this.m_objectStringEdit.Appearance.BackColor = global::System.Drawing.Color.RoyalBlue;
            this.m_objectStringEdit.Appearance.ForeColor = global::System.Drawing.Color.White;
            this.m_objectStringEdit.Appearance.Options.UseBackColor = true;
            this.m_objectStringEdit.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.m_objectStringEdit, "m_objectStringEdit");
            this.m_objectStringEdit.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_objectStringEdit.Buttons"))))});
            this.m_objectStringEdit.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
            this.m_objectStringEdit.Name = "m_objectStringEdit";
            this.m_objectStringEdit.Parent = null;
            this.m_objectStringEdit.PopupStartSize = new global::System.Drawing.Size(400, 200);
            this.m_objectStringEdit.ReadOnly = true;
            this.m_objectStringEdit.ScrollBars = global::System.Windows.Forms.ScrollBars.Vertical;
            this.m_objectStringEdit.ShowDropDown = global::DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.m_objectStringEdit.ShowIcon = false;
            // 
            // gridColumn9
            // 
            resources.ApplyResources(this.gridColumn9, "gridColumn9");
            this.gridColumn9.ColumnEdit = this.repositoryItemSpinEdit5;
            this.gridColumn9.FieldName = "ObjectID";
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.OptionsColumn.AllowEdit = false;
            this.gridColumn9.OptionsColumn.ReadOnly = true;
            this.gridColumn9.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // repositoryItemSpinEdit5
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit5, "repositoryItemSpinEdit5");
            this.repositoryItemSpinEdit5.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit5.Name = "repositoryItemSpinEdit5";
            // 
            // m_objectTypeComboEditLabels
            // 
            resources.ApplyResources(this.m_objectTypeComboEditLabels, "m_objectTypeComboEditLabels");
            this.m_objectTypeComboEditLabels.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_objectTypeComboEditLabels.Buttons"))))});
            this.m_objectTypeComboEditLabels.Name = "m_objectTypeComboEditLabels";
            // 
            // gridView5
            // 
            this.gridView5.Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[] {
                this.gridColumn17,
                this.gridColumn18,
                this.gridColumn19});
            this.gridView5.EmptyMessage = "There is no data available for this view.";
            this.gridView5.GroupEnabled = true;
            this.gridView5.Name = "gridView5";
            this.gridView5.OptionsView.AllowCellMerge = true;
            this.gridView5.RetrievingMessage = "Retrieving Information...";
            this.gridView5.SearchMode = false;
            this.gridView5.ShowRetrievingMessage = false;
            // 
            // gridColumn17
            // 
            resources.ApplyResources(this.gridColumn17, "gridColumn17");
            this.gridColumn17.FieldName = "PrintedPageNumber";
            this.gridColumn17.Name = "gridColumn17";
            this.gridColumn17.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn17.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn18
            // 
            resources.ApplyResources(this.gridColumn18, "gridColumn18");
            this.gridColumn18.FieldName = "LabelNumber";
            this.gridColumn18.Name = "gridColumn18";
            this.gridColumn18.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn18.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn19
            // 
            resources.ApplyResources(this.gridColumn19, "gridColumn19");
            this.gridColumn19.ColumnEdit = this.m_labelPreviewChildGridItem;
            this.gridColumn19.FieldName = "Image";
            this.gridColumn19.Name = "gridColumn19";
            this.gridColumn19.OptionsColumn.AllowMerge = global::DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn19.OptionsColumn.ReadOnly = true;
            this.gridColumn19.ShowButtonMode = global::DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // m_labelPreviewChildGridItem
            // 
            resources.ApplyResources(this.m_labelPreviewChildGridItem, "m_labelPreviewChildGridItem");
            this.m_labelPreviewChildGridItem.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_labelPreviewChildGridItem.Name = "m_labelPreviewChildGridItem";
            this.m_labelPreviewChildGridItem.PopupStartSize = new global::System.Drawing.Size(400, 600);
            this.m_labelPreviewChildGridItem.ReadOnly = true;
            this.m_labelPreviewChildGridItem.ShowDropDown = global::DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.m_labelPreviewChildGridItem.SizeMode = global::DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new global::DevExpress.XtraBars.Bar[] {
                this.m_toolbar});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Images = this.m_toolbarIcons;
            this.barManager1.Items.AddRange(new global::DevExpress.XtraBars.BarItem[] {
                this.m_printToolbarButton,
                this.m_copyToolbarButton,
                this.barButtonItem1});
            this.barManager1.MaxItemId = 9;
            this.barManager1.ShowFullMenusAfterDelay = false;
            this.barManager1.ShowShortcutInScreenTips = false;
            this.barManager1.UseAltKeyForMenu = false;
            this.barManager1.UseF10KeyForMenu = false;
            // 
            // m_toolbar
            // 
            this.m_toolbar.BarName = "Tools";
            this.m_toolbar.CanDockStyle = global::DevExpress.XtraBars.BarCanDockStyle.Top;
            this.m_toolbar.DockCol = 0;
            this.m_toolbar.DockRow = 0;
            this.m_toolbar.DockStyle = global::DevExpress.XtraBars.BarDockStyle.Top;
            this.m_toolbar.LinksPersistInfo.AddRange(new global::DevExpress.XtraBars.LinkPersistInfo[] {
                new global::DevExpress.XtraBars.LinkPersistInfo(this.m_copyToolbarButton),
                new global::DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
                new global::DevExpress.XtraBars.LinkPersistInfo(this.m_printToolbarButton)});
            this.m_toolbar.OptionsBar.AllowQuickCustomization = false;
            this.m_toolbar.OptionsBar.DrawDragBorder = false;
            this.m_toolbar.OptionsBar.RotateWhenVertical = false;
            this.m_toolbar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.m_toolbar, "m_toolbar");
            // 
            // m_copyToolbarButton
            // 
            resources.ApplyResources(this.m_copyToolbarButton, "m_copyToolbarButton");
            this.m_copyToolbarButton.Id = 1;
            this.m_copyToolbarButton.ImageIndex = 1;
            this.m_copyToolbarButton.Name = "m_copyToolbarButton";
            resources.ApplyResources(toolTipTitleItem1, "toolTipTitleItem1");
            toolTipItem1.LeftIndent = 6;
            resources.ApplyResources(toolTipItem1, "toolTipItem1");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.m_copyToolbarButton.SuperTip = superToolTip1;
            this.m_copyToolbarButton.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.OnCopyToolbarButtonItemClick);
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 8;
            this.barButtonItem1.ImageIndex = 2;
            this.barButtonItem1.Name = "barButtonItem1";
            resources.ApplyResources(toolTipTitleItem2, "toolTipTitleItem2");
            toolTipItem2.LeftIndent = 6;
            resources.ApplyResources(toolTipItem2, "toolTipItem2");
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.barButtonItem1.SuperTip = superToolTip2;
            this.barButtonItem1.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.OnCopyRowItemClick);
            // 
            // m_printToolbarButton
            // 
            resources.ApplyResources(this.m_printToolbarButton, "m_printToolbarButton");
            this.m_printToolbarButton.Id = 0;
            this.m_printToolbarButton.ImageIndex = 0;
            this.m_printToolbarButton.ItemShortcut = new global::DevExpress.XtraBars.BarShortcut(((global::System.Windows.Forms.Keys)((global::System.Windows.Forms.Keys.Control | global::System.Windows.Forms.Keys.P))));
            this.m_printToolbarButton.Name = "m_printToolbarButton";
            resources.ApplyResources(toolTipTitleItem3, "toolTipTitleItem3");
            toolTipItem3.LeftIndent = 6;
            resources.ApplyResources(toolTipItem3, "toolTipItem3");
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.m_printToolbarButton.SuperTip = superToolTip3;
            this.m_printToolbarButton.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.OnPrintToolbarButtonItemClick);
            // 
            // m_toolbarIcons
            // 
            this.m_toolbarIcons.ImageStream = ((global::DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_toolbarIcons.ImageStream")));
            // 
            // Details
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tabs);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.LookAndFeel.SkinName = "Office 2007 Blue";
            this.Name = "Details";
            ((global::System.ComponentModel.ISupportInitialize)(this.m_tabs)).EndInit();
            this.m_tabs.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.m_jobStatus)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit2)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_jobStatusDescriptionComboEdit)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_statusIcons)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit4)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_statusDescription)).EndInit();
            this.xtraTabPage3.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.m_printMessages)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView4)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_severityComboEdit)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_messageIcons)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_memoEditPrintMessage)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_messageTypeLookup)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_messageResponseLookup)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_messageAppNameLookup)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_messageAppVersionLookup)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView6)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_messageServerLookup)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView7)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit3)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_responseComboEdit)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_typeComboEdit)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_appVersionCombo)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_appNameCombo)).EndInit();
            this.xtraTabPage4.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.m_labels)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridLabels)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_objectNameLookup)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView9)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_objectTypeLookup)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView8)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_objectStringEdit)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_objectTypeComboEditLabels)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.gridView5)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_labelPreviewChildGridItem)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_toolbarIcons)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
