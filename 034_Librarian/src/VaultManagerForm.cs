/*
 * Runs the vault browser window: three docked panes for folders, files and history, a DataManager
 * that polls for changes, and menus that route to the panes, to security checks and to external
 * tools. Refreshes run through LibrarianBackgroundTask. Their RefreshChanges, and those from
 * polling, go into one queue guarded by _refreshSyncObject. UpdateView drains that queue on the
 * form's thread into each pane's ApplyChanges. On load the form builds the panes, saves the
 * freshly built layout as "{default}" and restores "{current}". It then connects in the background
 * and, once that finishes, runs the first refresh and wires the polling timer. LoadView and
 * SaveView persist the layout, status bar, deleted-items flag and window bounds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

using XtremeDockingPane;

using Seagull.Framework.About;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.Framework;
using Seagull.Librarian.Core;
using Seagull.Security;

using Seagull.Librarian;
using Seagull.Librarian.Refresh;
using Librarian.Directory;
using Librarian.Files;
using Librarian.History;

namespace Librarian
{
    public partial class VaultManagerForm : Form
    {
        #region PaneIDs
        /// <summary>
        /// These ids serve three roles: CreatePane and FindPane use them as docking pane ids, and
        /// dockingPane_AttachPaneEvent switches on them. FIRST..LAST also bound the loops in
        /// LoadView, so a new pane needs LAST raised and the ids kept contiguous.
        /// </summary>
        static class PaneID
        {
            public const int FIRST = 1;
            public const int Folders = 1;
            public const int Files = 2;
            public const int FileHistory = 3;
            public const int LAST = 3;
        }
        #endregion //PaneIDs

        /// <summary>
        /// Section under which LoadView and SaveView store the form-level properties through
        /// ViewSettings; each pane stores its own settings separately under the same view name.
        /// </summary>
        public const string ViewSectionName = "Main";

        // Vault edition.
        BtEdition _edition;
        /// <summary>
        /// Both trial flags come from the constructor. They choose the window title suffix there,
        /// and IsExpiredTrial combines them with _edition.
        /// </summary>
        bool _validTrial;
        bool _trialFeatures;

        // Suppress UI updates prior to completing initialization.
        bool _suppressUpdate = false;

        // Status bar visibility.
        bool _showStatusBar = false;
        
        //VB6 version defaults to 'showing' deleted items
        bool _showDeletedItems = false;

        // this VaultManagerForm instance.
        static VaultManagerForm _instance;

        // Populated when loaded from database.
        bool _populated = false;

        // Refresh synchronization object.
        object _refreshSyncObject = new object();
        /// <summary>
        /// Change sets waiting to be shown. EnqueueRefreshChanges fills the queue from background
        /// refreshes and from polling, and only UpdateView drains it. Every access happens under
        /// _refreshSyncObject.
        /// </summary>
        Queue<RefreshChanges> _updateQueue = new Queue<RefreshChanges>();

        // Interface to BarTender Vault, and workflow services.
        IFileRepository _vaultInterface;
        IWorkflow _workflowInterface;

        // Security manager.
        static SecurityManager _securityManager;

        /// <summary>
        /// Starts at DateTime's default minimum, so the first manual refresh is always accepted.
        /// UpdateView and an accepted View &gt; Refresh click both reset it.
        /// </summary>
        DateTime lastRefreshTime = new DateTime();

        // Panes
        DirectoryPane _directoryPane = new DirectoryPane();
        /// <summary>
        /// The panes exist before the docking control asks for them. dockingPane_AttachPaneEvent
        /// hands each one's window handle to the pane with the matching PaneID.
        /// </summary>
        FilePane _filePane = new FilePane();
        HistoryPane _historyPane = new HistoryPane();

        // The data manager.
        DataManager _dataManager = new DataManager();

        // The workflow enabled flag.
        bool _workflowEnabled = false;

        /// <summary>
        /// The setter only pushes the flag into _dataManager and stores it. It does not refresh, so
        /// callers such as the View menu handler follow it with RefreshView.
        /// </summary>
        public bool ShowDeletedItems
        {
            get { return _showDeletedItems; }
            set
            {   
                _dataManager.ShowDeleted = value;
                _showDeletedItems = value;
            }
        }

        public DirectoryPane DirectoryPane
        {
            get { return _directoryPane; }
        }

        public FilePane FilesPane
        {
            get { return _filePane; }
        }

        public HistoryPane HistoryPane
        {
            get { return _historyPane; }
        }

        /// <summary>
        /// Set in the constructor to the most recently built form. The static permission helpers
        /// dereference it, so a form must have been constructed before they are called.
        /// </summary>
        public static VaultManagerForm Instance
        {
            get { return _instance; }
        }

        public bool IsPopulated
        {
            get { return _populated; }
            set { _populated = value; }
        }

        /// <summary>
        /// Creates the Vault repository on first access and reuses it afterwards. During load it is
        /// first reached from connectTask_RunTask, on the background task.
        /// </summary>
        public IFileRepository Interface
        {
            get
            {
                if (_vaultInterface == null)
                {
                    // Initialize interface to BarTender Vault.
                    _vaultInterface = new Vault();
                }
                return _vaultInterface;
            }
        }

        /// <summary>
        /// Same lazy creation as Interface: one Workflow object is created on first use and kept.
        /// </summary>
        public IWorkflow WorkflowInterface
        {
            get
            {
                if (_workflowInterface == null)
                {
                    // Initialize interface to workflow services.
                    _workflowInterface = new Workflow();
                }
                return _workflowInterface;
            }
        }

        public DataManager DataManager
        {
            get { return _dataManager; }
        }

        /// <summary>
        /// Built on first access, right after RefreshDynamicPermissions. ShowWorkflowSetup disposes
        /// and clears the field after a workflow change, so the next access rebuilds it; FormClosed
        /// disposes whatever remains.
        /// </summary>
        public static SecurityManager SecurityManager
        {
            get
            {
                if (_securityManager == null)
                {
                    SecurityManager.RefreshDynamicPermissions();
                    _securityManager = new SecurityManager();
                }

                return _securityManager;
            }
        }

        /// <summary>
        /// UpdateView sets this flag. It is true only when DataManager reports at least one file
        /// state, so a null or empty FileStates gives false.
        /// </summary>
        public bool WorkflowEnabled
        {
            get { return _workflowEnabled; }
        }

        #region Security
        public static bool HasPotentialPermission(SecurityPermission permission)
        {
            return SecurityManager.HasPotentialPermission(permission);
        }

        /// <summary>
        /// Sets the parent window and whether the manager may show its own messages, then returns
        /// what SecurityManager.HasPermissions reports, cast to a list.
        /// </summary>
        public static List<SecurityPermission> HasPermissions(List<SecurityPermission> permissions, bool showMessage)
        {
            SecurityManager.ParentWindow = Instance.Handle;
            SecurityManager.InteractiveSession = showMessage;
            return SecurityManager.HasPermissions(permissions) as List<SecurityPermission>;
        }

        /// <summary>
        /// On denial it formats denyMessage with three values: the current Windows account name,
        /// the permission text and the application text. It shows that as an exclamation message
        /// and returns false. Menu handlers simply return when they get false.
        /// </summary>
        public static bool HasPermission(SecurityPermission permission)
        {
            SecurityManager.ParentWindow = Instance.Handle;

            if (!SecurityManager.HasPermission(permission))
            {
                string message = string.Format(global::Librarian.Properties.Resources.denyMessage,
                    System.Security.Principal.WindowsIdentity.GetCurrent().Name,
                    SecurityManager.SecurityPermissionText(permission),
                    SecurityManager.SecurityApplicationText(SecurityApplication.Librarian));
                Seagull.Librarian.Support.ShowMessage(message, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }
        #endregion //Security

        /// <summary>
        /// No edition at all always counts as expired. Any other edition except
        /// EnterpriseAutomation counts as expired only when neither trial flag is set. Example:
        /// Enterprise with both flags false is expired; the same edition with validTrial true is
        /// not; EnterpriseAutomation is never expired. The admin and General Options menus are
        /// disabled from this check.
        /// </summary>
        public bool IsExpiredTrial
        {
            get
            {
                if (_edition == BtEdition.None)
                    return true;

                if (_edition != BtEdition.EnterpriseAutomation && !_validTrial && !_trialFeatures)
                    return true;

                return false;
            }
        }

        #region Construction
        /// <summary>
        /// Instance is assigned before InitializeComponent, so the static helpers can already find
        /// this form. The title, the default bounds and the requested properties are all set here,
        /// before Load runs.
        /// </summary>
        public VaultManagerForm(BtEdition edition, bool validTrial, bool trialFeatures)
        {
            _edition = edition;
            _validTrial = validTrial;
            _trialFeatures = trialFeatures;
            _instance = this;

            InitializeComponent();

            // Indicate trial or expired
            if (validTrial || trialFeatures)
            {
                // The trial suffix wins whenever either flag is set. Otherwise only
                // non-EnterpriseAutomation editions get the expired suffix, and
                // EnterpriseAutomation keeps the designer's title.
                Text = Identity.Product.Name + " (" + global::Librarian.Properties.Resources.trial + ")";
            }
            else if (edition != BtEdition.EnterpriseAutomation)
            {
                Text = Identity.Product.Name + " (" + global::Librarian.Properties.Resources.expiredTrial + ")";
            }

            // Adjust window size.
            Width = (Screen.PrimaryScreen.Bounds.Width * 2) / 3;
            Height = (Screen.PrimaryScreen.Bounds.Height * 2) / 3;
            // Centres a window two thirds the size of the primary screen. On a 1920x1080 screen
            // that gives 1280x720 at left 320, top 180. LoadView may later replace these values
            // with saved bounds.
            Left = (Screen.PrimaryScreen.Bounds.Width - Width) / 2;
            Top = (Screen.PrimaryScreen.Bounds.Height - Height) / 2;

            // Selected item properties that are always requested.
            SetRequestedProperties();
        }
        #endregion //Construction

        /// <summary>
        /// The polling interval is multiplied by 1000 before being passed to DataManager, so a
        /// setting of 30 becomes 30000. Only connectTask_TaskCompleted calls this. A second call
        /// would add a second Refreshed subscription.
        /// </summary>
        private void LoadRefreshTimerSettings()
        {
            GeneralSettings settings = VaultManagerSettings.GeneralSettings;

            _dataManager.RefreshInterval = settings.DataPollingInterval * 1000;
            _dataManager.Refreshed += _dataManager_Refreshed;

            if (settings.DataPollingEnabled)
            {
                _dataManager.Start();
            }
        }

        /// <summary>
        /// A null change set is dropped before taking the lock, so the queue never holds null and
        /// UpdateView can dereference each entry.
        /// </summary>
        void EnqueueRefreshChanges(RefreshChanges changes)
        {
            if (changes == null)
                return;

            lock (_refreshSyncObject)
            {
                _updateQueue.Enqueue(changes);

                // More than 12 pending change sets force suppression off, which restarts polling
                // and drains the queue through UpdateView. SuppressUpdate is posted to the form's
                // thread, so UpdateView runs there.
                if (_updateQueue.Count > 12)
                    BeginInvoke((MethodInvoker)delegate { SuppressUpdate(false); });
            }
        }

        #region Suppressed Update
        /// <summary>
        /// Passing true stops polling and makes UpdateView return without draining. Passing false
        /// restarts polling if settings allow, and drains through UpdateView once populated.
        /// UpdateView takes the same lock again, which is fine because a C# lock can be re-entered
        /// on the same thread.
        /// </summary>
        public void SuppressUpdate(bool suppress)
        {
            lock (_refreshSyncObject)
            {
                _suppressUpdate = suppress;

                if (_suppressUpdate)
                {
                    _dataManager.Stop();
                }
                else
                {
                    if (VaultManagerSettings.GeneralSettings.DataPollingEnabled)
                        _dataManager.Start();

                    if (IsPopulated)
                        UpdateView();
                }
            }
        }
        #endregion //Suppress Update

        /// <summary>
        /// Polling callback. When ex is set, the result is dropped and the queue is untouched.
        /// Otherwise the changes are queued and UpdateView is posted to the form's thread with
        /// BeginInvoke, whatever thread raised the event.
        /// </summary>
        void _dataManager_Refreshed(object sender, RefreshChanges changes, Exception ex)
        {
            if (ex == null)
            {
                EnqueueRefreshChanges(changes);
                BeginInvoke(new DelegateVoid(UpdateView));
            }
        }

        #region Refresh
        /// <summary>
        /// With redraw true, the directory tree is cleared here. The run task then also clears the
        /// queue, the DataManager cache and _populated. Passing null as the second argument makes
        /// the run task do a full refresh.
        /// </summary>
        public void RefreshView(bool redraw)
        {
            if (redraw)
            {
                DirectoryPane.ClearDirectories();
            }
            
            LibrarianBackgroundTask tasker = new LibrarianBackgroundTask(this);

            // We do not execute the delayed Display of the Progress Form because the Library populates
            // the list dynamically and is required to remain in the interactive user interface thread
            // for proper message pump management.
            tasker.ProgressFormDelay = -1;
            tasker.ApplyMessageFilter = true;
            tasker.RunTask += refreshTask_RunTask;
            tasker.TaskCompleted += refreshTask_TaskCompleted;
            tasker.Start(new object[] { redraw, null });
        }

        /// <summary>
        /// Always passes redraw false. Calling RefreshView() with no arguments resolves to this
        /// overload with an empty array, not null, so it goes to DataManager.Refresh with no types
        /// rather than FullRefresh.
        /// </summary>
        public void RefreshView(params ItemType[] types)
        {
            LibrarianBackgroundTask tasker = new LibrarianBackgroundTask(this);

            // We do not execute the delayed Display of the Progress Form because the Library populates
            // the list dynamically and is required to remain in the interactive user interface thread
            // for proper message pump management.
            tasker.ProgressFormDelay = -1;
            tasker.ApplyMessageFilter = false;
            tasker.RunTask += refreshTask_RunTask;
            tasker.TaskCompleted += refreshTask_TaskCompleted;
            tasker.Start(new object[] { false, types });
        }

        /// <summary>
        /// Shared by both RefreshView overloads, and runs on the background task. args[0] is read
        /// as the redraw flag only if it really is a bool; otherwise redraw stays false.
        /// </summary>
        void refreshTask_RunTask(object sender, object[] args)
        {
            RefreshChanges changes = null;

            // The first arg is the redraw flag.  We use this flag to determine if
            // we should call _dataManager.FullRefresh().  If a particular item type
            // was specified then we call _dataManager.Refresh().
            ItemType[] types = args[1] as ItemType[];

            bool redraw = false;

            if (args[0].GetType() == typeof(bool))
                redraw = (bool)args[0];

            lock (_refreshSyncObject)
            {
                // Polling is stopped while the refresh holds the lock. It is restarted at the end
                // only if settings still enable it.
                DataManager.Stop();

                if (redraw)
                {
                    // A redraw discards any pending change sets and the DataManager cache, so only
                    // this refresh's result reaches the panes. Clearing _populated makes the next
                    // UpdateView select the root if nothing is selected.
                    _updateQueue.Clear();
                    DataManager.Clear();

                    // IsPopulated is set to false here to let Vault Manager know that
                    // when it is appropriate to ensure we select a directory if none
                    // is selected.
                    _populated = false;
                }

                if (types == null)
                    changes = DataManager.FullRefresh();
                else
                    changes = DataManager.Refresh(types);

                // This refresh's changes join the same queue as polled ones.
                // refreshTask_TaskCompleted's UpdateView then drains them.
                EnqueueRefreshChanges(changes);

                if (VaultManagerSettings.GeneralSettings.DataPollingEnabled)
                    DataManager.Start();
            }
        }

        /// <summary>
        /// On failure nothing is drained; any queued sets wait for the next UpdateView.
        /// </summary>
        void refreshTask_TaskCompleted(object sender, object[] args, Exception ex)
        {
            if (ex == null)
            {
                UpdateView();
            }
        }

        /// <summary>
        /// Must run on the form's thread, as its callers arrange. The first call after _populated
        /// is cleared marks the form populated and selects the root node when none is selected, and
        /// this happens even if updates are suppressed.
        /// </summary>
        public void UpdateView()
        {
            lastRefreshTime = DateTime.UtcNow;

            // Ensure we select a directory if one is not selected.
            if (!IsPopulated)
            {
                IsPopulated = true;

                if (DirectoryPane.CurrentSelected == null)
                {
                    DirectoryPane.SelectRootNode();
                }
            }

            ReadOnlyCollection<Seagull.Librarian.Core.FileState> fileStates;
            RefreshChanges changes;

            // Apply the data.
            lock (_refreshSyncObject)
            {
                // While suppressed, queued sets are kept so that SuppressUpdate(false) can apply
                // them later.
                if (_suppressUpdate)
                    return;
                
                fileStates = DataManager.FileStates;
                _workflowEnabled = (fileStates != null && fileStates.Count > 0);

                changes = null;

                // Applies every waiting set, oldest first in the order EnqueueRefreshChanges
                // received them. Each set goes to all three panes: directories, files, then
                // transactions.
                while (_updateQueue.Count > 0)
                {
                    changes = _updateQueue.Dequeue();
                    _directoryPane.ApplyChanges(changes.Directories);
                    _filePane.ApplyChanges(changes.Files);
                    _historyPane.ApplyChanges(changes.Transactions);
                }
            }
        }
        #endregion //Refresh

        #region View State
        /// <summary>
        /// Pane titles are read before the layout is loaded and written back afterwards. That way
        /// the captions set in VaultManagerForm_Load survive whatever layout is restored.
        /// </summary>
        public void LoadView(string viewName)
        {
            // Sized LAST + 1 so pane ids index the array directly; index 0 stays unused.
            string[] paneCaption = new string[PaneID.LAST + 1];

            for (int i = PaneID.FIRST; i <= PaneID.LAST; i++)
            {
                paneCaption[i] = dockingPane.FindPane(i).Title;
            }

            DockingPaneGlobalSettings settings = new DockingPaneGlobalSettings();
            PropExchange pe = settings.CreatePropExchange();

            pe.CreateAsXML(true, ViewSectionName);

            // When no saved properties exist, the layout, status bar, deleted-items flag and
            // window settings keep their current values. The menu check, pane views and titles
            // below are still applied.
            if (ViewSettings.LoadViewProperties(viewName, ViewSectionName, pe))
            {
                // Set the docking pane layout.
                DockingPaneLayout layout = dockingPane.CreateLayout();
                layout.DoPropExchange(pe);
                dockingPane.SetLayout(layout);

                // Set status bar visibility.
                int show = 0;
                // The current value is passed as the default, so a missing key leaves show at 0
                // and hides the status bar.
                pe.ExchangeInt("StatusBar", ref show, show);
                _showStatusBar = Convert.ToBoolean(show);
                statusStrip.Visible = _showStatusBar;

                // Determine if we are to show deleted items list at startup.
                int showDeleted = 0;
                pe.ExchangeInt("ShowDeletedItems", ref showDeleted, showDeleted);
                ShowDeletedItems = Convert.ToBoolean(showDeleted);

                // Set window position and size.
                int left = Left;
                int top = Top;
                int width = Width;
                int height = Height;
                pe.ExchangeInt("WindowLeft", ref left, left);
                pe.ExchangeInt("WindowTop", ref top, top);
                pe.ExchangeInt("WindowWidth", ref width, width);
                pe.ExchangeInt("WindowHeight", ref height, height);

                // A stored 0 counts as absent, so a window saved at left 0 keeps the centred left
                // from the constructor.
                if (left != 0) Left = left;
                if (top != 0) Top = top;
                if (width != 0) Width = width;
                if (height != 0) Height = height;

                // Set window state.
                int state = (int)WindowState;
                pe.ExchangeInt("WindowState", ref state, state);
                // The saved integer is cast straight back to FormWindowState with no range check.
                WindowState = (FormWindowState)state;
            }

            // Set the sticky ShowDeletedItems info
            if (vaultMenu_View.DropDownItems.ContainsKey("vaultMenu_View_ShowDeletedItemsToolStripMenuItem"))
            {
                ToolStripMenuItem showDeletedItems = vaultMenu_View.DropDownItems[
                    "vaultMenu_View_ShowDeletedItemsToolStripMenuItem"] as ToolStripMenuItem;

                showDeletedItems.Checked = _showDeletedItems;
            }

            // Each pane restores its own columns and settings under the same view name.
            _directoryPane.LoadView(viewName);
            _filePane.LoadView(viewName);
            _historyPane.LoadView(viewName);

            for (int i = PaneID.FIRST; i <= PaneID.LAST; i++)
            {
                dockingPane.FindPane(i).Title = paneCaption[i];
            }

            // Recalculates after titles and status-bar visibility change, so the docking area
            // picks up the new client borders.
            dockingPane.RecalcLayout();
        }

        /// <summary>
        /// Writes the same keys LoadView reads, using -1 as the exchange default. Each pane then
        /// saves its own part under the same view name.
        /// </summary>
        public void SaveView(string viewName)
        {
            DockingPaneGlobalSettings settings = new DockingPaneGlobalSettings();
            PropExchange pe = settings.CreatePropExchange();

            pe.CreateAsXML(false, ViewSectionName);

            // Save the docking layout.
            DockingPaneLayout dockingPaneLayout = dockingPane.CreateLayout();
            dockingPane.GetLayout(dockingPaneLayout);
            dockingPaneLayout.DoPropExchange(pe);

            // Save status bar visibility.
            int show = _showStatusBar ? 1 : 0;
            pe.ExchangeInt("StatusBar", ref show, -1);

            // Save show deleted items flag.
            int showDeleted = _showDeletedItems ? 1 : 0;
            pe.ExchangeInt("ShowDeletedItems", ref showDeleted, -1);

            // Save window state.
            int state = (int)WindowState;
            pe.ExchangeInt("WindowState", ref state, -1);

            // Save window position and size.
            int left = Left;
            int top = Top;
            int width = Width;
            int height = Height;

            // If window is not in its normal state, get position and size from RestoreBounds.
            if ((int)WindowState != (int)FormWindowState.Normal)
            {
                // When minimized or maximized, the normal-state bounds are saved instead. A
                // maximized window therefore restores later at its pre-maximize size and position.
                left = RestoreBounds.Left;
                top = RestoreBounds.Top;
                width = RestoreBounds.Width;
                height = RestoreBounds.Height;
            }

            pe.ExchangeInt("WindowLeft", ref left, -1);
            pe.ExchangeInt("WindowTop", ref top, -1);
            pe.ExchangeInt("WindowWidth", ref width, -1);
            pe.ExchangeInt("WindowHeight", ref height, -1);

            ViewSettings.SaveViewProperties(viewName, ViewSectionName, pe);

            _directoryPane.SaveView(viewName);
            _filePane.SaveView(viewName);
            _historyPane.SaveView(viewName);
        }
        #endregion //View State

        /// <summary>
        /// Order matters here: the docking options and panes must exist before SaveView captures
        /// "{default}". LoadView("{current}") then overlays the last session, and the connection
        /// starts last on a background task.
        /// </summary>
        private void VaultManagerForm_Load(object sender, EventArgs e)
        {
            this.Icon = global::Librarian.Properties.Resources.Librarian;
            dockingPane.Options.AlphaDockingContext = true;
            dockingPane.Options.ShowDockingContextStickers = true;
            dockingPane.Options.ShowCaptionMaximizeButton = true;
            dockingPane.Options.ThemedFloatingFrames = true;

            //Disabling Lunar colors enables Themed controls
            dockingPane.Options.LunaColors = false;
            dockingPane.Options.FloatingFrameCaption = "Panes";

            //Allow navigation between new panes
            dockingPane.EnableKeyboardNavigate(DockingPaneKeyboardNavigate.xtpPaneKeyboardUseAll);

            //Set visual style to Office 2003 as Windows XP style is not fully supported
            dockingPane.VisualTheme = VisualTheme.xtpThemeOffice2003;

            dockingPane.Options.HideClient = true;

            // Divide width for layout
            int left = Width / 3;
            int right = Width - left;

            //Add Images for pane icons - these are hint images for Pane Docking Context
            dockingPane.Icons.AddBitmap(global::Librarian.Properties.Resources.Folders.GetHbitmap().ToInt32(),
                1, XTPImageState.xtpImageNormal, true);
            dockingPane.Icons.AddBitmap(global::Librarian.Properties.Resources.Files.GetHbitmap().ToInt32(),
                2, XTPImageState.xtpImageNormal, true);
            dockingPane.Icons.AddBitmap(global::Librarian.Properties.Resources.FileHistory.GetHbitmap().ToInt32(),
                3, XTPImageState.xtpImageNormal, true);

            //Create Panes
            Pane paneFolders = dockingPane.CreatePane(PaneID.Folders, left, 150, DockingDirection.xtpPaneDockLeft, null);
            paneFolders.Title = global::Librarian.Properties.Resources.folderPaneTitle;
            paneFolders.IconId = 1;

            Pane paneFiles = dockingPane.CreatePane(PaneID.Files, right, 150, DockingDirection.xtpPaneDockRight, null);
            paneFiles.Title = global::Librarian.Properties.Resources.filePaneTitle;
            paneFiles.IconId = 2;

            Pane paneFileHistory = dockingPane.CreatePane(PaneID.FileHistory, right, 150, DockingDirection.xtpPaneDockBottom, paneFiles);
            paneFileHistory.Title = global::Librarian.Properties.Resources.historyPaneTitle;
            paneFileHistory.IconId = 3;

            // Save the default view.
            SaveView("{default}");

            // Load the most recently used settings.
            LoadView("{current}");

            // Connecting to Vault places a delay between the VM form
            // showing and populating and seems like the VM form is
            // not responsive. Instead of doing DocConnect.Connect on
            // the this thread, it's added a background task.
            LibrarianBackgroundTask tasker = new LibrarianBackgroundTask(this);
            // Unlike the refresh tasks, this one sets a caption and message for the progress
            // display.
            tasker.ProgressCaption = global::Librarian.Properties.Resources.connectionInProgress;
            tasker.ProgressMessage = global::Librarian.Properties.Resources.connectingToSystemDatabase;
            tasker.RunTask += connectTask_RunTask;
            tasker.TaskCompleted += connectTask_TaskCompleted;
            tasker.Start();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Brings the window to the front once shown, since the connection task started from
            // Load.
            Activate();
        }

        /// <summary>
        /// Runs on the background task. A failed Connect reaches connectTask_TaskCompleted as ex.
        /// </summary>
        void connectTask_RunTask(object sender, object[] args)
        {
            // Connect to BarTender Vault.  We cannot populate the tree view if
            // the connect attempt fails.  However, connecting will synchronize
            // the 'Direct Edit' folder and the Vault as one step on BarTender
            // Vault.
            Interface.Connect();
        }

        void connectTask_TaskCompleted(object sender, object[] args, Exception ex)
        {
            // The root node is created even if the connection failed. The refresh and root
            // selection happen only on success, while polling settings are wired in both cases.
            DirectoryPane.CreateRootNode();

            if (ex == null)
            {
                RefreshView(false);
                DirectoryPane.SelectRootNode();
            }

            LoadRefreshTimerSettings();
        }

        private void VaultManagerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the layout as "{current}" so the next load restores it, then cleans up the
            // temporary open files.
            SaveView("{current}");
            Utility.CleanUpTempOpenFiles();
        }

        /// <summary>
        /// The docking control requests content by pane id. An id outside the three PaneID values
        /// leaves the pane without a window.
        /// </summary>
        private void dockingPane_AttachPaneEvent(object sender, AxXtremeDockingPane._DDockingPaneEvents_AttachPaneEvent e)
        {
            // Handle request for pane contents display.

            UserControl control = null;
            switch (e.item.Id)
            {
                case (int)PaneID.Folders:
                    control = DirectoryPane;
                    break;

                case (int)PaneID.Files:
                    control = FilesPane;
                    break;

                case (int)PaneID.FileHistory:
                    control = HistoryPane;
                    break;
            }

            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                // Reading Handle creates the control's window if it doesn't exist yet, which the
                // docking control needs in order to host it.
                e.item.Handle = control.Handle.ToInt32();
            }
        }

        /// <summary>
        /// Reserves the menu strip's height at the top, and the status strip's height at the bottom
        /// only while it is shown. The docked panes then never overlap either strip.
        /// </summary>
        private void dockingPane_GetClientBordersWidth(object sender, AxXtremeDockingPane._DDockingPaneEvents_GetClientBordersWidthEvent e)
        {
            e.top = vaultMenu.Height;
            if (_showStatusBar)
                e.bottom = statusStrip.Height;
        }

        /// <summary>
        /// Flips the pane between open and closed; an id with no pane is ignored.
        /// </summary>
        private void TogglePane(int id)
        {
            Pane paneTarget = GetDockingPane(id);

            if (paneTarget != null)
            {
                paneTarget.Closed = !paneTarget.Closed;
            }
        }

        private Pane GetDockingPane(int id)
        {
            return dockingPane.FindPane(id);
        }

        private void vaultMenu_View_FoldersPane_Click(object sender, EventArgs e)
        {
            TogglePane(PaneID.Folders);
        }

        private void vaultMenu_View_FilesPane_Click(object sender, EventArgs e)
        {
            TogglePane(PaneID.Files);
        }

        private void vaultMenu_View_FileHistoryPane_Click(object sender, EventArgs e)
        {
            TogglePane(PaneID.FileHistory);
        }

        /// <summary>
        /// CheckOnClick has already flipped Checked before Click fires, so the new state is read
        /// from the item.
        /// </summary>
        private void statusBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _showStatusBar = vaultMenu_View_StatusBar.Checked;
            statusStrip.Visible = _showStatusBar;
            dockingPane.RecalcLayout();
        }

        /// <summary>
        /// Loads the arrangement captured during Load before "{current}" was applied, then
        /// refreshes without clearing the tree.
        /// </summary>
        private void viewMenu_RestoreDefaultView_Click(object sender, EventArgs e)
        {
            LoadView("{default}");
            RefreshView(false);
        }

        private void vaultMenu_View_ShowDeletedItemsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem itemClicked = sender as ToolStripMenuItem;
            // The item uses CheckOnClick, so its Checked value is already the new setting.
            ShowDeletedItems = itemClicked.Checked;
            RefreshView(false);
        }

        private void vaultMenu_View_Refresh_Click(object sender, EventArgs e)
        {
            // Example: clicks at 0.0 s and 0.6 s redraw once; a click at 1.5 s redraws again.
            // UpdateView also resets lastRefreshTime, so a click within a second of any view
            // update is ignored too.
            DateTime timeNow = DateTime.UtcNow;
            TimeSpan span = timeNow - lastRefreshTime;

            //don't redraw if the user clicks Refresh too rapidly
            if ((span > TimeSpan.FromSeconds(1)))
            {
                RefreshView(true);
                lastRefreshTime = timeNow;
            }
        }

        /// <summary>
        /// Each Tools handler only launches its application. vaultMenu_View_Tools_DropDownOpening
        /// decides which entries are visible.
        /// </summary>
        private void barTenderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchBarTender();
        }

        private void commanderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchCommander();
        }

        private void printerMaestroToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchPrinterMaestro();
        }

        private void reprintConsoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchReprintConsole();
        }

        private void historyExplorerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchHistoryExplorer();
        }

        private void securityCenterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchSecurityCenter();
        }

        private void licenseServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchLicenseServer();
        }

        private void systemDatabaseSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.RunDatabaseSetup();
            // After database setup the whole view is redrawn, clearing the tree and cached data.
            RefreshView(true);
        }        

        private void batchMakerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchBatchMaker();
        }

        private void printStationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchPrintStation();
        }

        private void generalOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // On OK, the dialog's polling interval and enabled flag are applied directly to
            // _dataManager, again multiplying seconds by 1000.
            ViewSettingsForm form = new ViewSettingsForm();

            // prompt user for general settings
            form.ShowDialog(this);

            if (form.DialogResult == DialogResult.OK)
            {
                RefreshView(false);
                _dataManager.RefreshInterval = form.DataPollingInterval * 1000;

                // start or stop the refresh timer
                if (form.DataPollingEnabled)
                    _dataManager.Start();
                else
                    _dataManager.Stop();
            }
        }

        private void vaultMenu_File_DropDownOpening(object sender, EventArgs e)
        {
            // The File menu is rebuilt on every opening. The pane's items go first, then the
            // designer's separator and Exit are re-added at the end. With focus in the history
            // pane, the file pane's items are used.
            vaultMenu_File.DropDownItems.Clear();

            if (FilesPane.ContainsFocus || HistoryPane.ContainsFocus)
            {
                FilesPane.AddMenuItems(vaultMenu_File);
            }
            else
            {
                DirectoryPane.AddMenuItems(vaultMenu_File);
            }

            vaultMenu_File.DropDownItems.Add(toolStripMenuItem2);
            vaultMenu_File.DropDownItems.Add(vaultMenu_File_Exit);
        }

        private void vaultMenu_View_Tools_DropDownOpening(object sender, EventArgs e)
        {
            // Each tool entry is shown only when its executable is installed. The separator pass
            // runs after all visibility changes, so it sees the final state.
            RefreshToolsMenuItem(barTenderToolStripMenuItem, "Bartend.exe");
            RefreshToolsMenuItem(commanderToolStripMenuItem, "Cmdr.exe");
            RefreshToolsMenuItem(printerMaestroToolStripMenuItem, "Maestro.exe");
            RefreshToolsMenuItem(reprintConsoleToolStripMenuItem, "BtSystem.Reprint.exe");
            RefreshToolsMenuItem(batchMakerToolStripMenuItem, "BatchMaker.exe");
            RefreshToolsMenuItem(historyExplorerToolStripMenuItem, "BtSystem.Explorer.exe");
            RefreshToolsMenuItem(securityCenterToolStripMenuItem, "Seagull.Security.Center.exe");
            RefreshToolsMenuItem(licenseServerToolStripMenuItem, "SLS.exe");
            RefreshToolsMenuItem(printStationToolStripMenuItem, "PrintStation.exe");
            RefreshToolsMenuItem(systemDatabaseSetupToolStripMenuItem, "BtSystem.Configure.exe");

            UpdateSeparatorVisibility(vaultMenu_View_Tools.DropDownItems);

            if (IsExpiredTrial)
            {
                generalOptionsToolStripMenuItem.Enabled = false;
            }
        }

        void RefreshToolsMenuItem(ToolStripMenuItem menuItem, string applicationName)
        {
            // Setting Visible also sets the item's Available state, which
            // UpdateSeparatorVisibility reads.
            menuItem.Visible = SeagullAppManager.IsInstalled(applicationName);
            menuItem.Image = UiHelper.GetApplicationBitmap(applicationName, false);
        }

        private void vaultMenu_Administer_SystemSetup_Click(object sender, EventArgs e)
        {
            // Needs the ImportantManage permission and a connectable vault. The three check-in and
            // check-out settings are saved only when the dialog returns OK.
            if (!HasPermission(SecurityPermission.ImportantManage))
                return;

            if (!VaultActions.CanConnect())
                return;

            SystemSetupForm form = new SystemSetupForm();
            form.ConfirmOnCheckOut = VaultManagerSettings.VaultSettings.ConfirmOnCheckOut;
            form.RequireCommentOnCheckIn = VaultManagerSettings.VaultSettings.RequireCommentOnCheckIn;
            form.PromptForCheckIn = VaultManagerSettings.VaultSettings.PromptForCheckIn;

            if (form.ShowDialog(this) == DialogResult.OK)
            {
                VaultManagerSettings.VaultSettings.ConfirmOnCheckOut = form.ConfirmOnCheckOut;
                VaultManagerSettings.VaultSettings.RequireCommentOnCheckIn = form.RequireCommentOnCheckIn;
                VaultManagerSettings.VaultSettings.PromptForCheckIn = form.PromptForCheckIn;
                VaultManagerSettings.VaultSettings.Save();
            }
        }

        private void vaultMenu_Administer_WorkflowSetup_Click(object sender, EventArgs e)
        {
            ShowWorkflowSetup();
        }
        
        /// <summary>
        /// Public so other code can open the same dialog with the same permission and connection
        /// checks.
        /// </summary>
        public void ShowWorkflowSetup()
        {
            if (!HasPermission(SecurityPermission.ImportantManage))
                return;

            if (!VaultActions.CanConnect())
                return;

            WorkflowSetupForm form = new WorkflowSetupForm();

            if (form.ShowDialog(this) == DialogResult.OK)
            {
                // Discarding the cached manager makes the next SecurityManager access rebuild it
                // after RefreshDynamicPermissions.
                _securityManager.Dispose();
                _securityManager = null;
                RefreshView(false);
            }
        }

        /// <summary>
        /// Example: [A shown, sep1, B hidden, sep2, C shown, sep3]. sep1 stays because A precedes
        /// it, and sep2 hides because only hidden B lies between it and sep1. sep3 is remembered as
        /// lastShow and hidden at the end because nothing visible follows it. The result reads A,
        /// sep1, C. Submenus that have items are processed the same way.
        /// </summary>
        static void UpdateSeparatorVisibility(ToolStripItemCollection items)
        {
            // This function will show a separator in a
            // drop down menu only if the following rules
            // are met:
            // 
            // 1. Item is not the last item in the collection.
            // 2. There are visible items prior to it.

            bool shouldHide = true;
            ToolStripItem lastShow = null;

            foreach (ToolStripItem item in items)
            {
                if (item is ToolStripSeparator)
                {
                    item.Available = !shouldHide;
                    
                    if (item.Available)
                        lastShow = item;

                    shouldHide = true;
                }
                else if (item.Available)
                {
                    shouldHide = false;

                    if (item is ToolStripMenuItem && ((ToolStripMenuItem)item).DropDownItems.Count > 0)
                        UpdateSeparatorVisibility(((ToolStripMenuItem)item).DropDownItems);
                }
            }

            if (lastShow != null)
                lastShow.Visible = !shouldHide;
        }

        private void vaultMenu_File_Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        internal static string GetUserNameFormat(VaultItem item)
        {
            // Picks the field matching the configured display style. An empty result or an
            // unmatched style falls back to DomainUserName.
            string userName = string.Empty;

            GeneralSettings settings = VaultManagerSettings.GeneralSettings;

            switch (settings.UserNameStyle)
            {
                case GeneralSettings.DisplayStyle.DomainUsername:
                    userName = item.DomainUserName;
                    break;
                case GeneralSettings.DisplayStyle.Username:
                    userName = item.UserName;
                    break;
                case GeneralSettings.DisplayStyle.RealName:
                    userName = item.UserDisplayName;
                    break;
                case GeneralSettings.DisplayStyle.UserPrincipalName:
                    userName = item.UserPrincipalName;
                    break;
            }

            if (string.IsNullOrEmpty(userName))
            {
                userName = item.DomainUserName;
            }

            return userName;
        }

        /// <summary>
        /// Called from the constructor. Every VaultItem.Property except DocumentID and FileName is
        /// entered with a null value. That same property set is then requested for every ItemType.
        /// </summary>
        private void SetRequestedProperties()
        {
            // Create dictionary of selected item properties that are always requested.
            VaultItem properties = new VaultItem();
            foreach (VaultItem.Property prop in Enum.GetValues(typeof(VaultItem.Property)))
            {
                switch(prop)
                {
                    case VaultItem.Property.DocumentID:
                    case VaultItem.Property.FileName:
                        continue;
                    default:
                        properties[prop] = null;
                        break;
                }
            }

            // Request them.
            foreach(ItemType type in Enum.GetValues(typeof(ItemType)))
            {
                _dataManager.SetRequestedProperties(type, properties);
            }
        }

        private void vaultMenu_Administer_DropDownOpening(object sender, EventArgs e)
        {
            // Only disables these items for an expired trial; the designer leaves them enabled
            // otherwise.
            if (IsExpiredTrial)
            {
                vaultMenu_Administer_SystemSetup.Enabled = false;
                vaultMenu_Administer_WorkflowSetup.Enabled = false;
            }
        }

        private void vaultMenu_Help_Context_Click(object sender, EventArgs e)
        {
            HelpUtility.ShowTopic(Instance, "LibrarianOverview.html");
        }

        #region About Window

        /// <summary>
        /// The wait cursor covers CollectData and the dialog, and the finally block restores the
        /// arrow even if either throws.
        /// </summary>
        private void vaultMenu_Help_About_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                AboutDialog dlg = new AboutDialog();
                dlg.Title = Identity.Product.Name;
                dlg.SubTitle = global::Librarian.Properties.Resources.aboutSubTitle;
                dlg.CollectData();
                dlg.ShowDialog(this);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        #endregion About Window

        private void vaultMenu_View_DropDownOpening(object sender, EventArgs e)
        {
            // Reads each pane's real state on every opening, so the check marks follow changes
            // made outside this menu, such as a loaded layout.
            vaultMenu_View_FoldersPane.Checked = !GetDockingPane(PaneID.Folders).Closed;
            vaultMenu_View_FilesPane.Checked = !GetDockingPane(PaneID.Files).Closed;
            vaultMenu_View_FileHistoryPane.Checked = !GetDockingPane(PaneID.FileHistory).Closed;
        }

        /// <summary>
        /// Starts a refresh when not populated, then returns _populated as it stands after
        /// RefreshView returns. UpdateView is what sets it true.
        /// </summary>
        public bool EnforcePopulated()
        {
            if (!_populated)
                RefreshView(false);

            return _populated;
        }

        private void VaultManagerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_securityManager != null)
                _securityManager.Dispose();
        }

        private void purgeDeletedFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Needs ImportantManage and an explicit confirmation. The purge itself runs on a
            // background task, and the view refreshes only if it succeeded.
            if (!HasPermission(SecurityPermission.ImportantManage))
                return;

            // confirm with the user that they would like to continue as this is a dangerous function
            CustomMessageForm form = new CustomMessageForm();
            form.Message = global::Librarian.Properties.Resources.purgeDeletedWarning;
            form.AcceptButtonText = global::Librarian.Properties.Resources.buttonPurge;

            if (form.ShowDialog() != DialogResult.OK)
                return;

            LibrarianBackgroundTask tasker = new LibrarianBackgroundTask(this);
            tasker.ProgressMessage = global::Librarian.Properties.Resources.purgeProgressMessage;
            tasker.RunTask += purgeTask_RunTask;
            tasker.TaskCompleted += purgeTask_TaskCompleted;
            tasker.Start();
        }

        void purgeTask_RunTask(object sender, object[] args)
        {
            Interface.PurgeDeleted();
        }

        void purgeTask_TaskCompleted(object sender, object[] args, Exception ex)
        {
            if (ex == null)
                RefreshView(false);
        }

        #region IEditableControl Implementation

        private void vaultMenu_Edit_DropDownOpened(object sender, EventArgs e)
        {
            // Focus decides which pane's rules apply. Example: in the file pane, one deleted file
            // disables Cut and Copy, while two files are always allowed. In the directory pane,
            // the root node (no Parent) and deleted directories cannot be cut or copied.
            if (FilesPane.ContainsFocus)
            {
                List<VaultItem> files = FilesPane.CurrentSelection;

                if (files == null || files.Count == 0)
                {
                    editMenu_Copy.Enabled = false;
                    editMenu_Cut.Enabled = false;
                }
                else if (files.Count == 1)
                {
                    VaultItem file = files[0];
                    editMenu_Copy.Enabled = !file.IsDeleted;
                    editMenu_Cut.Enabled = !file.IsDeleted;
                }
                else
                {
                    editMenu_Copy.Enabled = true;
                    editMenu_Cut.Enabled = true;
                }

                editMenu_Paste.Enabled = CopyPasteTracker.CanPaste;
                editMenu_SelectAll.Enabled = true;
                return;
            }

            // History pane is read-only.
            if (HistoryPane.ContainsFocus)
            {
                editMenu_Copy.Enabled = false;
                editMenu_Cut.Enabled = false;
                editMenu_Paste.Enabled = false;
                editMenu_SelectAll.Enabled = false;
                return;
            }

            // Default to directory pane.
            TreeNode node = DirectoryPane.CurrentSelected;

            if (node != null)
            {
                // A directory counts as deleted when its node shows the DirectoryDeleted icon.
                bool isDeleted = (node.ImageIndex == DirectoryPane.ImageIcon.DirectoryDeleted);
                editMenu_Copy.Enabled = !isDeleted && node.Parent != null;
                editMenu_Cut.Enabled = !isDeleted && node.Parent != null;
            }
            else
            {
                editMenu_Copy.Enabled = false;
                editMenu_Cut.Enabled = false;
            }

            editMenu_Paste.Enabled = CopyPasteTracker.CanPaste;
            editMenu_SelectAll.Enabled = false;
        }

        private void editMenu_Cut_Click(object sender, EventArgs e)
        {
            // Routed by focus. With the history pane or nothing focused, Cut does nothing.
            if (FilesPane.ContainsFocus)
            {
                FilesPane.editMenu_Cut_Click(sender, e);
                return;
            }

            if (DirectoryPane.ContainsFocus)
            {
                DirectoryPane.editMenu_Cut_Click(sender, e);
                return;
            }
        }

        private void editMenu_Copy_Click(object sender, EventArgs e)
        {
            if (FilesPane.ContainsFocus)
            {
                FilesPane.editMenu_Copy_Click(sender, e);
                return;
            }

            if (DirectoryPane.ContainsFocus)
            {
                DirectoryPane.editMenu_Copy_Click(sender, e);
                return;
            }
        }

        private void editMenu_Paste_Click(object sender, EventArgs e)
        {
            if (FilesPane.ContainsFocus)
            {
                FilesPane.editMenu_Paste_Click(sender, e);
                return;
            }

            if (DirectoryPane.ContainsFocus)
            {
                DirectoryPane.editMenu_Paste_Click(sender, e);
                return;
            }
        }

        private void editMenu_SelectAll_Click(object sender, EventArgs e)
        {
            // Only the file pane supports Select All, matching the enable rules in
            // vaultMenu_Edit_DropDownOpened.
            if (FilesPane.ContainsFocus)
            {
                FilesPane.editMenu_SelectAll_Click(sender, e);
                return;
            }
        }

        #endregion IEditableControl Implementation
    }
}
