using System;

using System.Windows.Forms;
using System.Globalization;

using DevExpress.XtraNavBar;

using Seagull.DataViewer.Messages;

namespace Seagull.DataViewer
{
    /// <summary>
    /// Message Viewer
    /// </summary>
    public class ViewerPlugin : ViewerPluginBase, IViewerPlugin, Seagull.BtSystem.UI.ILocalizable
    {
        /// <summary>
        /// Saved view state for messages is kept under a Messages subkey of the viewer's registry
        /// path.
        /// </summary>
        internal static readonly string RegistryPath = Viewer.RegistryPath + @"\Messages";

        private FilterTypes m_currentFilterType;


        private Main m_messages;


        public ViewerPlugin() 
            : base()
        {
            // The grid control is built once, here, and keeps a reference to this plugin so it can
            // read the current filter type.
            m_messages = new Main(this);
        }


        /// <summary>
        /// Desired position
        /// </summary>
        public override int DesiredIndex
        {
            get { return 0; }
        }


        /// <summary>
        /// Get the title name, given the type
        /// </summary>
        protected override string GetViewTitleName(object typeObj)
        {
          return GetViewSelectorName(typeObj);
        }


        /// <summary>
        /// Get the view selector name, given the type
        /// </summary>
        protected override string GetViewSelectorName(object typeObj)
        {
        // The cast throws if the tag is not a FilterTypes value, so every link tag and every title
        // request must carry one.
        FilterTypes ft = (FilterTypes)typeObj;
    
            switch (ft)
            {
                case FilterTypes.All:
                    return Seagull.BtSystem.BtStringResources.BtStrings.IDS_ALLMESSAGES;

                case FilterTypes.ByApplication:
                    return Seagull.BtSystem.BtStringResources.BtStrings.IDS_MESSAGESBYAPPLICATION;

                case FilterTypes.ByComputer:
                    return Seagull.BtSystem.BtStringResources.BtStrings.IDS_MESSAGES_BY_COMPUTER;

                case FilterTypes.Custom:
                    return Seagull.BtSystem.BtStringResources.BtStrings.IDS_CUSTOM;

                case FilterTypes.None:
                    return Seagull.BtSystem.BtStringResources.BtStrings.IDS_NONE;

            }

            // A value outside the enum yields an empty caption rather than an exception.
            return "";
        }


        /// <summary>
        /// Is the data available to populate the plugin?
        /// </summary>
        public override bool IsDataAvailable
        {
            get
            {
            return CheckForData(typeof(Seagull.DataViewer.DataAccess.LogMessage));
            }
        }


        /// <summary>
        /// Initialize the nav group, if any
        /// </summary>
        public void InitializeGroup()
        {
        NavBarLinkEventHandler eventHandler = new NavBarLinkEventHandler(OnLinkClicked);

        // Links are added in this order: All, By Application, By Computer, Custom. The number
        // passed with each filter type is handed unchanged to CreateNavBarLinkItem.
        CreateNavBarLinkItem(FilterTypes.All, 5, eventHandler);
        CreateNavBarLinkItem(FilterTypes.ByApplication, 15, eventHandler);
        CreateNavBarLinkItem(FilterTypes.ByComputer, 8, eventHandler);
        CreateNavBarLinkItem(FilterTypes.Custom, 0, eventHandler); 
        }


        private void OnLinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // Only clicks raised by a NavBarItem are acted on. Any other sender is ignored.
            NavBarItem item = sender as NavBarItem;
            if (item == null)
            {
                return;
            }

            Populate(item);
        }


        /// <summary>
        /// Load the plugin
        /// </summary>
        public bool LoadPlugin()
        {
            // This repeats the reprint console check in ViewerPlugins, so the plugin also declines
            // to load if it is created some other way.
            if (GeneralPreferences.RunAsReprintConsole)
            {   //not shown when the reprint console hosts it
                return false;
            }
            return true;
        }


        /// <summary>
        /// Localized name for the plugin
        /// </summary>
        public override string Name
        {
            get { return string.Format("{0}: {1}", Support.ProductNameBarTenderSuite, Seagull.BtSystem.BtStringResources.BtStrings.IDS_MESSAGES_UPPERCASE); }
        }


        /// <summary>
        /// Registry key
        /// </summary>
        public string RegistryKey
        {
        get { return "Application Messages"; }
        }


        /// <summary>
        /// Sort priority
        /// </summary>
        public int SortPriority
        {
            get { return 1; }
        }

        /// <summary>
        /// Populate the viewer panel
        /// </summary>
        public void Populate(NavBarItem item)
        {
            try
            {
                // The item's Tag must be a FilterTypes value. If it is not, the cast throws and
                // the catch below drops the click silently.
                CurrentFilterType = (FilterTypes)item.Tag;
                // A custom query supplies its own criteria, so the time-span choice is hidden for
                // Custom and shown for every other filter.
                if (CurrentFilterType == FilterTypes.Custom)
                {
                    CallSetTimespanVisible(false);
                }
                else
                {
                    CallSetTimespanVisible(true);
                }

                // The grid is filled only when the host grants focus to this plugin. Otherwise
                // only the filter type and the time-span visibility change.
                if(CallGetFocus())
                {
                    Populate();
                }

            }
            catch { }

        }


