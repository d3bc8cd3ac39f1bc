/*
 * Defines queued work items that run on a WaitCallback and record whether they succeeded, what
 * exception they raised, and how many retries they have used. CallbackMethod wraps the subclass's
 * Execute. On failure it clears caches and logs, unless the failure repeats a broken-connection
 * error while already retrying; then it disposes the item's connection and puts the item into
 * retry mode. Connection-broken failures neither use up the retry limit nor end retrying. The two
 * concrete items each write one message-log row and its message string to the database, and return
 * success without writing when a row with the same message GUID already exists.
 */
using System;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using System.Threading;
using System.Runtime.InteropServices;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.BtStringResources;


namespace Seagull.BtSystem.Server
{
    #region 
    /// <summary>
    /// Each method object must be marked Serializable
    /// 
    /// NOTE: never ever put a method in here with a final return statement as all returns
    /// must pass through CommandProcessor.RetryLimitExceeded() to see if a return is truly
    /// fatal. If there can ever be an final return statement in a method object, the command 
    /// queue return mechanism needs to be modified to call a virtual method in the
    /// method object which as was the default return or performed the final check. Which
    /// method is really up to the method object author but they would need to convey their
    /// decision to the queue author. The only reason we have this mechanism today is 
    /// that the commant queue cannot allocate memory, and this is the best means of 
    /// deciding the retry count to use -- how can multiple user objects each with 
    /// their own retry count be supported by the single Command[] object in a mechanism
    /// which cannot allocate ???
    /// </summary>
    #endregion
    #region
    [Serializable]
    public abstract class BaseUserWorkItem : IUserWorkItem
    {
        // statics //
        private const int cnDefaultRetryLimit = 1;

        /// <summary>
        /// Estimated payload size in bytes for the item, computed by each subclass from its string
        /// and GUID fields.
        /// </summary>
        public abstract int DataSize { get; }
        /// <summary>
        /// Prepended to every message written by LogErrorMessage, so each subclass names what
        /// failed.
        /// </summary>
        public abstract string MessagePrefix { get; }

        // abstract methods //
        protected abstract bool Execute(object stateInfo);

        // virtual methods //
        protected BaseUserWorkItem()
        { }

        /// <summary>
        /// Set by the last CallbackMethod run: true only when Execute returned true without
        /// throwing.
        /// </summary>
        public bool Complete
        {
            get { return m_complete; }
        }

        /// <summary>
        /// True while the item has failed at least once and may still be retried.
        /// </summary>
        public bool IsInRetryMode
        {
            get { return m_retryMode && !RetryLimitExceeded; }
        }

        public int RetryCount
        {
            get { return m_numRetries; }
        }

        public int RetryLimit
        {
            get { return m_retryLimit; }
            set { m_retryLimit = value; }
        }

        public TimeSpan RetryTimeout
        {
            get { return m_retryTimeout; }
            set { m_retryTimeout = value; }
        }

        /// <summary>
        /// Rules: an item never put in retry mode counts as exceeded. A broken-connection error
        /// never counts as exceeded. Otherwise the limit is passed when retries exceed RetryLimit.
        /// With the default limit of 1, the first failure gives 1 &gt; 1, false, so the item may
        /// retry; the second gives 2 &gt; 1, true.
        /// </summary>
        public bool RetryLimitExceeded
        {
            get
            {
                if(!m_retryMode)
                    return true;

                //Retry in this case defeats the purpose of using connection pooling
                //Its only cost is log space but it ignores an Open failure on the  
                //next attempt.
                if(EntityException.IsConnectionBroken(m_opException))
                    return false;

                return m_numRetries > m_retryLimit;
            }
        }

        public System.Exception OpException
        {
            get { return m_opException; }
        }

