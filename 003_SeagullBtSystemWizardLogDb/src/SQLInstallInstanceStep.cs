using System.ComponentModel;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Installs a new SQL Express instance if needed
    /// </summary>
    class SQLInstallInstanceStep : BaseWizardStep
    {
        public SQLInstallInstanceStep(IWizardPage page)
            : base(EWizardSteps.SQLInstallInstance, page)
        {
            // Nothing to do in the base class
        }

        /// <summary>
        /// Override the OnLeave to install SQL Express when moving forward
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        public override bool OnLeave(ENavigation direction)
        {
            if (!base.OnLeave(direction))
                return false;
            if (direction != ENavigation.Forward)
                return true;

            // The install is tried at most once per configuration; later forward moves skip
            // straight through.
            if (m_config.SqlInstallAttempted)
                return true;

            if (string.IsNullOrEmpty(m_config.NewDataSourceInstanceName))
            {
                m_Logger.Error(SeagullMessage.MsgNum.LDB0045);
                return false;
            }

            if (!DataSourceNameHelper.ValidInstanceName(m_config.NewDataSourceInstanceName))
            {
                m_Logger.Error(SeagullMessage.MsgNum.LDB0035, m_config.NewDataSourceInstanceName);
                return false;
            }

            WizardEngine engine = WizardEngine.Instance;
            // The server name is reset to the default before the new instance name is checked
            // against local instances.
            m_config.ExistingDataSourceServerName = WizardConfiguration.DefaultServerName;

            // Check to see if any work is required
            if ((m_config.SqlInstallAttempted) &&
                (m_config.SqlInstallSuccess) && 
                (m_config.NewDataSourceInstanceName == m_config.ExistingDataSourceInstanceName))
                return true;        // No work to do

            DataSourceNameHelper dsn = new DataSourceNameHelper();
            dsn.InstanceName = m_config.NewDataSourceInstanceName;
            // An instance that already exists under this name is refused rather than installed
            // over.
            if (engine.LocalSqlInstanceExists(dsn.FullName))
            {
                m_Logger.Error(SeagullMessage.MsgNum.LDB0036, m_config.NewDataSourceInstanceName);
                return false;
            }
            // Marked as attempted before the prerequisite test, so failed prerequisites also stop
            // any retry.
            m_config.SqlInstallAttempted = true;

            if (!engine.TestSqlPrerequisites())
            {
                m_config.SqlInstallSuccess = false;
                // Returning true lets navigation continue; with SqlInstallSuccess false,
                // CalculateNext sends the wizard to the install failure step.
                return true;    // Nothing to do
            }

            // Silent mode has no page to keep responsive, so the install runs on this thread and
            // its result decides the move.
            if (m_config.SilentMode)
            {
                // just install the express version
                engine.InstallSqlExpress();
                UpdateInstallState();
                return m_config.SqlInstallSuccess;
            }

            InitializeBackgroundInstall();
            // Returning false holds the wizard on this step; the completion handler resumes
            // forward navigation once the install ends.
            return false;
        }

        /// <summary>
        /// Override the method to figure out what the next page is
        /// </summary>
        public override IWizardStep CalculateNext()
        {
            WizardFactory factory = WizardFactory.Instance;

            if (!m_config.SqlInstallSuccess)
                return factory.CreateStep(EWizardSteps.SQLInstallFail);

            // All is hunky dory, continue on
            return factory.CreateStep(EWizardSteps.NewDBName);
        }

        /// <summary>
        /// Starts the SQL Express install on a background thread
        /// </summary>
        private void InitializeBackgroundInstall()
        {
            m_installWorker = new BackgroundWorker();
            m_installWorker.DoWork += new DoWorkEventHandler(m_installWorker_DoWork);
            m_installWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_installWorker_RunWorkerCompleted);
            // Navigation control is surrendered before the worker starts and resumed in
            // RunWorkerCompleted, so the user cannot move while installing.
            if ((Page != null) && (Page.Controller != null))
                Page.Controller.SurrenderControl();
            m_installWorker.RunWorkerAsync();
        }

        private void m_installWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            WizardEngine engine = WizardEngine.Instance;
            engine.InstallSqlExpress();
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, so touching the page
        /// controller here is on the UI thread.
        /// </summary>
        private void m_installWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_installWorker.Dispose();
            m_installWorker = null;

            UpdateInstallState();

            if ((Page != null) && (Page.Controller != null))
                Page.Controller.ResumeControl(ENavigation.Forward);
        }

        private void UpdateInstallState()
        {
            if (m_config == null)
                return;

            // Check to see if we  have the sql server version - this does not actually tell if the install
            // succeeded, just if they were able to log in
            m_config.SqlInstallSuccess = SqlServerHelper.IsExpressInstalled(m_config.NewDataSourceInstanceName);
        }

        /////////////////////////////////////////////////////////////////
        // Member Variables
        private BackgroundWorker m_installWorker = null;
    }
}
