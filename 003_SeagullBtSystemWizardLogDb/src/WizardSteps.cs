using System;
using System.Windows.Forms;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// IDs for all wizard steps
    /// </summary>
    public enum EWizardSteps
    {
        /// <summary>
        /// Undefined is the default value, so an uninitialised step ID never equals a real step.
        /// </summary>
        Undefined,
        Welcome,
        SQLConnectOrInstall,
        SQLDownload,
        SQLInstallInstance,
        SQLInstallFail,
        SQLSelectServer,
        SelectDB,
        NewDBName,
        Upgrade,
        Maintenance,
        ReadyToSetup,
        SetupProgress,
        SetupFail,
        SetupSuccess
    };

    /// <summary>
    /// Enumeration of all possible components in the navigation button bar
    /// </summary>
    public enum ENavigationButtons
    { Backward, Forward, Cancel };

    /// <summary>
    /// Interface that all steps must implement
    /// </summary>
    interface IWizardStep : IEquatable<IWizardStep>
    {
        /// <summary>
        /// Id is the value steps are told apart by, and IEquatable lets steps be compared without
        /// casting.
        /// </summary>
        EWizardSteps Id { get; }
        IWizardPage Page { get; set; }
        bool Enabled { get; set; }
        bool IsFirst { get; set; }
        bool IsLast { get; set; }

        /// <summary>
        /// Each step chooses its successor itself, so the path can depend on earlier choices such
        /// as connecting or installing.
        /// </summary>
        IWizardStep CalculateNext();
        /// <summary>
        /// Returning false from OnEnter or OnLeave keeps the wizard on its current step.
        /// </summary>
        bool OnEnter(ENavigation direction, bool bRefresh);
        bool OnLeave(ENavigation direction);
    }
}
