/*
 * A Windows Forms user control that lists event messages from an XML resource in a report grid and
 * lets the user tick which message IDs a filter should match. UpdateView rebuilds the records from
 * the "Messages.Xml" resource, splits the filter's comma-separated value into IDs and ticks the
 * matching rows; SelectedRows later returns the ticked rows. The mouse-up and item-check handlers
 * share _selectedRowsMap, so ticking one checkbox inside a remembered multi-row selection applies
 * to every row in it. The context menu clears or selects all rows and regroups the grid by
 * category, severity or nothing, with hiddenByGroup tracking columns hidden while they serve as
 * the group key. MessagesResource must be set before UpdateView is called.
 */
namespace EventSystem.Configuration
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.Windows.Forms;
    using System.Xml;
    using AxXtremeReportControl;
    using EventSystem.Configuration.Properties;
    using XtremeReportControl;

    public class MessageSelectionControl : UserControl
    {
        private FilterItem _currentFilterItem;
        private ResourceManager _messagesResx;
        private ReportColumn columnCheckbox;
        private ReportColumn columnSeverity;
        private ReportColumn columnSeverityIcon;
        private ReportColumn columnMessage;
        private ReportColumn columnCategory;
        private ReportColumn columnID;
        private IContainer components;
        private AxReportControl messageReport;
        private ContextMenuStrip filterMenu;
        private ToolStripMenuItem filterMenu_ClearSelection;
        private ToolStripMenuItem filterMenu_SelectAll;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem filterMenu_GroupBy;
        private ToolStripMenuItem filterMenu_GroupBy_Category;
        private ToolStripMenuItem filterMenu_GroupBy_Type;
        private ToolStripMenuItem filterMenu_GroupBy_None;
        /// <summary>
        /// Holds the trimmed message ID strings parsed from the filter value; SetSelection compares
        /// each one with a record's Tag.
        /// </summary>
        private ArrayList _messageIDs = new ArrayList();
        /// <summary>
        /// Records whether a column was visible at the moment grouping hid it, so
        /// RevertColumnVisibility knows to show the category column again.
        /// </summary>
        private HiddenByGroup hiddenByGroup = default(HiddenByGroup);
        /// <summary>
        /// Holds the rows of the last highlighted selection, keyed by row index.
        /// MessageReport_MouseUpEvent restores them when a checkbox click collapses the selection
        /// to one row, and MessageReport_ItemCheck ticks them together.
        /// </summary>
        private Dictionary<int, ReportRow> _selectedRowsMap = new Dictionary<int, ReportRow>();

        public MessageSelectionControl()
        {
            // InitializeComponent must run first because it creates messageReport, which every
            // following step configures.
            this.InitializeComponent();

            // Initialize the columns
            this.columnCheckbox = this.messageReport.Columns.Add(MessageSelectionControl.ColumnIndex.CheckBox, string.Empty, 18, false);
            // Each column's item index comes from ColumnIndex and must match the order in which
            // UpdateMessageList adds items to a record.
            this.columnSeverity = this.messageReport.Columns.Add(MessageSelectionControl.ColumnIndex.Severity, EventSystem.Configuration.Properties.Resources.filterFieldSeverity, 10, true);
            this.columnSeverityIcon = this.messageReport.Columns.Add(MessageSelectionControl.ColumnIndex.SeverityIcon, string.Empty, 4, true);
            this.columnMessage = this.messageReport.Columns.Add(MessageSelectionControl.ColumnIndex.Message, EventSystem.Configuration.Properties.Resources.filterFieldMessage, 50, true);
            this.columnCategory = this.messageReport.Columns.Add(MessageSelectionControl.ColumnIndex.Category, EventSystem.Configuration.Properties.Resources.filterFieldCategory, 30, true);
            this.columnID = this.messageReport.Columns.Add(MessageSelectionControl.ColumnIndex.ID, "ID", 7, true);

            this.columnCheckbox.Icon = (int)MessageSelectionControl.Images.Checkbox;
            this.columnSeverityIcon.Icon = (int)MessageSelectionControl.Images.Exclamation;

            // The grid starts grouped by category, so that column is hidden and flagged, which
            // lets a later choice of grouping show it again.
            this.messageReport.GroupsOrder.Add(this.columnCategory);
            this.columnCategory.Visible = false;
            this.hiddenByGroup.Category = true;

            // Severity is shown only through the icon column; the text column stays hidden but
            // remains usable as a group key.
            this.columnSeverity.Visible = false;

            // Set up context menu for messageReport
            this.messageReport.ContextMenuStrip = this.filterMenu;
            this.messageReport.SendContextMenuForWholeHeaderArea = true;

            // Turn off multi selection
            this.messageReport.MultiSelectionMode = false;

            // Each icon is registered under its Images value, the same number GetIconID puts on
            // records and the constructor assigns to column headers.
            this.AddIcon((int)MessageSelectionControl.Images.Error);
            this.AddIcon((int)MessageSelectionControl.Images.Information);
            this.AddIcon((int)MessageSelectionControl.Images.Warning);
            this.AddIcon((int)MessageSelectionControl.Images.Exclamation);
            this.AddIcon((int)MessageSelectionControl.Images.Checkbox);

            // ID
            this.columnID.AutoSize = false;
            this.columnID.AllowRemove = false;

            // Category
            this.columnCategory.AutoSize = false;
            this.columnCategory.AllowRemove = false;

            // Severity
            this.columnSeverity.AutoSize = false;

            this.columnSeverityIcon.AutoSize = false;
            this.columnSeverityIcon.Resizable = false;
            this.columnSeverityIcon.AllowRemove = false;

            this.columnCheckbox.Width = 20;
            this.columnCheckbox.AllowRemove = false;
            this.columnCheckbox.HeaderAlignment = XTPColumnAlignment.xtpColumnIconCenter;
            this.columnCheckbox.Sortable = false;

            this.columnSeverityIcon.Width = 19;
            this.columnSeverityIcon.AllowRemove = false;

            this.columnMessage.AllowRemove = false;

            // Set Layout
            this.messageReport.BorderStyle = XTPReportBorderStyle.xtpBorderRaisedOuterBrush;
            this.messageReport.PaintManager.VerticalGridStyle = XTPReportGridStyle.xtpGridSolid;
            this.messageReport.PaintManager.HorizontalGridStyle = XTPReportGridStyle.xtpGridSolid;
            this.messageReport.PaintManager.ShadeSortColumn = false;
            this.messageReport.PaintManager.GroupIndentColor = 0xFFEEE3u;
            this.messageReport.PaintManager.ColumnStyle = XTPReportColumnStyle.xtpColumnOffice2007;
        }

        private enum GroupBy
        {
            None,
            Severity,
            Category
        }

        /// <summary>
        /// Undoes the hiding done for the previous group key. The category column is shown again
        /// only if its flag is set; for severity only the flag is cleared and the column's
        /// visibility is left unchanged.
        /// </summary>
        private void RevertColumnVisibility()
        {
            if (this.hiddenByGroup.Severity)
            {
                this.hiddenByGroup.Severity = false;
            }

            if (this.hiddenByGroup.Category)
            {
                this.columnCategory.Visible = true;
                this.hiddenByGroup.Category = false;
            }
        }

        /// <summary>
        /// Returns the ticked rows, not the highlighted ones. It empties the grid's own
        /// selected-rows collection and refills it with every non-group row whose checkbox item
        /// (index 0) is checked, so reading it replaces the grid's highlight with the ticked rows.
        /// </summary>
        public ReportSelectedRows SelectedRows
        {
            get
            {
                ReportSelectedRows reportSelectedRows = this.messageReport.SelectedRows;
                reportSelectedRows.DeleteAll();
                foreach (ReportRow row in this.messageReport.Rows)
                {
                    // Group header rows carry no record checkbox, so they are skipped.
                    if (!row.GroupRow)
                    {
                        if (row.Record[0].Checked)
                        {
                            reportSelectedRows.Add(row);
                        }
                    }
                }

                return reportSelectedRows;
            }
        }

        struct HiddenByGroup
        {
            public bool Severity;
            public bool Category;
        }

        /// <summary>
        /// Set-only; UpdateView reads Value as a comma-separated list of message IDs.
        /// </summary>
        public FilterItem Filter
        {
            set { _currentFilterItem = value; }
        }

        /// <summary>
        /// Supplies the "Messages.Xml" list and the localized category and message strings; it must
        /// be set before UpdateView.
        /// </summary>
        public ResourceManager MessagesResource
        {
            set { _messagesResx = value; }
        }

        /// <summary>
        /// Passes property exchange straight to the grid, so the grid's own state is saved or
        /// loaded through the same exchange.
        /// </summary>
        public void DoPropExchange(PropExchange propExchange)
        {
            this.messageReport.DoPropExchange(propExchange);
        }

        /// <summary>
        /// The order matters: records must exist and _messageIDs must be refreshed before
        /// SetSelection ticks rows. With no filter, a default "Message.ID" Equals filter with an
        /// empty value is created and kept, which leaves every row unticked.
        /// </summary>
        public void UpdateView()
        {
            this.UpdateMessageList();

            if (_currentFilterItem == null)
            {
                _currentFilterItem = new FilterItem();
                _currentFilterItem.Field = "Message.ID";
                _currentFilterItem.Condition = FilterItem.FilterCondition.Equals;
                _currentFilterItem.Value = "";
            }
            UpdateMessageIDList(_currentFilterItem.Value);
            this.SetSelection();
        }

        /// <summary>
        /// Only removes the highlight; checkbox ticks stay as they are. Emptying the map means the
        /// next checkbox click affects only its own row.
        /// </summary>
        public void ClearSelection()
        {
            _selectedRowsMap.Clear();
            foreach (ReportRow selectedRow in this.messageReport.SelectedRows)
            {
                selectedRow.Selected = false;
            }
        }

        /// <summary>
        /// Highlights every message row and stores every row, group rows included, in the map, so
        /// the next checkbox click ticks or unticks all messages at once.
        /// </summary>
        public void SelectAll()
        {
            _selectedRowsMap.Clear();
            foreach (ReportRow row in this.messageReport.Rows)
            {
                if (!row.GroupRow)
                {
                    row.Selected = true;
                }

                _selectedRowsMap.Add(row.Index, row);
            }
        }

        /// <summary>
        /// Example: " 12, 7 " splits into " 12" and " 7 ", which are stored as "12" and "7"; an
        /// empty string leaves the list empty, and "12,,7" adds an empty entry that matches no Tag.
        /// </summary>
        private void UpdateMessageIDList(string messages)
        {
            _messageIDs.Clear();
            if (messages.Length > 0)
            {
                string[] msgs = messages.Split(',');
                foreach (string msg in msgs)
                {
                    _messageIDs.Add(msg.Trim());
                }
            }
        }

        private void UpdateMessageList()
        {
            string resourceString = _messagesResx.GetObject("Messages.Xml") as string;
            XmlDocument doc = new XmlDocument();
            // With no resolver, external entities or DTDs referenced by the resource text are not
            // fetched.
            doc.XmlResolver = null;
            doc.LoadXml(resourceString);

            // Old records are dropped first so repeated UpdateView calls do not duplicate rows.
            this.messageReport.Records.DeleteAll();

            XmlNodeList messageNodes = doc.GetElementsByTagName("Message");
            foreach (XmlNode messageNode in messageNodes)
            {
                // Items are added in ColumnIndex order (checkbox, severity, icon, message,
                // category, ID); changing this order puts values under the wrong columns.
                ReportRecord record = this.messageReport.Records.Add();
                ReportRecordItem chkRecordItem = record.AddItem("");
                chkRecordItem.HasCheckbox = true;
                chkRecordItem.Editable = true;

                // A Message element lacking Severity, Name, Category or ID makes the attribute
                // lookup null and stops the load with an exception.
                string severity = messageNode.Attributes["Severity"].InnerText;
                record.AddItem(severity);
                int iconID = GetIconID(severity);
                ReportRecordItem iconRecordItem = record.AddItem(string.Empty);
                iconRecordItem.Icon = iconID;
                iconRecordItem.Tooltip = severity;

                string messageName = messageNode.Attributes["Name"].InnerText;
                string categoryName = messageNode.Attributes["Category"].InnerText;
                // The category label is localized when the resource has an entry for it; otherwise
                // the raw attribute text is shown.
                string resxCategory = _messagesResx.GetString(categoryName);
                if (string.IsNullOrEmpty(resxCategory))
                {
                    resxCategory = categoryName;
                }

                // The text key joins category and name, e.g. Category "Disk" and Name "Full" look
                // up "Disk_Full"; there is no fallback, so a missing key leaves the text null.
                string resKey = categoryName + "_" + messageName;
                string messageText = _messagesResx.GetString(resKey);
                
                // int.Parse throws FormatException on an ID that is not a whole number.
                int messageID = int.Parse(messageNode.Attributes["ID"].InnerText);

                record.AddItem(messageText);
                record.AddItem(resxCategory);
                record.AddItem(messageID);
                // The Tag keeps the ID as text for SetSelection. Because it is the parsed number's
                // ToString, a filter entry "007" does not match ID 7.
                record.Tag = messageID.ToString();
            }
            // Populate turns the records into rows and applies the current grouping.
            this.messageReport.Populate();
        }

        /// <summary>
        /// Rebuilds the ticks from _messageIDs: every row loses its highlight, every message row is
        /// unticked, then ticked if its Tag equals any ID string exactly.
        /// </summary>
        private void SetSelection()
        {
            foreach (ReportRow reportRow in this.messageReport.Rows)
            {
                reportRow.Selected = false;
                if (!reportRow.GroupRow)
                {
                    reportRow.Record[0].Checked = false;

                    foreach (string messageID in _messageIDs)
                    {
                        ReportRecord record = reportRow.Record;
                        if (messageID == record.Tag as String)
                        {
                            reportRow.Record[0].Checked = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps a multi-row selection alive across checkbox clicks. A left click that leaves one
        /// row selected, where that row is in the remembered set and the click hit the checkbox
        /// column, restores the remembered rows as the selection. Any other left click replaces the
        /// remembered set with the current selection. A right click opens the filter menu at the
        /// pointer.
        /// </summary>
        void MessageReport_MouseUpEvent(object sender, AxXtremeReportControl._DReportControlEvents_MouseUpEvent e)
        {
            if (e.button == 1) // left button
            {
                bool clearMap = true;
                ReportSelectedRows selectedRows = this.messageReport.SelectedRows;
                if (selectedRows.Count == 1 && _selectedRowsMap.ContainsKey(selectedRows[0].Index))
                {
                    ReportColumn hitColumn = this.messageReport.HitTest(e.x, e.y).Column;

                    if (hitColumn != null && hitColumn.Equals(columnCheckbox))
                    {
                        clearMap = false;
                        selectedRows.DeleteAll();
                        foreach (ReportRow row in _selectedRowsMap.Values)
                        {
                            selectedRows.Add(row);
                        }
                    }
                }

                if (clearMap)
                {
                    // The map is rebuilt from whatever the grid now has highlighted.
                    _selectedRowsMap.Clear();

                    foreach (ReportRow reportRow in this.messageReport.SelectedRows)
                    {
                        _selectedRowsMap.Add(reportRow.Index, reportRow);
                    }
                }
            }

            if (e.button == 2) // right button
            {
                this.messageReport.ContextMenuStrip.Show(this.messageReport, e.x, e.y);
            }
        }

        private void filterMenu_ClearSelection_Click(object sender, EventArgs e)
        {
            this.ClearSelection();
        }

        private void filterMenu_SelectAll_Click(object sender, EventArgs e)
        {
            this.SelectAll();
        }

        /// <summary>
        /// Each grouping handler restores the column hidden for the previous key, drops all sorting
        /// and grouping, groups by one column, hides it and calls Populate to regroup the rows.
        /// </summary>
        private void filterMenu_GroupBy_Category_Click(object sender, EventArgs e)
        {
            this.RevertColumnVisibility();
            this.messageReport.SortOrder.DeleteAll();
            this.messageReport.GroupsOrder.DeleteAll();
            this.messageReport.GroupsOrder.Add(this.columnCategory);
            // The flag takes the column's visibility before hiding it, so a category column the
            // user had already hidden stays hidden when the grouping changes later.
            this.hiddenByGroup.Category = this.columnCategory.Visible;
            this.columnCategory.Visible = false;

            this.messageReport.Populate();
        }

        private void filterMenu_GroupBy_Type_Click(object sender, EventArgs e)
        {
            this.RevertColumnVisibility();
            this.messageReport.SortOrder.DeleteAll();
            this.messageReport.GroupsOrder.DeleteAll();
            this.messageReport.GroupsOrder.Add(this.columnSeverity);
            this.hiddenByGroup.Severity = this.columnSeverity.Visible;
            this.columnSeverity.Visible = false;

            this.messageReport.Populate();
        }

        /// <summary>
        /// With no group key, the rows are shown as a flat list; the revert shows the category
        /// column again if grouping had hidden it.
        /// </summary>
        private void filterMenu_GroupBy_None_Click(object sender, EventArgs e)
        {
            this.RevertColumnVisibility();
            this.messageReport.SortOrder.DeleteAll();
            this.messageReport.GroupsOrder.DeleteAll();

            this.messageReport.Populate();
        }

        /// <summary>
        /// Ticks the Group By entry that matches the grid's current state. A single group column
        /// whose item index matches severity or category selects that entry; no groups, several
        /// groups or any other column leaves None ticked.
        /// </summary>
        private void filterMenu_Opening(object sender, CancelEventArgs e)
        {
            GroupBy groupBy = GroupBy.None;
            if (this.messageReport.GroupsOrder.Count == 0)
            {
                groupBy = GroupBy.None;
            }
            else if (this.messageReport.GroupsOrder.Count == 1)
            {
                int colIndex = this.messageReport.GroupsOrder[0].ItemIndex;
                if (colIndex == this.columnSeverity.Index)
                {
                    groupBy = GroupBy.Severity;
                }
                else if (colIndex == this.columnCategory.Index)
                {
                    groupBy = GroupBy.Category;
                }
            }

            this.filterMenu_GroupBy_Category.Checked = groupBy == GroupBy.Category;
            this.filterMenu_GroupBy_Type.Checked = groupBy == GroupBy.Severity;
            this.filterMenu_GroupBy_None.Checked = groupBy == GroupBy.None;
        }

        /// <summary>
        /// Item indices of a record's items; the constructor passes them to Columns.Add and
        /// UpdateMessageList adds items in this order.
        /// </summary>
        private static class ColumnIndex
        {
            public const int CheckBox = 0;
            public const int Severity = 1;
            public const int SeverityIcon = 2;
            public const int Message = 3;
            public const int Category = 4;
            public const int ID = 5;
        }

        /// <summary>
        /// IDs under which AddIcon registers images; record items and column headers refer to icons
        /// by these numbers.
        /// </summary>
        private class Images
        {
            public const int Error = 1;
            public const int Warning = 2;
            public const int Information = 3;
            public const int Exclamation = 4;
            public const int Checkbox = 5;
        }

        #region Private Methods

        /// <summary>
        /// Matches the XML Severity text exactly and case-sensitively; anything other than
        /// "Warning" or "Error" gets the information icon.
        /// </summary>
        private int GetIconID(string severity)
        {
            if (severity == "Warning")
            {
                return (int)MessageSelectionControl.Images.Warning;
            }
            else if (severity == "Error")
            {
                return (int)MessageSelectionControl.Images.Error;
            }
            else
            {
                return (int)MessageSelectionControl.Images.Information;
            }
        }

        /// <summary>
        /// The grid's icon list loads from a file path, so the resource icon is written to a
        /// temporary file, loaded under iconIndex and the file deleted. Information and any value
        /// not listed in the switch get the information icon.
        /// </summary>
        private void AddIcon(int iconIndex)
        {
            Icon icon;

            switch (iconIndex)
            {
                case (int)MessageSelectionControl.Images.Error: icon = EventSystem.Configuration.Properties.Resources.ErrorIcon; break;
                case (int)MessageSelectionControl.Images.Warning: icon = EventSystem.Configuration.Properties.Resources.WarningIcon; break;
                case (int)MessageSelectionControl.Images.Exclamation: icon = EventSystem.Configuration.Properties.Resources.Exclamation; break;
                case (int)MessageSelectionControl.Images.Checkbox: icon = EventSystem.Configuration.Properties.Resources.Checkbox; break;
                default: icon = EventSystem.Configuration.Properties.Resources.InformationIcon; break;
            }

            string savedFileName = Path.GetTempFileName(); ;
            using (FileStream iconFile = new FileStream(savedFileName, FileMode.OpenOrCreate))
            {
                icon.Save(iconFile);
            }

            this.messageReport.Icons.LoadIcon(savedFileName, iconIndex, XTPImageState.xtpImageNormal);

            File.Delete(savedFileName);
        }

        #endregion

        /// <summary>
        /// Spreads one checkbox change. With one highlighted row that is in the remembered set,
        /// every message row of that set gets the new state; otherwise only that row does. With
        /// several highlighted rows, each non-group row among them gets it.
        /// </summary>
        private void MessageReport_ItemCheck(object sender, _DReportControlEvents_ItemCheckEvent e)
        {
            bool itemChecked = e.item.Checked;

            if (this.messageReport.SelectedRows.Count == 1)
            {
                ReportRow row = this.messageReport.SelectedRows[0];
                if (_selectedRowsMap.ContainsKey(row.Index))
                {
                    foreach (ReportRow reportRow in _selectedRowsMap.Values)
                    {
                        if (!reportRow.GroupRow)
                        {
                            reportRow.Record[0].Checked = itemChecked;
                        }
                    }
                }
                else
                {
                    row.Record[0].Checked = itemChecked;
                }
            }
            else if (this.messageReport.SelectedRows.Count > 1)
            {
                ReportSelectedRows selectedRows = this.messageReport.SelectedRows;
                foreach (ReportRow row in selectedRows)
                {
                    if (!row.GroupRow)
                    {
                        row.Record[0].Checked = itemChecked;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the context menu, before the
        /// base control cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built setup: it creates the grid and the context menu, restores the grid's
        /// stored control state from the resources, sizes both to 636 by 476 with the grid anchored
        /// to all edges, and hooks MouseUpEvent, ItemCheck, the menu's Opening event and each menu
        /// item's Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageSelectionControl));
            this.messageReport = new AxXtremeReportControl.AxReportControl();
            this.filterMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.filterMenu_ClearSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.filterMenu_SelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.filterMenu_GroupBy = new System.Windows.Forms.ToolStripMenuItem();
            this.filterMenu_GroupBy_Category = new System.Windows.Forms.ToolStripMenuItem();
            this.filterMenu_GroupBy_Type = new System.Windows.Forms.ToolStripMenuItem();
            this.filterMenu_GroupBy_None = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.messageReport)).BeginInit();
            this.filterMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // messageReport
            // 
            this.messageReport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.messageReport.Location = new System.Drawing.Point(0, 0);
            this.messageReport.Name = "messageReport";
            this.messageReport.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("messageReport.OcxState")));
            this.messageReport.Size = new System.Drawing.Size(636, 476);
            this.messageReport.TabIndex = 0;
            this.messageReport.MouseUpEvent += new AxXtremeReportControl._DReportControlEvents_MouseUpEventHandler(this.MessageReport_MouseUpEvent);
            this.messageReport.ItemCheck += new AxXtremeReportControl._DReportControlEvents_ItemCheckEventHandler(this.MessageReport_ItemCheck);
            // 
            // filterMenu
            // 
            this.filterMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterMenu_ClearSelection,
            this.filterMenu_SelectAll,
            this.toolStripMenuItem1,
            this.filterMenu_GroupBy});
            this.filterMenu.Name = "filterMenuStrip";
            this.filterMenu.Size = new System.Drawing.Size(146, 76);
            this.filterMenu.Opening += new System.ComponentModel.CancelEventHandler(this.filterMenu_Opening);
            // 
            // filterMenu_ClearSelection
            // 
            this.filterMenu_ClearSelection.Name = "filterMenu_ClearSelection";
            this.filterMenu_ClearSelection.Size = new System.Drawing.Size(145, 22);
            this.filterMenu_ClearSelection.Text = "Clear Selection";
            this.filterMenu_ClearSelection.Click += new System.EventHandler(this.filterMenu_ClearSelection_Click);
            // 
            // filterMenu_SelectAll
            // 
            this.filterMenu_SelectAll.Name = "filterMenu_SelectAll";
            this.filterMenu_SelectAll.Size = new System.Drawing.Size(145, 22);
            this.filterMenu_SelectAll.Text = "Select All";
            this.filterMenu_SelectAll.Click += new System.EventHandler(this.filterMenu_SelectAll_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(142, 6);
            // 
            // filterMenu_GroupBy
            // 
            this.filterMenu_GroupBy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterMenu_GroupBy_Category,
            this.filterMenu_GroupBy_Type,
            this.filterMenu_GroupBy_None});
            this.filterMenu_GroupBy.Name = "filterMenu_GroupBy";
            this.filterMenu_GroupBy.Size = new System.Drawing.Size(145, 22);
            this.filterMenu_GroupBy.Text = "Group By";
            // 
            // filterMenu_GroupBy_Category
            // 
            this.filterMenu_GroupBy_Category.Name = "filterMenu_GroupBy_Category";
            this.filterMenu_GroupBy_Category.Size = new System.Drawing.Size(119, 22);
            this.filterMenu_GroupBy_Category.Text = "Category";
            this.filterMenu_GroupBy_Category.Click += new System.EventHandler(this.filterMenu_GroupBy_Category_Click);
            // 
            // filterMenu_GroupBy_Type
            // 
            this.filterMenu_GroupBy_Type.Name = "filterMenu_GroupBy_Type";
            this.filterMenu_GroupBy_Type.Size = new System.Drawing.Size(119, 22);
            this.filterMenu_GroupBy_Type.Text = "Type";
            this.filterMenu_GroupBy_Type.Click += new System.EventHandler(this.filterMenu_GroupBy_Type_Click);
            // 
            // filterMenu_GroupBy_None
            // 
            this.filterMenu_GroupBy_None.Name = "filterMenu_GroupBy_None";
            this.filterMenu_GroupBy_None.Size = new System.Drawing.Size(119, 22);
            this.filterMenu_GroupBy_None.Text = "None";
            this.filterMenu_GroupBy_None.Click += new System.EventHandler(this.filterMenu_GroupBy_None_Click);
            // 
            // MessageSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.messageReport);
            this.Name = "MessageSelectionControl";
            this.Size = new System.Drawing.Size(636, 476);
            ((System.ComponentModel.ISupportInitialize)(this.messageReport)).EndInit();
            this.filterMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
