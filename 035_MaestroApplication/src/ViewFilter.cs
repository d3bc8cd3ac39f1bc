/*
 * Maintains a map from printer GUID to filter state, queried by printer or by job, with one shared
 * instance. UpdatePrinterFilterState rebuilds the map under a lock. With LocalPrintersOnly off the
 * map stays empty, so every lookup yields Normal. With it on, printers on other computers are
 * Blocked unless their full name matches a printer installed on this machine. The
 * LocalPrintersOnly setting is loaded from and saved to the registry, and a change affects lookups
 * only after the map is rebuilt.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Diagnostics;
using System.Drawing.Printing;

namespace Maestro.Application
{
    public class ViewFilter
    {

        /// <summary>
        /// The shared instance, created once by the static constructor.
        /// </summary>
        private static readonly ViewFilter _instance;
    
        public static ViewFilter Instance
        {
            get { return _instance; }
        }

        public enum FilterState
        {
            Normal,
            Blocked,
            Hidden
        };

        private bool _localPrintersOnly;
        /// <summary>
        /// Read only by UpdatePrinterFilterState, so setting it leaves current lookups unchanged
        /// until the map is rebuilt.
        /// </summary>
        public bool LocalPrintersOnly
        {
            get { return _localPrintersOnly; }
            set { _localPrintersOnly = value; }
        }

        private Dictionary<string, FilterState> _filterMap = new Dictionary<string, FilterState>();

        /// <summary>
        /// Guards the map so that lookups never see a rebuild half-done.
        /// </summary>
        private object filterMapSync = new object();

        static ViewFilter()
        {
            _instance = new ViewFilter();
        }

        public ViewFilter()
        {
        }

        /// <summary>
        /// A GUID missing from the map, which includes every GUID while the filter is off, yields
        /// Normal.
        /// </summary>
        public FilterState GetPrinterFilterState(string printerGuid)
        {
            FilterState filterState;
            
            lock (filterMapSync)
            {
                if (_filterMap.TryGetValue(printerGuid, out filterState))
                {
                    return filterState;
                }
            }
            return FilterState.Normal;
        }

        /// <summary>
        /// A job takes the state of its printer; a job that DataManager cannot find yields Normal.
        /// </summary>
        public FilterState GetJobFilterState(string jobGuid)
        {
            var row = DataManager.Instance.FindJob(jobGuid);
            if (row != null)
            {
                return GetPrinterFilterState(row.PrinterGuid);
            }

            return FilterState.Normal;
        }

        public void UpdatePrinterFilterState()
        {
            lock (filterMapSync)
            {
                // Cleared first, so with LocalPrintersOnly off the map stays empty.
                _filterMap.Clear();
                if (_localPrintersOnly)
                {
                    var dataMan = DataManager.Instance;
                    List<string> localPrinterList = null;

                    var printers = dataMan.GetAllPrinters();
                    foreach (var printer in printers)
                    {
                        var printerState = FilterState.Normal;
                        if (!PrinterUtility.IsComputerLocal(printer.ComputerName))
                        {
                            // Installed printers are listed lazily, at most once per rebuild, and
                            // only when a remote printer appears. If the listing throws, it stays
                            // partly filled or empty, so more remote printers end up Blocked.
                            if (localPrinterList == null)
                            {
                                localPrinterList = new List<string>();
                                try
                                {
                                    foreach (string localPrinter in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                                    {
                                        localPrinterList.Add(localPrinter);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Trace.TraceError("ViewFilter.UpdatePrinterFilterState: Exception Message: {0}\n", e.Message);
                                }
                            }
                            
                            string remotePrinterName = printer.FullPrinterName;
                            // Blocked by default and Normal only on a case-insensitive match. A
                            // remote printer whose full name also appears in InstalledPrinters
                            // therefore stays visible.
                            printerState = FilterState.Blocked;
                            foreach (string localPrinterName in localPrinterList)
                            {
                                if (Utility.EqualInvariantCultureIgnoreCase(remotePrinterName, localPrinterName))
                                {
                                    printerState = FilterState.Normal;
                                    break;
                                }
                            }
                        }
                        _filterMap[printer.PrinterGuid] = printerState;
                    }
                }
            }
        }

        public void LoadFilterSettings()
        {
            using (RegistryKey optionKey = RegistryUtility.OpenKey("UserRoot:Settings"))
            {
                if (optionKey != null)
                {
                    // Any stored value other than 1 turns the setting off; a missing key leaves
                    // the current value unchanged.
                    int intValue = RegistryUtility.GetInt(optionKey, "LocalPrintersOnly", 0);
                    _localPrintersOnly = (intValue == 1);
                }
            }
        }

        public void SaveFilterSettings()
        {
            using (RegistryKey optionKey = RegistryUtility.CreateKey("UserRoot:Settings"))
            {
                if (optionKey != null)
                {
                    // Stored as a DWORD of 1 or 0, the form LoadFilterSettings reads back.
                    optionKey.SetValue("LocalPrintersOnly", _localPrintersOnly ? 1 : 0, RegistryValueKind.DWord);
                }
            }
        }
    }
}
