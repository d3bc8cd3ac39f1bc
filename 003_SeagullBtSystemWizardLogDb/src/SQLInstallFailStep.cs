namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Step shown when the SQL Express install has failed
    /// </summary>
    class SQLInstallFailStep : BaseWizardStep
    {
        /// <summary>
        /// Reached from SQLInstallInstanceStep.CalculateNext when SqlInstallSuccess is false; all
        /// behaviour comes from the base step.
        /// </summary>
        public SQLInstallFailStep(IWizardPage page)
            : base(EWizardSteps.SQLInstallFail, page)
        {
            // Nothing to do in the base class
        }
    }
}
