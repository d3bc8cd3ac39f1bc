using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace Maestro
{
	public static class PrinterUtility
	{
		public enum PrinterStatusSeverity
		{
			None,
			Soft,
			Hard
		}

		// Bits of the printer status (spooler PRINTER_STATUS_*) and of the extended status.
		const uint StatusPaused = 0x1;
		const uint StatusOffline = 0x80;
		const uint StatusPrinting = 0x400;
		const uint ExtendedSeverityError = 0x80000000;
		const uint ExtendedSeverityWarning = 0x40000000;

		/// <summary>
		/// This computer's GUID, kept in Root:Settings "Computer GUID" and made on first use.
		/// </summary>
		public static string GetLocalComputerGuid()
		{
			using (RegistryKey key = RegistryUtility.CreateKey("Root:Settings"))
			{
				string guid = RegistryUtility.GetString(key, "Computer GUID", null);
				if (guid == null)
				{
					guid = Guid.NewGuid().ToString("B");
					key.SetValue("Computer GUID", guid);
				}
				return guid;
			}
		}

		/// <summary>
		/// The name the spooler knows a local printer by: on a cluster it is qualified with the
		/// cluster's name.
		/// </summary>
		public static string PrinterPath(string printerName)
		{
			return ComputerUtility.IsClustered() ? "\\\\" + ComputerUtility.ComputerName + "\\" + printerName : printerName;
		}

		/// <summary>
		/// "\\SERVER\Printer" gives "Printer"; a name without a server is returned as it is.
		/// </summary>
		public static string StripComputerName(string printerName)
		{
			if (printerName != null && printerName.StartsWith("\\\\"))
			{
				int separator = printerName.IndexOf('\\', 2);
				if (separator > 0)
					return printerName.Substring(separator + 1);
			}
			return printerName;
		}

		public static void PrintTestPage(string printerName)
		{
			using (Process.Start("rundll32.exe", "printui.dll,PrintUIEntry /k /n \"" + PrinterPath(printerName) + "\""))
			{
			}
		}

		public static PrinterStatusSeverity GetPrinterStatusSeverity(uint extendedStatusFlags)
		{
			if ((extendedStatusFlags & ExtendedSeverityError) != 0)
				return PrinterStatusSeverity.Hard;
			if ((extendedStatusFlags & ExtendedSeverityWarning) != 0)
				return PrinterStatusSeverity.Soft;
			return PrinterStatusSeverity.None;
		}

		public static bool IsPrinterStatusOffline(uint statusFlags)
		{
			return (statusFlags & StatusOffline) != 0;
		}

		public static bool IsPrinterStatusPaused(uint statusFlags)
		{
			return (statusFlags & StatusPaused) != 0;
		}

		public static bool IsPrinterStatusPrinting(uint statusFlags)
		{
			return (statusFlags & StatusPrinting) != 0;
		}
	}
}
