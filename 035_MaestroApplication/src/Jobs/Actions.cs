using System;
using System.Collections.Generic;
using System.Diagnostics;

using Maestro.Application;
using Maestro.Application.Properties;
using Maestro.Application.Reprint;
using Maestro.Application.PrintScripts;
using Maestro.Library;
using Maestro.Library.Scripting;
using Maestro.Library.Networking;

using Seagull.BtSystem.Network;

namespace Maestro.Application.Jobs
{
    #region class JobActionInformation

    /// <summary>
    /// Per-job record for one print script. DoJobCommand keys these by spooler ID, so a failure
    /// reported by job ID or by printer name can be traced back to the job GUID and display name.
    /// </summary>
    class JobActionInformation
    {
        string _jobGuid;
        string _jobName;
        string _printerName;

        public JobActionInformation(string jobGuid, string jobName, string printerName)
        {
            _jobGuid = jobGuid;
            _jobName = jobName;
            _printerName = printerName;
        }

        public string JobGuid
        {
            get { return _jobGuid; }
        }

        public string JobName
        {
            get { return _jobName; }
        }

        public string PrinterName
        {
            get { return _printerName; }
        }
    }

    #endregion

    public static class Actions
    {
        /// <summary>
        /// Every action sets this just before calling DoJobCommand, which reads it through
        /// SelectionByComputer. It holds only the list from the most recent call.
        /// </summary>
        private static List<string> selectedJobs;

        #region ResumeJob

        /// <summary>
        /// Enabled when at least one job that is found has flag value 4 set in StatusFlags. GUIDs
        /// with no status row are skipped, so an empty or wholly unknown selection gives false.
        /// </summary>
        public static bool ResumeJobAllowed(List<string> jobGuids)
        {
            bool enabled = false;

            foreach (string jobGuid in jobGuids)
            {
                NetworkDataSet.JobStatusRow jobStatus = _dataManager.FindJobStatus(jobGuid);

                if (jobStatus != null)
                {
                    if ((jobStatus.StatusFlags & 4u) != 0)
                    {
                        enabled = true;
                        break;
                    }
                }
            }

            return enabled;
        }

        public static void ResumeJob(List<string> jobGuids)
        {
            selectedJobs = jobGuids;
            DoJobCommand("Job.Resume", null);
        }

        #endregion

        #region PauseJob

        /// <summary>
        /// Mirror of ResumeJobAllowed: enabled when at least one found job lacks flag value 4. A
        /// mixed selection enables both pause and resume.
        /// </summary>
        public static bool PauseJobAllowed(List<string> jobGuids)
        {
            bool enabled = false;

            foreach (string jobGuid in jobGuids)
            {
                NetworkDataSet.JobStatusRow jobStatus = _dataManager.FindJobStatus(jobGuid);

                if (jobStatus != null)
                {
                    if ((jobStatus.StatusFlags & 4u) == 0)
                    {
                        enabled = true;
                        break;
                    }
                }
            }

            return enabled;
        }

        public static void PauseJob(List<string> jobGuids)
        {
            selectedJobs = jobGuids;
            DoJobCommand("Job.Pause", null);
        }

        /// <summary>
        /// Result keys are the GUIDs of jobs found when the script was built. Each starts false and
        /// turns true only when its script completes, or when its script fails but no failure names
        /// that job or its printer. GUIDs that are not found are absent.
        /// </summary>
        internal static Dictionary<string, bool> PauseJobWithResults(List<string> jobGuids)
        {
            selectedJobs = jobGuids;
            Dictionary<string, bool> jobActionResults = new Dictionary<string, bool>();
            DoJobCommand("Job.Pause", jobActionResults);
            return jobActionResults;
        }

        #endregion

        #region RestartJob

        /// <summary>
        /// Only a non-empty selection is required here; job state is not checked.
        /// </summary>
        public static bool RestartJobAllowed(List<string> jobGuids)
        {
            return jobGuids.Count > 0;
        }

        public static void RestartJob(List<string> jobGuids)
        {
            selectedJobs = jobGuids;
        	DoJobCommand("Job.Restart", null);
        }

        #endregion

        #region CancelJob

        public static bool CancelJobAllowed(List<string> jobGuids)
        {
            return jobGuids.Count > 0;
        }

        public static void CancelJob(List<string> jobGuids)
        {
            if (MessageUtility.Confirm(
                Maestro.Application.Properties.Resources.confirmCancelJobs,
                MessageID.CancelJobs))
            {
                CancelJobNoConfirm(jobGuids);
            }
        }

