namespace Seagull.BtSystem.Setup
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;

    partial class LogDBSetupForm
    {
        #region Private Attributes

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel1;
        private Button m_SetupHelp;
        private Button m_SetupCancel;
        private Button m_SetupOK;
        private TabControl tcLogDBSetup;
        private TabPage tpDatabase;
        private TabPage tpMaintenance;
        private TabPage tpService;
        private MaintenanceControl maintenanceControl1;
        private ServiceControl serviceControl1;
        private DatabaseControl databaseControl1;
        private System.Diagnostics.Process m_wizardProc = null;

        private BtSystem.Support.TemplateThread m_updateThread = null;
        
        #endregion

        #region LogDBSetupForm Designer generated code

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogDBSetupForm));
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_SetupHelp = new System.Windows.Forms.Button();
            this.m_SetupCancel = new System.Windows.Forms.Button();
            this.m_SetupOK = new System.Windows.Forms.Button();
            this.tcLogDBSetup = new System.Windows.Forms.TabControl();
            this.tpDatabase = new System.Windows.Forms.TabPage();
            this.databaseControl1 = new Seagull.BtSystem.Setup.DatabaseControl();
            this.tpMaintenance = new System.Windows.Forms.TabPage();
            this.maintenanceControl1 = new Seagull.BtSystem.Setup.MaintenanceControl();
            this.tpService = new System.Windows.Forms.TabPage();
            this.serviceControl1 = new Seagull.BtSystem.Setup.ServiceControl();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tcLogDBSetup.SuspendLayout();
            this.tpDatabase.SuspendLayout();
            this.tpMaintenance.SuspendLayout();
            this.tpService.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tcLogDBSetup, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_SetupHelp, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_SetupCancel, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_SetupOK, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_SetupHelp
            // 
            resources.ApplyResources(this.m_SetupHelp, "m_SetupHelp");
            this.m_SetupHelp.Name = "m_SetupHelp";
            this.m_SetupHelp.UseVisualStyleBackColor = true;
            this.m_SetupHelp.Click += new System.EventHandler(this.m_SetupHelp_Click);
            // 
            // m_SetupCancel
            // 
            resources.ApplyResources(this.m_SetupCancel, "m_SetupCancel");
            this.m_SetupCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_SetupCancel.Name = "m_SetupCancel";
            this.m_SetupCancel.UseVisualStyleBackColor = true;
            this.m_SetupCancel.Click += new System.EventHandler(this.m_SetupCancel_Click);
            // 
            // m_SetupOK
            // 
            resources.ApplyResources(this.m_SetupOK, "m_SetupOK");
            this.m_SetupOK.Name = "m_SetupOK";
            this.m_SetupOK.UseVisualStyleBackColor = true;
            this.m_SetupOK.Click += new System.EventHandler(this.m_SetupOK_Click);
            // 
            // tcLogDBSetup
            // 
            this.tcLogDBSetup.Controls.Add(this.tpDatabase);
            this.tcLogDBSetup.Controls.Add(this.tpMaintenance);
            this.tcLogDBSetup.Controls.Add(this.tpService);
            resources.ApplyResources(this.tcLogDBSetup, "tcLogDBSetup");
            this.tcLogDBSetup.Name = "tcLogDBSetup";
            this.tcLogDBSetup.SelectedIndex = 0;
            this.tcLogDBSetup.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tcLogDBSetup_Deselecting);
            this.tcLogDBSetup.SelectedIndexChanged += new System.EventHandler(this.tcLogDBSetup_SelectedIndexChanged);
            // 
            // tpDatabase
            // 
            this.tpDatabase.Controls.Add(this.databaseControl1);
            resources.ApplyResources(this.tpDatabase, "tpDatabase");
            this.tpDatabase.Name = "tpDatabase";
            this.tpDatabase.UseVisualStyleBackColor = true;
            // 
            // databaseControl1
            // 
            resources.ApplyResources(this.databaseControl1, "databaseControl1");
            this.databaseControl1.Name = "databaseControl1";
            // 
            // tpMaintenance
            // 
            this.tpMaintenance.Controls.Add(this.maintenanceControl1);
            resources.ApplyResources(this.tpMaintenance, "tpMaintenance");
            this.tpMaintenance.Name = "tpMaintenance";
            this.tpMaintenance.UseVisualStyleBackColor = true;
            // 
            // maintenanceControl1
            // 
            resources.ApplyResources(this.maintenanceControl1, "maintenanceControl1");
            this.maintenanceControl1.Name = "maintenanceControl1";
            // 
            // tpService
            // 
            this.tpService.Controls.Add(this.serviceControl1);
            resources.ApplyResources(this.tpService, "tpService");
            this.tpService.Name = "tpService";
            this.tpService.UseVisualStyleBackColor = true;
            // 
            // serviceControl1
            // 
            resources.ApplyResources(this.serviceControl1, "serviceControl1");
            this.serviceControl1.Name = "serviceControl1";
            // 
            // LogDBSetupForm
            // 
            this.AcceptButton = this.m_SetupOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_SetupCancel;
            this.Controls.Add(this.tableLayoutPanel2);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogDBSetupForm";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.LogDBSetupForm_HelpButtonClicked);
            this.Shown += new System.EventHandler(this.LogDBSetupForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LogDBSetupForm_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.LogDBSetupForm_HelpRequested);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tcLogDBSetup.ResumeLayout(false);
            this.tpDatabase.ResumeLayout(false);
            this.tpMaintenance.ResumeLayout(false);
            this.tpService.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
