/*
 * A wizard page that collects a name for a new server instance and a flag for remote connections,
 * loading both from the shared configuration on forward entry and saving them when the page is
 * left. After an install has succeeded, going back to the page locks the name box. The Next button
 * is labelled Install until an install has been attempted. Once that has happened and the page is
 * inactive, UpdateNecessary allows only five more button updates.
 */
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
    public partial class SQLInstallInstancePage : BaseActionPage
    {
        #region Public methods
        public SQLInstallInstancePage()
        {
            InitializeComponent();
            Title = BtStrings.IDS_WIZARD_NEW_INSTANCE;
        }

        //========================================================================
        // constructor for use by the framework
        //========================================================================
        internal SQLInstallInstancePage(string sTitle, IWizardController parent, WizardConfiguration config)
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
            if (bRefresh)
            {
                m_txtInstanceName.Focus();
                return true;
            }

            if (direction == ENavigation.Forward)
            {
                m_txtInstanceName.Enabled = true;
                m_txtInstanceName.Text = m_config.NewDataSourceInstanceName;
                m_chkAllowRemote.Checked = m_config.AllowRemoteSqlConnections;
            }
            else
            {
                // On any entry that is not forward, the name can only be edited if the install has
                // not succeeded, so an installed instance's name cannot be changed afterwards.
                m_txtInstanceName.Enabled = !m_config.SqlInstallSuccess;
            }
            m_bActive = true;
            UpdateButtons();
            return true;
        }

        public override bool Deactivate(ENavigation direction)
        {
            if(!base.Deactivate(direction))
            {
                return false;
            }

            // Marking the page inactive and resetting the count lets UpdateNecessary allow five
            // more button updates after the page is left.
            m_bActive = false;
            m_updateCount = 0;
            m_config.AllowRemoteSqlConnections = m_chkAllowRemote.Checked;
            // The trimmed name goes back into the box as well, so it matches the stored value if
            // the page is shown again.
            m_txtInstanceName.Text = m_txtInstanceName.Text.Trim();
            m_config.NewDataSourceInstanceName =
                m_txtInstanceName.Text;
            return true;
        }
        #endregion //public methods

        #region Protected Methods
        protected override void UpdateButtons()
        {
            // The parent object might not be available if this is a stand-alone wizard.
            // In this case there is no point in attempting to load any page.
            if (m_parent == null)
            {
                return;
            }
            // When the gate says no, the parent gets no message at all, and the buttons keep their
            // last state.
            if (!UpdateNecessary())
            {
                return;
            }
            var bNext = NextButtonMessage;
            var navArgs = NavigationEventArgs;

            navArgs.Clear();
            // While inactive, Enabled is not set, so the message keeps whatever Enabled value it
            // already holds.
            if (m_bActive)
            {
                bNext.Enabled = !string.IsNullOrEmpty(m_txtInstanceName.Text);
            }
            // The button caption depends only on whether an install was attempted, and not on
            // whether it succeeded.
            if (!m_config.SqlInstallAttempted)
            {
                bNext.Text = BtStrings.IDS_INSTALL;
            }
            else
            {
                bNext.Text = BtStrings.IDS_NEXT;
            }
            navArgs.Messages.Add(bNext);
            m_parent.UpdateNavigationButtons(navArgs);
        }
        #endregion //Protected Methods

        #region Private methods
        private bool UpdateNecessary()
        {
            if (m_bActive)
            {
                return true;
            }
            if (!m_config.SqlInstallAttempted)
            {
                return true;
            }
            // For example, after the page is left with an install attempted, calls one to five
            // raise the count from 0 to 5 and return true, and the sixth returns false.
            if (m_updateCount < 5)
            {
                m_updateCount++;
                return true;
            }
            return false;
        }
        #endregion //private methods

        #region Private Fields

        private bool m_bActive = true;
        private int m_updateCount;
        #endregion

    }
}
