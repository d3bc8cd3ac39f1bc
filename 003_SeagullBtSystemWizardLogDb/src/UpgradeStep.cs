/*
 * Upgrade step that picks the route after the upgrade page. On forward moves it also records
 * whether that page is the last one.
 */
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Step for upgrade.
    /// </summary>
    class UpgradeStep : BaseWizardStep
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public UpgradeStep(IWizardPage page)
            : base(EWizardSteps.Upgrade, page)
        {
        }
        #endregion Constructors
        #region Public Methods

        public override bool OnLeave(ENavigation direction)
        {
            if (false == base.OnLeave(direction))
            {
                return false;
            }

            if ((direction == ENavigation.Forward) && (m_page != null))
            {
                // m_bLast is updated only on forward moves that have a page; in silent mode the
                // factory builds steps without pages, so the earlier value stays.
                m_bLast = Page.IsLast;
            }

            return true;
        }

        /// <summary>
        /// Do calcuate next step.
        /// </summary>
        public override IWizardStep CalculateNext()
        {
            WizardFactory factory = WizardFactory.Instance;
            if (m_config.DoUpgrade)
            {
                // Upgrade-only mode skips the maintenance and progress steps and goes straight to
                // ready-to-setup; otherwise a local SQL server gets the maintenance step first.
                if (m_config.UpgradeOnlyMode)
                {
                    return factory.CreateStep(EWizardSteps.ReadyToSetup);
                }

                if (DataSourceNameHelper.IsLocalSQLServer(m_config.FinalDataSourceServerName))
                {
                    return factory.CreateStep(EWizardSteps.Maintenance);
                }

                return factory.CreateStep(EWizardSteps.SetupProgress);
            }

            if (m_config.SilentMode)
            {
                return factory.CreateStep(EWizardSteps.SetupProgress);
            }

            // Without an upgrade and outside silent mode there is no next step.
            return null;
        }
        #endregion Public Methods
    }
}
