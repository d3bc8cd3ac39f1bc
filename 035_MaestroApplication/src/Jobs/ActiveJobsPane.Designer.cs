using XtremeReportControl;

namespace Maestro.Application.Jobs
{
    // ReSharper disable once InconsistentNaming
    partial class ActiveJobsPane
    {
        /// <summary>
        /// Component designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True, if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActiveJobsPane));
			this.jobMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.jobMenu_Resume = new System.Windows.Forms.ToolStripMenuItem();
			this.jobMenu_Pause = new System.Windows.Forms.ToolStripMenuItem();
			this.jobMenu_Restart = new System.Windows.Forms.ToolStripMenuItem();
			this.jobMenu_Cancel_Separator = new System.Windows.Forms.ToolStripSeparator();
			this.jobMenu_Cancel = new System.Windows.Forms.ToolStripMenuItem();
			this.jobMenu_Move_Separator = new System.Windows.Forms.ToolStripSeparator();
			this.jobMenu_Move = new System.Windows.Forms.ToolStripMenuItem();
			this.jobMenu_Properties_Separator = new System.Windows.Forms.ToolStripSeparator();
			this.jobMenu_Properties = new System.Windows.Forms.ToolStripMenuItem();
			this.jobMenu_GroupBy_Separator = new System.Windows.Forms.ToolStripSeparator();
			this.jobMenu_View = new System.Windows.Forms.ToolStripMenuItem();
			this.jobMenu_Fields = new System.Windows.Forms.ToolStripMenuItem();
			this.jobMenu_ExpandAllGroups_Separator = new System.Windows.Forms.ToolStripSeparator();
			this.jobMenu_GroupBy = new System.Windows.Forms.ToolStripMenuItem();
			this.jobMenu_GroupBy_None = new System.Windows.Forms.ToolStripMenuItem();
			this.jobMenu_GroupBy_ComputerAndPrinter = new System.Windows.Forms.ToolStripMenuItem();
			this.jobMenu_GroupBy_Printer = new System.Windows.Forms.ToolStripMenuItem();
			this.jobMenu_GroupBy_Owner = new System.Windows.Forms.ToolStripMenuItem();
			this.jobMenu_GroupBy_Client = new System.Windows.Forms.ToolStripMenuItem();
			this.jobMenu_GroupBy_UserDefined_Separator = new System.Windows.Forms.ToolStripSeparator();
			this.jobMenu_GroupBy_UserDefined = new System.Windows.Forms.ToolStripMenuItem();
			this.jobMenu_ExpandAllGroups = new System.Windows.Forms.ToolStripMenuItem();
			this.jobMenu_CollapseAllGroups = new System.Windows.Forms.ToolStripMenuItem();
			this.jobReport = new AxXtremeReportControl.AxReportControl();
			this.jobMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.jobReport)).BeginInit();
			this.SuspendLayout();
			// 
			// jobMenu
			// 
			this.jobMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.jobMenu_Resume,
            this.jobMenu_Pause,
            this.jobMenu_Restart,
            this.jobMenu_Cancel_Separator,
            this.jobMenu_Cancel,
            this.jobMenu_Move_Separator,
            this.jobMenu_Move,
            this.jobMenu_Properties_Separator,
            this.jobMenu_Properties,
            this.jobMenu_GroupBy_Separator,
            this.jobMenu_View,
            this.jobMenu_Fields,
            this.jobMenu_ExpandAllGroups_Separator,
            this.jobMenu_GroupBy,
            this.jobMenu_ExpandAllGroups,
            this.jobMenu_CollapseAllGroups});
            this.jobMenu.Name = "jobMenu";
            resources.ApplyResources(this.jobMenu, "jobMenu");
            this.jobMenu.Opening += new System.ComponentModel.CancelEventHandler(this.jobMenu_Opening);
            // 
            // jobMenu_Resume
            // 
            this.jobMenu_Resume.Name = "jobMenu_Resume";
            resources.ApplyResources(this.jobMenu_Resume, "jobMenu_Resume");
            this.jobMenu_Resume.Click += new System.EventHandler(this.jobMenu_Resume_Click);
            // 
            // jobMenu_Pause
            // 
            this.jobMenu_Pause.Name = "jobMenu_Pause";
            resources.ApplyResources(this.jobMenu_Pause, "jobMenu_Pause");
            this.jobMenu_Pause.Click += new System.EventHandler(this.jobMenu_Pause_Click);
            // 
            // jobMenu_Restart
            // 
            this.jobMenu_Restart.Name = "jobMenu_Restart";
            resources.ApplyResources(this.jobMenu_Restart, "jobMenu_Restart");
            this.jobMenu_Restart.Click += new System.EventHandler(this.jobMenu_Restart_Click);
            // 
            // jobMenu_Cancel_Separator
            // 
            this.jobMenu_Cancel_Separator.Name = "jobMenu_Cancel_Separator";
            resources.ApplyResources(this.jobMenu_Cancel_Separator, "jobMenu_Cancel_Separator");
            // 
            // jobMenu_Cancel
            // 
            this.jobMenu_Cancel.Name = "jobMenu_Cancel";
            resources.ApplyResources(this.jobMenu_Cancel, "jobMenu_Cancel");
            this.jobMenu_Cancel.Click += new System.EventHandler(this.jobMenu_Cancel_Click);
            // 
            // jobMenu_Move_Separator
            // 
            this.jobMenu_Move_Separator.Name = "jobMenu_Move_Separator";
            resources.ApplyResources(this.jobMenu_Move_Separator, "jobMenu_Move_Separator");
            // 
            // jobMenu_Move
            // 
            this.jobMenu_Move.Name = "jobMenu_Move";
            resources.ApplyResources(this.jobMenu_Move, "jobMenu_Move");
            this.jobMenu_Move.Click += new System.EventHandler(this.jobMenu_Move_Click);
            // 
            // jobMenu_Properties_Separator
            // 
            this.jobMenu_Properties_Separator.Name = "jobMenu_Properties_Separator";
            resources.ApplyResources(this.jobMenu_Properties_Separator, "jobMenu_Properties_Separator");
            // 
            // jobMenu_Properties
            // 
            this.jobMenu_Properties.Name = "jobMenu_Properties";
            resources.ApplyResources(this.jobMenu_Properties, "jobMenu_Properties");
            this.jobMenu_Properties.Click += new System.EventHandler(this.jobMenu_Properties_Click);
            // 
            // jobMenu_GroupBy_Separator
            // 
            this.jobMenu_GroupBy_Separator.Name = "jobMenu_GroupBy_Separator";
            resources.ApplyResources(this.jobMenu_GroupBy_Separator, "jobMenu_GroupBy_Separator");
            // 
            // jobMenu_View
            // 
            this.jobMenu_View.Name = "jobMenu_View";
            resources.ApplyResources(this.jobMenu_View, "jobMenu_View");
            // 
            // jobMenu_Fields
            // 
            this.jobMenu_Fields.Name = "jobMenu_Fields";
            resources.ApplyResources(this.jobMenu_Fields, "jobMenu_Fields");
            // 
            // jobMenu_ExpandAllGroups_Separator
            // 
			this.jobMenu_ExpandAllGroups_Separator.Name = "jobMenu_ExpandAllGroups_Separator";
			resources.ApplyResources(this.jobMenu_ExpandAllGroups_Separator, "jobMenu_ExpandAllGroups_Separator");
			// 
			// jobMenu_GroupBy
            // 
            this.jobMenu_GroupBy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.jobMenu_GroupBy_None,
            this.jobMenu_GroupBy_ComputerAndPrinter,
            this.jobMenu_GroupBy_Printer,
            this.jobMenu_GroupBy_Owner,
            this.jobMenu_GroupBy_Client,
            this.jobMenu_GroupBy_UserDefined_Separator,
            this.jobMenu_GroupBy_UserDefined});
            this.jobMenu_GroupBy.Name = "jobMenu_GroupBy";
            resources.ApplyResources(this.jobMenu_GroupBy, "jobMenu_GroupBy");
            // 
            // jobMenu_GroupBy_None
            // 
            this.jobMenu_GroupBy_None.Name = "jobMenu_GroupBy_None";
            resources.ApplyResources(this.jobMenu_GroupBy_None, "jobMenu_GroupBy_None");
            this.jobMenu_GroupBy_None.Click += new System.EventHandler(this.jobMenu_GroupBy_None_Click);
            // 
            // jobMenu_GroupBy_ComputerAndPrinter
            // 
            this.jobMenu_GroupBy_ComputerAndPrinter.Name = "jobMenu_GroupBy_ComputerAndPrinter";
            resources.ApplyResources(this.jobMenu_GroupBy_ComputerAndPrinter, "jobMenu_GroupBy_ComputerAndPrinter");
            this.jobMenu_GroupBy_ComputerAndPrinter.Click += new System.EventHandler(this.jobMenu_GroupBy_ComputerAndPrinter_Click);
            // 
            // jobMenu_GroupBy_Printer
            // 
            this.jobMenu_GroupBy_Printer.Name = "jobMenu_GroupBy_Printer";
            resources.ApplyResources(this.jobMenu_GroupBy_Printer, "jobMenu_GroupBy_Printer");
            this.jobMenu_GroupBy_Printer.Click += new System.EventHandler(this.jobMenu_GroupBy_Printer_Click);
            // 
            // jobMenu_GroupBy_Owner
            // 
            this.jobMenu_GroupBy_Owner.Name = "jobMenu_GroupBy_Owner";
            resources.ApplyResources(this.jobMenu_GroupBy_Owner, "jobMenu_GroupBy_Owner");
            this.jobMenu_GroupBy_Owner.Click += new System.EventHandler(this.jobMenu_GroupBy_User_Click);
            // 
            // jobMenu_GroupBy_Client
            // 
            this.jobMenu_GroupBy_Client.Name = "jobMenu_GroupBy_Client";
            resources.ApplyResources(this.jobMenu_GroupBy_Client, "jobMenu_GroupBy_Client");
            this.jobMenu_GroupBy_Client.Click += new System.EventHandler(this.jobMenu_GroupBy_Client_Click);
            // 
            // jobMenu_GroupBy_UserDefined_Separator
            // 
            this.jobMenu_GroupBy_UserDefined_Separator.Name = "jobMenu_GroupBy_UserDefined_Separator";
            resources.ApplyResources(this.jobMenu_GroupBy_UserDefined_Separator, "jobMenu_GroupBy_UserDefined_Separator");
            // 
            // jobMenu_GroupBy_UserDefined
            // 
            this.jobMenu_GroupBy_UserDefined.Name = "jobMenu_GroupBy_UserDefined";
            resources.ApplyResources(this.jobMenu_GroupBy_UserDefined, "jobMenu_GroupBy_UserDefined");
            this.jobMenu_GroupBy_UserDefined.Click += new System.EventHandler(this.jobMenu_GroupBy_UserDefined_Click);
            // 
            // jobMenu_ExpandAllGroups
            // 
            this.jobMenu_ExpandAllGroups.Name = "jobMenu_ExpandAllGroups";
            resources.ApplyResources(this.jobMenu_ExpandAllGroups, "jobMenu_ExpandAllGroups");
            this.jobMenu_ExpandAllGroups.Click += new System.EventHandler(this.jobMenu_ExpandAllGroups_Click);
            // 
            // jobMenu_CollapseAllGroups
            // 
            this.jobMenu_CollapseAllGroups.Name = "jobMenu_CollapseAllGroups";
            resources.ApplyResources(this.jobMenu_CollapseAllGroups, "jobMenu_CollapseAllGroups");
            this.jobMenu_CollapseAllGroups.Click += new System.EventHandler(this.jobMenu_CollapseAllGroups_Click);
            // 
            // jobReport
            // 
            this.jobReport.AllowDrop = true;
            resources.ApplyResources(this.jobReport, "jobReport");
            this.jobReport.Name = "jobReport";
            this.jobReport.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("jobReport.OcxState")));
            this.jobReport.Leave += new System.EventHandler(this.jobReport_Leave);
            this.jobReport.RowDblClick += new AxXtremeReportControl._DReportControlEvents_RowDblClickEventHandler(this.jobReport_RowDblClick);
            this.jobReport.SelectionChanged += new System.EventHandler(this.jobReport_SelectionChanged);
            this.jobReport.BeginDrag += new AxXtremeReportControl._DReportControlEvents_BeginDragEventHandler(this.jobReport_BeginDrag);
            this.jobReport.KeyDownEvent += new AxXtremeReportControl._DReportControlEvents_KeyDownEventHandler(this.jobReport_KeyDownEvent);
            this.jobReport.KeyUpEvent += new AxXtremeReportControl._DReportControlEvents_KeyUpEventHandler(this.jobReport_KeyUpEvent);
            // 
            // ActiveJobsPane
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.jobReport);
            this.Name = "ActiveJobsPane";
			this.jobMenu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.jobReport)).EndInit();
            this.ResumeLayout(false);

        }

		private AxXtremeReportControl.AxReportControl jobReport;
		private System.Windows.Forms.ContextMenuStrip jobMenu;
        private System.Windows.Forms.ToolStripMenuItem jobMenu_Resume;
        private System.Windows.Forms.ToolStripMenuItem jobMenu_Pause;
        private System.Windows.Forms.ToolStripMenuItem jobMenu_Restart;
        private System.Windows.Forms.ToolStripSeparator jobMenu_Cancel_Separator;
        private System.Windows.Forms.ToolStripMenuItem jobMenu_Cancel;
        private System.Windows.Forms.ToolStripSeparator jobMenu_Properties_Separator;
        private System.Windows.Forms.ToolStripMenuItem jobMenu_Properties;
        private System.Windows.Forms.ToolStripSeparator jobMenu_GroupBy_Separator;
        private System.Windows.Forms.ToolStripMenuItem jobMenu_Fields;
        private System.Windows.Forms.ToolStripMenuItem jobMenu_GroupBy;
        private System.Windows.Forms.ToolStripMenuItem jobMenu_GroupBy_None;
        private System.Windows.Forms.ToolStripMenuItem jobMenu_GroupBy_ComputerAndPrinter;
        private System.Windows.Forms.ToolStripMenuItem jobMenu_GroupBy_Printer;
        private System.Windows.Forms.ToolStripMenuItem jobMenu_GroupBy_Owner;
        private System.Windows.Forms.ToolStripSeparator jobMenu_GroupBy_UserDefined_Separator;
        private System.Windows.Forms.ToolStripMenuItem jobMenu_GroupBy_UserDefined;
        private System.Windows.Forms.ToolStripSeparator jobMenu_ExpandAllGroups_Separator;
        private System.Windows.Forms.ToolStripMenuItem jobMenu_ExpandAllGroups;
        private System.Windows.Forms.ToolStripMenuItem jobMenu_CollapseAllGroups;
        private System.Windows.Forms.ToolStripMenuItem jobMenu_View;
        private System.Windows.Forms.ToolStripMenuItem jobMenu_Move;
        private System.Windows.Forms.ToolStripSeparator jobMenu_Move_Separator;
        private System.Windows.Forms.ToolStripMenuItem jobMenu_GroupBy_Client;
        private ReportColumn columnName;
        private ReportColumn columnStatus;
        private ReportColumn columnPages;
        private ReportColumn columnSize;
        private ReportColumn columnOwner;
        private ReportColumn columnClient;
        private ReportColumn columnSubmitted;
        private ReportColumn columnErrors;
        private ReportColumn columnWarnings;
        private ReportColumn columnSchedule;
        private ReportColumn columnPriority;
        private ReportColumn columnComputer;
        private ReportColumn columnPrinter;
    }
}
