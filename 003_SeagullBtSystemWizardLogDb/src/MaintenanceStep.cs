/*
 * Maintenance wizard step with a fixed route: moving forward always leads to the ready-to-setup
 * step, taken from the shared factory so that an instance created earlier is reused.
 */
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Step for Maintenance.
    /// </summary>
    class MaintenanceStep : BaseWizardStep
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public MaintenanceStep(IWizardPage page)
            : base(EWizardSteps.Maintenance, page)
        {
        }
        #endregion Constructors
        #region Public Methods

        /// <summary>
        /// Calculate Next step.
        /// </summary>
        public override IWizardStep CalculateNext()
        {

            WizardFactory factory = WizardFactory.Instance;
            return factory.CreateStep(EWizardSteps.ReadyToSetup);
        }
        #endregion Public Methods
    }
}
