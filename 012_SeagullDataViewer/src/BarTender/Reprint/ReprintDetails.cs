using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Utils.Menu;
using DevExpress.Xpo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Win32;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.Support;
using Seagull.DataViewer.BarTender;
using Seagull.DataViewer.BarTender.Reprint;
using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer.Reprint
{
    /// <summary>
    /// The reprint console's details pane: the printed labels of the selected job (above) and the
    /// objects of the selected label (below). While a search is on, both show only its hits. Labels
    /// chosen here can be reprinted.
    /// </summary>
    internal class ReprintDetails : DevExpress.XtraEditors.XtraUserControl
    {
        private static readonly string RegistryPath = ReprintPlugin.RegistryPath + "\\Details";

        private IContainer components;
        private SplitContainer m_split;
        private SGridControl m_labels;
        private SGridView m_labelsView;
        private GridColumn m_pageColumn;
        private GridColumn m_jobLabelColumn;
        private GridColumn m_pageLabelColumn;
        private SGridControl m_objects;
        private SGridView m_objectsView;
        private GridColumn m_objectNameColumn;
        private GridColumn m_objectTypeColumn;
        private GridColumn m_objectValueColumn;
        private SRepositoryItemLookup m_objectNameLookup;
        private SRepositoryItemLookup m_objectTypeLookup;

        private readonly IPrintJobPlugin m_plugin;
        private LookupDatasourceManager m_lookupManager;
        private PrintJobSummary m_printJob;
        private bool m_refreshing;
        private int m_currentLabelId = int.MinValue;

        internal event DelegateLabelDetails LabelRowChanged;
        internal event DelegateCriteriaFromLong QueryLabelCriteria;
        internal event DelegateCriteriaFromLong QueryObjectCriteria;

        internal ReprintDetails(IPrintJobPlugin plugin)
        {
            m_plugin = plugin;
            InitializeComponent();
            Dock = DockStyle.Fill;

            m_lookupManager = new LookupDatasourceManager(this, XpoDbConnection.Instance);
            m_lookupManager.RegisterLookup(m_objectNameLookup, typeof(ObjectName));
            m_lookupManager.RegisterLookup(m_objectTypeLookup, typeof(ObjectType));

            m_labelsView.FocusedRowChanged += new FocusedRowChangedEventHandler(OnLabelFocusedRowChanged);
            m_labelsView.ShowGridMenu += new GridMenuEventHandler(OnLabelsShowGridMenu);
            m_labelsView.ShowGridMenu += new GridMenuEventHandler(SGridView.AddCopyToGridViewMenu);
            m_objectsView.ShowGridMenu += new GridMenuEventHandler(SGridView.AddCopyToGridViewMenu);
            m_labelsView.EmptyMessage = BtStrings.IDS_NO_DATA;
            m_objectsView.EmptyMessage = BtStrings.IDS_NO_DATA;
            m_labels.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_LABEL_TEXT_STRING_FORMAT;
            m_objects.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_OBJECT_TEXT_STRING_FORMAT;

            XpoDbConnection.Instance.SessionChanged += new DelegateXpoDbConnection(OnSessionChanged);
            LoadState();
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReprintDetails));
            this.m_split = new SplitContainer();
            this.m_labels = new SGridControl();
            this.m_labelsView = new SGridView();
            this.m_pageColumn = new GridColumn();
            this.m_jobLabelColumn = new GridColumn();
            this.m_pageLabelColumn = new GridColumn();
            this.m_objects = new SGridControl();
            this.m_objectsView = new SGridView();
            this.m_objectNameColumn = new GridColumn();
            this.m_objectTypeColumn = new GridColumn();
            this.m_objectValueColumn = new GridColumn();
            this.m_objectNameLookup = new SRepositoryItemLookup();
            this.m_objectTypeLookup = new SRepositoryItemLookup();
            this.m_split.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_split
            // 
            this.m_split.Dock = DockStyle.Fill;
            this.m_split.Orientation = Orientation.Horizontal;
            this.m_split.Name = "m_split";
            this.m_split.Panel1.Controls.Add(this.m_labels);
            this.m_split.Panel2.Controls.Add(this.m_objects);
            // 
            // m_labels
            // 
            this.m_labels.Dock = DockStyle.Fill;
            this.m_labels.MainView = this.m_labelsView;
            this.m_labels.Name = "m_labels";
            this.m_labels.ServerMode = true;
            this.m_labels.UseEmbeddedNavigator = true;
            this.m_labels.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.m_labelsView });
            this.m_labelsView.Columns.AddRange(new GridColumn[] { this.m_pageColumn, this.m_jobLabelColumn, this.m_pageLabelColumn });
            this.m_labelsView.GridControl = this.m_labels;
            this.m_labelsView.GroupEnabled = false;
            this.m_labelsView.Name = "m_labelsView";
            this.m_labelsView.OptionsSelection.MultiSelect = true;
            this.m_labelsView.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(this.m_jobLabelColumn, DevExpress.Data.ColumnSortOrder.Ascending) });
            Column(resources, this.m_pageColumn, "m_pageColumn", "PrintedPageNumber");
            Column(resources, this.m_jobLabelColumn, "m_jobLabelColumn", "JobLabelNumber");
            Column(resources, this.m_pageLabelColumn, "m_pageLabelColumn", "LabelNumber");
            // 
            // m_objects
            // 
            this.m_objects.Dock = DockStyle.Fill;
            this.m_objects.MainView = this.m_objectsView;
            this.m_objects.Name = "m_objects";
            this.m_objects.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.m_objectNameLookup, this.m_objectTypeLookup });
            this.m_objects.ServerMode = true;
            this.m_objects.UseEmbeddedNavigator = true;
            this.m_objects.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.m_objectsView });
            this.m_objectsView.Columns.AddRange(new GridColumn[] { this.m_objectNameColumn, this.m_objectTypeColumn, this.m_objectValueColumn });
            this.m_objectsView.GridControl = this.m_objects;
            this.m_objectsView.GroupEnabled = false;
            this.m_objectsView.Name = "m_objectsView";
            Column(resources, this.m_objectNameColumn, "m_objectNameColumn", "ObjectNameID");
            Column(resources, this.m_objectTypeColumn, "m_objectTypeColumn", "TypeID");
            Column(resources, this.m_objectValueColumn, "m_objectValueColumn", "ObjectString");
            this.m_objectNameColumn.ColumnEdit = this.m_objectNameLookup;
            this.m_objectTypeColumn.ColumnEdit = this.m_objectTypeLookup;
            this.m_objectNameLookup.DisplayMember = "Name";
            this.m_objectNameLookup.ValueMember = "ObjectNameID";
            this.m_objectNameLookup.Name = "m_objectNameLookup";
            this.m_objectTypeLookup.DisplayMember = "Description";
            this.m_objectTypeLookup.ValueMember = "Value";
            this.m_objectTypeLookup.Name = "m_objectTypeLookup";
            // 
            // ReprintDetails
            // 
            this.Controls.Add(this.m_split);
            this.Name = "ReprintDetails";
            this.m_split.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private static void Column(ComponentResourceManager resources, GridColumn column, string name, string fieldName)
        {
            resources.ApplyResources(column, name);
            column.FieldName = fieldName;
            column.Name = name;
            column.OptionsColumn.AllowEdit = false;
            column.OptionsColumn.ReadOnly = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// While a search is on, the labels and objects shown are its hits only.
        /// </summary>
        public bool SearchMode
        {
            get { return m_labelsView.SearchMode; }
            set
            {
                m_labelsView.SearchMode = value;
                m_objectsView.SearchMode = value;
                if (InvokeRequired)
                    BeginInvoke(new DelegateUpdate(ApplyFilters));
                else
                    ApplyFilters();
            }
        }

        /// <summary>
        /// Shows the labels of the job (read off the UI thread); the same job again only refreshes.
        /// </summary>
        internal void Populate(PrintJobSummary printJob)
        {
            if (!XpoDbConnection.Instance.Connected || printJob == null)
                return;
            if (m_printJob != null && m_printJob.PrintJobID == printJob.PrintJobID && m_labels.DataSource != null)
            {
                RefreshGrids(false);
                return;
            }
            m_printJob = printJob;
            m_currentLabelId = int.MinValue;
            DxHelper.ClearGridSync(m_objects);
            CriteriaOperator criteria = CriteriaOperator.Parse("[PrintJobID] = ?", printJob.PrintJobID);
            DxHelper.PopulateGridAsync(m_labels, state => XpoDbConnection.Instance.CreateServerCollection(typeof(LabelDetails), criteria),
                state => { m_lookupManager.SetDatasources(); ApplyFilters(); }, null, null);
        }

        internal void Clear()
        {
            m_printJob = null;
            m_currentLabelId = int.MinValue;
            DxHelper.ClearGridSync(m_labels);
            DxHelper.ClearGridSync(m_objects);
        }

        internal void RefreshGrids(bool backgroundRefresh)
        {
            m_refreshing = true;
            DxHelper.RefreshGrid(m_labels, backgroundRefresh, () => { m_refreshing = false; ApplyFilters(); });
            DxHelper.RefreshGrid(m_objects, backgroundRefresh);
        }

        /// <summary>
        /// Focuses the label the preview shows.
        /// </summary>
        internal void SetLabel(DataAccess.Label label)
        {
            if (label == null || label.PrintedLabelID == m_currentLabelId)
                return;
            m_currentLabelId = label.PrintedLabelID;
            for (int handle = 0; m_labelsView.IsValidRowHandle(handle); handle++)
            {
                LabelDetails row = m_labelsView.GetRow(handle) as LabelDetails;
                if (row != null && row.PrintedLabelID == label.PrintedLabelID)
                {
                    m_labelsView.FocusedRowHandle = handle;
                    return;
                }
            }
        }

        private void ApplyFilters()
        {
            string labels = SearchMode && m_printJob != null ? CallQuery(QueryLabelCriteria) : "";
            DxDataHelper.ApplyCriteriaToGridView(m_labelsView, labels);
            ShowObjects(m_labelsView.GetRow(m_labelsView.FocusedRowHandle) as LabelDetails);
        }

        private string CallQuery(DelegateCriteriaFromLong query)
        {
            return query == null ? "" : query(m_printJob.PrintJobID);
        }

        /// <summary>
        /// The objects of the label; in a search, only those the search found.
        /// </summary>
        private void ShowObjects(LabelDetails label)
        {
            if (label == null)
            {
                DxHelper.ClearGridSync(m_objects);
                return;
            }
            CriteriaOperator criteria = CriteriaOperator.Parse("[PrintedLabelID] = ?", label.PrintedLabelID);
            string search = SearchMode ? CallQuery(QueryObjectCriteria) : "";
            DxHelper.PopulateGridAsync(m_objects, state => XpoDbConnection.Instance.CreateServerCollection(typeof(LabelObject), criteria),
                state => DxDataHelper.ApplyCriteriaToGridView(m_objectsView, search), null, null);
        }

        private void OnLabelFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (m_refreshing)
                return;
            LabelDetails label = m_labelsView.GetRow(e.FocusedRowHandle) as LabelDetails;
            ShowObjects(label);
            if (label == null || label.PrintedLabelID == m_currentLabelId)
                return;
            m_currentLabelId = label.PrintedLabelID;
            if (LabelRowChanged != null)
                LabelRowChanged(label);
        }

        /// <summary>
        /// Offers to reprint the selected labels.
        /// </summary>
        private void OnLabelsShowGridMenu(object sender, GridMenuEventArgs e)
        {
            if (!e.HitInfo.InRow)
                return;
            DXMenuItem reprint = new DXMenuItem(BtStrings.IDS_REPRINT_THIS_LABEL);
            reprint.Image = Seagull.DataViewer.Properties.Resources.Print;
            reprint.Click += (s, a) => ReprintSelected();
            e.Menu.Items.Add(reprint);
        }

        private void ReprintSelected()
        {
            try
            {
                List<LabelDetails> labels = m_labelsView.GetSelectedRows().Select(h => m_labelsView.GetRow(h) as LabelDetails).Where(l => l != null).ToList();
                if (labels.Count == 0)
                    return;
                ReprintJob job = new ReprintJob();
                job.AddReprint(labels[0], labels.Select(l => l.PrintedLabelID).ToArray());
                job.Execute();
            }
            catch (Exception)
            {
            }
        }

        private void OnSessionChanged(XpoDbConnection sender)
        {
            if (!sender.Connected)
                Clear();
        }

        internal void SaveState()
        {
            try
            {
                m_labelsView.SaveLayoutToRegistry(RegistryPath + "\\" + m_labelsView.Name);
                m_objectsView.SaveLayoutToRegistry(RegistryPath + "\\" + m_objectsView.Name);
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
                    key.SetValue("Split", m_split.SplitterDistance);
            }
            catch (Exception)
            {
            }
        }

        private void LoadState()
        {
            try
            {
                m_labelsView.RestoreLayoutFromRegistry(RegistryPath + "\\" + m_labelsView.Name);
                m_objectsView.RestoreLayoutFromRegistry(RegistryPath + "\\" + m_objectsView.Name);
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
                {
                    if (key != null && key.GetValue("Split") is int)
                        m_split.SplitterDistance = (int)key.GetValue("Split");
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