        /// <summary>
        /// Populate the viewer panel
        /// </summary>
        public void Populate()
        {
            try
            {
                // The time-span visibility is set again here because this overload can be called
                // directly, for example when saved state is restored, without going through a link
                // click.
                if (CurrentFilterType == FilterTypes.Custom)
                {
                    CallSetTimespanVisible(false);
                }
                else
                {
                    CallSetTimespanVisible(true);
                }

                // Any failure while filling the grid is swallowed, which leaves the previous grid
                // contents in place.
                m_messages.PopulateGrid();
            }
            catch { }
        }


        /// <summary>
        /// Refresh the viewer panel
        /// </summary>
        public void Refresh(bool backgroundRefresh)
        {
            try
            {
                m_messages.RefreshGrid();
            }
            catch { }
        }


        /// <summary>
        /// The control in the UI
        /// </summary>
        public Control MainControl
        {
            get { return m_messages; }
        }


        /// <summary>
        /// Handle of MainControl
        /// </summary>
        public IntPtr Handle
        {
            get { return m_messages.Handle; }
        }

        /// <summary>
        /// Close the control and save state information
        /// </summary>
        public void Close()
        {
            // Closing saves the grid's view state but does not dispose the control.
            m_messages.SaveState();
        }


        /// <summary>
        /// The detail control - what goes on the properties panel
        /// </summary>
        public Control DetailControl
        {
            // A null value means this plugin supplies no details panel. The empty names below
            // follow from this.
            get { return null; }
        }


        /// <summary>
        /// The preview control - the preview panel
        /// </summary>
        public Control PreviewControl
        {
            // A null value means this plugin supplies no preview panel.
            get { return null; }
        }


        /// <summary>
        /// The current filter name - (All Messages, All Messages In Date Range, etc.)
        /// </summary>
        public string CurrentFilterName
        {
            // The title is the same text as the link caption for the current filter. The default
            // filter is None, which gives the None caption.
            get { return GetViewTitleName(m_currentFilterType); }
        }

        internal FilterTypes CurrentFilterType
        {
            get { return m_currentFilterType; }
            set { m_currentFilterType = value; }
        }


        /// <summary>
        /// Menu name of the DetailControl
        /// </summary>
        public string DetailsMenuName
        {
            get { return "";}
        }


        /// <summary>
        /// Name of the DetailControl
        /// </summary>
        public string DetailsName
        {
        get { return ""; }
        }


        /// <summary>
        /// Menu name of the PreviewControl
        /// </summary>
        public string PreviewMenuName
        {
            get { return ""; }
        }


        /// <summary>
        /// Name of the PreviewControl
        /// </summary>
        public string PreviewName
        {
            get { return ""; }
        }


        /// <summary>
        /// The preview minimum size has changed
        /// </summary>
        public void PreviewMinSizeChanged()
        {
            // MyPluginControl is assigned by the host through IViewerPlugin, so it can still be
            // null here.
            if (null != MyPluginControl)
            {
                MyPluginControl.PreviewMinSizeChanged();
            }
        }


        #region ILocalizable Members

        /// <summary>
        /// Update all localized text
        /// </summary>
        public void Localize(CultureInfo culture)
        {
        try
        {
        // This runs only after the nav group exists. Until then the exception is swallowed and
        // nothing is renamed.
        m_navBarGroup.Caption = Name;

        foreach (NavBarItemLink link in m_navBarGroup.ItemLinks)
        {
        // Each caption is rebuilt from the FilterTypes value stored in the link's Tag.
        link.Item.Caption = GetViewSelectorName(link.Item.Tag);
        }
        }
        catch { }

        }

        public void NonResourceManagerLocalize()
        {
        }
        #endregion

        #region IViewerPlugin Members

        void IViewerPlugin.UpdatePanelNames()
        {
            UpdatePanelNames();
        }

        TimeSpans IViewerPlugin.CurrentTimeSpan
        {
            get { return CurrentTimeSpan; }
            set { CurrentTimeSpan = value; }
        }

        DevExpress.XtraNavBar.NavBarGroup IViewerPlugin.NavGroup
        {
            get { return NavGroup; }
        }

        PluginControl IViewerPlugin.MyPluginControl
        {
            get { return MyPluginControl; }
            set { MyPluginControl = value; }
        }

        /// <summary>
        /// The interface events forward to the base class events, so handlers the host attaches
        /// reach the base class's Call* helpers.
        /// </summary>
        event QueryConnections IViewerPlugin.QueryConnections
        {
            add{ base.QueryConnections += value;}
            remove{ base.QueryConnections -= value;}
        }
        event DelegateViewerPluginBool IViewerPlugin.GetFocus
        {
        add { base.GetFocus += value; }
        remove { base.GetFocus -= value; }
        }
        event DelegateBool IViewerPlugin.OnSetTimespanVisible
        {
        add { base.OnSetTimespanVisible += value; }
        remove { base.OnSetTimespanVisible -= value; }
        }
        #endregion

    }
}
