/*
 * Creates and caches the wizard's steps, at most one per step type, through a single shared
 * instance that the step classes call from CalculateNext. CreateStep looks in the cache first. On
 * a miss it builds the step and, unless the wizard runs silently, its page, titled by GetPageTitle
 * and given the Container controller, then stores the step. Pages receive whatever Container holds
 * when they are built, and ClearCache makes the next request build fresh steps and pages.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Wizard Factory
    /// </summary>
    class WizardFactory
    {
        #region Static methods

        /// <summary>
        /// Gets Wizard Factory Instance
        /// singleton access
        /// </summary>
        static private WizardFactory m_Instance;
        /// <summary>
        /// Gets the instance of WizardFactory class.
        /// </summary>
        public static WizardFactory Instance
        {
            // Never null, because the static constructor creates the instance before first use.
            get { return WizardFactory.m_Instance; }
        }

        /// <summary>
        /// Initializes singleton instance of WizardFactory class.
        /// </summary>
        static WizardFactory()
        {
            // Runs once, before the first access to the class, so Instance needs no locking.
            WizardFactory.m_Instance = new WizardFactory();
        }

        /// <summary>
        /// Gets Page title for a step.
        /// </summary>
        /// <param name="stepID">step</param>
        /// <returns>In case success else return empty string</returns>
        public static string GetPageTitle(EWizardSteps stepID)
        {
            // A step type without a case here yields an empty string, which skips the ID
            // replacement below.
            string sTitle = string.Empty;
            switch (stepID)
            {
                case EWizardSteps.Welcome:
                    sTitle = BtStrings.IDS_WIZARD_WELCOME;
                    break;
                case EWizardSteps.SQLConnectOrInstall:
                    sTitle = BtStrings.IDS_WIZARD_CONNECTION_TYPE;
                    break;
                case EWizardSteps.SQLDownload:
                    sTitle = BtStrings.IDS_WIZARD_DOWNLOAD_INSTALL;
                    break;
                case EWizardSteps.SQLInstallInstance:
                    sTitle = BtStrings.IDS_WIZARD_NEW_INSTANCE;
                    break;
                case EWizardSteps.SQLInstallFail:
                    sTitle = BtStrings.IDS_WIZARD_INSTALL_FAIL;
                    break;
                case EWizardSteps.SQLSelectServer:
                    sTitle = BtStrings.IDS_WIZARD_DB_INFORMATION;
                    break;
                case EWizardSteps.NewDBName:
                    sTitle = BtStrings.IDS_WIZARD_NEW_DB;
                    break;
                case EWizardSteps.SelectDB:
                    sTitle = BtStrings.IDS_WIZARD_EXISTING_DB;
                    break;
                case EWizardSteps.SetupSuccess:
                    sTitle = BtStrings.IDS_WIZARD_COMPLETE;
                    break;
                case EWizardSteps.SetupFail:
                    sTitle = BtStrings.IDS_WIZARD_SETUP_FAIL;
                    break;
                case EWizardSteps.Upgrade:
                    sTitle = BtStrings.IDS_WIZARD_UPGRADE;
                    break;
                case EWizardSteps.SetupProgress:
                    sTitle = BtStrings.IDS_WIZARD_SETTING_UP;
                    break;
                case EWizardSteps.Maintenance:
                    sTitle = BtStrings.IDS_WIZARD_DB_MAINTENANCE;
                    break;
                case EWizardSteps.ReadyToSetup:
                    sTitle = BtStrings.IDS_WIZARD_READY_SETUP;
                    break;
                default:
                    break;
            }
            // Only titles that were found pass through UiHelper.ReplaceIDSString, and its result
            // replaces the raw resource text.
            if (!string.IsNullOrEmpty(sTitle))
            {
                sTitle = UiHelper.ReplaceIDSString(sTitle);
            }
            return sTitle;
        }
        #endregion Static methods

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        protected WizardFactory()
        {
        }
        #endregion Constructors
        #region Operations

        /// <summary>
        /// Do create step for wizard.
        /// </summary>
        /// <param name="stepType">type of step</param>
        public IWizardStep CreateStep(EWizardSteps stepType)
        {
            // A cached step of this type is returned as it is, keeping its page instance and any
            // state built on earlier visits.
            IWizardStep step = FindStep(stepType);
            if (step != null)
            {
                return step;
            }

            // All pages get the single configuration instance, so values one page writes can be
            // seen by every other step.
            WizardConfiguration config = WizardConfiguration.Instance;

            IWizardPage page = null;

            switch (stepType)
            {
                case EWizardSteps.Welcome:
                    // In silent mode no page is built and the step gets a null page, so the step's
                    // own CalculateNext alone decides the route.
                    if (!this.SilentMode)
                    {
                        // The two flags are passed on as they stand; the welcome page passes true,
                        // false and the install-failure page passes false, true.
                        page = new MessagePage(GetPageTitle(stepType), true, false, m_container, config);
                        MessagePage msgPage = page as MessagePage;
                        // The welcome text comes from this assembly's Resources and gets the same
                        // ID replacement as the titles.
                        msgPage.Message = UiHelper.ReplaceIDSString(Resources.IDS_WIZARD_WELCOME_MESSAGE);
                    }
                    step = new WelcomeStep(page);
                    break;
                case EWizardSteps.SQLConnectOrInstall:
                    if (!this.SilentMode)
                    {
                        page = new SQLConnectOrInstallPage(GetPageTitle(stepType), m_container, config);
                    }
                    step = new SQLConnectOrInstallStep(page);
                    break;
                case EWizardSteps.SQLSelectServer:
                    if (!this.SilentMode)
                    {
                        page = new SQLSelectServerPage(GetPageTitle(stepType), m_container, config);
                    }
                    step = new SQLSelectServerStep(page);
                    break;
                case EWizardSteps.SQLDownload:
                    if (!this.SilentMode)
                    {
                        page = new SQLDownloadPage(GetPageTitle(stepType), m_container, config);
                    }
                    step = new SQLDownloadStep(page);
                    break;
                case EWizardSteps.SQLInstallInstance:
                    if (!this.SilentMode)
                    {
                        page = new SQLInstallInstancePage(GetPageTitle(stepType), m_container, config);
                    }
                    step = new SQLInstallInstanceStep(page);
                    break;
                case EWizardSteps.SQLInstallFail:
                    if (!this.SilentMode)
                    {
                        page = new MessagePage(GetPageTitle(stepType), false, true, m_container, config);
                        MessagePage msgPage = page as MessagePage;
                        // The failure page shows the UI library's error image beside its title;
                        // unlike the welcome text, its message gets no ID replacement.
                        msgPage.TitleImage = global::Seagull.BtSystem.UI.Properties.Resources.error_hires;
                        msgPage.ShowTitleImage = true;
                        msgPage.Message = Resources.IDS_SQL_INSTALL_FAIL;
                    }
                    step = new SQLInstallFailStep(page);
                    break;
                case EWizardSteps.SelectDB:
                    if (!this.SilentMode)
                    {
                        page = new SelectDBPage(GetPageTitle(stepType), m_container, config);
                    }
                    step = new SelectDBStep(page);
                    break;
                case EWizardSteps.NewDBName:
                    if (!this.SilentMode)
                    {
                        page = new NewDBNamePage(GetPageTitle(stepType), m_container, config);
                    }
                    step = new NewDBNameStep(page);
                    break;
                case EWizardSteps.Maintenance:
                    if (!this.SilentMode)
                    {
                        page = new MaintenancePage(GetPageTitle(stepType), m_container, config);
                    }
                    step = new MaintenanceStep(page);
                    break;
                case EWizardSteps.Upgrade:
                    if (!this.SilentMode)
                    {
                        page = new UpgradePage(GetPageTitle(stepType), m_container, config);
                    }
                    step = new UpgradeStep(page);
                    break;
                case EWizardSteps.ReadyToSetup:
                    if (!this.SilentMode)
                    {
                        page = new ReadyToSetupPage(GetPageTitle(stepType), m_container, config);
                    }
                    step = new ReadyToSetupStep(page);
                    break;
                case EWizardSteps.SetupProgress:
                    if (!this.SilentMode)
                    {
                        page = new SetupProgressPage(GetPageTitle(stepType), m_container, config);
                    }
                    step = new SetupProgressStep(page);
                    break;
                // A step type without a case leaves step null, so nothing is cached and null is
                // returned.
                default:
                    break;
            }

            if (step != null)
            {
                // Each created step is cached, so a later request for the same type returns this
                // instance.
                m_steps.Add(step);
            }

            return step;
        }

        /// <summary>
        /// Do clear cache for step in factory.
        /// </summary>
        public void ClearCache()
        {
            // The cached steps and their pages are only removed from the list, not disposed here;
            // the next CreateStep builds new ones.
            m_steps.Clear();
        }
        #endregion Operations

        #region Private Methods
        /// <summary>
        /// Do find step for wizard.
        /// </summary>
        /// <param name="stepType">type of step.</param>
        private IWizardStep FindStep(EWizardSteps stepType)
        {
            // A throwaway step that carries only the type serves as the search key; the match
            // depends on how BaseWizardStep.Equals compares a cached step with it.
            IWizardStep step = new BaseWizardStep(stepType);

            // Find returns the first cached step equal to the probe, or null when there is none.
            return m_steps.Find(step.Equals);
        }
        #endregion Private Methods

        #region Private data
        /// <summary>
        /// Holds at most one step per type, since CreateStep adds a step only after FindStep finds
        /// none.
        /// </summary>
        private List<IWizardStep> m_steps = new List<IWizardStep>();
        #endregion Private data

        #region Protected Variables
        private IWizardController m_container;
        #endregion Protected Variables

        #region Protected Properties
        /// <summary>
        /// Invokes the property Container.
        /// </summary>
        public IWizardController Container
        {
            // Read by CreateStep only when a page is built, so a change here does not reach pages
            // already cached.
            set { m_container = value; }
            get { return m_container; }
        }
        #endregion Protected Properties

        #region Protected Properties

        /// <summary>
        /// Gets a value indicating whether wizard is in silen mode.
        /// </summary>
        protected bool SilentMode
        {
            get
            {
                // Read from the configuration on every call, so a change of silent mode affects
                // steps created afterwards but not those already cached.
                WizardConfiguration config = WizardConfiguration.Instance;
                return config.SilentMode;
            }

        }
        #endregion Protected Properties
    }
}
