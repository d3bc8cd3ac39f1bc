using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using Maestro.Application.Jobs;
using Maestro.Application.Properties;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.Reprint;
using Seagull.BtSystem.Server;
using static Maestro.Storage;

namespace Maestro.Application.Reprint {
  /// <summary>
  /// Process-wide singleton that reprints or moves jobs. The static constructor also applies the
  /// look-and-feel and registry root used by the reprint dialogs, so they are set before any dialog
  /// is shown.
  /// </summary>
  public class ReprintManager {
    static ReprintManager() {
      _instance = new ReprintManager();
      UserLookAndFeel.Default.UseWindowsXPTheme = true;
      MultiMessageDialog.SetBaseRegistryPath(Registry.RootName);
      ReprintResultDialog.SetBaseRegistryPath(Registry.RootName);
      ReprintValidationDialog.SetBaseRegistryPath(Registry.RootName);
    }

    public static ReprintManager Instance => _instance;

    ///<summary>Determines whether [the specified printer row] shares the same datasource and database as the provided job.</summary>
    ///<param name="printer">The printer.</param>
    ///<param name="job">The job.</param>
    ///<returns><b>true</b> if [the specified printer computer row] [is printer able to reprint]; otherwise, <b>false</b>.</returns>
    public static bool IsPrinterAbleToReprint(NetworkDataSet.PrintersRow printer, NetworkDataSet.JobsRow job) {
      try {
        //if printer is on same host job expects no questions needed.  the names of the queues are the same. 
        if (printer.ComputerGuid == job.ComputerGuid) {
          return true;
        }
        //if the printer row is on a different host of the same domain, check to make sure both computers are talking to the same datasource and database
        var toComputer = DataManager.Instance.FindComputer(job.ComputerGuid);
        var secondComputer = DataManager.Instance.FindComputer(printer.ComputerGuid);
        var fromConnection = BssNetwork.Instance.GetConnection(GetPeer(toComputer));
        var secondConnection = BssNetwork.Instance.GetConnection(GetPeer(secondComputer));
        // An unreachable host cannot be compared, so the printer is treated as unable to reprint
        // rather than assumed compatible.
        if (fromConnection is null || secondConnection is null) {
          return false;
        }
        if (ServerStatelessConnection.AreDatasourceAndDatabaseEquivalent(fromConnection, secondConnection)) {
          return true;
        }
        return false;
      }
      catch (Exception) {
      }
      // Any failure while looking up the computers or connections also yields false.
      return false;
    }
    ///<summary>
    /// Tries the get dns domain.
    ///</summary>
    ///<returns>The dns domain name or an empty string if not a member of a domain</returns>
    public static string TryGetDnsDomain(NetworkDataSet.ComputersRow computer) {
      try {
        // Reading DnsDomain can throw when the column holds no value; that case becomes "" and is
        // treated as a host outside a domain.
        return computer.DnsDomain;
      }
      catch {
        return "";
      }
    }
    ///<summary>Gets the peer.</summary>
    ///<param name="computer">The computer.</param>
    ///<returns></returns>
    public static Peer GetPeer(NetworkDataSet.ComputersRow computer) {
      var domainName = TryGetDnsDomain(computer);
      // The peer is marked as domain-qualified only when a non-empty domain name was found.
      return new Peer(computer.ComputerName, domainName, !string.IsNullOrEmpty(domainName), null);
    }

