using System;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraNavBar;
using DevExpress.Xpo;

using Seagull.BtSystem;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Reprint.Support;
using Seagull.BtSystem.BtStringResources;

using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.Maestro.Properties;

namespace Seagull.DataViewer.InventoryEvents
{
   /// <summary>
   /// Viewer plugin that lists inventory events.
   /// </summary>
   public class InventoryEventsPlugin : ViewerPluginBase, IViewerPlugin, ILocalizable
   {
      /// <summary>
      /// Settings for this plugin live in a subkey of the viewer's registry path, so they never
      /// collide with other plugins' keys.
      /// </summary>
      public static readonly string RegistryPath = Viewer.RegistryPath + @"\Inventory Events";

      /// <summary>
      /// Holds which selector the user last chose; it is set only through CurrentFilterType, and
      /// Populate(NavBarItem) is the only shown caller.
      /// </summary>
      InventoryEventFilterTypes m_currentFilterType;

      InventoryEventsMain m_main;
      InventoryEventDetails m_details;

      /// <summary>
      /// Construction
      /// </summary>
      public InventoryEventsPlugin()
      {
         // Both panes receive this plugin so they can read the current filter and time span; they
         // are created before the handlers below are attached.
         m_main = new InventoryEventsMain(this);
         m_details = new InventoryEventDetails(this);

         // Focus changes and repopulation both feed the details pane, so it always shows the event
         // under the grid's cursor.
         m_main.FocusedEventChanged += OnMainFocusedEventChanged;
         m_main.AfterPopulate += OnMainAfterPopulate;
      }

      /// <summary>
      /// GetViewSelectorName()
      /// Returns the name of the selector menu item for the given kind of view.
      /// </summary>
      protected override string GetViewSelectorName( object filterType)
      {
         // The host passes the boxed enum from a NavBarItem tag, so a tag of any other type throws
         // InvalidCastException here.
         InventoryEventFilterTypes filter = (InventoryEventFilterTypes)filterType;

         switch ((InventoryEventFilterTypes)filter)
         {
            case InventoryEventFilterTypes.None:
               return BtStrings.IDS_NONE;
            case InventoryEventFilterTypes.All:
               return Resources.IDS_ALL_INVENTORY_EVENTS;
            case InventoryEventFilterTypes.GroupByDescription:
               return Resources.IDS_EVENTS_BY_ITEM;
            case InventoryEventFilterTypes.Custom:
               return BtStrings.IDS_CUSTOM;
         }
         // Any value outside the four cases yields an empty caption rather than an exception.
         return "";
      }

      /// <summary>
      /// GetViewTitleName()
      /// Returns the title of the given kind of view, which is the same as its selector name.
      /// </summary>
      protected override string GetViewTitleName(object filterType)
      {
         return GetViewSelectorName( filterType);
      }

      /// <summary>
      /// CurrentFilterType
      /// The "CurrentViewType" property of the baseclass is now reserved for referring to the 
      /// two special types "None" and "Custom".  Therefore we need a different name in order
      /// to refer to these filters without conflicting with the baseclass properties.
      /// </summary>
      public InventoryEventFilterTypes CurrentFilterType
      {
         get
         {
            return m_currentFilterType;
         }
         set
         {
            m_currentFilterType = value;
         }
      }

      /// <summary>
      /// OnMainFocusedEventChanged() 
      /// Updates the detail window whenever the focused event in the main window changes.
      /// </summary>
      void OnMainFocusedEventChanged( object sender, InventoryEvent selectedEvent)
      {
         // Sync is cleared before repopulating so the details pane does not carry state from the
         // previously focused event.
         m_details.ClearSync();
         m_details.Populate( selectedEvent);
      }

