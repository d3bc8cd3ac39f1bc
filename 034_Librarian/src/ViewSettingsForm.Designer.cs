namespace Librarian
{
    partial class ViewSettingsForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewSettingsForm));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.generalSettingTab = new System.Windows.Forms.TabPage();
            this.dataRefreshGroupBox = new System.Windows.Forms.GroupBox();
            this.secondsLabel = new System.Windows.Forms.Label();
            this.pollingIntervalLabel = new System.Windows.Forms.Label();
            this.refreshIntervalNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.refreshDataCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.userFieldDisplayComboBox = new System.Windows.Forms.ComboBox();
            this.sampleLabel = new System.Windows.Forms.Label();
            this.sampleTextBox = new System.Windows.Forms.TextBox();
            this.tabRegionalSettings = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.comboBoxRegionalLanguage = new System.Windows.Forms.ComboBox();
            this.labelLanguage = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.generalSettingTab.SuspendLayout();
            this.dataRefreshGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.refreshIntervalNumericUpDown)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tabRegionalSettings.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.generalSettingTab);
            this.tabControl1.Controls.Add(this.tabRegionalSettings);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // generalSettingTab
            // 
            this.generalSettingTab.Controls.Add(this.dataRefreshGroupBox);
            this.generalSettingTab.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.generalSettingTab, "generalSettingTab");
            this.generalSettingTab.Name = "generalSettingTab";
            this.generalSettingTab.UseVisualStyleBackColor = true;
            // 
            // dataRefreshGroupBox
            // 
            this.dataRefreshGroupBox.Controls.Add(this.secondsLabel);
            this.dataRefreshGroupBox.Controls.Add(this.pollingIntervalLabel);
            this.dataRefreshGroupBox.Controls.Add(this.refreshIntervalNumericUpDown);
            this.dataRefreshGroupBox.Controls.Add(this.refreshDataCheckBox);
            resources.ApplyResources(this.dataRefreshGroupBox, "dataRefreshGroupBox");
            this.dataRefreshGroupBox.Name = "dataRefreshGroupBox";
            this.dataRefreshGroupBox.TabStop = false;
            // 
            // secondsLabel
            // 
            resources.ApplyResources(this.secondsLabel, "secondsLabel");
            this.secondsLabel.Name = "secondsLabel";
            // 
            // pollingIntervalLabel
            // 
            resources.ApplyResources(this.pollingIntervalLabel, "pollingIntervalLabel");
            this.pollingIntervalLabel.Name = "pollingIntervalLabel";
            // 
            // refreshIntervalNumericUpDown
            // 
            resources.ApplyResources(this.refreshIntervalNumericUpDown, "refreshIntervalNumericUpDown");
            this.refreshIntervalNumericUpDown.Name = "refreshIntervalNumericUpDown";
            this.refreshIntervalNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // refreshDataCheckBox
            // 
            resources.ApplyResources(this.refreshDataCheckBox, "refreshDataCheckBox");
            this.refreshDataCheckBox.Name = "refreshDataCheckBox";
            this.refreshDataCheckBox.UseVisualStyleBackColor = true;
            this.refreshDataCheckBox.CheckedChanged += new System.EventHandler(this.refreshDataCheckBox_CheckedChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.tableLayoutPanel3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.userFieldDisplayComboBox, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.sampleLabel, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.sampleTextBox, 1, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // userFieldDisplayComboBox
            // 
            resources.ApplyResources(this.userFieldDisplayComboBox, "userFieldDisplayComboBox");
            this.userFieldDisplayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.userFieldDisplayComboBox.FormattingEnabled = true;
            this.userFieldDisplayComboBox.Name = "userFieldDisplayComboBox";
            this.userFieldDisplayComboBox.SelectedIndexChanged += new System.EventHandler(this.userFieldDisplayComboBox_SelectedIndexChanged);
            // 
            // sampleLabel
            // 
            resources.ApplyResources(this.sampleLabel, "sampleLabel");
            this.sampleLabel.Name = "sampleLabel";
            // 
            // sampleTextBox
            // 
            resources.ApplyResources(this.sampleTextBox, "sampleTextBox");
            this.sampleTextBox.Name = "sampleTextBox";
            this.sampleTextBox.ReadOnly = true;
            // 
            // tabRegionalSettings
            // 
            this.tabRegionalSettings.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.tabRegionalSettings, "tabRegionalSettings");
            this.tabRegionalSettings.Name = "tabRegionalSettings";
            this.tabRegionalSettings.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.comboBoxRegionalLanguage, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelLanguage, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // comboBoxRegionalLanguage
            // 
            resources.ApplyResources(this.comboBoxRegionalLanguage, "comboBoxRegionalLanguage");
            this.comboBoxRegionalLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRegionalLanguage.FormattingEnabled = true;
            this.comboBoxRegionalLanguage.Name = "comboBoxRegionalLanguage";
            // 
            // labelLanguage
            // 
            resources.ApplyResources(this.labelLanguage, "labelLanguage");
            this.labelLanguage.Name = "labelLanguage";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tabControl1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.buttonHelp);
            this.flowLayoutPanel1.Controls.Add(this.buttonCancel);
            this.flowLayoutPanel1.Controls.Add(this.buttonOK);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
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
            // ViewSettingsForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "ViewSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ViewSettingsForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.generalSettingTab.ResumeLayout(false);
            this.generalSettingTab.PerformLayout();
            this.dataRefreshGroupBox.ResumeLayout(false);
            this.dataRefreshGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.refreshIntervalNumericUpDown)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tabRegionalSettings.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabRegionalSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox comboBoxRegionalLanguage;
        private System.Windows.Forms.Label labelLanguage;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TabPage generalSettingTab;
        private System.Windows.Forms.ComboBox userFieldDisplayComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label sampleLabel;
        private System.Windows.Forms.TextBox sampleTextBox;
        private System.Windows.Forms.GroupBox dataRefreshGroupBox;
        private System.Windows.Forms.NumericUpDown refreshIntervalNumericUpDown;
        private System.Windows.Forms.CheckBox refreshDataCheckBox;
        private System.Windows.Forms.Label secondsLabel;
        private System.Windows.Forms.Label pollingIntervalLabel;
    }
}
