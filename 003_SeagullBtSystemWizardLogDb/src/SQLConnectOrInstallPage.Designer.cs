using System.ComponentModel;
using System.Windows.Forms;

namespace Seagull.BtSystem.Wizard.LogDb
{
    partial class SQLConnectOrInstallPage
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SQLConnectOrInstallPage));
            lblConnectOrInstall = new Label();
            m_rbConnect = new RadioButton();
            m_rbInstall = new RadioButton();
            m_panelContent.SuspendLayout();
            this.SuspendLayout();
            //
            // m_panelContent
            //
            m_panelContent.Controls.Add(m_rbInstall);
            m_panelContent.Controls.Add(m_rbConnect);
            m_panelContent.Controls.Add(lblConnectOrInstall);
            //
            // lblConnectOrInstall
            //
            resources.ApplyResources(lblConnectOrInstall, "lblConnectOrInstall");
            lblConnectOrInstall.Name = "lblConnectOrInstall";
            //
            // m_rbConnect
            //
            resources.ApplyResources(m_rbConnect, "m_rbConnect");
            m_rbConnect.Name = "m_rbConnect";
            m_rbConnect.UseVisualStyleBackColor = true;
            //
            // m_rbInstall
            //
            resources.ApplyResources(m_rbInstall, "m_rbInstall");
            m_rbInstall.Name = "m_rbInstall";
            m_rbInstall.UseVisualStyleBackColor = true;
            this.Name = "SQLConnectOrInstallPage";
            m_panelContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Label lblConnectOrInstall;
        private RadioButton m_rbConnect;
        private RadioButton m_rbInstall;
    }
}
