/*
 * Receives remoting calls that log print results, images and label formats, rebuild past print
 * jobs from the system database for reprinting or previewing, and answer lookups for installed
 * printers and stored job ids. The logging methods wrap their arguments in work items and hand
 * them to the shared JobThreadManager under a job guid, and a later CompleteLogging call releases
 * that guid. Resubmit and GeneratePreview read job, page, label, object and substring rows through
 * EntityFactory entities, build a Request object, and pass it through SubmitRequest to
 * BtRequestManager. They then turn the XML response into PmtResult and PmtMessage data for the
 * caller. Image files taken from ImageFileCache while labels are rebuilt are released by
 * ReleaseImages in a finally block after each submission. Most public methods catch and trace
 * their exceptions instead of letting them reach the remote caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Xml;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

using Seagull.BtSystem.DataAccess;

using File = System.IO.File;
using DriverAutomationLibrary;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
	#region BtPrintJob
	/// <summary>
	/// One object serves both the reprint and the print-job interfaces; its only state is the two
	/// collaborators given to the constructor, so each call otherwise works on local data and its
	/// own database connections.
	/// </summary>
	internal class BtPrintJob : MarshalByRefObject, IBtReprintJob, IBtPrintJob
	{
		/// <summary>
		/// Shared work queue: every logging call hands its work item here under a job guid, and
		/// CompleteLogging passes that guid to Release.
		/// </summary>
		private JobThreadManager m_jobThreadManager;
		/// <summary>
		/// Receives a registration from StartPrintJobMonitor for each monitored job that is not
		/// printed to file.
		/// </summary>
		private PrintEventsMonitor m_printEventsMonitor;

		#region Constructor
		public BtPrintJob(JobThreadManager jobThreadManager, PrintEventsMonitor printEventsMonitor)
		{
			m_jobThreadManager = jobThreadManager;
			m_printEventsMonitor = printEventsMonitor;
		}
		#endregion


		#region InitializeLifetimeService
		/// <summary>
		/// Overrides MBRO default behaviour
		/// Sets the initial lease time and the renewal on call to 30 secs
		/// </summary>
		public override object InitializeLifetimeService()
		{
			// The lease is configured here, before the remoting infrastructure activates it; once
			// a lease is active these properties can no longer be changed.
			ILease acquiredLease = (ILease)base.InitializeLifetimeService();
			// Set Initial Lifetime for the "root" object.
			acquiredLease.InitialLeaseTime = TimeSpan.FromSeconds(30d);
			// With both values at 30 seconds, the object stays alive only while calls keep
			// arriving; each call extends the remaining lease to at least 30 seconds.
			acquiredLease.RenewOnCallTime = TimeSpan.FromSeconds(30d);
			return acquiredLease;
		}
		#endregion


		#region LogPrintResponse
		/// <summary>
		///     Logs an XML print response.  Called by BtXmlPrintResponseForwarder.
		/// </summary>
		/// <param name = "encodedXmlPrintResponse">Byte array containing encoded UTF8 print response.</param>
		/// <param name="deflated">Was the XML deflated?</param>
		/// <param name = "data">Ignored; used for verification.</param>
		public void LogPrintResponse(Byte[] encodedXmlPrintResponse, bool deflated, object data)
		{
			// Everything is caught and traced, so the remote caller never sees a failure from this
			// method; when the system database is not set up the response is dropped without a
			// trace.
			try
			{
				if (ServiceProperties.DataServiceOptions.Settings.SystemDbIsSetup)
				{
					var jobGuid = Guid.Empty;

					try
					{
						// The caller passes the job guid boxed in data; null or any other type
						// makes the unboxing cast throw, which is swallowed and leaves Guid.Empty
						// as the queue key.
						jobGuid = (Guid)data;
					}
					catch
					{
					}

					// The encoded bytes are handed on together with the flag saying whether they
					// were deflated; nothing is decoded or checked here.
					var logPrintResponse = new PrintJobWorkItem();
					logPrintResponse.XmlPrintResponse = encodedXmlPrintResponse;
					logPrintResponse.Deflated = deflated;
					
					// Queued with High priority under the job guid, the same guid a later
					// CompleteLogging call passes to Release.
					m_jobThreadManager.QueueUserWorkItem(logPrintResponse, jobGuid, JobPriorityType.High);

					// Each call counts as exactly one XML response in the performance message,
					// tagged with the id of the managed thread that took the call.
					if (ServiceProperties.DataServiceSettings.PerformancePublish)
					{
						var perfMsg = new PerformanceMsg();
						var publisher = PerformancePublisher.Instance;

						perfMsg.ThreadID = Thread.CurrentThread.ManagedThreadId;
						perfMsg.XMLResponses = 1;

						publisher.PostResult(perfMsg);
					}
				}
			}
			catch (Exception ex)
			{
                DataServiceTrace.TraceError(MsgNum.CannotLogPrintResponse, DataServiceTrace.CategoryBtSystemService, 
                    BtStrings.IDS_CANNOT_LOG_PRINT_RESPONSE + ": ", ex);
			}
		}
		#endregion

		#region LogLabelImage
		/// <summary>
		///     Logs an image associated with printing a label.  Called by BtXmlPrintResponseForwarder.
		/// </summary>
		/// <param name="printJobGuid"></param>
		/// <param name="image">File contents of the image.</param>
		/// <param name="imageFormatType">"jpg", "pdf", "png", or dot notations for any other image format.</param>
		/// <param name="pageNumber">Page number where image appear.</param>
		/// <param name="labelNumber">Number of label with multiple images.</param>
		/// <param name = "data">Ignored; used for verification.</param>
		public void LogLabelImage(Guid printJobGuid, Byte[] image, string imageFormatType, int pageNumber, int labelNumber, object data)
		{
			// Unlike LogPrintResponse, the queue key comes from the printJobGuid argument; data is
			// not read at all.
			try
			{
				if (ServiceProperties.DataServiceOptions.Settings.SystemDbIsSetup)
				{
					// Image bytes, format string, page and label numbers go onto the work item as
					// given, without any validation here.
					var logPreview = new LogLabelImageWorkItem();
					logPreview.PrintJobGuid = printJobGuid;
					logPreview.Image = image;
					logPreview.ImageType = imageFormatType;
					logPreview.Page = pageNumber;
					logPreview.Label = labelNumber;

					m_jobThreadManager.QueueUserWorkItem(logPreview, printJobGuid, JobPriorityType.High);
				}
			}
			catch (Exception ex)
			{
                DataServiceTrace.TraceError(MsgNum.CannotLogLabelImage, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_LOG_LABEL_IMAGE + ": ", ex);
            }
		}
		#endregion

		#region LogLabelFormat
		/// <summary>
		/// Logs a label format.  Called by BtXmlPrintResponseForwarder.
		/// </summary>
		public void LogLabelFormat(Guid formatGuid, Int32 checksumAll, string path, Byte[] labelFormat, object data)
		{
			try
			{
				if (ServiceProperties.DataServiceOptions.Settings.SystemDbIsSetup)
				{
					// The work item is keyed by the job guid carried in data rather than by
					// formatGuid, so it shares the queue key of that job's other work items; an
					// unreadable data value gives Guid.Empty.
					var logFormat = new LogLabelFormatWorkItem();

					var jobGuid = Guid.Empty;

					try
					{
						jobGuid = (Guid)data;
					}
					catch
					{
					}

					logFormat.FormatGuid = formatGuid;
					logFormat.ChecksumAll = checksumAll;
					logFormat.FormatPath = path;
					logFormat.FormatBlob = labelFormat;

					m_jobThreadManager.QueueUserWorkItem(logFormat, jobGuid, JobPriorityType.High);
				}
			}
			catch (Exception ex)
			{
                DataServiceTrace.TraceError(MsgNum.CannotLogLabelFormat, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_LOG_LABEL_FORMAT + ": ", ex);
            }
		}
		#endregion

		#region StartPrintJobMonitor
		/// <summary>
		///     Called by BtPrintJobMonitorForwarder.
		/// </summary>
		public void StartPrintJobMonitor(string xml, object data)
		{
			try
			{
				if (ServiceProperties.DataServiceOptions.Settings.SystemDbIsSetup)
				{
					var jobGuid = Guid.Empty;

					try
					{
						jobGuid = (Guid)data;
					}
					catch
					{
					}

					// A malformed xml string makes Deserialize throw; that is traced like any
					// other failure and nothing is queued or registered.
					var monitorJob = XmlStartPrintJobMonitor.Deserialize(xml);

					var monitorWorkItem = new PrintJobMonitorWorkItem(monitorJob);

					// Print-to-file jobs are queued with High priority and all others with Normal;
					// the work item is queued before the job is registered with the events
					// monitor.
					m_jobThreadManager.QueueUserWorkItem(monitorWorkItem, jobGuid, (monitorJob.PrintToFile ? JobPriorityType.High : JobPriorityType.Normal));

					// Only jobs not printed to file are registered, by printer name, model, port,
					// spooler id and job guid from the request.
					if (!monitorJob.PrintToFile)
					{
						m_printEventsMonitor.AddPrintJob(monitorJob.RealPrinterName, monitorJob.ModelName, monitorJob.PortName, 
							monitorJob.SpoolerId, monitorJob.PrintJobGuid); 
					}
				}
			}
			catch (Exception ex)
			{
                DataServiceTrace.TraceError(MsgNum.CannotStartPrintJobMonitor, DataServiceTrace.CategoryBtSystemService, 
                    BtStrings.IDS_CANNOT_START_PRINT_JOB_MONITOR + ": ", ex);
            }
		}
	    #endregion

        #region CompleteDataLogging
        /// <summary>
        ///     Called after Print Response, any preview, and any print job submission or
        ///     monitor call.  Will cause old print jobs to be released.
        /// </summary>
        public void CompleteLogging(Guid printJobGuid, object data)
        {
            // There is no database check and no catch here, unlike the logging methods: Release
            // runs for any guid, and an exception from it reaches the remote caller.
            m_jobThreadManager.Release(printJobGuid);
        }
        #endregion

		#region LogImage
		/// <summary>
		///     Logs an image identified by its key.
		/// </summary>
		/// <param name="printJobGuid">Print job the image belongs to.</param>
		/// <param name="image">File contents of the image.</param>
		/// <param name="imageType">Format of the image.</param>
		/// <param name="key">Key identifying the image.</param>
		/// <param name = "data">Ignored; used for verification.</param>
		public void LogImage(Guid printJobGuid, Byte[] image, string imageType, Byte[] key, object data)
		{
			// The image is identified by its key bytes rather than by page and label number as in
			// LogLabelImage; the job guid only selects the queue entry.
			try
			{
				if (ServiceProperties.DataServiceOptions.Settings.SystemDbIsSetup)
				{
					var logImage = new LogImageWorkItem(image, imageType, key);

					m_jobThreadManager.QueueUserWorkItem(logImage, printJobGuid, JobPriorityType.High);
				}
			}
			catch (Exception ex)
			{
                // Failures are traced with the same message number and text as LogLabelImage.
                DataServiceTrace.TraceError(MsgNum.CannotLogLabelImage, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_LOG_LABEL_IMAGE + ": ", ex);
			}
		}
		#endregion

		#region Resubmit
		/// <summary>
		///		Passes a submission request to BarTender.  Used for reprinting and for
		///     querying a printer about number of labels remaining in the buffer.
		/// </summary>
		/// <param name="xml">XML string specifying the print requests.</param>
		/// <param name="requestGuid">Unique identifier for the request.  Used to
		/// 	timeout long running requests and to cancel requests.</param>
		/// <param name="data">Object data that comes from the remote call.</param>
		/// <returns>An XML string specifying the responses to print job submissions.</returns>
		public string Resubmit(string xml, Guid requestGuid, object data)
		{
            // Stays empty if serializing the result at the end fails, and that empty string is
            // then what the caller receives.
            string xmlResults =  string.Empty; 
			XmlResubmitResult reprintResult = null;
			List<PmtMessage> messages = null;

			try
			{
				// The result and the message list are created before the first check so that the
				// catch block and the final serialization have them even when that check throws.
				reprintResult = new XmlResubmitResult();
				reprintResult.Request = new PmtResult();
				messages = new List<PmtMessage>();

                // With reprints disabled, the thrown text becomes a failure message in the result,
                // and Request.Success is never set to true.
                if (!ServiceProperties.DataServiceSettings.AllowReprintRequests)
                {
                    throw new Exception(
                        String.Format(BtStrings.IDS_REPRINT_DENY, BtStrings.IDS_DATASERVICE_NAME));
                }

				// Converts the XML data into a C# object.
				XmlResubmit xmlReprints = XmlResubmit.Deserialize(xml);

				// A null deserialization result skips all work: the caller gets a result with no
				// jobs, no messages and Success left unset.
				if (xmlReprints != null)
				{
					// An empty job list is rejected before any database connection is opened.
					if (xmlReprints.PrintJobs == null || xmlReprints.PrintJobs.Length == 0)
					{
						throw new Exception(BtStrings.IDS_REPRINT_NO_JOB);
					}

					// Each command built in the loop below goes into Commands[i] for PrintJobs[i],
					// so the request holds exactly one command per requested job.
					var xmlRequest = new Request();
					xmlRequest.Version = "2.0";
					xmlRequest.Name = "Reprint";
					xmlRequest.noNamespaceSchemaLocation = "btxmlscript_internal_2.0.xsd";

					// Set up the BarTender request commands.
					xmlRequest.Commands = new RequestCommand[xmlReprints.PrintJobs.Length];

					BtRequestResult response;
					try
					{
					// All jobs are read through this one connection, and it is disposed when the
					// loop ends, before the request is submitted.
					using (var connection = EntityFactory.CreateConnection(true))
					{
						// One entity instance serves every job; setting PrintJobID and calling
						// Find reloads it on each iteration.
						var printJobEntity = EntityFactory.CreateEntity<BtPrintJobsEntity>(connection);

						for (int i = 0; i < xmlReprints.PrintJobs.Length; i++)
						{
							var pj = xmlReprints.PrintJobs[i];

							printJobEntity.PrintJobID = pj.Id;
							printJobEntity.Find(false, false, ETableLockType.None);

							// Configure the reprint command
							var constantReprint = CreateReprint(printJobEntity.PrintJobID, pj.Printer, connection);

							// Get the pages from the job.
							constantReprint.Pages = CreateReprintPages(printJobEntity, pj.Labels, connection);
							// CreateReprintPages throws on missing job data but can still return
							// pages without items; a missing page list or item list aborts the
							// whole resubmission, not just this job.
							if (constantReprint.Pages == null || constantReprint.Pages.Items == null)
							{
								throw new Exception(BtStrings.IDS_REPRINT_NO_LABEL_INFO);
							}

							// For example, a Labels array of length zero yields a page list with
							// no pages and ends up here.
							if (constantReprint.Pages.Items.Length == 0)
							{
								throw new Exception(BtStrings.IDS_REPRINT_NO_LABEL_INFO);
							}

							// The reprint info travels with the command so GetPrintResults can
							// read the PrintJobID back from the response.
							var dsinfo = new BtSystemReprintInfo();
							dsinfo.PrintJobID = printJobEntity.PrintJobID;
							dsinfo.FormatID = printJobEntity.FormatID;
							// DatabaseFormatUsed is derived from whether the format built by
							// CreateReprint carries a non-empty name.
							dsinfo.DatabaseFormatUsed = !string.IsNullOrEmpty(constantReprint.Format.Name);

							var commandReprint = new RequestCommand();
							commandReprint.DataServices = new XmlRequestCommandDataServices();
							commandReprint.DataServices.RequestGuid = requestGuid;
							// User is the account name of the thread running this code, not a name
							// supplied by the remote caller.
							commandReprint.DataServices.User = Environment.UserName;
							commandReprint.DataServices.ReprintInfo = dsinfo;

							// Serialized labels should always have 1 copy of each, and 1 copy of the database form.
							if (pj.Labels != null)
							{
								// Applies only when specific labels were requested; with Labels
								// null the whole job is rebuilt and these counts stay unspecified.
								commandReprint.DataServices.NumberIdenticalCopies = 1;
								commandReprint.DataServices.NumberIdenticalCopiesSpecified = true;
								commandReprint.DataServices.NumberSerializedLabels = 1;
								commandReprint.DataServices.NumberSerializedLabelsSpecified = true;
							}

							commandReprint.Reprints = new RequestCommandReprint[] { constantReprint };

							xmlRequest.Commands[i] = commandReprint;
						}
					}

						// SubmitRequest serializes the request and passes it to BtRequestManager;
						// it runs after the database connection has been closed.
						response = SubmitRequest(xmlRequest, requestGuid);
					}
					finally
					{
						// Runs right after the submission and before any response checks, so the
						// cached image files taken while building the commands are released even when
						// the response turns out to be empty or bad, or building or submitting throws.
						ReleaseImages(xmlRequest.Commands);
					}

					// Engine messages are collected before the response is examined so that they
					// reach the caller even when the response turns out empty.
					if (response.Messages != null)
					{
						messages.AddRange(response.Messages);
					}

					string xmlResponse = response.Response;
					if (xmlResponse == null || xmlResponse == string.Empty)
					{
						// Besides not being added to the messages, an empty-message exception is
						// also not traced, because the catch checks for an empty message before
						// doing either.
						if (response.Messages != null)
						{
							// throw an exception that isn't added to the messages
							// thus assuming the messages describe the error
							throw new Exception(string.Empty);
						}

						// No response and no messages: the caller gets this explicit no-response
						// failure instead.
						throw new Exception(string.Format(BtStrings.IDS_REPRINT_ERROR_NO_RESPONSE, BtStrings.IDS_BARTENDER));
					}

					// Converts the XML data into a C# object.
					XmlResponse xmlPrintResponse = XmlResponse.Deserialize(xmlResponse);

					// Success is set only when the response parsed; per-job success is reported
					// separately in each entry of Jobs.
					if (xmlPrintResponse != null)
					{
						if (xmlPrintResponse.Messages != null)
						{
							// Request-level messages are converted with CreateBarTenderMessage and
							// kept apart from per-job messages, which go into each job's own
							// result.
							foreach (var msg in xmlPrintResponse.Messages)
							{
								messages.Add(CreateBarTenderMessage(msg));
							}
						}

						if (xmlPrintResponse.Commands != null)
						{
							// One result per response command, in response order; GetPrintResults
							// catches its own errors, so a bad command gives a failed entry
							// instead of aborting the rest.
							reprintResult.Jobs = new PmtResult[xmlPrintResponse.Commands.Length];

							for (int i = 0; i < xmlPrintResponse.Commands.Length; i++)
							{
								ResponseCommand cmd = xmlPrintResponse.Commands[i];
								reprintResult.Jobs[i] = GetPrintResults(cmd);
							}
						}

						// All went well
						reprintResult.Request.Success = true;
					}
				}				
			}
			catch (Exception ex)
			{
                // Built for every exception but used only when the message is non-empty;
                // ExceptionCompositeMessage supplies the text after the reprint-failure prefix.
                string failure =
                    BtStrings.IDS_REPRINT_FAIL + @": " + DataServiceTrace.ExceptionCompositeMessage(ex);

                // If we encountered a problem that has not already been documented, 
                // then save it.
                if (ex.Message != string.Empty)
                {
                    if (messages != null)
                    {
                        PmtMessage fail = Support.CreateError(failure, MsgNum.ReprintFail);
                        messages.Add(fail);
                    }

                    DataServiceTrace.TraceError(MsgNum.ReprintFail, 
                        DataServiceTrace.CategoryBtSystemService, failure);
				}
			}

			// Serialize whatever results came back to the caller.
			try
			{
				// Messages stays null on the result when nothing was collected, so the serialized
				// result carries no empty message list.
				if (messages.Count > 0)
				{
					reprintResult.Request.Messages = messages.ToArray();
				}

                xmlResults = XmlResubmitResult.Serialize(reprintResult);
			}
			catch (Exception exDeserialize)
			{
                // A serialization failure is only traced at verbose level; the method then returns
                // the empty string.
                DataServiceTrace.TraceVerbose(MsgNum.ReprintXmlSerializeResultsValue,
                    DataServiceTrace.CategoryBtSystemService, exDeserialize.Message);
			}

            return xmlResults;
		}
		#endregion

        #region Validate
        /// <summary>
        /// Validates an XML print job about to be printed.
        /// </summary>
        /// <param name="printJobID">ID to print job.</param>
        /// <param name="requestGuid">Unique identifier for the request.  Used to
        /// 	timeout long running requests and to cancel requests.</param>
        /// <param name="data">Object data that comes from the remote call.</param>
        /// <returns>An XML string ValidationResults.</returns>
        public string Validate(int printJobID, Guid requestGuid, object data)
        {
            // Returned unchanged if anything below throws, so an empty string means validation
            // could not be performed.
            string xmlResults = string.Empty;

            try
            {
                XmlValidationResult valid = null;

                // With reprints disabled the database is not touched; only ReprintAllowed false
                // and the enforcement flag are sent back.
                if (!ServiceProperties.DataServiceSettings.AllowReprintRequests)
                {
                    valid = new XmlValidationResult();
                    valid.ReprintAllowed = false;
                }
                else
                {
                    // Loads the job and its printer, then runs the format check against that
                    // printer's name; the result object comes from DoFormatCheck.
                    using (var connection = EntityFactory.CreateConnection(true))
                    {
                        var printJob = EntityFactory.CreateEntity<BtPrintJobsEntity>(connection);
                        printJob.PrintJobID = printJobID;
                        printJob.Find(false, false, ETableLockType.None);

                        PrintersEntity pe = EntityFactory.CreateEntity<PrintersEntity>(connection);
                        pe.PrinterID = printJob.PrinterID;
                        pe.Find(false, false, ETableLockType.None);

                        // Connection is assigned before CreateEntities here and in the other two
                        // uses of FormatLogger in this class, and FormatID is set before the call
                        // that reads the format.
                        var checker = new FormatLogger();
                        checker.Connection = connection;
                        checker.CreateEntities();
                        checker.FormatID = printJob.FormatID;
                        valid = checker.DoFormatCheck(requestGuid, pe.Name);
                    }

                    // Test Blob labels for missing data files.
                    try
                    {
                        // The missing-data scan runs only for formats stored in the database, and
                        // any exception in it is swallowed, leaving the format-check result as it
                        // was.
                        if (valid.FormatBlobInDatabase)
                        {
                            var missingObjs = new List<FlaggedObjectType>();

                            // A second connection is opened because the first one was disposed at
                            // the end of its using block.
                            using (var connection = EntityFactory.CreateConnection(true))
                            {
                                var pageProperties = EntityFactory.CreateEntity<BtPrintedLabelsEntity>(connection);
                                pageProperties.PrintJobID = printJobID;
                                // After Find the entity holds a single PrintedLabelID, so only
                                // that label's objects are examined below.
                                pageProperties.Find(false, true, ETableLockType.None);
                                // int.MinValue is the value left when no printed label was found
                                // for the job; that case is reported as missing label data rather
                                // than as flagged objects.
                                if (pageProperties.PrintedLabelID == int.MinValue)
                                {
                                    valid.HasLabelData = false;
                                }
                                else
                                {
                                    var pObj = EntityFactory.CreateEntity<BtObjectsEntity>(connection);
                                    pObj.PrintedLabelID = pageProperties.PrintedLabelID;
                                    var objs = pObj.LoadCollection<BtObjectsEntity>(false, true, ETableLockType.None);

                                    if (objs != null)
                                    {
                                        // Object types are stored as string-resource ids, so the
                                        // id of the name Picture is resolved once and compared
                                        // with each object's ObjectTypeStringID; if it cannot be
                                        // resolved, nothing is flagged.
                                        int pictureString = 
                                            StringResourceCache.Instance.FindId(EResourceCategories.ObjectType, "Picture",
                                            connection);

                                        if (pictureString != int.MinValue)
                                        {
                                            foreach (var obj in objs)
                                            {
                                                if (obj.ObjectTypeStringID == pictureString)
                                                {
                                                    // A picture with an empty ImageKey has no stored
                                                    // image; it is flagged only if one of its substrings
                                                    // has the Database Field type.
                                                    if (obj.ImageKey.Length == 0)
                                                    {
                                                        bool hasDataSource = false;

                                                        // Test if is bound to a database source.
                                                        var pSub = EntityFactory.CreateEntity<BtSubStringsEntity>(connection);
                                                        pSub.ObjectID = obj.ObjectID;
                                                        var subs = pSub.LoadCollection<BtSubStringsEntity>(false, true, ETableLockType.None);

                                                        // Resolved again for each such picture; an
                                                        // unresolved id leaves hasDataSource false, so the
                                                        // picture is not flagged.
                                                        int dbFldString =
                                                            StringResourceCache.Instance.FindId(EResourceCategories.SubstringType,
                                                                "Database Field", connection);
                                                        if (dbFldString != int.MinValue)
                                                        {
                                                            foreach (var sub in subs)
                                                            {
                                                                if (sub.TypeStringID == dbFldString)
                                                                {
                                                                    hasDataSource = true;
                                                                    break;
                                                                }
                                                            }
                                                        }

                                                        if (hasDataSource)
                                                        {
                                                            // The flagged entry carries the object's name,
                                                            // looked up through its ObjectNameID, together with
                                                            // the Picture flag.
                                                            var pName = EntityFactory.CreateEntity<BtObjectNamesEntity>(connection);
                                                            pName.ObjectNameID = obj.ObjectNameID;
                                                            pName.Find(false, false, ETableLockType.None);

                                                            FlaggedObjectType flaggedObj = new FlaggedObjectType();
                                                            flaggedObj.Name = pName.Name;
                                                            flaggedObj.Message = FlaggedObjectType.ObjectFlagType.Picture;
                                                            missingObjs.Add(flaggedObj);
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // FlaggedObjects is left unset when nothing was found.
                                if (missingObjs.Count > 0)
                                {
                                    valid.FlaggedObjects = missingObjs.ToArray();
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                } // AllowReprintRequests

                // Set after both branches, so even the reprints-disabled result carries the
                // enforcement setting.
                valid.EnforceValidation = ServiceProperties.DataServiceSettings.EnforceReprintValidation;

                // Serialize whatever results came back to the caller.
                xmlResults = XmlValidationResult.Serialize(valid);
            }
            catch (Exception ex)
            {
                DataServiceTrace.TraceError(MsgNum.ServerCouldNotValidateLabel,
                    DataServiceTrace.CategoryBtSystemService, 
                    string.Format(BtStrings.IDS_COULD_NOT_PERFORM_LABEL_FORMAT_CHECK, printJobID.ToString()) + @": ", ex);
            }

            return xmlResults;
        }
        #endregion

        #region GeneratePreview
        /// <summary>
        /// On success ImageBlob holds the preview image and Result is left unset; on failure
        /// ImageBlob is null and Result holds a serialized PmtResult with every collected message.
        /// </summary>
        public PreviewResult GeneratePreview(int labelID, string type, string colors, string dpi, Guid requestGuid, object data)
		{
			var results = new PreviewResult();
			List<PmtMessage> messages = null;

            try
			{
				messages = new List<PmtMessage>();

				// Previews are governed by the same AllowReprintRequests setting as reprints.
				if (!ServiceProperties.DataServiceSettings.AllowReprintRequests)
				{
					throw new Exception(
						String.Format(BtStrings.IDS_PREVIEW_DENY, BtStrings.IDS_DATASERVICE_NAME));
				}

                // Set up the XML preview request.
                var xmlRequest = new Request();
                xmlRequest.Version = "2.0";
                xmlRequest.Name = "GeneratePreview";
                xmlRequest.noNamespaceSchemaLocation = "btxmlscript_internal_2.0.xsd";

                // Exactly one command with one export entry; the response checks below rely on
                // index 0 for both.
                xmlRequest.Commands = new RequestCommand[1];

                var previewCmd = new RequestCommandExportPreviewLabel();

                xmlRequest.Commands[0] = new RequestCommand();
                xmlRequest.Commands[0].ExportLabelToImage = new RequestCommandExportPreviewLabel[1];
                xmlRequest.Commands[0].ExportLabelToImage[0] = previewCmd;

                xmlRequest.Commands[0].DataServices = new XmlRequestCommandDataServices();
                xmlRequest.Commands[0].DataServices.RequestGuid = requestGuid;
                xmlRequest.Commands[0].DataServices.User = Environment.UserName;

				// Set only after every lookup below succeeds, and saving the preview at the end
				// requires Utils.IsValidID on it.
				int logLabelID = int.MinValue;
				BtRequestResult response;
				try
				{
                using (var connection = EntityFactory.CreateConnection(true))
                {
                    // The label is rebuilt at position 1 with all its objects and substrings;
                    // image files it takes from the cache are released in the finally block.
                    var label = CreateReprintLabel(labelID, 1, connection);
                    previewCmd.Label = label;

                    previewCmd.ReturnImageInResponse = true;
                    previewCmd.Overwrite = true;

                    // Only an empty string falls back to the configured default; null is not equal
                    // to String.Empty and is passed through. For example, type "" uses
                    // AutoPreviewType while "png" is sent as given; colors and dpi follow the same
                    // rule.
                    previewCmd.ImageFormatType = type == String.Empty ?
                        ServiceProperties.DataServiceSettings.AutoPreviewType :
                        type;

                    previewCmd.Colors = colors == String.Empty ?
                        ServiceProperties.DataServiceSettings.AutoPreviewColors :
                        colors;

                    previewCmd.DPI = dpi == String.Empty ?
                        ServiceProperties.DataServiceSettings.AutoPreviewDpi :
                        dpi;

                    previewCmd.BackgroundColor = ServiceProperties.DataServiceSettings.AutoPreviewBackgroundColor;
                    
                    // The printed label row leads to its job, and the job supplies both the format
                    // and the printer of the original print.
                    var printedLabelEntity = EntityFactory.CreateEntity<BtPrintedLabelsEntity>(connection);
					printedLabelEntity.PrintedLabelID = labelID;
					printedLabelEntity.Find(false, false, ETableLockType.None);

                    var printJobEntity = EntityFactory.CreateEntity<BtPrintJobsEntity>(connection);
                    printJobEntity.PrintJobID = printedLabelEntity.PrintJobID;
                    printJobEntity.Find(false, false, ETableLockType.None);

                    // Serialize the label format.
                    var formatHelper = new FormatLogger();

                    formatHelper.Connection = connection; // may not be necessary, but won't hurt
                    formatHelper.CreateEntities();

                    formatHelper.FormatID = printJobEntity.FormatID;

                    previewCmd.Format = formatHelper.CreateFormatForReprint();
                    // The helper's connection is cleared once the format is built; the rest of the
                    // block uses connection directly.
                    formatHelper.Connection = null;

                    var printerEntity = EntityFactory.CreateEntity<PrintersEntity>(connection);
                    printerEntity.PrinterID = printJobEntity.PrinterID;
                    printerEntity.Find(false, false, ETableLockType.None);

					previewCmd.PrintSetup = new PrintSetupBasicType();
                    previewCmd.PrintSetup.Printer = printerEntity.Name;

                    // Taken from the loaded entity after all lookups, not from the labelID
                    // argument.
                    logLabelID = printedLabelEntity.PrintedLabelID;
                }

                    // Submitted after the connection is disposed; the finally releases cached
                    // image files whether or not the lookups or the submission threw.
                    response = SubmitRequest(xmlRequest, requestGuid);
                }
                finally
                {
                    ReleaseImages(xmlRequest.Commands);
                }

                if (response.Messages != null)
                {
                    messages.AddRange(response.Messages);
                }

                string xmlResponse = response.Response;

				// Same rule as in Resubmit: an empty-message exception means the engine messages
				// already describe the failure, so no extra message or trace is added.
				if (xmlResponse == null || xmlResponse == string.Empty)
				{
                    if (response.Messages != null)
                    {
                        // throw an exception that isn't added to the messages
                        // thus assuming the messages describe the error
                        throw new Exception(string.Empty);
                    }

                    throw new Exception(
					    string.Format(BtStrings.IDS_REPRINT_ERROR_NO_RESPONSE,
					        BtStrings.IDS_BARTENDER));
				}

				XmlResponse xmlPrintResponse = null;

				// Deserialize response.  A successful parse isn't a guarantee of success.
				try
				{
                    // Parse failures are only traced here; the null check below turns them into a
                    // reported failure.
                    xmlPrintResponse = XmlResponse.Deserialize(xmlResponse);
				}
				catch(Exception exDeserialize)
				{
                    DataServiceTrace.TraceVerbose(MsgNum.XmlDeserializeValue, 
                        DataServiceTrace.CategoryBtSystemService, 
                        BtStrings.IDS_PREVIEW_ERROR_DESERIALIZE + @" " + exDeserialize.Message);
				}

				// Make sure it worked.
				if (xmlPrintResponse == null)
				{
					throw new Exception(BtStrings.IDS_PREVIEW_ERROR_DESERIALIZE);
				}

				// Request-level messages, then the export messages from GetPreviewResults when
				// there is exactly one command, all go into one list that reaches the client only
				// if the preview fails.
				if (xmlPrintResponse.Messages != null)
				{
					foreach (var msg in xmlPrintResponse.Messages)
					{
						messages.Add(CreateBarTenderMessage(msg));
					}
				}

				// Get the job's response(s).
				if (xmlPrintResponse.Commands != null && xmlPrintResponse.Commands.Length == 1)
				{
					// Put all the results into a collection of messages for the client to display to the user or what not.
					messages.AddRange(GetPreviewResults(xmlPrintResponse.Commands[0]));
				}

				// NOW POPULATE THE RESULTS WITH THE IMAGE DATA
                if (xmlPrintResponse.Commands == null ||
					xmlPrintResponse.Commands[0].ExportLabelToImage == null ||
					xmlPrintResponse.Commands[0].ExportLabelToImage[0].Items == null)
				{
					// Any collected message is taken as the explanation, so the empty-message
					// exception avoids a duplicate; only an empty list gets the generic
					// no-response text.
					if (messages != null && messages.Count > 0)
					{
                        throw new Exception(string.Empty);
                    }

                    throw new Exception(
                        string.Format(BtStrings.IDS_REPRINT_ERROR_NO_RESPONSE,
                            BtStrings.IDS_BARTENDER));
				}

				try
				{
					// Only the first item of the first export entry is read; CRLF pairs are
					// removed from the Base64 text before decoding.
					string base64Data = xmlPrintResponse.Commands[0].ExportLabelToImage[0].Items[0].Value.Replace("\r\n", "");
					results.ImageBlob = Convert.FromBase64String(base64Data);
				}
				catch (Exception exDeserialize)
				{
                    DataServiceTrace.TraceVerbose(MsgNum.ConvertFromProtectedArrayValue, DataServiceTrace.CategoryBtSystemService, 
                        BtStrings.IDS_PREVIEW_ERROR_CONVERT + @" " + exDeserialize.Message);
				}

				// A failed decode leaves ImageBlob null, which raises this error and also makes
				// the final block build a failure Result.
				if (results.ImageBlob == null)
				{
					throw new Exception(BtStrings.IDS_PREVIEW_ERROR_CONVERT);
				}

				// Saving runs on a BackgroundWorker, so the preview is returned without waiting
				// for the database write.
				if (Utils.IsValidID(logLabelID) && ServiceProperties.DataServiceOptions.Database.SaveRequestedPreviews)
				{
					// previewWorker_DoWork catches every exception, so a failed save never reaches
					// the caller.
					var worker = new BackgroundWorker();
					worker.DoWork += new DoWorkEventHandler(previewWorker_DoWork);

					var args = new PreviewWorkerArgs();
					args.LabelId = logLabelID;
					args.ImageBlob = results.ImageBlob;

					worker.RunWorkerAsync(args);
				}
			}
			catch (Exception ex)
			{
                string failure =
                    BtStrings.IDS_PREVIEW_FAIL + @": " + DataServiceTrace.ExceptionCompositeMessage(ex);

                // If we encountered a problem that has not already been documented, 
                // then save it.
                if (ex.Message != string.Empty)
                {
                    if (messages != null)
                    {
                        PmtMessage fail = Support.CreateError(failure, MsgNum.RequestPreviewFail);
                        messages.Add(fail);
                    }

                    DataServiceTrace.TraceError(MsgNum.RequestPreviewFail, 
                        DataServiceTrace.CategoryBtSystemService, failure);
                }
			}

		    try
			{
				// If things went wrong package together a PmtResult, serialize it and use it.
				// we do this to allow messages to be passed indicating success, failure,
				// warnings for out-of-date and any other messages at each step
				// does not use Success, rather SUCCESS message in Messages indicates if succeeded
				if (results.ImageBlob == null)
				{
					// Success is false and the result carries every collected message, from the
					// engine and from any failure added above.
					var pmt = new PmtResult();
					pmt.Success = false;

					if (messages.Count > 0)
					{
						pmt.Messages = messages.ToArray();
					}

					results.Result = PmtResult.Serialize(pmt);
				}
			}
			catch (Exception exSerialize)
			{
                DataServiceTrace.TraceVerbose(MsgNum.XmlSerializeResultsValue,
                    DataServiceTrace.CategoryBtSystemService, exSerialize.Message);
			}

			return results;
		}
		#endregion


		#region Abort
		/// <summary>
		///     Aborts a running request.
		/// </summary>
		/// <param name="requestGuid">Unique identifier for the request.  Used to
		/// 	timeout long running requests and to cancel requests.</param>
		/// <param name="data">Object data that comes from the remote call.</param>
		public void Abort(Guid requestGuid, object data)
		{
			// Any exception from the request manager is swallowed, so the caller gets no
			// indication whether the request was found or stopped.
			try
			{
				BtRequestManager.Instance.Abort(requestGuid);
			}
			catch (Exception)
			{
			}
		}
		#endregion


		#region GetPrinters

		/// <summary>
		///     Gets a list of printers installed on the machine.  Used to see what printers are available
		///     for resubmissions of an old print job.
		/// </summary>
		/// <param name = "data">Ignored; used for verification.</param>
		/// <returns>An XML list of printers.</returns>
		public string GetPrinters(object data)
		{
			// Serialized and returned even after a failure, in whatever state it reached; if
			// enumeration fails before the list is set up, PrintersList stays unset.
			var printerList = new XmlPrinters();
			PrintServer printServer = null;
			Printers printers = null;

			try
			{
				// COM objects from the driver automation library; they are released in the finally
				// block so their references are not held past this call.
				printServer = new DriverAutomation.PrintServerClass();
				printers = new DriverAutomation.PrintersClass();

				printServer.EnumeratePrinters(printers, null);

				// All printers go into a single list whose array is sized from printers.Count
				// before any printer is read.
				printerList.PrintersList = new PrintersPrintersList[1];
				printerList.PrintersList[0] = new PrintersPrintersList();
				printerList.PrintersList[0].Printer = new PrintersPrintersListPrinter[printers.Count];

				int i = 0;
				foreach (Printer printer in printers)
				{
					try
					{
						var xmlPrinter = new PrintersPrintersListPrinter();

						xmlPrinter.Name = printer.Name;
						xmlPrinter.Model = printer.ModelName;
						xmlPrinter.Port = printer.PortName;
						xmlPrinter.Comment = printer.Comment;

						// The index is taken before the assignment and advances only when every
						// read above succeeded, so a failing printer leaves a null slot at the
						// end. For example, three printers with the second failing give A, C,
						// null.
						printerList.PrintersList[0].Printer[i++] = xmlPrinter;
					}
					catch (Exception)
					{
					}
					finally
					{
						// Each enumerated printer is fully released with FinalReleaseComObject as
						// soon as it has been read, including one whose reads threw.
						if (printer != null && Marshal.IsComObject(printer))
						{
							Marshal.FinalReleaseComObject(printer);
						}
					}
				}
			}
			catch (Exception ex)
			{
                DataServiceTrace.TraceError(MsgNum.CannotFindInstalledPrinters, 
                    DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_FIND_INSTALLED_PRINTERS + @": ", ex);
            }
			finally
			{
				// The server and the collection get one ReleaseComObject each, done here so it
				// also happens on failure.
				if (printServer != null && Marshal.IsComObject(printServer))
				{
					Marshal.ReleaseComObject(printServer);
				}

				if (printers != null && Marshal.IsComObject(printers))
				{
					Marshal.ReleaseComObject(printers);
				}
			}
            
			// Serialization is outside the try, so an exception from it reaches the remote caller.
			return XmlPrinters.Serialize(printerList);
		}
		#endregion


		#region FindPrintJobId

		public int FindPrintJobId(int spoolerId, string printerName, string computerName, string domain,
			bool partOfDomain, DateTime submittedTime, object data)
		{
			try
			{
				using (var barTender = new DbStoredProcedure(null, false))
				{
					barTender.Name = "[dbo].[SpFindPrintJobId]";

					barTender.Timeout = 0;

					DbParameter dbParameter = barTender.CreateParameter("@spoolerId", ParameterDirection.Input);
					dbParameter.Value = spoolerId;
					barTender.Parameters.Add(dbParameter);

					dbParameter = barTender.CreateParameter("@printerName", ParameterDirection.Input);
					dbParameter.Value = printerName;
					barTender.Parameters.Add(dbParameter);

					dbParameter = barTender.CreateParameter("@computerName", ParameterDirection.Input);
					dbParameter.Value = computerName;
					barTender.Parameters.Add(dbParameter);

					dbParameter = barTender.CreateParameter("@domain", ParameterDirection.Input);
					dbParameter.Value = domain;
					barTender.Parameters.Add(dbParameter);

					dbParameter = barTender.CreateParameter("@partOfDomain", ParameterDirection.Input);
					dbParameter.Value = partOfDomain;
					barTender.Parameters.Add(dbParameter);

					dbParameter = barTender.CreateParameter("@submittedUtcTimeMin", ParameterDirection.Input);
					// The submission time becomes a window of two minutes on each side, sent as
					// UTC ticks. For example, a local 10:00 gives 09:58 to 10:02, each converted
					// to UTC before taking Ticks; a DateTime of unspecified kind is treated as
					// local by ToUniversalTime.
					dbParameter.Value = submittedTime.AddMinutes(-2.0d).ToUniversalTime().Ticks;
					barTender.Parameters.Add(dbParameter);

					dbParameter = barTender.CreateParameter("@submittedUtcTimeMax", ParameterDirection.Input);
					dbParameter.Value = submittedTime.AddMinutes(2.0d).ToUniversalTime().Ticks;
					barTender.Parameters.Add(dbParameter);

					dbParameter = barTender.CreateParameter("@id", ParameterDirection.Output);
					dbParameter.DbType = DbType.Int32;
					// Pre-set to int.MinValue, the value this class uses for not found.
					dbParameter.Value = int.MinValue;
					barTender.Parameters.Add(dbParameter);

					barTender.Execute();

					// The output value is unboxed to int; DBNull or any non-int value makes the
					// cast throw, and the catch then returns int.MinValue.
					return (int)(barTender.Parameters["@id"]).Value;
				}
			}
			catch (Exception ex)
			{
                DataServiceTrace.TraceError(MsgNum.CannotFindDbPrintJobValue, 
                    DataServiceTrace.CategoryBtSystemService,
                    BtStrings.IDS_CANNOT_FIND_PRINT_JOB_ID + @": ", ex);
			}

			return int.MinValue;
		}

		#endregion


		#region CreateReprint
		/// <summary>
		/// Errors are traced and the partly filled command is still returned, so a caller can
		/// receive a command without Format or PrintSetup.
		/// </summary>
		RequestCommandReprint CreateReprint(int printJobId, string printer, EntityConnection connection)
		{
			var command = new RequestCommandReprint();

			try
			{
				// Configure the reprint command
				command.WaitForJobToComplete = false;
				// Each Specified flag is set along with its value so the XML serializer writes
				// these false values instead of omitting them.
				command.WaitForJobToCompleteSpecified = true;

				command.ReturnPrintData = false;
				command.ReturnPrintDataSpecified = true;

				var printJobEntity = EntityFactory.CreateEntity<BtPrintJobsEntity>(connection);

				var formatEntity = EntityFactory.CreateEntity<BtFormatsEntity>(connection);

				// The job row supplies FormatID, NameID and PrinterID for the lookups that follow.
				printJobEntity.PrintJobID = printJobId;
				printJobEntity.Find(false, false, ETableLockType.None);

				// Serialize the label format.
				var formatHelper = new FormatLogger();
				formatHelper.FormatID = printJobEntity.FormatID;
				formatHelper.Connection = connection;
                formatHelper.CreateEntities();

				command.Format = formatHelper.CreateFormatForReprint();

				var nameEntity = EntityFactory.CreateEntity<BtPrintJobNamesEntity>(connection);
				nameEntity.PrintJobNameID = printJobEntity.NameID;
				nameEntity.Find(false, false, ETableLockType.None);
				// JobName stays unset when the name lookup yields an empty or null name.
				if (!String.IsNullOrEmpty(nameEntity.Name))
				{
					command.JobName = nameEntity.Name;
				}
					
				command.PrintSetup = new PrintSetupBasicType();

				// A null or empty printer argument means reprinting to the printer recorded for
				// the original job; any other value replaces it.
				if (printer == null || printer == String.Empty)
				{
					var printerEntity = EntityFactory.CreateEntity<PrintersEntity>(connection);
					printerEntity.PrinterID = printJobEntity.PrinterID;
					printerEntity.Find(false, false, ETableLockType.None);

					command.PrintSetup.Printer = printerEntity.Name;
				}
				else
				{
					command.PrintSetup.Printer = printer;
				}
			}
			catch (Exception ex)
			{
                DataServiceTrace.TraceError(MsgNum.FailedToCreateReprintCommand, 
                    DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_CREATE_REPRINT_COMMAND + @": ", ex);
            }

			return command;
		}
		#endregion

		#region CreateReprintPages
		/// <summary>
		///     Recreates the page information for a print job so it can be reprinted.
		/// </summary>
		/// <param name="pje">Page entity describing the print job.</param>
		/// <returns>XML Pages array.</returns>
		PagesType CreateReprintPages(BtPrintJobsEntity pje, ResubmitPrintJobLabelsLabel[] labelIds,
            EntityConnection connection)
		{
			// Without explicit label ids the whole job is rebuilt page by page from its stored
			// page numbers.
			if (labelIds == null)
			{
				return CreateReprintPages(pje, connection);
			}

			PagesType pages = null;

			try
			{
				if (pje == null)
				{
					throw new Exception(BtStrings.IDS_SUBMISSION_INFORMATION_IS_UNAVAILABLE);
				}

				var labelRows = pje.LabelRows;
				var labelColumns = pje.LabelColumns;
				// Labels per page from the job's stored layout. For example, 2 rows by 3 columns
				// allow up to 6 labels per page; zero in either dimension is rejected below.
				int labelsInPage = labelRows * labelColumns;

				if (labelsInPage == 0)
				{
					throw new Exception(BtStrings.IDS_SUBMISSION_INFORMATION_IS_UNAVAILABLE);
				}

				pages = new PagesType();

				var pagesCol = new List<PagesTypePage>();

				int labelCount = labelIds.Length;

				// i walks through labelIds and is advanced only by the copy loop below; pageNumber
				// counts the rebuilt pages from 1.
				for (int i = 0, pageNumber = 1; i < labelCount; pageNumber++)
				{
					var page = new PagesTypePage();

					// limit is the index of the last label that still fits on this page; last
					// scans forward from i.
					int limit = i + labelsInPage - 1;
					int last = i;
					// the page ends at the first label that has media handling
					while (true)
					{
						int id = labelIds[last].Value;
						var label = EntityFactory.CreateEntity<BtPrintedLabelsEntity>(connection);
						label.PrintedLabelID = id;
						// Each label is read here only for its MediaHandlingAction;
						// CreateReprintLabel loads it again in full below.
						label.Find(true, false, ETableLockType.None);

						// -1 means no media handling; the first label with an action closes the
						// page, and its action is copied onto the page.
						if (label.MediaHandlingAction != -1)
						{
							page.MediaHandlingAction = (PagesTypePageMediaHandlingAction)label.MediaHandlingAction;
							page.MediaHandlingActionSpecified = true;

							if (pages.MediaHandling == false)
							{
								pages.MediaHandling = true;
							}

							break; // get out of the loop since we've got what we needed
						}

						// The page also closes at the last requested label or when it is full.
						// Example: 6 labels at 4 per page with an action on the second give page 1
						// labels 0 and 1, then page 2 starting at 2 with limit 5 takes labels 2 to
						// 5.
						if (last == labelCount - 1 || last == limit)
						{
							break;
						}

						last++;
					}

					// an array that can hold all of the labels of the page
					int count = last - i + 1;
					var labelCol = new PagesTypePageLabel[count];
					for (int k = 0; k < count; k++)
					{
						int labelID = labelIds[i].Value;

						// Positions restart at 1 on every page, so they follow the requested order
						// rather than where the labels were originally printed.
						labelCol[k] = CreateReprintLabel(labelID, k + 1, connection);

						i++;
					}

					page.Items = labelCol;

					page.PrintedPageNumber = pageNumber;
					page.LabelFormatPageNumber = 1; // Because we are creating a label for each object, this is always 1.

					pagesCol.Add(page);
				}

				pages.Items = pagesCol.ToArray();
				pages.TotalPages = pages.Items.Length;
				// TotalPages is the number of rebuilt pages and TotalLabels the number of
				// requested ids.
				pages.TotalLabels = labelCount;
			}
			catch (Exception ex)
			{
                DataServiceTrace.TraceVerbose(MsgNum.CannotRecreatePagesAndLabelsValue,
                    DataServiceTrace.CategoryBtSystemService, ex.Message);
			    // Traced at verbose level and rethrown, so the caller's catch reports the failure
			    // and the whole resubmission stops.
			    throw;
			}

			return pages;
		}

		/// <summary>
		/// Rebuilds every page of the job, loading the printed labels stored under each page number
		/// from 1 to the job's TotalPages.
		/// </summary>
		PagesType CreateReprintPages(BtPrintJobsEntity pje, EntityConnection connection)
		{
			PagesType pages = null;

			try
			{
				if (pje == null)
				{
					throw new Exception(BtStrings.IDS_SUBMISSION_INFORMATION_IS_UNAVAILABLE);
				}

				pages = new PagesType();

				int totalPages = 0;
				int totalLabels = 0;

				totalPages = pje.TotalPages;

				var pagesCol = new List<PagesTypePage>();

				for (int i = 0; i < totalPages; i++)
				{
					var page = new PagesTypePage();

					var pEntity = EntityFactory.CreateEntity<BtPrintedLabelsEntity>(connection);
					pEntity.PrintJobID = pje.PrintJobID;
					pEntity.PrintedPageNumber = i + 1;
					var labels = pEntity.LoadCollection<BtPrintedLabelsEntity>(false, true, ETableLockType.None);

					// A null collection counts as zero labels.
					int labelCount = labels != null ? labels.Count : 0;

					if (labelCount == 0)
					{
						// Empty pages are dropped from Items but still counted in TotalPages; for
						// example, TotalPages 3 with nothing stored for page 2 gives pages
						// numbered 1 and 3 and TotalPages 3.
						continue;
					}

					var labelCol = new PagesTypePageLabel[labelCount];

					for (int j = 0; j < labelCount; j++)
					{
						var label = labels[j];

						var labelID = label.PrintedLabelID;
						// The original LabelNumber is kept as the position, unlike the explicit-id
						// overload, which renumbers from 1.
						labelCol[j] = CreateReprintLabel(labelID, label.LabelNumber, connection);

						// Only the last label of a page can give the page its media handling
						// action; actions on earlier labels of the page are not used.
						if ((j == labelCount - 1) && (label.MediaHandlingAction != -1))
						{
							page.MediaHandlingAction = (PagesTypePageMediaHandlingAction)label.MediaHandlingAction;
							page.MediaHandlingActionSpecified = true;

							if (pages.MediaHandling == false)
							{
								pages.MediaHandling = true;
							}
						}
					}

					totalLabels += labelCount;

					page.Items = labelCol;

					page.PrintedPageNumber = i + 1;
					page.LabelFormatPageNumber = 1; // Because we are creating a label for each object, this is always 1.

					pagesCol.Add(page);
				}

				pages.Items = pagesCol.ToArray();

				// handles the cases where there are non-sequential print job numbers for some reason
				pages.TotalPages = totalPages;
				pages.TotalLabels = totalLabels;
			}
			catch (Exception ex)
			{
                DataServiceTrace.TraceVerbose(MsgNum.CannotRecreatePagesValue, 
                    DataServiceTrace.CategoryBtSystemService, ex.Message);
			    throw;
			}

			return pages;
		}
		#endregion

		#region CreateReprintLabel
		/// <summary>
		///     Recreates the label information for a label so it can be returned as a
		///     preview.
		/// </summary>
		/// <param name="labelId">ID of the printed label.</param>
		/// <param name="position">Position of the label on the page.</param>
		/// <returns>XML label.</returns>
		PagesTypePageLabel CreateReprintLabel(int labelId, int position, EntityConnection connection)
		{
			// Each stored object becomes a label object with its name, type and substrings, plus a
			// cached image file when it has an image key.
			PagesTypePageLabel label = null;

			try
			{
				label = new PagesTypePageLabel();

			    // These entities are created once and reused for every object and substring, each
			    // lookup overwriting the key before Find.
			    var oe = EntityFactory.CreateEntity<BtObjectsEntity>(connection);
                var se = EntityFactory.CreateEntity<StringResourcesEntity>(connection);
                var labelEntity = EntityFactory.CreateEntity<BtImageBlobsEntity>(connection);
                var sr = StringResourceCache.Instance;

                oe.PrintedLabelID = labelId;
				var poleCol = oe.LoadCollection<BtObjectsEntity>(false, true, ETableLockType.None);

				// A null object collection gives a label with only its position and no items.
				if (poleCol == null)
				{
					label.Position = position;
					return label;
				}

				int objCount = poleCol.Count;
				var labelObjects = new PagesTypePageLabelObject[objCount];

				for (int j = 0; j < objCount; j++)
				{
					var labelObject = new PagesTypePageLabelObject();

					var pole = poleCol[j];
					int objectId = pole.ObjectID;

					var pse = EntityFactory.CreateEntity<BtSubStringsEntity>(connection);
					var pve = EntityFactory.CreateEntity<BtSubStringValuesEntity>(connection);
					// obne serves both the substring share names and, after the substring loop,
					// the object's own name.
					var obne = EntityFactory.CreateEntity<BtObjectNamesEntity>(connection);

					pse.ObjectID = objectId;
                    var poseCol = pse.LoadCollection<BtSubStringsEntity>(false, true, ETableLockType.None);

					if (poseCol != null)
					{
						int subCount = poseCol.Count;

						var subStrings = new PagesTypePageLabelObjectSubString[subCount];

						for (int k = 0; k < subCount; k++)
						{
							var subString = new PagesTypePageLabelObjectSubString();

							var pose = poseCol[k];

							// Called before every StringID lookup on the reused se entity, here
							// and again for the object type below.
							se.ToggleAllSelected(false);
							se.StringID = pose.TypeStringID;
							se.Find(false, false, ETableLockType.None);

							subString.Position = pose.StringNumber;

							obne.ObjectNameID = pose.ShareNameID;
							obne.Find(false, false, ETableLockType.None);
							subString.Sharename = obne.Name;

							// The substring type is the stored enumeration value cast to the XML
							// enum, without a range check.
							subString.Type = (PagesTypePageLabelObjectSubStringType)se.Enumeration;

							pve.SubStringValueID = pose.SubStringValueID;
							pve.Find(false, false, ETableLockType.None);
							subString.Value = new PagesTypePageLabelObjectSubStringValue();

							// Indicator for binary data.
							if (pve.String.Contains("\r"))
							{
								// Values containing a carriage return are sent as Base64 of their
								// UTF-16 little-endian bytes and tagged Base64. For example, A,
								// carriage return, B becomes bytes 41 00 0D 00 42 00, which is
								// QQANAEIA; values without one are sent as plain text.
								subString.Value.Type = "Base64";
								var unicode = new UnicodeEncoding();
								byte[] data = unicode.GetBytes(pve.String);
								subString.Value.Text = Convert.ToBase64String(data);
							}
							else
							{
								subString.Value.Text = pve.String;
							}

							subStrings[k] = subString;
						}

						labelObject.Items = subStrings;
					}

					obne.ObjectNameID = pole.ObjectNameID;
					obne.Find(false, false, ETableLockType.None);

					labelObject.Name = obne.Name;

					int objTypeId = pole.ObjectTypeStringID;

					se.ToggleAllSelected(false);
					se.StringID = objTypeId;
					se.Find(false, false, ETableLockType.None);

					// Every object type with an enumeration of 100 or more is reported as Barcode;
					// below 100 the resource string itself is used. For example, 105 gives Barcode
					// and 3 gives that resource's text.
					bool barcode = (se.Enumeration >= 100);

					labelObject.Type = barcode ? "Barcode" : se.String;

                    if (pole.ImageKey.Length > 0)
                    {
                        string fileName = null;
                        string type0 = null;
                        SHA1Key hash = new SHA1Key(pole.ImageKey); 
                            
                        // Looks for a file already cached under the SHA-1 key; on a miss the image
                        // is read from the database by secondary key and added to the cache.
                        ImageFileCache.GetFileName(hash, out fileName, out type0);
                        if (fileName == null)
                        {
                            labelEntity.ToggleAllSelected(false);
                            labelEntity.SecondaryKey = pole.ImageKey;
                            labelEntity.FlagSelectedForSubKey(true);

                            // A non-zero Find result is treated as found; on zero the object is
                            // sent without a file.
                            if (labelEntity.Find(false, true, ETableLockType.None) != 0)
                            {
                                fileName = ImageFileCache.AddFile(hash, labelEntity.Blob, labelEntity.Type);
                                type0 = labelEntity.Type;
                            }
                        }

                        if (fileName != null)
                        {
                            // HashKey is what ReleaseImages later decodes to release this cache
                            // entry, so it is set only when a file was obtained.
                            labelObject.HashKey = Convert.ToBase64String(pole.ImageKey);
                            labelObject.File = new PagesTypePageLabelObjectFile();
                            labelObject.File.Name = fileName;
                            labelObject.File.Type = type0;
                        }
                    }
					labelObjects[j] = labelObject;
				}

				label.Items = labelObjects;
				label.Position = position;
			}
			catch (Exception ex)
			{
                DataServiceTrace.TraceVerbose(MsgNum.FailedToRecreatePrintedLabel,
                    DataServiceTrace.CategoryBtSystemService, 
                    BtStrings.IDS_CANNOT_RECREATE_PRINTED_LABEL + @": " + ex.Message);
                // Rethrown after tracing, so one label that cannot be rebuilt stops the whole page
                // list or preview.
                throw;
			}

			return label;
		}
		#endregion


        #region GetPrintResults
        /// <summary>
        /// Id comes from the echoed reprint info, messages from the single reprint entry, and
        /// Success only from the finished-job message.
        /// </summary>
        PmtResult GetPrintResults(ResponseCommand cmd)
		{
			PmtResult results = null;
			List<PmtMessage> messages = null;

			try
			{
				results = new PmtResult();

				messages = new List<PmtMessage>();

				// Check to make sure we got a job back...
				if (cmd == null || cmd.DataServices == null ||
                    cmd.DataServices.ReprintInfo == null ||
                    cmd.Reprints == null || cmd.Reprints.Length != 1 || cmd.Reprints[0] == null)
				{
					// Reached when the command lacks the echoed reprint info or does not hold
					// exactly one reprint; the result then has no Id and carries a failure
					// message.
					throw new Exception(
                        String.Format(BtStrings.IDS_REPRINT_ERROR_NO_CONFIRMATION, 
                            BtStrings.IDS_DATASERVICE_NAME, BtStrings.IDS_BARTENDER));
				}

				BtSystemReprintInfo ri = cmd.DataServices.ReprintInfo;

				results.Id = ri.PrintJobID;
				results.IdSpecified = true;

				var pcr = cmd.Reprints[0];

				if (pcr.Messages != null)
				{
					for (int j = 0; j < pcr.Messages.Length; j++)
					{
						var msg = pcr.Messages[j];

						// If we get the JOB_FINISHED message (MsgNum.Job_Finished_RS) then
						// we've succeeded...
						if(msg != null)
						{
							// Success depends on this one message id; other messages, even errors,
							// never clear it once it is set.
							if(msg.Id == (int)MsgNum.Job_Finished_RS)
							{
								results.Success = true;
							}

							messages.Add(CreateBarTenderMessage(msg));
						}
					}
				}
			}
			catch (Exception ex)
			{
                string failure =
                    BtStrings.IDS_REPRINT_FAIL + @": " + DataServiceTrace.ExceptionCompositeMessage(ex);

                if (messages != null)
                {
                    PmtMessage fail = Support.CreateError(failure, MsgNum.ReprintJobMsgExceptionFail);
                    messages.Add(fail);
                }

                DataServiceTrace.TraceError(MsgNum.ReprintJobMsgExceptionFail, 
                    DataServiceTrace.CategoryBtSystemService, failure);
            }

			try
			{
				// Messages stays null when nothing was collected.
				if (messages.Count > 0)
				{
					results.Messages = messages.ToArray();
				}
			}
			catch (Exception exSerialize)
			{
                DataServiceTrace.TraceVerbose(MsgNum.ReprintJobMsgSerializeResultsValue,
                    DataServiceTrace.CategoryBtSystemService, exSerialize.Message);
			}

			return results;
		}
		#endregion

		#region GetPreviewResults
		/// <summary>
		/// On a malformed command this returns a one-element array holding a failure message
		/// instead of throwing.
		/// </summary>
		PmtMessage[] GetPreviewResults(ResponseCommand cmd)
		{
			List<PmtMessage> messages = null;

			try
			{
				messages = new List<PmtMessage>();

				// Check to make sure we got a job back...
				if(cmd == null || cmd.ExportLabelToImage == null 
					|| cmd.ExportLabelToImage.Length != 1 || cmd.ExportLabelToImage[0] == null)
				{
					throw new Exception(
						String.Format(BtStrings.IDS_REPRINT_ERROR_NO_RESPONSE, BtStrings.IDS_BARTENDER));
				}

				ResponseCommandExportPreview pcr = cmd.ExportLabelToImage[0];

				if (pcr.Messages != null)
				{
					for (int j = 0; j < pcr.Messages.Length; j++)
					{
						ResponseMessageType msg = pcr.Messages[j];

						if(msg != null)
						{
							messages.Add(CreateBarTenderMessage(msg));
						}
					}
				}		
			}
			catch (Exception ex)
			{
                string failure =
                    BtStrings.IDS_PREVIEW_FAIL + @": " + DataServiceTrace.ExceptionCompositeMessage(ex);

                if (messages != null)
                {
                    PmtMessage fail = Support.CreateError(failure, MsgNum.PreviewMsgExceptionFail);
                    messages.Add(fail);
                }

                DataServiceTrace.TraceError(MsgNum.PreviewMsgExceptionFail, 
                    DataServiceTrace.CategoryBtSystemService, failure);
            }

			return messages.ToArray();
		}
		#endregion

		#region CreateBarTenderMessage
		/// <summary>
		/// Stamps the application name and this machine's name onto the copied fields; null input
		/// yields null.
		/// </summary>
		PmtMessage CreateBarTenderMessage(ResponseMessageType msg)
		{
			PmtMessage message = null;

			if (msg != null)
			{
				message = new PmtMessage();

				message.Application = BtStrings.IDS_BARTENDER;
				message.Id          = msg.Id;
				message.MessageResponse = msg.MessageResponse;
				message.Severity    = msg.Severity;
				message.Text        = msg.Text;
				message.Type        = msg.Category;
				message.Server      = Utils.LocalMachineName;
			}

			return message;
		}
		#endregion

		#region SubmitRequest
		BtRequestResult SubmitRequest(Request request, Guid requestGuid)
		{
			// The unlock code is written onto the request object itself before serialization, so
			// the caller's Request is changed by this call.
			request.UnlockCode = ReleaseInfo.SdkUnlockCode;

			var xmlSerializer = new XmlSerializer(typeof(Request));
			var xmlWriterSettings = new XmlWriterSettings();
			var sb = new StringBuilder();

			// Line breaks inside values are written unchanged; indentation is switched on only
			// when XmlRequestDirectory is set.
			xmlWriterSettings.NewLineHandling = NewLineHandling.None;
			if (!string.IsNullOrEmpty(ServiceProperties.DataServiceSettings.XmlRequestDirectory))
			{
				xmlWriterSettings.Indent = true;
				xmlWriterSettings.IndentChars = "   ";
			}

            using (XmlWriter writer = XmlWriter.Create(sb, xmlWriterSettings))
            {
                xmlSerializer.Serialize(writer, request);

                // Each Value element holding only whitespace has that content wrapped in a CDATA
                // section; for example two spaces become CDATA content, so they stay character
                // data instead of whitespace a reader may drop.
                string newStr = Regex.Replace(sb.ToString(), "<Value>\\s*</Value>", new
                    MatchEvaluator(FixWhitespace));

				// The request manager receives the rewritten text with requestGuid, the same guid
				// Abort passes to it.
				return BtRequestManager.Instance.Execute(newStr, requestGuid);
			}
		}

		private string FixWhitespace(Match m)
		{
			// Both tags of the match are rewritten, so the whitespace between them ends up inside
			// the CDATA section.
			string replacement = m.ToString().Replace("<Value>", "<Value><![CDATA[");

			return replacement.Replace("</Value>", "]]></Value>");
		}
		#endregion

		#region previewWorker_DoWork
		/// <summary>
		/// <para>
		/// Threaded worker for adding an image preview to the database 
		/// while the user can continue adding more images
		/// </para>
		/// </summary>
		void previewWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// The argument must be the PreviewWorkerArgs given to RunWorkerAsync; anything
				// else ends the work through the swallowed exception.
				var args = e.Argument as PreviewWorkerArgs;
				if (args == null)
				{
					throw new Exception("PreviewWorkerArgs not provided.");
				}

				using (var connection = EntityFactory.CreateConnection(true))
				{
                    var printedImage = EntityFactory.CreateEntity<BtPrintedLabelImagesEntity>(connection);
					printedImage.PrintedLabelID = args.LabelId;

                    // The existence check and the insert run inside one transaction.
                    connection.BeginTransaction();

					// An existing image is kept: a new one is saved only when FindKey returns no
					// valid id, so the first stored preview for a label is never overwritten.
					int labelID = printedImage.FindKey(true, true, true);

					if (!Utils.IsValidID(labelID))
					{
						printedImage.PrintedLabelID = args.LabelId;
						printedImage.ImageBlob = args.ImageBlob;
						printedImage.ImageType = "png";
						printedImage.Save();
					}

					// If anything throws before this point, the commit is skipped and the using
					// block disposes the connection.
					connection.CommitTransaction();
				}
			}
			catch (Exception)
			{
				// we can ignore these since this is
				// an async worker.
			}
		}
		#endregion


		/// <summary>
		/// Walks every label in export-label, export-page and reprint commands and releases the
		/// cache entry of each object with a HashKey; it skips null commands, so it also handles a
		/// command array left partly filled.
		/// </summary>
		private void ReleaseImages(RequestCommand[] commands)
        {
            if (commands != null)
            {
                foreach (var cmd in commands)
                {
                    if (cmd != null)
                    {
                        if (cmd.ExportLabelToImage != null)
                        {
                            foreach (var preview in cmd.ExportLabelToImage)
                            {
                                if (preview != null)
                                {
                                    ReleaseImages(preview.Label);
                                }
                            }
                        }

                        if (cmd.ExportPageToImage != null)
                        {
                            foreach (var pageCmd in cmd.ExportPageToImage)
                            {
                                if (pageCmd != null && pageCmd.Pages != null && pageCmd.Pages.Items != null)
                                {
                                    foreach (var pageType in pageCmd.Pages.Items)
                                    {
                                        ReleaseImages(pageType.Items);
                                    }
                                }
                            }
                        }

                        if (cmd.Reprints != null)
                        {
                            foreach (var pageCmd in cmd.Reprints)
                            {
                                if (pageCmd != null && pageCmd.Pages != null && pageCmd.Pages.Items != null)
                                {
                                    foreach (var pageType in pageCmd.Pages.Items)
                                    {
                                        ReleaseImages(pageType.Items);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void ReleaseImages(PagesTypePageLabel[] labels)
        {
            if (labels != null)
            {
                foreach (var label in labels)
                {
                    ReleaseImages(label);
                }
            }
        }

        private void ReleaseImages(PagesTypePageLabel label)
        {
            if (label != null && label.Items != null)
            {
                foreach (var obj in label.Items)
                {
                    // Objects without a HashKey never took a cache entry in CreateReprintLabel and
                    // are skipped.
                    if (obj.HashKey != null)
                    {
                        ImageFileCache.Release(new SHA1Key(
                            Convert.FromBase64String(obj.HashKey)));
                    }
                }
            }
        }

        #region Class PreviewWorkerArgs

        /// <summary>
        /// Carries the printed label id and image bytes from GeneratePreview to
        /// previewWorker_DoWork through RunWorkerAsync.
        /// </summary>
        private class PreviewWorkerArgs
		{
			public byte[] ImageBlob
			{
				get { return m_imageBlob; }
				set { m_imageBlob = value; }
			}
			private byte[] m_imageBlob;

			public int LabelId
			{
				get { return m_labelId; }
				set { m_labelId = value; }
			}
			private int m_labelId;
		}
		#endregion // Class PreviewWorkerArgs
	}
	#endregion // BtPrintJob
}
