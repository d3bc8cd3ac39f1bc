using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Maestro.Application.Computers;
using Maestro.Application.Configuration;
using Maestro.Application.Events;
using Maestro.Application.Information;
using Maestro.Application.Inventory;
using Maestro.Application.Jobs;
using Maestro.Application.Printers;
using Maestro.Application.Properties;
using Maestro.Clustering;
using Seagull.Security;
using XtremeDockingPane;

namespace Maestro.Application
{
    /// <summary>
    /// The console's window: the seven panes in docking panes, the menus, and the refresh loop
    /// that hands what the NetworkDataCollector received to the DataManager and the panes.
    /// </summary>
    public class MainForm : Form
    {
        private const string ViewSectionName = "MainForm";
        private const int RefreshInterval = 1000;
        private const int LockTimeout = 5000;

        private class PaneID
        {
            public const int Computers = 1;
            public const int Printers = 2;
            public const int ActiveJobs = 3;
            public const int RecentJobs = 4;
            public const int Events = 5;
            public const int Inventory = 6;
            public const int Information = 7;
        }

        private static MainForm _instance;
        private static SecurityManager _securityManager;

        private ComputersPane _computersPane = new ComputersPane();
        private PrintersPane _printersPane = new PrintersPane();
        private ActiveJobsPane _jobsPane = new ActiveJobsPane();
        private RecentJobsPane _recentJobsPane = new RecentJobsPane();
        private EventsPane _eventsPane = new EventsPane();
        private InventoryPane _inventoryPane = new InventoryPane();
        private InformationPane _informationPane = new InformationPane();

        private Dictionary<string, NetworkPeer> _networkPeerList = new Dictionary<string, NetworkPeer>();
        private ReaderWriterLock _networkPeerListLock = new ReaderWriterLock();
        private NetworkDataCollector _networkDataCollector;
        private System.Windows.Forms.Timer _refreshTimer = new System.Windows.Forms.Timer();

        private AxXtremeDockingPane.AxDockingPane dockingPane;
        private MenuStrip mainMenu;
        private ToolStripMenuItem printerMenu;
        private ToolStripMenuItem jobMenu;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusErrors;
        private ToolStripStatusLabel statusWarnings;
        private ToolStripStatusLabel statusMessages;

        public MainForm()
        {
            _instance = this;
            _securityManager = new SecurityManager();
            _securityManager.ConnectTcp();

            InitializeComponent();
            _refreshTimer.Interval = RefreshInterval;
            _refreshTimer.Tick += new EventHandler(refreshTimer_Tick);
        }

        #region Members the panes and actions use

        public static MainForm Instance
        {
            get { return _instance; }
        }

        public static InformationPane Information
        {
            get { return _instance._informationPane; }
        }

        public static SecurityManager SecurityManager
        {
            get { return _securityManager; }
        }

        public static bool HasPermission(SecurityPermission permission)
        {
            return _securityManager.HasPermission(permission);
        }

        public ComputersPane ComputersPane { get { return _computersPane; } }
        public PrintersPane PrintersPane { get { return _printersPane; } }
        public ActiveJobsPane JobsPane { get { return _jobsPane; } }
        public RecentJobsPane RecentJobsPane { get { return _recentJobsPane; } }
        public EventsPane EventsPane { get { return _eventsPane; } }
        public InventoryPane InventoryPane { get { return _inventoryPane; } }

        public void PrinterMenuVisible(bool visible)
        {
            printerMenu.Visible = visible;
        }

        public void JobMenuVisible(bool visible)
        {
            jobMenu.Visible = visible;
        }

        /// <summary>
        /// May be called from the collector's threads; the event is added on the window's thread.
        /// </summary>
        public void NotifyComputerInformationEvent(string computerName, string message)
        {
            OnWindowThread(delegate { _eventsPane.AddEvent("Information", Resources._Computer, message, computerName, ""); });
        }

        public void NotifyPrinterErrorEvent(string computerName, string printerName, string message)
        {
            OnWindowThread(delegate { _eventsPane.AddEvent("Error", Resources._Printer, message, computerName, printerName); });
        }

        public void NotifyScriptException(List<string> exceptions)
        {
            OnWindowThread(delegate { _eventsPane.AddScriptException(exceptions); });
        }

