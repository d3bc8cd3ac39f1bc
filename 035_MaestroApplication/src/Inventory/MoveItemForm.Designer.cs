namespace Maestro.Application.Inventory
{
    partial class MoveItemForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MoveItemForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lableQuantityMoved = new System.Windows.Forms.Label();
            this.comboBoxFromLocation = new System.Windows.Forms.ComboBox();
            this.comboBoxToLocation = new System.Windows.Forms.ComboBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.numericUpDownQuantityMoved = new System.Windows.Forms.NumericUpDown();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxItem = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.labelQuantityInStock = new System.Windows.Forms.Label();
            this.labelProjectedNewQuantity = new System.Windows.Forms.Label();
            this.textBoxQuantityInStock = new System.Windows.Forms.TextBox();
            this.textBoxProjectedNewQuantity = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownQuantityMoved)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lableQuantityMoved
            // 
            resources.ApplyResources(this.lableQuantityMoved, "lableQuantityMoved");
            this.lableQuantityMoved.Name = "lableQuantityMoved";
            // 
            // comboBoxFromLocation
            // 
            resources.ApplyResources(this.comboBoxFromLocation, "comboBoxFromLocation");
            this.comboBoxFromLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFromLocation.FormattingEnabled = true;
            this.comboBoxFromLocation.Name = "comboBoxFromLocation";
            this.comboBoxFromLocation.SelectedIndexChanged += new System.EventHandler(this.comboBoxFromLocation_SelectedIndexChanged);
            // 
            // comboBoxToLocation
            // 
            resources.ApplyResources(this.comboBoxToLocation, "comboBoxToLocation");
            this.comboBoxToLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxToLocation.FormattingEnabled = true;
            this.comboBoxToLocation.Name = "comboBoxToLocation";
            this.comboBoxToLocation.SelectedIndexChanged += new System.EventHandler(this.comboBoxToLocation_SelectedIndexChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // numericUpDownQuantityMoved
            // 
            resources.ApplyResources(this.numericUpDownQuantityMoved, "numericUpDownQuantityMoved");
            this.numericUpDownQuantityMoved.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownQuantityMoved.Name = "numericUpDownQuantityMoved";
            this.numericUpDownQuantityMoved.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownQuantityMoved.Enter += new System.EventHandler(this.numericUpDownQuantityMoved_Enter);
            this.numericUpDownQuantityMoved.ValueChanged += new System.EventHandler(this.numericUpDownQuantity_ValueChanged);
            this.numericUpDownQuantityMoved.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDownQuantity_KeyUp);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lableQuantityMoved, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.numericUpDownQuantityMoved, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxToLocation, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxFromLocation, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBoxItem, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelQuantityInStock, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelProjectedNewQuantity, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.textBoxQuantityInStock, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBoxProjectedNewQuantity, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // textBoxItem
            // 
            resources.ApplyResources(this.textBoxItem, "textBoxItem");
            this.textBoxItem.Name = "textBoxItem";
            this.textBoxItem.ReadOnly = true;
            this.textBoxItem.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // labelQuantityInStock
            // 
            resources.ApplyResources(this.labelQuantityInStock, "labelQuantityInStock");
            this.labelQuantityInStock.Name = "labelQuantityInStock";
            // 
            // labelProjectedNewQuantity
            // 
            resources.ApplyResources(this.labelProjectedNewQuantity, "labelProjectedNewQuantity");
            this.labelProjectedNewQuantity.Name = "labelProjectedNewQuantity";
            // 
            // textBoxQuantityInStock
            // 
            resources.ApplyResources(this.textBoxQuantityInStock, "textBoxQuantityInStock");
            this.textBoxQuantityInStock.Name = "textBoxQuantityInStock";
            this.textBoxQuantityInStock.ReadOnly = true;
            this.textBoxQuantityInStock.TabStop = false;
            // 
            // textBoxProjectedNewQuantity
            // 
            resources.ApplyResources(this.textBoxProjectedNewQuantity, "textBoxProjectedNewQuantity");
            this.textBoxProjectedNewQuantity.Name = "textBoxProjectedNewQuantity";
            this.textBoxProjectedNewQuantity.ReadOnly = true;
            this.textBoxProjectedNewQuantity.TabStop = false;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 2);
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
            // MoveItemForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "MoveItemForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.MoveItemForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownQuantityMoved)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lableQuantityMoved;
        private System.Windows.Forms.ComboBox comboBoxFromLocation;
        private System.Windows.Forms.ComboBox comboBoxToLocation;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.NumericUpDown numericUpDownQuantityMoved;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TextBox textBoxItem;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelQuantityInStock;
        private System.Windows.Forms.Label labelProjectedNewQuantity;
        private System.Windows.Forms.TextBox textBoxQuantityInStock;
        private System.Windows.Forms.TextBox textBoxProjectedNewQuantity;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button buttonHelp;
    }
}
