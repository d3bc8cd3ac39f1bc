/*
 * Static helpers for the wizard's SQL Server work. Some check the local machine: the Windows
 * version and service pack, the data access version in the registry, whether an instance is an
 * Express edition (through WMI), and where an instance keeps its data files. Others test a
 * connection string, or list a server's databases and read each one's version through a version
 * stored procedure. PrepareConnection opens a connection and command, optionally with a
 * transaction. ExecuteDBCommand runs script text on that command, and CleanupConnection must then
 * commit or roll back and dispose of both. Errors are mostly logged, reported to the progress
 * reporter, or turned into a false or message result rather than thrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Management;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using Seagull.BtSystem;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Interfaces.Enumeration;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI.Component;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Wizard.LogDb.Common;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Stateless; every member is static.
    /// </summary>
    class SqlServerHelper
    {
        /// <summary>
        /// Version procedure names. {0} is the database name, already bracket-escaped, so each name
        /// is fully qualified in that database.
        /// </summary>
        private const string cnsGetDbVersion01 = "[{0}].[dbo].[sp_GetDBVersion]";
        private const string cnsGetDbVersion02 = "[{0}].[dbo].[SpGetDBVersion]";

        /// <summary>
        /// The COM HRESULT for an unspecified failure. DbException codes are compared with it to
        /// treat that case as non-fatal.
        /// </summary>
        private static int E_FAIL = unchecked((int)0x80004005);

        /// <summary>
        /// Same check as the overload, with the minimum-OS text discarded.
        /// </summary>
        public static bool IsOSCompatible()
        {
            string msg = string.Empty;

            return IsOSCompatible(out msg);
        }

        /// <summary>
        /// minOS is set on every return: to the running OS text when it passes outright, otherwise
        /// to the resource text of the required minimum for that Windows 5.x release.
        /// </summary>
        public static bool IsOSCompatible(out string minOS)
        {
            OperatingSystem os = Environment.OSVersion;
            bool bResult = false;
            minOS = string.Empty;

            string sOSMinVer = BtStrings.IDS_W2KSP4;
            string sOSWinXp = BtStrings.IDS_WINXPSP2;
            string sOSWin2003Svr = BtStrings.IDS_W2K3SP1;

            // Any major version above 5 is accepted with no service pack check.
            if (os.Version.Major > 5)
            {
                minOS = os.ToString();
                return true;
            }

            //can't be older than Windows 2000
            if (os.Version.Major < 5)
            {
                // Major versions below 5 always fail.
                minOS = sOSMinVer;
                return false;
            }

            // Minors 0, 1 and 2 each pick the minimum text to report. Any other 5.x minor passes
            // at once.
            switch (os.Version.Minor)
            {
                case 0:
                    minOS = sOSMinVer;
                    break;
                case 1:
                    minOS = sOSWinXp;
                    break;
                case 2:
                    minOS = sOSWin2003Svr;
                    break;
                default:
                    minOS = os.ToString();
                    return true;
            }

            // With no service pack information, the 5.0 to 5.2 releases fail.
            if (os.ServicePack == null)
            {
                return false;
            }

            // "Service Pack N" with one digit is 14 characters long. Longer service pack strings
            // pass without the comparison below.
            if (os.ServicePack.Length > 14)
            {
                return true;
            }

            // Culture-aware string comparison with the required pack name. For example, "Service
            // Pack 3" against "Service Pack 4" is negative, so Windows 5.0 SP3 fails, and an empty
            // string fails as well.
            switch (os.Version.Minor)
            {
                case 0:
                    bResult = (string.Compare(os.ServicePack, "Service Pack 4") >= 0);
                    break;
                case 1:
                    bResult = (string.Compare(os.ServicePack, "Service Pack 2") >= 0);
                    break;
                case 2:
                    bResult = (string.Compare(os.ServicePack, "Service Pack 1") >= 0);
                    break;
                default:
                    bResult = true;
                    break;
            }

            return bResult;
        }

        /// <summary>
        /// Any failure, such as a missing key or Version value, or a non-numeric major part, ends
        /// in the empty catch and returns false.
        /// </summary>
        public static bool IsMdacCompatible()
        {
            RegistryKey regKey = null;
            int idxDLLVer, iMainVer;
            string sSubver, sMdacVer;
            bool bResult = false;

            try
            {
                // A missing key is thrown so that the catch below handles it with the other
                // failures.
                regKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\DataAccess", false);
                if (regKey == null)
                {
                    throw new ArgumentException();
                }

                sMdacVer = regKey.GetValue("Version") as string;
                // A version with no dot returns false.
                idxDLLVer = sMdacVer.IndexOf(".");
                if (idxDLLVer == -1)
                {
                    return bResult;
                }

                // Splits at the first dot. For example, "2.80.1022.3" gives major 2 and the rest
                // "80.1022.3".
                iMainVer = int.Parse(sMdacVer.Substring(0, idxDLLVer));
                sSubver = sMdacVer.Substring(idxDLLVer + 1);

                // Passes for a major version above 2, or for major 2 when the rest compares as a
                // string at or above "8". "80.1022.3" does, so 2.80 passes.
                if (iMainVer > 2 || ((iMainVer == 2) && (string.Compare(sSubver, "8") >= 0)))
                {
                    bResult = true;
                }
            }
            catch { }

            return bResult;
        }

        /// <summary>
        /// Queries WMI for the advanced SKUNAME property of SQL Server services and matches the
        /// given instance name.
        /// </summary>
        public static bool IsExpressInstalled(string instancename)
        {
            string svc;
            int pos;
            bool bIsInstalled = false;

            try
            {
                // Service type 1 narrows the query to the database engine service, and only the
                // SKUNAME property rows are returned.
                ManagementObjectSearcher q = new ManagementObjectSearcher("root\\Microsoft\\SqlServer\\ComputerManagement",
                                                                          string.Format("SELECT * FROM {0} WHERE SQLServiceType = 1 " +
                                                                                        " AND PropertyName = 'SKUNAME'",
                                                                                        "SqlServiceAdvancedProperty"));
                using (q)
                {
                    // With no matching rows, the result is false before the loop runs.
                    if (q.Get().Count == 0)
                    {
                        return false;
                    }

                    foreach (ManagementObject mo in q.Get())
                    {
                        // Named instances carry their name after '$'. For example,
                        // "mssql$sqlexpress" becomes "sqlexpress". A name with no '$' is compared
                        // whole.
                        svc = mo["ServiceName"].ToString().ToLowerInvariant();
                        pos = svc.IndexOf('$');
                        if (pos > -1)
                        {
                            svc = svc.Substring(pos + 1);
                        }

                        // Compared without regard to case. If several rows match, the last one
                        // decides the result.
                        if (Utils.EqualInvariantCultureIgnoreCase(svc, instancename))
                        {
                            switch (mo["PropertyName"].ToString())
                            {
                                case "SKUNAME":
                                    // The instance counts as Express only if its edition text
                                    // contains "Express Edition".
                                    bIsInstalled = mo["PropertyStrValue"].ToString().Contains("Express Edition");
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            catch (System.Security.SecurityException sse)
            {
                Logger.Instance.Error(SeagullMessage.MsgNum.IDM_REGLOCKEDSQLSRVNMETADATA, sse.Message);
            }
            catch (ManagementException me)
            {
                Logger.Instance.Error(SeagullMessage.MsgNum.IDM_SQLADVREGPROPNOTFOUND, me.Message);
            }

            // A security or WMI error is logged and gives false. Other exception types reach the
            // caller.
            return bIsInstalled;
        }

        /// <summary>
        /// Get the installed location of a named SQL Server datafiles or empty string if
        /// named instance isn't installed -- local only
        /// </summary>
        /// <param name="instancename">named instance component of server name</param>
        /// <returns>fully qualified path to mdf/ldf database files</returns>
        public static string GetLocalInstanceDataPath(string instancename)
        {
            // Stays empty when nothing matches or any registry read fails.
            string sauxPath = string.Empty;

            RegistryKey regKey = null;
            RegistryKey regKeyMSSQL = null;
            RegistryKey regSetup = null;

            string[] items;

            try
            {
                // A missing SQL Server root key throws here, and the outer catch turns that into
                // an empty result.
                regKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Microsoft SQL Server\\", false);
                if (regKey == null)
                {
                    throw new ArgumentException(BtStrings.IDS_NOSQLSERVERREGISTRY);
                }

                items = regKey.GetSubKeyNames();
                if (items.Length == 0)
                {
                    return sauxPath;
                }

                foreach (string s in items)
                {
                    // Only instance keys named with the "MSSQL." prefix are searched. The key's
                    // default value holds the instance name, and Setup\SQLDataRoot holds the data
                    // folder.
                    if (s.StartsWith("MSSQL."))
                    {
                        try
                        {
                            regKeyMSSQL = regKey.OpenSubKey(s.ToString(), false);
                            regSetup = regKey.OpenSubKey(s.ToString() + "\\Setup\\", false);
                            // On a match, the data root is taken and the loop ends.
                            if (Utils.EqualInvariantCultureIgnoreCase((string)regKeyMSSQL.GetValue(string.Empty),
                                                                      instancename))
                            {
                                sauxPath = (string)regSetup.GetValue("SQLDataRoot");
                                break;
                            }
                        }
                        catch { }
                        // Closes the per-instance keys before the next subkey is opened. An
                        // exception in the inner try is swallowed, and these closes still run.
                        regSetup.Close();
                        regKeyMSSQL.Close();
                    }
                }

                // The references are cleared after the loop so the cleanup below does not close
                // these keys again.
                regSetup = null;
                regKeyMSSQL = null;
                regKey.Close();
                regKey = null;
            }
            catch { }

            // Closes any key still open when an exception left the outer try early.
            if (regSetup != null)
            {
                regSetup.Close();
            }
            if (regKeyMSSQL != null)
            {
                regKeyMSSQL.Close();
            }
            if (regKey != null)
            {
                regKey.Close();
            }

            return sauxPath;
        }

        /// <summary>
        /// Returns "true" in lower case when the server accepts the connection and can switch to
        /// master. Otherwise it returns the exception's message, so callers must compare the result
        /// with the text "true".
        /// </summary>
        public static string ConnectLogDatabase(string connstr)
        {
            DbProviderFactory factory = null;
            DbConnection connection = null;

            string sresult = null;

            try
            {
                // The wizard's local host name is replaced by "(local)" before connecting.
                connstr = connstr.Replace(WizardConfiguration.LOCALHOST, "(local)");

                factory = DbProviderFactories.GetFactory("System.Data.SqlClient");
                if (factory == null)
                {
                    throw new NullReferenceException("Failed to get SQL Client");
                }

                connection = factory.CreateConnection();
                if (connection == null)
                {
                    throw new NullReferenceException("Failed to create connection");
                }

                // The connection is opened, moved to master to prove access, then closed. No
                // connection stays open.
                connection.ConnectionString = connstr;
                connection.Close();
                connection.Open();
                connection.ChangeDatabase("master");
                connection.Close();
                sresult = bool.TrueString.ToLowerInvariant();
            }
            catch (DbException dbex)
            {
                sresult = dbex.Message;
            }
            catch (COMException comex)
            {
                sresult = comex.Message;
            }
            catch (Exception ex)
            {
                sresult = ex.Message;
            }

            return sresult;
        }

        /// <summary>
        /// On success, fills three outputs: version by database name, and the names in server
        /// order, for databases that answer a version call; and every database name, lower-cased,
        /// marked true. It returns true on success, and also on an E_FAIL error, in which case the
        /// outputs hold whatever was gathered.
        /// </summary>
        public static bool ListDatabases(string connstr, out Dictionary<string, int> logdbnamehash, out List<string> logdbnamelist, out Dictionary<string, bool> dbnamehash)
        {
            DbProviderFactory factory;
            DbCommand command = null;
            DbConnection connection = null;
            DbDataAdapter adapter = null;
            DbParameter versionParam = null;
            DbParameter descriptionParam = null;

            DataTable dt = new DataTable();

            bool bresult = false;

            // Cleared first so the out parameters are assigned even if creating the collections
            // throws.
            logdbnamehash = null;
            logdbnamelist = null;
            dbnamehash = null;

            try
            {
                logdbnamehash = new Dictionary<string, int>();
                logdbnamelist = new List<string>();
                dbnamehash = new Dictionary<string, bool>();

                // Only a "data source=" value that uses the local host name is rewritten, and the
                // match is case-sensitive.
                connstr = connstr.Replace("data source=" + WizardConfiguration.LOCALHOST, "data source=(local)");

                // Pools are cleared so no pooled connection from an earlier attempt is reused.
                SqlConnection.ClearAllPools();
                factory = DbProviderFactories.GetFactory("System.Data.SqlClient");
                connection = factory.CreateConnection();
                connection.ConnectionString = connstr;

                command = connection.CreateCommand();
                // The first three characters of the product version are cast to a number. For
                // example, "9.00.1399" gives "9.0", which is 9, and "10.50.1600" gives "10.",
                // which is 10. Below 9, only that number comes back as one column; from 9 on,
                // sp_databases lists the databases.
                command.CommandText = @"
DECLARE @SQLVerNum decimal
SET @SQLVerNum = (SELECT CAST(LEFT(CONVERT(nvarchar, SERVERPROPERTY('productversion')), 3) as decimal))

IF (@SQLVerNum < 9)
	SELECT @SQLVerNum
ELSE
	EXEC [dbo].[sp_databases]";
                command.CommandType = CommandType.Text;
                connection.Open();
                connection.ChangeDatabase("master");

                //Adapter returns database list
                adapter = factory.CreateDataAdapter();
                adapter.SelectCommand = command;

                adapter.Fill(dt);
                // A single column means the server was below version 9. The DataException thrown
                // here is not one of the types caught below, so it reaches the caller.
                if (dt.Columns.Count == 1)
                {
                    //must be SQLServer 2000
                    Logger.Instance.Error(SeagullMessage.MsgNum.IDM_MODULE_UNAVAILABLE);
                    throw new DataException(SeagullMessage.GetDescription(SeagullMessage.MsgNum.IDM_MODULE_UNAVAILABLE));
                }

                // The same command is reused to call each database's version procedure, with an
                // integer version and a description of up to 100 characters as output parameters.
                versionParam = factory.CreateParameter();
                descriptionParam = factory.CreateParameter();

                versionParam.ParameterName = "@Version";
                versionParam.DbType = DbType.Int32;
                versionParam.Direction = ParameterDirection.Output;
                descriptionParam.ParameterName = "@DbDescription";
                descriptionParam.DbType = DbType.String;
                descriptionParam.Size = 100;
                descriptionParam.Direction = ParameterDirection.Output;

                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(versionParam);
                command.Parameters.Add(descriptionParam);

                //Execute stored procedure that returns version
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i].ItemArray.Length >= 1)
                    {
                        int iver = 0;
                        bool bok = false;
                        string sdesc = string.Empty;
                        string sdbname = dt.Rows[i][0] as string;
                        // Dictionary.Add throws ArgumentException if two names are equal after
                        // lower-casing. The catch below logs that case and the method returns
                        // false.
                        dbnamehash.Add(sdbname.ToLowerInvariant(), true);
                        // Doubles ']' so the name can sit inside the brackets of the procedure
                        // name. For example, a]b becomes [a]]b].
                        string squotedname = sdbname.Replace("]", "]]");

                        // Tries SpGetDBVersion first, then sp_GetDBVersion, and stops at the first
                        // call that returns a version.
                        for (int j = 0; (!bok) && j < 2; j++)
                        {
                            command.CommandText = (j == 0) ?
                                String.Format(cnsGetDbVersion02, squotedname) :
                                String.Format(cnsGetDbVersion01, squotedname);

                            //Execute procedure and handle output
                            try
                            {
                                command.ExecuteNonQuery();

                                // A null or DBNull version moves on to the next procedure name.
                                // Only a parsed version marks the database as a log database.
                                if (command.Parameters[0].Value != null && command.Parameters[0].Value != DBNull.Value)
                                {
                                    iver = int.Parse(command.Parameters[0].Value.ToString());
                                    bok = true;
                                }
                                else
                                {
                                    continue;
                                }

                                // The description is read but not used in the outputs.
                                if (command.Parameters[1].Value != null)
                                {
                                    sdesc = command.Parameters[1].Value.ToString();
                                }
                            }
                            catch (DbException) { }
                            catch (InvalidOperationException)
                            {
                                // An invalid operation is logged only when the second name also
                                // fails. A DbException, such as a database without either
                                // procedure, just skips that name.
                                if (j > 0)
                                {
                                    Logger.Instance.Error(SeagullMessage.MsgNum.IDM_PROCGETDBVERSIONFAILURE, sdbname);
                                }
                            }
                        } //for (idx...

                        // Databases where neither procedure gave a version stay out of both
                        // log-database outputs, but remain in dbnamehash.
                        if (bok)
                        {
                            logdbnamehash.Add(sdbname, iver);
                            logdbnamelist.Add(sdbname);
                        }

                    } //if (dt.Rows[i].ItemArray.Length >= 1)...
                } //for (idx...

                bresult = true;
            }
            catch (ArgumentException aex)
            {
                // Logged, and the method returns false.
                Logger.Instance.Error(SeagullMessage.MsgNum.IDM_CONSTRUCT_OBJ, aex.Message);
            }
            catch (DbException dbex)  //handle certain cases where access to master db is not allowed or ..
            {
                if (dbex.ErrorCode == E_FAIL)
                {
                    /// E_FAIL
                    /// This means that at this point we are connected and rights are not
                    /// an issue.  Only a few scenario would lead here during the wizard run
                    /// (i.e login does not have access rights for sp_databases, server services
                    /// have been paused, talking to a non Sql Server database etc)
                    bresult = true;
                }
                else
                {
                    // Every other database error is logged and rethrown as a DataException that
                    // holds the same message.
                    Logger.Instance.Error(SeagullMessage.MsgNum.IDM_SQLSVR_EXEC_EXCEPTION, dbex.Message);
                    throw new DataException(dbex.Message);
                }
            }
            catch (InvalidOperationException ioex)
            {
                // Adapter or connection state errors are logged, and the method returns false.
                Logger.Instance.Error(SeagullMessage.MsgNum.IDM_UNABLE_FILL_DATASET, ioex.Message);
            }
            catch (IndexOutOfRangeException idxex)
            {
                Logger.Instance.Error(SeagullMessage.MsgNum.IDM_SQLSVR_NAME_LIST_ACCESS, idxex.Message);
            }
            finally
            {
                command = null;

                // Runs on every exit path, including rethrows, so the connection is closed.
                if (connection != null)
                {
                    connection.Close();
                }
            }

            return bresult;
        }

        /// <summary>
        /// Open SQL connection from given Connection String (Standard or SQLServer OLE DB).  Optionally
        /// configure a transaction and return from the function in a database open state 
        /// </summary>
        /// <param name="sConnection">(Standard or SQLServer OLE DB)</param>
        /// <param name="bTransactional">set true to begin a transaction</param>
        /// <param name="command">open database command to use for backup/restore</param>
        /// <returns>database connection opened</returns>
        public static DbConnection PrepareConnection(string sConnection, bool bTransactional, out DbCommand command)
        {
            // Opens the connection and returns it along with a text command bound to it. The
            // caller owns both and must pass them to CleanupConnection.
            ProgressReporter reporter = ProgressReporter.Instance;

            DbConnection conn = null;
            bool bSucceeded = false;

            command = null;
            // A null or empty connection string gives a null connection and a null command without
            // trying to connect.
            if (string.IsNullOrEmpty(sConnection))
            {
                return conn;
            }

            try
            {
                DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.SqlClient");
                conn = factory.CreateConnection();
                conn.ConnectionString = sConnection;

                command = conn.CreateCommand();
                command.CommandType = CommandType.Text;

                conn.Open();

                // With a transaction, every statement run through the command belongs to it until
                // CleanupConnection commits or rolls it back.
                if (bTransactional)
                {
                    command.Transaction = conn.BeginTransaction();
                }
                else
                {
                    command.Transaction = null;
                }

                bSucceeded = true;
            }
            catch (Exception e)
            {
                string message = string.Format(BtStrings.IDS_ERROR_MESSAGE, e.Message);
                Logger.Instance.Error(message);
                reporter.IncreaseProgressBy(1, message);
            }
            finally
            {
                // On any failure, the partly made connection and command are rolled back and
                // disposed, so the caller gets null for both.
                if (!bSucceeded)
                {
                    CleanupConnection(conn, command, false);
                    conn = null;
                    command = null;
                }
            }

            return conn;
        }

        /// <summary>
        /// Returns false only for a null connection. Otherwise it returns true, even when the
        /// commit, rollback or close failed, because those errors are only logged and reported as
        /// progress.
        /// </summary>
        public static bool CleanupConnection(DbConnection connection, DbCommand command, bool bCommit)
        {
            if (connection == null)
            {
                return false;
            }

            ProgressReporter reporter = ProgressReporter.Instance;

            try
            {
                // The transaction is committed when bCommit is true, and rolled back otherwise. A
                // command without a transaction just has its connection closed.
                if (command != null && command.Transaction != null)
                {
                    if (bCommit)
                    {
                        command.Transaction.Commit();
                    }
                    else
                    {
                        command.Transaction.Rollback();
                    }
                }

                // Closing after the commit or rollback means the transaction has finished before
                // the connection goes away.
                connection.Close();
            }
            catch (Exception e)
            {
                string message = string.Format(BtStrings.IDS_ERROR_MESSAGE, e.Message);
                Logger.Instance.Error(message);
                reporter.IncreaseProgressBy(1, message);
            }
            finally
            {
                // The transaction, command and connection are disposed even if committing or
                // closing threw.
                if (command != null)
                {
                    if (command.Transaction != null)
                    {
                        command.Transaction.Dispose();
                    }

                    command.Dispose();
                }

                connection.Dispose();
            }

            // The connection and command cannot be used after this call.
            return true;
        }

        /// <summary>
        /// Runs the command's current text once. The block start and end lines only label the log
        /// and progress messages.
        /// </summary>
        public static bool ExecuteDBCommand(DbCommand command, int iBlockStart, int iBlockEnd)
        {
            ProgressReporter reporter = ProgressReporter.Instance;

            bool bSuccess = false;
            string uimessage = string.Empty;

            try
            {
                // The full SQL text is logged with its line range unless the reporter is in silent
                // mode.
                if (!reporter.SilentMode)
                {
                    string message = string.Format(BtStrings.IDS_EXECUTESQLSCRIPT + BtStrings.IDS_LINEBLOCK,
                                                   iBlockStart, iBlockEnd) + "\r\n" + command.CommandText;
                    Logger.Instance.Info(message);
                }

                // Returns true only if ExecuteNonQuery completes. Exception types not caught below
                // reach the caller.
                command.ExecuteNonQuery();
                bSuccess = true;
            }
            catch (ArgumentException argex)
            {
                // Argument errors are logged and reported with a general message and no line
                // range.
                uimessage = BtStrings.IDS_DBCMDERR;
                Logger.Instance.Error(uimessage, argex.Message);
                reporter.IncreaseProgressBy(1, uimessage);
            }
            catch (DbException dbex)
            {
                /// E_FAIL
                /// This means that at this point we are connected and rights are not
                /// an issue.  Only a few scenario would lead here during the wizard run
                /// (i.e login does not have access rights for sp_databases, server services
                /// have been paused, talking to a non Sql Server database etc)
                if (dbex.ErrorCode != E_FAIL)
                {
                    // An E_FAIL error returns false without being logged or reported. Any other
                    // database error is reported with the block's line range and the server's
                    // message.
                    uimessage = string.Format(BtStrings.IDS_DBCMDERR + " " + BtStrings.IDS_LINEBLOCK,
                                              iBlockStart, iBlockEnd);
                    Logger.Instance.Error(uimessage, dbex.Message);
                    reporter.IncreaseProgressBy(1, uimessage + dbex.Message);
                }
            }
            catch (InvalidOperationException ioex)
            {
                // Logged, and reported with the exception text added to the general message.
                uimessage = BtStrings.IDS_DBCMDERR + " " + ioex.Message;
                Logger.Instance.Error(BtStrings.IDS_DBCMDERR, ioex.Message);
                reporter.IncreaseProgressBy(1, uimessage);
            }

            // False means the block failed. Any transaction is left for the caller to commit or
            // roll back through CleanupConnection.
            return bSuccess;
        }

        /// <summary>
        /// Masks the password in the builder's full connection string.
        /// </summary>
        internal static string HidePassword(DbConnectionStringBuilder conn)
        {
            return HidePassword(conn.ConnectionString);
        }

        /// <summary>
        /// Only the first occurrence of the password key is masked, found without regard to case.
        /// The text is returned unchanged if the key is absent.
        /// </summary>
        internal static string HidePassword(string sConnection)
        {
            StringBuilder builder = new StringBuilder(sConnection);
            // Found as a substring, so the key can also match inside a longer keyword.
            int idx = sConnection.IndexOf(WizardConfiguration.PASSWORD, StringComparison.OrdinalIgnoreCase);
            if (idx == -1)
            {
                return sConnection;
            }

            // Moves past the key and any whitespace after it. The following character is then
            // skipped as the '=' sign.
            idx += WizardConfiguration.PASSWORD.Length;
            while (idx < builder.Length && char.IsWhiteSpace(builder[idx]))
            {
                idx += 1;
            }

            //skip = sign
            idx += 1;
            // Each character up to the next whitespace or ';' becomes '*'. For example,
            // "=abc;Next" becomes "=***;Next", so the password's length stays visible.
            while (idx < builder.Length && !char.IsWhiteSpace(builder[idx]) && builder[idx] != ';')
            {
                builder[idx++] = '*';
            }

            return builder.ToString();
        }
    }
}
