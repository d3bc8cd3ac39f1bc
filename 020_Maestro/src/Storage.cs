using System;
using System.IO;

namespace Maestro
{
	/// <summary>
	/// Where the product keeps its settings and files.
	/// </summary>
	public static class Storage
	{
		// Database Connection value that selects the local store.
		public const string LocalConnectionString = "local:";

		public static class Registry
		{
			public const string RootName = "SOFTWARE\\Maestro";
			// Printer data key that holds the printer's GUID.
			public const string PrinterSubKey = "Maestro";
		}

		public static class Directory
		{
			private static string Root
			{
				get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Maestro"); }
			}

			public static string Logs
			{
				get { return Path.Combine(Root, "Logs"); }
			}

			public static string Transfer
			{
				get { return Path.Combine(Root, "Transfer"); }
			}
		}
	}
}
