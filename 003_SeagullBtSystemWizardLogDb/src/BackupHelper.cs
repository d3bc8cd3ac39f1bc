/*
 * Starts a database backup through the data service connection and lets the caller poll it until
 * it finishes. Execute builds a timestamped target path, refuses to start while maintenance is
 * running, and queues the backup, keeping the plan ID it gets back. IsComplete then queries that
 * plan until its status counts as finished, and stores the result that Passed, BackupFile and
 * ErrorMessage read. The plan ID int.MaxValue marks that no backup is queued. Reset returns the
 * object to that state without touching the connection string or the backup path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Interfaces.Enumeration;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Backup Helper class, this class will use the backup API to backup the database.
    /// </summary>
    public class BackupHelper
    {
        /// <summary>
        /// File name added to whichever backup directory is chosen; InitializeBackupPath later
        /// inserts a timestamp before its extension.
        /// </summary>
        private const string cnsBackupFile = "Upgrade.bak";
        private ServiceClientHelper m_helper;
        private string m_sConnectionStr = string.Empty;
        private string m_sBackupPath = string.Empty;
        /// <summary>
        /// The value int.MaxValue means no queued backup plan; Execute sets the real ID from the
        /// service, and IsComplete treats int.MaxValue as already done.
        /// </summary>
        private int m_planID = int.MaxValue;
        /// <summary>
        /// Latest plan status fetched by IsComplete. It stays null until the first successful
        /// query, so until then Passed reads false and BackupFile falls back to the computed path.
        /// </summary>
        private DbMaintenanceInfo m_info;
        /// <summary>
        /// Each service call fills this through an out parameter, so it holds the error of the most
        /// recent call only.
        /// </summary>
        private Exception m_exception;
        private bool m_bComplete;

        /// <summary>
        /// Gets possible backup operation exception.
        /// </summary>
        public Exception OperationException
        {
            get { return this.m_exception; }
        }

        /// <summary>
        /// Gets a value indicating whether backup is successful.
        /// </summary>
        public bool Passed
        {
            get
            {
                if (this.m_info == null)
                {
                    return false;
                }

                return this.m_info.Passed;
            }
        }

        /// <summary>
        /// Gets/sets connection string.
        /// </summary>
        public string ConnectionString
        {
            get { return this.m_sConnectionStr; }
            set { this.m_sConnectionStr = value; }
        }

        /// <summary>
        /// Gets backup file.
        /// </summary>
        public string BackupFile
        {
            get
            {
                if (this.m_info != null && !String.IsNullOrEmpty(this.m_info.File))
                {
                    return this.m_info.File;
                }

                return this.m_sBackupPath;
            }
        }

        /// <summary>
        /// Gets prompt error message.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                // The server-reported error comes first, then the local exception message; with
                // neither, an empty string is returned rather than null.
                if (this.m_info != null && !String.IsNullOrEmpty(this.m_info.ErrorMessage))
                {
                    return this.m_info.ErrorMessage;
                }

                if (this.m_exception != null)
                {
                    return this.m_exception.Message;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BackupHelper"/> class.
        /// </summary>
        /// <param name="helper">ServiceClientHelper object.</param>
        public BackupHelper(ServiceClientHelper helper)
        {
            this.m_helper = helper;
        }

        /// <summary>
        /// Perform backup.
        /// </summary>
        /// <returns><c>true</c> if succeed; otherwise, <c>false</c>.</returns>
        public bool Execute()
        {
            // Runs before the connection is checked, so the target path is computed even when
            // Execute then returns false.
            this.InitializeBackupPath();

            ServerStatelessConnection connection = this.m_helper.DataServiceConnection;
            if (connection == null)
            {
                return false;
            }

            // A running maintenance job blocks the backup; by the time this returns true,
            // TestMaintenanceRunning has already shown the message.
            if (this.TestMaintenanceRunning(connection, SeagullMessage.MsgNum.MSG1078))
            {
                return false;
            }

            // The returned plan ID is what IsComplete polls. An int.MaxValue result is treated as
            // a failure to queue, with the reason left in m_exception.
            this.m_planID = connection.Backup(this.m_sConnectionStr, this.m_sBackupPath, false, out this.m_exception);

            if (this.m_planID == int.MaxValue)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reset whole status to default.
        /// </summary>
        public void Reset()
        {
            this.m_bComplete = false;
            this.m_planID = int.MaxValue;
            this.m_exception = null;
            this.m_info = null;
        }

        /// <summary>
        /// Query it backup is complete.
        /// </summary>
        /// <returns><c>true</c> if complete; otherwise, <c>false</c>.</returns>
        public bool IsComplete()
        {
            // With no queued plan there is nothing to wait for, so a caller polling after a failed
            // Execute stops at once.
            if (this.m_planID == int.MaxValue)
            {
                return true;
            }

            // Once a finished status has been seen, no more service calls are made and m_info
            // keeps that final status.
            if (this.m_bComplete)
            {
                return true;
            }

            if (this.m_helper == null || this.m_helper.DataServiceConnection == null)
            {
                return true;
            }

            ServerStatelessConnection connection = this.m_helper.DataServiceConnection;
            if (connection == null)
            {
                return false;
            }

            // Each poll replaces m_info and m_exception; a null result leaves m_bComplete
            // unchanged, so polling goes on.
            this.m_info = connection.GetQueuedPlanInfo(this.m_planID, out this.m_exception);
            if (this.m_info != null)
            {
                // Only statuses whose numeric value is above Failed count as finished; Failed
                // itself and anything below it keep the caller polling.
                this.m_bComplete = (int)this.m_info.RunStatus > (int)(BackupRestoreMaintActionResult.Failed);
            }

            return this.m_bComplete;
        }

        private void InitializeBackupPath()
        {
            WizardConfiguration config = WizardConfiguration.Instance;
            // For a local SQL Server the path is checked against this machine's file system; for a
            // remote server the directory comes from the service instead.
            if (DataSourceNameHelper.IsLocalSQLServer(config.ExistingDataSourceServerName))
            {
                if (string.IsNullOrEmpty(this.m_sBackupPath))
                {
                    Utils.GetArchivePath(ref this.m_sBackupPath);
                    this.m_sBackupPath += cnsBackupFile;
                }
                else
                {
                    // A path set earlier is kept only if its directory still exists here;
                    // otherwise the user is told and the archive path is used instead.
                    string sPath = Path.GetDirectoryName(this.m_sBackupPath);
                    if (!Directory.Exists(sPath))
                    {
                        SeagullMessage.Show(SeagullMessage.MsgNum.MSG1080, sPath);
                        Utils.GetArchivePath(ref this.m_sBackupPath);
                        this.m_sBackupPath += cnsBackupFile;
                    }
                }
            }
            else
            {
                ServerStatelessConnection connection = this.m_helper.DataServiceConnection;
                if (connection != null)
                {
                    this.m_sBackupPath = connection.GetBackupPath(this.m_sConnectionStr, out this.m_exception);

                    // The service path may lack a trailing separator; adding one keeps the file
                    // name from merging into the last directory name.
                    if (!this.m_sBackupPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        this.m_sBackupPath += Path.DirectorySeparatorChar;
                    }

                    this.m_sBackupPath += cnsBackupFile;
                }
            }

            // Splits the path and rebuilds it with the timestamp between name and extension:
            // ...\Upgrade.bak becomes ...\Upgrade, then the yyyy.MM.dd.HH.mm.ss stamp, then .bak.
            // Backups started in different seconds therefore get different files.
            string sDirectory = Path.GetDirectoryName(this.m_sBackupPath);
            string sFileName = Path.GetFileNameWithoutExtension(this.m_sBackupPath);
            string sExt = Path.GetExtension(this.m_sBackupPath);
            // The invariant format info keeps the stamp on the Gregorian calendar whatever the
            // user's culture.
            sFileName += DateTime.Now.ToString("yyyy.MM.dd.HH.mm.ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            this.m_sBackupPath = string.Concat(sDirectory, Path.DirectorySeparatorChar, sFileName, sExt);
        }

        private bool TestMaintenanceRunning(ServerStatelessConnection connection, SeagullMessage.MsgNum msgNum)
        {
            // The out parameter overwrites m_exception even when no maintenance is running.
            if (connection.IsMaintenanceRunning(out this.m_exception))
            {
                SeagullMessage.Show(msgNum);
                return true;
            }

            return false;
        }
    }
}