        /// <summary>
        /// Forgets the computers: their printers and jobs leave the panes and they are no longer
        /// asked for data.
        /// </summary>
        public void RemoveComputers(List<string> computerGuids)
        {
            List<string> guids = new List<string>(computerGuids);
            OnWindowThread(delegate
            {
                _printersPane.RemovePrintersbyComputer(guids);
                _networkPeerListLock.AcquireWriterLock(LockTimeout);
                try
                {
                    foreach (string guid in guids)
                        _networkPeerList.Remove(guid);
                }
                finally
                {
                    _networkPeerListLock.ReleaseWriterLock();
                }
                DataManager.Instance.RemoveComputers(guids);
                _computersPane.RemoveComputers(guids);
            });
        }

        public void StopDataCollection()
        {
            _refreshTimer.Stop();
            if (_networkDataCollector != null)
            {
                _networkDataCollector.Shutdown();
                _networkDataCollector = null;
            }
        }

        /// <summary>
        /// Starts collecting again from the beginning; clearViews empties the panes and the data
        /// first.
        /// </summary>
        public void Refresh(bool clearViews)
        {
            StopDataCollection();
            _networkPeerListLock.AcquireWriterLock(LockTimeout);
            try
            {
                _networkPeerList.Clear();
            }
            finally
            {
                _networkPeerListLock.ReleaseWriterLock();
            }

            if (clearViews)
            {
                _computersPane.ClearView();
                _printersPane.ClearView();
                _jobsPane.ClearView();
                _inventoryPane.ClearView();
                DataManager.Instance.ClearComputers();
                DataManager.Instance.ClearPrinters();
                DataManager.Instance.ClearJobs();
                InventoryManager.Instance.ClearData();
            }

            using (ClusterSnapshot clusterSnapshot = new ClusterSnapshot())
            {
                _networkDataCollector = new NetworkDataCollector(_networkPeerList, _networkPeerListLock, clusterSnapshot);
            }
            _refreshTimer.Start();
        }

        public void UpdateMaximumConnectionsPerSecond(int maximumConnectionsPerSecond)
        {
            if (_networkDataCollector != null)
                _networkDataCollector.MaximumConnectionsPerSecond = maximumConnectionsPerSecond;
        }

        #endregion

        #region Refresh loop

        /// <summary>
        /// Takes what the peers sent since the last tick and hands it to the data managers and the
        /// panes.
        /// </summary>
        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            using (NetworkDataSet updateSet = new NetworkDataSet())
            {
                List<NetworkPeer> peers;
                _networkPeerListLock.AcquireReaderLock(LockTimeout);
                try
                {
                    peers = new List<NetworkPeer>(_networkPeerList.Values);
                }
                finally
                {
                    _networkPeerListLock.ReleaseReaderLock();
                }

                bool updated = false;
                foreach (NetworkPeer peer in peers)
                {
                    NetworkDataSet peerSet = peer.NetworkDataSet;
                    lock (peerSet)
                    {
                        if (HasRows(peerSet))
                        {
                            updateSet.Merge(peerSet);
                            peerSet.Clear();
                            updated = true;
                        }
                    }
                }

                if (updated)
                    UpdateViews(updateSet);
            }
        }

        private static bool HasRows(NetworkDataSet dataSet)
        {
            foreach (System.Data.DataTable table in dataSet.Tables)
            {
                if (table.Rows.Count > 0)
                    return true;
            }
            return false;
        }

        private void UpdateViews(NetworkDataSet updateSet)
        {
            try
            {
                List<string> onlineStatusChangedComputerGuids;
                List<string> deletedPrinterGuids;
                List<string> deletedJobGuids;
                DataManager.Instance.UpdateData(updateSet, out onlineStatusChangedComputerGuids, out deletedPrinterGuids, out deletedJobGuids);
                InventoryManager.Instance.UpdateData(updateSet);

                if (deletedJobGuids != null)
                    _jobsPane.RemoveJobs(deletedJobGuids);
                if (deletedPrinterGuids != null)
                    _printersPane.RemovePrinters(deletedPrinterGuids);
                if (updateSet.DeletedPrinters.Rows.Count > 0)
                {
                    List<string> printerGuids = new List<string>();
                    foreach (NetworkDataSet.DeletedPrintersRow row in updateSet.DeletedPrinters.Rows)
                        printerGuids.Add(row.PrinterGuid);
                    _printersPane.RemovePrinters(printerGuids);
                }

                _computersPane.UpdateView(updateSet);
                _printersPane.UpdateView(updateSet, onlineStatusChangedComputerGuids);
                _jobsPane.UpdateView(updateSet, onlineStatusChangedComputerGuids);
                _recentJobsPane.UpdateView(updateSet);
                _eventsPane.UpdateView(updateSet);
                _inventoryPane.UpdateView(updateSet);
                _informationPane.UpdateView(updateSet);
                UpdateStatusBar();
            }
            catch (Exception ex)
            {
                if (TraceControl.TraceLevelSwitch.TraceError)
                    Trace.TraceError("MainForm.UpdateViews   Exception message: {0}\n", ex.Message);
            }
        }

