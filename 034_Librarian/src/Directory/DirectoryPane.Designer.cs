namespace Librarian.Directory
{
    partial class DirectoryPane
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DirectoryPane));
            this.directoryMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.directoryMenu_Add = new System.Windows.Forms.ToolStripMenuItem();
            this.directoryMenu_CreateDirectory = new System.Windows.Forms.ToolStripMenuItem();
            this.directoryMenu_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.editMenu_Cut = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu_Seperator = new System.Windows.Forms.ToolStripSeparator();
            this.editMenu_Select_All = new System.Windows.Forms.ToolStripMenuItem();
            this.directoryMenuRename = new System.Windows.Forms.ToolStripMenuItem();
            this.directoryMenuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.directoryMenuUndelete = new System.Windows.Forms.ToolStripMenuItem();
            this.directoryMenuPurge = new System.Windows.Forms.ToolStripMenuItem();
            this.directoryMenu_PropertiesSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.directoryMenu_Properties = new System.Windows.Forms.ToolStripMenuItem();
            this.directoryTreeView = new System.Windows.Forms.TreeView();
            this.dragAndDropMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.dragAndDropMenu_CopyHere = new System.Windows.Forms.ToolStripMenuItem();
            this.dragAndDropMenu_MoveHere = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.dragAndDropMenu_Cancel = new System.Windows.Forms.ToolStripMenuItem();
            this.directoryMenu.SuspendLayout();
            this.dragAndDropMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // directoryMenu
            // 
            this.directoryMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.directoryMenu_Add,
            this.directoryMenu_CreateDirectory,
            this.directoryMenu_Separator,
            this.editMenu_Cut,
            this.editMenu_Copy,
            this.editMenu_Paste,
            this.editMenu_Seperator,
            this.editMenu_Select_All,
            this.directoryMenuRename,
            this.directoryMenuDelete,
            this.directoryMenuUndelete,
            this.directoryMenuPurge,
            this.directoryMenu_PropertiesSeparator,
            this.directoryMenu_Properties});
            this.directoryMenu.Name = "directoryMenu";
            resources.ApplyResources(this.directoryMenu, "directoryMenu");
            this.directoryMenu.Opening += new System.ComponentModel.CancelEventHandler(this._directoryMenu_Opening);
            // 
            // directoryMenu_Add
            // 
            this.directoryMenu_Add.Image = global::Librarian.Properties.Resources.Plus;
            this.directoryMenu_Add.Name = "directoryMenu_Add";
            resources.ApplyResources(this.directoryMenu_Add, "directoryMenu_Add");
            this.directoryMenu_Add.Click += new System.EventHandler(this.directoryMenu_Add_Click);
            // 
            // directoryMenu_CreateDirectory
            // 
            this.directoryMenu_CreateDirectory.Image = global::Librarian.Properties.Resources.NewFolder;
            this.directoryMenu_CreateDirectory.Name = "directoryMenu_CreateDirectory";
            resources.ApplyResources(this.directoryMenu_CreateDirectory, "directoryMenu_CreateDirectory");
            this.directoryMenu_CreateDirectory.Click += new System.EventHandler(this.directoryMenu_CreateDirectory_Click);
            // 
            // directoryMenu_Separator
            // 
            this.directoryMenu_Separator.Name = "directoryMenu_Separator";
            resources.ApplyResources(this.directoryMenu_Separator, "directoryMenu_Separator");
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
            // editMenu_Seperator
            // 
            this.editMenu_Seperator.Name = "editMenu_Seperator";
            resources.ApplyResources(this.editMenu_Seperator, "editMenu_Seperator");
            // 
            // editMenu_Select_All
            // 
            this.editMenu_Select_All.Name = "editMenu_Select_All";
            resources.ApplyResources(this.editMenu_Select_All, "editMenu_Select_All");
            // 
            // directoryMenuRename
            // 
            this.directoryMenuRename.Image = global::Librarian.Properties.Resources.Rename;
            this.directoryMenuRename.Name = "directoryMenuRename";
            resources.ApplyResources(this.directoryMenuRename, "directoryMenuRename");
            this.directoryMenuRename.Click += new System.EventHandler(this.directoryMenuRename_Click);
            // 
            // directoryMenuDelete
            // 
            this.directoryMenuDelete.Image = global::Librarian.Properties.Resources.Delete;
            this.directoryMenuDelete.Name = "directoryMenuDelete";
            resources.ApplyResources(this.directoryMenuDelete, "directoryMenuDelete");
            this.directoryMenuDelete.Click += new System.EventHandler(this.directoryMenuDelete_Click);
            // 
            // directoryMenuUndelete
            // 
            this.directoryMenuUndelete.Name = "directoryMenuUndelete";
            resources.ApplyResources(this.directoryMenuUndelete, "directoryMenuUndelete");
            this.directoryMenuUndelete.Click += new System.EventHandler(this.directoryMenuUndelete_Click);
            // 
            // directoryMenuPurge
            // 
            this.directoryMenuPurge.Name = "directoryMenuPurge";
            resources.ApplyResources(this.directoryMenuPurge, "directoryMenuPurge");
            this.directoryMenuPurge.Click += new System.EventHandler(this.directoryMenuPurge_Click);
            // 
            // directoryMenu_PropertiesSeparator
            // 
            this.directoryMenu_PropertiesSeparator.Name = "directoryMenu_PropertiesSeparator";
            resources.ApplyResources(this.directoryMenu_PropertiesSeparator, "directoryMenu_PropertiesSeparator");
            // 
            // directoryMenu_Properties
            // 
            this.directoryMenu_Properties.Image = global::Librarian.Properties.Resources.PropertiesImage;
            this.directoryMenu_Properties.Name = "directoryMenu_Properties";
            resources.ApplyResources(this.directoryMenu_Properties, "directoryMenu_Properties");
            this.directoryMenu_Properties.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // directoryTreeView
            // 
            this.directoryTreeView.AllowDrop = true;
            resources.ApplyResources(this.directoryTreeView, "directoryTreeView");
            this.directoryTreeView.HideSelection = false;
            this.directoryTreeView.LabelEdit = true;
            this.directoryTreeView.Name = "directoryTreeView";
            this.directoryTreeView.DragLeave += new System.EventHandler(this.directoryTreeView_DragLeave);
            this.directoryTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.directoryTreeView_AfterLabelEdit);
            this.directoryTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.directoryTreeView_MouseUp);
            this.directoryTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.directoryTreeView_DragDrop);
            this.directoryTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.directoryTreeView_AfterSelect);
            this.directoryTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.directoryTreeView_MouseDown);
            this.directoryTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.directoryTreeView_DragEnter);
            this.directoryTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.directoryTreeView_NodeMouseClick);
            this.directoryTreeView.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.directoryTreeView_BeforeLabelEdit);
            this.directoryTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.directoryTreeView_BeforeSelect);
            this.directoryTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.directoryTreeView_KeyDown);
            this.directoryTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.directoryTreeView_ItemDrag);
            this.directoryTreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.directoryTreeView_DragOver);
            // 
            // dragAndDropMenu
            // 
            this.dragAndDropMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dragAndDropMenu_CopyHere,
            this.dragAndDropMenu_MoveHere,
            this.toolStripSeparator1,
            this.dragAndDropMenu_Cancel});
            this.dragAndDropMenu.Name = "dragAndDropMenu";
            resources.ApplyResources(this.dragAndDropMenu, "dragAndDropMenu");
            // 
            // dragAndDropMenu_CopyHere
            // 
            this.dragAndDropMenu_CopyHere.Name = "dragAndDropMenu_CopyHere";
            resources.ApplyResources(this.dragAndDropMenu_CopyHere, "dragAndDropMenu_CopyHere");
            this.dragAndDropMenu_CopyHere.Click += new System.EventHandler(this.dragAndDropMenu_CopyHere_Click);
            // 
            // dragAndDropMenu_MoveHere
            // 
            this.dragAndDropMenu_MoveHere.Name = "dragAndDropMenu_MoveHere";
            resources.ApplyResources(this.dragAndDropMenu_MoveHere, "dragAndDropMenu_MoveHere");
            this.dragAndDropMenu_MoveHere.Click += new System.EventHandler(this.dragAndDropMenu_MoveHere_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // dragAndDropMenu_Cancel
            // 
            this.dragAndDropMenu_Cancel.Name = "dragAndDropMenu_Cancel";
            resources.ApplyResources(this.dragAndDropMenu_Cancel, "dragAndDropMenu_Cancel");
            this.dragAndDropMenu_Cancel.Click += new System.EventHandler(this.dragAndDropMenu_Cancel_Click);
            // 
            // DirectoryPane
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.directoryTreeView);
            this.Name = "DirectoryPane";
            this.directoryMenu.ResumeLayout(false);
            this.dragAndDropMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip directoryMenu;
        private System.Windows.Forms.ToolStripMenuItem directoryMenu_Add;
        private System.Windows.Forms.TreeView directoryTreeView;
        private System.Windows.Forms.ToolStripMenuItem directoryMenu_CreateDirectory;
        private System.Windows.Forms.ToolStripMenuItem directoryMenuRename;
        private System.Windows.Forms.ToolStripMenuItem directoryMenuDelete;
        private System.Windows.Forms.ToolStripSeparator directoryMenu_Separator;
        private System.Windows.Forms.ToolStripMenuItem directoryMenuUndelete;
        private System.Windows.Forms.ToolStripSeparator directoryMenu_PropertiesSeparator;
        private System.Windows.Forms.ToolStripMenuItem directoryMenu_Properties;
        private System.Windows.Forms.ToolStripMenuItem directoryMenuPurge;
        private System.Windows.Forms.ToolStripMenuItem editMenu_Cut;
        private System.Windows.Forms.ToolStripMenuItem editMenu_Copy;
        private System.Windows.Forms.ToolStripMenuItem editMenu_Paste;
        private System.Windows.Forms.ToolStripSeparator editMenu_Seperator;
        private System.Windows.Forms.ContextMenuStrip dragAndDropMenu;
        private System.Windows.Forms.ToolStripMenuItem dragAndDropMenu_CopyHere;
        private System.Windows.Forms.ToolStripMenuItem dragAndDropMenu_MoveHere;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem dragAndDropMenu_Cancel;
        private System.Windows.Forms.ToolStripMenuItem editMenu_Select_All;
    }
}