        /// <summary>
        /// Sends the same command as CancelJob but skips the confirmation prompt.
        /// </summary>
        public static void CancelJobNoConfirm(List<string> jobGuids)
        {
            selectedJobs = jobGuids;
            DoJobCommand("Job.Cancel", null);
        }

        #endregion

        #region MoveJob

        public static bool MoveJobAllowed(List<string> jobGuids)
        {
            return jobGuids.Count > 0;
        }

        #endregion

        #region Reprint

        public static bool ReprintJobAllowed(List<string> jobGuids)
        {
            return jobGuids.Count > 0;
        }

        public static void ReprintJobs(List<string> jobGuids)
        {
            ReprintManager.Instance.ReprintJobs(jobGuids);
        }

        public static void ReprintJobs(List<string> jobGuids, Peer preferredPeer, string preferredPrinter)
        {
            ReprintManager.Instance.ReprintJobs(jobGuids, preferredPeer, preferredPrinter);
        }

        public static void MoveJobs(List<string> jobGuids)
        {
            ReprintManager.Instance.MoveJobs(jobGuids);
        }

        public static void MoveJobs(List<string> jobGuids, Peer preferredPeer, string preferredPrinter)
        {
            ReprintManager.Instance.MoveJobs(jobGuids, preferredPeer, preferredPrinter);
        }

        #endregion

        #region OpenProperties

        public static bool OpenPropertiesAllowed(List<string> jobGuids)
        {
            return jobGuids.Count > 0;
        }

        /// <summary>
        /// Jobs that are not found are skipped, and the form opens even when none are found.
        /// </summary>
        public static void OpenProperties(List<string> jobGuids)
        {
            NetworkDataSet dataset = new NetworkDataSet();

            foreach (string jobGuid in jobGuids)
            {
                NetworkDataSet.JobsRow job = _dataManager.FindJob(jobGuid);

                if (job != null)
                {
                    // Each found job must have at least one status row, or this indexing throws.
                    // Only the first row is shown.
                    NetworkDataSet.JobStatusRow jobStatus = job.GetJobStatusRows()[0];

                    // ImportRow copies the rows, so the form holds its own copies rather than the
                    // data manager's tables.
                    dataset.Jobs.ImportRow(job);
                    dataset.JobStatus.ImportRow(jobStatus);
                }
            }

            JobPropertiesForm form = new JobPropertiesForm();
            form.Jobs = dataset;
            form.Show();
        }

        #endregion

        // This dictionary is indexed first by computer name, and then by printer name.
        public static Dictionary<string, Dictionary<string, List<string>>> SelectionByComputer
        {
            // Rebuilt from selectedJobs on every read. For example, A and B on PC1/P1 and C on
            // PC1/P2 give {PC1: {P1: [A, B], P2: [C]}}. Keys compare case-sensitively, so names
            // that differ only in case form separate groups.
            get
            {
                Dictionary<string, Dictionary<string, List<string>>> dict = new Dictionary<string, Dictionary<string, List<string>>>();

                foreach (string jobGuid in selectedJobs)
                {
                    // GUIDs that are not found here are skipped, so they form no group.
                    NetworkDataSet.JobsRow job = _dataManager.FindJob(jobGuid);
                    if (job == null)
                        continue;

                    Dictionary<string, List<string>> byComp = null;
                    if (!dict.TryGetValue(job.ComputerName, out byComp))
                    {
                        byComp = new Dictionary<string, List<string>>();
                        dict[job.ComputerName] = byComp;
                    }

                    List<string> byCompPrinter = null;
                    if (!byComp.TryGetValue(job.PrinterName, out byCompPrinter))
                    {
                        byCompPrinter = new List<string>();
                        byComp[job.PrinterName] = byCompPrinter;
                    }

                    byCompPrinter.Add(jobGuid);
                }

                return dict;
            }
        }

