/*
 * Shows recently finished print jobs as rows in a report grid, with three toolbar buttons that
 * hide or show cancelled, printed and sent jobs and display a count for each. UpdateView takes
 * batches of network job data and adds each finalized job not already shown through AddRecord,
 * which fills one item per column in ColumnIndex order, sets the row's visibility from the
 * matching filter button and bumps that status counter. After each added record, and whenever
 * RecentJobsLimit is set, EnforceMaximum trims the oldest records until the count fits the limit,
 * lowering the counters as it goes. A context menu offers grouping, field and view choices,
 * reprint and clearing, and refreshes its state each time it opens. Selection changes are
 * published to MainForm.Information.SelectedJob, and drags hand the selection to DragTracker.
 */
namespace Maestro.Application.Jobs {
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Drawing;
  using System.IO;
  using System.Windows.Forms;
  using global::AxXtremeReportControl;
  using global::Seagull.BarTender.Print;
  using global::Seagull.Framework;
  using global::Seagull.Security;
  using global::Maestro.Application;
  using global::Maestro.Application.Controls;
  using global::Maestro.Application.Drawing;
  using global::Maestro.Application.Reprint;
  using global::Maestro.Library;
  using global::Microsoft.Win32;
  using global::Seagull.BarTender.Print.Reprint;
  using Maestro.Application.Properties;

  /// <summary>
  /// A user control that owns the recent-jobs report, its context menu and filter toolbar, and
  /// three status counters that must stay in step with the records shown.
  /// </summary>
  public class RecentJobsPane : UserControl {
    // Most recently finished/cancelled jobs

    public const string ViewSectionName = "RecentJobsPane";

    #region ColumnIndex
    /// <summary>
    /// Report item indices shared by InitializeView's Columns.Add calls, AddRecord's item order and
    /// the grouping checks in updateContextMenu; changing one value means changing all three
    /// places.
    /// </summary>
    private static class ColumnIndex {
      public const int Name      = 0;
      public const int Status    = 1;
      public const int Pages     = 2;
      public const int Size      = 3;
      public const int Owner     = 4;
      public const int Client    = 5;
      public const int Submitted = 6;
      public const int Finished  = 7;
      public const int Errors    = 8;
      public const int Warnings  = 9;
      public const int Computer  = 10;
      public const int Printer   = 11;
    }
    #endregion

    /// <summary>
    /// Grouping arrangement that updateContextMenu derives from the report's GroupsOrder, used only
    /// to decide which Group By menu item is checked.
    /// </summary>
    private enum GroupBy {
      None,
      ComputerPrinter,
      Printer,
      Owner,
      Client,
      Other
    }

    /// <summary>
    /// Status class computed from a status row's flag bits by GetJobStatus; it decides icon, filter
    /// button and counter for each record.
    /// </summary>
    private enum JobStatus {
      Cancelled,
      Printed,
      Sent
    }

    private IContainer                                    components;
    private AxReportControl                               jobReport;
    private ContextMenuStrip                              jobMenu;
    private ToolStripMenuItem                             jobMenu_Fields;
    private ToolStripMenuItem                             jobMenu_GroupBy;
    private ToolStripMenuItem                             jobMenu_GroupBy_None;
    private ToolStripMenuItem                             jobMenu_GroupBy_ComputerAndPrinter;
    private ToolStripMenuItem                             jobMenu_GroupBy_Printer;
    private ToolStripMenuItem                             jobMenu_GroupBy_Owner;
    private ToolStripMenuItem                             jobMenu_GroupBy_Client;
    private ToolStripSeparator                            jobMenu_GroupBy_UserDefined_Separator;
    private ToolStripMenuItem                             jobMenu_GroupBy_UserDefined;
    private ToolStripSeparator                            jobMenu_ExpandAllGroups_Separator;
    private ToolStripMenuItem                             jobMenu_ExpandAllGroups;
    private ToolStripMenuItem                             jobMenu_CollapseAllGroups;
    private ToolStripMenuItem                             jobMenu_View;
    private ToolStripMenuItem                             jobMenu_ClearJobs;
    private ToolStripSeparator                            jobMenu_GroupBy_Separator;
    private readonly ReportControlHelper<string>          reportHelper;
    private ToolStrip                                     recentJobsToolStrip;
    private ToolStripButton                               filterCompletedJobs;
    private ToolStripButton                               filterVerifiedJobs;
    /// <summary>
    /// Shared data store used to look up job rows and recent-job status rows by job GUID, and to
    /// trim or clear the recent-jobs table.
    /// </summary>
    private DataManager                                   _dataManager            = DataManager.Instance;
    private ToolStripSeparator                            toolStripSeparator1;
    private ToolStripButton                               filterCancelledJobs;
    /// <summary>
    /// Number of shown records classed as Sent; raised in AddRecord, lowered in EnforceMaximum,
    /// reset by Clear Jobs, and shown on filterCompletedJobs by UpdateFilterCounts.
    /// </summary>
    private int                                           _sentCount;
    /// <summary>
    /// Number of shown records classed as Printed; shown on filterVerifiedJobs.
    /// </summary>
    private int                                           _printedCount;
    /// <summary>
    /// Number of shown records classed as Cancelled; shown on filterCancelledJobs.
    /// </summary>
    private int                                           _cancelledCount;
    private ToolStripSeparator                            toolStripSeparator3;
    private ToolStripMenuItem                             jobMenu_Reprint;
    private ToolStripSeparator                            jobMenu_Reprint_Separator;
    private ReprintManager                                _reprintManager         = new ReprintManager();
    /// <summary>
    /// Guards reads and writes of _recentJobsLimit in getRecentJobsLimit and EnforceMaximum.
    /// </summary>
    private object                                        _recentJobsLimitLock    = new object();
    /// <summary>
    /// Maximum number of records kept; 100 also serves as the fallback when the registry value is
    /// absent.
    /// </summary>
    private int                                           _recentJobsLimit        = 100;
    private XtremeReportControl.ReportColumn              columnName;
    private XtremeReportControl.ReportColumn              columnStatus;
    private XtremeReportControl.ReportColumn              columnPages;
    private XtremeReportControl.ReportColumn              columnSize;
    private XtremeReportControl.ReportColumn              columnOwner;
    private XtremeReportControl.ReportColumn              columnClient;
    private XtremeReportControl.ReportColumn              columnSubmitted;
    private XtremeReportControl.ReportColumn              columnFinished;
    private XtremeReportControl.ReportColumn              columnErrors;
    private XtremeReportControl.ReportColumn              columnWarnings;
    private XtremeReportControl.ReportColumn              columnComputer;
    private XtremeReportControl.ReportColumn              columnPrinter;

