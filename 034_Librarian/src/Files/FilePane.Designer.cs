namespace Librarian.Files
{
    partial class FilePane
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilePane));
            this.fileMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.fileMenu_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_GetFile = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_Add = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_CheckOut = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_CheckIn = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.fileMenu_UndoCheckOut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.fileMenu_ChangeState = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.fileMenu_Fields = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu_Cut = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu_SelectAll_Seperator = new System.Windows.Forms.ToolStripSeparator();
            this.editMenu_SelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_Rename = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_Undelete = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_Purge = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_AddComment = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.fileMenu_Properties = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.fileReportControl = new AxXtremeReportControl.AxReportControl();
            this.fileMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileReportControl)).BeginInit();
            this.SuspendLayout();
            // 
            // fileMenu
            // 
            this.fileMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu_Open,
            this.fileMenu_GetFile,
            this.fileMenu_Add,
            this.fileMenu_CheckOut,
            this.fileMenu_CheckIn,
            this.toolStripSeparator1,
            this.fileMenu_UndoCheckOut,
            this.toolStripSeparator2,
            this.fileMenu_ChangeState,
            this.toolStripSeparator3,
            this.fileMenu_Fields,
            this.editMenu_Cut,
            this.editMenu_Copy,
            this.editMenu_Paste,
            this.editMenu_SelectAll_Seperator,
            this.editMenu_SelectAll,
            this.fileMenu_Delete,
            this.fileMenu_Rename,
            this.fileMenu_Undelete,
            this.fileMenu_Purge,
            this.fileMenu_AddComment,
            this.toolStripSeparator4,
            this.fileMenu_Properties});
            this.fileMenu.Name = "fileMenu";
            resources.ApplyResources(this.fileMenu, "fileMenu");
            this.fileMenu.Opening += new System.ComponentModel.CancelEventHandler(this.fileMenu_Opening);
            // 
            // fileMenu_Open
            // 
            resources.ApplyResources(this.fileMenu_Open, "fileMenu_Open");
            this.fileMenu_Open.Name = "fileMenu_Open";
            this.fileMenu_Open.Click += new System.EventHandler(this.fileMenu_Open_Click);
            // 
            // fileMenu_GetFile
            // 
            this.fileMenu_GetFile.Name = "fileMenu_GetFile";
            resources.ApplyResources(this.fileMenu_GetFile, "fileMenu_GetFile");
            this.fileMenu_GetFile.Click += new System.EventHandler(this.fileMenu_GetFile_Click);
            // 
            // fileMenu_Add
            // 
            this.fileMenu_Add.Image = global::Librarian.Properties.Resources.Plus;
            this.fileMenu_Add.Name = "fileMenu_Add";
            resources.ApplyResources(this.fileMenu_Add, "fileMenu_Add");
            this.fileMenu_Add.Click += new System.EventHandler(this.fileMenu_Add_Click);
            // 
            // fileMenu_CheckOut
            // 
            this.fileMenu_CheckOut.Image = global::Librarian.Properties.Resources.CheckOut;
            this.fileMenu_CheckOut.Name = "fileMenu_CheckOut";
            resources.ApplyResources(this.fileMenu_CheckOut, "fileMenu_CheckOut");
            this.fileMenu_CheckOut.Click += new System.EventHandler(this.fileMenu_CheckOut_Click);
            // 
            // fileMenu_CheckIn
            // 
            this.fileMenu_CheckIn.Image = global::Librarian.Properties.Resources.CheckIn;
            this.fileMenu_CheckIn.Name = "fileMenu_CheckIn";
            resources.ApplyResources(this.fileMenu_CheckIn, "fileMenu_CheckIn");
            this.fileMenu_CheckIn.Click += new System.EventHandler(this.fileMenu_CheckIn_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // fileMenu_UndoCheckOut
            // 
            this.fileMenu_UndoCheckOut.Image = global::Librarian.Properties.Resources.Cancel;
            resources.ApplyResources(this.fileMenu_UndoCheckOut, "fileMenu_UndoCheckOut");
            this.fileMenu_UndoCheckOut.Name = "fileMenu_UndoCheckOut";
            this.fileMenu_UndoCheckOut.Click += new System.EventHandler(this.fileMenu_UndoCheckOut_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // fileMenu_ChangeState
            // 
            this.fileMenu_ChangeState.Image = global::Librarian.Properties.Resources.ChangeState;
            this.fileMenu_ChangeState.Name = "fileMenu_ChangeState";
            resources.ApplyResources(this.fileMenu_ChangeState, "fileMenu_ChangeState");
            this.fileMenu_ChangeState.Click += new System.EventHandler(this.fileMenu_ChangeState_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // fileMenu_Fields
            // 
            this.fileMenu_Fields.Name = "fileMenu_Fields";
            resources.ApplyResources(this.fileMenu_Fields, "fileMenu_Fields");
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
            // editMenu_SelectAll_Seperator
            // 
            this.editMenu_SelectAll_Seperator.Name = "editMenu_SelectAll_Seperator";
            resources.ApplyResources(this.editMenu_SelectAll_Seperator, "editMenu_SelectAll_Seperator");
            // 
            // editMenu_SelectAll
            // 
            this.editMenu_SelectAll.Name = "editMenu_SelectAll";
            resources.ApplyResources(this.editMenu_SelectAll, "editMenu_SelectAll");
            this.editMenu_SelectAll.Click += new System.EventHandler(this.editMenu_SelectAll_Click);
            // 
            // fileMenu_Delete
            // 
            this.fileMenu_Delete.Image = global::Librarian.Properties.Resources.Delete;
            this.fileMenu_Delete.Name = "fileMenu_Delete";
            resources.ApplyResources(this.fileMenu_Delete, "fileMenu_Delete");
            this.fileMenu_Delete.Click += new System.EventHandler(this.fileMenu_Delete_Click);
            // 
            // fileMenu_Rename
            // 
            this.fileMenu_Rename.Image = global::Librarian.Properties.Resources.Rename;
            this.fileMenu_Rename.Name = "fileMenu_Rename";
            resources.ApplyResources(this.fileMenu_Rename, "fileMenu_Rename");
            this.fileMenu_Rename.Click += new System.EventHandler(this.fileMenu_Rename_Click);
            // 
            // fileMenu_Undelete
            // 
            this.fileMenu_Undelete.Name = "fileMenu_Undelete";
            resources.ApplyResources(this.fileMenu_Undelete, "fileMenu_Undelete");
            this.fileMenu_Undelete.Click += new System.EventHandler(this.fileMenu_Undelete_Click);
            // 
            // fileMenu_Purge
            // 
            this.fileMenu_Purge.Name = "fileMenu_Purge";
            resources.ApplyResources(this.fileMenu_Purge, "fileMenu_Purge");
            this.fileMenu_Purge.Click += new System.EventHandler(this.fileMenu_Purge_Click);
            // 
            // fileMenu_AddComment
            // 
            this.fileMenu_AddComment.Name = "fileMenu_AddComment";
            resources.ApplyResources(this.fileMenu_AddComment, "fileMenu_AddComment");
            this.fileMenu_AddComment.Click += new System.EventHandler(this.fileMenu_AddComment_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // fileMenu_Properties
            // 
            this.fileMenu_Properties.Image = global::Librarian.Properties.Resources.PropertiesImage;
            this.fileMenu_Properties.Name = "fileMenu_Properties";
            resources.ApplyResources(this.fileMenu_Properties, "fileMenu_Properties");
            this.fileMenu_Properties.Click += new System.EventHandler(this.fileMenu_Properties_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // fileReportControl
            // 
            resources.ApplyResources(this.fileReportControl, "fileReportControl");
            this.fileReportControl.Name = "fileReportControl";
            this.fileReportControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("fileReportControl.OcxState")));
            this.fileReportControl.EditCanceled += new AxXtremeReportControl._DReportControlEvents_EditCanceledEventHandler(this.fileReportControl_EditCanceled);
            this.fileReportControl.RowDblClick += new AxXtremeReportControl._DReportControlEvents_RowDblClickEventHandler(this.fileReportControl_RowDblClick);
            this.fileReportControl.OLEDragDrop += new AxXtremeReportControl._DReportControlEvents_OLEDragDropEventHandler(this.fileReportControl_OLEDragDrop);
            this.fileReportControl.SelectionChanged += new System.EventHandler(this.fileReportControl_SelectionChanged);
            this.fileReportControl.BeginDrag += new AxXtremeReportControl._DReportControlEvents_BeginDragEventHandler(this.fileReportControl_BeginDrag);
            this.fileReportControl.KeyDownEvent += new AxXtremeReportControl._DReportControlEvents_KeyDownEventHandler(this.fileReportControl_KeyDownEvent);
            this.fileReportControl.OLEDragOver += new AxXtremeReportControl._DReportControlEvents_OLEDragOverEventHandler(this.fileReportControl_OLEDragOver);
            this.fileReportControl.ValueChanged += new AxXtremeReportControl._DReportControlEvents_ValueChangedEventHandler(this.fileReportControl_ValueChanged);
            this.fileReportControl.ValueChanging += new AxXtremeReportControl._DReportControlEvents_ValueChangingEventHandler(this.fileReportControl_ValueChanging);
            // 
            // FilePane
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fileReportControl);
            this.Name = "FilePane";
            this.fileMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fileReportControl)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private AxXtremeReportControl.AxReportControl fileReportControl;
        private System.Windows.Forms.ContextMenuStrip fileMenu;
        private System.Windows.Forms.ToolStripMenuItem fileMenu_GetFile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem fileMenu_Rename;
        private System.Windows.Forms.ToolStripMenuItem fileMenu_Delete;
        private System.Windows.Forms.ToolStripMenuItem fileMenu_CheckOut;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem fileMenu_UndoCheckOut;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem fileMenu_Fields;
        private System.Windows.Forms.ToolStripMenuItem fileMenu_CheckIn;
        private System.Windows.Forms.ToolStripMenuItem fileMenu_Undelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem fileMenu_ChangeState;
        private System.Windows.Forms.ToolStripMenuItem fileMenu_Properties;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem fileMenu_AddComment;
        private System.Windows.Forms.ToolStripMenuItem fileMenu_Add;
        private System.Windows.Forms.ToolStripMenuItem fileMenu_Open;
        private System.Windows.Forms.ToolStripMenuItem fileMenu_Purge;
        private System.Windows.Forms.ToolStripMenuItem editMenu_Cut;
        private System.Windows.Forms.ToolStripMenuItem editMenu_Copy;
        private System.Windows.Forms.ToolStripMenuItem editMenu_Paste;
        private System.Windows.Forms.ToolStripSeparator editMenu_SelectAll_Seperator;
        private System.Windows.Forms.ToolStripMenuItem editMenu_SelectAll;
    }
}
