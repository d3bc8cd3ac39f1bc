/*
 * Shows the progress of the database setup and, once setup has been attempted, its outcome.
 * Progress reports arrive through OnProgressUpdate, which appends status lines to a read-only text
 * box and moves the progress bar. UpdateButtons hides Next on the first update after activation.
 * Once m_config.SetupAttempted is true, it hides Back, enables Cancel as Finish or Exit, and
 * replaces the progress display with a success or failure panel that is shown only once. At
 * construction, the description label is set to upgrading, creating or connecting according to the
 * configuration.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Wizard.LogDb.Common;

namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>
	/// This page shows the progress of the log database setup
	/// </summary>
    public class SetupProgressPage : BaseActionPage
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox m_txtCreateDB;
        private System.Windows.Forms.ProgressBar m_pbCreateDB;
        private System.Windows.Forms.Label lblCreateDB;
        private System.Windows.Forms.Label m_lblSetUp;
        private System.Windows.Forms.PictureBox m_picSetupDb;
        /// <summary>
        /// Set by ShowFinalStatus so that the label move and the image swap happen only once.
        /// </summary>
        private bool m_bStatusShown;
        /// <summary>
        /// True from activation until the first button update, and makes that update hide Next.
        /// </summary>
        private bool m_bFirstUpdate = true;

        public SetupProgressPage()
        {
            BasicInitialization();
            Title = BtStringResources.BtStrings.IDS_WIZARD_SETTING_UP;
        }

        internal SetupProgressPage(
            string sTitle,
            IWizardController parent,
            WizardConfiguration config)
            : base(sTitle, parent, config)
        {
            BasicInitialization();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupProgressPage));
            this.m_txtCreateDB = new System.Windows.Forms.TextBox();
            this.m_pbCreateDB = new System.Windows.Forms.ProgressBar();
            this.lblCreateDB = new System.Windows.Forms.Label();
            this.m_lblSetUp = new System.Windows.Forms.Label();
            this.m_picSetupDb = new System.Windows.Forms.PictureBox();
            this.m_panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picSetupDb)).BeginInit();
            this.SuspendLayout();
            // 
            // m_panelContent
            // 
            this.m_panelContent.Controls.Add(this.m_picSetupDb);
            this.m_panelContent.Controls.Add(this.m_txtCreateDB);
            this.m_panelContent.Controls.Add(this.m_pbCreateDB);
            this.m_panelContent.Controls.Add(this.lblCreateDB);
            this.m_panelContent.Controls.Add(this.m_lblSetUp);
            // 
            // m_txtCreateDB
            // 
            this.m_txtCreateDB.BackColor = System.Drawing.SystemColors.InactiveBorder;
            resources.ApplyResources(this.m_txtCreateDB, "m_txtCreateDB");
            this.m_txtCreateDB.Name = "m_txtCreateDB";
            this.m_txtCreateDB.ReadOnly = true;
            // 
            // m_pbCreateDB
            // 
            resources.ApplyResources(this.m_pbCreateDB, "m_pbCreateDB");
            this.m_pbCreateDB.Name = "m_pbCreateDB";
            // 
            // lblCreateDB
            // 
            resources.ApplyResources(this.lblCreateDB, "lblCreateDB");
            this.lblCreateDB.Name = "lblCreateDB";
            // 
            // m_lblSetUp
            // 
            resources.ApplyResources(this.m_lblSetUp, "m_lblSetUp");
            this.m_lblSetUp.Name = "m_lblSetUp";
            // 
            // m_picSetupDb
            // 
            resources.ApplyResources(this.m_picSetupDb, "m_picSetupDb");
            this.m_picSetupDb.Name = "m_picSetupDb";
            this.m_picSetupDb.TabStop = false;
            // 
            // SetupProgressPage
            // 
            this.Name = "SetupProgressPage";
            this.m_panelContent.ResumeLayout(false);
            this.m_panelContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picSetupDb)).EndInit();
            this.ResumeLayout(false);
        }

        public override bool Activate(ENavigation direction, bool bRefresh)
        {
            if (!base.Activate(direction, bRefresh))
                return false;

            // Reset on every activation, refresh included, so Next is hidden again each time.
            m_bFirstUpdate = true;
            UpdateButtons();

            return true;
        }

        protected override void UpdateButtons()
        {
            NavigationButtonEventArgs args = NavigationEventArgs;
            // The shared args are cleared so that only messages from this call reach the
            // controller.
            args.Clear();

            NavigationButtonMessage backMessage;
            NavigationButtonMessage cancelMessage;

            // Add a special message the first time we land on this page to hide the next button
            if (m_bFirstUpdate)
            {
                NavigationButtonMessage nextMessage = NextButtonMessage;
                nextMessage.Visible = false;
                args.Messages.Add(nextMessage);
            }

            // The first call always falls through, hiding Next and Back and disabling Cancel while
            // setup runs. Later calls do nothing until SetupAttempted is true; then Back stays
            // hidden, Cancel is enabled as Finish or Exit, and the final status is shown.
            if ((!m_bFirstUpdate) && (!m_config.SetupAttempted))
                return;

            m_bFirstUpdate = false;

            backMessage = BackButtonMessage;
            cancelMessage = CancelButtonMessage;

            // Cancel is disabled while setup is still running, so the user cannot leave mid-setup
            // from this button.
            bool bEnable = m_config.SetupAttempted;

            backMessage.Visible = false;
            cancelMessage.Enabled = bEnable;

            if (bEnable)
            {
                if (m_config.SetupSuccess)
                    cancelMessage.Text = BtStringResources.BtStrings.IDS_FINISH;
                else
                    cancelMessage.Text = BtStringResources.BtStrings.IDS_EXIT;

                // Guarded by m_bStatusShown, so further updates after the attempt do not repeat
                // the layout change.
                ShowFinalStatus();
            }

            args.Messages.Add(backMessage);
            args.Messages.Add(cancelMessage);
            m_parent.UpdateNavigationButtons(args);
        }

        public override void OnProgressUpdate(ProgressChangedEventArgs args)
        {
            if (args == null)
                return;

            try
            {
                // Append the status text
                if (args.UserState != null)
                {
                    // A UserState that is not a string becomes null and is not appended, but the
                    // line-count check below still runs.
                    string sText = args.UserState as string;
                    if (!string.IsNullOrEmpty(sText))
                        m_txtCreateDB.AppendText(sText + Environment.NewLine);

                    // The vertical scrollbar is added once the text passes 8 lines and is never
                    // removed.
                    if (m_txtCreateDB.Lines.Length > 8)
                        m_txtCreateDB.ScrollBars = ScrollBars.Vertical;
                }

                // Update the progress bar
                m_pbCreateDB.Value = args.ProgressPercentage;
            }
            catch
            {
                // Not sure why we would have exceptions here, but if we do we will just ignore it,
                // since its a quick method to get called.
            }
        }

        ///////////////////////////////////////////////////////////////
        // Private routines
        //

        /// <summary>
        /// Initialize the control, based on if we need to upgrade or create a database - set the default text
        /// </summary>
        private void BasicInitialization()
        {
            InitializeComponent();
            m_picSetupDb.Image = Seagull.BtSystem.UI.Properties.Resources.Connect_Existing_LogDB;

            // Upgrade takes precedence over creating a new database; the connecting text is used
            // only when neither applies.
            if (m_config.UpgradeRequired)
                lblCreateDB.Text = BtStringResources.BtStrings.IDS_UPGRADING_DB;
            else if (m_config.CreateNewDatabase)
                lblCreateDB.Text = BtStringResources.BtStrings.IDS_CREATING_DB;
            else
                lblCreateDB.Text = BtStringResources.BtStrings.IDS_CONNECTING_DB;
        }

        private void ShowFinalStatus()
        {
            // Don't do anything if we have already shown the final status
            if (m_bStatusShown)
                return;

            // First update the display text to show the "finished" text
            System.Drawing.Point finalLocation;
            System.Drawing.Point origLocation = lblCreateDB.Location;
            // Keeps the label's X position but moves it to the progress bar's row, since the bar
            // is hidden just below.
            finalLocation = new System.Drawing.Point(origLocation.X, m_pbCreateDB.Location.Y);
            lblCreateDB.Text = Resources.IDS_WIZARD_DETAILS;
            lblCreateDB.Location = finalLocation;

            m_pbCreateDB.Visible = false;
            if (m_config.SetupSuccess)
            {
                // Both branches pass the result text through UiHelper.ReplaceIDSString before
                // showing it, and differ only in image and text.
                m_picSetupDb.Image = Seagull.BtSystem.UI.Properties.Resources.Information_hires;
                m_lblSetUp.Text = UiHelper.ReplaceIDSString(Resources.IDS_WIZARD_SETUP_SUCCESS);
            }
            else
            {
                m_picSetupDb.Image = Seagull.BtSystem.UI.Properties.Resources.error_hires;
                m_lblSetUp.Text = UiHelper.ReplaceIDSString(Resources.IDS_WIZARD_SETUP_FAILURE);
            }
            // Invalidate(true) repaints the child controls as well, so the new image and texts
            // appear at once.
            Invalidate(true);

            m_bStatusShown = true;
        }
    }
}
