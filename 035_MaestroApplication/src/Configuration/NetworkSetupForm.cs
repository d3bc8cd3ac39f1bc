/*
 * A modal dialog for the network settings (TCP port, connections per second, data storage choice),
 * for importing, exporting and resetting alert and inventory settings, and for saving a snapshot
 * of the network data. NetworkSetupForm_Load reads the current values into fields and controls.
 * The radio buttons and the database dialog change only _connectionString. buttonOK_Click then
 * compares each value with its loaded copy and applies only what changed. The checked list sets
 * _processEvents and _processInventory, and the reset, import and export handlers read those two
 * flags to decide which categories to touch.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Maestro.Application.Properties;
using Maestro.Library;
using Maestro.Library.Networking;
using Maestro.Library.Networking.Configuration;

namespace Maestro.Application.Configuration
{
	public class NetworkSetupForm : Form
	{
		IContainer components;
		Button buttonOK;
		Button buttonCancel;
		GroupBox groupBoxNetworkSettings;
		Label labelTCPPort;
		NumericUpDown numericTCPPort;
		GroupBox groupBoxDataStorage;
		RadioButton radioButtonSQLServer;
		RadioButton radioButtonDistributedBetweenClients;
		Button buttonDatabaseSetup;
		TabControl networkSettingsTabControl;
		TabPage tabNetwork;
		Button buttonResetToDefault;
		TabPage tabAdministration;
		GroupBox groupBoxSettings;
		CheckedListBox checkedListBoxSettings;
		Button buttonResetToDefaults;
		Button buttonExport;
		Button buttonImport;
		OpenFileDialog ImportFileDialog;
		SaveFileDialog ExportFileDialog;
		/// <summary>
		/// The connection string as loaded, compared with _connectionString in buttonOK_Click to
		/// decide whether the print manager must be told of a new connection.
		/// </summary>
		string _oldConnectionString;
		string _connectionString;
		/// <summary>
		/// Holds the last connection string accepted in the database dialog; it stays null until
		/// that dialog returns OK, so choosing SQL before then leaves OK disabled.
		/// </summary>
		string _databaseConnectionString;
		InventoryManager _inventoryManager = InventoryManager.Instance;
		DataManager _dataManager = DataManager.Instance;
		/// <summary>
		/// Port and rate as loaded; buttonOK_Click acts on each only when the control value differs
		/// from these.
		/// </summary>
		int _oldPort;
		int _oldMaximumConnectionsPerSecond;
		/// <summary>
		/// Both flags start false and are set only by checkedListBoxSettings_ItemCheck; they choose
		/// which categories reset, import and export handle.
		/// </summary>
		bool _processInventory;
		bool _processEvents;
		Label labelMaxConnections;
		NumericUpDown numericMaxConnections;
		TableLayoutPanel layoutDialog;
		FlowLayoutPanel flowLayoutPanel1;
		Button buttonHelp;
		TabPage tabDiagnostics;
		TableLayoutPanel tableLayoutPanel1;
		Label labelDiagnosticsHelp;
		Button buttonSaveNetworkSnapshot;

		public NetworkSetupForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Disposes the designer container only on an explicit dispose, then lets the base form
		/// release its handle.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			var componentResources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkSetupForm));
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxNetworkSettings = new System.Windows.Forms.GroupBox();
			this.numericMaxConnections = new System.Windows.Forms.NumericUpDown();
			this.labelMaxConnections = new System.Windows.Forms.Label();
			this.buttonResetToDefault = new System.Windows.Forms.Button();
			this.numericTCPPort = new System.Windows.Forms.NumericUpDown();
			this.labelTCPPort = new System.Windows.Forms.Label();
			this.groupBoxDataStorage = new System.Windows.Forms.GroupBox();
			this.buttonDatabaseSetup = new System.Windows.Forms.Button();
			this.radioButtonSQLServer = new System.Windows.Forms.RadioButton();
			this.radioButtonDistributedBetweenClients = new System.Windows.Forms.RadioButton();
			this.networkSettingsTabControl = new System.Windows.Forms.TabControl();
			this.tabNetwork = new System.Windows.Forms.TabPage();
			this.tabAdministration = new System.Windows.Forms.TabPage();
			this.groupBoxSettings = new System.Windows.Forms.GroupBox();
			this.buttonResetToDefaults = new System.Windows.Forms.Button();
			this.buttonExport = new System.Windows.Forms.Button();
			this.buttonImport = new System.Windows.Forms.Button();
			this.checkedListBoxSettings = new System.Windows.Forms.CheckedListBox();
			this.tabDiagnostics = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.labelDiagnosticsHelp = new System.Windows.Forms.Label();
			this.buttonSaveNetworkSnapshot = new System.Windows.Forms.Button();
			this.ImportFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.ExportFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.layoutDialog = new System.Windows.Forms.TableLayoutPanel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.groupBoxNetworkSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericMaxConnections)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericTCPPort)).BeginInit();
			this.groupBoxDataStorage.SuspendLayout();
			this.networkSettingsTabControl.SuspendLayout();
			this.tabNetwork.SuspendLayout();
			this.tabAdministration.SuspendLayout();
			this.groupBoxSettings.SuspendLayout();
			this.tabDiagnostics.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.layoutDialog.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			componentResources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			componentResources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// groupBoxNetworkSettings
			// 
			componentResources.ApplyResources(this.groupBoxNetworkSettings, "groupBoxNetworkSettings");
			this.groupBoxNetworkSettings.Controls.Add(this.numericMaxConnections);
			this.groupBoxNetworkSettings.Controls.Add(this.labelMaxConnections);
			this.groupBoxNetworkSettings.Controls.Add(this.buttonResetToDefault);
			this.groupBoxNetworkSettings.Controls.Add(this.numericTCPPort);
			this.groupBoxNetworkSettings.Controls.Add(this.labelTCPPort);
			this.groupBoxNetworkSettings.Name = "groupBoxNetworkSettings";
			this.groupBoxNetworkSettings.TabStop = false;
			// 
			// numericMaxConnections
			// 
			componentResources.ApplyResources(this.numericMaxConnections, "numericMaxConnections");
			this.numericMaxConnections.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
			this.numericMaxConnections.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericMaxConnections.Name = "numericMaxConnections";
			this.numericMaxConnections.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// labelMaxConnections
			// 
			componentResources.ApplyResources(this.labelMaxConnections, "labelMaxConnections");
			this.labelMaxConnections.Name = "labelMaxConnections";
			// 
			// buttonResetToDefault
			// 
			componentResources.ApplyResources(this.buttonResetToDefault, "buttonResetToDefault");
			this.buttonResetToDefault.Name = "buttonResetToDefault";
			this.buttonResetToDefault.UseVisualStyleBackColor = true;
			this.buttonResetToDefault.Click += new System.EventHandler(this.buttonResetToDefault_Click);
			// 
			// numericTCPPort
			// 
			componentResources.ApplyResources(this.numericTCPPort, "numericTCPPort");
			this.numericTCPPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
			this.numericTCPPort.Name = "numericTCPPort";
			this.numericTCPPort.Value = new decimal(new int[] {
            7170,
            0,
            0,
            0});
			// 
			// labelTCPPort
			// 
			componentResources.ApplyResources(this.labelTCPPort, "labelTCPPort");
			this.labelTCPPort.Name = "labelTCPPort";
			// 
			// groupBoxDataStorage
			// 
			componentResources.ApplyResources(this.groupBoxDataStorage, "groupBoxDataStorage");
			this.groupBoxDataStorage.Controls.Add(this.buttonDatabaseSetup);
			this.groupBoxDataStorage.Controls.Add(this.radioButtonSQLServer);
			this.groupBoxDataStorage.Controls.Add(this.radioButtonDistributedBetweenClients);
			this.groupBoxDataStorage.Name = "groupBoxDataStorage";
			this.groupBoxDataStorage.TabStop = false;
			// 
			// buttonDatabaseSetup
			// 
			componentResources.ApplyResources(this.buttonDatabaseSetup, "buttonDatabaseSetup");
			this.buttonDatabaseSetup.Name = "buttonDatabaseSetup";
			this.buttonDatabaseSetup.UseVisualStyleBackColor = true;
			this.buttonDatabaseSetup.Click += new System.EventHandler(this.buttonDatabaseSetup_Click);
			// 
			// radioButtonSQLServer
			// 
			componentResources.ApplyResources(this.radioButtonSQLServer, "radioButtonSQLServer");
			this.radioButtonSQLServer.Name = "radioButtonSQLServer";
			this.radioButtonSQLServer.UseVisualStyleBackColor = true;
			this.radioButtonSQLServer.CheckedChanged += new System.EventHandler(this.radioButtonSQLServer_CheckedChanged);
			// 
			// radioButtonDistributedBetweenClients
			// 
			componentResources.ApplyResources(this.radioButtonDistributedBetweenClients, "radioButtonDistributedBetweenClients");
			this.radioButtonDistributedBetweenClients.Checked = true;
			this.radioButtonDistributedBetweenClients.Name = "radioButtonDistributedBetweenClients";
			this.radioButtonDistributedBetweenClients.TabStop = true;
			this.radioButtonDistributedBetweenClients.UseVisualStyleBackColor = true;
			this.radioButtonDistributedBetweenClients.CheckedChanged += new System.EventHandler(this.radioButtonDistributedBetweenClients_CheckedChanged);
			// 
			// networkSettingsTabControl
			// 
			this.networkSettingsTabControl.Controls.Add(this.tabNetwork);
			this.networkSettingsTabControl.Controls.Add(this.tabAdministration);
			this.networkSettingsTabControl.Controls.Add(this.tabDiagnostics);
			componentResources.ApplyResources(this.networkSettingsTabControl, "networkSettingsTabControl");
			this.networkSettingsTabControl.Name = "networkSettingsTabControl";
			this.networkSettingsTabControl.SelectedIndex = 0;
			// 
			// tabNetwork
			// 
			this.tabNetwork.Controls.Add(this.groupBoxNetworkSettings);
			this.tabNetwork.Controls.Add(this.groupBoxDataStorage);
			componentResources.ApplyResources(this.tabNetwork, "tabNetwork");
			this.tabNetwork.Name = "tabNetwork";
			this.tabNetwork.UseVisualStyleBackColor = true;
			// 
			// tabAdministration
			// 
			this.tabAdministration.Controls.Add(this.groupBoxSettings);
			componentResources.ApplyResources(this.tabAdministration, "tabAdministration");
			this.tabAdministration.Name = "tabAdministration";
			this.tabAdministration.UseVisualStyleBackColor = true;
			// 
			// groupBoxSettings
			// 
			componentResources.ApplyResources(this.groupBoxSettings, "groupBoxSettings");
			this.groupBoxSettings.Controls.Add(this.buttonResetToDefaults);
			this.groupBoxSettings.Controls.Add(this.buttonExport);
			this.groupBoxSettings.Controls.Add(this.buttonImport);
			this.groupBoxSettings.Controls.Add(this.checkedListBoxSettings);
			this.groupBoxSettings.Name = "groupBoxSettings";
			this.groupBoxSettings.TabStop = false;
			// 
			// buttonResetToDefaults
			// 
			componentResources.ApplyResources(this.buttonResetToDefaults, "buttonResetToDefaults");
			this.buttonResetToDefaults.Name = "buttonResetToDefaults";
			this.buttonResetToDefaults.UseVisualStyleBackColor = true;
			this.buttonResetToDefaults.Click += new System.EventHandler(this.buttonResetToDefaults_Click);
			// 
			// buttonExport
			// 
			componentResources.ApplyResources(this.buttonExport, "buttonExport");
			this.buttonExport.Name = "buttonExport";
			this.buttonExport.UseVisualStyleBackColor = true;
			this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
			// 
			// buttonImport
			// 
			componentResources.ApplyResources(this.buttonImport, "buttonImport");
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.UseVisualStyleBackColor = true;
			this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
			// 
			// checkedListBoxSettings
			// 
			componentResources.ApplyResources(this.checkedListBoxSettings, "checkedListBoxSettings");
			this.checkedListBoxSettings.CheckOnClick = true;
			this.checkedListBoxSettings.FormattingEnabled = true;
			this.checkedListBoxSettings.Name = "checkedListBoxSettings";
			this.checkedListBoxSettings.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxSettings_ItemCheck);
			// 
			// tabDiagnostics
			// 
			this.tabDiagnostics.Controls.Add(this.tableLayoutPanel1);
			componentResources.ApplyResources(this.tabDiagnostics, "tabDiagnostics");
			this.tabDiagnostics.Name = "tabDiagnostics";
			this.tabDiagnostics.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel1
			// 
			componentResources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.labelDiagnosticsHelp, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.buttonSaveNetworkSnapshot, 0, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// labelDiagnosticsHelp
			// 
			componentResources.ApplyResources(this.labelDiagnosticsHelp, "labelDiagnosticsHelp");
			this.labelDiagnosticsHelp.ForeColor = System.Drawing.Color.Red;
			this.labelDiagnosticsHelp.Name = "labelDiagnosticsHelp";
			// 
			// buttonSaveNetworkSnapshot
			// 
			componentResources.ApplyResources(this.buttonSaveNetworkSnapshot, "buttonSaveNetworkSnapshot");
			this.buttonSaveNetworkSnapshot.Name = "buttonSaveNetworkSnapshot";
			this.buttonSaveNetworkSnapshot.UseVisualStyleBackColor = true;
			this.buttonSaveNetworkSnapshot.Click += new System.EventHandler(this.buttonSaveNetworkSnapshot_Click);
			// 
			// ImportFileDialog
			// 
			this.ImportFileDialog.DefaultExt = "xml";
			componentResources.ApplyResources(this.ImportFileDialog, "ImportFileDialog");
			this.ImportFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.ImportFileDialog_FileOk);
			// 
			// ExportFileDialog
			// 
			this.ExportFileDialog.DefaultExt = "xml";
			componentResources.ApplyResources(this.ExportFileDialog, "ExportFileDialog");
			// 
			// layoutDialog
			// 
			componentResources.ApplyResources(this.layoutDialog, "layoutDialog");
			this.layoutDialog.Controls.Add(this.flowLayoutPanel1, 0, 1);
			this.layoutDialog.Controls.Add(this.networkSettingsTabControl, 0, 0);
			this.layoutDialog.Name = "layoutDialog";
			// 
			// flowLayoutPanel1
			// 
			componentResources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this.buttonHelp);
			this.flowLayoutPanel1.Controls.Add(this.buttonCancel);
			this.flowLayoutPanel1.Controls.Add(this.buttonOK);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// buttonHelp
			// 
			componentResources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// NetworkSetupForm
			// 
			this.AcceptButton = this.buttonOK;
			componentResources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.layoutDialog);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "NetworkSetupForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.NetworkSetupForm_Load);
			this.groupBoxNetworkSettings.ResumeLayout(false);
			this.groupBoxNetworkSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericMaxConnections)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericTCPPort)).EndInit();
			this.groupBoxDataStorage.ResumeLayout(false);
			this.groupBoxDataStorage.PerformLayout();
			this.networkSettingsTabControl.ResumeLayout(false);
			this.tabNetwork.ResumeLayout(false);
			this.tabAdministration.ResumeLayout(false);
			this.groupBoxSettings.ResumeLayout(false);
			this.tabDiagnostics.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.layoutDialog.ResumeLayout(false);
			this.layoutDialog.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void NetworkSetupForm_Load(object sender, EventArgs e)
		{
			// The stored string has the form "type:remainder", for example "SQL:connection=...",
			// and GetConnectionType returns the part before the first colon.
			_connectionString = _dataManager.GetDatabaseConnection();
			_oldConnectionString = _connectionString;
			string type = GetConnectionType(_connectionString);
			// Any type other than "SQL", including null for a string with no colon, selects the
			// distributed option.
			if (type == "SQL")
			{
				// Changing Checked here raises radioButtonSQLServer_CheckedChanged; because
				// _databaseConnectionString is still null at load, that handler disables OK.
				radioButtonSQLServer.Checked = true;
				radioButtonDistributedBetweenClients.Checked = false;
			}
			else
			{
				radioButtonSQLServer.Checked = false;
				radioButtonDistributedBetweenClients.Checked = true;
			}

			_oldPort = LoadPort();
			numericTCPPort.Value = _oldPort;

			_oldMaximumConnectionsPerSecond = GlobalSettings.MaximumConnectionsPerSecond;
			numericMaxConnections.Value = _oldMaximumConnectionsPerSecond;

			// Alert settings are listed first and only when licensed; the inventory entry is added
			// after it, and ItemCheck maps list positions 0 and 1 to the two flags.
			if ( Licensing.IsFeatureLicensed( Licensing.MaestroFeature.Alerts ) )
				checkedListBoxSettings.Items.Add(Resources.alertSettings, true);

			checkedListBoxSettings.Items.Add(Resources.inventorySettings, true);
		}

		/// <summary>
		/// The button's DialogResult is OK, so the dialog closes after this handler. The three
		/// checks below are independent, and each one logs its own failure instead of stopping the
		/// others.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (_oldConnectionString != _connectionString)
			{
				try
				{
					// Only a changed connection string is sent to the print manager on this
					// computer; failures are traced, not shown to the user.
					PrintManagerProxy printManager = new PrintManagerProxy( Program.ComputerName );
					printManager.SetDatabaseConnection(_connectionString);
				}
				catch (DatabaseConnectionStringException dbCSEx)
				{
					if (TraceControl.TraceLevelSwitch.TraceError)
						Trace.TraceError("Error: Cannot execute SetDatabaseConnection().  Exception message: {0}\n", dbCSEx.Message);
				}
				catch (Exception ex)
				{
					if (TraceControl.TraceLevelSwitch.TraceError)
						Trace.TraceError("Error: Cannot execute SetDatabaseConnection().  Exception message: {0}\n", ex.Message);
				}
			}

			// A port change needs the service restarted so that it listens on the new port. Data
			// collection stops first, and the main form refreshes afterwards.
			if (_oldPort != (int)numericTCPPort.Value)
			{
				Cursor oldCursor = Cursor;
				Cursor = Cursors.WaitCursor;
				try
				{
					// stop data collection
					//
					MainForm.Instance.StopDataCollection();

					//
					// Stop the print manager and then start it back up.  This will have it listening on the new TCP port.
					ServiceController pmController = new ServiceController( Identity.Service.Name );
					// Stop is called only on a running service, and WaitForStatus blocks until it
					// has fully stopped, so the port is saved while the service is down.
					if (pmController.Status != ServiceControllerStatus.Stopped)
					{
						pmController.Stop();
						pmController.WaitForStatus( ServiceControllerStatus.Stopped );
					}
					

					//
					// Save new port number here after stopping the process and before starting it back up.
					SavePort();

					pmController.Start();
					// A short pause after Start, before the main form refresh.
					Thread.Sleep(500);

					MainForm.Instance.Refresh(false);
				}
				catch (Exception ex2)
				{
					string errorMessage = string.Format("NetworkSetupForm.buttonOK_Click   Error while changing port to {0}.  Exception message: {1}\n", (int)numericTCPPort.Value, ex2.Message );
					
					// The event log write has its own empty catch, so a logging failure still lets
					// the trace line run.
					try { Program.ApplicationEventLog.WriteEntry( errorMessage, EventLogEntryType.Error ); }
					catch {}

					if (TraceControl.TraceLevelSwitch.TraceError)
						Trace.TraceError( errorMessage );
				}
				finally
				{
					// Restores the cursor on success and on failure alike.
					Cursor = oldCursor;
				}
			}

			if ((int)numericMaxConnections.Value != _oldMaximumConnectionsPerSecond)
			{
				// The new rate is stored globally and pushed to the main form. The baseline is
				// then moved so that a second OK with no edits does nothing.
				GlobalSettings.MaximumConnectionsPerSecond = (int)numericMaxConnections.Value;
				MainForm.Instance.UpdateMaximumConnectionsPerSecond((int)numericMaxConnections.Value);

				_oldMaximumConnectionsPerSecond = (int)numericMaxConnections.Value;
			}
		}

		private void radioButtonDistributedBetweenClients_CheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonDistributedBetweenClients.Checked)
			{
				// Picking distributed storage always gives a usable string, so OK is re-enabled
				// even if the SQL path had disabled it.
				_connectionString = Storage.LocalConnectionString;
				buttonOK.Enabled = true;
			}
		}

		/// <summary>
		/// Runs on both check and uncheck. OK is enabled only if the database dialog has already
		/// produced a connection string, and database setup is available only while SQL is
		/// selected.
		/// </summary>
		private void radioButtonSQLServer_CheckedChanged(object sender, EventArgs e)
		{
			if (_databaseConnectionString != null && !_databaseConnectionString.Equals(string.Empty))
			{
				buttonOK.Enabled = true;
				_connectionString = _databaseConnectionString;
			}
			else
				buttonOK.Enabled = false;

			buttonDatabaseSetup.Enabled = radioButtonSQLServer.Checked;
		}

		private void buttonDatabaseSetup_Click(object sender, EventArgs e)
		{
			DatabaseSetupForm frm = new DatabaseSetupForm();
			string dataStorageType, storageConnectionString;
			// When the current string is a parsed "SQL" string, the dialog is prefilled with its
			// decrypted server, user, password and database.
			if (ParseEncryptedConnectionString(_connectionString, out dataStorageType, out storageConnectionString))
			{
				if (dataStorageType == "SQL")
				{
					// Populate the dialog with the current parameters
					//
					string server, userID, password, database;
					GetSqlServerConnectionParameters(storageConnectionString, out server, out userID, out password, out database);
					frm.Server = server;
					frm.UserID = userID;
					frm.Password = password;
					frm.Database = database;
				}
			}

			if (frm.ShowDialog(this) == DialogResult.OK)
			{
				if (frm.Server != null && frm.Database != null && frm.UserID != null)
				{
					// For example server "DB1", user "app", database "Inv" gives
					// "server=DB1;uid=app;pwd=...;database=Inv", the same four-part order that
					// GetSqlServerConnectionParameters reads back.
					string connectionString =	"server="   + frm.Server + ";" +
												"uid="      + frm.UserID + ";" +
												"pwd="      + frm.Password + ";" +
												"database=" + frm.Database;
					
					// The plain string is encrypted and prefixed with "SQL:connection=".
					// ParseEncryptedConnectionString later decrypts everything after the first
					// '='.
					_connectionString = "SQL" + ":connection=" + Encryption.Encrypt(connectionString);
				}
				// Even when a field was null and _connectionString was not rebuilt, OK re-enables
				// and the current string becomes the database choice.
				buttonOK.Enabled = true;
				_databaseConnectionString = _connectionString;
			}
			else if (frm.DialogResult == DialogResult.Abort)
			{
				// Abort clears the database choice and disables OK; Cancel leaves the previous
				// state untouched.
				buttonOK.Enabled = false;
				_databaseConnectionString = null;
			}
		}

		private int LoadPort()
		{
			// Reads the port currently stored by the networking channel.
			return Maestro.Library.Networking.Channel.Port;
		}

		private void SavePort()
		{
			// Called by buttonOK_Click between stopping and restarting the service.
			Maestro.Library.Networking.Channel.SetPort( (int)numericTCPPort.Value ); 
		}

		private string GetConnectionType(string wholeEncryptedConnectionString)
		{
			if (wholeEncryptedConnectionString != null)
			{
				string[] connParts = wholeEncryptedConnectionString.Split(':');
				// At least two colon-separated parts are required, so "local" with no colon
				// returns null while "local:" returns "local".
				if (connParts.Length >= 2)
				{
					// type, remainder
					//
					return connParts[0];
				}
			}

			return null;
		}

		/// <summary>
		///		Return the SQL Server connection parameters from a normal, dissected, 4-part connection string (i.e. server=ServerName;uid=UID;pwd=Password;database=Database)
		/// </summary>
		private void GetSqlServerConnectionParameters(string connectionString, out string server, out string userId, out string password, out string database)
		{
			// Every output starts as an empty string, so any part that fails to parse comes back
			// as "".
			server = "";
			userId = "";
			password = "";
			database = "";

			if (connectionString != null)
			{
				string[] connParts = connectionString.Split(';');
				// server, uid, pwd, db
				//
				if (connParts.Length == 4)
				{
					string aServer		= connParts[0];
					string[] aServerTokens	= aServer.Split('=');
					if (aServerTokens.Length == 2)
						server = aServerTokens[1];

					string anID			= connParts[1];
					string[] anIDTokens	= anID.Split('=');
					if (anIDTokens.Length == 2)
						userId = anIDTokens[1];

					string aPassword		= connParts[2];
					string[] aPasswordTokens	= aPassword.Split('=');
					if (aPasswordTokens.Length == 2)
						password = aPasswordTokens[1];

					string aDatabase		= connParts[3];
					string[] aDatabaseTokens	= aDatabase.Split('=');
					if (aDatabaseTokens.Length == 2)
						database = aDatabaseTokens[1];
				}
			}
		}

		
		// e.g. parse each of the following forms:
		//
		//	FormID		FormToken	<conn>
		//	local:		"local:		<conn>				e.g. local		C:\Program Files\...
		//	SQL:		SQL:connection<conn>				e.g. connection	server=MY;uid=sa;pwd=password;database=Maestro
		//	OleDB		OleDB:connection<conn>				e.g. connection	Microsoft..."
		private bool ParseEncryptedConnectionString(string encryptedConnString, out string dataStorageType, out string connectionString)
		{
			// The storage type is the text before the first colon, matched without regard to case.
			const int formIDTerminator = (int)':';		// FormID delimiter

			bool parsedOK = false;
			dataStorageType = null;
			connectionString = "";


			// Special form: encConnString == `local:`  ... this appears to happen from time to time
			//
			if (encryptedConnString != null)
			{
				// Find first-time init.  e.g. (local:) (i.e. with no <conn> tag following the colon)
				//
				int	FORM_ID_LAST_POS = encryptedConnString.IndexOf((char)formIDTerminator);
				// A colon at index 0 means there is no type name, so the method returns false.
				if (FORM_ID_LAST_POS > 0)
				{
					bool bEncrypted					= false;

					dataStorageType					= encryptedConnString.Substring(0, FORM_ID_LAST_POS);
					if (Utility.EqualInvariantCultureIgnoreCase(dataStorageType, "local"))
					{
						if (encryptedConnString.Length > FORM_ID_LAST_POS)
						{
							// Local strings are not encrypted; the text after the colon is trimmed
							// and returned as is.
							connectionString = encryptedConnString.Substring(FORM_ID_LAST_POS + 1).Trim();
							parsedOK = true;			// with no matching assertion of "local=<conn>",  
														// it probably means that the last time Maestro was
														// run, the "Local" option was chosen.
						}
					}
					else if (Utility.EqualInvariantCultureIgnoreCase(dataStorageType, "SQL"))
						bEncrypted					= true;
					else if (Utility.EqualInvariantCultureIgnoreCase(dataStorageType, "OleDB"))
						bEncrypted					= true;

					// SQL and OleDB strings are decrypted from the text after the first '=', so
					// "SQL:connection=ABC" yields type "SQL" and the decryption of "ABC".
					if (bEncrypted)		// decrypt local=, SQL=, OleDB=
					{
						// User equation forms - clear them out first.
						//
						int	FORM_ID_TOKEN_LAST_POS		= encryptedConnString.IndexOf((char)'=');
						if (encryptedConnString.Length > FORM_ID_TOKEN_LAST_POS)
						{
							string connStrEncrypted		= encryptedConnString.Substring(FORM_ID_TOKEN_LAST_POS + 1).Trim();
							connectionString			= Encryption.Decrypt(connStrEncrypted);
							parsedOK					= true;
						}
					}
				}
			}

			// Returns false for an unknown type, but dataStorageType is still set to the text
			// before the colon.
			return parsedOK;
		}

		private void buttonResetToDefault_Click(object sender, EventArgs e)
		{
			numericTCPPort.Value = Maestro.Library.Networking.Channel.DefaultPort;
			// Resets the rate to 4, inside the control's range of 1 to 16.
			numericMaxConnections.Value = 4;
		}

		private void buttonImport_Click(object sender, EventArgs e)
		{
			if( ImportFileDialog.ShowDialog( this ) == DialogResult.OK )
			{
				Import( ImportFileDialog.FileName );
			}
		}

		private void buttonExport_Click(object sender, EventArgs e)
		{
			if( ExportFileDialog.ShowDialog( this ) == DialogResult.OK )
			{
				Export( ExportFileDialog.FileName );
			}
		}

		/// <summary>
		/// The confirmation lists only the selected categories, and the notice afterwards names
		/// only those that reset without error.
		/// </summary>
		private void buttonResetToDefaults_Click(object sender, EventArgs e)
		{
							
			string confirmResetSettingsMessage = "";

			if ( _processEvents )
				confirmResetSettingsMessage += Resources.confirmResetAlertSettings + "\n\n";
			if ( _processInventory )
				confirmResetSettingsMessage += Resources.confirmResetInventoryItems + "\n\n";

			confirmResetSettingsMessage += Resources.proceedPrompt;


			if ( MessageUtility.Confirm( confirmResetSettingsMessage.Trim(), MessageID.ResetSettings ) )
			{
				string resetSettingsMessage = Resources.notifyReset + "\n\n";
                
				if ( _processEvents )
				{
					EventConfigurationManager eventConfigurationManager = new EventConfigurationManager();
					eventConfigurationManager.GetXML();
					XmlDocument settingsDoc = new XmlDocument();
					// Events are reset by loading the default settings XML and passing it to
					// UpdateXML. On failure the error is shown and alert settings are left out of
					// the notice.
					settingsDoc.LoadXml( SettingsManager.GetEventSettingsDefaults() );
					try
					{
						eventConfigurationManager.UpdateXML( settingsDoc );
						resetSettingsMessage += Resources.alertSettings + "\n";
					}
					catch (Exception ex)
					{
						MessageUtility.Error( ex.Message );
					}
				}
                
				if ( _processInventory )
				{
					_inventoryManager.ResetToDefaults();
					resetSettingsMessage += Resources.inventorySettings;
				}

				MessageUtility.Notify( resetSettingsMessage.Trim(), MessageID.ResetSettings );
			}
		}

		/// <summary>
		/// Returns "s" only for counts above one; callers add a noun only when its count is
		/// positive.
		/// </summary>
		private string Plural(int count)
		{
			if (count > 1)
				return "s";
			else
				return "";
		}

		private void Export( string fileName )
		{
			// Builds a document with a "MaestroSettings" root, to which the SettingsManager
			// exports and the EventRouter copy are added.
			XmlDocument settingsDoc = new XmlDocument();
			XmlDeclaration xmldecl = settingsDoc.CreateXmlDeclaration("1.0", "utf-8", null);
			settingsDoc.AppendChild( xmldecl );
			XmlElement rootNode = settingsDoc.CreateElement( "MaestroSettings" );
			settingsDoc.AppendChild( rootNode );

			int itemCount = 0;
			int targetCount = 0;
			int typeCount = 0;
			int locationCount = 0;
			string notifyExportMessage = Resources.notifyExport + "\n\n";

			if ( _processInventory )
			{
				//
				// Export inventory items
				//
				SettingsManager.ExportInventoryItems( settingsDoc, _inventoryManager.DataSet );
				// Each count is taken by tag name across the whole document so far, just after its
				// section is exported.
				XmlNodeList itemNodes = settingsDoc.GetElementsByTagName( "ItemDefinition" );
				if ( itemNodes != null )
					itemCount = itemNodes.Count;

				//
				// Export inventory types
				//
				SettingsManager.ExportInventoryTypes( settingsDoc, _inventoryManager.GetItemTypes() );
				XmlNodeList typeNodes = settingsDoc.GetElementsByTagName( "ItemType" );
				if ( typeNodes != null )
					typeCount = typeNodes.Count;

				//
				// Export inventory locations
				//
				SettingsManager.ExportInventoryLocations( settingsDoc, _inventoryManager.GetItemTypes() );
				XmlNodeList locationNodes = settingsDoc.GetElementsByTagName( "ItemLocation" );
				if ( locationNodes != null )
					locationCount = locationNodes.Count;

			}

			if ( _processEvents )
			{
				//
				// Export event configuration
				//
				EventConfigurationManager eventConfigurationManager = new EventConfigurationManager();
				XmlDocument eventConfigDoc = eventConfigurationManager.GetXML();
				if ( eventConfigDoc != null )
				{
					// The event router's children are copied under a new "EventRouter" element,
					// and the "Target" elements inside it give the alert count.
					XmlElement eventConfigRoot = eventConfigDoc[ "EventRouter" ];
					if ( eventConfigRoot != null )
					{
						XmlElement exportEventRoot = settingsDoc.CreateElement( "EventRouter" );
						exportEventRoot.InnerXml = eventConfigRoot.InnerXml;
						rootNode.AppendChild( exportEventRoot );

						XmlNodeList targetNodes = settingsDoc.GetElementsByTagName( "Target" );
						if ( targetNodes != null )
							targetCount = targetNodes.Count;
					}
				}
			}

			// The file is written only if at least one count is positive. The notice is still
			// shown when nothing was written.
			if (targetCount > 0 || itemCount > 0 || typeCount > 0 || locationCount > 0)
				settingsDoc.Save( fileName );

			if (targetCount > 0)
				notifyExportMessage += Resources.alertSettings + " (" + targetCount + " " + Resources._Target + Plural(targetCount) + ")\n";

			// For example 3 items, 0 types and 1 location give "(3 <item>s, 1 <location>)"; the
			// flag inserts a comma only between entries that are present.
			if (itemCount > 0 || typeCount > 0 || locationCount > 0)
			{
				notifyExportMessage += Resources.inventorySettings + " (";
				bool wroteInventoryContentToMessage = false;
				if (itemCount > 0)
				{
					notifyExportMessage += itemCount + " " + Resources._Item + Plural(itemCount);
					wroteInventoryContentToMessage = true;
				}
				if (typeCount > 0)
				{
					if (wroteInventoryContentToMessage)
						notifyExportMessage += ", ";
					notifyExportMessage += typeCount + " " + Resources._Type + Plural(typeCount);
					wroteInventoryContentToMessage = true;
				}
				if (locationCount > 0)
				{
					if (wroteInventoryContentToMessage)
						notifyExportMessage += ", ";
					notifyExportMessage += locationCount + " " + Resources._Location + Plural(locationCount);
				}
				notifyExportMessage += ")";
			}
		
			MessageUtility.Notify( notifyExportMessage.Trim(), MessageID.ExportSettings );
		}

		private void Import( string fileName )
		{
			XmlDocument settingsDoc = new XmlDocument();
			// With no resolver, loading does not fetch external resources that the file refers to.
			settingsDoc.XmlResolver = null;
			try
			{
				string notifyImportMessage = Resources.notifyImport + "\n\n";

				settingsDoc.Load( fileName );
				// A file whose root is not "MaestroSettings" shows the import error instead of
				// changing anything.
				XmlElement maestroSettings = settingsDoc["MaestroSettings"];
    
				if (maestroSettings != null)
				{
					int itemCount = 0;
					int targetCount = 0;
					int typeCount = 0;
					int locationCount = 0;

					if ( _processInventory )
					{
						//
						// Import inventory items
						//
						NetworkDataSet itemsDataSet = SettingsManager.ImportInventoryItems( settingsDoc );
						// A null data set means that section was absent; its count stays 0. Items
						// are merged, while types and locations are saved.
						if ( itemsDataSet != null )
						{
							_inventoryManager.MergeInventoryItems( itemsDataSet );
							itemCount = itemsDataSet.ItemDefinition.Rows.Count;
						}
        
						//
						// Import inventory types
						//
						NetworkDataSet typesDataSet = SettingsManager.ImportInventoryTypes( settingsDoc );
						if ( typesDataSet != null )
						{
							_inventoryManager.SaveItemTypes( typesDataSet );
							typeCount = typesDataSet.ItemType.Rows.Count;
						}

						//
						// Import inventory locations
						//
						NetworkDataSet locationsDataSet = SettingsManager.ImportInventoryLocations( settingsDoc );
						if ( locationsDataSet != null )
						{
							_inventoryManager.SaveItemLocations( locationsDataSet );
							locationCount = locationsDataSet.ItemLocation.Rows.Count;
						}
					}

					if ( _processEvents )
					{
						//
						// Import event configuration
						//
						XmlElement eventRouterSection = maestroSettings[ "EventRouter" ];
						if ( eventRouterSection != null )
						{
							XmlDocument eventConfigDoc = new XmlDocument();
							// The EventRouter element is reloaded as its own document so that
							// ImportXML receives it as the root; its return value is the number of
							// targets imported.
							eventConfigDoc.LoadXml( eventRouterSection.OuterXml );
							EventConfigurationManager eventConfigurationManager = new EventConfigurationManager();
							try
							{
								targetCount = eventConfigurationManager.ImportXML( eventConfigDoc );
							}
							catch (Exception ex)
							{
								MessageUtility.Error( ex.Message );
							}
						}
					}

					bool wroteMessage = false;

					if (targetCount > 0)
					{
						notifyImportMessage += Resources.alertSettings + " (" + targetCount + " " + Resources._Target + Plural(targetCount) + ")\n";
						wroteMessage = true;
					}

					if (itemCount > 0 || typeCount > 0 || locationCount > 0)
					{
						notifyImportMessage += Resources.inventorySettings + " (";
						bool wroteInventoryContentToMessage = false;
						if (itemCount > 0)
						{
							notifyImportMessage += itemCount + " " + Resources._Item + Plural(itemCount);
							wroteInventoryContentToMessage = true;
						}
						if (typeCount > 0)
						{
							if (wroteInventoryContentToMessage)
								notifyImportMessage += ", ";
							notifyImportMessage += typeCount + " " + Resources._Type + Plural(typeCount);
							wroteInventoryContentToMessage = true;
						}
						if (locationCount > 0)
						{
							if (wroteInventoryContentToMessage)
								notifyImportMessage += ", ";
							notifyImportMessage += locationCount + " " + Resources._Location + Plural(locationCount);
						}
						notifyImportMessage += ")";
						wroteMessage = true;
					}

					// When nothing was counted, the notice ends with the "none" text instead of a
					// summary.
					if (!wroteMessage)
						notifyImportMessage += Resources._None;

					MessageUtility.Notify( notifyImportMessage.Trim(), MessageID.ImportSettings );
				}
				else
				{
					MessageBox.Show( Resources.importError, Resources.importErrorTitle );
				}
			}
			catch (XmlException ex)
			{
				if (TraceControl.TraceLevelSwitch.TraceError)
					Trace.TraceError("Error: Cannot execute XmlDocument.Load().  Exception message: {0}\n", ex.Message);
				MessageBox.Show( Resources.importError, Resources.importErrorTitle );
			}
		}

		private void checkedListBoxSettings_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// NewValue is used because ItemCheck fires before the item's state changes. Position 0
			// sets the events flag and position 1 the inventory flag.
			if (e.Index == 0)
				_processEvents = (e.NewValue == CheckState.Checked);
			else if (e.Index == 1)
				_processInventory = (e.NewValue == CheckState.Checked);

			// Import, export and reset stay enabled while at least one category is selected.
			bool enableButtons = _processEvents || _processInventory;

			buttonExport.Enabled = enableButtons;
			buttonImport.Enabled = enableButtons;
			buttonResetToDefaults.Enabled = enableButtons;
		}

		private void ImportFileDialog_FileOk(object sender, CancelEventArgs e)
		{

		}

		private void buttonSaveNetworkSnapshot_Click(object sender, EventArgs e)
		{
			if (ExportFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				// Writes the whole network data set as XML to the file picked in the export
				// dialog.
				DataSet backup = DataManager.Instance.Data;
				backup.WriteXml(ExportFileDialog.FileName);
			}
		}

		private void buttonHelp_Click( object sender, EventArgs e )
		{
			// Opens the help topic for this dialog.
			HelpUtility.ShowTopic("NetworkSetupForm.html");
		}
	}
}
