using System.Drawing;
using System.Windows.Forms;

namespace Seagull.BtSystem.Wizard.LogDb
{
    partial class LogDBWizardForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_panelPage = new Panel();
            this.m_separator = new UCHorizontalSeparator();
            this.m_btnBack = new Button();
            this.m_btnNext = new Button();
            this.m_btnCancel = new Button();
            this.SuspendLayout();
            //
            // m_panelPage
            //
            this.m_panelPage.Location = new Point(0, 0);
            this.m_panelPage.Name = "m_panelPage";
            this.m_panelPage.Size = new Size(500, 330);
            this.m_panelPage.TabIndex = 0;
            //
            // m_separator
            //
            this.m_separator.Location = new Point(0, 332);
            this.m_separator.Name = "m_separator";
            this.m_separator.Size = new Size(500, 2);
            //
            // m_btnBack
            //
            this.m_btnBack.Location = new Point(240, 342);
            this.m_btnBack.Name = "m_btnBack";
            this.m_btnBack.Size = new Size(80, 26);
            this.m_btnBack.TabIndex = 1;
            this.m_btnBack.Text = "< Back";
            this.m_btnBack.Click += new System.EventHandler(this.m_btnBack_Click);
            //
            // m_btnNext
            //
            this.m_btnNext.Location = new Point(324, 342);
            this.m_btnNext.Name = "m_btnNext";
            this.m_btnNext.Size = new Size(80, 26);
            this.m_btnNext.TabIndex = 2;
            this.m_btnNext.Text = "Next >";
            this.m_btnNext.Click += new System.EventHandler(this.m_btnNext_Click);
            //
            // m_btnCancel
            //
            this.m_btnCancel.Location = new Point(412, 342);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new Size(80, 26);
            this.m_btnCancel.TabIndex = 3;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            //
            // LogDBWizardForm
            //
            this.AcceptButton = this.m_btnNext;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new Size(500, 376);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnNext);
            this.Controls.Add(this.m_btnBack);
            this.Controls.Add(this.m_separator);
            this.Controls.Add(this.m_panelPage);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogDBWizardForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        private Panel m_panelPage;
        private UCHorizontalSeparator m_separator;
        private Button m_btnBack;
        private Button m_btnNext;
        private Button m_btnCancel;
    }
}