    protected override void Dispose(bool disposing) {
      // The designer container holds the context menu, so disposing it also releases jobMenu.
      if(disposing && this.components != null) {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecentJobsPane));
      this.jobMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.jobMenu_Reprint = new System.Windows.Forms.ToolStripMenuItem();
      this.jobMenu_Reprint_Separator = new System.Windows.Forms.ToolStripSeparator();
      this.jobMenu_ClearJobs = new System.Windows.Forms.ToolStripMenuItem();
      this.jobMenu_GroupBy_Separator = new System.Windows.Forms.ToolStripSeparator();
      this.jobMenu_View = new System.Windows.Forms.ToolStripMenuItem();
      this.jobMenu_Fields = new System.Windows.Forms.ToolStripMenuItem();
      this.jobMenu_ExpandAllGroups_Separator = new System.Windows.Forms.ToolStripSeparator();
      this.jobMenu_GroupBy = new System.Windows.Forms.ToolStripMenuItem();
      this.jobMenu_GroupBy_None = new System.Windows.Forms.ToolStripMenuItem();
      this.jobMenu_GroupBy_ComputerAndPrinter = new System.Windows.Forms.ToolStripMenuItem();
      this.jobMenu_GroupBy_Printer = new System.Windows.Forms.ToolStripMenuItem();
      this.jobMenu_GroupBy_Owner = new System.Windows.Forms.ToolStripMenuItem();
      this.jobMenu_GroupBy_Client = new System.Windows.Forms.ToolStripMenuItem();
      this.jobMenu_GroupBy_UserDefined_Separator = new System.Windows.Forms.ToolStripSeparator();
      this.jobMenu_GroupBy_UserDefined = new System.Windows.Forms.ToolStripMenuItem();
      this.jobMenu_ExpandAllGroups = new System.Windows.Forms.ToolStripMenuItem();
      this.jobMenu_CollapseAllGroups = new System.Windows.Forms.ToolStripMenuItem();
      this.jobReport = new AxXtremeReportControl.AxReportControl();
      this.recentJobsToolStrip = new System.Windows.Forms.ToolStrip();
      this.filterCancelledJobs = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.filterCompletedJobs = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.filterVerifiedJobs = new System.Windows.Forms.ToolStripButton();
      this.jobMenu.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.jobReport)).BeginInit();
      this.recentJobsToolStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // jobMenu
      // 
      this.jobMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.jobMenu_Reprint,
            this.jobMenu_Reprint_Separator,
            this.jobMenu_ClearJobs,
            this.jobMenu_GroupBy_Separator,
            this.jobMenu_View,
            this.jobMenu_Fields,
            this.jobMenu_ExpandAllGroups_Separator,
            this.jobMenu_GroupBy,
            this.jobMenu_ExpandAllGroups,
            this.jobMenu_CollapseAllGroups});
      this.jobMenu.Name = "jobMenu";
      resources.ApplyResources(this.jobMenu, "jobMenu");
      this.jobMenu.Opening += new System.ComponentModel.CancelEventHandler(this.jobMenu_Opening);
      // 
      // jobMenu_Reprint
      // 
      this.jobMenu_Reprint.Name = "jobMenu_Reprint";
      resources.ApplyResources(this.jobMenu_Reprint, "jobMenu_Reprint");
      this.jobMenu_Reprint.Click += new System.EventHandler(this.jobMenu_Reprint_Click);
      // 
      // jobMenu_Reprint_Separator
      // 
      this.jobMenu_Reprint_Separator.Name = "jobMenu_Reprint_Separator";
      resources.ApplyResources(this.jobMenu_Reprint_Separator, "jobMenu_Reprint_Separator");
      // 
      // jobMenu_ClearJobs
      // 
      this.jobMenu_ClearJobs.Name = "jobMenu_ClearJobs";
      resources.ApplyResources(this.jobMenu_ClearJobs, "jobMenu_ClearJobs");
      this.jobMenu_ClearJobs.Click += new System.EventHandler(this.jobMenu_ClearJobs_Click);
      // 
      // jobMenu_GroupBy_Separator
      // 
      this.jobMenu_GroupBy_Separator.Name = "jobMenu_GroupBy_Separator";
      resources.ApplyResources(this.jobMenu_GroupBy_Separator, "jobMenu_GroupBy_Separator");
      // 
      // jobMenu_View
      // 
      this.jobMenu_View.Name = "jobMenu_View";
      resources.ApplyResources(this.jobMenu_View, "jobMenu_View");
      // 
      // jobMenu_Fields
      // 
      this.jobMenu_Fields.Name = "jobMenu_Fields";
      resources.ApplyResources(this.jobMenu_Fields, "jobMenu_Fields");
      // 
      // jobMenu_ExpandAllGroups_Separator
      // 
      this.jobMenu_ExpandAllGroups_Separator.Name = "jobMenu_ExpandAllGroups_Separator";
      resources.ApplyResources(this.jobMenu_ExpandAllGroups_Separator, "jobMenu_ExpandAllGroups_Separator");
      // 
      // jobMenu_GroupBy
      // 
      this.jobMenu_GroupBy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.jobMenu_GroupBy_None,
            this.jobMenu_GroupBy_ComputerAndPrinter,
            this.jobMenu_GroupBy_Printer,
            this.jobMenu_GroupBy_Owner,
            this.jobMenu_GroupBy_Client,
            this.jobMenu_GroupBy_UserDefined_Separator,
            this.jobMenu_GroupBy_UserDefined});
      this.jobMenu_GroupBy.Name = "jobMenu_GroupBy";
      resources.ApplyResources(this.jobMenu_GroupBy, "jobMenu_GroupBy");
      // 
      // jobMenu_GroupBy_None
      // 
      this.jobMenu_GroupBy_None.Name = "jobMenu_GroupBy_None";
      resources.ApplyResources(this.jobMenu_GroupBy_None, "jobMenu_GroupBy_None");
      this.jobMenu_GroupBy_None.Click += new System.EventHandler(this.jobMenu_GroupBy_None_Click);
      // 
      // jobMenu_GroupBy_ComputerAndPrinter
      // 
      this.jobMenu_GroupBy_ComputerAndPrinter.Name = "jobMenu_GroupBy_ComputerAndPrinter";
      resources.ApplyResources(this.jobMenu_GroupBy_ComputerAndPrinter, "jobMenu_GroupBy_ComputerAndPrinter");
      this.jobMenu_GroupBy_ComputerAndPrinter.Click += new System.EventHandler(this.jobMenu_GroupBy_ComputerAndPrinter_Click);
      // 
      // jobMenu_GroupBy_Printer
      // 
      this.jobMenu_GroupBy_Printer.Name = "jobMenu_GroupBy_Printer";
      resources.ApplyResources(this.jobMenu_GroupBy_Printer, "jobMenu_GroupBy_Printer");
      this.jobMenu_GroupBy_Printer.Click += new System.EventHandler(this.jobMenu_GroupBy_Printer_Click);
      // 
      // jobMenu_GroupBy_Owner
      // 
      this.jobMenu_GroupBy_Owner.Name = "jobMenu_GroupBy_Owner";
      resources.ApplyResources(this.jobMenu_GroupBy_Owner, "jobMenu_GroupBy_Owner");
      this.jobMenu_GroupBy_Owner.Click += new System.EventHandler(this.jobMenu_GroupBy_User_Click);
      // 
      // jobMenu_GroupBy_Client
      // 
      this.jobMenu_GroupBy_Client.Name = "jobMenu_GroupBy_Client";
      resources.ApplyResources(this.jobMenu_GroupBy_Client, "jobMenu_GroupBy_Client");
      this.jobMenu_GroupBy_Client.Click += new System.EventHandler(this.jobMenu_GroupBy_Client_Click);
      // 
      // jobMenu_GroupBy_UserDefined_Separator
      // 
      this.jobMenu_GroupBy_UserDefined_Separator.Name = "jobMenu_GroupBy_UserDefined_Separator";
      resources.ApplyResources(this.jobMenu_GroupBy_UserDefined_Separator, "jobMenu_GroupBy_UserDefined_Separator");
      // 
      // jobMenu_GroupBy_UserDefined
      // 
      this.jobMenu_GroupBy_UserDefined.Name = "jobMenu_GroupBy_UserDefined";
      resources.ApplyResources(this.jobMenu_GroupBy_UserDefined, "jobMenu_GroupBy_UserDefined");
      this.jobMenu_GroupBy_UserDefined.Click += new System.EventHandler(this.jobMenu_GroupBy_UserDefined_Click);
      // 
      // jobMenu_ExpandAllGroups
      // 
      this.jobMenu_ExpandAllGroups.Name = "jobMenu_ExpandAllGroups";
      resources.ApplyResources(this.jobMenu_ExpandAllGroups, "jobMenu_ExpandAllGroups");
      this.jobMenu_ExpandAllGroups.Click += new System.EventHandler(this.jobMenu_ExpandAllGroups_Click);
      // 
      // jobMenu_CollapseAllGroups
      // 
      this.jobMenu_CollapseAllGroups.Name = "jobMenu_CollapseAllGroups";
      resources.ApplyResources(this.jobMenu_CollapseAllGroups, "jobMenu_CollapseAllGroups");
      this.jobMenu_CollapseAllGroups.Click += new System.EventHandler(this.jobMenu_CollapseAllGroups_Click);
      // 
      // jobReport
      // 
      resources.ApplyResources(this.jobReport, "jobReport");
      this.jobReport.Name = "jobReport";
      this.jobReport.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("jobReport.OcxState")));
      this.jobReport.SelectionChanged += new System.EventHandler(this.jobReport_SelectionChanged);
      this.jobReport.BeginDrag += new AxXtremeReportControl._DReportControlEvents_BeginDragEventHandler(this.jobReport_BeginDrag);
      // 
      // recentJobsToolStrip
      // 
      this.recentJobsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.recentJobsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterCancelledJobs,
            this.toolStripSeparator3,
            this.filterCompletedJobs,
            this.toolStripSeparator1,
            this.filterVerifiedJobs});
      resources.ApplyResources(this.recentJobsToolStrip, "recentJobsToolStrip");
      this.recentJobsToolStrip.Name = "recentJobsToolStrip";
      // 
      // filterCancelledJobs
      // 
      this.filterCancelledJobs.Checked = true;
      this.filterCancelledJobs.CheckOnClick = true;
      this.filterCancelledJobs.CheckState = System.Windows.Forms.CheckState.Checked;
      resources.ApplyResources(this.filterCancelledJobs, "filterCancelledJobs");
      this.filterCancelledJobs.Name = "filterCancelledJobs";
      this.filterCancelledJobs.Click += new System.EventHandler(this.filterCanceledJobs_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
      // 
      // filterCompletedJobs
      // 
      this.filterCompletedJobs.Checked = true;
      this.filterCompletedJobs.CheckOnClick = true;
      this.filterCompletedJobs.CheckState = System.Windows.Forms.CheckState.Checked;
      resources.ApplyResources(this.filterCompletedJobs, "filterCompletedJobs");
      this.filterCompletedJobs.Name = "filterCompletedJobs";
      this.filterCompletedJobs.Click += new System.EventHandler(this.filterCompletedJobs_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      // 
      // filterVerifiedJobs
      // 
      this.filterVerifiedJobs.Checked = true;
      this.filterVerifiedJobs.CheckOnClick = true;
      this.filterVerifiedJobs.CheckState = System.Windows.Forms.CheckState.Checked;
      resources.ApplyResources(this.filterVerifiedJobs, "filterVerifiedJobs");
      this.filterVerifiedJobs.Name = "filterVerifiedJobs";
      this.filterVerifiedJobs.Click += new System.EventHandler(this.filterPrintedJobs_Click);
      // 
      // RecentJobsPane
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.jobReport);
      this.Controls.Add(this.recentJobsToolStrip);
      this.Name = ViewSectionName;
      this.jobMenu.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.jobReport)).EndInit();
      this.recentJobsToolStrip.ResumeLayout(false);
      this.recentJobsToolStrip.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    ///<summary>
    /// This is the constructor for the class
    ///</summary>
    public RecentJobsPane() {
      // The designer call must come first, because the helper below wraps jobReport and
      // InitializeView uses the columns, menus and toolbar it creates.
      InitializeComponent();
      reportHelper = new ReportControlHelper<string>(jobReport);

      // The limit is read before any records exist, so the first EnforceMaximum call already uses
      // the registry value.
      getRecentJobsLimit();
      InitializeView();

      // Dragging is enabled under the pane's section name; drops are not, since only the
      // allow-drag flag is passed.
      jobReport.EnableDragDrop(ViewSectionName, XtremeReportControl.XTPReportDragDrop.xtpReportAllowDrag);
    }

    ///<summary>
    /// Get the Maximum number of RecentJobs from the registry.
    ///</summary>
    private void getRecentJobsLimit() {
      // Any failure opening or reading the key is traced and the current limit (100 on first call)
      // is kept.
      try {
        using (RegistryKey settingsKey = RegistryUtility.OpenKey("UserRoot:Settings")) {
          lock(_recentJobsLimitLock) {
            // The current value is passed as the default, so a missing "Recent Jobs" value leaves
            // the limit unchanged.
            _recentJobsLimit = RegistryUtility.GetInt(settingsKey, "Recent Jobs", _recentJobsLimit);
          }
        }
      }
      catch(Exception caught) {
        Trace.TraceError("RecentJobsPane Constructor    Exception message: {0}\n", caught.Message);
      }
    }

    /// <summary>
    /// Checks bit 1 before bit 8, so the cancelled bit wins: flags 9 give Cancelled, 8 gives
    /// Printed, and 0 or 2 give Sent.
    /// </summary>
    private JobStatus GetJobStatus(NetworkDataSet.JobStatusRow statusRow) {
      uint status = statusRow.StatusFlags;
      if((status & 1u) != 0)
        return JobStatus.Cancelled;
      if((status & 8u) != 0)
        return JobStatus.Printed;

      return JobStatus.Sent;
    }

    private bool IsJobCancelled(NetworkDataSet.JobStatusRow statusRow) {
      return GetJobStatus(statusRow) == JobStatus.Cancelled;
    }

    private bool IsJobSent(NetworkDataSet.JobStatusRow statusRow) {
      return GetJobStatus(statusRow) == JobStatus.Sent;
    }

    private bool IsJobPrinted(NetworkDataSet.JobStatusRow statusRow) {
      return GetJobStatus(statusRow) == JobStatus.Printed;
    }

    public int RecentJobsLimit {
      // Assigning a smaller limit trims the report at once through EnforceMaximum; a larger one
      // only lets more records accumulate later.
      set {
        _recentJobsLimit = value;
        EnforceMaximum();
      }
    }

    public List<string> CurrentSelection {
      get {
        return reportHelper.Selection;
      }
    }

    public int RowCount {
      get {
        return reportHelper.ItemCount;
      }
    }

    /// <summary>
    /// Builds the columns in code rather than from the designer resource so the layout does not
    /// depend on locale.
    /// </summary>
    public void InitializeView() {
      // Initialize visible columns & grouping here so the layout is consistent on machines with different locale

      // Initialize columns
      columnName = jobReport.Columns.Add(ColumnIndex.Name, Resources._Name, 240, true);
      // Each Columns.Add uses the ColumnIndex value as the item index, which must match the order
      // AddRecord adds items; the number is the starting width.
      columnStatus = jobReport.Columns.Add(ColumnIndex.Status, Resources._Status, 120, true);
      columnPages = jobReport.Columns.Add(ColumnIndex.Pages, Resources._Pages, 40, true);
      columnSize = jobReport.Columns.Add(ColumnIndex.Size, Resources._Size, 40, true);
      columnOwner = jobReport.Columns.Add(ColumnIndex.Owner, Resources._Owner, 80, true);
      columnClient = jobReport.Columns.Add(ColumnIndex.Client, Resources._Client, 80, true);
      columnSubmitted = jobReport.Columns.Add(ColumnIndex.Submitted, Resources._Submitted, 120, true);
      columnFinished = jobReport.Columns.Add(ColumnIndex.Finished, Resources._Finished, 120, true);
      columnErrors = jobReport.Columns.Add(ColumnIndex.Errors, Resources._Errors, 40, true);
      columnWarnings = jobReport.Columns.Add(ColumnIndex.Warnings, Resources._Warnings, 40, true);
      columnComputer = jobReport.Columns.Add(ColumnIndex.Computer, Resources._Computer, 80, true);
      columnPrinter = jobReport.Columns.Add(ColumnIndex.Printer, Resources._Printer, 120, true);

      // Initialize column visibility
      columnName.Visible = true;
      columnStatus.Visible = true;
      columnPages.Visible = true;
      // Size, Owner, Client, Submitted, Errors and Warnings start hidden; a saved view loaded
      // later through LoadView can override these defaults.
      columnSize.Visible = false;
      columnOwner.Visible = false;
      columnClient.Visible = false;
      columnSubmitted.Visible = false;
      columnFinished.Visible = true;
      columnErrors.Visible = false;
      columnWarnings.Visible = false;
      columnComputer.Visible = true;
      columnPrinter.Visible = true;

      // The Name column cannot be removed, so every row keeps its document name and icon visible.
      columnName.AllowRemove = false;
      columnName.Groupable = false;
      columnSize.Groupable = false;
      columnSubmitted.Groupable = false;

      // Initialize columns' & sorting
      jobReport.MultipleSelection = true;

      // Sort by Finished date
      jobReport.SortOrder.Add(columnFinished);
      // Descending on Finished puts the most recently finished job at the top.
      columnFinished.SortAscending = false;

      // With no columns given, the helper starts the report ungrouped, the same call the Group By
      // None menu item makes.
      reportHelper.GroupBy();
      reportHelper.AttachContextMenu(jobMenu);
      reportHelper.InitializeViewMenu(jobMenu_View);
      reportHelper.InitializeFieldsMenu(jobMenu_Fields, Resources._JobFields);

      // Add small icons
      reportHelper.AddIcon(3);
      // Icons 3, 30 and 34 are the same indices used for the toolbar images below and set on the
      // name item in AddRecord, so these lists must stay in step.
      reportHelper.AddIcon(30);
      reportHelper.AddIcon(34);

      // Initialize toolstrip
      filterCompletedJobs.Image = ImageManager.GetMenuImage(3);
      filterCompletedJobs.ToolTipText = Resources.recentJobsSentTooltip;

      filterVerifiedJobs.Image = ImageManager.GetMenuImage(34);
      filterVerifiedJobs.ToolTipText = Resources.recentJobsVerifiedTooltip;

      filterCancelledJobs.Image = ImageManager.GetMenuImage(30);
      filterCancelledJobs.ToolTipText = Resources.recentJobsCancelledTooltip;

      recentJobsToolStrip.Renderer = new WhidbeyToolStripRenderer();
    }

    public void LoadView(string viewName) {
      // The property exchange is opened as XML for loading under the pane's section name; the
      // helper only applies it when LoadViewProperties reports success, so a missing view keeps
      // the InitializeView defaults.
      XtremeReportControl.ReportControlGlobalSettings grs = new XtremeReportControl.ReportControlGlobalSettingsClass();
      XtremeReportControl.PropExchange px = grs.CreatePropExchange();
      px.CreateAsXML(true, ViewSectionName);
      if(ViewSettings.LoadViewProperties(viewName, ViewSectionName, px))
        reportHelper.DoPropExchange(px);
    }

    /// <summary>
    /// Mirror of LoadView with the load flag false: the helper writes its state into the exchange,
    /// which is then stored under the view name.
    /// </summary>
    public void SaveView(string viewName) {
      XtremeReportControl.ReportControlGlobalSettings grs = new XtremeReportControl.ReportControlGlobalSettingsClass();
      XtremeReportControl.PropExchange px = grs.CreatePropExchange();
      px.CreateAsXML(false, ViewSectionName);
      reportHelper.DoPropExchange(px);
      ViewSettings.SaveViewProperties(viewName, ViewSectionName, px);
    }

    /// <summary>
    /// Notify our helper whenever the user's right mouse button is clicked in our Pane. Note that we need
    /// to use a right-mouse-down event, so that the correct item is selected before displaying the context menu.
    /// </summary>
    public void ShowPaneContextMenu(Point screenLocation) {
      reportHelper.ShowContextMenu(screenLocation);
    }

    public void OnPaneActivated() {
      // If one item is selected, refresh the job status
      // This can only happen when the user reselects this pane which implies he wants to see
      // the most up-to-date information
      List<string> selection = CurrentSelection;
      // This assigns the single selection to SelectedJob, even when it already holds it.
      // Multiple selections are left alone.
      if(selection.Count == 1) {
        MainForm.Information.SelectedJob = selection[0];
      }
    }

    public void OnPaneClosed() {
      // Clearing the selected rows and SelectedJob together keeps the preview from showing a job
      // from a closed pane.
      jobReport.SelectedRows.DeleteAll();

      MainForm.Information.SelectedJob = null;
    }

    /// <summary>
    /// Removes only the report's records and resets SelectedJob; the data manager's recent-jobs
    /// table is left as it is.
    /// </summary>
    public void ClearView() {
      reportHelper.ClearRecords();
      reportHelper.RedrawChanges();
      MainForm.Information.SelectedJob = null;
    }

    // Return true if the job is licensed for this feature.
    // If the job is part of the group it is considered licenses and the set of jobs returned by the server can be passed to the Pane
    // This call should be used to weed out single copies of group job updates sent accross the wire.
    private bool IsFeatureLicensed(string jobGuid) {
      // Only the Normal filter state counts as licensed; any other state returned for the GUID
      // keeps the job out of the pane.
      ViewFilter.FilterState filterState = ViewFilter.Instance.GetJobFilterState(jobGuid);
      return (filterState == ViewFilter.FilterState.Normal);
    }

    /// <summary>
    /// Processes a whole batch and redraws once at the end; a null set or one with no status rows
    /// does nothing, and an exception ends the pass and is traced only when error tracing is on.
    /// </summary>
    public void UpdateView(NetworkDataSet updateSet) {
      try {
        if(updateSet != null && updateSet.JobStatus.Rows.Count > 0) {
          foreach(NetworkDataSet.JobStatusRow statusRow in updateSet.JobStatus.Rows) {
            // The job row is looked up in the incoming batch first and then in the shared data
            // manager, so a status update can arrive without its job row.
            NetworkDataSet.JobsRow jobRow = updateSet.Jobs.FindByJobGuid(statusRow.JobGuid);
            if(jobRow == null)
              jobRow = _dataManager.FindJob(statusRow.JobGuid);

            // A job is added only when its row exists, its status is finalized and it passes the
            // filter check; FindRecord by GUID skips jobs already shown, so repeated updates never
            // add a second row.
            if(jobRow != null && statusRow.Finalized && IsFeatureLicensed(jobRow.JobGuid)) {
              if(reportHelper.FindRecord(jobRow.JobGuid) == null)
                AddRecord(jobRow, statusRow);
            }
          }
          // Counter labels are refreshed once per batch, after all AddRecord calls have raised the
          // counters.
          UpdateFilterCounts();
          reportHelper.RedrawChanges();
        }
      }
      catch(Exception caught) {
        if(TraceControl.TraceLevelSwitch.TraceError)
          Trace.TraceError("RecentJobsPane.UpdateView   Exception message {0}\n", caught.Message);
      }
    }

    private void AddRecord(NetworkDataSet.JobsRow jobRow, NetworkDataSet.JobStatusRow statusRow) {
      // The record is tagged with the job GUID, which the filter handlers, EnforceMaximum and the
      // selection all use to find the job again.
      XtremeReportControl.ReportRecord rec = reportHelper.AddRecord(jobRow.JobGuid);

      // Job Name Column
      XtremeReportControl.ReportRecordItem nameItem = rec.AddItem(jobRow.DocumentName);
      bool hasUniqueSmallIcon = false;
      // The icon comes from the document's file extension; when the image manager reports it is
      // not a unique small icon, it is also registered with the helper as a small icon.
      nameItem.Icon = ImageManager.GetIconIndex(Path.GetExtension(jobRow.DocumentName), 3, out hasUniqueSmallIcon);
      if(!hasUniqueSmallIcon)
        reportHelper.AddSmallIcon(nameItem.Icon);

      // Status
      XtremeReportControl.ReportRecordItem item;
      // Items must be added in ColumnIndex order, starting with Status at 1, because the report
      // maps them to columns by position.
      item = rec.AddItem(statusRow.Status);
      item.Tooltip = Formatting.GetJobStatusToolTip(statusRow);

      // Pages
      rec.AddItem(statusRow.PagesTotal);

      // Size
      item = rec.AddItem(Formatting.FileSize(statusRow.Size));
      // The Size cell shows formatted text, so sorting uses the raw byte count as SortPriority,
      // cast to int.
      item.SortPriority = (int) statusRow.Size;

      // User
      rec.AddItem(jobRow.UserName);

      // Client
      rec.AddItem(jobRow.MachineName);

      // Submitted Time
      rec.AddItem(jobRow.SubmittedTime);

      // Finished Time
      DateTime finishedTime = new DateTime(jobRow.LastUpdatedTicks).ToLocalTime(); // LastUpdatedTicks is Ticks size
      rec.AddItem(finishedTime);

      //Errors
      rec.AddItem(statusRow.Errors.ToString());

      //Warnings
      rec.AddItem(statusRow.Warnings.ToString());

      // Computer
      rec.AddItem(jobRow.ComputerName);

      // Printer
      rec.AddItem(jobRow.PrinterName);

      // The status icon replaces the file-type icon for cancelled (30) and printed (34) jobs; sent
      // jobs keep the file-type icon.
      if(IsJobCancelled(statusRow)) {
        nameItem.Icon = 30;
        // A new record takes its visibility from its filter button, so a job that arrives while
        // its button is unchecked starts hidden.
        rec.Visible = filterCancelledJobs.Checked;
        ++_cancelledCount;
      }
      else if(IsJobPrinted(statusRow)) {
        nameItem.Icon = 34;
        rec.Visible = filterVerifiedJobs.Checked;
        ++_printedCount;
      }
      else {
        rec.Visible = filterCompletedJobs.Checked;
        ++_sentCount;
      }

      // Trimming runs after every added record, so the report never holds more than the limit for
      // longer than one AddRecord call.
      EnforceMaximum();
    }

    /// <summary>
    /// Removes records from the front of the report's Records collection until its count is at most
    /// the limit, for example deleting one record when there are 101 and the limit is 100.
    /// </summary>
    private void EnforceMaximum() {
      int maximum;
      // The limit is copied under the lock once, so the loop uses one value even if the registry
      // read changes it meanwhile.
      lock(_recentJobsLimitLock) {
        maximum = _recentJobsLimit;
      }

      while(jobReport.Records.Count > maximum) {
        // The GUID comes from the record's Tag set in AddRecord and is used both to adjust the
        // counters and to delete the record.
        string jobGuid = jobReport.Records[0].Tag as string;
        NetworkDataSet.JobStatusRow statusRow = _dataManager.FindRecentJobStatus(jobGuid);
        // The counter is lowered only when the status row can still be found; each counter is
        // clamped at zero so the labels never show a negative count.
        if(statusRow != null) {
          if (IsJobCancelled(statusRow)) {
            --_cancelledCount;
            if (_cancelledCount < 0)
              _cancelledCount = 0;
          }
          else if (IsJobPrinted(statusRow)) {
            --_printedCount;
            if (_printedCount < 0)
              _printedCount = 0;
          }
          else {
            --_sentCount;
            if (_sentCount < 0)
              _sentCount = 0;
          }
        }

        // The record is always deleted so the loop makes progress even when no status row exists.
        reportHelper.DeleteRecord(jobGuid);
        // The data manager row is removed only while its table also exceeds the limit, so the two
        // stores are trimmed to the same maximum independently.
        if (_dataManager.GetRecentJobsTableCount() > maximum)
          _dataManager.RemoveRecentJobsRow(jobGuid);
      }
    }

    private void UpdateFilterCounts() {
      // Each resource format string receives one count, so the buttons read as label plus number.
      filterCompletedJobs.Text = string.Format(Resources.recentJobFormatSent, _sentCount);
      filterVerifiedJobs.Text = string.Format(Resources.recentJobFormatVerified, _printedCount);
      filterCancelledJobs.Text = string.Format(Resources.recentJobFormatCancelled, _cancelledCount);
    }

    private void updateContextMenu() {
      // Update the jobMenu items
      List<string> selection = CurrentSelection;
      // Pane and group context menus differ from a row menu: Fields shows only on the pane, Group
      // By on pane or group, and Reprint only on rows that Actions allows.
      bool isPaneContextMenu = reportHelper.IsPaneContextMenu();
      bool isGroupContextMenu = reportHelper.IsGroupContextMenu();

      reportHelper.UpdateViewMenu(jobMenu_View);
      jobMenu_Fields.Available = isPaneContextMenu;

      jobMenu_GroupBy.Available = isPaneContextMenu || isGroupContextMenu;
      jobMenu_Reprint.Available = !isPaneContextMenu && Actions.ReprintJobAllowed(selection);
      jobMenu_ExpandAllGroups.Available = reportHelper.ExpandAllGroupsAllowed();
      jobMenu_CollapseAllGroups.Available = reportHelper.CollapseAllGroupsAllowed();

      // Update GroupBy Menu Item status
      GroupBy groupBy = GroupBy.None;

      // Recognizes only the arrangements the menu can create; anything else, such as grouping by
      // Status or by three columns, leaves groupBy at None, so the None item is checked.
      if(jobReport.GroupsOrder.Count == 0) {
        groupBy = GroupBy.None;
      } else if(jobReport.GroupsOrder.Count == 1) {
        int columnIndex = jobReport.GroupsOrder[0].ItemIndex;
        if(columnIndex == ColumnIndex.Printer)
          groupBy = GroupBy.Printer;
        else if(columnIndex == ColumnIndex.Owner)
          groupBy = GroupBy.Owner;
        else if(columnIndex == ColumnIndex.Client)
          groupBy = GroupBy.Client;
      } else if(jobReport.GroupsOrder.Count == 2) {
        int columnIndex0 = jobReport.GroupsOrder[0].ItemIndex;
        int columnIndex1 = jobReport.GroupsOrder[1].ItemIndex;
        // Order matters: Computer then Printer is recognized, while Printer then Computer is not.
        if(columnIndex0 == ColumnIndex.Computer && columnIndex1 == ColumnIndex.Printer)
          groupBy = GroupBy.ComputerPrinter;
      }

      jobMenu_GroupBy_None.Checked = (groupBy == GroupBy.None);
      jobMenu_GroupBy_ComputerAndPrinter.Checked = (groupBy == GroupBy.ComputerPrinter);
      jobMenu_GroupBy_Printer.Checked = (groupBy == GroupBy.Printer);
      jobMenu_GroupBy_Owner.Checked = (groupBy == GroupBy.Owner);
      jobMenu_GroupBy_Client.Checked = (groupBy == GroupBy.Client);
      // The User Defined item mirrors whether the group box is shown, which its click handler then
      // flips.
      jobMenu_GroupBy_UserDefined.Checked = jobReport.ShowGroupBox;

      // Submenu and separator visibility are recomputed after all Available flags are set, so
      // empty submenus and stray separators are hidden.
      MenuUtility.UpdateSubMenuVisibility(jobMenu);
      MenuUtility.UpdateSeparatorVisibility(jobMenu);
    }

    // --- Report Event Handlers ---

    private void jobMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
      // Menu state is rebuilt every time the menu opens, because grouping and selection may have
      // changed since it was last shown.
      updateContextMenu();
      MenuUtility.UpdateSeparatorVisibility(jobMenu);
    }

    private void jobMenu_GroupBy_None_Click(object sender, System.EventArgs e) {
      reportHelper.GroupBy();
    }

    private void jobMenu_GroupBy_ComputerAndPrinter_Click(object sender, System.EventArgs e) {
      reportHelper.GroupBy(ColumnIndex.Computer, ColumnIndex.Printer);
    }

    private void jobMenu_GroupBy_Printer_Click(object sender, System.EventArgs e) {
      reportHelper.GroupBy(ColumnIndex.Printer);
    }

    private void jobMenu_GroupBy_User_Click(object sender, System.EventArgs e) {
      reportHelper.GroupBy(ColumnIndex.Owner);
    }

    private void jobMenu_GroupBy_Client_Click(object sender, System.EventArgs e) {
      reportHelper.GroupBy(ColumnIndex.Client);
    }

    private void jobMenu_GroupBy_UserDefined_Click(object sender, System.EventArgs e) {
      // Uses the check state set when the menu opened to toggle the group box: checked hides it,
      // unchecked shows it.
      jobReport.ShowGroupBox = !jobMenu_GroupBy_UserDefined.Checked;
    }

    private void jobMenu_ExpandAllGroups_Click(object sender, System.EventArgs e) {
      reportHelper.ExpandAllGroups();
    }

    private void jobMenu_CollapseAllGroups_Click(object sender, System.EventArgs e) {
      reportHelper.CollapseAllGroups();
    }

    /// <summary>
    /// Only a single selection is published; none or several selected rows clear SelectedJob.
    /// </summary>
    private void jobReport_SelectionChanged(object sender, System.EventArgs e) {
      // Pass on the selected item to the preview
      List<string> selection = CurrentSelection;
      if(selection.Count == 1) {
        MainForm.Information.SelectedJob = selection[0];
      } else {
        MainForm.Information.SelectedJob = null;
      }
    }

    /// <summary>
    /// With CheckOnClick, the button's Checked state has already flipped when Click fires, so the
    /// new state is applied to every Sent record; records whose status row is no longer in the data
    /// manager are left unchanged.
    /// </summary>
    private void filterCompletedJobs_Click(object sender, EventArgs e) {
      foreach(XtremeReportControl.ReportRecord rec in jobReport.Records) {
        NetworkDataSet.JobStatusRow statusRow = _dataManager.FindRecentJobStatus(rec.Tag as string);
        if(statusRow != null && IsJobSent(statusRow))
          rec.Visible = filterCompletedJobs.Checked;
      }
      // Populate is needed for the changed Visible flags to take effect in the grid.
      jobReport.Populate();
    }

    /// <summary>
    /// Same pass as filterCompletedJobs_Click, applied to Printed records using filterVerifiedJobs.
    /// </summary>
    private void filterPrintedJobs_Click(object sender, EventArgs e) {
      foreach(XtremeReportControl.ReportRecord rec in jobReport.Records) {
        NetworkDataSet.JobStatusRow statusRow = _dataManager.FindRecentJobStatus(rec.Tag as string);
        if(statusRow != null && IsJobPrinted(statusRow))
          rec.Visible = filterVerifiedJobs.Checked;
      }
      jobReport.Populate();
    }

    /// <summary>
    /// Same pass applied to Cancelled records using filterCancelledJobs.
    /// </summary>
    private void filterCanceledJobs_Click(object sender, EventArgs e) {
      foreach(XtremeReportControl.ReportRecord rec in jobReport.Records) {
        NetworkDataSet.JobStatusRow statusRow = _dataManager.FindRecentJobStatus(rec.Tag as string);
        if(statusRow != null && IsJobCancelled(statusRow))
          rec.Visible = filterCancelledJobs.Checked;
      }
      jobReport.Populate();
    }

    private void jobMenu_ClearJobs_Click(object sender, System.EventArgs e) {
      // Counters are zeroed before the stores are cleared, so the labels refreshed below read
      // zero.
      _cancelledCount = 0;
      _sentCount = 0;
      _printedCount = 0;

      _dataManager.ClearRecentJobs();
      reportHelper.DeleteAllRecords();

      reportHelper.RedrawChanges();
      UpdateFilterCounts();
    }

    private void jobMenu_Reprint_Click(object sender, EventArgs e) {
      // Without the submit-job permission the click does nothing.
      if(MainForm.HasPermission(SecurityPermission.SubmitJob)) {
        Actions.ReprintJobs(CurrentSelection);
      }
    }

    private void jobReport_BeginDrag(object sender, AxXtremeReportControl._DReportControlEvents_BeginDragEvent e) {
      // The source type and selected GUID list are recorded for the drop target to read, since the
      // report's own drag data carries only the section name.
      DragTracker.Source = DragTracker.SourceType.RecentJobsPane;
      DragTracker.Object = CurrentSelection;
    }
  }
}
