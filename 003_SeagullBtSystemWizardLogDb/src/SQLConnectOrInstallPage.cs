using System;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Wizard page where the user chooses between connecting to an existing SQL Server and
    /// installing a new SQL Server Express instance. The choice is written to the configuration on
    /// leaving the page.
    /// </summary>
    public partial class SQLConnectOrInstallPage : BaseActionPage
    {
        public SQLConnectOrInstallPage()
        {
            BasicInitialization();
            Title = BtStrings.IDS_WIZARD_CONNECTION_TYPE;
        }

        internal SQLConnectOrInstallPage(string sTitle, IWizardController parent, WizardConfiguration config)
            : base(sTitle, parent, config)
        {
            BasicInitialization();
        }

        public override bool Activate(ENavigation direction, bool bRefresh)
        {
            if (!base.Activate(direction, bRefresh))
                return false;
            if (bRefresh)
                return true;

            // Only forward arrival reloads the choice, so coming back keeps what the user picked.
            if (direction == ENavigation.Forward)
            {
                m_rbInstall.Checked = m_config.InstallNewSqlInstance;
                m_rbConnect.Checked = !m_config.InstallNewSqlInstance;
            }
            UpdateButtons();
            return true;
        }

        public override bool Deactivate(ENavigation direction)
        {
            if (!base.Deactivate(direction))
                return false;
            m_config.InstallNewSqlInstance = m_rbInstall.Checked;
            return true;
        }

        protected override void UpdateButtons()
        {
            if (m_parent == null)
                return;
            NavigationButtonMessage msgNext = NextButtonMessage;
            NavigationButtonEventArgs args = NavigationEventArgs;
            args.Clear();
            msgNext.Enabled = m_rbConnect.Checked || m_rbInstall.Checked;
            args.Messages.Add(msgNext);
            m_parent.UpdateNavigationButtons(args);
        }

        private void BasicInitialization()
        {
            InitializeComponent();
            UiHelper.ReplaceIDSString(lblConnectOrInstall);
        }
    }
}
