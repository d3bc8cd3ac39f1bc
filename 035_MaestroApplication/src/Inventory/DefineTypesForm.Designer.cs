namespace Maestro.Application.Inventory
{
    partial class DefineTypesForm
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefineTypesForm));
            this.gridTypes = new System.Windows.Forms.DataGridView();
            this.typeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.typeMenu_Insert = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.typeMenu_MoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.typeMenu_MoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.typeMenu_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.typeMenu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.layoutDialog = new System.Windows.Forms.TableLayoutPanel();
            this.layoutButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.columnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCategory = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.columnComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnGuid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDisplayOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridTypes)).BeginInit();
            this.typeMenu.SuspendLayout();
            this.layoutDialog.SuspendLayout();
            this.layoutButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridTypes
            // 
            resources.ApplyResources(this.gridTypes, "gridTypes");
            this.gridTypes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridTypes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnType,
            this.columnCategory,
            this.columnComment,
            this.columnGuid,
            this.columnDisplayOrder});
            this.gridTypes.ContextMenuStrip = this.typeMenu;
            this.gridTypes.Name = "gridTypes";
            this.gridTypes.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.gridTypes_UserDeletingRow);
            this.gridTypes.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.gridTypes_CellBeginEdit);
            this.gridTypes.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.gridTypes_UserDeletedRow);
            // 
            // typeMenu
            // 
            this.typeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.typeMenu_Insert,
            this.toolStripSeparator1,
            this.typeMenu_MoveUp,
            this.typeMenu_MoveDown,
            this.typeMenu_Separator,
            this.typeMenu_Delete});
            this.typeMenu.Name = "typeMenu";
            resources.ApplyResources(this.typeMenu, "typeMenu");
            this.typeMenu.Opening += new System.ComponentModel.CancelEventHandler(this.typeMenu_Opening);
            // 
            // typeMenu_Insert
            // 
            this.typeMenu_Insert.Name = "typeMenu_Insert";
            resources.ApplyResources(this.typeMenu_Insert, "typeMenu_Insert");
            this.typeMenu_Insert.Click += new System.EventHandler(this.typeMenu_Insert_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // typeMenu_MoveUp
            // 
            this.typeMenu_MoveUp.Name = "typeMenu_MoveUp";
            resources.ApplyResources(this.typeMenu_MoveUp, "typeMenu_MoveUp");
            this.typeMenu_MoveUp.Click += new System.EventHandler(this.typeMenu_MoveUp_Click);
            // 
            // typeMenu_MoveDown
            // 
            this.typeMenu_MoveDown.Name = "typeMenu_MoveDown";
            resources.ApplyResources(this.typeMenu_MoveDown, "typeMenu_MoveDown");
            this.typeMenu_MoveDown.Click += new System.EventHandler(this.typeMenu_MoveDown_Click);
            // 
            // typeMenu_Separator
            // 
            this.typeMenu_Separator.Name = "typeMenu_Separator";
            resources.ApplyResources(this.typeMenu_Separator, "typeMenu_Separator");
            // 
            // typeMenu_Delete
            // 
            this.typeMenu_Delete.Name = "typeMenu_Delete";
            resources.ApplyResources(this.typeMenu_Delete, "typeMenu_Delete");
            this.typeMenu_Delete.Click += new System.EventHandler(this.typeMenu_Delete_Click);
            // 
            // layoutDialog
            // 
            resources.ApplyResources(this.layoutDialog, "layoutDialog");
            this.layoutDialog.Controls.Add(this.gridTypes, 0, 0);
            this.layoutDialog.Controls.Add(this.layoutButtons, 0, 1);
            this.layoutDialog.Name = "layoutDialog";
            // 
            // layoutButtons
            // 
            resources.ApplyResources(this.layoutButtons, "layoutButtons");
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
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // columnType
            // 
            this.columnType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnType.FillWeight = 80F;
            resources.ApplyResources(this.columnType, "columnType");
            this.columnType.Name = "columnType";
            // 
            // columnCategory
            // 
            this.columnCategory.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnCategory.DisplayStyleForCurrentCellOnly = true;
            this.columnCategory.FillWeight = 80F;
            resources.ApplyResources(this.columnCategory, "columnCategory");
            this.columnCategory.Items.AddRange(new object[] {
            "Media",
            "Pigment",
            "Hardware"});
            this.columnCategory.Name = "columnCategory";
            this.columnCategory.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnCategory.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // columnComment
            // 
            this.columnComment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnComment.FillWeight = 200F;
            resources.ApplyResources(this.columnComment, "columnComment");
            this.columnComment.Name = "columnComment";
            // 
            // columnGuid
            // 
            resources.ApplyResources(this.columnGuid, "columnGuid");
            this.columnGuid.Name = "columnGuid";
            // 
            // columnDisplayOrder
            // 
            resources.ApplyResources(this.columnDisplayOrder, "columnDisplayOrder");
            this.columnDisplayOrder.Name = "columnDisplayOrder";
            // 
            // DefineTypesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutDialog);
            this.Name = "DefineTypesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DefineTypesForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridTypes)).EndInit();
            this.typeMenu.ResumeLayout(false);
            this.layoutDialog.ResumeLayout(false);
            this.layoutDialog.PerformLayout();
            this.layoutButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView gridTypes;
        private System.Windows.Forms.TableLayoutPanel layoutDialog;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ContextMenuStrip typeMenu;
        private System.Windows.Forms.ToolStripMenuItem typeMenu_Insert;
        private System.Windows.Forms.ToolStripMenuItem typeMenu_MoveUp;
        private System.Windows.Forms.ToolStripMenuItem typeMenu_MoveDown;
        private System.Windows.Forms.ToolStripSeparator typeMenu_Separator;
        private System.Windows.Forms.ToolStripMenuItem typeMenu_Delete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.FlowLayoutPanel layoutButtons;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnType;
        private System.Windows.Forms.DataGridViewComboBoxColumn columnCategory;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnComment;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGuid;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnDisplayOrder;
    }
}
