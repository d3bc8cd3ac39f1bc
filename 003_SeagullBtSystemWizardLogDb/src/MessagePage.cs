/*
 * A general-purpose wizard page that shows a title, an optional title image and a message, all
 * filled in by the caller through write-only properties. On the last page it hides Back and Next
 * and turns Cancel into an Exit button. That button's dialog result is Cancel when IsFailure was
 * set and OK otherwise, so the wizard's caller can tell the two outcomes apart. On any other page,
 * button handling falls through to the base class. The title image and its spacer start hidden.
 */
using System.Windows.Forms;

namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>
    /// This page just shows customized, single messages - sometimes an image and title, 
    /// but not always
	/// </summary>
	public class MessagePage : BaseWizardPage
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel m_panelTitle;
        private System.Windows.Forms.Panel m_panelContent;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox m_picTitle;
        private System.Windows.Forms.Label m_lblTitle;
        private System.Windows.Forms.Label m_lblMessage;
        private System.Windows.Forms.Label m_lblSpacer;
        /// <summary>
        /// Read only in UpdateButtons, so IsFailure must be set before the page is activated to
        /// affect the exit result.
        /// </summary>
        private bool m_bFailure;

        public System.Drawing.Image TitleImage
        {
            set { m_picTitle.Image = value; }
        }
        public bool ShowTitleImage
        {
            // Toggles the spacer label together with the image. Both sit in the title table
            // layout, where the image spans two rows.
            set 
            {
                m_picTitle.Visible = value;
                m_lblSpacer.Visible = value;
            }
        }

        public override string Title
        {
            get { return base.Title; }
            // Keeps the base title and the visible title label in step.
            set { base.Title = value; m_lblTitle.Text = value; }
        }

        public string Message
        {
            set { m_lblMessage.Text = value; }
        }

        public bool IsFailure
        {
            set { m_bFailure = value; }
        }

        public MessagePage()
		{
            BasicInitialization();
		}

        internal MessagePage(
            string sTitle,
            bool bIsStartPage, 
            bool bIsEndPage,
            IWizardController parent,
            WizardConfiguration config)
            : base(sTitle, bIsStartPage, bIsEndPage, parent, config)
        {
            BasicInitialization();
            // The title label is filled directly here. The parameterless constructor leaves it to
            // the Title setter.
            m_lblTitle.Text = sTitle;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessagePage));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_panelTitle = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_picTitle = new System.Windows.Forms.PictureBox();
            this.m_lblTitle = new System.Windows.Forms.Label();
            this.m_lblSpacer = new System.Windows.Forms.Label();
            this.m_panelContent = new System.Windows.Forms.Panel();
            this.m_lblMessage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.m_panelTitle.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTitle)).BeginInit();
            this.m_panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // m_panelTitle
            // 
            this.m_panelTitle.BackColor = System.Drawing.Color.White;
            this.m_panelTitle.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.m_panelTitle, "m_panelTitle");
            this.m_panelTitle.Name = "m_panelTitle";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_picTitle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_lblTitle, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_lblSpacer, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_picTitle
            // 
            resources.ApplyResources(this.m_picTitle, "m_picTitle");
            this.m_picTitle.Name = "m_picTitle";
            this.tableLayoutPanel1.SetRowSpan(this.m_picTitle, 2);
            this.m_picTitle.TabStop = false;
            // 
            // m_lblTitle
            // 
            resources.ApplyResources(this.m_lblTitle, "m_lblTitle");
            this.m_lblTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_lblTitle.Name = "m_lblTitle";
            // 
            // m_lblSpacer
            // 
            this.m_lblSpacer.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_lblSpacer, "m_lblSpacer");
            this.m_lblSpacer.Name = "m_lblSpacer";
            // 
            // m_panelContent
            // 
            this.m_panelContent.BackColor = System.Drawing.Color.White;
            this.m_panelContent.Controls.Add(this.m_lblMessage);
            resources.ApplyResources(this.m_panelContent, "m_panelContent");
            this.m_panelContent.Name = "m_panelContent";
            // 
            // m_lblMessage
            // 
            this.m_lblMessage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_lblMessage, "m_lblMessage");
            this.m_lblMessage.Name = "m_lblMessage";
            // 
            // MessagePage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_panelContent);
            this.Controls.Add(this.m_panelTitle);
            this.Controls.Add(this.pictureBox1);
            this.DoubleBuffered = true;
            this.Name = "MessagePage";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.m_panelTitle.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_picTitle)).EndInit();
            this.m_panelContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Activates the page.  
        /// </summary>
        /// <param name="direction"></param>
        /// <param name="bRefresh"></param>
        /// <returns></returns>
        public override bool Activate(ENavigation direction, bool bRefresh)
        {
            if (!base.Activate(direction, bRefresh))
                return false;

            // A refresh leaves the buttons as they are.
            if (bRefresh)
                return true;

            // Buttons are rebuilt on every non-refresh activation, so a changed IsFailure takes
            // effect the next time the page is shown.
            UpdateButtons();
            return true;
        }

        /// <summary>
        /// Updates the text and visibility state of the navigation buttons
        /// </summary>
        protected override void UpdateButtons()
        {
            // Without a controller there is nowhere to send the button messages.
            if (m_parent == null)
                return;     // No parent yet

            // Pages not marked as last keep the base class's button layout.
            if (!m_bLastPage)
            {
                // not last so delegate first
                base.UpdateButtons();
                return;
            }

            NavigationButtonMessage backMessage = BackButtonMessage;
            backMessage.Visible = false;
            NavigationButtonMessage nextMessage = NextButtonMessage;
            nextMessage.Visible = false;
            NavigationButtonMessage cancelMessage = CancelButtonMessage;
            cancelMessage.Text = BtStringResources.BtStrings.IDS_EXIT;
            // Failure maps to DialogResult.Cancel and success to DialogResult.OK.
            if (m_bFailure)
            {
                cancelMessage.Result = DialogResult.Cancel;
            }
            else 
            {
                cancelMessage.Result = DialogResult.OK;
            }

            NavigationButtonEventArgs args = NavigationEventArgs;
            // The shared args object is cleared first so that only these three messages reach the
            // controller.
            args.Clear();
            args.Messages.Add(backMessage);
            args.Messages.Add(nextMessage);
            args.Messages.Add(cancelMessage);
            m_parent.UpdateNavigationButtons(args);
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
            // The frame image comes from the shared UI resources rather than from this page's own
            // resources.
            pictureBox1.Image = Seagull.BtSystem.UI.Properties.Resources.OverviewFrame_Image;
            // The title image is hidden by default; callers opt in through ShowTitleImage.
            ShowTitleImage = false;
        }
    }
}
