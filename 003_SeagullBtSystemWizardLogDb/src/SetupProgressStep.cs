/*
 * Runs the database setup when its step is entered: directly in silent mode, or otherwise on a
 * BackgroundWorker. The worker is handed to the ProgressReporter singleton, and its progress
 * events are passed to the page's OnProgressUpdate. Entering again after an attempt starts
 * nothing, and at most one worker is created per step instance.
 */
using System.ComponentModel;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Wizard.LogDb.Common;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Performs the database setup and reports its progress
    /// </summary>
    class SetupProgressStep : BaseWizardStep
    {
        public SetupProgressStep(IWizardPage page)
            : base(EWizardSteps.SetupProgress, page)
        {
            // Nothing to do in the base class
        }

        public override bool OnEnter(ENavigation direction, bool bRefresh)
        {
            if (!base.OnEnter(direction, bRefresh))
                return false;

            //  no need to redo anything
            if (bRefresh)
                return false;

            // A setup that has already been attempted is not run again.
            if (m_config.SetupAttempted)
                return true;

            WizardEngine engine = WizardEngine.Instance;

            if (m_config.SilentMode)
            {
                // Silent mode blocks until setup ends, and the step returns its result directly.
                bool bRet = engine.PerformSetup();
                return bRet;
            }

            // Guards against a second worker if the step is entered again before SetupAttempted is
            // set.
            if (m_setupWorker == null)
            {
                m_setupWorker = new BackgroundWorker();
                m_setupWorker.WorkerReportsProgress = true;
                m_setupWorker.DoWork += new DoWorkEventHandler(DoSetup);
                // The BackgroundWorker raises ProgressChanged through the synchronization context
                // of the thread that started it, so the page is updated on the UI thread when the
                // step is entered from there.
                m_setupWorker.ProgressChanged += new ProgressChangedEventHandler(UpdateProgress);
                ProgressReporter reporter =  ProgressReporter.Instance;
                reporter.SetBackgroundWorker(m_setupWorker);
                m_setupWorker.RunWorkerAsync();
            }

            return true;
        }

        private void DoSetup(object sender, DoWorkEventArgs e)
        {
            WizardEngine engine = WizardEngine.Instance;
            // The result of PerformSetup is discarded on this path.
            engine.PerformSetup();
        }

        private void UpdateProgress(object sender, ProgressChangedEventArgs e)
        {
            // Update the page
            BaseWizardPage page = m_page as BaseWizardPage;
            // Progress is dropped when the page is not a BaseWizardPage or there are no event
            // args.
            if ((page == null) || (e == null))
                return;

            page.OnProgressUpdate(e);
        }

        ///////////////////////////////////////////////////////////////////////
        // Member Variables
        private BackgroundWorker m_setupWorker = null;
    }
}
