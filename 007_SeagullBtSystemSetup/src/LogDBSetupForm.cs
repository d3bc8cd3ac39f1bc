/*
 * Runs the dialog that sets up the log database across its tab pages, each hosting one control
 * that implements ILogDBSetupTabPage. When the form is first shown it checks the edition, connects
 * a ServiceClientHelper and checks the user's permission. It then may run the database wizard, and
 * Reload prepares the tabs. A TemplateThread with this form as its worker then refreshes three
 * shared info objects in the background, and the tab controls read copies of them through the
 * Get*Info methods under the same locks. A wizard started with LaunchWizard runs as a separate
 * process, which OnApplicationIdle polls until it exits, then reconnects and reloads.
 */
namespace Seagull.BtSystem.Setup
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.IO;
    using System.Data.Common;

    using System.Windows.Forms;
    using System.ComponentModel;

    using Seagull.BtSystem;

    using Seagull.BtSystem.Client;
    using Seagull.BtSystem.UI;
    using Seagull.BtSystem.Support;
    using System.Security.Principal;

    public partial class LogDBSetupForm : Form, IThreadWorker
    {
        #region Private Attributes
        /// <summary>
        /// Connection-string keys read through DbConnectionStringBuilder, whose key lookup ignores
        /// case, so "Data Source" in the stored string still matches.
        /// </summary>
        internal static readonly string DATA_SOURCE = "data source";
        internal static readonly string INITIAL_CATALOG = "initial catalog";
        /// <summary>
        /// Time allowed for the update thread to stop, used for every Stop call in this class.
        /// </summary>
        internal static readonly double cnShutdownMsecs = 333; // 1/3 second

        /// <summary>
        /// Lower-cased once so IsMaintenanceEnabled can compare it with the lower-cased host part
        /// of the data source.
        /// </summary>
        private string m_MachineName = String.Empty;

        /// <summary>
        /// Replaced by a new instance on every ConnectToClientHelper call and stays null until the
        /// Shown handler connects.
        /// </summary>
        private ServiceClientHelper m_ClientHelper;

        /// <summary>
        /// Written by the update thread and read by the UI thread; each of these three objects is
        /// also the lock that guards it.
        /// </summary>
        private ConnectionInformation m_connInfo = new ConnectionInformation();
        private DbMaintenanceInfo m_maintenanceInfo = new DbMaintenanceInfo();
        private ServiceInformation m_serviceInfo = new ServiceInformation();

        /// <summary>
        /// Kept so Reload can recognise the maintenance page by name even while it is removed from
        /// the tab control.
        /// </summary>
        private TabPage m_LocalMaintenTabPage;

        private bool m_ReadOnly;
        /// <summary>
        /// When true, Execute refreshes only the service information and leaves the connection and
        /// maintenance data as they are.
        /// </summary>
        private bool m_SuspendDbUpdates = false;
        
        #endregion
        
        #region Public Methods
        /// <summary>
        /// The form starts fully transparent and hidden so the Shown handler can decide whether it
        /// is ever displayed, for example after a wizard run or a failed connection. The update
        /// thread is only created here; it is started later.
        /// </summary>
        public LogDBSetupForm()
        {
            InitializeComponent();
            m_MachineName = Utils.LocalMachineName.ToLowerInvariant();
            this.m_LocalMaintenTabPage = this.tpMaintenance;

            this.Icon = Seagull.BtSystem.UI.Properties.Resources.Database_Setup;
            this.Opacity =0;
            this.Hide();
            this.DoubleBuffered = true;

            // Makes this form the parent for messages from the named trace listener, if that
            // listener is registered as a SeagullMessageTraceListener.
            SeagullMessageTraceListener lstnr = LogPublisher.FindListener(Program.SeagullListenerName) as SeagullMessageTraceListener;
            if (lstnr != null)
            {
                lstnr.ParentForm = this;
            }
            PrepareUpdateThread();
        }
        /// <summary>
        /// Fills the caller's object while holding m_connInfo's lock, so the update thread cannot
        /// change the values part-way through the copy.
        /// </summary>
        public void GetConnectionInfo(ConnectionInformation connInfo)
        {
            lock (m_connInfo)
            {
                connInfo.CopyVitals(m_connInfo);
            }
        }
        public void GetMaintenanceInfo(DbMaintenanceInfo maintInfo)
        {
            lock (m_maintenanceInfo)
            {
                maintInfo.CopyVitals(m_maintenanceInfo);
            }
        }
        public void GetServiceInfo(ServiceInformation servInfo)
        {
            lock (m_serviceInfo)
            {
                servInfo.CopyVitals(m_serviceInfo);
            }
        }
        /// <summary>
        /// Builds the wizard's command-line arguments into the caller's list, clearing it first.
        /// For example, with UI culture de-DE, an upgrade and maintenance enabled it yields
        /// /Language=de-DE, /ParentHWND=&lt;handle&gt;, /Upgrade and /EnableMaintenance=true. Needs
        /// m_ClientHelper to be connected.
        /// </summary>
        public void PrepareWizardParams(List<String> wizParams, bool bUpgrade)
        {
            wizParams.Clear();
            // The invariant culture has an empty name, so no language argument is passed in that
            // case.
            if (!String.IsNullOrEmpty(Thread.CurrentThread.CurrentUICulture.Name))
            {
                wizParams.Add("/Language=" + Thread.CurrentThread.CurrentUICulture.Name);
            }
            wizParams.Add("/ParentHWND=" + this.Handle.ToInt32().ToString());
            if (bUpgrade)
            {
                wizParams.Add("/Upgrade");
            }
            if (m_ClientHelper.MaintenanceEnabled)
            {
                wizParams.Add("/EnableMaintenance=true");
            }
            else
            {
                wizParams.Add("/EnableMaintenance=false");
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Setting it also switches the window title between the normal and read-only resource
        /// strings; Reload passes the value on to every tab control.
        /// </summary>
        [DefaultValue(false)]
        [Category("Appearance")]
        public bool ReadOnly
        {
            get
            {
                return m_ReadOnly;
            }
            set
            {
                m_ReadOnly = value;

                if(m_ReadOnly == true)
                    this.Text = global::Seagull.BtSystem.BtStringResources.BtStrings.IDS_SYSTEM_DB_SETUP_READONLY_NAME;
                else
                    this.Text = global::Seagull.BtSystem.BtStringResources.BtStrings.IDS_SYSTEM_DB_SETUP_NAME;
            }
        }

        /// <summary>
        /// Always the normal name, whatever ReadOnly is.
        /// </summary>
        public string Title
        {
            get
            {
                return BtSystem.BtStringResources.BtStrings.IDS_SYSTEM_DB_SETUP_NAME;
            }
        }

        /// <summary>
        /// Base name only; the help handler turns it into a localized file name for the current
        /// culture.
        /// </summary>
        public string HelpFile
        {
            get
            {
                return "BtSystem.Configure.chm";
            }
        }
        internal ServiceClientHelper ClientHelper
        {
            get { return m_ClientHelper; }
        }
        /// <summary>
        /// Read under the same lock the update thread uses when it writes m_connInfo.
        /// </summary>
        internal bool IsConnected
        {
            get
            {
                bool bConnected; 
                lock (m_connInfo)
                {
                    bConnected = m_connInfo.IsConnected;
                }
                return bConnected;
            }
        }
        /// <summary>
        /// Write-only here; it is read on the update thread in Execute.
        /// </summary>
        internal bool SuspendDbUpdates
        {
            set { m_SuspendDbUpdates = value; }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The order matters: stop any running update thread, check the edition, connect, then
        /// either go read-only without permission or run the wizard, and only after that reload the
        /// tabs and start the thread. Each failed check closes the form before anything else runs.
        /// </summary>
        private void LogDBSetupForm_Shown(object sender, EventArgs e)
        {
            this.ReadOnly = false;
            if (!DesignMode && m_updateThread.IsAlive)
            {
                m_updateThread.Stop(TimeSpan.FromMilliseconds(cnShutdownMsecs));
            }

            if (MaintenanceHelper.IsRequiredEdition() == false)
            {
                Close();
                return;
            }

            if (ConnectToClientHelper() == false)
            {
                Close();
                return;
            }

            string needPermission;
            string applicationName;
            if (MaintenanceHelper.HasAdministerPermission(out needPermission, out applicationName) == false)
            {
                SeagullMessage.Show(SeagullMessage.MsgNum.SECURITY_NO_PERMISSION, WindowsIdentity.GetCurrent().Name, needPermission, applicationName);
                this.ReadOnly = true;
                // Opacity 0 means the form has not been made visible yet, so it is shown here for
                // read-only use.
                if (this.Opacity == 0)
                {
                    this.Opacity = 100;
                    Show();
                }
            }
            else
            {
                RunWizard();
                // RunWizard makes the form visible unless it closed it after a failed reconnect,
                // so an Opacity still at 0 means the form is closing and nothing more should load.
                if (this.Opacity == 0)
                {
                    return;
                }
            }

            Reload();

            if (!DesignMode)
            {
                m_updateThread.Start();
            }
            // Lets OnApplicationIdle poll for the end of a wizard process started by LaunchWizard.
            Application.Idle += new EventHandler(OnApplicationIdle);
        }

        private void LogDBSetupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A new delegate for the same method and target compares equal, so this removes the
            // handler added in the Shown handler.
            Application.Idle -= new EventHandler(OnApplicationIdle);
            if (!DesignMode && m_updateThread != null)
            {
                m_updateThread.Stop(TimeSpan.FromMilliseconds(cnShutdownMsecs));
            }
        }

        /// <summary>
        /// Tells the newly selected tab's control that it is now active; pages that do not have
        /// exactly one child are left alone.
        /// </summary>
        private void tcLogDBSetup_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabPage tabPage = this.tcLogDBSetup.SelectedTab;
            if (tabPage.Controls.Count == 1)
            {
                ILogDBSetupTabPage setupTab = tabPage.Controls[0] as ILogDBSetupTabPage;
                if (setupTab != null)
                    setupTab.Active(true);
            }
        }

        /// <summary>
        /// Keeps the user on the current tab while its control reports invalid input; otherwise the
        /// control is told it is no longer active.
        /// </summary>
        private void tcLogDBSetup_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            TabPage tabPage = this.tcLogDBSetup.SelectedTab;
            if (tabPage.Controls.Count == 1)
            {
                ILogDBSetupTabPage setupTab = tabPage.Controls[0] as ILogDBSetupTabPage;

                if (setupTab.IsValid() == false)
                {
                    e.Cancel = true;
                    return;
                }

                setupTab.Active(false);
            }
        }

        /// <summary>
        /// In read-only mode nothing is validated or saved. Otherwise every tab is validated before
        /// any is saved, so one invalid tab stops all saving and leaves the dialog open.
        /// </summary>
        private void m_SetupOK_Click(object sender, EventArgs e)
        {
            if(this.m_ReadOnly == true)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            
            foreach (TabPage tp in tcLogDBSetup.TabPages)
            {
                if (tp.Controls.Count == 1)
                {
                    ILogDBSetupTabPage setupTab = tp.Controls[0] as ILogDBSetupTabPage;
                    if (setupTab.IsValid() == false)
                        return;
                }
            }
            foreach (TabPage tp in tcLogDBSetup.TabPages)
            {
                if (tp.Controls.Count == 1)
                {
                    ILogDBSetupTabPage setupTab = tp.Controls[0] as ILogDBSetupTabPage;
                    if (setupTab != null)
                        setupTab.Save();
                }
            }

            // The maintenance plans are refreshed only when the service properties were accepted;
            // on failure an error is shown, and the connection is closed and the form shut in both
            // cases.
            if (m_ClientHelper.SubmitServiceProperties())
            {
                // cross fingers optimistically and update...
                if (m_ClientHelper.DataServiceConnection != null)
                {
                    Exception ex = null;
                    m_ClientHelper.DataServiceConnection.RefreshMaintanancePlans(out ex);
                }
                DialogResult = DialogResult.OK;
            }
            else
                SeagullMessage.Show(SeagullMessage.MsgNum.DATASERVICE_PROP_SET_FAILED, 
                    global::Seagull.BtSystem.BtStringResources.BtStrings.IDS_SYSTEM_DB_SETUP_NAME,
                    global::Seagull.BtSystem.BtStringResources.BtStrings.IDS_DATASERVICE_NAME);
            m_ClientHelper.DataServiceConnection.Disconnect();
            Close();
        }

        /// <summary>
        /// Lets each tab control discard its pending changes before the connection is closed.
        /// </summary>
        private void m_SetupCancel_Click(object sender, EventArgs e)
        {
            foreach (TabPage tp in tcLogDBSetup.TabPages)
            {
                if (tp.Controls.Count == 1)
                {
                    ILogDBSetupTabPage setupTab = tp.Controls[0] as ILogDBSetupTabPage;
                    if (setupTab != null)
                        setupTab.CancelSave();
                }
            }
            m_ClientHelper.DataServiceConnection.Disconnect();
            Close();
        }

        /// <summary>
        /// Chooses the help topic from the selected tab's Name; a page with any other name falls
        /// back to the introduction topic.
        /// </summary>
        private void m_SetupHelp_Click(object sender, EventArgs e)
        {
            System.Globalization.CultureInfo curCult = Application.CurrentCulture;
            string helpFile = UiHelper.GetLocalizedFilename(HelpFile, curCult, false);
            string helpTopic;
            TabPage tabPage = this.tcLogDBSetup.SelectedTab;
            switch (tabPage.Name)
            {
                case "tpDatabase":
                    helpTopic = "CommonFiles/HIDD_LogDatabase_Database.htm";
                    break;
                case "tpMaintenance":
                    helpTopic = "CommonFiles/HIDD_LogDatabase_Maintenance.htm";
                    break;
                case "tpService":
                    helpTopic = "CommonFiles/HIDD_LogDatabase_Service.htm";
                    break;
                default:
                    helpTopic = "CommonFiles/Introduction.htm";
                    break;
            }

            if (!(UiHelper.ShowHelpFileWithTopic(this, helpFile, helpTopic)))
            { 
                SeagullMessage.Show(SeagullMessage.MsgNum.HELP_FILE_NOT_LAUNCHED, helpFile); 
            }
        }
        /// <summary>
        /// The title-bar help button and the F1 help request both open the same topic as the Help
        /// button.
        /// </summary>
        private void LogDBSetupForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            m_SetupHelp_Click(sender, e);
        }

        private void LogDBSetupForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            m_SetupHelp_Click(sender, hlpevent);
        }

        /// <summary>
        /// Runs on each idle pass but acts only once the wizard process has exited. It then
        /// releases the process, reconnects with a new client helper and clears the cached
        /// connection info so old values from before the wizard are not shown. It then reloads the
        /// tabs, starts a freshly created update thread and re-enables the form that LaunchWizard
        /// disabled.
        /// </summary>
        private void OnApplicationIdle(object sender, EventArgs e)
        {
            if (m_wizardProc != null && m_wizardProc.HasExited)
            {
                m_wizardProc.Close();
                m_wizardProc = null;

                if (ConnectToClientHelper() == false)
                {
                    Close();
                    return;
                }
                lock (m_connInfo)
                {
                    m_connInfo.Clear();
                }
                Reload();
                PrepareUpdateThread();
                m_updateThread.Start();
                this.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }
        
        /// <summary>
        /// Makes every page large enough for its first control, then centres that control. For
        /// example, a 400x300 page holding a 420x290 control gives marginX 20 and marginY 0, so the
        /// form and tab control grow 20 pixels wide. The control is placed at Left (400+20-420)/2 =
        /// 0 and Top (300+0-290)/2 = 5. Each page must hold at least one control.
        /// </summary>
        private void adjustTabPage()
        {
            // Margins start at 0, so controls smaller than their page never shrink the form.
            int marginX = 0;
            int marginY = 0;
            this.SuspendLayout();
            this.tcLogDBSetup.SuspendLayout();
            for (int i = 0; i < this.tcLogDBSetup.TabPages.Count; i++)
            {
                TabPage tp = this.tcLogDBSetup.TabPages[i];
                marginX = Math.Max(tp.Controls[0].Width - tp.Width, marginX);
                marginY = Math.Max(tp.Controls[0].Height - tp.Height, marginY);
            }
            this.Width += marginX;
            this.tcLogDBSetup.Width += marginX;
            this.Height += marginY;
            this.tcLogDBSetup.Height += marginY;
            for (int i = 0; i < this.tcLogDBSetup.TabPages.Count; i++)
            {
                TabPage tp = this.tcLogDBSetup.TabPages[i];
                // The margin is added to the page size to allow for the width and height the tab
                // control has just gained.
                tp.Controls[0].Left = (tp.Width + marginX - tp.Controls[0].Width) / 2;
                tp.Controls[0].Top = (tp.Height + marginY - tp.Controls[0].Height) / 2;
            }
            this.tcLogDBSetup.ResumeLayout();
            this.ResumeLayout();
        }

        /// <summary>
        /// Shows or hides the maintenance tab, enabling its control only when maintenance is
        /// possible. It then resizes and gives each tab control this form and the current ReadOnly
        /// value, activating only the first tab. It runs after every connect, so it must cope with
        /// the maintenance page being present or absent.
        /// </summary>
        private void Reload()
        {
            bool bVisible = true;
            bool bEnabled = IsMaintenanceEnabled(out bVisible);
            if(bVisible == true)
            {
                if (this.tcLogDBSetup.Contains(this.tpMaintenance) == false)
                {
                    // The maintenance page always goes back at index 1, right after the database
                    // page at index 0.
                    this.tcLogDBSetup.TabPages.Insert(1, this.tpMaintenance);
                }

                TabPage tpFirst = this.tcLogDBSetup.TabPages[1];
                if (tpFirst.Name == m_LocalMaintenTabPage.Name)
                {
                    if (tpFirst.Controls.Count == 1)
                    {
                        MaintenanceControl maintControl = tpFirst.Controls[0] as MaintenanceControl;
                        if (maintControl != null)
                        {
                            maintControl.Enabled = bEnabled;
                            maintControl.MaintenanceEnabled = bEnabled;
                        }
                    }
                }
            }
            else
            {
                this.tcLogDBSetup.TabPages.Remove(this.tpMaintenance);
            }
            adjustTabPage();
            
            for (int i = 0; i < this.tcLogDBSetup.TabPages.Count; i++)
            {
                if (this.tcLogDBSetup.TabPages[i].Controls.Count == 1)
                {
                    ILogDBSetupTabPage setupTab = this.tcLogDBSetup.TabPages[i].Controls[0] as ILogDBSetupTabPage;
                    if (setupTab != null)
                    {
                        setupTab.Init(this);
                        setupTab.ReadOnly = this.m_ReadOnly;
                        
                        if (i == 0)
                        {
                            setupTab.Active(true);
                        }
                    }
                }
            }
            tcLogDBSetup.SelectedIndex = 0;
        }

        /// <summary>
        /// Maintenance is visible only when the connection string has a data source whose host part
        /// is the local machine. The return value also needs the database to be configured whenever
        /// tab 0 holds a DatabaseControl.
        /// </summary>
        private bool IsMaintenanceEnabled(out bool bVisible)
        {
            bVisible = true;

            DbConnectionStringBuilder cb = new DbConnectionStringBuilder();
            cb.ConnectionString = m_ClientHelper.GetConnectionString();
            if (!cb.ContainsKey(LogDBSetupForm.DATA_SOURCE))
            {
                bVisible = false;
            }
            else
            {
                string ds = cb[LogDBSetupForm.DATA_SOURCE] as string;

                if (ds == null)
                {
                    bVisible = false;
                }
                else
                {
                    ds = ds.ToLowerInvariant();

                    // Cuts off a named instance, so "MYPC\SQLEXPRESS" becomes "mypc" before it is
                    // compared with the local machine name or the localhost constant.
                    int ind = ds.IndexOf('\\');
                    if (ind != -1)
                    {
                        ds = ds.Substring(0, ind);
                    }

                    if (ds != ConnectionInformation.LOCALHOST && Utils.CompareNetBiosName(ds, m_MachineName) == false)
                    {
                        bVisible = false;
                    }
                }
            }

            DatabaseControl dbControl = GetDatabaseTabControl();
            // Without a DatabaseControl on tab 0, the result is just the visibility check.
            if (dbControl == null)
                return bVisible;
            return (bVisible && IsDatabaseConfigured());
        }

        /// <summary>
        /// Assumes the maintenance page sits at index 1; gives null if the control there is of
        /// another type.
        /// </summary>
        private MaintenanceControl GetMaintenanceTabControl()
        {
            return this.tcLogDBSetup.TabPages[1].Controls[0] as MaintenanceControl;
        }

        /// <summary>
        /// Assumes the database page sits at index 0; gives null if the control there is of another
        /// type.
        /// </summary>
        private DatabaseControl GetDatabaseTabControl()
        {
            return this.tcLogDBSetup.TabPages[0].Controls[0] as DatabaseControl;
        }

        /// <summary>
        /// Runs the wizard when the database is not configured or the user agreed to an upgrade.
        /// The form is made invisible while it runs, and is shown afterwards unless the reconnect
        /// failed. In that case the form is closed with Opacity left at 0, which the Shown handler
        /// checks.
        /// </summary>
        private void RunWizard()
        {
            bool bUpgrade = false;
            bool bDbConfigured = UpgradeTest(out bUpgrade);
            if (!bDbConfigured || (bDbConfigured && bUpgrade))
            {
                this.Opacity = 0;
                // On Windows releases with major version 6 or later, the form is also hidden
                // rather than only made transparent.
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    this.Hide();
                }
                try
                {
                    List<String> wizParams = new List<String>();
                    PrepareWizardParams(wizParams, bUpgrade);
                    SeagullAppManager.RunDatabaseWizard(wizParams.ToArray());
                    if (!ConnectToClientHelper())
                    {
                        Close();
                        return;
                    }
                }
                catch (SeagullMessageException ex)
                {
                    if (ex.Parameters.Length > 0)
                        SeagullMessage.Show(ex.MsgNum, ex.Parameters);
                    else
                        SeagullMessage.Show(ex.MsgNum);
                }
            }
            if (this.Opacity == 0)
            {
                this.Opacity = 100;
                Show();
            }
        }

        /// <summary>
        /// Starts the wizard as a separate process without waiting for it. The form is disabled and
        /// the update thread stopped until OnApplicationIdle sees the process exit. If the launch
        /// throws, the thread and the form are brought back at once.
        /// </summary>
        internal void LaunchWizard()
        {
            this.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            m_updateThread.Stop(TimeSpan.FromMilliseconds(cnShutdownMsecs));
            bool bUpgrade = false;
            // May ask the user about an upgrade; its configured result is not needed, because the
            // wizard is launched either way.
            UpgradeTest(out bUpgrade);
            try
            {
                List<String> wizParams = new List<String>();
                PrepareWizardParams(wizParams, bUpgrade);
                m_wizardProc = SeagullAppManager.LaunchDatabaseWizardProcess(wizParams.ToArray());
            }
            catch (SeagullMessageException ex)
            {
                if (ex.Parameters.Length > 0)
                    SeagullMessage.Show(ex.MsgNum, ex.Parameters);
                else
                    SeagullMessage.Show(ex.MsgNum);
                PrepareUpdateThread();
                m_updateThread.Start();
                this.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns whether the database is configured. bUpgrade becomes true only when it is
        /// configured, the service reports that an upgrade is needed and the user answers Yes;
        /// answering No shows the postponement message instead.
        /// </summary>
        private bool UpgradeTest(out bool bUpgrade)
        {
            bool bDbConfigured = IsDatabaseConfigured();
            bUpgrade = false;
            if (bDbConfigured && m_ClientHelper.IsDbUpgradeRequired(null))
            {
                if (SeagullMessage.Show(SeagullMessage.MsgNum.DATABASE_REQUIRED_UPGRADE,
                    global::Seagull.BtSystem.BtStringResources.BtStrings.IDS_SYSTEM_DATABASE) == DialogResult.Yes)
                {
                    bUpgrade = true;
                }
                else
                {
                    SeagullMessage.Show(SeagullMessage.MsgNum.DATABASE_POSTPONE_UPGRADE,
                        global::Seagull.BtSystem.BtStringResources.BtStrings.IDS_SYSTEM_DATABASE);
                }
            }
            return bDbConfigured;
        }

        /// <summary>
        /// Always replaces the client helper with a new one. The || means the data service options
        /// are only requested once Connect has succeeded, and a null options result counts as a
        /// failure. The failure message names either the local machine or the remote host.
        /// </summary>
        private bool ConnectToClientHelper()
        {
            m_ClientHelper = null;
            m_ClientHelper = new ServiceClientHelper();
            if (m_ClientHelper.Connect() == false ||
                null == m_ClientHelper.DataServiceConnection.GetDataServiceOptions(false, -1))
            {
                if (Utils.EqualInvariantCultureIgnoreCase(m_ClientHelper.Host.Name, ConnectionInformation.LOCALHOST))
                {
                    SeagullMessage.Show(SeagullMessage.MsgNum.SERVICECLIENTHELPER_CONNECT_SERVICE_LOCAL,
                        UiHelper.AppName,
                        global::Seagull.BtSystem.BtStringResources.BtStrings.IDS_DATASERVICE_NAME,
                        Utils.LocalMachineName);
                }
                else
                {
                    SeagullMessage.Show(SeagullMessage.MsgNum.SERVICECLIENTHELPER_CONNECT_HOST_FAIL,
                        UiHelper.AppName,
                        global::Seagull.BtSystem.BtStringResources.BtStrings.IDS_DATASERVICE_NAME,
                        m_ClientHelper.Host.GetFullName());
                }
                return false;
            }
            return true;
        }
 
        /// <summary>
        /// Starts from the service's own SystemDbIsSetup flag and can only turn it to false: a
        /// missing connection string, or one lacking either the server or the catalog, counts as
        /// not configured. For example, "data source=srv;initial catalog=" gives false because the
        /// catalog is empty.
        /// </summary>
        private bool IsDatabaseConfigured()
        {
            if (m_ClientHelper == null || m_ClientHelper.DataServiceConnection == null)
                return false;

            bool bDbConfigured = false;
            string server = String.Empty;
            string catalog = String.Empty;
            if (m_ClientHelper.Connect() && m_ClientHelper.Contract != null)
            {
                if (m_ClientHelper.Settings != null)
                {
                    bDbConfigured = m_ClientHelper.Settings.SystemDbIsSetup;
                }
                    
                // verify by parsing the connection string
                if (m_ClientHelper.ConnectionStr != null)
                {
                    DbConnectionStringBuilder cb = new DbConnectionStringBuilder();
                    cb.ConnectionString = m_ClientHelper.ConnectionStr;
                    if (cb.ContainsKey(DATA_SOURCE))
                    {
                        server = cb[DATA_SOURCE] as string;
                    }
                    if (cb.ContainsKey(INITIAL_CATALOG))
                    {
                        catalog = cb[INITIAL_CATALOG] as string;
                    }
                    if (String.IsNullOrEmpty(server) || String.IsNullOrEmpty(catalog))
                        bDbConfigured = false;
                }
                else
                {
                    bDbConfigured = false;
                }
            }
            return bDbConfigured;
        }

        /// <summary>
        /// Asks the security manager without refreshing from the server, using the first open form,
        /// if any, as the parent window. On failure it returns the permission and application texts
        /// for the error message; on success both are empty strings.
        /// </summary>
        private bool HasAdministerPermission(out string permission, out string application)
        {
            bool hasPermission;
            using (Seagull.Security.SecurityManager security = new Seagull.Security.SecurityManager())
            {
                IntPtr hParentWindow = Application.OpenForms.Count == 0 ? IntPtr.Zero : Application.OpenForms[0].Handle;
                bool authenticationRequired = false;
                hasPermission = security.HasPermission(
                    Seagull.Security.SecurityPermission.DBAdminister, 
                    hParentWindow, 
                    false, // do not refresh from server
                    out authenticationRequired);
            }
            if (hasPermission == false)
            {
                permission = Seagull.Security.SecurityManager.SecurityPermissionText(Seagull.Security.SecurityPermission.DBAdminister);
                application = Seagull.Security.SecurityManager.SecurityApplicationText(Seagull.Security.SecurityApplication.XmlDataServer);
            }
            else
            {
                permission = String.Empty;
                application = String.Empty;
            }
            return hasPermission;
        }

        #endregion

        #region IThreadWorker

        /// <summary>
        /// The update thread's worker is never reset; Initialize and Shutdown always report
        /// success.
        /// </summary>
        public bool NeedsReset
        {
            get
            {
                return false;
            }
        }
        public bool Initialize(TemplateThread context)
        {
            return true;
        }
        /// <summary>
        /// One background pass. Service information is refreshed even while database updates are
        /// suspended; the connection and maintenance data are not.
        /// </summary>
        public bool Execute(TemplateThread context)
        {
            if (context == null)
                return false;

            UpdateServiceInformation();
            if (m_SuspendDbUpdates)
                return true;
            UpdateConnectionInfo();
            UpdateMaintenanceInformation();
            return true;
        }
        public bool Reset(TemplateThread context)
        {
            return false;
        }
        public bool Shutdown(TemplateThread context)
        {
            return true;
        }
        /// <summary>
        /// Exceptions reported by the thread are ignored.
        /// </summary>
        public void OnException(Exception ex)
        {
            return;
        }
        /// <summary>
        /// Stops and drops any existing thread before creating a new one with this form as its
        /// worker, so a restart always uses a fresh TemplateThread.
        /// </summary>
        private void PrepareUpdateThread()
        {
            if (m_updateThread != null)
            {
                m_updateThread.Stop(TimeSpan.FromMilliseconds(cnShutdownMsecs));
                m_updateThread = null;
            }
            m_updateThread = new TemplateThread();
            m_updateThread.Worker = this;
            m_updateThread.SyncroTimeout = TimeSpan.FromMilliseconds(500);
        }
	    
	    /// <summary>
	    /// Gathers the server, catalog, configured flag, schema version and connection status
	    /// first, then writes them all to m_connInfo in one locked call, so readers never see a mix
	    /// of old and new values. If the helper cannot connect, the defaults are written: empty
	    /// strings, null flag and version, NotConnected.
	    /// </summary>
	    private void UpdateConnectionInfo()
        {
            if (m_ClientHelper == null || m_ClientHelper.DataServiceConnection == null)
                return;

            bool? bDbConfigured = null;
            string server = String.Empty;
            string catalog = String.Empty;
            float? version = null;
            ConnectionStatus connectStatus = ConnectionStatus.NotConnected;
            
            if (m_ClientHelper.Connect() && m_ClientHelper.Contract != null)
            {
                m_ClientHelper.GetDatabaseVersion();
                if (m_ClientHelper.Contract.Database != null)
                {
                    string dbVersion = m_ClientHelper.Contract.Database.Version;
                    if (!String.IsNullOrEmpty(dbVersion))
                    {
                        /// Enterprise edition schema's version is "0905" instead of "9.05", Local Edition is "9.05"
                        try
                        {
                            // A dotted value such as "9.05" is parsed directly; an undotted one
                            // such as "0905" is read as 905 and divided by 100, which also gives
                            // 9.05. An unparseable value leaves the version null.
                            if (dbVersion.IndexOf('.') >= 0)
                                version = float.Parse(dbVersion, System.Globalization.CultureInfo.InvariantCulture);
                            else
                                version = float.Parse(dbVersion) / 100;
                        }
                        catch (FormatException)
                        {
                            version = null;
                        }
                    }
                }
                if (m_ClientHelper.Settings != null)
                {
                    bDbConfigured = m_ClientHelper.Settings.SystemDbIsSetup;
                    
                    // verify by testing the connection
                    bool passwprdExpired = false;
                    // The status becomes OK only when the service says the database is set up and
                    // a test connection with the stored connection string succeeds.
                    if (bDbConfigured.Value == true && m_ClientHelper.TestDbAccess(m_ClientHelper.ConnectionStr, out passwprdExpired))
                    {
                        connectStatus = ConnectionStatus.OK;
                    }
                }

                // verify by parsing the connection string
                if (m_ClientHelper.ConnectionStr != null)
                {
                    DbConnectionStringBuilder cb = new DbConnectionStringBuilder();
                    cb.ConnectionString = m_ClientHelper.ConnectionStr;
                    if (cb.ContainsKey(LogDBSetupForm.DATA_SOURCE))
                    {
                        server = cb[LogDBSetupForm.DATA_SOURCE] as string;
                    }
                    if (cb.ContainsKey(LogDBSetupForm.INITIAL_CATALOG))
                    {
                        catalog = cb[LogDBSetupForm.INITIAL_CATALOG] as string;
                    }
                }
            }
            lock (m_connInfo)
            {
                m_connInfo.UpdateValues(server, catalog, bDbConfigured, version, connectStatus);
            }
        }

        /// <summary>
        /// Fetches the scheduled plan information and copies it under the lock. A null reply leaves
        /// the previous values in place, while having no service connection copies in an empty
        /// DbMaintenanceInfo.
        /// </summary>
        private void UpdateMaintenanceInformation()
        {
            DbMaintenanceInfo maintInfo = new DbMaintenanceInfo();
            if (m_ClientHelper.DataServiceConnection != null)
            {
                Exception ex = null;

                maintInfo = m_ClientHelper.DataServiceConnection.GetScheduledPlanInfo(0, 120, ref ex);
            }

            if (maintInfo == null)
                return;

            lock (m_maintenanceInfo)
            {
               m_maintenanceInfo.CopyVitals(maintInfo);
            }
        }

        /// <summary>
        /// Treats the service as running only when it returns settings, taking the version and
        /// account from them; otherwise the service is recorded as stopped with empty version and
        /// account.
        /// </summary>
        private void UpdateServiceInformation()
        {
            ServiceStatus serviceStatus = ServiceStatus.Stopped;
            string version = String.Empty;
            string account = String.Empty;
            DataServiceSettings settings = m_ClientHelper.GetLatestSettings();
            if (settings != null)
            {
                version = settings.ServiceVersion;
                account = settings.ServiceAccount;
                serviceStatus = ServiceStatus.Running;
            }
            lock (m_serviceInfo)
            {
                m_serviceInfo.UpdateValues(
                    "IDS_DATASERVICE_NAME",
                    version,
                    serviceStatus,
                    account);
            }
        }
        #endregion
    }
}