        // This method processes the exceptions returned from Maestro print scripts. This method is used by the print scripts
        // that pause, resume, restart, and cancel jobs.
        internal static void ProcessPrintScriptExceptions(List<string> exceptions, Dictionary<int, JobActionInformation> jobInformationMap,
                                                          Dictionary<string, bool> jobActionResults)
        {
            // Replacements are written back into the caller's exceptions list, so that list is
            // changed in place before the notification.
            if ((exceptions != null) && (exceptions.Count > 0))
            {
                Dictionary<int, string> newExceptions = new Dictionary<int, string>();
                // Starts at -1 and is incremented before any skip, so it always equals the index
                // of the current entry in exceptions.
                int count = -1;
                foreach (string exception in exceptions)
                {
                    count++;
                    if (exception.Length == 0)
                        continue;

                    // As a flag to see if the exceptions need to be parsed, let jobActionResults control it.
                    // This avoids processing exceptions that relate to print scripts in the Print Composer.
                    if (jobActionResults == null)
                    {
                        // If we are not going to update jobActionResults, we only parse the exceptions if
                        // they could have the %JobName% token.
                        if (!exception.Contains ("%JobName%"))
                            continue;
                    }

                    PrintScriptExceptionData data = new PrintScriptExceptionData(exception);
                    string category = data.GetProperty("Category");

                    // Right now, the category tells why the exception was thrown, but it tells us nothing
                    // about what it means for the state of the job.
                    bool hasJobId = false;
                    // A missing category, or one other than Printer or Job, marks no job and
                    // leaves the message unchanged.
                    bool hasPrinterName = false;
                    if (!String.IsNullOrEmpty(category))
                    {
                        if (category == "Printer")
                        {
                            hasPrinterName = true;
                        }
                        else if (category == "Job")
                        {
                            hasJobId = true;
                        }
                    }

                    if (hasPrinterName)
                    {
                        // If the exception is due to printer problems, it means every job in this print
                        // script failed to be updated.
                        if (jobActionResults != null)
                        {
                            string printerName = data.GetProperty("Printer.Name");
                            if (!String.IsNullOrEmpty(printerName))
                            {
                                foreach (JobActionInformation jobInformation in jobInformationMap.Values)
                                {
                                    // Printer names match ignoring case, so every job of that
                                    // printer in this script is marked failed.
                                    if (Utility.EqualInvariantCultureIgnoreCase(jobInformation.PrinterName, printerName))
                                        jobActionResults[jobInformation.JobGuid] = false;
                                }
                            }
                        }
                    }
                    else if (hasJobId)
                    {
                        // If the exception is due to job problems, we replace the %JobName% token with the
                        // actual job name and remove the job from our dictionary.
                        string jobId = data.GetProperty("Job.ID");
                        if (!String.IsNullOrEmpty(jobId))
                        {
                            // Job.ID must be a decimal integer; anything else throws
                            // FormatException. It is matched against the spooler IDs used as map
                            // keys.
                            int printerJobId = int.Parse(jobId);
                            JobActionInformation jobInformation;
                            // An ID that is not in this script's map changes neither the message
                            // nor any result.
                            if (jobInformationMap.TryGetValue(printerJobId, out jobInformation))
                            {
                                if (exception.Contains ("%JobName%"))
                                {
                                    newExceptions[count] = exception.Replace("%JobName%", jobInformation.JobName);
                                }
                                if (jobActionResults != null)
                                {
                                    jobActionResults[jobInformation.JobGuid] = false;
                                }
                            }
                        }
                    }
                }

                // Any exception messages that had the %JobName% token were replaced earlier, and stored in a new
                // dictionary for deferred replacement. We do the deferred replacement now.
                if (newExceptions.Count > 0)
                {
                    // Replacements are applied after the foreach over exceptions, because changing
                    // the list inside that loop would throw. RemoveAt followed by Insert at the
                    // same index keeps every other entry in its position.
                    foreach (KeyValuePair<int, string> pair in newExceptions)
                    {
                        exceptions.RemoveAt(pair.Key);
                        exceptions.Insert(pair.Key, pair.Value);
                    }
                }

                // Notify the rest of the application that there were exceptions.
                MainForm.Instance.NotifyScriptException(exceptions);
            }
        }

