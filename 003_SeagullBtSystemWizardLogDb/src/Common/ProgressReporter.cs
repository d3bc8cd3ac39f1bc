using BackgroundWorker = System.ComponentModel.BackgroundWorker;

namespace Seagull.BtSystem.Wizard.LogDb.Common
{
    /// <summary>
    /// Progress reporter.
    /// </summary>
    class ProgressReporter
    {
        /// <summary>
        /// Singleton access.
        /// </summary>
        static private ProgressReporter m_Instance;

        /// <summary>
        /// Gets Singleton.
        /// </summary>
        public static ProgressReporter Instance
        {
            get { return ProgressReporter.m_Instance; }
        }

        /// <summary>
        /// The static constructor creates the single instance before first use.
        /// </summary>
        static ProgressReporter()
        {
            ProgressReporter.m_Instance = new ProgressReporter();
        }

        int m_maximumProgress = 100;//Default: 100
        int m_currentProgress = 0; //Default: 0
        bool m_bSilentMode = false;
        BackgroundWorker m_worker;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressReporter"/> class.
        /// </summary>
        protected ProgressReporter()
        {
            Reset();
        }

        /// <summary>
        /// Gets/sets the maximum progress.
        /// </summary>
        public int MaximumProgress
        {
            get { return m_maximumProgress; }
            set { m_maximumProgress = value; }
        }
        /// <summary>
        /// Gets/sets this is a silent mode or not.
        /// </summary>
        public bool SilentMode
        {
            get { return m_bSilentMode; }
            set { m_bSilentMode = value; }
        }

        /// <summary>
        /// Start to render progress.
        /// </summary>
        public void Start()
        {
            Reset();
            ReportProgress(null);
        }

        /// <summary>
        /// Start to render progress.
        /// </summary>
        /// <param name="userState">User state.</param>
        public void Start(object userState)
        {
            Reset();
            ReportProgress(userState);
        }

        /// <summary>
        /// Increate progress by a certain value.
        /// </summary>
        /// <param name="amount">Amount to increase by.</param>
        /// <param name="userState">User state.</param>
        public void IncreaseProgressBy(int amount, object userState)
        {
            m_currentProgress += amount;
            ReportProgress(userState);
        }

        /// <summary>
        /// Sets the progress.
        /// </summary>
        /// <param name="iValue">Progress value.</param>
        /// <param name="userState">User state.</param>
        public void SetProgressTo(int iValue, object userState)
        {
            m_currentProgress = iValue;
            ReportProgress(userState);
        }

        /// <summary>
        /// Sets the progress by percent.
        /// </summary>
        /// <param name="percent">Percent progress.</param>
        /// <param name="userState">User state.</param>
        public void SetProgressToPercent(double percent, object userState)
        {
            // Percent is scaled to the maximum, for example 40 percent of 250 gives 100; the
            // fraction is truncated.
            double d = ((double)percent / (double)(100)) * (double)m_maximumProgress;
            this.SetProgressTo((int)d, userState);
        }

        /// <summary>
        /// Sets the background worker.
        /// </summary>
        /// <param name='bgwTask'>background instance.</param>
        public void SetBackgroundWorker(BackgroundWorker bgwTask)
        {
            m_worker = bgwTask;

            if (m_worker != null)
            {
                // BackgroundWorker throws on ReportProgress unless WorkerReportsProgress is true,
                // so it is set here.
                m_worker.WorkerReportsProgress = true;
            }
        }

        /// <summary>
        /// Report the current progress.
        /// </summary>
        /// <param name='userState'>User state.</param>
        void ReportProgress(object userState)
        {
            // Silent mode and a missing worker both drop the report without error.
            if (m_bSilentMode)
            {
                return;
            }

            if (m_worker == null)
            {
                return;
            }

            // For example 30 of 200 gives 15; a maximum of 0 gives infinity or NaN, and the cast
            // result is then clamped.
            double d = (((double)m_currentProgress) / (double)m_maximumProgress) * (100);
            int iPct = (int)d;
            // Clamped to 1..99 so the bar never looks unstarted or finished while work is still
            // reported.
            if (iPct < 1)
            {
                iPct = 1;
            }
            else if (iPct > 99)
            {
                iPct = 99;
            }

            if (userState == null)
            {
                m_worker.ReportProgress(iPct);
            }
            else
            {
                m_worker.ReportProgress(iPct, userState);
            }
        }
        /// <summary>
        /// Returns to original parameter setting.
        /// </summary>
        private void Reset()
        {
            m_currentProgress = 0;
        }
    }
}
