namespace Seagull.DataViewer.PrinterEvents
{   
    #region PrinterEventsPlugin

    using System.Globalization;
    using System.Windows.Forms;
    using Seagull.BtSystem.BtDataAccess;
    using Seagull.BtSystem;
    using Seagull.BtSystem.BtStringResources;
    using Seagull.BtSystem.UI;
    using Seagull.DataViewer;
    using Seagull.DataViewer.DataAccess;

    /// <summary>
    /// The Print Events Plugin
    /// </summary>
    public class PrinterEventsPlugin : ViewerPluginBase, IViewerPlugin, ILocalizable
    {
        #region Constants

        /// <summary>
        /// The Registry Path
        /// </summary>    
        public static readonly string RegistryPath = Viewer.RegistryPath + @"\Print Events";

        #endregion // Constants
         
        #region Variables

        /// <summary>
        /// The current filter type
        /// </summary>
        private PrinterEventFilterTypes m_currentFilterType;

        PrinterEventsMain m_main;

        #endregion // Variables

        #region Constructor

        /// <summary>
        /// The Constructor
        /// </summary>
        public PrinterEventsPlugin()
        {
            // The main control is created with a back reference to this plugin and is handed out
            // as MainControl.
            m_main = new PrinterEventsMain(this);
            // The group caption is taken from Name at construction, and Localize sets it again
            // later so the product and event strings follow the current culture.
            m_navBarGroup = new DevExpress.XtraNavBar.NavBarGroup(Name);
            m_navBarGroup.Expanded = true;
        }

        #endregion // Constructor

        #region Public Methods

        /// <summary>
        /// This is an abstract method from ViewerPluginBase.  It provides the details pannel
        /// title for this plugin based on filter selected
        /// </summary>
        /// <param name="filterType">The type of filter to get the title for</param>
        /// <returns>The title for the given filter</returns>
        protected override string GetViewSelectorName(object filterType)
        {
            PrinterEventFilterTypes localFilter = (PrinterEventFilterTypes)filterType;

            switch (localFilter)
            {
                // None maps to the shared "none" string, while All and EventsByComputerAndPrinter
                // use this assembly's own resources.
                case PrinterEventFilterTypes.None:
                    // view selector
                    return BtStrings.IDS_NONE;
                case PrinterEventFilterTypes.All:
                    // view selector
                    return Maestro.Properties.Resources.IDS_ALL_PRINTER_EVENTS;
                case PrinterEventFilterTypes.EventsByComputerAndPrinter:
                    // view selector
                    return Maestro.Properties.Resources.IDS_EVENTS_BY_PRINTER;
                case PrinterEventFilterTypes.Custom:
                    // view selector
                    return BtStrings.IDS_CUSTOM;
                default:
                    // A filter value without a case gets an empty title rather than an exception.
                    return "";
            }
        }

        /// <summary>
        /// Gets the title name used to describe the type of data we're looking at.
        /// </summary>
        /// <param name="filterType">The type of filter to get the title for</param>
        /// <returns>The title for the given filter</returns>
        protected override string GetViewTitleName(object filterType)
        {
            // The panel title and the selector caption are always the same text for a given
            // filter.
            return GetViewSelectorName(filterType);
        }

        #endregion // Public Methods

        #region Properties

        /// <summary>
        /// Gets or sets the current filter type.
        /// </summary>
        /// <value>The type of the current filter.</value>
        public PrinterEventFilterTypes CurrentFilterType
        {
            get { return m_currentFilterType; }
            set { m_currentFilterType = value; }
        }      

        /// <summary>
        /// Gets an int used to set the order of plugin groups.  This property is required
        /// by IPlugin.
        /// </summary>
        public override int DesiredIndex
        {
            // Position of this plugin's group among the plugin groups; other plugins' values
            // decide where it lands.
            get { return 3; }
        }

        /// <summary>
        /// Determines if data for this plugin is available.
        /// </summary>
        /// <value><c>true</c> if this instance is data available; otherwise, <c>false</c>.</value>
        public override bool IsDataAvailable
        {
            // Data is reported as available based on stored PrinterEvent records.
            get { return base.CheckForData(typeof(PrinterEvent)); }
        }

        /// <summary>
        /// The LoadPlugin method.
        /// </summary>
        /// <returns>True if this plugin should load; otherwise false</returns>
        public bool LoadPlugin()
        {
            // In reprint-console mode this plugin is never loaded, so none of its navigation group
            // or grid is created.
            if(GeneralPreferences.RunAsReprintConsole)
                return false;
            else
                return true;
        }

        #endregion

        /// <summary>
        /// Populates this plugin.
        /// </summary>
        public void Populate()
        {
            m_main.PopulateGrid();
        }        

        /// <summary>
        /// Populates the data for the filter of the given navigation bar item
        /// </summary>
        /// <param name="item">The navigation bar item to be activated</param>
        public void Populate(DevExpress.XtraNavBar.NavBarItem item)
        {
            try
            {
                // The link's Tag is cast straight to the filter enum, so every link in this group
                // must carry a PrinterEventFilterTypes value. Any exception here or during
                // population is swallowed, and the click then leaves the grid unchanged.
                CurrentFilterType = (PrinterEventFilterTypes)item.Tag;

                // The Custom view has no time-span selector, so it is hidden there. Every other
                // filter shows it again, which keeps it in step when the user switches back from
                // Custom.
                if (CurrentFilterType == PrinterEventFilterTypes.Custom)
                    CallSetTimespanVisible(false);
                else
                    CallSetTimespanVisible(true);

                // The filter is stored even when the plugin lacks focus. The grid is only filled
                // now if it has focus; otherwise a later Populate() call picks up the stored
                // CurrentFilterType.
                if (CallGetFocus())
                    Populate();
            }
            catch
            { 
            }
        }

