/*
 * Writes one print job's logged data into database entities in two phases. InitializeStorageForDAL
 * fills the job entity and runs InitialStoreOperation, which saves the printer, the format, the
 * job row and a first job state. StoreOperation later runs the full sequence: job, server,
 * application and user ids, printer, command line, main job, license check, messages, options and
 * labels. Each stage that succeeds sets a bit in m_storageFlags, so a repeated call skips it.
 * Messages and pages also keep a last-stored index, so a repeat resumes after the last committed
 * item. Both operations dispose the connection when they finish and set it to null, so
 * CreateEntities opens a new one on the next call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Seagull.BtSystem.Support;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Serializable, but m_dataServices and m_pjEntity are NonSerialized and so are left out. The
	/// ids, progress indices and stage flags are kept. CreateEntities creates a new job entity
	/// whenever m_pjEntity is null.
	/// </summary>
	[Serializable]
	internal class PrintJobLogger : BaseLogger
	{
		const int cnNoneEnum = 0;

		/// <summary>
		/// Set by StoreMainJob from Lookup. True means the job row already exists, so it is updated
		/// instead of inserted, and fields that only a new row needs are not overwritten. It is
		/// cleared after the main job commits.
		/// </summary>
		bool m_bPreExistent = false;
		/// <summary>
		/// Both lookups map lowercase option names to small integers. They stay empty until
		/// InitializeSecondaryStringTables fills them on the first StoreOptions call.
		/// </summary>
		Dictionary<string, int> m_mediaHandlingOptions = new Dictionary<string,int>();
		Dictionary<string, int> m_objectPrintMethod = new Dictionary<string,int>();

		/// <summary>
		/// int.MinValue marks an id that has not been resolved yet. Reset puts these ids back to
		/// it.
		/// </summary>
		int m_applicationID = int.MinValue;
		int m_serverID = int.MinValue;
		int m_printerID = int.MinValue;
		int m_commandLineID = int.MinValue;
		/// <summary>
		/// Taken from the reprint info in PopulateEntitiesForInitialStore. Any value other than
		/// int.MinValue makes IsReprint true.
		/// </summary>
		int m_parentPrintJobID = int.MinValue;
		/// <summary>
		/// Copied into the job entity only when it is not int.MinValue.
		/// </summary>
		int m_spoolerId = int.MinValue;

		int m_userID = int.MinValue;
		int m_printJobNameID = int.MinValue;
		
		/// <summary>
		/// Index of the last message and the last page already committed, with -1 for none. The
		/// store loops start at the next index. For example, after messages 0 to 2 are committed
		/// this holds 2, and the next run begins at message 3.
		/// </summary>
		int m_lastMessageStored = -1;
		int m_lastPageStored = -1;

		/// <summary>
		/// When this is empty, PopulateEntitiesForInitialStore uses the submission's GUID instead.
		/// </summary>
		Guid m_printJobGUID = Guid.Empty;
		/// <summary>
		/// Used as the job-status change time when the submission has no job status element.
		/// </summary>
		DateTime m_changedDate = DateTime.Now;

		[NonSerialized]
		XmlRequestCommandDataServices m_dataServices;

		[NonSerialized]
		BtPrintJobsEntity m_pjEntity;

		/// <summary>
		/// Holds one bit per StorageState stage that finished. Reset clears it so every stage runs
		/// again.
		/// </summary>
		BitFlags m_storageFlags = new BitFlags();


        public Guid PrintJobGUID
        {
            get { return m_printJobGUID; }
            set { m_printJobGUID = value; }
        }

		public int SpoolerId
		{
			get { return m_spoolerId; }
			set { m_spoolerId = value; }
		}

		public DateTime ChangedDate
		{
			get { return m_changedDate; }
			set { m_changedDate = value; }
		}

		public bool IsReprint { get { return  (m_parentPrintJobID != int.MinValue); } }

		public XmlRequestCommandDataServices DataServices { get { return m_dataServices; } set { m_dataServices = value; } }

		/// <summary>
		/// Returns false if the entity could not be built. Otherwise it returns whatever
		/// SafeOperation reports for InitialStoreOperation.
		/// </summary>
		public bool InitializeStorageForDAL()
		{
			if (!PopulateEntitiesForInitialStore())
				return false;

			return SafeOperation(InitialStoreOperation, null);
		}


		protected bool StoreMiscJobInfo()
		{
			//
			// By the time we leave here we will have each one of the misc. job
			// information fields populated.
			//
			// They include:
			//		printjobnameid (int)
			//		applicationid (int)
			//		serverid (int)
			//		userid (int)
			//
			m_applicationID = int.MinValue;
			// The server id is resolved before the other ids because StorePrinterInfo passes it to
			// the printer cache.
			m_serverID = int.MinValue;

			if (m_xmlResponse == null)
			{
				// An exception should have been thrown if m_xmlResponse was null. This
				// code shouldn't get executed...
				m_opException = null;
				return false;
			}
			
			// The server id has to be set before the printer lookup in StorePrinterInfo, which
			// reads it.
			m_serverID = ServerInfo.GetId(true, m_connection);

			ApplicationCache ac = ApplicationCache.Instance;
			m_applicationID = ac.FindId(m_xmlResponse.AppName, 
				m_xmlResponse.AppVersion, 
				m_xmlResponse.AppVersionId, 
				m_xmlResponse.AppVersionMajor, 
				m_xmlResponse.AppVersionMinor, 
				m_xmlResponse.AppVersionBuild, 
				m_connection);

			UsersCache uc = UsersCache.Instance;
			m_userID = uc.FindId(m_xmlResponse.User, m_connection);

			// Without a submission, m_printJobNameID keeps whatever value it already had.
			if (m_xmlSubmission != null)
			{
				PrintJobNamesCache pjnc = PrintJobNamesCache.Instance;
				
				m_printJobNameID = pjnc.FindId(m_xmlSubmission.JobName, m_connection);
			}

			return true;
		}

		protected bool StorePrinterInfo()
		{
			//
			// This method is called twice in the basic storage of a print job. It is called
			// when the PRINTER XML element is first received and after a successful completion
			// of a print job. In the former case, we know that this printer was used. This call
			// updates the printer name if the user has changed it between the start and end of
			// the print job.
			//
			m_printerID = int.MinValue;

			// Without a summary, the printer id stays int.MinValue and the caller sees false.
			if (m_xmlSummary == null)
				return false;

			PrinterCache pc = PrinterCache.Instance;
			m_printerID = pc.FindId(m_xmlSummary.Printer, 
			                        m_xmlSummary.PrinterModel,
			                        m_xmlSummary.PrinterHost,
			                        m_xmlSummary.PrinterPort,
			                        m_xmlSummary.PrinterComment,
			                        m_serverID,
			                        m_connection);

			// If the job entity already exists, the new printer id is also copied into it, so the
			// next save or update writes it.
			if (m_pjEntity != null)
				m_pjEntity.PrinterID = m_printerID;
						
			return true;
		}

		/// <summary>
		/// Runs in one transaction. There are three ways to pick the format: a reprint with a valid
		/// format id copies it from the reprint info and the stored format row; a new job stores
		/// the format through FormatLogger; an existing job fills in missing file-name ids and
		/// updates the format. Every failure rolls back and clears the format-name cache, which may
		/// hold ids found inside the rolled-back transaction.
		/// </summary>
		protected bool StoreMainJob()
		{
			// Check to see if the job is retried. If so, it already exists and we're
			// just updating the status and error status.
			FormatLogger fl = null;
			FormatNameCache fnc = FormatNameCache.Instance;

			m_connection.BeginTransaction();

			// It's okay for this to fail since we probably did not have the GUID 
			// during VerifyStart()
			m_bPreExistent = Lookup(false);

			// Created before the branches because it is also needed later to save object
			// checksums.
			fl = new FormatLogger(this);
			
			if (!PopulateEntitiesForStore())
			{
				m_connection.RollbackTransaction();
				return false;
			}

			if (IsReprint && ((m_dataServices != null) && (m_dataServices.ReprintInfo != null))
				&& (Utils.IsValidID(m_dataServices.ReprintInfo.FormatID)))
			{
				m_pjEntity.FormatID = m_dataServices.ReprintInfo.FormatID;
				m_pjEntity.FormatBlobUsed = m_dataServices.ReprintInfo.DatabaseFormatUsed;

				BtFormatsEntity fe = EntityFactory.CreateEntity<BtFormatsEntity>( m_connection );
				fe.FormatID = m_dataServices.ReprintInfo.FormatID;
				// Loads the format row so its file-name ids can be copied to the job.
				fe.Find( true );

				m_pjEntity.BaseFormatFileNameID = fe.BaseFileNameID;
				m_pjEntity.FormatFileNameID = fe.FileNameID;
			}
			else if (!m_bPreExistent)
			{
				if (!fl.Store(false))
				{
					m_connection.RollbackTransaction();
					fnc.Clear();
					return false;
				}

				m_pjEntity.FormatID = fl.FormatID;
				m_pjEntity.FormatFileNameID = fl.FormatFileNameID;
				m_pjEntity.BaseFormatFileNameID = fl.BaseFormatFileNameID;
			}
			else
			{
				// For an existing job that has no file-name id, both the full format path and the
				// bare file name are resolved. For a path such as labels\a.btw, FormatFileNameID
				// points to the whole path and BaseFormatFileNameID points to "a.btw".
				if (m_pjEntity.FormatFileNameID == int.MinValue)
				{
					BtFormatFileNamesEntity fne = EntityFactory.CreateEntity<BtFormatFileNamesEntity>( m_connection );

					m_pjEntity.FormatFileNameID = fnc.FindId( m_xmlSummary.FormatName, fne );
					m_pjEntity.BaseFormatFileNameID = fnc.FindId( System.IO.Path.GetFileName( m_xmlSummary.FormatName ), fne );
				}

				fl.FormatID = m_pjEntity.FormatID;

				if (!fl.Update( false ))
				{
					m_connection.RollbackTransaction();
					fnc.Clear();
					return false;
				}
			}

			m_pjEntity.PrintJobParentID = m_parentPrintJobID;

			// The first message with Severity "Error" marks the job as failed, and the loop then
			// stops.
			if ((m_xmlSubmission != null) && (m_xmlSubmission.Messages != null))
			{
				foreach (ResponseMessageType rmt in m_xmlSubmission.Messages)
				{
					if (rmt.Severity == "Error")
					{
						m_pjEntity.ErrorOccurred = true;
						break;
					}
				}
			}
			
			// A new job gets an insert, and the returned id becomes m_printJobID. An existing job
			// gets an update instead.
			if (!m_bPreExistent)
			{
				m_printJobID = m_pjEntity.Save();
				if (!Utils.IsValidID( m_printJobID ))
				{
					m_connection.RollbackTransaction();
					fnc.Clear();
					return false;
				}
			}
			else
			{
				// Update the information that should be saved twice... this should
				// only happen at the end of a successful print. Set TotalPages from
				// m_xmlSummary if it wasn't already set.
				if (m_pjEntity.TotalPages == 0)
				{
					m_pjEntity.TotalPages = m_xmlSummary.TotalPages;
				}

				// Update returns a count. Zero or less is treated as a failure.
				if (m_pjEntity.Update(true) <= 0)
				{
					m_connection.RollbackTransaction();
					fnc.Clear();
					return false;
				}
			}

			// Runs inside the same open transaction, so the state rows are committed or rolled
			// back together with the job row.
			StoreJobStateInfo();

			// Don't save object checksums for a reprint because we don't store
			// the XML.
			if ((!IsReprint) && (fl != null) && (!fl.SaveObjectChecksums()))
			{
				m_connection.RollbackTransaction();
				fnc.Clear();
				return false;
			}


			m_connection.CommitTransaction();

			// Cleared only after a successful commit.
			m_bPreExistent = false;


			// Reports success only when a valid job id was obtained from the insert or from the
			// earlier lookup.
			return Utils.IsValidID( m_printJobID );
		}

		/// <summary>
		/// Records one status row for the given state code. The time is the submission's queue time
		/// when one exists, and m_changedDate otherwise; both local and UTC ticks are stored. The
		/// state code is looked up to get a state id, and the row is saved only when that id is
		/// valid. The same status entity is reused across calls, and StoreJobStateInfo reads its
		/// status id afterwards.
		/// </summary>
		void AddJobStatus( BtJobStatusEntity jse, JobStatesEntity jobStates, string state)
		{
			jse.ToggleAllSelected( false );

			if ((m_xmlSubmission == null) || (m_xmlSubmission.JobStatusElement == null))
			{
				jse.ChangeDateTime = m_changedDate.Ticks;
				jse.UTC = m_changedDate.ToUniversalTime().Ticks;
			}
			else
			{
				jse.ChangeDateTime = m_xmlSubmission.JobStatusElement.TimeJobQueued.Ticks;
				jse.UTC = m_xmlSubmission.JobStatusElement.TimeJobQueued.ToUniversalTime().Ticks;
			}

			jobStates.ToggleAllSelected( false );
			jobStates.Code = state;
			jse.JobStateID = jobStates.LookupKey( true, false );
			jse.PrintJobID = m_printJobID;

			if (Utils.IsValidID( jse.JobStateID ))
				jse.Save();
		}
				
		/// <summary>
		/// A new job gets a CREA row. For a job that is not completed: Cancelled adds CANC; a null
		/// status or any status other than "Unknown" adds ERRO and flags an error; "Unknown" adds
		/// nothing. A completed print-to-file job adds SENT. For example, a new, completed job that
		/// does not print to file gets only CREA.
		/// </summary>
		protected void StoreJobStateInfo()
		{
			// Assumes that a connection has already been obtained and the current
			// transaction is open.
			JobStatesEntity jobStates = EntityFactory.CreateEntity<JobStatesEntity>( m_connection );

			BtJobStatusEntity jse = EntityFactory.CreateEntity<BtJobStatusEntity>( m_connection );
			bool bErrorOccurred = false;


			if (!m_bPreExistent)
				AddJobStatus( jse, jobStates, "CREA" );

			if (m_xmlSubmission != null)
			{
				// A missing completion flag is treated the same as a job that did not complete.
				if ((m_xmlSubmission.JobCompletedSpecified == false)
					|| (m_xmlSubmission.JobCompleted == false))
				{
					if ((m_xmlSubmission.JobLastStatus != null) && (m_xmlSubmission.JobLastStatus == "Cancelled"))
						AddJobStatus( jse, jobStates, "CANC" );
					else if (((m_xmlSubmission.JobLastStatus != null) && (m_xmlSubmission.JobLastStatus != "Unknown")) || 
						(m_xmlSubmission.JobLastStatus == null))
					{
						AddJobStatus( jse, jobStates, "ERRO" );
						bErrorOccurred = true;
					}
				}
				else if ((m_xmlSubmission.PrintData != null) && (m_xmlSubmission.PrintData.Summary != null) && (m_xmlSubmission.PrintData.Summary.PrintSetupOptions != null) && m_xmlSubmission.PrintData.Summary.PrintSetupOptions.PrintToFile)
					AddJobStatus( jse, jobStates, "SENT" );
			}

			// Only if some status row was saved does the job's current status and state get
			// updated.
			if (Utils.IsValidID( jse.JobStatusID ))
			{
				m_pjEntity.CurrentJobStatusID = jse.JobStatusID;
				m_pjEntity.CurrentJobStateID = jse.JobStateID;
				
				if (bErrorOccurred)
					m_pjEntity.ErrorOccurred = bErrorOccurred;

				m_pjEntity.Update(true);
			}
		}

		/// <summary>
		/// Returns true at once when the summary has no license check. Otherwise it saves unique
		/// rows for the server and for the result, then a link row that ties them to the job. All
		/// of this happens in one transaction.
		/// </summary>
		protected bool StoreLicenseCheck(object clientData)
		{
			LicenseServerCheckType lsct = m_xmlSummary.LicenseServerCheck;
			if (lsct == null)
				return true;

			LsLicenseServersEntity lse = EntityFactory.CreateEntity<LsLicenseServersEntity>( m_connection );
			LsCheckResultsEntity lcre = EntityFactory.CreateEntity<LsCheckResultsEntity>( m_connection );
			BtLicenseServerCheckEntity blscse = EntityFactory.CreateEntity<BtLicenseServerCheckEntity>( m_connection );

			StringResourceCache src = StringResourceCache.Instance;

			bool bCreated = false;
			int lseId;
			int lcId;

			lse.Address = lsct.Address;
			// The port is stored as text.
			lse.Port = lsct.Port.ToString();

			lcre.Result = lsct.CheckResult;

			m_connection.BeginTransaction();
			// Both calls write to bCreated, and its value is not read afterwards.
			lseId = lse.SaveUnique( ref bCreated );
			lcId = lcre.SaveUnique( ref bCreated );
			if ((!Utils.IsValidID( lseId )) || (!Utils.IsValidID( lcId )))
			{
				m_connection.RollbackTransaction();
				return false;
			}

			blscse.PrintJobID = m_printJobID;
			blscse.LicenseServerID = lseId;

			// On a retry, an existing link row for this job and server means the stage already
			// finished, so the transaction commits with nothing new.
			if (m_bRetry && Utils.IsValidID( blscse.FindKey( true ) ))
			{
				m_connection.CommitTransaction();
				return true;
			}

			blscse.PrintJobID = m_printJobID;
			blscse.LicenseServerID = lseId;
			blscse.CheckResultID = lcId;
			blscse.AsyncCheck = lsct.AsyncCheck;
			blscse.Retries = lsct.Retries;
			blscse.Timout = lsct.Timeout;
			blscse.CheckTypeReasonStringID = src.FindId( EResourceCategories.LicenseRequestReason, lsct.CheckReason, m_connection );

			// Every field is selected so that InsertNoKey writes all of them.
			blscse.ToggleAllSelected( true );
			blscse.InsertNoKey();

			m_connection.CommitTransaction();

			return true;
		}

		/// <summary>
		/// Returns false for an empty command line. Otherwise the text is saved or reused as a
		/// unique row, found through its SHA1 secondary key, and its id is kept in m_commandLineID.
		/// </summary>
		protected bool StoreCommandLine(object clientData)
		{
			if (string.IsNullOrEmpty( m_xmlSummary.CommandLine ))
				return false;

			BtPrintJobCommandLinesEntity cle = EntityFactory.CreateEntity<BtPrintJobCommandLinesEntity>( m_connection );

			bool bCreated = false;

			// Identical command lines produce the same key, so they share one row.
			cle.SecondaryKey = SHA1Key.GenerateKey( m_xmlSummary.CommandLine );
			cle.FlagSelectedForSubKey();
			cle.CommandLine = m_xmlSummary.CommandLine;

			cle.SaveEntityUnique( 2, out bCreated );


			m_commandLineID = cle.CommandLineID;

			return Utils.IsValidID( m_commandLineID );
		}

		/// <summary>
		/// Resumes from m_lastMessageStored + 1 inside one transaction. A local counter moves
		/// forward and is copied to the field only after the commit. If the run fails partway, the
		/// field is unchanged and the next run covers the same messages again. Example: with the
		/// field at 1 and four messages, indices 2 and 3 are processed and the field becomes 3.
		/// </summary>
		protected bool StoreMessages(object clientData)
		{
			if (m_xmlSubmission.Messages == null)
				return true;

			MessageLogEntity mle = EntityFactory.CreateEntity<MessageLogEntity>( m_connection );
			MessageStringsEntity mse = EntityFactory.CreateEntity<MessageStringsEntity>( m_connection );
			BtPrintJobMessagesEntity bpjme = EntityFactory.CreateEntity<BtPrintJobMessagesEntity>( m_connection );

			MessageStringCache msc = MessageStringCache.Instance;

			bool bCheckSecondaryKey = true;

			int lastMessageStored = m_lastMessageStored;

			m_connection.BeginTransaction();
			for (int msgIdx = lastMessageStored + 1; msgIdx < m_xmlSubmission.Messages.Length; msgIdx++)
			{
				ResponseMessageType rmt = m_xmlSubmission.Messages[msgIdx];

				// A null entry counts as handled. It also turns off the retry duplicate check for
				// the messages after it.
				if (rmt == null)
				{
					bCheckSecondaryKey = false;
					lastMessageStored++;
					continue;
				}


				mle.GUID = rmt.Guid;
				// Message log rows are shared by GUID. A new row is built only when no row with
				// this GUID exists.
				int messageEventId = mle.LookupKey( true );
				if (!Utils.IsValidID( messageEventId))
				{
					StringResourceCache src = StringResourceCache.Instance;


					mle.ApplicationID = this.m_applicationID;
					mle.EventDateTime = DateTime.Now.Ticks;
					mle.InstanceId = this.m_xmlResponse.AppInstancePid;
					mle.InstanceGUID = this.m_xmlResponse.AppInstanceGuid;
					mle.Number = rmt.Id;
					mle.ServerID = this.m_serverID;
					// The message text is reduced to a string id through the cache.
					mle.MessageStringID = msc.FindId( rmt.Text, mse );

					mle.UTC = DateTime.UtcNow.Ticks;

					mle.SeverityStringID = src.FindId( EResourceCategories.MessageSeverityString, rmt.Severity, m_connection );
					mle.CategoryStringID = src.FindId( EResourceCategories.MessageCategoryString, rmt.Category, m_connection );
					mle.ResponseStringID = src.FindId( EResourceCategories.MessageResponseString, rmt.MessageResponse, m_connection );
					mle.GUID = rmt.Guid;

					messageEventId = mle.Save();
				}

				bpjme.MessageEventID = messageEventId;
				bpjme.PrintJobID = m_printJobID;
				
				// On a retry, only the first message processed is checked for an existing job
				// link. If it exists, that message is skipped. Later messages are saved without
				// the check.
				if (m_bRetry)
				{
					if (bCheckSecondaryKey)
					{
						bCheckSecondaryKey = false;
						
						if (Utils.IsValidID( bpjme.FindKey( true ) ))
						{
							lastMessageStored++;
							continue;
						}
					}
				}

				bpjme.MessageEventID = messageEventId;
				bpjme.PrintJobID = m_printJobID;
				
				bpjme.Save();

				lastMessageStored++;
			}

			m_connection.CommitTransaction();
			m_lastMessageStored = lastMessageStored;

			return true;
		}

		/// <summary>
		/// Builds a single options row from up to four summary sections. The row is created by
		/// whichever present section comes first. It is saved in its own transaction only if at
		/// least one section was present.
		/// </summary>
		protected bool StoreOptions(object clientData)
		{
			ResponseCommandPrintPrintDataSummary summary = m_xmlSummary;
			BtPrintJobOptionsEntity bpjoe = null;

			StringResourceCache src = StringResourceCache.Instance;


			if (summary.Performance != null)
			{
				bpjoe = EntityFactory.CreateEntity<BtPrintJobOptionsEntity>( m_connection );
				bpjoe.PrintJobID = m_printJobID;
				bpjoe.AllowFormatCaching = summary.Performance.AllowFormatCaching;
				bpjoe.AllowGraphicCaching = summary.Performance.AllowGraphicsCaching;
				bpjoe.AllowSerialization = summary.Performance.AllowSerialization;
				bpjoe.AllowStaticGraphics = summary.Performance.AllowStaticGraphics;
				bpjoe.AllowStaticObjects = summary.Performance.AllowStaticObjects;
				bpjoe.AllowVariableDataOptimization = summary.Performance.AllowVariableDataOptimization;
				bpjoe.WarnWhenUsingTrueTypeFonts = summary.Performance.WarnWhenUsingTrueTypeFonts;
			}

			// The lookup tables must be filled before the media-handling and object-print-method
			// names are translated.
			InitializeSecondaryStringTables();

			if (summary.MediaHandling != null)
			{
				int labels = 0;

				// A missing or unparsable label count leaves the value at 0.
				if (!string.IsNullOrEmpty( summary.MediaHandling.NumberLabels))
				{
					try
					{
						labels = int.Parse( summary.MediaHandling.NumberLabels );
					}
					catch
					{
					}
				}

				if (bpjoe == null)
					bpjoe = EntityFactory.CreateEntity<BtPrintJobOptionsEntity>( m_connection );

				bpjoe.PrintJobID = this.m_printJobID;
				// Each option name is mapped to its integer and then to a string resource id. For
				// example, "BtMhCut" becomes "btmhcut", then 7, then the media-handling string id
				// for 7. Unknown names map to 0.
				bpjoe.ActionID = src.FindId( EResourceCategories.MediaHandlingString, LookupMediaHandlingOption( summary.MediaHandling.Action ), m_connection );
				bpjoe.DataItemName = string.IsNullOrEmpty( summary.MediaHandling.DataItemName ) ? string.Empty : summary.MediaHandling.DataItemName;
				bpjoe.DataItemTypeID = src.FindId( EResourceCategories.MediaHandlingString, LookupMediaHandlingOption( summary.MediaHandling.DataItemType ), m_connection );
				bpjoe.IgnoreCase = summary.MediaHandling.IgnoreCase;
				bpjoe.NumberLabels = labels;
				bpjoe.OccurrenceID = src.FindId( EResourceCategories.MediaHandlingString, LookupMediaHandlingOption( summary.MediaHandling.Occurrence ), m_connection );
			}

			if (summary.PrintSetupOptions != null)
			{
				if (bpjoe == null)
					bpjoe = EntityFactory.CreateEntity<BtPrintJobOptionsEntity>( m_connection );

				bpjoe.PrintJobID = m_printJobID;
				bpjoe.AutoPrintAgain = summary.PrintSetupOptions.AutoPrintAgain;
				bpjoe.EnablePrinterCodeModifier = summary.PrintSetupOptions.EnablePrinterCodeModifier;
				bpjoe.EnablePrompting = summary.PrintSetupOptions.EnablePrompting;
				bpjoe.LogPrintJob = summary.PrintSetupOptions.LogPrintJob;
				bpjoe.PrintToFile = summary.PrintSetupOptions.PrintToFile;
				bpjoe.RefreshDatabases = summary.PrintSetupOptions.RefreshDatabases;
				bpjoe.ShowPrinterCode = summary.PrintSetupOptions.ShowPrinterCode;
			}

			if (summary.ObjectPrintMethod != null)
			{
				if (bpjoe == null)
					bpjoe = EntityFactory.CreateEntity<BtPrintJobOptionsEntity>( m_connection );

				bpjoe.PrintJobID = m_printJobID;
				bpjoe.BoxesID = src.FindId( EResourceCategories.ObjectPrintMethodString, LookupObjectPrintMethodOption( summary.ObjectPrintMethod.Boxes ), m_connection );
				bpjoe.EllipsesID = src.FindId( EResourceCategories.ObjectPrintMethodString, LookupObjectPrintMethodOption( summary.ObjectPrintMethod.Ellipses ), m_connection );
				bpjoe.LinesID = src.FindId( EResourceCategories.ObjectPrintMethodString, LookupObjectPrintMethodOption( summary.ObjectPrintMethod.Lines ), m_connection );
				bpjoe.TrueTypeTextID = src.FindId( EResourceCategories.ObjectPrintMethodString, LookupObjectPrintMethodOption( summary.ObjectPrintMethod.TrueTypeText ), m_connection );
				bpjoe.Unsupported1DBarCodesID = src.FindId( EResourceCategories.ObjectPrintMethodString, LookupObjectPrintMethodOption( summary.ObjectPrintMethod.Unsupported1DBarCodes ), m_connection );
				bpjoe.Unsupported2DBarCodesID = src.FindId( EResourceCategories.ObjectPrintMethodString, LookupObjectPrintMethodOption( summary.ObjectPrintMethod.Unsupported2DBarCodes ), m_connection );
			}

			if (bpjoe != null)
			{
				m_connection.BeginTransaction();
				bpjoe.Save();
				m_connection.CommitTransaction();
			}

			return true;
		}

		/// <summary>
		/// Each page with labels is saved in its own transaction. m_lastPageStored advances after
		/// each commit, and also for empty pages, so a retry resumes at the first page not yet
		/// committed. The entities are reused for every row, and every field is set again each
		/// time.
		/// </summary>
		protected bool StoreLabels(object clientData)
		{
			if ((m_xmlSubmission.PrintData == null) || (m_xmlSubmission.PrintData.Pages == null) || (m_xmlSubmission.PrintData.Pages.Items == null))
				return true;

			StringResourceCache src = StringResourceCache.Instance;
			LabelObjectNameCache ltnc = LabelObjectNameCache.Instance;
			LabelObjectStringCache lsc = LabelObjectStringCache.Instance;

			BtPrintedLabelsEntity bpletBB = EntityFactory.CreateEntity<BtPrintedLabelsEntity>( m_connection );
			BtObjectNamesEntity birteBB = EntityFactory.CreateEntity<BtObjectNamesEntity>( m_connection );
			BtObjectsEntity boeBB = EntityFactory.CreateEntity<BtObjectsEntity>( m_connection );
			BtObjectPropertiesEntity bopeBB = EntityFactory.CreateEntity<BtObjectPropertiesEntity>( m_connection );
			BtSubStringsEntity bsseeBB = EntityFactory.CreateEntity<BtSubStringsEntity>( m_connection );
			BtSubStringValuesEntity bssseeBB = EntityFactory.CreateEntity<BtSubStringValuesEntity>( m_connection );
			BtObjectPropertyValuesEntity bopveBB = EntityFactory.CreateEntity<BtObjectPropertyValuesEntity>( m_connection );


			//
			// Store each printed page...
			//
			m_connection.Command.CommandTimeout = 240;

			PagesTypePage[] pages = m_xmlSubmission.PrintData.Pages.Items;
			for (int pageIdx = m_lastPageStored + 1; pageIdx < pages.Length; pageIdx++)
			{
				PagesTypePage page = pages[pageIdx];
				if ((page.Items == null) || (page.Items.Length <= 0))
				{
					m_lastPageStored++;
					continue;
				}

				m_connection.BeginTransaction();

				//
				// Loop through each label on the page... 
				for (int labelIdx = 0; labelIdx < page.Items.GetLength( 0 ); labelIdx++)
				{
					PagesTypePageLabel pagelabel = page.Items[labelIdx];

					bpletBB.PrintJobID = m_printJobID;
					bpletBB.PrintedPageNumber = page.PrintedPageNumber;
					bpletBB.LabelNumber = pagelabel.Position;
					bpletBB.JobLabelNumber = pagelabel.JobPosition;
					// The page's media-handling action is stored only on the page's last label,
					// and only when it was specified. Every other label gets -1. On a page with
					// three labels, only index 2 carries the action.
					bool bOperationOnLastLabel = ((labelIdx == (page.Items.Length - 1)) && page.MediaHandlingActionSpecified);
					bpletBB.MediaHandlingAction = bOperationOnLastLabel ? (int)(page.MediaHandlingAction) : -1;

					int printedLabelId = bpletBB.Save();

					// Each label will have object information associated. Here we loop
					// through the objects and store basic object information, and information
					// about sub-strings in an object, if necessary.
					if ((Utils.IsValidID( printedLabelId )) && (pagelabel.Items != null))
					{
						foreach (PagesTypePageLabelObject labelObject in pagelabel.Items)
						{
							string sTheType;

							boeBB.ObjectParentTypeStringID = src.FindId( EResourceCategories.ObjectParentTypeString, 1, m_connection );

							// The subtype is used when there is one, and the type otherwise.
							sTheType = (string.IsNullOrEmpty(labelObject.Subtype)) ? labelObject.Type : labelObject.Subtype;
							boeBB.ObjectTypeStringID = src.FindId( EResourceCategories.ObjectTypeString, sTheType, m_connection );;
							
							boeBB.PrintedLabelID = printedLabelId;

							// For pictures, the base64 hash key is decoded to bytes. Every other
							// object sets the key to null so a value from the previous object does
							// not carry over on the reused entity.
							if ((sTheType == "Picture") && (labelObject.HashKey != null))
							{
								boeBB.ImageKey = Convert.FromBase64String( labelObject.HashKey );
							}
							else
							{
								boeBB.ImageKey = null;
							}

							boeBB.ObjectNameID = ltnc.FindId( labelObject.Name, birteBB );
							boeBB.Save();

							// Up to three properties are stored per object. StoreObjectProperty
							// skips any property whose value is null.
							StoreObjectProperty( boeBB, bopeBB, bopveBB, LabelObjectNameCache.cnObjectStringNameID, labelObject.DatasourceValue );
							StoreObjectProperty( boeBB, bopeBB, bopveBB, LabelObjectNameCache.cnHumanReadableValueNameID, labelObject.HumanReadableValue );
							StoreObjectProperty( boeBB, bopeBB, bopveBB, LabelObjectNameCache.cnHexEncodedValueNameID, labelObject.HexEncodedValue );

							if ((labelObject.Items != null) && (labelObject.Items.Length > 0))
							{
								foreach (PagesTypePageLabelObjectSubString subString in labelObject.Items)
								{
									bsseeBB.TypeStringID = src.FindId( EResourceCategories.SubStringTypeString, (int) subString.Type, m_connection );
									// The object id comes from boeBB, which was just saved.
									bsseeBB.ObjectID = boeBB.ObjectID;
									bsseeBB.StringNumber = subString.Position;
									bsseeBB.ShareNameID = ltnc.FindId( subString.Sharename, birteBB );
									bsseeBB.SubStringValueID = lsc.FindId( subString.Value.Text, bssseeBB );
									bsseeBB.Save();
								}
							}
						}
					}
				}

				m_connection.CommitTransaction();
				m_lastPageStored++;
			}
			
			return true;
		}


		/// <summary>
		/// Skips null text, but an empty string is still stored. The text goes through the property
		/// cache to get a value id.
		/// </summary>
		protected void StoreObjectProperty(BtObjectsEntity btoe, BtObjectPropertiesEntity btpe, BtObjectPropertyValuesEntity btpve, int objectNameID, string text)
		{
			if (text != null)
			{
				LabelObjectPropertyCache lpc = LabelObjectPropertyCache.Instance;

				btpe.ObjectID = btoe.ObjectID;
				btpe.ObjectNameID = objectNameID;
				btpe.ObjectPropertyValueID = lpc.FindId( text, btpve );
				btpe.Save();
			}
		}

		/// <summary>
		/// Lowercases the name before looking it up. An empty name, an empty table or an unknown
		/// key all return 0; for an unknown key, the lookup exception is caught.
		/// </summary>
		private int LookupMediaHandlingOption(string sOption)
		{
			if (string.IsNullOrEmpty( sOption ) || (m_mediaHandlingOptions.Count == 0))
				return 0;

			string sLower = sOption.ToLowerInvariant();
			try
			{
				return m_mediaHandlingOptions[ sLower ];
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Works the same way as LookupMediaHandlingOption, but against the object-print-method
		/// table.
		/// </summary>
		private int LookupObjectPrintMethodOption(string sOption)
		{
			if (string.IsNullOrEmpty( sOption ) || (m_objectPrintMethod.Count == 0))
				return 0;

			string sLower = sOption.ToLowerInvariant();
			try
			{
				return m_objectPrintMethod[ sLower ];
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Both tables are filled together, and the media table's count guards against doing it
		/// twice. The keys are lowercase to match the lowercased input of the lookups.
		/// </summary>
		private void InitializeSecondaryStringTables()
		{
			// Initialize the lookups if it wasn't done already...
			if (m_mediaHandlingOptions.Count != 0)
				return;

			m_mediaHandlingOptions.Add( "none", 0 );
			m_mediaHandlingOptions.Add( "btmhafterdatachange", 1 );
			m_mediaHandlingOptions.Add( "btmhaftereverypage", 2 );
			m_mediaHandlingOptions.Add( "btmhaftereveryrecord", 3 );
			m_mediaHandlingOptions.Add( "btmhafteridenticalcopies", 4 );
			m_mediaHandlingOptions.Add( "btmhafternumberoflabels", 5 );
			m_mediaHandlingOptions.Add( "btmhatendofprintjob", 6 );
			m_mediaHandlingOptions.Add( "btmhcut", 7 );
			m_mediaHandlingOptions.Add( "btmhcutandpause", 8 );
			m_mediaHandlingOptions.Add( "btmdatabasefield", 9 );
			m_mediaHandlingOptions.Add( "btmhnamedobject", 10 );
			m_mediaHandlingOptions.Add( "btmhnamedsubstring", 11 );
			m_mediaHandlingOptions.Add( "btmhpagebreak", 12 );
			m_mediaHandlingOptions.Add( "btmhpause", 13 );
			m_mediaHandlingOptions.Add( "btmhdriversettings", 14 );
			m_mediaHandlingOptions.Add( "btmhwaitforlabeltakensensor", 15 );

			m_objectPrintMethod.Add( "none", 0 );
			m_objectPrintMethod.Add( "auto", 1 );
			m_objectPrintMethod.Add( "rastergraphics", 2 );
			m_objectPrintMethod.Add( "deviceellipse", 3 );
			m_objectPrintMethod.Add( "devicelines", 4 );
			m_objectPrintMethod.Add( "devicebox", 5 );
			m_objectPrintMethod.Add( "textoutput", 6 );
		}

		#region BaseLogger Overrides
		/// <summary>
		/// A connection without a Command is disposed and replaced. Whenever a new connection is
		/// opened, the job entity is dropped and rebuilt, because it belongs to the old connection.
		/// m_mainEntity is pointed at the job entity for the base class.
		/// </summary>
		public override bool CreateEntities()
		{
			if ((m_connection != null) && (m_connection.Command == null))
			{
				m_connection.Dispose();
				m_connection = null;
			}

			if (m_connection == null)
			{
				// A marginal gain would be had by verifying the entity connection is still
				// really open... Only worried about how much effort is required for the
				// marginal gain... It is open since we just asked for a specific table...
				m_pjEntity = null;
				m_mainEntity = null;
				m_connection = EntityFactory.CreateConnection( true );

				if (m_connection == null)
					return false;
			}

			if (m_pjEntity == null)
				m_pjEntity = EntityFactory.CreateEntity<BtPrintJobsEntity>( m_connection );

			m_mainEntity = m_pjEntity;

			return !((m_pjEntity == null));
		}

		/// <summary>
		/// Adds to the base size the eight int fields listed, the GUID through Marshal.SizeOf (16
		/// bytes) and the date as a long. That is the base size plus 32 + 16 + 8, which is 56.
		/// </summary>
		public override int DataSize()
		{
			return base.DataSize() + sizeof( int ) /* m_applicationID */
				+ sizeof( int ) /* m_serverID */
				+ sizeof( int ) /* m_printerID */
				+ sizeof( int ) /* m_commandLineID */
				+ sizeof( int ) /* m_parentPrintJobID */
				+ sizeof( int ) /* m_lastMessageStored */
				+ sizeof( int ) /* m_lastPageStored */
				+ sizeof( int ) /* m_printJobNameID */
				+ Marshal.SizeOf( m_printJobGUID )
				+ sizeof( long ) /* m_changedDate */;
		}

		/// <summary>
		/// Clears all per-job state: the ids, the GUID, the progress indices, the retry and
		/// pre-existent flags, and every stage flag. The entity is also dropped, so CreateEntities
		/// builds a new one.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			
			m_applicationID = int.MinValue;
			m_serverID = int.MinValue;
			m_printerID = int.MinValue;
			m_commandLineID = int.MinValue;
			m_parentPrintJobID = int.MinValue;
			m_printJobNameID = int.MinValue;

			m_userID = int.MinValue;
			
			m_printJobGUID = Guid.Empty;
            m_changedDate = DateTime.Now;

			m_pjEntity = null;

			m_bRetry = false;
			m_lastMessageStored = -1;
			m_lastPageStored = -1;

			m_bPreExistent = false;

			m_storageFlags.Clear();
		}

		/// <summary>
		/// Uses the GUID that PopulateEntitiesForLookup selected. A result of zero or less means no
		/// row was found.
		/// </summary>
		protected override bool LookupOperation(object clientData)
		{
			// Check for existence of a record in our file for
			// this GUID...
			if (m_pjEntity.Find( true, true ) <= 0)
				return false;

			m_printJobID = m_pjEntity.PrintJobID;
			return Utils.IsValidID( m_printJobID );
		}

		// Attempt initial storage for us for the data access layer.
		protected bool InitialStoreOperation(object clientData)
		{
			if (m_xmlSummary == null)
				return false;

			using (m_connection)
			{
				m_serverID = ServerInfo.GetId(true, m_connection);

				if (!StorePrinterInfo())
					return false;

				m_connection.BeginTransaction();

				if (IsReprint && ((m_dataServices != null) && (m_dataServices.ReprintInfo != null))
					&& (Utils.IsValidID(m_dataServices.ReprintInfo.FormatID)))
				{
					m_pjEntity.FormatID = m_dataServices.ReprintInfo.FormatID;
					m_pjEntity.FormatBlobUsed = false;
				}
				else
				{
					FormatLogger fl = new FormatLogger( this );

					if (!fl.Store(false))
					{
						return false;
					}

					m_pjEntity.FormatID = fl.FormatID;
					m_pjEntity.FormatBlobUsed = false;
				}

				m_printJobID = m_pjEntity.Save();
				if (!Utils.IsValidID( m_printJobID ))
					return false;


				StoreJobStateInfo();

				// Assumes saved successfully...
				m_connection.CommitTransaction();
			}

			m_connection = null;
			return true;
		}

		/// <summary>
		/// Runs the stages in a fixed order, and m_storageFlags lets a repeated call skip stages
		/// that already succeeded. A failed main job always stops the run. The other stages stop it
		/// only when the connection is broken. A failed license check also counts as done when it
		/// was a duplicate insert. The result is true only once labels are stored, in this call or
		/// an earlier one.
		/// </summary>
		protected override bool StoreOperation(object clientData)
		{
			if ((m_xmlResponse == null) || (m_xmlSubmission == null))
				return false;


			bool bOverallSuccess = false;

			LabelObjectNameCache ltnc;
			LabelObjectPropertyCache lnvc;
			LabelObjectStringCache lsvc;

			using (m_connection)
			{
				// A failure of the misc or printer step is tolerated unless the connection is
				// broken.
				if (!StoreMiscJobInfo() && IsDbConnectionBroken())
					return false;

				if (!StorePrinterInfo() && IsDbConnectionBroken())
					return false;


				// Store the command line
				if (!m_storageFlags.Test( (int) StorageState.CommandLineStored ))
				{
					if (!SafeOperation( StoreCommandLine, null ))
					{
						if (IsDbConnectionBroken())
							return false;
					}
					else
						m_storageFlags.Toggle( (int) StorageState.CommandLineStored, true );
				}


				// Store the main print job... 
				if (!m_storageFlags.Test( (int) StorageState.MainJobStored ))
				{
					if (!StoreMainJob())
						return false;

					m_storageFlags.Toggle( (int) StorageState.MainJobStored, true );
				}

				if (!m_storageFlags.Test( (int) StorageState.LicenseChecked ))
				{
					if (!SafeOperation( StoreLicenseCheck, null ))
					{
						if (IsDbConnectionBroken())
							return false;
						if (IsDuplicateInsertAttempt())
							m_storageFlags.Toggle( (int) StorageState.LicenseChecked, true );
					}
					else
						m_storageFlags.Toggle( (int) StorageState.LicenseChecked, true );
				}

				// Store any messages...
				if (!m_storageFlags.Test( (int) StorageState.MessagesStored ))
				{
					if (!SafeOperation( StoreMessages, null ))
					{
						if (IsDbConnectionBroken())
							return false;
					}
					else
						m_storageFlags.Toggle( (int) StorageState.MessagesStored, true );
				}

				// Store options...
				if (!m_storageFlags.Test( (int) StorageState.OptionsStored ))
				{
					if (!SafeOperation( StoreOptions, null ))
					{
						if (IsDbConnectionBroken())
							return false;
					}
					else
						m_storageFlags.Toggle( (int) StorageState.OptionsStored, true );
				}

				// Store any labels...
				if (!m_storageFlags.Test( (int) StorageState.LabelsStored ))
				{
					// If label storage fails, the three label caches are cleared and the labels
					// flag stays unset, so the next call retries from m_lastPageStored.
					if (!SafeOperation( StoreLabels, null ))
					{
						ltnc = LabelObjectNameCache.Instance;
						ltnc.Clear();

						lnvc = LabelObjectPropertyCache.Instance;
						lnvc.Clear();

						lsvc = LabelObjectStringCache.Instance;
						lsvc.Clear();
					}
					else
						bOverallSuccess = true;

					if (bOverallSuccess)
						m_storageFlags.Toggle( (int) StorageState.LabelsStored, true );
				}
				else
					bOverallSuccess = true;

			}

			m_connection = null;
			return bOverallSuccess;
		}

		/// <summary>
		/// Selects only the GUID field. There is no lookup without a submission or with an empty
		/// GUID.
		/// </summary>
		protected override bool PopulateEntitiesForLookup()
		{
			//
			// Might not have a print job GUID... if not, we won't be able
			// to look up the record...
			//
			if (m_xmlSubmission == null)
				return false;

			if (!CreateEntities())
				return false;

			m_pjEntity.ToggleAllSelected( false );

			if (m_xmlSubmission.GUID != Guid.Empty)
				m_pjEntity.GUID = m_xmlSubmission.GUID;
			else
				return false;


			return true;
		}

		/// <summary>
		/// Copies the resolved ids into the job entity. Row fields such as state ids, page totals
		/// and the format-blob flag are reset only for a new job, so an existing row keeps its
		/// stored values.
		/// </summary>
		protected bool PopulateEntitiesForInitialStore()
		{
			if (!CreateEntities())
				return false;

			m_pjEntity.ApplicationID = m_applicationID;
			m_pjEntity.ServerID = m_serverID;
			m_pjEntity.PrinterID = m_printerID;

			m_pjEntity.CommandLineID = m_commandLineID;

			m_pjEntity.NameID = m_printJobNameID;

			m_pjEntity.UserID = m_userID;

			// An explicit m_printJobGUID takes precedence. After it comes the submission's GUID,
			// and then an empty GUID.
			if (m_printJobGUID == Guid.Empty)
			{
				if (m_xmlSubmission != null)
					m_pjEntity.GUID = m_xmlSubmission.GUID;
				else
					m_pjEntity.GUID = Guid.Empty;
			}
			else
				m_pjEntity.GUID = m_printJobGUID;

			if (!m_bPreExistent)
			{
				m_pjEntity.CurrentJobStateID = int.MinValue;
				m_pjEntity.CurrentJobStatusID = int.MinValue;
			}

			// The parent job id is taken again from the reprint info on every call, and it is
			// int.MinValue when there is none.
			m_parentPrintJobID = (m_dataServices != null && m_dataServices.ReprintInfo != null) ? 
				m_dataServices.ReprintInfo.PrintJobID : int.MinValue;
			
			m_pjEntity.PrintJobParentID = m_parentPrintJobID;

			if (m_spoolerId != int.MinValue)
				m_pjEntity.SpoolerID = m_spoolerId;

			if (m_xmlSummary != null)
			{
				m_pjEntity.IdenticalCopies = m_xmlSummary.NumberIdenticalCopies;
				m_pjEntity.SerializedCopies = m_xmlSummary.NumberSerializedLabels;
				m_pjEntity.TotalLabels = m_xmlSummary.TotalLabels;

				// Copy counts from the data services replace the summary's counts when they are
				// flagged as specified.
				if (m_dataServices != null)
				{
					if (m_dataServices.NumberIdenticalCopiesSpecified)
						m_pjEntity.IdenticalCopies = m_dataServices.NumberIdenticalCopies;
					
					if (m_dataServices.NumberSerializedLabelsSpecified)
						m_pjEntity.SerializedCopies = m_dataServices.NumberSerializedLabels;
				}

				if (!m_bPreExistent)
				{
					m_pjEntity.TotalPages = m_xmlSummary.TotalPages;
				}

				m_pjEntity.TotalPages = m_pjEntity.TotalPages;
				m_pjEntity.LabelWidth = m_xmlSummary.LabelWidth;
				m_pjEntity.LabelHeight = m_xmlSummary.LabelHeight;
				m_pjEntity.LabelRows = (short) m_xmlSummary.PageRows;
				m_pjEntity.LabelColumns = (short) m_xmlSummary.PageColumns;
			}
			else if (!m_bPreExistent)
			{
				m_pjEntity.IdenticalCopies = 0;
				m_pjEntity.SerializedCopies = 0;
				m_pjEntity.TotalLabels = 0;
				m_pjEntity.TotalPages = 0;
				m_pjEntity.LabelWidth = 0;
				m_pjEntity.LabelHeight = 0;
				m_pjEntity.LabelRows = (short) 0;
				m_pjEntity.LabelColumns = (short) 0;
			}

			if (!m_bPreExistent)
			{
				m_pjEntity.TotalPagesPrinted = 0;
				m_pjEntity.FormatBlobUsed = false;
			}

			m_pjEntity.CommandGuid = Guid.Empty;

			return true;
		}

		/// <summary>
		/// The creation time comes from the summary date, unless that date is DateTime.MinValue or
		/// missing, in which case the current time is used. Both local and UTC ticks are stored.
		/// </summary>
		protected override bool PopulateEntitiesForStore()
		{
			if (!PopulateEntitiesForInitialStore())
				return false;

			if ((m_xmlSummary != null) && (m_xmlSummary.Date != DateTime.MinValue))
			{
				m_pjEntity.CreatedDateTime = m_xmlSummary.Date.Ticks;
				m_pjEntity.CreatedUTC = m_xmlSummary.Date.ToUniversalTime().Ticks;
			}
			else
			{
				DateTime dtCreated = DateTime.Now;

				m_pjEntity.CreatedDateTime = dtCreated.Ticks;
				m_pjEntity.CreatedUTC = dtCreated.ToUniversalTime().Ticks;
			}

			return true;
		}

		#endregion
	}
}
