using System;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;
using System.Windows.Forms;
using System.IO;
using Seagull.Security;

namespace Seagull.BtSystem.Setup
{
    /// <summary>
    /// Starts one maintenance operation on the data service. It keeps the operation, its name and
    /// the last exception for status reporting afterwards. The service connection is created on
    /// first use.
    /// </summary>
    public class MaintenanceHelper
    {
        private string m_sBackupPath = string.Empty;
        private ServiceClientHelper m_helper = null;
        private EOperation m_operation = EOperation.None;
        private Exception m_opException = null;
        private double m_sleepInterval = 1000;          // Default in milliseconds
        // note max value is (2^31)-1 + 999; see the wait method 

        private string m_opName = string.Empty;

        // Backup file names
        private const String cnsBackupFile = "Backup.bak";

        // defaults
        private const double cnDefaultSleep = 1000;

        public ServiceClientHelper ClientHelper
        {
            set
            {
                m_helper = value;
            }

            get
            {
                return m_helper;
            }
        }
        
        public string BackupPath
        {
            set
            {
                m_sBackupPath = value;
            }

            get
            {
                return m_sBackupPath;
            }
        }

        public string LastOperation
        {
            get
            {
                return m_opName;
            }
        }

        public Exception LastException
        {
            get
            {
                return m_opException;
            }
        }

        /// <summary>
        /// Sets the pause between polls in WaitForPlanToComplete. With zero, elapsed time never
        /// advances, so even a finite wait ends only when the plan leaves the in-process state.
        /// </summary>
        public double SleepIntervalMillisecs
        {
            set
            {
                m_sleepInterval = value;
            }
        }

        public MaintenanceHelper()
        {
        }

        /// <summary>
        /// IsRequiredEdition -- true if running the required version (all Enterprise functionality is available)
        /// </summary>
        /// <returns></returns>
        public static bool IsRequiredEdition()
        {
            return true;
        }

        /// <summary>
        /// On denial, both out values receive display text for the missing permission and
        /// application. When permission is granted, both are empty.
        /// </summary>
        public static bool HasAdministerPermission(out string permission, 
            out string application)
        {
            bool bHasPermission;
            IntPtr parentHandle;
            bool bAudit = false;
            using (SecurityManager securityManager  = new SecurityManager())
            {
                // Any permission prompt is owned by the first open form, or by no window when none
                // is open.
                parentHandle = Application.OpenForms.Count == 0 ? IntPtr.Zero : Application.OpenForms[0].Handle;
                bHasPermission = securityManager.HasPermission(
                    SecurityPermission.DeviceAdministration,
                    parentHandle,
                    false, 
                    out bAudit);
            }

            if (!bHasPermission) {
                permission = SecurityManager.SecurityPermissionText(SecurityPermission.DeviceAdministration);
                application = SecurityManager.SecurityApplicationText(SecurityApplication.Setup);
            }
            else
            {
                permission = string.Empty;
                application = string.Empty;
            }   
            return bHasPermission;
        }

        /// <summary>
        /// Backup -- operation that launches the backup
        /// </summary>
        /// <returns></returns>
        public int Backup()
        {
            return RunOperation(EOperation.Backup, BtStrings.IDS_BACKUP);
        }

        /// <summary>
        /// Restore -- operation that launches the restore
        /// </summary>
        /// <returns></returns>
        public int Restore()
        {
            return RunOperation(EOperation.Restore, BtStrings.IDS_RESTORE);
        }

        /// <summary>
        /// Purge -- operation that launches the purge
        /// </summary>
        /// <returns></returns>
        public int Purge()
        {
            return RunOperation(EOperation.Purge, BtStrings.IDS_PURGE);
        }

        /// <summary>
        /// RunNow -- operation that launches the currently scheduled plan
        /// </summary>
        /// <returns></returns>
        public int RunNow(string immediatePlanName)
        {
            return RunOperation(EOperation.RunNow, immediatePlanName);
        }

