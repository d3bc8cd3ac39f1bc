using System.Windows.Forms;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// SelectDBStep - select the database to use and deal with if an upgrade is needed
    /// </summary>
    class SelectDBStep : BaseWizardStep
    {

        /// <summary>
        /// ctor.  Make a base step.
        /// </summary>
        /// <param name="page">page shown for this step</param>
        public SelectDBStep(IWizardPage page)
            : base(EWizardSteps.SelectDB, page)
        {
        }

        /// <summary>
        /// Calculate the upgrade status and update the configurations.
        /// </summary>
        /// <param name="direction">Direction of travel</param>
        /// <returns>yes/no</returns>
        public override bool OnLeave(ENavigation direction)
        {
            // do work for Forward and Backward
            if (!base.OnLeave(direction))
            {
                return false;
            }

            // Upgrade status is recomputed only when moving forward.
            if (direction != ENavigation.Forward)
            {
                return true;
            }

            // A newly created database never needs an upgrade.
            if (m_config.CreateNewDatabase)
            {
                m_config.UpgradeRequired = false;
            }
            else
            {
                WizardEngine engine = WizardEngine.Instance;
                m_config.UpgradeRequired = engine.DatabaseUpgradeRequired();
            }

            return true;
        }

        /// <summary>
        /// Calculate the next step.
        /// </summary>
        /// <returns>transition strategy</returns>
        public override IWizardStep CalculateNext()
        {
            // The checks are ordered: a new database first, then an upgrade, then maintenance for
            // a local server, else straight to setup.
            WizardFactory factory = WizardFactory.Instance;

            // new db name step
            if (m_config.CreateNewDatabase)
            {
                return factory.CreateStep(EWizardSteps.NewDBName);
            }
            
            if (m_config.UpgradeRequired)
            {
                return factory.CreateStep(EWizardSteps.Upgrade);
            }

            // local Sql gets back up and recovery steps
            if (DataSourceNameHelper.IsLocalSQLServer(m_config.ExistingDataSourceServerName))
            {
                return factory.CreateStep(EWizardSteps.Maintenance);
            }

            // Ready to install
            return factory.CreateStep(EWizardSteps.ReadyToSetup);
        }
    }
}