        /// <summary>
        /// stateInfo must be a object of class derived from this class
        /// </summary>
        public void CallbackMethod(object stateInfo)
        {
            // Runs Execute and turns its outcome into Complete and OpException; exceptions never
            // leave this method.
            try
            {
                // Cleared before each run so OpException reflects only the current attempt.
                m_opException = null;
                m_complete = Execute(stateInfo);
            }
            catch(Exception ex)
            {
                // Logging is skipped only when the item was already retrying and the new error is
                // a broken connection that matches the previous SQL error. IsInRetryMode is read
                // before EnterRetryMode runs for this failure, so the first failure is always
                // logged; repeats of the same broken-connection error are logged once.
                m_complete = false;
                m_opException = ex;

                //clear the cache first, the we log the exception
                //because the database engine updates same data .NE. clear same data .NE. update fail
                if(!IsInRetryMode
                    || !EntityException.IsConnectionBroken(m_opException)
                    || !EntityException.IsSameSqlException(m_opPrevException, m_opException))
                {
                    // Caches are cleared before logging, because logging may write to the same
                    // database whose cached state may no longer match.
                    DataServiceSingleton.ClearAllCaches();
                    LogException();
                }
                // Kept so the next failure can be compared against this one.
                m_opPrevException = m_opException;
            }
            finally
            {
                //This returns the connection back to the pool so it doesn't leak
                if(m_connection != null)
                {
                    // Disposed after every run, success or failure, and nulled so the next Execute
                    // opens a fresh connection.
                    m_connection.Dispose();
                    m_connection = null;
                }
                // Any incomplete run, including one where Execute returned false without throwing,
                // enters retry mode.
                if(!m_complete)
                    EnterRetryMode();
            }
        }

        /// <summary>
        /// Routes OpException to one trace target: schema-version errors to the non-database trace,
        /// logged only while DbSchemaVersion reports none logged yet; deadlocks to a warning when
        /// the deadlock reporter accepts them; everything else as an error. The database trace is
        /// used only when the connection is intact and the exception is marked for database
        /// logging.
        /// </summary>
        public virtual void LogException()
        {
            if(m_opException == null)
                return;

            DbSchemaVersionException dbVera = m_opException as DbSchemaVersionException;

            if(dbVera != null)
            {
                if(!DbSchemaVersion.ErrorsLogged)
                {
                    DataServiceTrace.TraceErrorNoDb(MsgNum.IDS_INCOMPATIBLE_SYSTEM_MAINTENANCE_DATABASE, DataServiceTrace.CategoryBtSystemService, dbVera);
                    DbSchemaVersion.IncrLogCount();
                }
                return;
            }

            // Deadlocks are handled the same way in both branches; ReportDeadlock's return value
            // decides whether a warning is written, so not every deadlock produces a trace.
            DbDeadlockReporter deadlockReporter = DbDeadlockReporter.Instance;

            if(!EntityException.IsConnectionBroken(m_opException) && EntityException.IsLogToDb(m_opException))
            {
                if(deadlockReporter.IsDeadlockException(m_opException))
                {
                    if(deadlockReporter.ReportDeadlock(m_opException))
                        DataServiceTrace.TraceWarning(MsgNum.IDS_DB_DEADLOCK_WARNING, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_DB_DEADLOCK);
                    return;
                }
                DataServiceTrace.TraceError(MsgNum.IDS_WORKER_THREAD_EXCEPTION, DataServiceTrace.CategoryBtSystemService, m_opException);
                return;
            }

            // Reached when the connection is broken or the exception is not for database logging,
            // so only the NoDb trace calls are used from here on.
            if(deadlockReporter.IsDeadlockException(m_opException))
            {
                if(deadlockReporter.ReportDeadlock(m_opException))
                    DataServiceTrace.TraceWarningNoDb(MsgNum.IDS_DB_DEADLOCK_WARNING, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_DB_DEADLOCK);
                return;
            }
            DataServiceTrace.TraceErrorNoDb(MsgNum.IDS_WORKER_THREAD_EXCEPTION_NO_DB, DataServiceTrace.CategoryBtSystemService, m_opException);
        }

        /// <summary>
        /// Writes MessagePrefix plus the message, using the database trace when allowed and falling
        /// back to the non-database trace if that write throws.
        /// </summary>
        public virtual void LogErrorMessage(string sMessage)
        {
            if(EntityException.IsConnectionBroken(m_opException) || !EntityException.IsLogToDb(m_opException))
            {
                DataServiceTrace.TraceErrorNoDb(MsgNum.IDS_WORKER_THREAD_TRACE_ERROR, MessagePrefix + sMessage);
                return;
            }
            try
            {
                DataServiceTrace.TraceError(MsgNum.IDS_WORKER_THREAD_TRACE, DataServiceTrace.CategoryBtSystemService, MessagePrefix + sMessage);
            }
            catch(Exception)
            {
                DataServiceTrace.TraceErrorNoDb(MsgNum.IDS_WORKER_THREAD_TRACE_ERROR_2, MessagePrefix + sMessage);
            }
        }

