/*
 * Shows the active print jobs as rows in a report control and keeps those rows in step with
 * network data updates. The constructor sets up the columns, sorting, grouping and menus once.
 * UpdateView then takes each NetworkDataSet change set: UpdateRows adds or refreshes records,
 * DeleteRows removes finalized jobs, jobs on computers whose online status changed are recolored,
 * and the report is redrawn once. Each record is keyed by its job guid, and the selection, the
 * information pane's SelectedJob, drag data and the job actions all use that same guid. Each
 * record's visibility follows the shared ViewFilter, and the context menu recomputes its items
 * each time it opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using AxXtremeReportControl;
using Maestro.Application.Controls;
using Maestro.Application.Properties;
using Maestro.Library;
using XtremeReportControl;

namespace Maestro.Application.Jobs
{
    /// <summary>
    /// Represents the report pane view of active jobs.
    /// </summary>
    public partial class ActiveJobsPane : UserControl
    {
        /// <summary>
        /// The name used to store the view.
        /// </summary>
        public const string ViewSectionName = "JobsPane";

        /// <summary>
        /// Groupings 
        /// </summary>
        private enum GroupBy { None, ComputerPrinter, Printer, Owner, Client, Other }

        /// <summary>
        /// Tells us whether the enterkey was depressed
        /// </summary>
        private bool _enterKeyDown;

        /// <summary>
        /// Tells us whether the deletekey was depressed
        /// </summary>
        private bool _deleteKeyDown;


        #region Columns
        // This class defines the indexes for the columns.
        private static class ColumnIndex
        {
            /// <summary>
            /// Each constant is both the column's item index and the position of the matching item
            /// in a record. AddRecord must therefore add items in exactly this order, and the
            /// record[ColumnIndex...] lookups in UpdateRecord depend on it; for example, the eighth
            /// AddItem call (index 7) fills Errors.
            /// </summary>
            public const int Name = 0;
            public const int Status = 1;
            public const int Pages = 2;
            public const int Size = 3;
            public const int Owner = 4;
            public const int Client = 5;
            public const int Submitted = 6;
            public const int Errors = 7;
            public const int Warnings = 8;
            public const int Schedule = 9;
            public const int Priority = 10;
            public const int Computer = 11;
            public const int Printer = 12;
        }
        #endregion

        /// <summary>
        /// Holds a reference to the helper that manages the report control representing the pane.
        /// </summary>
		private readonly Maestro.Application.Controls.ReportControlHelper<string> reportHelper;

        /// <summary>
        /// Holds a reference to the network data manager object.
        /// </summary>
        private DataManager _dataManager = DataManager.Instance;

        /// <summary>
        /// Creates the JobsPane view object
        /// </summary>
        public ActiveJobsPane()
        {
			InitializeComponent();
			// The helper wraps jobReport, so it can only be built after InitializeComponent has
			// created the control. It must also exist before InitializeView, which calls it
			// throughout.
			reportHelper = new ReportControlHelper<string>(jobReport);
            // Dragging rows offers a copy under the JobsPanes format; the dragged job guids
            // themselves are handed over through DragTracker in jobReport_BeginDrag.
            jobReport.EnableDragDrop("JobsPanes", XTPReportDragDrop.xtpReportAllowDragCopy);
            InitializeView();
        }

        /// <summary>
        /// Initialize the content of the view control.
        /// </summary>
        public void InitializeView()
        {
			// Columns are added in ColumnIndex order, so each column's item index matches the item
			// position that AddRecord fills.
			columnName = jobReport.Columns.Add(ColumnIndex.Name, Resources._Name, 240, true);
			columnStatus = jobReport.Columns.Add(ColumnIndex.Status, Resources._Status, 80, true);
            columnPages = jobReport.Columns.Add(ColumnIndex.Pages, Resources._Pages, 40, true);
            columnSize = jobReport.Columns.Add(ColumnIndex.Size, Resources._Size, 40, true);
            columnOwner = jobReport.Columns.Add(ColumnIndex.Owner, Resources._Owner, 80, true);
            columnClient = jobReport.Columns.Add(ColumnIndex.Client, Resources._Client, 80, true);
            columnSubmitted = jobReport.Columns.Add(ColumnIndex.Submitted, Resources._Submitted, 120, true);
            columnErrors = jobReport.Columns.Add(ColumnIndex.Errors, Resources._Errors, 40, true);
            columnWarnings = jobReport.Columns.Add(ColumnIndex.Warnings, Resources._Warnings, 40, true);
            columnSchedule = jobReport.Columns.Add(ColumnIndex.Schedule, Resources._Schedule, 120, true);
            columnPriority = jobReport.Columns.Add(ColumnIndex.Priority, Resources._Priority, 40, true);
            columnComputer = jobReport.Columns.Add(ColumnIndex.Computer, Resources._Computer, 80, true);
            columnPrinter = jobReport.Columns.Add(ColumnIndex.Printer, Resources._Printer, 120, true);

			// Owner, Client, Errors, Warnings, Schedule and Priority start hidden, but AddRecord
			// still fills their items in every record, so showing them later needs no data reload.
			columnName.Visible = true;
			columnStatus.Visible = true;
            columnPages.Visible = true;
            columnSize.Visible = true;
            columnOwner.Visible = false;
            columnClient.Visible = false;
            columnSubmitted.Visible = true;
            columnErrors.Visible = false;
            columnWarnings.Visible = false;
            columnSchedule.Visible = false;
            columnPriority.Visible = false;
            columnComputer.Visible = true;
            columnPrinter.Visible = true;

			// Name is the one column the user cannot remove, and Name, Size and Submitted cannot
			// be used as group-by columns.
			columnName.AllowRemove = false;
			columnName.Groupable = false;
			columnSize.Groupable = false;
			columnSubmitted.Groupable = false;

			// Because several rows can be selected, CurrentSelection is a list and every action
			// and menu check below takes the whole list.
			jobReport.MultipleSelection = true;

			// Establish the intial sort order
			jobReport.SortOrder.Add(columnPriority);
			// Jobs sort first by the Priority column, descending, then by Submitted; the helper is
			// also given Submitted, descending, as its secondary sort.
			columnPriority.SortAscending = false;
			jobReport.SortOrder.Add(columnSubmitted);
			reportHelper.SecondarySortOrder = ColumnIndex.Submitted;
			reportHelper.SecondarySortAscending = false;

			// Establish the initial group by
			reportHelper.GroupBy(ColumnIndex.Computer, ColumnIndex.Printer);

            // Attach context menus and icons
			reportHelper.AttachContextMenu(jobMenu);
			// The View and Fields submenus are filled by the helper, and updateContextMenu
			// refreshes the View submenu each time the menu opens.
			reportHelper.InitializeViewMenu(jobMenu_View);
			reportHelper.InitializeFieldsMenu(jobMenu_Fields, Resources._JobFields);
			// Icon 3 is the one AddRecord assigns to every job name cell.
			reportHelper.AddIcon(3);
        }

        /// <summary>
        /// Handles the loading of the job pane view from Xml attached to the registry view, and
        /// loads the corresponding states for the report control.
        /// </summary>
        public void LoadView(string viewName)
        {
			// LoadView and SaveView use the same section name, so a view saved under viewName is
			// read back from the same section.
			ReportControlGlobalSettings controlSettings = new ReportControlGlobalSettingsClass();
			PropExchange px = controlSettings.CreatePropExchange();

            // True opens the exchange for reading; SaveView passes false to write.
            px.CreateAsXML(true, ViewSectionName);

            // If LoadViewProperties returns false, the exchange is not applied and the layout from
            // InitializeView stays.
            if (ViewSettings.LoadViewProperties(viewName, ViewSectionName, px))
				reportHelper.DoPropExchange(px);
        }

        /// <summary>
        /// Handles the saving of the job pane view attached to the registry and
        /// retrieves and stores the states for the report control.
        /// </summary>
        public void SaveView(string viewName)
        {
			ReportControlGlobalSettings controlSettings = new ReportControlGlobalSettingsClass();
			PropExchange px = controlSettings.CreatePropExchange();

            px.CreateAsXML(false, ViewSectionName);

			// The helper fills the exchange from the current report state before ViewSettings
			// stores it.
			reportHelper.DoPropExchange(px);

            // Store the view
            ViewSettings.SaveViewProperties(viewName, ViewSectionName, px);
        }

        /// <summary>
        /// Displays a context menu for the pane view.
        /// </summary>
        public void ShowPaneContextMenu(Point screenLocation)
        {
			reportHelper.ShowContextMenu(screenLocation);
        }

        /// <summary>
        /// With no row or several rows selected, the information pane's SelectedJob is left as it
        /// was.
        /// </summary>
        public void OnPaneActivated()
        {
            List<string> rows = CurrentSelection;

            // Assigns a single selected row to SelectedJob, even when it already holds it, so the
            // information pane shows this job again.
            if (rows.Count == 1)
                MainForm.Information.SelectedJob = rows[0];
        }

        public void OnPaneClosed()
        {
            // The selection is cleared first; SelectedJob and the job menu are then reset to the
            // same state jobReport_SelectionChanged produces for zero selected rows.
            jobReport.SelectedRows.DeleteAll();
            MainForm.Information.SelectedJob = null;
            MainForm.Instance.JobMenuVisible(false);
        }

        public void RemoveJobsByPrinter(string printerGuid)
        {
            // Jobs are looked up through the shared data manager by printer guid, so only the jobs
            // it holds for that printer are removed from the report.
            NetworkDataSet.JobsRow[] jobs = _dataManager.FindJobs(printerGuid);
            
            foreach (var job in jobs)
            {
                var id = job.JobGuid;
                reportHelper.DeleteRecord(id);

                // The information pane is cleared only when it shows one of the removed jobs.
                if (MainForm.Information.SelectedJob != null && MainForm.Information.SelectedJob == id)
                    MainForm.Information.SelectedJob = null;
            }

            // One redraw after the loop covers all the deletions.
            reportHelper.RedrawChanges();
        }

        /// <summary>
        /// Takes job guids directly instead of looking them up by printer. SelectedJob is cleared
        /// if it shows any removed job, and one redraw follows the loop.
        /// </summary>
        public void RemoveJobs(List<string> jobGuids)
        {
            foreach (var jobGuid in jobGuids)
            {
                reportHelper.DeleteRecord(jobGuid);

                if (MainForm.Information.SelectedJob != null && MainForm.Information.SelectedJob == jobGuid)
                    MainForm.Information.SelectedJob = null;
            }

            reportHelper.RedrawChanges();
        }

        public void ClearView()
        {
            // Empties the report and then clears SelectedJob, since no job row is left to show.
            reportHelper.ClearRecords();
            reportHelper.RedrawChanges();

            MainForm.Information.SelectedJob = null;
        }

        public void UpdateViewStates()
        {
            // Re-applies the ViewFilter to every record, reading the job guid from the record's
            // Tag. Records that UpdateView does not touch keep their old visibility until this
            // runs.
            foreach (ReportRecord record in jobReport.Records)
                reportHelper.RecordVisible(record, IsRowVisible(record.Tag as string));

            reportHelper.RedrawChanges();
        }

        /// <summary>
        /// onlineStatusChangedComputerGuids may be null or empty, in which case no colors change.
        /// </summary>
        public void UpdateView(NetworkDataSet updateSet, List<string> onlineStatusChangedComputerGuids)
        {
            try
            {
                // Adds and refreshes run first, so status rows in the second pass of UpdateRows
                // can match records this same call has just created.
                UpdateRows(updateSet);
                // Deletion runs after the add/update pass, so a job that arrives already finalized
                // is added and then removed in the same call. Jobs present in updateSet.Jobs and
                // status rows in updateSet.JobStatus are checked here.
                DeleteRows(updateSet);

                // Update the colors for offline computers or printers that have had job status changes
                if (onlineStatusChangedComputerGuids != null && onlineStatusChangedComputerGuids.Count > 0)
                {
                    // Only jobs on the listed computers are recolored: for each computer found,
                    // every job of each of its printers gets the new text color, and guids with no
                    // computer are skipped.
                    foreach (var computerGuid in onlineStatusChangedComputerGuids)
                    {
                        var computer = _dataManager.FindComputer(computerGuid);
                        if (computer != null)
                        {
                            // A computer whose Status is the string ServiceRunning gets normal
                            // window text; any other status grays out its jobs.
                            var color = (computer.Status == "ServiceRunning") ? System.Drawing.SystemColors.WindowText : System.Drawing.SystemColors.GrayText;

                            var printers = _dataManager.GetPrinters(computerGuid);

                            foreach (var printerRow in printers)
                            {
                                var jobRows = _dataManager.FindJobs(printerRow.PrinterGuid);
                                foreach (var jobRow in jobRows)
                                {
                                    reportHelper.UpdateForeGroundTextColor(jobRow.JobGuid, color);
                                }
                            }
                        }
                    }
                }

                // A single redraw covers the additions, deletions and color changes from this
                // call.
                reportHelper.RedrawChanges();
            }
            catch(Exception e)
            {
                // Any exception from the steps above lands here. The redraw is then skipped, the
                // message is traced only when error tracing is on, and the exception never reaches
                // the caller.
                if (TraceControl.TraceLevelSwitch.TraceError)
                    Trace.TraceError("JobsPane.UpdateView   Exception message {0}\n", e.Message);
            }
}

        private void DeleteRows(NetworkDataSet updateSet)
        {
            foreach (NetworkDataSet.JobsRow row in updateSet.Jobs.Rows)
            {
                // The status is taken from the update set first and falls back to the data
                // manager. A job row that arrives without its status is therefore still dropped if
                // its stored status is finalized.
                var statusRow = updateSet.JobStatus.FindByJobGuid(row.JobGuid)
                                ?? _dataManager.FindJobStatus(row.JobGuid);

                if (statusRow != null && statusRow.Finalized)
                    reportHelper.DeleteRecord(row.JobGuid);
            }

            // A finalized status row removes its job even when the update set holds no job row for
            // it.
            foreach (NetworkDataSet.JobStatusRow status in updateSet.JobStatus.Rows)
            {
                if (status.Finalized)
                    reportHelper.DeleteRecord(status.JobGuid);
            }
        }

        private void UpdateRows(NetworkDataSet updateSet)
        {
            #region create a new record or update existing record for each job with new status information

            // Collects the ids created in the first pass, so the second pass does not create them
            // again.
            var processedJobs = new List<string>();

            foreach (NetworkDataSet.JobsRow jobsRow in updateSet.Jobs.Rows)
            {
                string id = jobsRow.JobGuid;
                ReportRecord record = reportHelper.FindRecord(id);

                if (record != null)
                {
                    // An existing record only gets its job-level cells (schedule, priority,
                    // printer) from a job row.
                    UpdateRecord(record, jobsRow);
                }
                else
                {
                    // A new record needs both a job row and a status row; the status comes from
                    // the update set or, failing that, the data manager. With neither, the job is
                    // not added in this pass.
                    NetworkDataSet.JobStatusRow statusRow = updateSet.JobStatus.FindByJobGuid(id) 
                                                            ?? _dataManager.FindJobStatus(id);

                    if (statusRow != null)
                    {
                        AddRecord(jobsRow, statusRow);
                        processedJobs.Add(id);
                    }
                }
            }

            #endregion

            #region create a new record or update the existing record for each job missing complete information (missing a jobsrow or statusrow)

            // Second pass: each status row refreshes an existing record, including ones just
            // created above, or creates a record from the job row found in the update set or the
            // data manager.
            foreach (NetworkDataSet.JobStatusRow row in updateSet.JobStatus.Rows)
            {
                string id = row.JobGuid;
                ReportRecord record = reportHelper.FindRecord(id);
                if (record != null)
                {
                    UpdateRecord(record, row);
                }
                else if (!processedJobs.Contains(id))
                {
                    // Rows.Find looks up by the Jobs table's primary key, and the as-cast yields
                    // null when nothing matches, which falls back to the data manager.
                    var jobRow = updateSet.Jobs.Rows.Find(id) as NetworkDataSet.JobsRow
                                 ?? _dataManager.FindJob(id);
                    if (jobRow != null)
                        AddRecord(jobRow, row);
                }
            }

            #endregion
        }

        private void AddRecord(NetworkDataSet.JobsRow jobRow, NetworkDataSet.JobStatusRow statusRow)
        {
            // The record is created with its visibility already set from the ViewFilter, and its
            // items follow in ColumnIndex order.
            ReportRecord record = reportHelper.AddRecord(jobRow.JobGuid, IsRowVisible(jobRow.JobGuid));

			ReportRecordItem item = record.AddItem(jobRow.DocumentName);
			item.Icon = 3;

			item = record.AddItem(statusRow.Status);
			item.Tooltip = Formatting.GetJobStatusToolTip(statusRow);

			item = record.AddItem(Formatting.PagesPrinted(statusRow.PagesTotal, statusRow.PagesPrinted));
			// Pages sort by total squared plus printed. With 10 total and 3 printed the key is 100
			// + 3 = 103, and with 11 total and 0 printed it is 121. As long as printed pages do
			// not exceed the total, the total decides and printed pages break ties.
			item.SortPriority = (int)((statusRow.PagesTotal * statusRow.PagesTotal) + statusRow.PagesPrinted);
			
			item = record.AddItem(Formatting.FileSize(statusRow.Size));
			// Size sorts by its numeric value rather than by the formatted text.
			item.SortPriority = (int)statusRow.Size;

			// Owner takes UserName and Client takes MachineName, filling ColumnIndex 4 and 5.
			record.AddItem(jobRow.UserName);
			record.AddItem(jobRow.MachineName);
			record.AddItem(jobRow.SubmittedTime);
			record.AddItem(statusRow.Errors.ToString());
			record.AddItem(statusRow.Warnings.ToString());
			record.AddItem(Formatting.Schedule(jobRow.ScheduleStartTime, jobRow.ScheduleUntilTime));
			record.AddItem(jobRow.SchedulePriority.ToString());
			record.AddItem(jobRow.ComputerName);
			record.AddItem(jobRow.PrinterName);
		}

        /// <summary>
        /// Only schedule, priority and printer are compared here; name, owner, client, submitted
        /// time and computer keep the values set by AddRecord.
        /// </summary>
        private void UpdateRecord(ReportRecord record, NetworkDataSet.JobsRow jobRow)
        {
            bool visible = IsRowVisible(jobRow.JobGuid);
			reportHelper.RecordVisible(record, visible);

			string scheduling = Formatting.Schedule(jobRow.ScheduleStartTime, jobRow.ScheduleUntilTime);
			// Each cell is compared as text and written only when it differs, so RecordChanged is
			// called only for records that actually changed.
			if (record[ColumnIndex.Schedule].Value.ToString() != scheduling)
			{
				record[ColumnIndex.Schedule].Value = scheduling;
				reportHelper.RecordChanged(record);
			}

			var priority = jobRow.SchedulePriority.ToString();
			if (record[ColumnIndex.Priority].Value.ToString() != priority)
			{
				record[ColumnIndex.Priority].Value = priority;
				reportHelper.RecordChanged(record);
			}

			var printer = jobRow.PrinterName;
			if(record[ColumnIndex.Printer].Value.ToString() != printer)
			{
				record[ColumnIndex.Printer].Value = printer;
				reportHelper.RecordChanged(record);
			}
        }

        private void UpdateRecord(ReportRecord record, NetworkDataSet.JobStatusRow statusRow)
        {
            bool visible = IsRowVisible(statusRow.JobGuid);
			reportHelper.RecordVisible(record, visible);

			var status = statusRow.Status;
			if (record[ColumnIndex.Status].Value.ToString() != status)
			{
				record[ColumnIndex.Status].Value = status;
				// The tooltip is refreshed only when the status text changes, not on every update.
				record[ColumnIndex.Status].Tooltip = Formatting.GetJobStatusToolTip(statusRow);
				reportHelper.RecordChanged(record);
			}

			var pages = Formatting.PagesPrinted(statusRow.PagesTotal, statusRow.PagesPrinted);
			if (record[ColumnIndex.Pages].Value.ToString() != pages)
			{
				record[ColumnIndex.Pages].Value = pages;
				// Uses the same pages sort key as AddRecord, so refreshed and newly added rows
				// sort alike.
				record[ColumnIndex.Pages].SortPriority = (int) ((statusRow.PagesTotal*statusRow.PagesTotal) + statusRow.PagesPrinted);
				reportHelper.RecordChanged(record);
			}

			var size = Formatting.FileSize(statusRow.Size);
			if (record[ColumnIndex.Size].Value.ToString()!= size)
			{
				record[ColumnIndex.Size].Value = size;
				record[ColumnIndex.Size].SortPriority = (int) statusRow.Size;
				reportHelper.RecordChanged(record);
			}

			var errors = statusRow.Errors.ToString();
			if (record[ColumnIndex.Errors].Value.ToString() != errors)
			{
				record[ColumnIndex.Errors].Value = errors;
				record[ColumnIndex.Errors].SortPriority = statusRow.Errors;
				reportHelper.RecordChanged(record);
			}

			var warnings = statusRow.Warnings.ToString();
			if (record[ColumnIndex.Warnings].Value.ToString() != warnings)
			{
				record[ColumnIndex.Warnings].Value = warnings;
				record[ColumnIndex.Warnings].SortPriority = statusRow.Warnings;
				reportHelper.RecordChanged(record);
			}
		}

        /// <summary>
        /// Only jobs in the Normal filter state are shown; every other state hides the record.
        /// </summary>
        private bool IsRowVisible(string jobGuid)
        {
            var state = ViewFilter.Instance.GetJobFilterState(jobGuid);
            return (state == ViewFilter.FilterState.Normal);
        }

        /// <summary>
        /// Runs each time the menu opens, so item availability reflects the current selection and
        /// whether the menu was opened on a row, a group row or the empty pane.
        /// </summary>
        private void updateContextMenu()
        {
            var rows = CurrentSelection;
            bool isPaneContextMenu = reportHelper.IsPaneContextMenu();
			bool isGroupRow = reportHelper.IsGroupContextMenu();

            // Job actions are hidden when the menu was opened on the pane itself; otherwise they
            // follow the Actions checks for the selected jobs.
            jobMenu_Pause.Available = !isPaneContextMenu && Actions.PauseJobAllowed(rows);
            jobMenu_Resume.Available = !isPaneContextMenu && Actions.ResumeJobAllowed(rows);
            jobMenu_Restart.Available = !isPaneContextMenu && Actions.RestartJobAllowed(rows);
            jobMenu_Cancel.Available = !isPaneContextMenu && Actions.CancelJobAllowed(rows);
            jobMenu_Properties.Available = !isPaneContextMenu && Actions.OpenPropertiesAllowed(rows);
            jobMenu_Move.Available = !isPaneContextMenu && Actions.MoveJobAllowed(rows);

            reportHelper.UpdateViewMenu(jobMenu_View);
            // Fields shows only on the pane menu, while Group By shows on the pane menu or on a
            // group row.
            jobMenu_Fields.Available                    = isPaneContextMenu;
            jobMenu_GroupBy.Available                   = (isPaneContextMenu || isGroupRow);
            jobMenu_ExpandAllGroups.Available           = reportHelper.ExpandAllGroupsAllowed();
            jobMenu_CollapseAllGroups.Available         = reportHelper.CollapseAllGroupsAllowed();

            // The current group order is mapped back to a preset. No groups means None, and one
            // group on Printer, Owner or Client picks that preset. Computer then Printer is
            // ComputerPrinter. Anything else, such as Printer then Computer or three groups, stays
            // Other and leaves every preset unchecked.
            GroupBy groupBy = GroupBy.Other;
            if (jobReport.GroupsOrder.Count == 0)
            {
                groupBy = GroupBy.None;
            }
            else if (jobReport.GroupsOrder.Count == 1)
            {
                int index = jobReport.GroupsOrder[0].ItemIndex;
                if (index == ColumnIndex.Printer)
                    groupBy = GroupBy.Printer;
                else if (index == ColumnIndex.Owner)
                    groupBy = GroupBy.Owner;
                else if (index == ColumnIndex.Client)
                    groupBy = GroupBy.Client;
            }
            else if (jobReport.GroupsOrder.Count == 2)
            {
                int index1 = jobReport.GroupsOrder[0].ItemIndex;
                int index2 = jobReport.GroupsOrder[1].ItemIndex;
                if (index1 == ColumnIndex.Computer && index2 == ColumnIndex.Printer)
                    groupBy = GroupBy.ComputerPrinter;
            }

            jobMenu_GroupBy_None.Checked                = (groupBy == GroupBy.None);
            jobMenu_GroupBy_ComputerAndPrinter.Checked  = (groupBy == GroupBy.ComputerPrinter);
            jobMenu_GroupBy_Printer.Checked             = (groupBy == GroupBy.Printer);
            jobMenu_GroupBy_Owner.Checked               = (groupBy == GroupBy.Owner);
            jobMenu_GroupBy_Client.Checked              = (groupBy == GroupBy.Client);
            // User defined tracks whether the group box is shown, independent of the presets.
            jobMenu_GroupBy_UserDefined.Checked         = jobReport.ShowGroupBox;

            // Hides submenus and separators left without visible items after the changes above.
            jobMenu.UpdateSubMenuVisibility();
            jobMenu.UpdateSeparatorVisibility();
        }

        #region Control Events

        private void jobMenu_Opening(object sender, CancelEventArgs e)
        {
            updateContextMenu();
        }

        private void jobMenu_Resume_Click(object sender, EventArgs e)
        {
            Actions.ResumeJob(CurrentSelection);
        }

        private void jobMenu_Pause_Click(object sender, EventArgs e)
        {
            Actions.PauseJob(CurrentSelection);
        }

        private void jobMenu_Restart_Click(object sender, EventArgs e)
        {
            Actions.RestartJob(CurrentSelection);
        }

        private void jobMenu_Cancel_Click(object sender, EventArgs e)
        {
            Actions.CancelJob(CurrentSelection);
        }

        private void jobMenu_Properties_Click(object sender, EventArgs e)
        {
            Actions.OpenProperties(CurrentSelection);
        }

        private void jobMenu_GroupBy_None_Click(object sender, EventArgs e)
        {
			// Grouping with no columns removes all grouping.
			reportHelper.GroupBy();
        }

        private void jobMenu_GroupBy_ComputerAndPrinter_Click(object sender, EventArgs e)
        {
			reportHelper.GroupBy(ColumnIndex.Computer, ColumnIndex.Printer);
        }

        private void jobMenu_GroupBy_Printer_Click(object sender, EventArgs e)
        {
			reportHelper.GroupBy(ColumnIndex.Printer);
        }

        /// <summary>
        /// The Owner menu item is wired to this handler, which groups by the Owner column.
        /// </summary>
        private void jobMenu_GroupBy_User_Click(object sender, EventArgs e)
        {
			reportHelper.GroupBy(ColumnIndex.Owner);
        }

        private void jobMenu_GroupBy_Client_Click(object sender, EventArgs e)
        {
			reportHelper.GroupBy(ColumnIndex.Client);
        }

        private void jobMenu_GroupBy_UserDefined_Click(object sender, EventArgs e)
        {
			// Toggles the group box using the Checked state set when the menu opened, so it relies
			// on updateContextMenu having run.
			jobReport.ShowGroupBox = !jobMenu_GroupBy_UserDefined.Checked;
        }

        private void jobMenu_ExpandAllGroups_Click(object sender, EventArgs e)
        {
            reportHelper.ExpandAllGroups();
        }

        private void jobMenu_CollapseAllGroups_Click(object sender, EventArgs e)
        {
            reportHelper.CollapseAllGroups();
        }

        private void jobReport_SelectionChanged(object sender, EventArgs e)
        {
            List<string> rows = CurrentSelection;
            // The information pane follows only a single selection; zero or several rows clear it.
            // The job menu shows whenever at least one row is selected.
            if (rows.Count == 1)
                MainForm.Information.SelectedJob = rows[0];
            else
                MainForm.Information.SelectedJob = null;

            MainForm.Instance.JobMenuVisible(rows.Count > 0);
        }

        private void jobReport_RowDblClick(object sender, _DReportControlEvents_RowDblClickEvent e)
        {
            // Double-clicking a group header does nothing; on a job row it opens properties for
            // the whole current selection.
            if (!e.row.GroupRow)
            {
                Actions.OpenProperties(CurrentSelection);
            }
        }

        private void jobReport_KeyDownEvent(object sender, _DReportControlEvents_KeyDownEvent e)
        {
            // Each key press records whether Enter or Delete is the latest key pressed in the
            // report; any other key clears both flags.
            _enterKeyDown = e.keyCode == (int)Keys.Return;
            _deleteKeyDown = e.keyCode == (int)Keys.Delete;
        }

        private void jobReport_KeyUpEvent(object sender, _DReportControlEvents_KeyUpEvent e)
        {
            // An action runs only when the release matches a press seen by this control, so a key
            // pressed elsewhere and released here is ignored. Enter opens properties and returns
            // early; Delete cancels the selected jobs.
            if (CurrentSelection.Count > 0)
            {
                if (_enterKeyDown && e.keyCode == (int) Keys.Return)
                {
                    _enterKeyDown = false;
                    Actions.OpenProperties(CurrentSelection);
                    return;
                }
                if (_deleteKeyDown && e.keyCode == (int)Keys.Delete)
                {
                    _deleteKeyDown = false;
                    Actions.CancelJob(CurrentSelection);
                }
            }
        }

        private void jobReport_Leave(Object sender, EventArgs e)
        {
            // Leaving the report forgets any pending press, so it cannot fire after focus comes
            // back.
            _enterKeyDown = false;
            _deleteKeyDown = false;
        }

        private void jobMenu_Move_Click(object sender, EventArgs e)
        {
            // Moving jobs needs the move-jobs permission; without it the click does nothing.
            if (MainForm.HasPermission(Seagull.Security.SecurityPermission.CanUseMoveJobs))
            {
                Actions.MoveJobs(CurrentSelection);
            }
        }
        #endregion

        private void jobReport_BeginDrag(object sender, _DReportControlEvents_BeginDragEvent e)
        {
            // The selected job guids and this pane as the source are published through DragTracker
            // for the code that handles the drop.
            DragTracker.Object = CurrentSelection;
            DragTracker.Source = DragTracker.SourceType.ActiveJobsPane;
        }

        /// <summary>
        /// A list of jobGuids for the jobs currently selected
        /// </summary>
        public List<string> CurrentSelection
        {
            // Job guids of the selected rows as kept by the helper; every action and menu check in
            // this pane works on this list.
            get { return reportHelper.Selection; }
        }

        /// <summary>
        /// Returns the count of rows held by the report.
        /// </summary>
        public int RowCount
        {
            get { return reportHelper.ItemCount; }
        }
    }
}