        /// <summary>
        /// Refreshes this current plugin.
        /// </summary>
        /// <param name="backgroundRefresh">If true backgroup refreshing</param>
        public void Refresh(bool backgroundRefresh)
        {
            // Reloads the grid for the filter that is already selected, leaving CurrentFilterType
            // as it is.
            m_main.RefreshGrid();
        }

        /// <summary>
        /// Closes the current instance of the plugin.
        /// </summary>
        public void Close()
        {
            // State is saved through the main control on close so it can be restored the next time
            // the plugin is shown.
            m_main.SaveState();
        }

        /// <summary>
        /// Initializes the navigation bar for this plugin
        /// </summary>
        public void InitializeGroup()
        {
            DevExpress.XtraNavBar.NavBarLinkEventHandler localHandler = new DevExpress.XtraNavBar.NavBarLinkEventHandler(OnLinkClicked);

            // All Events
            CreateNavBarLinkItem(PrinterEventFilterTypes.All, IconFile.EyeGlasses, localHandler);

            // Events by Computer and Printer
            CreateNavBarLinkItem(PrinterEventFilterTypes.EventsByComputerAndPrinter, IconFile.Printer, localHandler);

            // Custom Events
            CreateNavBarLinkItem(PrinterEventFilterTypes.Custom, IconFile.Custom, localHandler);
        } 

        /// <summary>
        /// Event handler when link clicked
        /// </summary>
        /// <param name="sender">The object that caused the event</param>
        /// <param name="e">The arguments describing the object</param>
        void OnLinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Only clicks raised by a NavBarItem are handled; any other sender is ignored.
            DevExpress.XtraNavBar.NavBarItem item = sender as DevExpress.XtraNavBar.NavBarItem;

            if (item == null)
                return;

            Populate(item);
        }

        #region Implementation of IPlugin

        /// <summary>
        /// Gets the name used to describe the plugin in the plugin navBar.
        /// </summary>
        public override string Name
        {
            get { return string.Format("{0}: {1}", Support.ProductNamePrinterMaestro, BtStrings.IDS_PRINTER_EVENTS); }
        }


        /// <summary>
        /// Gets the key used to store personalized preferences related to this plugin
        /// </summary>
        public string RegistryKey
        {
            get { return "Print Events"; }
        }

        /// <summary>
        /// Gets an int used to set the order of plugin views.  This property is required
        /// by IPlugin.
        /// </summary>
        public int SortPriority
        {
            // Position of this plugin's views among the plugin views, kept separate from the group
            // order above.
            get { return 4; }
        }

        /// <summary>
        /// Gets the details menu name.
        /// </summary>
        public string DetailsMenuName
        {
            get { return ""; }
        }

        /// <summary>
        /// Gets the details window name.
        /// </summary>
        public string DetailsName
        {
            get { return ""; }
        }

        /// <summary>
        /// Gets the preview menu name.
        /// </summary>
        public string PreviewMenuName
        {
            get { return ""; }
        }

        /// <summary>
        /// Gets the preview window name.
        /// </summary>
        public string PreviewName
        {
            get { return ""; }
        }
        #endregion

        #region Implementation of IViewerPlugin

        /// <summary>
        /// Gets the main control used by the plugin.
        /// </summary>
        public Control MainControl
        {
            get { return m_main; }
        }

        /// <summary>
        /// Gets the title of the current filter.
        /// </summary>
        public string CurrentFilterName
        {
            // The current filter's title is resolved each time it is read, so it follows the
            // active culture.
            get { return GetViewTitleName(CurrentFilterType); }
        }

        /// <summary>
        /// Gets the details control used by the plugin.
        /// </summary>
        public Control DetailControl
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the preview control used by the plugin.
        /// </summary>
        public Control PreviewControl
        {
            get { return null; }
        }

        #endregion

        #region ILocalizable Members

        /// <summary>
        /// The Localize method.
        /// </summary>
        /// <param name="culture">The culture structure object</param>
        public void Localize(CultureInfo culture)
        {
            try
            {
                // Localize nav bar stuff
                m_navBarGroup.Caption = Name;
                // Captions are rebuilt from each link's Tag on every culture change, so a link
                // whose Tag is not a filter value makes the cast throw. The catch then stops the
                // loop, leaving the remaining captions in the old language.
                foreach (DevExpress.XtraNavBar.NavBarItemLink link in m_navBarGroup.ItemLinks)
                    link.Item.Caption = GetViewSelectorName((PrinterEventFilterTypes)link.Item.Tag);      
            }
            catch
            {
            }
        }

        /// <summary>
        /// Localizes things the ResourceManager doesn't localize
        /// </summary>
        public void NonResourceManagerLocalize()
        {
        }

        #endregion
    }

    #endregion // PrinterEventsPlugin
}
