using System.ComponentModel;
using System.Windows.Forms;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// New database Name Page
    /// </summary>
    partial class NewDBNamePage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NewDBNamePage));
            m_txtNewDB = new TextBox();
            lblNewDB = new Label();
            m_panelContent.SuspendLayout();
            this.SuspendLayout();
            //
            // m_panelContent
            //
            m_panelContent.Controls.Add(m_txtNewDB);
            m_panelContent.Controls.Add(lblNewDB);
            //
            // m_txtNewDB
            //
            resources.ApplyResources(m_txtNewDB, "m_txtNewDB");
            m_txtNewDB.Name = "m_txtNewDB";
            //
            // lblNewDB
            //
            resources.ApplyResources(lblNewDB, "lblNewDB");
            lblNewDB.Name = "lblNewDB";
            this.Name = "NewDBNamePage";
            m_panelContent.ResumeLayout(false);
            m_panelContent.PerformLayout();
            this.ResumeLayout(false);
        }

        private TextBox m_txtNewDB;
        private Label lblNewDB;
    }
}
