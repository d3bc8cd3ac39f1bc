namespace Seagull.BtSystem.Setup
{
    partial class DatabaseControl
    {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">true 如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseControl));
            this.m_MsgSetup = new System.Windows.Forms.Button();
            this.gbCacheOptions = new System.Windows.Forms.GroupBox();
            this.m_MinFreeSpace = new Seagull.BtSystem.UI.NumericUpDownEx();
            this.lblMB = new System.Windows.Forms.Label();
            this.lblMinFreeSpace = new System.Windows.Forms.Label();
            this.m_CacheLog = new System.Windows.Forms.CheckBox();
            this.gbDBConnWizard = new System.Windows.Forms.GroupBox();
            this.m_LogDBWizard = new System.Windows.Forms.Button();
            this.lblDBConnWizard = new System.Windows.Forms.Label();
            this.gbConnStatus = new System.Windows.Forms.GroupBox();
            this.m_Status = new System.Windows.Forms.Label();
            this.m_LogDBVer = new System.Windows.Forms.Label();
            this.m_DB = new System.Windows.Forms.Label();
            this.m_Server = new System.Windows.Forms.Label();
            this.lblStatusPrompt = new System.Windows.Forms.Label();
            this.lblLogDBVerPrompt = new System.Windows.Forms.Label();
            this.lblDBPrompt = new System.Windows.Forms.Label();
            this.lblServerPrompt = new System.Windows.Forms.Label();
            this.m_updateTimer = new System.Windows.Forms.Timer(this.components);
            this.gbCacheOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_MinFreeSpace)).BeginInit();
            this.gbDBConnWizard.SuspendLayout();
            this.gbConnStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_MsgSetup
            // 
            resources.ApplyResources(this.m_MsgSetup, "m_MsgSetup");
            this.m_MsgSetup.Name = "m_MsgSetup";
            this.m_MsgSetup.UseVisualStyleBackColor = true;
            this.m_MsgSetup.Click += new System.EventHandler(this.m_MsgSetup_Click);
            // 
            // gbCacheOptions
            // 
            this.gbCacheOptions.Controls.Add(this.m_MinFreeSpace);
            this.gbCacheOptions.Controls.Add(this.lblMB);
            this.gbCacheOptions.Controls.Add(this.lblMinFreeSpace);
            this.gbCacheOptions.Controls.Add(this.m_CacheLog);
            resources.ApplyResources(this.gbCacheOptions, "gbCacheOptions");
            this.gbCacheOptions.Name = "gbCacheOptions";
            this.gbCacheOptions.TabStop = false;
            // 
            // m_MinFreeSpace
            // 
            resources.ApplyResources(this.m_MinFreeSpace, "m_MinFreeSpace");
            this.m_MinFreeSpace.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.m_MinFreeSpace.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.m_MinFreeSpace.Name = "m_MinFreeSpace";
            this.m_MinFreeSpace.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            // 
            // lblMB
            // 
            resources.ApplyResources(this.lblMB, "lblMB");
            this.lblMB.Name = "lblMB";
            // 
            // lblMinFreeSpace
            // 
            resources.ApplyResources(this.lblMinFreeSpace, "lblMinFreeSpace");
            this.lblMinFreeSpace.Name = "lblMinFreeSpace";
            // 
            // m_CacheLog
            // 
            resources.ApplyResources(this.m_CacheLog, "m_CacheLog");
            this.m_CacheLog.Checked = true;
            this.m_CacheLog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_CacheLog.Name = "m_CacheLog";
            this.m_CacheLog.UseVisualStyleBackColor = true;
            this.m_CacheLog.CheckedChanged += new System.EventHandler(this.m_CacheLog_CheckedChanged);
            // 
            // gbDBConnWizard
            // 
            this.gbDBConnWizard.Controls.Add(this.m_LogDBWizard);
            this.gbDBConnWizard.Controls.Add(this.lblDBConnWizard);
            resources.ApplyResources(this.gbDBConnWizard, "gbDBConnWizard");
            this.gbDBConnWizard.Name = "gbDBConnWizard";
            this.gbDBConnWizard.TabStop = false;
            // 
            // m_LogDBWizard
            // 
            resources.ApplyResources(this.m_LogDBWizard, "m_LogDBWizard");
            this.m_LogDBWizard.Name = "m_LogDBWizard";
            this.m_LogDBWizard.UseVisualStyleBackColor = true;
            this.m_LogDBWizard.Click += new System.EventHandler(this.m_LogDBWizard_Click);
            // 
            // lblDBConnWizard
            // 
            resources.ApplyResources(this.lblDBConnWizard, "lblDBConnWizard");
            this.lblDBConnWizard.Name = "lblDBConnWizard";
            // 
            // gbConnStatus
            // 
            this.gbConnStatus.Controls.Add(this.m_Status);
            this.gbConnStatus.Controls.Add(this.m_LogDBVer);
            this.gbConnStatus.Controls.Add(this.m_DB);
            this.gbConnStatus.Controls.Add(this.m_Server);
            this.gbConnStatus.Controls.Add(this.lblStatusPrompt);
            this.gbConnStatus.Controls.Add(this.lblLogDBVerPrompt);
            this.gbConnStatus.Controls.Add(this.lblDBPrompt);
            this.gbConnStatus.Controls.Add(this.lblServerPrompt);
            resources.ApplyResources(this.gbConnStatus, "gbConnStatus");
            this.gbConnStatus.Name = "gbConnStatus";
            this.gbConnStatus.TabStop = false;
            // 
            // m_Status
            // 
            resources.ApplyResources(this.m_Status, "m_Status");
            this.m_Status.Name = "m_Status";
            // 
            // m_LogDBVer
            // 
            resources.ApplyResources(this.m_LogDBVer, "m_LogDBVer");
            this.m_LogDBVer.Name = "m_LogDBVer";
            // 
            // m_DB
            // 
            resources.ApplyResources(this.m_DB, "m_DB");
            this.m_DB.Name = "m_DB";
            // 
            // m_Server
            // 
            resources.ApplyResources(this.m_Server, "m_Server");
            this.m_Server.Name = "m_Server";
            // 
            // lblStatusPrompt
            // 
            resources.ApplyResources(this.lblStatusPrompt, "lblStatusPrompt");
            this.lblStatusPrompt.Name = "lblStatusPrompt";
            // 
            // lblLogDBVerPrompt
            // 
            resources.ApplyResources(this.lblLogDBVerPrompt, "lblLogDBVerPrompt");
            this.lblLogDBVerPrompt.Name = "lblLogDBVerPrompt";
            // 
            // lblDBPrompt
            // 
            resources.ApplyResources(this.lblDBPrompt, "lblDBPrompt");
            this.lblDBPrompt.Name = "lblDBPrompt";
            // 
            // lblServerPrompt
            // 
            resources.ApplyResources(this.lblServerPrompt, "lblServerPrompt");
            this.lblServerPrompt.Name = "lblServerPrompt";
            // 
            // m_updateTimer
            // 
            this.m_updateTimer.Interval = 500;
            this.m_updateTimer.Tick += new System.EventHandler(this.m_updateTimer_Tick);
            // 
            // DatabaseControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_MsgSetup);
            this.Controls.Add(this.gbCacheOptions);
            this.Controls.Add(this.gbDBConnWizard);
            this.Controls.Add(this.gbConnStatus);
            this.DoubleBuffered = true;
            this.Name = "DatabaseControl";
            this.Load += new System.EventHandler(this.DatabaseControl_Load);
            this.gbCacheOptions.ResumeLayout(false);
            this.gbCacheOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_MinFreeSpace)).EndInit();
            this.gbDBConnWizard.ResumeLayout(false);
            this.gbConnStatus.ResumeLayout(false);
            this.gbConnStatus.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button m_MsgSetup;
        private System.Windows.Forms.GroupBox gbCacheOptions;
        private System.Windows.Forms.Label lblMB;
        private System.Windows.Forms.Label lblMinFreeSpace;
        private System.Windows.Forms.CheckBox m_CacheLog;
        private System.Windows.Forms.GroupBox gbDBConnWizard;
        private System.Windows.Forms.Label lblDBConnWizard;
        private System.Windows.Forms.GroupBox gbConnStatus;
        private System.Windows.Forms.Label m_Status;
        private System.Windows.Forms.Label m_LogDBVer;
        private System.Windows.Forms.Label m_DB;
        private System.Windows.Forms.Label m_Server;
        private System.Windows.Forms.Label lblStatusPrompt;
        private System.Windows.Forms.Label lblLogDBVerPrompt;
        private System.Windows.Forms.Label lblDBPrompt;
        private System.Windows.Forms.Label lblServerPrompt;
        private System.Windows.Forms.Button m_LogDBWizard;
        private UI.NumericUpDownEx m_MinFreeSpace;
        private System.Windows.Forms.Timer m_updateTimer;
    }
}
