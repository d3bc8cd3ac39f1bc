namespace Seagull.BtSystem.Wizard.LogDb
{
    partial class FrmProgressBar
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmProgressBar));
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_panel = new System.Windows.Forms.Panel();
            this.m_progress = new System.Windows.Forms.ProgressBar();
            this.m_prompt = new System.Windows.Forms.Label();
            this.m_timer = new System.Windows.Forms.Timer(this.components);
            this.m_tableLayoutPanel.SuspendLayout();
            this.m_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.UseCompatibleTextRendering = true;
            this.m_cancelButton.UseVisualStyleBackColor = true;
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // m_tableLayoutPanel
            // 
            resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
            this.m_tableLayoutPanel.Controls.Add(this.m_cancelButton, 0, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_panel, 0, 0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            // 
            // m_panel
            // 
            this.m_panel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_panel.Controls.Add(this.m_progress);
            this.m_panel.Controls.Add(this.m_prompt);
            resources.ApplyResources(this.m_panel, "m_panel");
            this.m_panel.Name = "m_panel";
            // 
            // m_progress
            // 
            resources.ApplyResources(this.m_progress, "m_progress");
            this.m_progress.Name = "m_progress";
            // 
            // m_prompt
            // 
            resources.ApplyResources(this.m_prompt, "m_prompt");
            this.m_prompt.Name = "m_prompt";
            // 
            // m_timer
            // 
            this.m_timer.Interval = 300;
            this.m_timer.Tick += new System.EventHandler(this.m_timer_Tick);
            // 
            // FrmProgressBar
            // 
            this.AcceptButton = this.m_cancelButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.ControlBox = false;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmProgressBar";
            this.ShowIcon = false;
            this.Shown += new System.EventHandler(this.FrmProgressBar_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmProgressBar_FormClosing);
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_panel.ResumeLayout(false);
            this.m_panel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private System.Windows.Forms.Timer m_timer;
        private System.Windows.Forms.Panel m_panel;
        private System.Windows.Forms.ProgressBar m_progress;
        private System.Windows.Forms.Label m_prompt;
    }
}
