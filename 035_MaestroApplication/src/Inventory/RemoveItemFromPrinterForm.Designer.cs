namespace Maestro.Application.Inventory
{
    partial class RemoveItemFromPrinterForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoveItemFromPrinterForm));
            this.removeItemTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.labelItemBeingRemoved = new System.Windows.Forms.Label();
            this.radioButtonDiscard = new System.Windows.Forms.RadioButton();
            this.radioButtonMoveToInventory = new System.Windows.Forms.RadioButton();
            this.labelLocation = new System.Windows.Forms.Label();
            this.comboBoxLocation = new System.Windows.Forms.ComboBox();
            this.layoutButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelDisposition = new System.Windows.Forms.Label();
            this.removeItemTableLayoutPanel.SuspendLayout();
            this.layoutButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // removeItemTableLayoutPanel
            // 
            resources.ApplyResources(this.removeItemTableLayoutPanel, "removeItemTableLayoutPanel");
            this.removeItemTableLayoutPanel.Controls.Add(this.labelItemBeingRemoved, 0, 0);
            this.removeItemTableLayoutPanel.Controls.Add(this.radioButtonDiscard, 0, 2);
            this.removeItemTableLayoutPanel.Controls.Add(this.radioButtonMoveToInventory, 0, 3);
            this.removeItemTableLayoutPanel.Controls.Add(this.labelLocation, 0, 4);
            this.removeItemTableLayoutPanel.Controls.Add(this.comboBoxLocation, 1, 4);
            this.removeItemTableLayoutPanel.Controls.Add(this.layoutButtons, 0, 5);
            this.removeItemTableLayoutPanel.Controls.Add(this.labelDisposition, 0, 1);
            this.removeItemTableLayoutPanel.Name = "removeItemTableLayoutPanel";
            // 
            // labelItemBeingRemoved
            // 
            resources.ApplyResources(this.labelItemBeingRemoved, "labelItemBeingRemoved");
            this.removeItemTableLayoutPanel.SetColumnSpan(this.labelItemBeingRemoved, 2);
            this.labelItemBeingRemoved.Name = "labelItemBeingRemoved";
            // 
            // radioButtonDiscard
            // 
            resources.ApplyResources(this.radioButtonDiscard, "radioButtonDiscard");
            this.removeItemTableLayoutPanel.SetColumnSpan(this.radioButtonDiscard, 2);
            this.radioButtonDiscard.Name = "radioButtonDiscard";
            this.radioButtonDiscard.TabStop = true;
            this.radioButtonDiscard.UseVisualStyleBackColor = true;
            this.radioButtonDiscard.CheckedChanged += new System.EventHandler(this.radioButtonDiscard_CheckedChanged);
            // 
            // radioButtonMoveToInventory
            // 
            resources.ApplyResources(this.radioButtonMoveToInventory, "radioButtonMoveToInventory");
            this.removeItemTableLayoutPanel.SetColumnSpan(this.radioButtonMoveToInventory, 2);
            this.radioButtonMoveToInventory.Name = "radioButtonMoveToInventory";
            this.radioButtonMoveToInventory.TabStop = true;
            this.radioButtonMoveToInventory.UseVisualStyleBackColor = true;
            this.radioButtonMoveToInventory.CheckedChanged += new System.EventHandler(this.radioButtonMoveToInventory_CheckedChanged);
            // 
            // labelLocation
            // 
            resources.ApplyResources(this.labelLocation, "labelLocation");
            this.labelLocation.Name = "labelLocation";
            // 
            // comboBoxLocation
            // 
            resources.ApplyResources(this.comboBoxLocation, "comboBoxLocation");
            this.comboBoxLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLocation.FormattingEnabled = true;
            this.comboBoxLocation.Name = "comboBoxLocation";
            // 
            // layoutButtons
            // 
            resources.ApplyResources(this.layoutButtons, "layoutButtons");
            this.removeItemTableLayoutPanel.SetColumnSpan(this.layoutButtons, 2);
            this.layoutButtons.Controls.Add(this.buttonHelp);
            this.layoutButtons.Controls.Add(this.buttonCancel);
            this.layoutButtons.Controls.Add(this.buttonOK);
            this.layoutButtons.Name = "layoutButtons";
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelDisposition
            // 
            resources.ApplyResources(this.labelDisposition, "labelDisposition");
            this.removeItemTableLayoutPanel.SetColumnSpan(this.labelDisposition, 2);
            this.labelDisposition.Name = "labelDisposition";
            // 
            // RemoveItemFromPrinterForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.removeItemTableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "RemoveItemFromPrinterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.RemoveItemFromPrinterForm_Load);
            this.removeItemTableLayoutPanel.ResumeLayout(false);
            this.removeItemTableLayoutPanel.PerformLayout();
            this.layoutButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel removeItemTableLayoutPanel;
        private System.Windows.Forms.Label labelItemBeingRemoved;
        private System.Windows.Forms.RadioButton radioButtonDiscard;
        private System.Windows.Forms.RadioButton radioButtonMoveToInventory;
        private System.Windows.Forms.Label labelLocation;
        private System.Windows.Forms.ComboBox comboBoxLocation;
        private System.Windows.Forms.FlowLayoutPanel layoutButtons;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelDisposition;
    }
}
