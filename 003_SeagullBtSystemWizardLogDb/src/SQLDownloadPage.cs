/*
 * A wizard page that gets the path of an installer file, either typed, picked with a file dialog,
 * or downloaded through the wizard engine from a link. On forward entry it loads the path from the
 * shared wizard configuration, and on leaving it writes the trimmed path back. Next is enabled
 * only while the text box holds text, and the page reports this to its parent wizard through one
 * navigation message.
 */
using System;
using System.Windows.Forms;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
    public partial class SQLDownloadPage : BaseActionPage
    {
        #region Public Methods


        public SQLDownloadPage()
        {
            InitializeComponent();
            Title = BtStrings.IDS_WIZARD_DOWNLOAD_INSTALL;
        }

        //========================================================================
        // constructor for use by the framework
        //========================================================================
        internal SQLDownloadPage(string sTitle, IWizardController parent, WizardConfiguration config)
            : base(sTitle, parent, config)
        {
            InitializeComponent();
        }

        public override bool Activate(ENavigation direction, bool bRefresh)
        {
            if (!base.Activate(direction, bRefresh))
            {
                return false;
            }

            // On a refresh the page only takes focus and returns before the button update, so the
            // config value and the button state stay as they were.
            if (bRefresh)
            {
                m_txtSqlExpressFile.Focus();
                return true;
            }

            // The path is reloaded from the configuration only on forward entry, so returning
            // backwards keeps whatever the box already holds.
            if (direction == ENavigation.Forward)
            {
                m_txtSqlExpressFile.Text = m_config.SqlInstallerPath;
            }

            UpdateButtons();
            return true;
        }

        public override bool Deactivate(ENavigation direction)
        {
            // The path is saved in either direction, and this method always returns true, so it
            // never stops the page from being left.
            m_config.SqlInstallerPath = m_txtSqlExpressFile.Text.Trim();
            return true;
        }
        #endregion // public

        #region Protected Methods

        protected override void UpdateButtons()
        {
            if (m_parent == null)
            {
                return;
            }
            var bNext = NextButtonMessage;
            var navArgs = NavigationEventArgs;

            // Next depends only on whether the box is empty. A null or empty path disables it.
            bNext.Enabled = !string.IsNullOrEmpty(m_txtSqlExpressFile.Text);
            // Clearing first means the parent receives the Next message alone, with nothing left
            // from an earlier update.
            navArgs.Clear();
            navArgs.Messages.Add(bNext);
            m_parent.UpdateNavigationButtons(navArgs);
        }

        #endregion // protected

        #region Event Handlers

        private void m_lnkDownloadSqlExpress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var engine = WizardEngine.Instance;
            engine.DownloadSQLExpress();
            m_lnkDownloadSqlExpress.LinkVisited = true;
        }

        private void m_btnBrowseSqlExpressFile_Click(object sender, EventArgs e)
        {
            // Only one existing file can be picked. The filter and title come from string
            // resources, and browsing starts in the user's Personal folder.
            var dlg = new OpenFileDialog
                          {
                              AddExtension = true,
                              CheckFileExists = true,
                              CheckPathExists = true,
                              Multiselect = false,
                              Filter = BtStrings.IDS_SQL_EXPRESS_FILTER,
                              Title = BtStrings.IDS_SQL_EXPRESS_PROMPT,
                              InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                          };

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // A cancelled dialog leaves the text box as it was.
                m_txtSqlExpressFile.Text = dlg.FileName;
            }
        }
        #endregion //event handlers
    }
}