    /// <summary>
    /// Checks that every host involved reaches the same datasource and database, then builds the
    /// reprint job. On any failure both outputs stay null and the user has already been told why,
    /// except for exceptions, which are only traced.
    /// </summary>
    private void InitializeFromJobs(IEnumerable<NetworkDataSet.JobsRow> jobs, out Dictionary<string, int> guidToPrintJobId, out ReprintJob reprintJob) {
      try {
        ServerStatelessConnection connection = null;
        guidToPrintJobId = null;
        reprintJob = null;
        var computers = new Stack<string>();
        var currentDSN = "";
        foreach (var job in jobs) {
          // Each host is checked once, even when several jobs come from it.
          if (computers.Contains(job.ComputerName))
            continue;
          var computer = DataManager.Instance.FindComputer(job.ComputerGuid);
          connection = BssNetwork.Instance.GetConnection(GetPeer(computer));
          if (connection == null) {
            MessageUtility.Error(string.Format(Resources.notifyFailedBssConnection, computer.ComputerName));
            return;
          }
          var connString = "";
          try {
            // The connection string counts only when it is non-empty and the call reports the
            // database as set up. A null or false setup flag is rejected the same way as an empty
            // string.
            bool? dbSetup = false;
            connString = connection.GetConnectionString(ref dbSetup);
            if (string.IsNullOrEmpty(connString) || dbSetup is not true) {
              throw new Exception("Connection string is null or empty or database is not setup");
            }
          }
          catch(Exception ex) {
            Trace.TraceError($"Error while initializing reprint job: {ex.Message}");
            MessageUtility.Error(string.Format(Resources.notifyFailedBssDatabaseConnection, computer.ComputerName));
            return;
          }
          computers.Push(job.ComputerName);
          // The first host's connection string becomes the reference that every later host must
          // match.
          if (currentDSN == "") {
            currentDSN = connString;
            continue;
          }
          if (!ServerStatelessConnection.AreDatasourceAndDatabaseEquivalent(currentDSN, connString)) {
            MessageUtility.Error(Resources.notifyNotAllHostsShareSameDatabase);
            return;
          }
        }
        // This is reached when the job list is empty, so no connection was ever made.
        if (computers.Count == 0) {
          MessageUtility.Error(Resources.notifyNoBssConnections);
          return;
        }
        // The connection of the last host checked is used. This is acceptable only because all
        // hosts were just shown to share one database.
        reprintJob = new ReprintJob(jobs, connection);
        // The GUID map is handed out even when the job cannot reprint, but the reprint job is then
        // nulled, so callers treat the outcome as failure.
        guidToPrintJobId = reprintJob.GuidToPrintJobIdMap;
        if (!reprintJob.IsAbleToReprint) {
          reprintJob = null;
          return;
        }
      }
      catch (Exception ex) {
        guidToPrintJobId = null;
        reprintJob = null;
        Trace.TraceError("Error during attempted reprint initialization: " + ex.Message);
      }
    }

    /// <summary>
    /// Executes the reprint action
    /// </summary>
    /// <param name="reprintJob">The reprint job with reprints to execute.</param>
    /// <param name="successHistory">The reference to a results structure for verification that the print job was used.</param>
    private void ExecuteReprint(ReprintJob reprintJob, Peer preferredPeer, string preferredPrinter, out Dictionary<int, bool> successHistory) {
      try {
        var dialog = new ReprintDialog(reprintJob);
        dialog.PreferredPeer = preferredPeer;
        dialog.PreferredPrinterName = preferredPrinter;
        if (dialog.ShowDialog() == DialogResult.OK) {
          PmtMessage[] msgs = dialog.ReprintMessages;
          if (msgs != null && msgs.Length > 0) {
            Form resultDialog = ReprintDialog.SupportDialogProvider.CreateResultsDialog(reprintJob);
            resultDialog.ShowDialog();
          }
        }
        // The success history is built even if the dialog was cancelled. Every entry then reports
        // whatever each reprint records without having run.
        successHistory = new Dictionary<int, bool>();
        foreach (var reprintInfo in reprintJob.Reprints) {
          // Add throws on a duplicate PrintJobId, and that leaves successHistory null.
          successHistory.Add(reprintInfo.PrintJobId, reprintInfo.WasJobSuccessfullyPrinted);
        }
      }
      catch (Exception ex) {
        successHistory = null;
        Trace.TraceError("Error during attempted reprint: " + ex.Message);
      }
    }

    /// <summary>
    /// Sets up and executes reprint for the selected jobs.
    /// </summary>
    /// <param name="jobGuids">The list of job guids to reprint.</param>
    public void ReprintJobs(List<string> jobGuids) {
      ReprintJobs(jobGuids, null, "");
    }

    /// <summary>
    /// Sets up and executes reprint for the selected jobs using  peerconnection and printer as the preferred location.
    /// </summary>
    /// <param name="jobGuids">The list of job guids to reprint.</param>
    /// <param name="preferredPeer">The peer of the preferred printing location.</param>
    /// <param name="preferredPrinter">The printer of the preferred printing location.</param>
    public void ReprintJobs(List<string> jobGuids, Peer preferredPeer, string preferredPrinter) {
      try {
        List<NetworkDataSet.JobsRow> reprintJobs = new List<NetworkDataSet.JobsRow>();
        foreach (string guid in jobGuids) {
          NetworkDataSet.JobsRow job = DataManager.Instance.FindRecentJob(guid);
          if (job != null) {
            reprintJobs.Add(job);
          }
        }
        InitializeAndExecuteReprint(reprintJobs, preferredPeer, preferredPrinter, out Dictionary<int, bool> _, out Dictionary<string, int> _);
      }
      catch (Exception ex) {
        Trace.TraceError("Error attempting reprint action: " + ex.Message);
      }
    }

