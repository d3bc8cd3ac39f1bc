/*
 * Implements the printer menu actions as pairs of static methods: an ...Allowed predicate that
 * decides from DataManager rows whether an action applies to the selected printer guids, and a
 * method that performs it. Remote operations become ScriptCommand arrays. SendPrinterCommands
 * groups them by host computer into one XScript per host, sends them through a PrintScriptSender,
 * and passes the results to AnalyzePrintScriptResults, which traces them or reports them to
 * MainForm. Connection, default printer, preferences and queue operations call PrinterUtility or
 * Printer directly on this machine. Device commands go through FilterPrintersByPort and
 * FilterPrintersByAction, which drop printers with file-style ports or unsupported capabilities
 * and report each dropped printer to the UI.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DriverInteropLibrary;

using Maestro.Application;
using Maestro.Application.PrintScripts;
using Maestro.Library;
using Maestro.Library.Networking;
using Maestro.Library.Scripting;

namespace Maestro.Application.Printers
{
    /// <summary>
    /// Every member is static and reads shared state through DataManager.Instance and
    /// MainForm.Instance, so those singletons must be ready before any action or predicate runs.
    /// </summary>
    public static class Actions
    {
        // Execute a printer script commmand on each printer referenced and can be controlled independently.  
        //   The command is script encapsulated in a try catch exception block.
        // Pre: printerGuids is a list of guids referencing printers in the DataManager.  It cannot be null.
        //   command is a non-null non-empty property command used by the script to control the printer
        // Post: For each printer the command is sent to its computer host.  One or more of the computer hosts may
        //   may not respond due to a network error.  Related events occur
        static void ExecutePrinterScriptCommand(List<string> printerGuids, string command)
        {
            // The one-argument ScriptCommand leaves Data null, so SendPrinterCommands writes this
            // command as an element with no value.
            SendPrinterCommands(printerGuids, new ScriptCommand[] { new ScriptCommand(command) });
        }

        // Execute a printer script commmand that can contain data on each printer referenced and can be controlled independently.  
        //   The command is script encapsulated in a try catch exception block.
        // Pre: printerGuids is a list of guids referencing printers in the DataManager.  It cannot be null.
        //   command is a non-null non-empty property command used by the script to control the printer
        //   commandData is a data value used by the commmand.  It can be null if the command does not have data or
        //   the data is an optional argument.
        // Post: For each printer the command is sent to its computer host.  One or more of the computer hosts may
        //   may not respond due to a network error.  Related events occur
        static void ExecutePrinterScriptCommand(List<string> printerGuids, string command, string commandData)
        {
            // A non-null commandData becomes the element's text. A null commandData takes the same
            // empty-element path as the overload above.
            SendPrinterCommands(printerGuids, new ScriptCommand[] { new ScriptCommand(command, commandData) });
        }

        // Execute a printer command on each printer referenced and can be controlled independently.  
        //   The command is script encapsulated in a try catch exception block.
        // Pre: printerGuids is a list of guids referencing printers in the DataManager.  It cannot be null.
        //   command is a PrinterCommand enumeration indicating the operation name.
        // Post: For each printer the command is sent to its computer host.  One or more of the computer hosts may
        //   may not respond due to a network error.  Related events occur
        static void ExecutePrinterCommand(List<string> printerGuids, PrinterCommand command)
        {
            // Every PrinterCommand travels as the generic "Printer.Command" element, with the enum
            // name as its text. For example, PrinterCommand.Cut is written as Printer.Command
            // carrying "Cut".
            SendPrinterCommands(printerGuids, new ScriptCommand[] { new ScriptCommand("Printer.Command", command.ToString()) });
        }

        // Given a list of printer guids signify what script commands to send to the printer host.
        // Pre: commands cannot be null.
        static void SendPrinterCommands(List<string> printerGuids, ScriptCommand[] commands)
        {
            // All printer lookups in this method read the one DataManager singleton. The rows are
            // read twice: once to group by host and once to write the script.
            DataManager dm = DataManager.Instance;

            // A single sender collects the scripts for all hosts, so Send is called once for the
            // whole selection.
            PrintScriptSender sender = new PrintScriptSender();

            // group the list to reduce the number of XScripts sent to the print manager
            Dictionary<string, List<string>> jobSendGroup = new Dictionary<string, List<string>>();
            // Groups the guids by host computer. For example, guids A and B on host X and guid C
            // on host Y give X→[A,B] and Y→[C], so two scripts are sent instead of three. Every
            // guid must resolve to a printer row, because ComputerName is read without a null
            // check.
            foreach (string printerGuid in printerGuids)
            {
                NetworkDataSet.PrintersRow printerInfo = dm.FindPrinter(printerGuid);
                List<string> groupedJobGuids = null;
                // The first guid seen for a host creates and stores that host's list. Later guids
                // for the same host are appended to the stored list.
                if (!jobSendGroup.TryGetValue(printerInfo.ComputerName, out groupedJobGuids))
                {
                    groupedJobGuids = new List<string>();
                    jobSendGroup[printerInfo.ComputerName] = groupedJobGuids;
                }

                // There is no duplicate check here. A guid listed twice is added twice and gets
                // two Printer elements in its host's script.
                groupedJobGuids.Add(printerGuid);
            }

            // create the scripts
            foreach (KeyValuePair<string, List<string>> pair in jobSendGroup)
            {
                string computerName = pair.Key;
                List<string> guids = pair.Value;

                // Each host gets its own script, opened with the PrintScript name and version 1.0
                // before any printer element is written.
                XScript xscript = new XScript();
                xscript.BeginScript("PrintScript", "1.0");
                foreach (string printerGuid in guids)
                {
                    // The row is looked up again only to get PrinterName, which the host uses to
                    // pick the printer the element addresses.
                    NetworkDataSet.PrintersRow printer = dm.FindPrinter(printerGuid);
                    xscript.WriteStartElement("Printer");
                    xscript.WriteAttribute("name", printer.PrinterName);
                    // Every command is written under every printer, in array order. DeletePrinter
                    // relies on this order so that Purge runs before Delete.
                    foreach (ScriptCommand command in commands)
                    {
                        // Null Data selects the single-argument WriteElement, which writes no
                        // value. Any non-null string, even an empty one, is written as the
                        // element's value.
                        if (command.Data == null)
                        {
                            xscript.WriteElement(command.Command);
                        }
                        else
                        {
                            xscript.WriteElement(command.Command, command.Data);
                        }
                    }
                    xscript.WriteEndElement("Printer");
                }
                xscript.EndScript();
                // The script is queued under the host's computer name. It is not sent until Send
                // runs below.
                sender.AddScript(computerName, xscript, null);
            }

            // send the scripts and scan the results
            if (sender.ScriptCount > 0)
            {
                // An empty printerGuids list leaves ScriptCount at zero. In that case nothing is
                // sent and no results are analyzed.
                PrintScriptResult[] results = sender.Send();
                // Results are only logged or reported. No exception from a host reaches the caller
                // of the action.
                AnalyzePrintScriptResults(results);
            }
        }

        /// <summary>
        /// Checks each host's result separately, so a failure on one host does not hide the results
        /// from the others. Results without a ScriptException are skipped.
        /// </summary>
        static void AnalyzePrintScriptResults(PrintScriptResult[] printScriptResults)
        {
            foreach (PrintScriptResult result in printScriptResults)
            {
                if (result.ScriptException != null)
                {
                    // A script failure is the only case shown to the user. Connection failures and
                    // other exceptions are written to the trace log only.
                    if (result.ScriptException is PrintScriptFailException)
                    {
                        PrintScriptFailException exception = result.ScriptException as PrintScriptFailException;
                        // Tracing is written only when the shared trace switch enables the error
                        // level. The UI notification below does not depend on the switch.
                        if (TraceControl.TraceLevelSwitch.TraceError)
                        {
                            System.Diagnostics.Trace.TraceError("Printers.Actions.AnalyzePrintScriptResults   Computer: {0}   Exception message: {1}\n",
                                result.ComputerName, exception.Message);
                        }

                        // Forwards the exception's Exceptions collection to the main form, so the
                        // user sees each individual failure rather than just the wrapper message.
                        MainForm.Instance.NotifyScriptException(exception.Exceptions);
                    }
                    else if (result.ScriptException is ConnectException)
                    {
                        if (TraceControl.TraceLevelSwitch.TraceError)
                        {
                            System.Diagnostics.Trace.TraceError("Printers.Actions.AnalyzePrintScriptResults   Error: Cannot connect to {0}.\n",
                                result.ComputerName);
                        }
                    }
                    else
                    {
                        if (TraceControl.TraceLevelSwitch.TraceError)
                        {
                            System.Diagnostics.Trace.TraceError("Printers.Actions.AnalyzePrintScriptResults   Computer: {0}   Exception message: {1}\n",
                                result.ComputerName, result.ScriptException.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true as soon as it finds a printer that is not paused. For example, [paused,
        /// running] gives true. Scanning stops at the first guid with no status row, so [missing,
        /// running] gives false. An empty selection gives false.
        /// </summary>
        public static bool PausePrintingAllowed(List<string> printerGuids)
        {
            if (printerGuids.Count == 0) return false;

            DataManager dm = DataManager.Instance;
            foreach (string printerGuid in printerGuids)
            {
                //CLUSTER FIX: FindPrinterStatus can return null as of R-31762 OMS89490
                NetworkDataSet.PrinterStatusRow statusRow = dm.FindPrinterStatus(printerGuid);
                // FindPrinterStatus may return null, so the row is checked before Paused is read.
                if (statusRow != null)
                {
                    if (statusRow.Paused == false)
                    {
                        return true;
                    }
                }
                else
                {
                    if (TraceControl.TraceLevelSwitch.TraceError)
                    {
                        System.Diagnostics.Trace.TraceError("PausePrintingAllowed  null statusRow error for printer {0}", printerGuid);
                    }
                    // Leaves the loop on the first missing status row. Any qualifying printer
                    // earlier in the list would already have returned true, so reaching here means
                    // the result is false.
                    break;
                }
            }

            return false;
        }

        public static void PausePrinting(List<string> printerGuids)
        {
            // Sends "Printer.Pause" to every selected printer, batched per host. The selection is
            // not narrowed to printers that are running.
            ExecutePrinterScriptCommand(printerGuids, "Printer.Pause");
        }

        /// <summary>
        /// Mirror of PausePrintingAllowed. Returns true at the first paused printer and false on an
        /// empty list or at the first missing status row.
        /// </summary>
        public static bool ResumePrintingAllowed(List<string> printerGuids)
        {
            if (printerGuids.Count == 0) return false;

            DataManager dm = DataManager.Instance;
            foreach (string printerGuid in printerGuids)
            {
                //CLUSTER FIX: FindPrinterStatus can return null as of R-31762 OMS89490
                NetworkDataSet.PrinterStatusRow statusRow = dm.FindPrinterStatus(printerGuid);
                if (statusRow != null)
                {
                    if (statusRow.Paused == true)
                    {
                        return true;
                    }
                }
                else
                {
                    if (TraceControl.TraceLevelSwitch.TraceError)
                    {
                        System.Diagnostics.Trace.TraceError("ResumePrintingAllowed  null statusRow error for printer {0}", printerGuid);
                    }
                    break;
                }
            }

            return false;
        }

        public static void ResumePrinting(List<string> printerGuids)
        {
            // Sends "Printer.Resume" to the whole selection, including printers that are not
            // paused.
            ExecutePrinterScriptCommand(printerGuids, "Printer.Resume");
        }


        /// <summary>
        /// An empty list never enters the loop and gives false. GetPrinterJobs must return an
        /// array, not null, because its Length is read directly.
        /// </summary>
        public static bool CancelAllJobsAllowed(List<string> printerGuids)
        {
            DataManager dm = DataManager.Instance;
            foreach (string printerGuid in printerGuids)
            {
                NetworkDataSet.JobsRow[] jobs = dm.GetPrinterJobs(printerGuid);
                if (jobs.Length > 0)
                {
                    return true;
                }
            }

            return false;
        }

        public static void CancelAllJobs(List<string> printerGuids)
        {
            // The purge is sent only if the user confirms. The MessageID identifies this
            // confirmation to MessageUtility.
            if (MessageUtility.Confirm(Maestro.Application.Properties.Resources.confirmCancelAllJobs, MessageID.CancelAllJobs))
            {
                ExecutePrinterScriptCommand(printerGuids, "Printer.Purge");
            }
        }

        /// <summary>
        /// Returns false for any selection.
        /// </summary>
        public static bool ImportPrinterSettingsAllowed(List<string> printerGuids)
        {
            return false;
        }

        public static void ImportPrinterSettings(List<string> printerGuids)
        {
        }

        /// <summary>
        /// Returns false for any selection.
        /// </summary>
        public static bool ExportPrinterSettingsAllowed(List<string> printerGuids)
        {
            return false;
        }

        public static void ExportPrinterSettings(List<string> printerGuids)
        {
        }

        /// <summary>
        /// Enabled only for a single printer that is installed on this machine and is not already
        /// the Windows default.
        /// </summary>
        public static bool SetAsDefaultPrinterAllowed(List<string> printerGuids)
        {
            // if there are 2 or more printers selected then you cannot allow this action
            if (printerGuids.Count != 1) return false;

            DataManager dm = DataManager.Instance;

            // is the printer a local printer and is it the default printer
            NetworkDataSet.PrintersRow printer = dm.FindPrinter(printerGuids[0]);
            // Both checks use FullPrinterName, so the row found for the guid must exist and carry
            // the name that PrinterUtility recognizes.
            bool localPrinter = PrinterUtility.IsPrinterLocal(printer.FullPrinterName);
            bool defaultPrinter = PrinterUtility.IsDefaultPrinter(printer.FullPrinterName);

            return localPrinter && !defaultPrinter;
        }

        /// <summary>
        /// Uses only the first guid. SetAsDefaultPrinterAllowed is what restricts the selection to
        /// exactly one printer.
        /// </summary>
        public static void SetAsDefaultPrinter(List<string> printerGuids)
        {
            DataManager dm = DataManager.Instance;
            NetworkDataSet.PrintersRow printer = dm.FindPrinter(printerGuids[0]);
            Printer.SetDefault(printer.FullPrinterName);
        }

        /// <summary>
        /// Requires exactly one selected printer that is local to this machine. Remote printers are
        /// refused here even if a connection exists.
        /// </summary>
        public static bool OpenPrintingPreferencesAllowed(List<string> printerGuids)
        {
            // if there are 2 or more printers selected then you cannot allow this action
            if (printerGuids.Count != 1) return false;

            DataManager dm = DataManager.Instance;

            // is the printer a local printer
            NetworkDataSet.PrintersRow printer = dm.FindPrinter(printerGuids[0]);
            return PrinterUtility.IsPrinterLocal(printer.FullPrinterName);
        }

        /// <summary>
        /// Checks the connection again just before opening the dialog. If the printer is not
        /// connected, the call does nothing and shows no message.
        /// </summary>
        public static void OpenPrintingPreferences(List<string> printerGuids)
        {
            DataManager dm = DataManager.Instance;
            NetworkDataSet.PrintersRow printer = dm.FindPrinter(printerGuids[0]);

            string printerName = printer.FullPrinterName;
            if (PrinterUtility.IsPrinterConnected(printerName))
            {
                PrinterUtility.PrintingPreferences(printerName);
            }
        }

        /// <summary>
        /// Unlike the preferences check, this accepts any single connected printer, local or
        /// remote.
        /// </summary>
        public static bool OpenPrintQueueAllowed(List<string> printerGuids)
        {
            // if there are 2 or more printers selected then you cannot allow this action
            if (printerGuids.Count != 1) return false;

            DataManager dm = DataManager.Instance;
            NetworkDataSet.PrintersRow printer = dm.FindPrinter(printerGuids[0]);
            return PrinterUtility.IsPrinterConnected(printer.FullPrinterName);
        }

        public static void OpenPrintQueue(List<string> printerGuids)
        {
            DataManager dm = DataManager.Instance;
            NetworkDataSet.PrintersRow printer = dm.FindPrinter(printerGuids[0]);

            string printerName = printer.FullPrinterName;
            // If the printer is not connected when the action runs, no queue window opens and no
            // message is shown.
            if (PrinterUtility.IsPrinterConnected(printerName))
            {
                PrinterUtility.PrinterQueue(printerName);
            }
        }

        /// <summary>
        /// True at the first printer that is neither local nor already connected. An empty list
        /// gives false. The scan stops at the first guid with no printer row, which gives false
        /// unless an earlier printer qualified.
        /// </summary>
        public static bool ConnectPrinterAllowed(List<string> printerGuids)
        {
            if (printerGuids.Count == 0) return false;

            DataManager dm = DataManager.Instance;
            foreach (string printerGuid in printerGuids)
            {
                NetworkDataSet.PrintersRow printer = dm.FindPrinter(printerGuid);
                if (printer != null)
                {
                    bool localPrinter = PrinterUtility.IsPrinterLocal(printer.FullPrinterName);
                    if ((!localPrinter) && (!PrinterUtility.IsPrinterConnected(printer.FullPrinterName)))
                    {
                        return true;
                    }
                }
                else
                {
                    if (TraceControl.TraceLevelSwitch.TraceError)
                    {
                        System.Diagnostics.Trace.TraceError("ConnectPrinterAllowed  null printerRow error for printer {0}", printerGuid);
                    }
                    break;
                }
            }

            return false;
        }

        /// <summary>
        /// Asks once for the whole selection, then connects each remote printer that is not yet
        /// connected. Each Win32 failure is shown and the loop moves on to the next printer.
        /// </summary>
        public static void ConnectPrinter(List<string> printerGuids)
        {
            DataManager dm = DataManager.Instance;
            string message = null;

            // A single selection names the printer in the confirmation text. Larger selections use
            // a generic text. The single lookup has no null check.
            if (printerGuids.Count == 1)
            {
                NetworkDataSet.PrintersRow printer = dm.FindPrinter(printerGuids[0]);
                message = string.Format(Maestro.Application.Properties.Resources.confirmAddPrinterConnection, printer.FullPrinterName);
            }
            else
            {
                message = Maestro.Application.Properties.Resources.confirmAddPrinterConnections;
            }

            if (MessageUtility.Confirm(message, MessageID.ConnectPrinter))
            {
                foreach (string printerGuid in printerGuids)
                {
                    NetworkDataSet.PrintersRow printer = dm.FindPrinter(printerGuid);
                    if (printer != null)
                    {
                        // Printers that are already connected are skipped. Connecting them again
                        // would only repeat work the system has already done.
                        if (!PrinterUtility.IsPrinterConnected(printer.FullPrinterName))
                        {
                            try
                            {
                                // WinSpool::PRINTER_ATTRIBUTE_SHARED is 8 so if we are sharing this don't do lots of work to mess our the server
                                if ((printer.Attributes & 0x00000008) != 0x00000008)
                                {
                                    // check if there is a share name on the printer if not make one up
                                    List<string> guids = new List<string>();
                                    string shareName = string.Empty;
                                    guids.Add(printerGuid);
                                    // An empty ShareName falls back to the printer name. For
                                    // example, printer "Label1" with no share name is shared as
                                    // "Label1".
                                    if (printer.ShareName.Length == 0)
                                    {
                                        shareName = printer.PrinterName;
                                    }
                                    else
                                    {
                                        shareName = printer.ShareName;
                                    }

                                    // Sends a one-printer script that sets the share name on the
                                    // host, and waits for it to finish before the connection is
                                    // added. Script failures are only reported, so AddConnection
                                    // still runs afterwards.
                                    ExecutePrinterScriptCommand(guids, "Printer.ShareName.Set", shareName);
                                }

                                // add to the connection
                                Printer.AddConnection(printer.FullPrinterName);
                            }
                            catch (System.ComponentModel.Win32Exception exp)
                            { 
                                // Only Win32Exception is caught, so the error is shown and the
                                // loop continues with the next printer. Any other exception type
                                // leaves the method.
                                MessageUtility.Error(exp.Message);
                            }
                        }
                    }
                    else
                    {
                        // A guid with no printer row is only traced. The remaining printers are
                        // still processed.
                        if (TraceControl.TraceLevelSwitch.TraceError)
                        {
                            System.Diagnostics.Trace.TraceError("ConnectPrinter  null printerRow error for printer {0}", printerGuid);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True at the first remote printer that is connected. An empty list, or reaching a guid
        /// with no printer row before any match, gives false.
        /// </summary>
        public static bool DisconnectPrinterAllowed(List<string> printerGuids)
        {
            if (printerGuids.Count == 0) return false;

            DataManager dm = DataManager.Instance;
            foreach (string printerGuid in printerGuids)
            {
                NetworkDataSet.PrintersRow printer = dm.FindPrinter(printerGuid);
                if (printer != null)
                {
                    bool localPrinter = PrinterUtility.IsPrinterLocal(printer.FullPrinterName);
                    if ((!localPrinter) && (PrinterUtility.IsPrinterConnected(printer.FullPrinterName)))
                    {
                        return true;
                    }
                }
                else
                {
                    if (TraceControl.TraceLevelSwitch.TraceError)
                    {
                        System.Diagnostics.Trace.TraceError("DisconnectPrinterAllowed  null printerRow error for printer {0}", printerGuid);
                    }
                    break;
                }
            }

            return false;
        }

        public static void DisconnectPrinter(List<string> printerGuids)
        {
            DataManager dm = DataManager.Instance;
            string message = null;

            if (printerGuids.Count == 1)
            {
                NetworkDataSet.PrintersRow printer = dm.FindPrinter(printerGuids[0]);
                // The single-printer confirmation includes both the printer name and its host
                // computer name.
                message = string.Format(Maestro.Application.Properties.Resources.confirmDeletePrinterConnection, printer.FullPrinterName, printer.ComputerName);
            }
            else
            {
                message = Maestro.Application.Properties.Resources.confirmDeletePrinterConnections;
            }

            if (MessageUtility.Confirm(message, MessageID.DisconnectPrinter))
            {
                foreach (string printerGuid in printerGuids)
                {
                    NetworkDataSet.PrintersRow printer = dm.FindPrinter(printerGuid);
                    // Local printers are skipped, because only remote connections are removed.
                    // Each FindPrinter result is used without a null check.
                    if (!PrinterUtility.IsPrinterLocal(printer.FullPrinterName))
                    {
                        try
                        {
                            // A Win32Exception from deleting one connection is swallowed, so the
                            // other selected connections are still removed.
                            Printer.DeleteConnection(printer.FullPrinterName);
                        }
                        catch (System.ComponentModel.Win32Exception)
                        {
                        }
                    }
                }
            }
        }

        // Rename a printer.
        // Pre: There is exactly one printer selected
        public static bool RenamePrinterAllowed(List<string> printerGuids)
        {
            // Only the count is checked. Any single guid enables renaming, with no status or
            // connection test.
            if (printerGuids.Count != 1) return false;

            return true;
        }

        /// <summary>
        /// Builds one script with a Printer.Name.Set element for each guid. computerName ends up as
        /// the host of the last guid, and the whole script is sent to that host. With the
        /// one-printer selection that RenamePrinterAllowed requires, this is the printer's own
        /// host.
        /// </summary>
        public static void RenamePrinter(List<string> printerGuids, string name)
        {
            DataManager dm = DataManager.Instance;

            // Build the script
            XScript xscript = new XScript();
            xscript.BeginScript("PrintScript", "1.0");

            // get the machine the printer is on
            string computerName = string.Empty;

            // create the printer elements
            PrintScriptSender sender = new PrintScriptSender();
            foreach (string printerGuid in printerGuids)
            {
                NetworkDataSet.PrintersRow printer = dm.FindPrinter(printerGuid);
                // Overwritten on each iteration. An empty guid list leaves it empty, and then
                // nothing is sent.
                computerName = printer.ComputerName;
                xscript.WriteStartElement("Printer");
                xscript.WriteAttribute("name", printer.PrinterName);
                // The new name is written as the element's value, and the old PrinterName in the
                // attribute identifies the printer to rename.
                xscript.WriteElement("Printer.Name.Set", name);
                xscript.WriteEndElement("Printer");
            }
            xscript.EndScript();

            // only if we found a machine to send the script
            if (!string.IsNullOrEmpty(computerName))
            {
                // send the scripts and scan the results
                sender.AddScript(computerName, xscript, null);
                // Only one script was added, so the first result is the only one inspected.
                PrintScriptResult[] results = sender.Send();
                if (results.Length > 0)
                {
                    if (results[0].ScriptException != null)
                    {
                        // A script failure is also sent to the main form, so the user sees the
                        // individual errors even if the caller handles the rethrow.
                        if (results[0].ScriptException is PrintScriptFailException)
                        {
                            PrintScriptFailException exception = results[0].ScriptException as PrintScriptFailException;
                            MainForm.Instance.NotifyScriptException(exception.Exceptions);
                        }

                        // Unlike the batched actions, a rename rethrows any host exception,
                        // including connection failures, so the caller learns that the rename did
                        // not take effect.
                        throw results[0].ScriptException;
                    }
                }
            }
        }

        public static bool DeletePrinterAllowed(List<string> printerGuids)
        {
            // Any non-empty selection can be deleted. Jobs and status are checked only when
            // DeletePrinter builds its confirmation.
            if (printerGuids.Count == 0) return false;

            return true;
        }

        /// <summary>
        /// Confirms once, with a stronger message if any printer has queued jobs. It then removes
        /// inventory associations and sends the delete, together with a purge first when jobs
        /// exist.
        /// </summary>
        public static void DeletePrinter(List<string> printerGuids)
        {
            // obtain a confirmation string
            string confirmMessage = null;
            MessageID confirmMessageID;
            if (printerGuids.Count == 1)
            {
                NetworkDataSet.PrintersRow printer = DataManager.Instance.FindPrinter(printerGuids[0]);
                confirmMessage = string.Format(Maestro.Application.Properties.Resources.confirmDeletePrinter, printer.FullPrinterName);
                confirmMessageID = MessageID.DeletePrinter;
            }
            else
            {
                confirmMessage = Maestro.Application.Properties.Resources.confirmDeletePrinters;
                confirmMessageID = MessageID.DeletePrinters;
            }

            // get the number of jobs
            bool hasJobs = false;
            foreach (string printerGuid in printerGuids)
            {
                NetworkDataSet.JobsRow[] jobs = DataManager.Instance.GetPrinterJobs(printerGuid);
                if (jobs.Length > 0)
                {
                    hasJobs = true;
                    break;
                }
            }

            if (hasJobs)
            {
                // The job warning is placed before the normal question, separated by a blank line.
                // Its own MessageID keeps this confirmation distinct from the plain delete
                // prompts.
                confirmMessage = Maestro.Application.Properties.Resources.confirmDeletePrinterWarnJobs + "\n\n" + confirmMessage;
                confirmMessageID = MessageID.DeletePrintersWithJobs;
            }

            if (MessageUtility.Confirm(confirmMessage, confirmMessageID))
            {
                foreach (string printerGuid in printerGuids)
                {
                    // Associations are removed for every selected printer and then applied once,
                    // before any delete script is sent.
                    InventoryManager.Instance.RemoveAssociationsByOwnerGuid(printerGuid);
                }

                InventoryManager.Instance.ApplyInventoryChanges();

                if (hasJobs)
                {
                    // Both commands go into one script per printer, in this order, so queued jobs
                    // are purged before the printer is deleted.
                    ScriptCommand[] scriptCommands = new ScriptCommand[] { 
                        new ScriptCommand("Printer.Purge"),
                        new ScriptCommand("Printer.Delete")};
                    SendPrinterCommands(printerGuids, scriptCommands);
                }
                else
                {
                    ExecutePrinterScriptCommand(printerGuids, "Printer.Delete");
                }
            }
        }

        public static bool PrintSimpleTestPageAllowed(List<string> printerGuids)
        {
            // Only the count is checked. Printers on file-style ports are filtered out, with a
            // notice, when the page is actually sent.
            return printerGuids.Count > 0;
        }

        public static void PrintSimpleTestPage(List<string> printerGuids)
        {
            // Only printers on real ports receive the standard test command. Each excluded printer
            // triggers an unsupported-port notice.
            List<string> localPrinterGuids = FilterPrintersByPort(printerGuids);
            ExecutePrinterCommand(localPrinterGuids, PrinterCommand.TestStandard);
        }

        public static bool PrintBlankPageAllowed(List<string> printerGuids)
        {
            return printerGuids.Count > 0;
        }

        public static void PrintBlankPage(List<string> printerGuids)
        {
            List<string> localPrinterGuids = FilterPrintersByPort(printerGuids);
            // Sends the blank-page test as PrinterCommand.TestBlank to the printers that remain
            // after the port filter.
            ExecutePrinterCommand(localPrinterGuids, PrinterCommand.TestBlank);
        }

        public static bool PrintWindowsTestPageAllowed(List<string> printerGuids)
        {
            return printerGuids.Count > 0;
        }

        public static void PrintWindowsTestPage(List<string> printerGuids)
        {
            List<string> localPrinterGuids = FilterPrintersByPort(printerGuids);
            // The Windows test page uses the plain "Printer.TestPage" script element rather than a
            // PrinterCommand. It still goes only to real-port printers.
            ExecutePrinterScriptCommand(localPrinterGuids, "Printer.TestPage");
        }

        public static bool CutAllowed(List<string> printerGuids)
        {
            // Enabled when at least one selected printer marks Cut as supported and usable. Ports
            // are not checked here, so a file-port printer can enable the action and then be
            // dropped with a notice in Cut.
            return ActionAllowedByAny(printerGuids, PrinterCommand.Cut);
        }

        public static void Cut(List<string> printerGuids)
        {
            // filter printers with supported ports
            List<string> localPrinterGuids = FilterPrintersByAction(printerGuids, PrinterCommand.Cut);
            // If every printer is filtered out, the empty list makes SendPrinterCommands queue no
            // script, so nothing is sent.
            ExecutePrinterCommand(localPrinterGuids, PrinterCommand.Cut);
        }

        public static bool FeedAllowed(List<string> printerGuids)
        {
            // Like CutAllowed, this looks only at capability rows, not at ports.
            return ActionAllowedByAny(printerGuids, PrinterCommand.Feed);
        }

        public static void Feed(List<string> printerGuids)
        {
            // filter printers with supported ports
            List<string> localPrinterGuids = FilterPrintersByAction(printerGuids, PrinterCommand.Feed);
            // Printers lacking a usable Feed capability get an unsupported-action notice and are
            // left out of the script.
            ExecutePrinterCommand(localPrinterGuids, PrinterCommand.Feed);
        }

        public static bool FlushCacheAllowed(List<string> printerGuids)
        {
            // True for an empty selection never, because ActionAllowedByAny returns false when it
            // has nothing to scan.
            return ActionAllowedByAny(printerGuids, PrinterCommand.FlushCache);
        }

        public static void FlushCache(List<string> printerGuids)
        {
            // filter printers with supported ports
            List<string> localPrinterGuids = FilterPrintersByAction(printerGuids, PrinterCommand.FlushCache);
            // The port filter runs first, then the FlushCache capability check. Each printer is
            // dropped with at most one notice.
            ExecutePrinterCommand(localPrinterGuids, PrinterCommand.FlushCache);
        }


        public static bool ResetAllowed(List<string> printerGuids)
        {
            // Enabled when any printer in the selection supports Reset, even if others in the same
            // selection do not.
            return ActionAllowedByAny(printerGuids, PrinterCommand.Reset);
        }

        public static void Reset(List<string> printerGuids)
        {
            // filter printers with supported ports
            List<string> localPrinterGuids = FilterPrintersByAction(printerGuids, PrinterCommand.Reset);
            // Only the printers that pass both filters are reset. The rest are reported one by one
            // to the main form.
            ExecutePrinterCommand(localPrinterGuids, PrinterCommand.Reset);
        }

        public static bool CalibrateAllowed(List<string> printerGuids)
        {
            return ActionAllowedByAny(printerGuids, PrinterCommand.Calibrate);
        }

        public static void Calibrate(List<string> printerGuids)
        {
            // filter printers with supported ports
            List<string> localPrinterGuids = FilterPrintersByAction(printerGuids, PrinterCommand.Calibrate);
            // Calibrate uses the ActionCalibrate capability column, selected through the switch in
            // IsActionSupported.
            ExecutePrinterCommand(localPrinterGuids, PrinterCommand.Calibrate);
        }

        public static bool PrintConfigurationAllowed(List<string> printerGuids)
        {
            return ActionAllowedByAny(printerGuids, PrinterCommand.PrintConfiguration);
        }

        public static void PrintConfiguration(List<string> printerGuids)
        {
            // filter printers with supported ports
            List<string> localPrinterGuids = FilterPrintersByAction(printerGuids, PrinterCommand.PrintConfiguration);
            // Sends Printer.Command with "PrintConfiguration" to the filtered printers, batched
            // into one script per host.
            ExecutePrinterCommand(localPrinterGuids, PrinterCommand.PrintConfiguration);
        }

        public static bool TestInternalAllowed(List<string> printerGuids)
        {
            return ActionAllowedByAny(printerGuids, PrinterCommand.TestInternal);
        }

        public static void TestInternal(List<string> printerGuids)
        {
            // filter printers with supported ports
            List<string> localPrinterGuids = FilterPrintersByAction(printerGuids, PrinterCommand.TestInternal);
            // TestInternal is gated by its own capability column, which is separate from the
            // standard and blank test pages that need only a real port.
            ExecutePrinterCommand(localPrinterGuids, PrinterCommand.TestInternal);
        }

        public static bool PrintFileListAllowed(List<string> printerGuids)
        {
            return ActionAllowedByAny(printerGuids, PrinterCommand.PrintFileList);
        }

        public static void PrintFileList(List<string> printerGuids)
        {
            // filter printers with supported ports
            List<string> localPrinterGuids = FilterPrintersByAction(printerGuids, PrinterCommand.PrintFileList);
            // Same path as the other device commands: port filter, capability filter, then one
            // Printer.Command element per printer.
            ExecutePrinterCommand(localPrinterGuids, PrinterCommand.PrintFileList);
        }

        public static bool PrintFontListAllowed(List<string> printerGuids)
        {
            return ActionAllowedByAny(printerGuids, PrinterCommand.PrintFontList);
        }

        public static void PrintFontList(List<string> printerGuids)
        {
            // filter printers with supported ports
            List<string> localPrinterGuids = FilterPrintersByAction(printerGuids, PrinterCommand.PrintFontList);
            // Printers whose PrintFontList capability column is null are treated as unsupported
            // and receive a notice.
            ExecutePrinterCommand(localPrinterGuids, PrinterCommand.PrintFontList);
        }

        public static bool PrintFormatListAllowed(List<string> printerGuids)
        {
            return ActionAllowedByAny(printerGuids, PrinterCommand.PrintFormatList);
        }

        public static void PrintFormatList(List<string> printerGuids)
        {
            // filter printers with supported ports
            List<string> localPrinterGuids = FilterPrintersByAction(printerGuids, PrinterCommand.PrintFormatList);
            // The format list goes only to printers that remain after the port and capability
            // filters.
            ExecutePrinterCommand(localPrinterGuids, PrinterCommand.PrintFormatList);
        }

        public static bool PrintGraphicsListAllowed(List<string> printerGuids)
        {
            return ActionAllowedByAny(printerGuids, PrinterCommand.PrintGraphicsList);
        }

        public static void PrintGraphicsList(List<string> printerGuids)
        {
            // filter printers with supported ports
            List<string> localPrinterGuids = FilterPrintersByAction(printerGuids, PrinterCommand.PrintGraphicsList);
            // An empty filtered list leads to no network traffic at all.
            ExecutePrinterCommand(localPrinterGuids, PrinterCommand.PrintGraphicsList);
        }

        public static bool PrintSupportedFontsAllowed(List<string> printerGuids)
        {
            return ActionAllowedByAny(printerGuids, PrinterCommand.PrintSupportedFonts);
        }

        public static void PrintSupportedFonts(List<string> printerGuids)
        {
            // filter printers with supported ports
            List<string> localPrinterGuids = FilterPrintersByAction(printerGuids, PrinterCommand.PrintSupportedFonts);
            // Uses the PrintSupportedFonts column, which is distinct from the PrintFontList column
            // used by PrintFontList.
            ExecutePrinterCommand(localPrinterGuids, PrinterCommand.PrintSupportedFonts);
        }

        public static bool PrintSupportedBarCodesAllowed(List<string> printerGuids)
        {
            return ActionAllowedByAny(printerGuids, PrinterCommand.PrintSupportedBarCodes);
        }
        public static void PrintSupportedBarCodes(List<string> printerGuids)
        {
            // filter printers with supported ports
            List<string> localPrinterGuids = FilterPrintersByAction(printerGuids, PrinterCommand.PrintSupportedBarCodes);
            // Each printer that is excluded raises its own notice, so a large mixed selection can
            // produce many UI events.
            ExecutePrinterCommand(localPrinterGuids, PrinterCommand.PrintSupportedBarCodes);
        }

        public static bool PrintSensorProfileAllowed(List<string> printerGuids)
        {
            return ActionAllowedByAny(printerGuids, PrinterCommand.PrintSensorProfile);
        }

        public static void PrintSensorProfile(List<string> printerGuids)
        {
            // filter printers with supported ports
            List<string> localPrinterGuids = FilterPrintersByAction(printerGuids, PrinterCommand.PrintSensorProfile);
            // The sensor profile request is sent only to printers whose capability row marks it
            // supported and not unusable.
            ExecutePrinterCommand(localPrinterGuids, PrinterCommand.PrintSensorProfile);
        }

        public static bool SetLabelLengthAllowed(List<string> printerGuids)
        {
            return ActionAllowedByAny(printerGuids, PrinterCommand.SetLabelLength);
        }

        public static void SetLabelLength(List<string> printerGuids)
        {
            // filter printers with supported ports
            List<string> localPrinterGuids = FilterPrintersByAction(printerGuids, PrinterCommand.SetLabelLength);
            // No length value is attached. The command is sent as "SetLabelLength" with no further
            // data.
            ExecutePrinterCommand(localPrinterGuids, PrinterCommand.SetLabelLength);
        }

        // Determine if a file can be sent to printers with have a physical port
        public static bool SendFileToPrinterAllowed(List<string> printerGuids)
        {
            // Only the count is checked. The port filter is applied when the file is actually
            // sent.
            return printerGuids.Count > 0;
        }

        public static void SendFileToPrinter(List<string> printerGuids)
        {
            List<string> localPrinterGuids = FilterPrintersByPort(printerGuids);
            // The file dialog is skipped entirely when every selected printer sits on a file-style
            // port. The port notices are still raised.
            if (localPrinterGuids.Count > 0)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Title = Maestro.Application.Properties.Resources.filePrintCodeDialogTitle;
                openFileDialog.Filter = Maestro.Application.Properties.Resources.filePrintCodeFilter;
                // Both the dialog title and the filter list come from application resources.
                openFileDialog.FilterIndex = 0;
                // The dialog is modal and owned by the main form. Only OK leads to a transfer.
                if (DialogResult.OK == openFileDialog.ShowDialog(MainForm.Instance))
                {
                    // Multiselect is left at its default of false, so FileNames normally holds a
                    // single path.
                    SendFileToPrinter(localPrinterGuids, openFileDialog.FileNames);
                }
            }
        }

        // Sends a file to a printers.  This is an operation to allow code to call in a scripted style.
        public static void SendFileToPrinter(List<string> printerGuids, string[] selectedfiles)
        {
            // Copies each file to every host involved, scripts the print of each copy on all
            // selected printers, then deletes the copies. A cancellation during copying stops
            // later copies and skips printing.
            bool cancelTransfer = false;
            DataManager dm = DataManager.Instance;

            // convert printer information into a set of unique computers
            List<string> computerGuids = new List<string>();
            // Reduces the printers to distinct host guids. For example, three printers on two
            // hosts give two entries, so each file is copied once per host.
            foreach (string printerGuid in printerGuids)
            {
                NetworkDataSet.PrintersRow printer = dm.FindPrinter(printerGuid);
                if (!computerGuids.Contains(printer.ComputerGuid))
                {
                    computerGuids.Add(printer.ComputerGuid);
                }
            }

            // create a temporary file name on the print manager computer
            List<string> transferFileNames = new List<string>();
            foreach (string filename in selectedfiles)
            {
                // use a unique transfer path on the ProxyComputer
                // A problem occurs when GetTempFilename is used -- it creates a file of size 0
                string fileOnly = System.IO.Path.GetFileName(filename);
                // The transfer path is placed under this workstation's name. For example,
                // C:\data\label.prn sent from WS1 becomes %TRANSFER%\WS1\label.prn on each host.
                string transferFilename = @"%TRANSFER%\" + Program.ComputerName + @"\" + fileOnly;
                FileTransfer fileTransfer = new FileTransfer(transferFilename);
                // The local file is loaded into the FileTransfer once, and the same object is
                // passed to every host's upload callback.
                fileTransfer.LoadLocalFile(filename);

                // transfer the file
                ActionControl.ActionController putController = new ActionControl.ActionController();
                foreach (string computerGuid in computerGuids)
                {
                    try
                    {
                        NetworkDataSet.ComputersRow computer  = dm.FindComputer(computerGuid);
                        if (computer != null)
                        {
                            // Queues DownloadFileCallback for this host, with the FileTransfer
                            // object as its context.
                            putController.AddAction(computer.ComputerName, DownloadFileCallback, fileTransfer);
                        }
                        else
                        {
                            if (TraceControl.TraceLevelSwitch.TraceError)
                            {
                                System.Diagnostics.Trace.TraceError("Error: Cannot execute PutFile().  Computer information is missing for computer GUID {0}\n", computerGuid);
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        if (TraceControl.TraceLevelSwitch.TraceError)
                        {
                            System.Diagnostics.Trace.TraceError("Error: Cannot execute PutFile().  Exception message: {0}\n", exp.Message);
                        }
                    }
                }

                if (putController.ActionCount > 0)
                {
                    // The controller's result is checked only for cancellation. Per-host upload
                    // errors are handled inside the callback.
                    ActionControl.ActionController.ActionResult putFileResult = putController.Execute();
                    if (putFileResult == ActionControl.ActionController.ActionResult.ActionCancelled)
                    {
                        cancelTransfer = true;
                        // Stops before this file's path is recorded. Later files are not copied,
                        // but earlier copies stay listed for deletion.
                        break;
                    }
                }

                // The path is recorded even if some hosts failed, because the callbacks swallow
                // their own errors.
                transferFileNames.Add(transferFilename);
            }

            // When copying was cancelled, no print script is sent. The copies already made are
            // still cleaned up below.
            if (!cancelTransfer)
            {
                // call send print file script exec on the file
                foreach (string transferFileName in transferFileNames)
                {
                    // Each file produces its own batched script, sent to all the originally
                    // selected printers with the transfer path as data.
                    ExecutePrinterScriptCommand(printerGuids, "Printer.SendFile", transferFileName);
                }
            }

            // delete the file
            foreach (string transferFileName in transferFileNames)
            {
                ActionControl.ActionController deleteController = new ActionControl.ActionController();
                foreach (string computerGuid in computerGuids)
                {
                    try
                    {
                        NetworkDataSet.ComputersRow computer = dm.FindComputer(computerGuid);
                        if (computer != null)
                        {
                            deleteController.AddAction(computer.ComputerName, DeleteFileCallback, transferFileName);
                        }
                        else
                        {
                            if (TraceControl.TraceLevelSwitch.TraceError)
                            {
                                System.Diagnostics.Trace.TraceError("Error: Cannot execute DeleteFile().  Computer information is missing for computer GUID {0}\n", computerGuid);
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        if (TraceControl.TraceLevelSwitch.TraceError)
                        {
                            System.Diagnostics.Trace.TraceError("Error: Cannot execute DeleteFile().  Exception message: {0}\n", exp.Message);
                        }
                    }
                }

                // Cancelling a delete batch leaves the loop, so copies of the remaining files are
                // not deleted.
                if (deleteController.ActionCount > 0)
                {
                    ActionControl.ActionController.ActionResult deleteFileResult = deleteController.Execute();
                    if (deleteFileResult == ActionControl.ActionController.ActionResult.ActionCancelled)
                    {
                        cancelTransfer = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs once per host for the upload. The as-cast yields null if the context is not a
        /// FileTransfer, and exceptions are traced here rather than thrown out of the callback.
        /// </summary>
        public static void DownloadFileCallback(string computerName, object contextInfo)
        {
            try
            {
                FileTransfer fileTransfer = contextInfo as FileTransfer;

                // Send the file to the computer
                PrintManagerProxy proxy = new PrintManagerProxy(computerName);
                // A new proxy is created for each call, addressed by the host's computer name.
                proxy.PutFile(fileTransfer);
            }
            catch (Exception exp)
            {
                if (TraceControl.TraceLevelSwitch.TraceError)
                {
                    System.Diagnostics.Trace.TraceError("DownloadFileCallback  Computer: {0}  Exception Message: {1}\n", computerName, exp.Message);
                }
            }
        }

        /// <summary>
        /// Deletes the transferred copy on one host. Any exception is traced and kept inside the
        /// callback, like the upload.
        /// </summary>
        public static void DeleteFileCallback(string computerName, object contextInfo)
        {
            try
            {
                string transferFileName = contextInfo as string;

                // Delete the file on the computer
                PrintManagerProxy proxy = new PrintManagerProxy(computerName);
                proxy.DeleteFile(transferFileName);
            }
            catch (Exception exp)
            {
                if (TraceControl.TraceLevelSwitch.TraceError)
                {
                    System.Diagnostics.Trace.TraceError("DeleteFileCallback  Computer: {0}  Exception Message: {1}\n", computerName, exp.Message);
                }
            }
        }

        public static bool OpenPropertiesAllowed(List<string> printerGuids)
        {
            // Any non-empty selection enables Properties. The choice of dialog is made in
            // OpenProperties.
            return printerGuids.Count > 0;  // Get global properties
        }

        public static void OpenProperties(List<string> printerGuids, IWin32Window parent)
        {
            if (printerGuids.Count > 0)
            {
                DataManager dm = DataManager.Instance;

                // A single connected printer opens the system properties dialog. A single printer
                // that is not connected falls through to the application's own form.
                if (printerGuids.Count == 1)
                {
                    NetworkDataSet.PrintersRow printer = dm.FindPrinter(printerGuids[0]);
                    string printerName = printer.FullPrinterName;
                    if (PrinterUtility.IsPrinterConnected(printerName))
                    {
                        PrinterUtility.PrinterProperties(printerName);
                        // Returning here skips building the data set and form below.
                        return;
                    }
                }

                // A fresh data set is used, and ImportRow copies each row into it, so the form
                // works on copies rather than the DataManager's tables.
                NetworkDataSet dataSet = new NetworkDataSet();
                foreach (string printerGuid in printerGuids)
                {
                    NetworkDataSet.PrintersRow printer = dm.FindPrinter(printerGuid);
                    // Guids with no printer row are skipped silently. Their status and capability
                    // rows are not copied either.
                    if (printer != null)
                    {
                        NetworkDataSet.PrinterStatusRow printerStatus = dm.FindPrinterStatus(printer.PrinterGuid);
                        NetworkDataSet.PrinterCapabilitiesRow printerCapabilities = dm.FindPrinterCapabilities(printer.PrinterGuid);
                        dataSet.Printers.ImportRow(printer);
                        dataSet.PrinterStatus.ImportRow(printerStatus);
                        dataSet.PrinterCapabilities.ImportRow(printerCapabilities);
                    }
                }

                PrinterPropertiesForm form = new PrinterPropertiesForm();
                form.Printers = dataSet;
                // Shown modeless and owned by the parent window, so the caller continues as soon
                // as the form opens.
                form.Show(parent);
            }
        }

        // Helper method to determine what action are supported.
        static bool IsActionSupported(string printerGuid, PrinterCommand command)
        {
            NetworkDataSet.PrinterCapabilitiesRow capabilityRow = DataManager.Instance.FindPrinterCapabilities(printerGuid);
            PrinterCommandFlags actionFlags = 0;

            if (capabilityRow != null)
            {
                switch (command)
                {
                    case PrinterCommand.Cut:
                        if (!capabilityRow.IsActionCutNull()) { actionFlags = (PrinterCommandFlags)capabilityRow.ActionCut; }
                        break;
                    case PrinterCommand.Feed:
                        if (!capabilityRow.IsActionFeedNull()) { actionFlags = (PrinterCommandFlags)capabilityRow.ActionFeed; }
                        break;
                    case PrinterCommand.FlushCache:
                        if (!capabilityRow.IsActionFlushCacheNull()) { actionFlags = (PrinterCommandFlags)capabilityRow.ActionFlushCache; }
                        break;
                    case PrinterCommand.Reset:
                        if (!capabilityRow.IsActionResetNull()) { actionFlags = (PrinterCommandFlags)capabilityRow.ActionReset; }
                        break;
                    case PrinterCommand.Calibrate:
                        if (!capabilityRow.IsActionCalibrateNull()) { actionFlags = (PrinterCommandFlags)capabilityRow.ActionCalibrate; }
                        break;
                    case PrinterCommand.PrintConfiguration:
                        if (!capabilityRow.IsActionPrintConfigurationNull()) { actionFlags = (PrinterCommandFlags)capabilityRow.ActionPrintConfiguration; }
                        break;
                    case PrinterCommand.TestInternal:
                        if (!capabilityRow.IsActionTestInternalNull()) { actionFlags = (PrinterCommandFlags)capabilityRow.ActionTestInternal; }
                        break;
                    case PrinterCommand.PrintFileList:
                        if (!capabilityRow.IsActionPrintFileListNull()) { actionFlags = (PrinterCommandFlags)capabilityRow.ActionPrintFileList; }
                        break;
                    case PrinterCommand.PrintFontList:
                        if (!capabilityRow.IsActionPrintFontListNull()) { actionFlags = (PrinterCommandFlags)capabilityRow.ActionPrintFontList; }
                        break;
                    case PrinterCommand.PrintFormatList:
                        if (!capabilityRow.IsActionPrintFormatListNull()) { actionFlags = (PrinterCommandFlags)capabilityRow.ActionPrintFormatList; }
                        break;
                    case PrinterCommand.PrintGraphicsList:
                        if (!capabilityRow.IsActionPrintGraphicsListNull()) { actionFlags = (PrinterCommandFlags)capabilityRow.ActionPrintGraphicsList; }
                        break;
                    case PrinterCommand.PrintSupportedFonts:
                        if (!capabilityRow.IsActionPrintSupportedFontsNull()) { actionFlags = (PrinterCommandFlags)capabilityRow.ActionPrintSupportedFonts; }
                        break;
                    case PrinterCommand.PrintSupportedBarCodes:
                        if (!capabilityRow.IsActionPrintSupportedBarCodesNull()) { actionFlags = (PrinterCommandFlags)capabilityRow.ActionPrintSupportedBarCodes; }
                        break;
                    case PrinterCommand.PrintSensorProfile:
                        if (!capabilityRow.IsActionPrintSensorProfileNull()) { actionFlags = (PrinterCommandFlags)capabilityRow.ActionPrintSensorProfile; }
                        break;
                    case PrinterCommand.SetLabelLength:
                        if (!capabilityRow.IsActionSetLabelLengthNull()) { actionFlags = (PrinterCommandFlags)capabilityRow.ActionSetLabelLength; }
                        break;
                }
            }

            // Must be supported and usable
            bool actionSupported = ((int)actionFlags & (int)PrinterCommandFlags.IsSupported) == (int)PrinterCommandFlags.IsSupported ? true : false;
            bool actionUsable = ((int)actionFlags & (int)PrinterCommandFlags.IsUnusable) != (int)PrinterCommandFlags.IsUnusable ? true : false;

            if (actionSupported)
            {
                return actionUsable;
            }

            return false;

        }

        // Helper method to determine whether this printer uses a valid connection port
        static bool IsRealPort(string printerGuid)
        {
            NetworkDataSet.PrintersRow printer = DataManager.Instance.FindPrinter(printerGuid);

            string portName = printer.PortName;
            foreach (string filePortName in filePortNames)
            {
                if (Utility.EqualInvariantCultureIgnoreCase(portName, filePortName))
                {
                    return false;
                }
            }

            // A plain substring test, so any port name that includes "*.pdf" counts as a file
            // port.
            if (portName.Contains("*.pdf"))
            {
                return false;
            }

            return true;
        }

        // Helper method to filter printers based on whether they're a file port
        static List<string> FilterPrintersByPort(List<string> printerGuids)
        {
            List<string> filteredList = new List<string>();

            foreach (string printerGuid in printerGuids)
            {
                if (IsRealPort(printerGuid) == true)
                {
                    filteredList.Add(printerGuid);
                }
                else
                {
                    NotifyUnsupportedPort(printerGuid);
                }
            }

            return filteredList;
        }

        // Helper method to filter printers by whether they support the command being issued.
        static List<string> FilterPrintersByAction(List<string> printerGuids, PrinterCommand command)
        {
            // filter printers with supported ports
            printerGuids = FilterPrintersByPort(printerGuids);

            List<string> filteredList = new List<string>();
            foreach (string printerGuid in printerGuids)
            {
                if (IsActionSupported(printerGuid, command) == true)
                {
                    filteredList.Add(printerGuid);
                }
                else
                {
                    NotifyUnsupportedAction(printerGuid);
                }
            }

            return filteredList;
        }

        // Helper method to determine if any of the printerGuids (greater than or equal to 1) can support a command.
        static bool ActionAllowedByAny(List<string> printerGuids, PrinterCommand command)
        {
            foreach (string printerGuid in printerGuids)
            {
                if (IsActionSupported(printerGuid, command) == true)
                {
                    return true;
                }
            }

            return false;
        }

        // Helper method to determine if all of the printerGuids (greater than or equal to 1) can support a command.
        // The idea is that if all the printers in the selection can support the command then the command
        // enables else we do not enable the command.
        static bool ActionAllowedByAll(List<string> printerGuids, PrinterCommand command)
        {
            foreach (string printerGuid in printerGuids)
            {
                if (IsActionSupported(printerGuid, command) == false)
                {
                    return false;
                }
            }

            return true;
        }

        // Helper method to log an unsupported action error to the UI
        static void NotifyUnsupportedAction(string printerGuid)
        {
            // The message names the printer, and the event is tagged with both host and printer so
            // the UI can attribute it.
            NetworkDataSet.PrintersRow printerRow = DataManager.Instance.FindPrinter(printerGuid);
            string computerName = printerRow.ComputerName;
            string printerName = printerRow.PrinterName;
            string message = string.Format(Maestro.Application.Properties.Resources.actionUnsupportedPrinter, printerName);
            MainForm.Instance.NotifyPrinterErrorEvent(computerName, printerName, message);
        }

        // Helper method to log an unsupported port error to the UI
        static void NotifyUnsupportedPort(string printerGuid)
        {
            NetworkDataSet.PrintersRow printerRow = DataManager.Instance.FindPrinter(printerGuid);
            string computerName = printerRow.ComputerName;
            string printerName = printerRow.PrinterName;
            string portName = printerRow.PortName;
            // The unsupported-port message includes the port name in addition to the printer name.
            string message = string.Format(Maestro.Application.Properties.Resources.actionUnsupportedPort, printerName, portName);
            MainForm.Instance.NotifyPrinterErrorEvent(computerName, printerName, message);
        }

        /// <summary>
        /// Port names that mark a printer as file output rather than a real device. They are
        /// compared in full, ignoring case, by IsRealPort.
        /// </summary>
        static readonly string[] filePortNames = new string[]
        {
            "FILE:",
            "XPSPort:",
            "Send To Microsoft OneNote Port:",
            "Microsoft Document Imaging Writer Port:",
        };

        /// <summary>
        /// One script element to write under each Printer element. A null Data means the element is
        /// written without a value.
        /// </summary>
        class ScriptCommand
        {
            public string Command;
            public string Data;

            /// <summary>
            /// Leaves Data null, which SendPrinterCommands writes as an element without a value.
            /// </summary>
            public ScriptCommand(string command)
            {
                this.Command = command;
            }

            public ScriptCommand(string command, string data)
            {
                this.Command = command;
                this.Data = data;
            }
        }
    }
}
