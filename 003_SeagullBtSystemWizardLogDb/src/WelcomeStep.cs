/*
 * Welcome step that routes the wizard by host and license. A remote BSS host goes straight to
 * server selection. A non-expired professional license with a local database goes to installing an
 * instance. Every other case asks whether to connect or install.
 */
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Step for welcome page
    /// </summary>
    internal class WelcomeStep : BaseWizardStep
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public WelcomeStep(IWizardPage page)
            : base(EWizardSteps.Welcome, page)
        {
        }
        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Calculate Next step
        /// </summary>
        public override IWizardStep CalculateNext()
        {
            WizardFactory factory = WizardFactory.Instance;
            // The remote check comes first, so it wins even when the next condition also holds.
            if (m_config.BssHostIsRemote)
            {
                return factory.CreateStep(EWizardSteps.SQLSelectServer);
            }

            if ((m_config.IsNonExpiredProfessional())
                && (m_config.BssDBIsLocal))
            {
                return factory.CreateStep(EWizardSteps.SQLInstallInstance);
            }

            return factory.CreateStep(EWizardSteps.SQLConnectOrInstall);
        }
        #endregion Public Methods
    }
}
