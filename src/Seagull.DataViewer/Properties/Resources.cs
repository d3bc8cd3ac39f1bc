using System.Drawing;
using System.Resources;

namespace Seagull.DataViewer.Properties
{
	/// <summary>
	/// The viewer's images, icon and texts (Properties/Resources.resx); public for the programs and plug-ins.
	/// </summary>
	public class Resources
	{
		private static ResourceManager resourceMan;

		public static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("Seagull.DataViewer.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		public static Bitmap Clear => (Bitmap)ResourceManager.GetObject("Clear");
		public static Bitmap Information => (Bitmap)ResourceManager.GetObject("Information");
		public static Bitmap Print => (Bitmap)ResourceManager.GetObject("Print");
		public static Bitmap PrintCancel => (Bitmap)ResourceManager.GetObject("PrintCancel");
		public static Bitmap PrintComplete => (Bitmap)ResourceManager.GetObject("PrintComplete");
		public static Bitmap PrintError => (Bitmap)ResourceManager.GetObject("PrintError");
		public static Bitmap PrintPause => (Bitmap)ResourceManager.GetObject("PrintPause");
		public static Bitmap PrintStart => (Bitmap)ResourceManager.GetObject("PrintStart");
		public static Bitmap PrintUnknown => (Bitmap)ResourceManager.GetObject("PrintUnknown");
		public static Bitmap Zoom => (Bitmap)ResourceManager.GetObject("Zoom");
		public static Bitmap RepeatHS => (Bitmap)ResourceManager.GetObject("RepeatHS");
		public static Bitmap ReprintConsole => (Bitmap)ResourceManager.GetObject("ReprintConsole");
		public static Icon ReprintConsole_Icon => (Icon)ResourceManager.GetObject("ReprintConsole_Icon");
		internal static string ProductNameSuite => ResourceManager.GetString("ProductNameSuite");
		internal static string ProductNamePrinterMonitor => ResourceManager.GetString("ProductNamePrinterMonitor");
		internal static string ProductNameSecurity => ResourceManager.GetString("ProductNameSecurity");
		internal static string RequiredEdition => ResourceManager.GetString("RequiredEdition");
		internal static string About => ResourceManager.GetString("About");
		internal static string View => ResourceManager.GetString("View");
		internal static string Connecting => ResourceManager.GetString("Connecting");
		internal static string Connected => ResourceManager.GetString("Connected");
		internal static string NotConnected => ResourceManager.GetString("NotConnected");
		internal static string NoDataService => ResourceManager.GetString("NoDataService");
		internal static string NoDatabase => ResourceManager.GetString("NoDatabase");
	}
}
