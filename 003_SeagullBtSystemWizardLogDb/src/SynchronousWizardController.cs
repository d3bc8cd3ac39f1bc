using System.Windows.Forms;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Both and None let a page state allow navigation in both directions or in neither.
    /// </summary>
    public enum ENavigation
    { Backward, Forward, Both, None };

    /// <summary>
    /// Every implementation must call all interface methods from the
    /// UI thread, i.e. like a GUI application.
    /// 
    /// Since long running operations can block the UI thread, it's necessary
    /// to surrender control over to the main thread BEFORE such operations.
    /// Once they've finished, control can be resumed.
    /// 
    /// All methods must be called from within the UI thread context! The methods
    /// that surrender/resume control allow the UI thread to exeucte some messages, if any.
    /// </summary>
    public interface IWizardController
    {
        /// <summary>
        /// Called before long-running work so the UI thread can process pending messages;
        /// ResumeControl must follow once that work ends.
        /// </summary>
        void SurrenderControl();
        /// <summary>
        /// The direction passed to ResumeControl tells which way navigation continues after the
        /// surrendered work.
        /// </summary>
        void ResumeControl(ENavigation direction);

        void ResetNavigationButtons();
        void UpdateNavigationButtons(NavigationButtonEventArgs args);
        void EnableVisibleMessages(bool bOnOff);

        void ShowWaitMode(bool bOnOff);
    }

    /// <summary>
    /// The minimum interface an implementation of this interface needs to implement.
    /// </summary>
    public interface IWizardPage
    {
        #region properties

        /// <summary>Name must be unique</summary>
        string Name { get; set; }
        string Title { get; set; }
        /// <summary>
        /// IsFirst and IsLast let a page decide which navigation buttons it offers at the ends of
        /// the wizard.
        /// </summary>
        bool IsFirst { get; set; }
        bool IsLast { get; set; }
        /// <summary>
        /// Read-only so a page cannot swap the controller that drives it.
        /// </summary>
        IWizardController Controller { get; }

        #endregion

        /// <summary>
        /// For the specified direction, activate the page. Declare the 
        /// Button's state, perform tasks (default: Localize contents),
        /// achieve focus, etc.
        /// If it returns false, the dialog is not advanced to the page, and stops.
        /// Thus, another answer than true is not expected unless it's an internal error.
        /// </summary>
        /// <param name="bRefresh">refresh page contents</param>
        bool Activate(ENavigation direction, bool bRefresh);

        /// <summary>
        /// Deactivate the page for advancing into the specified direction.
        /// The page may decide to deny execution. This is useful for Cancel or for
        /// preventing the user to advance until the contents are completed.
        /// </summary>
        bool Deactivate(ENavigation direction);

        /// <summary>
        /// This method is called whenever there are no events for the UI thread to process.
        /// This method must never throw exceptions or perform UI actions. Only a few controls
        /// are intended to be used!
        /// </summary>
        void OnIdle();
    }
}
