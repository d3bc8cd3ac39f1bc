/*
 * Chooses the step after the connect-or-install choice. Installing a new SQL instance leads to the
 * installer step, with the download step first when no installer is present. Otherwise the user
 * goes on to select an existing server.
 */
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Class for step of SQLConnectOrInstall
    /// </summary>
    class SQLConnectOrInstallStep : BaseWizardStep
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public SQLConnectOrInstallStep(IWizardPage page)
            : base(EWizardSteps.SQLConnectOrInstall, page)
        {
        }
        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Calcuate the next step of SQLConnectOrInstall.
        /// </summary>
        public override IWizardStep CalculateNext()
        {
            WizardFactory factory = WizardFactory.Instance;
            if (m_config.InstallNewSqlInstance)
            {
                // Without an installer the download step comes first, and SQLDownloadStep will not
                // move forward until the installer file exists.
                if (!m_config.SqlInstallerExists)
                {
                    return factory.CreateStep(EWizardSteps.SQLDownload);
                }
                return factory.CreateStep(EWizardSteps.SQLInstallInstance);
            }

            return factory.CreateStep(EWizardSteps.SQLSelectServer);
        }
        #endregion Public Methods
    }
}
