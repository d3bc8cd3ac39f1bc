/*
 * A user control that lists the files of one vault directory in a report grid and runs file
 * commands on the selected rows. SetCurrentDirectory and ApplyChanges feed rows in through
 * UpdateFile, which adds a record keyed by the item's path or updates an existing record cell by
 * cell; CurrentSelection turns the selected paths back into VaultItem objects through the shared
 * DataManager. Menu commands and grid events (rename editing, drag-drop, keys) call VaultActions
 * or VaultManagerForm.Instance.Interface, and asynchronous actions report back to
 * FilePane_OperationCompleted, which re-reads the affected items and updates their rows. The same
 * menu items serve both the context menu and a main-menu drop-down, with UpdateMenuItems setting
 * their state for either use. Selection changes reach the history pane after a short delay on a
 * worker thread, and the saved selection is restored after each repopulation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Librarian.Controls;
using Librarian.Properties;
using XtremeReportControl;
using Seagull.Librarian;
using Seagull.Librarian.Core;
using Seagull.Librarian.Core.Drawing;
using Seagull.Librarian.Refresh;
using Seagull.Security;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.Framework;
using System.IO;
using FileDialog = Seagull.Librarian.FileDialog;

namespace Librarian.Files
{
    public partial class FilePane : UserControl
    {
       
        /// <summary>
        /// Positions of the cells in every record. UpdateFile adds the cells in exactly this order
        /// (name, revision, size, state, modified, modified by, computer, comment), and
        /// UpdateRecord reads them back with record[ColumnIndex.X], so adding, removing or
        /// reordering a cell in UpdateFile means changing these values too.
        /// </summary>
        private static class ColumnIndex
        {
            /// <summary>
            /// InitializeView also passes these values as the column item indexes, which ties each
            /// column to the record cell at the same position.
            /// </summary>
            public const int Name = 0;
            public const int Revision = 1;
            public const int Size = 2;
            public const int State = 3;
            public const int Modified = 4;
            public const int ModifiedBy = 5;
            public const int Computer = 6;
            public const int Comment = 7;
        }


        #region Constants
        /// <summary>
        /// Each of the three flags is a single bit (65536 is 2^16, 1048576 is 2^20, 16777216 is
        /// 2^24), so ORing one onto a base icon index gives a distinct index per state without
        /// colliding with the other two states.
        /// </summary>
        private const int dimmedIconBitFlag = 65536;
        /// <summary>
        /// ORed onto the base icon index for files that are locked (checked out); used with the
        /// owner tooltip.
        /// </summary>
        private const int checkedIconBitFlag = 1048576;
        /// <summary>
        /// ORed onto the base icon index for files that are neither locked nor deleted, as
        /// GetLockedIconIndexForItem is called in that case.
        /// </summary>
        private const int lockedIconBitFlag = 16777216;

        #endregion

        #region Data Members

        /// <summary>
        /// Wraps the grid and identifies each record by a string; every caller passes a
        /// VaultItem.Path, so selections, lookups and deletions all work in vault paths.
        /// </summary>
        private readonly ReportControlHelper<string> _reportHelper;

        /// <summary>
        /// Section name under which LoadView and SaveView read and write this pane's grid layout in
        /// the view settings.
        /// </summary>
        public const string ViewSectionName = "FilePane";


        /// <summary>
        /// One dialog instance is shared by GetFiles, GetFile and the check-in handler, so each of
        /// them sets every property it depends on (FileName, FileNames, SelectOnlyDirectories and
        /// so on) before showing it; values left over from the previous use would otherwise leak
        /// in.
        /// </summary>
        private FileDialog _fileDialog;

        #region Sync
        /// <summary>
        /// Set while RestorePreviousSelection selects rows in code, so the resulting
        /// SelectionChanged events neither overwrite the saved selection nor queue another history
        /// refresh.
        /// </summary>
        private bool _suppressSelectionChangedHandling = false;
        /// <summary>
        /// Vault path of the directory whose files are shown; compared case-insensitively to decide
        /// whether a directory change or a refresh change applies to this pane.
        /// </summary>
        private string _currentDirectory;
        /// <summary>
        /// Paths selected by the user, saved on each user selection change and used to reselect the
        /// same files after the grid is repopulated. Cleared when the directory changes, since
        /// those paths no longer exist in the list.
        /// </summary>
        private List<string> _previousSelectedFileNames = new List<string>();
        /// <summary>
        /// Path of the focused row, saved only when exactly one row is selected;
        /// RestorePreviousSelection uses it to pick which restored row gets focus.
        /// </summary>
        private string _previousFocusedFileName;
        /// <summary>
        /// Guards _firstSelectedPath, which the UI thread writes and DoRefreshDelay reads on a
        /// thread-pool thread.
        /// </summary>
        private object _selectionLock = new object();
        /// <summary>
        /// Latest first-selected path; a delayed refresh only proceeds if this still equals the
        /// path it was queued with.
        /// </summary>
        private string _firstSelectedPath;
        #endregion

        #region Columns
        private ReportColumn _columnName;
        private ReportColumn _columnRevision;
        private ReportColumn _columnSize;
        private ReportColumn _columnModified;
        private ReportColumn _columnModifiedBy;
        private ReportColumn _columnComputer;
        private ReportColumn _columnComment;
        private ReportColumn _columnState;
        #endregion

        #region Misc

        /// <summary>
        /// The file whose name cell is being edited; set by RenameFile and read by
        /// fileReportControl_ValueChanged to know the old name and to restore it if the rename
        /// throws.
        /// </summary>
        private VaultItem _renamedItem;

        private Random _random = new Random();
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the designer controls first, then snapshots the menu and initializes the grid;
        /// the order matters because InitializeView attaches fileMenu and uses fileReportControl,
        /// which InitializeComponent creates.
        /// </summary>
        public FilePane()
        {
            InitializeComponent();
            // The snapshot is taken before anything moves the items; AddMenuItems moves them to a
            // main-menu drop-down and toolStripMenuItem_DropDownClosed uses this array to put all
            // of them back into fileMenu in their original order.
            _menuItems = new ToolStripItem[fileMenu.Items.Count];
            for (int i = 0; i < _menuItems.Length; i++)
            {
                _menuItems[i] = fileMenu.Items[i];
            }

            _editMenuItems = new ToolStripItem[] { editMenu_Cut, editMenu_Copy, editMenu_Paste, editMenu_SelectAll_Seperator, editMenu_SelectAll };

            // Created after InitializeComponent so it wraps the already-built grid control.
            _reportHelper = new ReportControlHelper<string>(fileReportControl);
            _fileDialog = new FileDialog();

            // Creates the columns, sorting, icons and drag-drop setup before the pane is shown;
            // LoadView can later override the layout from saved settings.
            InitializeView();
        }

        #endregion

        #region Destructors

        /// <summary>
        /// Disposes the designer's component container (which owns fileMenu) and then the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Sets up the grid once per instance. The columns are created with ColumnIndex values as
        /// item indexes, so each column displays the record cell at that position; widths are
        /// relative starting sizes.
        /// </summary>
        public void InitializeView()
        {
            // columns
            _columnName = fileReportControl.Columns.Add(ColumnIndex.Name, Resources._Name, 30, true);
            // Revision, size, state and last-modified start visible; modified-by, computer and
            // comment start hidden and can be shown through the fields submenu set up below.
            _columnRevision = fileReportControl.Columns.Add(ColumnIndex.Revision, Resources._Revsion, 15, true);
            _columnSize = fileReportControl.Columns.Add(ColumnIndex.Size, Resources._Size, 15, true);
            _columnState = fileReportControl.Columns.Add(ColumnIndex.State, Resources._State, 30, true);
            _columnModified = fileReportControl.Columns.Add(ColumnIndex.Modified, Resources._LastModified, 25, true);
            _columnModifiedBy = fileReportControl.Columns.Add(ColumnIndex.ModifiedBy, Resources._LastModifiedBy, 25,
                true);
            _columnComputer = fileReportControl.Columns.Add(ColumnIndex.Computer, Resources._Computer, 10, true);
            _columnComment = fileReportControl.Columns.Add(ColumnIndex.Comment, Resources._Comment, 100, true);

            // Initial visibility only; a saved layout applied by LoadView can change it.
            _columnName.Visible = true;
            _columnSize.Visible = true;
            _columnRevision.Visible = true;
            _columnState.Visible = true;
            _columnModified.Visible = true;
            _columnModifiedBy.Visible = false;
            _columnComputer.Visible = false;
            _columnComment.Visible = false;

            // not quite the right place for this, but below is disallows removing columns
            _columnName.AllowRemove = false;

            // sorting
            fileReportControl.SortOrder.Add(_columnName);

            // The helper shows fileMenu for the grid, and the fields submenu lists columns the
            // user can toggle; UpdateMenuItems later hides fileMenu_Fields in both menu modes.
            _reportHelper.AttachContextMenu(fileMenu);
            _reportHelper.InitializeFieldsMenu(fileMenu_Fields, Resources._FileFields);

            // Registers icons with the grid through the helper before any rows are added;
            // file-type icons are registered later, per extension, by GetIconIndexForItemState.
            _reportHelper.AddIcon(4);

            _reportHelper.AddIcon(5);

            // init DragDrop
            fileReportControl.OLEDropMode = OLEDropConstants.xtpOLEDropManual;
            // Manual OLE drop mode means the grid raises OLEDragOver and OLEDragDrop for this pane
            // to handle. The drag-drop format name is built from the product name, so drags
            // between views of the same program share one format.
            fileReportControl.EnableDragDrop(Identity.Product.Name + ":DragDrop",
                XTPReportDragDrop.xtpReportAllowDrag | XTPReportDragDrop.xtpReportAllowDrop);

            // An empty string keeps the grid from drawing any placeholder text when a directory
            // has no files.
            fileReportControl.PaintManager.NoItemsText = "";
        }

        /// <summary>
        /// Reads the grid layout stored under viewName into an XML property exchange created in
        /// loading mode (true) and applies it only if settings for that view were found; otherwise
        /// the layout from InitializeView stays.
        /// </summary>
        public void LoadView(string viewName)
        {
            ReportControlGlobalSettings settings = new ReportControlGlobalSettings();
            PropExchange px = settings.CreatePropExchange();
            px.CreateAsXML(true, ViewSectionName);
            if (ViewSettings.LoadViewProperties(viewName, ViewSectionName, px))
            {
                _reportHelper.DoPropExchange(px);
            }
        }

        /// <summary>
        /// Mirror of LoadView: the exchange is created in storing mode (false), filled from the
        /// grid by the helper, then written under viewName and ViewSectionName.
        /// </summary>
        public void SaveView(string viewName)
        {
            ReportControlGlobalSettings settings = new ReportControlGlobalSettings();
            PropExchange px = settings.CreatePropExchange();
            px.CreateAsXML(false, ViewSectionName);
            _reportHelper.DoPropExchange(px);
            ViewSettings.SaveViewProperties(viewName, ViewSectionName, px);
        }

        #endregion

        #region Internal

        #region Refresh

        /// <summary>
        /// Re-read from the main form on every access, so this pane always uses whatever
        /// DataManager the form currently holds.
        /// </summary>
        private DataManager DataManager
        {
            get { return VaultManagerForm.Instance.DataManager; }
        }

        /// <summary>
        /// Builds a new list on each read by looking up every selected path in DataManager, in the
        /// order the helper reports the selection. Callers that need the same list several times
        /// keep a local copy, since each read repeats the lookups.
        /// </summary>
        public List<VaultItem> CurrentSelection
        {
            get
            {
                List<VaultItem> selection = new List<VaultItem>();
                VaultItem item;
                foreach (string path in _reportHelper.Selection)
                {
                    item = DataManager.GetVaultItem(path);
                    selection.Add(item);
                }

                return selection;
            }
        }

        #endregion

        /// <summary>
        /// Does nothing when the directory is unchanged (case-insensitive). Otherwise the saved
        /// selection is dropped, the grid and cached file data are cleared, DataManager is pointed
        /// at the new path and a file refresh is requested, which later arrives through
        /// ApplyChanges.
        /// </summary>
        public void SetCurrentDirectory(string directory)
        {
            if (!directory.EqualInvariantCultureIgnoreCase(_currentDirectory))
            {
                _currentDirectory = directory;
                _previousSelectedFileNames.Clear();
                _previousFocusedFileName = null;
                // true shows the helper's progress message while all records are removed.
                ClearFiles(true);
                DataManager.SetFilesPath(_currentDirectory);
                RefreshView();
                // No file is selected in the new directory yet, so the history pane is told to
                // show none.
                VaultManagerForm.Instance.HistoryPane.SetCurrentFile(null);
            }
        }

        /// <summary>
        /// Refreshes files for directory; a different directory is handled by SetCurrentDirectory,
        /// which already requests a refresh, so returning there avoids a second one.
        /// </summary>
        public void RefreshView(string directory)
        {
            if (!directory.EqualInvariantCultureIgnoreCase(_currentDirectory))
            {
                SetCurrentDirectory(directory);
                return;
            }

            RefreshView();
        }

        /// <summary>
        /// Applies a refresh result to the grid. Only changes whose Path matches the current
        /// directory (case-insensitive) are used; a Delete of the directory itself empties the list
        /// and history.
        /// </summary>
        public void ApplyChanges(RefreshChange<VaultItem> change)
        {
            if (change == null)
            {
                return;
            }

            if (!change.Path.EqualInvariantCultureIgnoreCase(_currentDirectory))
            {
                return;
            }

            if (change.ChangeType == ChangeType.Delete)
            {
                ClearFiles(false);
                VaultManagerForm.Instance.HistoryPane.ClearHistory(false);
                return;
            }

            // With no item changes and the helper not in an updating state there is nothing to
            // repopulate, so the grid and selection are left as they are.
            if (change.Items.Count == 0 && _reportHelper.IsUpdating == false)
            {
                return;
            }

            VaultItem item;
            foreach (RefreshItem<VaultItem> file in change.Items)
            {
                item = file.Data;

                switch (file.ChangeType)
                {
                    // Add and Update are handled the same way because UpdateFile itself decides
                    // between adding a record and updating the existing one for that path.
                    case ChangeType.Add:
                    case ChangeType.Update:
                        UpdateFile(item);
                        break;
                    case ChangeType.Delete:
                        _reportHelper.DeleteRecord(item.Path);
                        break;
                }
            }

            // Populate rebuilds the rows from the records, which loses the selection, so the saved
            // selection is restored right after.
            _reportHelper.Populate();
            RestorePreviousSelection();
        }

        /// <summary>
        /// Reselects the rows whose record tag equals a saved path (exact, case-sensitive match),
        /// and focuses the one matching the saved focused path (case-insensitive), falling back to
        /// the first restored row. Example: saved ["/A/x.btw", "/A/y.txt"] with focus "/A/y.txt"
        /// and only y still listed selects and focuses y alone.
        /// </summary>
        private void RestorePreviousSelection()
        {
            if (_previousSelectedFileNames.Count == 0)
            {
                return;
            }

            List<ReportRow> rowsToSelect = new List<ReportRow>();
            ReportRow focusedRow = null;
            foreach (string fileName in _previousSelectedFileNames)
            {
                foreach (ReportRow row in fileReportControl.Rows)
                {
                    // Group rows or other rows without a record have no tag and are skipped.
                    if (row.Record == null)
                    {
                        continue;
                    }

                    string tag = row.Record.Tag as string;
                    if (fileName == tag)
                    {
                        rowsToSelect.Add(row);
                        if (focusedRow == null && !string.IsNullOrEmpty(_previousFocusedFileName)
                            && tag.EqualInvariantCultureIgnoreCase(_previousFocusedFileName))
                        {
                            focusedRow = row;
                        }
                        // A path matches at most one row, so the inner scan stops at the first
                        // hit.
                        break;
                    }
                }
            }

            if (rowsToSelect.Count > 0)
            {
                if (focusedRow == null)
                {
                    focusedRow = rowsToSelect[0];
                }

                // Suppressed so the programmatic selection is not treated as a user selection by
                // fileReportControl_SelectionChanged.
                _suppressSelectionChangedHandling = true;
                _reportHelper.SelectRows(rowsToSelect, focusedRow);
                System.Threading.Thread.Sleep(100); // Allow new selecgtions to occur before releasing suppression of changed event.
                _suppressSelectionChangedHandling = false;
            }
        }

        /// <summary>
        /// Adds a record for item keyed by item.Path, or if one already exists, updates it in place
        /// through UpdateRecord so the row keeps its position and selection. The cells are added in
        /// ColumnIndex order, which UpdateRecord relies on.
        /// </summary>
        public void UpdateFile(VaultItem item)
        {
            ReportRecord rec = _reportHelper.FindRecord(item.Path);

            if(rec != null)
            {
                UpdateRecord(rec, item);
                return;
            }

            rec = _reportHelper.AddRecord(item.Path);

            // name
            string name = item.Name;

            ReportRecordItem rri = rec.AddItem(name);
            // Icon choice: a locked file gets the checked icon plus a tooltip built from
            // DomainUserName; otherwise a deleted file gets the dimmed icon and any other file the
            // icon with the locked-flag bit. UpdateRecord applies the same rules.
            if (item.Locked)
            {
                rri.Icon = GetCheckedIconIndexForItem(item.Name);
                rri.Tooltip = String.Format(Resources.filePaneItemToolTip, item.DomainUserName);
            }
            else
            {
                rri.Icon = (item.IsDeleted ? GetDimmedIconIndexForItem(item.Name) : GetLockedIconIndexForItem(item.Name));
            }

            // revision
            rec.AddItem(item.Revision);

            // file size
            ReportRecordItem rri2 = rec.AddItem(Utility.ToHumanReadableBytes(item.Size));
            // The cell shows the human-readable size text but sorts by the raw byte count, so a
            // 2,048-byte file sorts after a 900-byte file no matter how the two texts compare.
            rri2.SortPriority = item.Size;

            // state
            rec.AddItem(item.State);

            // Last modified
            rec.AddItem(item.ModifiedTime);

            // last modified by
            rec.AddItem(VaultManagerForm.GetUserNameFormat(item));

            // computer
            rec.AddItem(item.Computer);

            // comment
            rec.AddItem(item.Comment);

            // Marks the new record for the helper's next redraw or populate.
            _reportHelper.RecordChanged(rec);
           }

        /// <summary>
        /// Assumes that the specified VaultItem has changed
        /// and no longer reflects the UI.
        /// </summary>
        /// <param name="item">Checked in VaultItem.</param>
        private void UpdateRecord(VaultItem item)
        {
            // Nothing to update for a null item.
            if (item == null)
            {
                return;
            }

            // Finds the record by the item's path, the same key UpdateFile used when adding it.
            ReportRecord rec = _reportHelper.FindRecord(item.Path);
            UpdateRecord(rec, item);
        }

        /// <summary>
        /// This report control will be updated only to reflect differences between
        /// the new vault item and the report control, so all updates using this method
        /// are very friendly to the UI. The scroll and selection of the report control
        /// should change very little.
        /// </summary>
        /// <param name="record">Report control's record to update.</param>
        /// <param name="item">Vault item to use for update.</param>
        private void UpdateRecord(ReportRecord @record, VaultItem item)
        {
            // state
            UpdateItemValue(record[ColumnIndex.State], item.State);

            // name
            UpdateItemValue(record[ColumnIndex.Name], item.Name);

            // comment
            UpdateItemValue(record[ColumnIndex.Comment], item.Comment);

            // Revision
            UpdateItemValue(record[ColumnIndex.Revision], item.Revision);

            // last modified
            UpdateItemValue(record[ColumnIndex.Modified], item.ModifiedTime);

            // last modified by
            UpdateItemValue(record[ColumnIndex.ModifiedBy], VaultManagerForm.GetUserNameFormat(item));

            // computer
            UpdateItemValue(record[ColumnIndex.Computer], item.Computer);

            // file size
            ReportRecordItem recItem = record[ColumnIndex.Size];
            // SortPriority is only refreshed together with the size text, keeping the numeric sort
            // key in step with the value written by UpdateFile.
            if (UpdateItemValue(recItem, Utility.ToHumanReadableBytes(item.Size)))
            {
                recItem.SortPriority = item.Size;
            }

            // lock icon
            ReportRecordItem recItem3 = record[ColumnIndex.Name];
            // Same icon rules as in UpdateFile; the icon and tooltip are only rewritten, and the
            // record only marked changed, when the computed icon index differs from the current
            // one.
            if(item.Locked)
            {
                int icon = GetCheckedIconIndexForItem(item.Name);
                if (recItem3.Icon != icon)
                {
                    recItem3.Icon = icon;
                    recItem3.Tooltip = String.Format(Resources.filePaneItemToolTip, item.DomainUserName);
                    _reportHelper.RecordChanged(record);
                }
            }
            else
            {
                int icon = item.IsDeleted ? GetDimmedIconIndexForItem(item.Name) : GetLockedIconIndexForItem(item.Name);
                if (recItem3.Icon != icon)
                {
                    recItem3.Icon = icon;
                    recItem3.Tooltip = string.Empty;
                    _reportHelper.RecordChanged(record);
                }
            }

            // One redraw after all cells are compared, so an unchanged record causes no visible
            // change.
            _reportHelper.RedrawChanges();
        }

        /// <summary>
        /// Writes value into the cell only when it differs, marking the record as changed, and
        /// returns whether it wrote. A null cell returns false; null to null counts as unchanged;
        /// otherwise the cell's current value's Equals decides, so the stored and new values must
        /// be of comparable types (for example "a.btw" against "a.btw" is unchanged and nothing is
        /// redrawn).
        /// </summary>
        private bool UpdateItemValue(ReportRecordItem recordItem, object value)
        {
            if (recordItem == null)
            {
                return false;
            }

            bool changed = false;
            if (recordItem.Value == null)
            {
                if (value != null)
                    changed = true;
            }
            else
            {
                if (!recordItem.Value.Equals(value))
                    changed = true;
            }

            if (changed)
            {
                recordItem.Value = value;
                _reportHelper.RecordChanged(recordItem.Record);
            }

            return changed;
        }

        /// <summary>
        /// Empties the grid and also the File-type entries cached by DataManager and the history
        /// pane, so none of them keeps data for a directory that is no longer shown.
        /// </summary>
        public void ClearFiles(bool showProgressMessage)
        {
            _reportHelper.DeleteAllRecords(showProgressMessage);
            VaultManagerForm.Instance.DataManager.Clear(ItemType.File);
            VaultManagerForm.Instance.HistoryPane.ClearHistory(false);
        }

        #region Helpers
        /// <summary>
        /// The three wrappers pick which state bit GetIconIndexForItemState combines with the file
        /// type's base icon.
        /// </summary>
        private int GetCheckedIconIndexForItem(string itemName)
        {
            return GetIconIndexForItemState(itemName, checkedIconBitFlag);
        }

        private int GetDimmedIconIndexForItem(string itemName)
        {
            return GetIconIndexForItemState(itemName, dimmedIconBitFlag);
        }

        private int GetLockedIconIndexForItem(string itemName)
        {
            return GetIconIndexForItemState(itemName, lockedIconBitFlag);
        }

        /// <summary>
        /// Looks up the base icon index for the file's extension, registers the base icon with its
        /// three state variants, and returns the variant for state. Example: a base index of 12
        /// yields dimmed 65548, checked 1048588 and locked 16777228. A state value other than the
        /// three flags returns 0.
        /// </summary>
        private int GetIconIndexForItemState(string itemName, int state)
        {
            int index = 0;     
            bool excluded;
            // The 4 is passed straight to ImageManager.GetIconIndex together with the extension;
            // excluded comes back from that call.
            int normal = ImageManager.GetIconIndex(Path.GetExtension(itemName), 4, out excluded);
            int dimmed = normal | dimmedIconBitFlag;
            int check = normal | checkedIconBitFlag;
            int locked = normal | lockedIconBitFlag;

            if (!excluded)
            {
                // The variant indexes are registered only when the lookup did not mark the icon as
                // excluded.
                this._reportHelper.AddSmallIcon(normal, locked, dimmed, check);
            }

            switch (state)
            {
                case dimmedIconBitFlag:
                    index = dimmed;
                    break;
                case checkedIconBitFlag:
                    index = check;
                    break;
                case lockedIconBitFlag:
                    index = locked;
                    break;
            }

            return index;
        }

        #endregion
        #region Command Execution

        /// <summary>
        /// Handles user selection changes only. The first selected path is stored under the lock
        /// and a delayed history refresh is queued on the thread pool; an empty selection clears
        /// history at once. The full selection is saved for RestorePreviousSelection, and the
        /// focused path only when one row is selected.
        /// </summary>
        private void fileReportControl_SelectionChanged(object sender, EventArgs e)
        {
            if (!_suppressSelectionChangedHandling)
            {
                List<string> selected = _reportHelper.Selection;
                if (selected != null && selected.Count > 0)
                {
                    lock (_selectionLock)
                    {
                        _firstSelectedPath = selected[0];
                    }
                    
                    // Queued rather than run directly so that quick moves across rows cause only
                    // one history load: each worker sleeps and then checks whether its path is
                    // still the latest.
                    System.Threading.ThreadPool.QueueUserWorkItem(DoRefreshDelay, _firstSelectedPath);
                }
                else
                {
                    VaultManagerForm.Instance.HistoryPane.ClearHistory(false);
                }

                _previousSelectedFileNames.Clear();

                foreach (string fileName in selected)
                {
                    _previousSelectedFileNames.Add(fileName);
                }

                // With several rows selected the previous focused path is kept as it was.
                if (selected.Count == 1)
                {
                    ReportRecord rec = fileReportControl.FocusedRow.Record;
                    if (rec != null)
                    {
                        _previousFocusedFileName = rec.Tag as string;
                    }
                }
            }
        }

        // Might be overkill, but this is to prevent a freeze of the UI when the user jumps around rows, rapidly selecting and de-selecting.
        private void DoRefreshDelay(object state)
        {
            // Runs on a thread-pool thread, so the 200 ms wait does not block the UI. Example:
            // selecting A and then B within 200 ms makes A's worker see _firstSelectedPath = B and
            // do nothing, while B's worker loads B's history.
            System.Threading.Thread.Sleep(200);
            lock (_selectionLock)
            {
                if (_firstSelectedPath.EqualInvariantCultureIgnoreCase(state as string))
                {
                    // The history pane is a UI control, so SetCurrentFile is marshalled to the UI
                    // thread with BeginInvoke instead of being called from the worker thread.
                    this.BeginInvoke(new DelegateString(VaultManagerForm.Instance.HistoryPane.SetCurrentFile), _firstSelectedPath);        
                }
            }
        }

        /// <summary>
        /// Cancels the menu when the main form's EnforcePopulated returns false; otherwise sets the
        /// items for context-menu mode, in which disabled items are hidden.
        /// </summary>
        private void fileMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!VaultManagerForm.Instance.EnforcePopulated())
            {
                e.Cancel = true;
                return;
            }

            UpdateMenuItems(true);
        }

        #region toolstrip Context wrangling 
         #region Helper stuff
           /// <summary>
           /// Separate main-menu copy of the Open command, created once and reused; it shares
           /// fileMenu_Open_Click, so the context menu's Open item itself is never moved into the
           /// main menu.
           /// </summary>
           private System.Windows.Forms.ToolStripMenuItem _mainMenuBarOpen;

           /// <summary>
           /// Lends this pane's menu items to a main-menu drop-down. UpdateMenuItems(false) first
           /// sets their enabled state and makes them available, then each item except Open, the
           /// edit items and unavailable ones is added to the drop-down, which removes it from
           /// fileMenu because a ToolStrip item belongs to one strip at a time. The items return to
           /// fileMenu when the drop-down closes.
           /// </summary>
           public void AddMenuItems(ToolStripMenuItem menuItem)
           {
               UpdateMenuItems(false);

               foreach (ToolStripItem item in _menuItems)
               {
                   if (item as ToolStripMenuItem == this.fileMenu_Open)
                   {
                       if (_mainMenuBarOpen == null)
                       {
                           _mainMenuBarOpen = new ToolStripMenuItem(item.Text, item.Image, fileMenu_Open_Click, item.Name);
                       }
                       // The copy mirrors the Available state UpdateMenuItems just gave the
                       // context-menu Open item.
                       _mainMenuBarOpen.Available = item.Available;
                       menuItem.DropDownItems.Add(_mainMenuBarOpen);
                       continue;
                   }
                   // The cut, copy, paste and select-all items stay in fileMenu and are not lent
                   // out here.
                   if (item != this.editMenu_Cut && item != this.editMenu_Copy && item != this.editMenu_Paste && item != this.editMenu_SelectAll_Seperator && item != this.editMenu_SelectAll && item.Available)
                   {
                       menuItem.DropDownItems.Add(item);
                   }
               }

               // Subscribed on every call; the handler unsubscribes itself so it runs once per
               // opening.
               menuItem.DropDownClosed += new EventHandler(toolStripMenuItem_DropDownClosed);
           }

           /// <summary>
           /// Puts every item from the _menuItems snapshot back into fileMenu in snapshot order,
           /// which restores the designer order, including items that were never moved. Then
           /// removes itself from the drop-down's DropDownClosed event.
           /// </summary>
           private void toolStripMenuItem_DropDownClosed(object sender, EventArgs e)
           {
               foreach (ToolStripItem item in _menuItems)
               {
                   fileMenu.Items.Add(item);
               }

               //Remove event
               ToolStripMenuItem menu = sender as ToolStripMenuItem;
               menu.DropDownClosed -= toolStripMenuItem_DropDownClosed;
           }
         #endregion
        #endregion
        #region Main Menu Enforcement

           /// <summary>
           /// All fileMenu items in designer order, captured by the constructor.
           /// </summary>
           private ToolStripItem[] _menuItems;
           private ToolStripItem[] _editMenuItems;

           /// <summary>
           /// Give contextMenu false for toolsstrip menu on main application form. 
           /// </summary>
           /// <param name="contextMenu"></param>
        private void UpdateMenuItems(bool contextMenu)
        {
            // Edit items get their own rules in UpdateEditMenu; the loop at the end leaves their
            // Available state alone.
            UpdateEditMenu(contextMenu);

            List<VaultItem> fileSel = CurrentSelection;
            // With nothing selected only Add is enabled, since every other command acts on
            // selected files.
            if (fileSel == null || fileSel.Count == 0)
            {
                fileMenu_Add.Enabled = true;
                fileMenu_GetFile.Enabled = false;
                fileMenu_CheckOut.Enabled = false;
                fileMenu_CheckIn.Enabled = false;
                toolStripSeparator1.Enabled = false;
                fileMenu_UndoCheckOut.Enabled = false;
                toolStripSeparator3.Enabled = false;
                fileMenu_ChangeState.Enabled = false;

                fileMenu_Open.Enabled = false;
                fileMenu_Rename.Enabled = false;
                fileMenu_Delete.Enabled = false;
                toolStripSeparator2.Enabled = false;
                fileMenu_Undelete.Enabled = false;
                fileMenu_Purge.Enabled = false;
                fileMenu_AddComment.Enabled = false;
                toolStripSeparator4.Enabled = false;
                fileMenu_Properties.Enabled = false;
            }
            else if (fileSel.Count == 1)
            {
                // The item is reached through its record's tag; both keys are the same vault path.
                ReportRecord rec = _reportHelper.FindRecord(fileSel[0].Path);
                VaultItem vaultItem = DataManager.GetVaultItem(rec.Tag as string);
                // Whether Change State is offered is decided by Actions for the whole selection,
                // in every selection branch.
                bool showChangeState = Actions.ShowChangeFileStateMenuItem(fileSel);

                // Single file: deleted files allow only Undelete, Purge, Add and Properties (plus
                // Change State if allowed); live files allow check-out when unlocked and check-in
                // or undo check-out when locked.
                fileMenu_GetFile.Enabled = !vaultItem.IsDeleted;
                fileMenu_Add.Enabled = true;
                fileMenu_CheckOut.Enabled = !vaultItem.IsDeleted && !vaultItem.Locked;
                fileMenu_CheckIn.Enabled = vaultItem.Locked && !vaultItem.IsDeleted;
                toolStripSeparator1.Enabled = !vaultItem.IsDeleted;
                fileMenu_UndoCheckOut.Enabled = vaultItem.Locked && !vaultItem.IsDeleted;
                toolStripSeparator2.Enabled = vaultItem.Locked && !vaultItem.IsDeleted;
                fileMenu_Open.Enabled = !vaultItem.IsDeleted;

                fileMenu_Rename.Enabled = !vaultItem.IsDeleted;
                fileMenu_Delete.Enabled = !vaultItem.IsDeleted;
                fileMenu_Undelete.Enabled = vaultItem.IsDeleted;
                fileMenu_Purge.Enabled = vaultItem.IsDeleted;
                fileMenu_AddComment.Enabled = !vaultItem.IsDeleted;
                toolStripSeparator4.Enabled = true;
                fileMenu_Properties.Enabled = true;
                toolStripSeparator3.Enabled = showChangeState;
                fileMenu_ChangeState.Enabled = showChangeState;
            }
            else
            {
                // Each flag starts true and is cleared by the loop, so afterwards
                // containsUnlockedItem is true only if every file is locked, containsLockedItem
                // only if none is locked, containsNonDeletedItem only if none is deleted, and
                // containsDeletedItem only if all are deleted.
                bool containsUnlockedItem = true;
                bool containsLockedItem = true;
                bool containsNonDeletedItem = true;
                bool containsDeletedItem = true;

                foreach (VaultItem fi in fileSel)
                {
                    if (fi.Locked)
                    {
                        containsLockedItem = false;
                    }
                    else
                    {
                        containsUnlockedItem = false;
                    }

                    if (fi.IsDeleted)
                    {
                        containsNonDeletedItem = false;
                    }
                    else
                    {
                        containsDeletedItem = false;
                    }
                }

                bool showChangeState = Actions.ShowChangeFileStateMenuItem(fileSel);

                fileMenu_GetFile.Enabled = containsNonDeletedItem;
                fileMenu_Add.Enabled = true;
                // Example: one locked and one unlocked file, neither deleted, gives
                // containsUnlockedItem false, containsLockedItem false and containsNonDeletedItem
                // true, so Check Out and Check In are both enabled while Undo Check Out (which
                // needs every file locked) is disabled.
                fileMenu_CheckOut.Enabled = containsUnlockedItem ? false : containsNonDeletedItem;
                fileMenu_CheckIn.Enabled = containsLockedItem ? false : containsNonDeletedItem;
                toolStripSeparator1.Enabled = containsNonDeletedItem || (containsLockedItem && containsNonDeletedItem) || (containsUnlockedItem && containsNonDeletedItem);
                fileMenu_UndoCheckOut.Enabled = containsUnlockedItem;
                toolStripSeparator2.Enabled = containsUnlockedItem;
                // Rename and Properties work on one file only and stay disabled for multiple
                // selections.
                fileMenu_Rename.Enabled = false;
                fileMenu_Open.Enabled = containsNonDeletedItem;

                fileMenu_Delete.Enabled = containsNonDeletedItem;
                fileMenu_Undelete.Enabled = containsDeletedItem;
                fileMenu_Purge.Enabled = containsDeletedItem;
                fileMenu_AddComment.Enabled = containsNonDeletedItem;
                toolStripSeparator4.Enabled = false;
                fileMenu_Properties.Enabled = false;
                toolStripSeparator3.Enabled = showChangeState;
                fileMenu_ChangeState.Enabled = showChangeState;
            }

            // In an expired trial every item is disabled except Get File, which keeps the state
            // computed above.
            if (VaultManagerForm.Instance.IsExpiredTrial)
            {
                bool getFilesEnabled = fileMenu_GetFile.Enabled;
                foreach (ToolStripItem item in fileMenu.Items)
                {
                    item.Enabled = false;
                }

                fileMenu_GetFile.Enabled = getFilesEnabled;
            }

            /****** Toolstrip only Available Check*************/
            foreach (ToolStripItem subItem in _menuItems)
            {
                ToolStripMenuItem menu = subItem as ToolStripMenuItem;
                if (menu != null)
                {
                    // Shortcut key text is only shown in the main menu, not in the context menu.
                    menu.ShowShortcutKeys = !contextMenu;
                }
                if (subItem != editMenu_Copy && subItem != editMenu_Cut && subItem != editMenu_Paste && subItem != editMenu_SelectAll && subItem != editMenu_SelectAll_Seperator)
                {
                    // In context-menu mode a disabled item is hidden; in main-menu mode it stays
                    // visible but greyed out.
                    subItem.Available = contextMenu ? subItem.Enabled : true;
                }
                
            }
            // The fields submenu is hidden in both modes.
            fileMenu_Fields.Available = false;
            /***************************************************/
        }

        /// <summary>
        /// Marks the files as checked out on the server through VaultActions; the callback updates
        /// their rows and the history.
        /// </summary>
        private void LockFiles(List<VaultItem> selected)
        {
            VaultActions.Lock(selected, FilePane_OperationCompleted);
        }

        /// <summary>
        /// Releases the check-out of the selected files; the callback then re-reads them, so their
        /// icons go back to the unlocked state.
        /// </summary>
        private void fileMenu_UndoCheckOut_Click(object sender, EventArgs e)
        {
            VaultActions.Unlock(CurrentSelection, FilePane_OperationCompleted);
        }

        /// <summary>
        /// Check-out copies the files locally first through the multi-file get in check-out mode;
        /// the caller locks them on success.
        /// </summary>
        private bool CheckOutFiles(List<VaultItem> selected)
        {
            return GetFiles(true, selected);
        }

        /// <summary>
        /// Displays save dialog based on current selection.
        /// </summary>
        /// <returns>True if file selected.  False if cancelled or other key error.</returns>
        private bool GetFiles()
        {
            return GetFiles(false, CurrentSelection);
        }

        /// <summary>
        /// Does a given get or check-out.
        /// </summary>
        /// <param name="checkOutMode">True for check out mode.  False for get mode.</param>
        /// <param name="currentSelection">Current vault selection.</param>
        /// <returns></returns>
        private bool GetFiles(bool checkOutMode, List<VaultItem> currentSelection)
        {
            if (VaultManagerForm.HasPermission(SecurityActions.Read) == false)
            {
                return false;
            }

            List<VaultItem> selected = new List<VaultItem>();

            RepositoryClientSupport rcs = new RepositoryClientSupport();
            foreach (VaultItem file in currentSelection)
            {
                if (!file.Locked)
                {
                    FileState fileState = rcs.GetCurrentState(file.Path);

                    //Filter on security permissions if file is UnPublished
                    if (fileState == null || fileState.Published || VaultManagerForm.HasPermission(SecurityActions.CheckOut))
                    {
                        selected.Add(file);
                    }
                }
                
            }

            // Names of the files to be written, handed to the dialog so it can show them next to
            // the chosen directory.
            string[] fileNames = new string[selected.Count];
            {
                int i = 0;
                foreach (VaultItem file in selected)
                    fileNames.SetValue(file.Name, i++);

                _fileDialog.Multiselect = false;
                _fileDialog.OverwritePrompt = true;
                _fileDialog.CreatePrompt = false;
                _fileDialog.FileNames = fileNames;
                // Multi-file mode: the dialog picks a directory, and each file keeps its vault
                // name inside it.
                _fileDialog.SelectOnlyDirectories = true;
                _fileDialog.CheckFileExists = false;
                // Dialog view options come from saved settings, with the passed values as
                // defaults, and are saved back after OK so the next dialog opens the same way.
                _fileDialog.ShowBasicView = FileDialogSettings.LoadShowBasicView(true);
                _fileDialog.ShowPreview = FileDialogSettings.LoadShowPreview(false);
                _fileDialog.ShowDetails = FileDialogSettings.LoadShowDetails(false);
                _fileDialog.FileView = FileDialogSettings.LoadViewStyle(FileDialog.ViewType.Table);
                _fileDialog.InitialDirectory = FileDialogSettings.LoadLastDirectory();

                // The mode only changes the title and accept button text; the copying that follows
                // is the same.
                if (checkOutMode)
                {
                    _fileDialog.Title = Resources.checkOutFileDialogTitle;
                    _fileDialog.AcceptButtonText = Resources.checkOutButtonText;
                }
                else
                {
                    _fileDialog.Title = Resources.getFiles;
                    _fileDialog.AcceptButtonText = Resources.getButtonText;
                }

                if (_fileDialog.Save(this) == DialogResult.OK)
                {
                    FileDialogSettings.SaveShowBasicView(_fileDialog.ShowBasicView);
                    FileDialogSettings.SaveShowDetails(_fileDialog.ShowDetails);
                    FileDialogSettings.SaveShowPreview(_fileDialog.ShowPreview);
                    FileDialogSettings.SaveViewStyle(_fileDialog.FileView);
                    FileDialogSettings.SaveLastDirectory(_fileDialog.SelectedDirectory);

                    string target = _fileDialog.SelectedDirectory;

                    // Check for overwrites...
                    bool overwriteOnly = false;
                    // Asks once per file that already exists at the target until the user picks
                    // Yes to All; Cancel in any prompt aborts the whole operation before any file
                    // is copied.
                    foreach (VaultItem file in selected)
                    {
                        string savePath = Path.Combine(target, file.Name);
                        if (File.Exists(savePath) && !overwriteOnly)
                        {
                            string caption = Resources.fileAlreadyExistsTitle;
                            string message = string.Format(Resources.overwritePromptMessage, file.Name);
                            MultiplyFileConfirmationForm cof = new MultiplyFileConfirmationForm(message, caption);
                            if (cof.ShowDialog() == DialogResult.Cancel)
                            {
                                return false;
                            }
                            // Once true, the File.Exists check above is skipped for the remaining
                            // files, so no more prompts appear.
                            overwriteOnly = cof.YesToAll;
                        }
                    }

                    // Get all files
                    try
                    {
                        // Files are copied one by one; if one throws, the exception is reported,
                        // the ones already written stay on disk and false is returned.
                        foreach (VaultItem file in selected)
                        {
                            VaultManagerForm.Instance.Interface.Get(file.Path, Path.Combine(target, file.Name), false);
                        }
                        return true;
                    }
                    catch (Exception x)
                    {
                        Support.HandleException(x);
                    }
                }
            }
            return false;
        }

        private bool GetFile(VaultItem vaultItem)
        {
            return GetFile(vaultItem, false);
        }

        private bool CheckOutFile(VaultItem vaultItem)
        {
            return GetFile(vaultItem, true);
        }

        /// <summary>
        /// Single-file version of GetFiles. Same Read and unpublished-state permission checks, but
        /// the user picks a full file path, so the file can be saved under another name. Returns
        /// true only after the get succeeds.
        /// </summary>
        private bool GetFile(VaultItem vaultItem, bool checkOutMode)
        {
            if (VaultManagerForm.HasPermission(SecurityActions.Read) == false)
            {
                return false;
            }

            RepositoryClientSupport rcs = new RepositoryClientSupport();
            FileState fileState = rcs.GetCurrentState(vaultItem.Path);

            //Filter on security permissions if file is UnPublished
            if (fileState != null && fileState.Published == false && VaultManagerForm.HasPermission(SecurityActions.CheckOut) == false)
            {
                return false;
            }
            
            string extension = Path.GetExtension(vaultItem.Name);
            // DefaultExt is given without the leading dot: "label.btw" gives ".btw" from
            // GetExtension and "btw" here. A name without extension leaves DefaultExt as it was.
            if (!string.IsNullOrEmpty(extension)) //Generates an exception if string is empty.
            {
                if (extension.StartsWith("."))
                {
                    extension = extension.Remove(0, 1);
                }
                _fileDialog.DefaultExt = extension;
            }
            _fileDialog.Filter = String.Empty;
            _fileDialog.Multiselect = false;
            _fileDialog.OverwritePrompt = true;
            _fileDialog.CreatePrompt = false;
            _fileDialog.FileName = vaultItem.Name;
            // Cleared because a previous multi-file get may have left file names in the shared
            // dialog.
            _fileDialog.FileNames = null;
            _fileDialog.SelectOnlyDirectories = false;
            _fileDialog.CheckFileExists = false;
            _fileDialog.ShowBasicView = FileDialogSettings.LoadShowBasicView(true);
            _fileDialog.ShowPreview = FileDialogSettings.LoadShowPreview(false);
            _fileDialog.ShowDetails = FileDialogSettings.LoadShowDetails(false);
            _fileDialog.FileView = FileDialogSettings.LoadViewStyle(FileDialog.ViewType.Table);
            _fileDialog.InitialDirectory = FileDialogSettings.LoadLastDirectory();

            if (checkOutMode)
            {
                _fileDialog.Title = Resources.checkOutFileDialogTitle;
                _fileDialog.AcceptButtonText = Resources.checkOutButtonText;
            }
            else
            {
                _fileDialog.Title = Resources.getFiles;
                _fileDialog.AcceptButtonText = Resources.getButtonText;
            }

            try
            {
                if (_fileDialog.Save(this) == DialogResult.OK)
                {
                    FileDialogSettings.SaveShowBasicView(_fileDialog.ShowBasicView);
                    FileDialogSettings.SaveShowDetails(_fileDialog.ShowDetails);
                    FileDialogSettings.SaveShowPreview(_fileDialog.ShowPreview);
                    FileDialogSettings.SaveViewStyle(_fileDialog.FileView);
                    FileDialogSettings.SaveLastDirectory(_fileDialog.SelectedDirectory);

                    string filename = _fileDialog.FileName;
                    VaultManagerForm.Instance.Interface.Get(vaultItem.Path, filename, false);
                    return true;
                }
            }
            catch (Exception x)
            {
                Support.HandleException(x);
            }
            return false;
        }
        

        /// <summary>
        /// The menu item is only enabled with a selection, so sel[0] exists here; several files go
        /// through GetFiles, which reads the selection again.
        /// </summary>
        private void fileMenu_GetFile_Click(object sender, EventArgs e)
        {
            List<VaultItem> sel = CurrentSelection;
            if(sel.Count > 1)
            {
                GetFiles();
            }
            else
            {
                GetFile(sel[0]);
            }
        }

        /// <summary>
        /// Applies re-read items to the grid: a null value means the file is gone, so its record is
        /// deleted by path; any other value goes through UpdateFile.
        /// </summary>
        private void UpdateFiles(Dictionary<string, VaultItem> items)
        {
            if (items == null)
            { 
                return;
            }
            VaultItem file;

            foreach (string path in items.Keys)
            {
                items.TryGetValue(path, out file);
                if (file == null)
                {
                    _reportHelper.DeleteRecord(path);
                }
                else
                {
                    UpdateFile(file);
                }
            }
        }

        /// <summary>
        /// Needs CheckOut permission. The selected files are copied in check-out mode and, if that
        /// succeeds, locked on the server; only the single-file path refreshes the history pane
        /// here, while the lock callback refreshes it for every case.
        /// </summary>
        private void fileMenu_CheckOut_Click(object sender, EventArgs e)
        {
            bool success = false;
            bool refreshHistory = false;
            if (VaultManagerForm.HasPermission(SecurityActions.CheckOut) == false)
            {
                return;
            }

            List<VaultItem> selected = CurrentSelection;

            if(selected.Count > 1)
            {
                success = CheckOutFiles(selected);
            }
            else
            {
                success = CheckOutFile(selected[0]);
                refreshHistory = success;
            }

            if (success)
            {
                LockFiles(selected);
            }
            if (refreshHistory)
            {
                VaultManagerForm.Instance.HistoryPane.RefreshView();   
            }
        }

        private void fileMenu_Delete_Click(object sender, EventArgs e)
        {
            DeleteFile();
        }

        /// <summary>
        /// Needs Delete permission; the deletion runs through VaultActions and the callback updates
        /// the affected rows.
        /// </summary>
        internal void DeleteFile()
        {
            if (VaultManagerForm.HasPermission(SecurityActions.Delete) == false)
            {
                return;
            }

            VaultActions.Delete(CurrentSelection, FilePane_OperationCompleted);
        }

        private void fileMenu_Rename_Click(object sender, EventArgs e)
        {
            RenameFile();
        }

        /// <summary>
        /// Renaming is gated on the Delete permission. It works on the name cell of the first
        /// selected row, refuses files that SupportApp reports as locked, and then opens an inline
        /// editor on that cell. Updates from the main form are suppressed until
        /// fileReportControl_EditCanceled or fileReportControl_ValueChanged ends the edit.
        /// </summary>
        internal void RenameFile()
        {
            if (VaultManagerForm.HasPermission(SecurityActions.Delete) == false)
            {
                return;
            }

            ReportRecordItem recItem = fileReportControl.SelectedRows[0].Record[0];
            VaultItem fileInfo = DataManager.GetVaultItem(recItem.Record.Tag as string);

            if (SupportApp.IsFileLocked(fileInfo))
            {
                string message = String.Format(Resources.fileLockedMessage, fileInfo.Name);
                Support.ShowMessage(message, MessageBoxIcon.Stop);
                return;
            }

            // turn on edit mode
            recItem.Editable = true;
            // The cell is only editable for the duration of one rename; both edit-end handlers set
            // Editable and Focusable back to false.
            recItem.Focusable = true;
            recItem.CreateEditOptions();
            recItem.EditOptions.SelectTextOnEdit = true;

            // Stored so the value-changed handler knows the old name even after the cell text has
            // been edited.
            _renamedItem = fileInfo;
            fileReportControl.EditItem(fileReportControl.SelectedRows[0], _columnName);

            // Keeps refreshes from rebuilding the grid while the editor is open; every path that
            // ends the edit calls SuppressUpdate(false).
            VaultManagerForm.Instance.SuppressUpdate(true);
        }
        
        private void fileReportControl_KeyDownEvent(object sender, AxXtremeReportControl._DReportControlEvents_KeyDownEvent e)
        {
            // Delete goes through the same handler as the menu item, including its permission
            // check.
            if (e.keyCode == 46)  // delete
            {
                fileMenu_Delete_Click(null, null);
            }
            else if (e.keyCode == 113 && CurrentSelection.Count > 0) // F2 - rename
            {
                // Rename only runs with a selection because RenameFile reads SelectedRows[0].
                fileMenu_Rename_Click(null, null);
            }
        }

        /// <summary>
        /// Used to cancel item renames.
        /// </summary>
        /// <param name="sender">2005 control.</param>
        /// <param name="e">Info about the control.</param>
        private void fileReportControl_EditCanceled(object sender, AxXtremeReportControl._DReportControlEvents_EditCanceledEvent e)
        {
            // Puts the name cell back into read-only state and releases the update suppression set
            // by RenameFile.
            e.item.Editable = false;
            e.item.Focusable = false;
            
            _reportHelper.RedrawChanges();

            VaultManagerForm.Instance.SuppressUpdate(false);
        }

        private void fileReportControl_ValueChanged(object sender, AxXtremeReportControl._DReportControlEvents_ValueChangedEvent e)
        {
            // this event is thrown only when pressing enter while moving away
            // from an editable cell.

            if (e.column == _columnName)
            {
                try
                {
                    // Compared with a case-sensitive invariant comparison, so a case-only change
                    // such as "A.btw" to "a.btw" is still sent to the server.
                    string newName = e.item.Value as string;
                    string previousName = _renamedItem.Name;

                    // don't rename if no change (prevents unneeded server requests)
                    if (!newName.Equals(previousName, StringComparison.InvariantCulture))
                    {
                        string defaultComment = String.Format(Resources.defaultCommentRenameFile, previousName, newName);
                        // Both paths are built from the directory selected in the directory pane
                        // and the file names, and the rename is sent with a default comment naming
                        // old and new name.
                        string fileDirectory = VaultManagerForm.Instance.DirectoryPane.SelectedDirectory;
                        string newPath = VaultDirectory.Combine(fileDirectory,newName);
                        string previousPath = VaultDirectory.Combine(fileDirectory, previousName);                       
                        VaultManagerForm.Instance.Interface.Rename(previousPath,newPath, defaultComment);

                        // Moves the record's key from the old path to the new one so later
                        // FindRecord calls and the saved selection use the new path; history
                        // follows the renamed file.
                        _reportHelper.ReassignRecord(previousPath, newPath);
                        DataManager.SetHistoryPath(newPath);
                        VaultManagerForm.Instance.HistoryPane.SetCurrentFile(newPath);
                        VaultManagerForm.Instance.RefreshView(false);     
                    }
                }
                catch (Exception x)
                {
                    Support.HandleException(x);
                    // On failure the cell shows the old name again and the view is refreshed from
                    // the server.
                    e.item.Value = _renamedItem.Name;
                    VaultManagerForm.Instance.RefreshView(false);
                }

                // Runs on success, failure and unchanged names alike, ending edit mode and
                // releasing the suppression from RenameFile.
                e.item.Editable = false;
                e.item.Focusable = false;
                
                _reportHelper.RedrawChanges();

                VaultManagerForm.Instance.SuppressUpdate(false);
            }
        }

        /// <summary>
        /// Checks selected files back in from local copies. With several selected, the dialog picks
        /// a directory and the locked files' names are matched in it; with one, the user picks the
        /// exact local file, which may have a different name. The resulting
        /// vault-path-to-local-file map goes to VaultActions.PutFiles.
        /// </summary>
        private void fileMenu_CheckIn_Click(object sender, EventArgs e)
        {
            List<VaultItem> selected = CurrentSelection;

            // Actions decides up front whether a check-in can happen at all; if not, no dialog is
            // shown.
            if (!Actions.CanPotentiallyCheckInFiles())
            {
                return;
            }

            _fileDialog.Title = Resources.checkInFiles; 
            _fileDialog.Multiselect = false;
            _fileDialog.Filter = string.Empty;

            _fileDialog.AcceptButtonText = Resources.checkInButtonText;
            _fileDialog.DefaultExt = string.Empty;
            _fileDialog.ShowBasicView = FileDialogSettings.LoadShowBasicView(true);
            _fileDialog.ShowPreview = FileDialogSettings.LoadShowPreview(false);
            _fileDialog.ShowDetails = FileDialogSettings.LoadShowDetails(false);
            _fileDialog.FileView = FileDialogSettings.LoadViewStyle(FileDialog.ViewType.Table);
            _fileDialog.InitialDirectory = FileDialogSettings.LoadLastDirectory();

            if (selected.Count > 1)
            {
                _fileDialog.SelectOnlyDirectories = true;

                List<string> list = new List<string>();

                foreach (VaultItem cell in selected)
                {
                    if (cell.Locked)
                    {
                        list.Add(cell.Name);
                    }
                }
                // Only locked (checked-out) files are listed for the directory dialog.
                _fileDialog.FileNames = list.ToArray();
            }
            else
            {
                _fileDialog.SelectOnlyDirectories = false;
                _fileDialog.FileName = selected[0].Name;
                _fileDialog.FileNames = null;
                // A single check-in needs an existing local file.
                _fileDialog.CheckFileExists = true;
            }
            
            if (_fileDialog.Open(this) == DialogResult.OK)
            {
                FileDialogSettings.SaveShowBasicView(_fileDialog.ShowBasicView);
                FileDialogSettings.SaveShowDetails(_fileDialog.ShowDetails);
                FileDialogSettings.SaveShowPreview(_fileDialog.ShowPreview);
                FileDialogSettings.SaveViewStyle(_fileDialog.FileView);
                FileDialogSettings.SaveLastDirectory(_fileDialog.SelectedDirectory);
                try
                {
                    string path = VaultManagerForm.Instance.DirectoryPane.SelectedDirectory;
                    string[] inFiles = null;

                    // FileNames (multi-file mode) takes priority over FileName; without either
                    // there is nothing to check in.
                    if (_fileDialog.FileNames != null)
                    {
                        inFiles = _fileDialog.FileNames;
                    }
                    else if (_fileDialog.FileName != null)
                    {
                        inFiles = new string[] { _fileDialog.FileName };
                    }
                    else
                    {
                        return;
                    }

                    Dictionary<string, string> fileMap = new Dictionary<string, string>();

                    // single file check-in (explicitly selected file)
                    if (selected.Count == 1)
                    {
                        // Maps the one selected vault path to whatever local file was picked,
                        // regardless of its name.
                        if (!File.Exists(inFiles[0]))
                        {
                            Support.ShowMessage(Resources.selectedFilesDoNotExist, MessageBoxIcon.Asterisk);
                            return;
                        }
                        fileMap[selected[0].Path] = inFiles[0];
                    }
                        // no selection (full check in, user should be getting confirm dialog.)
                    else if (selected.Count == 0)
                    {

                        Dictionary<string, object> filesSelectedLookup = new Dictionary<string, object>();
                        VaultItem fInfo;
                        foreach (ReportRecord record in fileReportControl.Records)
                        {
                            fInfo = DataManager.GetVaultItem(record.Tag as string);
                            if (!SupportApp.IsFileCheckedOut(fInfo))
                            {
                                filesSelectedLookup[fInfo.Path.ToLowerInvariant()] = null;
                            }
                        }

                        foreach (string fullPathInFile in inFiles)
                        {
                            if (File.Exists(fullPathInFile))
                            {
                                string name = Path.GetFileName(fullPathInFile);
                                string vaultPath = path + "/" + name;
                                if (!filesSelectedLookup.ContainsKey(vaultPath.ToLowerInvariant()))
                                {
                                    fileMap[vaultPath] = fullPathInFile;
                                }
                            }
                        }
                    }
                        // multiple file check-in (selected files when directories are also selected)
                    else
                    {
                        // For each locked selected file, the first returned local path with the
                        // same file name (case-insensitive) that exists on disk is used. Example:
                        // locked "/Labels/A.btw" matches "C:\out\a.btw"; a locked file with no
                        // matching local file is left out of the map.
                        foreach (VaultItem info in selected)
                        {
                            if (info.Locked)
                            {
                                string vaultPath = info.Path;
                                string filename = Path.GetFileName(vaultPath).ToLowerInvariant();

                                foreach (string fullPathInFile in inFiles)
                                {
                                    if (Path.GetFileName(fullPathInFile).EqualInvariantCultureIgnoreCase(filename) && File.Exists(fullPathInFile))
                                    {
                                        fileMap[vaultPath] = fullPathInFile;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if(fileMap.Count == 0)
                    {
                        Support.ShowMessage(Resources.selectedFilesDoNotExist, MessageBoxIcon.Asterisk);
                    }
                    VaultActions.PutFiles(fileMap, FilePane_OperationCompleted);
                }
                catch (Exception x)
                {
                    Support.HandleException(x);
                }
            }
        }

        /// <summary>
        /// Undeletes the selected files through UndeleteFiles, which checks the Delete permission.
        /// </summary>
        private void fileMenu_Undelete_Click(object sender, EventArgs e)
        {
            List<VaultItem> selected = CurrentSelection;
            UndeleteFiles(selected);
        }

        private void fileMenu_AddComment_Click(object sender, EventArgs e)
        {
            List<VaultItem> fileSel = CurrentSelection;

            // Comments are added to one file at a time; afterwards the history pane reloads to
            // show the new entry.
            if (fileSel.Count == 1)
            {
                VaultItem fi = fileSel[0];
                VaultActions.AddComment(fi);
                VaultManagerForm.Instance.HistoryPane.RefreshView();
            }
        }

        /// <summary>
        /// Requests a file refresh from the main form; the result arrives through ApplyChanges.
        /// </summary>
        public void RefreshView()
        {
            VaultManagerForm.Instance.RefreshView(ItemType.File);
        }

        private void UndeleteFiles(List<VaultItem> selection)
        {
            // Undelete uses the Delete permission; the callback re-reads the files so their icons
            // leave the dimmed state.
            if (VaultManagerForm.HasPermission(SecurityActions.Delete) == false)
            {
                return;
            }

            VaultActions.Undelete(selection, FilePane_OperationCompleted);
        }

        /// <summary>
        /// Opens the selected non-deleted files. .btw files are passed to an external launcher as
        /// /AF="..." arguments, all others are written to temporary files and opened. With CheckOut
        /// permission the vault path is used as is; with only Read each file is fetched first and
        /// .btw files are referenced by path and revision; with neither the user sees a message and
        /// nothing opens.
        /// </summary>
        private void OpenSelectedFile()
        {
            List<VaultItem> fileSel = CurrentSelection;
            if (fileSel.Count == 0)
            {
                return;
            }

            List<SecurityPermission> prmN = new List<SecurityPermission>();
            prmN.Add(SecurityActions.CheckOut);
            prmN.Add(SecurityActions.Read);

            // The result holds those requested permissions that the user has; CheckOut is tested
            // first, so it wins when both are granted.
            List<SecurityPermission> res = VaultManagerForm.HasPermissions(prmN, false);
            List<string> bartenderItems = new List<string>();
            List<VaultItem> open = new List<VaultItem>();

            if (res.Contains(SecurityActions.CheckOut))
            {
                foreach (VaultItem file in fileSel)
                {
                    if (!file.IsDeleted)
                    {
                        if (Path.GetExtension(file.Path).EqualInvariantCultureIgnoreCase(".btw"))
                        {
                            bartenderItems.Add(String.Format("/AF=\"{0}\"", file.Path));
                        }
                        else
                        {
                            open.Add(file);
                        }
                    }
                }
            }
            else if(res.Contains(SecurityActions.Read))
            {
                foreach(VaultItem file in fileSel)
                {
                    VaultItem fileInfo = VaultManagerForm.Instance.Interface.Get(file.Path, file, true);
                    if(fileInfo != null && !fileInfo.IsDeleted)
                    {
                        if (Path.GetExtension(fileInfo.Path).EqualInvariantCultureIgnoreCase(".btw"))
                        {
                            // Read-only access refers to a fixed revision: "/Labels/a.btw" at
                            // revision 3 becomes /AF="/Labels/a.btw?3".
                            bartenderItems.Add(String.Format("/AF=\"{0}\"", String.Format("{0}?{1}",fileInfo.Path,fileInfo.Revision)));
                        }
                        else
                        {
                            open.Add(fileInfo);
                        }
                    }
                }
            }
            else
            {
                Support.ShowMessage(Resources.denyOpenFileMessage, MessageBoxIcon.Exclamation);
                return;
            }
            
            // All .btw files go to one launcher call, not one call per file.
            if (bartenderItems.Count > 0)
            {
                SeagullAppManager.LaunchBarTender(bartenderItems.ToArray());
            }

            if (open.Count > 0)
            {
                OpenNonBartenderFiles(open);
            }
        }

        /// <summary>
        /// Writes each file's FileData to its own temporary path and opens it with the associated
        /// program. A failure with one file is swallowed so the remaining files are still opened.
        /// </summary>
        internal void OpenNonBartenderFiles(List<VaultItem> itemsToOpen)
        {               
            foreach (VaultItem file in itemsToOpen)
            {
                string tempLocation = Utility.CreateTempOpenFileName(file.Path);

                try
                {
                    // Explicitly setup the directory tree - sometimes WriteAllBytes fails if directory doesn't exist even though docs say otherwise.
                    if (!System.IO.Directory.Exists(Path.GetDirectoryName(tempLocation)))
                    {
                        System.IO.Directory.CreateDirectory(Path.GetDirectoryName(tempLocation));
                    }
                    File.WriteAllBytes(tempLocation, file.FileData);
                    Utility.OpenFile(tempLocation, string.Empty);
                }
                catch (Exception)
                {
                    // ignore
                }
            }
        }

        /// <summary>
        /// Changing state needs at least one workflow state; if none are defined, the user can open
        /// the workflow setup instead and this call ends there. Otherwise Actions decides whether
        /// the selection can change state, and VaultActions runs it with the usual callback.
        /// </summary>
        private void fileMenu_ChangeState_Click(object sender, EventArgs e)
        {
            ReadOnlyCollection<FileState> states = VaultManagerForm.Instance.WorkflowInterface.GetStates();
            if (states.Count == 0)
            {
                CustomMessageForm alert = new CustomMessageForm();
                alert.Message = Resources.noStatesDefined;
                alert.AcceptButtonText = Resources.openWorkflowSetup;
                if (alert.ShowDialog() == DialogResult.OK)
                {
                    VaultManagerForm.Instance.ShowWorkflowSetup();
                }
                return;
            }
            List<VaultItem> selected = CurrentSelection;

            if (!Actions.CanPotentiallyChangeState(selected))
            {
                return;
            }
            VaultActions.ChangeState(selected, FilePane_OperationCompleted);
        }

        /// <summary>
        /// Shows the properties of a single file. The request item copies all keys of the cached
        /// item, each set to null, plus Filedata and FileBranches, and is passed to Interface.Get;
        /// the item it returns is what the property form shows.
        /// </summary>
        private void fileMenu_Properties_Click(object sender, EventArgs e)
        {
            List<VaultItem> fileSel = CurrentSelection;

            if (fileSel.Count == 1)
            {
                VaultItem info = fileSel[0];
                VaultItem file = new VaultItem();
                foreach (VaultItem.Property key in info.Keys)
                {
                    file[key] = null;
                }
                file[VaultItem.Property.Filedata] = null;
                file[VaultItem.Property.FileBranches] = null;
                file = VaultManagerForm.Instance.Interface.Get(info.Path, file, false);
                using (PropertyForm prop = new PropertyForm(file))
                {
                    prop.ShowDialog(VaultManagerForm.Instance);
                }
            }
        }

        /// <summary>
        /// Records in DragTracker that a drag started in this pane and what it carries, so drop
        /// targets can tell internal drags from external ones. The object is cleared first so a
        /// failing selection read leaves no stale data.
        /// </summary>
        private void fileReportControl_BeginDrag(object sender, AxXtremeReportControl._DReportControlEvents_BeginDragEvent e)
        {
            DragTracker.Object = null;

            List<VaultItem> selected = CurrentSelection;
            DragTracker.Source = DragTracker.SourceType.FilesPane;
            DragTracker.Object = selected;
        }

        /// <summary>
        /// Handles drops that did not start in a pane tracked by DragTracker (Source is Unknown),
        /// such as files dragged in from outside; the dropped files are put into the current
        /// directory through VaultActions.
        /// </summary>
        private void fileReportControl_OLEDragDrop(object sender, AxXtremeReportControl._DReportControlEvents_OLEDragDropEvent e)
        {
            //if this is a drag from moving files, do nothing.
            if (DragTracker.Source == DragTracker.SourceType.Unknown)
            {
                if (!Actions.CanPotentiallyAddFiles())
                {
                    return;
                }

                // get file attributes for selection records.
                List<VaultItem> fileItemsSelectedForCheckin = new List<VaultItem>();

                string targetDirectory = _currentDirectory;

                // collect paths
                string[] paths = new string[e.data.Files.Count];
                for (int i = 0; i < e.data.Files.Count; i++)
                {
                    // The drop data's Files collection is 1-based, so paths[0] comes from
                    // Files[1]: two dropped files fill paths[0] and paths[1] from Files[1] and
                    // Files[2].
                    paths[i] = e.data.Files[i + 1];
                }

                foreach (ReportRecord record in fileReportControl.Records)
                {
                    foreach (string path in paths)
                    {
                        string name = Path.GetFileName(path);
                        VaultItem fInfo = DataManager.GetVaultItem(record.Tag as string);

                        if (fInfo.Name.EqualInvariantCultureIgnoreCase(name))
                        {
                            fileItemsSelectedForCheckin.Add(fInfo);
                        }
                    }
                }

                // create vault to fs file uri mapping
                Dictionary<string, string> fileMap = new Dictionary<string, string>();
                // AddToFileMap builds the vault-path-to-local-file map for targetDirectory from
                // the dropped paths; PutFiles then uploads them with the usual callback.
                VaultActions.AddToFileMap(fileMap, targetDirectory, paths);
                VaultActions.PutFiles(fileMap, FilePane_OperationCompleted);
            }
        }

        /// <summary>
        /// Adding files goes through the directory pane, the same command used there.
        /// </summary>
        private void fileMenu_Add_Click(object sender, EventArgs e)
        {
            VaultManagerForm.Instance.DirectoryPane.AddFiles();
        }

        private void fileReportControl_OLEDragOver(object sender, AxXtremeReportControl._DReportControlEvents_OLEDragOverEvent e)
        {
            // Dragging files from this pane onto itself shows no drop effect.
            if (DragTracker.Source == DragTracker.SourceType.FilesPane)
            {
                e.effect = (int)OLEDropEffectConstants.xtpOLEDropEffectNone;
            }
        }

        /// <summary>
        /// Double-clicking a row opens the selection the same way as the Open menu item.
        /// </summary>
        private void fileReportControl_RowDblClick(object sender, AxXtremeReportControl._DReportControlEvents_RowDblClickEvent e)
        {
            OpenSelectedFile();
        }

        private void fileMenu_Open_Click(object sender, EventArgs e)
        {
            OpenSelectedFile();
        }

        /// <summary>
        /// Purges the selected deleted files; the callback deletes their rows once DataManager no
        /// longer returns them.
        /// </summary>
        private void fileMenu_Purge_Click(object sender, EventArgs e)
        {
            VaultActions.Purge(CurrentSelection, FilePane_OperationCompleted);
        }

        /// <summary>
        /// Callback for VaultActions operations. On error the whole form is refreshed. Otherwise
        /// args[0] is expected to hold the affected items; each is re-read from DataManager by path
        /// and UpdateFiles updates or deletes its row (null meaning gone, as after a purge), then
        /// history reloads. Without such a list only the file list is refreshed.
        /// </summary>
        private void FilePane_OperationCompleted(object sender, object[] args, Exception ex)
        {
            if (ex != null)
            {
                VaultManagerForm.Instance.RefreshView(false);
                return;
            }

            List<VaultItem> selection = args[0] as List<VaultItem>;

            if (selection == null)
            {
                RefreshView();
                return;
            }

            Dictionary<string, VaultItem> files = new Dictionary<string, VaultItem>();
            foreach (VaultItem file in selection)
            {
                string path = file.Path;
                files.Add(path, DataManager.UpdateVaultItem(path));
            }

            UpdateFiles(files);
            VaultManagerForm.Instance.HistoryPane.RefreshView();
        }

        /// <summary>
        /// Copy and Cut need a selection and, for a single file, that it is not deleted. In
        /// context-menu mode disabled edit items are hidden, and Paste shows only when
        /// CopyPasteTracker can paste; Select All and its separator only appear in the main menu.
        /// </summary>
        private void UpdateEditMenu(bool contextMenu)
        {
            List<VaultItem> fileSel = CurrentSelection;
            if (fileSel == null || fileSel.Count == 0)
            {
                editMenu_Copy.Enabled = false;
                editMenu_Cut.Enabled = false;
            }
            else if (fileSel.Count == 1)
            {
                ReportRecord rec = _reportHelper.FindRecord(fileSel[0].Path);
                // Same record-to-item lookup as in UpdateMenuItems.
                VaultItem vaultItem = DataManager.GetVaultItem(rec.Tag as string);

                editMenu_Copy.Enabled = !vaultItem.IsDeleted;
                editMenu_Cut.Enabled = !vaultItem.IsDeleted;
            }
            else
            {
                editMenu_Copy.Enabled = true;
                editMenu_Cut.Enabled = true;
            }

            editMenu_Copy.Available = contextMenu ? editMenu_Copy.Enabled : true;
            editMenu_Cut.Available = contextMenu ? editMenu_Cut.Enabled : true;
            editMenu_Paste.Enabled = CopyPasteTracker.CanPaste;
            editMenu_Paste.Available = contextMenu && !CopyPasteTracker.CanPaste ? false : true;
            editMenu_SelectAll_Seperator.Available = contextMenu ? false : true;
            editMenu_SelectAll.Available = contextMenu ? false : true;
            
        }

        /// <summary>
        /// Marks a cut: each selected row's name icon is dimmed at once as a visual cue, and the
        /// items and Cut operation are stored in CopyPasteTracker for a later paste, which moves
        /// them.
        /// </summary>
        internal void editMenu_Cut_Click(object sender, EventArgs e)
        {
            List<VaultItem> selected = CurrentSelection;
            foreach (VaultItem fileInfo in selected)
            {
                ReportRecord record = _reportHelper.FindRecord(fileInfo.Path);
                if (record != null)
                {
                    ReportRecordItem item = record[0];
                    // The dimmed icon stays until the row is next updated, for example when the
                    // paste callback re-reads the moved files.
                    item.Icon = GetDimmedIconIndexForItem(fileInfo.Name);
                    fileReportControl.UpdateRecord(record, false);
                }
            }

            CopyPasteTracker.Operation = CopyPasteTracker.OperationType.Cut;
            CopyPasteTracker.Object = selected;
        }
        
        /// <summary>
        /// Stores the selection and the Copy operation in CopyPasteTracker; nothing changes on
        /// screen or on the server until a paste.
        /// </summary>
        internal void editMenu_Copy_Click(object sender, EventArgs e)
        {
            List<VaultItem> selected = CurrentSelection;
            CopyPasteTracker.Operation = CopyPasteTracker.OperationType.Copy;
            CopyPasteTracker.Object = selected;
        }

        /// <summary>
        /// Selects every row by setting each row's Selected flag; the grid then raises its
        /// selection events as it does for user selections.
        /// </summary>
        internal void editMenu_SelectAll_Click(object sender, EventArgs e)
        {
            foreach (ReportRow row in fileReportControl.Rows)
            {
                row.Selected = true;
            }
        }

        /// <summary>
        /// Pastes what CopyPasteTracker holds into the directory selected in the directory pane.
        /// </summary>
        internal void editMenu_Paste_Click(object sender, EventArgs e)
        {
            List<VaultItem> selection = CopyPasteTracker.Object as List<VaultItem>;

            string selectedDirectory = VaultManagerForm.Instance.DirectoryPane.SelectedDirectory;
            PasteVaultItems(selection, selectedDirectory);
        }

        /// <summary>
        /// Does nothing for a null or empty selection. A cut is pasted as a move, which needs the
        /// Delete permission; a copy as a copy, which needs CheckOut. Without the permission the
        /// call does nothing and the tracker keeps its contents.
        /// </summary>
        internal void PasteVaultItems(List<VaultItem> selection, string selectedDirectory)
        {
            if (selection != null && selection.Count > 0)
            {
                switch (CopyPasteTracker.Operation)
                {
                    case CopyPasteTracker.OperationType.Cut:
                        if (VaultManagerForm.HasPermission(SecurityActions.Delete))
                        {
                            VaultActions.Move(selection, selectedDirectory, paste_OperationCompleted);
                        }
                        return;
                    case CopyPasteTracker.OperationType.Copy:
                        if (VaultManagerForm.HasPermission(SecurityActions.CheckOut))
                        {
                            VaultActions.Copy(selection, selectedDirectory, paste_OperationCompleted);
                        }
                        break;
                }                
            }
        }

        /// <summary>
        /// Runs the normal update for the affected files and then clears CopyPasteTracker, so the
        /// same cut or copy is not pasted a second time; 0 resets Operation to the enum's zero
        /// value.
        /// </summary>
        private void paste_OperationCompleted(object sender, object[] args, Exception ex)
        {
            FilePane_OperationCompleted(sender, args, ex);
            CopyPasteTracker.Object = null;
            CopyPasteTracker.Operation = 0;
        }
        #region filePane modifying of files

        /// <summary>
        /// Validates a new name before the grid accepts it; setting e.cancel rejects the edit.
        /// Checked in order: empty after trimming, a name that is only an extension (".btw" has an
        /// empty name part), and any of the characters \ / * : ' ?.
        /// </summary>
        private void fileReportControl_ValueChanging(object sender, AxXtremeReportControl._DReportControlEvents_ValueChangingEvent e)
        {
            // THIS IS CALLED AFTER ENTERING EDIT MODE, DO ALL VALDATION HERE.
            string[] invalidChar = { @"\", "/", "*", ":", @"'", "?" };

            string newName = e.newValue.ToString().Trim();

            // Disallow blanks
            if (String.IsNullOrEmpty(newName))
            {
                MessageBox.Show(this, Resources.blankFileNameWarning, Identity.Product.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.cancel = true;
                return;
            }
            
            // Disallow blank file names.
            if (String.IsNullOrEmpty(Path.GetFileNameWithoutExtension(newName).Trim()))
            {
                MessageBox.Show(this, Resources.blankFileNameWarning, Identity.Product.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.cancel = true;
                return;
            }

            // Disallow invalid path characters.
            foreach (string @char in invalidChar)
            {
                if (newName.Contains(@char))
                {
                    MessageBox.Show(this, Resources.invalidCharacterWarning, Identity.Product.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.cancel = true;
                    return;
                }
            }
          
            // check for file extension change
            string oldName = e.item.Value as string;
            string newExt = Path.GetExtension(newName);
            string oldExt = Path.GetExtension(oldName);

            // Extensions are compared case-insensitively, so "a.BTW" to "a.btw" raises no warning.
            if (!newExt.Equals(oldExt, System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (MessageBox.Show(Resources.renameWarning, Identity.Product.Name, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    // Answering No keeps the old extension: renaming "a.btw" to "b.txt" becomes
                    // "b.btw"; Yes accepts the new extension.
                    e.newValue = Path.GetFileNameWithoutExtension(newName) + oldExt;
                }
            }
        }
        #endregion
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