        /// <summary>
        /// Returns the bound CallbackMethod, so a thread pool passes its state object straight to
        /// Execute.
        /// </summary>
        public System.Threading.WaitCallback GetCallback()
        {
            return CallbackMethod;
        }

        // support //
        protected virtual void EnterRetryMode()
        {
            // Broken connections set retry mode without counting a retry, so a dropped database
            // connection never uses up RetryLimit.
            m_retryMode = true;

            if(!EntityException.IsConnectionBroken(m_opException))
                ++m_numRetries;
        }

        protected virtual void CancelRetryMode()
        {
            m_retryMode = false;
        }

        /// <summary>
        /// Connection and exceptions are excluded from serialization; the completion flag, retry
        /// flags and counters are serialized with the item.
        /// </summary>
        [NonSerialized]
        protected EntityConnection m_connection;

        [NonSerialized]
        protected Exception m_opException;

        [NonSerialized]
        protected Exception m_opPrevException;

        protected System.Boolean m_complete;
        protected System.Boolean m_retryMode;

        /// <summary>
        /// Default limit of 1 allows one retry after the first failure; RetryLimit can change it.
        /// </summary>
        protected int m_retryLimit = cnDefaultRetryLimit;
        /// <summary>
        /// Per-item retry wait, 500 ms by default; this class only stores it.
        /// </summary>
        protected TimeSpan m_retryTimeout = TimeSpan.FromMilliseconds(500.0);
        protected int m_numRetries;
    }
    #endregion

    #region
    /// <summary>
    /// Carries one trace message as plain fields and saves it as a message-log row with its text
    /// stored in the message-strings table.
    /// </summary>
    [Serializable]
    internal class TraceMessageWorkItem : BaseUserWorkItem
    {
        // private variables //
        private Guid m_instanceGuid = Guid.Empty;
        private Guid m_messageGuid;
        private string m_text;
        private string m_appName;
        private string m_appVersion;
        /// <summary>
        /// Defaults used when the sender sets no severity, type or response; Execute resolves each
        /// to a string resource ID.
        /// </summary>
        private string m_severity = "Information";
        private string m_type = "Miscellaneous";
        private string m_response = "Ignore";
        private MsgNum m_id;
        private int m_appVersionId;
        private int m_appVersionMajor;
        private int m_appVersionMinor;
        private int m_appVersionBuild;
        private int m_instancePid;
        private DateTime m_dateTime;
        private DateTime m_utc;

