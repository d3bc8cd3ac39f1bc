/*
 * Keeps one in-memory NetworkDataSet of network computers, printers, jobs and events, merges
 * incremental update datasets into it, and moves finalized jobs into a second recent-jobs dataset
 * when that feature is licensed. UpdateData is the entry point for updates and runs fixed steps in
 * order: printer deletions, computer deletions, events, computers, printers, then jobs. Computer
 * restarts are detected from the service start time, and the affected printers and jobs are
 * dropped and reported back. Event tracking uses a sorted array of message IDs with a parallel
 * array of on/off flags. These are built from a message resource assembly and saved to the
 * registry as a list of blocked IDs. The events table and the recent-jobs dataset each have their
 * own lock object, and the flag arrays have a third.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

#endregion

namespace Maestro.Application
{
    /// <summary> 
    /// Manages DataSet ( like a database ) containing all printers and jobs in the network.
    /// </summary>
    public class DataManager
    {
        /// <summary>
        /// Created once when the type is first used, so the constructor's assembly loading runs
        /// then. A failure there surfaces as a type initialization exception on first access to
        /// Instance.
        /// </summary>
        static readonly DataManager instance = new DataManager();

        /// <summary>
        /// Gets a static instance of this class.
        /// </summary>
        /// <returns>
        /// The static instance of the DataManager.
        /// </returns>
        public static DataManager Instance
        {
            get { return instance; }
        }

        ///<summary> 
        /// This exception class gets thrown when asking for an item that doesnt exist in the DataSet
        ///</summary>
        public class DataNotFoundException : System.ApplicationException
        {
            /// <summary>
            /// Carries no message or data, so callers can only tell from the type that a lookup by
            /// guid found no row.
            /// </summary>
            public DataNotFoundException()
            {
            }
        }

        /// <summary>
        /// Taken by UpdateEventsData, GetEventTableCount, RemoveEventRow, RemoveOldestEventRow,
        /// CreateEvent and ClearEvents around their use of _dataSet.Events.
        /// </summary>
        private object _eventsReportSyncObject = new object();
        /// <summary>
        /// Taken by GetRecentJobsTableCount, RemoveRecentJobsRow and ClearRecentJobs around their
        /// use of _recentJobsDataSet.
        /// </summary>
        private object _recentJobsReportSyncObject = new object();
        /// <summary>
        /// Guards _eventMessageTrackData while GetEventFilterString reads it or
        /// SetEventFilterString rewrites it.
        /// </summary>
        private object _eventMessageSyncObject = new object();

        /// <summary>
        /// Master dataset that every Find and Get method and the Data property read from.
        /// </summary>
        private NetworkDataSet _dataSet = new NetworkDataSet();
        /// <summary>
        /// Holds job and job status rows that UpdateJobData moved out of the master once they were
        /// finalized, when the RecentJobs feature is licensed.
        /// </summary>
        private NetworkDataSet _recentJobsDataSet = new NetworkDataSet();

        /// <summary>
        /// Message IDs sorted ascending so Array.BinarySearch can find them. Index i here pairs
        /// with index i in _eventMessageTrackData. Both arrays stay null when the message resource
        /// has no Message elements, and TrackMessage then tracks every ID.
        /// </summary>
        private int[] _eventMessageIDs = null;
        private bool[] _eventMessageTrackData = null;

        /// <summary>
        /// _messagesResx must be assigned before InitializeEventMessageTrackingArrays runs, because
        /// that method reads the message XML through it.
        /// </summary>
        public DataManager()
        {
            _dataSet.DataSetName = "Master NetworkDataSet";

            Assembly a = Assembly.LoadFrom(Identity.Component.MessagePath);
            string[] resourceNames = a.GetManifestResourceNames();
            // Cuts the first manifest resource name at ".resources" to get the base name
            // ResourceManager expects. For example, "X.Messages.resources" becomes "X.Messages".
            // If that text is missing, IndexOf returns -1 and Remove throws.
            string resourceName = resourceNames[0].Remove(resourceNames[0].IndexOf(".resources"));
            _messagesResx = new ResourceManager(resourceName, a);

            InitializeEventMessageTrackingArrays();
        }

        private string _protocolVersion;
        public string ProtocolVersion
        {
            get
            {
                return _protocolVersion;
            }
            set
            {
                _protocolVersion = value;
            }
        }

        private ResourceManager _messagesResx;
        public ResourceManager MessageResource
        {
            get
            {
                return _messagesResx;
            }
        }

        /// <summary>
        /// Returns the stored start time of the computer's service. An unknown guid throws
        /// DataNotFoundException, so the MinValue starting value is never returned.
        /// </summary>
        public DateTime GetServiceStartTime( string computerGuid )
        {
            DateTime starttime = DateTime.MinValue;
            NetworkDataSet.ComputersRow row = _dataSet.Computers.FindByComputerGuid( computerGuid );
            if( row != null )
            {
                starttime = row.ServiceStartTimeUTC;
            }
            else
            {
                throw new DataManager.DataNotFoundException();
            }

            return starttime;
        }

        /// <summary>
        /// Reads the "Messages.Xml" string resource and collects the ID attribute of every Message
        /// element. Each ID starts as tracked, and then the saved blocked list from the registry is
        /// applied.
        /// </summary>
        private void InitializeEventMessageTrackingArrays()
        {
            // load all the event messages
            // get list of all the message ids
            // put ids into sorted list for quick searching later on
            string messagesXml = _messagesResx.GetObject("Messages.Xml") as string;
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(messagesXml);
            XmlNodeList nl = xd.GetElementsByTagName("Message");
            // With no Message elements, both arrays stay null and the registry filter is not
            // loaded.
            if (nl.Count > 0)
            {
                _eventMessageIDs = new int[nl.Count];

                _eventMessageTrackData = new bool[nl.Count];

                int index = 0;
                foreach (XmlNode node in nl)
                {
                    // A Message element without an ID attribute, or with a non-integer ID, throws
                    // here, and the constructor fails.
                    int messageID = int.Parse(node.Attributes["ID"].InnerText);
                    _eventMessageIDs[index] = messageID;
                    _eventMessageTrackData[index++] = true;
                }

                // Sorts both arrays by ID so the flags stay aligned with their IDs. For example,
                // IDs [210,5,209] with flags [t,t,t] become [5,209,210] with flags [t,t,t]. Every
                // later lookup uses BinarySearch, which needs this order.
                Array.Sort(_eventMessageIDs, _eventMessageTrackData);

                // Must follow the sort, because LoadEventFilterString finds each blocked ID by
                // binary search.
                LoadEventFilterString();
            }
        }

        /// <summary>
        /// Builds a comma-separated list of IDs in ascending order. True lists the tracked IDs and
        /// false lists the blocked ones. For example, IDs [5,209,210] with flags [t,f,f] give "5"
        /// for true and "209,210" for false. The result is "" when nothing matches or the arrays
        /// are null.
        /// </summary>
        public string GetEventFilterString( bool unblockedMessageIDs )
        {
            string filterString = "";
            if (_eventMessageIDs != null)
            {
                int count = _eventMessageIDs.GetLength(0);

                //lock my data
                lock( _eventMessageSyncObject )
                {
                    for (int index = 0; index < count; index++)
                    {
                        // if the track data is false then this id is blocked.
                        // but since most id's will be true, i decided that to speed up performance
                        // for most cases that create the string from only the blocked ids
                        if(unblockedMessageIDs)
                        {
                            if (_eventMessageTrackData[index])
                            {
                                // Adds a comma only between entries, so the string never starts or
                                // ends with one.
                                if (filterString.Length > 0)
                                    filterString += ",";
                                filterString += _eventMessageIDs[index];
                            }
                        }
                        else //blockedMessageIDs
                        {
                            if (!_eventMessageTrackData[index])
                            {
                                if (filterString.Length > 0)
                                    filterString += ",";
                                filterString += _eventMessageIDs[index];
                            }
                        }
                    }
                }// unlock my data
            }
            return filterString;
        }

        /// <summary>
        /// The string lists the IDs to track, and every known ID not listed becomes blocked. An
        /// empty string blocks all IDs, null changes nothing, and listed IDs that are not known are
        /// ignored. A token that int.Parse rejects, such as the empty piece in "5,,6", throws after
        /// the flags were already cleared, and nothing is saved.
        /// </summary>
        public void SetEventFilterString(string filterString)
        {
            if (_eventMessageIDs != null && filterString != null)
            {
                // filter string will contain the list of id's that should be tracked
                int count = _eventMessageIDs.GetLength(0);
                //lock my data
                lock (_eventMessageSyncObject)
                {
                    // first turn off all the id's, then turn on the ones listed
                    for (int index = 0; index < count; index++)
                        _eventMessageTrackData[index] = false;

                    if (filterString.Length > 0)
                    {
                        string[] blockedIds = filterString.Split(',');
                        foreach (string str in blockedIds)
                        {
                            int id = int.Parse(str);
                            int index = Array.BinarySearch(_eventMessageIDs, id);
                            if (index >= 0)
                                _eventMessageTrackData[index] = true;
                        }
                    }
                } // unlock my data
                // Called after the lock is released, because SaveEventFilterString calls
                // GetEventFilterString, which takes the same lock.
                SaveEventFilterString();
            }
        }

        /// <summary>
        /// Used when the registry key or its "Blocked Events" value is absent or is not a string.
        /// </summary>
        private const string DefaultBlockedMessageIDs = "209,210";
        /// <summary>
        /// Applies the saved "Blocked Events" value by clearing the flag of each listed known ID.
        /// Unknown IDs are skipped, and an empty value blocks nothing. A registry read error is
        /// traced and the default list is used. A parse error is caught by the outer handler, so
        /// IDs before the bad token stay blocked and later ones stay tracked.
        /// </summary>
        private void LoadEventFilterString()
        {
            try
            {
                string unblockedMessageIDs = null;
                try
                {
                    using (var key = RegistryUtility.OpenKey("UserRoot:Events\\"))
                    {
                        if (key != null)
                        {
                            // The cast with as turns a value that is not a string into null, so
                            // the check below falls back to the default.
                            unblockedMessageIDs = key.GetValue("Blocked Events", DefaultBlockedMessageIDs) as string;
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (TraceControl.TraceLevelSwitch.TraceError)
                        Trace.TraceError("DataManager.LoadEventFilterString   " + "Could not read event message filter from registry." + "  Exception message {0}\n", ex.Message);
                }
                if (unblockedMessageIDs == null)
                {
                    unblockedMessageIDs = DefaultBlockedMessageIDs;
                }


                if (unblockedMessageIDs.Length > 0)
                {
                    string[] blockedIDs = unblockedMessageIDs.Split(',');
                    if (_eventMessageIDs != null)
                    {
                        foreach(string s in blockedIDs)
                        {
                            int blockedID = int.Parse( s );
                            int blockedIDIndex = Array.BinarySearch( _eventMessageIDs, blockedID );
                            if( blockedIDIndex >= 0 )
                                _eventMessageTrackData[ blockedIDIndex ] = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (TraceControl.TraceLevelSwitch.TraceError)
                    Trace.TraceError("DataManager.LoadEventFilterString   " + "Exception message {0}\n", ex.Message);

            }
        }

        /// <summary>
        /// Stores the blocked IDs, not the tracked ones, so the saved value has the same form
        /// LoadEventFilterString reads back. Failures are only traced.
        /// </summary>
        private void SaveEventFilterString()
        {
            try
            {
                using (RegistryKey key = RegistryUtility.CreateKey("UserRoot:Events\\"))
                {
                    if (key != null)
                    {
                        key.SetValue("Blocked Events", GetEventFilterString(false));
                    }
                }
            }
            catch (Exception ex)
            {
                if (TraceControl.TraceLevelSwitch.TraceError)
                    Trace.TraceError("DataManager.SaveEventFilterString   " + "Exception message {0}\n", ex.Message);
            }
        }

        /// <summary>
        /// Outputs start as null and stay null unless UpdateComputerData finds an online status
        /// change or a restart, so callers must check each one. Any exception is traced and
        /// swallowed, and the steps after it are skipped while earlier merges remain. Because out
        /// parameters alias the caller's variables, lists that UpdateComputerData created before a
        /// failure are still visible to the caller.
        /// </summary>
        public void UpdateData(NetworkDataSet dataSet, out List<string> onlineStatusChangedComputerGuids, out List<string> deletedPrinterGuids, out List<string> deletedJobGuids)
        {
            onlineStatusChangedComputerGuids = null;
            deletedPrinterGuids = null;
            deletedJobGuids = null;
            try
            {
                // Deletions run before any rows are loaded. A guid that appears in both
                // DeletedPrinters and Printers of one update is therefore removed and then added
                // again by UpdatePrinterData.
                DeletePrinters(dataSet);
                DeleteComputers(dataSet);
                UpdateEventsData(dataSet);
                // Must run before UpdatePrinterData and UpdateJobData, because a detected restart
                // clears the computer's old printers and jobs before the new ones are loaded.
                UpdateComputerData(dataSet, out onlineStatusChangedComputerGuids, out deletedPrinterGuids, out deletedJobGuids);
                UpdatePrinterData(dataSet);
                UpdateJobData(dataSet);
            }
            catch (Exception ex)
            {
                if (TraceControl.TraceLevelSwitch.TraceError)
                    Trace.TraceError("DataManager.UpdateData   " + "Exception message {0}\n", ex.Message);
            }
        }

        /// <summary>
        /// Returns a new, detached row of the output dataset's Computers table holding copies of
        /// the master row's values. It is not added to that table. Returns null when the guid is
        /// unknown.
        /// </summary>
        public NetworkDataSet.ComputersRow GetComputersRow(string computerGuid, NetworkDataSet outputNetworkDataSet)
        {
            NetworkDataSet.ComputersRow rowInput = _dataSet.Computers.FindByComputerGuid(computerGuid);
            if (rowInput != null)
            {
                NetworkDataSet.ComputersRow rowResult = outputNetworkDataSet.Computers.NewComputersRow();
                rowResult.ItemArray = rowInput.ItemArray;
                return rowResult;
            }
            return null;
        }

        /// <summary>
        /// Cascades down from each computer through its printers, found by the "Computers_Printers"
        /// relation, and their jobs, found by "Printers_Jobs". It deletes job status, job, printer
        /// status, capabilities, printer and computer rows. Children are deleted before their
        /// parent, and PrinterGuid is read before printerRow.Delete, because a row marked deleted
        /// can no longer be read. Delete only marks rows; the single AcceptChanges at the end
        /// removes them.
        /// </summary>
        public void RemoveComputers(List<string> computerGuids)
        {
            foreach (string computerGuid in computerGuids)
            {
                NetworkDataSet.ComputersRow computerRow = _dataSet.Computers.FindByComputerGuid(computerGuid);
                if (computerRow != null)
                {
                    DataRow[] printerRows = computerRow.GetChildRows("Computers_Printers");
                    foreach (NetworkDataSet.PrintersRow printerRow in printerRows)
                    {
                        DataRow[] jobRows = printerRow.GetChildRows("Printers_Jobs");
                        foreach (NetworkDataSet.JobsRow jobRow in jobRows)
                        {
                            NetworkDataSet.JobStatusRow jobStatusRow = _dataSet.JobStatus.FindByJobGuid(jobRow.JobGuid);
                            if (jobStatusRow != null)
                            {
                                jobStatusRow.Delete();
                            }
                            jobRow.Delete();

                        }
                        NetworkDataSet.PrinterStatusRow printerStatusRow = _dataSet.PrinterStatus.FindByPrinterGuid(printerRow.PrinterGuid);
                        if (printerStatusRow != null)
                        {
                            printerStatusRow.Delete();
                        }
                        NetworkDataSet.PrinterCapabilitiesRow printerCapabilitiesRow = _dataSet.PrinterCapabilities.FindByPrinterGuid(printerRow.PrinterGuid);
                        if (printerCapabilitiesRow != null)
                        {
                            printerCapabilitiesRow.Delete();
                        }
                        printerRow.Delete();
                    }
                    computerRow.Delete();
                }
                // Runs even when the computer row was not found, so a status row without a
                // computer is still cleared.
                NetworkDataSet.ComputerStatusRow computerStatusRow = _dataSet.ComputerStatus.FindByComputerGuid(computerGuid);
                if (computerStatusRow != null)
                {
                    computerStatusRow.Delete();
                }

            }
            _dataSet.AcceptChanges();
        }

        /// <summary>
        /// Removes the Computers and ComputerStatus rows for each guid in the update's
        /// DeletedComputers table. Printers and jobs are not touched here; printers come through
        /// DeletePrinters from DeletedPrinters.
        /// </summary>
        private void DeleteComputers(NetworkDataSet dataSet)
        {
            // Returns early so that AcceptChanges is not called when nothing is to be removed.
            if (dataSet.DeletedComputers.Rows.Count == 0)
                return;

            foreach (NetworkDataSet.DeletedComputersRow deletedComputersRow in dataSet.DeletedComputers.Rows)
            {
                string computerGuid = deletedComputersRow.ComputerGuid;
                NetworkDataSet.ComputersRow computerRow = _dataSet.Computers.FindByComputerGuid(computerGuid);
                NetworkDataSet.ComputerStatusRow computerStatusRow = _dataSet.ComputerStatus.FindByComputerGuid(computerGuid);

                if (computerRow != null)
                {
                    _dataSet.Computers.RemoveComputersRow( computerRow );
                }
                if (computerStatusRow != null)
                {
                    _dataSet.ComputerStatus.RemoveComputerStatusRow(computerStatusRow);
                }
            }
            // Remove detaches rows at once, so these calls mainly commit other pending edits in
            // the two tables, such as a DatabaseConnection set by SetDatabaseConnection.
            _dataSet.Computers.AcceptChanges();
            _dataSet.ComputerStatus.AcceptChanges();
        }

        /// <summary>
        /// Removes the printer, status and capabilities rows for each guid in DeletedPrinters.
        /// Missing rows are skipped, and job rows are left as they are.
        /// </summary>
        private void DeletePrinters(NetworkDataSet dataSet)
        {
            if (dataSet.DeletedPrinters.Rows.Count == 0)
                return;

            foreach (NetworkDataSet.DeletedPrintersRow deletedPrintersRow in dataSet.DeletedPrinters.Rows)
            {
                string printerGuid = deletedPrintersRow.PrinterGuid;
                NetworkDataSet.PrintersRow printerRow = _dataSet.Printers.FindByPrinterGuid(printerGuid);
                NetworkDataSet.PrinterStatusRow printerStatusRow = _dataSet.PrinterStatus.FindByPrinterGuid(printerGuid);
                NetworkDataSet.PrinterCapabilitiesRow printerCapabilitiesRow = _dataSet.PrinterCapabilities.FindByPrinterGuid(printerGuid);
                if (printerRow != null)
                {
                    _dataSet.Printers.RemovePrintersRow(printerRow);
                }
                if (printerStatusRow != null)
                {
                    _dataSet.PrinterStatus.RemovePrinterStatusRow(printerStatusRow);
                }
                if (printerCapabilitiesRow != null)
                {
                    _dataSet.PrinterCapabilities.RemovePrinterCapabilitiesRow(printerCapabilitiesRow);
                }
            }
            _dataSet.Printers.AcceptChanges();
            _dataSet.PrinterStatus.AcceptChanges();
            _dataSet.PrinterCapabilities.AcceptChanges();
        }

        /// <summary>
        /// Adds an incoming event only when TrackEvent accepts it and its guid is not yet in the
        /// master. Every other event is removed from the incoming dataset as well, so afterwards
        /// the caller's dataset holds only the events that were just added.
        /// </summary>
        private void UpdateEventsData(NetworkDataSet dataSet)
        {
            lock( _eventsReportSyncObject )
            {
                _dataSet.Events.BeginLoadData();

                // Select returns a snapshot array, so removing rows from dataSet.Events inside the
                // loop does not disturb the iteration.
                NetworkDataSet.EventsRow[] eventsRows = dataSet.Events.Select() as NetworkDataSet.EventsRow[];
                foreach (NetworkDataSet.EventsRow eventsRow in eventsRows)
                {
                    if (TrackEvent(eventsRow) && _dataSet.Events.FindByEventGuid(eventsRow.EventGuid) == null)
                    {
                        // Passing true accepts the new row at once, so it is stored as unchanged
                        // rather than added.
                        _dataSet.Events.LoadDataRow(eventsRow.ItemArray, true);
                    }
                    else
                    {
                        dataSet.Events.RemoveEventsRow(eventsRow);
                    }
                }
                dataSet.AcceptChanges();

                _dataSet.Events.EndLoadData();
            }
        }

        /// <summary>
        /// Compares each incoming computer with its master row. A start time that moved by more
        /// than 100 ms is a service restart: the computer's current printers and jobs are removed
        /// from the master, and their guids are returned. Otherwise a change in whether Status is
        /// "ServiceRunning" is reported. A computer seen for the first time reports neither.
        /// </summary>
        private void UpdateComputerData(NetworkDataSet dataSet, out List<string> onlineStatusChangedComputerGuids, out List<string> deletedPrinterGuids, out List<string> deletedJobGuids)
        {
            onlineStatusChangedComputerGuids = null;
            deletedPrinterGuids = null;
            deletedJobGuids = null;
            NetworkDataSet.ComputersRow[] computersRows = dataSet.Computers.Select() as NetworkDataSet.ComputersRow[];

            _dataSet.Computers.BeginLoadData();
            _dataSet.ComputerStatus.BeginLoadData();
            if( computersRows != null )
            {
                foreach (NetworkDataSet.ComputersRow computerRow in computersRows)
                {
                    NetworkDataSet.ComputersRow oldComputerRow = _dataSet.Computers.FindByComputerGuid( computerRow.ComputerGuid );

                    bool restartDetected = false;
                    bool onlineStatusChanged = false;
                    if (oldComputerRow != null)
                    {
                        TimeSpan ts = computerRow.ServiceStartTimeUTC.Subtract(oldComputerRow.ServiceStartTimeUTC);
                        double milliseconds = Math.Abs(ts.TotalMilliseconds);
                        // For example, start times of 10:00:00.050 and 10:00:00.120 differ by 70
                        // ms, which is not a restart; a one-second difference is. A restart skips
                        // the status check, so that computer is never reported as changed online.
                        restartDetected = (milliseconds > 100.00);
                        if (!restartDetected)
                        {
                            // Only crossing the "ServiceRunning" boundary counts. Old
                            // "ServiceRunning" with new "Stopped" is a change; old "Stopped" with
                            // new "Paused" is not.
                            if (computerRow.Status == "ServiceRunning")
                            {
                                onlineStatusChanged = (oldComputerRow.Status != "ServiceRunning");
                            }
                            else // now is == not online,, check if changed
                            {
                                if (oldComputerRow.Status == "ServiceRunning")
                                {
                                    onlineStatusChanged = (computerRow.Status != "ServiceRunning");
                                }
                            }
                        }
                    }
                    if (onlineStatusChanged)
                    {
                        if (onlineStatusChangedComputerGuids == null)
                        {
                            onlineStatusChangedComputerGuids = new List<string>();
                        }
                        onlineStatusChangedComputerGuids.Add(computerRow.ComputerGuid);
                    }
                    // LoadDataRow finds the row by primary key and overwrites its values, or adds
                    // it if it is absent. The returned row is the master's row, whose children are
                    // the old printers.
                    NetworkDataSet.ComputersRow updatedRow = _dataSet.Computers.LoadDataRow(computerRow.ItemArray, true) as NetworkDataSet.ComputersRow;

                    if (restartDetected)
                    {
                        if (deletedPrinterGuids == null)
                            deletedPrinterGuids = new List<string>();

                        if (deletedJobGuids == null)
                            deletedJobGuids = new List<string>();

                        NetworkDataSet.PrintersRow[] printerRows = updatedRow.GetPrintersRows();
                        foreach (NetworkDataSet.PrintersRow printerRow in printerRows)
                        {
                            deletedPrinterGuids.Add(printerRow.PrinterGuid);
                            NetworkDataSet.JobsRow[] jobRows = printerRow.GetJobsRows();
                            foreach (NetworkDataSet.JobsRow jobRow in jobRows)
                            {
                                deletedJobGuids.Add(jobRow.JobGuid);
                                // Assumes each job has at least one JobStatus row and each printer
                                // one status and one capabilities row. An empty array throws here
                                // and aborts UpdateData through its catch.
                                NetworkDataSet.JobStatusRow jobStatusRow = jobRow.GetJobStatusRows()[0];
                                // Rows.Remove detaches the row at once. Dependent status rows go
                                // before their job or printer, and jobs go before their printer.
                                _dataSet.JobStatus.Rows.Remove(jobStatusRow);
                                _dataSet.Jobs.Rows.Remove(jobRow);
                            }
                            NetworkDataSet.PrinterStatusRow printerStatusRow = printerRow.GetPrinterStatusRows()[0];
                            NetworkDataSet.PrinterCapabilitiesRow printerCapabilitiesRow = printerRow.GetPrinterCapabilitiesRows()[0];
                            _dataSet.PrinterCapabilities.Rows.Remove(printerCapabilitiesRow);
                            _dataSet.PrinterStatus.Rows.Remove(printerStatusRow);
                            _dataSet.Printers.Rows.Remove(printerRow);
                        }
                        _dataSet.Printers.AcceptChanges();
                        _dataSet.PrinterStatus.AcceptChanges();
                        _dataSet.PrinterCapabilities.AcceptChanges();
                        _dataSet.Jobs.AcceptChanges();
                        _dataSet.JobStatus.AcceptChanges();
                    }
                }
            }

            {
                // Status rows are loaded for every incoming status, whether or not its computer
                // appeared in the same update. EndLoadData runs only after both tables have been
                // loaded.
                NetworkDataSet.ComputerStatusRow[] computerStatusRows = dataSet.ComputerStatus.Select() as NetworkDataSet.ComputerStatusRow[];
                if (computerStatusRows != null && computerStatusRows.Length > 0)
                {
                    foreach (NetworkDataSet.ComputerStatusRow computerRow in computerStatusRows)
                    {
                        _dataSet.ComputerStatus.LoadDataRow(computerRow.ItemArray, true);
                    }
                }
                _dataSet.Computers.EndLoadData();
                _dataSet.ComputerStatus.EndLoadData();
            }
        }

        /// <summary>
        /// Loads incoming printers, then status, then capabilities into the master. When a
        /// printer's name changed, the new name is written into every job of that printer. Jobs in
        /// the incoming dataset are edited in place. Master jobs not in the update are renamed in
        /// the master and copied into the incoming Jobs table, so UpdateJobData and the caller see
        /// them too.
        /// </summary>
        private void UpdatePrinterData(NetworkDataSet dataSet)
        {
            NetworkDataSet.PrintersRow[] printersRows = dataSet.Printers.Select() as NetworkDataSet.PrintersRow[];
            NetworkDataSet.PrinterStatusRow[] printerStatusRows = dataSet.PrinterStatus.Select() as NetworkDataSet.PrinterStatusRow[];
            NetworkDataSet.PrinterCapabilitiesRow[] printerCapabilitiesRows = dataSet.PrinterCapabilities.Select() as NetworkDataSet.PrinterCapabilitiesRow[];

            _dataSet.Printers.BeginLoadData();
            _dataSet.PrinterStatus.BeginLoadData();
            _dataSet.PrinterCapabilities.BeginLoadData();
            if (printersRows != null)
            {
                foreach (NetworkDataSet.PrintersRow printerRow in printersRows)
                {
                    // Must be checked before LoadDataRow, which would replace the old name being
                    // compared against.
                    bool printerNameChanged = IsPrinterNameChanged(printerRow);

                    _dataSet.Printers.LoadDataRow(printerRow.ItemArray, true);

                    if (printerNameChanged)
                    {
                        List<string> updatedJobRows = new List<string>();

                        // update printername in updated rows
                        NetworkDataSet.JobsRow[] updatedJobsRows = dataSet.FindJobs(printerRow.PrinterGuid);
                        if (updatedJobsRows != null && updatedJobsRows.Length > 0)
                        {
                            foreach (NetworkDataSet.JobsRow jobRow in updatedJobsRows)
                            {
                                jobRow.PrinterName = printerRow.PrinterName;
                                updatedJobRows.Add(jobRow.JobGuid);
                            }
                        }

                        // update printername in old rows
                        NetworkDataSet.JobsRow[] jobsRows = _dataSet.FindJobs(printerRow.PrinterGuid);
                        foreach (NetworkDataSet.JobsRow jobRow in jobsRows)
                        {
                            if (!updatedJobRows.Contains( jobRow.JobGuid ))
                            {
                                jobRow.PrinterName = printerRow.PrinterName;
                                dataSet.Jobs.LoadDataRow(jobRow.ItemArray, LoadOption.Upsert);
                            }
                        }
                    }
                }
            }
            if (printerStatusRows != null)
            {
                foreach (NetworkDataSet.PrinterStatusRow printerStatusRow in printerStatusRows)
                {
                    _dataSet.PrinterStatus.LoadDataRow(printerStatusRow.ItemArray, true);
                }
            }
            if (printerCapabilitiesRows != null)
            {
                foreach (NetworkDataSet.PrinterCapabilitiesRow printerCapabilitiesRow in printerCapabilitiesRows)
                {
                    _dataSet.PrinterCapabilities.LoadDataRow(printerCapabilitiesRow.ItemArray, true);
                }
            }
            _dataSet.Printers.EndLoadData();
            _dataSet.PrinterStatus.EndLoadData();
            _dataSet.PrinterCapabilities.EndLoadData();
        }

        /// <summary>
        /// Runs in two passes. First, each incoming job status gets its text rebuilt from its
        /// flags. A finalized job leaves the master: it goes to the recent-jobs dataset when
        /// licensed and is dropped otherwise. Each finalized guid is recorded in jobsKept. Second,
        /// incoming job rows are loaded into the master except those in jobsKept. AcceptChanges
        /// runs only for tables where a row was removed or a status text rewritten.
        /// </summary>
        private void UpdateJobData(NetworkDataSet dataSet)
        {
            _dataSet.Jobs.BeginLoadData();
            _dataSet.JobStatus.BeginLoadData();

            bool bDataSetAcceptChanges = false;
            bool bStatusDataSetAcceptChanges = false;
            bool bLicensedRecentJobs = Licensing.IsFeatureLicensed(Licensing.MaestroFeature.RecentJobs);

            List<string> jobsKept = new List<string>();

            // update job status
            NetworkDataSet.JobStatusRow[] jobStatusRows = dataSet.JobStatus.Select() as NetworkDataSet.JobStatusRow[];
            if (jobStatusRows != null)
            {
                foreach (NetworkDataSet.JobStatusRow jobStatusRow in jobStatusRows)
                {
                    // The incoming row is edited in place, so whichever dataset it is loaded into
                    // carries the formatted text.
                    string statusText = Formatting.GetJobStatusText(jobStatusRow.StatusFlags);
                    if (statusText != jobStatusRow.Status)
                    {
                        jobStatusRow.Status = statusText;
                        bStatusDataSetAcceptChanges = true;
                    }

                    if (jobStatusRow.Finalized)
                    {
                        if (bLicensedRecentJobs)
                        {
                            // move to recent Jobs
                            NetworkDataSet.JobsRow jobsRow = dataSet.Jobs.FindByJobGuid(jobStatusRow.JobGuid);
                            if (jobsRow != null)
                            {
                                jobsKept.Add(jobStatusRow.JobGuid);
                                _recentJobsDataSet.Jobs.LoadDataRow(jobsRow.ItemArray, true);
                            }
                            jobsRow = _dataSet.Jobs.FindByJobGuid(jobStatusRow.JobGuid);
                            if (jobsRow != null)
                            {
                                if (!jobsKept.Contains(jobStatusRow.JobGuid))
                                {
                                    jobsKept.Add(jobStatusRow.JobGuid);
                                    _recentJobsDataSet.Jobs.LoadDataRow(jobsRow.ItemArray, true);
                                }

                                _dataSet.Jobs.RemoveJobsRow(jobsRow);
                                bDataSetAcceptChanges = true;
                            }
                        }
                        else
                        {
                            // delete; listed as kept so the update's own row of it is not loaded again below
                            jobsKept.Add(jobStatusRow.JobGuid);
                            NetworkDataSet.JobsRow jobsRow = _dataSet.Jobs.FindByJobGuid(jobStatusRow.JobGuid);
                            if (jobsRow != null)
                            {
                                _dataSet.Jobs.RemoveJobsRow(jobsRow);
                                bDataSetAcceptChanges = true;
                            }
                        }

                        // The master's status row is removed whether or not the feature is
                        // licensed, so finalized jobs keep no status in the master.
                        NetworkDataSet.JobStatusRow jobStatusRow2 = _dataSet.FindJobStatus(jobStatusRow.JobGuid);
                        if (jobStatusRow2 != null)
                        {
                            _dataSet.JobStatus.RemoveJobStatusRow(jobStatusRow2);
                            bStatusDataSetAcceptChanges = true;
                        }

                        if (bLicensedRecentJobs)
                        {
                            // just add so we have updates if scrolling bleow bottom
                            _recentJobsDataSet.JobStatus.LoadDataRow(jobStatusRow.ItemArray, true);
                        }
                    }
                    else
                    {
                        // A status that is not finalized is added or overwritten in the master by
                        // its key.
                        _dataSet.JobStatus.LoadDataRow(jobStatusRow.ItemArray, true);
                    }
                }
            }

            // update jobs
            NetworkDataSet.JobsRow[] jobsRows = dataSet.Jobs.Select() as NetworkDataSet.JobsRow[];
            if (jobsRows != null)
            {
                foreach (NetworkDataSet.JobsRow jobRow in jobsRows)
                {
                    // For example, if job J's status was finalized above, J is in jobsKept and its
                    // incoming row is not loaded back into the master it just left.
                    if (!jobsKept.Contains(jobRow.JobGuid))
                    {
                        _dataSet.Jobs.LoadDataRow(jobRow.ItemArray, true);
                    }
                }
            }

            if (bDataSetAcceptChanges)
                _dataSet.Jobs.AcceptChanges();
            if (bStatusDataSetAcceptChanges)
                _dataSet.JobStatus.AcceptChanges();
            _dataSet.Jobs.EndLoadData();
            _dataSet.JobStatus.EndLoadData();
        }

        /// <summary>
        /// Returns the connection of the first computer whose ComputerName equals
        /// Program.ComputerName with a case-sensitive comparison, or "" when none matches.
        /// </summary>
        public string GetDatabaseConnection()
        {
            foreach (NetworkDataSet.ComputersRow row in _dataSet.Computers.Rows)
            {
                if (row.ComputerName == Program.ComputerName)
                    return row.DatabaseConnection;
            }

            return "";
        }

        /// <summary>
        /// Sets the value on every matching row. The edit stays pending until the next
        /// AcceptChanges on Computers, and the next update loaded for that computer overwrites it.
        /// </summary>
        public void SetDatabaseConnection( string databaseConnection )
        {
            foreach( NetworkDataSet.ComputersRow row in _dataSet.Computers.Rows )
            {
                if( row.ComputerName == Program.ComputerName )
                {
                    row.DatabaseConnection = databaseConnection;
                }
            }
        }

        public NetworkDataSet.PrintersRow[] GetPrinters( string computerGuid )
        {
            return _dataSet.FindPrinters( computerGuid );
        }

        public NetworkDataSet.JobsRow[] GetPrinterJobs( string printerGuid )
        {
            return _dataSet.FindJobs( printerGuid );
        }

        public NetworkDataSet.ComputerStatusRow FindComputerStatus( string computerGuid )
        {
            return _dataSet.FindComputerStatus( computerGuid );
        }

        public NetworkDataSet.ComputersRow FindComputer( string computerGuid )
        {
            return _dataSet.FindComputer( computerGuid );
        }

        public NetworkDataSet.PrintersRow FindPrinter( string printerGuid )
        {
            return _dataSet.FindPrinter( printerGuid );
        }

        public NetworkDataSet.PrinterStatusRow FindPrinterStatus( string printerGuid )
        {
            return _dataSet.FindPrinterStatus( printerGuid );
        }

        public NetworkDataSet.PrinterCapabilitiesRow FindPrinterCapabilities( string printerGuid )
        {
            return _dataSet.FindPrinterCapabilities( printerGuid );
        }

        /// <summary>
        /// Searches the master first and then the recent-jobs dataset, so a finalized job is still
        /// found after it has moved.
        /// </summary>
        public NetworkDataSet.JobsRow FindJob( string jobGuid )
        {
            NetworkDataSet.JobsRow row = _dataSet.FindJob( jobGuid );
            if( row == null )
            {
                row = _recentJobsDataSet.FindJob( jobGuid );
            }
            return row;
        }

        public NetworkDataSet.JobsRow[] FindJobs( string printerGuid )
        {
            return _dataSet.FindJobs( printerGuid );
        }

        /// <summary>
        /// Same order as FindJob: the master first, then recent jobs.
        /// </summary>
        public NetworkDataSet.JobStatusRow FindJobStatus( string jobGuid )
        {
            NetworkDataSet.JobStatusRow row = _dataSet.FindJobStatus( jobGuid );
            if( row == null )
            {
                row = _recentJobsDataSet.FindJobStatus( jobGuid );
            }
            return row;
        }

        public NetworkDataSet.EventsRow FindEvent(string eventGuid)
        {
            return _dataSet.FindEvent(eventGuid);
        }

        public NetworkDataSet.JobsRow FindRecentJob( string jobGuid )
        {
            return _recentJobsDataSet.FindJob( jobGuid );
        }

        public NetworkDataSet.JobStatusRow FindRecentJobStatus( string jobGuid )
        {
            return _recentJobsDataSet.FindJobStatus( jobGuid );
        }

        /// <summary>
        /// Returns one entry per key in the same order, with null where FindRow found nothing.
        /// </summary>
        public List<DataRow> FindRows(List<string> keys)
        {
            List<DataRow> rows = new List<DataRow>();

            foreach (string key in keys)
            {
                DataRow row = FindRow(key);

                rows.Add(row);
            }

            return rows;
        }

        /// <summary>
        /// Tries job, then printer, then computer. The first match wins, so a key is assumed to
        /// name only one kind of row.
        /// </summary>
        public DataRow FindRow(string key)
        {
            DataRow row = FindJob(key);

            if (row == null)
            {
                row = FindPrinter(key);

                if (row == null)
                {
                    row = FindComputer(key);
                }
            }

            return row;
        }

        public NetworkDataSet.PrintersRow[] GetAllPrinters()
        {
            return _dataSet.Printers.Select() as NetworkDataSet.PrintersRow[];
        }

        public NetworkDataSet.PrintersRow[] GetAllPrinters_Sorted()
        {
            // No filter; sorted by ComputerName and then PrinterName, both ascending.
            return _dataSet.Printers.Select("", "ComputerName, PrinterName") as NetworkDataSet.PrintersRow[];
        }

        /// <summary>
        /// Returns false for a printer the master does not hold yet. CompareTo is
        /// culture-sensitive, so names that differ only in ways that comparison ignores count as
        /// unchanged.
        /// </summary>
        private bool IsPrinterNameChanged(NetworkDataSet.PrintersRow updatedRow)
        {
            NetworkDataSet.PrintersRow currentRow = _dataSet.FindPrinter(updatedRow.PrinterGuid);

            if (currentRow == null)
                return false;

            return (updatedRow.PrinterName.CompareTo(currentRow.PrinterName) != 0);
        } 

        public int GetEventTableCount()
        {
            int count = 0;
            lock(_eventsReportSyncObject)
            {
                count = _dataSet.Events.Count;
            }
            return count;
        }
        public int GetRecentJobsTableCount()
        {
            int count = 0;
            lock( _recentJobsReportSyncObject )
            {
                count = _recentJobsDataSet.Jobs.Count;
            }
            return count;
        }

        /// <summary>
        /// The guid must exist in recent jobs: a missing guid leaves jobRow null and the next line
        /// throws. The status row is removed before its job.
        /// </summary>
        public void RemoveRecentJobsRow(string jobGuid)
        {
            lock( _recentJobsReportSyncObject )
            {
                NetworkDataSet.JobsRow jobRow = _recentJobsDataSet.Jobs.FindByJobGuid( jobGuid );
                NetworkDataSet.JobStatusRow jobStatusRow = _recentJobsDataSet.JobStatus.FindByJobGuid( jobRow.JobGuid );
                if( jobStatusRow != null )
                {
                    _recentJobsDataSet.JobStatus.RemoveJobStatusRow( jobStatusRow );
                }
                _recentJobsDataSet.Jobs.RemoveJobsRow( jobRow );
            }
        }

        public void RemoveEventRow(string eventGuid)
        {
            lock (_eventsReportSyncObject)
            {
                NetworkDataSet.EventsRow eventRow = _dataSet.Events.FindByEventGuid(eventGuid);

                _dataSet.Events.RemoveEventsRow(eventRow);
            }
        }

        /// <summary>
        /// Treats row 0 as the oldest because new events are appended at the end of the table.
        /// Returns the removed row's Severity, and throws on an empty table.
        /// </summary>
        public string RemoveOldestEventRow()
        {
            string severity = null;
            lock(_eventsReportSyncObject)
            {
                NetworkDataSet.EventsRow eventRow = _dataSet.Events.Rows[0] as NetworkDataSet.EventsRow;

                severity = eventRow.Severity;
                _dataSet.Events.Rows.RemoveAt(0);
            }
            return severity;
        }

        /// <summary>
        /// Adds a row with a braced guid ("B" format) and the local time in ticks, already attached
        /// to the table. The caller fills the other fields after the lock has been released.
        /// </summary>
        public NetworkDataSet.EventsRow CreateEvent()
        {
            NetworkDataSet.EventsRow eventRow = null;
            lock( _eventsReportSyncObject )
            {
                eventRow = _dataSet.Events.NewEventsRow();
                eventRow.EventGuid = Guid.NewGuid().ToString("B");
                eventRow.LastUpdatedTicks = DateTime.Now.Ticks;
                _dataSet.Events.AddEventsRow(eventRow);
            }
            return eventRow;
        }

        public void ClearRecentJobs()
        {
            lock ( this._recentJobsReportSyncObject )
            {
                this._recentJobsDataSet.Jobs.Clear();
                this._recentJobsDataSet.JobStatus.Clear();
            }
        }

        public void ClearEvents()
        {
            lock ( this._eventsReportSyncObject )
            {
                this._dataSet.Events.Clear();
            }
        }

        /// <summary>
        /// These clears do not take any lock.
        /// </summary>
        public void ClearComputers()
        {
            this._dataSet.Computers.Clear();
            this._dataSet.ComputerStatus.Clear();
        }

        public void ClearPrinters()
        {
            this._dataSet.Printers.Clear();
            this._dataSet.PrinterCapabilities.Clear();
            this._dataSet.PrinterStatus.Clear();
        }

        public void ClearJobs()
        {
            this._dataSet.Jobs.Clear();
            this._dataSet.JobStatus.Clear();
        }

        /// <summary>
        /// Returns true for any ID not in the list, or when the arrays are null. For example, with
        /// 209 blocked, 209 gives false and an unknown 9999 gives true.
        /// </summary>
        public bool TrackMessage(int messageID)
        {
            bool trackMessage = true;        
            if (_eventMessageIDs != null)
            {
                int index = Array.BinarySearch(_eventMessageIDs, messageID);
                if (index >= 0)
                {
                    trackMessage = _eventMessageTrackData[index];
                }
            }
            return trackMessage;
        }

        /// <summary>
        /// Returns false unless the PrinterJobEvents feature is licensed. When the view filter asks
        /// for local printers only, both the computer and the printer must be local.
        /// </summary>
        public bool TrackEvent_PrinterOrJob(string computerName, string printerName)
        {
            bool trackEvent = false;
            if (Licensing.IsFeatureLicensed(Licensing.MaestroFeature.PrinterJobEvents))
            {
                if (ViewFilter.Instance.LocalPrintersOnly)
                {
                    if (PrinterUtility.IsComputerLocal(computerName))
                    {
                        trackEvent = PrinterUtility.IsPrinterLocal(printerName);
                    }
                }
                else
                {
                    trackEvent = true;
                }
            }
            return trackEvent;
        }

        public bool TrackEvent_Inventory()
        {
            return (Licensing.IsFeatureLicensed(Licensing.MaestroFeature.Inventory));

        }

        /// <summary>
        /// The message filter runs first. Then "Printer" and "Job" use the license and locality
        /// check, and "Inventory" uses the inventory license. Any other category, matched
        /// case-sensitively, is tracked.
        /// </summary>
        private bool TrackEvent(NetworkDataSet.EventsRow eventRow)
        {
            if (!TrackMessage(eventRow.MessageID))
                return false;

            switch (eventRow.Category)
            {
                case "Printer":
                case "Job":
                    return TrackEvent_PrinterOrJob(eventRow.ComputerName, eventRow.PrinterName);

                case "Inventory":
                    return TrackEvent_Inventory();

                default:
                    break;
            }

            return true;
        }


        public NetworkDataSet Data
        {
            get
            {
                // DataSet.Copy copies both structure and data, so callers get a separate snapshot
                // that cannot change the master. Each read of Data makes a new full copy.
                NetworkDataSet newDataSet = _dataSet.Copy() as NetworkDataSet;

                return newDataSet;
            }
        } //end data
    }//end Maestro Data Manager 
}//end Maestro Namespace
