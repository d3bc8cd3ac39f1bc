/*
 * A confirmation page that names the next action on the Next button and repeats that action in a
 * description label. The button reads Next after a setup attempt, Upgrade when an upgrade is
 * required on a local SQL Server, and Setup otherwise. The label formats this text, with
 * accelerator marks removed, together with the wizard name. Button updates take effect only inside
 * Activate, which raises the m_bFirstUpdate flag just for that call.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>
	/// This page tells the user the wizard is ready to perform the setup
	/// </summary>
    public class ReadyToSetupPage : BaseActionPage
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblReady;

        public ReadyToSetupPage()
        {
            BasicInitialization();
            Title = BtStringResources.BtStrings.IDS_WIZARD_READY_SETUP;
        }

        internal ReadyToSetupPage(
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReadyToSetupPage));
            this.lblReady = new System.Windows.Forms.Label();
            this.m_panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelContent
            // 
            this.m_panelContent.Controls.Add(this.lblReady);
            // 
            // lblReady
            // 
            resources.ApplyResources(this.lblReady, "lblReady");
            this.lblReady.Name = "lblReady";
            // 
            // ReadyToSetupPage
            // 
            this.Name = "ReadyToSetupPage";
            this.m_panelContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public override bool Activate(ENavigation direction, bool bRefresh)
        {
            if (!base.Activate(direction, bRefresh))
                return false;

            if (bRefresh)
                return true;

            // The flag is raised only around this call, so UpdateButtons calls made at any other
            // time return early and do not overwrite the buttons set here.
            m_bFirstUpdate = true;
            UpdateButtons();
            m_bFirstUpdate = false;

            return true;
        }

        protected override void UpdateButtons()
        {
            // Returns early both without a controller and when the call does not come from
            // Activate.
            if ((m_parent == null) || (m_bFirstUpdate == false))
                return;     // No parent yet

            NavigationButtonMessage nextMessage = NextButtonMessage;
            NavigationButtonEventArgs args = NavigationEventArgs;
            args.Clear();

            string sNext = string.Empty;
            // The order of these checks matters: once a setup attempt has been made, the button
            // reads Next even if an upgrade is still flagged.
            if (m_config.SetupAttempted)
                sNext = BtStringResources.BtStrings.IDS_NEXT;
            else if (m_config.UpgradeRequired && 
                DataSourceNameHelper.IsLocalSQLServer(m_config.FinalDataSourceServerName))
                sNext = BtStringResources.BtStrings.IDS_UPGRADE;
            else
                sNext = BtStringResources.BtStrings.IDS_SETUP;
            nextMessage.Text = sNext;
            
            args.Messages.Add(nextMessage);
            m_parent.UpdateNavigationButtons(args);

            // The label uses the same text as the button, so the two always name the same action.
            ConfigureMessageLabel(sNext);
        }

        ///////////////////////////////////////////////////////////////
        // Private routines
        //

        /// <summary>
        /// Initialize the control, and any member variables at creation time
        /// </summary>
        private void BasicInitialization()
        {
            InitializeComponent();
            UiHelper.ReplaceIDSString(lblReady);
        }

        /// <summary>
        /// Show the proper description based on the action we want to perform next
        /// This currently removes the & from the button text for display in the message
        /// </summary>
        /// <param name="sNext"></param>
        private void ConfigureMessageLabel(string sNext)
        {
            // Build a simple string to show the user (cut out special characters like &)
            string sFinalNext = Regex.Replace(sNext, @"(\&|\(\&\w\))", "", RegexOptions.CultureInvariant);
            // The regex removes a bare "&" and a whole "(&X)" suffix. "&Setup" becomes "Setup",
            // and "Setup (&S)" becomes "Setup " before this trim drops the trailing space.
            sFinalNext = sFinalNext.Trim();

            // The wizard name and the cleaned action are passed as the two format arguments of the
            // resource string.
            lblReady.Text = string.Format(BtStringResources.BtStrings.IDS_READY_SETUP,
                BtStringResources.BtStrings.IDS_SYSTEM_DATABASE_WIZARD_NAME, sFinalNext);
        }

        /// <summary>
        /// Starts true, but Activate sets it again before each use anyway.
        /// </summary>
        private bool m_bFirstUpdate = true;
    }
}
