/*
 * Connects the print-job views to the viewer host through a grid control, a details control and
 * one selector link for each filter type except None. Clicking a link stores that link's filter
 * type, shows or hides the time span selector, and refills the grid only if the host grants focus.
 * Grid events drive the details pane: a change of focused row clears the pane and loads the new
 * job, and each completed grid fill shows the grid's current job. The explicit interface members
 * forward to the base class.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using Seagull.BtSystem;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.Maestro.Properties;
using Seagull.DataViewer.Preferences;
using Seagull.DataViewer.Printing;
using static Seagull.DataViewer.Support;
using Seagull.DataViewer.Log;

namespace Seagull.DataViewer.MaestroJobs
{
    public class MaestroJobsPlugin : ViewerPluginBase, IViewerPlugin, ILocalizable
    {
        /// <summary>
        /// Both controls are created and their events wired here, before the host can call
        /// Populate, so the first grid fill already updates the details pane.
        /// </summary>
        public MaestroJobsPlugin()
            : base()
        {
            m_main = new PrintJobsMain(this);
            m_details = new PrintJobsDetails(this); 
            m_main.FocusedRowChanged += new MaestroJobHandler(OnMainFocusedRowChanged);
            m_main.AfterPopulate += new EventHandler(OnMainAfterPopulate);
        }

        #region Public methods

        /// <summary>
        /// Localize uses this to set link captions, and CurrentFilterName uses it through
        /// GetViewTitleName. Any value with no case gets an empty caption.
        /// </summary>
        protected override string GetViewSelectorName(object filterType)
        {
            MaestroJobFilterTypes mjt = (MaestroJobFilterTypes)filterType;
            switch (mjt)
            {
                case MaestroJobFilterTypes.None:
                    return BtStrings.IDS_NONE;
                case MaestroJobFilterTypes.All:
                    return Resources.IDS_ALL_PRINT_JOBS;
                case MaestroJobFilterTypes.JobsWithErrors:
                    return Resources.IDS_JOBS_WITH_ERRORS;
                case MaestroJobFilterTypes.JobsWithWarnings:
                    return Resources.IDS_JOBS_WITH_WARNINGS;
                case MaestroJobFilterTypes.JobsByComputer:
                    return Resources.IDS_JOBS_BY_COMPUTER;
                case MaestroJobFilterTypes.JobsByComputerAndPrinter:
                    return Resources.IDS_JOBS_BY_PRINTER;
                case MaestroJobFilterTypes.Custom:
                    return BtStrings.IDS_CUSTOM;
                default:
                    return "";
            }
        }

        /// <summary>
        /// A view's title is its selector caption.
        /// </summary>
        protected override string GetViewTitleName(object filterType)
        {
            return GetViewSelectorName(filterType);
        }

        /// <summary>
        /// Set from the clicked link's Tag in Populate(NavBarItem) and read back by
        /// CurrentFilterName.
        /// </summary>
        public MaestroJobFilterTypes CurrentFilterType
        {
            get { return m_currentFilterType; }
            set { m_currentFilterType = value; }
        }

        #endregion // Public methods

        #region Event handlers

        void OnMainAfterPopulate(object sender, EventArgs e)
        {
            // The details pane follows whichever job the grid reports as current after it has been
            // filled.
            m_details.Populate(m_main.CurrentJob);
        }

        void OnMainFocusedRowChanged(object sender, MaestroJob job)
        {
            // The pane is cleared first, and then the job reported by the grid is loaded.
            m_details.ClearAndRetrievingSync();
            m_details.Populate(job);
        }

        #endregion // Event handlers

        #region Virtual implementations

        public override int DesiredIndex
        {
            get
            {
                // The host's sort position comes from the shared plugin order enumeration.
                return (int)ViewerPluginOrders.CurrentJobs;
            }
        }

        public override bool IsDataAvailable
        {
            get
            {
                // The base class checks for MaestroJob data, and the host uses the result to
                // decide whether to keep the panel open.
                return CheckForData(typeof(MaestroJob));
            }
        }

        #endregion // Virtual implementations

        #region IViewerPlugin Members

        public bool LoadPlugin()
        {
            // When running as the reprint console, returning false keeps this plugin from loading.
            if (GeneralPreferences.RunAsReprintConsole)
            {
                return false;
            }

            return true;
        }

        public void Populate()
        {
            m_main.PopulateGrid();
        }

        public void Populate(NavBarItem item)
        {
            // Any exception, such as a null item or a Tag of another type, is swallowed. If the
            // cast fails, the stored filter is left unchanged.
            try
            {
                // The Tag holds the value that InitializeGroup passed to CreateNavBarLinkItem.
                CurrentFilterType = (MaestroJobFilterTypes)item.Tag;

                if (CurrentFilterType == MaestroJobFilterTypes.Custom)
                {
                    CallSetTimespanVisible(false);
                }
                else
                    CallSetTimespanVisible(true);

                // When focus is not granted, only the filter and the time span visibility change;
                // the grid is not refilled.
                if (CallGetFocus())
                {
                    Populate();
                }
            }
            catch
            {
            }
        }

        public void Refresh(bool backgroundRefresh)
        {
            // Background and foreground refreshes both call RefreshGrid, because the flag is not
            // read.
            m_main.RefreshGrid();
        }

        public void Close()
        {
            // The grid state is saved each time the host closes the panel.
            m_main.SaveState();
        }

        public void InitializeGroup()
        {
            // One handler serves all six links, and it reads the chosen view from the clicked
            // item's Tag.
            NavBarLinkEventHandler eventHandler = new NavBarLinkEventHandler(OnLinkClicked);
            CreateNavBarLinkItem(MaestroJobFilterTypes.All, (int)ViewListIconIndex.InProgress, eventHandler);
            CreateNavBarLinkItem(MaestroJobFilterTypes.JobsWithWarnings, (int)ViewListIconIndex.Warnings, eventHandler);
            CreateNavBarLinkItem(MaestroJobFilterTypes.JobsWithErrors, (int)ViewListIconIndex.Alerts, eventHandler);
            CreateNavBarLinkItem(MaestroJobFilterTypes.JobsByComputer, (int)ViewListIconIndex.ProblemComputers, eventHandler);
            CreateNavBarLinkItem(MaestroJobFilterTypes.JobsByComputerAndPrinter, (int)ViewListIconIndex.ProblemPrinters, eventHandler);
            CreateNavBarLinkItem(MaestroJobFilterTypes.Custom, (int)ViewListIconIndex.Custom, eventHandler);
        }

        private void OnLinkClicked(object sender, NavBarLinkEventArgs e)
        {
            NavBarItem Item = sender as NavBarItem;
            // Senders that are not nav bar items are ignored.
            if (Item == null)
            {
                return;
            }

            Populate(Item);
        }

        public override string Name
        {
            // Produces "<product name>: <print jobs string>", and Localize uses it as the group
            // caption.
            get { return string.Format("{0}: {1}", Support.ProductNamePrinterMaestro, BtStrings.IDS_PRINT_JOBS); }
        }

        public string RegistryKey
        {
            // This is the same text that RegistryPath appends.
            get { return "Printer Maestro Jobs"; }
        }

        /// <summary>
        /// determine where the view will be placed in the list of views
        /// </summary>
        public int SortPriority
        {
            get { return 3; }
        }

        public string DetailsMenuName
        {
            get { return Resources.IDS_SELECTED_PRINTER_MAESTRO_JOBS_DETAILS; }
        }

        public string DetailsName
        {
            get { return Resources.IDS_SELECTED_PRINTER_MAESTRO_JOBS_DETAILS; }
        }

        public string PreviewMenuName
        {
            get { return ""; }  // no preview
        }

        public string PreviewName
        {
            get { return ""; }  // no preview
        }

        public Control MainControl
        {
            get { return m_main; }
        }

        public string CurrentFilterName
        {
            // Gives the title of the filter stored in CurrentFilterType, which is None until a
            // link is clicked.
            get { return GetViewTitleName(CurrentFilterType); }
        }

        public Control DetailControl
        {
            get { return m_details; }
        }

        public Control PreviewControl
        {
            get { return null; }    // no preview
        }

        // Changes the language displayed
        public void Localize(System.Globalization.CultureInfo culture)
        {
            // Resets the group caption and recomputes each link caption from its Tag. If anything
            // throws, the remaining captions are left as they were, with no error.
            try
            {
                m_navBarGroup.Caption = Name;

                foreach (NavBarItemLink link in m_navBarGroup.ItemLinks)
                {
                    link.Item.Caption = GetViewSelectorName((MaestroJobFilterTypes)link.Item.Tag);
                }
                
            }
            catch
            {
            }
        }

        public void NonResourceManagerLocalize()
        {
        }

        void IViewerPlugin.UpdatePanelNames()
        {
            // This member and the explicit members below forward to the base class members of the
            // same name.
            UpdatePanelNames();
        }

        TimeSpans IViewerPlugin.CurrentTimeSpan
        {
            get { return CurrentTimeSpan; }
            set { CurrentTimeSpan = value; }
        }

        NavBarGroup IViewerPlugin.NavGroup
        {
            get { return NavGroup; }
        }

        PluginControl IViewerPlugin.MyPluginControl
        {
            get { return MyPluginControl; }
            set { MyPluginControl = value; }
        }

        event QueryConnections IViewerPlugin.QueryConnections
        {
            add { QueryConnections += value; }
            remove { QueryConnections -= value; }
        }

        event DelegateViewerPluginBool IViewerPlugin.GetFocus
        {
            add { GetFocus += value; }
            remove { GetFocus -= value; }
        }

        event DelegateBool IViewerPlugin.OnSetTimespanVisible
        {
            add { OnSetTimespanVisible += value; }
            remove { OnSetTimespanVisible -= value; }
        }

        #endregion // IViewerPlugin Members

        #region Private members

        /// <summary>
        /// Starts as None, the enum's zero value.
        /// </summary>
        private MaestroJobFilterTypes m_currentFilterType;

        private PrintJobsMain m_main;
        private PrintJobsDetails m_details;

        #endregion // Private members

        #region Constants

        /// <summary>
        /// Appends "Printer Maestro Jobs", the same text as RegistryKey, to the viewer's registry
        /// path.
        /// </summary>
        public static readonly string RegistryPath = Viewer.RegistryPath + @"\" + "Printer Maestro Jobs";

        #endregion

    }
}
