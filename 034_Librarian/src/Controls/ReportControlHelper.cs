/*
 * Wraps an AxReportControl so that objects of TYPE can be shown as report records, keeping a map
 * from each object to its record. Callers add, insert, hide, change or delete records, and then
 * call RedrawChanges. That call either repopulates the whole control or updates only the queued
 * records. Every full Populate saves selection, group expansion and scroll position before the
 * control rebuilds its rows, and restores them afterwards. The helper also builds field and view
 * menus, works out which zone a right click hit and refreshes the menu items to match before
 * showing a menu. It also handles grouping, column sizing, icon registration and saving the
 * cell-border setting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Seagull.Librarian.Core.Drawing;
using Seagull.Librarian.Core;
using Seagull.Librarian;
using Seagull.Framework;

using AxXtremeReportControl;
using XtremeReportControl;

using Librarian.Properties;

namespace Librarian.Controls
{
    internal class ReportControlHelper<TYPE> where TYPE : class
    {
        /// <summary>
        /// The part of the control under the last right click. Handle_MouseUpEvent sets it, and it
        /// selects which menu is shown and which items are available.
        /// </summary>
        public enum MenuZone
        {
            Nowhere,
            GroupBox,
            ColumnHeader,
            GroupRow,
            Item,
        }

        /// <summary>
        /// Saved state of one row, kept across a Populate so the rebuilt rows can get their
        /// selection and expansion back.
        /// </summary>
        private class RowStateInfomation
        {
            public bool Selected;
            public bool Expanded;
        }

        /// <summary>
        /// Stored in a menu item's Tag so that UpdateFieldsMenu and UpdateViewMenu can recognise
        /// the item by ID rather than by its caption.
        /// </summary>
        private class MenuItemInfo
        {
            public const int SizeColumnToFit = 0;
            public const int SizeAllColumnsToFit = 1;
            public const int GroupByThisColumn = 2;
            public const int FitToVisibleWidth = 3;
            public const int ShowCellBorders = 4;
            public const int Print = 5;
            public const int PrintPreview = 6;
            public const int PageSetup = 7;

            public int ID;

            public MenuItemInfo(int id)
            {
                ID = id;
            }
        }

        /// <summary>
        /// Stored in a field menu item's Tag. It holds the column's ItemIndex, which is looked up
        /// with Columns.Find, not the column's position in the collection.
        /// </summary>
        private class FieldMenuItemInfo
        {
            public int ColumnIndex;

            public FieldMenuItemInfo(int columnIndex)
            {
                ColumnIndex = columnIndex;
            }
        }

        private readonly AxReportControl control;

        private ContextMenuStrip _columnContextMenu;

        private ToolStripMenuItem _fieldsSubMenu;

        /// <summary>
        /// Is Nowhere except while Handle_MouseUpEvent is between its hit test and the reset at its
        /// end.
        /// </summary>
        private MenuZone _contextMenuZone = MenuZone.Nowhere;

        /// <summary>
        /// Column under the last right click, or null. Each right click clears it before the hit
        /// test.
        /// </summary>
        private ReportColumn _contextMenuColumn;

        private ReportFieldChooser _fieldChooser;

        private string _fieldChooserTitle;

        /// <summary>
        /// Set when a visible record is added, removed or shown or hidden. It makes RedrawChanges
        /// do a full Populate instead of updating records one by one.
        /// </summary>
        private bool _requiresPopulate;

        /// <summary>
        /// TopRowIndex saved by RememberSelectionAndGroupState and put back after the rows are
        /// rebuilt.
        /// </summary>
        private int _scrollPosition;

        private bool _isUpdating = false;

        public bool IsUpdating { get { return _isUpdating; } }

        /// <summary>
        /// Keys are group captions for group rows and record tags for data rows. Two groups with
        /// the same caption therefore share one entry, and the last one saved wins.
        /// </summary>
        private Dictionary<object, RowStateInfomation> _selectionState = new Dictionary<object, RowStateInfomation>();

        /// <summary>
        /// Lets records be found by their object without scanning the control. Every method that
        /// adds, reassigns or deletes records keeps it in step with record.Tag.
        /// </summary>
        private Dictionary<TYPE, ReportRecord> _recordMap = new Dictionary<TYPE, ReportRecord>();

        /// <summary>
        /// Does nothing when oldValue has no record. Otherwise the existing record is moved to
        /// newValue, so no row is rebuilt.
        /// </summary>
        public void ReassignRecord(TYPE oldValue, TYPE newValue)
        {
            ReportRecord record;

            _recordMap.TryGetValue(oldValue, out record);

            if (record != null)
            {
                ReassignRecord(record, newValue);
            }
        }

        /// <summary>
        /// If value already owns a record, the call returns early: the record keeps its old tag and
        /// both map entries stay as they were.
        /// </summary>
        public void ReassignRecord(ReportRecord record, TYPE value)
        {
            if (_recordMap.ContainsKey(value))
            {
                return;
            }

            // remove and add with the same key causes exception even though we call ContainsKey to test for existence.
            // Workaround is to assume that if records were reused they would be assigned to the same key removed
            _recordMap.Remove((TYPE)record.Tag);
            _recordMap.Add(value, record);
            record.Tag = value;
        }

        /// <summary>
        /// Visible records waiting for RedrawChanges. Entries are kept unique, and the list is only
        /// filled while no full populate is pending.
        /// </summary>
        private List<ReportRecord> _changedRecords = new List<ReportRecord>();

        private bool _showCellBorders = true;

        /// <summary>
        /// Styles are applied at construction, so the wrapped control has grid lines and header
        /// settings before any records are added.
        /// </summary>
        public ReportControlHelper(AxReportControl axReportControl)
        {
            control = axReportControl;
            ApplyStyles();
        }

        public void ApplyStyles()
        {
            control.ShowHeader = true;
            control.AllowColumnRemove = true;
            control.AllowColumnResize = true;
            control.AllowColumnReorder = true;

            control.ShowGroupBox = false;

            control.PaintManager.VerticalGridStyle = XTPReportGridStyle.xtpReportGridSolid;
            control.PaintManager.HorizontalGridStyle = XTPReportGridStyle.xtpReportGridSolid;

            control.PaintManager.ShadeSortColumn = false;
            control.PaintManager.GroupIndentColor = 16773091;

            // Version major 6 or above selects the explorer column style; any earlier version gets
            // the flat style.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                control.PaintManager.ColumnStyle = XTPReportColumnStyle.xtpColumnExplorer;
            }
            else
            {
                control.PaintManager.ColumnStyle = XTPReportColumnStyle.xtpColumnFlat;
            }

            control.PaintManager.NoItemsText = Resources.noItemsToShow;
        }

        /// <summary>
        /// Lets the control save or load its own properties first, then the extra ShowCellBorders
        /// flag as an integer.
        /// </summary>
        public void DoPropExchange(PropExchange propExchange)
        {
            control.DoPropExchange(propExchange);

            int showCellBorders;

            if (propExchange.Loading)
            {
                // A default of 1 means that when no stored value is found, borders stay on.
                // Convert.ToBoolean turns any non-zero value into true.
                showCellBorders = 1;
                propExchange.ExchangeInt("ShowCellBorders", ref showCellBorders, showCellBorders);

                this.ShowCellBorders = Convert.ToBoolean(showCellBorders);
            }
            else
            {
                showCellBorders = this.ShowCellBorders ? 1 : 0;
                propExchange.ExchangeInt("ShowCellBorders", ref showCellBorders, -1);
            }
        }

        /// <summary>
        /// Setting this changes both grid styles together and redraws right away. It is not
        /// deferred to RedrawChanges.
        /// </summary>
        public bool ShowCellBorders
        {
            get { return _showCellBorders; }
            set
            {
                _showCellBorders = value;
                if (_showCellBorders)
                {
                    control.PaintManager.VerticalGridStyle = XTPReportGridStyle.xtpReportGridSolid;
                    control.PaintManager.HorizontalGridStyle = XTPReportGridStyle.xtpReportGridSolid;
                }
                else
                {
                    control.PaintManager.VerticalGridStyle = XTPReportGridStyle.xtpReportGridNoLines;
                    control.PaintManager.HorizontalGridStyle = XTPReportGridStyle.xtpReportGridNoLines;
                }
                control.Redraw();
            }
        }

        /// <summary>
        /// The icon is written to a temporary file because LoadIcon takes a file path. The file is
        /// deleted once the control has loaded it.
        /// </summary>
        public void AddIcon(int iconIndex)
        {
            System.Drawing.Icon icon = ImageManager.GetIcon(iconIndex);

            string tempFile = Path.GetTempFileName();

            using (FileStream tempFileStream = new FileStream(tempFile, FileMode.OpenOrCreate))
            {
                icon.Save(tempFileStream);
            }

            control.Icons.LoadIcon(tempFile, iconIndex, XTPImageState.xtpImageNormal);

            File.Delete(tempFile);
        }

        /// <summary>
        /// Registers the icon by its native handle, which is narrowed to a 32-bit value for the
        /// ActiveX call.
        /// </summary>
        public void AddSmallIcon(int iconIndex)
        {
            System.Drawing.Icon icon = ImageManager.GetSmallIcon(iconIndex);

            control.Icons.AddIcon(icon.Handle.ToInt32(), iconIndex, XTPImageState.xtpImageNormal);
        }

        /// <summary>
        /// Registers four images for one base icon under the four given indices: the plain icon,
        /// the icon combined with small icon 5, a dimmed copy combined with an empty 13 by 16
        /// bitmap icon, and the icon combined with small icon 7.
        /// </summary>
        public void AddSmallIcon(int iconIndex, int lockedIconIndex, int dimmedIconIndex, int checkedIconIndex)
        {
            System.Drawing.Icon icon = ImageManager.GetSmallIcon(iconIndex);

            control.Icons.AddIcon(icon.Handle.ToInt32(), iconIndex, XTPImageState.xtpImageNormal);

            System.Drawing.Icon iconLocked = ImageUtility.CombineIcons(ImageManager.GetSmallIcon(5), icon);
            control.Icons.AddIcon(iconLocked.Handle.ToInt32(), lockedIconIndex, XTPImageState.xtpImageNormal);

            System.Drawing.Icon dimmedIcon = ImageUtility.CreateDimmedIcon(icon);
            Bitmap bmp = new Bitmap(13, 16);
            System.Drawing.Icon iconDimmed = ImageUtility.CombineIcons(System.Drawing.Icon.FromHandle(bmp.GetHicon()), dimmedIcon);
            control.Icons.AddIcon(iconDimmed.Handle.ToInt32(), dimmedIconIndex, XTPImageState.xtpImageNormal);

            System.Drawing.Icon iconChecked = ImageUtility.CombineIcons(ImageManager.GetSmallIcon(7), icon);
            control.Icons.AddIcon(iconChecked.Handle.ToInt32(), checkedIconIndex, XTPImageState.xtpImageNormal);
        }

        /// <summary>
        /// Routes right clicks through Handle_MouseUpEvent, which chooses the menu. Calling this
        /// again adds the handler again, so it would then run once per call.
        /// </summary>
        public void AttachContextMenu(ContextMenuStrip menuStrip)
        {
            control.ContextMenuStrip = menuStrip;
            control.SendContextMenuForWholeHeaderArea = true;
            control.MouseUpEvent += Handle_MouseUpEvent;
        }

        /// <summary>
        /// Adds the two view items with MenuItemInfo tags, which UpdateViewMenu uses to set their
        /// check marks.
        /// </summary>
        public void InitializeViewMenu(ToolStripMenuItem viewSubMenu)
        {
            ToolStripItem menuItem = new ToolStripMenuItem(Resources.menuItemFitToVisibleWidth);
            menuItem.Tag = new MenuItemInfo(MenuItemInfo.FitToVisibleWidth);
            menuItem.Click += menuView_FitToVisibleWidth_Click;
            viewSubMenu.DropDownItems.Add(menuItem);

            menuItem = new ToolStripMenuItem(Resources.menuItemShowCellBorders);
            menuItem.Tag = new MenuItemInfo(MenuItemInfo.ShowCellBorders);
            menuItem.Click += menuView_ShowCellBorders_Click;
            viewSubMenu.DropDownItems.Add(menuItem);
        }

        /// <summary>
        /// Builds the same field list twice, once in the given submenu and once in a new context
        /// menu for the column header. The lists are built from the columns present at this moment,
        /// so call this after the columns are created; later columns get no menu item.
        /// </summary>
        public void InitializeFieldsMenu(ToolStripMenuItem fieldsSubMenu, string fieldChooserTitle)
        {
            _fieldChooserTitle = fieldChooserTitle;

            _fieldsSubMenu = fieldsSubMenu;
            PopulateFieldsMenu(_fieldsSubMenu.DropDownItems);

            _columnContextMenu = new ContextMenuStrip();
            PopulateFieldsMenu(_columnContextMenu.Items);
        }

        private void PopulateFieldsMenu(ToolStripItemCollection items)
        {
            ToolStripItem menuItem;

            foreach (ReportColumn column in control.Columns)
            {
                // Columns whose Tag is -1 get no menu item, while an untagged column does. The
                // unboxing cast needs any non-null Tag to be a boxed int.
                if (column.Tag == null || (int)column.Tag != -1)
                {
                    menuItem = new ToolStripMenuItem(column.Caption);
                    menuItem.Tag = new FieldMenuItemInfo(column.ItemIndex);
                    menuItem.Click += fieldMenuItem_Click;
                    items.Add(menuItem);
                }
            }

            // The separator and the field chooser item always end the list, even when every column
            // is skipped.
            menuItem = new ToolStripSeparator();
            items.Add(menuItem);

            menuItem = new ToolStripMenuItem(Resources.menuItemFieldChooser);
            menuItem.Click += Handle_FieldChooser_Click;
            items.Add(menuItem);
        }

        private void Handle_FieldChooser_Click(object sender, EventArgs e)
        {
            // Reuses the open chooser window and only builds a new one when none exists or the
            // last one was closed and disposed.
            if (_fieldChooser == null || _fieldChooser.IsDisposed)
            {
                _fieldChooser = new ReportFieldChooser();
                _fieldChooser.Owner = VaultManagerForm.Instance;
                _fieldChooser.ShowInTaskbar = false;
                _fieldChooser.Text = _fieldChooserTitle;
            }


            // NOTE: This is a work around because the auto positioning requires a parent
            // and our NodeTree control's parent is tied to the ControlHost.
            Point location = control.Location;

            location = control.PointToScreen(location);

            // Places the chooser 4 pixels to the right of the control, clamped so it stays within
            // the primary screen's width. For example, a screen X of 100 and a width of 500 give
            // 604; with a 1920-pixel screen and a 300-pixel chooser the limit is 1620, so 604 is
            // kept.
            location.X += control.Width + 4;
            int maxRight = Screen.PrimaryScreen.Bounds.Width - _fieldChooser.Width;
            if (location.X > maxRight) location.X = maxRight;

            _fieldChooser.Location = location;
            _fieldChooser.Show();

            // Links the control to the chooser's field list after the window is shown.
            control.FieldChooser = _fieldChooser.FieldChooser;
        }

        /// <summary>
        /// Counts all records, including those added with visible set to false.
        /// </summary>
        public int ItemCount
        {
            get { return control.Records.Count; }
        }

        /// <summary>
        /// Builds a new list in SelectedRows order on each read, leaving out group rows. A record
        /// whose Tag is not a TYPE adds a null.
        /// </summary>
        public List<TYPE> Selection
        {
            get
            {
                List<TYPE> selection = new List<TYPE>();
                foreach (ReportRow row in control.SelectedRows)
                {
                    if (!row.GroupRow)
                    {
                        selection.Add(row.Record.Tag as TYPE);
                    }
                }
                return selection;
            }
        }

        public bool IsGroupContextMenu()
        {
            return _contextMenuZone == MenuZone.GroupRow;
        }

        /// <summary>
        /// True for empty report area and the group box, meaning the general pane menu rather than
        /// an item or header menu.
        /// </summary>
        public bool IsPaneContextMenu()
        {
            return _contextMenuZone == MenuZone.Nowhere || _contextMenuZone == MenuZone.GroupBox;
        }

        public MenuZone ContextMenuZone
        {
            get { return _contextMenuZone; }
        }

        /// <summary>
        /// ItemIndex of the column under the last right click, or -1 when the click was not over a
        /// column.
        /// </summary>
        public int ContextMenuColumnIndex
        {
            get
            {
                if (_contextMenuColumn != null)
                {
                    return _contextMenuColumn.ItemIndex;
                }
                return -1;
            }
        }

        private int _secondarySortOrder = 0;

        public int SecondarySortOrder
        {
            get { return _secondarySortOrder; }
            set { _secondarySortOrder = value; }
        }

        private bool _secondarySortAscending = true;

        public bool SecondarySortAscending
        {
            get { return _secondarySortAscending; }
            set { _secondarySortAscending = value; }
        }

        /// <summary>
        /// Makes sure the column whose ItemIndex equals SecondarySortOrder is in the sort order,
        /// adding it at the end if missing. When it is the last of several sort columns, its
        /// direction follows the first column: the same direction if SecondarySortAscending is
        /// true, the opposite if false. For example, a descending first column gives a descending
        /// secondary column, or an ascending one when the flag is false. The control is repopulated
        /// only if something changed.
        /// </summary>
        private void control_SortOrderChanged(object sender, EventArgs e)
        {
            bool dirty = false;
            bool foundSecondarySortOrderColumn = false;
            for (int i = 0; i < control.SortOrder.Count; i++)
            {
                if (control.SortOrder[i].ItemIndex == this.SecondarySortOrder)
                {
                    foundSecondarySortOrderColumn = true;
                }
            }

            if (!foundSecondarySortOrderColumn)
            {
                ReportColumn column = control.Columns.Find(this.SecondarySortOrder);
                control.SortOrder.Add(column);
                dirty = true;
            }

            if (control.SortOrder.Count > 1)
            {
                ReportColumn nameColumn = control.SortOrder[0];
                ReportColumn column = control.SortOrder[control.SortOrder.Count - 1];
                if (column.ItemIndex == this.SecondarySortOrder)
                {
                    bool sortAscending = nameColumn.SortAscending;
                    if (!this.SecondarySortAscending) sortAscending = !sortAscending;

                    if (column.SortAscending != sortAscending)
                    {
                        column.SortAscending = sortAscending;
                        dirty = true;
                    }
                }
            }

            if (dirty)
            {
                control.Populate();
            }
        }

        /// <summary>
        /// Maps the tag to the new record. A tag that is already mapped is overwritten, leaving the
        /// earlier record in the control but no longer reachable through the map. Hidden records do
        /// not trigger a repopulate.
        /// </summary>
        public ReportRecord InsertRecord(TYPE tag, int index, bool visible)
        {
            ReportRecord record = control.Records.Insert(index);
            record.Tag = tag;
            record.Visible = visible;
            _recordMap[tag] = record;

            if (visible)
            {
                _requiresPopulate = true;
            }
            return record;
        }

        public ReportRecord AddRecord(TYPE tag, bool visible)
        {
            ReportRecord record = control.Records.Add();
            record.Tag = tag;
            record.Visible = visible;
            _recordMap[tag] = record;

            if (visible)
            {
                _requiresPopulate = true;
            }
            return record;
        }

        public ReportRecord AddRecord(TYPE tag)
        {
            return AddRecord(tag, true);
        }

        public ReportRecord FindRecord(TYPE tag)
        {
            ReportRecord record;
            if (_recordMap.TryGetValue(tag, out record))
            {
                return record;
            }
            return null;
        }

        /// <summary>
        /// Unknown tags are ignored. A removal always forces a full populate on the next
        /// RedrawChanges.
        /// </summary>
        public void DeleteRecord(TYPE tag)
        {
            ReportRecord record;
            if (_recordMap.TryGetValue(tag, out record))
            {
                control.RemoveRecordEx(record);
                _recordMap.Remove(tag);
                _requiresPopulate = true;
            }
        }

        /// <summary>
        /// Unlike ClearRecords, this repopulates right away. Passing true shows the updating text
        /// in the empty control instead of the no-items text.
        /// </summary>
        public void DeleteAllRecords(bool startingUpdate)
        {
            _recordMap.Clear();
            this.control.Records.DeleteAll();
            this.Populate(startingUpdate);
        }

        /// <summary>
        /// Only queues the record when a full populate is not already pending, because that
        /// populate redraws everything anyway. Hidden records and records already queued are
        /// skipped.
        /// </summary>
        public void RecordChanged(ReportRecord record)
        {
            if (!_requiresPopulate && record.Visible && !_changedRecords.Contains(record))
            {
                _changedRecords.Add(record);
            }
        }

        /// <summary>
        /// Forces a full populate only when visibility actually changes, because showing or hiding
        /// rows changes the row set.
        /// </summary>
        public void RecordVisible(ReportRecord record, bool visible)
        {
            if (record.Visible != visible)
            {
                record.Visible = visible;
                _requiresPopulate = true;
            }
        }

        /// <summary>
        /// Empties the control but waits for RedrawChanges to repopulate.
        /// </summary>
        public void ClearRecords()
        {
            control.Records.DeleteAll();
            _recordMap = new Dictionary<TYPE, ReportRecord>();

            _requiresPopulate = true;
        }

        /// <summary>
        /// Focus is always moved. Selected flags are set only when more than one row is passed, and
        /// rows outside the list are never deselected here.
        /// </summary>
        public void SelectRows(List<ReportRow> rowsToSelect, ReportRow rowToReceiveFocus)
        {
            this.control.FocusedRow = rowToReceiveFocus;
            if (rowsToSelect.Count > 1)
            {
                // you only want to manipulate the multi-select
                foreach (ReportRow row in rowsToSelect)
                {
                    if (!row.Selected)
                    {
                        row.Selected = true;
                    }
                }
            }
        }

        public void RedrawChanges()
        {
            // need to be able to cancel running report update. We need to skip updating the control whenver 
            // we are in edit mode. Alternative would be to cancel the processing
            if (control.EditMode)
                return;

            if (_requiresPopulate)
            {
                Populate();
            }
            else if (_changedRecords.Count > 0)
            {
                // UpdateRecord can replace a record's row, so the selection is read from the old
                // row and the row is looked up again before the selection is put back.
                foreach (ReportRecord record in _changedRecords)
                {
                    ReportRow row = control.Rows.FindRow(record);
                    bool selected = false;
                    if (row != null)
                    {
                        selected = row.Selected;
                    }
                    control.UpdateRecord(record, false);
                    row = control.Rows.FindRow(record);
                    if (row != null)
                    {
                        row.Selected = selected;
                    }
                }
            }
            // Both pending markers are cleared only after the changes are applied, whichever path
            // ran.
            _changedRecords.Clear();
            _requiresPopulate = false;
        }

        /// <summary>
        /// Opens the general menu at a screen point without a hit test. The zone is Nowhere, so the
        /// pane items apply, and the field check marks are refreshed first.
        /// </summary>
        public void ShowContextMenu(System.Drawing.Point screenLocation)
        {
            _contextMenuZone = MenuZone.Nowhere;

            if (_fieldsSubMenu != null)
            {
                UpdateFieldsMenu(_fieldsSubMenu.DropDownItems);
            }
            control.ContextMenuStrip.Show(screenLocation);
        }

        /// <summary>
        /// Sets the zone from a hit test and shows the matching menu, then resets the zone to
        /// Nowhere. Code run during the Show call therefore sees the clicked zone. Hit codes not
        /// tested here leave the zone Nowhere, so the general menu appears.
        /// </summary>
        public void Handle_MouseUpEvent(object sender, _DReportControlEvents_MouseUpEvent e)
        {
            if (e.button == 2) // right mouse button
            {
                control.Focus();

                _contextMenuColumn = null;

                ReportHitTestInfo info = control.HitTest(e.x, e.y);
                if (info != null)
                {
                    _contextMenuColumn = info.Column;

                    if (info.ht == XTPReportHitTestInfoCode.xtpHitTestHeader)
                    {
                        _contextMenuZone = MenuZone.ColumnHeader;
                    }
                    if (info.ht == XTPReportHitTestInfoCode.xtpHitTestReportArea)
                    {
                        // A click on empty report area clears the selection. A click on a group
                        // row selects the group and every row under it. A click on an item leaves
                        // the selection as the control set it.
                        if (info.Row == null)
                        {
                            _contextMenuZone = MenuZone.Nowhere;
                            control.SelectedRows.DeleteAll();
                        }
                        else if (info.Row.GroupRow)
                        {
                            _contextMenuZone = MenuZone.GroupRow;
                            SelectRow(info.Row);
                        }
                        else
                        {
                            _contextMenuZone = MenuZone.Item;
                        }
                    }
                    if (info.ht == XTPReportHitTestInfoCode.xtpHitTestGroupBox)
                    {
                        _contextMenuZone = MenuZone.GroupBox;
                    }
                }

                // A header click shows the column menu only if InitializeFieldsMenu built it;
                // otherwise no menu appears.
                if (_contextMenuZone == MenuZone.ColumnHeader)
                {
                    if (_columnContextMenu != null)
                    {
                        UpdateFieldsMenu(_columnContextMenu.Items);

                        _columnContextMenu.Show(control, e.x, e.y);
                    }
                }
                else
                {
                    if (_fieldsSubMenu != null)
                    {
                        UpdateFieldsMenu(_fieldsSubMenu.DropDownItems);
                    }
                    control.ContextMenuStrip.Show(control, e.x, e.y);
                }

                _contextMenuZone = MenuZone.Nowhere;
            }
        }

        /// <summary>
        /// Recurses through nested groups, expanding each one so that the selected child rows can
        /// be seen.
        /// </summary>
        private void SelectRow(ReportRow row)
        {
            row.Selected = true;
            if (row.GroupRow)
            {
                row.Expanded = true;
                foreach (ReportRow subRow in row.Childs)
                {
                    SelectRow(subRow);
                }
            }
        }

        /// <summary>
        /// Before a menu is shown, sets each field item's check mark from its column's visibility.
        /// Items for columns that cannot be removed or are hidden from the chooser are disabled,
        /// and nothing here enables an item again.
        /// </summary>
        private void UpdateFieldsMenu(ToolStripItemCollection items)
        {
            ToolStripMenuItem menuItem;
            FieldMenuItemInfo fieldInfo;
            ReportColumn column;
            ToolStripMenuItem menuItem2;
            MenuItemInfo menuInfo;

            foreach (ToolStripItem item in items)
            {
                if (item.Tag is FieldMenuItemInfo)
                {
                    menuItem = item as ToolStripMenuItem;
                    fieldInfo = item.Tag as FieldMenuItemInfo;
                    column = control.Columns.Find(fieldInfo.ColumnIndex);
                    menuItem.Checked = column.Visible;
                    if (!column.AllowRemove)
                    {
                        menuItem.Enabled = false;
                    }

                    if (!column.ShowInFieldChooser)
                    {
                        menuItem.Enabled = false;
                    }
                }
                if (item.Tag is MenuItemInfo)
                {
                    menuItem2 = item as ToolStripMenuItem;
                    menuInfo = item.Tag as MenuItemInfo;
                    switch (menuInfo.ID)
                    {
                        // These cases read _contextMenuColumn, so they assume a column was hit by
                        // the right click that opened the menu.
                        case MenuItemInfo.SizeColumnToFit:
                            menuItem2.Available = (!control.AutoColumnSizing && _contextMenuColumn.AutoSize);
                            break;
                        case MenuItemInfo.SizeAllColumnsToFit:
                            menuItem2.Available = (!control.AutoColumnSizing);
                            break;
                        case MenuItemInfo.GroupByThisColumn:
                            menuItem2.Available = _contextMenuColumn.Groupable;
                            break;
                        //NOTE: print & preview options currently do not exist in the context menu.
                    }
                }
            }
        }

        private void menuView_FitToVisibleWidth_Click(object sender, EventArgs e)
        {
            FitToVisibleWidth();
        }

        private void menuView_ShowCellBorders_Click(object sender, EventArgs e)
        {
            ShowCellBorders = !ShowCellBorders;
        }

        private void menuView_Print_Click(object sender, EventArgs e)
        {
            control.PrintReport2(true);
        }

        private void menuView_PageSetup_Click(object sender, EventArgs e)
        {
            control.ShowPrintPageSetup();
        }

        /// <summary>
        /// The check mark shows the current visibility, so inverting it toggles the column. The
        /// check mark itself is refreshed by UpdateFieldsMenu the next time the menu is shown.
        /// </summary>
        private void fieldMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripItem menuItem = sender as ToolStripItem;
            if (menuItem.Tag is FieldMenuItemInfo)
            {
                ToolStripMenuItem menuItem2 = menuItem as ToolStripMenuItem;
                FieldMenuItemInfo fieldInfo = menuItem.Tag as FieldMenuItemInfo;
                ReportColumn column = control.Columns.Find(fieldInfo.ColumnIndex);
                if (column.AllowRemove)
                {
                    column.Visible = !menuItem2.Checked;
                    // A column that has just been shown is fitted only when it sizes itself and
                    // the control is not already sizing all columns to the visible width.
                    if (column.Visible && column.AutoSize && !control.AutoColumnSizing)
                    {
                        column.BestFit();
                    }
                }
            }
        }

        private void menuFields_SizeColumnToFit_Click(object sender, EventArgs e)
        {
            if (_contextMenuColumn != null)
            {
                _contextMenuColumn.BestFit();
            }
        }

        private void menuFields_SizeAllColumnsToFit_Click(object sender, EventArgs e)
        {
            SizeAllColumnsToFit();
        }

        private void menuFields_GroupByThisColumn_Click(object sender, EventArgs e)
        {
            if (_contextMenuColumn != null)
            {

                GroupBy(new int[] { _contextMenuColumn.ItemIndex });
            }
        }

        /// <summary>
        /// Indexed by column ItemIndex. Records whether each grouped column was visible before
        /// grouping hid it. Sized to the column count on the first GroupBy, so ItemIndex values
        /// must be below that count.
        /// </summary>
        private bool[] _hiddenByGroup;

        /// <summary>
        /// Grouped columns are hidden while they are grouped, and previously grouped columns that
        /// were visible before are shown again. For example, grouping by 2 and then by 3 shows
        /// column 2 and hides 3. Calling with no indices removes grouping. The control is
        /// repopulated directly, without saving selection.
        /// </summary>
        public void GroupBy(params int[] groupOrder)
        {
            if (_hiddenByGroup == null)
            {
                _hiddenByGroup = new bool[control.Columns.Count];
            }

            for (int i = 0; i < control.GroupsOrder.Count; i++)
            {
                ReportColumn column = control.GroupsOrder[i];
                int columnIndex = column.ItemIndex;
                if (_hiddenByGroup[columnIndex])
                {
                    column.Visible = true;
                }
            }
            control.GroupsOrder.DeleteAll();
            for (int i = 0; i < groupOrder.Length; i++)
            {
                int columnIndex = groupOrder[i];
                ReportColumn column = control.Columns.Find(columnIndex);
                control.GroupsOrder.Add(column);
                _hiddenByGroup[columnIndex] = column.Visible;
                column.Visible = false;
            }
            control.Populate();
        }

        /// <summary>
        /// Must run before control.Populate, because that call rebuilds the rows that hold this
        /// state.
        /// </summary>
        private void RememberSelectionAndGroupState()
        {
            _selectionState.Clear();

            foreach (ReportRow row in control.Rows)
            {
                RowStateInfomation rowState = new RowStateInfomation {Selected = row.Selected};

                object key;
                if (row.GroupRow)
                {
                    ReportGroupRow groupRow = row as ReportGroupRow;
                    rowState.Expanded = groupRow.Expanded;
                    key = groupRow.GroupCaption;
                }
                else
                {
                    key = row.Record.Tag as TYPE;
                }
                _selectionState[key] = rowState;
            }

            _scrollPosition = control.TopRowIndex;
        }

        /// <summary>
        /// Rows whose key was not saved are deselected, and new groups keep their default
        /// expansion. The saved scroll position is applied last.
        /// </summary>
        private void RestoreSelectionAndGroupState()
        {
            foreach (ReportRow row in control.Rows)
            {
                object key;
                if (row.GroupRow)
                {
                    ReportGroupRow groupRow = row as ReportGroupRow;
                    key = groupRow.GroupCaption;
                }
                else
                {
                    key = row.Record.Tag as TYPE;
                }

                RowStateInfomation rowState = null;
                if (_selectionState.TryGetValue(key, out rowState))
                {
                    row.Selected = rowState.Selected;
                    if (row.GroupRow)
                    {
                        row.Expanded = rowState.Expanded;
                    }
                }
                else
                {
                    row.Selected = false;
                }
            }
            control.TopRowIndex = _scrollPosition;
        }

        public void Populate()
        {
            Populate(false);
        }

        /// <summary>
        /// The updating flag stays set until the next Populate, so IsUpdating can be read after
        /// this returns. The drawing calls bracket the whole rebuild.
        /// </summary>
        public void Populate(bool isUpdating)
        {
            // give control a chance to handle updating status
            _isUpdating = isUpdating;

            ControlUtility.BeginDraw(control);

            RememberSelectionAndGroupState();

            // since we don't have a way to cancel async we need to show 'updating' so people know what is going on
            control.PaintManager.NoItemsText = _isUpdating ? Resources.updating : Resources.noItemsToShow;

            control.Populate();

            RestoreSelectionAndGroupState();

            ControlUtility.EndDraw(control);
        }

        /// <summary>
        /// Only columns with AutoSize set are fitted; the others keep their width.
        /// </summary>
        public void SizeAllColumnsToFit()
        {
            foreach (ReportColumn column in control.Columns)
            {
                if (column.AutoSize)
                {
                    column.BestFit();
                }
            }
        }

        /// <summary>
        /// Hides the whole view submenu unless the menu was opened on the pane, then sets the two
        /// check marks from the current state.
        /// </summary>
        public void UpdateViewMenu(ToolStripMenuItem viewSubMenu)
        {
            viewSubMenu.Available = this.IsPaneContextMenu();

            ToolStripMenuItem menuItem;
            MenuItemInfo menuInfo;
            foreach (ToolStripItem item in viewSubMenu.DropDownItems)
            {
                if (item.Tag is MenuItemInfo)
                {
                    menuItem = item as ToolStripMenuItem;
                    menuInfo = item.Tag as MenuItemInfo;
                    if (menuInfo.ID == MenuItemInfo.FitToVisibleWidth)
                    {
                        menuItem.Checked = control.AutoColumnSizing;
                    }
                    if (menuInfo.ID == MenuItemInfo.ShowCellBorders)
                    {
                        menuItem.Checked = this.ShowCellBorders;
                    }
                }
            }
        }

        public void FitToVisibleWidth()
        {
            if (control.AutoColumnSizing)
            {
                control.AutoColumnSizing = false;

                // Shouldn't need to do this, but the "bug" is that the columns aren't fit right.
                SizeAllColumnsToFit();
            }
            else
            {
                control.AutoColumnSizing = true;
            }
        }

        /// <summary>
        /// True only for the pane menu and when at least one group row is collapsed.
        /// </summary>
        public bool ExpandAllGroupsAllowed()
        {
            if (IsPaneContextMenu())
            {
                foreach (ReportRow row in control.Rows)
                {
                    if (row.GroupRow && !row.Expanded)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void ExpandAllGroups()
        {
            foreach (ReportRow row in control.Rows)
            {
                if (row.GroupRow)
                {
                    row.Expanded = true;
                }
            }
        }

        /// <summary>
        /// True only for the pane menu and when at least one group row is expanded.
        /// </summary>
        public bool CollapseAllGroupsAllowed()
        {
            if (IsPaneContextMenu())
            {
                foreach (ReportRow row in control.Rows)
                {
                    if (row.GroupRow && row.Expanded)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void CollapseAllGroups()
        {
            foreach (ReportRow row in control.Rows)
            {
                if (row.GroupRow)
                {
                    row.Expanded = false;
                }
            }
        }

        public Font ControlTextFont
        {
            get { return control.Parent.Font; }
        }

        /// <summary>
        /// Recolours every item of the tag's record and then queues it with RecordChanged, so the
        /// change shows on the next RedrawChanges. Unknown tags are ignored.
        /// </summary>
        public void UpdateForeGroundTextColor(TYPE tag, System.Drawing.Color foreGroundTextColor)
        {
            ReportRecord record = FindRecord(tag);
            if (record != null)
            {
                // Packs the colour as 0xBBGGRR with blue in the high byte, e.g. R=0x12, G=0x34,
                // B=0x56 gives 0x563412; alpha is dropped.
                uint color = foreGroundTextColor.B;
                color = (color << 8) + foreGroundTextColor.G;
                color = (color << 8) + foreGroundTextColor.R;

                IEnumerator itemenum = record.GetEnumerator();
                while (itemenum.MoveNext())
                {
                    IReportRecordItem ritem = itemenum.Current as IReportRecordItem;
                    ritem.ForeColor = color;
                }

                RecordChanged(record);
            }
        }

        /// <summary>
        /// Keys that start with the root directory name get the root replaced by
        /// Constants.VaultRootString: the name followed by "/" first, then any remaining
        /// occurrences, including in later segments. A key equal to the root name becomes
        /// VaultRootString. Any other key gives an empty string.
        /// </summary>
        public string GenerateVaultDirectoryString(string nodeKey)
        {
            string returnvalue = Resources.rootDirectoryName;
            if (nodeKey.StartsWith(returnvalue))
            {
                string fullpath = nodeKey.Replace(returnvalue + "/", Constants.VaultRootString);
                return fullpath = fullpath.Replace(returnvalue, Constants.VaultRootString);
            }
            return "";
        }
    }
}
