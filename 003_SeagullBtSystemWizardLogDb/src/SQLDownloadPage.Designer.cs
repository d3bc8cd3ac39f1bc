namespace Seagull.BtSystem.Wizard.LogDb
{
    partial class SQLDownloadPage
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLDownloadPage));
            this.m_lnkDownloadSqlExpress = new System.Windows.Forms.LinkLabel();
            this.lblInstallSqlExpress = new System.Windows.Forms.Label();
            this.m_txtSqlExpressFile = new System.Windows.Forms.TextBox();
            this.m_btnBrowseSqlExpressFile = new System.Windows.Forms.Button();
            this.m_panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelContent
            // 
            this.m_panelContent.Controls.Add(this.m_btnBrowseSqlExpressFile);
            this.m_panelContent.Controls.Add(this.m_txtSqlExpressFile);
            this.m_panelContent.Controls.Add(this.lblInstallSqlExpress);
            this.m_panelContent.Controls.Add(this.m_lnkDownloadSqlExpress);
            // 
            // m_lnkDownloadSqlExpress
            // 
            resources.ApplyResources(this.m_lnkDownloadSqlExpress, "m_lnkDownloadSqlExpress");
            this.m_lnkDownloadSqlExpress.Name = "m_lnkDownloadSqlExpress";
            this.m_lnkDownloadSqlExpress.TabStop = true;
            this.m_lnkDownloadSqlExpress.UseCompatibleTextRendering = true;
            this.m_lnkDownloadSqlExpress.UseMnemonic = false;
            this.m_lnkDownloadSqlExpress.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_lnkDownloadSqlExpress_LinkClicked);
            // 
            // lblInstallSqlExpress
            // 
            resources.ApplyResources(this.lblInstallSqlExpress, "lblInstallSqlExpress");
            this.lblInstallSqlExpress.Name = "lblInstallSqlExpress";
            // 
            // m_txtSqlExpressFile
            // 
            this.m_txtSqlExpressFile.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.m_txtSqlExpressFile.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            resources.ApplyResources(this.m_txtSqlExpressFile, "m_txtSqlExpressFile");
            this.m_txtSqlExpressFile.Name = "m_txtSqlExpressFile";
            // 
            // m_btnBrowseSqlExpressFile
            // 
            resources.ApplyResources(this.m_btnBrowseSqlExpressFile, "m_btnBrowseSqlExpressFile");
            this.m_btnBrowseSqlExpressFile.Name = "m_btnBrowseSqlExpressFile";
            this.m_btnBrowseSqlExpressFile.UseVisualStyleBackColor = true;
            this.m_btnBrowseSqlExpressFile.Click += new System.EventHandler(this.m_btnBrowseSqlExpressFile_Click);
            // 
            // SQLDownloadPage
            // 
            this.Name = "SQLDownloadPage";
            this.m_panelContent.ResumeLayout(false);
            this.m_panelContent.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.LinkLabel m_lnkDownloadSqlExpress;
        private System.Windows.Forms.Label lblInstallSqlExpress;
        private System.Windows.Forms.TextBox m_txtSqlExpressFile;
        private System.Windows.Forms.Button m_btnBrowseSqlExpressFile;
    }
}