    public void MoveJobs(List<string> jobGuids)
      => MoveJobs(jobGuids, null, "");

    /// <summary>
    /// Moving works in three steps: pause all jobs, reprint them, then cancel those reprinted
    /// successfully. Jobs that were running before the move are resumed in the finally block,
    /// whatever the outcome.
    /// </summary>
    public void MoveJobs(List<string> jobGuids, Peer preferredPeer, string preferredPrinter) {
      try {
        var pausedJobs = new Dictionary<string, bool>();
        try {
          var dataManager = DataManager.Instance;
          var reprintJobs = new List<NetworkDataSet.JobsRow>();
          foreach (string guid in jobGuids) {
            var job = dataManager.FindJob(guid);
            if (job != null) {
              reprintJobs.Add(job);
              var jobStatus = dataManager.FindJobStatus(guid);
              //only resume jobs that were not paused when move was selected
              uint paused = 4;
              // Remembers which jobs were already paused before the move, so that only jobs the
              // move itself paused get resumed.
              if ((jobStatus.StatusFlags & paused) == 0) {
                pausedJobs[guid] = false;
              }
              else {
                pausedJobs[guid] = true;
              }
            }
          }
          //pause all jobs to ensure record printed is destination
          var pauseJobJobWithResults = Actions.PauseJobWithResults(jobGuids);
          foreach (var results in pauseJobJobWithResults.Values) {
            if (!results) {
              MessageUtility.Error(Resources.unableToMoveFailedPause);
              foreach (string guid in pauseJobJobWithResults.Keys) {
                if (!pauseJobJobWithResults[guid]) {
                  // Jobs whose pause failed are dropped from the resume set, because the move
                  // never paused them.
                  pausedJobs.Remove(guid);
                }
              }
              return;
            }
          }
          if (InitializeAndExecuteReprint(reprintJobs, preferredPeer, preferredPrinter, out Dictionary<int,bool> reprintSuccessHistory, out Dictionary<string, int> successfulGuidMap)) {
            //delete the jobs that were successfully printed at a new location.
            List<string> guidToDelete = new List<string>();
            foreach (string guidSuccessful in successfulGuidMap.Keys) {
              // The GUID map links each job to the print job id used as the key in the success
              // history.
              if (successfulGuidMap.TryGetValue(guidSuccessful, out int idSucessful)) {
                if (reprintSuccessHistory[idSucessful] == true) {
                  guidToDelete.Clear();
                  guidToDelete.Add(guidSuccessful);
                  // Jobs are cancelled one at a time, so a failure affects only that single job's
                  // call.
                  Actions.CancelJobNoConfirm(guidToDelete);
                  // Cancelled jobs must not be resumed by the finally block.
                  pausedJobs.Remove(guidSuccessful);
                  //pausedJobs will hold all the jobs to be resumed later
                }
              }
            }
          }
        }
        //resume jobs that were successfully moved or had reprint action cancelled
        finally {
          List<string> resumeGuid = new List<string>();
          foreach (string jobGuid in pausedJobs.Keys) {
            // Resumes only the jobs that were running when the move began. Jobs the user had
            // paused stay paused.
            if (pausedJobs[jobGuid] == false) {
              resumeGuid.Clear();
              resumeGuid.Add(jobGuid);
              Actions.ResumeJob(resumeGuid);
            }
          }
        }
      }
      catch (Exception ex) {
        Trace.TraceError("Error attempting move action: " + ex.Message);
      }
    }

    /// <summary>
    /// Returns true only when initialization produced a reprint job and the reprint step produced a
    /// success history. On false, either output may be null.
    /// </summary>
    private bool InitializeAndExecuteReprint(IEnumerable<NetworkDataSet.JobsRow> jobs, Peer preferredPeer, string preferredPrinter, out Dictionary<int, bool> successHistory, out Dictionary<string, int> guidToPrintJobId) {
      ReprintJob reprintJob = null;
      guidToPrintJobId = null;
      successHistory = null;
      InitializeFromJobs(jobs, out guidToPrintJobId, out reprintJob);
      if (reprintJob is null) {
        return false;
      }
      ExecuteReprint(reprintJob, preferredPeer, preferredPrinter, out successHistory);
      if (successHistory is null) {
        return false;
      }
      return true;
    }

    private static ReprintManager _instance;
  }
}
