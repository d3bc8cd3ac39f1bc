/*
 * A Windows Forms pane that lists computers in a report grid, one record per computer, with each
 * record's tag holding the computer GUID. UpdateView merges a NetworkDataSet into the grid.
 * Computer rows add new records or refresh existing ones, and status rows only refresh the
 * last-responded cell of records that already exist. Selection changes pass a single selected GUID
 * to MainForm.Information, or null when the selection is empty or has several rows. The context
 * menu is rebuilt on each Opening, and the column layout is saved and loaded as XML under
 * ViewSectionName.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using XtremeReportControl;

using Maestro.Application.Controls;
using Maestro.Application.Properties;

namespace Maestro.Application.Computers
{
	public class ComputersPane : UserControl
	{
		/// <summary>
		/// Used both as the XML section name for saved view properties and as this control's Name
		/// in InitializeComponent.
		/// </summary>
		public const string ViewSectionName = "ComputersPane";

		/// <summary>
		/// Read fresh from the helper on every access, so callers that read it several times see
		/// the selection as it stands at each read.
		/// </summary>
		public List<string> CurrentSelection
		{
			get { return reportHelper.Selection; }
		}

        public int RowCount
        {
            get { return reportHelper.ItemCount; }
        }

		/// <summary>
		/// Wraps computerReport, so it can only be built after InitializeComponent has created that
		/// control.
		/// </summary>
		private readonly ReportControlHelper<string> reportHelper;

		private DataManager _dataManager = DataManager.Instance;

		/// <summary>
		/// Column objects are kept so InitializeView can set visibility, removability, grouping and
		/// the initial sort after adding them.
		/// </summary>
		private ReportColumn columnName;
		private ReportColumn columnOperatingSystem;
		private ReportColumn columnComment;
		private ReportColumn columnIPAddress;
		private ReportColumn columnDomain;
		private ReportColumn columnWorkgroup;
		private ReportColumn columnDNSName;
        private ReportColumn columnDNSDomain;
        private ReportColumn columnProcessor;
        private ReportColumn columnProcessorCores;
		private ReportColumn columnStatus;
        private ReportColumn columnServiceVersion;
        private ReportColumn columnLastResponded;

		/// <summary>
		/// Order matters: the designer code creates computerReport, the helper then wraps it, and
		/// only then can InitializeView add columns through both.
		/// </summary>
		public ComputersPane()
		{
			InitializeComponent();

			reportHelper = new ReportControlHelper<string>(this.computerReport);
			InitializeView();
		}

		public void InitializeView()
		{
			// Each column id is a ColumnIndex constant, and AddRecord adds items in the same
			// order, so the record[ColumnIndex.X] lookups in UpdateRecord find the matching cell;
			// the name column starts wider (50) than the rest (30).
			columnName = computerReport.Columns.Add((int)ColumnIndex.Name, Resources._Name, 50, true);
			columnOperatingSystem = computerReport.Columns.Add((int)ColumnIndex.OperatingSystem, Resources._OperatingSystem, 30, true);
			columnComment = computerReport.Columns.Add((int)ColumnIndex.Comment, Resources._Comment, 30, true);
			columnIPAddress = computerReport.Columns.Add((int)ColumnIndex.IPAddress, Resources.networkIPAddress, 30, true);
			columnDomain = computerReport.Columns.Add((int)ColumnIndex.Domain, Resources.networkDomain, 30, true);
			columnWorkgroup = computerReport.Columns.Add((int)ColumnIndex.Workgroup, Resources.networkWorkgroup, 30, true);
			columnDNSName = computerReport.Columns.Add((int)ColumnIndex.DNSName, Resources.networkDNSName, 30, true);
            columnDNSDomain = computerReport.Columns.Add((int)ColumnIndex.DNSDomain, Resources.networkDNSDomain, 30, true);
            columnProcessor = computerReport.Columns.Add((int)ColumnIndex.Processor, Resources._Processor, 30, true);
            columnProcessorCores = computerReport.Columns.Add((int)ColumnIndex.ProcessorCores, Resources.processorCores, 30, true);
			columnStatus = computerReport.Columns.Add((int)ColumnIndex.Status, Resources._Status, 30, true);
            columnServiceVersion = computerReport.Columns.Add((int)ColumnIndex.ServiceVersion, Resources._ServiceVersion, 30, true);
            columnLastResponded = computerReport.Columns.Add((int)ColumnIndex.LastResponded, Resources.lastResponded, 30, true);

			// initially set visible columns
			columnName.Visible = true;
			columnOperatingSystem.Visible = true;
			columnComment.Visible = true;
			columnIPAddress.Visible = true;
			columnDomain.Visible = false;
			columnWorkgroup.Visible = false;
			columnDNSName.Visible = false;
            columnDNSDomain.Visible = false;
            columnProcessor.Visible = false;
            columnProcessorCores.Visible = false;
			columnStatus.Visible = true;
            columnServiceVersion.Visible = false;
            columnLastResponded.Visible = false;

			// The name column cannot be removed, and neither name nor last-responded can be
			// grouped on, since both hold a value per computer rather than a shared category.
			columnName.AllowRemove = false;

			columnName.Groupable = false;
			columnLastResponded.Groupable = false;

			// Name is both the initial sort column and the helper's secondary sort.
			computerReport.SortOrder.Add(columnName);
			reportHelper.SecondarySortOrder = (int)ColumnIndex.Name;

			// Grouping is chosen from the logged-on user's domain: a non-empty name such as "CORP"
			// groups by the Domain column, and an empty name falls back to Workgroup.
			string domain = SystemInformation.UserDomainName;
			if (domain.Length > 0)
				reportHelper.GroupBy((int)ColumnIndex.Domain);
			else
				reportHelper.GroupBy((int)ColumnIndex.Workgroup);

			reportHelper.AttachContextMenu(computerMenu);
			reportHelper.InitializeViewMenu(computerMenu_View);
			reportHelper.InitializeFieldsMenu(computerMenu_Fields, Resources._ComputerFields);

			// initialize images
			reportHelper.AddIcon((int)ComputerIcon.Server);
			// Menu item images come from the shared image manager by index.
			computerMenu_RemoveComputer.Image		= Maestro.Application.Drawing.ImageManager.GetMenuImage(MenuImageIndex.Delete);
			computerMenu_OpenPrintersFolder.Image	= Maestro.Application.Drawing.ImageManager.GetMenuImage(MenuImageIndex.WindowsExplorer);
			computerMenu_ManageComputer.Image		= Maestro.Application.Drawing.ImageManager.GetMenuImage(MenuImageIndex.Manage);
			computerMenu_RemoteDesktop.Image		= Maestro.Application.Drawing.ImageManager.GetMenuImage(MenuImageIndex.RemoteDesktop);
		}

		/// <summary>
		/// Builds a property exchange in load mode (CreateAsXML with true) and applies it to the
		/// helper only when stored settings for viewName were found, so an unknown view leaves the
		/// current layout untouched.
		/// </summary>
		public void LoadView(string viewName)
		{
            ReportControlGlobalSettingsClass systemSettings = new ReportControlGlobalSettingsClass();
            PropExchange propExchange = systemSettings.CreatePropExchange();
            propExchange.CreateAsXML(true, ViewSectionName);
            if (ViewSettings.LoadViewProperties(viewName, ViewSectionName, propExchange))
            {
                reportHelper.DoPropExchange(propExchange);
            }
		}

		/// <summary>
		/// The reverse of LoadView: the exchange is created in store mode (false), the helper
		/// writes its layout into it, and the result is then saved under viewName.
		/// </summary>
		public void SaveView(string viewName)
		{
            ReportControlGlobalSettingsClass systemSettings = new ReportControlGlobalSettingsClass();
            PropExchange propExchange = systemSettings.CreatePropExchange();
            propExchange.CreateAsXML(false, ViewSectionName);
            reportHelper.DoPropExchange(propExchange);
			ViewSettings.SaveViewProperties(viewName, ViewSectionName, propExchange);
		}

		public void ShowPaneContextMenu(System.Drawing.Point screenLocation)
		{
			reportHelper.ShowContextMenu(screenLocation);
		}

		/// <summary>
		/// Only acts when exactly one computer is selected and the information pane already shows
		/// it; with zero or several selected rows nothing changes.
		/// </summary>
		public void OnPaneActivated()
		{
			List<string> selectedComputers = CurrentSelection;
			if (selectedComputers.Count == 1)
			{
				if (MainForm.Information.SelectedComputer == selectedComputers[0])
				{
					// need to reselect the printer on the information pane in
					// order to restore the Server tab to the selected one
					MainForm.Information.SelectedComputer = selectedComputers[0];
				}
			}
		}

		/// <summary>
		/// Clears the grid selection and the information pane, so no computer stays selected once
		/// the pane is closed.
		/// </summary>
		public void OnPaneClosed()
		{
			computerReport.SelectedRows.DeleteAll();
			MainForm.Information.SelectedComputer = null;
		}

		/// <summary>
		/// Removes every record, redraws, and clears the information pane, so it no longer refers
		/// to a computer that is gone from the grid.
		/// </summary>
		public void ClearView()
		{
			reportHelper.ClearRecords();
			reportHelper.RedrawChanges();
			MainForm.Information.SelectedComputer = null;
		}

		/// <summary>
		/// Any exception from the merge is caught here and traced only when error tracing is on.
		/// When UpdateRows throws, RedrawChanges is not reached for that call.
		/// </summary>
		public void UpdateView(NetworkDataSet updateSet)
		{
			try
			{
                UpdateRows(updateSet);
				reportHelper.RedrawChanges();
			}
			catch (Exception e)
			{
				if (TraceControl.TraceLevelSwitch.TraceError)
					Trace.TraceError("ComputersPane.UpdateView   Exception message {0}\n", e.Message);
			}
		}

        /// <summary>
        /// Computer rows are processed before status rows, so a computer that first appears in this
        /// set already has a record when its status row arrives. Status rows whose GUID has no
        /// record are ignored.
        /// </summary>
        private void UpdateRows(NetworkDataSet updateSet)
        {
            foreach (NetworkDataSet.ComputersRow row in updateSet.Computers.Rows)
            {
                string computerGuid = row.ComputerGuid;
                ReportRecord record = reportHelper.FindRecord(computerGuid);
                if (record != null)
                    UpdateRecord(record, row);
                else
                    AddRecord(row);
            }

            foreach (NetworkDataSet.ComputerStatusRow row in updateSet.ComputerStatus.Rows)
            {
                string computerGuid = row.ComputerGuid;
                ReportRecord record = reportHelper.FindRecord(computerGuid);
                if (record != null)
                    UpdateRecord(record, row);
            }
        }

        /// <summary>
        /// Creates a record keyed by the GUID with one item per ColumnIndex, in index order. Null
        /// fields become "" rather than null items, because UpdateRecord calls Value.ToString() on
        /// every cell it compares.
        /// </summary>
        private void AddRecord(NetworkDataSet.ComputersRow row)
        {
            ReportRecord record = reportHelper.AddRecord(row.ComputerGuid);
            ReportRecordItem item = record.AddItem(row.ComputerName);
            item.Icon = (int)ComputerIcon.Server;
            record.AddItem(row.IsOsNameNull() ? "" : row.OsName);
            record.AddItem(row.IsCommentNull() ? "" : row.Comment);
            record.AddItem(row.IsIpAddressNull() ? "" : row.IpAddress);
            record.AddItem(row.IsDomainNull() ? "" : row.Domain);
            record.AddItem(row.IsWorkgroupNull() ? "" : row.Workgroup);
            record.AddItem(row.IsDnsNameNull() ? "" : row.DnsName);
            record.AddItem(row.IsDnsDomainNull() ? "" : row.DnsDomain);
            record.AddItem(row.IsProcessorNameNull() ? "" : row.ProcessorName);
            // The count is stored as text here but as an int by UpdateRecord; both compare equal
            // through ToString, e.g. "4" and 4.
            record.AddItem(row.IsProcessorCountNull() ? "" : row.ProcessorCount.ToString());
            record.AddItem(row.IsStatusNull() ? "" : Formatting.GetDisplayedPeerStatus(row.Status));
            record.AddItem(row.IsServiceVersionNull() ? "" : row.ServiceVersion);
            // Left empty until a ComputerStatus row supplies a response time.
            record.AddItem(""); // last responded
        }

		/// <summary>
		/// Compares each field by its string form and writes only values that differ, marking the
		/// record changed each time. A null field in the row keeps the cell's existing value rather
		/// than blanking it as AddRecord does. The name has no null check and is always compared.
		/// </summary>
		private void UpdateRecord(ReportRecord record, NetworkDataSet.ComputersRow computerRow)
		{
			string computerName = computerRow.ComputerName;
			if (record[ColumnIndex.Name].Value.ToString() != computerName)
			{
				record[ColumnIndex.Name].Value = computerName;
				reportHelper.RecordChanged(record);
			}

            if (!computerRow.IsOsNameNull())
            {
                string osName = computerRow.OsName;
                if (record[ColumnIndex.OperatingSystem].Value.ToString() != osName)
                {
                    record[ColumnIndex.OperatingSystem].Value = osName;
                    reportHelper.RecordChanged(record);
                }
            }

			if (!computerRow.IsCommentNull())
			{
				string comment = computerRow.Comment;
				if (record[ColumnIndex.Comment].Value.ToString() != comment)
				{
					record[ColumnIndex.Comment].Value = comment;
					reportHelper.RecordChanged(record);
				}
			}

			if (!computerRow.IsIpAddressNull())
			{
				string ipAddress = computerRow.IpAddress;
				if (record[ColumnIndex.IPAddress].Value.ToString() != ipAddress)
				{
					record[ColumnIndex.IPAddress].Value = ipAddress;
					reportHelper.RecordChanged(record);
				}
			}

			if (!computerRow.IsDomainNull())
			{
				string domain = computerRow.Domain;
				if (record[ColumnIndex.Domain].Value.ToString() != domain)
				{
					record[ColumnIndex.Domain].Value = domain;
					reportHelper.RecordChanged(record);
				}
			}

			if (!computerRow.IsWorkgroupNull())
			{
				string workgroup = computerRow.Workgroup;
				if (record[ColumnIndex.Workgroup].Value.ToString() != workgroup)
				{
					record[ColumnIndex.Workgroup].Value = workgroup;
					reportHelper.RecordChanged(record);
				}
			}

			if (!computerRow.IsDnsNameNull())
			{
				string dnsName = computerRow.DnsName;
				if (record[ColumnIndex.DNSName].Value.ToString() != dnsName)
				{
					record[ColumnIndex.DNSName].Value = dnsName;
					reportHelper.RecordChanged(record);
				}
			}

            if (!computerRow.IsDnsDomainNull())
            {
                string dnsDomain = computerRow.DnsDomain;
                if (record[ColumnIndex.DNSDomain].Value.ToString() != dnsDomain)
                {
                    record[ColumnIndex.DNSDomain].Value = dnsDomain;
                    reportHelper.RecordChanged(record);
                }
            }

            if (!computerRow.IsProcessorNameNull())
            {
                string processorName = computerRow.ProcessorName;
                if (record[ColumnIndex.Processor].Value.ToString() != processorName)
                {
                    record[ColumnIndex.Processor].Value = processorName;
                    reportHelper.RecordChanged(record);
                }
            }

            // Compared as text because the cell may hold either the string from AddRecord or the
            // int written below.
            if (!computerRow.IsProcessorCountNull())
            {
                int processorCount = computerRow.ProcessorCount;
                if (record[ColumnIndex.ProcessorCores].Value.ToString() != processorCount.ToString())
                {
                    record[ColumnIndex.ProcessorCores].Value = processorCount;
                    reportHelper.RecordChanged(record);
                }
            }

			// The raw status is mapped to its display text before comparing, so the comparison
			// matches what AddRecord stored.
			if (!computerRow.IsStatusNull())
			{
				string status = Formatting.GetDisplayedPeerStatus(computerRow.Status);
				if (record[ColumnIndex.Status].Value.ToString() != status)
				{
					record[ColumnIndex.Status].Value = status;
					reportHelper.RecordChanged(record);
				}
			}

            if (!computerRow.IsServiceVersionNull())
            {
                string serviceVersion = computerRow.ServiceVersion;
                if (record[ColumnIndex.ServiceVersion].Value.ToString() != serviceVersion)
                {
                    record[ColumnIndex.ServiceVersion].Value = serviceVersion;
                    reportHelper.RecordChanged(record);
                }
            }
		}

        /// <summary>
        /// Converts the UTC response time to local time and formats it with the current culture's
        /// short date and time. Two response times that render to the same text leave the record
        /// unchanged.
        /// </summary>
        private void UpdateRecord(ReportRecord record, NetworkDataSet.ComputerStatusRow computerStatusRow)
        {
            if (!computerStatusRow.IsLastResponseTimeUTCNull())
            {
                DateTime lastResponse = computerStatusRow.LastResponseTimeUTC.ToLocalTime();
                string lastRespondedString = string.Format("{0} {1}", lastResponse.ToShortDateString(), lastResponse.ToShortTimeString());
                if (record[ColumnIndex.LastResponded].Value.ToString() != lastRespondedString)
                {
                    record[ColumnIndex.LastResponded].Value = lastRespondedString;
                    reportHelper.RecordChanged(record);
                }
            }
        }

		/// <summary>
		/// Serve both as column ids and as positions of items inside a record, so the column order
		/// in InitializeView and the item order in AddRecord must match these values.
		/// </summary>
		private static class ColumnIndex
		{
			public const int Name = 0;
			public const int OperatingSystem = 1;
			public const int Comment = 2;
			public const int IPAddress = 3;
			public const int Domain = 4;
			public const int Workgroup = 5;
			public const int DNSName = 6;
            public const int DNSDomain = 7;
            public const int Processor = 8;
            public const int ProcessorCores = 9;
			public const int Status = 10;
            public const int ServiceVersion = 11;
            public const int LastResponded = 12;
		}

		/// <summary>
		/// Describes the current grouping for menu check marks; Other covers grouping by several
		/// columns or by a column without a menu item, in which case no preset is checked.
		/// </summary>
		private enum GroupBy
		{
			None,
			OperatingSystem,
			Domain,
			Workgroup,
			DNSDomain,
			Other,
		}

        /// <summary>
        /// The action items depend on the Actions rules for the selected GUIDs and are hidden when
        /// the menu belongs to the pane itself.
        /// </summary>
        private void computerMenu_Opening(object sender, CancelEventArgs e)
        {
            // Is the user invoking the context menu from the computer pane,
            // or by right clicking on a group by box?
            List<string> computers = CurrentSelection;
            bool isPaneContextMenu = reportHelper.IsPaneContextMenu();
            bool isGroupContextMenu = reportHelper.IsGroupContextMenu();

            // Enable the appropriate items for the current selection
            computerMenu_AddComputers.Available = (!isPaneContextMenu && Actions.AddComputersAllowed(computers));
            computerMenu_RemoveComputer.Available = (!isPaneContextMenu && Actions.RemoveComputerAllowed(computers));
            computerMenu_PrintServerProperties.Available = (!isPaneContextMenu && Actions.ServerPropertiesAllowed(computers));
            computerMenu_OpenPrintersFolder.Available = (!isPaneContextMenu && Actions.OpenPrintersFolderAllowed(computers));
            computerMenu_ManageComputer.Available = (!isPaneContextMenu && Actions.ManageComputerAllowed(computers));
            computerMenu_RemoteDesktop.Available = (!isPaneContextMenu && Actions.RemoteDesktopAllowed(computers));

            // Fields appears only on the pane menu, and Group By on the pane or group-header menu;
            // expand and collapse follow the helper's own checks.
            reportHelper.UpdateViewMenu(computerMenu_View);
			computerMenu_Fields.Available = isPaneContextMenu;
            computerMenu_GroupBy.Available = isPaneContextMenu || isGroupContextMenu;
			computerMenu_ExpandAllGroups.Available = reportHelper.ExpandAllGroupsAllowed();
			computerMenu_CollapseAllGroups.Available = reportHelper.CollapseAllGroupsAllowed();

			// Update menu item checked states
			GroupBy groupBy = GroupBy.Other;
			// For example, GroupsOrder holding only the Domain column checks Domain, an empty
			// order checks None, and two grouped columns leave every preset unchecked.
			if (computerReport.GroupsOrder.Count == 0)
				groupBy = GroupBy.None;
			else if (computerReport.GroupsOrder.Count == 1)
			{
				int columnIndex = computerReport.GroupsOrder[0].ItemIndex;
				if (columnIndex == (int)ColumnIndex.OperatingSystem)
					groupBy = GroupBy.OperatingSystem;
				else if (columnIndex == (int)ColumnIndex.Domain)
					groupBy = GroupBy.Domain;
				else if (columnIndex == (int)ColumnIndex.Workgroup)
					groupBy = GroupBy.Workgroup;
				else if (columnIndex == (int)ColumnIndex.DNSDomain)
					groupBy = GroupBy.DNSDomain;
			}
			computerMenu_GroupBy_None.Checked = (groupBy == GroupBy.None);
			computerMenu_GroupBy_OperatingSystem.Checked = (groupBy == GroupBy.OperatingSystem);
			computerMenu_GroupBy_Domain.Checked = (groupBy == GroupBy.Domain);
			computerMenu_GroupBy_Workgroup.Checked = (groupBy == GroupBy.Workgroup);
			computerMenu_GroupBy_DNSDomain.Checked = (groupBy == GroupBy.DNSDomain);
			// Reflects the group box visibility on its own, independent of which preset is
			// checked.
			computerMenu_GroupBy_UserDefined.Checked = computerReport.ShowGroupBox;
			
			// Update submenu visibility for available items
			MenuUtility.UpdateSubMenuVisibility(computerMenu);
			MenuUtility.UpdateSeparatorVisibility(computerMenu);
        }

		/// <summary>
		/// Only a single selection is passed to the information pane; selecting several computers
		/// or none clears it.
		/// </summary>
		private void networkReport_SelectionChanged(object sender, EventArgs e)
		{
			List<string> selectedComputers = CurrentSelection;

            if (selectedComputers.Count == 1)
			{
                MainForm.Information.SelectedComputer = selectedComputers[0];
            }
			else
				MainForm.Information.SelectedComputer = null;
		}

        private void computerMenu_AddComputers_Click(object sender, EventArgs e)
        {
            // The action runs only when the user holds the manage-computers permission; otherwise
            // the click does nothing.
            if (MainForm.HasPermission(Seagull.Security.SecurityPermission.ManageComputers))
                Actions.AddComputers();
        }

        private void computerMenu_RemoveComputer_Click(object sender, EventArgs e)
        {
            if (MainForm.HasPermission(Seagull.Security.SecurityPermission.ManageComputers))
            {
                // Printers are removed only when the confirmation returns Yes. The printers of the
                // selected computers are removed first, then the computers, and CurrentSelection
                // is reread for each call.
                DialogResult dialogResult = Actions.RemoveComputer(CurrentSelection);
                if (dialogResult == DialogResult.Yes)
                {
                    MainForm.Instance.PrintersPane.RemovePrintersbyComputer(CurrentSelection);
                    MainForm.Instance.RemoveComputers(CurrentSelection);
                }
            }
        }

        /// <summary>
        /// Removes every record whose tag matches any given GUID; a GUID with no record is skipped.
        /// </summary>
        public void RemoveComputers(List<string> computerGuids)
        {
            foreach (string computerGuid in computerGuids)
            {
                // Walks backwards so that RemoveAt does not shift records that have not been
                // checked yet.
                for (int i = computerReport.Records.Count - 1; i >= 0; i--)
                {
                    string currentComputerId = computerReport.Records[i].Tag as string;
                    if (currentComputerId == computerGuid)
                        computerReport.Records.RemoveAt(i);
                }
            }

            // The grid is repopulated once after all removals, and the information pane is cleared
            // in case it showed a removed computer.
            computerReport.Populate();
            MainForm.Information.SelectedComputer = null;
        }

        #region Computer Menu
        private void computerMenu_ServerProperties_Click(object sender, EventArgs e)
        {
            Actions.ServerProperties(CurrentSelection);
        }

        private void computerMenu_OpenPrintersFolder_Click(object sender, EventArgs e)
        {
            Actions.OpenPrintersFolder(CurrentSelection);
        }

        private void computerMenu_ManageComputer_Click(object sender, EventArgs e)
        {
            Actions.ManageComputer(CurrentSelection);
        }

        private void computerMenu_RemoteDesktop_Click(object sender, EventArgs e)
        {
            Actions.RemoteDesktop(CurrentSelection);
        }
        #endregion

        #region Group By Menu
        private void computerMenu_GroupBy_None_Click(object sender, EventArgs e)
        {
            // An empty column list removes all grouping.
            reportHelper.GroupBy(new int[0]);
        }

        private void computerMenu_GroupBy_OperatingSystem_Click(object sender, EventArgs e)
        {
            reportHelper.GroupBy((int)ColumnIndex.OperatingSystem);
        }

        private void computerMenu_GroupBy_Domain_Click(object sender, EventArgs e)
        {
            reportHelper.GroupBy((int)ColumnIndex.Domain);
        }

        private void computerMenu_GroupBy_Workgroup_Click(object sender, EventArgs e)
        {
            reportHelper.GroupBy((int)ColumnIndex.Workgroup);
        }

        private void computerMenu_GroupBy_DNSDomain_Click(object sender, EventArgs e)
        {
            reportHelper.GroupBy((int)ColumnIndex.DNSDomain);
        }

        private void computerMenu_GroupBy_UserDefined_Click(object sender, EventArgs e)
        {
            // Toggles from the Checked state that computerMenu_Opening set from ShowGroupBox, so
            // each click flips the group box.
            computerReport.ShowGroupBox = !computerMenu_GroupBy_UserDefined.Checked;
        }
        #endregion

        #region Group Tree Menu
        private void computerMenu_CollapseAllGroups_Click(object sender, EventArgs e)
        {
            reportHelper.CollapseAllGroups();
        }

        private void computerMenu_ExpandAllGroups_Click(object sender, EventArgs e)
        {
            reportHelper.ExpandAllGroups();
        }
        #endregion

        #region Methods
		#region Dispose
		/// <summary>
		/// Disposes the designer's component container, which owns the context menu, before the
		/// base control is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer-built layout: the report control gets computerMenu as its context menu, and its
		/// SelectionChanged event is wired to networkReport_SelectionChanged.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComputersPane));
			this.computerMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.computerMenu_AddComputers = new System.Windows.Forms.ToolStripMenuItem();
			this.computerMenu_RemoveComputer = new System.Windows.Forms.ToolStripMenuItem();
			this.computerMenu_Separator1 = new System.Windows.Forms.ToolStripSeparator();
			this.computerMenu_PrintServerProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.computerMenu_OpenPrintersFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.computerMenu_Separator2 = new System.Windows.Forms.ToolStripSeparator();
			this.computerMenu_ManageComputer = new System.Windows.Forms.ToolStripMenuItem();
			this.computerMenu_RemoteDesktop = new System.Windows.Forms.ToolStripMenuItem();
			this.computerMenu_Separator3 = new System.Windows.Forms.ToolStripSeparator();
			this.computerMenu_View = new System.Windows.Forms.ToolStripMenuItem();
			this.computerMenu_Fields = new System.Windows.Forms.ToolStripMenuItem();
			this.computerMenu_Separator4 = new System.Windows.Forms.ToolStripSeparator();
			this.computerMenu_GroupBy = new System.Windows.Forms.ToolStripMenuItem();
			this.computerMenu_GroupBy_None = new System.Windows.Forms.ToolStripMenuItem();
			this.computerMenu_GroupBy_OperatingSystem = new System.Windows.Forms.ToolStripMenuItem();
			this.computerMenu_GroupBy_Domain = new System.Windows.Forms.ToolStripMenuItem();
			this.computerMenu_GroupBy_Workgroup = new System.Windows.Forms.ToolStripMenuItem();
			this.computerMenu_GroupBy_DNSDomain = new System.Windows.Forms.ToolStripMenuItem();
			this.computerMenu_Separator5 = new System.Windows.Forms.ToolStripSeparator();
			this.computerMenu_GroupBy_UserDefined = new System.Windows.Forms.ToolStripMenuItem();
			this.computerMenu_ExpandAllGroups = new System.Windows.Forms.ToolStripMenuItem();
			this.computerMenu_CollapseAllGroups = new System.Windows.Forms.ToolStripMenuItem();
			this.computerReport = new AxXtremeReportControl.AxReportControl();
			this.computerMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.computerReport)).BeginInit();
			this.SuspendLayout();
			// 
			// computerMenu
			// 
			this.computerMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.computerMenu_AddComputers,
            this.computerMenu_RemoveComputer,
            this.computerMenu_Separator1,
            this.computerMenu_PrintServerProperties,
            this.computerMenu_OpenPrintersFolder,
            this.computerMenu_Separator2,
            this.computerMenu_ManageComputer,
            this.computerMenu_RemoteDesktop,
            this.computerMenu_Separator3,
            this.computerMenu_View,
            this.computerMenu_Fields,
            this.computerMenu_Separator4,
            this.computerMenu_GroupBy,
            this.computerMenu_ExpandAllGroups,
            this.computerMenu_CollapseAllGroups});
			this.computerMenu.Name = "contextMenuStrip1";
			resources.ApplyResources(this.computerMenu, "computerMenu");
			this.computerMenu.Opening += new System.ComponentModel.CancelEventHandler(this.computerMenu_Opening);
			// 
			// computerMenu_AddComputers
			// 
			this.computerMenu_AddComputers.Name = "computerMenu_AddComputers";
			resources.ApplyResources(this.computerMenu_AddComputers, "computerMenu_AddComputers");
			this.computerMenu_AddComputers.Click += new System.EventHandler(this.computerMenu_AddComputers_Click);
			// 
			// computerMenu_RemoveComputer
			// 
			this.computerMenu_RemoveComputer.Name = "computerMenu_RemoveComputer";
			resources.ApplyResources(this.computerMenu_RemoveComputer, "computerMenu_RemoveComputer");
			this.computerMenu_RemoveComputer.Click += new System.EventHandler(this.computerMenu_RemoveComputer_Click);
			// 
			// computerMenu_Separator1
			// 
			this.computerMenu_Separator1.Name = "computerMenu_Separator1";
			resources.ApplyResources(this.computerMenu_Separator1, "computerMenu_Separator1");
			// 
			// computerMenu_PrintServerProperties
			// 
			this.computerMenu_PrintServerProperties.Name = "computerMenu_PrintServerProperties";
			resources.ApplyResources(this.computerMenu_PrintServerProperties, "computerMenu_PrintServerProperties");
			this.computerMenu_PrintServerProperties.Click += new System.EventHandler(this.computerMenu_ServerProperties_Click);
			// 
			// computerMenu_OpenPrintersFolder
			// 
			this.computerMenu_OpenPrintersFolder.Name = "computerMenu_OpenPrintersFolder";
			resources.ApplyResources(this.computerMenu_OpenPrintersFolder, "computerMenu_OpenPrintersFolder");
			this.computerMenu_OpenPrintersFolder.Click += new System.EventHandler(this.computerMenu_OpenPrintersFolder_Click);
			// 
			// computerMenu_Separator2
			// 
			this.computerMenu_Separator2.Name = "computerMenu_Separator2";
			resources.ApplyResources(this.computerMenu_Separator2, "computerMenu_Separator2");
			// 
			// computerMenu_ManageComputer
			// 
			this.computerMenu_ManageComputer.Name = "computerMenu_ManageComputer";
			resources.ApplyResources(this.computerMenu_ManageComputer, "computerMenu_ManageComputer");
			this.computerMenu_ManageComputer.Click += new System.EventHandler(this.computerMenu_ManageComputer_Click);
			// 
			// computerMenu_RemoteDesktop
			// 
			this.computerMenu_RemoteDesktop.Name = "computerMenu_RemoteDesktop";
			resources.ApplyResources(this.computerMenu_RemoteDesktop, "computerMenu_RemoteDesktop");
			this.computerMenu_RemoteDesktop.Click += new System.EventHandler(this.computerMenu_RemoteDesktop_Click);
			// 
			// computerMenu_Separator3
			// 
			this.computerMenu_Separator3.Name = "computerMenu_Separator3";
			resources.ApplyResources(this.computerMenu_Separator3, "computerMenu_Separator3");
			// 
			// computerMenu_View
			// 
			this.computerMenu_View.Name = "computerMenu_View";
			resources.ApplyResources(this.computerMenu_View, "computerMenu_View");
			// 
			// computerMenu_Fields
			// 
			this.computerMenu_Fields.Name = "computerMenu_Fields";
			resources.ApplyResources(this.computerMenu_Fields, "computerMenu_Fields");
			// 
			// computerMenu_Separator4
			// 
			this.computerMenu_Separator4.Name = "computerMenu_Separator4";
			resources.ApplyResources(this.computerMenu_Separator4, "computerMenu_Separator4");
			// 
			// computerMenu_GroupBy
			// 
			this.computerMenu_GroupBy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.computerMenu_GroupBy_None,
            this.computerMenu_GroupBy_OperatingSystem,
            this.computerMenu_GroupBy_Domain,
            this.computerMenu_GroupBy_Workgroup,
            this.computerMenu_GroupBy_DNSDomain,
            this.computerMenu_Separator5,
            this.computerMenu_GroupBy_UserDefined});
			this.computerMenu_GroupBy.Name = "computerMenu_GroupBy";
			resources.ApplyResources(this.computerMenu_GroupBy, "computerMenu_GroupBy");
			// 
			// computerMenu_GroupBy_None
			// 
			this.computerMenu_GroupBy_None.Name = "computerMenu_GroupBy_None";
			resources.ApplyResources(this.computerMenu_GroupBy_None, "computerMenu_GroupBy_None");
			this.computerMenu_GroupBy_None.Click += new System.EventHandler(this.computerMenu_GroupBy_None_Click);
			// 
			// computerMenu_GroupBy_OperatingSystem
			// 
			this.computerMenu_GroupBy_OperatingSystem.Name = "computerMenu_GroupBy_OperatingSystem";
			resources.ApplyResources(this.computerMenu_GroupBy_OperatingSystem, "computerMenu_GroupBy_OperatingSystem");
			this.computerMenu_GroupBy_OperatingSystem.Click += new System.EventHandler(this.computerMenu_GroupBy_OperatingSystem_Click);
			// 
			// computerMenu_GroupBy_Domain
			// 
			this.computerMenu_GroupBy_Domain.Name = "computerMenu_GroupBy_Domain";
			resources.ApplyResources(this.computerMenu_GroupBy_Domain, "computerMenu_GroupBy_Domain");
			this.computerMenu_GroupBy_Domain.Click += new System.EventHandler(this.computerMenu_GroupBy_Domain_Click);
			// 
			// computerMenu_GroupBy_Workgroup
			// 
			this.computerMenu_GroupBy_Workgroup.Name = "computerMenu_GroupBy_Workgroup";
			resources.ApplyResources(this.computerMenu_GroupBy_Workgroup, "computerMenu_GroupBy_Workgroup");
			this.computerMenu_GroupBy_Workgroup.Click += new System.EventHandler(this.computerMenu_GroupBy_Workgroup_Click);
			// 
			// computerMenu_GroupBy_DNSDomain
			// 
			this.computerMenu_GroupBy_DNSDomain.Name = "computerMenu_GroupBy_DNSDomain";
			resources.ApplyResources(this.computerMenu_GroupBy_DNSDomain, "computerMenu_GroupBy_DNSDomain");
			this.computerMenu_GroupBy_DNSDomain.Click += new System.EventHandler(this.computerMenu_GroupBy_DNSDomain_Click);
			// 
			// computerMenu_Separator5
			// 
			this.computerMenu_Separator5.Name = "computerMenu_Separator5";
			resources.ApplyResources(this.computerMenu_Separator5, "computerMenu_Separator5");
			// 
			// computerMenu_GroupBy_UserDefined
			// 
			this.computerMenu_GroupBy_UserDefined.Name = "computerMenu_GroupBy_UserDefined";
			resources.ApplyResources(this.computerMenu_GroupBy_UserDefined, "computerMenu_GroupBy_UserDefined");
			this.computerMenu_GroupBy_UserDefined.Click += new System.EventHandler(this.computerMenu_GroupBy_UserDefined_Click);
			// 
			// computerMenu_ExpandAllGroups
			// 
			this.computerMenu_ExpandAllGroups.Name = "computerMenu_ExpandAllGroups";
			resources.ApplyResources(this.computerMenu_ExpandAllGroups, "computerMenu_ExpandAllGroups");
			this.computerMenu_ExpandAllGroups.Click += new System.EventHandler(this.computerMenu_ExpandAllGroups_Click);
			// 
			// computerMenu_CollapseAllGroups
			// 
			this.computerMenu_CollapseAllGroups.Name = "computerMenu_CollapseAllGroups";
			resources.ApplyResources(this.computerMenu_CollapseAllGroups, "computerMenu_CollapseAllGroups");
			this.computerMenu_CollapseAllGroups.Click += new System.EventHandler(this.computerMenu_CollapseAllGroups_Click);
			// 
			// computerReport
			// 
			this.computerReport.ContextMenuStrip = this.computerMenu;
			resources.ApplyResources(this.computerReport, "computerReport");
			this.computerReport.Name = "computerReport";
			this.computerReport.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("computerReport.OcxState")));
			this.computerReport.SelectionChanged += new System.EventHandler(this.networkReport_SelectionChanged);
			// 
			// ComputersPane
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.computerReport);
			this.Name = ViewSectionName;
			this.computerMenu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.computerReport)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region Member Variables
		/// <summary>
		/// Created in InitializeComponent and disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The report grid that holds one record per computer; the helper and the column setup both
		/// depend on it.
		/// </summary>
		private AxXtremeReportControl.AxReportControl computerReport;
		private System.Windows.Forms.ContextMenuStrip computerMenu;
        private System.Windows.Forms.ToolStripMenuItem computerMenu_AddComputers;
		private System.Windows.Forms.ToolStripSeparator computerMenu_Separator2;
        private System.Windows.Forms.ToolStripMenuItem computerMenu_PrintServerProperties;
		private System.Windows.Forms.ToolStripMenuItem computerMenu_OpenPrintersFolder;
		private System.Windows.Forms.ToolStripSeparator computerMenu_Separator1;
        private System.Windows.Forms.ToolStripMenuItem computerMenu_ManageComputer;
        private System.Windows.Forms.ToolStripMenuItem computerMenu_RemoteDesktop;
        private System.Windows.Forms.ToolStripSeparator computerMenu_Separator3;
        private System.Windows.Forms.ToolStripMenuItem computerMenu_Fields;
		private System.Windows.Forms.ToolStripMenuItem computerMenu_GroupBy;
		private System.Windows.Forms.ToolStripMenuItem computerMenu_GroupBy_None;
		private System.Windows.Forms.ToolStripMenuItem computerMenu_GroupBy_OperatingSystem;
		private System.Windows.Forms.ToolStripMenuItem computerMenu_GroupBy_Domain;
		private System.Windows.Forms.ToolStripMenuItem computerMenu_GroupBy_Workgroup;
		private System.Windows.Forms.ToolStripMenuItem computerMenu_GroupBy_DNSDomain;
		private System.Windows.Forms.ToolStripSeparator computerMenu_Separator4;
		private System.Windows.Forms.ToolStripMenuItem computerMenu_GroupBy_UserDefined;
		private System.Windows.Forms.ToolStripSeparator computerMenu_Separator5;
        private System.Windows.Forms.ToolStripMenuItem computerMenu_ExpandAllGroups;
        private System.Windows.Forms.ToolStripMenuItem computerMenu_CollapseAllGroups;
        private System.Windows.Forms.ToolStripMenuItem computerMenu_RemoveComputer;
		private System.Windows.Forms.ToolStripMenuItem computerMenu_View;
		#endregion
	}
}
