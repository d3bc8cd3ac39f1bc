using System.ComponentModel;
using System.Windows.Forms;

namespace Seagull.BtSystem.Wizard.LogDb
{
    partial class SQLSelectServerPage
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SQLSelectServerPage));
            lblServer = new Label();
            m_cbServer = new ComboBox();
            m_btnRefresh = new Button();
            lblAuthentication = new Label();
            m_rbWindows = new RadioButton();
            m_rbSqlServer = new RadioButton();
            lblUserName = new Label();
            m_txtUserName = new TextBox();
            lblPassword = new Label();
            m_txtPassword = new TextBox();
            m_chkRememberPassword = new CheckBox();
            m_panelContent.SuspendLayout();
            this.SuspendLayout();
            //
            // m_panelContent
            //
            m_panelContent.Controls.Add(m_chkRememberPassword);
            m_panelContent.Controls.Add(m_txtPassword);
            m_panelContent.Controls.Add(lblPassword);
            m_panelContent.Controls.Add(m_txtUserName);
            m_panelContent.Controls.Add(lblUserName);
            m_panelContent.Controls.Add(m_rbSqlServer);
            m_panelContent.Controls.Add(m_rbWindows);
            m_panelContent.Controls.Add(lblAuthentication);
            m_panelContent.Controls.Add(m_btnRefresh);
            m_panelContent.Controls.Add(m_cbServer);
            m_panelContent.Controls.Add(lblServer);
            //
            // lblServer
            //
            resources.ApplyResources(lblServer, "lblServer");
            lblServer.Name = "lblServer";
            //
            // m_cbServer
            //
            resources.ApplyResources(m_cbServer, "m_cbServer");
            m_cbServer.Name = "m_cbServer";
            //
            // m_btnRefresh
            //
            resources.ApplyResources(m_btnRefresh, "m_btnRefresh");
            m_btnRefresh.Name = "m_btnRefresh";
            m_btnRefresh.UseVisualStyleBackColor = true;
            m_btnRefresh.Click += new System.EventHandler(m_btnRefresh_Click);
            //
            // lblAuthentication
            //
            resources.ApplyResources(lblAuthentication, "lblAuthentication");
            lblAuthentication.Name = "lblAuthentication";
            //
            // m_rbWindows
            //
            resources.ApplyResources(m_rbWindows, "m_rbWindows");
            m_rbWindows.Name = "m_rbWindows";
            m_rbWindows.UseVisualStyleBackColor = true;
            m_rbWindows.CheckedChanged += new System.EventHandler(m_rbAuthentication_CheckedChanged);
            //
            // m_rbSqlServer
            //
            resources.ApplyResources(m_rbSqlServer, "m_rbSqlServer");
            m_rbSqlServer.Name = "m_rbSqlServer";
            m_rbSqlServer.UseVisualStyleBackColor = true;
            m_rbSqlServer.CheckedChanged += new System.EventHandler(m_rbAuthentication_CheckedChanged);
            //
            // lblUserName
            //
            resources.ApplyResources(lblUserName, "lblUserName");
            lblUserName.Name = "lblUserName";
            //
            // m_txtUserName
            //
            resources.ApplyResources(m_txtUserName, "m_txtUserName");
            m_txtUserName.Name = "m_txtUserName";
            //
            // lblPassword
            //
            resources.ApplyResources(lblPassword, "lblPassword");
            lblPassword.Name = "lblPassword";
            //
            // m_txtPassword
            //
            resources.ApplyResources(m_txtPassword, "m_txtPassword");
            m_txtPassword.Name = "m_txtPassword";
            //
            // m_chkRememberPassword
            //
            resources.ApplyResources(m_chkRememberPassword, "m_chkRememberPassword");
            m_chkRememberPassword.Name = "m_chkRememberPassword";
            m_chkRememberPassword.UseVisualStyleBackColor = true;
            this.Name = "SQLSelectServerPage";
            m_panelContent.ResumeLayout(false);
            m_panelContent.PerformLayout();
            this.ResumeLayout(false);
        }

        private Label lblServer;
        private ComboBox m_cbServer;
        private Button m_btnRefresh;
        private Label lblAuthentication;
        private RadioButton m_rbWindows;
        private RadioButton m_rbSqlServer;
        private Label lblUserName;
        private TextBox m_txtUserName;
        private Label lblPassword;
        private TextBox m_txtPassword;
        private CheckBox m_chkRememberPassword;
    }
}
