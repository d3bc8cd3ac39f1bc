/*
 * Shows inventory item definitions in a report grid and keeps that grid in step with the shared
 * inventory data held by the inventory manager. Each record is keyed by its item guid through the
 * report helper and holds seven cells in a fixed order: description, part number, notes, total
 * stock, attributes, type and category. AddRecord fills those cells and the UpdateRecord overloads
 * patch them by index. Incoming data sets go through UpdateView, which removes rows flagged as
 * deleted before it adds or refreshes the others, then redraws once. Context menu handlers hand
 * their work to Actions and then refresh the affected records, while selection changes publish a
 * single selected guid to MainForm.Information.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Maestro.Application.ApplicationCommon;
using Maestro.Application.Controls;
using Maestro.Application.Drawing;
using Maestro.Library;
using Maestro.Library.Networking;
using Seagull.Security;
using XtremeReportControl;

namespace Maestro.Application.Inventory
{
    public class InventoryPane : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Serves two purposes: it is the section name under which view settings are loaded and
        /// saved, and it is the drag-drop name passed to EnableDragDrop.
        /// </summary>
        public const string ViewSectionName = "InventoryPane";

        private System.ComponentModel.IContainer components;
        private AxXtremeReportControl.AxReportControl inventoryReport;
        private System.Windows.Forms.ContextMenuStrip inventoryMenu;
        private System.Windows.Forms.ToolStripMenuItem inventoryMenu_New;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem inventoryMenu_Edit;
        private System.Windows.Forms.ToolStripMenuItem inventoryMenu_RecieveItem;
        private System.Windows.Forms.ToolStripMenuItem inventoryMenu_UseItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem inventoryMenu_Delete;
        private System.Windows.Forms.ToolStripMenuItem inventoryMenu_Fields;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem inventoryMenu_GroupBy;
        private System.Windows.Forms.ToolStripMenuItem inventoryMenu_ExpandAllGroups;
        private System.Windows.Forms.ToolStripMenuItem inventoryMenu_CollapseAllGroups;
        private System.Windows.Forms.ToolStripMenuItem inventoryMenu_GroupBy_None;
        private System.Windows.Forms.ToolStripMenuItem inventoryMenu_GroupBy_CategoryAndType;
        private System.Windows.Forms.ToolStripMenuItem inventoryMenu_GroupBy_Category;
        private System.Windows.Forms.ToolStripMenuItem inventoryMenu_GroupBy_Type;
        private System.Windows.Forms.ToolStripMenuItem inventoryMenu_ReceiveByPartNumber;
        private System.Windows.Forms.ToolStripMenuItem inventoryMenu_View;

        /// <summary>
        /// Wraps inventoryReport and maps each record to its item guid string. FindRecord,
        /// DeleteRecord and Selection all work through that mapping.
        /// </summary>
        private readonly ReportControlHelper<string> reportHelper;
        private ReportColumn columnDescription;
        private ReportColumn columnPartNumber;
        private ReportColumn columnNotes;
        private ReportColumn columnTotalStock;
        private ReportColumn columnAttributes;
        private ReportColumn columnType;
        private ReportColumn columnCategory;

        /// <summary>
        /// Taken from the singleton when the pane is constructed. It supplies the definition rows,
        /// inventory rows and association rows read by this pane.
        /// </summary>
        InventoryManager _inventoryManager = InventoryManager.Instance;
        /// <summary>
        /// Holds the total stock per item guid. AddRecord writes an entry only when the total is
        /// above zero, and DeleteRows removes the entry when the item is deleted.
        /// </summary>
        Dictionary<string, int> _inventoryCounts = new Dictionary<string, int>();

        public InventoryPane()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which creates inventoryReport, and before
            // InitializeView, which calls into reportHelper.
            reportHelper = new ReportControlHelper<string>(inventoryReport);
            InitializeView();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the context menu, its Group By submenu, the two file dialogs and the report
        /// control. It wires their events and applies text and layout from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InventoryPane));
            this.inventoryMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.inventoryMenu_New = new System.Windows.Forms.ToolStripMenuItem();
            this.inventoryMenu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.inventoryMenu_ReceiveByPartNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.inventoryMenu_RecieveItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inventoryMenu_UseItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.inventoryMenu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.inventoryMenu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.inventoryMenu_Fields = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.inventoryMenu_GroupBy = new System.Windows.Forms.ToolStripMenuItem();
            this.inventoryMenu_GroupBy_None = new System.Windows.Forms.ToolStripMenuItem();
            this.inventoryMenu_GroupBy_Type = new System.Windows.Forms.ToolStripMenuItem();
            this.inventoryMenu_GroupBy_Category = new System.Windows.Forms.ToolStripMenuItem();
            this.inventoryMenu_GroupBy_CategoryAndType = new System.Windows.Forms.ToolStripMenuItem();
            this.inventoryMenu_ExpandAllGroups = new System.Windows.Forms.ToolStripMenuItem();
            this.inventoryMenu_CollapseAllGroups = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.inventoryReport = new AxXtremeReportControl.AxReportControl();
            this.inventoryMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inventoryReport)).BeginInit();
            this.SuspendLayout();
            // 
            // inventoryMenu
            // 
            this.inventoryMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.inventoryMenu_New,
            this.inventoryMenu_Edit,
            this.toolStripSeparator2,
            this.inventoryMenu_ReceiveByPartNumber,
            this.inventoryMenu_RecieveItem,
            this.inventoryMenu_UseItem,
            this.toolStripMenuItem1,
            this.inventoryMenu_Delete,
            this.toolStripSeparator1,
            this.inventoryMenu_View,
            this.inventoryMenu_Fields,
            this.toolStripMenuItem2,
            this.inventoryMenu_GroupBy,
            this.inventoryMenu_ExpandAllGroups,
            this.inventoryMenu_CollapseAllGroups});
            this.inventoryMenu.Name = "inventoryMenu";
            resources.ApplyResources(this.inventoryMenu, "inventoryMenu");
            this.inventoryMenu.Opening += new System.ComponentModel.CancelEventHandler(this.inventoryMenu_Opening);
            // 
            // inventoryMenu_New
            // 
            this.inventoryMenu_New.Name = "inventoryMenu_New";
            resources.ApplyResources(this.inventoryMenu_New, "inventoryMenu_New");
            this.inventoryMenu_New.Click += new System.EventHandler(this.inventoryMenu_NewItem_Click);
            // 
            // inventoryMenu_Edit
            // 
            this.inventoryMenu_Edit.Name = "inventoryMenu_Edit";
            resources.ApplyResources(this.inventoryMenu_Edit, "inventoryMenu_Edit");
            this.inventoryMenu_Edit.Click += new System.EventHandler(this.inventoryMenu_Edit_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // inventoryMenu_ReceiveByPartNumber
            // 
            this.inventoryMenu_ReceiveByPartNumber.Name = "inventoryMenu_ReceiveByPartNumber";
            resources.ApplyResources(this.inventoryMenu_ReceiveByPartNumber, "inventoryMenu_ReceiveByPartNumber");
            this.inventoryMenu_ReceiveByPartNumber.Click += new System.EventHandler(this.inventoryMenu_ReceiveByPartNumber_Click);
            // 
            // inventoryMenu_RecieveItem
            // 
            this.inventoryMenu_RecieveItem.Name = "inventoryMenu_RecieveItem";
            resources.ApplyResources(this.inventoryMenu_RecieveItem, "inventoryMenu_RecieveItem");
            this.inventoryMenu_RecieveItem.Click += new System.EventHandler(this.inventoryMenu_ReceiveItem_Click);
            // 
            // inventoryMenu_UseItem
            // 
            this.inventoryMenu_UseItem.Name = "inventoryMenu_UseItem";
            resources.ApplyResources(this.inventoryMenu_UseItem, "inventoryMenu_UseItem");
            this.inventoryMenu_UseItem.Click += new System.EventHandler(this.inventoryMenu_UseItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // inventoryMenu_Delete
            // 
            this.inventoryMenu_Delete.Name = "inventoryMenu_Delete";
            resources.ApplyResources(this.inventoryMenu_Delete, "inventoryMenu_Delete");
            this.inventoryMenu_Delete.Click += new System.EventHandler(this.inventoryMenu_Delete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // inventoryMenu_View
            // 
            this.inventoryMenu_View.Name = "inventoryMenu_View";
            resources.ApplyResources(this.inventoryMenu_View, "inventoryMenu_View");
            // 
            // inventoryMenu_Fields
            // 
            this.inventoryMenu_Fields.Name = "inventoryMenu_Fields";
            resources.ApplyResources(this.inventoryMenu_Fields, "inventoryMenu_Fields");
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // inventoryMenu_GroupBy
            // 
            this.inventoryMenu_GroupBy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.inventoryMenu_GroupBy_None,
            this.inventoryMenu_GroupBy_Type,
            this.inventoryMenu_GroupBy_Category,
            this.inventoryMenu_GroupBy_CategoryAndType});
            this.inventoryMenu_GroupBy.Name = "inventoryMenu_GroupBy";
            resources.ApplyResources(this.inventoryMenu_GroupBy, "inventoryMenu_GroupBy");
            // 
            // inventoryMenu_GroupBy_None
            // 
            this.inventoryMenu_GroupBy_None.Name = "inventoryMenu_GroupBy_None";
            resources.ApplyResources(this.inventoryMenu_GroupBy_None, "inventoryMenu_GroupBy_None");
            this.inventoryMenu_GroupBy_None.Click += new System.EventHandler(this.inventoryMenu_GroupBy_None_Click);
            // 
            // inventoryMenu_GroupBy_Type
            // 
            this.inventoryMenu_GroupBy_Type.Name = "inventoryMenu_GroupBy_Type";
            resources.ApplyResources(this.inventoryMenu_GroupBy_Type, "inventoryMenu_GroupBy_Type");
            this.inventoryMenu_GroupBy_Type.Click += new System.EventHandler(this.inventoryMenu_GroupBy_Type_Click);
            // 
            // inventoryMenu_GroupBy_Category
            // 
            this.inventoryMenu_GroupBy_Category.Name = "inventoryMenu_GroupBy_Category";
            resources.ApplyResources(this.inventoryMenu_GroupBy_Category, "inventoryMenu_GroupBy_Category");
            this.inventoryMenu_GroupBy_Category.Click += new System.EventHandler(this.inventoryMenu_GroupBy_Category_Click);
            // 
            // inventoryMenu_GroupBy_CategoryAndType
            // 
            this.inventoryMenu_GroupBy_CategoryAndType.Name = "inventoryMenu_GroupBy_CategoryAndType";
            resources.ApplyResources(this.inventoryMenu_GroupBy_CategoryAndType, "inventoryMenu_GroupBy_CategoryAndType");
            this.inventoryMenu_GroupBy_CategoryAndType.Click += new System.EventHandler(this.inventoryMenu_GroupBy_CategoryAndType_Click);
            // 
            // inventoryMenu_ExpandAllGroups
            // 
            this.inventoryMenu_ExpandAllGroups.Name = "inventoryMenu_ExpandAllGroups";
            resources.ApplyResources(this.inventoryMenu_ExpandAllGroups, "inventoryMenu_ExpandAllGroups");
            this.inventoryMenu_ExpandAllGroups.Click += new System.EventHandler(this.inventoryMenu_ExpandAllGroups_Click);
            // 
            // inventoryMenu_CollapseAllGroups
            // 
            this.inventoryMenu_CollapseAllGroups.Name = "inventoryMenu_CollapseAllGroups";
            resources.ApplyResources(this.inventoryMenu_CollapseAllGroups, "inventoryMenu_CollapseAllGroups");
            this.inventoryMenu_CollapseAllGroups.Click += new System.EventHandler(this.inventoryMenu_CollapseAllGroups_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "xml";
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            this.openFileDialog.InitialDirectory = "C:\\";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "xml";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            this.saveFileDialog.InitialDirectory = "C:\\";
            // 
            // inventoryReport
            // 
            resources.ApplyResources(this.inventoryReport, "inventoryReport");
            this.inventoryReport.Name = "inventoryReport";
            this.inventoryReport.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("inventoryReport.OcxState")));
            this.inventoryReport.RowDblClick += new AxXtremeReportControl._DReportControlEvents_RowDblClickEventHandler(this.inventoryReport_RowDblClick);
            this.inventoryReport.SelectionChanged += new System.EventHandler(this.inventoryReport_SelectionChanged);
            this.inventoryReport.BeginDrag += new AxXtremeReportControl._DReportControlEvents_BeginDragEventHandler(this.inventoryReport_BeginDrag);
            this.inventoryReport.KeyDownEvent += new AxXtremeReportControl._DReportControlEvents_KeyDownEventHandler(this.inventoryReport_KeyDownEvent);
            // 
            // InventoryPane
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.inventoryReport);
            this.Name = "InventoryPane";
            this.inventoryMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.inventoryReport)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Initializes the column layout for the view.
        /// </summary>
        public void InitializeView()
        {
            // Create report columns
            columnDescription = inventoryReport.Columns.Add(ColumnIndex.Description,
                Maestro.Application.Properties.Resources._Description, 80, true);

            // The column id passed to Columns.Add comes from ColumnIndex. It must equal the
            // position at which AddRecord appends the matching cell, because the report shows
            // record item N in the column whose index is N.
            columnPartNumber = inventoryReport.Columns.Add(ColumnIndex.PartNumber,
                Maestro.Application.Properties.Resources._PartNumber, 40, true);

            columnNotes = inventoryReport.Columns.Add(ColumnIndex.Notes,
                Maestro.Application.Properties.Resources._Notes, 80, true);

            columnTotalStock = inventoryReport.Columns.Add(ColumnIndex.TotalStock,
                Maestro.Application.Properties.Resources._TotalStock, 20, true);

            columnAttributes = inventoryReport.Columns.Add(ColumnIndex.Attributes,
                Maestro.Application.Properties.Resources._Attributes, 80, true);

            columnType = inventoryReport.Columns.Add(ColumnIndex.Type,
                Maestro.Application.Properties.Resources._Type, 40, true);

            columnCategory = inventoryReport.Columns.Add(ColumnIndex.Category,
                Maestro.Application.Properties.Resources._Category, 40, true);

            // Show default columns
            columnDescription.Visible = true;
            columnPartNumber.Visible = true;
            columnNotes.Visible = true;
            columnTotalStock.Visible = true;
            columnType.Visible = true;
            // Category and Attributes start hidden but are still filled for every record, so
            // showing them through the Fields menu needs no reload.
            columnCategory.Visible = false;
            columnAttributes.Visible = false;

            // Some columns should be required
            columnDescription.AllowRemove = false;

            // Some columns should not be grouped
            columnDescription.Groupable = false;
            // With Description, these columns are kept out of grouping. The Group By menu offers
            // only Type and Category, which are left groupable.
            columnPartNumber.Groupable = false;
            columnAttributes.Groupable = false;

            // Sets the selection behavior.
            inventoryReport.MultipleSelection = true;

            // Sort by description by default.
            inventoryReport.SortOrder.Add(columnDescription);
            // Within a group, records fall back to description order. Grouping by Type is the
            // initial layout, which inventoryMenu_Opening reports as GroupBy.Type.
            reportHelper.SecondarySortOrder = ColumnIndex.Description;
            reportHelper.GroupBy(ColumnIndex.Type);

            // Attach the context menu
            reportHelper.AttachContextMenu(inventoryMenu);

            // The View submenu is refreshed on every menu opening through UpdateViewMenu. The
            // Fields submenu is made available only when the menu is opened on the pane rather
            // than on a row.
            reportHelper.InitializeViewMenu(inventoryMenu_View);
            reportHelper.InitializeFieldsMenu(inventoryMenu_Fields,
                Maestro.Application.Properties.Resources._InventoryFields);

            // Only copy drags are allowed. BeginDrag records what is being dragged in DragTracker.
            inventoryReport.EnableDragDrop(InventoryPane.ViewSectionName, XTPReportDragDrop.xtpReportAllowDragCopy);
            inventoryReport.ContextMenuStrip = this.inventoryMenu;
            inventoryReport.SendContextMenuForWholeHeaderArea = true;

            // Registers the three icons that GetInventoryIcon can return, so the ids it sets on
            // description cells resolve to images.
            reportHelper.AddIcon((int)Icons.Media);
            reportHelper.AddIcon((int)Icons.InventoryItem_PigmentCategory);
            reportHelper.AddIcon((int)Icons.Hardware);

            inventoryMenu_Delete.Image = ImageManager.GetMenuImage((int)Icons.Delete);
        }

        /// <summary>
        /// Creates an XML property exchange in loading mode, passing true, and fills it from the
        /// stored settings for viewName. The report is changed only when that load succeeds, so a
        /// view with no stored settings keeps the layout from InitializeView.
        /// </summary>
        public void LoadView(string viewName)
        {
            ReportControlGlobalSettings ViewSettings = new XtremeReportControl.ReportControlGlobalSettingsClass();
            PropExchange PropExchange = ViewSettings.CreatePropExchange();
            PropExchange.CreateAsXML(true, InventoryPane.ViewSectionName);

            if (Maestro.Application.ViewSettings.LoadViewProperties(viewName, InventoryPane.ViewSectionName, PropExchange))
            {
                reportHelper.DoPropExchange(PropExchange);
            }
        }

        /// <summary>
        /// The same exchange as LoadView but in storing mode, passing false. The helper writes the
        /// current report layout into the exchange, which is then persisted under viewName.
        /// </summary>
        public void SaveView(string viewName)
        {
            ReportControlGlobalSettings viewSettings = new XtremeReportControl.ReportControlGlobalSettingsClass();
            PropExchange PropExchange = viewSettings.CreatePropExchange();
            PropExchange.CreateAsXML(false, InventoryPane.ViewSectionName);
            reportHelper.DoPropExchange(PropExchange);
            Maestro.Application.ViewSettings.SaveViewProperties(viewName, InventoryPane.ViewSectionName, PropExchange);
        }

        public void ShowPaneContextMenu(Point screenLocation)
        {
            reportHelper.ShowContextMenu(screenLocation);
        }

        public void OnPaneActivated()
        {
            // Only one case changes anything: exactly one item is selected and it equals the
            // current global selection, and then the same guid is assigned again. With zero or
            // several items selected, or a different guid, nothing changes.
            List<string> selection = CurrentSelection;
            
            if (selection.Count == 1  &&  MainForm.Information.SelectedInventory == selection[0])
            {
                MainForm.Information.SelectedInventory = selection[0];
            }
        }

        /// <summary>
        /// Clean up resources.
        /// </summary>
        public void OnPaneClosed()
        {
            // Clears both the grid selection and the global selected item, so no guid from this
            // pane stays published after it closes.
            inventoryReport.SelectedRows.DeleteAll();
            MainForm.Information.SelectedInventory = null;
        }

        /// <summary>
        /// Adds an item to the inventory view.
        /// </summary>
        public void AddItem(NetworkDataSet.ItemDefinitionRow newRow)
        {
            // Record creation and redraw are kept as separate steps, so AddRecord alone can be
            // called in loops and a single RedrawChanges follows.
            AddRecord(newRow);
            reportHelper.RedrawChanges();
        }

        public void UpdateItems(List<string> selection)
        {
            // Only the first guid is used to fetch the definition row. An empty list throws at
            // selection[0].
            NetworkDataSet.ItemDefinitionRow row = _inventoryManager.FindItemDefinitionRow(selection[0]);
            if (row != null)
            {
                ReportRecord record;
                // The record to update is taken from the grid selection, not looked up by guid.
                // When the first selected row is a group header, the second selected row supplies
                // the record.
                if (inventoryReport.SelectedRows.get_Row(0).GroupRow)
                {
                    record = inventoryReport.SelectedRows.get_Row(1).Record;
                }
                else
                {
                    record = inventoryReport.SelectedRows.get_Row(0).Record;
                }

                UpdateRecord(record, row);
                reportHelper.RedrawChanges();
            }
        }

        public void DeleteItems(List<string> selection)
        {
            // The global selection is cleared before the records go, so no other part of the
            // application keeps a guid whose record was removed.
            MainForm.Information.SelectedInventory = null;
            foreach (string itemGuid in selection)
            {
                this.reportHelper.DeleteRecord(itemGuid);
            }

            reportHelper.RedrawChanges();
        }

        public void UpdateView(NetworkDataSet updateSet)
        {
            try
            {
                // Deleted rows are processed first. UpdateRows then sees only the remaining
                // records, and RedrawChanges runs once for both passes.
                DeleteRows(updateSet);
                UpdateRows(updateSet);
                this.reportHelper.RedrawChanges();
            }
            catch (Exception ex)
            {
                // An exception here stops the update part way and skips RedrawChanges. It is only
                // logged, and only when the trace switch allows errors.
                if (TraceControl.TraceLevelSwitch.TraceError)
                    Trace.TraceError("InventoryPane.UpdateView   Exception message {0}\n", ex.Message);
            }
        }

        public void ClearView()
        {
            this.reportHelper.ClearRecords();
            this.reportHelper.RedrawChanges();
            MainForm.Information.SelectedInventory = null;
        }

        void DeleteRows(NetworkDataSet updateSet)
        {
            // The DataTable filter matches rows whose Deleted column equals true. The as cast
            // gives null if the returned array is not the typed row array, and then the method
            // returns without touching the grid.
            string criteria = "Deleted = 'true'";
            NetworkDataSet.ItemDefinitionRow[] deletedRows = updateSet.ItemDefinition.Select(criteria) as NetworkDataSet.ItemDefinitionRow[];
            if (deletedRows == null)
                return;

            if (deletedRows.Length == 0)
                return;

            foreach (NetworkDataSet.ItemDefinitionRow row in deletedRows)
            {
                string itemGuid = row.ItemGuid;
                // Removes both the grid record and any cached stock total for the guid, so a
                // deleted item leaves no count behind.
                this.reportHelper.DeleteRecord(itemGuid);
                if (_inventoryCounts.ContainsKey(itemGuid))
                    _inventoryCounts.Remove(itemGuid);
            }
        }

        void UpdateRows(NetworkDataSet updateSet)
        {
            string criteria = "Deleted = 'false'";
            // Each definition row not flagged as deleted either refreshes the record with the same
            // guid or, when no such record exists, is added as a new one.
            NetworkDataSet.ItemDefinitionRow[] updatedRows = updateSet.ItemDefinition.Select(criteria) as NetworkDataSet.ItemDefinitionRow[];

            foreach (NetworkDataSet.ItemDefinitionRow row in updatedRows)
            {
                string itemGuid = row.ItemGuid;
                ReportRecord record = reportHelper.FindRecord(itemGuid);

                if (record != null)
                {
                    UpdateRecord(record, row);
                    continue;
                }

                // Rows that are not in the view yet are new.
                AddRecord(row);
            }

            // Handle changes to item inventory.
            List<string> itemGuids = new List<string>();
            {
                // An item can have several inventory rows, for example one per location.
                // GenerateInventoryStrings totals all of them from the manager in one call, so
                // itemGuids makes sure each item is recomputed only once. With two rows for item
                // A, the first triggers the refresh and the second is skipped. Items with no
                // record are not added to the list, so each of their rows repeats the lookup.
                NetworkDataSet.ItemInventoryRow[] rows = updateSet.ItemInventory.Select() as NetworkDataSet.ItemInventoryRow[];
                foreach (NetworkDataSet.ItemInventoryRow row in rows)
                {
                    string itemGuid = row.ItemGuid;
                    if (!itemGuids.Contains(itemGuid))
                    {
                        // Find the record.
                        ReportRecord record = reportHelper.FindRecord(itemGuid);

                        // If the row is in the view, update it.
                        if (record != null)
                        {
                            UpdateRecord(record, row);
                            itemGuids.Add(itemGuid);
                        }
                    }
                }
            }

            // Handle changes to item type rows.
            {
                // Uses the same not-deleted filter as the definitions. Each type row scans every
                // record and compares it by the text in cell 5, so the work grows with types times
                // records.
                NetworkDataSet.ItemTypeRow[] rows = updateSet.ItemType.Select(criteria) as NetworkDataSet.ItemTypeRow[];
                foreach (NetworkDataSet.ItemTypeRow row in rows)
                {
                    string itemTypeName = row.Type;

                    // Find all the records that use the type.
                    foreach (ReportRecord record in inventoryReport.Records)
                    {
                        // Cell 5 holds the type text written by AddRecord or UpdateRecord. A
                        // record matches only when that text equals row.Type exactly.
                        if (record[5].Value.ToString() == itemTypeName)
                        {
                            UpdateRecord(record, row);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses the XML in the Attributes column and formats each Attribute element as "Name:
        /// Value". The cell text joins these with "; " and the tooltip joins them with newlines.
        /// For Width=10 and Finish=Gloss the cell shows "Width: 10; Finish: Gloss" and the tooltip
        /// shows two lines. A null Attributes column yields two empty strings, and malformed XML
        /// makes LoadXml throw an XmlException back to the caller.
        /// </summary>
        void GenerateAttributeString(NetworkDataSet.ItemDefinitionRow row, out string attributeText, out string attributeToolTip)
        {
            attributeText = "";
            attributeToolTip = "";
            StringBuilder builder1 = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();

            if (!row.IsAttributesNull())
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(row.Attributes);
                XmlNodeList nodes = doc.GetElementsByTagName("Attribute");

                foreach (XmlElement node in nodes)
                {
                    // A separator goes before every entry except the first, so neither string
                    // starts or ends with one.
                    if (builder1.Length > 0) builder1.Append("; ");
                    if (builder2.Length > 0) builder2.Append("\n");

                    // GetAttribute returns an empty string for a missing XML attribute, so an
                    // element without a Value still produces "Name: ".
                    string value = string.Format("{0}: {1}",
                        node.GetAttribute("Name"),
                        node.GetAttribute("Value")
                        );

                    builder1.Append(value);
                    builder2.Append(value);
                }

                attributeText = builder1.ToString();
                attributeToolTip = builder2.ToString();
            }
        }

        /// <summary>
        /// Adds up Quantity over the item's inventory rows that are not flagged as deleted and
        /// builds one "Location: Quantity" tooltip line per counted row. Rows A=5, B=3 and a
        /// deleted C=2 give a total of 8 and the tooltip "A: 5\nB: 3". A null result from the
        /// manager leaves 0 and an empty tooltip.
        /// </summary>
        void GenerateInventoryStrings(string itemGuid, out string inventoryToolTip, out int inventoryTotal)
        {
            inventoryToolTip = "";
            inventoryTotal = 0;
            StringBuilder builder = new StringBuilder();
            NetworkDataSet.ItemInventoryRow[] rows = this._inventoryManager.FindItemInventoryRows(itemGuid);
            int quantity = 0;

            if (rows != null)
            {
                foreach (NetworkDataSet.ItemInventoryRow row in rows)
                {
                    if (!row.Deleted)
                    {
                        quantity += row.Quantity;

                        if (builder.Length > 0) builder.Append("\n");

                        string value = string.Format("{0}: {1}",
                            row.Location,
                            row.Quantity
                            );

                        builder.Append(value);
                    }
                }

                inventoryToolTip = builder.ToString();
                inventoryTotal = quantity;
            }
        }

        /// <summary>
        /// Each field appends exactly one item, in both its null and non-null branch, so a record
        /// always ends up with seven cells at the ColumnIndex positions. The UpdateRecord overloads
        /// rely on those positions.
        /// </summary>
        void AddRecord(NetworkDataSet.ItemDefinitionRow row)
        {
            ReportRecord record = reportHelper.AddRecord(row.ItemGuid);

            ReportRecordItem record0 = record.AddItem(row.IsDescriptionNull() ? "" : row.Description);
            record0.Icon = GetInventoryIcon(row);
            record.AddItem(row.IsPartNumberNull() ? "" : row.PartNumber);
            record.AddItem(row.IsNotesNull() ? "" : row.Notes);

            string inventoryToolTip = "";
            int quantity = 0;
            GenerateInventoryStrings(row.ItemGuid, out inventoryToolTip, out quantity);

            // A total of zero or less shows as "0", with no tooltip and no _inventoryCounts entry.
            if (quantity > 0)
            {
                _inventoryCounts[row.ItemGuid] = quantity;
                ReportRecordItem record3 = record.AddItem(quantity.ToString());

                if (inventoryToolTip.Length > 0)
                {
                    record3.Tooltip = inventoryToolTip;
                }
            }
            else
            {
                record.AddItem("0");
            }

            string attributeText = "";
            string attributeToolTip = "";
            GenerateAttributeString(row, out attributeText, out attributeToolTip);
            // The attributes cell is always appended to keep the column positions aligned. It gets
            // a tooltip only when there is attribute text.
            ReportRecordItem record4 = record.AddItem(attributeText);

            if (attributeText.Length > 0)
            {
                record4.Tooltip = attributeToolTip;
            }

            if (!row.IsTypeNull())
            {
                ReportRecordItem record5 = record.AddItem(InventoryUtility.GetLocalizedItemType(row.Type));
                // The sort priority comes from the item's category through GetTypeSortPriority,
                // not from the type itself.
                record5.SortPriority = GetTypeSortPriority(row);
            }
            else
            {
                record.AddItem("");
            }

            if (!row.IsCategoryNull())
            {
                record.AddItem(InventoryUtility.GetLocalizedItemCategory(row.Category));
            }
            else
            {
                record.AddItem("");
            }
        }

        /// <summary>
        /// Compares each cell's current text with the new value and writes only the cells that
        /// differ. Each write marks the record changed for the next RedrawChanges. A null part
        /// number or null notes leaves the old cell text in place instead of clearing it.
        /// </summary>
        private void UpdateRecord(ReportRecord record, NetworkDataSet.ItemDefinitionRow row)
        {
            string value = row.Description;
            if (record[0].Value.ToString() != value)
            {
                record[0].Value = value;
                reportHelper.RecordChanged(record);
            }

            if (!row.IsPartNumberNull())
            {
                value = row.PartNumber;
                if (record[1].Value.ToString() != value)
                {
                    record[1].Value = value;
                    reportHelper.RecordChanged(record);
                }
            }

            if (!row.IsNotesNull())
            {
                value = row.Notes;
                if (record[2].Value.ToString() != value)
                {
                    record[2].Value = value;
                    reportHelper.RecordChanged(record);
                }
            }

            string attributeText = "";
            string attributeToolTip = "";
            GenerateAttributeString(row, out attributeText, out attributeToolTip);

            // Text and tooltip are replaced together, but only when the visible text differs.
            if (record[4].Value.ToString() != attributeText)
            {
                record[4].Value = attributeText;
                record[4].Tooltip = attributeToolTip;
                reportHelper.RecordChanged(record);
            }

            // Type and category are compared in localized form, the same form AddRecord writes.
            string type = InventoryUtility.GetLocalizedItemType(row.Type);
            if (record[5].Value.ToString() != type)
            {
                record[5].Value = type;
                record[5].SortPriority = GetTypeSortPriority(row);
                reportHelper.RecordChanged(record);
            }

            string category = InventoryUtility.GetLocalizedItemCategory(row.Category);
            // A category change also resets the type cell's sort priority and the description
            // icon, because GetTypeSortPriority and GetInventoryIcon both derive their results
            // from the category.
            if (record[6].Value.ToString() != category)
            {
                record[6].Value = category;
                record[5].SortPriority = GetTypeSortPriority(row);
                record[0].Icon = GetInventoryIcon(row);
                reportHelper.RecordChanged(record);
            }
        }

        /// <summary>
        /// Uses only the guid of the inventory row and recomputes the total over all of that item's
        /// rows from the manager. The comparison is by string because the cell may hold the string
        /// written by AddRecord or the int written here. A cell holding "8" and a total of 8 both
        /// give "8", so nothing is rewritten.
        /// </summary>
        void UpdateRecord(ReportRecord record, NetworkDataSet.ItemInventoryRow row)
        {
            string itemGuid = row.ItemGuid;

            string inventoryToolTip = "";
            int totalInInventory = 0;
            GenerateInventoryStrings(itemGuid, out inventoryToolTip, out totalInInventory);

            if (record[3].Value.ToString() != totalInInventory.ToString())
            {
                record[3].Value = totalInInventory;
                record[3].Tooltip = inventoryToolTip;
                reportHelper.RecordChanged(record);
            }
        }

        /// <summary>
        /// Copies the type's DisplayOrder into the type cell's sort priority. This replaces the
        /// category-based priority that AddRecord and the definition overload set.
        /// </summary>
        void UpdateRecord(ReportRecord record, NetworkDataSet.ItemTypeRow row)
        {
            int sortPriority = row.DisplayOrder;
            if (record[5].SortPriority != sortPriority)
            {
                record[5].SortPriority = sortPriority;
                reportHelper.RecordChanged(record);
            }
        }

        /// <summary>
        /// Compares the stored category name with the ItemCategory enum names. Any category that
        /// matches none of the three falls back to the Media icon.
        /// </summary>
        int GetInventoryIcon(NetworkDataSet.ItemDefinitionRow row)
        {
            // Set the icon.
            string category = InventoryUtility.GetUnlocalizedItemCategory(row.Category);

            if (row.Category == ItemCategory.Media.ToString())
                return (int)Icons.Media;
            else if (row.Category == ItemCategory.Pigment.ToString())
                return (int)Icons.InventoryItem_PigmentCategory;
            else if (row.Category == ItemCategory.Hardware.ToString())
                return (int)Icons.Hardware;

            return (int)Icons.Media;
        }

        int GetTypeSortPriority(NetworkDataSet.ItemDefinitionRow row)
        {
            string category = InventoryUtility.GetUnlocalizedItemCategory(row.Category);

            // Media, Pigment and Hardware get 0, 1 and 2. Any other category gets 9999, which
            // places it after those three when sorting by type priority.
            if (row.Category == ItemCategory.Media.ToString())
                return 0;
            else if (row.Category == ItemCategory.Pigment.ToString())
                return 1;
            else if (row.Category == ItemCategory.Hardware.ToString())
                return 2;

            return 9999;
        }

        void ApplyInventoryChanges()
        {
            try
            {
                // Sends the manager's whole data set to the print manager on this computer with an
                // empty table of extra values. AcceptChanges then runs, so the same pending
                // changes are not sent again.
                PrintManagerProxy proxy = new PrintManagerProxy(Program.ComputerName);
                Hashtable table = new Hashtable();

                proxy.UpdateNetworkDataSet(_inventoryManager.DataSet, NetworkDataType.Inventory, table);
                _inventoryManager.DataSet.AcceptChanges();
            }
            catch (Exception ex)
            {
                // When sending throws, AcceptChanges is skipped, which leaves the pending changes
                // in the data set. The error is logged only when the trace switch allows errors.
                if (TraceControl.TraceLevelSwitch.TraceError)
                    Trace.TraceError("Error: Cannot execute GetDatabaseConnection().  Exception message: {0}\n", ex.Message);
            }
        }

        /// <summary>
        /// Locate the given item in the inventory report by the inventory guid.
        /// </summary>
        /// <param name="ItemGuid">Inventory guid of the item to locate.</param>
        /// <returns>Returns the record of the item if it exists.  Otherwise it returns null.</returns>
        private ReportRecord FindRecord(string ItemGuid)
        {
            // A linear scan over all records. Both sides of the comparison are strings, so it
            // compares by value, and a Tag that is not a string counts as null.
            foreach (ReportRecord record in this.inventoryReport.Records)
            {
                // Item.Tag contains the item guid
                if (record.Tag as string == ItemGuid)
                {
                    return record;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the delete prompt and returns the user's answer from MessageUtility.Confirm. An
        /// item counts as in use when its total inventory quantity is above zero or it has any
        /// association rows, and in that case an extra warning and a different message id are used.
        /// A single guid gets a prompt that names the item. Several guids, or none, get the generic
        /// multiple-item prompt.
        /// </summary>
        public bool ConfirmDelete(List<string> itemGuids)
        {
            string confirmDelete;
            MessageID messageID = MessageID.DeleteInventoryItem;

            if (itemGuids.Count == 1)
            {
                NetworkDataSet.ItemDefinitionRow row = _inventoryManager.FindItemDefinitionRow(itemGuids[0]);
                NetworkDataSet.ItemAssociationRow[] associationRows = _inventoryManager.FindItemAssociationRowsByItemDefinition(row.ItemGuid);

                confirmDelete = string.Format(Maestro.Application.Properties.Resources.confirmDelete, row.Description);

                int totalQuantity = 0;
                _inventoryManager.GetTotalQuantityInInventory(row.ItemGuid, out totalQuantity);

                if (totalQuantity > 0 || (associationRows != null && associationRows.Length > 0))
                {
                    confirmDelete += "\n\n" + Maestro.Application.Properties.Resources.confirmDeleteItemInUse;
                    messageID = MessageID.DeleteInventoryItemInUse;
                }
            }
            else
            {
                bool isInUse = false;

                foreach (string itemGuid in itemGuids)
                {
                    NetworkDataSet.ItemDefinitionRow row = _inventoryManager.FindItemDefinitionRow(itemGuid);
                    NetworkDataSet.ItemAssociationRow[] associationRows = _inventoryManager.FindItemAssociationRowsByItemDefinition(row.ItemGuid);

                    int totalQuantity = 0;
                    _inventoryManager.GetTotalQuantityInInventory(row.ItemGuid, out totalQuantity);


                    if (totalQuantity > 0 || (associationRows != null && associationRows.Length > 0))
                    {
                        isInUse = true;
                        // One item in use is enough to add the warning, so the scan stops at the
                        // first one found.
                        break;
                    }
                }

                confirmDelete = Maestro.Application.Properties.Resources.confirmDeleteMultiple;

                if (isInUse)
                {
                    confirmDelete += "\n\n" + Maestro.Application.Properties.Resources.confirmDeleteItemsInUse;
                    messageID = MessageID.DeleteInventoryItemInUse;
                }
            }

            return MessageUtility.Confirm(confirmDelete, messageID);
        }

        void inventoryReport_SelectionChanged(object sender, System.EventArgs e)
        {
            // Publishes the guid only when exactly one item is selected. Selecting several items,
            // or none, clears the global selection.
            List<String> selection = CurrentSelection;
            if (selection.Count == 1)
            {
                MainForm.Information.SelectedInventory = selection[0];
            }
            else
            {
                MainForm.Information.SelectedInventory = null;
            }
        }

        private void inventoryReport_BeginDrag(object sender, AxXtremeReportControl._DReportControlEvents_BeginDragEvent e)
        {
            // Clears the dragged object before the source is set and the new guid list is stored,
            // so DragTracker never pairs the new source with the previous drag's objects.
            DragTracker.Object = null;
            List<string> guids = this.CurrentSelection;

            // Track which pane is the source of the drag event
            DragTracker.Source = DragTracker.SourceType.InventoryPane;

            // Track which owner is the source of the drag event
            DragTracker.Object = guids;
        }

        private void inventoryReport_RowDblClick(object sender, AxXtremeReportControl._DReportControlEvents_RowDblClickEvent e)
        {
            List<string> guids = this.CurrentSelection;
            // A group row holds no item, so nothing is edited when no item is selected.
            if (guids.Count == 0)
                return;

            Actions.EditItem(guids, this);

            // After the editor returns, the definition row is read again and the record of the
            // first selected item is refreshed.
            NetworkDataSet.ItemDefinitionRow row = _inventoryManager.FindItemDefinitionRow(guids[0]);
            if (row != null)
            {
                // Here the record is found by guid through the helper, unlike the Edit menu path,
                // which reads it from the selected rows.
                ReportRecord record = this.reportHelper.FindRecord(guids[0]);
                if (record != null)
                {
                    UpdateRecord(record, row);
                    this.reportHelper.RedrawChanges();
                }
            }
        }

        void inventoryMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Availability is recomputed each time the menu opens, from the selected guids and
            // from whether the menu was opened on the pane background or on a group header.
            List<string> selection = CurrentSelection;

            bool paneContextMenu = reportHelper.IsPaneContextMenu();
            bool groupContextMenu = reportHelper.IsGroupContextMenu();

            inventoryMenu_New.Available = Actions.NewItemAllowed(selection);
            // Receiving by part number needs no selected item and is offered only when nothing is
            // selected.
            inventoryMenu_ReceiveByPartNumber.Available = Actions.ReceiveItemByPartNumberAllowed() && selection.Count == 0;
            // Item actions are hidden on the pane background menu, even when rows are selected.
            inventoryMenu_Edit.Available = !paneContextMenu && Actions.EditItemAllowed(selection);
            inventoryMenu_Delete.Available = !paneContextMenu && Actions.DeleteAllowed(selection);
            inventoryMenu_RecieveItem.Available = !paneContextMenu && Actions.ReceiveItemAllowed(selection);
            inventoryMenu_UseItem.Available = !paneContextMenu && Actions.UseItemAllowed(selection);

            this.reportHelper.UpdateViewMenu(inventoryMenu_View);
            inventoryMenu_Fields.Available = paneContextMenu;
            inventoryMenu_GroupBy.Available = paneContextMenu || groupContextMenu;
            inventoryMenu_ExpandAllGroups.Available = this.reportHelper.ExpandAllGroupsAllowed();
            inventoryMenu_CollapseAllGroups.Available = this.reportHelper.CollapseAllGroupsAllowed();

            // Determine the current group by order.
            GroupBy groupBy = GroupBy.Other;
            // Maps the report's group order to one menu choice. No columns gives None. One column
            // gives Category or Type. Two columns give CategoryAndType only in the order Category
            // then Type. Any other order stays Other and leaves all four items unchecked, so
            // grouping by Type then Category checks nothing.
            if (inventoryReport.GroupsOrder.Count == 0)
            {
                groupBy = GroupBy.None;
            }
            else if (inventoryReport.GroupsOrder.Count == 1)
            {
                int colIndex = inventoryReport.GroupsOrder.get_Column(0).ItemIndex;
                if (colIndex == ColumnIndex.Category)
                {
                    groupBy = GroupBy.Category;
                }
                else if (colIndex == ColumnIndex.Type)
                {
                    groupBy = GroupBy.Type;
                }
            }
            else if (inventoryReport.GroupsOrder.Count == 2)
            {
                int colIndex0 = inventoryReport.GroupsOrder.get_Column(0).ItemIndex;
                int colIndex1 = inventoryReport.GroupsOrder.get_Column(1).ItemIndex;
                if (colIndex0 == ColumnIndex.Category && colIndex1 == ColumnIndex.Type)
                {
                    groupBy = GroupBy.CategoryAndType;
                }
            }

            inventoryMenu_GroupBy_None.Checked = groupBy == GroupBy.None;
            inventoryMenu_GroupBy_CategoryAndType.Checked = groupBy == GroupBy.CategoryAndType;
            inventoryMenu_GroupBy_Category.Checked = groupBy == GroupBy.Category;
            inventoryMenu_GroupBy_Type.Checked = groupBy == GroupBy.Type;

            // Runs last, so both utilities see the final Available flag of every item set above.
            MenuUtility.UpdateSubMenuVisibility(inventoryMenu);
            MenuUtility.UpdateSeparatorVisibility(inventoryMenu);
        }

        /// <summary>
        /// Adds a new item.
        /// </summary>
        void inventoryMenu_NewItem_Click(object sender, System.EventArgs e)
        {
            // NewItem returns null when no item was created, and the grid is changed only when a
            // row comes back.
            NetworkDataSet.ItemDefinitionRow row = Actions.NewItem(this.CurrentSelection, this);
            if (row != null)
            {
                AddRecord(row);
                this.reportHelper.RedrawChanges();
            }
        }

        /// <summary>
        /// Edits the current item.
        /// </summary>
        void inventoryMenu_Edit_Click(object sender, System.EventArgs e)
        {
            List<string> guids = this.CurrentSelection;
            Actions.EditItem(guids, this);

            // Reads guids[0], so the selection must hold at least one item. The record is then
            // taken from the selected rows, skipping a leading group header, and the printers pane
            // is told about the change.
            NetworkDataSet.ItemDefinitionRow row = _inventoryManager.FindItemDefinitionRow(guids[0]);
            if (row != null)
            {
                ReportRecord record;
                if (this.inventoryReport.SelectedRows.get_Row(0).GroupRow)
                {
                    record = this.inventoryReport.SelectedRows.get_Row(1).Record;
                }
                else
                {
                    record = this.inventoryReport.SelectedRows.get_Row(0).Record;
                }

                UpdateRecord(record, row);
                this.reportHelper.RedrawChanges();
                MainForm.Instance.PrintersPane.InventoryItemChange(row.ItemGuid);
            }
        }

        /// <summary>
        /// Deletes the current item.
        /// </summary>
        void inventoryMenu_Delete_Click(object sender, System.EventArgs e)
        {
            // Without the ManageInventory permission the handler does nothing and shows no
            // message.
            if (MainForm.HasPermission(SecurityPermission.ManageInventory))
            {
                List<string> guids = this.CurrentSelection;

                if (ConfirmDelete(guids))
                {
                    Actions.Delete(guids);
                    MainForm.Information.SelectedInventory = null;

                    foreach (string itemGuid in guids)
                    {
                        // Records are removed directly from the report after a linear search. The
                        // printers pane is notified only for items that still had a record.
                        ReportRecord record = this.FindRecord(itemGuid);
                        if (record != null)
                        {
                            this.inventoryReport.RemoveRecordEx(record);
                            MainForm.Instance.PrintersPane.InventoryItemChange(itemGuid);
                        }
                    }

                    // The report is repopulated only when rows remain selected after the removals.
                    if (this.inventoryReport.SelectedRows.Count > 0)
                    {
                        this.reportHelper.Populate();
                    }
                }
            }
        }

        /// <summary>
        /// Receive Item
        /// </summary>
        void inventoryMenu_ReceiveItem_Click(object sender, System.EventArgs e)
        {
            // Receiving and using items both require the ReceiveInventory permission. The grid is
            // refreshed only when the action reports success.
            if (MainForm.HasPermission(SecurityPermission.ReceiveInventory))
            {
                List<string> guids = this.CurrentSelection;
                if (Actions.ReceiveItem(guids, this))
                {
                    UpdateItems(guids);
                }
            }
        }

        void inventoryMenu_ReceiveByPartNumber_Click(object sender, System.EventArgs e)
        {
            if (MainForm.HasPermission(SecurityPermission.ReceiveInventory))
            {
                // Receiving by part number is handed off entirely to Actions, and this pane
                // refreshes nothing afterwards.
                Actions.ReceiveItemByPartNumber();
            }
        }

        /// <summary>
        /// Use Item
        /// </summary>
        void inventoryMenu_UseItem_Click(object sender, System.EventArgs e)
        {
            if (MainForm.HasPermission(SecurityPermission.ReceiveInventory))
            {
                List<string> guids = this.CurrentSelection;
                if (Actions.UseItem(guids, this))
                {
                    UpdateItems(guids);
                }
            }
        }

        void inventoryMenu_GroupBy_None_Click(object sender, EventArgs e)
        {
            // Calling GroupBy with no columns removes all grouping, which inventoryMenu_Opening
            // then reports as None.
            reportHelper.GroupBy();
        }

        void inventoryMenu_GroupBy_CategoryAndType_Click(object sender, EventArgs e)
        {
            // Category comes first and Type second, the only two-column order that
            // inventoryMenu_Opening recognises as CategoryAndType.
            reportHelper.GroupBy(ColumnIndex.Category, ColumnIndex.Type);
        }

        void inventoryMenu_GroupBy_Category_Click(object sender, EventArgs e)
        {
            reportHelper.GroupBy(ColumnIndex.Category);
        }

        void inventoryMenu_GroupBy_Type_Click(object sender, EventArgs e)
        {
            reportHelper.GroupBy(ColumnIndex.Type);
        }

        void inventoryMenu_ExpandAllGroups_Click(object sender, EventArgs e)
        {
            this.reportHelper.ExpandAllGroups();
        }

        void inventoryMenu_CollapseAllGroups_Click(object sender, EventArgs e)
        {
            this.reportHelper.CollapseAllGroups();
        }

        private void inventoryReport_KeyDownEvent(object sender, AxXtremeReportControl._DReportControlEvents_KeyDownEvent e)
        {
            // Key code 46 goes through the same path as the Delete menu item, including the
            // permission check and the confirmation. Null is passed as the event arguments because
            // that handler does not read them.
            if (e.keyCode == 46)
            {
                inventoryMenu_Delete_Click(sender, null);
            }
        }

        /// <summary>
        /// Record item positions shared by the column setup, AddRecord's append order and the
        /// literal indexes in the UpdateRecord overloads. Changing one value means changing all
        /// three.
        /// </summary>
        private static class ColumnIndex
        {
            public const int Description = 0;
            public const int PartNumber = 1;
            public const int Notes = 2;
            public const int TotalStock = 3;
            public const int Attributes = 4;
            public const int Type = 5;
            public const int Category = 6;
        }

        /// <summary>
        /// Other covers any group order that the four menu choices cannot show.
        /// </summary>
        private enum GroupBy
        {
            None,
            Type,
            Category,
            CategoryAndType,
            Other
        }

        public List<string> CurrentSelection
        {
            // Holds the item guids of the selected records as tracked by the report helper. The
            // menu, drag, delete and edit paths all read the selection from here.
            get { return this.reportHelper.Selection; }
        }
    }
}
