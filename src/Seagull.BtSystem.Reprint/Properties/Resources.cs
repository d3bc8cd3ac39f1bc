using System.Resources;

namespace Seagull.BtSystem.Reprint.Properties
{
	/// <summary>
	/// The texts of the reprint dialogs (Properties/Resources.resx).
	/// </summary>
	internal static class Resources
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("Seagull.BtSystem.Reprint.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static string Severity => ResourceManager.GetString("Severity");
		internal static string Message => ResourceManager.GetString("Message");
		internal static string Application => ResourceManager.GetString("Application");
		internal static string Computer => ResourceManager.GetString("Computer");
		internal static string ReprintResults => ResourceManager.GetString("ReprintResults");
		internal static string ReprintValidation => ResourceManager.GetString("ReprintValidation");
		internal static string ContinueReprint => ResourceManager.GetString("ContinueReprint");
		internal static string ValidationEnforced => ResourceManager.GetString("ValidationEnforced");
		internal static string Cancel => ResourceManager.GetString("Cancel");
		internal static string AllLabels => ResourceManager.GetString("AllLabels");
		internal static string NoDataService => ResourceManager.GetString("NoDataService");
		internal static string OtherDatabase => ResourceManager.GetString("OtherDatabase");
	}
}
