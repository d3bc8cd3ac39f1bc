using System.Drawing;
using System.Resources;

namespace EventSystem.Configuration.Properties
{
	internal class Resources
	{
		static ResourceManager resourceManager;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceManager == null)
					resourceManager = new ResourceManager("EventSystem.Configuration.Properties.Resources", typeof(Resources).Assembly);
				return resourceManager;
			}
		}

		internal static string filterFieldSeverity { get { return ResourceManager.GetString("filterFieldSeverity"); } }
		internal static string filterFieldCategory { get { return ResourceManager.GetString("filterFieldCategory"); } }
		internal static string filterFieldMessage { get { return ResourceManager.GetString("filterFieldMessage"); } }
		internal static string filterFieldMessageID { get { return ResourceManager.GetString("filterFieldMessageID"); } }
		internal static string filterFieldMessageName { get { return ResourceManager.GetString("filterFieldMessageName"); } }
		internal static string filterFieldComputerName { get { return ResourceManager.GetString("filterFieldComputerName"); } }
		internal static string filterFieldComputerIPAddress { get { return ResourceManager.GetString("filterFieldComputerIPAddress"); } }
		internal static string filterFieldPrinterName { get { return ResourceManager.GetString("filterFieldPrinterName"); } }
		internal static string filterFieldPrinterPort { get { return ResourceManager.GetString("filterFieldPrinterPort"); } }
		internal static string filterFieldPrinterModel { get { return ResourceManager.GetString("filterFieldPrinterModel"); } }
		internal static string filterFieldPrinterDriverVersion { get { return ResourceManager.GetString("filterFieldPrinterDriverVersion"); } }
		internal static string filterFieldPrinterStatus { get { return ResourceManager.GetString("filterFieldPrinterStatus"); } }
		internal static string filterFieldPrinterLocation { get { return ResourceManager.GetString("filterFieldPrinterLocation"); } }
		internal static string filterFieldPrinterComment { get { return ResourceManager.GetString("filterFieldPrinterComment"); } }
		internal static string filterFieldJobStatus { get { return ResourceManager.GetString("filterFieldJobStatus"); } }
		internal static string filterFieldJobID { get { return ResourceManager.GetString("filterFieldJobID"); } }
		internal static string filterFieldJobUser { get { return ResourceManager.GetString("filterFieldJobUser"); } }
		internal static string filterFieldJobName { get { return ResourceManager.GetString("filterFieldJobName"); } }
		internal static string filterFieldJobTotalPages { get { return ResourceManager.GetString("filterFieldJobTotalPages"); } }
		internal static string filterFieldJobPagesPrinted { get { return ResourceManager.GetString("filterFieldJobPagesPrinted"); } }
		internal static string filterFieldJobPriority { get { return ResourceManager.GetString("filterFieldJobPriority"); } }
		internal static string filterFieldInventoryDescription { get { return ResourceManager.GetString("filterFieldInventoryDescription"); } }
		internal static string filterFieldInventoryPartNumber { get { return ResourceManager.GetString("filterFieldInventoryPartNumber"); } }
		internal static string filterFieldInventoryNotes { get { return ResourceManager.GetString("filterFieldInventoryNotes"); } }
		internal static string filterFieldInventoryType { get { return ResourceManager.GetString("filterFieldInventoryType"); } }
		internal static string filterFieldInventoryCategory { get { return ResourceManager.GetString("filterFieldInventoryCategory"); } }
		internal static string filterFieldInventoryUsage { get { return ResourceManager.GetString("filterFieldInventoryUsage"); } }
		internal static string filterFieldUserDefined { get { return ResourceManager.GetString("filterFieldUserDefined"); } }

		internal static Icon ErrorIcon { get { return (Icon)ResourceManager.GetObject("ErrorIcon"); } }
		internal static Icon WarningIcon { get { return (Icon)ResourceManager.GetObject("WarningIcon"); } }
		internal static Icon InformationIcon { get { return (Icon)ResourceManager.GetObject("InformationIcon"); } }
		internal static Icon Exclamation { get { return (Icon)ResourceManager.GetObject("Exclamation"); } }
		internal static Icon Checkbox { get { return (Icon)ResourceManager.GetObject("Checkbox"); } }
	}
}
