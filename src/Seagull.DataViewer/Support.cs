using DevExpress.Utils;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.DataViewer
{
	/// <summary>
	/// Product names the views show, and the look the viewer gives its tooltips.
	/// </summary>
	public static class Support
	{
		public static string ProductNameBarTender
		{
			get { return BtStrings.IDS_BARTENDER; }
		}

		public static string ProductNameBarTenderSuite
		{
			get { return string.Format(Properties.Resources.ProductNameSuite, BtStrings.IDS_BARTENDER); }
		}

		public static string ProductNamePrinterMaestro
		{
			get { return Properties.Resources.ProductNamePrinterMonitor; }
		}

		public static string ProductNameSecurityCenter
		{
			get { return Properties.Resources.ProductNameSecurity; }
		}

		/// <summary>
		/// Indents the body lines of a tooltip under its title.
		/// </summary>
		public static void CustomizeSuperTip(SuperToolTip tip)
		{
			if (tip == null)
				return;
			foreach (ToolTipItem item in tip.Items)
			{
				if (!(item is ToolTipTitleItem))
					item.LeftIndent = 6;
			}
		}
	}
}
