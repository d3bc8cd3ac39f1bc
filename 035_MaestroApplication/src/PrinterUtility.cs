using System;
using System.Diagnostics;
using System.Drawing.Printing;

namespace Maestro.Application
{
    /// <summary>
    /// This computer's printers as the console sees them, and the Windows printer dialogs and
    /// wizards. Printer names are the rows' FullPrinterName, "\\COMPUTER\Printer".
    /// </summary>
    public static class PrinterUtility
    {
        public static string GetLocalComputerGuid()
        {
            return Maestro.PrinterUtility.GetLocalComputerGuid();
        }

        public static bool IsComputerLocal(string computerName)
        {
            return String.Equals(computerName, Program.ComputerName, StringComparison.OrdinalIgnoreCase)
                || String.Equals(computerName, ComputerUtility.NodeComputerName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A printer of this computer (not a connection to another computer's printer).
        /// </summary>
        public static bool IsPrinterLocal(string printerName)
        {
            return IsComputerLocal(GetComputerName(printerName));
        }

        /// <summary>
        /// A printer this computer can print to: its own, or one it is connected to.
        /// </summary>
        public static bool IsPrinterConnected(string printerName)
        {
            if (IsPrinterLocal(printerName))
                return true;
            try
            {
                using (new DriverInteropLibrary.Printer(printerName))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsDefaultPrinter(string printerName)
        {
            string defaultPrinter = new PrinterSettings().PrinterName;
            return String.Equals(defaultPrinter, printerName, StringComparison.OrdinalIgnoreCase)
                || (IsPrinterLocal(printerName) && String.Equals(defaultPrinter, Maestro.PrinterUtility.StripComputerName(printerName), StringComparison.OrdinalIgnoreCase));
        }

        public static void PrinterProperties(string printerName)
        {
            PrintUI("/p /n \"" + printerName + "\"");
        }

        public static void PrinterQueue(string printerName)
        {
            PrintUI("/o /n \"" + printerName + "\"");
        }

        public static void PrintingPreferences(string printerName)
        {
            PrintUI("/e /n \"" + printerName + "\"");
        }

        public static void ServerProperties(string computerName)
        {
            PrintUI("/s /c \\\\" + computerName);
        }

        public static void AddPrinterWizard(string computerName)
        {
            PrintUI("/il /c \\\\" + computerName);
        }

        public static void AddDriverWizard(string computerName)
        {
            PrintUI("/id /c \\\\" + computerName);
        }

        public static void PrintersFolder(string computerName)
        {
            Start("explorer.exe", IsComputerLocal(computerName) ? "shell:PrintersFolder" : "\\\\" + computerName + "\\Printers");
        }

        private static string GetComputerName(string printerName)
        {
            if (printerName != null && printerName.StartsWith("\\\\"))
            {
                int separator = printerName.IndexOf('\\', 2);
                if (separator > 0)
                    return printerName.Substring(2, separator - 2);
            }
            return Program.ComputerName;
        }

        private static void PrintUI(string arguments)
        {
            Start("rundll32.exe", "printui.dll,PrintUIEntry " + arguments);
        }

        // The Windows printer user interface; a host without it only traces the failure.
        private static void Start(string program, string arguments)
        {
            try
            {
                using (Process.Start(program, arguments))
                {
                }
            }
            catch (Exception e)
            {
                if (TraceControl.TraceLevelSwitch.TraceError)
                    Trace.TraceError("PrinterUtility  Cannot start {0} {1}   Exception message: {2}\n", program, arguments, e.Message);
            }
        }
    }
}
