/*
 * Shows the network's printers in a report grid inside a WinForms user control and keeps the grid
 * in step with NetworkDataSet deltas pushed in through UpdateView. Each printer is one record
 * keyed by its guid, with items added in ColumnIndex order. Two per-printer caches, last odometer
 * page count and tracked item association, decide when and how the usage meter column is rebuilt.
 * The context menu is recomputed on every opening from the selection and the Allowed checks in
 * Actions, and most entries just pass the selected guids on. Drag and drop moves or reprints jobs
 * onto a printer or associates an inventory item with it, and the layout and tracked-item choices
 * are persisted through view settings and the registry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Seagull.BtSystem.Network;
using Seagull.Security;
using XtremeReportControl;
using Maestro.Application.Controls;
using Maestro.Application.Printing;
using Maestro.Application.JobQueue;
using Maestro.Library;
using Maestro.Library.Networking;
using Maestro.Application.Documents;
using Maestro.Application.Jobs;
using Maestro.Application.Inventory;

namespace Maestro.Application.Printers
{
    /// <summary>
    /// Pane that lists the printers on the network.
    /// </summary>
    public class PrintersPane
    :   UserControl
    {
        /// <summary>
        /// Item positions of each column in the report. InitializeView adds the columns with these
        /// keys and AddRecord adds a record's items in the same sequence, so record[ColumnIndex.X]
        /// only reaches the right cell while both sequences match. Inserting a column means
        /// changing InitializeView, AddRecord and both UpdateRecord overloads together.
        /// </summary>
        private static class ColumnIndex
        {
            public const int Name          = 0;
            public const int Port          = 1;
            public const int Status        = 2;
            public const int Jobs          = 3;
            public const int UsageMeter    = 4;
            public const int Location      = 5;
            public const int Comment       = 6;
            public const int Server        = 7;
            public const int ShareName     = 8;
            public const int Model         = 9;
            public const int DriverVersion = 10;
            public const int Color         = 11;
        }

        // Icons for the status column
        private const int StatusWarningIcon = 16;
        /// <summary>
        /// The two status-column icon numbers are registered with the report helper in
        /// InitializeView and put on the Status item when a printer reports a warning or an error.
        /// </summary>
        private const int StatusErrorIcon   = 15;

        // Menu images
        private const int RenameMenuImage   = 28;
        /// <summary>
        /// Image numbers handed to ImageManager.GetMenuImage for the Rename and Delete menu entries
        /// at the end of InitializeView.
        /// </summary>
        private const int DeleteMenuImage   = 26;

        // Routed events
        private const int EventDefinitionUpdated                   = 717;
        /// <summary>
        /// Event definition numbers passed to EventUtility.RouteEvent by the inventory drop: the
        /// association one after a new item association is stored, the update one after stock at a
        /// location is lowered by one.
        /// </summary>
        private const int EventDefinitionPrinterAssociationAdded   = 718;

        /// <summary>
        /// Wraps printersReport and keys its records by printer guid strings; lookup, selection,
        /// visibility, grouping and redraws all go through it. Methods here mark changes and finish
        /// with a single RedrawChanges, since DeleteRecord does not redraw by itself.
        /// </summary>
        private Controls.ReportControlHelper<string>    reportHelper;
        /// <summary>
        /// Shared singletons taken at construction: inventory associations and definitions, network
        /// rows for printers, computers and status, and the printer filter that decides whether a
        /// row is shown.
        /// </summary>
        private InventoryManager                        _inventoryManager = InventoryManager.Instance;
        private DataManager                             _dataManager      = DataManager.Instance;
        private ViewFilter                              _viewFilter       = ViewFilter.Instance;

        /// <summary>
        /// Kept so InitializeView can set per-column defaults after adding them and the edit
        /// handlers can recognise the name column.
        /// </summary>
        private ReportColumn columnName;
        private ReportColumn columnPort;
        private ReportColumn columnStatus;
        private ReportColumn columnJobs;
        private ReportColumn columnUsageMeter;
        private ReportColumn columnLocation;
        private ReportColumn columnComment;
        private ReportColumn columnServer;
        private ReportColumn columnShareName;
        private ReportColumn columnModel;
        private ReportColumn columnDriverVersion;
        private ReportColumn columnColor;

        /// <summary>
        /// Row currently selected as the drop target during a drag; OLEDragOver moves the selection
        /// from row to row so only the row under the cursor stays highlighted.
        /// </summary>
        private ReportRow                   highLightRow;

        /// <summary>
        /// Maps printer guid to the item association guid whose usage the meter column shows. It is
        /// filled lazily by GetTrackedItem, by the track submenu and by inventory drops, and
        /// SavePrinterReportSettings writes each entry to the registry.
        /// </summary>
        private Dictionary<string, string>  _trackItems               = new Dictionary<string, string>();
        /// <summary>
        /// Last odometer page count seen per printer guid. AddRecord seeds it the first time a
        /// printer appears, UpdateRecord only regenerates the usage gauge when a status row reports
        /// a different count, and the removal paths drop the entry.
        /// </summary>
        private Dictionary<string, int>     _odometerPageCounts       = new Dictionary<string, int>();
        /// <summary>
        /// Name item value captured when an inline rename starts, written back when the rename
        /// script fails.
        /// </summary>
        private string                      _oldName                  = string.Empty;
        /// <summary>
        /// Set when a data update changes the printer name while its name item is editable, so the
        /// next name ValueChanged skips the rename call; that handler clears it again.
        /// </summary>
        private bool                        _cancelRename             = false;
        private const int                   CheckReprintTimeout       = 2000;
        /// <summary>
        /// Section name used both for the XML property exchange and for ViewSettings load and save
        /// of this pane's layout.
        /// </summary>
        public const string                 ViewSectionName           = "PrintersPane";

        /// <summary>
        /// Grouping as reflected by the Group By submenu check marks; Other stands for any grouping
        /// that is not exactly one Server or Location column.
        /// </summary>
        private enum GroupBy
        {
            None,
            Server,
            Location,
            Other
        };
        private delegate bool DelegateJobPrinter(IEnumerable<NetworkDataSet.JobsRow> jobs, NetworkDataSet.PrintersRow printer);

        /// <summary>
        /// Designer setup has to run first because the helper wraps printersReport, and
        /// InitializeView then adds columns through both of them.
        /// </summary>
        public PrintersPane()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Initialize the report control helper class
            reportHelper = new Controls.ReportControlHelper<string>(printersReport);

            // Initialize the view and column information
            InitializeView();
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip printerMenu;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_PrintingPreferences;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Properties;
        private System.Windows.Forms.ToolStripSeparator printerMenu_Print_Separator;
        private AxXtremeReportControl.AxReportControl printersReport;
        private System.Windows.Forms.ToolStripSeparator printerMenu_Properties_Separator;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Fields;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_GroupBy;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Group_None;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_GroupBy_Computer;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_GroupBy_Location;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_ExpandAllGroups;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_CollapseAllGroups;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_SetAsDefault;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Rename;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Delete;
        private System.Windows.Forms.ToolStripSeparator printerMenu_SetAsDefault_Separator;
        private System.Windows.Forms.ToolStripSeparator printerMenu_Connect_Separator;
        private System.Windows.Forms.ToolStripSeparator printerMenuGroupByUserDefinedSeparator;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_GroupBy_UserDefined;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_PausePrinting;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_ResumePrinting;
        private System.Windows.Forms.ToolStripSeparator printerMenu_CancelAllJobs_Separator;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_CancelAllJobs;
        private System.Windows.Forms.ToolStripSeparator printerMenu_ExpandGroups_Separator;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Print;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Maintenance;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Print_SimpleTestPage;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Print_BlankPage;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Print_Configuration;
        private System.Windows.Forms.ToolStripSeparator printerMenu_AddPrinter_Separator;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Connect;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Print_WindowsTestPage;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Maintenance_Cut;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Maintenance_FlushCache;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Print_PrinterTestPage;
        private System.Windows.Forms.ToolStripSeparator printerMenu_Print_SupportedFontsSeparator;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Print_SupportedFonts;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Print_SupportedBarCodes;
        private System.Windows.Forms.ToolStripSeparator printerMenu_Print_FileListSeparator;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Print_FileList;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Print_FormatList;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Print_GraphicsList;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Print_FontList;
        private System.Windows.Forms.ToolStripSeparator printMenu_Print_ConfigurationSeparator;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Maintenance_Feed;
        private System.Windows.Forms.ToolStripSeparator printerMenu_Maintenance_ResetPrinterSeparator;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Maintenance_ResetPrinter;
        private System.Windows.Forms.ToolStripSeparator printerMenu_Maintenance_SensorProfileSeparator;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Maintenance_SensorProfile;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Maintenance_SetLabelLength;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Maintenance_RunCalibration;
        private System.Windows.Forms.ToolStripSeparator printerMenu_Maintenance_SendFileSeparator;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_Maintenance_SendFile;
        private System.Windows.Forms.ToolStripSeparator printerMenu_TrackItem_Separator;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_TrackItem;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_OpenPrintQueue;
        private System.Windows.Forms.ToolStripMenuItem printerMenu_View;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Menu items and the context menu are created with this container, so disposing it
            // releases them along with the pane.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintersPane));
            this.printerMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.printerMenu_PausePrinting = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_ResumePrinting = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_CancelAllJobs_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.printerMenu_CancelAllJobs = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_SetAsDefault_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.printerMenu_OpenPrintQueue = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_SetAsDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_PrintingPreferences = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Connect_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.printerMenu_Connect = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Rename = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Print_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.printerMenu_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Print_WindowsTestPage = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Print_SimpleTestPage = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Print_PrinterTestPage = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Print_BlankPage = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Print_SupportedFontsSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.printerMenu_Print_SupportedFonts = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Print_SupportedBarCodes = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Print_FileListSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.printerMenu_Print_FileList = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Print_FormatList = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Print_GraphicsList = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Print_FontList = new System.Windows.Forms.ToolStripMenuItem();
            this.printMenu_Print_ConfigurationSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.printerMenu_Print_Configuration = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Maintenance = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Maintenance_Cut = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Maintenance_Feed = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Maintenance_ResetPrinterSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.printerMenu_Maintenance_ResetPrinter = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Maintenance_FlushCache = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Maintenance_SensorProfileSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.printerMenu_Maintenance_SensorProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Maintenance_SetLabelLength = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Maintenance_RunCalibration = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Maintenance_SendFileSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.printerMenu_Maintenance_SendFile = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_TrackItem_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.printerMenu_TrackItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Properties_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.printerMenu_Properties = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_AddPrinter_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.printerMenu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Fields = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_ExpandGroups_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.printerMenu_GroupBy = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_Group_None = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_GroupBy_Computer = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_GroupBy_Location = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenuGroupByUserDefinedSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.printerMenu_GroupBy_UserDefined = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_ExpandAllGroups = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMenu_CollapseAllGroups = new System.Windows.Forms.ToolStripMenuItem();
            this.printersReport = new AxXtremeReportControl.AxReportControl();
            this.printerMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printersReport)).BeginInit();
            this.SuspendLayout();
            // 
            // printerMenu
            // 
            this.printerMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printerMenu_PausePrinting,
            this.printerMenu_ResumePrinting,
            this.printerMenu_CancelAllJobs_Separator,
            this.printerMenu_CancelAllJobs,
            this.printerMenu_SetAsDefault_Separator,
            this.printerMenu_OpenPrintQueue,
            this.printerMenu_SetAsDefault,
            this.printerMenu_PrintingPreferences,
            this.printerMenu_Connect_Separator,
            this.printerMenu_Connect,
            this.printerMenu_Rename,
            this.printerMenu_Delete,
            this.printerMenu_Print_Separator,
            this.printerMenu_Print,
            this.printerMenu_Maintenance,
            this.printerMenu_TrackItem_Separator,
            this.printerMenu_TrackItem,
            this.printerMenu_Properties_Separator,
            this.printerMenu_Properties,
            this.printerMenu_AddPrinter_Separator,
            this.printerMenu_View,
            this.printerMenu_Fields,
            this.printerMenu_ExpandGroups_Separator,
            this.printerMenu_GroupBy,
            this.printerMenu_ExpandAllGroups,
            this.printerMenu_CollapseAllGroups});
            this.printerMenu.Name = "contextMenuStrip1";
            resources.ApplyResources(this.printerMenu, "printerMenu");
            this.printerMenu.Opening += new System.ComponentModel.CancelEventHandler(this.printerMenu_Opening);
            // 
            // printerMenu_PausePrinting
            // 
            this.printerMenu_PausePrinting.Name = "printerMenu_PausePrinting";
            resources.ApplyResources(this.printerMenu_PausePrinting, "printerMenu_PausePrinting");
            this.printerMenu_PausePrinting.Click += new System.EventHandler(this.printerMenu_PausePrinting_Click);
            // 
            // printerMenu_ResumePrinting
            // 
            this.printerMenu_ResumePrinting.Name = "printerMenu_ResumePrinting";
            resources.ApplyResources(this.printerMenu_ResumePrinting, "printerMenu_ResumePrinting");
            this.printerMenu_ResumePrinting.Click += new System.EventHandler(this.printerMenu_ResumePrinting_Click);
            // 
            // printerMenu_CancelAllJobs_Separator
            // 
            this.printerMenu_CancelAllJobs_Separator.Name = "printerMenu_CancelAllJobs_Separator";
            resources.ApplyResources(this.printerMenu_CancelAllJobs_Separator, "printerMenu_CancelAllJobs_Separator");
            // 
            // printerMenu_CancelAllJobs
            // 
            this.printerMenu_CancelAllJobs.Name = "printerMenu_CancelAllJobs";
            resources.ApplyResources(this.printerMenu_CancelAllJobs, "printerMenu_CancelAllJobs");
            this.printerMenu_CancelAllJobs.Click += new System.EventHandler(this.printerMenu_CancelAllJobs_Click);
            // 
            // printerMenu_SetAsDefault_Separator
            // 
            this.printerMenu_SetAsDefault_Separator.Name = "printerMenu_SetAsDefault_Separator";
            resources.ApplyResources(this.printerMenu_SetAsDefault_Separator, "printerMenu_SetAsDefault_Separator");
            // 
            // printerMenu_OpenPrintQueue
            // 
            this.printerMenu_OpenPrintQueue.Name = "printerMenu_OpenPrintQueue";
            resources.ApplyResources(this.printerMenu_OpenPrintQueue, "printerMenu_OpenPrintQueue");
            this.printerMenu_OpenPrintQueue.Click += new System.EventHandler(this.printerMenu_OpenPrintQueue_Click);
            // 
            // printerMenu_SetAsDefault
            // 
            this.printerMenu_SetAsDefault.Name = "printerMenu_SetAsDefault";
            resources.ApplyResources(this.printerMenu_SetAsDefault, "printerMenu_SetAsDefault");
            this.printerMenu_SetAsDefault.Click += new System.EventHandler(this.printerMenu_SetAsDefault_Click);
            // 
            // printerMenu_PrintingPreferences
            // 
            this.printerMenu_PrintingPreferences.Name = "printerMenu_PrintingPreferences";
            resources.ApplyResources(this.printerMenu_PrintingPreferences, "printerMenu_PrintingPreferences");
            this.printerMenu_PrintingPreferences.Click += new System.EventHandler(this.printerMenu_PrintingPreferences_Click);
            // 
            // printerMenu_Connect_Separator
            // 
            this.printerMenu_Connect_Separator.Name = "printerMenu_Connect_Separator";
            resources.ApplyResources(this.printerMenu_Connect_Separator, "printerMenu_Connect_Separator");
            // 
            // printerMenu_Connect
            // 
            this.printerMenu_Connect.Name = "printerMenu_Connect";
            resources.ApplyResources(this.printerMenu_Connect, "printerMenu_Connect");
            this.printerMenu_Connect.Click += new System.EventHandler(this.printerMenu_Connect_Click);
            // 
            // printerMenu_Rename
            // 
            this.printerMenu_Rename.Name = "printerMenu_Rename";
            resources.ApplyResources(this.printerMenu_Rename, "printerMenu_Rename");
            this.printerMenu_Rename.Click += new System.EventHandler(this.printerMenu_Rename_Click);
            // 
            // printerMenu_Delete
            // 
            this.printerMenu_Delete.Name = "printerMenu_Delete";
            resources.ApplyResources(this.printerMenu_Delete, "printerMenu_Delete");
            this.printerMenu_Delete.Click += new System.EventHandler(this.printerMenu_Delete_Click);
            // 
            // printerMenu_Print_Separator
            // 
            this.printerMenu_Print_Separator.Name = "printerMenu_Print_Separator";
            resources.ApplyResources(this.printerMenu_Print_Separator, "printerMenu_Print_Separator");
            // 
            // printerMenu_Print
            // 
            this.printerMenu_Print.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printerMenu_Print_WindowsTestPage,
            this.printerMenu_Print_SimpleTestPage,
            this.printerMenu_Print_PrinterTestPage,
            this.printerMenu_Print_BlankPage,
            this.printerMenu_Print_SupportedFontsSeparator,
            this.printerMenu_Print_SupportedFonts,
            this.printerMenu_Print_SupportedBarCodes,
            this.printerMenu_Print_FileListSeparator,
            this.printerMenu_Print_FileList,
            this.printerMenu_Print_FormatList,
            this.printerMenu_Print_GraphicsList,
            this.printerMenu_Print_FontList,
            this.printMenu_Print_ConfigurationSeparator,
            this.printerMenu_Print_Configuration});
            this.printerMenu_Print.Name = "printerMenu_Print";
            resources.ApplyResources(this.printerMenu_Print, "printerMenu_Print");
            // 
            // printerMenu_Print_WindowsTestPage
            // 
            this.printerMenu_Print_WindowsTestPage.Name = "printerMenu_Print_WindowsTestPage";
            resources.ApplyResources(this.printerMenu_Print_WindowsTestPage, "printerMenu_Print_WindowsTestPage");
            this.printerMenu_Print_WindowsTestPage.Click += new System.EventHandler(this.printerMenu_Print_WindowsTestPage_Click);
            // 
            // printerMenu_Print_SimpleTestPage
            // 
            this.printerMenu_Print_SimpleTestPage.Name = "printerMenu_Print_SimpleTestPage";
            resources.ApplyResources(this.printerMenu_Print_SimpleTestPage, "printerMenu_Print_SimpleTestPage");
            this.printerMenu_Print_SimpleTestPage.Click += new System.EventHandler(this.printerMenu_Print_TestLabel_Click);
            // 
            // printerMenu_Print_PrinterTestPage
            // 
            this.printerMenu_Print_PrinterTestPage.Name = "printerMenu_Print_PrinterTestPage";
            resources.ApplyResources(this.printerMenu_Print_PrinterTestPage, "printerMenu_Print_PrinterTestPage");
            this.printerMenu_Print_PrinterTestPage.Click += new System.EventHandler(this.printerMenu_Print_PrinterTestPage_Click);
            // 
            // printerMenu_Print_BlankPage
            // 
            this.printerMenu_Print_BlankPage.Name = "printerMenu_Print_BlankPage";
            resources.ApplyResources(this.printerMenu_Print_BlankPage, "printerMenu_Print_BlankPage");
            this.printerMenu_Print_BlankPage.Click += new System.EventHandler(this.printerMenu_Print_BlankLabel_Click);
            // 
            // printerMenu_Print_SupportedFontsSeparator
            // 
            this.printerMenu_Print_SupportedFontsSeparator.Name = "printerMenu_Print_SupportedFontsSeparator";
            resources.ApplyResources(this.printerMenu_Print_SupportedFontsSeparator, "printerMenu_Print_SupportedFontsSeparator");
            // 
            // printerMenu_Print_SupportedFonts
            // 
            this.printerMenu_Print_SupportedFonts.Name = "printerMenu_Print_SupportedFonts";
            resources.ApplyResources(this.printerMenu_Print_SupportedFonts, "printerMenu_Print_SupportedFonts");
            this.printerMenu_Print_SupportedFonts.Click += new System.EventHandler(this.printerMenu_Print_SupportedFonts_Click);
            // 
            // printerMenu_Print_SupportedBarCodes
            // 
            this.printerMenu_Print_SupportedBarCodes.Name = "printerMenu_Print_SupportedBarCodes";
            resources.ApplyResources(this.printerMenu_Print_SupportedBarCodes, "printerMenu_Print_SupportedBarCodes");
            this.printerMenu_Print_SupportedBarCodes.Click += new System.EventHandler(this.printerMenu_Print_SupportedBarCodes_Click);
            // 
            // printerMenu_Print_FileListSeparator
            // 
            this.printerMenu_Print_FileListSeparator.Name = "printerMenu_Print_FileListSeparator";
            resources.ApplyResources(this.printerMenu_Print_FileListSeparator, "printerMenu_Print_FileListSeparator");
            // 
            // printerMenu_Print_FileList
            // 
            this.printerMenu_Print_FileList.Name = "printerMenu_Print_FileList";
            resources.ApplyResources(this.printerMenu_Print_FileList, "printerMenu_Print_FileList");
            this.printerMenu_Print_FileList.Click += new System.EventHandler(this.printerMenu_Print_FileList_Click);
            // 
            // printerMenu_Print_FormatList
            // 
            this.printerMenu_Print_FormatList.Name = "printerMenu_Print_FormatList";
            resources.ApplyResources(this.printerMenu_Print_FormatList, "printerMenu_Print_FormatList");
            this.printerMenu_Print_FormatList.Click += new System.EventHandler(this.printerMenu_Print_FormatList_Click);
            // 
            // printerMenu_Print_GraphicsList
            // 
            this.printerMenu_Print_GraphicsList.Name = "printerMenu_Print_GraphicsList";
            resources.ApplyResources(this.printerMenu_Print_GraphicsList, "printerMenu_Print_GraphicsList");
            this.printerMenu_Print_GraphicsList.Click += new System.EventHandler(this.printerMenu_Print_GraphicsList_Click);
            // 
            // printerMenu_Print_FontList
            // 
            this.printerMenu_Print_FontList.Name = "printerMenu_Print_FontList";
            resources.ApplyResources(this.printerMenu_Print_FontList, "printerMenu_Print_FontList");
            this.printerMenu_Print_FontList.Click += new System.EventHandler(this.printerMenu_Print_FontList_Click);
            // 
            // printMenu_Print_ConfigurationSeparator
            // 
            this.printMenu_Print_ConfigurationSeparator.Name = "printMenu_Print_ConfigurationSeparator";
            resources.ApplyResources(this.printMenu_Print_ConfigurationSeparator, "printMenu_Print_ConfigurationSeparator");
            // 
            // printerMenu_Print_Configuration
            // 
            this.printerMenu_Print_Configuration.Name = "printerMenu_Print_Configuration";
            resources.ApplyResources(this.printerMenu_Print_Configuration, "printerMenu_Print_Configuration");
            this.printerMenu_Print_Configuration.Click += new System.EventHandler(this.printerMenu_Print_Configuration_Click);
            // 
            // printerMenu_Maintenance
            // 
            this.printerMenu_Maintenance.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printerMenu_Maintenance_Cut,
            this.printerMenu_Maintenance_Feed,
            this.printerMenu_Maintenance_ResetPrinterSeparator,
            this.printerMenu_Maintenance_ResetPrinter,
            this.printerMenu_Maintenance_FlushCache,
            this.printerMenu_Maintenance_SensorProfileSeparator,
            this.printerMenu_Maintenance_SensorProfile,
            this.printerMenu_Maintenance_SetLabelLength,
            this.printerMenu_Maintenance_RunCalibration,
            this.printerMenu_Maintenance_SendFileSeparator,
            this.printerMenu_Maintenance_SendFile});
            this.printerMenu_Maintenance.Name = "printerMenu_Maintenance";
            resources.ApplyResources(this.printerMenu_Maintenance, "printerMenu_Maintenance");
            // 
            // printerMenu_Maintenance_Cut
            // 
            this.printerMenu_Maintenance_Cut.Name = "printerMenu_Maintenance_Cut";
            resources.ApplyResources(this.printerMenu_Maintenance_Cut, "printerMenu_Maintenance_Cut");
            this.printerMenu_Maintenance_Cut.Click += new System.EventHandler(this.printerMenu_Maintenance_Cut_Click);
            // 
            // printerMenu_Maintenance_Feed
            // 
            this.printerMenu_Maintenance_Feed.Name = "printerMenu_Maintenance_Feed";
            resources.ApplyResources(this.printerMenu_Maintenance_Feed, "printerMenu_Maintenance_Feed");
            this.printerMenu_Maintenance_Feed.Click += new System.EventHandler(this.printerMenu_Maintenance_Feed_Click);
            // 
            // printerMenu_Maintenance_ResetPrinterSeparator
            // 
            this.printerMenu_Maintenance_ResetPrinterSeparator.Name = "printerMenu_Maintenance_ResetPrinterSeparator";
            resources.ApplyResources(this.printerMenu_Maintenance_ResetPrinterSeparator, "printerMenu_Maintenance_ResetPrinterSeparator");
            // 
            // printerMenu_Maintenance_ResetPrinter
            // 
            this.printerMenu_Maintenance_ResetPrinter.Name = "printerMenu_Maintenance_ResetPrinter";
            resources.ApplyResources(this.printerMenu_Maintenance_ResetPrinter, "printerMenu_Maintenance_ResetPrinter");
            this.printerMenu_Maintenance_ResetPrinter.Click += new System.EventHandler(this.printerMenu_Maintenance_ResetPrinter_Click);
            // 
            // printerMenu_Maintenance_FlushCache
            // 
            this.printerMenu_Maintenance_FlushCache.Name = "printerMenu_Maintenance_FlushCache";
            resources.ApplyResources(this.printerMenu_Maintenance_FlushCache, "printerMenu_Maintenance_FlushCache");
            this.printerMenu_Maintenance_FlushCache.Click += new System.EventHandler(this.printerMenu_Maintenance_FlushCache_Click);
            // 
            // printerMenu_Maintenance_SensorProfileSeparator
            // 
            this.printerMenu_Maintenance_SensorProfileSeparator.Name = "printerMenu_Maintenance_SensorProfileSeparator";
            resources.ApplyResources(this.printerMenu_Maintenance_SensorProfileSeparator, "printerMenu_Maintenance_SensorProfileSeparator");
            // 
            // printerMenu_Maintenance_SensorProfile
            // 
            this.printerMenu_Maintenance_SensorProfile.Name = "printerMenu_Maintenance_SensorProfile";
            resources.ApplyResources(this.printerMenu_Maintenance_SensorProfile, "printerMenu_Maintenance_SensorProfile");
            this.printerMenu_Maintenance_SensorProfile.Click += new System.EventHandler(this.printerMenu_Maintenance_PrintSensorProfile_Click);
            // 
            // printerMenu_Maintenance_SetLabelLength
            // 
            this.printerMenu_Maintenance_SetLabelLength.Name = "printerMenu_Maintenance_SetLabelLength";
            resources.ApplyResources(this.printerMenu_Maintenance_SetLabelLength, "printerMenu_Maintenance_SetLabelLength");
            this.printerMenu_Maintenance_SetLabelLength.Click += new System.EventHandler(this.printerMenu_Maintenance_SetLabelLength_Click);
            // 
            // printerMenu_Maintenance_RunCalibration
            // 
            this.printerMenu_Maintenance_RunCalibration.Name = "printerMenu_Maintenance_RunCalibration";
            resources.ApplyResources(this.printerMenu_Maintenance_RunCalibration, "printerMenu_Maintenance_RunCalibration");
            this.printerMenu_Maintenance_RunCalibration.Click += new System.EventHandler(this.printerMenu_Maintenance_RunCalibration_Click);
            // 
            // printerMenu_Maintenance_SendFileSeparator
            // 
            this.printerMenu_Maintenance_SendFileSeparator.Name = "printerMenu_Maintenance_SendFileSeparator";
            resources.ApplyResources(this.printerMenu_Maintenance_SendFileSeparator, "printerMenu_Maintenance_SendFileSeparator");
            // 
            // printerMenu_Maintenance_SendFile
            // 
            this.printerMenu_Maintenance_SendFile.Name = "printerMenu_Maintenance_SendFile";
            resources.ApplyResources(this.printerMenu_Maintenance_SendFile, "printerMenu_Maintenance_SendFile");
            this.printerMenu_Maintenance_SendFile.Click += new System.EventHandler(this.printerMenu_Maintenance_SendFile_Click);
            // 
            // printerMenu_TrackItem_Separator
            // 
            this.printerMenu_TrackItem_Separator.Name = "printerMenu_TrackItem_Separator";
            resources.ApplyResources(this.printerMenu_TrackItem_Separator, "printerMenu_TrackItem_Separator");
            // 
            // printerMenu_TrackItem
            // 
            this.printerMenu_TrackItem.Name = "printerMenu_TrackItem";
            resources.ApplyResources(this.printerMenu_TrackItem, "printerMenu_TrackItem");
            // 
            // printerMenu_Properties_Separator
            // 
            this.printerMenu_Properties_Separator.Name = "printerMenu_Properties_Separator";
            resources.ApplyResources(this.printerMenu_Properties_Separator, "printerMenu_Properties_Separator");
            // 
            // printerMenu_Properties
            // 
            this.printerMenu_Properties.Name = "printerMenu_Properties";
            resources.ApplyResources(this.printerMenu_Properties, "printerMenu_Properties");
            this.printerMenu_Properties.Click += new System.EventHandler(this.printerMenu_PrinterProperties_Click);
            // 
            // printerMenu_AddPrinter_Separator
            // 
            this.printerMenu_AddPrinter_Separator.Name = "printerMenu_AddPrinter_Separator";
            resources.ApplyResources(this.printerMenu_AddPrinter_Separator, "printerMenu_AddPrinter_Separator");
            // 
            // printerMenu_View
            // 
            this.printerMenu_View.Name = "printerMenu_View";
            resources.ApplyResources(this.printerMenu_View, "printerMenu_View");
            // 
            // printerMenu_Fields
            // 
            this.printerMenu_Fields.Name = "printerMenu_Fields";
            resources.ApplyResources(this.printerMenu_Fields, "printerMenu_Fields");
            // 
            // printerMenu_ExpandGroups_Separator
            // 
            this.printerMenu_ExpandGroups_Separator.Name = "printerMenu_ExpandGroups_Separator";
            resources.ApplyResources(this.printerMenu_ExpandGroups_Separator, "printerMenu_ExpandGroups_Separator");
            // 
            // printerMenu_GroupBy
            // 
            this.printerMenu_GroupBy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printerMenu_Group_None,
            this.printerMenu_GroupBy_Computer,
            this.printerMenu_GroupBy_Location,
            this.printerMenuGroupByUserDefinedSeparator,
            this.printerMenu_GroupBy_UserDefined});
            this.printerMenu_GroupBy.Name = "printerMenu_GroupBy";
            resources.ApplyResources(this.printerMenu_GroupBy, "printerMenu_GroupBy");
            // 
            // printerMenu_Group_None
            // 
            this.printerMenu_Group_None.Name = "printerMenu_Group_None";
            resources.ApplyResources(this.printerMenu_Group_None, "printerMenu_Group_None");
            this.printerMenu_Group_None.Click += new System.EventHandler(this.printerMenu_Group_None_Click);
            // 
            // printerMenu_GroupBy_Computer
            // 
            this.printerMenu_GroupBy_Computer.Name = "printerMenu_GroupBy_Computer";
            resources.ApplyResources(this.printerMenu_GroupBy_Computer, "printerMenu_GroupBy_Computer");
            this.printerMenu_GroupBy_Computer.Click += new System.EventHandler(this.printerMenu_GroupBy_Server_Click);
            // 
            // printerMenu_GroupBy_Location
            // 
            this.printerMenu_GroupBy_Location.Name = "printerMenu_GroupBy_Location";
            resources.ApplyResources(this.printerMenu_GroupBy_Location, "printerMenu_GroupBy_Location");
            this.printerMenu_GroupBy_Location.Click += new System.EventHandler(this.printerMenu_GroupBy_Location_Click);
            // 
            // printerMenuGroupByUserDefinedSeparator
            // 
            this.printerMenuGroupByUserDefinedSeparator.Name = "printerMenuGroupByUserDefinedSeparator";
            resources.ApplyResources(this.printerMenuGroupByUserDefinedSeparator, "printerMenuGroupByUserDefinedSeparator");
            // 
            // printerMenu_GroupBy_UserDefined
            // 
            this.printerMenu_GroupBy_UserDefined.Name = "printerMenu_GroupBy_UserDefined";
            resources.ApplyResources(this.printerMenu_GroupBy_UserDefined, "printerMenu_GroupBy_UserDefined");
            this.printerMenu_GroupBy_UserDefined.Click += new System.EventHandler(this.printerMenu_GroupBy_UserDefined_Click);
            // 
            // printerMenu_ExpandAllGroups
            // 
            this.printerMenu_ExpandAllGroups.Name = "printerMenu_ExpandAllGroups";
            resources.ApplyResources(this.printerMenu_ExpandAllGroups, "printerMenu_ExpandAllGroups");
            this.printerMenu_ExpandAllGroups.Click += new System.EventHandler(this.printerMenu_ExpandAll_Groups_Click);
            // 
            // printerMenu_CollapseAllGroups
            // 
            this.printerMenu_CollapseAllGroups.Name = "printerMenu_CollapseAllGroups";
            resources.ApplyResources(this.printerMenu_CollapseAllGroups, "printerMenu_CollapseAllGroups");
            this.printerMenu_CollapseAllGroups.Click += new System.EventHandler(this.printerMenu_CollapseAll_Groups_Click);
            // 
            // printersReport
            // 
            resources.ApplyResources(this.printersReport, "printersReport");
            this.printersReport.Name = "printersReport";
            this.printersReport.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("printersReport.OcxState")));
            this.printersReport.EditCanceled += new AxXtremeReportControl._DReportControlEvents_EditCanceledEventHandler(this.printersReport_EditCanceled);
            this.printersReport.RowDblClick += new AxXtremeReportControl._DReportControlEvents_RowDblClickEventHandler(this.printersReport_RowDblClick);
            this.printersReport.OLEDragDrop += new AxXtremeReportControl._DReportControlEvents_OLEDragDropEventHandler(this.printersReport_OLEDragDrop);
            this.printersReport.SelectionChanged += new System.EventHandler(this.printersReport_SelectionChanged);
            this.printersReport.KeyDownEvent += new AxXtremeReportControl._DReportControlEvents_KeyDownEventHandler(this.printersReport_KeyDownEvent);
            this.printersReport.OLEDragOver += new AxXtremeReportControl._DReportControlEvents_OLEDragOverEventHandler(this.printersReport_OLEDragOver);
            this.printersReport.ValueChanged += new AxXtremeReportControl._DReportControlEvents_ValueChangedEventHandler(this.printersReport_ValueChanged);
            // 
            // PrintersPane
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.printerMenu;
            this.Controls.Add(this.printersReport);
            this.Name = "PrintersPane";
            this.printerMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.printersReport)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        //-------------------------------------------
        // Properties
        //-------------------------------------------
        /// <summary>
        /// The current selection from the view (once the report control
        /// has the current rows)
        /// </summary>
        public List<string> CurrentSelection
        {
            // Returns the helper's list of selected printer guids; nearly every menu action passes
            // this list straight to Actions.
            get
            {
                return reportHelper.Selection;
            }
        }

        /// <summary>
        /// The number of items in the pane
        /// </summary>
        public int RowCount
        {
            // Count of records held by the helper, including rows hidden by the filter if the
            // helper counts them; the value comes straight from ItemCount.
            get
            {
                return reportHelper.ItemCount;
            }
        }

        //-------------------------------------------------------------------------
        // Methods
        //-------------------------------------------------------------------------
        public void InitializeView()
        {
            // Each column is added under its ColumnIndex key with a header resource and starting
            // width, in the same order AddRecord adds items.
            columnName          = printersReport.Columns.Add(ColumnIndex.Name,          Properties.Resources._Name,          120, true);
            columnPort          = printersReport.Columns.Add(ColumnIndex.Port,          Properties.Resources._Port,           40, true);
            columnStatus        = printersReport.Columns.Add(ColumnIndex.Status,        Properties.Resources._Status,         80, true);
            columnJobs          = printersReport.Columns.Add(ColumnIndex.Jobs,          Properties.Resources._Jobs,           30, true);
            columnUsageMeter    = printersReport.Columns.Add(ColumnIndex.UsageMeter,    Properties.Resources._ItemUsageMeter, 80, true);
            columnLocation      = printersReport.Columns.Add(ColumnIndex.Location,      Properties.Resources._Location,      120, true);
            columnComment       = printersReport.Columns.Add(ColumnIndex.Comment,       Properties.Resources._Comment,       120, true);
            columnServer        = printersReport.Columns.Add(ColumnIndex.Server,        Properties.Resources._Computer,       40, true);
            columnShareName     = printersReport.Columns.Add(ColumnIndex.ShareName,     Properties.Resources._ShareName,      40, true);
            columnModel         = printersReport.Columns.Add(ColumnIndex.Model,         Properties.Resources._Model,          80, true);
            columnDriverVersion = printersReport.Columns.Add(ColumnIndex.DriverVersion, Properties.Resources._DriverVersion,  40, true);
            columnColor         = printersReport.Columns.Add(ColumnIndex.Color,         Properties.Resources._Color,          20, true);

            // Default visible columns are name, port, status, jobs, usage meter and computer; the
            // others stay reachable through the field chooser. EnforceLicense may hide the usage
            // meter again right after.
            columnName.Visible          = true;
            columnPort.Visible          = true;
            columnStatus.Visible        = true;
            columnJobs.Visible          = true;
            columnUsageMeter.Visible    = true;
            columnLocation.Visible      = false;
            columnComment.Visible       = false;
            columnServer.Visible        = true;
            columnShareName.Visible     = false;
            columnModel.Visible         = false;
            columnDriverVersion.Visible = false;
            columnColor.Visible         = false;
            
            // The name column can't be removed from the view or grouped on, and jobs, usage meter
            // and share name can't be grouped on either.
            columnName.AllowRemove          = false;
            columnName.Groupable            = false;
            columnJobs.Groupable            = false;
            columnUsageMeter.Groupable      = false;
            columnShareName.Groupable       = false;

            // The column allows editing so inline rename can work, but AddRecord creates every
            // name item locked; only printerMenu_Rename_Click unlocks one item, and the
            // value-changed and edit-canceled handlers lock it again.
            columnName.Editable = true;
            columnName.EditOptions.SelectTextOnEdit = true;

            // The usage meter keeps a fixed width of 160 instead of taking part in automatic
            // sizing.
            columnUsageMeter.AutoSize = false;
            columnUsageMeter.Width    = 160;

            // Multiple selection lets Actions act on several printers at once. Editing on click is
            // off so rename only starts from the menu or F2. Drops are handled manually in
            // OLEDragDrop, and the drag-drop format string is the product short name followed by
            // ':DragDrop'.
            printersReport.MultipleSelection = true;
            printersReport.EditOnClick       = false;
            printersReport.OLEDropMode       = OLEDropConstants.oleDropManual;
            printersReport.EnableDragDrop(Identity.Product.ShortName + ":DragDrop",
                                          XTPReportDragDrop.xtpReportAllowDrop);

            // Tooltips are rendered in markup style on a white background; usage meter tooltips
            // are generated by the inventory manager.
            printersReport.ToolTipContext.Style = XTPToolTipStyle.xtpToolTipMarkup;
            printersReport.ToolTipContext.TipBkColor = 0xFFFFFF; // White

            // Setup a default sort order
            printersReport.SortOrder.Add( columnName );
            // Rows sort by name with the secondary sort order set to 0, and the view starts
            // grouped by the computer column.
            reportHelper.SecondarySortOrder = 0;
            reportHelper.GroupBy(ColumnIndex.Server);

            // Enforce license restrictions on which columns are visible
            EnforceLicense();

            // Now that we have the columns setup, attach this control to our context menu
            reportHelper.AttachContextMenu(printerMenu);

            // Next initialize the submenus which wait for all columns to be created
            reportHelper.InitializeViewMenu(printerMenu_View);
            // The View and Fields submenus are built only after every column exists and
            // EnforceLicense has run, so they start from the license-adjusted column set.
            reportHelper.InitializeFieldsMenu(printerMenu_Fields, Properties.Resources._PrinterFields);

            //-------------------------------------------------
            // Advanced report options
            //-------------------------------------------------
            printersReport.EnableMarkup = true;
            // Registers the ready, warning and error printer images used on the name column,
            // followed by the two status column icons.
            reportHelper.AddIcon( ImageIndex.PrinterReady );
            reportHelper.AddIcon( ImageIndex.PrinterWarning );
            reportHelper.AddIcon( ImageIndex.PrinterError );

            // Icons for the status column
            reportHelper.AddIcon(StatusWarningIcon);
            reportHelper.AddIcon(StatusErrorIcon);

            // Menu images are loaded last; they don't depend on the report setup above.
            printerMenu_Rename.Image = Drawing.ImageManager.GetMenuImage(RenameMenuImage);
            printerMenu_Delete.Image = Drawing.ImageManager.GetMenuImage(DeleteMenuImage);
        }

        /// <summary>
        /// Load the standard Maestro view file - this will replace the current
        /// view header info with the header info from the view
        /// </summary>
        /// <param name="viewName">Name of the view to load</param>
        public void LoadView(string viewName)
        {
            // Create a report control PropExchange class so we can do the serialization
            ReportControlGlobalSettings rcgs = new ReportControlGlobalSettingsClass();
            // A PropExchange from the global settings object carries the XML layout; CreateAsXML
            // gets true here and false in SaveView.
            PropExchange PX = rcgs.CreatePropExchange();

            PX.CreateAsXML( true, ViewSectionName );

            // When no stored properties are found for this view the current layout stays as it is.
            // EnforceLicense runs either way, so a saved layout can't bring back the usage meter
            // column when its feature isn't licensed.
            if ( ViewSettings.LoadViewProperties( viewName, ViewSectionName, PX ) == true )
            {
                // Get the Xml for the field layout and set it
                reportHelper.DoPropExchange( PX );
            }

            // Enforce license restrictions on which columns are visible
            EnforceLicense();
        }

        /// <summary>
        /// Writes the report layout into the named view's section, then writes the tracked item
        /// choices to the registry so the usage meter keeps its selection across sessions.
        /// </summary>
        public void SaveView(string viewName)
        {
            // Create a report control PropExchange class so we can do the serialization
            ReportControlGlobalSettings rcgs = new ReportControlGlobalSettingsClass();
            PropExchange PX = rcgs.CreatePropExchange();

            PX.CreateAsXML( false, ViewSectionName );

            // Get the Xml for the field layout and set it
            reportHelper.DoPropExchange( PX );

            ViewSettings.SaveViewProperties(viewName, ViewSectionName, PX );

            SavePrinterReportSettings();
        }

        /// <summary>
        /// Show the context menu for the control - should be called by the main form
        /// as it will have handled key messages that are normally in the pane
        /// </summary>
        public void ShowPaneContextMenu(Point screenLocation)
        {
            // Show the menu at the location specified
            reportHelper.ShowContextMenu(screenLocation);
        }

        /// <summary>
        /// Call when the pane has become active
        /// </summary>
        public void OnPaneActivated()
        {
            // When exactly one printer is selected and it already equals the main form's selected
            // printer, the same guid is assigned again; any other selection leaves the main form's
            // value untouched.
            List<string> selection = CurrentSelection;

            if ((selection.Count == 1) &&
                (MainForm.Information.SelectedPrinter == selection[0]))
            {
                MainForm.Information.SelectedPrinter = selection[0];
            }
        }

        /// <summary>
        /// Clears the report selection and the main form's selected printer first, then hides the
        /// whole printer menu in a single call.
        /// </summary>
        public void OnPaneClosed()
        {
            // Remove selection since we will clear the Information for the tab header
            printersReport.SelectedRows.DeleteAll();
            MainForm.Information.SelectedPrinter = null;

            // Rather than creating a flurry of events, just hide the entire menu, since we are going away.
            MainForm.Instance.PrinterMenuVisible(false);
        }

        /// <summary>
        /// Each cached pair is written as the 'Item Tracked' value under a key per printer guid; a
        /// key that can't be created is skipped without error. Cache entries are not dropped when
        /// printers are removed, so choices for printers not currently listed are written too.
        /// </summary>
        private void SavePrinterReportSettings()
        { 
            // Iterate all of the printers in the tree and save their tracking information individually.
            // This is because we have tracking information before we know about the printer guid for
            // the printer.  This is true for reset printers, printers that are hidden, and printers
            // where the computer is temporarily offline.

            foreach (string printerGuid in _trackItems.Keys)
            {
                // The using block closes each registry key before the next printer is handled.
                using (RegistryKey key = RegistryUtility.CreateKey(@"UserRoot:Printers\" + printerGuid))
                {
                    if (key != null)
                    {
                        key.SetValue("Item Tracked", _trackItems[printerGuid]);
                    }
                }
            }
        }

        /// <summary>
        /// For each computer guid the printers are read from the data manager, so it must still
        /// hold them when this runs. Each printer's jobs are removed from the jobs pane, its record
        /// deleted, its odometer count forgotten and the main form selection cleared if it pointed
        /// at it. _trackItems is left alone, and one redraw covers all removals.
        /// </summary>
        public void RemovePrintersbyComputer(List<string> computerGuids)
        {
            foreach(string computerGuid in computerGuids)
            {
                NetworkDataSet.PrintersRow[] printersRows = this._dataManager.GetPrinters(computerGuid);
                foreach(NetworkDataSet.PrintersRow row in printersRows)
                {
                    string printerGuid = row.PrinterGuid;
                    // Need to remove all jobs as well
                    MainForm.Instance.JobsPane.RemoveJobsByPrinter(printerGuid);
                    reportHelper.DeleteRecord(printerGuid);

                    if(_odometerPageCounts.ContainsKey(printerGuid))
                    {
                        _odometerPageCounts.Remove(printerGuid);
                    }

                    if(MainForm.Information.SelectedPrinter != null &&
                        MainForm.Information.SelectedPrinter == printerGuid)
                    {
                        MainForm.Information.SelectedPrinter = null;
                    }
                }
            }

            reportHelper.RedrawChanges();
        }

        /// <summary>
        /// Same per-printer cleanup as RemovePrintersbyComputer but for explicit printer guids and
        /// without touching the jobs pane; a guid without an odometer entry simply skips that step.
        /// </summary>
        public void RemovePrinters(List<string> printerGuids)
        {
            foreach(string printerGuid in printerGuids)
            {
                reportHelper.DeleteRecord(printerGuid);

                if(_odometerPageCounts.ContainsKey(printerGuid))
                {
                    _odometerPageCounts.Remove(printerGuid);
                }

                if(MainForm.Information.SelectedPrinter != null &&
                    MainForm.Information.SelectedPrinter == printerGuid)
                {
                    MainForm.Information.SelectedPrinter = null;
                }
            }

            reportHelper.RedrawChanges();
        }

        /// <summary>
        /// Empties both caches and all records. With _trackItems cleared, GetTrackedItem reads
        /// tracked items back from the registry or inventory on the next update.
        /// </summary>
        public void ClearView()
        {
            _trackItems.Clear();
            _odometerPageCounts.Clear();
            reportHelper.ClearRecords();
            reportHelper.RedrawChanges();

            MainForm.Information.SelectedPrinter = null;
        }

        /// <summary>
        /// Reapplies the view filter to every record, taking the printer guid from the record's
        /// Tag, then redraws once; run it after filter settings change.
        /// </summary>
        public void UpdateViewStates()
        {
            foreach (ReportRecord viewInfo in printersReport.Records)
            {
                reportHelper.RecordVisible(viewInfo, IsRowVisible(viewInfo.Tag as string));
            }

            reportHelper.RedrawChanges();
        }

        /// <summary>
        /// Each association found for the item definition names a printer in OwnerGuid, and that
        /// printer's meter is rebuilt and redrawn, giving one redraw per association.
        /// </summary>
        public void InventoryItemChange(string itemGuid)
        {
            // Find printers using this item and update them
            NetworkDataSet.ItemAssociationRow[] findRows = this._inventoryManager.FindItemAssociationRowsByItemDefinition(itemGuid, true);

            foreach (NetworkDataSet.ItemAssociationRow row in findRows)
            {
                // Update printers
                RedrawPrinterItemUsageMeter(row.OwnerGuid);
            }
        }

        /// <summary>
        /// Only replaces the usage meter tooltip; the record is neither marked changed nor redrawn
        /// here, so the change shows on the next redraw.
        /// </summary>
        public void UpdatePrinterItemToolTip(string printerGuid)
        {
            // Find the printer row with the right guid, update the items tooltip since the item has
            // changed in the inventory

            ReportRecord record = reportHelper.FindRecord(printerGuid);
            if (record != null)
            {
                string sTooltip = this._inventoryManager.GenerateUsageTrackingTooltip(printerGuid);
                record[ColumnIndex.UsageMeter].Tooltip = sTooltip;
            }
        }

        /// <summary>
        /// The gauge caption is built only when GetTrackedItem returns an association that still
        /// exists in inventory; otherwise an empty caption clears the meter. The tooltip is
        /// regenerated from the printer guid in every case. The record is marked changed but not
        /// redrawn, which RedrawPrinterItemUsageMeter adds. Printers without a record are ignored,
        /// and exceptions are only traced when error tracing is on.
        /// </summary>
        public void UpdatePrinterItemUsageMeter(string printerGuid)
        {
            try
            {
                ReportRecord record = reportHelper.FindRecord(printerGuid);

                if (record != null)
                {
                    // Find the tracked item and get its current quantity
                    string printersAssociationGuid   = GetTrackedItem(printerGuid);
                    string gaugeCaption              = "";

                    if (printersAssociationGuid != null)
                    {
                        NetworkDataSet.ItemAssociationRow associationRow = this._inventoryManager.FindItemAssociationRow(printersAssociationGuid);

                        if (associationRow != null)
                        {
                            gaugeCaption = _inventoryManager.GenerateUsageTrackingGauge(printersAssociationGuid);
                        }
                    }

                    string toolTip = _inventoryManager.GenerateUsageTrackingTooltip(printerGuid);

                    record[ColumnIndex.UsageMeter].Caption = gaugeCaption;
                    record[ColumnIndex.UsageMeter].Tooltip = toolTip;
                    reportHelper.RecordChanged(record);
                }
            }
            catch (Exception e)
            {
                if (TraceControl.TraceLevelSwitch.TraceError)
                {
                    Trace.TraceError("PrintersPane.UpdatePrinterItemUsageMeter   Exception message {0}\n", e.Message);
                }
            }
        }

        /// <summary>
        /// Single-printer meter refresh followed by an immediate redraw; used after tracked-item
        /// changes and once per association in InventoryItemChange.
        /// </summary>
        public void RedrawPrinterItemUsageMeter(string printerGuid)
        {
            UpdatePrinterItemUsageMeter(printerGuid);
            reportHelper.RedrawChanges();
        }

        /// <summary>
        /// Applies one NetworkDataSet delta: additions and updates first, then deletions, then a
        /// text colour refresh for printers on computers whose online status changed. All record
        /// changes share one RedrawChanges at the end. An exception stops the rest of the update
        /// and is only traced, so earlier changes stay applied but are not redrawn.
        /// </summary>
        public void UpdateView(NetworkDataSet updateSet, List<string> onlineStatusChangedComputerGuids)
        {
            try
            {
                UpdateRows (            updateSet);
                DeleteRows (            updateSet);

                if(onlineStatusChangedComputerGuids != null &&
                   onlineStatusChangedComputerGuids.Count > 0)
                {
                    foreach (string onlineStatusChangedComputerGuid in onlineStatusChangedComputerGuids)
                    {
                        NetworkDataSet.ComputersRow computerRow = _dataManager.FindComputer(onlineStatusChangedComputerGuid);
                        if (computerRow != null)
                        {
                            // Printers on a computer with status 'ServiceRunning' use the normal
                            // window text colour and all other statuses grey them out; computer
                            // guids the data manager no longer knows are skipped.
                            Color color = (computerRow.Status == "ServiceRunning") ? SystemColors.WindowText : SystemColors.GrayText;

                            NetworkDataSet.PrintersRow[] rows = _dataManager.GetPrinters(onlineStatusChangedComputerGuid);

                            foreach(NetworkDataSet.PrintersRow row in rows)
                            {
                                reportHelper.UpdateForeGroundTextColor(row.PrinterGuid, color);
                            }
                        }
                    }
                }

               reportHelper.RedrawChanges();
            }
            catch (Exception e)
            {
                if (TraceControl.TraceLevelSwitch.TraceError)
                {
                    Trace.TraceError("PrintersPane.UpdateView   Exception message {0}\n", e.Message);
                }
            }
        }

        /// <summary>
        /// Removes each guid listed in the delta's DeletedPrinters table from the view and from the
        /// odometer cache; selection and _trackItems are not changed here.
        /// </summary>
        private void DeleteRows( NetworkDataSet updateSet )
        {
            foreach ( NetworkDataSet.DeletedPrintersRow row in updateSet.DeletedPrinters.Rows )
            {
                // Delete the row (note that this will not auto-redraw)
                string printerGuid = row.PrinterGuid;

                reportHelper.DeleteRecord(printerGuid);

                if(_odometerPageCounts.ContainsKey(printerGuid))
                {
                    _odometerPageCounts.Remove(printerGuid);
                }
            }
        }

        /// <summary>
        /// Works in three passes over the delta: printer rows add or refresh the descriptive
        /// columns, status rows add or refresh status, jobs and usage, and association rows rebuild
        /// meters. A record is only created once both a PrintersRow and a PrinterStatusRow are
        /// available, taken from the delta first and from the data manager otherwise.
        /// </summary>
        private void UpdateRows(NetworkDataSet updateSet)
        {
            List<string> addedPrintersPrinterGuids = new List<string>();

            // Add new rows and update the old rows
            foreach (NetworkDataSet.PrintersRow printerRow in updateSet.Printers.Rows)
            {
                string printerGuid = printerRow.PrinterGuid;

                ReportRecord record = reportHelper.FindRecord(printerGuid);
 
                if (record != null)
                {
                    // Update existing record in the view
                    UpdateRecord(record, printerRow);
                }
                else
                {
                    // Find the status row
                    NetworkDataSet.PrinterStatusRow printerStatusRow = updateSet.PrinterStatus.FindByPrinterGuid(printerGuid);
                    // Without a status row in the delta or in the data manager the printer is
                    // skipped, and a later update that brings its status adds it through the
                    // second pass.
                    if (printerStatusRow == null)
                    {
                        printerStatusRow = _dataManager.FindPrinterStatus(printerGuid);
                    }

                    if(printerStatusRow != null)
                    {
                        AddRecord(printerRow, printerStatusRow);

                        // Remembered so the status pass below doesn't add the same printer a
                        // second time.
                        addedPrintersPrinterGuids.Add(printerGuid);
                    }
                }
            }

            // Update all existing rows (except for the ones we just added)
            foreach (NetworkDataSet.PrinterStatusRow printerStatusRow in updateSet.PrinterStatus.Rows)
            {
                string printerGuid = printerStatusRow.PrinterGuid;

                ReportRecord record = reportHelper.FindRecord(printerGuid);

                // A record found here gets its status columns refreshed. A status row whose
                // printer has no record is added, provided its PrintersRow exists in the delta or
                // the data manager; the added list only guards this add branch.
                if(record != null)
                {
                    // Update existing record in the view
                    UpdateRecord(record, printerStatusRow);
                }
                else if(!addedPrintersPrinterGuids.Contains(printerGuid))
                {
                    // Find the printer row
                    NetworkDataSet.PrintersRow printerRow = (updateSet.Printers.Rows.Find(printerGuid) as NetworkDataSet.PrintersRow);
                    if(printerRow == null)
                    {
                        printerRow = _dataManager.FindPrinter(printerGuid);
                    }
                    if (printerRow != null) 
                    {
                        // Insert a new record into the view 
                        AddRecord(printerRow, printerStatusRow);
                    }
                }
            }

            if(updateSet.ItemAssociation.Rows.Count > 0)
            {
                // Update the usage meter if the item association changed

                List<string> ownerGuids = new List<string>();
                
                // Owner guids are de-duplicated so each printer's meter is rebuilt once; for
                // example three association rows owned by A, A and B lead to two updates.
                foreach (NetworkDataSet.ItemAssociationRow assRow in updateSet.ItemAssociation.Rows)
                {
                    string ownerGuid = assRow.OwnerGuid;

                    if(!ownerGuids.Contains(ownerGuid))
                    {
                        ownerGuids.Add(ownerGuid);
                    }
                }

                foreach(string ownerGuid in ownerGuids)
                {
                    UpdatePrinterItemUsageMeter(ownerGuid);
                }
            }
        }

        /// <summary>
        /// Insert a new row into the view
        /// </summary>
        /// <param name="row"></param>       
        private void AddRecord(NetworkDataSet.PrintersRow row, NetworkDataSet.PrinterStatusRow statusRow)
        {
            // Creates the record keyed by printer guid, visible only if the filter state is
            // Normal, then adds its items strictly in ColumnIndex order.
            ReportRecord record = reportHelper.AddRecord(row.PrinterGuid, IsRowVisible(row.PrinterGuid));

            // Name with icon
            ReportRecordItem nameItem = record.AddItem( row.PrinterName );
            // Name items start locked even though the column is editable; rename unlocks one item
            // at a time.
            nameItem.Editable = false;

            bool warning = statusRow.Warning;
            bool error = statusRow.Error;

            // Port
            record.AddItem( row.PortName );

            // Status
            ReportRecordItem statusItem = record.AddItem( statusRow.Status );

            // Warning takes precedence over error, so a row flagged with both shows the warning
            // icons. A printer with neither gets the ready icon and no status icon.
            if (warning == true)
            {
                nameItem.Icon   = ImageIndex.PrinterWarning;
                statusItem.Icon = StatusWarningIcon;
            }
            else if (error == true)
            {
                nameItem.Icon   = ImageIndex.PrinterError;
                statusItem.Icon = StatusErrorIcon;
            }
            else
            {
                nameItem.Icon = ImageIndex.PrinterReady;
            }

            // Job count
            record.AddItem( statusRow.JobCount );
            
            // Usage meter
            record.AddItem("");

            // Location/Comment
            record.AddItem( row.Location );
            // The comment cell comes from the status row, not the printer row, so it is refreshed
            // by the status overload of UpdateRecord.
            record.AddItem( statusRow.Comment );

            // Server
            record.AddItem( row.ComputerName);

            // Share name
            record.AddItem( row.ShareName );

            // Model
            record.AddItem( row.ModelName );

            // Driver version
            record.AddItem( row.DriverVersion );

            // Color support
            NetworkDataSet.PrinterCapabilitiesRow capabilitiesRow = _dataManager.FindPrinterCapabilities( row.PrinterGuid );

            // Shows the Unknown resource text when SupportsColor is null, otherwise the Yes/No
            // text from Formatting. The text is added as the final item so it sits at the Color
            // index.
            string colorText = Properties.Resources._Unknown;
            if ( !capabilitiesRow.IsSupportsColorNull() )
            {
                colorText = Formatting.YesNo( capabilitiesRow.SupportsColor );
            }

            // If this is the first time we see this printer, we will add its odometer page count and tracked item usage
            // If we are already aware of it, we will let UpdateRecord() handle it
            if(!_odometerPageCounts.ContainsKey(row.PrinterGuid))
            {
                // The usage meter item already exists at its index, so it can be filled before the
                // remaining item is added. Gauge and tooltip are only set when a tracked
                // association is found; otherwise the cell stays empty.
                string itemAssociationGuid = GetTrackedItem(row.PrinterGuid);

                if(itemAssociationGuid != null)
                {
                    string gaugeCaption      = _inventoryManager.GenerateUsageTrackingGauge(itemAssociationGuid);

                    string toolTip = _inventoryManager.GenerateUsageTrackingTooltip(row.PrinterGuid);

                    record[ColumnIndex.UsageMeter].Caption = gaugeCaption;
                    record[ColumnIndex.UsageMeter].Tooltip = toolTip;
                }

                // The count is stored even when nothing is tracked, so UpdateRecord rebuilds the
                // meter on the next odometer change and picks up any association tracked by then.
                _odometerPageCounts[row.PrinterGuid] = (int)statusRow.OdometerPages;
            }

            // Color
            record.AddItem(colorText);
        }
        /// <summary>
        /// Refreshes visibility and the descriptive columns from a PrintersRow. Each column is
        /// compared as text and only written, with the record marked changed, when it differs, so
        /// an unchanged row causes no redraw work.
        /// </summary>
        private void UpdateRecord(ReportRecord record, NetworkDataSet.PrintersRow printerRow)
        {
            bool rowVisible = IsRowVisible(printerRow.PrinterGuid);

            // Hide the row if it is going to be filtered out
            reportHelper.RecordVisible(record, rowVisible);

            // Name
            string newVal = printerRow.PrinterName;
            if (record[ColumnIndex.Name].Value.ToString() != newVal)
            {
                // Update the record with the new value and indicate it was updated
                record[ColumnIndex.Name].Value = newVal;
                reportHelper.RecordChanged(record);

                // An unlocked name item means an inline rename may be in progress; setting
                // _cancelRename makes the next name ValueChanged skip the rename rather than send
                // the edited text.
                if(record[ColumnIndex.Name].Editable)
                {
                    _cancelRename = true;
                }
            }

            newVal = printerRow.PortName;
            if (record[ColumnIndex.Port].Value.ToString() != newVal)
            {
                // Update the record with the new value and indicate it was updated
                record[ColumnIndex.Port].Value = newVal;
                reportHelper.RecordChanged(record);
            }

            newVal = printerRow.Location;
            if (record[ColumnIndex.Location].Value.ToString() != newVal)
            {
                // Update the record with the new value and indicate it was updated
                record[ColumnIndex.Location].Value = newVal;
                reportHelper.RecordChanged(record);
            }
            newVal = printerRow.ComputerName;
            if (record[ColumnIndex.Server].Value.ToString() != newVal)
            {
                // Update the record with the new value and indicate it was updated
                record[ColumnIndex.Server].Value = newVal;
                reportHelper.RecordChanged(record);
            }
            newVal = printerRow.ShareName;
            if (record[ColumnIndex.ShareName].Value.ToString() != newVal)
            {
                // Update the record with the new value and indicate it was updated
                record[ColumnIndex.ShareName].Value = newVal;
                reportHelper.RecordChanged(record);
            }
            newVal = printerRow.ModelName;
            if (record[ColumnIndex.Model].Value.ToString() != newVal)
            {
                // Update the record with the new value and indicate it was updated
                record[ColumnIndex.Model].Value = newVal;
                reportHelper.RecordChanged(record);
            }
            newVal = printerRow.DriverVersion;
            if (record[ColumnIndex.DriverVersion].Value.ToString() != newVal)
            {
                // Update the record with the new value and indicate it was updated
                record[ColumnIndex.DriverVersion].Value = newVal;
                reportHelper.RecordChanged(record);
            }
        }
        /// <summary>
        /// Refreshes visibility, status text and icons, comment, job count and the usage meter from
        /// a PrinterStatusRow, marking the record changed only for values that differ.
        /// </summary>
        private void UpdateRecord(ReportRecord record,
                                  NetworkDataSet.PrinterStatusRow statusRow)
        {
            bool rowVisible = IsRowVisible(statusRow.PrinterGuid);

            // Hide the row if it is going to be filtered out
            reportHelper.RecordVisible(record, rowVisible);

            // Name and status
            string newVal = statusRow.Status;
            if (record[ColumnIndex.Status].Value.ToString() != newVal)
            {
                // Update the record with the new value and indicate it was updated
                record[ColumnIndex.Status].Value = newVal;

                // Icons change only when the status text changes. A warning wins over an error,
                // and a normal state sets the status icon to -1, removing an earlier warning or
                // error icon.
                if (statusRow.Warning == true)
                {
                    record[ColumnIndex.Name].Icon   = ImageIndex.PrinterWarning;
                    record[ColumnIndex.Status].Icon = StatusWarningIcon;
                }
                else if (statusRow.Error == true)
                {
                    record[ColumnIndex.Name].Icon   = ImageIndex.PrinterError;
                    record[ColumnIndex.Status].Icon = StatusErrorIcon;
                }
                else
                {
                    record[ColumnIndex.Name].Icon   = ImageIndex.PrinterReady;
                    record[ColumnIndex.Status].Icon = -1;
                }
                reportHelper.RecordChanged(record);
            }

            // Comment
            newVal = statusRow.Comment;
            if ( record[ColumnIndex.Comment].Value.ToString()  != newVal )
            {
                // Update the record with the new value and indicate it was updated
                record[ColumnIndex.Comment].Value = newVal;
                reportHelper.RecordChanged( record );
            }

            // JobCount
            int jobCount = (int)statusRow.JobCount;
            // The job count is stored as an int but compared through ToString, the same text
            // comparison the other columns use.
            if ( record[ColumnIndex.Jobs].Value.ToString() != jobCount.ToString() )
            {
                // Update the record with the new value and indicate it was updated
                record[ColumnIndex.Jobs].Value = jobCount;
                reportHelper.RecordChanged( record );
            }

            // Usage meter
            // Check if we are tracking a printer item and if the printer odometer has changed, update meter, otherwise just skip.
            string printerGuid = statusRow.PrinterGuid;
            int odometerPages  = (int)statusRow.OdometerPages;

            int localOdometerPages;
            // The meter is rebuilt only for printers already in the odometer cache whose count
            // moved: a cached 1000 and a reported 1005 stores 1005 and regenerates the gauge,
            // while another 1005 does nothing. Printers missing from the cache are seeded by
            // AddRecord instead.
            if(_odometerPageCounts.TryGetValue(printerGuid, out localOdometerPages) &&
               localOdometerPages != odometerPages)
            {
                _odometerPageCounts[printerGuid] = odometerPages;

                string itemAssociationGuid = GetTrackedItem(statusRow.PrinterGuid);

                // Check if we really are tracking - at this point we could have found a default one above
                if(itemAssociationGuid != null)
                {
                    string gaugeCaption = _inventoryManager.GenerateUsageTrackingGauge(itemAssociationGuid);

                    string toolTip = _inventoryManager.GenerateUsageTrackingTooltip(statusRow.PrinterGuid);

                    record[ColumnIndex.UsageMeter].Caption = gaugeCaption;
                    record[ColumnIndex.UsageMeter].Tooltip = toolTip;

                    // Now update the row 
                    reportHelper.RecordChanged( record );
                }
            }
        }

        /// <summary>
        /// Any filter state other than Normal hides the row.
        /// </summary>
        private bool IsRowVisible(string printerGuid)
        {
            ViewFilter.FilterState state = _viewFilter.GetPrinterFilterState(printerGuid);

            return state == ViewFilter.FilterState.Normal;
        }

        //------------------------------------------------
        // Event handlers
        //------------------------------------------------

        //------------------------------------------------------------------------------------------
        // Method: printerMenu_Opening
        // Class:  PrintersPane
        // Desc:   Called when the menu is about to be displayed, so we can show only the items
        //         that apply to the current selection.
        //------------------------------------------------------------------------------------------
        private void printerMenu_Opening(object sender, CancelEventArgs e)
        {
            // The pane's controls
            List<string> selection      = CurrentSelection;

            // The helper's pane and group context flags decide which half of the menu applies; in
            // pane context every printer command is hidden, leaving the fields, grouping and view
            // entries.
            bool paneContext          = reportHelper.IsPaneContextMenu();
            bool groupContext         = reportHelper.IsGroupContextMenu();

            // Each printer command is shown only when its Actions check accepts the current
            // selection.
            printerMenu_PausePrinting.Available          = !paneContext && Actions.PausePrintingAllowed(selection);
            printerMenu_ResumePrinting.Available         = !paneContext && Actions.ResumePrintingAllowed(selection);
            printerMenu_CancelAllJobs.Available          = !paneContext && Actions.CancelAllJobsAllowed(selection);

            printerMenu_OpenPrintQueue.Available         = !paneContext && Actions.OpenPrintQueueAllowed(selection);
            printerMenu_SetAsDefault.Available           = !paneContext && Actions.SetAsDefaultPrinterAllowed(selection);
            printerMenu_PrintingPreferences.Available    = !paneContext && Actions.OpenPrintingPreferencesAllowed(selection);

            printerMenu_Connect.Available                = !paneContext && Actions.ConnectPrinterAllowed(selection);
            printerMenu_Rename.Available                 = !paneContext && Actions.RenamePrinterAllowed(selection);
            printerMenu_Delete.Available                 = !paneContext && Actions.DeletePrinterAllowed(selection);

            // The Print and Maintenance parents are set from the context alone; the MenuUtility
            // passes at the end run after every child flag is set.
            printerMenu_Print.Available                  = !paneContext;
            printerMenu_Print_WindowsTestPage.Available  = !paneContext && Actions.PrintWindowsTestPageAllowed(selection);
            printerMenu_Print_SimpleTestPage.Available   = !paneContext && Actions.PrintSimpleTestPageAllowed(selection);
            printerMenu_Print_PrinterTestPage.Available  = !paneContext && Actions.TestInternalAllowed(selection);
            printerMenu_Print_BlankPage.Available        = !paneContext && Actions.PrintBlankPageAllowed(selection);

            printerMenu_Print_SupportedFonts.Available   = !paneContext && Actions.PrintSupportedFontsAllowed(selection);
            printerMenu_Print_SupportedBarCodes.Available = !paneContext && Actions.PrintSupportedBarCodesAllowed(selection);

            printerMenu_Print_FileList.Available         = !paneContext && Actions.PrintFileListAllowed(selection);
            printerMenu_Print_FormatList.Available       = !paneContext && Actions.PrintFormatListAllowed(selection);
            printerMenu_Print_GraphicsList.Available     = !paneContext && Actions.PrintGraphicsListAllowed(selection);
            printerMenu_Print_FontList.Available         = !paneContext && Actions.PrintFontListAllowed(selection);

            printerMenu_Print_Configuration.Available    = !paneContext && Actions.PrintConfigurationAllowed(selection);

            printerMenu_Maintenance.Available                      = !paneContext;
            printerMenu_Maintenance_Cut.Available                  = !paneContext && Actions.CutAllowed(selection);
            printerMenu_Maintenance_Feed.Available                 = !paneContext && Actions.FeedAllowed(selection);
            printerMenu_Maintenance_ResetPrinter.Available         = !paneContext && Actions.ResetAllowed(selection);
            printerMenu_Maintenance_FlushCache.Available           = !paneContext && Actions.FlushCacheAllowed(selection);
            printerMenu_Maintenance_SensorProfile.Available        = !paneContext && Actions.PrintSensorProfileAllowed(selection);
            printerMenu_Maintenance_SetLabelLength.Available       = !paneContext && Actions.SetLabelLengthAllowed(selection);
            printerMenu_Maintenance_RunCalibration.Available       = !paneContext && Actions.CalibrateAllowed(selection);
            printerMenu_Maintenance_SendFile.Available             = !paneContext && Actions.SendFileToPrinterAllowed(selection);

            printerMenu_Properties.Available            = !paneContext && Actions.OpenPropertiesAllowed(selection);

            // Fields is offered only in pane context, Group By in pane or group context, and the
            // expand and collapse entries follow the helper's own checks.
            reportHelper.UpdateViewMenu(printerMenu_View);
            printerMenu_Fields.Available                = paneContext;
            printerMenu_GroupBy.Available               = paneContext || groupContext;
            printerMenu_ExpandAllGroups.Available       = reportHelper.ExpandAllGroupsAllowed();
            printerMenu_CollapseAllGroups.Available     = reportHelper.CollapseAllGroupsAllowed();

            //////////////////////////////////////////
            // Group By sub-menu items
            GroupBy groupBy = GroupBy.Other;

            // Derives which Group By entry to check: no groups gives None, a single group on the
            // computer or location column gives that entry, and anything else, such as computer
            // then location, leaves all three unchecked.
            if(printersReport.GroupsOrder.Count == 0)
            {
                groupBy = GroupBy.None;
            }
            else if (printersReport.GroupsOrder.Count == 1)
            {
                int columnIndex = printersReport.GroupsOrder[0].ItemIndex;

                if (columnIndex == ColumnIndex.Server)
                {
                    groupBy = GroupBy.Server;
                }
                else if (columnIndex == ColumnIndex.Location)
                {
                    groupBy = GroupBy.Location;
                }
            }

            printerMenu_Group_None.Checked   = groupBy == GroupBy.None;
            printerMenu_GroupBy_Computer.Checked = groupBy == GroupBy.Server;
            printerMenu_GroupBy_Location.Checked = groupBy == GroupBy.Location;
            // The user-defined entry mirrors whether the group box is shown, and its click handler
            // flips that state.
            printerMenu_GroupBy_UserDefined.Checked = printersReport.ShowGroupBox;

            // Rebuilds the track submenu before the visibility passes so its separator is handled
            // along with the rest.
            UpdateTrackedItems();

            // Runs last, once every Available flag above is final.
            MenuUtility.UpdateSubMenuVisibility(printerMenu);
            MenuUtility.UpdateSeparatorVisibility(printerMenu);
        }

        /// <summary>
        /// Resolves which item association feeds a printer's usage meter, checking in order the
        /// cache, the 'Item Tracked' registry value, and then the first association of that printer
        /// with tracking enabled. Each candidate must still exist in inventory, and a guid found in
        /// the registry or inventory is cached. Returns null when nothing qualifies; an exception
        /// is traced and whatever guid was found up to that point is returned.
        /// </summary>
        private string GetTrackedItem(string printerGuid)
        {
            string itemAssociationGuid = null;

            if (_trackItems.TryGetValue(printerGuid, out itemAssociationGuid))
            {
                NetworkDataSet.ItemAssociationRow row = _inventoryManager.FindItemAssociationRow(itemAssociationGuid);

                if (row != null)
                {
                    return itemAssociationGuid;
                }

                // A cached guid whose association no longer exists is set aside so the registry
                // and inventory are consulted instead.
                itemAssociationGuid = null;
            }

            try
            {
                using (RegistryKey key = RegistryUtility.OpenKey(@"UserRoot:Printers\" + printerGuid, true))
                {
                    if (key != null)
                    {
                        object obj = key.GetValue("Item Tracked");
                        if (obj != null)
                        {
                            // Check for the item first, it was deleted and the new item has not be found if this fails
                            itemAssociationGuid = obj as string;
                            NetworkDataSet.ItemAssociationRow row = _inventoryManager.FindItemAssociationRow(itemAssociationGuid);
                            if (row == null)
                            {
                                itemAssociationGuid = null;
                            }
                        }
                    }
                }

                if (itemAssociationGuid == null)
                {
                    // Fallback when neither source gives a live association: the first
                    // tracking-enabled association in the order the inventory manager returns
                    // them.
                    NetworkDataSet.ItemAssociationRow[] rows = _inventoryManager.FindItemAssociationRows(printerGuid);
                    if (rows != null)
                    {
                        if (rows.Length > 0)
                        {
                            // Search the rows for one that has tracking enabled
                            foreach (NetworkDataSet.ItemAssociationRow assocRow in rows)
                            {
                                if (assocRow.TrackingEnabled)
                                {
                                    itemAssociationGuid = assocRow.AssociationGuid;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (itemAssociationGuid != null)
                {
                    _trackItems[printerGuid] = itemAssociationGuid;
                }
            }
            catch (Exception e)
            {
                Trace.TraceError("PrintersPane.GetTrackedItem    Exception message: {0}\n", e.Message);
            }

            return itemAssociationGuid;
        }

        private void UpdateTrackedItems()
        {
            // The track submenu is rebuilt from scratch on every opening and stays hidden unless
            // the menu was opened on the usage meter column with exactly one printer selected and
            // that printer has at least one association row.
            printerMenu_TrackItem.DropDownItems.Clear();
            printerMenu_TrackItem.Available            = false;
            printerMenu_TrackItem_Separator.Available  = false;

            // Are we currently looking at the desired element
            if (reportHelper.ContextMenuColumnIndex == ColumnIndex.UsageMeter)
            {
                List<string> selection = CurrentSelection;

                if (selection.Count == 1)
                {
                    // Find out which item is currently active
                    string printersAssociationGuid = GetTrackedItem(selection[0]);

                    NetworkDataSet.ItemAssociationRow[] rows = _inventoryManager.FindItemAssociationRows(selection[0]);
                    if (rows != null)
                    {
                        if (rows.Length > 0)
                        {
                            // Add item for each of the tracking enabled items
                            foreach (NetworkDataSet.ItemAssociationRow assocRow in rows)
                            {
                                if (assocRow.TrackingEnabled)
                                {
                                    // Each tracking-enabled association with a known item
                                    // definition becomes an entry labelled with the definition's
                                    // description and tagged with the association guid, which
                                    // trackItem_Click reads.
                                    NetworkDataSet.ItemDefinitionRow  itemRow = _inventoryManager.FindItemDefinitionRow(assocRow.ItemGuid);

                                    if (itemRow != null)
                                    {
                                        ToolStripMenuItem menuItem = (printerMenu_TrackItem.DropDownItems.Add(itemRow.Description) as ToolStripMenuItem);
                                        menuItem.Click += new EventHandler(trackItem_Click);
                                        menuItem.Tag    = assocRow.AssociationGuid;

                                        if (printersAssociationGuid != null)
                                        {
                                            // The entry matching the printer's current tracked
                                            // association gets the check mark.
                                            if (printersAssociationGuid == assocRow.AssociationGuid)
                                            {
                                                // Check if this is the active item
                                                menuItem.Checked = true;
                                            }
                                        }
                                    }
                                }
                            }

                            // No tracked item - make the first item available and checked
                            if ((printersAssociationGuid == null) && (printerMenu_TrackItem.DropDownItems.Count > 0))
                            {
                                // With nothing tracked, the first entry is shown checked; only the
                                // menu changes here, and _trackItems is set when an entry is
                                // clicked.
                                printersAssociationGuid = printerMenu_TrackItem.DropDownItems[0].Tag as string;
                                printerMenu_TrackItem.DropDownItems[0].Available = true;
                                (printerMenu_TrackItem.DropDownItems[0] as ToolStripMenuItem).Checked = true;
                            }

                            // Make the track menu available
                            printerMenu_TrackItem.Available           = true;
                            printerMenu_TrackItem_Separator.Available = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forgets a tracked association for a printer only when it matches the given guid, both in
        /// the cache and in the registry value, so a printer tracking a different item keeps its
        /// choice. The meter is then rebuilt, which may select a new default through
        /// GetTrackedItem. Exceptions are traced rather than raised.
        /// </summary>
        public void RemoveTrackItem(string printerGuid, string associationGuid)
        {
            try
            {
                string foundAssociationGuid;
                if (_trackItems.TryGetValue(printerGuid, out foundAssociationGuid))
                {
                    if (foundAssociationGuid == associationGuid)
                    {
                        _trackItems.Remove(printerGuid);
                    }
                }

                // The backup - make sure to remove from the registry as well.
                using (RegistryKey key = RegistryUtility.OpenKey(@"UserRoot:Printers\" + printerGuid, true))
                {
                    if (key != null)
                    {
                        object obj = key.GetValue("Item Tracked");
                        if (obj != null)
                        {
                            string registryAssociationGuid = obj as string;
                            if (registryAssociationGuid == associationGuid)
                            {
                                // Passing false means a value that has already gone does not raise
                                // an exception.
                                key.DeleteValue("Item Tracked", false);
                            }
                        }
                    }
                }

                RedrawPrinterItemUsageMeter(printerGuid);
            }
            catch (Exception e)
            {
                Trace.TraceError("PrintersPane.RemoveTrackItem    Exception message: {0}\n", e.Message);
            }
        }

        /// <summary>
        /// Makes the clicked entry the only checked one and stores its association guid for the
        /// selected printer; the submenu is only built with exactly one selection, so
        /// CurrentSelection[0] is that printer. The choice reaches the registry on the next
        /// SaveView.
        /// </summary>
        private void trackItem_Click(object sender, EventArgs e)
        {
            // Uncheck all of the items
            foreach (ToolStripMenuItem menuItem in printerMenu_TrackItem.DropDownItems)
            {
                menuItem.Checked = false;
            }

            // Now the new selection
            ToolStripMenuItem newMenuItem = (sender as ToolStripMenuItem);
            newMenuItem.Checked = true;
            string printerGuid = CurrentSelection[0];
            string assocGuid = (newMenuItem.Tag as string);
            if (_trackItems.ContainsKey(printerGuid))
            {
                _trackItems.Remove(printerGuid);
            }
            _trackItems[printerGuid] = (assocGuid);
            RedrawPrinterItemUsageMeter(printerGuid);
        }

        /// <summary>
        /// Handles drops from three sources recorded by DragTracker: active jobs are moved to the
        /// target printer, recent jobs are reprinted on it, and a single inventory item is
        /// associated with it through MoveItemToPrinterForm. The target is the record under the
        /// drop point, whose Tag holds the printer guid; a drop outside any record does nothing.
        /// </summary>
        private void printersReport_OLEDragDrop(object sender, 
                                                AxXtremeReportControl._DReportControlEvents_OLEDragDropEvent e)
        {
            //------------------------------------------
            // Drop jobs onto printer
            //-----------------------------------------
            if (DragTracker.Source == DragTracker.SourceType.ActiveJobsPane)
            {
                // Check that the user is allowed to move jobs
                if (MainForm.HasPermission(SecurityPermission.ActiveJobsMove) == false)
                {
                    // Moving and reprinting both require the ActiveJobsMove permission.
                    return; // Not allowed
                }

                List<string> jobGuids = DragTracker.Object as List<string>;

                // Check for incoming data
                if (jobGuids == null)
                {
                    return; // nothing to drop
                }

                // Find the printer the jobs were dropped on
                ReportRecordItem item = printersReport.HitTest(e.x, e.y).Item;
                if (item == null)
                {
                    return;
                }

                ReportRecord record         = item.Record;

                // Retrieve the printer guid to add this job to
                string printerGuid          = record.Tag as string;

                // The printer's computer row is turned into a peer, and the jobs are addressed to
                // the printer by name on that peer.
                NetworkDataSet.PrintersRow printerRow   = _dataManager.FindPrinter(printerGuid);
                NetworkDataSet.ComputersRow serverRow   = _dataManager.FindComputer(printerRow.ComputerGuid);
                Peer                        peer        = Reprint.ReprintManager.GetPeer(serverRow);

                Jobs.Actions.MoveJobs(jobGuids, peer, printerRow.PrinterName);
            }

            //------------------------------------------
            // Reprint jobs onto printer
            //-----------------------------------------
            if (DragTracker.Source == DragTracker.SourceType.RecentJobsPane)
            {
                // Check that the user is allowed to move jobs
                if (MainForm.HasPermission(SecurityPermission.ActiveJobsMove) == false)
                {
                    return; // Not allowed
                }

                List<string> jobGuids = DragTracker.Object as List<string>;

                // Check for incoming data
                if (jobGuids == null)
                {
                    return; // nothing to drop
                }

                // Find the printer the jobs were dropped on
                ReportRecordItem item = printersReport.HitTest(e.x, e.y).Item;
                if (item == null)
                {
                    return;
                }

                ReportRecord record         = item.Record;

                // Retrieve the printer guid to add this job to
                string printerGuid          = record.Tag as string;

                NetworkDataSet.PrintersRow printerRow   = _dataManager.FindPrinter(printerGuid);
                NetworkDataSet.ComputersRow serverRow   = _dataManager.FindComputer(printerRow.ComputerGuid);
                Peer                        peer        = Reprint.ReprintManager.GetPeer(serverRow);

                Jobs.Actions.ReprintJobs(jobGuids, peer, printerRow.PrinterName);
            }

            //--------------------------------------
            // Drop inventory items into printers
            //--------------------------------------
            if (DragTracker.Source == DragTracker.SourceType.InventoryPane &&
                DragTracker.Object != null)
            {
                // Check if user is allowed to add inventory
                if (MainForm.HasPermission( SecurityPermission.InventoryItemAssociationAdd ) == false)
                {
                    // Associating inventory needs its own permission, separate from the job
                    // permissions above.
                    return; // Not allowed
                }

                // Find the printer the item was dropped on
                ReportRecordItem item = printersReport.HitTest(e.x, e.y).Item;
                if (item == null)
                {
                    return;
                }

                ReportRecord record = item.Record;
                
                // Only the first dragged guid is used; OLEDragOver refuses inventory drags that
                // don't carry exactly one item.
                List<string> draggedItems = DragTracker.Object as List<string>;

                string printerGuid = record.Tag as string;
                MoveItemToPrinterForm form = new MoveItemToPrinterForm();
                form.PrinterGuid = printerGuid;
                form.ItemGuid    = draggedItems[0];


                // The form can change the target printer and may ask to replace an existing item,
                // so form.PrinterGuid is read back after it closes.
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // The form issues Printer Associated, and Printer Disassociated events
                    printerGuid = form.PrinterGuid;

                    if (form.ReplaceItem)
                    {
                        // The replaced association is removed before the new row is built.
                        _inventoryManager.RemoveAssociation(form.ReplaceItemGuid); // causes events
                    }

                    // Setup the new odometer distance for the tracker
                    NetworkDataSet.PrintersRow          printersRow = _dataManager.FindPrinter(form.PrinterGuid);
                    NetworkDataSet.PrinterStatusRow       statusRow = _dataManager.FindPrinterStatus(form.PrinterGuid);
                    NetworkDataSet.ItemDefinitionRow          defRow = _inventoryManager.FindItemDefinitionRow(form.ItemGuid);

                    NetworkDataSet.ItemAssociationRow         row = _inventoryManager.NewItemAssociationRow();
                    row.OwnerGuid               = form.PrinterGuid;
                    row.ItemGuid                = form.ItemGuid;
                    // The new association records the printer's current odometer distance and page
                    // count as its initial values.
                    row.InitialOdometerDistance = statusRow.OdometerDistance;
                    row.InitialOdometerPages    = (int)statusRow.OdometerPages;
                    row.ComputerGuid            = printersRow.ComputerGuid;

                    if (defRow.TrackingEnabled)
                    {
                        string trackingUnit = defRow.Tracking;
                        // EstimatedTotal is converted to base units of the definition's tracking
                        // unit and becomes the association's maximum usage level.
                        double quantity     = InventoryUtility.ConvertToBaseUnits(trackingUnit, form.EstimatedTotal);
                        double remainingQuantity;

                        string displayAs = defRow.DisplayAs;
                        // UsageLevelAdjustment depends on how the definition displays usage. For
                        // percentages, quantity 1000 with EstimatedRemaining 25 gives 1000 - 1000
                        // * 25 / 100 = 750. For remaining length or lifetime the converted entry
                        // is subtracted from the quantity, and for used length or lifetime the
                        // converted entry is taken as is. Any other DisplayAs value uses the
                        // percentage formula.
                        switch (displayAs)
                        {
                            default:
                            case "PercentageRemaining":
                               remainingQuantity = quantity - ((quantity) * ((form.EstimatedRemaining)/(double)(100)));
                               break;
                            case "LengthRemaining":
                            case "LifetimeRemaining":
                               remainingQuantity = quantity - InventoryUtility.ConvertToBaseUnits(trackingUnit, form.EstimatedRemaining);
                               break;
                            case "LengthUsed":
                            case "LifetimeUsed":
                               remainingQuantity = InventoryUtility.ConvertToBaseUnits(trackingUnit, form.EstimatedRemaining);
                               break;
                        }

                        row.Tracking                    = trackingUnit;
                        row.UsageLevelMaximum           = quantity;
                        row.UsageAlertLevelYellowEnabled= defRow.UsageLevelYellowEnabled;
                        row.UsageAlertLevelRedEnabled   = defRow.UsageLevelRedEnabled;
                        row.UsageLevelYellow            = defRow.UsageLevelYellow;
                        row.UsageLevelRed               = defRow.UsageLevelRed;
                        row.UsageLevelAdjustment        = remainingQuantity;
                        row.UsageAlertReminderEnabled   = defRow.UsageAlertReminderEnabled;
                        // The reminder interval is copied only when the definition has one.
                        if (!defRow.IsUsageAlertReminderIntervalNull())
                        {
                            row.UsageAlertReminderInterval = defRow.UsageAlertReminderInterval;
                        }
                        // Both time stamps are taken from the same UTC clock as ticks.
                        row.InitialTime = DateTime.UtcNow.Ticks;
                        row.LastUpdatedTicks = DateTime.UtcNow.Ticks;
                    }

                    _inventoryManager.AddItemAssociationRow(row);

                    // Event configuration option to enable/disable reporting if remaining number of this item reaches 
                    // certain point
                    int totalQuantity;
                    // Total stock for the definition goes into the association event and is
                    // lowered by one below when stock is taken from a location.
                    _inventoryManager.GetTotalQuantityInInventory( defRow.ItemGuid, out totalQuantity );

                    // Route event
                    NetworkDataSet.ComputersRow computerRow = _dataManager.FindComputer(printersRow.ComputerGuid);
                    // The association event is routed only when the printer's computer row can be
                    // found.
                    if(computerRow != null)
                    {
                        EventParameters routeParams = new EventParameters();
                        EventUtility.AddComputerInformation(routeParams, computerRow);
                        EventUtility.AddPrinterInformation(routeParams, printersRow, statusRow);

                        EventUtility.AddInventoryInformation(routeParams, defRow, totalQuantity);
                        EventUtility.RouteEvent(EventDefinitionPrinterAssociationAdded, routeParams.GetXml());                            
                    }

                    // Draging from inventory indicates that we are putting it down on a printer.
                    // So, update the inventory count to reflect the correct quantity.
                    if (form.LocationGuid != null)
                    {
                        // When the form names a location whose quantity is set and above zero, one
                        // unit is taken from that stock; an update event is routed unless the form
                        // reports the item moved back to inventory. A null or zero quantity leaves
                        // stock unchanged.
                        NetworkDataSet.ItemInventoryRow inventoryRow = _inventoryManager.FindItemInventoryRow(defRow.ItemGuid, form.LocationGuid);

                        if (inventoryRow != null)
                        {
                            if (!inventoryRow.IsQuantityNull() &&
                                inventoryRow.Quantity > 0)
                            {
                                // decrement quantity, update events
                                totalQuantity--;
                                inventoryRow.Quantity -= 1;
                                inventoryRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;

                                if (!form.ItemMovedBackToInventory)
                                {
                                    EventParameters inventoryUpdateParams = EventUtility.GetInventoryDefinitionEventParameters(defRow, totalQuantity);
                                    inventoryUpdateParams.Set("Inventory.Location", inventoryRow.Location);
                                    inventoryUpdateParams.Set("Inventory.QuantityUsed", "1");
                                    inventoryUpdateParams.Set("Inventory.Quantity", inventoryRow.Quantity.ToString());

                                    EventUtility.RouteEvent(EventDefinitionUpdated, inventoryUpdateParams.GetXml());
                                }
                            }
                        }
                    }

                    // Called after every inventory row above has been added or changed.
                    _inventoryManager.ApplyInventoryChanges();

                    // A printer without a cached tracked item starts tracking the new association
                    // and gets its meter redrawn; one that already tracks something keeps it and
                    // only has its tooltip refreshed.
                    if (!_trackItems.ContainsKey(printerGuid))
                    {
                        _trackItems[printerGuid] = row.AssociationGuid;
                        RedrawPrinterItemUsageMeter(printerGuid);
                    }
                    else
                    {
                        UpdatePrinterItemToolTip(printerGuid);
                    }

                    // The single selected printer is assigned to the main form again after the
                    // association has been stored.
                    List<string> selection = CurrentSelection;
                    if (selection.Count == 1)
                    {
                        MainForm.Information.SelectedPrinter = selection[0];
                    }
                }
            }
        }

        /// <summary>
        /// Selects the row under the cursor as a drop highlight and deselects the previous one;
        /// over a row without a record, or outside any row, the highlight is cleared.
        /// </summary>
        private void printersReport_OLEDragOver(object sender, AxXtremeReportControl._DReportControlEvents_OLEDragOverEvent e)
        {
            // We just stop the dragging after highlighting the selection
            ReportRow row = printersReport.HitTest(e.x, e.y).Row;
            if (row != null)
            {
                if (row.Record != null)
                {
                    if ((highLightRow != null) && !row.Equals(highLightRow))
                    {
                        // deselect the previously selected row
                        highLightRow.Selected = false;

                        highLightRow = row;
                        highLightRow.Selected = true;
                    }
                    else
                    {
                        highLightRow = row;
                        highLightRow.Selected = true;
                    }
                }
                else
                {
                    if (highLightRow != null)
                    {
                        // deselect the previously selected row
                        highLightRow.Selected = false;
                        highLightRow = null;
                    }
                }
            }
            else
            {
                if (highLightRow != null)
                {
                    // deselect the previously selected row
                    highLightRow.Selected = false;
                    highLightRow = null;
                }
            }

            if (DragTracker.Source == DragTracker.SourceType.InventoryPane)
            {
                // Only a single inventory item can be dropped onto a printer
                List<string> draggedItems = DragTracker.Object as List<string>;

                // An effect of 0 refuses the drop when an inventory drag carries no list or more
                // than one item.
                if( draggedItems == null ||
                    draggedItems.Count != 1 )
                {
                    e.effect = 0; // No drop
                }
            }
        }

        // This is different from the select item event - this event is trigerred when the selection has actually
        // changed, as in the focus pane has changed.
        private void printersReport_SelectionChanged(object sender, 
                                                     EventArgs e)
        {
            // A single selection is published to the main form and anything else clears it; the
            // printer menu is shown whenever at least one printer is selected.
            List<string> selection = CurrentSelection;

            // Only broadcast a single selection - if it is multiple, we will clear teh selected item in the
            // main window so that the preview window is empty.
            if (selection.Count == 1)
            {
                MainForm.Information.SelectedPrinter = selection[0];
            }
            else
            {
                MainForm.Information.SelectedPrinter = null;
            }

            MainForm.Instance.PrinterMenuVisible(selection.Count > 0);
        }
        //------------------------------------------------
        // Event: Actions (No prints)
        //------------------------------------------------
        private void printerMenu_PausePrinting_Click(object sender, EventArgs e)
        {
            // Each handler below hands the current selection to the matching Actions method;
            // whether the entry was offered at all was decided in printerMenu_Opening.
            Actions.PausePrinting(CurrentSelection);
        }
        private void printerMenu_ResumePrinting_Click(object sender, EventArgs e)
        {
            Actions.ResumePrinting(CurrentSelection);
        }
        private void printerMenu_CancelAllJobs_Click(object sender, EventArgs e)
        {
            Actions.CancelAllJobs(CurrentSelection);
        }
        private void printerMenu_OpenPrintQueue_Click(object sender, EventArgs e)
        {
            Actions.OpenPrintQueue(CurrentSelection);
        }
        private void printerMenu_SetAsDefault_Click(object sender, EventArgs e)
        {
            Actions.SetAsDefaultPrinter(CurrentSelection);
        }
        /// <summary>
        /// Public, unlike most handlers here, so code outside this pane can open the preferences
        /// for the current selection.
        /// </summary>
        public void printerMenu_PrintingPreferences_Click(object sender, EventArgs e)
        {
            Actions.OpenPrintingPreferences(CurrentSelection);
        }
        private void printerMenu_Connect_Click(object sender, EventArgs e)
        {
            Actions.ConnectPrinter(CurrentSelection);
        }
        // for backwards compatibility, this method could be called by third party code 
        public void printerMenu_Rename_Click(object sender, EventArgs e)
        {
            // Works on the first selected row: unlocks its name item, saves the current name for
            // rollback and starts inline editing on the name column. The outcome arrives in
            // printersReport_ValueChanged, or in printersReport_EditCanceled if the edit is
            // abandoned.
            ReportRecordItem nameItem = (printersReport.SelectedRows[0].Record)[0];
            nameItem.Editable = true;
            nameItem.Focusable = true;
			_oldName = nameItem.Value as string;

            printersReport.EditItem(printersReport.SelectedRows[0], columnName);
        }
        private void printerMenu_Delete_Click(object sender, EventArgs e)
        {
            Actions.DeletePrinter(CurrentSelection);
        }
        private void printerMenu_Print_WindowsTestPage_Click(object sender, EventArgs e)
        {
            Actions.PrintWindowsTestPage(CurrentSelection);
        }
        private void printerMenu_Print_TestLabel_Click(object sender, EventArgs e)
        {
            Actions.PrintSimpleTestPage(CurrentSelection);
        }
        private void printerMenu_Print_PrinterTestPage_Click(object sender, EventArgs e)
        {
            Actions.TestInternal(CurrentSelection);
        }
        private void printerMenu_Print_BlankLabel_Click(object sender, EventArgs e)
        {
            Actions.PrintBlankPage(CurrentSelection);
        }
        private void printerMenu_Print_SupportedFonts_Click(object sender, EventArgs e)
        {
            Actions.PrintSupportedFonts(CurrentSelection);
        }
        private void printerMenu_Print_SupportedBarCodes_Click(object sender, EventArgs e)
        {
            Actions.PrintSupportedBarCodes(CurrentSelection);
        }
        private void printerMenu_Print_FileList_Click(object sender, EventArgs e)
        {
            Actions.PrintFileList(CurrentSelection);
        }
        private void printerMenu_Print_FormatList_Click(object sender, EventArgs e)
        {
            Actions.PrintFormatList(CurrentSelection);
        }
        private void printerMenu_Print_GraphicsList_Click(object sender, EventArgs e)
        {
            Actions.PrintGraphicsList(CurrentSelection);
        }
        private void printerMenu_Print_FontList_Click(object sender, EventArgs e)
        {
            Actions.PrintFontList(CurrentSelection);
        }
        private void printerMenu_Print_Configuration_Click(object sender, EventArgs e)
        {
            Actions.PrintConfiguration(CurrentSelection);
        }
        private void printerMenu_Maintenance_Cut_Click(object sender, EventArgs e)
        {
            Actions.Cut(CurrentSelection);
        }
        private void printerMenu_Maintenance_Feed_Click(object sender, EventArgs e)
        {
            Actions.Feed(CurrentSelection);
        }
        private void printerMenu_Maintenance_ResetPrinter_Click(object sender, EventArgs e)
        {
            Actions.Reset(CurrentSelection);
        }
        private void printerMenu_Maintenance_FlushCache_Click(object sender, EventArgs e)
        {
            Actions.FlushCache(CurrentSelection);
        }
        private void printerMenu_Maintenance_PrintSensorProfile_Click(object sender, EventArgs e)
        {
            Actions.PrintSensorProfile(CurrentSelection);
        }
        private void printerMenu_Maintenance_SetLabelLength_Click(object sender, EventArgs e)
        {
            Actions.SetLabelLength(CurrentSelection);
        }
        private void printerMenu_Maintenance_RunCalibration_Click(object sender, EventArgs e)
        {
            Actions.Calibrate(CurrentSelection);
        }
        private void printerMenu_Maintenance_SendFile_Click(object sender, EventArgs e)
        {
            Actions.SendFileToPrinter(CurrentSelection);
        }

        // for backwards compatibility, this method could be called by third party code 
        public void printerMenu_PrinterProperties_Click(object sender, EventArgs e)
        {
            // The pane is passed along with the selection so the properties action has this
            // control to work from.
            Actions.OpenProperties(CurrentSelection, this);
        }
        private void printerMenu_GroupBy_UserDefined_Click(object sender, EventArgs e)
        {
            // Flips group box visibility using the check state set when the menu opened.
            printersReport.ShowGroupBox = !printerMenu_GroupBy_UserDefined.Checked;
        }
        private void printerMenu_Group_None_Click(object sender, EventArgs e)
        {
            // An empty column list removes all grouping.
            reportHelper.GroupBy(new int[0]);
        }
        private void printerMenu_GroupBy_Server_Click(object sender, EventArgs e)
        {
            reportHelper.GroupBy(ColumnIndex.Server);
        }
        private void printerMenu_GroupBy_Location_Click(object sender, EventArgs e)
        {
            reportHelper.GroupBy(ColumnIndex.Location);
        }
        private void printerMenu_ExpandAll_Groups_Click(object sender, EventArgs e)
        {
            reportHelper.ExpandAllGroups();
        }
        private void printerMenu_CollapseAll_Groups_Click(object sender, EventArgs e)
        {
            reportHelper.CollapseAllGroups();
        }

        /// <summary>
        /// Only edits of the name column are handled. Unless a data update set _cancelRename during
        /// the edit, the new text is sent to Actions.RenamePrinter for the selection; a
        /// PrintScriptFailException puts the saved old name back, and other exceptions are only
        /// traced. Either way a pending cancel flag is consumed, the item is locked again and the
        /// view redrawn.
        /// </summary>
        private void printersReport_ValueChanged(object sender, AxXtremeReportControl._DReportControlEvents_ValueChangedEvent e)
        {
            if (e.column == columnName)
            {
                if (_cancelRename == false)
                {
                    try
                    {
                        List<string> selection = CurrentSelection;

                        Actions.RenamePrinter(selection, (e.item as ReportRecordItem).Value as string);
                    }
                    catch (PrintScriptFailException)
                    {
                        (e.item as ReportRecordItem).Value = _oldName;
                    }
                    catch (Exception exception)
                    {
                        if (TraceControl.TraceLevelSwitch.TraceError)
                        {
                            Trace.TraceError("printersReport_ValueChanged  Exception message: {0}\n", exception.Message);
                        }
                    }
                }
                else
                {
                    _cancelRename = false;
                }

                (e.item as ReportRecordItem).Editable = false;
                (e.item as ReportRecordItem).Focusable = false;
                reportHelper.RedrawChanges();
            }
        }

        /// <summary>
        /// Double-clicking a row opens properties for the whole current selection, the same as the
        /// Properties menu entry.
        /// </summary>
        private void printersReport_RowDblClick(object sender, AxXtremeReportControl._DReportControlEvents_RowDblClickEvent e)
        {
            Actions.OpenProperties(CurrentSelection, this);
        }

        /// <summary>
        /// Delete passes the selection straight to Actions.DeletePrinter; F2 starts the same inline
        /// rename as the menu, but only when RenamePrinterAllowed accepts the selection.
        /// </summary>
        private void printersReport_KeyDownEvent(object sender, AxXtremeReportControl._DReportControlEvents_KeyDownEvent e)
        {
            if (e.keyCode == (int)Keys.Delete)
            {
                Actions.DeletePrinter(CurrentSelection);
            }
            else if (e.keyCode == (int)Keys.F2)
            {
                if (Actions.RenamePrinterAllowed(CurrentSelection))
                {
                    printerMenu_Rename_Click(null, null);
                }
            }
        }

        /// <summary>
        /// An abandoned edit locks the name item again so it can't be edited by clicking until
        /// rename is chosen once more.
        /// </summary>
        private void printersReport_EditCanceled(object sender, AxXtremeReportControl._DReportControlEvents_EditCanceledEvent e)
        {
            (e.item as ReportRecordItem).Editable = false;
            (e.item as ReportRecordItem).Focusable = false;
            reportHelper.RedrawChanges();
        }

        //-------------------------------------------
        // Internal member functions
        //-------------------------------------------
        internal void EnforceLicense()
        {
            // Without usage tracking licensed, the meter column is hidden and taken out of the
            // field chooser. Without the PC print client feature the shared filter is limited to
            // local printers and its states recomputed; rows follow the new states when visibility
            // is next applied, as in UpdateViewStates or a record update.
            if (Licensing.IsFeatureLicensed(Licensing.MaestroFeature.BtInventoryUsageTracking) == false)
            {
                printersReport.Columns[ColumnIndex.UsageMeter].ShowInFieldChooser = false;
                printersReport.Columns[ColumnIndex.UsageMeter].Visible            = false;
            }
            if (Licensing.IsFeatureLicensed(Licensing.MaestroFeature.MaestroMonitorPcPrintClient) == false)
            {
                ViewFilter vf = ViewFilter.Instance;
                vf.LocalPrintersOnly = true;
                vf.UpdatePrinterFilterState();
            }
        }

    }
}
