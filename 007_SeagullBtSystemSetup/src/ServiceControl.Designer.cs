using System.Windows.Forms;

using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Setup
{
    partial class ServiceControl : UserControl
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceControl));
            this.m_Logon = new System.Windows.Forms.Label();
            this.lblServiceNamePrompt = new System.Windows.Forms.Label();
            this.lblStatusPrompt = new System.Windows.Forms.Label();
            this.m_Name = new System.Windows.Forms.Label();
            this.lblLogOnAsPrompt = new System.Windows.Forms.Label();
            this.lblVersionPrompt = new System.Windows.Forms.Label();
            this.gbServiceStatus = new System.Windows.Forms.GroupBox();
            this.m_Status = new System.Windows.Forms.Label();
            this.m_Version = new System.Windows.Forms.Label();
            this.m_updateTimer = new System.Windows.Forms.Timer(this.components);
            this.gbServiceStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_Logon
            // 
            resources.ApplyResources(this.m_Logon, "m_Logon");
            this.m_Logon.Name = "m_Logon";
            // 
            // lblServiceNamePrompt
            // 
            resources.ApplyResources(this.lblServiceNamePrompt, "lblServiceNamePrompt");
            this.lblServiceNamePrompt.Name = "lblServiceNamePrompt";
            // 
            // lblStatusPrompt
            // 
            resources.ApplyResources(this.lblStatusPrompt, "lblStatusPrompt");
            this.lblStatusPrompt.Name = "lblStatusPrompt";
            // 
            // m_Name
            // 
            resources.ApplyResources(this.m_Name, "m_Name");
            this.m_Name.Name = "m_Name";
            // 
            // lblLogOnAsPrompt
            // 
            resources.ApplyResources(this.lblLogOnAsPrompt, "lblLogOnAsPrompt");
            this.lblLogOnAsPrompt.Name = "lblLogOnAsPrompt";
            // 
            // lblVersionPrompt
            // 
            resources.ApplyResources(this.lblVersionPrompt, "lblVersionPrompt");
            this.lblVersionPrompt.Name = "lblVersionPrompt";
            // 
            // gbServiceStatus
            // 
            this.gbServiceStatus.Controls.Add(this.m_Logon);
            this.gbServiceStatus.Controls.Add(this.lblServiceNamePrompt);
            this.gbServiceStatus.Controls.Add(this.m_Status);
            this.gbServiceStatus.Controls.Add(this.lblVersionPrompt);
            this.gbServiceStatus.Controls.Add(this.m_Version);
            this.gbServiceStatus.Controls.Add(this.lblStatusPrompt);
            this.gbServiceStatus.Controls.Add(this.m_Name);
            this.gbServiceStatus.Controls.Add(this.lblLogOnAsPrompt);
            resources.ApplyResources(this.gbServiceStatus, "gbServiceStatus");
            this.gbServiceStatus.Name = "gbServiceStatus";
            this.gbServiceStatus.TabStop = false;
            // 
            // m_Status
            // 
            resources.ApplyResources(this.m_Status, "m_Status");
            this.m_Status.Name = "m_Status";
            // 
            // m_Version
            // 
            resources.ApplyResources(this.m_Version, "m_Version");
            this.m_Version.Name = "m_Version";
            // 
            // m_updateTimer
            // 
            this.m_updateTimer.Interval = 1000;
            this.m_updateTimer.Tick += new System.EventHandler(this.m_updateTimer_Tick);
            // 
            // ServiceControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbServiceStatus);
            this.DoubleBuffered = true;
            this.Name = "ServiceControl";
            this.gbServiceStatus.ResumeLayout(false);
            this.gbServiceStatus.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Label m_Logon;
        private Label lblServiceNamePrompt;
        private Label lblStatusPrompt;
        private Label m_Name;
        private Label lblLogOnAsPrompt;
        private Label lblVersionPrompt;
        private GroupBox gbServiceStatus;
        private Label m_Status;
        private Label m_Version;
        private Timer m_updateTimer;
    }

}
