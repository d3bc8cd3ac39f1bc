using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Seagull.BtSystem.Support;
using Seagull.Librarian;
using Seagull.Librarian.Core;

namespace Librarian
{
    partial class FileStateMappingForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Disposal
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileStateMappingForm));
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.bottomFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.helpButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.topTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.fileStateMappingMessageLabel = new System.Windows.Forms.Label();
            this.newStateLabel = new System.Windows.Forms.Label();
            this.currentStateLabel = new System.Windows.Forms.Label();
            this.mainTableLayoutPanel.SuspendLayout();
            this.bottomFlowLayoutPanel.SuspendLayout();
            this.topTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.bottomFlowLayoutPanel, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.topTableLayoutPanel, 0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // bottomFlowLayoutPanel
            // 
            resources.ApplyResources(this.bottomFlowLayoutPanel, "bottomFlowLayoutPanel");
            this.bottomFlowLayoutPanel.Controls.Add(this.helpButton);
            this.bottomFlowLayoutPanel.Controls.Add(this.cancelButton);
            this.bottomFlowLayoutPanel.Controls.Add(this.okButton);
            this.bottomFlowLayoutPanel.Name = "bottomFlowLayoutPanel";
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.helpButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // topTableLayoutPanel
            // 
            resources.ApplyResources(this.topTableLayoutPanel, "topTableLayoutPanel");
            this.topTableLayoutPanel.Controls.Add(this.fileStateMappingMessageLabel, 0, 0);
            this.topTableLayoutPanel.Controls.Add(this.newStateLabel, 1, 1);
            this.topTableLayoutPanel.Controls.Add(this.currentStateLabel, 0, 1);
            this.topTableLayoutPanel.MaximumSize = new System.Drawing.Size(0, 600);
            this.topTableLayoutPanel.Name = "topTableLayoutPanel";
            // 
            // fileStateMappingMessageLabel
            // 
            resources.ApplyResources(this.fileStateMappingMessageLabel, "fileStateMappingMessageLabel");
            this.topTableLayoutPanel.SetColumnSpan(this.fileStateMappingMessageLabel, 2);
            this.fileStateMappingMessageLabel.Name = "fileStateMappingMessageLabel";
            // 
            // newStateLabel
            // 
            resources.ApplyResources(this.newStateLabel, "newStateLabel");
            this.newStateLabel.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.newStateLabel.Name = "newStateLabel";
            // 
            // currentStateLabel
            // 
            resources.ApplyResources(this.currentStateLabel, "currentStateLabel");
            this.currentStateLabel.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.currentStateLabel.Name = "currentStateLabel";
            // 
            // FileStateMappingForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "FileStateMappingForm";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.FileStateMappingForm_Load);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.bottomFlowLayoutPanel.ResumeLayout(false);
            this.bottomFlowLayoutPanel.PerformLayout();
            this.topTableLayoutPanel.ResumeLayout(false);
            this.topTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel bottomFlowLayoutPanel;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TableLayoutPanel topTableLayoutPanel;
        private System.Windows.Forms.Label fileStateMappingMessageLabel;
        private System.Windows.Forms.Label newStateLabel;
        private System.Windows.Forms.Label currentStateLabel;

        private Dictionary<int, ComboBox> _fileStatesMap = new Dictionary<int, ComboBox>();
        private List<uFileState> _currentFileStates;
        private List<uFileState> _newFileStates;

    }
}
