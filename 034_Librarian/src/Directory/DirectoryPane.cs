/*
 * Shows the vault's folder hierarchy as a tree whose node keys (TreeNode.Name) are full vault
 * paths, so every lookup goes through Nodes.Find on that key. Server refresh results enter through
 * ApplyChanges, which walks the change tree recursively and adds, updates or removes nodes by
 * path. Selection changes are debounced on a worker thread and then handed to the files pane on
 * the UI thread. Creating and renaming folders both go through tree label editing, with view
 * updates suppressed until the edit ends. Drag-and-drop and cut/copy/paste keep their state in the
 * shared static DragTracker and CopyPasteTracker, which the files pane also reads and writes.
 * CreateRootNode must run before ApplyChanges, SelectRootNode or any fallback to the root node,
 * since those dereference _rootNode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Librarian.Controls;
using Seagull.BtSystem.Support;
using Seagull.Librarian;
using Seagull.Librarian.Core;
using Seagull.Librarian.Core.Drawing;
using Seagull.Librarian.Refresh;
using Seagull.Security;

namespace Librarian.Directory
{
    public partial class DirectoryPane : UserControl
    {
        /// <summary>
        /// Delegate type used with BeginInvoke to post VaultManagerForm.SuppressUpdate(false) back
        /// onto the UI thread after a label edit ends.
        /// </summary>
        public delegate void DelegateBool(bool value);
        public const string ViewSectionName = @"DirectoryPane";
        private readonly TreeControlHelper _treeHelper;
        internal TreeNode CurrentSelected { get { return directoryTreeView.SelectedNode; } }
        private TreeNode _rootNode;
        /// <summary>
        /// Also the target node of the last drag-over; the copy/move items of the right-drag menu
        /// read it after the drop, so DragDrop must not clear it before that menu is answered.
        /// </summary>
        private TreeNode _previousNode;     // Unhighlight previous node.
        /// <summary>
        /// Node the pane treats as current; set by AfterSelect, by folder creation and by
        /// SelectRootNode, and remapped after each refresh because refreshed nodes are looked up
        /// again by key.
        /// </summary>
        private TreeNode _currentSelection;
        /// <summary>
        /// Indices into the tree's image list; they only hold while InitializeView adds the images
        /// in this same order. Node state such as "deleted" is read back by comparing ImageIndex
        /// with these values, so the icon doubles as state.
        /// </summary>
        internal static class ImageIcon
        {
            public static int Directory = 0;
            public static int DirectorySelected = 1;
            public static int DirectoryLocked = 2;
            public static int DirectoryDeleted = 3;
            public static int DirectoryDeletedAndSelected = 4;
        }
        /// <summary>
        /// Guards _currentSelectedPath, which AfterSelect writes on the UI thread and
        /// DoRefreshDelay reads on a thread-pool thread.
        /// </summary>
        private object _selectionLock = new object();
        private string _currentSelectedPath;

        /// <summary>
        /// Snapshot of every context-menu item in designer order, kept because AddMenuItems moves
        /// the items into another menu and they must be put back in this order.
        /// </summary>
        private ToolStripItem[] _menuItems;
        private ToolStripItem[] _editMenuItems;

        /// <summary>
        /// Tells AfterLabelEdit whether the edit that just ended names a new folder (call
        /// MakeDirectory) or an existing one (call Rename).
        /// </summary>
        private bool _creatingNewDirectory;

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryPane"/> class.
        /// </summary>
        public DirectoryPane()
        {
            InitializeComponent();
            // Copied before anything can move the items out of directoryMenu.Items; later code
            // works from this array rather than from the live collection.
            _menuItems = new ToolStripItem[this.directoryMenu.Items.Count];
            for (int loop = 0; loop < _menuItems.Length; loop++)
            {
                _menuItems[loop] = this.directoryMenu.Items[loop];
            }
            // Subset shown and hidden by UpdateEditMenuItems; these items stay in the same menu as
            // the others.
            _editMenuItems = new ToolStripItem[] { editMenu_Cut, editMenu_Copy, editMenu_Paste, editMenu_Seperator, editMenu_Select_All };
            _treeHelper = new TreeControlHelper(directoryTreeView);
            InitializeView();
        }

        /// <summary>
        /// Gets the data manager.
        /// </summary>
        /// <value>The data manager.</value>
        private DataManager DataManager { get { return VaultManagerForm.Instance.DataManager; } }

        /// <summary>
        /// The five images must be added in the order of the ImageIcon values (normal, selected,
        /// locked, deleted, deleted-and-selected), because nodes refer to them by index. This
        /// relies on the tree view already having an image list.
        /// </summary>
        private void InitializeView()
        {
            directoryTreeView.ContextMenuStrip = directoryMenu;

            // Directory Image List
            directoryTreeView.ImageList.Images.Add(ImageManager.GetIcon(0));    // normal
            directoryTreeView.ImageList.Images.Add(ImageManager.GetIcon(1));    // selected
            directoryTreeView.ImageList.Images.Add(ImageManager.GetIcon(5));    // locked
            directoryTreeView.ImageList.Images.Add(ImageManager.GetIcon(2));    // deleted
            directoryTreeView.ImageList.Images.Add(ImageManager.GetIcon(3));    // deleted and selected
        }

        public void LoadView(string viewName)
        {
        }

        public void SaveView(string viewName)
        {
        }

        /// <summary>
        /// Shows the normal directory icon.
        /// </summary>
        public void ShowNormalDirectoryIconFromCurrent()
        {
            // Nothing selected means there is nothing to restore.
            if (_currentSelection == null)
            {
                return;
            }

            // Walks from the current node toward the root and restores normal icons while the node
            // shows the deleted icon; it stops at the first node that does not. Example: if C in
            // A/B/C and B are shown deleted but A is not, C and B are reset and A is left
            // untouched.
            for (TreeNode node = _currentSelection; node.ImageIndex == ImageIcon.DirectoryDeleted; node = node.Parent)
            {
                node.ImageIndex = ImageIcon.Directory;
                node.SelectedImageIndex = ImageIcon.DirectorySelected;
            }
        }

        /// <summary>
        /// Clears the directory listing.
        /// </summary>
        public void ClearDirectories()
        {
            // Empties the tree and the cached directory data, then clears the files pane, since
            // its listing belongs to a folder that is no longer shown.
            _treeHelper.Clear();
            DataManager.Clear(ItemType.Directory);
            // When clearing the feed, clear the file feed as well.
            VaultManagerForm.Instance.FilesPane.ClearFiles(true);
        }

        public void CreateRootNode()
        {
            // Caches the helper's root node; later code compares against it to stop delete, rename
            // and copy on the root.
            _rootNode = _treeHelper.RootNode;
        }

        /// <summary>
        /// Applies the new changes.
        /// </summary>
        /// <param name="directories">The dir.</param>
        public void ApplyChanges(RefreshChange<VaultItem> directories)
        {
            // A null or empty change set leaves the tree as it is, including the selection.
            if (directories == null || directories.Items.Count == 0)
            {
                return;     // No change.
            }
            // Applies the changes from the root's key down; sorting afterwards puts any added
            // nodes into order.
            UpdateSubdirectories(_rootNode.Name, directories);
            directoryTreeView.Sort();
            _rootNode.Expand();
            if (_currentSelection != null)
            {
                // The selected node may have been removed or re-added during the update, so it is
                // looked up again by its path key and the files pane follows the node that is now
                // in the tree.
                TreeNode[] results = directoryTreeView.Nodes.Find(_currentSelection.Name, true);
                if (results.Length > 0)
                {
                    _currentSelection = results[0];
                    directoryTreeView.SelectedNode = _currentSelection;
                    VaultManagerForm.Instance.FilesPane.SetCurrentDirectory(_currentSelection.Name);
                }
                else
                {
                    // The selected folder no longer exists in the tree, so the files pane is
                    // emptied rather than left listing a vanished folder.
                    _currentSelection = null;
                    VaultManagerForm.Instance.FilesPane.ClearFiles(false);
                }
            }
        }

        /// <summary>
        /// Updates the sub directories.
        /// </summary>
        /// <param name="parentKey">The parent key.</param>
        /// <param name="parent">The parent.</param>
        private void UpdateSubdirectories(string parentKey, IRefreshChange<VaultItem> parent)
        {
            if (parent == null)
            {
                return;
            }
            // Each child change carries its own children, so this recurses down the change tree.
            // New and Updated are handled alike because UpdateDirectory finds an existing node or
            // creates one.
            var childChanges = parent.Items;
            if (childChanges != null)
            {
                foreach (var childRefreshChange in childChanges)
                {
                    VaultItem childData = childRefreshChange.Data;
                    switch (childRefreshChange.ChangeType)
                    {
                        case ChangeType.New:
                        case ChangeType.Updated:
                            UpdateDirectory(parentKey, childData);
                            break;
                        case ChangeType.Removed:
                            RemoveDirectory(childData);
                            break;
                    }
                    // Removed subtrees are not walked, since removing the node already takes its
                    // children with it. Example: changes root→A(New)→B(New) add A under the root
                    // key, then recurse with A.Path as the parent key and add B under A.
                    if (childRefreshChange.ChangeType != ChangeType.Removed)
                    {
                        UpdateSubdirectories(childRefreshChange.Data.Path, childRefreshChange);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the directory.
        /// </summary>
        /// <param name="directory">The dir.</param>
        private void UpdateDirectory(string parentKey, VaultItem directory)
        {
            // Attempt to find it 
            TreeNode[] results = directoryTreeView.Nodes.Find(directory.Path, true);
            // The path is searched across the whole tree; only if no node has that key is a new
            // one added under parentKey, labelled with the item's display name.
            TreeNode node = results.Length > 0 ? results[0] : _treeHelper.AddNode(parentKey, directory.Name);
            UpdateTreeNode(node, directory);
        }

        /// <summary>
        /// Removes the directory.
        /// </summary>
        /// <param name="directory">The dir.</param>
        private void RemoveDirectory(VaultItem directory)
        {
            // A missing node is treated as already removed.
            TreeNode[] results = directoryTreeView.Nodes.Find(directory.Path, true);
            if (results.Length == 0)
            {
                return;     // Odd, doesn't exist, we'll consider this a success. 
            }
            results[0].Remove();
        }

        /// <summary>
        /// Updates the tree node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="properties">The properties.</param>
        private void UpdateTreeNode(TreeNode node, VaultItem properties)
        {
            if (node == null)
            {
                // Something bad has happened here...
                return;
            }
            bool locked = properties.Locked;
            bool deleted = properties.IsDeleted;
            // Locked takes precedence over deleted: an item that is both locked and deleted shows
            // the locked icon in both states, and then no longer counts as deleted for the menu
            // and drop checks that compare against DirectoryDeleted.
            if (locked)
            {
                node.ImageIndex = ImageIcon.DirectoryLocked;
                node.SelectedImageIndex = ImageIcon.DirectoryLocked;
            }
            else if (deleted)
            {
                node.ImageIndex = ImageIcon.DirectoryDeleted;
                node.SelectedImageIndex = ImageIcon.DirectoryDeletedAndSelected;
                // Don't dim children, the server can tell us to do that later, it's theoretically causing a fairly serious logic error.
            }
            else
            {
                node.ImageIndex = ImageIcon.Directory;
                node.SelectedImageIndex = ImageIcon.DirectorySelected;
                // Don't undim children, the server can this for us.
            }
        }
        /// <summary>
        /// Refreshes the files pane with given directory.
        /// </summary>
        /// <param name="directory">The directory.</param>
        private void RefreshFilesPane(string directory)
        {
            VaultManagerForm.Instance.FilesPane.RefreshView(directory);
        }

        /// <summary>
        /// Determines whether the specified directory has subdirectories.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <returns>
        /// 	<c>true</c> if the specified directory has subdirectories; otherwise, <c>false</c>.
        /// </returns>
        private bool HasSubdirectories(string directory)
        {
            string[] subs = System.IO.Directory.GetDirectories(directory);
            return subs.Length > 0;
        }

        /// <summary>
        /// Gets a new folder name for creating a new folder.
        /// </summary>
        /// <param name="parent">Node in which the new folder will be added.</param>
        /// <returns></returns>
        private string GetNewFolderName(TreeNode parent)
        {
            string folderName;

            // Tries the plain name first, then the numbered form with 1, 2, 3 and so on until one
            // is not among the parent's child labels. Example: if the parent already has the plain
            // name and number 1, the result is number 2.
            for (int index = 0; ; index++)
            {
                if (index == 0)
                {
                    folderName = Properties.Resources.newFolderName;
                }
                else
                {
                    folderName = string.Format(Properties.Resources.newFolderNameWithNumber, index);
                }

                bool found = false;

                foreach (TreeNode node in parent.Nodes)
                {
                    // Comparison ignores case, so a name that differs from an existing child only
                    // in case still counts as taken.
                    if (Utils.EqualInvariantCultureIgnoreCase(folderName, node.Text))
                    {
                        found = true;
                    }
                }

                if (!found)
                {
                    return folderName;
                }
            }

        }

        /// <summary>
        /// Handles the Click event of the directoryMenu_CreateDirectory control.
        /// <para>Create Folder verb handler.</para>
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void directoryMenu_CreateDirectory_Click(object sender, EventArgs e)
        {
            // Add Directory...

            if (!VaultManagerForm.Instance.EnforcePopulated())
            {
                return;
            }
            if (!VaultManagerForm.HasPermission(SecurityPermission.ModifyFolder))
            {
                return;
            }

            // With no selection the new folder goes under the root.
            TreeNode parent = directoryTreeView.SelectedNode;

            if (parent == null)
            {
                parent = _rootNode;
            }

            string newFolderName = GetNewFolderName(parent);
            // Determine the path for the new node.
            TreeNode newNode = _treeHelper.AddNode(parent.Name, newFolderName);

            // Make sure we see the new node.
            parent.Expand();
            // Selecting the node first matters because RenameSelectedDirectory starts editing
            // whatever node is selected.
            directoryTreeView.SelectedNode = newNode;
            _currentSelection = newNode;
            // Begin an edit on it.
            RenameSelectedDirectory(true);
        }

        /// <summary>
        /// Gets all local files (for import folder creation)
        /// </summary>
        /// <param name="directory"></param>
        /// <returns></returns>
        private List<string> GetAllLocalFiles(string directory)
        {
            List<string> filesFound = new List<string>();
            DirectoryInfo dirInfo = new DirectoryInfo(directory);

            bool isSystemDirectory = dirInfo.Name.Equals("System Volume Information");
            bool isRecyclerDirectory = dirInfo.Name.Equals("RECYCLER");

            if (!isSystemDirectory && !isRecyclerDirectory)
            {
                string[] subDirs = System.IO.Directory.GetDirectories(directory);

                foreach (string dir in subDirs)
                {
                    filesFound.AddRange(GetAllLocalFiles(dir));
                }

                {
                    string[] files = System.IO.Directory.GetFiles(directory, "*.btw", SearchOption.TopDirectoryOnly);

                    filesFound.AddRange(files);
                }
            }

            return filesFound;
        }

        
        /// <summary>
        /// Handles Click Event of the VaultDirectoryMenu Add.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void directoryMenu_Add_Click(object sender, EventArgs e)
        {
            if (!VaultManagerForm.Instance.EnforcePopulated())
            {
                return;
            }
            AddFiles();
        }

        public void AddFiles()
        {
            // Files are added under the selected folder or, with none selected, under the root.
            if (!Actions.CanPotentiallyAddFiles())
            {
                return;
            }
            TreeNode parent = directoryTreeView.SelectedNode;
            if (parent == null)
            {
                parent = _rootNode;
            }
            Seagull.Librarian.FileDialog fileSelection = new Seagull.Librarian.FileDialog();
            fileSelection.Title = Properties.Resources.addFiles;
            fileSelection.Multiselect = true;
            fileSelection.ShowPreview = false;
            fileSelection.AcceptButtonText = Properties.Resources.addButtonText;
            fileSelection.CheckFileExists = true;

            // read the settings from the file user settings file
            fileSelection.ShowBasicView = FileDialogSettings.LoadShowBasicView(true);
            fileSelection.ShowPreview = FileDialogSettings.LoadShowPreview(false);
            fileSelection.ShowDetails = FileDialogSettings.LoadShowDetails(false);
            fileSelection.FileView = FileDialogSettings.LoadViewStyle(Seagull.Librarian.FileDialog.ViewType.List);
            fileSelection.InitialDirectory = FileDialogSettings.LoadLastDirectory();
            // Dialog view settings are loaded before showing and saved only when the dialog is
            // confirmed, so a cancelled dialog leaves the stored settings unchanged.
            if (fileSelection.Open(VaultManagerForm.Instance) == DialogResult.OK)
            {
                FileDialogSettings.SaveShowBasicView(fileSelection.ShowBasicView);
                FileDialogSettings.SaveShowDetails(fileSelection.ShowDetails);
                FileDialogSettings.SaveShowPreview(fileSelection.ShowPreview);
                FileDialogSettings.SaveViewStyle(fileSelection.FileView);
                FileDialogSettings.SaveLastDirectory(fileSelection.SelectedDirectory);

                string[] fileNames = fileSelection.FileNames;
                Dictionary<string, string> files = new Dictionary<string, string>();
                // Builds a map for the chosen local files targeting the parent's vault path, then
                // uploads it; the callback refreshes the tree and files pane when the put
                // completes.
                VaultActions.AddToFileMap(files, parent.Name, fileNames);
                VaultActions.PutFiles(files, DirectoryPane_PutCompleted);
            }
        }

        /// <summary>
        /// Gets the selected directory.
        /// </summary>
        /// <value>The selected directory.</value>
        public string SelectedDirectory
        {
            get
            {
                if (directoryTreeView.SelectedNode != null)
                {
                    return directoryTreeView.SelectedNode.Name;
                }
                // Fallback path used when no node is selected, for example by paste of files-pane
                // items.
                return Seagull.Librarian.Core.Constants.VaultPrefix + @"/";
            }
        }
        
        private void directoryTreeView_MouseUp(object sender, MouseEventArgs e)
        {
            // Right-clicking on a node also selects it (inside UpdateMenuItems), so menu commands
            // act on the clicked node; clicking empty space passes null and leaves only Add and
            // Create enabled.
            if (e.Button == MouseButtons.Right)
            {
                // Get hit node.
                TreeNode hitNode = directoryTreeView.HitTest(e.X, e.Y).Node;

                // Update menu before we display menu.
                UpdateMenuItems(hitNode, true);
                UpdateEditMenuItems(hitNode, true);
            }
        }

        private void directoryTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            // Hides the context menu when the left button is pressed on the tree.
            if(e.Button == MouseButtons.Left)
            {
                //Close the context menu if user used left button to select another item
                directoryMenu.Visible = false;
            }
        }

        private void directoryTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode items = (TreeNode)e.Item;
            string key = items.Name;

            // A drag starts only if the node's path still exists in the vault. The tracker source
            // and object are set before DoDragDrop because the drop handlers of this pane and the
            // files pane read them to learn what is being dragged.
            if (VaultManagerForm.Instance.Interface.Exists(key))
            {
                DragTracker.Object = null;
                DragTracker.Source = DragTracker.SourceType.DirectoryPane;
                DragTracker.Object = items;
                directoryTreeView.DoDragDrop(e.Item, DragDropEffects.All);
            }
        }

        private void directoryTreeView_DragEnter(object sender, DragEventArgs e)
        {

            // Bit 8 of KeyState is the Ctrl key: Ctrl-drag copies, a plain drag moves. DragOver
            // refines this on every move.
            if ((e.KeyState & 8) == 8) //CTRL key
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        private void directoryTreeView_DragDrop(object sender, DragEventArgs e)
        {
            // Drag coordinates are in screen space and must be converted to client space before
            // the node hit test.
            Point targetPoint = directoryTreeView.PointToClient(new Point(e.X, e.Y));
            TreeNode hitNode = directoryTreeView.GetNodeAt(targetPoint);

            if (hitNode == null)
            {
                return;
            }

            // DragOver sets All only while the right button is held, so a right-drag ends with a
            // Copy/Move/Cancel menu and the operation happens in its click handlers.
            if (e.Effect == DragDropEffects.All)
            {
                dragAndDropMenu.Show(directoryTreeView, targetPoint);
                return;
            }
            else
            {
                // Drags from either pane carry data in DragTracker and go through
                // DragAndDropOperation.
                if (DragTracker.Source == DragTracker.SourceType.DirectoryPane || DragTracker.Source == DragTracker.SourceType.FilesPane)
                {
                    DragAndDropOperation(hitNode, e.Effect);
                }
                else
                {
                    // get the virtual directory from external drag and drop (Windows explorer) 
                    if (e.Data.GetDataPresent(DataFormats.FileDrop, true)) //gets file drop formatted data (true, is to convert data)
                    {
                        if (!Actions.CanPotentiallyAddFiles())
                        {
                            return;
                        }
                        // Any other source is handled as a file drop from outside the application;
                        // the dropped local paths are uploaded into the hit folder.
                        string[] fileNames = e.Data.GetData(DataFormats.FileDrop, true) as string[];
                        string targetDir = hitNode.Name;
                        Dictionary<string, string> files = new Dictionary<string, string>();
                        VaultActions.AddToFileMap(files, targetDir, fileNames);
                        VaultActions.PutFiles(files, DirectoryPane_PutCompleted);
                    }
                    // Cleanup and refresh run for every external drop, whether or not it carried
                    // files.
                    DragAndDropCleanUp();
                    RefreshView();
                }
            }
        }

        /// <summary>
        /// Called when doing a Drag and Drop.
        /// </summary>
        /// <param name="hitNode">The hit node.</param>
        /// <param name="effects">The effects.</param>
        private void DragAndDropOperation(TreeNode hitNode, DragDropEffects effects)
        {
            if (DragTracker.Source == DragTracker.SourceType.DirectoryPane)
            {
                // Moving or copying folders needs ModifyFolder at least; without it the drag ends
                // with no operation.
                if (!VaultManagerForm.HasPermission(SecurityPermission.ModifyFolder))
                {
                    DragAndDropCleanUp();
                    return;
                }

                TreeNode draggedItem = DragTracker.Object as TreeNode;

                if (draggedItem == null)
                {
                    DragAndDropCleanUp();
                    return;
                }

                // Walks from the drop target up to the root; if the dragged folder is met, the
                // target is the folder itself or one of its descendants. Example: dropping A onto
                // A/B finds A on the way up and is refused.
                for (TreeNode node = hitNode; node != null; node = node.Parent)
                {
                    if (node == draggedItem)
                    {
                        Support.ShowMessage(Properties.Resources.directoryDropNotAllowed, MessageBoxIcon.Error);
                        DragAndDropCleanUp();
                        RefreshView();
                        return;
                    }
                }

                string sourceDirectory = draggedItem.Name;
                string targetDirectory = hitNode.Name + @"/" + draggedItem.Text;
                string comment = string.Format(Properties.Resources.defaultCommentMoveFolder, sourceDirectory, targetDirectory);

                // Copy additionally needs CreateFolder; the move branch re-checks ModifyFolder.
                // Both run asynchronously and finish in drag_OperationComplete.
                if (effects == DragDropEffects.Copy)
                {
                    if (VaultManagerForm.HasPermission(SecurityPermission.CreateFolder))
                    {
                        VaultActions.CopyDirectory(draggedItem.Name, hitNode.Name, drag_OperationComplete);
                    }
                }
                else if (effects == DragDropEffects.Move)
                {
                    if (VaultManagerForm.HasPermission(SecurityPermission.ModifyFolder))
                    {
                        VaultActions.Move(draggedItem.Name, hitNode.Name, drag_OperationComplete);
                    }
                }
            }
            else if (DragTracker.Source == DragTracker.SourceType.FilesPane)
            {
                if (!VaultManagerForm.HasPermission(SecurityPermission.ModifyFolder))
                {
                    DragAndDropCleanUp();
                    return;
                }
                // For drags from the files pane the tracker holds the dragged items as a list.
                List<VaultItem> items = (List<VaultItem>)DragTracker.Object;
                if (effects == DragDropEffects.Copy)
                {
                    if (VaultManagerForm.HasPermission(SecurityPermission.CreateFolder))
                    {
                        VaultActions.Copy(items, hitNode.Name, drag_OperationComplete);
                    }
                }
                else if (effects == DragDropEffects.Move)
                {
                    if (VaultManagerForm.HasPermission(SecurityPermission.ModifyFolder))
                    {
                        VaultActions.Move(items, hitNode.Name, drag_OperationComplete);
                    }
                }
            }
        }

        /// <summary>
        /// Dragging and dropping is all over.  Set the states right.
        /// </summary>
        private void DragAndDropCleanUp()
        {
            // Clears the dragged object and restores the default colors of the highlighted target,
            // ending the highlight left by DragOver.
            DragTracker.Object = null;
            if (_previousNode != null)
            {
                _previousNode.BackColor = SystemColors.Window;
                _previousNode.ForeColor = SystemColors.ControlText;
                _previousNode = null;
            }
        }

        private void directoryTreeView_DragOver(object sender, DragEventArgs e)
        {
            // Only one node is highlighted at a time: the previous target is restored before the
            // new one is chosen.
            if (_previousNode != null)
            {
                _previousNode.BackColor = SystemColors.Window;
                _previousNode.ForeColor = SystemColors.ControlText;
            }

            Point targetPoint = directoryTreeView.PointToClient(new Point(e.X, e.Y));
            TreeNode hitNode = directoryTreeView.GetNodeAt(targetPoint);

            // Empty space and folders showing the deleted icon are not drop targets; the reference
            // is dropped because no node is highlighted now.
            if (hitNode == null || hitNode.ImageIndex == ImageIcon.DirectoryDeleted)
            {
                e.Effect = DragDropEffects.None;
                _previousNode = null;
                return;
            }

            // Bit 2 is the right mouse button and bit 8 the Ctrl key; All is used here only as the
            // signal for DragDrop to show the choice menu.
            if ((e.KeyState & 2) == 2)
            {
                // The right mouse button is down.
                e.Effect = DragDropEffects.All;
            }
            else if ((e.KeyState & 8) == 8)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.Move;
            }

            hitNode.BackColor = SystemColors.Highlight;
            hitNode.ForeColor = SystemColors.HighlightText;

            // Remembered so the next DragOver, DragLeave or cleanup can restore its colors, and so
            // the right-drag menu knows the target.
            _previousNode = hitNode;
        }

        private void directoryMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteDirectory();
        }

        internal void DeleteDirectory()
        {
            if (!VaultManagerForm.HasPermission(SecurityPermission.ModifyFolder))
            {
                return;
            }
            // Needs a selection other than the root, and the user must confirm the warning.
            if (directoryTreeView.SelectedNode != null)
            {
                if (!directoryTreeView.SelectedNode.Equals(_rootNode))
                {
                    DialogResult result = MessageBox.Show(this, Properties.Resources.directoryDeletePrompt, Identity.Product.Name, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (result == DialogResult.OK)
                    {
                        string key = directoryTreeView.SelectedNode.Name;
                        try
                        {
                            // On failure the exception is reported and no refresh is done.
                            VaultManagerForm.Instance.Interface.Delete(key, null);
                        }
                        catch (Exception ex)
                        {
                            Support.HandleException(ex);
                            return;
                        }
                        RefreshView();
                        // With deleted items hidden the folder disappears from view, so the files
                        // pane is cleared; with them shown the folder stays, so its files and the
                        // history are refreshed instead.
                        if (!VaultManagerForm.Instance.ShowDeletedItems)
                        {
                            VaultManagerForm.Instance.FilesPane.ClearFiles(false);
                        }
                        else
                        {
                            RefreshFilesPane(_currentSelection.Name);
                            VaultManagerForm.Instance.HistoryPane.RefreshView();
                        }
                    }
                }
                else
                {
                    Support.ShowMessage(Properties.Resources.directoryDeleteRootNodeError, MessageBoxIcon.Error);
                }
            }
        }

        private void directoryMenuUndelete_Click(object sender, EventArgs e)
        {
            UndeleteDirectory();
        }

        internal void UndeleteDirectory()
        {
            if (!VaultManagerForm.HasPermission(SecurityPermission.ModifyFolder))
            {
                return;
            }
            if (directoryTreeView.SelectedNode != null)
            {
                // Same guards as delete, without a confirmation prompt.
                if (!directoryTreeView.SelectedNode.Equals(_rootNode))
                {
                    try
                    {
                        string key = directoryTreeView.SelectedNode.Name;
                        try
                        {
                            VaultManagerForm.Instance.Interface.Undelete(key, null);
                        }
                        catch (Exception ex)
                        {
                            Support.HandleException(ex);
                            return;
                        }
                        RefreshView();
                        RefreshFilesPane(_currentSelection.Name);
                    }
                    catch (VaultException)
                    {
                    }
                }
                else
                {
                    Support.ShowMessage(Properties.Resources.directoryDeleteRootNodeError, MessageBoxIcon.Error);
                }
            }
        }

        private void directoryMenuRename_Click(object sender, EventArgs e)
        {
            RenameSelectedDirectory(false);
        }

        internal void RenameSelectedDirectory(bool isNewDirectory)
        {
            // The flag is read later by AfterLabelEdit, once the user finishes typing.
            _creatingNewDirectory = isNewDirectory;
            if (!VaultManagerForm.HasPermission(SecurityPermission.ModifyFolder))
            {
                return;
            }
            if (directoryTreeView.SelectedNode != null)
            {
                directoryTreeView.SelectedNode.BeginEdit();
            }
        }

        private void directoryTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key goes through the same path as the menu item, including the permission
            // check and confirmation.
            if (e.KeyValue == 0x2e)     // Delete
            {
                directoryMenuDelete_Click(null, null);
            }
            else if (e.KeyValue == 0x71)    // F2
            {
                RenameSelectedDirectory(false);
            }
        }

        private void directoryTreeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            TreeNode renameNode = e.Node;
            // The root and folders showing a deleted icon (which also includes a cut folder)
            // cannot be renamed.
            if (renameNode == _rootNode || renameNode.ImageIndex == ImageIcon.DirectoryDeleted || renameNode.ImageIndex == ImageIcon.DirectoryDeletedAndSelected)
            {
                e.CancelEdit = true;
            }
            else
            {
                // Suppress view updates while the label is being edited.
                VaultManagerForm.Instance.SuppressUpdate(true);
            }
        }

        public void RefreshView()
        {
            // Asks the main form to refresh directory data; the results come back through
            // ApplyChanges.
            VaultManagerForm.Instance.RefreshView(ItemType.Directory);
        }

        private void directoryTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (!e.CancelEdit && e.Label != null)
            {
                // Blank, whitespace-only or unchanged labels cancel the edit. A null label means
                // the edit was cancelled and is not checked here.
                if (e.Label.Length == 0 || string.IsNullOrEmpty(e.Label.Trim()) || e.Label == e.Node.Text)
                {
                    e.CancelEdit = true;
                }
                else
                {
                    // Any of these characters rejects the name; the user is warned and the label
                    // goes back into edit mode.
                    string[] invalidChars = new string[] { @"\", @"/", @"*", @":", @"'", @"?" };
                    foreach (string difference in invalidChars)
                    {
                        if (e.Label.Contains(difference))
                        {
                            MessageBox.Show(this, Properties.Resources.invalidCharacterWarning, Identity.Product.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            e.CancelEdit = true;
                            break;
                        }
                    }
                    if (e.CancelEdit)
                    {
                        // Restarting the edit returns before the update suppression is lifted, so
                        // refreshes stay suppressed while the user keeps typing.
                        e.Node.BeginEdit();
                        return;
                    }
                }
            }

            // For an existing folder, a cancelled or unchanged edit ends here with updates
            // re-enabled. A new folder still continues, since its node must be created on the
            // server or removed.
            if (_creatingNewDirectory == false)
            {
                if ((e.CancelEdit == true) | (e.Label == null))
                {
                    VaultManagerForm.Instance.SuppressUpdate(false);
                    return;
                }
            }

            // Okay, we're ready to rename now.
            string oldPath = e.Node.Name;
            string newPath = null;
            bool success = false;

            try
            {
                // A rename builds the new path from the parent's path and the typed label and
                // sends a rename with a generated comment.
                if (_creatingNewDirectory == false)
                {
                    string directory = e.Node.Parent.Name;
                    newPath = VaultDirectory.Combine(directory, e.Label);
                    string comment = string.Format(Properties.Resources.defaultCommentRenameFolder, directoryTreeView.SelectedNode.Text, e.Label);
                    VaultManagerForm.Instance.Interface.Rename(oldPath, newPath, comment);
                }
                else
                {
                    // A new folder whose label is null or empty is created under the key the node
                    // got when it was added, which is the default name.
                    if (string.IsNullOrEmpty(e.Label))
                    {
                        newPath = e.Node.Name;
                    }
                    else
                    {
                        string directory = e.Node.Parent.Name;
                        newPath = VaultDirectory.Combine(directory, e.Label);
                    }
                    VaultManagerForm.Instance.Interface.MakeDirectory(newPath);
                }
                success = true;
            }
            catch (Exception ex)
            {
                Support.HandleException(ex);
                e.CancelEdit = true;
                VaultException vaultEx = ex as VaultException;
                if (vaultEx != null)
                {
                    // For deleted, locked or already-existing conflicts the node goes back into
                    // edit so the user can choose another name; the new-folder flag and
                    // suppression stay as they are.
                    if (vaultEx.ExceptionCode == VaultException.Code.IsDeleted || vaultEx.ExceptionCode == VaultException.Code.Locked || vaultEx.ExceptionCode == VaultException.Code.AlreadyExists)
                    {
                        e.Node.BeginEdit();
                        return;
                    }
                }
                // For any other failure a new folder's placeholder node is removed, since no
                // folder was created on the server.
                if (_creatingNewDirectory)
                {
                    e.Node.Remove();
                }
            }

            if (success)
            {
                try
                {
                    // A refresh may already have added a node for the new path; any such duplicate
                    // is removed so only the edited node carries that key.
                    TreeNode[] results = directoryTreeView.Nodes.Find(newPath, true);
                    foreach (TreeNode node in results)
                    {
                        if (node != e.Node)
                        {
                            node.Remove();
                        }
                    }

                    // The node and all its descendants are given keys under the new path so later
                    // lookups by path still find them.
                    e.Node.Name = newPath;
                    UpdateSubdirectoryNames(e.Node);
                    UndimParents(e.Node);
                    RefreshView();
                }
                catch (Exception ex)
                {
                    Support.HandleException(ex);
                }
            }
            if (_creatingNewDirectory)
            {
                _creatingNewDirectory = false;
            }
            // Re-enabling updates is posted rather than called, so it runs after this handler and
            // the tree's own label update have finished.
            DelegateBool del = VaultManagerForm.Instance.SuppressUpdate;
            this.BeginInvoke(del, new object[] { false });
        }

        private void UpdateSubdirectoryNames(TreeNode parent)
        {
            foreach (TreeNode node in parent.Nodes)
            {
                // Rebuilds each child's key from the parent's new key and its own label, depth
                // first. Example: after the parent key becomes P, a child labelled Sub gets
                // Combine(P, "Sub") and its children are rebuilt from that.
                node.Name = VaultPath.Combine(parent.Name, node.Text);
                UpdateSubdirectoryNames(node);
            }
        }

        /// <summary>
        /// Adds the menu items.
        /// </summary>
        /// <param name="menuItem">The menu item.</param>
        public void AddMenuItems(ToolStripMenuItem menuItem)
        {
            // Edit items stay in the context menu; only the folder commands are moved into the
            // supplied menu.
            foreach (ToolStripItem item in _menuItems)
            {
                if (item == editMenu_Copy || item == editMenu_Cut || item == editMenu_Paste || item == editMenu_Seperator || item == editMenu_Select_All)
                {
                    continue;
                }
                // Adding an item to another ToolStrip removes it from directoryMenu, so the
                // context menu loses these items until the dropdown closes.
                menuItem.DropDownItems.Add(item);
            }
            // The state is set for the selected node with hideItems false, so every item stays
            // visible and disabled ones are shown grayed.
            menuItem.DropDownClosed += toolStripMenuItem_DropDownClosed;
            UpdateMenuItems(directoryTreeView.SelectedNode, false);
        }

        /// <summary>
        /// Handles the DropDownClosed event of the toolStripMenuItem control.
        /// Adds back the context menu items.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void toolStripMenuItem_DropDownClosed(object sender, EventArgs e)
        {
            // Puts every snapshotted item back into the context menu in designer order.
            foreach (ToolStripItem item in _menuItems)
            {
                directoryMenu.Items.Add(item);
            }
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem != null)
            {
                // Unsubscribed so the items are put back once for each AddMenuItems call.
                menuItem.DropDownClosed -= toolStripMenuItem_DropDownClosed;
            }
        }

        /// <summary>
        /// Updates the edit menu items base on operation.
        /// </summary>
        /// <param name="hitNode">The hit node.</param>
        /// <param name="hideItems">if set to <c>true</c> [hide items].</param>
        private void UpdateEditMenuItems(TreeNode hitNode, bool hideItems)
        {
            if (hitNode != null)
            {
                // Commands act on the selected node, so the hit node is selected first.
                if (!hitNode.IsSelected)
                {
                    directoryTreeView.SelectedNode = hitNode;
                }
            
                bool deleted = hitNode.ImageIndex == ImageIcon.DirectoryDeleted;

                // Cut and copy need a folder that is neither the root nor showing the deleted
                // icon.
                editMenu_Copy.Enabled = !deleted && !hitNode.Equals(_rootNode);
                editMenu_Cut.Enabled = !deleted && !hitNode.Equals(_rootNode);
                editMenu_Seperator.Enabled = !hitNode.Equals(_rootNode);
            }
            else
            {
                editMenu_Copy.Enabled = false;
                editMenu_Cut.Enabled = false;
                editMenu_Seperator.Enabled = false;
            }

            // Paste depends only on whether the tracker has something to paste; Select All is
            // always disabled for folders.
            editMenu_Paste.Enabled = CopyPasteTracker.CanPaste;
            editMenu_Select_All.Enabled = false;
            UpdateAvailability(_editMenuItems, hideItems);
        }

        /// <summary>
        /// Updates the menu items.  We need to show a different context menu based on
        /// what directory item they are right clicking on.
        /// </summary>
        /// <param name="hitNode">The hit node.</param>
        /// <param name="hideItems">if set to <c>true</c> [hide items].</param>
        private void UpdateMenuItems(TreeNode hitNode, bool hideItems)
        {
            if (hitNode != null)
            {
                if (!hitNode.IsSelected)
                {
                    directoryTreeView.SelectedNode = hitNode;
                }
                directoryMenu.Enabled = true;
                // The root allows add, create and properties but not delete or rename. A deleted
                // folder allows undelete and purge and disables delete and rename.
                bool deleted = hitNode.ImageIndex == ImageIcon.DirectoryDeleted;
                directoryMenu_Add.Enabled = true;
                directoryMenuDelete.Enabled = !deleted && !hitNode.Equals(_rootNode);
                directoryMenuRename.Enabled = !deleted && !hitNode.Equals(_rootNode);
                directoryMenu_Separator.Enabled = !deleted && !hitNode.Equals(_rootNode);
                directoryMenu_CreateDirectory.Enabled = true;
                directoryMenuUndelete.Enabled = deleted;
                directoryMenuPurge.Enabled = deleted;
                directoryMenu_PropertiesSeparator.Enabled = true;
                directoryMenu_Properties.Enabled = true;
            }
            else
            {
                // With no node under the cursor only Add and Create remain enabled.
                foreach (ToolStripItem item in _menuItems)
                {
                    item.Enabled = item == directoryMenu_Add || item == directoryMenu_CreateDirectory;
                }
            }
            UpdateAvailability(_menuItems, hideItems);
        }

        private void UpdateAvailability(ToolStripItem[] items, bool hideItems)
        {
            bool isTrialExpired = VaultManagerForm.Instance.IsExpiredTrial;
            foreach (ToolStripItem item in items)
            {
                // In the context menu (hideItems true) disabled items are hidden and shortcut keys
                // are not shown; in the main menu all items stay visible.
                item.Available = hideItems ? item.Enabled : true;
                if (item is ToolStripMenuItem)
                {
                    (item as ToolStripMenuItem).ShowShortcutKeys = !hideItems;
                }
                // An expired trial disables every enabled item; as Available was already set, such
                // items stay visible but grayed.
                if (item.Enabled)
                    item.Enabled = !isTrialExpired;
            }
        }

        private void DimChildren(TreeNode node)
        {
            if (node != null)
            {
                node.ImageIndex = ImageIcon.DirectoryDeleted;
                node.SelectedImageIndex = ImageIcon.DirectoryDeletedAndSelected;
                foreach (TreeNode childNode in node.Nodes)
                {
                    DimChildren(childNode);
                    childNode.ImageIndex = ImageIcon.DirectoryDeleted;
                    childNode.SelectedImageIndex = ImageIcon.DirectoryDeletedAndSelected;
                }
            }
        }

        private void UndimChildren(TreeNode node)
        {
            if (node != null)
            {
                for (TreeNode ancestor = node; ancestor != null; ancestor = ancestor.Parent)
                {
                    ancestor.ImageIndex = ImageIcon.Directory;
                    ancestor.SelectedImageIndex = ImageIcon.DirectorySelected;
                }
                foreach (TreeNode childNode in node.Nodes)
                {
                    UndimChildren(childNode);
                    childNode.ImageIndex = ImageIcon.Directory;
                    childNode.SelectedImageIndex = ImageIcon.DirectorySelected;
                }
            }
        }

        private void UndimParents(TreeNode node)
        {
            if (node != null)
            {
                // Sets the node and every ancestor up to the root to the normal icons, replacing
                // any deleted or locked icons along that path.
                for (TreeNode ancestor = node; ancestor != null; ancestor = ancestor.Parent)
                {
                    ancestor.ImageIndex = ImageIcon.Directory;
                    ancestor.SelectedImageIndex = ImageIcon.DirectorySelected;
                }
            }
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the property form modally for the selected folder's path.
            PropertyForm form = new PropertyForm(directoryTreeView.SelectedNode.Name);
            form.ShowDialog();
        }

        public void SelectRootNode()
        {
            // Sets the selection and points the files pane at the root directly, without waiting
            // for the delayed refresh from AfterSelect.
            _currentSelection = _rootNode;
            directoryTreeView.SelectedNode = _rootNode;
            VaultManagerForm.Instance.FilesPane.SetCurrentDirectory(_rootNode.Name);
        }

        /// <summary>
        /// Handles putting files completion in the Vault.
        /// </summary>
        private void DirectoryPane_PutCompleted(object sender, object[] args, Exception ex)
        {
            // Runs when an upload finishes: the tree is refreshed and the files pane reloads the
            // folder that is selected now.
            RefreshView();

            if (directoryTreeView.SelectedNode != null)
            {
                RefreshFilesPane(directoryTreeView.SelectedNode.Name);
            }
        }

        private void directoryTreeView_DragLeave(object sender, EventArgs e)
        {
            // Only the colors are restored; _previousNode keeps its value.
            if (_previousNode != null)
            {
                _previousNode.BackColor = SystemColors.Window;
                _previousNode.ForeColor = SystemColors.ControlText;
            }
        }

        private void directoryTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                // Left or middle clicks go through the main form's populated check; right clicks
                // are left to the context menu.
                VaultManagerForm.Instance.EnforcePopulated();
            }
        }

        private void directoryTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Selection changes are blocked until the vault is populated.
            if (!VaultManagerForm.Instance.IsPopulated)
            {
                e.Cancel = true;
            }
        }

        private void directoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The newest selected path is recorded under the lock before the worker is queued, so
            // the worker can tell whether it is still current.
            _currentSelection = e.Node;
            // Select and position the listview.
            lock (_selectionLock)
            {
                _currentSelectedPath = _currentSelection.Name;
            }
            // The files pane is not updated here; a worker does it after a short delay.
            ThreadPool.QueueUserWorkItem(DoRefreshDelay, _currentSelection.Name);
        }

        private void DoRefreshDelay(object state)
        {
            // Debounce: if the selection moves within 200 ms, this worker finds a newer path and
            // does nothing. Example: moving with the arrow keys through A, B, C quickly makes the
            // A and B workers see C and skip, and only C is sent.
            Thread.Sleep(200);

            lock (_selectionLock)
            {
                // Paths are compared without regard to case.
                if (Utils.EqualInvariantCultureIgnoreCase(_currentSelectedPath, state as string))
                {
                    DelegateString del = VaultManagerForm.Instance.FilesPane.SetCurrentDirectory;
                    // The files pane must be changed on the UI thread, so the call is posted with
                    // BeginInvoke.
                    this.BeginInvoke(del, new object[] { _currentSelectedPath });
                }
            }
        }

        private void _directoryMenu_Opening(object sender, CancelEventArgs e)
        {
            // The context menu does not open until the vault is populated.
            if (!VaultManagerForm.Instance.EnforcePopulated())
            {
                e.Cancel = true;
            }
        }

        #region Click Events

        private void directoryMenuPurge_Click(object sender, EventArgs e)
        {
            // Purging needs Admin permission, a selected folder and confirmation through the purge
            // dialog.
            if (!VaultManagerForm.HasPermission(SecurityPermission.Admin))
            {
                return;
            }
            TreeNode node = directoryTreeView.SelectedNode;
            if (node == null)
            {
                return;
            }
            Form form = new CustomMessageForm
            {
                Message = Properties.Resources.purgeSelectedWarning,
                AcceptButtonText = Properties.Resources.buttonPurge
            };

            if (form.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            try
            {
                // On failure the exception is reported and no refresh is done.
                VaultManagerForm.Instance.Interface.Purge(node.Name);
            }
            catch (Exception ex)
            {
                Support.HandleException(ex);
                return;
            }
            RefreshView();
        }

        internal void editMenu_Cut_Click(object sender, EventArgs e)
        {
            // A new cut or copy replaces any pending cut, so the previous cut folder gets its
            // normal icons back first.
            if (CopyPasteTracker.Object != null)
            {
                if (CopyPasteTracker.Operation == CopyPasteTracker.OperationType.Cut)
                {
                    TreeNode oldItem = CopyPasteTracker.Object as TreeNode;
                    if (oldItem != null)
                    {
                        oldItem.ImageIndex = ImageIcon.Directory;
                        oldItem.SelectedImageIndex = ImageIcon.DirectorySelected;
                    }
                }
            }
            TreeNode node = directoryTreeView.SelectedNode;
            string key = node.Name;
            // The cut is recorded only if the folder still exists in the vault; it is then shown
            // with the deleted icons, so checks on DirectoryDeleted treat it as deleted until the
            // cut is cleared.
            if (VaultManagerForm.Instance.Interface.Exists(key))
            {
                CopyPasteTracker.Operation = CopyPasteTracker.OperationType.Cut;
                CopyPasteTracker.Object = node;
                node.SelectedImageIndex = ImageIcon.DirectoryDeletedAndSelected;
                node.ImageIndex = ImageIcon.DirectoryDeleted;
            }
            directoryTreeView.Update();
        }

        internal void editMenu_Copy_Click(object sender, EventArgs e)
        {
            // Same handling of a pending cut as in editMenu_Cut_Click.
            if (CopyPasteTracker.Object != null)
            {
                if (CopyPasteTracker.Operation == CopyPasteTracker.OperationType.Cut)
                {
                    TreeNode oldItem = CopyPasteTracker.Object as TreeNode;
                    if (oldItem != null)
                    {
                        oldItem.ImageIndex = ImageIcon.Directory;
                        oldItem.SelectedImageIndex = ImageIcon.DirectorySelected;
                    }
                }
            }
            TreeNode node = directoryTreeView.SelectedNode;
            string key = node.Name;
            // A copy is recorded only for a folder that still exists in the vault and does not
            // change its icon.
            if (VaultManagerForm.Instance.Interface.Exists(key))
            {
                CopyPasteTracker.Operation = CopyPasteTracker.OperationType.Copy;
                CopyPasteTracker.Object = node;
            }
        }

        /// <summary>
        /// Clear the paste tracker object and change the state of the item (that was cut) back to normal.
        /// </summary>
        /// <param name="pasteItem"></param>
        private void ClearCutItemStatus(TreeNode pasteItem)
        {
            // Restores normal icons and empties the tracker; used when a paste target is refused,
            // for cut and copy alike.
            pasteItem.ImageIndex = ImageIcon.Directory;
            pasteItem.SelectedImageIndex = ImageIcon.DirectorySelected;
            CopyPasteTracker.Object = null;
            CopyPasteTracker.Operation = CopyPasteTracker.OperationType.None;
            RefreshView();
        }

        internal void editMenu_Paste_Click(object sender, EventArgs e)
        {
            TreeNode pasteItem;
            TreeNode selectedNode = directoryTreeView.SelectedNode;
            if (CopyPasteTracker.Object is TreeNode)
            {
                // Pasting into the folder's current parent would change nothing, so it only clears
                // the tracked state without a server call.
                pasteItem = (TreeNode)CopyPasteTracker.Object;
                // if the item is being pasted on itself, clear the status of the item.
                if (selectedNode == pasteItem.Parent)
                {
                    ClearCutItemStatus(pasteItem);
                    return;
                }
                else
                {
                    // if a node is being selected as its own parent, clear the status of the item.
                    for (TreeNode node = selectedNode; node != null; node = node.Parent)
                    {
                        // Walks up from the target: if the pasted folder is met, the target is the
                        // folder or one of its descendants, and the paste is dropped. Example: cut
                        // A, paste onto A/B.
                        if (node == pasteItem)
                        {
                            ClearCutItemStatus(pasteItem);
                            return;
                        }
                    }
                }
                // Cut becomes a move (ModifyFolder) and copy a directory copy (CreateFolder).
                // Without permission nothing happens and the tracker keeps its content.
                switch (CopyPasteTracker.Operation)
                {
                    case CopyPasteTracker.OperationType.Cut:
                        if (VaultManagerForm.HasPermission(SecurityPermission.ModifyFolder))
                        {
                            VaultActions.Move(pasteItem.Name, selectedNode.Name, paste_OperationCompleted);
                        }
                        return;

                    case CopyPasteTracker.OperationType.Copy:
                        if (VaultManagerForm.HasPermission(SecurityPermission.CreateFolder))
                        {
                            VaultActions.CopyDirectory(pasteItem.Name, selectedNode.Name, paste_OperationCompleted);
                        }
                        return;
                }
            }
            else if (CopyPasteTracker.Object is List<VaultItem>)
            {
                // Files-pane items go to the files pane's own paste logic, with the selected
                // folder or the fallback path as target.
                List<VaultItem> items = CopyPasteTracker.Object as List<VaultItem>;
                VaultManagerForm.Instance.FilesPane.PasteVaultItems(items, SelectedDirectory);
            }
        }

        /// <summary>
        /// Will be called when the async call for paste finishes.
        /// Resets the copy tracker.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <param name="ex"></param>
        private void paste_OperationCompleted(object sender, object[] args, Exception ex)
        {
            // Runs when an async paste finishes: empties the tracker, so a cut is pasted once,
            // then refreshes the tree.
            CopyPasteTracker.Object = null;
            CopyPasteTracker.Operation = CopyPasteTracker.OperationType.None;
            RefreshView();
        }

        /// <summary>
        /// Called when the drag and drop operation completes from within the directory pane.
        /// </summary>
        private void drag_OperationComplete(object sender, object[] args, Exception ex)
        {
            if (DragTracker.Source == DragTracker.SourceType.FilesPane)
            {
                // if the items are being moved during drag and drop, refresh the files pane only if the target directory is empty.
                string targetDirectory = args[1] as string;
                if (string.IsNullOrEmpty(targetDirectory))
                {
                    RefreshFilesPane(targetDirectory);
                }
            }
            // The highlight and the dragged object are cleared and the tree is refreshed after
            // every completed drag operation.
            DragAndDropCleanUp();
            RefreshView();
        }

        private void dragAndDropMenu_CopyHere_Click(object sender, EventArgs e)
        {
            // Both menu choices use the node highlighted during the drag as the target, and the
            // drag source still recorded in DragTracker.
            DragAndDropOperation(_previousNode, DragDropEffects.Copy);
        }

        private void dragAndDropMenu_MoveHere_Click(object sender, EventArgs e)
        {
            DragAndDropOperation(_previousNode, DragDropEffects.Move);
        }

        private void dragAndDropMenu_Cancel_Click(object sender, EventArgs e)
        {
            DragAndDropCleanUp();
        }
        #endregion
    }
}
