/*
 * Receives printer and inventory event reports from remote clients and stores them in the database
 * without making the caller wait for the database work. Each public logging method wraps the
 * serialized event text in a work item, stamps it with local and UTC receipt times, and queues it
 * on the shared job thread manager. Any exception while queuing is traced locally instead of
 * reaching the client. When a queued item runs, its Execute deserializes the event and resolves
 * the computer, application, string, printer or item ids. It then writes the event rows on one
 * connection inside a transaction that is committed at the end.
 */
#region Using Directives

using System;

using Seagull.BtSystem;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;

#endregion Using Directives

namespace Seagull.BtSystem.Server
{
   /// <summary>
   /// This is a .NET remoting service used by the Print Management
   /// (BarTender UltraLite or BTMPS) client.
   /// </summary>
   public class PrintService : MarshalByRefObject, IPrintService
   {
      #region Member Variables

      /// <summary>
      /// Every work item this service creates is queued here. It is supplied by the host and only
      /// assigned in the constructor.
      /// </summary>
      JobThreadManager m_jobThreadManager;

      #endregion Member Variables

      /// <summary>
      /// Default constructor.
      /// </summary>
      /// <param name="jobThreadManager">Job thread manager instance.</param>
      public PrintService(JobThreadManager jobThreadManager)
      {
         // The manager is stored as given. The logging methods reach it only inside their try
         // blocks, so a problem with it is traced rather than thrown back to the client.
         m_jobThreadManager = jobThreadManager;
      }

