/*
 * Wraps an ActiveX report grid so that application objects of type TYPE can be shown as records,
 * using a map from each object to its record. Record edits are batched: adding, deleting or hiding
 * records sets a full-repopulate flag, while content edits queue single records, and RedrawChanges
 * applies whichever is pending. A right-click sets a context-menu zone and column, fills in the
 * field and view menus from the grid's current state, and shows either the column-header menu or
 * the attached strip. Full repopulation saves the selection, group expansion and scroll position,
 * rebuilds the rows, and then puts that state back. InitializeFieldsMenu reads the grid's columns
 * once, so the columns must exist before it runs, and AttachContextMenu must run before any
 * right-click.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using XtremeReportControl;
using Maestro.Application.Drawing;
using Maestro.Application.Properties;

namespace Maestro.Application.Controls
{
    /// <summary>
    /// Records are found by TYPE instance through the type's own equality. Adding a tag that is
    /// already mapped points the map at the new record, and the old record stays in the grid.
    /// </summary>
    class ReportControlHelper<TYPE> where TYPE : class, ICloneable
    {
        #region private types

        /// <summary>
        /// Records where the last right-click landed. Nowhere and GroupBox both count as the pane
        /// area in IsPaneContextMenu.
        /// </summary>
        public enum MenuZone
        {
            Nowhere,
            GroupBox,
            ColumnHeader,
            GroupRow,
            Item
        }

        /// <summary>
        /// Snapshot of one row taken before repopulating. Expanded is only filled in and read back
        /// for group rows.
        /// </summary>
        private class RowStateInfomation
        {
            public bool Selected;
            public bool Expanded;
        }
        /// <summary>
        /// Placed in the Tag of the built-in menu items, so UpdateFieldsMenu and UpdateViewMenu
        /// find them by ID and not by their localized caption.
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
        /// Holds the column's ItemIndex. The column itself is looked up with Columns.Find each time
        /// the menu is updated or clicked.
        /// </summary>
        private class FieldMenuItemInfo
        {
            public int ColumnIndex;
            public FieldMenuItemInfo(int columnIndex)
            {
                ColumnIndex = columnIndex;
            }
        }
        #endregion

        private readonly AxXtremeReportControl.AxReportControl control;

        private ContextMenuStrip _columnContextMenu;
        private ToolStripMenuItem _fieldsSubMenu;
        /// <summary>
        /// Set in Handle_MouseUpEvent just before a menu is shown, and set back to Nowhere as soon
        /// as Show returns, so it only has meaning while the menu is being opened.
        /// </summary>
        private MenuZone _contextMenuZone;
        private ReportColumn _contextMenuColumn;
        private ReportFieldChooser _fieldChooser;
        private string _fieldChooserTitle;
        /// <summary>
        /// When true, RedrawChanges runs a full Populate, and RecordChanged stops queuing records
        /// because the full rebuild will show them anyway.
        /// </summary>
        private bool _requiresPopulate;
        private int _scrollPosition;
        /// <summary>
        /// ItemIndex of the column that control_SortOrderChanged keeps in the sort order; it
        /// defaults to 0.
        /// </summary>
        private int _secondarySortOrder;
        private bool _showCellBorders = true;
        private bool _secondarySortAscending = true;
        /// <summary>
        /// Indexed by column ItemIndex, it stores whether each grouped column was visible before
        /// grouping hid it. It is sized from the column count at the first GroupBy, so any
        /// ItemIndex passed later must be below that count.
        /// </summary>
        private bool[] _hiddenByGroup;
        /// <summary>
        /// Keyed by group caption or by the record tag's text, and filled and read only during
        /// Populate.
        /// </summary>
        private Dictionary<string, RowStateInfomation> _selectionState = new Dictionary<string, RowStateInfomation>();
        /// <summary>
        /// Gives FindRecord, DeleteRecord and UpdateForeGroundTextColor direct lookup instead of a
        /// scan of the grid's records.
        /// </summary>
        private Dictionary<TYPE, ReportRecord> _recordMap = new Dictionary<TYPE, ReportRecord>();
        /// <summary>
        /// Visible records whose content changed since the last RedrawChanges; each appears at most
        /// once.
        /// </summary>
        private List<ReportRecord> _changedRecords = new List<ReportRecord>();

        /// <summary>
        /// Applies the styles at once, so the grid already looks right before the caller adds
        /// columns or records.
        /// </summary>
        public ReportControlHelper(AxXtremeReportControl.AxReportControl axReportControl)
        {
            control = axReportControl;
            ApplyStyles();
        }

        /// <summary>
        /// Sets solid grid lines, which matches the default of true in _showCellBorders.
        /// </summary>
        public void ApplyStyles()
        {
            control.ShowHeader = true;
            control.AllowColumnRemove = true;
            control.AllowColumnResize = true;
            control.AllowColumnReorder = true;
            control.ShowGroupBox = false;
            control.PaintManager.VerticalGridStyle = XTPReportGridStyle.xtpGridSolid;
            control.PaintManager.HorizontalGridStyle = XTPReportGridStyle.xtpGridSolid;
            control.PaintManager.ShadeSortColumn = false;

            control.PaintManager.GroupIndentColor = 0xFFEFE3u;

            if (Environment.OSVersion.Version.Major >= 6)
            {
                // Vista or later
                control.PaintManager.ColumnStyle = XTPReportColumnStyle.xtpColumnExplorer;
            }
            else
            {
                control.PaintManager.ColumnStyle = XTPReportColumnStyle.xtpColumnFlat;
            }

            // NoItemsText is the text the grid paints when it has no rows to show.
            control.PaintManager.NoItemsText = Resources.noItemsToShow;
        }

        /// <summary>
        /// The grid exchanges its own layout first, and the cell-border flag is then stored next to
        /// it as an integer under "ShowCellBorders".
        /// </summary>
        public void DoPropExchange(XtremeReportControl.PropExchange propExchange)
        {
            control.DoPropExchange(propExchange);

            if (propExchange.Loading)
            {
                // Starts at 1, so a saved layout that has no "ShowCellBorders" entry loads with
                // borders shown.
                int cellBorders = 1;
                propExchange.ExchangeInt("ShowCellBorders", ref cellBorders, cellBorders);
                // Any non-zero stored value turns borders on, and 0 turns them off; the setter
                // also redraws.
                ShowCellBorders = Convert.ToBoolean(cellBorders);
            }
            else
            {
                // On save the flag is written as 1 or 0.
                int cellBorders = ShowCellBorders ? 1 : 0;
                propExchange.ExchangeInt("ShowCellBorders", ref cellBorders, -1);
            }
        }

        /// <summary>
        /// Changes the vertical and horizontal grid styles together and redraws straight away, so a
        /// menu toggle shows at once.
        /// </summary>
        public bool ShowCellBorders
        {
            get
            {
                return _showCellBorders;
            }
            set
            {
                _showCellBorders = value;
                if (_showCellBorders)
                {
                    control.PaintManager.VerticalGridStyle = XTPReportGridStyle.xtpGridSolid;
                    control.PaintManager.HorizontalGridStyle = XTPReportGridStyle.xtpGridSolid;
                }
                else
                {
                    control.PaintManager.VerticalGridStyle = XTPReportGridStyle.xtpGridNoLines;
                    control.PaintManager.HorizontalGridStyle = XTPReportGridStyle.xtpGridNoLines;
                }
                control.Redraw();
            }
        }
        /// <summary>
        /// Loads the icon through a file: it is saved to a new temporary file, loaded from there
        /// into the grid's icon list under iconIndex, and the file is then deleted.
        /// </summary>
        public void AddIcon(int iconIndex)
        {
            System.Drawing.Icon icon = ImageManager.GetIcon(iconIndex);
            // GetTempFileName creates an empty file, which is why FileMode.OpenOrCreate opens it
            // instead of failing.
            string filename = Path.GetTempFileName();
            using (FileStream fs = new FileStream(filename, FileMode.OpenOrCreate))
            {
                icon.Save(fs); 
            }
            control.Icons.LoadIcon(filename, iconIndex, XTPImageState.xtpImageNormal);
            File.Delete(filename);
        }

        /// <summary>
        /// Registers the small icon by its native handle under the same iconIndex, with no
        /// temporary file.
        /// </summary>
        public void AddSmallIcon(int iconIndex)
        {
            System.Drawing.Icon smallIcon = ImageManager.GetSmallIcon(iconIndex);
            control.Icons.AddIcon(smallIcon.Handle.ToInt32(), iconIndex, XTPImageState.xtpImageNormal);
        }

        /// <summary>
        /// With SendContextMenuForWholeHeaderArea set, right-clicks anywhere in the header raise
        /// events. Handle_MouseUpEvent then decides between the column menu and this strip, which
        /// must not be null by the time a right-click arrives.
        /// </summary>
        public void AttachContextMenu(ContextMenuStrip menuStrip)
        {
            control.ContextMenuStrip = menuStrip;
            control.SendContextMenuForWholeHeaderArea = true;
            control.MouseUpEvent += new AxXtremeReportControl._DReportControlEvents_MouseUpEventHandler(Handle_MouseUpEvent);
        }

        /// <summary>
        /// Adds View items whose MenuItemInfo tags let UpdateViewMenu set their check marks each
        /// time the menu opens.
        /// </summary>
        public void InitializeViewMenu(ToolStripMenuItem viewSubMenu)
        {
            ToolStripItem item;
            item = new ToolStripMenuItem(Maestro.Application.Properties.Resources.menuItemFitToVisibleWidth);
            item.Tag = new MenuItemInfo(MenuItemInfo.FitToVisibleWidth);
            item.Click += new EventHandler(menuView_FitToVisibleWidth_Click);
            viewSubMenu.DropDownItems.Add(item);

            item = new ToolStripMenuItem(Properties.Resources.menuItemShowCellBorders);
            item.Tag = new MenuItemInfo(MenuItemInfo.ShowCellBorders);
            item.Click += new EventHandler(menuView_ShowCellBorders_Click);
            viewSubMenu.DropDownItems.Add(item);

            item = new ToolStripSeparator();
            viewSubMenu.DropDownItems.Add(item);
            item = new ToolStripMenuItem(Maestro.Application.Properties.Resources.menuItemPrint);
            item.Tag = new MenuItemInfo(MenuItemInfo.Print);
            item.Click += new EventHandler(menuView_Print_Click);
            viewSubMenu.DropDownItems.Add(item);

            item = new ToolStripMenuItem(Maestro.Application.Properties.Resources.menuItemPrintPreview);
            item.Tag = new MenuItemInfo(MenuItemInfo.PrintPreview);
            item.Click += new EventHandler(menuView_PrintPreview_Click);
            viewSubMenu.DropDownItems.Add(item);

            item = new ToolStripMenuItem(Maestro.Application.Properties.Resources.menuItemPageSetup);
            item.Tag = new MenuItemInfo(MenuItemInfo.PageSetup);
            item.Click += new EventHandler(menuView_PageSetup_Click);
            viewSubMenu.DropDownItems.Add(item);
        }

        /// <summary>
        /// Builds the same column list twice: once into the given Fields submenu, and once at the
        /// end of a new column-header menu that starts with the size and group commands. The
        /// columns are read now, so columns added later never appear in these menus.
        /// </summary>
        public void InitializeFieldsMenu(ToolStripMenuItem fieldsSubMenu, string fieldChooserTitle)
        {
            _fieldChooserTitle = fieldChooserTitle;
            _fieldsSubMenu = fieldsSubMenu;
            PopulateFieldsMenu(_fieldsSubMenu.DropDownItems);

            _columnContextMenu = new ContextMenuStrip();
            ToolStripItem item;
            item = new ToolStripMenuItem(Maestro.Application.Properties.Resources.menuItemSizeColumnToFit);
            item.Tag = new MenuItemInfo(MenuItemInfo.SizeColumnToFit);
            item.Click += new EventHandler(menuFields_SizeColumnToFit_Click);
            _columnContextMenu.Items.Add(item);

            item = new ToolStripMenuItem(Maestro.Application.Properties.Resources.menuItemSizeAllColumnsToFit);
            item.Tag = new MenuItemInfo(MenuItemInfo.SizeAllColumnsToFit);
            item.Click += new EventHandler(menuFields_SizeAllColumnsToFit_Click);
            _columnContextMenu.Items.Add(item);

            item = new ToolStripMenuItem(Maestro.Application.Properties.Resources.menuItemGroupByThisColumn); 
            item.Tag = new MenuItemInfo(MenuItemInfo.GroupByThisColumn);
            item.Click += new EventHandler(menuFields_GroupByThisColumn_Click);
            _columnContextMenu.Items.Add(item);

            item = new ToolStripSeparator();
            _columnContextMenu.Items.Add(item);

            PopulateFieldsMenu(_columnContextMenu.Items);
        }

        /// <summary>
        /// A column is left out only when its Tag holds the int -1; columns without a Tag are
        /// listed. Each item keeps the column's ItemIndex, and the list ends with a separator and a
        /// field-chooser command.
        /// </summary>
        private void PopulateFieldsMenu(ToolStripItemCollection items)
        {
            ToolStripItem item;
            foreach (ReportColumn column in control.Columns)
            {
                if ((column.Tag == null) || ((int)column.Tag != -1))
                {
                    item = new ToolStripMenuItem(column.Caption);
                    item.Tag = new FieldMenuItemInfo(column.ItemIndex);
                    item.Click += new EventHandler(fieldMenuItem_Click);
                    items.Add(item);
                }
            }
            item = new ToolStripSeparator();
            items.Add(item);
            item = new ToolStripMenuItem(Maestro.Application.Properties.Resources.menuItemFieldChooser);
            item.Click += new EventHandler(Handle_FieldChooser_Click);
            items.Add(item);
        }

        /// <summary>
        /// Creates the chooser window once and creates it again only after it has been closed and
        /// disposed; otherwise the existing window is moved and shown again.
        /// </summary>
        private void Handle_FieldChooser_Click(object sender, EventArgs e)
        {
            if (_fieldChooser == null || _fieldChooser.IsDisposed)
            {
                _fieldChooser = new ReportFieldChooser();
                _fieldChooser.Owner = MainForm.Instance;
                _fieldChooser.ShowInTaskbar = false;
                _fieldChooser.Text = _fieldChooserTitle;
            }

            System.Drawing.Point p = control.Location;
            p = control.PointToScreen(p);
            // Places the chooser 4 pixels to the right of the grid's computed right edge.
            p.X += control.Width + 4;

            int screenRight = Screen.PrimaryScreen.Bounds.Width;

            // make sure the fieldchooser is totally visible
            if (p.X > screenRight - _fieldChooser.Width)
                p.X = screenRight - _fieldChooser.Width;
            
            _fieldChooser.Location = p;

            _fieldChooser.Show();
            // The grid is connected to the chooser's inner field chooser after the window is
            // shown.
            control.FieldChooser = _fieldChooser.FieldChooser;
        }

        /// <summary>
        /// Counts every record, including those added with visible set to false, not just the rows
        /// on screen.
        /// </summary>
        public int ItemCount
        {
            get
            {
                return control.Records.Count;
            }
        }

        /// <summary>
        /// Group rows are skipped. A selected record whose Tag is not a TYPE adds a null entry
        /// through the as-cast.
        /// </summary>
        public List<TYPE> Selection
        {
            get
            {
                List<TYPE> result = new List<TYPE>();
                foreach (ReportRow row in control.SelectedRows)
                {
                    if (row.GroupRow == false)
                    {
                        result.Add(row.Record.Tag as TYPE);
                    }
                }
                return result;
            }
        }

        public bool IsGroupContextMenu()
        {
            return _contextMenuZone == MenuZone.GroupRow;
        }

        /// <summary>
        /// True for a right-click on empty space or the group box, and also between right-clicks,
        /// because the zone is reset to Nowhere.
        /// </summary>
        public bool IsPaneContextMenu()
        {
            return _contextMenuZone == MenuZone.Nowhere || _contextMenuZone == MenuZone.GroupBox;
        }

        public MenuZone ContextMenuZone
        {
            get
            {
                return _contextMenuZone;
            }
        }

        /// <summary>
        /// Returns -1 when the last hit test found no column, or when no right-click has happened.
        /// </summary>
        public int ContextMenuColumnIndex
        {
            get
            {
                if (_contextMenuColumn != null)
                {
                    return _contextMenuColumn.ItemIndex;
                }
                else
                {
                    return -1;
                }
            }
        }

        public int SecondarySortOrder
        {
            get
            {
                return _secondarySortOrder;
            }
            set
            {
                _secondarySortOrder = value;
            }
        }

        public bool SecondarySortAscending
        {
            get
            {
                return _secondarySortAscending;
            }
            set
            {
                _secondarySortAscending = value;
            }
        }

        /// <summary>
        /// Keeps the secondary column in the sort order, adding it at the end if it is missing.
        /// When it is last and more than one column sorts, its direction follows the first column,
        /// reversed if SecondarySortAscending is false. For example, with the first column
        /// descending and SecondarySortAscending false, the secondary column becomes ascending. The
        /// grid is repopulated only when something changed.
        /// </summary>
        private void control_SortOrderChanged(object sender, EventArgs e)
        {
            bool changed = false;
            bool containsSortOrder = false;

            for (int i = 0; i < control.SortOrder.Count; i++)
            {
                if (control.SortOrder[i].ItemIndex == SecondarySortOrder)
                {
                    containsSortOrder = true;
                }
            }
            if (containsSortOrder == false)
            {
                ReportColumn column = control.Columns.Find(SecondarySortOrder);
                control.SortOrder.Add(column);
                changed = true;
            }
            // When the secondary column is the only sort column, it keeps its own direction.
            if (control.SortOrder.Count > 1)
            {
                ReportColumn first = control.SortOrder[0];
                ReportColumn last = control.SortOrder[control.SortOrder.Count - 1];
                if (last.ItemIndex == SecondarySortOrder)
                {
                    bool ascending = first.SortAscending;
                    if (SecondarySortAscending == false)
                    {
                        ascending = !ascending;
                    }
                    if (last.SortAscending != ascending)
                    {
                        last.SortAscending = ascending;
                        changed = true;
                    }
                }
            }
            if (changed)
            {
                control.Populate();
            }
        }

        /// <summary>
        /// index is the position in the grid's record list. Only visible records set the repopulate
        /// flag, because a hidden record changes nothing on screen.
        /// </summary>
        public ReportRecord InsertRecord(TYPE tag, int index, bool visible)
        {
            ReportRecord record = control.Records.Insert(index);
            record.Tag = tag;
            record.Visible = visible;
            // Replaces any earlier mapping for the same tag.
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
            // Returns null for a tag that was never added or that has already been deleted.
            return null;
        }

        /// <summary>
        /// Does nothing for an unknown tag. A removed record needs a full repopulate, so no lighter
        /// update is queued for it.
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
        /// Clears the map first and then the grid, so no tag is left pointing at a deleted record.
        /// </summary>
        public void DeleteAllRecords()
        {
            _recordMap.Clear();
            control.Records.DeleteAll();
            _requiresPopulate = true;
        }

        /// <summary>
        /// Queues a record for the light per-record update in RedrawChanges. Nothing is queued
        /// while a full repopulate is pending, for hidden records, or for a record already in the
        /// queue.
        /// </summary>
        public void RecordChanged(ReportRecord record)
        {
            if (!_requiresPopulate && record.Visible && !_changedRecords.Contains(record))
            {
                _changedRecords.Add(record);
            }
        }

        /// <summary>
        /// A change in visibility adds or removes rows, so it sets the full-repopulate flag;
        /// setting the same value again does nothing.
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
        /// Replaces the map with a new empty dictionary instead of clearing it, and schedules a
        /// full repopulate just as DeleteAllRecords does.
        /// </summary>
        public void ClearRecords()
        {
            control.Records.DeleteAll();
            _recordMap = new Dictionary<TYPE, ReportRecord>();
            _requiresPopulate = true;
        }

        public void RedrawChanges()
        {
            // do not redraw if the list control is in edit mode
            if (control.EditMode)
                return;
            // A pending full repopulate takes priority and makes the queued records unnecessary,
            // since Populate rebuilds every row.
            if (_requiresPopulate)
            {
                Populate();
            }
            else if (_changedRecords.Count > 0)
            {
                ReportRow row;
                bool hasSelection;
                foreach (ReportRecord record in _changedRecords)
                {
                    // The row's selection is read before UpdateRecord and set again afterwards on
                    // the row found by a second lookup, so a queued edit keeps that row's
                    // selection.
                    row = control.Rows.FindRow(record);
                    hasSelection = false;
                    if (row != null)
                    {
                        hasSelection = row.Selected;
                    }
                    control.UpdateRecord(record, false);
                    row = control.Rows.FindRow(record);
                    if (row != null)
                    {
                        row.Selected = hasSelection;
                    }
                }
            }
            // Both pending states are cleared after either path. A call made in edit mode returns
            // above and keeps them for the next call.
            _changedRecords.Clear();
            _requiresPopulate = false;
        }

        /// <summary>
        /// Shows the attached strip at a screen point without a hit test. The zone is Nowhere, so
        /// the menu opens with pane behaviour and the field check marks are refreshed first.
        /// </summary>
        public void ShowContextMenu(System.Drawing.Point screenLocation)
        {
            // set the context menu zone to nowhere so context menu items should appear grayed
            _contextMenuZone = MenuZone.Nowhere;
            if (_fieldsSubMenu != null)
            {
                UpdateFieldsMenu(_fieldsSubMenu.DropDownItems);
            }
            control.ContextMenuStrip.Show(screenLocation);
        }

        /// <summary>
        /// Reacts only to button 2, the right button. Focus is moved to the grid first, and the hit
        /// test sets both the zone and the column. A hit outside the header, report area and group
        /// box keeps the zone at Nowhere from the last reset.
        /// </summary>
        public void Handle_MouseUpEvent(object sender, AxXtremeReportControl._DReportControlEvents_MouseUpEvent e)
        {
            if ((e.button == 2))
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
                        if (info.Row == null)
                        {
                            _contextMenuZone = MenuZone.Nowhere;
                            // A right-click on empty report space clears the selection, so pane
                            // commands do not act on rows that were selected before.
                            control.SelectedRows.DeleteAll();
                        }
                        else if (info.Row.GroupRow)
                        {
                            _contextMenuZone = MenuZone.GroupRow;
                            // A right-click on a group row selects it and, recursively, every row
                            // under it. A right-click on an item row leaves the current selection
                            // as it is.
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
                if (_contextMenuZone == MenuZone.ColumnHeader)
                {
                    if (_columnContextMenu != null)
                    {
                        UpdateFieldsMenu(_columnContextMenu.Items);
                        // Separator visibility is recalculated because UpdateFieldsMenu may have
                        // hidden the size and group commands next to it.
                        MenuUtility.UpdateSeparatorVisibility(_columnContextMenu);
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
                // Reset right after Show, so the zone only holds while the menu is being opened.
                _contextMenuZone = MenuZone.Nowhere;
            }
        }

        /// <summary>
        /// Expands each group it selects, so the selected child rows are shown, and recurses
        /// through nested groups.
        /// </summary>
        private void SelectRow(ReportRow row)
        {
            row.Selected = true;
            if (row.GroupRow)
            {
                row.Expanded = true;
                foreach (ReportRow child in row.Childs)
                {
                    SelectRow(child);
                }
            }
        }

        /// <summary>
        /// Each column item is checked when its column is visible and disabled when the column
        /// cannot be removed or is hidden from the field chooser. The size and group commands are
        /// hidden or shown according to the column last right-clicked.
        /// </summary>
        private void UpdateFieldsMenu(ToolStripItemCollection items)
        {
            ToolStripMenuItem item;
            FieldMenuItemInfo fieldInfo;
            ReportColumn column;
            ToolStripMenuItem menuItem;
            MenuItemInfo menuInfo;
            foreach (ToolStripItem menu in items)
            {
                if (menu.Tag is FieldMenuItemInfo)
                {
                    item = menu as ToolStripMenuItem;
                    fieldInfo = menu.Tag as FieldMenuItemInfo;
                    column = control.Columns.Find(fieldInfo.ColumnIndex);
                    item.Checked = column.Visible;
                    if (column.AllowRemove == false)
                    {
                        item.Enabled = false;
                    }
                    if (column.ShowInFieldChooser == false)
                    {
                        item.Enabled = false;
                    }
                }
                if (menu.Tag is MenuItemInfo)
                {
                    menuItem = menu as ToolStripMenuItem;
                    menuInfo = menu.Tag as MenuItemInfo;
                    if (menuInfo.ID == MenuItemInfo.SizeColumnToFit)
                    {
                        // Sizing one column is offered only while automatic column sizing is off
                        // and the right-clicked column allows auto sizing.
                        menuItem.Available = (control.AutoColumnSizing == false && _contextMenuColumn != null && _contextMenuColumn.AutoSize);
                    }
                    if (menuInfo.ID == MenuItemInfo.SizeAllColumnsToFit)
                    {
                        menuItem.Available = (control.AutoColumnSizing == false);
                    }
                    if (menuInfo.ID == MenuItemInfo.GroupByThisColumn)
                    {
                        menuItem.Available = (_contextMenuColumn != null && _contextMenuColumn.Groupable);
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
            // Flips the property, so the setter also redraws the grid.
            ShowCellBorders = (ShowCellBorders == false);
        }

        private void menuView_Print_Click(object sender, EventArgs e)
        {
            control.PrintReport2(true);
        }
        private void menuView_PrintPreview_Click(object sender, EventArgs e)
        {
            control.PrintPreviewOptions.Title = Maestro.Application.Properties.Resources._PrintPreview;
            control.PrintPreview(true);
        }
        private void menuView_PageSetup_Click(object sender, EventArgs e)
        {
            control.ShowPrintPageSetup();
        }

        /// <summary>
        /// The item's Checked state was set from the column's visibility when the menu opened, so
        /// clicking a checked item hides the column and clicking an unchecked one shows it. A
        /// column shown again is best-fitted when it allows auto sizing and automatic column sizing
        /// is off.
        /// </summary>
        private void fieldMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            if (item.Tag is FieldMenuItemInfo)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                FieldMenuItemInfo fieldInfo = item.Tag as FieldMenuItemInfo;
                ReportColumn column = control.Columns.Find(fieldInfo.ColumnIndex);
                if (column.AllowRemove)
                {
                    column.Visible = (menuItem.Checked ? false : true);
                    if (column.Visible && column.AutoSize && control.AutoColumnSizing == false)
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
                // Replaces the whole grouping with this single column; it does not add the column
                // to the existing groups.
                GroupBy(new int[] { _contextMenuColumn.ItemIndex });
            }
        }

        /// <summary>
        /// First makes visible again each currently grouped column that the previous grouping hid,
        /// then groups by the given ItemIndexes and hides each of them. For example, grouping by 3
        /// hides column 3, and grouping by 5 afterwards shows 3 and hides 5. A column that was
        /// already hidden stays hidden when ungrouped, and an empty array removes all grouping.
        /// </summary>
        public void GroupBy(params int[] groupOrder)
        {
            if (_hiddenByGroup == null)
            {
                _hiddenByGroup = new bool[control.Columns.Count];
            }
            // reset visibility for columns that are currently grouped
            ReportColumn column;
            int columnIndex;
            for (int i = 0; i < control.GroupsOrder.Count; i ++)
            {
                column = control.GroupsOrder[i];
                columnIndex = column.ItemIndex;
                if (_hiddenByGroup[columnIndex])
                {
                    column.Visible = true;
                }
            }
            // Cleared only after the loop above, which reads the current groups.
            control.GroupsOrder.DeleteAll();
            for (int i = 0; i < groupOrder.Length; i ++)
            {
                columnIndex = groupOrder[i];
                column = control.Columns.Find(columnIndex);
                control.GroupsOrder.Add(column);
                _hiddenByGroup[columnIndex] = column.Visible;
                column.Visible = false;
            }
            // Calls the grid's Populate directly, not the helper's, so saved selection and
            // expansion are not restored after grouping.
            control.Populate();
        }

        /// <summary>
        /// Row state is keyed by group caption for group rows and by the record tag's text for item
        /// rows. Rows with the same key overwrite each other, so only the last one is kept.
        /// </summary>
        private void RememberSelectionAndGroupState()
        {
            _selectionState.Clear();
            RowStateInfomation state;
            string tag;
            XtremeReportControl.ReportGroupRow groupRow;
            foreach (XtremeReportControl.ReportRow row in control.Rows)
            {
                state = new RowStateInfomation();
                state.Selected = row.Selected;
                if (row.GroupRow)
                {
                    groupRow = row as XtremeReportControl.ReportGroupRow;
                    state.Expanded = groupRow.Expanded;
                    tag = groupRow.GroupCaption;
                }
                else
                {
                    // Item rows are keyed by the tag's ToString text, so the tag type's string
                    // form decides which rows match after repopulating.
                    tag = Convert.ToString(row.Record.Tag);
                }
                _selectionState[tag] = state;
            }
            // Saved here so Restore can scroll back to the same top row.
            _scrollPosition = control.TopRowIndex;
        }

        /// <summary>
        /// Rows with a saved key get back their selection and, for groups, their expansion state.
        /// Rows without one are deselected, and their expansion stays as the grid built it.
        /// </summary>
        private void RestoreSelectionAndGroupState()
        {
            string tag;
            XtremeReportControl.ReportGroupRow groupRow;
            RowStateInfomation state;
            foreach (XtremeReportControl.ReportRow row in control.Rows)
            {
                if (row.GroupRow)
                {
                    groupRow = row as XtremeReportControl.ReportGroupRow;
                    tag = groupRow.GroupCaption;
                }
                else
                {
                    tag = Convert.ToString(row.Record.Tag);
                }
                state = null;
                if (_selectionState.TryGetValue(tag, out state))
                {
                    row.Selected = state.Selected;
                    if (row.GroupRow)
                    {
                        row.Expanded = state.Expanded;
                    }
                }
                else
                {
                    row.Selected = false;
                }
            }
            control.TopRowIndex = _scrollPosition;
        }

        /// <summary>
        /// The order matters: state is saved from the old rows, the grid rebuilds its rows, and
        /// state is applied to the new ones, all within BeginDraw and EndDraw.
        /// </summary>
        public void Populate()
        {
            ControlUtility.BeginDraw(control);
            RememberSelectionAndGroupState();
            control.Populate();
            RestoreSelectionAndGroupState();
            ControlUtility.EndDraw(control);
        }

        /// <summary>
        /// Only columns that allow auto sizing are best-fitted; the other columns keep their
        /// widths.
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
        /// The whole View submenu is shown only for pane right-clicks, and its checks follow the
        /// automatic sizing state and the cell-border flag.
        /// </summary>
        public void UpdateViewMenu(ToolStripMenuItem viewSubMenu)
        {
            viewSubMenu.Available = (IsPaneContextMenu());
            ToolStripMenuItem menuItem;
            MenuItemInfo menuInfo;
            foreach (ToolStripItem menu in viewSubMenu.DropDownItems)
            {
                if (menu.Tag is MenuItemInfo)
                {
                    menuItem = menu as ToolStripMenuItem;
                    menuInfo = menu.Tag as MenuItemInfo;
                    if (menuInfo.ID == MenuItemInfo.FitToVisibleWidth)
                    {
                        menuItem.Checked = (control.AutoColumnSizing);
                    }
                    if (menuInfo.ID == MenuItemInfo.ShowCellBorders)
                    {
                        menuItem.Checked = ShowCellBorders;
                    }
                }
            }
        }

        /// <summary>
        /// Toggles automatic column sizing. Turning it off also best-fits the auto-size columns at
        /// once.
        /// </summary>
        public void FitToVisibleWidth()
        {
            if (control.AutoColumnSizing)
            {
                control.AutoColumnSizing = false;
                SizeAllColumnsToFit();
            }
            else
            {
                control.AutoColumnSizing = true;
            }
        }

        /// <summary>
        /// True only for a pane right-click when at least one group row is collapsed, which lets
        /// the caller enable the command only when it would change something.
        /// </summary>
        public bool ExpandAllGroupsAllowed()
        {
            if (IsPaneContextMenu())
            {
                foreach (ReportRow row in control.Rows)
                {
                    if (row.GroupRow && row.Expanded == false)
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
        /// True only for a pane right-click when at least one group row is expanded.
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

        public System.Drawing.Font ControlTextFont
        {
            get
            {
                return control.Parent.Font;
            }
        }

        /// <summary>
        /// Does nothing for an unknown tag. Every item of the record gets the packed color, and the
        /// record is then queued through RecordChanged, so the color shows on the next
        /// RedrawChanges.
        /// </summary>
        public void UpdateForeGroundTextColor(TYPE tag, System.Drawing.Color foreGroundTextColor)
        {
            ReportRecord record = FindRecord(tag);
            if (record != null)
            {
                // The color is packed with blue in the high byte and red in the low byte, so
                // R=0x12, G=0x34, B=0x56 gives 0x563412.
                uint color = foreGroundTextColor.B;
                color = (color << 8) + foreGroundTextColor.G;
                color = (color << 8) + foreGroundTextColor.R;

                System.Collections.IEnumerator enumerator = record.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    IReportRecordItem reportRecordItem = enumerator.Current as IReportRecordItem;

                    reportRecordItem.ForeColor = color;
                }
                RecordChanged(record);
            }
        }
    }
}
