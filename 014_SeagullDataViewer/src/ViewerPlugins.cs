using System.Collections.Generic;

namespace Seagull.DataViewer
{
    /// <summary>
    /// This is derived from List&lt;&gt;
    /// </summary>
    public class ViewerPlugins : List<IViewerPlugin>, IViewerPlugins
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ViewerPlugins()
            : base(1)
        {
            // The list is left empty when the reprint console hosts the viewer, so the message
            // browser never appears there. Its capacity of one covers the single plugin it can
            // hold.
            if (!GeneralPreferences.RunAsReprintConsole)
            {   //only show in viewer if Reprint console isn't hosting it
                this.Add(new ViewerPlugin());
            }
        }
    }
}
