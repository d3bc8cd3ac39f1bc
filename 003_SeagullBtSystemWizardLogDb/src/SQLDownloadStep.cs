/*
 * Download step that blocks forward navigation until the configured SQL installer file exists,
 * then always leads to the install-instance step.
 */
using System.IO;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Step for sql downloading
    /// </summary>
    class SQLDownloadStep : BaseWizardStep
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public SQLDownloadStep(IWizardPage page)
            : base(EWizardSteps.SQLDownload, page)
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

            // Going back never needs the installer, so only forward moves are checked.
            if (direction != ENavigation.Forward)
            {
                return true;
            }

            // A missing file logs MSG1019 with the path and keeps the wizard on this step.
            if (!File.Exists(m_config.SqlInstallerPath))
            {
                m_Logger.Error(SeagullMessage.MsgNum.MSG1019, m_config.SqlInstallerPath);
                return false;
            }
            return true;
        }
         /// <summary>
        /// Calculate next step.
        /// </summary>
        public override IWizardStep CalculateNext()
        {
            WizardFactory factory = WizardFactory.Instance;
            return factory.CreateStep(EWizardSteps.SQLInstallInstance); ;
        }
        #endregion Public Methods
    }
}
