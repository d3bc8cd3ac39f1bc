/*
 * Declares the views that the print-jobs plugin offers, two parameterless delegates that return a
 * print job or a print job summary, and the handler type for notifications about one job.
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

using Seagull.BtSystem;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Reprint.Support;
using Seagull.BtSystem.BtStringResources;

using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.UI;
using Seagull.DataViewer.Maestro.Properties;

namespace Seagull.DataViewer.MaestroJobs
{
   internal delegate PrintJob DelegatePrintJobRet();
   internal delegate PrintJobSummary DelegatePrintJobSummaryRet();

   /// <summary>
   /// GetViewSelectorName maps each value to a caption. InitializeGroup creates a selector link for
   /// every value except None.
   /// </summary>
   public enum MaestroJobFilterTypes
   {
      None,
      All,
      JobsWithErrors,
      JobsWithWarnings,
      JobsByComputer,
      JobsByComputerAndPrinter,
      Custom
   }

   /// <summary>
   /// This is the signature of the main grid's FocusedRowChanged event, which the plugin uses to
   /// reload the details pane.
   /// </summary>
   public delegate void MaestroJobHandler( object sender, MaestroJob job);
}
