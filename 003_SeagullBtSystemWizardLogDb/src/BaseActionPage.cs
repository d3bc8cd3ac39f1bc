/*
 * Builds a wizard page that shows a title banner, a separator and a content panel, and leaves the
 * content panel for derived pages to fill. Each constructor forwards to the matching base
 * constructor and then runs BasicInitialization, which creates the controls, sets the banner image
 * and copies the stored title into the label. The Title setter then keeps the base value and the
 * label in step.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Seagull.BtSystem.Wizard.LogDb
{
    public class BaseActionPage : BaseWizardPage
    {
        public override string Title
        {
            get { return base.Title; }
            set
            {
                base.Title = value;
                // The label is updated as well, so a title set after construction also shows in
                // the banner.
                m_lblTitle.Text = value;
            }
        }

        public BaseActionPage() 
            : base()
        {
            BasicInitialization();
        }

        internal BaseActionPage(string sTitle) : base(sTitle) 
        {
            BasicInitialization();
        }
        
        internal BaseActionPage(IWizardController parent)
            : base(parent)
        {
            BasicInitialization();
        }

        internal BaseActionPage(string sTitle, bool bIsStartPage, bool bIsEndPage) 
            : base(sTitle, bIsStartPage, bIsEndPage) 
        {
            BasicInitialization();
        }
        
        internal BaseActionPage(string sTitle, IWizardController parent, WizardConfiguration config)
            : base(sTitle, parent, config) 
        {
            BasicInitialization();
        }

        internal BaseActionPage(string sTitle, bool bIsStartPage, bool bIsEndPage,
            IWizardController parent, WizardConfiguration config)
            : base(sTitle, bIsStartPage, bIsEndPage, parent, config) 
        {
            BasicInitialization();
        }

        private void BasicInitialization()
        {
            InitializeComponent();
            // InitializeComponent has to run first, because it creates m_panelTitle and
            // m_lblTitle, which this step and the next one use.
            m_panelTitle.BackgroundImage = Seagull.BtSystem.UI.Properties.Resources.DatabaseBanner;
            // Ensure the title is propagated.
            m_lblTitle.Text = m_sTitle;
        }

        /// <summary> 
        /// Clean up any resources being used. 
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseActionPage));
            this.m_panelTitle = new System.Windows.Forms.Panel();
            this.m_lblTitle = new System.Windows.Forms.Label();
            this.ucHorizontalSeparator1 = new UCHorizontalSeparator();
            this.m_panelContent = new System.Windows.Forms.Panel();
            this.m_panelTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelTitle
            // 
            this.m_panelTitle.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_panelTitle, "m_panelTitle");
            this.m_panelTitle.Controls.Add(this.m_lblTitle);
            this.m_panelTitle.Name = "m_panelTitle";
            // 
            // m_lblTitle
            // 
            resources.ApplyResources(this.m_lblTitle, "m_lblTitle");
            this.m_lblTitle.Name = "m_lblTitle";
            // 
            // ucHorizontalSeparator1
            // 
            resources.ApplyResources(this.ucHorizontalSeparator1, "ucHorizontalSeparator1");
            this.ucHorizontalSeparator1.Name = "ucHorizontalSeparator1";
            // 
            // m_panelContent
            // 
            this.m_panelContent.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.m_panelContent, "m_panelContent");
            this.m_panelContent.Name = "m_panelContent";
            // 
            // BaseActionPage
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_panelContent);
            this.Controls.Add(this.ucHorizontalSeparator1);
            this.Controls.Add(this.m_panelTitle);
            this.DoubleBuffered = true;
            this.Name = "BaseActionPage";
            resources.ApplyResources(this, "$this");
            this.m_panelTitle.ResumeLayout(false);
            this.m_panelTitle.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_panelTitle;
        private UCHorizontalSeparator ucHorizontalSeparator1;
        /// <summary>
        /// Protected so that derived pages such as SelectDBPage can add their own controls to it in
        /// their InitializeComponent.
        /// </summary>
        protected System.Windows.Forms.Panel m_panelContent;
        private System.Windows.Forms.Label m_lblTitle;

        #endregion

    }
}
