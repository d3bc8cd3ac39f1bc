/*
 * Builds the viewer's plugin list at construction: unless running as the reprint console, it adds
 * three plugins in a fixed order; otherwise the list stays empty.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraNavBar;
using DevExpress.Utils;
using DevExpress.XtraEditors;

using Seagull.BtSystem;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.ProductSupport;
using static Seagull.DataViewer.Support;
using Seagull.DataViewer.BinarySupport;
using Seagull.DataViewer.Archive;
using Seagull.DataViewer.About;
using Seagull.Support;

namespace Seagull.DataViewer
{
    /// <summary>
    /// Contains a list of plugins to act on
    /// </summary>
    public class ViewerPlugins : List<IViewerPlugin>, IViewerPlugins
    {
        /// <summary>
        /// The capacity of 3 only presizes storage for the three plugins added below; it does not
        /// cap the list.
        /// </summary>
        public ViewerPlugins()
            : base(3)
        {
            if (!GeneralPreferences.RunAsReprintConsole)
            {
                // The order of these Add calls is the order in which the plugins appear in the
                // list.
                Add(new Seagull.DataViewer.MaestroJobs.MaestroJobsPlugin());
                Add(new Seagull.DataViewer.PrinterEvents.PrinterEventsPlugin());
                Add(new Seagull.DataViewer.InventoryEvents.InventoryEventsPlugin());
            }
        }
    }
}