        public Guid MessageGuid
        {
            get { return m_messageGuid; }
            set { m_messageGuid = value; }
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public MsgNum Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string AppName
        {
            get { return m_appName; }
            set { m_appName = value; }
        }

        public int AppVersionId
        {
            get { return m_appVersionId; }
            set { m_appVersionId = value; }
        }

        public string AppVersion
        {
            get { return m_appVersion; }
            set { m_appVersion = value; }
        }

        public int AppVersionMajor
        {
            get { return m_appVersionMajor; }
            set { m_appVersionMajor = value; }
        }

        public int AppVersionMinor
        {
            get { return m_appVersionMinor; }
            set { m_appVersionMinor = value; }
        }

        public int AppVersionBuild
        {
            get { return m_appVersionBuild; }
            set { m_appVersionBuild = value; }
        }

        public int InstancePid
        {
            get { return m_instancePid; }
            set { m_instancePid = value; }
        }

        public Guid InstanceGuid
        {
            get { return m_instanceGuid; }
            set { m_instanceGuid = value; }
        }

        public string Severity
        {
            get { return m_severity; }
            set { m_severity = value; }
        }

        public string Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public string Response
        {
            get { return m_response; }
            set { m_response = value; }
        }

        public DateTime MessageDateTime
        {
            get { return m_dateTime; }
            set { m_dateTime = value; }
        }

        public DateTime UTC
        {
            get { return m_utc; }
            set { m_utc = value; }
        }

        /// <summary>
        /// stateInfo is expected to be the item itself (or another TraceMessageWorkItem); a null or
        /// different type is reported through LogErrorMessage and the run counts as incomplete. All
        /// reads and writes go through a connection created here, which CallbackMethod disposes.
        /// </summary>
        protected override bool Execute(object stateInfo)
        {
            TraceMessageWorkItem cargs = stateInfo as TraceMessageWorkItem;

            if(cargs == null)
            {
                CancelRetryMode();

                LogErrorMessage("NULL command arguments");
                return false;
            }

            m_connection = EntityFactory.CreateConnection(true);

            // test to see if it's already present //
            MessageLogEntity ml = EntityFactory.CreateEntity<MessageLogEntity>(m_connection);
            bool isNew = false;
            ml.GUID = cargs.MessageGuid;

            // A row with this message GUID already exists, so a repeated or retried item finishes
            // as complete without writing a duplicate.
            if(Utils.IsValidID(ml.LookupKey(true, true)))
            {
                return true;
            }

            MessageStringsEntity ms = EntityFactory.CreateEntity<MessageStringsEntity>(m_connection);
            // Message text is keyed by a SHA1-based secondary key, so identical texts can share
            // one message-strings row.
            ms.SecondaryKey = SHA1Key.GenerateKey(cargs.Text);
            ms.FlagSelectedForSubKey(true);
            ms.Text = cargs.Text;

            StringResourceCache stringCache = StringResourceCache.Instance;
            ApplicationCache applicationCache = ApplicationCache.Instance;

            // Lookups of severity, category, response, application and server IDs run before the
            // transaction opens.
            ml.GUID = cargs.MessageGuid;
            ml.Number = (int)cargs.Id;
            ml.EventDateTime = cargs.MessageDateTime.Ticks;
            ml.UTC = cargs.UTC.Ticks;
            ml.InstanceId = cargs.InstancePid;
            ml.InstanceGUID = cargs.InstanceGuid;
            ml.SeverityStringID = stringCache.FindId(EResourceCategories.eSeverityResources, cargs.Severity, m_connection);
            ml.CategoryStringID = stringCache.FindId(EResourceCategories.eCategoryResources, cargs.Type, m_connection);
            ml.ResponseStringID = stringCache.FindId(EResourceCategories.eResponseResources, cargs.Response, m_connection);
            ml.ApplicationID = applicationCache.FindId(cargs.AppName, cargs.AppVersion, cargs.AppVersionId, cargs.AppVersionMajor, cargs.AppVersionMinor, cargs.AppVersionBuild, m_connection);
            ml.ServerID = ServerInfo.GetId(false, m_connection);

            // String row and log row are written in one transaction, the string first, because the
            // log row stores the string ID it produces.
            m_connection.BeginTransaction();
            // eSaveNewOnly saves the string only when it is new; isNew reports which case
            // happened, and StringId is read afterwards either way.
            ms.SaveEntityUnique(ESaveMode.eSaveNewOnly, ref isNew);
            ml.MessageStringID = ms.StringId;
            ml.Save();
            m_connection.CommitTransaction();
            return true;
        }

        public override int DataSize
        {
            get
            {
                // Size is 2 × 16-byte GUID + 2 bytes per UTF-16 char of the six strings + 24.
                // Example: 10-char text, 4-char app name, 3-char version and the default severity,
                // type and response (11, 13 and 6 chars) give 47 chars, so 32 + 94 + 24 = 150.
                // Text, AppName and AppVersion must be set, or the getter throws.
                return 2 * Marshal.SizeOf(m_messageGuid)
                    + 2 * (m_text.Length + m_appName.Length + m_appVersion.Length + m_severity.Length + m_type.Length + m_response.Length)
                    + 24;
            }
        }

        public override string MessagePrefix
        {
            get { return BtStrings.IDS_A_MESSAGE_COULD_NOT_BE_LOGGED_DUE_TO_THE_FOLLOWING_ERROR + ": "; }
        }

        /// <summary>
        /// Replaces the base routing: schema errors are logged once as in the base class, and every
        /// other failure goes to TraceDataEventLog as a composite message, with no deadlock or
        /// database-trace branch.
        /// </summary>
        public override void LogException()
        {
            if(m_opException == null)
                return;

            DbSchemaVersionException dbVera = m_opException as DbSchemaVersionException;

            if(dbVera != null)
            {
                if(!DbSchemaVersion.ErrorsLogged)
                {
                    DataServiceTrace.TraceErrorNoDb(MsgNum.IDS_COULD_NOT_LOG_SYSTEM_MESSAGE, DataServiceTrace.CategoryBtSystemService, dbVera);
                    DbSchemaVersion.IncrLogCount();
                }
            }
            else
            {
                DataServiceTrace.TraceDataEventLog(MsgNum.IDS_COULD_NOT_LOG_SYSTEM_MESSAGE_TO_DATABASE, System.Diagnostics.EventLogEntryType.Error,
                    DataServiceTrace.ExceptionCompositeMessage(m_opException));
            }
        }
    }
    #endregion

