namespace Seagull.BtSystem.Wizard.LogDb
{
    partial class UpgradePage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpgradePage));
            this.m_chkBackup = new System.Windows.Forms.CheckBox();
            this.lblNoUpgrade = new System.Windows.Forms.Label();
            this.m_lblUpgrade = new System.Windows.Forms.Label();
            this.m_rbNoUpgrade = new System.Windows.Forms.RadioButton();
            this.m_rbUpgrade = new System.Windows.Forms.RadioButton();
            this.lblSelectUpgrade = new System.Windows.Forms.Label();
            this.m_panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelContent
            // 
            this.m_panelContent.Controls.Add(this.m_chkBackup);
            this.m_panelContent.Controls.Add(this.lblNoUpgrade);
            this.m_panelContent.Controls.Add(this.m_lblUpgrade);
            this.m_panelContent.Controls.Add(this.m_rbNoUpgrade);
            this.m_panelContent.Controls.Add(this.m_rbUpgrade);
            this.m_panelContent.Controls.Add(this.lblSelectUpgrade);
            // 
            // m_chkBackup
            // 
            resources.ApplyResources(this.m_chkBackup, "m_chkBackup");
            this.m_chkBackup.Checked = true;
            this.m_chkBackup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chkBackup.Name = "m_chkBackup";
            this.m_chkBackup.UseVisualStyleBackColor = true;
            // 
            // lblNoUpgrade
            // 
            resources.ApplyResources(this.lblNoUpgrade, "lblNoUpgrade");
            this.lblNoUpgrade.Name = "lblNoUpgrade";
            // 
            // m_lblUpgrade
            // 
            resources.ApplyResources(this.m_lblUpgrade, "m_lblUpgrade");
            this.m_lblUpgrade.Name = "m_lblUpgrade";
            // 
            // m_rbNoUpgrade
            // 
            resources.ApplyResources(this.m_rbNoUpgrade, "m_rbNoUpgrade");
            this.m_rbNoUpgrade.Name = "m_rbNoUpgrade";
            this.m_rbNoUpgrade.UseVisualStyleBackColor = true;
            this.m_rbNoUpgrade.CheckedChanged += new System.EventHandler(this.m_rbNoUpgrade_CheckedChanged);
            // 
            // m_rbUpgrade
            // 
            resources.ApplyResources(this.m_rbUpgrade, "m_rbUpgrade");
            this.m_rbUpgrade.Name = "m_rbUpgrade";
            this.m_rbUpgrade.UseVisualStyleBackColor = true;
            this.m_rbUpgrade.CheckedChanged += new System.EventHandler(this.m_rbUpgrade_CheckedChanged);
            // 
            // lblSelectUpgrade
            // 
            resources.ApplyResources(this.lblSelectUpgrade, "lblSelectUpgrade");
            this.lblSelectUpgrade.Name = "lblSelectUpgrade";
            // 
            // UpgradePage
            // 
            this.Name = "UpgradePage";
            this.m_panelContent.ResumeLayout(false);
            this.m_panelContent.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox m_chkBackup;
        private System.Windows.Forms.Label lblNoUpgrade;
        private System.Windows.Forms.Label m_lblUpgrade;
        private System.Windows.Forms.RadioButton m_rbNoUpgrade;
        private System.Windows.Forms.RadioButton m_rbUpgrade;
        private System.Windows.Forms.Label lblSelectUpgrade;
    }
}
