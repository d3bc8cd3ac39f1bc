using Maestro.Application.Properties;

namespace Maestro.Application.Inventory
{
	partial class UseItemForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (UseItemForm));
			this.labelLocation = new System.Windows.Forms.Label();
			this.labelQuantityUsed = new System.Windows.Forms.Label();
			this.comboBoxLocation = new System.Windows.Forms.ComboBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.numericUpDownQuantityUsed = new System.Windows.Forms.NumericUpDown();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.labelItem = new System.Windows.Forms.Label();
			this.textBoxItem = new System.Windows.Forms.TextBox();
			this.labelQuantityInStock = new System.Windows.Forms.Label();
			this.labelProjectedNewQuantity = new System.Windows.Forms.Label();
			this.textBoxQuantityInStock = new System.Windows.Forms.TextBox();
			this.textBoxProjectedNewQuantity = new System.Windows.Forms.TextBox();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonHelp = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownQuantityUsed)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelLocation
			// 
			resources.ApplyResources(this.labelLocation, "labelLocation");
			this.labelLocation.Name = "labelLocation";
			// 
			// labelQuantityUsed
			// 
			resources.ApplyResources(this.labelQuantityUsed, "labelQuantityUsed");
			this.labelQuantityUsed.Name = "labelQuantityUsed";
			// 
			// comboBoxLocation
			// 
			resources.ApplyResources(this.comboBoxLocation, "comboBoxLocation");
			this.comboBoxLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLocation.FormattingEnabled = true;
			this.comboBoxLocation.Name = "comboBoxLocation";
			this.comboBoxLocation.SelectedIndexChanged += new System.EventHandler(this.comboBoxLocation_SelectedIndexChanged);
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
			// numericUpDownQuantityUsed
			// 
			resources.ApplyResources(this.numericUpDownQuantityUsed, "numericUpDownQuantityUsed");
			this.numericUpDownQuantityUsed.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownQuantityUsed.Name = "numericUpDownQuantityUsed";
			this.numericUpDownQuantityUsed.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownQuantityUsed.Enter += new System.EventHandler(this.numericUpDownQuantityUsed_Enter);
			this.numericUpDownQuantityUsed.ValueChanged += new System.EventHandler(this.numericUpDownQuantity_ValueChanged);
			this.numericUpDownQuantityUsed.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDownQuantity_KeyUp);
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.labelQuantityUsed, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.numericUpDownQuantityUsed, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.comboBoxLocation, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelLocation, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelItem, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.textBoxItem, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelQuantityInStock, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.labelProjectedNewQuantity, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.textBoxQuantityInStock, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.textBoxProjectedNewQuantity, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 5);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// labelItem
			// 
			resources.ApplyResources(this.labelItem, "labelItem");
			this.labelItem.Name = "labelItem";
			// 
			// textBoxItem
			// 
			resources.ApplyResources(this.textBoxItem, "textBoxItem");
			this.textBoxItem.Name = "textBoxItem";
			this.textBoxItem.ReadOnly = true;
			this.textBoxItem.TabStop = false;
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
			this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 2);
			this.flowLayoutPanel1.Controls.Add(this.buttonHelp);
			this.flowLayoutPanel1.Controls.Add(this.buttonCancel);
			this.flowLayoutPanel1.Controls.Add(this.buttonOK);
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// UseItemForm
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "UseItemForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.UseItemForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownQuantityUsed)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
 
		#endregion

		private System.Windows.Forms.Label labelLocation;
		private System.Windows.Forms.Label labelQuantityUsed;
		private System.Windows.Forms.ComboBox comboBoxLocation;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.NumericUpDown numericUpDownQuantityUsed;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label labelItem;
		private System.Windows.Forms.TextBox textBoxItem;
		private System.Windows.Forms.Label labelQuantityInStock;
		private System.Windows.Forms.Label labelProjectedNewQuantity;
		private System.Windows.Forms.TextBox textBoxQuantityInStock;
		private System.Windows.Forms.TextBox textBoxProjectedNewQuantity;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Button buttonHelp;
	}
}