      /// <summary>
      /// Override that returns the lifetime service object for this instance.
      /// </summary>
      /// <returns>lease instance.</returns>
      public override Object InitializeLifetimeService()
      {
         // Starts from the lease the remoting base class creates and shortens it. With a 30 second
         // initial time and a 30 second renew-on-call time, an instance that stops receiving calls
         // expires about 30 seconds after its last call. Each call extends the lease to at least
         // 30 seconds from that call.
         System.Runtime.Remoting.Lifetime.ILease lease = (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();
         lease.InitialLeaseTime = TimeSpan.FromSeconds(30);
         lease.RenewOnCallTime = TimeSpan.FromSeconds(30);
         return lease;
      }

      /// <summary>
      /// Called by the client to log either a print server start
      /// event or a message to print server events.
      /// </summary>
      /// <param name="xml">A serialized instance of the Event class.</param>
      /// <param name="data">Unused.</param>
      /// <remarks>
      /// As this method is designed to fail if the service is busy,
      /// it traps all exceptions and logs it locally.
      /// When this method is complete, it returns, yielding control back to
      /// the client. A thread is is started to log the message, if the service
      /// is busy, the method will not log the message.
      /// </remarks>
      public void LogPrinterEvent(string xml, object data)
      {
         try
         {
            // Only packaging happens here. Deserializing and database work run later in Execute,
            // so malformed XML is not detected until then and the client gets no error for it.
            LogPrinterEventWorkItem workItem = new LogPrinterEventWorkItem();
            workItem.Xml = xml;
            // Both timestamps are taken when the call arrives, not when the item runs, so time
            // spent in the queue does not shift the stored event time. Execute stores them as
            // Ticks.
            workItem.DateTime = DateTime.Now;
            workItem.UTC = DateTime.UtcNow;
            // Any exception from queuing falls to the catch below. The event is then not stored,
            // only traced locally.
            m_jobThreadManager.QueueUserWorkItem(workItem);
         }
         catch (Exception e)
         {
            // An exception trying to log the message.  Just log it.
            DataServiceTrace.TraceError(MsgNum.MESSAGE_ERROR, DataServiceTrace.CategoryBtSystemService, 
                                        BtStrings.IDS_A_MESSAGE_COULD_NOT_BE_LOGGED_DUE_TO_THE_FOLLOWING_ERROR + ": ",
                                        e);
         }
      }

      /// <summary>
      /// Called by the client to log either an inventory server start
      /// event or a message to inventory server events.
      /// </summary>
      /// <param name="xml">A serialized instance of the Event class.</param>
      /// <param name="data">Unused.</param>
      /// <remarks>
      /// As this method is designed to fail if the service is busy,
      /// it traps all exceptions and logs it locally.
      /// When this method is complete, it returns, yielding control back to
      /// the client. A thread is is started to log the message, if the service
      /// is busy, the method will not log the message.
      /// </remarks>
      public void LogInventoryEvent(string xml, object data)
      {
         try
         {
            // Same packaging as the printer path. Only the work item type differs, and that type
            // selects the inventory Execute below.
            LogInventoryEventWorkItem workItem = new LogInventoryEventWorkItem();
            workItem.Xml = xml;
            workItem.DateTime = DateTime.Now;
            workItem.UTC = DateTime.UtcNow;
            m_jobThreadManager.QueueUserWorkItem(workItem);
         }
         catch (Exception e)
         {
            // An exception trying to log the message.  Just log it.
            DataServiceTrace.TraceError(MsgNum.MESSAGE_ERROR, DataServiceTrace.CategoryBtSystemService,
                                        BtStrings.IDS_A_MESSAGE_COULD_NOT_BE_LOGGED_DUE_TO_THE_FOLLOWING_ERROR + ": ",
                                        e);
         }
      }


      /// <summary>
      /// Contains data passed to the LogPrinterMessage worker thread.
      /// </summary>
      [Serializable]
      class LogPrinterEventWorkItem : BaseUserWorkItem
      {
         #region Member Variables

         /// <summary>
         /// Serialized Event text exactly as received from the client. DataSize also uses it to
         /// estimate the marshaled size.
         /// </summary>
         String m_xml;

         /// <summary>
         /// Local receipt time set by LogPrinterEvent and written to the event's DateTime column as
         /// ticks.
         /// </summary>
         DateTime m_dateTime;

         /// <summary>
         /// UTC receipt time set by LogPrinterEvent and written to the event's UTC column as ticks.
         /// </summary>
         DateTime m_utc;

         #endregion Member Variables

         #region Properties

         /// <summary>
         /// Gets and sets the XML string.
         /// </summary>
         public String Xml
         {
            get
            {
               return m_xml;
            }
            set
            {
               m_xml = value;
            }
         }

         /// <summary>
         /// Gets and sets the local DateTime instance
         /// </summary>
         public DateTime DateTime
         {
            get
            {
               return m_dateTime;
            }
            set
            {
               m_dateTime = value;
            }
         }

         /// <summary>
         /// Gets and sets the UTC DateTime instance.
         /// </summary>
         public DateTime UTC
         {
            get
            {
               return m_utc;
            }
            set
            {
               m_utc = value;
            }
         }

         #endregion Properties

         /// <summary>
         /// Logs data about a print service message or application start event.
         /// </summary>
         /// <param name="stateInfo">
         /// The work item that holds the information to be logged.
         /// </param>
         /// <returns>true if successful, false otherwise</returns>
         protected override bool Execute(object stateInfo)
         {
            // The state object must be of this work item type. Otherwise retry mode is cancelled,
            // because a retry would get the same unusable input, and false is returned.
            LogPrinterEventWorkItem workItem = stateInfo as LogPrinterEventWorkItem;
            if (workItem == null)
            {
               this.CancelRetryMode();
               this.LogErrorMessage("NULL command arguments");
               return false;
            }
            Event e = Event.Deserialize(workItem.Xml);

            // An event is accepted only if it has a computer with at least a message or a printer.
            // For example, an event with a printer and no message passes and gets the empty
            // message string below. These input failures cancel retry because the same XML would
            // fail again.
            if (e == null || e.Computer == null || (e.Computer.Message == null && e.Computer.Printer == null))
            {
               // Invalid arguments. Log an error and resolve the failure.
               this.CancelRetryMode();
               this.LogErrorMessage(this.MessagePrefix + BtStrings.IDS_PRINTER_MESSAGE_IS_EMPTY);
               return false;
            }

            // A new connection is created for each run and kept in m_connection. Every entity and
            // cache lookup below is given it, so all of them share the transaction begun next.
            m_connection = EntityFactory.CreateConnection(true);
            bool found = false;

            PmPrinterEventsEntity printerEvents = EntityFactory.CreateEntity<PmPrinterEventsEntity>(m_connection);
            StringResourceCache stringCache = StringResourceCache.Instance;
            ApplicationCache applicationCache = ApplicationCache.Instance;

            // The transaction starts before the first lookup. That way the lookups and saves
            // below, which all receive this connection, run inside one transaction that is
            // committed only at the end.
            m_connection.BeginTransaction();

            // Kept in a local because it is used again for the printer lookup and for a new job
            // row, not only for the event row.
            int computerId = ServerInfo.GetId(true,
                                              m_connection,
                                              e.Computer.Name,
                                              e.Computer.DnsDomain,
                                              e.Computer.Workgroup);

            printerEvents.ApplicationId = applicationCache.FindId(e.AppName,
                                                          e.AppVersion,
                                                          e.AppVersionId,
                                                          e.AppVersionMajor,
                                                          e.AppVersionMinor,
                                                          e.AppVersionBuild,
                                                          m_connection);
            printerEvents.ComputerId = computerId;
            printerEvents.Guid = e.Guid;
            printerEvents.EventId = e.Id;
            printerEvents.InstanceId = e.AppInstancePid;
            printerEvents.InstanceGuid = e.AppInstanceGuid;
            // Severity and category text are turned into string-resource ids under their own
            // resource categories. The casts narrow FindId's result to the int columns.
            printerEvents.SeverityStringID = (int)stringCache.FindId(EResourceCategories.EventSeverity,
                                                                   e.Severity, m_connection);
            printerEvents.CategoryStringID = (int)stringCache.FindId(EResourceCategories.EventCategory,
                                                                   e.Category, m_connection);
            // Stored as raw ticks, that is, counts of 100-nanosecond intervals. So the local and
            // UTC columns differ by the server's UTC offset at receipt.
            printerEvents.DateTime = workItem.DateTime.Ticks;
            printerEvents.UTC = workItem.UTC.Ticks;

            PmStringsEntity strings = EntityFactory.CreateEntity<PmStringsEntity>(m_connection);
            // Defaults to the empty string, so an event with a printer but no message still gets a
            // MessageId.
            strings.SecondaryKey = SHA1Key.GenerateKey(string.Empty);
            strings.FlagSelectedForSubKey(true);
            strings.Text = string.Empty;

            if (e.Computer.Message != null)
            {
               // Key and text are taken from the same message so that they match for the unique
               // save below.
               strings.SecondaryKey = SHA1Key.GenerateKey(e.Computer.Message);
               strings.FlagSelectedForSubKey(true);
               strings.Text = e.Computer.Message;
            }

            // The save is told to use the text column, and the resulting Id becomes the event's
            // message id. The found flag is not read afterwards.
            strings.SaveEntityUnique((int)PmStringsEntity.ColumnNames.TEXT_COL, out found);

            printerEvents.MessageId = strings.Id;

            // Save printer data if present.
            if (e.Computer.Printer != null)
            {
               PrinterCache printerCache = PrinterCache.Instance;
               // The printer is identified by its name, model, host computer, port and comment,
               // plus the computer id. The resulting id goes on the event and, if a new job row is
               // created, on the job.
               int printerId = printerCache.FindId(e.Computer.Printer.Name, e.Computer.Printer.Model,
                                                     e.Computer.Name, e.Computer.Printer.Port,
                                                     e.Computer.Printer.Comment,
                                                     computerId, m_connection);
               printerEvents.PrinterId = printerId;
               // Clears the selection flags left from the message save, so the same strings entity
               // can be reused for the printer status.
               strings.ToggleAllSelected(false);

               // A null status and an empty status both become the empty string. This means
               // PrinterStateId is always set when a printer is present.
               if (!(string.IsNullOrEmpty(e.Computer.Printer.Status)))
               {
                  strings.SecondaryKey = SHA1Key.GenerateKey(e.Computer.Printer.Status);
                  strings.FlagSelectedForSubKey(true);
                  strings.Text = e.Computer.Printer.Status;
               }
               else
               {
                  strings.SecondaryKey = SHA1Key.GenerateKey(string.Empty);
                  strings.FlagSelectedForSubKey(true);
                  strings.Text = string.Empty;
               }

               strings.SaveEntityUnique((int)PmStringsEntity.ColumnNames.TEXT_COL, out found);

               printerEvents.PrinterStateId = strings.Id;
               // The event row is saved here, before any job handling, because the job's current
               // status and the later event update need this id.
               int eventId = printerEvents.Save();

               // Update PMPrintJobstatus if present.
               if (e.Computer.Printer.Job != null && e.Computer.Printer.Job.Status != "Completed")
               {
                  // Points the already saved event entity at its own row, so the job state and job
                  // id set below are written with Update.
                  printerEvents.ToggleAllSelected(false);
                  printerEvents.Id = eventId;

                  // Save the job state.
                  JobStatesEntity jobState = EntityFactory.CreateEntity<JobStatesEntity>(m_connection);
                  jobState.Description = e.Computer.Printer.Job.Status;
                  // The job status text is resolved to a JobStates id and stored on the event. The
                  // same id becomes the job's current state.
                  printerEvents.PrintJobStateId = jobState.LookupKey(true, false);

                  // Save the job.
                  PmPrintJobEntity jobs = EntityFactory.CreateEntity<PmPrintJobEntity>(m_connection);
                  jobs.Guid = e.Computer.Printer.Job.Guid;
                  // Looks up the job by its Guid. A result of Int32.MinValue is treated below as
                  // no existing job.
                  int jobId = jobs.LookupKey(true, true);
                  jobs.ToggleAllSelected(false);
                  jobs.CurrentStateId = printerEvents.PrintJobStateId;
                  jobs.CurrentStatusId = eventId;

                  // New job: the descriptive fields from the event are copied and the row is
                  // saved, which yields the job id. Client has its leading backslashes removed, so
                  // \\HOST becomes HOST.
                  if (jobId == Int32.MinValue)
                  {
                     jobs.Guid = e.Computer.Printer.Job.Guid;
                     jobs.ComputerId = computerId;
                     jobs.SpoolerId = e.Computer.Printer.Job.Id;
                     jobs.UserId = UsersCache.Instance.FindId(e.Computer.Printer.Job.User, m_connection);
                     jobs.Client = e.Computer.Printer.Job.Computer.TrimStart('\\');
                     jobs.Document = e.Computer.Printer.Job.Document;
                     jobs.Size = e.Computer.Printer.Job.Size;
                     jobs.TotalPages = e.Computer.Printer.Job.TotalPages;
                     jobs.PrintedPages = e.Computer.Printer.Job.PrintedPages;
                     jobs.PrinterId = printerId;

                     jobs.CreatedDateTime = e.Computer.Printer.Job.SubmittedTime.Ticks;
                     // ToUniversalTime treats a SubmittedTime of unspecified kind as local time.
                     // This means the UTC column differs from CreatedDateTime by the server's
                     // offset.
                     jobs.CreatedUTC = e.Computer.Printer.Job.SubmittedTime.ToUniversalTime().Ticks;
                     jobs.SchedulePriority = e.Computer.Printer.Job.SchedulePriority;
                     jobs.ScheduleStartTime = e.Computer.Printer.Job.ScheduleStartTime.Ticks;
                     jobs.ScheduleUntilTime = e.Computer.Printer.Job.ScheduleUntilTime.Ticks;
                     jobs.DataType = e.Computer.Printer.Job.DataType;
                     jobs.NotifyUser = e.Computer.Printer.Job.NotifyUser;
                     jobs.PrintProcessor = e.Computer.Printer.Job.PrintProcessor;
                     jobs.NumberOfErrors = e.Computer.Printer.Job.NumberOfErrors;
                     jobs.NumberOfWarnings = e.Computer.Printer.Job.NumberOfWarnings;

                     jobId = jobs.Save();
                  }
                  else
                  {
                     // Existing job: only counters the client marked as specified are overwritten,
                     // along with the current state and status set above. All other columns keep
                     // their stored values.
                     jobs.Id = jobId;
                     if (e.Computer.Printer.Job.TotalPagesSpecified)
                       jobs.TotalPages = e.Computer.Printer.Job.TotalPages;

                     if (e.Computer.Printer.Job.PrintedPagesSpecified)
                       jobs.PrintedPages = e.Computer.Printer.Job.PrintedPages;

                     if (e.Computer.Printer.Job.NumberOfErrorsSpecified)
                       jobs.NumberOfErrors = e.Computer.Printer.Job.NumberOfErrors;

                     if (e.Computer.Printer.Job.NumberOfWarningsSpecified)
                       jobs.NumberOfWarnings = e.Computer.Printer.Job.NumberOfWarnings;

                     jobs.Update(true, true);
                  }

                  // Links the event to the job and writes the job state and job id onto the event
                  // row saved earlier.
                  printerEvents.PrintJobId = jobId;
                  printerEvents.Update(true, true);
               }
            }
            
            // Reached only when no step above threw, so all rows written on this connection become
            // visible together.
            m_connection.CommitTransaction();

            return true;
         }

         public override string MessagePrefix
         {
            get
            {
               // Prepended to the input error message that Execute logs.
               return BtStrings.IDS_CANNOT_LOG_PRINT_SERVICE_EVENT;
            }
         }
        
         /// <summary>
         /// Holds an estimate of the marshaled data size.
         /// </summary>
         public override int DataSize
         {
            get
            {
               // Two bytes per UTF-16 character, so a 1,500-character XML string gives 3,000.
               return sizeof(char) * m_xml.Length;
            }
         }
      }


      /// <summary>
      /// Contains data passed to the LogInventoryMessage worker thread.
      /// </summary>
      [Serializable]
      class LogInventoryEventWorkItem : BaseUserWorkItem
      {
         #region Member Variables

         /// <summary>
         /// Serialized Event text as received from LogInventoryEvent. DataSize also uses it.
         /// </summary>
         String m_xml;

         /// <summary>
         /// Local receipt time, written to the inventory event as ticks.
         /// </summary>
         DateTime m_dateTime;

         /// <summary>
         /// UTC receipt time, written to the inventory event as ticks.
         /// </summary>
         DateTime m_utc;

         #endregion Member Variables

         #region Properties

         /// <summary>
         /// Gets and sets the XML string.
         /// </summary>
         public String Xml
         {
            get
            {
               return m_xml;
            }
            set
            {
               m_xml = value;
            }
         }

         /// <summary>
         /// Gets and sets the local DateTime instance
         /// </summary>
         public DateTime DateTime
         {
            get
            {
               return m_dateTime;
            }
            set
            {
               m_dateTime = value;
            }
         }

         /// <summary>
         /// Gets and sets the UTC DateTime instance.
         /// </summary>
         public DateTime UTC
         {
            get
            {
               return m_utc;
            }
            set
            {
               m_utc = value;
            }
         }

         #endregion Properties

         /// <summary>
         /// Logs data about an inventory service message or application start event.
         /// </summary>
         /// <param name="stateInfo">
         /// The work item that holds the information to be logged.
         /// </param>
         /// <returns>true if successful, false otherwise</returns>
         protected override bool Execute(object stateInfo)
         {
            // Same state check as the printer item: the wrong type cancels retry and returns
            // false.
            LogInventoryEventWorkItem workItem = stateInfo as LogInventoryEventWorkItem;
            if (workItem == null)
            {
               this.CancelRetryMode();
               this.LogErrorMessage("NULL command arguments");
               return false;
            }
            Event e = Event.Deserialize(workItem.Xml);

            // Unlike printer events, inventory events need both a message and an inventory item.
            // Missing either cancels retry and logs the same empty-message text.
            if (e == null || e.Computer == null || e.Computer.Message == null || e.Computer.InventoryItem == null)
            {
               // Invalid arguments. Log an error and resolve the failure.
               this.CancelRetryMode();
               this.LogErrorMessage(this.MessagePrefix + BtStrings.IDS_PRINTER_MESSAGE_IS_EMPTY);
               return false;
            }

            m_connection = EntityFactory.CreateConnection(true);
            bool found = false;

            PmInvEventsEntity invEvents = EntityFactory.CreateEntity<PmInvEventsEntity>(m_connection);
            StringResourceCache stringCache = StringResourceCache.Instance;
            ApplicationCache applicationCache = ApplicationCache.Instance;

            m_connection.BeginTransaction();

            int computerId = ServerInfo.GetId(true,
                                              m_connection,
                                              e.Computer.Name, 
                                              e.Computer.DnsDomain,
                                              e.Computer.Workgroup);

            invEvents.ApplicationId = applicationCache.FindId(e.AppName,
                                                          e.AppVersion,
                                                          e.AppVersionId,
                                                          e.AppVersionMajor,
                                                          e.AppVersionMinor,
                                                          e.AppVersionBuild,
                                                           m_connection);
            invEvents.ComputerId = computerId;
            invEvents.Guid = e.Guid;
            invEvents.EventId = e.Id;
            invEvents.InstanceId = e.AppInstancePid;
            invEvents.InstanceGuid = e.AppInstanceGuid;
            invEvents.SeverityStringID = (int)stringCache.FindId(EResourceCategories.EventSeverity,
                                                                   e.Severity, m_connection);
            invEvents.CategoryStringID = (int)stringCache.FindId(EResourceCategories.EventCategory,
                                                                   e.Category, m_connection);
            invEvents.DateTime = workItem.DateTime.Ticks;
            invEvents.UTC = workItem.UTC.Ticks;
            // The reporting user is resolved to an id here. The printer path stores no user on its
            // event row.
            invEvents.UserId = UsersCache.Instance.FindId(e.Computer.User, m_connection);

            PmInvItemStringsEntity invStrings = EntityFactory.CreateEntity<PmInvItemStringsEntity>(m_connection);
            PmInvStringsEntity strings = EntityFactory.CreateEntity<PmInvStringsEntity>(m_connection);

            // The message is known to be non-null from the check above, so it is saved directly
            // without an empty-string fallback.
            strings.SecondaryKey = SHA1Key.GenerateKey(e.Computer.Message);
            strings.FlagSelectedForSubKey(true);
            strings.Text = e.Computer.Message;

            strings.SaveEntityUnique((int)PmInvStringsEntity.ColumnNames.TEXT_COL, out found);

            invEvents.MessageStringId = strings.Id;

            // Each item field becomes a string id through SaveItemString, with null mapping to the
            // empty string. The ids are stored on the event and reused for the item row.
            invEvents.TypeId = SaveItemString(invStrings, e.Computer.InventoryItem.Type);
            invEvents.CategoryId = SaveItemString(invStrings, e.Computer.InventoryItem.Category);
            invEvents.DescriptionId = SaveItemString(invStrings, e.Computer.InventoryItem.Description);
            invEvents.PartNumberId = SaveItemString(invStrings, e.Computer.InventoryItem.PartNumber);
            invEvents.NotesId = SaveItemString(invStrings, e.Computer.InventoryItem.Notes);

            PmInvItemAttributesEntity invItemAttributes = EntityFactory.CreateEntity<PmInvItemAttributesEntity>(m_connection);
            PmInvItemsEntity items = EntityFactory.CreateEntity<PmInvItemsEntity>(m_connection);

            items.Guid = e.Computer.InventoryItem.Guid;
            // Looks the item up by Guid. Int32.MinValue below means no item exists yet.
            int itemId = items.LookupKey(true, true);

            // TotalQuantity is set before the branch, so it applies both to a new item and to an
            // update of an existing one.
            items.ToggleAllSelected(false);
            if (e.Computer.InventoryItem.TotalQuantitySpecified)
            {
               items.TotalQuantity = e.Computer.InventoryItem.TotalQuantity;
            }
            // New item: the Guid and all five string ids are written, and the saved row's id
            // becomes itemId.
            if (itemId == Int32.MinValue)
            {
               items.Guid = e.Computer.InventoryItem.Guid;
               items.TypeId = invEvents.TypeId;
               items.CategoryId = invEvents.CategoryId;
               items.DescriptionId = invEvents.DescriptionId;
               items.PartNumberId = invEvents.PartNumberId;
               items.NotesId = invEvents.NotesId;
               itemId = items.Save();
            }
            else
            {
               // Existing item: a field's id is copied only when the client sent that field,
               // because SaveItemString mapped null fields to the empty string. For example, an
               // event with only Notes set updates NotesId alone.
               items.Id = itemId;
               if (e.Computer.InventoryItem.Type != null)
               {
                  items.TypeId = invEvents.TypeId;
               }
               if (e.Computer.InventoryItem.Category != null)
               {
                  items.CategoryId = invEvents.CategoryId;
               }
               if (e.Computer.InventoryItem.Description != null)
               {
                  items.DescriptionId = invEvents.DescriptionId;
               }
               if (e.Computer.InventoryItem.PartNumber != null)
               {
                  items.PartNumberId = invEvents.PartNumberId;
               }
               if (e.Computer.InventoryItem.Notes != null)
               {
                  items.NotesId = invEvents.NotesId;
               }
               items.Update(true, true);
               // All stored attribute rows for the item are then deleted, so the loop below
               // replaces the attribute set rather than merging into it. An event with no
               // Attributes list leaves an existing item with none.
               invItemAttributes.ItemId = itemId;
               invItemAttributes.FlagSelectedForWhere(true);
               invItemAttributes.Delete(true, false);
            }

            if (e.Computer.InventoryItem.Attributes != null)
            {
               foreach (EventComputerItemAttribute attribute in e.Computer.InventoryItem.Attributes)
               {
                  // Attributes with a null or empty name, or a null value, are skipped. An empty
                  // value is still stored.
                  if ((!String.IsNullOrEmpty(attribute.Name)) && attribute.Value != null)
                  {
                     invItemAttributes.ToggleAllSelected(false);
                     invItemAttributes.ItemId = itemId;
                     invItemAttributes.Name = attribute.Name;
                     invItemAttributes.Value = attribute.Value;
                     invItemAttributes.Save();
                  }
               }
            }

            // Quantities go on the event only when the client marked them specified. Otherwise
            // those columns are not set here.
            if (e.Computer.InventoryItem.TotalQuantitySpecified)
            {
               invEvents.TotalQuantity = e.Computer.InventoryItem.TotalQuantity;
            }
            if (e.Computer.InventoryItem.QuantityDeltaSpecified)
            {
               invEvents.QuantityDelta = e.Computer.InventoryItem.QuantityDelta;
            }

            invEvents.ItemId = itemId;
            // The event row is saved after the item so it can carry the item id. Its own id is
            // needed for the event attribute rows below.
            int eventId = invEvents.Save();

            // Attributes are also recorded per event, with names and values stored as string ids.
            // This lets each event keep the values it reported even after later events replace the
            // item's attribute set.
            if (e.Computer.InventoryItem.Attributes != null)
            {
               PmInvEventAttributesEntity invEventAttributes = EntityFactory.CreateEntity<PmInvEventAttributesEntity>(m_connection);
               PmInvAttributeStringsEntity invAttributeStrings = EntityFactory.CreateEntity<PmInvAttributeStringsEntity>(m_connection);
               foreach (EventComputerItemAttribute attribute in e.Computer.InventoryItem.Attributes)
               {
                  if ((!String.IsNullOrEmpty(attribute.Name)) && attribute.Value != null)
                  {
                     invEventAttributes.ToggleAllSelected(false);
                     invEventAttributes.EventId = eventId;

                     // Selections are cleared before each use because one entity saves both the
                     // name string and the value string.
                     invAttributeStrings.ToggleAllSelected(false);
                     invAttributeStrings.SecondaryKey = SHA1Key.GenerateKey(attribute.Name);
                     invAttributeStrings.FlagSelectedForSubKey(true);
                     invAttributeStrings.Text = attribute.Name;
                     invAttributeStrings.SaveEntityUnique((int)PmInvAttributeStringsEntity.ColumnNames.TEXT_COL, out found);
                     invEventAttributes.NameId = invAttributeStrings.Id;

                     invAttributeStrings.ToggleAllSelected(false);
                     invAttributeStrings.SecondaryKey = SHA1Key.GenerateKey(attribute.Value);
                     invAttributeStrings.FlagSelectedForSubKey(true);
                     invAttributeStrings.Text = attribute.Value;
                     invAttributeStrings.SaveEntityUnique((int)PmInvAttributeStringsEntity.ColumnNames.TEXT_COL, out found);
                     invEventAttributes.ValueId = invAttributeStrings.Id;

                     invEventAttributes.Save();
                  }
               }
            }

            m_connection.CommitTransaction();

            return true;
         }

         /// <summary>
         /// Returns the string id for text, treating null as the empty string so every inventory
         /// field gets an id. Flags are cleared first because one entity is reused for all five
         /// fields.
         /// </summary>
         private int SaveItemString(PmInvItemStringsEntity pmInvItemStrings, string text)
         {
            bool found = false;
            pmInvItemStrings.ToggleAllSelected(false);
            if (text != null)
            {
               pmInvItemStrings.SecondaryKey = SHA1Key.GenerateKey(text);
               pmInvItemStrings.FlagSelectedForSubKey(true);
               pmInvItemStrings.Text = text;
            }
            else
            {
               pmInvItemStrings.SecondaryKey = SHA1Key.GenerateKey(string.Empty);
               pmInvItemStrings.FlagSelectedForSubKey(true);
               pmInvItemStrings.Text = string.Empty;
            }
            pmInvItemStrings.SaveEntityUnique((int)PmInvItemStringsEntity.ColumnNames.Text, out found);

            return pmInvItemStrings.Id;
         }

         public override string MessagePrefix
         {
            get
            {
               // Prepended to the input error message that this item's Execute logs.
               return BtStrings.IDS_CANNOT_LOG_PRINT_SERVICE_EVENT;
            }
         }

         /// <summary>
         /// Holds an estimate of the marshaled data size.
         /// </summary>
         public override int DataSize
         {
            get
            {
               // Two bytes per UTF-16 character, so a 400-character XML string gives 800.
               return sizeof(char) * m_xml.Length;
            }
         }
      }
   }
}
