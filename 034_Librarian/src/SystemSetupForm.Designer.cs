using System;
using System.Windows.Forms;
using Seagull.Librarian;
using Seagull.Librarian.Core;

namespace Librarian
{
    partial class SystemSetupForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemSetupForm));
            this.groupBoxComments = new System.Windows.Forms.GroupBox();
            this.checkBoxRequiresComments = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxConfirmCheckout = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxPromptForCheckIn = new System.Windows.Forms.CheckBox();
            this.groupBoxComments.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanelButtons.SuspendLayout();
            this.tableLayoutPanelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxComments
            // 
            this.groupBoxComments.Controls.Add(this.checkBoxPromptForCheckIn);
            this.groupBoxComments.Controls.Add(this.checkBoxRequiresComments);
            resources.ApplyResources(this.groupBoxComments, "groupBoxComments");
            this.groupBoxComments.Name = "groupBoxComments";
            this.groupBoxComments.TabStop = false;
            // 
            // checkBoxRequiresComments
            // 
            resources.ApplyResources(this.checkBoxRequiresComments, "checkBoxRequiresComments");
            this.checkBoxRequiresComments.Checked = true;
            this.checkBoxRequiresComments.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRequiresComments.Name = "checkBoxRequiresComments";
            this.checkBoxRequiresComments.UseVisualStyleBackColor = true;
            this.checkBoxRequiresComments.CheckedChanged += new System.EventHandler(this.checkBoxRequiresComments_CheckedChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxConfirmCheckout);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBoxConfirmCheckout
            // 
            resources.ApplyResources(this.checkBoxConfirmCheckout, "checkBoxConfirmCheckout");
            this.checkBoxConfirmCheckout.Checked = true;
            this.checkBoxConfirmCheckout.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxConfirmCheckout.Name = "checkBoxConfirmCheckout";
            this.checkBoxConfirmCheckout.UseVisualStyleBackColor = true;
            this.checkBoxConfirmCheckout.CheckedChanged += new System.EventHandler(this.checkBoxConfirmCheckout_CheckedChanged);
            // 
            // flowLayoutPanelButtons
            // 
            resources.ApplyResources(this.flowLayoutPanelButtons, "flowLayoutPanelButtons");
            this.flowLayoutPanelButtons.Controls.Add(this.buttonHelp);
            this.flowLayoutPanelButtons.Controls.Add(this.buttonCancel);
            this.flowLayoutPanelButtons.Controls.Add(this.buttonOK);
            this.flowLayoutPanelButtons.Name = "flowLayoutPanelButtons";
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // tableLayoutPanelMain
            // 
            resources.ApplyResources(this.tableLayoutPanelMain, "tableLayoutPanelMain");
            this.tableLayoutPanelMain.Controls.Add(this.groupBoxComments, 0, 1);
            this.tableLayoutPanelMain.Controls.Add(this.flowLayoutPanelButtons, 0, 3);
            this.tableLayoutPanelMain.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            // 
            // checkBoxPromptForCheckIn
            // 
            resources.ApplyResources(this.checkBoxPromptForCheckIn, "checkBoxPromptForCheckIn");
            this.checkBoxPromptForCheckIn.Checked = true;
            this.checkBoxPromptForCheckIn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxPromptForCheckIn.Name = "checkBoxPromptForCheckIn";
            this.checkBoxPromptForCheckIn.UseVisualStyleBackColor = true;
            this.checkBoxPromptForCheckIn.CheckedChanged += new System.EventHandler(this.checkBoxPromptForCheckIn_CheckedChanged);
            // 
            // SystemSetupForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "SystemSetupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SystemSetupForm_Load);
            this.groupBoxComments.ResumeLayout(false);
            this.groupBoxComments.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.flowLayoutPanelButtons.ResumeLayout(false);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxComments;
        private System.Windows.Forms.CheckBox checkBoxRequiresComments;
        private Button buttonOK;
        private Button buttonCancel;
        private GroupBox groupBox1;
        private CheckBox checkBoxConfirmCheckout;
        private FlowLayoutPanel flowLayoutPanelButtons;
        private Button buttonHelp;
        private TableLayoutPanel tableLayoutPanelMain;
        private CheckBox checkBoxPromptForCheckIn;
    }
}