        private void UpdateStatusBar()
        {
            statusErrors.Text = String.Format(Resources.eventFormatErrors, _eventsPane.ErrorCount);
            statusWarnings.Text = String.Format(Resources.eventFormatWarnings, _eventsPane.WarningCount);
            statusMessages.Text = String.Format(Resources.eventFormatMessages, _eventsPane.MessageCount);
        }

        private void OnWindowThread(MethodInvoker method)
        {
            if (InvokeRequired)
                BeginInvoke(method);
            else
                method();
        }

        #endregion

        #region Window

        private void MainForm_Load(object sender, EventArgs e)
        {
            Icon = Resources.PrintersIcon;
            Text = Identity.Product.Name;

            int side = Width / 5;
            Pane computers = CreatePane(PaneID.Computers, Resources.paneComputers, side, 0, DockingDirection.xtpPaneDockLeft, null);
            Pane information = CreatePane(PaneID.Information, Resources.paneInformation, side, 0, DockingDirection.xtpPaneDockRight, null);
            Pane printers = CreatePane(PaneID.Printers, Resources.panePrinters, Width - 2 * side, 0, DockingDirection.xtpPaneDockLeft, null);
            CreatePane(PaneID.Inventory, Resources.paneInventory, side, Height / 3, DockingDirection.xtpPaneDockBottom, computers);
            CreatePane(PaneID.Events, Resources.paneEvents, side, Height / 3, DockingDirection.xtpPaneDockBottom, information);
            CreatePane(PaneID.RecentJobs, Resources.paneRecentJobs, 0, Height / 5, DockingDirection.xtpPaneDockBottom, printers);
            CreatePane(PaneID.ActiveJobs, Resources.paneActiveJobs, 0, Height / 4, DockingDirection.xtpPaneDockBottom, printers);

            SaveView("{default}");
            LoadView("{current}");

            Refresh(false);
        }

        private Pane CreatePane(int id, string title, int width, int height, DockingDirection direction, Pane neighbour)
        {
            Pane pane = dockingPane.CreatePane(id, width, height, direction, neighbour);
            pane.Title = title;
            return pane;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveView("{current}");
            StopDataCollection();
        }

        private void LoadView(string viewName)
        {
            PropExchange pe = new DockingPaneGlobalSettings().CreatePropExchange();
            pe.CreateAsXML(true, ViewSectionName);
            if (ViewSettings.LoadViewProperties(viewName, ViewSectionName, pe))
            {
                DockingPaneLayout layout = dockingPane.CreateLayout();
                layout.DoPropExchange(pe);
                dockingPane.SetLayout(layout);
            }
            _computersPane.LoadView(viewName);
            _printersPane.LoadView(viewName);
            _jobsPane.LoadView(viewName);
            _recentJobsPane.LoadView(viewName);
            _eventsPane.LoadView(viewName);
            _inventoryPane.LoadView(viewName);
            dockingPane.RecalcLayout();
            UpdatePaneMenu();
        }

        private void SaveView(string viewName)
        {
            PropExchange pe = new DockingPaneGlobalSettings().CreatePropExchange();
            pe.CreateAsXML(false, ViewSectionName);
            dockingPane.CreateLayout().DoPropExchange(pe);
            ViewSettings.SaveViewProperties(viewName, ViewSectionName, pe);
            _computersPane.SaveView(viewName);
            _printersPane.SaveView(viewName);
            _jobsPane.SaveView(viewName);
            _recentJobsPane.SaveView(viewName);
            _eventsPane.SaveView(viewName);
            _inventoryPane.SaveView(viewName);
        }

        private void dockingPane_AttachPaneEvent(object sender, AxXtremeDockingPane._DDockingPaneEvents_AttachPaneEvent e)
        {
            Control control = GetPaneControl(e.item.Id);
            control.Dock = DockStyle.Fill;
            e.item.Handle = control.Handle.ToInt32();
        }

        private Control GetPaneControl(int id)
        {
            switch (id)
            {
                case PaneID.Computers: return _computersPane;
                case PaneID.Printers: return _printersPane;
                case PaneID.ActiveJobs: return _jobsPane;
                case PaneID.RecentJobs: return _recentJobsPane;
                case PaneID.Events: return _eventsPane;
                case PaneID.Inventory: return _inventoryPane;
            }
            return _informationPane;
        }

