/*
 * Settings tab for the log database. It covers whether logging is cached, the minimum free disk
 * space in MB, and the message settings chosen in a dialog, and it shows the connection status.
 * Init stores the parent form and copies its client helper and title, then sets the free-space
 * range from the system drive's size. While the tab is active, a 500 ms timer asks the parent form
 * to fill the shared m_connInfo object, and its fields are copied into the status labels. Save
 * writes into the helper taken in Init, so Init with a non-null form must come first.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Setup
{
    public partial class DatabaseControl : UserControl, ILogDBSetupTabPage
    {
        LogDBSetupForm m_parentForm = null;
        string m_Title = string.Empty;
        /// <summary>
        /// Message settings object passed between the message dialog and Save; it is replaced only
        /// when the dialog returns OK.
        /// </summary>
        object m_MessagesType = null;
        bool m_bReadOnly = false;
        string m_sConnection = string.Empty;

        ServiceClientHelper m_ClientHelper = null;
        /// <summary>
        /// Filled by the parent form on each timer tick and read under a lock in RefreshStatusInfo.
        /// </summary>
        ConnectionInformation m_connInfo = new ConnectionInformation();

        /// <summary>
        /// Read-only disables the cache group, the wizard group and the message button, but leaves
        /// the status group live, and it turns Save into a no-op.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Category("Appearance")]
        public bool ReadOnly
        {
            get { return m_bReadOnly; }
            set
            {
                m_bReadOnly = value;
                gbCacheOptions.Enabled = !m_bReadOnly;
                gbDBConnWizard.Enabled = !m_bReadOnly;
                m_MsgSetup.Enabled = !m_bReadOnly;
            }
        }

        public DatabaseControl()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Parses the typed Text rather than Value, because the box may hold text that has not been
        /// committed yet. Empty or non-numeric text counts as invalid and resets the box to
        /// Minimum. A value out of range is clamped, so with a Maximum of 244198, typing 999999
        /// gives an error and sets 244198. Nothing is checked when caching is off.
        /// </summary>
        public bool IsValid()
        {
            Process currentProcess = Process.GetCurrentProcess();
            string sApplicationTitle = currentProcess.MainWindowTitle;
            decimal dValue = m_MinFreeSpace.Minimum;
            bool bValid = true;

            if (m_CacheLog.Checked)
            {
                if (m_MinFreeSpace.Text == string.Empty)
                {
                    bValid = false;
                }
                else
                {
                    try
                    {
                        dValue = decimal.Parse(m_MinFreeSpace.Text);
                        if (dValue < m_MinFreeSpace.Minimum)
                        {
                            bValid = false;
                            dValue = m_MinFreeSpace.Minimum;
                        }

                        if (dValue > m_MinFreeSpace.Maximum)
                        {
                            bValid = false;
                            dValue = m_MinFreeSpace.Maximum;
                        }
                    }
                    catch (FormatException)
                    {
                        bValid = false;
                    }
                }

                if (!bValid)
                {
                    // The message is given the maximum, and the clamped value is written back
                    // before focus returns to the box.
                    SeagullMessage.Show(
                                SeagullMessage.MsgNum.IDS_INV_CACHE_FREE_SPACE,
                                new string[] { m_MinFreeSpace.Maximum.ToString() }
                                );

                    m_MinFreeSpace.Value = dValue;
                    m_MinFreeSpace.Focus();
                }
            }

            return bValid;
        }

        public object GetValue()
        {
            DataServiceDatabaseCache dataServiceDatabaseCache = new DataServiceDatabaseCache();

            // Convert.ToInt32 rounds the decimal value, and the Specified flag is set so the value
            // counts as present.
            dataServiceDatabaseCache.StopIfFreeDiskSpaceLessThan = Convert.ToInt32(m_MinFreeSpace.Value);
            dataServiceDatabaseCache.StopIfFreeDiskSpaceLessThanSpecified = true;
            dataServiceDatabaseCache.Enable = m_CacheLog.Checked;

            return dataServiceDatabaseCache;
        }

        public object GetMessagesTypeValue()
        {
            return m_MessagesType;
        }

        public void Init(LogDBSetupForm theForm)
        {
            // A null form keeps any parent form stored by an earlier call.
            if (theForm != null)
            {
                m_parentForm = theForm;
            }

            if (m_parentForm != null)
            {
                m_ClientHelper = m_parentForm.ClientHelper;
                m_Title = m_parentForm.Title;
            }
            SetMaxFreeSpace();
            RefreshPageInfo();
        }

        public void Active(bool bOnOff)
        {
            // Keeps the timer from running inside the designer.
            if (DesignMode)
            {
                return;
            }

            if (bOnOff)
            {
                RefreshPageInfo();
                m_updateTimer.Start();
            }
            else
            {
                m_updateTimer.Stop();
            }
        }

        public void Save()
        {
            if (m_bReadOnly)
            {
                return;
            }

            // Set UI values to the helper
            m_ClientHelper.CacheEnabled = m_CacheLog.Checked;
            m_ClientHelper.CacheMinSize = Convert.ToInt32(m_MinFreeSpace.Value);
            m_ClientHelper.DatabaseMessagesSettings = m_MessagesType;

            m_ClientHelper.SetConnectionString(m_sConnection);
        }

        public void CancelSave()
        {
        }

        /// <summary>
        /// Puts the access-key marker before the first S or s in the localized button text. For
        /// "Wizard(S)" the S is preceded by "(", so the result is "Wizard(&amp;S)". For "Database
        /// Setup", the marker goes before the s at index 6, and any "(S)" is then removed so that
        /// only one key remains.
        /// </summary>
        private void DatabaseControl_Load(object sender, EventArgs e)
        {
            UiHelper.ReplaceIDSString(lblDBConnWizard);

            // Hotkey replacement does not deal well with all languages and characters, the code limits it to the & character and
            // other special rules exist.  Since this is done in code, the application language should be set for the label
            // and then just the label text needs to be replaced.

            String buttonText = UiHelper.ReplaceIDSString(m_LogDBWizard.Text);
            int location = buttonText.IndexOf("S", StringComparison.CurrentCultureIgnoreCase);

            if (location != -1)
            {
                buttonText = buttonText.Insert(location, "&");

                // If we just changed the first character, we may have inserted the & before the (, so remove that hotkey assignment
                if (location == 0 || buttonText.Substring(location - 1, 1) != "(")
                {
                    buttonText = buttonText.Replace("(S)", "");
                }
            }

            m_LogDBWizard.Text = buttonText;
        }

        private void m_MsgSetup_Click(object sender, EventArgs e)
        {
            // The dialog is seeded with the current settings and disposed whatever result it
            // returns.
            MessageSetupForm msForm = new MessageSetupForm();
            msForm.SetValue(m_MessagesType);

            if (DialogResult.OK == msForm.ShowDialog())
            {
                m_MessagesType = msForm.GetValue();
            }

            msForm.Dispose();
        }

        private void m_CacheLog_CheckedChanged(object sender, EventArgs e)
        {
            // The size label, the box and the MB label follow the checkbox, so a disabled limit
            // cannot be edited.
            bool bEnabled = m_CacheLog.Checked;

            lblMinFreeSpace.Enabled = bEnabled;
            m_MinFreeSpace.Enabled = bEnabled;
            lblMB.Enabled = bEnabled;
        }

        private void m_LogDBWizard_Click(object sender, EventArgs e)
        {
            if (m_parentForm == null)
            {
                return;
            }

            m_parentForm.LaunchWizard();
        }

        private void m_updateTimer_Tick(object sender, EventArgs e)
        {
            if (m_parentForm == null)
            {
                return;
            }

            m_parentForm.GetConnectionInfo(m_connInfo);
            RefreshStatusInfo();
        }

        private void RefreshStatusInfo()
        {
            // Locking m_connInfo keeps these reads from interleaving with any other code that
            // locks the same object. Until the info is initialized and has a status, the labels
            // are blanked and the checking text is shown.
            lock (m_connInfo)
            {
                if (!m_connInfo.IsInitialized || string.IsNullOrEmpty(m_connInfo.Status))
                {
                    m_Server.Text = string.Empty;
                    m_DB.Text = string.Empty;
                    m_LogDBVer.Text = string.Empty;
                    m_Status.Text = BtStringResources.BtStrings.IDS_CHECKING;
                    return;
                }

                m_Server.Text = m_connInfo.LogServer;
                m_DB.Text = m_connInfo.Database;
                m_LogDBVer.Text = m_connInfo.Version;
                m_Status.Text = m_connInfo.Status;
            }
        }

        private void SetMaxFreeSpace()
        {
            // Root of the drive that holds the system folder, for example C:\, taken from the
            // system path with a separator added.
            string path = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System) + Path.DirectorySeparatorChar);

            DriveInfo drive = new DriveInfo(path);

            // Overrides the designer's minimum of 50.
            m_MinFreeSpace.Minimum = 1; // make data entry friendly for new users as 0 is a default value and will seem wrong
            // Whole megabytes by integer division. For example, 256,060,514,304 bytes divided by
            // 1,048,576 gives 244,198.
            m_MinFreeSpace.Maximum = drive.TotalSize / (1024 * 1024);   // Data space is less than whole drive,
                                                                        // but can't be larger than drive, so use as max
                                                                        // For large hard drives truncation shouldn't be an issue
            if (m_MinFreeSpace.Minimum > m_MinFreeSpace.Maximum)
            {
                // Only a drive smaller than 1 MB gets here, and then the range collapses to 0..0.
                m_MinFreeSpace.Minimum = m_MinFreeSpace.Maximum;
            }
        }
    }
}
