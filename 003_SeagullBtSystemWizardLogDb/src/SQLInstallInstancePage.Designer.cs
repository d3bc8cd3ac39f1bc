namespace Seagull.BtSystem.Wizard.LogDb
{
    partial class SQLInstallInstancePage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLInstallInstancePage));
            this.lblShare = new System.Windows.Forms.Label();
            this.m_chkAllowRemote = new System.Windows.Forms.CheckBox();
            this.m_txtInstanceName = new System.Windows.Forms.TextBox();
            this.lblInstName = new System.Windows.Forms.Label();
            this.lblSQLExpress = new System.Windows.Forms.Label();
            this.m_panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelContent
            // 
            this.m_panelContent.Controls.Add(this.lblShare);
            this.m_panelContent.Controls.Add(this.m_chkAllowRemote);
            this.m_panelContent.Controls.Add(this.m_txtInstanceName);
            this.m_panelContent.Controls.Add(this.lblInstName);
            this.m_panelContent.Controls.Add(this.lblSQLExpress);
            // 
            // lblShare
            // 
            resources.ApplyResources(this.lblShare, "lblShare");
            this.lblShare.Name = "lblShare";
            // 
            // m_chkAllowRemote
            // 
            resources.ApplyResources(this.m_chkAllowRemote, "m_chkAllowRemote");
            this.m_chkAllowRemote.Name = "m_chkAllowRemote";
            this.m_chkAllowRemote.UseVisualStyleBackColor = true;
            // 
            // m_txtInstanceName
            // 
            resources.ApplyResources(this.m_txtInstanceName, "m_txtInstanceName");
            this.m_txtInstanceName.Name = "m_txtInstanceName";
            // 
            // lblInstName
            // 
            resources.ApplyResources(this.lblInstName, "lblInstName");
            this.lblInstName.Name = "lblInstName";
            // 
            // lblSQLExpress
            // 
            resources.ApplyResources(this.lblSQLExpress, "lblSQLExpress");
            this.lblSQLExpress.Name = "lblSQLExpress";
            // 
            // SQLInstallInstancePage
            // 
            this.Name = "SQLInstallInstancePage";
            this.m_panelContent.ResumeLayout(false);
            this.m_panelContent.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblShare;
        private System.Windows.Forms.CheckBox m_chkAllowRemote;
        private System.Windows.Forms.TextBox m_txtInstanceName;
        private System.Windows.Forms.Label lblInstName;
        private System.Windows.Forms.Label lblSQLExpress;
    }
}
