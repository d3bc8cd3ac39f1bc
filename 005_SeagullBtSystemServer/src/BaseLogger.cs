/*
 * Base for objects that look up, store or update print-job data through the entity layer and log
 * database failures. Callers first supply context: the XML response, the submission or summary,
 * the connection and the main entity. They then call Lookup, Store or Update. Each of these runs
 * its PopulateEntitiesFor hook and, only if the hook returns true, runs the matching Operation,
 * either directly or wrapped in SafeOperation. SafeOperation records a thrown exception, lets
 * HandleException roll back, clear caches and log, then keeps that exception as the previous one
 * so a repeat failure can be recognised. In this base the hooks return true and the operations
 * return false, so subclasses must override them.
 */
using System;
using System.Data;

using Seagull.BtSystem;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Diagnostics;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Because of the NonSerialized markers, only the transactional flag, the print job ID, the
	/// retry flag and the message prefix survive serialization. All the XML, entity, connection and
	/// exception references come back null.
	/// </summary>
	[Serializable]
    abstract class BaseLogger
	{
        #region Private members

        [NonSerialized]
        protected XmlResponse                   m_xmlResponse;
        [NonSerialized]
        protected ResponseCommandPrint          m_xmlSubmission;
        [NonSerialized]
        protected ResponseCommandPrintPrintDataSummary  m_xmlSummary;
        [NonSerialized]
        protected BaseDataEntity                m_mainEntity;
        [NonSerialized]
        protected EntityConnection              m_connection;
        /// <summary>
        /// This holds the exception most recently caught by SafeOperation. HandleException,
        /// IsDbConnectionBroken, IsDuplicateInsertAttempt and LogErrorMessage all read it, and
        /// Reset clears it.
        /// </summary>
        [NonSerialized]
        protected Exception                     m_opException;
        /// <summary>
        /// This is the exception from the previous failed SafeOperation. HandleException compares
        /// it against the current one to suppress repeat logging. Reset does not clear it.
        /// </summary>
        [NonSerialized]
        protected Exception                     m_opPrevException;
        protected bool                          m_bTransactional = true;
        /// <summary>
        /// int.MinValue means no print job ID has been assigned yet. Reset returns it to this
        /// value.
        /// </summary>
        protected int                           m_printJobID = int.MinValue;
        protected bool                          m_bRetry = false;   // Retrying operation
        protected string                        m_messagePrefix = String.Empty;

        #endregion

        #region Properties

        // ------------------------------------------------------------------------------
        public XmlResponse XMLResponse
        {
            get { return m_xmlResponse; }
            set { m_xmlResponse = value; }
        }

        // ------------------------------------------------------------------------------
        public ResponseCommandPrint Submission
        {
            get { return m_xmlSubmission; }
            // Setting Submission recomputes Summary from its PrintData, or clears it when there is
            // none. Assigning Summary afterwards overrides that value.
            set
            {
                m_xmlSubmission = value;
                if ((m_xmlSubmission != null) && (m_xmlSubmission.PrintData != null))
                    m_xmlSummary = m_xmlSubmission.PrintData.Summary;
                else
                    m_xmlSummary = null;
            }
        }

        // ------------------------------------------------------------------------------
        public ResponseCommandPrintPrintDataSummary Summary
        {
            get { return m_xmlSummary; }
            set { m_xmlSummary = value; }
        }

        // ------------------------------------------------------------------------------
        public BaseDataEntity MainEntity
        {
            get { return m_mainEntity; }
            set { m_mainEntity = value; }
        }

        // ------------------------------------------------------------------------------
        public EntityConnection Connection
        {
            get { return m_connection; }
            set { m_connection = value; }
        }

        // ------------------------------------------------------------------------------
        public bool IsTransactional
        {
            get { return m_bTransactional; }
            set { m_bTransactional = value; }
        }

        // ------------------------------------------------------------------------------
        public int PrintJobID
        {
            get { return m_printJobID; }
            set { m_printJobID = value; }
        }

        // ------------------------------------------------------------------------------
        public Exception OpException
        {
            get { return m_opException; }
        }

        // ------------------------------------------------------------------------------
        public bool IsRetry
        {
            get { return m_bRetry; }
            set { m_bRetry = value; }
        }

        // ------------------------------------------------------------------------------
        public string MessagePrefix
        {
            get { return m_messagePrefix; }
            set { m_messagePrefix = value; }
        }

		#endregion

		#region Delegates

		// ------------------------------------------------------------------------------
		protected delegate bool EntityOperation(object clientData);

		#endregion

		#region Constructors

		// ------------------------------------------------------------------------------
        public BaseLogger()
		{
		}

        // ------------------------------------------------------------------------------
        public BaseLogger(XmlResponse xmlResponse)
        {
            m_xmlResponse = xmlResponse;
        }

        // ------------------------------------------------------------------------------
        public BaseLogger(ResponseCommandPrint submission)
        {
            // Summary is filled only when both the submission and its PrintData exist. Otherwise
            // it keeps its null default.
            m_xmlSubmission = submission;

            if ((submission != null) && (submission.PrintData != null))
                m_xmlSummary = submission.PrintData.Summary;
        }

        // ------------------------------------------------------------------------------
        public BaseLogger(ResponseCommandPrintPrintDataSummary summary)
        {
            m_xmlSummary = summary;
        }

        // ------------------------------------------------------------------------------
        public BaseLogger(BaseLogger parent)
        {
            // The child shares the parent's context objects and print job ID. Its transactional
            // flag, retry flag, message prefix and exceptions start at their defaults (true,
            // false, empty, null) and are not copied.
            m_xmlResponse = parent.m_xmlResponse;
            m_xmlSubmission = parent.m_xmlSubmission;
            m_xmlSummary = parent.m_xmlSummary;
            m_mainEntity = parent.m_mainEntity;
            m_connection = parent.m_connection;
            m_printJobID = parent.m_printJobID;
        }

        #endregion

		#region Virtual methods

        // ------------------------------------------------------------------------------
        public virtual bool Lookup(bool bHandleExceptions)
        {
            // A false return from the populate hook aborts before any database work. With
            // bHandleExceptions false, exceptions reach the caller and m_opException is not set.
            if (!PopulateEntitiesForLookup())
                return false;

            if (bHandleExceptions)
                return SafeOperation(LookupOperation, null);
            else
                return LookupOperation(null);
        }

        // ------------------------------------------------------------------------------
        public virtual bool Store(bool bHandleExceptions)
        {
            if (!PopulateEntitiesForStore())
                return false;

            if (bHandleExceptions)
                return SafeOperation(StoreOperation, null);
            else
                return StoreOperation(null);
        }

        // ------------------------------------------------------------------------------
        public virtual bool Update(bool bHandleExceptions)
        {
            if (!PopulateEntitiesForUpdate())
                return false;

            if (bHandleExceptions)
                return SafeOperation(UpdateOperation, null);
            else
                return UpdateOperation(null);
        }

        // ------------------------------------------------------------------------------
        public virtual bool CreateEntities()
        {
			return true;
		}

		// ------------------------------------------------------------------------------
        public virtual bool IsDbConnectionBroken()
        {
			// This reflects only the last exception SafeOperation caught. Failures from calls made
			// with bHandleExceptions false are not seen here.
			return EntityException.IsConnectionBroken(m_opException);
		}

		// ------------------------------------------------------------------------------
		public virtual bool IsDuplicateInsertAttempt()
		{
			return EntityException.IsDuplicateRecord(m_opException);
		}

		// ------------------------------------------------------------------------------
		public virtual void Reset()
		{
			// Reset leaves m_opPrevException, the transactional flag, the retry flag and the
			// message prefix untouched, so these carry over when the instance is reused.
			m_xmlResponse = null;
			m_xmlSubmission = null;
			m_xmlSummary = null;
			m_mainEntity = null;
			m_connection = null;
			m_opException = null;
			m_printJobID = int.MinValue;
		}

		// ------------------------------------------------------------------------------
		public virtual int DataSize()
		{
            // For example, a 5-character prefix gives 5 + 10 = 15. Subclasses extend this value
            // with their own fields.
            return 5 + (2 * MessagePrefix.Length) /* each character is 2 bytes in dotnet */;
        }

		#endregion

		#region Protected methods

		// ------------------------------------------------------------------------------
        protected virtual bool PopulateEntitiesForLookup()
        {
            // The default populate hooks accept, so an override is needed only when entities must
            // be prepared first.
            return true;
        }

		// ------------------------------------------------------------------------------
        protected virtual bool PopulateEntitiesForStore()
        {
            return true;
        }

		// ------------------------------------------------------------------------------
        protected virtual bool PopulateEntitiesForUpdate()
        {
            return true;
        }

		// ------------------------------------------------------------------------------
        protected virtual bool LookupOperation(object clientData)
        {
			// The default operations report failure. A subclass that skips overriding one gets
			// false from the matching public call.
			return false;
		}

		// ------------------------------------------------------------------------------
        protected virtual bool StoreOperation(object clientData)
        {
            return false;
        }

		// ------------------------------------------------------------------------------
        protected virtual bool UpdateOperation(object clientData)
        {
            return false;
        }

		// ------------------------------------------------------------------------------
        protected virtual bool SafeOperation(EntityOperation op, object clientData)
        {
            // If the operation throws, the result stays false.
            bool result = false;
            try
            {
                result = op(clientData);
            }
            catch (Exception exc)
            {
                // The exception is recorded before HandleException, which reads it. It is copied
                // into m_opPrevException only afterwards, so during handling the previous field
                // still holds the earlier failure for comparison.
                m_opException = exc;
                HandleException();
                m_opPrevException = m_opException;
            }

            return result;
        }

		// ------------------------------------------------------------------------------
        protected virtual void HandleException()
        {
            // A rollback is attempted only when the connection has an open transaction.
            if (m_connection != null && m_connection.Transaction != null)
                m_connection.RollbackTransaction();

			// All caches are cleared after every handled failure, so cached items are reloaded
			// rather than trusted after an aborted operation.
			DataServiceSingleton.ClearAllCaches();

            // A schema version mismatch is logged without the database, and only while
            // DbSchemaVersion.ErrorsLogged is false; IncrLogCount records that it was logged. The
            // method then returns, skipping the deadlock and general logging below.
            DbSchemaVersionException se = m_opException as DbSchemaVersionException;
            if (se != null)
            {
                if (!DbSchemaVersion.ErrorsLogged)
                {
                    DataServiceTrace.TraceErrorNoDb(MsgNum.BT_SERVICE_ERROR_10086,
                                                    DataServiceTrace.CategoryBtSystemService, se);
                    DbSchemaVersion.IncrLogCount();
                }

                return;
            }

            DbDeadlockReporter reporter = DbDeadlockReporter.Instance;

            // handle the exception by trying to log it
            bool bConnBroken = IsDbConnectionBroken();
            // Logging is skipped only when the connection is broken and this is the same SQL
            // exception as last time. For example, a second identical broken-connection error is
            // silent, while a new error, or any error on a working connection, is logged.
            if (!bConnBroken || !EntityException.IsSameSqlException(m_opPrevException, m_opException))
            {
                // The database-backed trace is used only when the connection is intact and the
                // exception is one EntityException allows to be logged to the database. Otherwise
                // the NoDb variants below are used.
                if (!bConnBroken && EntityException.IsLogToDb(m_opException))
                {
                    // A deadlock produces a warning only when ReportDeadlock returns true. Any
                    // other error is traced as an error.
                    if (reporter.IsDeadlockException(m_opException))
                    {
                        if (reporter.ReportDeadlock(m_opException))
                        {
                            DataServiceTrace.TraceWarning(MsgNum.BT_SERVICE_WARNING_10148,
                                                          DataServiceTrace.CategoryBtSystemService,
                                                          BtStrings.IDS_DB_DEADLOCK);
                        }
                    }
                    else
                    {
                        DataServiceTrace.TraceError(MsgNum.BT_SERVICE_ERROR_10060,
                            DataServiceTrace.CategoryBtSystemService, m_opException);
                    }
                }
                else
                {
                    // This branch mirrors the one above but writes through the NoDb trace calls,
                    // since the database may be unreachable.
                    if (reporter.IsDeadlockException(m_opException))
                    {
                        if (reporter.ReportDeadlock(m_opException))
                        {
                            DataServiceTrace.TraceWarningNoDb(MsgNum.BT_SERVICE_WARNING_10148,
                                                          DataServiceTrace.CategoryBtSystemService,
                                                          BtStrings.IDS_DB_DEADLOCK);
                        }
                    }
                    else
                    {
                        DataServiceTrace.TraceErrorNoDb(MsgNum.BT_SERVICE_ERROR_10061,
                           DataServiceTrace.CategoryBtSystemService, m_opException);
                    }
                }
            }
        }

		// ------------------------------------------------------------------------------
        protected virtual void LogErrorMessage(string sMessage)
        {
			// Every message written here is preceded by MessagePrefix.
			if (EntityException.IsConnectionBroken(m_opException))
			{
				// Lost DB connection. These errors are so numerous that writing to the
				// Bartender Message Log would flood it - so write them to Trace instead
				DataServiceTrace.TraceErrorNoDb(MsgNum.BT_SERVICE_ERROR_10000,
												MessagePrefix + sMessage);
			}
			else
			{
				// If writing through the database-backed trace throws, the same message falls back
				// to the NoDb trace under a different message number.
				try
				{
					DataServiceTrace.TraceError(MsgNum.BT_SERVICE_ERROR_10001,
												DataServiceTrace.CategoryBtSystemService,
												MessagePrefix + sMessage);
				}
				catch (Exception)
				{
					// no errors to database(like bad connection) so it is safe
					// to log error to the event log
					DataServiceTrace.TraceErrorNoDb(MsgNum.BT_SERVICE_ERROR_10002,
													MessagePrefix + sMessage);
				}
			}
        }

        #endregion
    }
}
