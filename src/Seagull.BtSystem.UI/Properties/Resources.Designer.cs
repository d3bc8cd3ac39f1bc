using System.Drawing;
using System.Resources;

namespace Seagull.BtSystem.UI.Properties
{
	/// <summary>
	/// Strongly typed access to the images and icons shared by the programs (Properties/Resources.resx).
	/// </summary>
	public class Resources
	{
		private static ResourceManager resourceMan;

		public static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("Seagull.BtSystem.UI.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		public static Bitmap DatabaseBanner => (Bitmap)ResourceManager.GetObject("DatabaseBanner");
		public static Bitmap OverviewFrame_Image => (Bitmap)ResourceManager.GetObject("OverviewFrame_Image");
		public static Bitmap Connect_Existing_LogDB => (Bitmap)ResourceManager.GetObject("Connect_Existing_LogDB");
		public static Bitmap Information_hires => (Bitmap)ResourceManager.GetObject("Information_hires");
		public static Bitmap error_hires => (Bitmap)ResourceManager.GetObject("error_hires");
		public static Bitmap CopyButton => (Bitmap)ResourceManager.GetObject("CopyButton");
		public static Bitmap CopyRowButton => (Bitmap)ResourceManager.GetObject("CopyRowButton");
		public static Bitmap SaveButton => (Bitmap)ResourceManager.GetObject("SaveButton");
		public static Bitmap Warning => (Bitmap)ResourceManager.GetObject("Warning");
		public static Bitmap error => (Bitmap)ResourceManager.GetObject("error");
		public static Icon Database_Setup => (Icon)ResourceManager.GetObject("Database_Setup");
	}
}
