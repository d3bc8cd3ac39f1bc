namespace Maestro.Application.Information
{
    partial class InformationPane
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InformationPane));
            this.infoItemToolStrip = new System.Windows.Forms.ToolStrip();
            this.computerInfoToolStripItem = new System.Windows.Forms.ToolStripButton();
            this.printerInfoToolStripItem = new System.Windows.Forms.ToolStripButton();
            this.jobInfoToolStripItem = new System.Windows.Forms.ToolStripButton();
            this.eventInfoToolStripItem = new System.Windows.Forms.ToolStripButton();
            this.inventoryInfoToolStripItem = new System.Windows.Forms.ToolStripButton();
            this.informationPropertyGrid = new AxXtremePropertyGrid.AxPropertyGrid();
            this.informationMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.infoItemToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.informationPropertyGrid)).BeginInit();
            this.informationMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // infoItemToolStrip
            // 
            this.infoItemToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.infoItemToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.computerInfoToolStripItem,
            this.printerInfoToolStripItem,
            this.jobInfoToolStripItem,
            this.eventInfoToolStripItem,
            this.inventoryInfoToolStripItem});
            resources.ApplyResources(this.infoItemToolStrip, "infoItemToolStrip");
            this.infoItemToolStrip.Name = "infoItemToolStrip";
            // 
            // computerInfoToolStripItem
            // 
            this.computerInfoToolStripItem.BackColor = System.Drawing.SystemColors.Control;
            this.computerInfoToolStripItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.computerInfoToolStripItem, "computerInfoToolStripItem");
            this.computerInfoToolStripItem.Name = "computerInfoToolStripItem";
            this.computerInfoToolStripItem.Click += new System.EventHandler(this.computerInfoToolStripItem_Click);
            // 
            // printerInfoToolStripItem
            // 
            this.printerInfoToolStripItem.BackColor = System.Drawing.SystemColors.Control;
            this.printerInfoToolStripItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.printerInfoToolStripItem, "printerInfoToolStripItem");
            this.printerInfoToolStripItem.Name = "printerInfoToolStripItem";
            this.printerInfoToolStripItem.Click += new System.EventHandler(this.printerInfoToolStripItem_Click);
            // 
            // jobInfoToolStripItem
            // 
            this.jobInfoToolStripItem.BackColor = System.Drawing.SystemColors.Control;
            this.jobInfoToolStripItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.jobInfoToolStripItem, "jobInfoToolStripItem");
            this.jobInfoToolStripItem.Name = "jobInfoToolStripItem";
            this.jobInfoToolStripItem.Click += new System.EventHandler(this.jobInfoToolStripItem_Click);
            // 
            // eventInfoToolStripItem
            // 
            this.eventInfoToolStripItem.BackColor = System.Drawing.SystemColors.Control;
            this.eventInfoToolStripItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.eventInfoToolStripItem, "eventInfoToolStripItem");
            this.eventInfoToolStripItem.Name = "eventInfoToolStripItem";
            this.eventInfoToolStripItem.Click += new System.EventHandler(this.eventInfoToolStripItem_Click);
            // 
            // inventoryInfoToolStripItem
            // 
            this.inventoryInfoToolStripItem.BackColor = System.Drawing.SystemColors.Control;
            this.inventoryInfoToolStripItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.inventoryInfoToolStripItem, "inventoryInfoToolStripItem");
            this.inventoryInfoToolStripItem.Name = "inventoryInfoToolStripItem";
            this.inventoryInfoToolStripItem.Click += new System.EventHandler(this.inventoryInfoToolStripItem_Click);
            // 
            // informationPropertyGrid
            // 
            resources.ApplyResources(this.informationPropertyGrid, "informationPropertyGrid");
            this.informationPropertyGrid.Name = "informationPropertyGrid";
            this.informationPropertyGrid.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("informationPropertyGrid.OcxState")));
            this.informationPropertyGrid.InplaceButtonDown += new AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEventHandler(this.informationPropertyGrid_InplaceButtonDown);
            // 
            // informationMenu
            // 
            this.informationMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.removeToolStripMenuItem});
            this.informationMenu.Name = "informationMenu";
            resources.ApplyResources(this.informationMenu, "informationMenu");
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            resources.ApplyResources(this.removeToolStripMenuItem, "removeToolStripMenuItem");
            // 
            // InformationPane
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.informationPropertyGrid);
            this.Controls.Add(this.infoItemToolStrip);
            this.Name = "InformationPane";
            this.infoItemToolStrip.ResumeLayout(false);
            this.infoItemToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.informationPropertyGrid)).EndInit();
            this.informationMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private AxXtremePropertyGrid.AxPropertyGrid informationPropertyGrid;
        private System.Windows.Forms.ToolStrip infoItemToolStrip;
        private System.Windows.Forms.ToolStripButton computerInfoToolStripItem;
        private System.Windows.Forms.ToolStripButton printerInfoToolStripItem;
        private System.Windows.Forms.ToolStripButton jobInfoToolStripItem;
        private System.Windows.Forms.ToolStripButton eventInfoToolStripItem;
        private System.Windows.Forms.ToolStripButton inventoryInfoToolStripItem;
        private System.Windows.Forms.ContextMenuStrip informationMenu;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
    }
}