        /// <summary>
        /// RunOperation - launches the specified operation on the server
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>
        public int RunOperation(EOperation op, string sOpName)
        {
            // int.MaxValue marks an operation that never started. Every early exit returns it, and
            // WaitForPlanToComplete refuses to wait on it.
            int rowId = int.MaxValue;

            // Recorded before any check, so LastOperation and ShowStatusNotification reflect this
            // request even when it never reaches the server.
            m_operation = op;
            m_opName = sOpName;

            if (!Initialize())
            {
                return rowId;
            }

            // Refuses to start while another maintenance task is running. The message is logged
            // inside TestMaintenanceRunning.
            if (TestMaintenanceRunning(SeagullMessage.MsgNum.IDS_MAINTENANCE_RUNNING))
            {
                return rowId;
            }

            ServerStatelessConnection serverConn = m_helper.DataServiceConnection;

            if (serverConn == null)
            {
                return rowId;
            }

            switch (m_operation)
            {
                case EOperation.Backup:
                    // Resolves the file each time. A custom path is rewritten in place with a
                    // timestamp, so a later call on the same instance starts from the stamped
                    // name.
                    InitializeBackupPath();
                    rowId = serverConn.Backup(string.Empty, m_sBackupPath, false, out m_opException);
                    break;

                case EOperation.Restore:
                    if (string.IsNullOrEmpty(m_sBackupPath))
                    {
                        InitializeBackupPath();
                    }
                    rowId = serverConn.Restore(m_sBackupPath, out m_opException);
                    break;

                case EOperation.Purge:
                    rowId = serverConn.Purge(out m_opException);
                    break;

                case EOperation.RunNow:
                    rowId = serverConn.RunMaintenanceImmediate(out m_opException);
                    break;
            }

            // Either an id the server reports as uninitialized or the unchanged sentinel counts as
            // failure. EOperation.None makes no server call and always ends here.
            if (DbMaintenanceInfo.IsUninitializedId(rowId) || rowId == int.MaxValue)
            {
                ShowErrorMessage(sOpName, m_opException);
            }
            return rowId;
        }

