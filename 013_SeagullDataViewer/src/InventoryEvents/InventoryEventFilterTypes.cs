/*
 * Declares the views that the inventory-events plugin offers, along with two parameterless
 * delegates: one returns a print job and the other a print job summary.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraNavBar;

using Seagull.BtSystem;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Reprint.Support;

using Seagull.DataViewer;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.Maestro.Properties;

namespace Seagull.DataViewer.InventoryEvents
{
   internal delegate PrintJob DelegatePrintJobRet();
   internal delegate PrintJobSummary DelegatePrintJobSummaryRet();

   /// <summary>
   /// The plugin stores these values in the Tag of each selector item and casts the Tag back when a
   /// link is clicked and when captions are localized. Custom hides the time span selector, and
   /// None gets no selector item.
   /// </summary>
   public enum InventoryEventFilterTypes
   {
      None,
      All,
      GroupByDescription,
      Custom
   }
}