    #region tracer support
    /// <summary>
    /// Carries one message as serialized XML plus local and UTC timestamps, and stores it as a
    /// message-log row; the other message fields come from parsing the XML.
    /// </summary>
    [Serializable]
    internal class MessageXmlWorkItem : BaseUserWorkItem
    {
        private string m_xml;
        private DateTime m_dateTime;
        private DateTime m_utc;

        public string Xml
        {
            get { return m_xml; }
            set { m_xml = value; }
        }

        public DateTime MessageDateTime
        {
            get { return m_dateTime; }
            set { m_dateTime = value; }
        }

        public DateTime UTC
        {
            get { return m_utc; }
            set { m_utc = value; }
        }

        /// <summary>
        /// Same contract as the other Execute: stateInfo must be a MessageXmlWorkItem, duplicates
        /// by GUID return true without writing, and the connection is disposed by CallbackMethod.
        /// </summary>
        protected override bool Execute(object stateInfo)
        {
            MessageXmlWorkItem cargs = stateInfo as MessageXmlWorkItem;

            if(cargs == null)
            {
                CancelRetryMode();

                LogErrorMessage("NULL command arguments");
                return false;
            }
            // XML is parsed before any connection opens, so malformed XML fails the run without
            // touching the database.
            XmlMessage xm = XmlMessage.Deserialize(cargs.Xml);

            m_connection = EntityFactory.CreateConnection(true);
            // test to see if it's already present //
            MessageLogEntity ml = EntityFactory.CreateEntity<MessageLogEntity>(m_connection);
            ml.GUID = xm.Guid;

            if(Utils.IsValidID(ml.LookupKey(true, true)))
            {
                return true;
            }
            MessageStringsEntity ms = EntityFactory.CreateEntity<MessageStringsEntity>(m_connection);
            StringResourceCache stringCache = StringResourceCache.Instance;
            MessageStringCache messageCache = MessageStringCache.Instance;
            ApplicationCache applicationCache = ApplicationCache.Instance;

            ml.GUID = xm.Guid;
            ml.Number = xm.Id;
            ml.EventDateTime = cargs.MessageDateTime.Ticks;
            ml.UTC = cargs.UTC.Ticks;
            ml.InstanceId = xm.AppInstancePid;
            ml.InstanceGUID = xm.AppInstanceGuid;
            // Unlike TraceMessageWorkItem, the transaction starts before the ID lookups, so
            // lookups that write new rows commit or fail together with the log row.
            m_connection.BeginTransaction();
            ml.SeverityStringID = stringCache.FindId(EResourceCategories.eSeverityResources, xm.Severity, m_connection);
            ml.CategoryStringID = stringCache.FindId(EResourceCategories.eCategoryResources, xm.Category, m_connection);
            ml.ResponseStringID = stringCache.FindId(EResourceCategories.eResponseResources, xm.Response, m_connection);
            // Empty or null application names are replaced by the unknown-name resource string
            // before the application ID lookup.
            if(string.IsNullOrEmpty(xm.AppName))
                xm.AppName = BtStrings.IDS_UNKNOWN;
            ml.ApplicationID = applicationCache.FindId(xm.AppName, xm.AppVersion, xm.AppVersionId, xm.AppVersionMajor, xm.AppVersionMinor, xm.AppVersionBuild, m_connection);
            ml.ServerID = ServerInfo.GetId(true, m_connection);

            // MessageStringCache resolves the text to a string ID, using the fresh entity ms for
            // the lookup or insert.
            ml.MessageStringID = messageCache.FindId(xm.Text, ms);
            ml.Save();
            m_connection.CommitTransaction();
            
            return true;
        }

        public override int DataSize
        {
            // Two bytes per UTF-16 character of the XML; a 500-character payload reports 1000. Xml
            // must be set, or the getter throws.
            get { return 2 * m_xml.Length; }
        }

        public override string MessagePrefix
        {
            get { return BtStrings.IDS_CANNOT_LOG_XML_MESSAGE + ": "; }
        }
    }
    #endregion
}
