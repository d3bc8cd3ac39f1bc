using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;


using Seagull.BtSystem.Client;
using static Seagull.BtSystem.Event;
using Seagull.BtSystem.Support;
using Maestro.Library;
using Seagull.BtSystem.Error;
using Maestro.Library.Config;
using Seagull.BtSystem.Reprint;
using Maestro.Application.Properties;
using Seagull.BtSystem.Interfaces;

namespace Maestro.Application.Reprint
{    
    /// <summary>
    /// A reprint job made up of back-end print jobs found in the database.
    /// </summary>
    public class ReprintJob : ReprintJobBase
    {
        /// <summary>
        /// The connection to Maestro servers being used.
        /// </summary>
        private ServerStatelessConnection _connection;
        /// <summary>
        /// The name of format this job is using to print
        /// </summary>
        private String _formatName;
        /// <summary>
        /// Holds whether or not valid reprint data was found during object initialization.
        /// </summary>
        private bool _isAbleToReprint = true;
        /// <summary>
        /// Given JobGuid, this maps to job id in print jobs table in DB.
        /// </summary>
        private Dictionary<string, int> _guidToPrintJobId = new Dictionary<string,int>();

        /// <summary>
        /// Creates a session of jobs from the given <c>NetworkDataSet.JobsRow</c>.
        /// The data used in this initializer is obtained from service call.
        /// </summary>
        /// <param name="jobs">The jobs to take the session data of.</param>
        /// <param name="connection">The connection to the Maestro servers contacted.</param>
        public ReprintJob(IEnumerable<NetworkDataSet.JobsRow> jobs, ServerStatelessConnection connection)
        {
            this._connection = connection;
            NetworkDataSet.JobsRow firstJobsRow = null;
            int count = 0;
            foreach (NetworkDataSet.JobsRow job in jobs)
            {
                var computer = DataManager.Instance.FindComputer(job.ComputerGuid);
                try
                {
                    var fqdn = ReprintManager.TryGetDnsDomain(computer);
                    int printJobId = int.MinValue;
                    // With a DNS domain the lookup is keyed on the FQDN. Otherwise it uses the
                    // computer's workgroup, and the boolean tells the server which of the two it
                    // was given.
                    if (!String.IsNullOrEmpty(fqdn))
                    {
                        printJobId = connection.FindPrintJobId(
                            job.SpoolerID,
                            job.PrinterName,
                            job.ComputerName,
                            fqdn,
                            true, /*dns domain*/
                            job.SubmittedTime);
                    }
                    else
                    {
                        printJobId = connection.FindPrintJobId(
                            job.SpoolerID,
                            job.PrinterName,
                            job.ComputerName,
                            computer.Workgroup,
                            false, /*dns domain*/
                            job.SubmittedTime);
                    }
                    // int.MinValue is the not-found sentinel. A row with no stored print job
                    // throws here, so one missing job aborts the whole construction instead of
                    // being skipped.
                    if (printJobId != int.MinValue)
                    {
                        this.AddReprint(printJobId, job.DocumentName, ReprintManager.GetPeer(computer), job.PrinterName);
                    }
                    else
                    {
                        throw new Exception("Did not find print job ID in the database");
                    }

                    // Add throws on a duplicate JobGuid. That lands in the catch below and is
                    // reported with the same message as a missing job.
                    _guidToPrintJobId.Add(job.JobGuid, printJobId);                   
                }
                catch (Exception ex)
                {
                    // The user is notified and the exception is rethrown, so the caller also sees
                    // the failure.
                    MessageUtility.Error(Resources.notifyFailedToFindBssPrintJob);
                    Trace.TraceError("Error attempting to retrieve print job id: " + ex.Message);
                    throw ex;
                }

                // Only the first row is kept. It decides the target and format name for the whole
                // reprint.
                if (count == 0)
                {
                    firstJobsRow = job;
                }
                count++;
            }

            //do common to all print jobs operations
            if (this.Reprints.Count == 0 || firstJobsRow == null)
            {
                // Reached when jobs is empty. The constructor throws, so no instance is returned.
                _isAbleToReprint = false;
                MessageUtility.Error(Resources.notifyFailedToFindReprintData);
                throw new Exception("Error during initialization: no valid reprints found in JobsRows");
            }
            else
            {
                _isAbleToReprint = true;

                var dataManagerJobsRow = DataManager.Instance.FindComputer(firstJobsRow.ComputerGuid);
                // Every reprint goes to the first row's computer and printer, even when later rows
                // came from other printers.
                this.SetTargetForAllPrintJobs(ReprintManager.GetPeer(dataManagerJobsRow), firstJobsRow.PrinterName);
                this._formatName = firstJobsRow.DocumentName;                
            }
        }

        /// <summary>
        /// States whether or not this session can be used for reprinting.
        /// </summary>
        public bool IsAbleToReprint
        {
            get { return _isAbleToReprint; }
        }

        /// <summary>
        /// Returns the internal mapping between JobsGuid and its associated print job id 
        /// </summary>
        public Dictionary<string, int> GuidToPrintJobIdMap
        {
            get { return _guidToPrintJobId; }
        }

        /// <summary>
        /// The connection string used internally.
        /// </summary>
        public override string ConnectionString
        {
            get
            {
                return _connection.ConnectionString;
            }
        }
    }
}
