using System;
using System.Collections.Generic;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Wizard page where the user names the existing SQL Server (from the instances found on the
    /// network or typed in) and how to log in to it. The choice is written to the configuration on
    /// leaving the page.
    /// </summary>
    public partial class SQLSelectServerPage : BaseActionPage
    {
        private int m_instanceCount = -1;

        public SQLSelectServerPage()
        {
            BasicInitialization();
            Title = BtStrings.IDS_WIZARD_DB_INFORMATION;
        }

        internal SQLSelectServerPage(string sTitle, IWizardController parent, WizardConfiguration config)
            : base(sTitle, parent, config)
        {
            BasicInitialization();
        }

        public override bool Activate(ENavigation direction, bool bRefresh)
        {
            if (!base.Activate(direction, bRefresh))
                return false;
            if (bRefresh)
            {
                m_cbServer.Focus();
                return true;
            }

            // The instance search runs in the background; OnIdle adds what it finds to the list.
            WizardEngine.Instance.StartSqlInstanceSearch();

            // Only forward arrival reloads the server and login, so coming back keeps the entries.
            if (direction == ENavigation.Forward)
            {
                m_cbServer.Text = m_config.ExistingDataSourceName;
                m_rbWindows.Checked = m_config.SqlAuthenticationType == ESqlAuthenticationType.Windows;
                m_rbSqlServer.Checked = !m_rbWindows.Checked;
                m_txtUserName.Text = m_config.UserName;
                m_txtPassword.Text = m_config.Password;
                m_chkRememberPassword.Checked = m_config.RememberPassword;
            }
            UpdateLoginControls();
            UpdateButtons();
            m_cbServer.Focus();
            return true;
        }

        public override bool Deactivate(ENavigation direction)
        {
            if (!base.Deactivate(direction))
                return false;

            string sServer = m_cbServer.Text.Trim();
            // A different server needs its databases listed again.
            if (!Utils.EqualInvariantCultureIgnoreCase(sServer, m_config.ExistingDataSourceName))
                WizardEngine.Instance.EnumerationNeeded = true;
            m_config.ExistingDataSourceName = sServer;
            m_config.SqlAuthenticationType = m_rbWindows.Checked ? ESqlAuthenticationType.Windows : ESqlAuthenticationType.SqlServer;
            m_config.UserName = m_txtUserName.Text.Trim();
            m_config.Password = m_txtPassword.Text;
            m_config.RememberPassword = m_chkRememberPassword.Checked;
            // This path uses an existing server, not a new instance.
            m_config.InstallNewSqlInstance = false;
            return true;
        }

        public override void OnIdle()
        {
            List<string> instances = WizardEngine.Instance.SqlInstances;
            if (instances.Count != m_instanceCount)
            {
                m_instanceCount = instances.Count;
                string sText = m_cbServer.Text;
                m_cbServer.Items.Clear();
                m_cbServer.Items.AddRange(instances.ToArray());
                m_cbServer.Text = sText;
            }
            base.OnIdle();
        }

        protected override void UpdateButtons()
        {
            if (m_parent == null)
                return;
            NavigationButtonMessage msgNext = NextButtonMessage;
            NavigationButtonEventArgs args = NavigationEventArgs;
            args.Clear();
            // Next needs a server, and a user name unless Windows authentication is chosen.
            msgNext.Enabled = m_cbServer.Text.Trim().Length > 0
                && (m_rbWindows.Checked || m_txtUserName.Text.Trim().Length > 0);
            args.Messages.Add(msgNext);
            m_parent.UpdateNavigationButtons(args);
        }

        private void UpdateLoginControls()
        {
            bool bSqlLogin = m_rbSqlServer.Checked;
            m_txtUserName.Enabled = bSqlLogin;
            m_txtPassword.Enabled = bSqlLogin;
            m_chkRememberPassword.Enabled = bSqlLogin;
        }

        private void m_rbAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            UpdateLoginControls();
        }

        private void m_btnRefresh_Click(object sender, EventArgs e)
        {
            m_instanceCount = -1;
            WizardEngine.Instance.RefreshSqlInstanceSearch();
        }

        private void BasicInitialization()
        {
            InitializeComponent();
            lblAuthentication.Text = Resources.IDS_AUTHENTICATION;
            lblUserName.Text = Resources.IDS_WIZARD_USERNAME;
            lblPassword.Text = Resources.IDS_WIZARD_PASSWORD;
        }
    }
}