        private void dockingPane_GetClientBordersWidth(object sender, AxXtremeDockingPane._DDockingPaneEvents_GetClientBordersWidthEvent e)
        {
            e.top = mainMenu.Height;
            e.bottom = statusStrip.Height;
        }

        /// <summary>
        /// Shows or hides a pane; a closed pane gives up its selection.
        /// </summary>
        private void TogglePane(int id)
        {
            Pane pane = dockingPane.FindPane(id);
            pane.Closed = !pane.Closed;
            if (pane.Closed)
            {
                switch (id)
                {
                    case PaneID.Computers: _computersPane.OnPaneClosed(); break;
                    case PaneID.Printers: _printersPane.OnPaneClosed(); break;
                    case PaneID.ActiveJobs: _jobsPane.OnPaneClosed(); break;
                    case PaneID.RecentJobs: _recentJobsPane.OnPaneClosed(); break;
                    case PaneID.Events: _eventsPane.OnPaneClosed(); break;
                    case PaneID.Inventory: _inventoryPane.OnPaneClosed(); break;
                }
            }
            UpdatePaneMenu();
        }

        private void UpdatePaneMenu()
        {
            foreach (ToolStripItem item in viewMenu.DropDownItems)
            {
                if (item.Tag is int)
                    ((ToolStripMenuItem)item).Checked = !dockingPane.FindPane((int)item.Tag).Closed;
            }
        }

        #endregion

        #region Menus

        private ToolStripMenuItem viewMenu;

        private void InitializeComponent()
        {
            mainMenu = new MenuStrip();
            statusStrip = new StatusStrip();
            statusErrors = new ToolStripStatusLabel(Resources.eventsErrorTooltip, null, delegate { _eventsPane.ShowEvents(true, false, false, true); });
            statusWarnings = new ToolStripStatusLabel(Resources.eventsWarningTooltip, null, delegate { _eventsPane.ShowEvents(false, true, false, true); });
            statusMessages = new ToolStripStatusLabel(Resources.eventsInformationTooltip, null, delegate { _eventsPane.ShowEvents(false, false, true, true); });
            dockingPane = new AxXtremeDockingPane.AxDockingPane();

            ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
            fileMenu.DropDownItems.Add(MenuItem("E&xit", delegate { Close(); }));

            viewMenu = new ToolStripMenuItem("&View");
            viewMenu.DropDownItems.Add(PaneMenuItem(Resources.paneComputers, PaneID.Computers));
            viewMenu.DropDownItems.Add(PaneMenuItem(Resources.panePrinters, PaneID.Printers));
            viewMenu.DropDownItems.Add(PaneMenuItem(Resources.paneActiveJobs, PaneID.ActiveJobs));
            viewMenu.DropDownItems.Add(PaneMenuItem(Resources.paneRecentJobs, PaneID.RecentJobs));
            viewMenu.DropDownItems.Add(PaneMenuItem(Resources.paneEvents, PaneID.Events));
            viewMenu.DropDownItems.Add(PaneMenuItem(Resources.paneInventory, PaneID.Inventory));
            viewMenu.DropDownItems.Add(PaneMenuItem(Resources.paneInformation, PaneID.Information));
            viewMenu.DropDownItems.Add(new ToolStripSeparator());
            ToolStripMenuItem refresh = MenuItem("&Refresh", delegate { Refresh(true); });
            refresh.ShortcutKeys = Keys.F5;
            viewMenu.DropDownItems.Add(refresh);
            viewMenu.DropDownItems.Add(MenuItem("View &Settings...", viewMenu_ViewSettings_Click));

            printerMenu = new ToolStripMenuItem("&Printer", null, delegate { ShowPaneMenu(printerMenu, _printersPane.ShowPaneContextMenu); });
            printerMenu.Visible = false;
            jobMenu = new ToolStripMenuItem("&Job", null, delegate { ShowPaneMenu(jobMenu, _jobsPane.ShowPaneContextMenu); });
            jobMenu.Visible = false;

            ToolStripMenuItem toolsMenu = new ToolStripMenuItem("&Tools");
            toolsMenu.DropDownItems.Add(MenuItem("&Add Computers...", delegate { if (HasPermission(SecurityPermission.ManageComputers)) Computers.Actions.AddComputers(); }));
            toolsMenu.DropDownItems.Add(MenuItem("&Network Setup...", toolsMenu_NetworkSetup_Click));
            toolsMenu.DropDownItems.Add(new ToolStripSeparator());
            toolsMenu.DropDownItems.Add(MenuItem(Resources.defineLocations + "...", delegate { Inventory.Actions.ShowDefineLocations(this); }));
            toolsMenu.DropDownItems.Add(MenuItem(Resources.defineTypes + "...", delegate { Inventory.Actions.ShowDefineTypes(this); }));
            toolsMenu.DropDownItems.Add(MenuItem("&Move Item...", toolsMenu_MoveItem_Click));

            ToolStripMenuItem helpMenu = new ToolStripMenuItem("&Help");
            helpMenu.DropDownItems.Add(MenuItem("&Help Topics", delegate { HelpUtility.ShowTopic("Welcome.html"); }));
            helpMenu.DropDownItems.Add(MenuItem("&About " + Identity.Product.Name, helpMenu_About_Click));

            mainMenu.Items.AddRange(new ToolStripItem[] { fileMenu, viewMenu, printerMenu, jobMenu, toolsMenu, helpMenu });
            mainMenu.Renderer = new Controls.WhidbeyToolStripRenderer();
            // A count shows the events pane's events of that severity only.
            statusStrip.Items.AddRange(new ToolStripItem[] { statusErrors, statusWarnings, statusMessages });

            dockingPane.AttachPaneEvent += new AxXtremeDockingPane._DDockingPaneEvents_AttachPaneEventHandler(dockingPane_AttachPaneEvent);
            dockingPane.GetClientBordersWidth += new AxXtremeDockingPane._DDockingPaneEvents_GetClientBordersWidthEventHandler(dockingPane_GetClientBordersWidth);

            ClientSize = new Size(1100, 760);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(dockingPane);
            Controls.Add(statusStrip);
            Controls.Add(mainMenu);
            MainMenuStrip = mainMenu;
            Load += new EventHandler(MainForm_Load);
            FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
        }

