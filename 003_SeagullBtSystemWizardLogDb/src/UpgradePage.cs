using System;
using System.Windows.Forms;

using Seagull.BtSystem;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// User interface to warn user about doing an upgrade.
    /// <remarks>
    /// This page controls two options:
    /// - NoUpgrade, just throw up our hands and leave since we can't continue
    /// - Upgrade, give user option of backing up and start things up.
    /// </remarks>
    /// </summary>
    public partial class UpgradePage : BaseActionPage
    {
        public UpgradePage()
            : base()
        {
            BasicInitialization();
            this.Title = BtStrings.IDS_WIZARD_UPGRADE;
        }

        /// <summary>
        /// Instantiate the page, pass in configuration array
        /// </summary>
        /// <param name="parent">backpointer</param>
        /// <param name="config">backpointer</param>
        internal UpgradePage(
            string sTitle,
            IWizardController parent,
            WizardConfiguration config)
            : base(sTitle, parent, config)
        {
            BasicInitialization();
        }

        /// <summary>
        /// Figure out what next step means
        /// </summary>
        public override bool Activate(ENavigation direction, bool bRefresh)
        {
            if (!base.Activate(direction, bRefresh))
            {
                return false;
            }

            // A refresh or arriving backward keeps the user's earlier choice. Only a forward entry
            // applies the upgrade-only default.
            if (bRefresh || direction != ENavigation.Forward)
            {
                return true;
            }

            //when quiet mode is true, the page will be skipped to next page 
            //after click "Finish" button(see m_parent.UpdateButtons)
            if (m_config.UpgradeOnlyMode)
            {
                m_rbUpgrade.Checked = true;
            }

            UpdateButtons();

            return true;

        }

        /// <summary>
        /// Choice is finished, record user action.
        /// </summary>
        public override bool Deactivate(ENavigation direction)
        {
            if (!base.Deactivate(direction))
            {
                return false;
            }

            m_config.DoUpgrade = m_rbUpgrade.Checked;
            // DoBackup changes only when upgrading with the backup box visible; otherwise its
            // earlier value stays.
            if (m_rbUpgrade.Checked && m_chkBackup.Visible)
            {
                m_config.DoBackup = m_chkBackup.Checked;
            }

            // Choosing no upgrade makes this the last page, and Next is labelled Exit for that
            // case.
            m_bLastPage = m_rbNoUpgrade.Checked;

            return true;
        }

        /// <summary>
        /// Basic layout for Previous, Exit/Next buttons
        /// </summary>
        protected override void UpdateButtons()
        {
            if (m_parent == null)
            {
                return;
            }

            // Back (button enabled; not used), Next
            NavigationButtonMessage nextMessage = NextButtonMessage;
            NavigationButtonEventArgs navigation = NavigationEventArgs;

            bool bEnableNext = false;

            // clear old messages
            navigation.Clear();

            // Next stays disabled until one of the two radio buttons is checked.
            if (m_rbNoUpgrade.Checked || m_rbUpgrade.Checked)
            {
                bEnableNext = true;
            }

            nextMessage.Enabled = bEnableNext;
            

            // Transition for next button (needs fresh one)
            if (m_rbUpgrade.Checked)
            {
                nextMessage.Text = BtStrings.IDS_NEXT;
            }
            else if (m_rbNoUpgrade.Checked)
            {
                nextMessage.Text = BtStrings.IDS_EXIT;
            }

            //when quiet mode is true, the page will be skipped to next page 
            //after click "Finish" button(see m_parent.UpdateButtons)
            if (m_config.UpgradeOnlyMode)
            {
                // In upgrade-only mode Back is hidden.
                NavigationButtonMessage back= BackButtonMessage;
                back.Visible = false;
                navigation.Messages.Add(back);
            }

            // Restore messages
            navigation.Messages.Add(nextMessage);

            // Update navigation
            m_parent.UpdateNavigationButtons(navigation);
        }

        private void m_rbUpgrade_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_rbUpgrade.Checked)
            {
                return;
            }

            m_chkBackup.Enabled = true;
        }

        private void m_rbNoUpgrade_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_rbNoUpgrade.Checked)
            {
                return;
            }

            m_chkBackup.Enabled = false;
        }

        private void BasicInitialization()
        {
            InitializeComponent();

            // The designer starts the backup box checked. Its Enabled state follows the upgrade
            // choice and is kept in step by the two CheckedChanged handlers.
            m_chkBackup.Enabled = m_rbUpgrade.Checked;

            // string replacement
            lblNoUpgrade.ReplaceIDSString();
            m_lblUpgrade.ReplaceIDSString();
            lblSelectUpgrade.ReplaceIDSString();

            m_rbNoUpgrade.ReplaceIDSString();
            m_rbUpgrade.ReplaceIDSString();
            m_chkBackup.ReplaceIDSString();
        }
    }
}
