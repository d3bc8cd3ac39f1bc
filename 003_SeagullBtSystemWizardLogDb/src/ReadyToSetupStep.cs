using System.Windows.Forms;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// ReadyToSetupStep - control buttons only
    /// </summary>
    class ReadyToSetupStep : BaseWizardStep
    {
        /// <summary>
        /// Deal with base page stuff.
        /// </summary>
        /// <param name="page">page shown for this step</param>
        public ReadyToSetupStep(IWizardPage page)
            : base(EWizardSteps.ReadyToSetup, page)
        {
        }

        /// <summary>
        /// Calculate the next step.
        /// </summary>
        /// <returns>Wizard step</returns>
        public override IWizardStep CalculateNext()
        {
            WizardFactory factory = WizardFactory.Instance;

            // This step always leads to the setup progress step.
            return factory.CreateStep(EWizardSteps.SetupProgress);
        }
    }
}
