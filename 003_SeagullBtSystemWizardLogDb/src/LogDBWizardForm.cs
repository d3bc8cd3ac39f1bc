using System;
using System.Windows.Forms;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// The wizard window: it shows the page of the paginator's current step and moves through the
    /// steps with Back and Next. Pages set the buttons through IWizardController.
    /// </summary>
    internal partial class LogDBWizardForm : Form, IWizardController
    {
        private WizardPaginator m_paginator;
        private Control m_shownPage;
        private MsgboxLogger m_msgboxLogger;
        private DialogResult m_cancelResult = DialogResult.Cancel;
        private string m_sBackText;
        private string m_sCancelText;

        public LogDBWizardForm()
        {
            InitializeComponent();
            m_sBackText = m_btnBack.Text;
            m_sCancelText = m_btnCancel.Text;
            Icon = Seagull.BtSystem.UI.Properties.Resources.Database_Setup;
            Text = BtStrings.IDS_SYSTEM_DATABASE_WIZARD_FULLNAME;
            // Steps are built with this form as their pages' controller.
            WizardFactory.Instance.Container = this;
            m_paginator = new WizardPaginator(WizardEngine.Instance.CreateFirstStep());
        }

        /// <summary>
        /// The step now shown.
        /// </summary>
        internal IWizardStep CurrentStep
        {
            get { return m_paginator.Current; }
        }

        /// <summary>
        /// Error messages of the steps show as message boxes while the form is open.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_msgboxLogger = new MsgboxLogger();
            Logger.ParentForm = this;
            Application.Idle += OnApplicationIdle;
            if (m_paginator.Begin())
                ShowCurrentPage();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Application.Idle -= OnApplicationIdle;
            if (m_msgboxLogger != null)
                m_msgboxLogger.Dispose();
            Logger.ParentForm = null;
            base.OnFormClosed(e);
        }

        internal void Next()
        {
            // Next finishes the wizard at the last step, or when leaving made the step the last one.
            if (m_paginator.AtEnd || (!m_paginator.Next() && m_paginator.AtEnd))
            {
                DialogResult = DialogResult.OK;
                return;
            }
            ShowCurrentPage();
        }

        internal void Back()
        {
            m_paginator.Previous();
            ShowCurrentPage();
        }

        private void ShowCurrentPage()
        {
            Control page = m_paginator.Current == null ? null : m_paginator.Current.Page as Control;
            if (page == null || page == m_shownPage)
                return;
            m_panelPage.SuspendLayout();
            if (m_shownPage != null)
                m_panelPage.Controls.Remove(m_shownPage);
            page.Dock = DockStyle.Fill;
            m_panelPage.Controls.Add(page);
            m_panelPage.ResumeLayout();
            m_shownPage = page;
        }

        private void OnApplicationIdle(object sender, EventArgs e)
        {
            if (m_paginator.Current != null && m_paginator.Current.Page != null)
                m_paginator.Current.Page.OnIdle();
        }

        private void m_btnNext_Click(object sender, EventArgs e)
        {
            Next();
        }

        private void m_btnBack_Click(object sender, EventArgs e)
        {
            Back();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = m_cancelResult;
        }

        #region IWizardController

        public void SurrenderControl()
        {
            m_btnBack.Enabled = false;
            m_btnNext.Enabled = false;
            m_btnCancel.Enabled = false;
            ShowWaitMode(true);
            Application.DoEvents();
        }

        public void ResumeControl(ENavigation direction)
        {
            m_btnCancel.Enabled = true;
            ShowWaitMode(false);
            if (direction == ENavigation.Forward)
                Next();
            else if (direction == ENavigation.Backward)
                Back();
            else
                ResetNavigationButtons();
        }

        /// <summary>
        /// Back (except on the first step), Next and Cancel, shown and enabled with their own texts.
        /// </summary>
        public void ResetNavigationButtons()
        {
            m_btnBack.Visible = true;
            m_btnBack.Enabled = !m_paginator.AtStart;
            m_btnBack.Text = m_sBackText;
            m_btnNext.Visible = true;
            m_btnNext.Enabled = true;
            m_btnNext.Text = m_paginator.AtEnd ? BtStrings.IDS_FINISH : BtStrings.IDS_NEXT;
            m_btnCancel.Visible = true;
            m_btnCancel.Enabled = true;
            m_btnCancel.Text = m_sCancelText;
            m_cancelResult = DialogResult.Cancel;
        }

        public void UpdateNavigationButtons(NavigationButtonEventArgs args)
        {
            foreach (NavigationButtonMessage message in args.Messages)
            {
                Button button = message.Id == ENavigationButtons.Backward ? m_btnBack
                    : message.Id == ENavigationButtons.Forward ? m_btnNext : m_btnCancel;
                if (message.Enabled.HasValue)
                    button.Enabled = message.Enabled.Value;
                if (message.Visible.HasValue)
                    button.Visible = message.Visible.Value;
                if (message.Text != null)
                    button.Text = message.Text;
                if (button == m_btnCancel && message.Result != DialogResult.None)
                    m_cancelResult = message.Result;
            }
        }

        public void EnableVisibleMessages(bool bOnOff)
        {
            if (m_msgboxLogger != null)
                m_msgboxLogger.Enabled = bOnOff;
        }

        public void ShowWaitMode(bool bOnOff)
        {
            Cursor = bOnOff ? Cursors.WaitCursor : Cursors.Default;
        }

        #endregion
    }
}