      /// <summary>
      /// OnMainAfterPopulate() 
      /// This event is triggered after the main control is populated, and causes the
      /// detail window to reflect the new data.
      /// </summary>
      void OnMainAfterPopulate( object sender, EventArgs e)
      {
         // After a reload the focused row may have changed or vanished, so the details pane takes
         // whatever event the main pane now reports as current.
         m_details.Populate( m_main.CurrentEvent);
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// The "DesiredIndex" property is called by the host to determine the
      /// "order" in which the plugins will be sorted for display.
      /// </summary>
      public override int DesiredIndex
      {
         // Lower values sort earlier in the host; changing this moves the plugin relative to the
         // others.
         get { return 4; }
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// The host looks at this to decide whether to continue displaying the
      /// plugin or to "close" the plugin panel.
      /// </summary>
      public override bool IsDataAvailable
      {
         // When no InventoryEvent rows exist the host may close this plugin's panel.
         get { return CheckForData(typeof(InventoryEvent)); }
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// When each plugin is loaded, the host will call "LoadPlugin()".
      /// The plugin is not loaded when running as the reprint console.
      /// </summary>
      public bool LoadPlugin()
      {
          // Returning false keeps the host from loading this plugin at all in the reprint console.
          if (GeneralPreferences.RunAsReprintConsole)
          {
              return false;
          }

         return true;
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// Populates the grid of the main window.
      /// </summary>
      public void Populate()
      {
         m_main.PopulateGrid();
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// (IViewerPlugin : Protected)
      /// The user can cause Populate() to be called by clicking a selector appearing
      /// in the selector menu.  The Tag is the value we specify when adding a menu
      /// selection, and must be cast back to the type we called it.
      /// </summary>
      public void Populate( NavBarItem item)
      {
          try
          {
              // The tag must be an InventoryEventFilterTypes value, as set by CreateNavBarLinkItem
              // in InitializeGroup.
              CurrentFilterType = (InventoryEventFilterTypes)item.Tag;

              // A custom view hides the time-span selector; every other view shows it.
              if (CurrentFilterType == InventoryEventFilterTypes.Custom)
              {
                  CallSetTimespanVisible(false);
              }
              else
              {
                  CallSetTimespanVisible(true);
              }

              // The grid is only reloaded when the host grants focus to this plugin; otherwise
              // only the filter and time-span state change.
              if (CallGetFocus())
              {
                  Populate();
              }
          }
          catch { }
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// The system calls this function to cause the data for the plugin to be refreshed.
      /// </summary>
      public void Refresh( bool backgroundRefresh)
      {
         m_main.RefreshGrid();
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// The system can "close" the plugin panel if the dock window is dynamically hidden
      /// for any reason.  This is when the host calls this function.
      /// </summary>
      public void Close()
      {
         // State is saved on close so the grid layout survives hiding the dock window.
         m_main.SaveState();
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// (IViewerPlugin : Protected)
      /// InitializeGroup() causes the selectors to appear in the created selector menu.
      /// CreateNavBarLinkItem() will call "OnLinkClicked()" when the menu item is clicked.
      /// </summary>
      public void InitializeGroup()
      {
         NavBarLinkEventHandler handler = new NavBarLinkEventHandler( OnLinkClicked);
         // The numbers are image indexes for the selector icons; the order of these calls sets the
         // order of the selectors in the menu.
         CreateNavBarLinkItem(InventoryEventFilterTypes.All, 5, handler);
         CreateNavBarLinkItem(InventoryEventFilterTypes.GroupByDescription, 17, handler);
         CreateNavBarLinkItem(InventoryEventFilterTypes.Custom, 0, handler);
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// (IViewerPlugin : Protected)
      /// </summary>
      void OnLinkClicked(object sender, NavBarLinkEventArgs e)
      {
         NavBarItem item = sender as NavBarItem;
         // Clicks raised by anything other than a NavBarItem are ignored.
         if (item == null) { return;}
         Populate( item);
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// The property "Name" is used by the host to insert into the title string 
      /// when the main window becomes visible.  Also "Name" is used in a "prefix" 
      /// position in the selector menu names.
      /// </summary>
      public override string Name
      {
         // The product name prefixes the caption, e.g. "<product>: <inventory events>", and it is
         // rebuilt on every read so it follows the current language.
         get { return Support.ProductNamePrinterMaestro + @": " + BtStrings.IDS_INVENTORY_EVENTS; }
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// The key under which this plugin is registered.
      /// </summary>
      public string RegistryKey
      {
          // This literal must match the subkey used in RegistryPath.
          get { return "Inventory Events"; }
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// The host refers to this property in several situations, most often to
      /// enable the menu item to toggle. for the built-in viewers, it refers to
      /// the "order" in which the plugins will appear.
      /// </summary>
      public int SortPriority
      {
         get { return 5; }
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// The name of the details window as it appears in the menu.
      /// </summary>
      public string DetailsMenuName
      {
          // The menu entry and the details banner share the same resource string.
          get { return Resources.IDS_SELECTED_INVENTORY_EVENTS_DETAILS;}
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// This is the banner that appears on the detail window when focus is switched to the
      /// details window by selecting that item from the menubar.
      /// </summary>
      public string DetailsName
      {
        get { return Resources.IDS_SELECTED_INVENTORY_EVENTS_DETAILS; }
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// If preview is supported, put the name of the preview here, otherwise return empty string.
      /// </summary>
      public string PreviewMenuName
      {
          // An empty string tells the host there is no preview.
          get { return "";}
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// If preview is supported, put the name of the preview here, otherwise return empty string.
      /// </summary>
      public string PreviewName
      {
          get { return "";}
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// Return the object to which the scroll notifications should be linked.
      /// </summary>
      public Control MainControl
      {
         get { return m_main;}
      }

      /// <summary>
      /// (IViewerPlugin : Implemented)
      /// Return the name of the Active View (i.e. All, By Item, Custom, etc.)
      /// </summary>
      public string CurrentFilterName
      {
         get { return GetViewTitleName(CurrentFilterType); }
      }

      /// <summary>
      /// (IViewerPlugin : implemented)
      /// Return the object to which the detail notifications should be linked.
      /// </summary>
      public Control DetailControl
      {
         get { return m_details; }
      }

      /// <summary>
      /// (IViewerPlugin : implemented)
      /// This plugin has no preview control.
      /// </summary>
      public Control PreviewControl  
      {
         get { return null; }
      }

      #region Localization

      /// <summary>
      /// Updates the captions of the navigation group and its selectors for the current culture.
      /// </summary>
      /// <param name="culture"></param>
      public void Localize(System.Globalization.CultureInfo culture)
      {
         try
         {
            // Captions are re-read from resources on every call so a language switch takes effect
            // without rebuilding the group.
            m_navBarGroup.Caption = Name;

            foreach (NavBarItemLink link in m_navBarGroup.ItemLinks)
            {
               // Each link's tag is the filter value that was passed when the link was created, so
               // its caption can be recomputed from that value.
               link.Item.Caption = GetViewSelectorName((InventoryEventFilterTypes)link.Item.Tag);
            }
         }
         catch { }
      }

      /// <summary>
      /// This plugin does not cache strings from the resource manager, so there is nothing to do here.
      /// </summary>
      public void NonResourceManagerLocalize()
      {
      }

      #endregion

      #region Explicit Interface Implementation

      /// <summary>
      /// These explicit implementations forward the interface members to the base class so host
      /// calls reach the shared plugin machinery.
      /// </summary>
      void IViewerPlugin.UpdatePanelNames()
      {
         base.UpdatePanelNames();
      }

      TimeSpans IViewerPlugin.CurrentTimeSpan
      {
         get { return CurrentTimeSpan; }
         set { CurrentTimeSpan = value; }
      }

      DevExpress.XtraNavBar.NavBarGroup IViewerPlugin.NavGroup
      {
         get { return base.NavGroup; }
      }

      PluginControl IViewerPlugin.MyPluginControl
      {
         get { return base.MyPluginControl; }
         set { MyPluginControl = value; }
      }

      event QueryConnections IViewerPlugin.QueryConnections
      {
         add { base.QueryConnections += value; }
         remove { base.QueryConnections -= value; }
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
