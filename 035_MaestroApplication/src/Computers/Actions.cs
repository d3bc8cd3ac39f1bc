/*
 * Pairs an enable check with an action for each entry of the computers menu, and each pair acts on
 * the list of selected computer GUIDs. The ...Allowed predicates look up each GUID in the shared
 * DataManager.Instance and read the row's Status string to decide whether the entry is enabled.
 * The matching action resolves each GUID to a ComputerName and hands it to PrinterUtility, to
 * mmc.exe or to mstsc.exe. Most predicates allow exactly one selection, but the actions loop over
 * every GUID they are given. The only state kept between calls is the single Add Computers window.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.IO;

using Maestro.Library;
using Maestro.Library.Networking;

namespace Maestro.Application.Computers
{
    // All the Select/Deselect commands follow the upper command with a checkmark.  They're not included here.  
    // These are menu entries.
    //
    public static class Actions
    {
        /// <summary>
        /// Shows featureName as the message body under a fixed warning caption, with an OK button
        /// only.
        /// </summary>
        private static void NotImplemented(string featureName)
        {
            System.Windows.Forms.MessageBox.Show(featureName, "Feature Not Implemented",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Holds the one Add Computers window so that a repeated menu click brings it forward
        /// instead of opening a second copy.
        /// </summary>
        private static AddComputersForm _addComputersForm;

        /// <summary>
        /// Ignores the selection, so the entry is enabled even when the list is empty.
        /// </summary>
        public static bool AddComputersAllowed(List<string> computerGuids)
        {
            // You can always "Add" a computer from the library.
            //
            return true;
        }

        /// <summary>
        /// Launch Add Computer dialog.  
        /// </summary>
        public static void AddComputers()
        {
            // A form that has been closed is disposed or hidden, so it fails this test and a fresh
            // one is built below.
            if (_addComputersForm != null && !_addComputersForm.IsDisposed && _addComputersForm.Visible)
            {
                _addComputersForm.Activate();
            }
            else
            {
                try
                {
                    // If the constructor or Show throws, the user is told the required service is
                    // not running, and the field may still point at a form that never appeared.
                    _addComputersForm = new AddComputersForm();
                    _addComputersForm.Show();
                }
                catch (Exception)
                {
                    // The exception itself is discarded, and every failure here gets this same
                    // message.
                    MessageUtility.Notify(string.Format(Properties.Resources.requiredServiceNotRunning, Identity.Product.Name),
                      MessageID.ServiceNotRunning);
                }
            }

        }

        public static bool RemoveComputerAllowed(List<string> computerGuids)
        {
            // Starts enabled, and each rule below can only turn it off.
            bool enabled = true;
             string localComputerGuid = PrinterUtility.GetLocalComputerGuid();
 
            // Rows are read from the shared DataManager singleton, which the other predicates in
            // this class also use.
            DataManager dm = DataManager.Instance;
 
            try
            {
                // Don't allow removing the local computer, closed or unknown computer.
                //
                if (computerGuids.Count <= 0)
                {
                    // An empty selection disables removal.
                    enabled = false;
                }
                else
                {
                    foreach (string computerGuid in computerGuids)
                    {
                        // Don't allow removing the local computer.
                        if (computerGuid == localComputerGuid)
                        {
                            enabled = false;
                            break;      // No point in continuing.
                        }

                       // Don't remove closed computers or unknown computers.
                       //
                        NetworkDataSet.ComputersRow cr = dm.FindComputer(computerGuid);
                        // Status is stored as a string and parsed back into PeerStatus. An
                        // unrecognised value makes Enum.Parse throw, and a missing row throws when
                        // cr.Status is read. Both land in the catch below.
                        PeerStatus status = (PeerStatus)(Enum.Parse(typeof(PeerStatus), cr.Status));
                        switch (status)
                        {
                            case PeerStatus.Closed:
                            case PeerStatus.Unknown:
                                enabled = false;
                                break;
                            default:
                                break;
                        }

                        // Stops at the first computer that fails. For a selection of an online
                        // remote computer followed by a closed one, the loop ends on the second
                        // with false.
                        if (!enabled) break;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure disables the entry instead of surfacing an error to the menu code.
                enabled = false;
                if (TraceControl.TraceLevelSwitch.TraceError)
                    Trace.TraceError("Actions.RemoveComputerAllowed   Exception Message: {0}", ex.Message);
            }

            return enabled;
        }
        
        /// <summary>
        /// Remove the computer from all the known networks.
        /// </summary>
        public static DialogResult RemoveComputer(List<string> computerGuids)
        {
            // Only Yes removes anything. The choice is returned either way, so the caller can tell
            // whether the user confirmed.
            DialogResult dr = MessageBox.Show(Properties.Resources.confirmComputerRemoval,
                Properties.Resources.computerRemovalCaption,
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Warning);

            switch (dr)
            {
                case DialogResult.Yes:
                    try
                    {
                        // Copies the GUIDs into the StringCollection that ForgetPeers takes, so
                        // all selected computers go in one request.
                        StringCollection serverGuids = new StringCollection();
                        foreach (string guid in computerGuids)
                        {
                            serverGuids.Add(guid);
                        }
                        // The request always goes to the print manager on the local machine,
                        // whichever computers are being forgotten.
                        PrintManagerProxy pmp = new PrintManagerProxy("localhost");
                        pmp.ForgetPeers(serverGuids);
                    }
                    catch (Exception ex)
                    {
                        // A failed removal is only traced, and only when the diagnostics switch is
                        // on. The user sees no message and the method still returns Yes.
                        if (TraceControl.ApplicationDiagnosticsSwitch.Enabled)
                            Trace.TraceError("Action.RemoveComputer    Exception message: {0}\n",
                                ex.Message);
                    }
                    break;
                case DialogResult.No:
                case DialogResult.Cancel:
                default:
                    break;
            }


            return dr;
        }


        /// <summary>
        /// A GUID with no row counts as not offline. Only a status equal to the text of
        /// PeerStatus.Offline returns true.
        /// </summary>
        private static bool IsComputerOffline(string computerGuid)
        {
            DataManager dm = DataManager.Instance;
            NetworkDataSet.ComputersRow cr = dm.FindComputer(computerGuid);
            if (cr != null)
            {
                if (cr.Status == PeerStatus.Offline.ToString())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Enabled only for a single selected computer that is not offline. Closed and Unknown
        /// computers still pass this test.
        /// </summary>
        public static bool ServerPropertiesAllowed(List<string> computerGuids)
        {
            if (computerGuids.Count == 1)
            {
                if (!IsComputerOffline(computerGuids[0]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Bring up Windows Server Properties dialog box
        /// </summary>
        public static void ServerProperties(List<string> computerGuids)
        {
            // Looks up and opens the dialog for each GUID in turn, even though the predicate
            // enables the entry only for one.
            DataManager dm = DataManager.Instance;
            foreach (string computerGuid in computerGuids)
            {
                NetworkDataSet.ComputersRow cr = dm.FindComputer(computerGuid);

                PrinterUtility.ServerProperties(cr.ComputerName);
            }
        }

        /// <summary>
        /// Same rule as ServerPropertiesAllowed.
        /// </summary>
        public static bool OpenPrintersFolderAllowed(List<string> computerGuids)
        {
            if (computerGuids.Count == 1)
            {
                if (!IsComputerOffline(computerGuids[0]))
                {
                    return true;
                }
            }

            return false;
        }

        public static void OpenPrintersFolder(List<string> computerGuids)
        {
            DataManager dm = DataManager.Instance;
            foreach (string computerGuid in computerGuids)
            {
                NetworkDataSet.ComputersRow cr = dm.FindComputer(computerGuid);

                // Open printers folder on a remote computer, for creating printers or (eventually) managing queues.
                PrinterUtility.PrintersFolder(cr.ComputerName);
            }
        }

        /// <summary>
        /// Same single-selection, not-offline rule as the other remote commands.
        /// </summary>
        public static bool AddPrinterWizardAllowed(List<string> computerGuids)
        {
            if (computerGuids.Count == 1)
            {
                if (!IsComputerOffline(computerGuids[0]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Bring up the Printer Wizard for a remote computer.
        /// This is different from the dialog we bring up in the Library to clip new printers to Extents/
        /// </summary>
        public static void AddPrinterWizard(List<string> computerGuids)
        {
            DataManager dm = DataManager.Instance;
            foreach (string computerGuid in computerGuids)
            {
                NetworkDataSet.ComputersRow cr = dm.FindComputer(computerGuid);

                // Invoke Printer Wizard (add printer)
                PrinterUtility.AddPrinterWizard(cr.ComputerName);
            }
        }

        /// <summary>
        /// Same single-selection, not-offline rule as the other remote commands.
        /// </summary>
        public static bool AddDriverWizardAllowed(List<string> computerGuids)
        {
            if (computerGuids.Count == 1)
            {
                if (!IsComputerOffline(computerGuids[0]))
                {
                    return true;
                }
            }

            return false;
        }

       
        /// <summary>
        /// Bring up the Driver Wizard.
        /// This has to be on the server that the printer is attached to.
        /// </summary>
        public static void AddDriverWizard(List<string> computerGuids)
        {
            // Runs the driver wizard against each selected computer's name.
            DataManager dm = DataManager.Instance;
            foreach (string computerGuid in computerGuids)
            {
                NetworkDataSet.ComputersRow cr = dm.FindComputer(computerGuid);

                PrinterUtility.AddDriverWizard(cr.ComputerName);
            }
        }

        /// <summary>
        /// Launch Windows Computer Managment on remote server.
        /// </summary>
        public static bool ManageComputerAllowed(List<string> computerGuids)
        {
            if (computerGuids.Count == 1)
            {
                if (!IsComputerOffline(computerGuids[0]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Launch Windows Computer Managment on remote server.
        /// </summary>
        public static void ManageComputer(List<string> computerGuids)
        {
            DataManager dm = DataManager.Instance;
            // The console file path is built once. Each computer then gets its own mmc instance,
            // with /computer= naming the target.
            string mmcPath = Path.Combine(Environment.SystemDirectory, "compmgmt.msc");
            foreach (string computerGuid in computerGuids)
            {
                NetworkDataSet.ComputersRow cr = dm.FindComputer(computerGuid);

                try
                {
                    // A failed launch is ignored silently and the loop goes on to the next
                    // computer.
                    Process.Start("mmc.exe", string.Format(@"{0} /computer={1}", mmcPath, cr.ComputerName));
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Remote Desktop is allowed for a a remote computer.
        /// </summary>
        public static bool RemoteDesktopAllowed(List<string> computerGuids)
        {
            DataManager dm = DataManager.Instance;
            if (computerGuids.Count == 1)
            {
                // Unlike the other predicates, this one checks that the row exists before it uses
                // ComputerName.
                NetworkDataSet.ComputersRow cr = dm.FindComputer(computerGuids[0]);

                if (cr != null && !IsComputerOffline(computerGuids[0]))
                {
                    // The entry stays disabled when the selected computer is the local one, or
                    // when the Remote Desktop client is not found under SystemRoot.
                    string mstscPath = Environment.GetEnvironmentVariable("SystemRoot") + @"\system32\mstsc.exe";
                    // The row is known to exist here.
                    if (!PrinterUtility.IsComputerLocal(cr.ComputerName) && File.Exists(mstscPath))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Bring up Remote Desktop for a given computer.
        /// </summary>
        public static void RemoteDesktop(List<string> computerGuids)
        {
            DataManager dm = DataManager.Instance;
            foreach (string computerGuid in computerGuids)
            {
                NetworkDataSet.ComputersRow cr = dm.FindComputer(computerGuid);
                try
                {
                    // The /v: switch names the host to connect to. Launch errors are swallowed, as
                    // in ManageComputer.
                    Process.Start("mstsc.exe", string.Format("/v:{0}", cr.ComputerName));
                }
                catch (Exception) { }
            }
        }
    }
}
