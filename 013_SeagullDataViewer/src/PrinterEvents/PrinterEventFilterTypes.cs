/*
 * Declares the views that the printer-events plugin offers.
 */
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

using Seagull.DataViewer.Maestro.Properties;

namespace Seagull.DataViewer.PrinterEvents
{
   /// <summary>
   /// The values run from None as 0 to Custom as 4, so a field of this type is None by default.
   /// </summary>
   public enum PrinterEventFilterTypes
   {
      None,
      All,
      EventsByPrinter,
      EventsByComputerAndPrinter,
      Custom
   }
}