        private static ToolStripMenuItem MenuItem(string text, EventHandler click)
        {
            return new ToolStripMenuItem(text, null, click);
        }

        private ToolStripMenuItem PaneMenuItem(string text, int id)
        {
            ToolStripMenuItem item = MenuItem(text, delegate { TogglePane(id); });
            item.Tag = id;
            return item;
        }

        private void ShowPaneMenu(ToolStripMenuItem menuItem, Action<Point> showContextMenu)
        {
            Rectangle bounds = menuItem.Bounds;
            showContextMenu(mainMenu.PointToScreen(new Point(bounds.Left, bounds.Bottom)));
        }

        private void viewMenu_ViewSettings_Click(object sender, EventArgs e)
        {
            using (ViewSettingsForm form = new ViewSettingsForm())
            {
                form.ShowDialog(this);
            }
        }

        private void toolsMenu_NetworkSetup_Click(object sender, EventArgs e)
        {
            using (NetworkSetupForm form = new NetworkSetupForm())
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Moves stock of the inventory pane's selected item from one location to another.
        /// </summary>
        private void toolsMenu_MoveItem_Click(object sender, EventArgs e)
        {
            List<string> selection = _inventoryPane.CurrentSelection;
            if (selection.Count != 1 || !HasPermission(SecurityPermission.ManageInventory))
                return;

            NetworkDataSet itemInventory = new NetworkDataSet();
            EventUtility.FillInventorySet(selection[0], itemInventory.ItemInventory);
            using (MoveItemForm form = new MoveItemForm())
            {
                form.ItemGuid = selection[0];
                form.Inventory = itemInventory;
                // From the first location holding stock.
                foreach (NetworkDataSet.ItemInventoryRow row in itemInventory.ItemInventory)
                {
                    if (row.Quantity > 0)
                    {
                        form.FromLocation = row.Location;
                        break;
                    }
                }
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    InventoryManager.Instance.LoadItemInventoryTable(itemInventory.ItemInventory);
                    InventoryManager.Instance.ApplyInventoryChanges();
                }
            }
        }

        private void helpMenu_About_Click(object sender, EventArgs e)
        {
            using (Form about = new Form())
            {
                about.Text = "About " + Identity.Product.Name;
                about.FormBorderStyle = FormBorderStyle.FixedDialog;
                about.StartPosition = FormStartPosition.CenterParent;
                about.MaximizeBox = false;
                about.MinimizeBox = false;
                about.ShowInTaskbar = false;
                PictureBox splash = new PictureBox { Image = Resources.AboutSplash, SizeMode = PictureBoxSizeMode.AutoSize, Dock = DockStyle.Top };
                Label label = new Label { Text = Licensing.FullProductName + "\n" + Resources.applicationSubTitle, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
                about.Controls.Add(label);
                about.Controls.Add(splash);
                about.ClientSize = new Size(Math.Max(splash.Width, 360), splash.Height + 60);
                about.ShowDialog(this);
            }
        }

        #endregion
    }
}
