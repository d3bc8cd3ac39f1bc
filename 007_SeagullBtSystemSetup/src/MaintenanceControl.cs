/*
 * Provides the database-maintenance tab of a setup form: the user enables or edits a scheduled
 * maintenance plan, starts run-now, backup, restore or purge operations through a maintenance
 * helper, and watches their progress. Each command goes through PrepareToRun, which switches the
 * status panel to a running layout and disables the buttons. The helper then returns a plan id
 * kept in m_runningPlan, and a 500 ms timer polls the service through UpdateCurrentRunState until
 * the plan is no longer in process, then restores the panel. The click handlers, the timer and the
 * public entry points share m_operation, m_bCommanded, m_bQueued, the locked m_runState and the
 * two DbMaintenanceInfo snapshots. Init(LogDBSetupForm) must run before the other members so that
 * the parent form and client helper are set. Active then starts polling when the tab is shown and
 * stops it when the tab is hidden.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Win32;

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Setup.Properties;

#endregion

namespace Seagull.BtSystem.Setup
{
	/// <summary>
	/// Tab page whose public Init, Active, IsValid, Save and CancelSave members are its entry
	/// points. Everything else runs from button clicks, the checkbox and the run timer.
	/// </summary>
	public class MaintenanceControl : UserControl, ILogDBSetupTabPage
	{
		#region Constants
		private const string cnsDataSource = "data source";
		private const string cnsBackupFile = "Backup.bak";
		private const string cnsLocalhost = "localhost";
		#endregion Constants

		#region Nested classes
		/// <summary>
		/// Which operation the control is tracking. None means idle: buttons are enabled only then,
		/// and any other value makes Active and the checkbox handler call PrepareToRun again.
		/// Running marks a plan that a timer tick found running without this control having
		/// commanded it.
		/// </summary>
		private enum ECurrentOperation
		{
			Backup,
			Restore,
			Purge,
			RunNow,
			Running,
			None,
		}
		/// <summary>
		/// Run lifecycle derived on each timer tick by UpdateCurrentRunState; the field holding it
		/// is read and written under m_stateLock.
		/// </summary>
		private enum ERunState
		{
			/// <summary> This refers to the state but also has the side-effect
			/// either preparing to run or preparing to stop run
			/// </summary>
			PrepareRun,
			/// <summary> This refers to the state at which the run is occurring
			/// </summary>
			Running,
			/// <summary> No Run, not been run yet, etc
			/// </summary>
			NotRunning,
		}
		/// <summary>
		/// Layout chosen by UpdateShowState and applied by UpdateStatusControls.
		/// ServiceNotConnected and DBNotConnected have no case of their own there, so they fall
		/// into the default branch and get the Normal layout.
		/// </summary>
		private enum EStatusShowState
		{
			Normal,
			Commanded,
			ServiceNotConnected,
			DBNotConnected,
			Invisible,
			Running,
			RunNow
		}
		#endregion Nested Classes

		#region Enclosed controls
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbOtherMaintenanceTasks;
		private System.Windows.Forms.Button m_Restore;
		private System.Windows.Forms.Button m_Purge;
		private System.Windows.Forms.Button m_Backup;
		private System.Windows.Forms.GroupBox gbMaintenanceSetup;
		private System.Windows.Forms.CheckBox m_DBEnabled;
		private System.Windows.Forms.Button m_Setup;
		private System.Windows.Forms.Label lblMaintenanceSetup;
		private System.Windows.Forms.GroupBox gbMaintenanceStatus;
		private System.Windows.Forms.Button m_Run;
		private System.Windows.Forms.Label m_Status;
		private System.Windows.Forms.Label m_LastRun;
		private System.Windows.Forms.Label m_NextRun;
		private System.Windows.Forms.Label m_Schedule;
		private System.Windows.Forms.Label m_Name;
		private System.Windows.Forms.Label lblStatusPrompt;
		private System.Windows.Forms.Label lblLastRunPrompt;
		private System.Windows.Forms.Label lblNextRunPrompt;
		private System.Windows.Forms.Label lblSchedulePrompt;
		private System.Windows.Forms.Label lblNamePrompt;
		private System.Windows.Forms.Timer m_runTimer;
		private System.Windows.Forms.LinkLabel m_errorLink;
		private System.Windows.Forms.PictureBox m_progress;
		#endregion Enclosed controls

		#region Private Members
		/// <summary>
		/// Set only by Init when it receives a non-null form; it supplies the database connection
		/// state, maintenance info and the SuspendDbUpdates switch.
		/// </summary>
		private LogDBSetupForm m_parentForm;
		private bool m_bReadOnly;
		/// <summary>
		/// Last known plan description (name, schedule, run times); it fills in whatever a later
		/// poll leaves empty.
		/// </summary>
		private DbMaintenanceInfo m_origInfo = new DbMaintenanceInfo();
		/// <summary>
		/// Latest values polled from the service; UpdateCurrentMaintenanceInfo copies into it on
		/// every tick.
		/// </summary>
		private DbMaintenanceInfo m_currInfo = new DbMaintenanceInfo();
		/// <summary>
		/// True when this control issued the current operation; false for a plan the timer found
		/// already running. It selects the Commanded and RunNow layouts and gates the completion
		/// notification.
		/// </summary>
		private bool m_bCommanded;
		/// <summary>
		/// Latches to true once the service reports the commanded plan as anything other than
		/// NotQueued; until then the run state stays PrepareRun.
		/// </summary>
		private bool m_bQueued;
		private bool m_bInitialized;
		private bool m_bEnabled;
		/// <summary>
		/// Id returned by the helper for the commanded plan. The constructor sets it to
		/// DbMaintenanceInfo.UninitializedId outside design mode, and it is reset to that value
		/// after each finished operation, which stops the queued-status polling.
		/// </summary>
		private int m_runningPlan = int.MinValue;
		private string m_sLblStatus = string.Empty;
		/// <summary>
		/// These locations are captured in the constructor from the resource-applied layout, so
		/// that the Normal layout can put back labels that the running layouts moved.
		/// </summary>
		private System.Drawing.Point m_lblStatusLoc = System.Drawing.Point.Empty;
		private System.Drawing.Point m_statusLoc = System.Drawing.Point.Empty;
		private System.Drawing.Point m_lblSchedLoc = System.Drawing.Point.Empty;
		private System.Drawing.Point m_schedLoc = System.Drawing.Point.Empty;
		private System.Drawing.Point m_progressLoc = System.Drawing.Point.Empty;
		private ERunState m_runState = ERunState.NotRunning;
		private ECurrentOperation m_operation = ECurrentOperation.None;
		/// <summary>
		/// Guards m_runState only; the other flags are used on the UI thread without a lock.
		/// </summary>
		private object m_stateLock = new object();
		/// <summary>
		/// Counts status-panel refreshes since the last reset. When the info is unchanged and the
		/// count is above 4, UpdateStatusPanel skips its work, so resetting the count to 0 forces
		/// the next refresh.
		/// </summary>
		private int m_updateCount = 0;
		/// <summary>
		/// Counts NotRunning ticks after a commanded operation. The test m_cycleCount++ &lt; 4
		/// returns early for counts 0 through 3, so at 500 ms per tick the finish is delayed about
		/// two seconds.
		/// </summary>
		private int m_cycleCount = 0;
		private DataServiceMaintenanceTasksTask m_task = null;
		private MaintenanceHelper m_maintenanceHelper = new MaintenanceHelper();
		/// <summary>
		/// When set to false, UpdateControlEnabledState leaves the control's Enabled state alone
		/// and reports no change.
		/// </summary>
		private bool m_bMaintenanceEnabled = true;
		private EStatusShowState m_showState = EStatusShowState.Normal;
		/// <summary>
		/// Taken from the parent form in Init; it holds the maintenance-enabled flag, the task list
		/// and the data service connection.
		/// </summary>
		private ServiceClientHelper m_ClientHelper = null;
		#endregion Private Members

		#region Constructors
		public MaintenanceControl()
		{
			InitializeComponent();
			// 
			// Initialize non-control Windows-generated members
			// 
			if (!DesignMode)
				m_runningPlan = DbMaintenanceInfo.UninitializedId;
			// These reads must come after InitializeComponent so that they capture the text and
			// positions applied from resources, which the Normal layout later restores.
			m_sLblStatus = lblStatusPrompt.Text;
			DoubleBuffered = true;
			m_lblStatusLoc = lblStatusPrompt.Location;
			m_lblSchedLoc = lblSchedulePrompt.Location;
			m_statusLoc = m_Status.Location;
			m_schedLoc = m_Schedule.Location;
			m_progressLoc = m_progress.Location;
		}
		#endregion Constructors

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing );
		}
		#endregion Dispose

		#region InitializeComponent
		/// <summary>
		/// Builds the child controls from resources through ApplyResources and wires the only event
		/// handlers. The run timer ticks every 500 ms.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaintenanceControl));
			this.gbOtherMaintenanceTasks = new System.Windows.Forms.GroupBox();
			this.m_Restore = new System.Windows.Forms.Button();
			this.m_Purge = new System.Windows.Forms.Button();
			this.m_Backup = new System.Windows.Forms.Button();
			this.gbMaintenanceSetup = new System.Windows.Forms.GroupBox();
			this.m_DBEnabled = new System.Windows.Forms.CheckBox();
			this.m_Setup = new System.Windows.Forms.Button();
			this.lblMaintenanceSetup = new System.Windows.Forms.Label();
			this.gbMaintenanceStatus = new System.Windows.Forms.GroupBox();
			this.m_progress = new System.Windows.Forms.PictureBox();
			this.m_errorLink = new System.Windows.Forms.LinkLabel();
			this.m_Run = new System.Windows.Forms.Button();
			this.m_Status = new System.Windows.Forms.Label();
			this.m_LastRun = new System.Windows.Forms.Label();
			this.m_NextRun = new System.Windows.Forms.Label();
			this.m_Schedule = new System.Windows.Forms.Label();
			this.m_Name = new System.Windows.Forms.Label();
			this.lblStatusPrompt = new System.Windows.Forms.Label();
			this.lblLastRunPrompt = new System.Windows.Forms.Label();
			this.lblNextRunPrompt = new System.Windows.Forms.Label();
			this.lblSchedulePrompt = new System.Windows.Forms.Label();
			this.lblNamePrompt = new System.Windows.Forms.Label();
			this.m_runTimer = new System.Windows.Forms.Timer(this.components);
			this.gbOtherMaintenanceTasks.SuspendLayout();
			this.gbMaintenanceSetup.SuspendLayout();
			this.gbMaintenanceStatus.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_progress)).BeginInit();
			this.SuspendLayout();
			// 
			// gbOtherMaintenanceTasks
			// 
			this.gbOtherMaintenanceTasks.Controls.Add(this.m_Restore);
			this.gbOtherMaintenanceTasks.Controls.Add(this.m_Purge);
			this.gbOtherMaintenanceTasks.Controls.Add(this.m_Backup);
			resources.ApplyResources(this.gbOtherMaintenanceTasks, "gbOtherMaintenanceTasks");
			this.gbOtherMaintenanceTasks.Name = "gbOtherMaintenanceTasks";
			this.gbOtherMaintenanceTasks.TabStop = false;
			// 
			// m_Restore
			// 
			resources.ApplyResources(this.m_Restore, "m_Restore");
			this.m_Restore.Name = "m_Restore";
			this.m_Restore.UseVisualStyleBackColor = true;
			this.m_Restore.Click += new System.EventHandler(this.m_Restore_Click);
			// 
			// m_Purge
			// 
			resources.ApplyResources(this.m_Purge, "m_Purge");
			this.m_Purge.Name = "m_Purge";
			this.m_Purge.UseVisualStyleBackColor = true;
			this.m_Purge.Click += new System.EventHandler(this.m_Purge_Click);
			// 
			// m_Backup
			// 
			resources.ApplyResources(this.m_Backup, "m_Backup");
			this.m_Backup.Name = "m_Backup";
			this.m_Backup.UseVisualStyleBackColor = true;
			this.m_Backup.Click += new System.EventHandler(this.m_Backup_Click);
			// 
			// gbMaintenanceSetup
			// 
			this.gbMaintenanceSetup.Controls.Add(this.m_DBEnabled);
			this.gbMaintenanceSetup.Controls.Add(this.m_Setup);
			this.gbMaintenanceSetup.Controls.Add(this.lblMaintenanceSetup);
			resources.ApplyResources(this.gbMaintenanceSetup, "gbMaintenanceSetup");
			this.gbMaintenanceSetup.Name = "gbMaintenanceSetup";
			this.gbMaintenanceSetup.TabStop = false;
			// 
			// m_DBEnabled
			// 
			resources.ApplyResources(this.m_DBEnabled, "m_DBEnabled");
			this.m_DBEnabled.Checked = true;
			this.m_DBEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_DBEnabled.Name = "m_DBEnabled";
			this.m_DBEnabled.UseVisualStyleBackColor = true;
			this.m_DBEnabled.CheckedChanged += new System.EventHandler(this.m_DBEnabled_CheckedChanged);
			// 
			// m_Setup
			// 
			resources.ApplyResources(this.m_Setup, "m_Setup");
			this.m_Setup.Name = "m_Setup";
			this.m_Setup.UseVisualStyleBackColor = true;
			this.m_Setup.Click += new System.EventHandler(this.m_Setup_Click);
			// 
			// lblMaintenanceSetup
			// 
			resources.ApplyResources(this.lblMaintenanceSetup, "lblMaintenanceSetup");
			this.lblMaintenanceSetup.Name = "lblMaintenanceSetup";
			// 
			// gbMaintenanceStatus
			// 
			this.gbMaintenanceStatus.Controls.Add(this.m_progress);
			this.gbMaintenanceStatus.Controls.Add(this.m_errorLink);
			this.gbMaintenanceStatus.Controls.Add(this.m_Run);
			this.gbMaintenanceStatus.Controls.Add(this.m_Status);
			this.gbMaintenanceStatus.Controls.Add(this.m_LastRun);
			this.gbMaintenanceStatus.Controls.Add(this.m_NextRun);
			this.gbMaintenanceStatus.Controls.Add(this.m_Schedule);
			this.gbMaintenanceStatus.Controls.Add(this.m_Name);
			this.gbMaintenanceStatus.Controls.Add(this.lblStatusPrompt);
			this.gbMaintenanceStatus.Controls.Add(this.lblLastRunPrompt);
			this.gbMaintenanceStatus.Controls.Add(this.lblNextRunPrompt);
			this.gbMaintenanceStatus.Controls.Add(this.lblSchedulePrompt);
			this.gbMaintenanceStatus.Controls.Add(this.lblNamePrompt);
			resources.ApplyResources(this.gbMaintenanceStatus, "gbMaintenanceStatus");
			this.gbMaintenanceStatus.Name = "gbMaintenanceStatus";
			this.gbMaintenanceStatus.TabStop = false;
			// 
			// m_progress
			// 
			this.m_progress.Image = global::Seagull.BtSystem.Setup.Properties.Resources.Progress;
			resources.ApplyResources(this.m_progress, "m_progress");
			this.m_progress.Name = "m_progress";
			this.m_progress.TabStop = false;
			// 
			// m_errorLink
			// 
			resources.ApplyResources(this.m_errorLink, "m_errorLink");
			this.m_errorLink.Name = "m_errorLink";
			this.m_errorLink.TabStop = true;
			this.m_errorLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_errorLink_LinkClicked);
			// 
			// m_Run
			// 
			resources.ApplyResources(this.m_Run, "m_Run");
			this.m_Run.Name = "m_Run";
			this.m_Run.UseVisualStyleBackColor = true;
			this.m_Run.Click += new System.EventHandler(this.m_Run_Click);
			// 
			// m_Status
			// 
			resources.ApplyResources(this.m_Status, "m_Status");
			this.m_Status.Name = "m_Status";
			// 
			// m_LastRun
			// 
			resources.ApplyResources(this.m_LastRun, "m_LastRun");
			this.m_LastRun.Name = "m_LastRun";
			// 
			// m_NextRun
			// 
			resources.ApplyResources(this.m_NextRun, "m_NextRun");
			this.m_NextRun.Name = "m_NextRun";
			// 
			// m_Schedule
			// 
			resources.ApplyResources(this.m_Schedule, "m_Schedule");
			this.m_Schedule.Name = "m_Schedule";
			// 
			// m_Name
			// 
			resources.ApplyResources(this.m_Name, "m_Name");
			this.m_Name.Name = "m_Name";
			// 
			// lblStatusPrompt
			// 
			resources.ApplyResources(this.lblStatusPrompt, "lblStatusPrompt");
			this.lblStatusPrompt.Name = "lblStatusPrompt";
			// 
			// lblLastRunPrompt
			// 
			resources.ApplyResources(this.lblLastRunPrompt, "lblLastRunPrompt");
			this.lblLastRunPrompt.Name = "lblLastRunPrompt";
			// 
			// lblNextRunPrompt
			// 
			resources.ApplyResources(this.lblNextRunPrompt, "lblNextRunPrompt");
			this.lblNextRunPrompt.Name = "lblNextRunPrompt";
			// 
			// lblSchedulePrompt
			// 
			resources.ApplyResources(this.lblSchedulePrompt, "lblSchedulePrompt");
			this.lblSchedulePrompt.Name = "lblSchedulePrompt";
			// 
			// lblNamePrompt
			// 
			resources.ApplyResources(this.lblNamePrompt, "lblNamePrompt");
			this.lblNamePrompt.Name = "lblNamePrompt";
			// 
			// m_runTimer
			// 
			this.m_runTimer.Interval = 500;
			this.m_runTimer.Tick += new System.EventHandler(this.m_runTimer_Tick);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbOtherMaintenanceTasks);
			this.Controls.Add(this.gbMaintenanceSetup);
			this.Controls.Add(this.gbMaintenanceStatus);
			this.DoubleBuffered = true;
			this.Name = "MaintenanceControl";
			this.Load += new System.EventHandler(this.MaintenanceControl_Load);
			this.gbOtherMaintenanceTasks.ResumeLayout(false);
			this.gbMaintenanceSetup.ResumeLayout(false);
			this.gbMaintenanceSetup.PerformLayout();
			this.gbMaintenanceStatus.ResumeLayout(false);
			this.gbMaintenanceStatus.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_progress)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion InitializeComponent

		#region Properties

		#region ReadOnly
		/// <summary>
		/// Read-only disables the setup and other-task groups but leaves the status group enabled.
		/// Run also needs the enable checkbox to be checked.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return m_bReadOnly; }
			set
			{
				m_bReadOnly = value;
				gbMaintenanceSetup.Enabled = !m_bReadOnly;
				gbOtherMaintenanceTasks.Enabled = !m_bReadOnly;
				m_Run.Enabled = (m_DBEnabled.Checked && !m_bReadOnly);
			}
		}
		#endregion ReadOnly

		#region MaintenanceEnabled
		/// <summary>
		/// Write-only; it feeds UpdateControlEnabledState.
		/// </summary>
		public bool MaintenanceEnabled
		{
			set { this.m_bMaintenanceEnabled = value; }
		}
		#endregion MaintenanceEnabled

		#endregion Properties

		#region Event Handlers

		#region MaintenanceControl_Load
		/// <summary>
		/// Replaces tokens in the setup label text, at run time only.
		/// </summary>
		private void MaintenanceControl_Load(object sender, System.EventArgs e)
		{
			// 
			// Replace tokens in the prompt labels.
			// 
			if (!DesignMode)
				Seagull.BtSystem.UI.UiHelper.ReplaceIDSString(lblMaintenanceSetup);
		}
		#endregion MaintenanceControl_Load

		#region Setup
		/// <summary>
		/// Opens the setup dialog seeded with m_task. On OK, with a service connection present, it
		/// adopts the edited task into the client helper, serializes it as a one-task document and
		/// pushes it to the service. Without a connection the method returns before the edited task
		/// is taken.
		/// </summary>
		private void m_Setup_Click(object sender, System.EventArgs e)
		{
			MaintenanceSetupForm dlg = new MaintenanceSetupForm(MaintenanceSetupForm.CallingApps.SetupApp);
			dlg.SetValue(m_task);
			if (DialogResult.OK == dlg.ShowDialog())
			{
				if (m_ClientHelper.DataServiceConnection == null)
					return;

				m_task = dlg.GetValue() as DataServiceMaintenanceTasksTask;
				m_ClientHelper.MaintenanceEnabled = m_DBEnabled.Checked;
				m_ClientHelper.SetTask(0, m_task);

				// 
				// Trim off beginning and ending task tags from this 'subset' XML
				// and prepare to pass it over the wire.
				// 
				string settings = PrepareSettings();

				// 
				// If PrepareSettings returned an empty string then there is 
				// nothing to do, so return.
				// 
				if (string.IsNullOrEmpty(settings))
					return;

				// 
				// Show the 'wait' cursor.
				// 
				Cursor cursor = Cursor;
				Exception ex = null;

				// The cursor saved just above is restored after whichever of the three result
				// branches runs.
				Cursor = Cursors.WaitCursor;

				// 
				// Update the data service with the new settings.
				// 
				SetPropertiesResult result = m_ClientHelper.DataServiceConnection.SetServiceProperties(settings, null, -1);

				// 
				// If the successful, then refresh the maintenance plans and 
				// delay a short while (to let the engine catch up and then update
				// the user interface.
				// 
				if (result == SetPropertiesResult.Success)
				{
					// After a successful update, the plans are refreshed and the 100 ms pause
					// gives the service time to apply them. Init(true) then rereads task and info,
					// and the count reset lets the panel redraw.
					m_ClientHelper.DataServiceConnection.RefreshMaintanancePlans(out ex);
					Thread.Sleep(100);
					Init(true);
					m_updateCount = 0;
				}
			// 
			// Or, if there is a distributed server, but this one is not a primary server
			// then display an error message and let the user know that attempting
			// to update the maintenance tasks locally did not work.
			// 
			else if (result == SetPropertiesResult.NotPrimaryServer)
				SeagullMessage.Show(SeagullMessage.MsgNum.NonPrimaryServer, BtStrings.IDS_DATASERVICE_NAME, Utils.LocalMachineName);
					// 
					// Or, something else bad has happened during the attempt to set
					// the service properties.  Alert the user that the settings could
					// not be updated.
					// 
					else
						SeagullMessage.Show(SeagullMessage.MsgNum.FailedToSetMaintenanceSettings, BtStrings.IDS_DATASERVICE_NAME, Utils.LocalMachineName);

				Cursor = cursor;
			}
			dlg.Dispose();
		}
		#endregion Setup

		#region Run
		/// <summary>
		/// TestMaintenanceRunning shows the given message and aborts when something is already
		/// running. PrepareToRun comes before the helper call so that the running layout and
		/// disabled buttons are in place first. The timer is restarted because PrepareToRun stopped
		/// it.
		/// </summary>
		private void m_Run_Click(object sender, System.EventArgs e)
		{
			if (m_maintenanceHelper.TestMaintenanceRunning(SeagullMessage.MsgNum.DbRunAlreadyRunning))
				return;
			// 
			// Ask the user if they're definitely sure.
			// 
			DialogResult result = SeagullMessage.Show(SeagullMessage.MsgNum.DbRunNowWarning,
						BtStrings.IDS_SYSTEM_DATABASE);

			if (result != DialogResult.OK)
				return;

			PrepareToRun(ECurrentOperation.RunNow, true);
			// The returned id is what UpdateQueuedStatus and UpdateCurrentMaintenanceInfo poll on
			// each tick.
			m_runningPlan = m_maintenanceHelper.RunNow(m_origInfo.Name);
			m_runTimer.Start();
		}
		#endregion Run

		#region Backup
		private void m_Backup_Click(object sender, System.EventArgs e)
		{
			// Shares BackupDatabase with the Yes answer of the purge prompt.
			BackupDatabase();
		}
		#endregion Backup

		#region Restore
		private void m_Restore_Click(object sender, System.EventArgs e)
		{
			// InitializeBackupPath runs before the dialog so that it opens at the current backup
			// path. CheckFileExists limits the choice to an existing file.
			if (m_maintenanceHelper.TestMaintenanceRunning(SeagullMessage.MsgNum.DbRunRestore))
				return;
			// 
			// Locate any existing BackupFilePath that might not yet have been copied to this field.
			// 
			m_maintenanceHelper.InitializeBackupPath();

			OpenFileDialog	openFile = new OpenFileDialog();
			openFile.FileName			= m_maintenanceHelper.BackupPath;
			openFile.CheckFileExists	= true;
			openFile.Filter				= BtStrings.IDS_BACKUP_FILE_MASK;
			// 
			// Let the user change the base backup path and file name.
			// 
			if (openFile.ShowDialog() != DialogResult.OK)
				return;

			PrepareToRun(ECurrentOperation.Restore, true);
			m_maintenanceHelper.BackupPath = openFile.FileName;
			m_runningPlan = m_maintenanceHelper.Restore();
			// Database updates stay suspended while the restore runs; a NotRunning tick clears the
			// flag.
			m_parentForm.SuspendDbUpdates = true;
			m_runTimer.Start();
		}
		#endregion Restore

		#region Purge
		/// <summary>
		/// The purge prompt has three outcomes. Cancel aborts. Yes only starts a backup, so the
		/// purge needs a second click. Any other answer starts the purge.
		/// </summary>
		private void m_Purge_Click(object sender, System.EventArgs e)
		{
			if (m_maintenanceHelper.TestMaintenanceRunning(SeagullMessage.MsgNum.DbRunPurge))
				return;
			// 
			// Ask the user if they want to really remove data from the MailData database.
			// 
			DialogResult result = SeagullMessage.Show(SeagullMessage.MsgNum.DbRunPurgeWarning,
						BtStrings.IDS_SYSTEM_DATABASE, BtStrings.IDS_SYSTEM_DATABASE);
			// 
			// See if the user wants to cancel the process.
			// 
			if (result == DialogResult.Cancel)
				return;
			// 
			// If the user wants to backup the MailData database.
			// 
			else if (result == DialogResult.Yes)
			{
				BackupDatabase();
				return;
			}
			// 
			// Only purge when the user as confirmed an intention to delete all active records.
			// 
			PrepareToRun(ECurrentOperation.Purge, true);
			m_runningPlan = m_maintenanceHelper.Purge();
			m_runTimer.Start();
		}
		#endregion Purge

		#region DBEnabled
		private void m_DBEnabled_CheckedChanged(object sender, System.EventArgs e)
		{
			// Returns early when Setup already matches the checkbox, so a change that leaves the
			// two in step does nothing.
			if (m_Setup.Enabled == m_DBEnabled.Checked)
				return;
			this.Cursor = Cursors.WaitCursor;
			m_Setup.Enabled = m_DBEnabled.Checked;
			m_ClientHelper.MaintenanceEnabled = m_DBEnabled.Checked;
			// Before Init completes, the service is not told. Afterwards the enable or disable is
			// pushed at once, with the timer stopped around the call, and the status group is
			// hidden while unchecked.
			if (m_bInitialized)
			{
				m_runTimer.Stop();
				gbMaintenanceStatus.Visible = m_DBEnabled.Checked;
				EnableMaintenanceImmediately(m_DBEnabled.Checked);
				m_updateCount = 0;
				m_runTimer.Start();
			}
			// 
			// If there is an operation underway... we need to restart it.
			// 
			if (m_operation != ECurrentOperation.None)
			{
				// An operation in progress is re-entered so that its running layout is redrawn. It
				// counts as commanded unless it is a plan the service started on its own.
				PrepareToRun(m_operation
						, m_operation != ECurrentOperation.Running);
				m_runTimer.Start();
			}
			else
			{
				m_updateCount = 0;
				UpdateControlStates();
				UpdateStatusControls();
				UpdateStatusPanel(m_currInfo, true);
			}
			this.Cursor = Cursors.Default;
		}
		#endregion DBEnabled

		#region DbMaintenanceInfo
		/// <summary>
		/// Name and message are copied under a lock on m_currInfo and shown after the lock is
		/// released. With an empty message nothing is shown.
		/// </summary>
		private void m_errorLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string sMsg		= string.Empty;
			string sPrompt	= string.Empty;
			lock (m_currInfo)
			{
				sMsg		= m_currInfo.ErrorMessage;
				sPrompt		= m_currInfo.Name;
			}
			if (string.IsNullOrEmpty(sMsg))
				return;
			SeagullMessage.Show(SeagullMessage.MsgNum.DbRunFailure, sPrompt, sMsg);
		}
		#endregion DbMaintenanceInfo

		#region RunTimer
		/// <summary>
		/// Polling loop for the run state. PrepareRun only suppresses the forced repaint. Running
		/// adopts a plan the service started when the control is idle. NotRunning either refreshes
		/// an idle panel or finishes the pending operation.
		/// </summary>
		private void m_runTimer_Tick(object sender, System.EventArgs e)
		{
			// 
			// Initialize local loop variables.
			// 
			ERunState state = UpdateCurrentRunState();
			// True when the control's Enabled state flipped, in which case the end of the tick
			// forces a repaint.
			bool bUpdateEnableState = UpdateControlEnabledState();
			switch (state)
			{
				case ERunState.PrepareRun:
					bUpdateEnableState = false;
					break;
				case ERunState.Running:
					// 
					// If 'this' application is running a thread on behalf of a system 
					// maintenance plan... stop it.  The background thread will know 
					// what to do.
					// 
					if (m_operation == ECurrentOperation.None)
					{
						// Not commanded, so no completion notification is shown later. The restart
						// is needed because PrepareToRun stops the timer.
						PrepareToRun(ECurrentOperation.Running, false);
						m_runTimer.Start();
					}
					break;
				case ERunState.NotRunning:	// Then there may have been a run finish
					// 
					// If there is a locally queued command, then wait a little bit longer
					// to see if it is really queued.
					// 
					if (m_bCommanded)
					{
						if (m_cycleCount++ < 4)
							return;
					}
					// 
					// If no commands were pending, then be cool.
					// 
					if (m_operation == ECurrentOperation.None)
					{
						// 
						// Force the run button to disable if no plan is successfully queued for this run.
						// 
						UpdateStatusPanel(m_currInfo, true);
						// Cleared on every idle tick, not only after a restore.
						m_parentForm.SuspendDbUpdates = false;
						return;
					}
					// 
					// Otherwise, some command was pending finish it up.
					// 
					m_runTimer.Stop();
					m_parentForm.SuspendDbUpdates = false;
					m_Status.Text = string.Empty;
					UpdateStatusVisibility();
					m_progress.Visible = false;
					// 
					// Notify of a completed mainenance command if this application commanded the
					// completed operation.
					// 
					if (m_bCommanded)
					{
						m_maintenanceHelper.ShowStatusNotification(m_runningPlan, m_bCommanded, m_origInfo);
						// Clearing both flags lets the next UpdateCurrentRunState derive the state
						// from the service alone instead of holding PrepareRun.
						m_bCommanded = false;
						m_bQueued = false;
					}
					m_updateCount = 0;
					m_runningPlan = DbMaintenanceInfo.UninitializedId;
					// With m_bCommanded already cleared and the state NotRunning, UpdateShowState
					// picks Normal, so the original layout comes back before the info is reloaded
					// and drawn.
					UpdateStatusControls();
					if (m_parentForm != null)
						m_parentForm.GetMaintenanceInfo(m_currInfo);
					UpdateStatusPanel(m_currInfo, false);
					// Set to None only after the panel has been redrawn; EnableRunButtons then
					// re-enables the buttons.
					m_operation = ECurrentOperation.None;
					m_updateCount = 0;
					EnableRunButtons(true);
					m_progress.Invalidate();
					m_Status.Invalidate();
					m_runTimer.Start();
					break;
			}
			// 
			// Force an update if needed.
			// 
			if (bUpdateEnableState)
				this.Update();
		}
		#endregion RunTimer

		#endregion Event Handlers

		#region Public Interface

		#region Init
		/// <summary>
		/// The form and helpers are stored before Init(false), which reads them. m_bEnabled records
		/// the loaded enabled state for CancelSave. m_bInitialized is set last, so a checkbox
		/// change caused by Init(false) does not push settings to the service.
		/// </summary>
		public void Init(LogDBSetupForm theForm)
		{
			if (theForm != null)
			{
				m_parentForm = theForm;
				m_ClientHelper = theForm.ClientHelper;
				m_maintenanceHelper.ClientHelper = m_ClientHelper;
			}
			Init(false);
			m_bEnabled = m_DBEnabled.Checked;
			m_bInitialized = true;
		}
		#endregion Init

		#region Active
		/// <summary>
		/// On activation, the control reloads unless an operation is underway, pulls fresh info
		/// from the parent form, and re-enters PrepareToRun for an ongoing operation. Polling
		/// happens only while the tab is active.
		/// </summary>
		public void Active(bool bOnOff)
		{
			if (DesignMode)
				return;

			if (bOnOff)
			{
				if (m_operation == ECurrentOperation.None)
					Init(false);
				if (m_parentForm != null)
				{
					m_parentForm.GetMaintenanceInfo(m_currInfo);
					UpdateControlEnabledState();
					UpdateControlStates();
					if (m_operation == ECurrentOperation.None)
						UpdateStatusPanel(m_currInfo, true);
				}
				if (m_operation != ECurrentOperation.None)
					PrepareToRun(m_operation, m_operation != ECurrentOperation.Running);
				m_runTimer.Start();
			}
			else
				m_runTimer.Stop();
		}
		#endregion Active

		#region IsValid
		public bool IsValid()
		{
			// No field on this tab is validated.
			return true;
		}
		#endregion IsValid

		#region Save
		/// <summary>
		/// Stores the checkbox state and the current task as task 0 in the client helper, unless
		/// the control is read-only.
		/// </summary>
		public void Save()
		{
			if (m_bReadOnly == true)
				return;
			m_ClientHelper.MaintenanceEnabled = m_DBEnabled.Checked;
			m_ClientHelper.SetTask(0, m_task);
		}
		#endregion Save

		#region CancelSave
		public void CancelSave()
		{
			// Toggling the checkbox has already been applied to the service, so cancelling pushes
			// back the state recorded at Init. For example, if maintenance was loaded as enabled
			// and the user unchecks it, the call here is EnableMaintenanceImmediately(true).
			bool bNewEnabledState = m_DBEnabled.Checked;
			if (bNewEnabledState != m_bEnabled)
				EnableMaintenanceImmediately(m_bEnabled);
		}
		#endregion CancelSave

		#endregion Public Interface

		#region Internal Interface

		#region Init
		/// <summary>
		/// Loads the checkbox, task and current info. When both the last and next run times are
		/// known, the service-reported info becomes m_origInfo. Otherwise m_origInfo is built from
		/// the task, falling back to the default task.
		/// </summary>
		protected void Init(bool bReloadInfo)
		{
			if (m_parentForm != null)
			{
				m_DBEnabled.Checked = m_ClientHelper.MaintenanceEnabled;
				m_task = m_ClientHelper.GetTask(0) as DataServiceMaintenanceTasksTask;
				m_parentForm.GetMaintenanceInfo(m_currInfo);
			}
			if (!DbMaintenanceInfo.IsUninitialized(m_currInfo.LastRunTime)
					&& !DbMaintenanceInfo.IsUninitialized(m_currInfo.NextRunTime))
				m_origInfo.CopyVitals(m_currInfo);
			else
			{
				// 
				// Allow the registry settings to trump... if there 
				// has never been a plan commanded to the data service.
				// 
				if ((m_task == null) && (m_ClientHelper != null))
				{
					m_task = m_ClientHelper.GetTask(0) as DataServiceMaintenanceTasksTask;
					if (m_task == null)
					{
						m_task = m_ClientHelper.GetDefaultMaintenanceTask();
						// The default task is written back as task 0 so that Save, Setup and
						// EnableMaintenanceImmediately find it later.
						m_ClientHelper.SetTask(0, m_task);
					}
				}
				m_origInfo.LoadFromTask(m_task);
				m_currInfo.CopyVitals(m_origInfo);
			}
			UpdateStatusPanel(m_origInfo, true);
		}
		#endregion Init

		#region BackupDatabase
		/// <summary>
		/// Used by the Backup button and by the Yes answer of the purge prompt. The chosen file
		/// becomes BackupPath before Backup() starts.
		/// </summary>
		protected void BackupDatabase()
		{
			if (m_maintenanceHelper.TestMaintenanceRunning(SeagullMessage.MsgNum.DbRunBackup))
				return;

			// 
			// Locate any existing BackupDbFilePath that might not yet have been copied to this field.
			// 
			m_maintenanceHelper.InitializeBackupPath();

			SaveFileDialog saveFile = new SaveFileDialog();
			saveFile.InitialDirectory = Path.GetDirectoryName(m_maintenanceHelper.BackupPath);
			saveFile.CheckPathExists = true;
			saveFile.Filter = BtStrings.IDS_BACKUP_FILE_MASK;
			// 
			// Let the user change the base backup path and file name.
			// 
			if (saveFile.ShowDialog() != DialogResult.OK)
				return;
			PrepareToRun(ECurrentOperation.Backup, true);
			m_maintenanceHelper.BackupPath = saveFile.FileName;
			m_runningPlan = m_maintenanceHelper.Backup();
			m_runTimer.Start();
		}
		#endregion BackupDatabase

		#endregion Internal Interface

		#region Private Impementation

		#region CurrentRunState
		/// <summary>
		/// Locked accessor for m_runState; PrepareToRun and UpdateShowState go through it.
		/// </summary>
		private ERunState CurrentRunState
		{ 
			get
			{
				ERunState state;

				lock (m_stateLock)
				{
					state = m_runState;
				}
				return state;
			}
			set
			{
				lock (m_stateLock)
				{
					m_runState = value;
				}
			}
		}
		/// <summary>
		/// Read-only forces every button off, and Run also needs the checkbox. Invalidate queues a
		/// repaint for each button.
		/// </summary>
		private void EnableRunButtons(bool bOnOff)
		{
			bool bRealValue = m_bReadOnly ? false : bOnOff;
			m_Run.Enabled = bRealValue && m_DBEnabled.Checked;
			m_Run.Invalidate();
			m_Backup.Enabled = bRealValue;
			m_Backup.Invalidate();
			m_Restore.Enabled = bRealValue;
			m_Restore.Invalidate();
			m_Purge.Enabled = bRealValue;
			m_Purge.Invalidate();
		}
		#endregion CurrentRunState

		#region Update controls
		/// <summary>
		/// Redraws the status fields from info, which may be the placeholder built by PrepareToRun.
		/// When info is not m_origInfo and lacks times or a name, it is filled from m_origInfo,
		/// which changes the caller's object. Missing service or database connections replace the
		/// fields with a message.
		/// </summary>
		private void UpdateStatusPanel(DbMaintenanceInfo info, bool bRefresh)
		{
			if (info == null || !gbMaintenanceStatus.Visible)
				return;

			if (info != m_origInfo)
			{
				if ((DbMaintenanceInfo.IsUninitialized(info.LastRunTime)
						&& DbMaintenanceInfo.IsUninitialized(info.NextRunTime))
						|| string.IsNullOrEmpty(info.Name))
					info.CopyVitals(m_origInfo);
			}

			if (m_parentForm != null && m_ClientHelper != null)
			{
				// 
				// If this system is not connected to the data service,
				// then noting useful can be said.
				// 
				if (!m_ClientHelper.TestServiceConnection())
				{
					ClearStatusFields();
					m_Status.Text = BtStrings.IDS_BSS_NOT_RUNNING;
					lblStatusPrompt.Text = BtStrings.IDS_CURRENT_STATUS;
					UpdateStatusVisibility();
					m_updateCount = 0;
					return;
				}
				// 
				// If this system is not connected to the MailData database,
				// then noting useful can be said.
				// 
				if (!m_parentForm.IsConnected)
				{
					ClearStatusFields();
					m_Status.Text = BtStrings.IDS_SYSTEM_DATABASE_NOT_CONNECTED;
					lblStatusPrompt.Text = BtStrings.IDS_CURRENT_STATUS;
					UpdateStatusVisibility();
					m_updateCount = 0;
					return;
				}
			}
			// Throttle: starting from a count of 0, five calls redraw (counts 0 to 4). A sixth
			// call with unchanged info sees 5 > 4 and returns.
			if (info.CompareTo(m_origInfo) == true && m_updateCount > 4)
				return;
			m_updateCount++;
			// Only info with a real next run time is adopted. PrepareToRun's placeholder uses
			// DateTime.MinValue, so it never overwrites the plan description.
			if (m_origInfo != info && info.NextRunTime != DateTime.MinValue)
				m_origInfo.CopyVitals(info);
			if (m_DBEnabled.Checked || m_bCommanded)
				UpdateStatusFields(info);
			lblStatusPrompt.Invalidate();
			m_Name.Invalidate();
			m_Schedule.Invalidate();
			m_NextRun.Invalidate();
			m_LastRun.Invalidate();
			m_errorLink.Invalidate();
			m_Status.Invalidate();
			if (bRefresh == true)
				this.Update();
		}
		private void ClearStatusFields()
		{
			m_Name.Text			= string.Empty;
			m_Schedule.Text		= string.Empty;
			m_NextRun.Text		= string.Empty;
			m_LastRun.Text		= string.Empty;
			m_Status.Text		= string.Empty;
			m_errorLink.Visible	= false;
		}
		/// <summary>
		/// The schedule shows "immediately" for MinValue, the weekly format, or the daily format
		/// for any other recurrence except Never, which leaves the previous text. The next run is
		/// shown only when initialized, with MinValue meaning immediately.
		/// </summary>
		private void UpdateStatusFields(DbMaintenanceInfo info)
		{
			m_Name.Text = info.Name;
			
			if (info.ScheduledTime == DateTime.MinValue)
				m_Schedule.Text = BtStrings.IDS_IMMEDIATELY;
			else if (info.Recurrence == EMaintenancePeriods.Weekly)
				m_Schedule.Text = string.Format(BtStrings.IDS_WEEKLY
					, info.Weekday.ToString()
					, info.ScheduledTime.ToShortTimeString());
			else if (info.Recurrence != EMaintenancePeriods.Never)
				m_Schedule.Text = string.Format(BtStrings.IDS_SCHEDULEDAILY
					, info.ScheduledTime.ToShortTimeString());

			if (!DbMaintenanceInfo.IsUninitialized(info.NextRunTime))
			{
				if (info.NextRunTime == DateTime.MinValue)
					m_NextRun.Text = BtStrings.IDS_IMMEDIATELY;
				else
					m_NextRun.Text = info.NextRunTime.ToString();
			}
			// 
			// Handle any issues with the last run time and status.
			// 
			if (DbMaintenanceInfo.IsUninitialized(info.LastRunTime))
			{
				if (info.NextRunTime == DateTime.MinValue)
					m_LastRun.Text = BtStrings.IDS_NOW;
				else
				{
					lblLastRunPrompt.Visible = false;
					m_LastRun.Visible = false;
					lblStatusPrompt.Visible = false;
					m_Status.Text = string.Empty;
				}
				m_errorLink.Visible = false;
			}
			else
			{
				m_LastRun.Text = info.LastRunTime.ToString();
				lblStatusPrompt.Visible = true;
				if (info.Passed == true)
					m_Status.Text = BtStrings.IDS_TASKSUCCESS;
				else
					m_Status.Text = BtStrings.IDS_ERROR;
			}
			// 
			// If there is an error message then place the 'link label
			// next to the run status label.
			// 
			if (m_Status.Text == BtStrings.IDS_ERROR)
			{
				if (!string.IsNullOrEmpty(info.ErrorMessage))
				{
					m_errorLink.Location = new System.Drawing.Point(
							m_Status.Location.X + m_Status.Size.Width + 2
							, m_Status.Location.Y);
					m_errorLink.Visible = true;
				}
				else
					m_errorLink.Visible = false;
			}
			else
				m_errorLink.Visible = false;
			UpdateStatusVisibility();
		}

		// The run status checker must avoid updating its own thread.
		private ERunState UpdateCurrentRunState()
		{

			// A PrepareRun state not owned by a commanded operation is returned unchanged without
			// polling. Otherwise queued status and plan info are polled before the state is
			// decided under the lock.
			bool bSegment;
			// 
			// Lock out all run state updates while this function is being executed.
			// 
			lock (m_stateLock)
			{
				if (m_runState == ERunState.PrepareRun && m_bCommanded == false)
					return m_runState;
			}
			bSegment = false;
			if (m_bCommanded == true)
				UpdateQueuedStatus();
			bSegment = UpdateCurrentMaintenanceInfo();
			// 
			// Lock out all run state updates while this function is being executed.
			// 
			lock (m_stateLock)
			{
				// While this application has commanded a plan that the service has not yet
				// reported as queued, the state stays PrepareRun. Later ticks keep polling the
				// queued status until it latches.
				if (m_bCommanded == true && m_bQueued == false)
					m_runState = ERunState.PrepareRun;
				else
					m_runState = bSegment ? ERunState.Running : ERunState.NotRunning;
				return m_runState;
			}
		}
		private void UpdateQueuedStatus()
		{
			// Skips the query when the state is already latched, nothing was commanded, or no plan
			// id is held. A status other than NotQueued latches m_bQueued.
			if (m_bQueued == true || m_bCommanded == false
					|| m_runningPlan == DbMaintenanceInfo.UninitializedId)
				return;
			ServerStatelessConnection connection = m_ClientHelper.DataServiceConnection;
			Exception outerException = null;
			if (connection == null)
				return;
			EPlanRunStatus planRunStatus = connection.GetPlanRunStatus(m_runningPlan, out outerException);
			if (planRunStatus != EPlanRunStatus.NotQueued)
				m_bQueued = true;
		}
		private bool UpdateControlEnabledState()
		{
			// Makes the whole control follow the parent form's database connection. It returns
			// true only on a change, for example going from enabled to disconnected.
			if (m_bMaintenanceEnabled == false || m_parentForm == null)
				return false;

			bool bPreviousState = this.Enabled;
			this.Enabled = m_parentForm.IsConnected;
			return !(bPreviousState == this.Enabled);
		}
		private void UpdateControlStates()
		{
			// Setup and Run need write access and the checkbox. Backup, Restore and Purge need
			// only write access. Every button except Setup also needs the control to be idle.
			bool bDbEnabled = !m_bReadOnly && m_DBEnabled.Checked;
			bool bNotInProcess = (m_operation == ECurrentOperation.None);

			m_Setup.Enabled		= bDbEnabled;
			m_Run.Enabled		= bDbEnabled && bNotInProcess;
			m_Backup.Enabled	= (m_bReadOnly == false) && bNotInProcess;
			m_Restore.Enabled	= (m_bReadOnly == false) && bNotInProcess;
			m_Purge.Enabled		= (m_bReadOnly == false) && bNotInProcess;

			m_Setup.Invalidate();
			m_Run.Invalidate();
			m_Backup.Invalidate();
			m_Restore.Invalidate();
			m_Purge.Invalidate();
			this.Update();
		}
		private void UpdateShowState()
		{
			// Priority order: a commanded operation first, then the unchecked box, then the
			// service and database connections when a parent form and helper are present, then the
			// run state. PrepareRun and Running both map to the Running layout.
			if (m_bCommanded)
			{
				if (m_operation == ECurrentOperation.RunNow)
					m_showState = EStatusShowState.RunNow;
				else
					m_showState = EStatusShowState.Commanded;
				return;
			}
			if (m_DBEnabled.Checked == false)
			{
				m_showState = EStatusShowState.Invisible;
				return;
			}
			if (m_parentForm != null && m_ClientHelper != null)
			{
				if (!m_ClientHelper.TestServiceConnection())
				{
					m_showState = EStatusShowState.ServiceNotConnected;
					return;
				}
				if (!m_parentForm.IsConnected)
				{
					m_showState = EStatusShowState.DBNotConnected;
					return;
				}
				if (CurrentRunState == ERunState.PrepareRun)
				{
					m_showState = EStatusShowState.Running;
					return;
				}
				if (CurrentRunState == ERunState.Running)
				{
					m_showState = EStatusShowState.Running;
					return;
				}
				m_showState = EStatusShowState.Normal;
				return;
			}
			// 
			// If this is the case then the program is running in the
			// server system and main database is directly accessible.
			// 
			if (CurrentRunState == ERunState.PrepareRun)
			{
				m_showState = EStatusShowState.Running;
				return;
			}
			if (CurrentRunState == ERunState.Running)
			{
				m_showState = EStatusShowState.Running;
				return;
			}
			m_showState = EStatusShowState.Normal;
		}
		private void UpdateStatusControls()
		{
			// Commanded moves the status prompt and progress image up to the schedule row and
			// hides the schedule, next-run and last-run rows and the Run button. RunNow keeps the
			// original rows. Running collapses like Commanded except for reindex and custom plans.
			UpdateShowState();
			System.Drawing.Point pt;
			bool bVisible = true;
			switch (m_showState)
			{
				case EStatusShowState.Invisible:
					gbMaintenanceStatus.Visible = false;
					return;
				case EStatusShowState.Commanded:
					gbMaintenanceStatus.Visible = true;
					bVisible = false;
					lblStatusPrompt.Location = lblSchedulePrompt.Location;
					lblStatusPrompt.Text = BtStrings.IDS_STATUS;
					m_progress.Location = new System.Drawing.Point(m_progress.Location.X, m_Schedule.Location.Y);
					pt = m_progress.Location;
					// The status label sits 2 pixels right of the progress image; an image at X =
					// 10 with width 16 puts the status at X = 28.
					pt = new System.Drawing.Point(pt.X + m_progress.Size.Width + 2, m_progress.Location.Y);
					m_Status.Location = pt;
					m_progress.Visible = true;
					break;
				case EStatusShowState.RunNow:
					{
						lblStatusPrompt.Location = m_lblStatusLoc;
						m_progress.Location = m_progressLoc;
						m_progress.Visible = true;
						pt = m_progress.Location;
						pt = new System.Drawing.Point(pt.X + m_progress.Size.Width + 2, m_progress.Location.Y);
						m_Status.Location = pt;
						lblStatusPrompt.Text = BtStrings.IDS_STATUS;
					}
					break;
				case EStatusShowState.Running:
					{
						if (m_currInfo.PlanType == EMaintenanceTypes.Reindex
								|| m_currInfo.PlanType == EMaintenanceTypes.Custom)
							lblStatusPrompt.Location = m_lblStatusLoc;
						else
						{
							m_progress.Location = m_Schedule.Location;
							lblStatusPrompt.Location = lblSchedulePrompt.Location;
							bVisible = false;
						}
						pt = m_progress.Location;
						pt = new System.Drawing.Point(pt.X + m_progress.Size.Width + 2, m_progress.Location.Y);
						m_Status.Location = pt;
						m_progress.Visible = true;
						lblStatusPrompt.Text = BtStrings.IDS_STATUS;
					}
					break;
				default:
				case EStatusShowState.Normal:
					gbMaintenanceStatus.Visible = true;
					lblStatusPrompt.Location		= m_lblStatusLoc;
					lblStatusPrompt.Text			= m_sLblStatus;
					m_Status.Location				= m_statusLoc;
					m_progress.Location				= m_progressLoc;
					m_progress.Visible				= false;
					break;
			}
			lblNextRunPrompt.Visible		= bVisible;
			m_NextRun.Visible				= bVisible;
			lblLastRunPrompt.Visible		= bVisible;
			m_LastRun.Visible				= bVisible;
			lblSchedulePrompt.Visible		= bVisible;
			m_Schedule.Visible				= bVisible;
			m_Run.Visible					= bVisible;
		}
		private void UpdateStatusVisibility()
		{
			// An empty status text hides both the status label and its prompt, so clearing the
			// text is enough to hide the row.
			bool bVisible		= !string.IsNullOrEmpty(m_Status.Text);
			lblStatusPrompt.Visible = bVisible;
			m_Status.Visible		= bVisible;
		}
		#endregion Update controls

		#region PrepareToRun, PrepareSettings
		private void PrepareToRun(ECurrentOperation op, bool bCommanded)
		{
			// The timer stops and the cycle count resets first, so no tick sees a half-built
			// state. The operation and commanded flag are set before UpdateStatusControls because
			// UpdateShowState reads them.
			m_runTimer.Stop();
			m_cycleCount = 0;

			m_operation = op;
			m_bCommanded = bCommanded;
			CurrentRunState = ERunState.PrepareRun;

			EnableRunButtons(false);
			UpdateStatusControls();

			// Placeholder info: backup, purge and restore get a name from the plan type, a
			// service-started run copies the current info, and run-now uses the plan name.
			DbMaintenanceInfo info = new DbMaintenanceInfo();
			switch (op)
			{
				case ECurrentOperation.Backup:
					info.PlanType		= EMaintenanceTypes.Backup;
					info.Name			= Utils.NameFromPlanType(info.PlanType);
					break;
				case ECurrentOperation.Purge:
					info.PlanType		= EMaintenanceTypes.Purge;
					info.Name			= Utils.NameFromPlanType(info.PlanType);
					break;
				case ECurrentOperation.Restore:
					info.PlanType		= EMaintenanceTypes.Restore;
					info.Name			= Utils.NameFromPlanType(info.PlanType);
					break;
				case ECurrentOperation.Running:
					info.CopyVitals(m_currInfo);
					break;
				default:
					info.Name			= m_origInfo.Name;
					break;
			}

			// MinValue times make UpdateStatusFields show "immediately" and "now", and keep
			// UpdateStatusPanel from copying this placeholder into m_origInfo.
			info.ScheduledTime		= DateTime.MinValue;
			info.NextRunTime		= DateTime.MinValue;
			
			m_updateCount			= 0;
			UpdateStatusPanel(info, false);

			m_errorLink.Visible		= false;
			m_Status.Text			= BtStrings.IDS_RUNNING;

			UpdateStatusVisibility();
			m_Name.Invalidate();
			m_errorLink.Invalidate();
			// The state ends as Running. The next tick turns it back into PrepareRun while a
			// commanded plan is not yet queued. Callers restart the timer and store the plan id
			// after this returns.
			CurrentRunState = ERunState.Running;
			this.Update();
		}
		private string PrepareSettings()
		{
			// Wraps m_task in a one-element task array with maintenance enabled and serializes it.
			// The caller stops when the result is empty.
			XmlDataService xmlDoc = new XmlDataService();

			// 
			// Create an xml framework within which to contain the connection values.
			// 
			if (xmlDoc.Maintenance == null)
				xmlDoc.Maintenance = new DataServiceMaintenance();
			xmlDoc.Maintenance.Enable = true;
			xmlDoc.Maintenance.Tasks = new DataServiceMaintenanceTasksTask[1];
			xmlDoc.Maintenance.Tasks[0] = m_task;
			return XmlDataService.Serialize(xmlDoc);
		}
		#endregion PrepareToRun, PrepareSettings

		#region ShowErrorMessage
		private void ShowErrorMessage(string sCommand, Exception ex)
		{
			m_bCommanded = false;
			m_bQueued = false;
			// 
			// Handle the ref int case first.
			// 
			if (m_runningPlan == int.MaxValue)
				SeagullMessage.Show(SeagullMessage.MsgNum.DbRunAlreadyRunning);
			else if (ex == null || ex is System.Runtime.Remoting.RemotingException)
				SeagullMessage.Show(SeagullMessage.MsgNum.DataServiceNotRunning
						, sCommand, BtStrings.IDS_DATASERVICE_NAME, Utils.LocalMachineName);
			else if (ex != null)
				SeagullMessage.Show(SeagullMessage.MsgNum.DbRunFailure, sCommand, ex.Message);
			UpdateStatusPanel(m_origInfo, true);
		}
		#endregion ShowErrorMessage

		#region UpdateCurrentMaintenanceInfo
		private bool UpdateCurrentMaintenanceInfo()
		{
			// Without a service connection it reports not in process, which the tick treats as
			// NotRunning.
			if (m_ClientHelper == null || m_ClientHelper.DataServiceConnection == null)
				return false;

			// 
			// Determine if the operation has been completed.
			// 
			DbMaintenanceInfo info = m_maintenanceHelper.GetCurrentMaintenanceInfo(m_runningPlan);
			bool bInprocess = false;

			// When the helper returns no info for the plan id, the parent form's info is used
			// instead and the plan counts as not in process. Either result is copied into
			// m_currInfo.
			if (info != null)
				bInprocess = DbMaintenanceInfo.IsInProcess(info.RunStatus);
			else if (m_parentForm != null)
			{
				info = new DbMaintenanceInfo();
				m_parentForm.GetMaintenanceInfo(info);
			}
			if (info != null)
				m_currInfo.CopyVitals(info);
			return bInprocess;
		}
		#endregion UpdateCurrentMaintenanceInfo

		#region EnableMaintenanceImmediately()
		private void EnableMaintenanceImmediately(bool bOnOff)
		{
			// Sends the enabled flag, with EnableSpecified set, to the service. When enabling, it
			// includes the current task, or the default task when no task and no known plan id
			// exist. When disabling, it includes the task if there is one.
			XmlDataService xmlDoc = new XmlDataService();
			bool bLocallyValid = false;

			// 
			// Create an xml framework within which to contain the connection values.
			// 
			if (xmlDoc.Maintenance == null)
				xmlDoc.Maintenance = new DataServiceMaintenance();
			xmlDoc.Maintenance.Enable = bOnOff;
			xmlDoc.Maintenance.EnableSpecified = true;
			if (bOnOff)
			{
				if (m_task != null)
				{
					xmlDoc.Maintenance.Tasks = new DataServiceMaintenanceTasksTask[1];
					xmlDoc.Maintenance.Tasks[0] = m_task;
					bLocallyValid = true;
				}
				else if (m_origInfo == null || DbMaintenanceInfo.IsUninitializedId(m_origInfo.ID))
				{
					if (m_task == null && m_ClientHelper != null)
						m_task = m_ClientHelper.GetDefaultMaintenanceTask();
					if (m_task != null)
					{
						xmlDoc.Maintenance.Tasks = new DataServiceMaintenanceTasksTask[1];
						xmlDoc.Maintenance.Tasks[0] = m_task;
						bLocallyValid = true;
					}
				}
			}
			else
			if (m_task != null)
			{
				xmlDoc.Maintenance.Tasks = new DataServiceMaintenanceTasksTask[1];
				xmlDoc.Maintenance.Tasks[0] = m_task;
			}
			string settings = XmlDataService.Serialize(xmlDoc);
			if (!string.IsNullOrEmpty(settings) && m_ClientHelper != null
					&& m_ClientHelper.DataServiceConnection != null)
			{
				SetPropertiesResult result = m_ClientHelper.DataServiceConnection.SetServiceProperties(settings, null, 1);
				// Plans are refreshed only when enabling with a task and the service accepted it;
				// a disable never triggers the refresh or the pause.
				if (bLocallyValid && result == SetPropertiesResult.Success)
				{
					Exception ex = null;
					m_ClientHelper.DataServiceConnection.RefreshMaintanancePlans(out ex);
					Thread.Sleep(100);
				}
			}
		}
		#endregion EnableMaintenanceImmediately()

		#endregion Private Impementation

	}
}
