/*
 * Declares the delegate type for notifications that carry a single inventory event, matching the
 * signature of the plugin's focused-event handler.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Bands;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;

using Seagull.BtSystem;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Reprint.Support;
using Seagull.BtSystem.UI;

using Seagull.DataViewer;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.UI;
using Seagull.DataViewer.Maestro.Properties;

namespace Seagull.DataViewer.InventoryEvents
{
   /// <summary>
   /// The plugin's handler passes the event on to the details pane, which shows an empty list when
   /// the event is null.
   /// </summary>
   public delegate void InventoryEventHandler( object sender, InventoryEvent inventoryEvent);
}
