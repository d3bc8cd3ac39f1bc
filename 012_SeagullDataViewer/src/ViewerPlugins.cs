/*
 * Holds one plugin: the print-job viewer normally, or the reprint plugin when running as the
 * reprint console.
 */
using System.Collections.Generic;
using Seagull.DataViewer.BarTender.Reprint;


namespace Seagull.DataViewer
{
	public class ViewerPlugins : List<IViewerPlugin>, IViewerPlugins
	{
		public ViewerPlugins()
			: base( 1 )
		{
			if ( !GeneralPreferences.RunAsReprintConsole )
			{
				this.Add( new ViewerPlugin() );
			}

			if ( GeneralPreferences.RunAsReprintConsole )
			{
				this.Add( new ReprintPlugin() );
			}
		}
	}
}
