namespace Librarian
{
    partial class VaultManagerForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VaultManagerForm));
            this.vaultMenu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.vaultMenu_File_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.vaultMenu_Administer = new System.Windows.Forms.ToolStripMenuItem();
            this.vaultMenu_Administer_SystemSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.vaultMenu_Administer_WorkflowSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.purgeDeletedFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vaultMenu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.vaultMenu_Help_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.vaultMenu_Help_About = new System.Windows.Forms.ToolStripMenuItem();
            this.vaultMenu = new System.Windows.Forms.MenuStrip();
            this.vaultMenu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.vaultMenu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.vaultMenu_View_FoldersPane = new System.Windows.Forms.ToolStripMenuItem();
            this.vaultMenu_View_FilesPane = new System.Windows.Forms.ToolStripMenuItem();
            this.vaultMenu_View_FileHistoryPane = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.vaultMenu_View_StatusBar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.vaultMenu_View_ShowDeletedItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.vaultMenu_View_Refresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.vaultMenu_View_RestoreDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.vaultMenu_View_Tools = new System.Windows.Forms.ToolStripMenuItem();
            this.barTenderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMaestroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reprintConsoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.batchMakerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commanderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.historyExplorerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.licenseServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printStationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.securityCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.systemDatabaseSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.generalOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.dockingPane = new AxXtremeDockingPane.AxDockingPane();
            this.editMenu_Cut = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu_SelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu_SelectAll_Seperator = new System.Windows.Forms.ToolStripSeparator();
            this.vaultMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dockingPane)).BeginInit();
            this.SuspendLayout();
            // 
            // vaultMenu_File
            // 
            this.vaultMenu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.vaultMenu_File_Exit});
            this.vaultMenu_File.Name = "vaultMenu_File";
            resources.ApplyResources(this.vaultMenu_File, "vaultMenu_File");
            this.vaultMenu_File.DropDownOpening += new System.EventHandler(this.vaultMenu_File_DropDownOpening);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // vaultMenu_File_Exit
            // 
            this.vaultMenu_File_Exit.Name = "vaultMenu_File_Exit";
            resources.ApplyResources(this.vaultMenu_File_Exit, "vaultMenu_File_Exit");
            this.vaultMenu_File_Exit.Click += new System.EventHandler(this.vaultMenu_File_Exit_Click);
            // 
            // vaultMenu_Administer
            // 
            this.vaultMenu_Administer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vaultMenu_Administer_SystemSetup,
            this.vaultMenu_Administer_WorkflowSetup,
            this.toolStripSeparator3,
            this.purgeDeletedFilesToolStripMenuItem});
            this.vaultMenu_Administer.Name = "vaultMenu_Administer";
            resources.ApplyResources(this.vaultMenu_Administer, "vaultMenu_Administer");
            this.vaultMenu_Administer.DropDownOpening += new System.EventHandler(this.vaultMenu_Administer_DropDownOpening);
            // 
            // vaultMenu_Administer_SystemSetup
            // 
            this.vaultMenu_Administer_SystemSetup.Image = global::Librarian.Properties.Resources.Settings;
            this.vaultMenu_Administer_SystemSetup.Name = "vaultMenu_Administer_SystemSetup";
            resources.ApplyResources(this.vaultMenu_Administer_SystemSetup, "vaultMenu_Administer_SystemSetup");
            this.vaultMenu_Administer_SystemSetup.Click += new System.EventHandler(this.vaultMenu_Administer_SystemSetup_Click);
            // 
            // vaultMenu_Administer_WorkflowSetup
            // 
            this.vaultMenu_Administer_WorkflowSetup.Image = global::Librarian.Properties.Resources.Workflow;
            this.vaultMenu_Administer_WorkflowSetup.Name = "vaultMenu_Administer_WorkflowSetup";
            resources.ApplyResources(this.vaultMenu_Administer_WorkflowSetup, "vaultMenu_Administer_WorkflowSetup");
            this.vaultMenu_Administer_WorkflowSetup.Click += new System.EventHandler(this.vaultMenu_Administer_WorkflowSetup_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // purgeDeletedFilesToolStripMenuItem
            // 
            this.purgeDeletedFilesToolStripMenuItem.Name = "purgeDeletedFilesToolStripMenuItem";
            resources.ApplyResources(this.purgeDeletedFilesToolStripMenuItem, "purgeDeletedFilesToolStripMenuItem");
            this.purgeDeletedFilesToolStripMenuItem.Click += new System.EventHandler(this.purgeDeletedFilesToolStripMenuItem_Click);
            // 
            // vaultMenu_Help
            // 
            this.vaultMenu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vaultMenu_Help_Context,
            this.toolStripMenuItem1,
            this.vaultMenu_Help_About});
            this.vaultMenu_Help.Name = "vaultMenu_Help";
            resources.ApplyResources(this.vaultMenu_Help, "vaultMenu_Help");
            // 
            // vaultMenu_Help_Context
            // 
            this.vaultMenu_Help_Context.Image = global::Librarian.Properties.Resources.Help;
            this.vaultMenu_Help_Context.Name = "vaultMenu_Help_Context";
            resources.ApplyResources(this.vaultMenu_Help_Context, "vaultMenu_Help_Context");
            this.vaultMenu_Help_Context.Click += new System.EventHandler(this.vaultMenu_Help_Context_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // vaultMenu_Help_About
            // 
            this.vaultMenu_Help_About.Name = "vaultMenu_Help_About";
            resources.ApplyResources(this.vaultMenu_Help_About, "vaultMenu_Help_About");
            this.vaultMenu_Help_About.Click += new System.EventHandler(this.vaultMenu_Help_About_Click);
            // 
            // vaultMenu
            // 
            this.vaultMenu.GripMargin = new System.Windows.Forms.Padding(2);
            this.vaultMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vaultMenu_File,
            this.vaultMenu_Edit,
            this.vaultMenu_View,
            this.vaultMenu_Administer,
            this.vaultMenu_View_Tools,
            this.vaultMenu_Help});
            resources.ApplyResources(this.vaultMenu, "vaultMenu");
            this.vaultMenu.Name = "vaultMenu";
            this.vaultMenu.Stretch = false;
            // 
            // vaultMenu_Edit
            // 
            this.vaultMenu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editMenu_Cut,
            this.editMenu_Copy,
            this.editMenu_Paste,
            this.editMenu_SelectAll_Seperator,
            this.editMenu_SelectAll});
            this.vaultMenu_Edit.Name = "vaultMenu_Edit";
            resources.ApplyResources(this.vaultMenu_Edit, "vaultMenu_Edit");
            this.vaultMenu_Edit.DropDownOpening += new System.EventHandler(this.vaultMenu_Edit_DropDownOpened);
            // 
            // vaultMenu_View
            // 
            this.vaultMenu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vaultMenu_View_FoldersPane,
            this.vaultMenu_View_FilesPane,
            this.vaultMenu_View_FileHistoryPane,
            this.toolStripMenuItem3,
            this.vaultMenu_View_StatusBar,
            this.toolStripMenuItem4,
            this.vaultMenu_View_ShowDeletedItemsToolStripMenuItem,
            this.toolStripSeparator1,
            this.vaultMenu_View_Refresh,
            this.toolStripSeparator2,
            this.vaultMenu_View_RestoreDefaultView});
            this.vaultMenu_View.Name = "vaultMenu_View";
            resources.ApplyResources(this.vaultMenu_View, "vaultMenu_View");
            this.vaultMenu_View.DropDownOpening += new System.EventHandler(this.vaultMenu_View_DropDownOpening);
            // 
            // vaultMenu_View_FoldersPane
            // 
            this.vaultMenu_View_FoldersPane.Checked = true;
            this.vaultMenu_View_FoldersPane.CheckOnClick = true;
            this.vaultMenu_View_FoldersPane.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vaultMenu_View_FoldersPane.Image = global::Librarian.Properties.Resources.Folders;
            resources.ApplyResources(this.vaultMenu_View_FoldersPane, "vaultMenu_View_FoldersPane");
            this.vaultMenu_View_FoldersPane.Name = "vaultMenu_View_FoldersPane";
            this.vaultMenu_View_FoldersPane.Click += new System.EventHandler(this.vaultMenu_View_FoldersPane_Click);
            // 
            // vaultMenu_View_FilesPane
            // 
            this.vaultMenu_View_FilesPane.Checked = true;
            this.vaultMenu_View_FilesPane.CheckOnClick = true;
            this.vaultMenu_View_FilesPane.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vaultMenu_View_FilesPane.Image = global::Librarian.Properties.Resources.Files;
            this.vaultMenu_View_FilesPane.Name = "vaultMenu_View_FilesPane";
            resources.ApplyResources(this.vaultMenu_View_FilesPane, "vaultMenu_View_FilesPane");
            this.vaultMenu_View_FilesPane.Click += new System.EventHandler(this.vaultMenu_View_FilesPane_Click);
            // 
            // vaultMenu_View_FileHistoryPane
            // 
            this.vaultMenu_View_FileHistoryPane.Checked = true;
            this.vaultMenu_View_FileHistoryPane.CheckOnClick = true;
            this.vaultMenu_View_FileHistoryPane.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vaultMenu_View_FileHistoryPane.Image = global::Librarian.Properties.Resources.FileHistory;
            this.vaultMenu_View_FileHistoryPane.Name = "vaultMenu_View_FileHistoryPane";
            resources.ApplyResources(this.vaultMenu_View_FileHistoryPane, "vaultMenu_View_FileHistoryPane");
            this.vaultMenu_View_FileHistoryPane.Click += new System.EventHandler(this.vaultMenu_View_FileHistoryPane_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // vaultMenu_View_StatusBar
            // 
            this.vaultMenu_View_StatusBar.Checked = true;
            this.vaultMenu_View_StatusBar.CheckOnClick = true;
            this.vaultMenu_View_StatusBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vaultMenu_View_StatusBar.Name = "vaultMenu_View_StatusBar";
            resources.ApplyResources(this.vaultMenu_View_StatusBar, "vaultMenu_View_StatusBar");
            this.vaultMenu_View_StatusBar.Click += new System.EventHandler(this.statusBarToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // vaultMenu_View_ShowDeletedItemsToolStripMenuItem
            // 
            this.vaultMenu_View_ShowDeletedItemsToolStripMenuItem.Checked = true;
            this.vaultMenu_View_ShowDeletedItemsToolStripMenuItem.CheckOnClick = true;
            this.vaultMenu_View_ShowDeletedItemsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vaultMenu_View_ShowDeletedItemsToolStripMenuItem.Name = "vaultMenu_View_ShowDeletedItemsToolStripMenuItem";
            resources.ApplyResources(this.vaultMenu_View_ShowDeletedItemsToolStripMenuItem, "vaultMenu_View_ShowDeletedItemsToolStripMenuItem");
            this.vaultMenu_View_ShowDeletedItemsToolStripMenuItem.Click += new System.EventHandler(this.vaultMenu_View_ShowDeletedItemsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // vaultMenu_View_Refresh
            // 
            this.vaultMenu_View_Refresh.Image = global::Librarian.Properties.Resources.Refresh;
            this.vaultMenu_View_Refresh.Name = "vaultMenu_View_Refresh";
            resources.ApplyResources(this.vaultMenu_View_Refresh, "vaultMenu_View_Refresh");
            this.vaultMenu_View_Refresh.Click += new System.EventHandler(this.vaultMenu_View_Refresh_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // vaultMenu_View_RestoreDefaultView
            // 
            this.vaultMenu_View_RestoreDefaultView.Name = "vaultMenu_View_RestoreDefaultView";
            resources.ApplyResources(this.vaultMenu_View_RestoreDefaultView, "vaultMenu_View_RestoreDefaultView");
            this.vaultMenu_View_RestoreDefaultView.Click += new System.EventHandler(this.viewMenu_RestoreDefaultView_Click);
            // 
            // vaultMenu_View_Tools
            // 
            this.vaultMenu_View_Tools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.barTenderToolStripMenuItem,
            this.printerMaestroToolStripMenuItem,
            this.reprintConsoleToolStripMenuItem,
            this.toolStripSeparator5,
            this.batchMakerToolStripMenuItem,
            this.commanderToolStripMenuItem,
            this.historyExplorerToolStripMenuItem,
            this.licenseServerToolStripMenuItem,
            this.printStationToolStripMenuItem,
            this.securityCenterToolStripMenuItem,
            this.systemDatabaseSetupToolStripMenuItem,
            this.toolStripSeparator4,
            this.generalOptionsToolStripMenuItem});
            this.vaultMenu_View_Tools.Name = "vaultMenu_View_Tools";
            resources.ApplyResources(this.vaultMenu_View_Tools, "vaultMenu_View_Tools");
            this.vaultMenu_View_Tools.DropDownOpening += new System.EventHandler(this.vaultMenu_View_Tools_DropDownOpening);
            // 
            // barTenderToolStripMenuItem
            // 
            this.barTenderToolStripMenuItem.Name = "barTenderToolStripMenuItem";
            resources.ApplyResources(this.barTenderToolStripMenuItem, "barTenderToolStripMenuItem");
            this.barTenderToolStripMenuItem.Click += new System.EventHandler(this.barTenderToolStripMenuItem_Click);
            // 
            // printerMaestroToolStripMenuItem
            // 
            this.printerMaestroToolStripMenuItem.Name = "printerMaestroToolStripMenuItem";
            resources.ApplyResources(this.printerMaestroToolStripMenuItem, "printerMaestroToolStripMenuItem");
            this.printerMaestroToolStripMenuItem.Click += new System.EventHandler(this.printerMaestroToolStripMenuItem_Click);
            // 
            // reprintConsoleToolStripMenuItem
            // 
            this.reprintConsoleToolStripMenuItem.Name = "reprintConsoleToolStripMenuItem";
            resources.ApplyResources(this.reprintConsoleToolStripMenuItem, "reprintConsoleToolStripMenuItem");
            this.reprintConsoleToolStripMenuItem.Click += new System.EventHandler(this.reprintConsoleToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // batchMakerToolStripMenuItem
            // 
            this.batchMakerToolStripMenuItem.Name = "batchMakerToolStripMenuItem";
            resources.ApplyResources(this.batchMakerToolStripMenuItem, "batchMakerToolStripMenuItem");
            this.batchMakerToolStripMenuItem.Click += new System.EventHandler(this.batchMakerToolStripMenuItem_Click);
            // 
            // commanderToolStripMenuItem
            // 
            this.commanderToolStripMenuItem.Name = "commanderToolStripMenuItem";
            resources.ApplyResources(this.commanderToolStripMenuItem, "commanderToolStripMenuItem");
            this.commanderToolStripMenuItem.Click += new System.EventHandler(this.commanderToolStripMenuItem_Click);
            // 
            // historyExplorerToolStripMenuItem
            // 
            this.historyExplorerToolStripMenuItem.Name = "historyExplorerToolStripMenuItem";
            resources.ApplyResources(this.historyExplorerToolStripMenuItem, "historyExplorerToolStripMenuItem");
            this.historyExplorerToolStripMenuItem.Click += new System.EventHandler(this.historyExplorerToolStripMenuItem_Click);
            // 
            // licenseServerToolStripMenuItem
            // 
            this.licenseServerToolStripMenuItem.Name = "licenseServerToolStripMenuItem";
            resources.ApplyResources(this.licenseServerToolStripMenuItem, "licenseServerToolStripMenuItem");
            this.licenseServerToolStripMenuItem.Click += new System.EventHandler(this.licenseServerToolStripMenuItem_Click);
            // 
            // printStationToolStripMenuItem
            // 
            this.printStationToolStripMenuItem.Name = "printStationToolStripMenuItem";
            resources.ApplyResources(this.printStationToolStripMenuItem, "printStationToolStripMenuItem");
            this.printStationToolStripMenuItem.Click += new System.EventHandler(this.printStationToolStripMenuItem_Click);
            // 
            // securityCenterToolStripMenuItem
            // 
            this.securityCenterToolStripMenuItem.Name = "securityCenterToolStripMenuItem";
            resources.ApplyResources(this.securityCenterToolStripMenuItem, "securityCenterToolStripMenuItem");
            this.securityCenterToolStripMenuItem.Click += new System.EventHandler(this.securityCenterToolStripMenuItem_Click);
            // 
            // systemDatabaseSetupToolStripMenuItem
            // 
            this.systemDatabaseSetupToolStripMenuItem.Name = "systemDatabaseSetupToolStripMenuItem";
            resources.ApplyResources(this.systemDatabaseSetupToolStripMenuItem, "systemDatabaseSetupToolStripMenuItem");
            this.systemDatabaseSetupToolStripMenuItem.Click += new System.EventHandler(this.systemDatabaseSetupToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // generalOptionsToolStripMenuItem
            // 
            this.generalOptionsToolStripMenuItem.Name = "generalOptionsToolStripMenuItem";
            resources.ApplyResources(this.generalOptionsToolStripMenuItem, "generalOptionsToolStripMenuItem");
            this.generalOptionsToolStripMenuItem.Click += new System.EventHandler(this.generalOptionsToolStripMenuItem_Click);
            // 
            // statusStrip
            // 
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            // 
            // dockingPane
            // 
            this.dockingPane.AllowDrop = true;
            resources.ApplyResources(this.dockingPane, "dockingPane");
            this.dockingPane.Name = "dockingPane";
            this.dockingPane.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("dockingPane.OcxState")));
            this.dockingPane.AttachPaneEvent += new AxXtremeDockingPane._DDockingPaneEvents_AttachPaneEventHandler(this.dockingPane_AttachPaneEvent);
            this.dockingPane.GetClientBordersWidth += new AxXtremeDockingPane._DDockingPaneEvents_GetClientBordersWidthEventHandler(this.dockingPane_GetClientBordersWidth);
            // 
            // editMenu_Cut
            // 
            this.editMenu_Cut.Image = global::Librarian.Properties.Resources.Cut;
            this.editMenu_Cut.Name = "editMenu_Cut";
            resources.ApplyResources(this.editMenu_Cut, "editMenu_Cut");
            this.editMenu_Cut.Click += new System.EventHandler(this.editMenu_Cut_Click);
            // 
            // editMenu_Copy
            // 
            this.editMenu_Copy.Image = global::Librarian.Properties.Resources.Copy;
            this.editMenu_Copy.Name = "editMenu_Copy";
            resources.ApplyResources(this.editMenu_Copy, "editMenu_Copy");
            this.editMenu_Copy.Click += new System.EventHandler(this.editMenu_Copy_Click);
            // 
            // editMenu_Paste
            // 
            this.editMenu_Paste.Image = global::Librarian.Properties.Resources.Paste;
            this.editMenu_Paste.Name = "editMenu_Paste";
            resources.ApplyResources(this.editMenu_Paste, "editMenu_Paste");
            this.editMenu_Paste.Click += new System.EventHandler(this.editMenu_Paste_Click);
            // 
            // editMenu_SelectAll
            // 
            this.editMenu_SelectAll.Name = "editMenu_SelectAll";
            resources.ApplyResources(this.editMenu_SelectAll, "editMenu_SelectAll");
            this.editMenu_SelectAll.Click += new System.EventHandler(this.editMenu_SelectAll_Click);
            // 
            // editMenu_SelectAll_Seperator
            // 
            this.editMenu_SelectAll_Seperator.Name = "editMenu_SelectAll_Seperator";
            resources.ApplyResources(this.editMenu_SelectAll_Seperator, "editMenu_SelectAll_Seperator");
            // 
            // VaultManagerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.dockingPane);
            this.Controls.Add(this.vaultMenu);
            this.MainMenuStrip = this.vaultMenu;
            this.Name = "VaultManagerForm";
            this.Load += new System.EventHandler(this.VaultManagerForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VaultManagerForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VaultManagerForm_FormClosing);
            this.vaultMenu.ResumeLayout(false);
            this.vaultMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dockingPane)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private AxXtremeDockingPane.AxDockingPane dockingPane;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_File;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_File_Exit;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_Administer;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_Help;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_Help_Context;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_Help_About;
        private System.Windows.Forms.MenuStrip vaultMenu;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_View;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_View_FoldersPane;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_View_FilesPane;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_View_FileHistoryPane;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_View_StatusBar;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_View_RestoreDefaultView;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_View_Tools;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_Administer_SystemSetup;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_View_ShowDeletedItemsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem barTenderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem commanderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem historyExplorerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printerMaestroToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reprintConsoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem securityCenterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem systemDatabaseSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem generalOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem licenseServerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_Administer_WorkflowSetup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_View_Refresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem purgeDeletedFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vaultMenu_Edit;
        private System.Windows.Forms.ToolStripMenuItem batchMakerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printStationToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem editMenu_Cut;
        private System.Windows.Forms.ToolStripMenuItem editMenu_Copy;
        private System.Windows.Forms.ToolStripMenuItem editMenu_Paste;
        private System.Windows.Forms.ToolStripSeparator editMenu_SelectAll_Seperator;
        private System.Windows.Forms.ToolStripMenuItem editMenu_SelectAll;
    }
}
