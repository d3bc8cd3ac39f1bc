using System;

using EventSystem.Configuration.Properties;

namespace EventSystem.Configuration
{
	/// <summary>
	/// MessageVariables is simply a collection of helper functions to translate between
	/// message variable names and the name on the GUI_WIZARD dialog.
	/// </summary>
	internal class MessageVariables
	{
		// Only the GUI uses this class, so we mark as internal to make unit testing easier (InternalsVisibleTo).
		internal struct VariableName
		{
			internal VariableName (string variable, string name)
			{
				Variable = variable;
				Name = name;
			}
			public string Variable;
			public string Name;
		}
		
		/// <summary>
		/// Order is the order the GUI lists the variables in. Each Name comes from the resource
		/// strings, so it follows the UI culture, while Variable stays the fixed key used in the
		/// routing XML. "XML" is the one entry whose label is not localized.
		/// </summary>
		public static readonly VariableName[] VariableNames = 
			new VariableName[] { new VariableName("Severity", Resources.filterFieldSeverity),
								 new VariableName("Category", Resources.filterFieldCategory),
                                 new VariableName("XML", "XML"),
								 new VariableName("Message", Resources.filterFieldMessage),
								 new VariableName("Message.ID", Resources.filterFieldMessageID),
								 new VariableName("Message.Name", Resources.filterFieldMessageName),
								 new VariableName("Computer.Name", Resources.filterFieldComputerName),
								 new VariableName("Computer.IPAddress", Resources.filterFieldComputerIPAddress),
								 new VariableName("Printer.Name", Resources.filterFieldPrinterName),
								 new VariableName("Printer.Port", Resources.filterFieldPrinterPort),
								 new VariableName("Printer.Model", Resources.filterFieldPrinterModel),
								 new VariableName("Printer.DriverVersion", Resources.filterFieldPrinterDriverVersion),
								 new VariableName("Printer.Status", Resources.filterFieldPrinterStatus),
								 new VariableName("Printer.Location", Resources.filterFieldPrinterLocation),
								 new VariableName("Printer.Comment", Resources.filterFieldPrinterComment),
								 new VariableName("Job.Status", Resources.filterFieldJobStatus),
								 new VariableName("Job.ID", Resources.filterFieldJobID),
								 new VariableName("Job.User", Resources.filterFieldJobUser),
								 new VariableName("Job.Name", Resources.filterFieldJobName),
								 new VariableName("Job.TotalPages", Resources.filterFieldJobTotalPages),
								 new VariableName("Job.PagesPrinted", Resources.filterFieldJobPagesPrinted),
								 new VariableName("Job.Priority", Resources.filterFieldJobPriority),
								 new VariableName("Inventory.Description", Resources.filterFieldInventoryDescription),
								 new VariableName("Inventory.PartNumber", Resources.filterFieldInventoryPartNumber),
								 new VariableName("Inventory.Notes", Resources.filterFieldInventoryNotes),
								 new VariableName("Inventory.Type", Resources.filterFieldInventoryType),
								 new VariableName("Inventory.Category", Resources.filterFieldInventoryCategory),
								 new VariableName("Inventory.Usage", Resources.filterFieldInventoryUsage),
								 new VariableName("UserDefined", Resources.filterFieldUserDefined) };

		/// <summary>
		/// Private constructor: the class only holds static lookups and is never instantiated.
		/// </summary>
		private MessageVariables()
		{
		}
		
		/// <summary>
		/// Translates a variable to the display name on the GUI.
		/// </summary>
		/// <param name="variable"></param>
		/// <returns>The display name, or null if the variable is not found</returns>
		public static string VariableToName(string variable)
		{
			// Linear search over a small fixed table; the first match wins. A null or unknown
			// variable yields null, so callers must handle a missing label.
			foreach (VariableName variableName in VariableNames)
			{
				if (variableName.Variable == variable)
				{
					return variableName.Name;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Translates a display name to the variable equivalent.
		/// </summary>
		/// <param name="name"></param>
		/// <returns>The variable, or null if the variable is not found</returns>
		public static string NameToVariable(string name)
		{
			// Matching is by exact, case-sensitive localized text, so a name saved under another
			// UI culture will not match and null is returned. If two resources ever held the same
			// text, the earlier entry would shadow the later one.
			foreach (VariableName variableName in VariableNames)
			{
				if (variableName.Name == name)
				{
					return variableName.Variable;
				}
			}
			
			return null;
		}
	}
}