        /// <summary>
        /// Sends one script per computer, with a Printer element per printer and a Job element per
        /// found job, each holding the command element. For example, jobs 12 and 15 on P1 give
        /// Printer name=P1 containing Job id=12 and Job id=15.
        /// </summary>
        static void DoJobCommand(string command, Dictionary<string, bool> jobActionResults)
        {
            PrintScriptSender sender = new PrintScriptSender();

            foreach (KeyValuePair<string, Dictionary<string, List<string>>> pair in SelectionByComputer)
            {
                string computer = pair.Key;
                Dictionary<string, List<string>> byComp = pair.Value;
                // This local hides the static selectedJobs. It counts only the jobs found in the
                // data manager for this computer.
                int selectedJobs = 0;
                Dictionary<int, JobActionInformation> jobInformationMap = new Dictionary<int, JobActionInformation>();

                XScript script = new XScript();
                script.BeginScript("PrintScript", "1.0");

                foreach (KeyValuePair<string, List<string>> pair2 in byComp)
                {
                    string printer = pair2.Key;
                    List<string> byCompPrinter = pair2.Value;

                    script.WriteStartElement("Printer");
                    script.WriteAttribute("name", printer);

                    foreach (string jobGuid in byCompPrinter)
                    {
                        NetworkDataSet.JobsRow job = _dataManager.FindJob(jobGuid);

                        if (job != null)
                        {
                            selectedJobs++;

                            // We keep track of the jobs that were in the print script, so we can examine
                            // them individually when the print script results return. If we already have
                            // a job with this ID in the dictionary, it means we should ignore this new
                            // one, since each print script should only apply to one printer, and so each
                            // job should only appear once.
                            if (!jobInformationMap.ContainsKey(job.SpoolerID))
                            {
                                // A second job with the same spooler ID on this computer is left
                                // out of the map, so its pre-set false result never changes.
                                jobInformationMap.Add(job.SpoolerID, new JobActionInformation(jobGuid, job.DocumentName, job.PrinterName));
                            }

                            // Pre-set to false so that jobs whose script hits a connection failure
                            // or another error stay marked as failed.
                            if (jobActionResults != null)
                                jobActionResults[jobGuid] = false;

                            script.WriteStartElement("Job");
                            script.WriteAttribute("id", job.SpoolerID.ToString());
                            script.WriteElement(command);
                            script.WriteEndElement("Job");
                        }
                    }

                    script.WriteEndElement("Printer");
                }

                script.EndScript();

                // We don't add an empty script to the sender.
                if (selectedJobs > 0)
                {
                    // The map is passed as the script tag, and AnalyzePrintScriptResults casts
                    // ScriptTag back to this type.
                    sender.AddScript(computer, script, jobInformationMap);
                }
            }

            // When no computer had a found job, nothing is sent, and PauseJobWithResults returns
            // an empty dictionary.
            if (sender.ScriptCount > 0)
            {
                PrintScriptResult[] results = sender.Send();
                AnalyzePrintScriptResults(results, jobActionResults);
            }
        }

        internal static void AnalyzePrintScriptResults(PrintScriptResult[] printScriptResults, Dictionary<string, bool> jobActionResults)
        {
            foreach (PrintScriptResult result in printScriptResults)
            {
                // The cast yields null for any other tag type; the loops below and
                // ProcessPrintScriptExceptions then throw.
                Dictionary<int, JobActionInformation> jobInformationMap = result.ScriptTag as Dictionary<int, JobActionInformation>;

                if (result.ScriptException == null)
                {
                    // If the print script completed successfully, we mark every job as success. It doesn't matter
                    // if it was just that particular job, or the entire printer that it refers to that succeeds.
                    // That information is the same for each JobActionInformation in the map.
                    if (jobActionResults != null)
                    {
                        foreach (JobActionInformation jobInformation in jobInformationMap.Values)
                        {
                            jobActionResults[jobInformation.JobGuid] = true;
                        }
                    }
                }
                else if (result.ScriptException is PrintScriptFailException)
                {
                    // The original fail-exceptions are put into the Exceptions property of the PrintScriptFailException.
                    // ProcessPrintScriptExceptions will determine which jobs to mark as succeeded, which ones to mark as
                    // failed, and which ones to remove from the jobActionResults map.
                    PrintScriptFailException exception = result.ScriptException as PrintScriptFailException;

                    if (TraceControl.TraceLevelSwitch.TraceError)
                        Trace.TraceError("Jobs.Actions.AnalyzePrintScriptResults   Exception message: {0}\n", exception.Message);

                    // Every job is marked succeeded first, and then ProcessPrintScriptExceptions
                    // turns back to false the ones a failure names. Reversing this order would
                    // overwrite those failures.
                    if (jobActionResults != null)
                    {
                        foreach (JobActionInformation jobInformation in jobInformationMap.Values)
                        {
                            jobActionResults[jobInformation.JobGuid] = true;
                        }
                    }

                    ProcessPrintScriptExceptions(exception.Exceptions, jobInformationMap, jobActionResults);
                }
                else if (result.ScriptException is ConnectException)
                {
                    // Nothing changes per job here. Results keep the false value set in
                    // DoJobCommand, and no notification is raised, only a trace.
                    if (TraceControl.TraceLevelSwitch.TraceError)
                        Trace.TraceError("Jobs.Actions.AnalyzePrintScriptResults   Error: Cannot connect to peer.\n");
                }
                else
                {
                    // Some other kind of Exception was thrown while sending this print script. We write it to the trace stream.
                    if (TraceControl.TraceLevelSwitch.TraceError)
                        Trace.TraceError("Jobs.Actions.AnalyzePrintScriptResults   Exception message: {0}\n", result.ScriptException.Message);
                }
            }
        }

        private static DataManager _dataManager = DataManager.Instance;
    }
}