        /// <summary>
        /// ConnectToClientHelper
        /// </summary>
        /// <returns></returns>
        public bool ConnectToClientHelper()
        {
            // first reinitialize ServiceClientHelper to read the configuration file
            m_helper = null;
            // A fresh helper is created so the configuration is read again, and the old connection
            // is dropped even if this attempt fails.
            m_helper = new ServiceClientHelper();

            // A connection that opens but returns no service options is still treated as
            // unavailable.
            if (!m_helper.Connect() || m_helper.DataServiceConnection.GetDataServiceOptions(false, -1) == null)
            {
                // Both branches log the same message. They differ only in whether the local
                // machine name or the remote host's full name is reported.
                if (Utils.EqualInvariantCultureIgnoreCase(m_helper.Host.Name, ConnectionInformation.LOCALHOST))
                {
                    SeagullMessage.MsgNum msg = SeagullMessage.MsgNum.IDS_DATASERVICE_CONNECT_ERR3;
                    string newMsg = SeagullMessage.GetFormat(msg);
                    LogPublisher.Error((int)msg, newMsg, UiHelper.AppName, BtStrings.IDS_DATASERVICE_NAME, Utils.LocalMachineName);
                }
                else
                {
                    // Data Service is unavailable on the remote machine; s1 cannot connect to   DataService on s2.
                    SeagullMessage.MsgNum msg = SeagullMessage.MsgNum.IDS_DATASERVICE_CONNECT_ERR3;
                    string newMsg = SeagullMessage.GetFormat(msg);
                    LogPublisher.Error((int)msg, newMsg, UiHelper.AppName, BtStrings.IDS_DATASERVICE_NAME,
                                        m_helper.Host.GetFullName());
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// GetCurrentMaintenanceInfo
        /// </summary>
        /// <returns></returns>
        public DbMaintenanceInfo GetCurrentMaintenanceInfo(int runningPlanID)
        {
            // Returns null without connecting, unlike RunOperation, which connects on demand.
            if (m_helper == null || m_helper.DataServiceConnection == null)
            {
                return null;
            }

            ServerStatelessConnection serverConn = m_helper.DataServiceConnection;

            if (serverConn == null)
            {
                return null;
            }

            // Overwrites m_opException, so LastException reflects this query rather than the
            // operation that started the plan.
            return serverConn.GetQueuedPlanInfo(runningPlanID, out m_opException);
        }


        /// <summary>
        /// GetConfiguredMaintenanceInfo - get the configured maintenance plan
        /// </summary>
        /// <returns></returns>
        public DbMaintenanceInfo GetConfiguredMaintenanceInfo()
        {
            DbMaintenanceInfo info = new DbMaintenanceInfo();

            if (m_helper == null || m_helper.DataServiceConnection == null)
            {
                return null;
            }

            Exception ex = null;
            // The exception is discarded. A null result is the only sign of failure or of no
            // configured plan.
            return m_helper.DataServiceConnection.GetScheduledPlanInfo(
                (int)ServiceHelper.ServiceAccess.RESTORE, DbMaintenanceInfo.MaintenancePriority.Manual, out ex);
        }

        /// <summary>
        /// Get the name of the configured plan
        /// </summary>
        /// <returns></returns>
        public string GetConfiguredPlanName()
        {
            DbMaintenanceInfo info = new DbMaintenanceInfo();

            if (m_helper == null || m_helper.DataServiceConnection == null)
            {
                return string.Empty;
            }

            Exception ex = null;
            info = m_helper.DataServiceConnection.GetScheduledPlanInfo(
                (int)ServiceHelper.ServiceAccess.RESTORE, DbMaintenanceInfo.MaintenancePriority.Manual, out ex);

            if (info == null)
            {
                return string.Empty;
            }

            return info.Name;

        }
        /// <summary>
        /// IsPlanInProcess
        /// </summary>
        /// <param name="runningPlanID"></param>
        /// <returns></returns>
        public bool IsPlanInProcess(int runningPlanID)
        {
            DbMaintenanceInfo info = GetCurrentMaintenanceInfo(runningPlanID);
            bool bInProcess = false;

            if (info != null)
            {
                // Missing info counts as not in process, so a failed query ends the wait as if the
                // plan had finished.
                bInProcess = DbMaintenanceInfo.IsInProcess(info.RunStatus);
            }

            return bInProcess;
        }

        /// <summary>
        /// WaitForPlanToComplete
        /// </summary>
        /// <param name="runningPlanID"></param>
        public bool WaitForPlanToComplete(int runningPlanID, TimeSpan waitLimit)
        {
            // These are the sentinels for a plan that never started. Returns false at once without
            // sleeping.
            if (runningPlanID == int.MinValue || runningPlanID == int.MaxValue)
            {
                return false;
            }

            // TimeSpan.MaxValue means wait without limit. Otherwise the limit is counted in sleep
            // intervals only, not query time. For example, a 5 s limit with a 1000 ms interval
            // allows at most 5 polls.
            bool bInfinite = (waitLimit == TimeSpan.MaxValue);
            double waitLimitSleepMultiples = waitLimit.TotalMilliseconds;
            TimeSpan oneSleep = TimeSpan.FromMilliseconds(m_sleepInterval);
            double dElapsed = 0;

            // Have to compare against total milliseconds as the largest value of a TimeSpan
            // structure is "a negative 10,000 days or a positive 10,000 days. The Value property
            // stores the value of this instance internally as ticks."
            // as a result you can do TimeSpan(0, 0, int.MaxValue + 999);

            while (dElapsed < waitLimitSleepMultiples)
            {
                // Wait the specified amount of time
                System.Threading.Thread.Sleep(oneSleep);

                // First check if the plan is done
                if (!IsPlanInProcess(runningPlanID))
                {
                    // no need to check what type of plan completed as only one plan can execute at a time
                    return true;
                }

                // In the unlimited case dElapsed stays 0, so the loop ends only when the plan
                // completes.
                if (!bInfinite)
                {
                    dElapsed += m_sleepInterval;
                }
            }

            return false;
        }

        /// <summary>
        /// TestMaintenanceRunning - set message if maintenance is running
        /// </summary>
        /// <returns>true if maintenance is running</returns>
        public bool TestMaintenanceRunning(SeagullMessage.MsgNum msgNum)
        {
            ServerStatelessConnection serverConn = m_helper.DataServiceConnection;

            if (serverConn == null)
            {
                return false;
            }

            Exception ex = null;
            if (serverConn.IsMaintenanceRunning(out ex))
            {
                LogPublisher.Error((int)msgNum);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Initialize backup path if the path was not supplied.  Default to system archive location.
        /// </summary>
        /// <returns></returns>
        public void InitializeBackupPath()
        {
            // The default archive file keeps a fixed name and is reused by each call. The file
            // name is appended to the archive path with no separator added here.
            if (string.IsNullOrEmpty(m_sBackupPath))
            {
                Utils.GetArchivePath(ref m_sBackupPath);
                m_sBackupPath += cnsBackupFile;
            }
            else
            {
                // A custom path and file were supplied, attempt to validate the directory path
                String sDirPath = Path.GetDirectoryName(m_sBackupPath);
                String sName = Path.GetFileNameWithoutExtension(m_sBackupPath);
                String sExt = Path.GetExtension(m_sBackupPath);
                // A bare file name has an empty directory part, which Directory.Exists rejects, so
                // it also falls back to the archive path.
                if (!Directory.Exists(sDirPath))
                {
                    // if the path supplied was invalid, use the archive path
                    SeagullMessage.MsgNum msg = SeagullMessage.MsgNum.IDS_BACKUP_NOARCHIVEPATH;
                    string str = SeagullMessage.GetFormat(msg);
                    LogPublisher.Error((int)msg, str, sDirPath);

                    Utils.GetArchivePath(ref m_sBackupPath);
                    m_sBackupPath += cnsBackupFile;

                    // The fallback path is split again so it receives the same timestamp as a
                    // custom path.
                    sDirPath = Path.GetDirectoryName(m_sBackupPath);
                    sName = Path.GetFileNameWithoutExtension(m_sBackupPath);
                    sExt = Path.GetExtension(m_sBackupPath);
                }

                // Write the file in a unique name by appending the date to the filename 
                // to be sure a duplicate isn't created.
                sName += DateTime.Now.ToString(Seagull.BtSystem.UI.DateTimeExtensions.cnFileDateTime, System.Globalization.DateTimeFormatInfo.InvariantInfo);
                // Example: "D:\Bak\Log.bak" becomes "D:\Bak\Log" + stamp + ".bak". The invariant
                // culture keeps the stamp independent of user settings.
                m_sBackupPath = sDirPath + Path.DirectorySeparatorChar + sName + sExt;
            }
        }

        /// <summary>
        /// ShowStatusNotification - display the result of the completed execution
        /// </summary>
        public void ShowStatusNotification(int runningPlanId, bool bCommanded, DbMaintenanceInfo origInfo)
        {
            // Result sources, in order: a live query by id for a commanded run, then plan info
            // saved by the caller, then the configured plan.
            DbMaintenanceInfo updatedInfo = null;
            if (bCommanded && m_helper.DataServiceConnection != null)
            {
                updatedInfo = GetCurrentMaintenanceInfo(runningPlanId);
            }
            else if (origInfo != null)
            {
                // Use the plan information saved for the user; the server plan may no longer exist
                updatedInfo = origInfo;
            }
            else
            {
                // Get the configured plan to examine the results
                updatedInfo = GetConfiguredMaintenanceInfo();
            }

            // Nothing is logged when no plan information can be obtained.
            if (updatedInfo == null)
            {
                return;
            }

            // Successful backup, restore and purge runs log their own message and return. Failures
            // and RunNow fall through to the generic result below.
            switch (m_operation)
            {
                case EOperation.Backup:
                    if (updatedInfo.Passed)
                    {
                        SeagullMessage.MsgNum msg = SeagullMessage.MsgNum.IDS_BACKUP_SUCCESS;
                        string str = SeagullMessage.GetFormat(msg);
                        LogPublisher.Information((int)msg, str, updatedInfo.DbName, updatedInfo.DbSource, updatedInfo.File);
                        return;
                    }
                    break;
                case EOperation.Restore:
                    if (updatedInfo.Passed)
                    {
                        SeagullMessage.MsgNum msg = SeagullMessage.MsgNum.IDS_RESTORE_SUCCESS;
                        string str = SeagullMessage.GetFormat(msg);
                        LogPublisher.Information((int)msg, str, updatedInfo.DbName, updatedInfo.DbSource, updatedInfo.File);
                        return;
                    }
                    break;
                case EOperation.Purge:
                    if (updatedInfo.Passed)
                    {
                        SeagullMessage.MsgNum msg = SeagullMessage.MsgNum.IDS_PURGE_SUCCESS;
                        string str = SeagullMessage.GetFormat(msg);
                        LogPublisher.Information((int)msg, str, updatedInfo.DbName, updatedInfo.DbSource);
                        return;
                    }
                    else if (!string.IsNullOrEmpty(updatedInfo.ErrorMessage))
                    {
                        SeagullMessage.MsgNum msg = SeagullMessage.MsgNum.IDS_PURGE_LOG_MSG;
                        string str = SeagullMessage.GetFormat(msg);
                        LogPublisher.Information((int)msg, str, updatedInfo.DbName, updatedInfo.ErrorMessage);
                        return;
                    }
                    break;
            }

            // An operation started without a name borrows the plan's name for the message.
            if (string.IsNullOrEmpty(m_opName))
            {
                m_opName = updatedInfo.Name;
            }

            // There are three outcomes: success, failure with no server text, or failure with the
            // server's error text.
            if (updatedInfo.Passed)
            {
                string str;
                SeagullMessage.MsgNum msg = SeagullMessage.MsgNum.IDS_OPERATION_SUCCESS;
                str = SeagullMessage.GetFormat(msg);
                LogPublisher.Information((int)msg, str, m_opName);
            }
            else if (string.IsNullOrEmpty(updatedInfo.ErrorMessage))
            {
                    SeagullMessage.MsgNum msg = SeagullMessage.MsgNum.IDS_OPERATION_FAIL;
                    string str = SeagullMessage.GetFormat(msg);
                    LogPublisher.Information((int)msg, str, m_opName);
            }
            else
            {
                    SeagullMessage.MsgNum msg = SeagullMessage.MsgNum.IDS_OPERATION_LOG_RESULT;
                    string str = SeagullMessage.GetFormat(msg);
                    LogPublisher.Information((int)msg, str, m_opName,
                        updatedInfo.ErrorMessage);
            }

        }

        /// <summary>
        /// Initialize
        /// </summary>
        private bool Initialize()
        {
            // An existing helper is reused without reconnecting. A new connection is made only
            // when none exists yet or the last attempt failed.
            if (m_helper != null)
            {
                return true;
            }

            if (!ConnectToClientHelper())
            {
                m_helper = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Show an error message that the DataService is unavailable 
        /// </summary>
        private void ShowErrorMessage(string sCommand, Exception ex)
        {
            // No exception, or a remoting exception, is reported as the data service being
            // unavailable on the local machine. Any other exception logs its own message.
            if ((ex == null) || (ex is System.Runtime.Remoting.RemotingException))
            {
                // This error is issued when the data service is unavailable
                // and that the user should check the Data Service location and that it is running.
                SeagullMessage.MsgNum msg = SeagullMessage.MsgNum.IDS_DATASERVICE_CONNECT_ERR4;
                string newMsg = SeagullMessage.GetFormat(msg);
                LogPublisher.Error((int)msg, newMsg, sCommand, BtStrings.IDS_DATASERVICE_NAME,
                   Utils.LocalMachineName);
            }
            else 
            {
                SeagullMessage.MsgNum msg = SeagullMessage.MsgNum.IDS_OPERATION_LOG_RESULT;
                string newMsg = SeagullMessage.GetFormat(msg);
                LogPublisher.Error((int)msg, newMsg, sCommand, ex.Message);
            }
        }

        /// <summary>
        /// None is the initial state. Values above it select the server call in RunOperation.
        /// </summary>
        public enum EOperation
        {
            None = 0,
            Backup = 1,
            Restore = 2,
            Purge = 3,
            RunNow = 4
        }
    }
}
