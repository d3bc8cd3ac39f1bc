/*
 * Stores and reads per-view layout strings in the registry, under a key path built from the view
 * name, with each value name suffixed by a version number so values saved under another version
 * are not read. The report control and docking pane property exchanges both go through the shared
 * string load and save methods. Clearing deletes the same versioned value.
 */
using Microsoft.Win32;

namespace Maestro.Application
{
	public sealed class ViewSettings
	{
		/// <summary>
		/// Raising this number makes all earlier saved layouts unreadable, since the key name
		/// "Columns" is looked up as "Columns.7".
		/// </summary>
		const int CurrentVersion = 7;

		public const string DefaultView = "{default}";
		public const string CurrentView = "{current}";

		public static bool LoadViewString(string viewName, string keyName, out string value)
		{
			using (RegistryKey key = RegistryUtility.OpenKey("UserRoot:Views\\" + viewName))
			{
				if (key != null)
				{
					string versionKeyName = keyName + "." + CurrentVersion;

					value = key.GetValue(versionKeyName) as string;
					// An empty string counts as not found, so callers act as if nothing was saved.
					if (value != null && value.Length > 0) 
						return true;
				}

				// Reached when the key is missing, or when the value is missing, empty or not a
				// string.
				value = null;
			}

			return false;
		}
		
		public static void SaveViewString(string viewName, string keyName, string value)
		{
			using (RegistryKey key = RegistryUtility.CreateKey("UserRoot:Views\\" + viewName))
			{
				string versionKeyName = keyName + "." + CurrentVersion;

				key.SetValue(versionKeyName, value);
			}
		}

		public static bool LoadViewProperties(string viewName, string keyName, XtremeReportControl.PropExchange propExchange)
		{
			string value;

			if (LoadViewString(viewName, keyName, out value)) 
			{
				propExchange.Value = value;
			
				return true;
			}
		
			return false;
		}

		public static void SaveViewProperties(string viewName, string keyName, XtremeReportControl.PropExchange propExchange)
		{
			// The exchange's value is saved in its string form.
			string value = propExchange.Value.ToString();

			SaveViewString(viewName, keyName, value);
		}

		public static bool LoadViewProperties(string viewName, string keyName, XtremeDockingPane.PropExchange propExchange)
		{
			string value;

			if (LoadViewString(viewName, keyName, out value)) 
			{
				propExchange.Value = value;
				
				return true;
			}
		
			return false;
		}

		public static void SaveViewProperties(string viewName, string keyName, XtremeDockingPane.PropExchange propExchange)
		{
			string value = propExchange.Value.ToString();

			SaveViewString(viewName, keyName, value);
		}

		public static void ClearViewProperties(string viewName, string keyName)
		{
			using (RegistryKey key = RegistryUtility.OpenKey("UserRoot:Views\\" + viewName, true))
			{
				if (key != null)
				{
					string versionKeyName = keyName + "." + CurrentVersion;

					// Passing false means no exception is thrown if the value does not exist.
					key.DeleteValue(versionKeyName, false);
				}
			}
		}
	}
}
