/*
 * Keeps an in-memory NetworkDataSet of the local print server's printers, their status and
 * capabilities, their jobs and their deletions, updates it from print server, printer and queue
 * events, and routes event XML through the EventRouter. The constructor runs Start on a background
 * thread. Initialize enumerates local printers into _cachedPrinters, keyed by stripped printer
 * name and each given a stored GUID, then builds the baseline rows and subscribes to events; after
 * that, a purge timer and the DoResourceMonitor thread run until Stop. Most handlers first resolve
 * a printer's GUID through _cachedPrinters under _cachedPrintersLock, then edit rows under
 * _printersLock, while job-table work is serialized by _finalizedJobsSyncObject. GetNetworkDataSet
 * copies rows changed since a caller-supplied time into the caller's dataset and stamps each table
 * with the snapshot time.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using EventSystem.Router;
using System.Data;
using System.Text.RegularExpressions;
using DriverAutomationLibrary;

namespace Maestro.Service
{
	internal partial class PrintOverseer
	{
		/// <summary>
		/// Timeout for every AcquireReaderLock here; ReaderWriterLock throws ApplicationException
		/// when it expires. The same value is also DoResourceMonitor's WaitAny period and its
		/// staleness threshold for a full refresh, so changing it changes all three.
		/// </summary>
		const int STANDARD_READER_LOCK_TIMEOUT = 5000; // 5 seconds
		/// <summary>
		/// Timeout in milliseconds for AcquireWriterLock calls; a few writer acquisitions pass
		/// STANDARD_READER_LOCK_TIMEOUT instead, which has the same 5000 value.
		/// </summary>
		const int STANDARD_WRITER_LOCK_TIMEOUT = 5000; // 5 seconds

		/// <summary>
		/// Model names that IsPrinterSupported rejects with a case-insensitive match; printers with
		/// these models get no rows and no event subscriptions.
		/// </summary>
		private static readonly string[] unsupportedModelNames = { "Microsoft XPS Document Writer", "Microsoft Office Document Image Writer Driver", "Send To Microsoft OneNote Driver" };

		/// <summary>
		/// Created in Initialize; its Name fills ComputerName on printer rows and is passed to
		/// AddJob for every job.
		/// </summary>
		private PrintServer _printServer;
		/// <summary>
		/// These naming details are captured once in Initialize and copied into each event's
		/// Computer.* parameters when non-empty. Either the three domain fields or _workgroup is
		/// filled, depending on whether NetworkDomain is empty.
		/// </summary>
		private string _comment;
		private string _domain;
		private string _dnsName;
		private string _dnsDomain;
		private string _workgroup;		
		/// <summary>
		/// Live printers keyed by name with the computer prefix removed by StripComputerName,
		/// guarded by _cachedPrintersLock. A name absent from this map makes the indexer throw
		/// KeyNotFoundException, which the handlers catch and trace.
		/// </summary>
		private Dictionary<string, CachedPrinter> _cachedPrinters = new Dictionary<string, CachedPrinter>();
		/// <summary>
		/// CachedPrinters removed by Printer_OnPrinterDeleted that still await Dispose. They are
		/// enqueued in deletion order under a lock on the queue itself, so PurgeDeletedItems can
		/// stop at the first entry that is still too young.
		/// </summary>
		private Queue<CachedPrinter> _deletedCachedPrinters = new Queue<CachedPrinter>();

		/// <summary>
		/// Guards the Printers, PrinterStatus and PrinterCapabilities tables of _networkDataSet.
		/// Handlers that nest two locks, such as Queue_OnJobNew and DeleteJobsOnPrinter, hold
		/// _cachedPrintersLock while taking this one.
		/// </summary>
		private System.Threading.ReaderWriterLock _printersLock = new System.Threading.ReaderWriterLock();
		/// <summary>
		/// Guards the _cachedPrinters dictionary. Readers take it for lookups; the writer lock is
		/// taken only to add, rename or remove entries and for Stop's teardown.
		/// </summary>
		private System.Threading.ReaderWriterLock _cachedPrintersLock = new System.Threading.ReaderWriterLock();

		/// <summary>
		/// Serializes access to the DeletedPrinters table between Printer_OnPrinterDeleted,
		/// PurgeDeletedPrinters and GetNetworkDataSet.
		/// </summary>
		private object _deletedPrintersSyncObject = new object();
		/// <summary>
		/// Incremented on every purge timer tick; the table purges run only when it is a multiple
		/// of _checkForDeletedJobsMultiplier.
		/// </summary>
		private uint _purgeDeletedItemsCounter = 0;
		private const long deletedJobsLifetimeInMinutes = 1;
		/// <summary>
		/// 1 * 10,000,000 * 60 = 600,000,000 ticks. Rows in DeletedPrinters and JobStatus whose
		/// LastUpdatedTicks fall this far behind the current timestamp are purged.
		/// </summary>
		private const long deletedJobsLifetimeInDateTimeTicks = deletedJobsLifetimeInMinutes * 10000000 * 60;  // 10,000,000 ticks in a second
		private const int PURGE_TIMER_INTERVAL = 2500;	// Number of milliseconds between purges
		private const uint _checkForDeletedJobsFrequency = 15000;	// The number of milliseconds between checks to purge deleted printers and to purge jobs.
		/// <summary>
		/// 15000 / 2500 = 6, so the deleted-printer and finalized-job purges run on every sixth
		/// timer tick, about every 15 seconds.
		/// </summary>
		private const uint _checkForDeletedJobsMultiplier = _checkForDeletedJobsFrequency / PURGE_TIMER_INTERVAL;	// Frequency of checks 
		/// <summary>
		/// Because ticks are 2500 ms apart, a deleted CachedPrinter is disposed on the first tick
		/// after more than 3000 ms have passed since its DeletedTimestamp.
		/// </summary>
		private const int _deletedCachedPrintersLifetimeInMilliseconds = 3000;	// The minimum amount of time a deleted printer must live in the _deletedCachedPrinters queue. 

		/// <summary>
		/// The service's master dataset. Callers never receive it directly, only row copies made by
		/// GetNetworkDataSet.
		/// </summary>
		private NetworkDataSet _networkDataSet = new NetworkDataSet();
		/// <summary>
		/// Serializes job finalization (Queue_OnJobFinalized, DeleteJobsOnPrinter),
		/// PurgeFinalizedJobs and the job snapshot in GetPrintJobsUpdates, which must be called
		/// with this lock held.
		/// </summary>
		private object _finalizedJobsSyncObject = new object();

		/// <summary>
		/// Created in Start only if Initialize succeeds; it fires PurgeDeletedItems on a
		/// thread-pool thread every PURGE_TIMER_INTERVAL milliseconds.
		/// </summary>
		private System.Timers.Timer _purgeTimer;
		/// <summary>
		/// Both threads are background threads, so neither keeps the process alive; Stop signals
		/// the monitor thread but does not join either one.
		/// </summary>
		private Thread _threadResourceMonitor;
		private Thread _threadInitialization;

		private bool _initialized = false;
		private bool _shuttingDown = false;
		private EventRouter _eventRouter;
		private ResourceMonitor _resourceMonitor;
				
		// The _waitHandles are signalled when we need to do some work in the PrintOverSeer.DoResourceMonitor thread.
		private EventWaitHandle[] _waitHandles = new EventWaitHandle[2];
		/// <summary>
		/// Slot of _printerOdometerChangedEvent in _waitHandles and the value WaitAny returns when
		/// the odometer queue has work. WaitAny reports the lowest signalled index, so odometer
		/// work is seen before a simultaneous shutdown signal.
		/// </summary>
		private const int EVENT_PRINTER_ODOMETER = 0;
		/// <summary>
		/// Set by Stop to wake DoResourceMonitor at once instead of waiting out its 5000 ms
		/// timeout.
		/// </summary>
		private AutoResetEvent _shutdownEvent = new AutoResetEvent(false);
		/// <summary>
		/// Set after a printer name is queued. Because it auto-resets, one wake-up can drain
		/// several queued names.
		/// </summary>
		private AutoResetEvent _printerOdometerChangedEvent = new AutoResetEvent(false);
		/// <summary>
		/// Guarded by locking the queue itself. Printer_OnPrinterFieldChanged skips names already
		/// queued, so a printer appears in it at most once at a time.
		/// </summary>
		private Queue<string> _printerOdometerUpdateQueue = new Queue<string>();	// This holds a queue of printer names for which we need to get the odometer info from the interop library
		/// <summary>
		/// Slot of _shutdownEvent in _waitHandles and the value WaitAny returns on shutdown.
		/// </summary>
		private const int EVENT_SHUTDOWN = 1;

		/// <summary>
		/// Returns at once, because Initialize and everything after it run on
		/// _threadInitialization. Until _initialized turns true, GetNetworkDataSet returns without
		/// adding anything.
		/// </summary>
		public PrintOverseer(EventRouter eventRouter)
		{
			_eventRouter = eventRouter;
			_resourceMonitor = new ResourceMonitor(eventRouter);
			_threadInitialization = new Thread(new ThreadStart(Start));
			_threadInitialization.IsBackground = true;
			_threadInitialization.Start();
		}

		/// <summary>
		/// Serializes the parameters to XML with GetXml and hands them to the router; every event
		/// raised in this class goes out through here.
		/// </summary>
		public void RouteEvent(int messageID, EventParameters eventParameters)
		{
			_eventRouter.Event(messageID, eventParameters.GetXml());
		}

		/// <summary>
		/// If Initialize throws, the timer and monitor thread are never created and _initialized
		/// stays false. Stop then skips the timer, which does not exist.
		/// </summary>
		public void Start()
		{
			try
			{
				// Initialize fills the dataset and subscribes to events before the timer and
				// monitor thread start. _initialized is set last, so snapshot requests are ignored
				// until all of this is running.
				Initialize();

				// The purge timer is signalled every PURGE_TIMER_INTERVAL milliseconds.  
				// Every _checkForDeletedJobsMultiplier intervals, we purge deleted printers and finalized jobs.  
				// During every purge timer callback we just purge the deleted CachedPrinter's in the _deletedCachedPrinters queue.
				_purgeTimer = new System.Timers.Timer();
				_purgeTimer.Elapsed += new System.Timers.ElapsedEventHandler(PurgeDeletedItems);
				_purgeTimer.Interval = PURGE_TIMER_INTERVAL;
				// With AutoReset the timer fires repeatedly; Stop turns it off by clearing both
				// AutoReset and Enabled.
				_purgeTimer.AutoReset = true;
				_purgeTimer.Start();

				// The slot order must match EVENT_PRINTER_ODOMETER (0) and EVENT_SHUTDOWN (1),
				// since DoResourceMonitor interprets WaitAny's return value by these indexes.
				_waitHandles[EVENT_PRINTER_ODOMETER] = _printerOdometerChangedEvent;
				_waitHandles[EVENT_SHUTDOWN] = _shutdownEvent;
				_threadResourceMonitor = new Thread(new ThreadStart(DoResourceMonitor));
				_threadResourceMonitor.IsBackground = true;
				_threadResourceMonitor.Start();

				_initialized = true;
			}
			catch (Exception e)
			{
				// Initialization failures are logged but not rethrown, because this runs on a
				// background thread where an escaping exception would end the process.
				string message = string.Format("PrintOverseer.Start   PrintOverseer encountered an error during initialization.   Exception message: {0}\n", e.Message);
				// A failure to write the event log entry is swallowed so that the trace below
				// still runs.
				try
				{
					MaestroService.ServiceEventLog.WriteEntry(message, System.Diagnostics.EventLogEntryType.Error);
				}
				catch { }

				if (MaestroService.TraceLevelSwitch.TraceError)
				{
					System.Diagnostics.Trace.TraceError(message);
				}
			}
		}

		/// <summary>
		/// Sets _shuttingDown first, so the monitor loop and the odometer drain stop at their next
		/// check. It then turns the timer off and wakes the monitor thread. Under the map's writer
		/// lock it unsubscribes events and disposes every cached printer, then disposes the timer
		/// and the dataset. When the map is empty, UnsubscribeEvents is not called.
		/// </summary>
		public void Stop()
		{
			_shuttingDown = true;
			if (_purgeTimer != null)
			{
				// Clearing AutoReset and Enabled stops further PurgeDeletedItems callbacks from
				// being scheduled; a callback already running may still finish.
				_purgeTimer.AutoReset = false;
				_purgeTimer.Enabled = false;
			}
			_shutdownEvent.Set();

			try
			{
				// The writer lock waits for every in-flight handler holding a reader lock on the
				// map. A timeout throws ApplicationException, which skips the rest of Stop and
				// goes to the trace-only catch.
				_cachedPrintersLock.AcquireWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
				try
				{
					if (_cachedPrinters.Count > 0)
					{
						UnsubscribeEvents();

						foreach (CachedPrinter cachedPrinter in _cachedPrinters.Values)
						{
							cachedPrinter.Dispose();
						}
						_cachedPrinters.Clear();
					}
				}
				finally
				{
					_cachedPrintersLock.ReleaseWriterLock();
				}

				if (_purgeTimer != null)
					_purgeTimer.Dispose();
				_networkDataSet.Dispose();

			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Stop   Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// Loops until _shuttingDown. A 5000 ms WaitAny timeout triggers a full resource refresh
		/// plus the spooler and cluster checks, an odometer signal drains
		/// _printerOdometerUpdateQueue, and the shutdown signal breaks out. Every exception is
		/// traced and the loop continues, so one failing refresh does not end monitoring.
		/// </summary>
		private void DoResourceMonitor()
		{
			// Time of the last full RefreshResourceData. Starting at MinValue makes the first
			// odometer update force a full refresh.
			DateTime lastUpdateTime = DateTime.MinValue;
			while (!_shuttingDown)
			{
				try
				{
					int waitHandleIndex = EventWaitHandle.WaitAny(_waitHandles, STANDARD_READER_LOCK_TIMEOUT, false);
					if (waitHandleIndex == WaitHandle.WaitTimeout)
					{
						// Update all printers
						if (_networkDataSet.Printers.Count > 0)
						{
							// Only a reader lock is taken, so this refresh can run alongside other
							// readers such as GenerateEventParameters, but not while a handler
							// holds the writer lock.
							_printersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
							try
							{
								_resourceMonitor.RefreshResourceData(_networkDataSet);
								lastUpdateTime = DateTime.UtcNow;
							}
							finally
							{
								_printersLock.ReleaseReaderLock();
							}
						}

						// These checks run on every timeout, even with no printers tracked, so
						// they happen about every 5 seconds only while no odometer signals keep
						// waking the thread.
						SpoolerWatcher.CheckForSpoolerRestart();
						ClusterHelper.CheckForClusterOnline();
					}
					else if (waitHandleIndex == EVENT_PRINTER_ODOMETER)	// Update the updated items
					{
						// Count is checked again before each dequeue, and every Dequeue happens
						// under the queue lock. _shuttingDown is checked too, so Stop can cut a
						// long drain short.
						while ((_printerOdometerUpdateQueue.Count > 0) && !_shuttingDown)
						{
							string printerName;
							lock (_printerOdometerUpdateQueue)
							{
								printerName = _printerOdometerUpdateQueue.Dequeue();
							}

							// The name is resolved to a GUID under the map's reader lock, which is
							// released before _printersLock is taken. A name no longer in the map
							// leaves the GUID null, and the entry is dropped.
							string printerGuid = null;

							// Find the printer's GUID in the _cachedPrinters collection
							_cachedPrintersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
							try
							{
								CachedPrinter printer;
								if (_cachedPrinters.TryGetValue(printerName, out printer))
								{
									printerGuid = printer.PrinterGuid;
								}
							}
							finally
							{
								_cachedPrintersLock.ReleaseReaderLock();
							}

							if (printerGuid != null)
							{
								// Find the printer's row and update the odometer info
								_printersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);	// We just need a reader lock here.
								try
								{
									// Determine if we need to refresh the whole dataset.  
									// We need to get all of the data when the _resourceMonitor recovers from potentially error conditions such as: a print server restart, or a print spooler restart
									DateTime now = DateTime.UtcNow;
									TimeSpan diffTime = now.Subtract(lastUpdateTime);
									// Example: if the last full refresh was 6000 ms ago, 6000 >=
									// 5000 forces RefreshResourceData before the per-printer
									// update. At 2000 ms ago, only this printer's row is updated.
									if (diffTime.TotalMilliseconds >= STANDARD_READER_LOCK_TIMEOUT)
									{
										_resourceMonitor.RefreshResourceData(_networkDataSet);
										lastUpdateTime = now;
									}

									// Update the odometer data.
									NetworkDataSet.PrinterStatusRow psRow = _networkDataSet.PrinterStatus.FindByPrinterGuid(printerGuid);
									// A missing status row, for example after DeletePrinterData
									// removed it, simply skips the update.
									if (psRow != null)
									{
										_resourceMonitor.Update(printerName, psRow, _networkDataSet);
									}
								}
								finally
								{
									_printersLock.ReleaseReaderLock();
								}
							}
						}
					}
					else if (waitHandleIndex == EVENT_SHUTDOWN)
					{
						break;
					}
					else  // not expecting this case
					{
						// WaitAny on these two handles returns only 0, 1 or WaitTimeout, so this
						// branch only traces.
						if (MaestroService.TraceLevelSwitch.TraceError)
							System.Diagnostics.Trace.TraceError("PrintOverSeer.DoResourceMonitor   Unexpected return from WaitHandle.WaitAny\n");
					}
				}
				catch (Exception e)
				{
					if (MaestroService.TraceLevelSwitch.TraceError)
					{
						System.Diagnostics.Trace.TraceError("PrintOverSeer.DoResourceMonitor   Exception Message: {0}\n", e.Message);
					}
				}
			}
		}
		/// <summary>
		/// Reads the odometer through the interop library and writes pages, distance and a new
		/// LastUpdatedTicks straight into the printer's status row, so snapshots see the new values
		/// before the monitor thread handles the queued name. It takes the _printersLock writer
		/// lock and waits up to 5000 ms. Failures, including an interop printer that cannot be
		/// opened, are traced and swallowed.
		/// </summary>
		private void RefreshPrinterOdometer(string printerName, string printerGuid)
		{
			try
			{
				String printerPath = PrinterUtility.PrinterPath(printerName);
				using (DriverInteropLibrary.Printer dilPrinter = new DriverInteropLibrary.Printer(printerPath))
				{
					_printersLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
					try
					{
						NetworkDataSet.PrinterStatusRow psRow = _networkDataSet.PrinterStatus.FindByPrinterGuid(printerGuid);
						if (psRow != null)
						{
							// The odometer is read only after the row is found and while the
							// writer lock is held, so a missing row skips the interop call.
							DriverInteropLibrary.OdometerValue odometer = dilPrinter.Odometer;
							psRow.OdometerDistance = odometer.Distance;
							psRow.OdometerPages = odometer.Pages;
							psRow.LastUpdatedTicks = Maestro.Library.TimestampProvider.GetCurrentTimeTicks();
							// Accepting at once leaves the row Unchanged, so a later RejectChanges
							// on the table cannot roll this update back.
							psRow.AcceptChanges();
						}
					}
					finally
					{
						_printersLock.ReleaseWriterLock();
					}
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
				{
					System.Diagnostics.Trace.TraceError("PrintOverseer.RefreshPrinterOdometer   Printer: {0}    Exception: {1}\n", printerName, e.Message);
				}
			}
		}

		// This function updates a printer's row with data retrieved from the interop library
		private void UpdatePrintersRowWithDIL(string printerName, string printerGuid, PrinterFieldChangeType printerFieldChangeType)
		{
			// Takes no lock of its own; its only caller, Printer_OnPrinterFieldChanged, already
			// holds the _printersLock writer lock. Only security-descriptor and priority changes
			// are applied. Any other change type leaves rowUpdated false, so the row and its
			// timestamp stay untouched.
			try
			{
                bool rowUpdated = false;
				NetworkDataSet.PrintersRow pRow = _networkDataSet.Printers.FindByPrinterGuid(printerGuid);
				if (pRow != null)
				{
					String printerPath = PrinterUtility.PrinterPath(printerName);
					using (DriverInteropLibrary.Printer dilPrinter = new DriverInteropLibrary.Printer(printerPath))
					{
						switch (printerFieldChangeType)
						{
							case (PrinterFieldChangeType.PRINTER_NOTIFY_FIELD_SECURITY_DESCRIPTOR):
								// Each of the four values is fetched separately; a failing read
								// becomes an empty string in GetPrinterSecurityProperty instead of
								// stopping the others.
								pRow.SecurityDACL = GetPrinterSecurityProperty(SecurityPropertyID.securityDACL, dilPrinter);
								pRow.SecuritySACL = GetPrinterSecurityProperty(SecurityPropertyID.securitySACL, dilPrinter);
								pRow.SecurityOwner = GetPrinterSecurityProperty(SecurityPropertyID.securityOwner, dilPrinter);
								pRow.SecurityGroup = GetPrinterSecurityProperty(SecurityPropertyID.securityGroup, dilPrinter);
                                rowUpdated = true;
								break;
							case (PrinterFieldChangeType.PRINTER_NOTIFY_FIELD_PRIORITY):
								pRow.Priority = (int)dilPrinter.Priority;
                                rowUpdated = true;
								break;
						}
					}

					if (rowUpdated)
					{
						pRow.LastUpdatedTicks = Maestro.Library.TimestampProvider.GetCurrentTimeTicks();
						pRow.AcceptChanges();
					}
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
				{
					System.Diagnostics.Trace.TraceError("PrintOverseer.UpdatePrintersRowWithDIL   Printer: {0}    Exception: {1}\n", printerName, e.Message);
				}
			}
		}

		/// <summary>
		/// Returns null when attributeFlag has the same state in both values, and otherwise its new
		/// state. Example: old = Shared, new = 0, flag = Shared gives oldFlagSet true and
		/// newFlagSet false, so the result is false. If both values contain Shared, the result is
		/// null.
		/// </summary>
		private bool? GetAttributeStateChange(DriverInteropLibrary.PrinterAttributes oldAttributes, DriverInteropLibrary.PrinterAttributes newAttributes, DriverInteropLibrary.PrinterAttributes attributeFlag)
		{
			bool? status = null;
			bool oldFlagSet = ((oldAttributes & attributeFlag) == attributeFlag);
			bool newFlagSet = ((newAttributes & attributeFlag) == attributeFlag);
			if (oldFlagSet != newFlagSet)
			{
				status = newFlagSet;
			}

			return status;
		}
		
		/// <summary>
		/// Selector for GetPrinterSecurityProperty; only its values matter, to choose which
		/// Security member is read.
		/// </summary>
		private enum SecurityPropertyID
		{
			securityDACL = 1,
			securitySACL,
			securityOwner,
			securityGroup
		}

		/// <summary>
		/// Numeric codes that arrive as changeType in Printer_OnPrinterFieldChanged and are cast
		/// straight to this enum. Undefined values such as 5, 6, 7 and 10 can also arrive; the
		/// switch there matches them by casting.
		/// </summary>
		private enum PrinterFieldChangeType
		{
			PRINTER_NOTIFY_FIELD_DRIVER_NAME = 4,
			PRINTER_NOTIFY_FIELD_SEPFILE = 8,
			PRINTER_NOTIFY_FIELD_PRINT_PROCESSOR = 9,
			PRINTER_NOTIFY_FIELD_DATATYPE = 11,
			PRINTER_NOTIFY_FIELD_SECURITY_DESCRIPTOR = 12,
			PRINTER_NOTIFY_FIELD_ATTRIBUTES = 13,
			PRINTER_NOTIFY_FIELD_PRIORITY = 14,
			CUSTOM_PRINTER_NOTIFY_FIELD_ODOMETER = 0x10000
		}

		/// <summary>
		/// Returns the chosen Security string, or an empty string if the read throws or the ID
		/// matches no case.
		/// </summary>
		private string GetPrinterSecurityProperty(SecurityPropertyID securityPropertyID, DriverInteropLibrary.Printer printer)
		{
			string val = "";
			try
			{
				switch (securityPropertyID)
				{
					case (SecurityPropertyID.securityDACL):
						val = printer.Security.DACL;
						break;
					case (SecurityPropertyID.securitySACL):
						val = printer.Security.SACL;
						break;
					case (SecurityPropertyID.securityOwner):
						val = printer.Security.Owner;
						break;
					case (SecurityPropertyID.securityGroup):
						val = printer.Security.Group;
						break;
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::GetPrinterSecurityProperty.  Exception Message: {0}\n", e.Message);
			}

			return val;
		}
		/// <summary>
		/// Looks up the per-table key built by NetworkDataSet.SinceTimeKey and returns that
		/// DateTime's Ticks. A null hashtable or a missing key yields 0, which the printer and
		/// deleted-printer paths of GetNetworkDataSet read as "select every row". The stored value
		/// must be a DateTime, or the cast throws InvalidCastException to the caller.
		/// </summary>
		private long GetSinceTimeTicks(System.Collections.Hashtable filterProperties, string tableName)
		{
			long sinceTimeTicks;
			string sinceTimeKey = NetworkDataSet.SinceTimeKey(tableName);

			if ((filterProperties != null) && filterProperties.ContainsKey(sinceTimeKey))
			{
				sinceTimeTicks = ((System.DateTime)filterProperties[sinceTimeKey]).Ticks;
			}
			else
			{
				sinceTimeTicks = 0;
			}

			return sinceTimeTicks;
		}
		/// <summary>
		/// Copies the requested parts of the master dataset into nds. PrinterInformation brings the
		/// Printers, PrinterStatus and PrinterCapabilities rows and then DeletedPrinters;
		/// JobInformation brings the job tables through GetPrintJobsUpdates under
		/// _finalizedJobsSyncObject. Each part stores its snapshot time (DateTime.ToBinary) under
		/// LastUpdatedTimeUtcKey for its tables. Errors in the printer parts are traced without
		/// stopping later parts.
		/// </summary>
		public void GetNetworkDataSet(NetworkDataSet nds, Maestro.Library.Networking.NetworkDataType dataType, System.Collections.Hashtable filterProperties)
		{
			if (!_initialized)
				return;

			// Each flag is a bit test on the NetworkDataType value, so one call can request
			// printers, jobs or both.
			bool printersFlag = (dataType & Maestro.Library.Networking.NetworkDataType.PrinterInformation) == Maestro.Library.Networking.NetworkDataType.PrinterInformation ? true : false;
			bool jobsFlag = (dataType & Maestro.Library.Networking.NetworkDataType.JobInformation) == Maestro.Library.Networking.NetworkDataType.JobInformation ? true : false;

			// An empty Printers table skips this part entirely, so nds then gets no timestamps for
			// those three tables.
			if (printersFlag && (_networkDataSet.Printers.Count > 0))
			{
				try
				{
					// Determine the since time qualifier
					long sinceTimeTicks = GetSinceTimeTicks(filterProperties, nds.Printers.TableName);
					DataRow[] dataRows;
					string filter = NetworkDataSet.LastUpdatedTicksFilter(sinceTimeTicks);

					// A writer lock is held across all three selects, so no handler can change
					// rows between them. The snapshot time is read only after the lock is held.
					_printersLock.AcquireWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
					System.DateTime timestampUTC = Maestro.Library.TimestampProvider.GetCurrentTimestamp();
					try
					{
						// Insert the timestamp into the output _networkdataset
						long ticks = timestampUTC.ToBinary();
						nds.ExtendedProperties[NetworkDataSet.LastUpdatedTimeUtcKey(nds.Printers.TableName)] = ticks;
						nds.ExtendedProperties[NetworkDataSet.LastUpdatedTimeUtcKey(nds.PrinterStatus.TableName)] = ticks;
						nds.ExtendedProperties[NetworkDataSet.LastUpdatedTimeUtcKey(nds.PrinterCapabilities.TableName)] = ticks;

						// Select all of the appropriate printer rows and add them to the output table.
						// Possible optimization: Find and ILoad only updated columns
						if (sinceTimeTicks > 0)
						{
							// With sinceTimeTicks 0 the unfiltered Select returns all rows;
							// otherwise the LastUpdatedTicksFilter expression limits the result to
							// rows changed since the caller's time. The same choice repeats for
							// each table below.
							dataRows = _networkDataSet.Printers.Select(filter);
						}
						else
						{
							dataRows = _networkDataSet.Printers.Select();
						}
						foreach (DataRow dr in dataRows)
						{
							NetworkDataSet.PrintersRow p = nds.Printers.NewPrintersRow();
							// Copying ItemArray into a fresh row keeps the output separate from
							// the master table; only the copy is added to nds.
							p.ItemArray = dr.ItemArray;
							nds.Printers.Rows.Add(p);
						}

						// Select all of the appropriate printer status rows and add them to the output table.
						// Possible optimization: Find and ILoad only updated columns
						if (sinceTimeTicks > 0)
						{
							dataRows = _networkDataSet.PrinterStatus.Select(filter);
						}
						else
						{
							dataRows = _networkDataSet.PrinterStatus.Select();
						}
						foreach (DataRow dr in dataRows)
						{
							NetworkDataSet.PrinterStatusRow ps = nds.PrinterStatus.NewPrinterStatusRow();
							ps.ItemArray = dr.ItemArray;
							nds.PrinterStatus.Rows.Add(ps);
						}

						// Select all of the appropriate printer capability rows and add them to the output table
						// Possible optimization: Find and ILoad only updated columns
						if (sinceTimeTicks > 0)
						{
							dataRows = _networkDataSet.PrinterCapabilities.Select(filter);
						}
						else
						{
							dataRows = _networkDataSet.PrinterCapabilities.Select();
						}
						foreach (DataRow dr in dataRows)
						{
							NetworkDataSet.PrinterCapabilitiesRow pc = nds.PrinterCapabilities.NewPrinterCapabilitiesRow();
							pc.ItemArray = dr.ItemArray;
							nds.PrinterCapabilities.Rows.Add(pc);
						}
					}
					finally
					{
						_printersLock.ReleaseWriterLock();
					}
				}
				catch (System.Exception e)
				{
					if (MaestroService.TraceLevelSwitch.TraceError)
						System.Diagnostics.Trace.TraceError("PrintOverSeer::GetNetworkDataSetUpdates   Printers;  Exception Message: {0}\n", e.Message);
				}
			}
			// DeletedPrinters is checked separately from Printers, so deletions are still reported
			// after the last printer is gone.
			if (printersFlag && (_networkDataSet.DeletedPrinters.Count > 0))
			{
				try
				{
					// Held for the whole copy, so PurgeDeletedPrinters and
					// Printer_OnPrinterDeleted cannot change the table during the select.
					lock (_deletedPrintersSyncObject)
					{
						System.DateTime timestampUTC = Maestro.Library.TimestampProvider.GetCurrentTimestamp();
						nds.ExtendedProperties[NetworkDataSet.LastUpdatedTimeUtcKey(nds.DeletedPrinters.TableName)] = timestampUTC.ToBinary();

						// Determine the since time qualifier
						long sinceTimeTicks = GetSinceTimeTicks(filterProperties, nds.DeletedPrinters.TableName);
						string filter = NetworkDataSet.LastUpdatedTicksFilter(sinceTimeTicks);
						DataRow[] dataRows;
						if (sinceTimeTicks > 0)
						{
							dataRows = _networkDataSet.DeletedPrinters.Select(filter);
						}
						else
						{
							dataRows = _networkDataSet.DeletedPrinters.Select();
						}

						foreach (DataRow dr in dataRows)
						{
							NetworkDataSet.DeletedPrintersRow dp = nds.DeletedPrinters.NewDeletedPrintersRow();
							dp.ItemArray = dr.ItemArray;
							nds.DeletedPrinters.Rows.Add(dp);
						}

					}
				}
				catch (System.Exception e)
				{
					if (MaestroService.TraceLevelSwitch.TraceError)
						System.Diagnostics.Trace.TraceError("PrintOverSeer::GetNetworkDataSetUpdates   DeletedPrinters Table;  Exception Message: {0}\n", e.Message);
				}
			}

			// Job updates are gathered even if a printer part failed; GetPrintJobsUpdates requires
			// the lock taken here.
			if (jobsFlag)
			{
				lock (_finalizedJobsSyncObject)
				{
					GetPrintJobsUpdates(nds, GetSinceTimeTicks(filterProperties, nds.Jobs.TableName));
				}
			}
		}
		
		// It's very important that the _finalizedJobsSyncObject lock is locked before entering this function.
		public void GetPrintJobsUpdates(NetworkDataSet nds, long sinceTimeTicks)
		{
			// Builds the job part of a snapshot in two stages. First each CachedPrinter adds its
			// own new and updated rows, under the map's reader lock and the DataRetrievalLock
			// writer lock. Then rows from the master Jobs and JobStatus tables that match the
			// since filter are merged with LoadDataRow Upsert, which updates a row with the same
			// primary key or adds it. Errors, including lock timeouts, are traced, and the
			// snapshot may then be partial.
			try
			{
				// Lock the _cachedPrintersLock reader side over this function because we don't want any new printers to be added while were iterating over the _cachedPrinters collection 
				_cachedPrintersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
                // True while this method still owns the reader lock. It is cleared after the early
                // release following the loop, so the outer finally does not release the lock a
                // second time.
                bool isCachedPrintersLockReleased = true;
				try
				{
					// Lock the global data sync object to ensure that no cachedprinters can update the jobs and jobstatus tables because we want to present a consistent snapshot.  
					CachedPrinter.DataRetrievalLock.AcquireWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
					System.DateTime timestampUTC = Maestro.Library.TimestampProvider.GetCurrentTimestamp();
					try
					{
						// Insert the timestamp into the outut NetworkDataSet
						long ticks = timestampUTC.ToBinary();
						nds.ExtendedProperties[NetworkDataSet.LastUpdatedTimeUtcKey(nds.Jobs.TableName)] = ticks;
						nds.ExtendedProperties[NetworkDataSet.LastUpdatedTimeUtcKey(nds.JobStatus.TableName)] = ticks;

						// Add new and updated Jobs and JobStatus rows to the output data tables
						foreach (KeyValuePair<string, CachedPrinter> item in _cachedPrinters)
						{
							item.Value.GetPrintJobsUpdates(nds, sinceTimeTicks);
						}

						// Release the cached printer lock for readers here because we don't need it any more. 
                        // This is to prevent deadlocking when we're done accesing the cached printers lock and
                        // we're waiting for the print jobs lock ourselves.
					    _cachedPrintersLock.ReleaseReaderLock();
					    isCachedPrintersLockReleased = false;

						// Set the filter to find the print jobs rows on this printer that are since the last timestamp
						string filter = NetworkDataSet.LastUpdatedTicksFilter(sinceTimeTicks);

						// Iterate over the new and updated job rows and copy the updated rows to the output tables
						NetworkDataSet.JobsRow[] jobsRows = _networkDataSet.Jobs.Select(filter) as NetworkDataSet.JobsRow[];
						foreach (NetworkDataSet.JobsRow jr in jobsRows)
						{
							nds.Jobs.LoadDataRow(jr.ItemArray, LoadOption.Upsert);
						}
						NetworkDataSet.JobStatusRow[] jobStatusRows = _networkDataSet.JobStatus.Select(filter) as NetworkDataSet.JobStatusRow[];
						foreach (NetworkDataSet.JobStatusRow jsr in jobStatusRows)
						{
							nds.JobStatus.LoadDataRow(jsr.ItemArray, LoadOption.Upsert);
						}
					}
					finally
					{
						CachedPrinter.DataRetrievalLock.ReleaseWriterLock();
					}
				}
				finally
				{
                    if (isCachedPrintersLockReleased)
                    {
					    _cachedPrintersLock.ReleaseReaderLock();
                    }
				}
			}
			catch (System.Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverSeer::GetPrintJobsUpdates   Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// Runs once from Start. It records the server naming details, enumerates printers with the
		/// filter set to Local only, and gives each printer a CachedPrinter and GUID. Then it
		/// builds the baseline rows and jobs, drops unsupported printers from the map and
		/// subscribes to events. Any exception here, such as GetPrinterGuid rethrowing, aborts
		/// Start before the timer is created.
		/// </summary>
		private void Initialize()
		{
			_printServer = new DriverAutomation.PrintServerClass();
			_comment = _printServer.Description;
			// A non-empty NetworkDomain selects the domain fields; otherwise only the workgroup is
			// recorded, and GenerateEventParameters emits whichever is set.
			if (_printServer.NetworkDomain.Length > 0)
			{
				_domain = _printServer.NetworkDomain;
				_dnsDomain = _printServer.DNSDomain;
				_dnsName = _printServer.DNSName;
			}
			else
			{
				_workgroup = _printServer.NetworkWorkgroup;
			}

			// Populate the _cachedPrinters collection and create the baseline dataset
			PrintersFilter filter = new DriverAutomation.PrintersFilterClass();
			filter.Local = true;
			filter.Network = false;
			filter.Shared = false;
			Printers printers = new DriverAutomation.PrintersClass();
			_printServer.EnumeratePrinters(printers, filter);
			if (printers.Count > 0)
			{
				// Every enumerated printer is added before CreateBaselineDataset runs, because
				// both fill passes index _cachedPrinters by each printer's name and would throw on
				// a missing one. A duplicate stripped name makes Add throw, which ends Initialize.
				foreach (Printer printer in printers)
				{
					string printerName = PrinterUtility.StripComputerName(printer.Name);
					CachedPrinter cachedPrinter = new CachedPrinter(printer, printer.Queue, GetPrinterGuid(printerName));
					_cachedPrinters.Add(printerName, cachedPrinter);
				}

				// CreateBaselineDataset marks unsupported printers by clearing SupportedPrinter.
				// They are removed only afterwards, since both fill passes need them in the map.
				CreateBaselineDataset(printers);

				// Remove the cached printers that are not supported (if there are any found)
				List<string> removePrinters = new List<string>();
				// Keys are collected first because removing from a Dictionary while enumerating it
				// throws InvalidOperationException.
				foreach (KeyValuePair<string, CachedPrinter> item in _cachedPrinters)
				{
					if (!item.Value.SupportedPrinter)
					{
						removePrinters.Add(item.Key);
					}
				}
				if (removePrinters.Count > 0)
				{
					foreach (string printerName in removePrinters)
					{
						_cachedPrinters.Remove(printerName);
					}
				}
			}

			// Called only after the baseline tables and the pruned map are in place.
			SubscribeEvents();
		}

		/// <summary>
		/// Printer rows must be filled first: FillJobDataTables relies on the SupportedPrinter
		/// flags set there, and it writes JobCount into the status rows created there.
		/// </summary>
		private void CreateBaselineDataset(Printers printers)
		{
			FillPrinterDataTables(printers);
			FillJobDataTables(printers);
		}

		/// <summary>
		/// For each enumerated printer (the collection is 1-based, so index runs from 1 to Count),
		/// builds the Printers, PrinterStatus and PrinterCapabilities rows. Unsupported printers
		/// are flagged and skipped, and the three rows of each supported printer are committed with
		/// AcceptChanges. No lock is taken because Initialize calls this before SubscribeEvents.
		/// </summary>
		private void FillPrinterDataTables(Printers printers)
		{
			try
			{
				for (int index = 1; index <= printers.Count; index++)
				{
					string printerName = PrinterUtility.StripComputerName(printers[index].Name);
					String printerPath = PrinterUtility.PrinterPath(printerName);
					CachedPrinter cachedPrinter = _cachedPrinters[printerName];
					string printerGuid = cachedPrinter.PrinterGuid;

					// Wrap this whole thing up in a transaction so that we either get everything added and accepted, or nothing at all.
					using (DriverInteropLibrary.Printer dilPrinter = new DriverInteropLibrary.Printer(printerPath))
					{
						try
						{
							NetworkDataSet.PrintersRow row = CreatePrinterRow(printers[index], printerGuid, dilPrinter);
							NetworkDataSet.PrinterStatusRow printerStatus = CreatePrinterStatusRow(printers[index], dilPrinter, printerGuid);
							NetworkDataSet.PrinterCapabilitiesRow printerCapabilities = CreatePrinterCapabilitiesRow(dilPrinter, printerGuid);

							if (!IsPrinterSupported(row))
							{
								cachedPrinter.SupportedPrinter = false;
								// Unsupported printers get no rows at all; the flag makes
								// FillJobDataTables skip them and Initialize remove them.
								continue;
							}

							_networkDataSet.Printers.AddPrintersRow(row);
							_networkDataSet.PrinterStatus.AddPrinterStatusRow(printerStatus);
							_networkDataSet.PrinterCapabilities.AddPrinterCapabilitiesRow(printerCapabilities);

							// Accepting after each printer means a later failure's RejectChanges
							// discards only that printer's uncommitted rows, not the ones already
							// added.
							_networkDataSet.Printers.AcceptChanges();
							_networkDataSet.PrinterStatus.AcceptChanges();
							_networkDataSet.PrinterCapabilities.AcceptChanges();
						}
						catch (Exception e)
						{
							if (MaestroService.TraceLevelSwitch.TraceError)
								System.Diagnostics.Trace.TraceError("PrintOverseer::FillPrinterDataTables  Printer = {0}   Exception Message:{1}\n", printerName, e.Message);
							_networkDataSet.Printers.RejectChanges();
							_networkDataSet.PrinterStatus.RejectChanges();
							_networkDataSet.PrinterCapabilities.RejectChanges();
						}
					}
				}
			}
			catch (Exception e)
			{
				// An exception outside the per-printer try, such as from the map lookup or the
				// interop constructor, ends the loop, and the remaining printers get no rows.
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::FillPrinterDataTables.  Exception Message: {0}\n", e.Message);
			}

		}

		/// <summary>
		/// Loads every current job of each supported printer into its CachedPrinter. It then sets
		/// JobCount on the printer's status row directly to the enumerated count, instead of
		/// incrementing once per job. A printer without a status row keeps its jobs in the
		/// CachedPrinter but gets no count.
		/// </summary>
		private void FillJobDataTables(Printers printers)
		{
			try
			{
				for (int index = 1; index <= printers.Count; index++)
				{
					Printer printer = printers[index];
					string printerName = PrinterUtility.StripComputerName(printer.Name);
					CachedPrinter cachedPrinter = _cachedPrinters[printerName];
					// Unsupported printers get no jobs loaded; Initialize removes them right after
					// this pass.
					if (cachedPrinter.SupportedPrinter)
					{
						PrintJobs jobs = new DriverAutomation.PrintJobsClass();
						PrintJobsFilter filter = new DriverAutomation.PrintJobsFilterClass();
						printer.Queue.EnumerateJobs(jobs, filter);
						for (int jobIndex = 1; jobIndex <= jobs.Count; jobIndex++)
						{
							// Each job is registered with the server name and the service's
							// computer GUID, the same values Queue_OnJobNew passes for new jobs.
							cachedPrinter.AddJob(jobs[jobIndex], _printServer.Name, MaestroService.ComputerGuid);
						}

						// Just to save some overhead we'll update the JobCount here.  We should be able to set it here because we're doing an enumeration at service startup (or restart).
						NetworkDataSet.PrinterStatusRow psRow = _networkDataSet.PrinterStatus.FindByPrinterGuid(cachedPrinter.PrinterGuid);
						if (psRow != null)
						{
							psRow.JobCount = jobs.Count;
							psRow.LastUpdatedTicks = Maestro.Library.TimestampProvider.GetCurrentTimeTicks();
							psRow.AcceptChanges();
						}
					}
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::FillJobDataTables.  Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// Builds, but does not add, a Printers row that combines automation-library fields with
		/// interop data: attributes, priority, monitor name and security strings. The table lock
		/// covers only NewPrintersRow; the caller adds the row and commits it together with the
		/// status and capability rows.
		/// </summary>
		private NetworkDataSet.PrintersRow CreatePrinterRow(Printer printer, string printerGuid, DriverInteropLibrary.Printer dilPrinter)
		{
			string printerName = PrinterUtility.StripComputerName(printer.Name);
			DriverInteropLibrary.PrinterAttributes attributes = dilPrinter.Attributes;
			NetworkDataSet.PrintersRow row;
			lock (_networkDataSet.Printers)
			{
				row = _networkDataSet.Printers.NewPrintersRow();
			}
			row.PrinterGuid = printerGuid;
			row.ComputerName = _printServer.Name;
			row.ComputerGuid = MaestroService.ComputerGuid;
			row.PrinterName = printerName;
			row.PortName = printer.PortName;
			row.ModelName = printer.ModelName;
			row.Location = printer.Location;
			row.DriverVersion = printer.DriverVersion;
			row.MonitorName = dilPrinter.Driver.MonitorName;
			row.DriverDate = printer.DriverDate;
			row.Priority = (int)dilPrinter.Priority;
			row.ScheduleStartTime = printer.DefaultJobSchedule.StartTime;
			row.ScheduleUntilTime = printer.DefaultJobSchedule.UntilTime;
			row.Attributes = (uint)attributes;
			row.SecurityDACL = GetPrinterSecurityProperty(SecurityPropertyID.securityDACL, dilPrinter);
			row.SecuritySACL = GetPrinterSecurityProperty(SecurityPropertyID.securitySACL, dilPrinter);
			row.SecurityOwner = GetPrinterSecurityProperty(SecurityPropertyID.securityOwner, dilPrinter);
			row.SecurityGroup = GetPrinterSecurityProperty(SecurityPropertyID.securityGroup, dilPrinter);
			// ShareName is filled only when the Shared attribute bit is set and is empty
			// otherwise; PrinterAttributesChanged follows the same rule when sharing changes.
			if ((attributes & DriverInteropLibrary.PrinterAttributes.Shared) == DriverInteropLibrary.PrinterAttributes.Shared)
			{
				row.ShareName = printer.ShareName;
			}
			else
			{
				row.ShareName = "";
			}
			row.LastUpdatedTicks = Maestro.Library.TimestampProvider.GetCurrentTimeTicks();
			return row;
		}

		/// <summary>
		/// Removes a printer's Printers row and its child status and capability rows, found through
		/// the Printers_PrinterStatus and Printers_PrinterCapabilities relations, under the
		/// _printersLock writer lock. Children are deleted before the parent, then all three tables
		/// are accepted. On failure all three are rejected and the exception is rethrown to the
		/// outer catch, which traces it. An unknown GUID does nothing.
		/// </summary>
		private void DeletePrinterData(string printerGuid)
		{
			try
			{
				_printersLock.AcquireWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
				try
				{
					try
					{
						NetworkDataSet.PrintersRow printerRow = _networkDataSet.Printers.FindByPrinterGuid(printerGuid);
						if (printerRow != null)
						{
							DataRow[] children = printerRow.GetChildRows("Printers_PrinterStatus");
							foreach (DataRow child in children)
							{
								NetworkDataSet.PrinterStatusRow printerStatusRow = (NetworkDataSet.PrinterStatusRow)child;
								printerStatusRow.Delete();
							}

							children = printerRow.GetChildRows("Printers_PrinterCapabilities");
							foreach (DataRow child in children)
							{
								NetworkDataSet.PrinterCapabilitiesRow printerCapabilitiesRow = (NetworkDataSet.PrinterCapabilitiesRow)child;
								printerCapabilitiesRow.Delete();
							}

							printerRow.Delete();

							_networkDataSet.Printers.AcceptChanges();
							_networkDataSet.PrinterStatus.AcceptChanges();
							_networkDataSet.PrinterCapabilities.AcceptChanges();
						}
					}
					catch (Exception)
					{
						_networkDataSet.Printers.RejectChanges();
						_networkDataSet.PrinterStatus.RejectChanges();
						_networkDataSet.PrinterCapabilities.RejectChanges();
						throw;
					}
				}
				finally
				{
					_printersLock.ReleaseWriterLock();
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::DeletePrinterData.  Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// Finalizes every job of the named printer through its CachedPrinter and zeroes the
		/// printer's JobCount. It holds _finalizedJobsSyncObject and the map's reader lock
		/// throughout, and ClearJobCount takes _printersLock inside them. Errors during the work
		/// are traced by the inner catch; a reader-lock timeout surfaces as ApplicationException
		/// and is traced by the outer one.
		/// </summary>
		private void DeleteJobsOnPrinter(string printerName)
		{
			try
			{
				// Since we're going to single thread deleting jobs (on all printers) we hold the lock for the duration of the job deletion for all printers
				lock (_finalizedJobsSyncObject)
				{
					_cachedPrintersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
					try
					{
						try
						{
							CachedPrinter cachedPrinter = _cachedPrinters[printerName];
							cachedPrinter.FinalizeJobsOnPrinter(printerName, _networkDataSet);

                            ClearJobCount( cachedPrinter.PrinterGuid );
						}
						catch (Exception e)
						{
							if (MaestroService.TraceLevelSwitch.TraceError)
								System.Diagnostics.Trace.TraceError("PrintOverseer.DeleteJobsOnPrinter   PrinterName = {0}   Exception Message: {1}\n", printerName, e.Message);
						}
					}
					finally
					{
						_cachedPrintersLock.ReleaseReaderLock();
					}
				}
			}
			catch (ApplicationException e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer.DeleteJobsOnPrinter   PrinterName = {0}   Error: _cachedPrintersLock lock timed out   Exception Message: {1}\n", printerName, e.Message);
			}
		}

		/// <summary>
		/// Builds an unattached status row. The status text comes from the automation printer; the
		/// raw status, extended status and odometer values come from the interop printer. JobCount
		/// starts at 0 and is later set by FillJobDataTables or changed by IncrementJobCount.
		/// </summary>
		private NetworkDataSet.PrinterStatusRow CreatePrinterStatusRow(Printer printer, DriverInteropLibrary.Printer dilPrinter, string printerGuid)
		{
			NetworkDataSet.PrinterStatusRow row;
			lock (_networkDataSet.PrinterStatus)
			{
				row = _networkDataSet.PrinterStatus.NewPrinterStatusRow();
			}
			row.PrinterGuid = printerGuid;
			row.Status = printer.Status.Text;
			row.StatusFlags = (uint)dilPrinter.Status;
			row.ExtendedStatusFlags = (uint)dilPrinter.ExtendedStatus;
			row.OdometerPages = dilPrinter.Odometer.Pages;
			row.OdometerDistance = dilPrinter.Odometer.Distance;
			row.Comment = printer.Comment;
			row.JobCount = 0;
			row.LastUpdatedTicks = Maestro.Library.TimestampProvider.GetCurrentTimeTicks();
			return row;
		}

		/// <summary>
		/// Builds an unattached capabilities row; FillPrinterCapabilitiesRow fills it and stamps
		/// LastUpdatedTicks.
		/// </summary>
		private NetworkDataSet.PrinterCapabilitiesRow CreatePrinterCapabilitiesRow(DriverInteropLibrary.Printer dilPrinter, string printerGuid)
		{
			NetworkDataSet.PrinterCapabilitiesRow row;
			lock (_networkDataSet.PrinterCapabilities)
			{
				row = _networkDataSet.PrinterCapabilities.NewPrinterCapabilitiesRow();
			}
			row.PrinterGuid = printerGuid;
			FillPrinterCapabilitiesRow(dilPrinter, row);
			return row;
		}
		/// <summary>
		/// Writes each nullable capability only when the interop library reports a value. A null
		/// leaves the column as it was: a fresh row keeps its default, and a row refreshed after a
		/// driver change keeps its old value.
		/// </summary>
		private void FillPrinterCapabilitiesRow(DriverInteropLibrary.Printer dilPrinter, NetworkDataSet.PrinterCapabilitiesRow row)
		{
			bool? canCollate = dilPrinter.CanCollate;
			bool? canDuplex = dilPrinter.CanDuplex;
			bool? canStaple = dilPrinter.CanStaple;
			uint? maxCopies = dilPrinter.MaximumCopies;
			uint? maxRes = dilPrinter.MaximumResolution;
			uint? maxPrintSpdVal = dilPrinter.MaximumPrintSpeed;
			DriverInteropLibrary.PrintSpeedUnits? maxPrintSpdUnits = dilPrinter.MaximumPrintSpeedUnits;
			bool? supportsColor = dilPrinter.SupportsColor;

			if (canCollate != null)
			{
				row.CanCollate = (bool)canCollate;
			}
			if (canDuplex != null)
			{
				row.CanDuplex = (bool)canDuplex;
			}
			if (canStaple != null)
			{
				row.CanStaple = (bool)canStaple;
			}
			if (maxCopies != null)
			{
				row.MaximumCopies = (uint)maxCopies;
			}
			if (maxRes != null)
			{
				row.MaximumResolution = (uint)maxRes;
			}
			if (maxPrintSpdVal != null)
			{
				row.MaximumPrintSpeed = (uint)maxPrintSpdVal;
			}
			if (maxPrintSpdUnits != null)
			{
				// Print speed units are stored as the enum member's name string, not its number.
				row.MaximumPrintSpeedUnits = maxPrintSpdUnits.ToString();
			}
			if (supportsColor != null)
			{
				row.SupportsColor = (bool)supportsColor;
			}

			// Get multiple printer command flags
			DriverInteropLibrary.PrinterCommand[] inCommands = { DriverInteropLibrary.PrinterCommand.Cut,
					DriverInteropLibrary.PrinterCommand.Feed,
					DriverInteropLibrary.PrinterCommand.FlushCache,
					DriverInteropLibrary.PrinterCommand.Reset,
					DriverInteropLibrary.PrinterCommand.Calibrate,
					DriverInteropLibrary.PrinterCommand.PrintConfiguration,
					DriverInteropLibrary.PrinterCommand.TestInternal,
					DriverInteropLibrary.PrinterCommand.PrintFileList,
					DriverInteropLibrary.PrinterCommand.PrintFontList,
					DriverInteropLibrary.PrinterCommand.PrintFormatList,
					DriverInteropLibrary.PrinterCommand.PrintGraphicsList,
					DriverInteropLibrary.PrinterCommand.PrintSupportedFonts,
					DriverInteropLibrary.PrinterCommand.PrintSupportedBarCodes,
					DriverInteropLibrary.PrinterCommand.PrintSensorProfile,
					DriverInteropLibrary.PrinterCommand.SetLabelLength
				};
			// outFlags is read by position, so outFlags[i] belongs to inCommands[i]: index 0 is
			// Cut and index 14 is SetLabelLength. Adding or reordering a command needs the same
			// change in the assignments below.
			DriverInteropLibrary.PrinterCommandFlags[] outFlags = dilPrinter.GetMultipleCommandFlags(inCommands);
			row.ActionCut = (uint)outFlags[0];
			row.ActionFeed = (uint)outFlags[1];
			row.ActionFlushCache = (uint)outFlags[2];
			row.ActionReset = (uint)outFlags[3];
			row.ActionCalibrate = (uint)outFlags[4];
			row.ActionPrintConfiguration = (uint)outFlags[5];
			row.ActionTestInternal = (uint)outFlags[6];
			row.ActionPrintFileList = (uint)outFlags[7];
			row.ActionPrintFontList = (uint)outFlags[8];
			row.ActionPrintFormatList = (uint)outFlags[9];
			row.ActionPrintGraphicsList = (uint)outFlags[10];
			row.ActionPrintSupportedFonts = (uint)outFlags[11];
			row.ActionPrintSupportedBarCodes = (uint)outFlags[12];
			row.ActionPrintSensorProfile = (uint)outFlags[13];
			row.ActionSetLabelLength = (uint)outFlags[14];
			row.LastUpdatedTicks = Maestro.Library.TimestampProvider.GetCurrentTimeTicks();
		}

		/// <summary>
		/// Timer callback. Every tick disposes deleted CachedPrinters older than 3000 ms; every
		/// sixth tick (15 s) also purges DeletedPrinters rows and JobStatus/Jobs rows older than
		/// one minute. Each stage has its own catch, so a failure in one still lets the others run.
		/// </summary>
		private void PurgeDeletedItems(Object source, System.Timers.ElapsedEventArgs eventArg)
		{
			try
			{
				_purgeDeletedItemsCounter++;

				// Example: counter values 6, 12 and 18 trigger the table purges, while 1 to 5 run
				// only the CachedPrinter step below.
				if (_purgeDeletedItemsCounter % _checkForDeletedJobsMultiplier == 0)
				{
					// Purge stale deleted printers
					try
					{
						PurgeDeletedPrinters();
					}
					catch (Exception e)
					{
						if (MaestroService.TraceLevelSwitch.TraceError)
							System.Diagnostics.Trace.TraceError("PrintOverseer.PurgeDeletedItems  Error while purging deleted printers.   Exception Message: {0}\n", e.Message);
					}

					// Remove stale finalized jobs
					try
					{
						PurgeFinalizedJobs();
					}
					catch (Exception e)
					{
						if (MaestroService.TraceLevelSwitch.TraceError)
							System.Diagnostics.Trace.TraceError("PrintOverseer.PurgeDeletedItems  Error while purging finalized jobs.   Exception Message: {0}\n", e.Message);
					}
				}

				// Purge stale CachedPrinters
				try
				{
					// Count is read without the lock only as a cheap skip; the real check is
					// repeated inside the lock.
					if ( _deletedCachedPrinters.Count > 0 )
					{
						List<CachedPrinter> disposePrinters = new List<CachedPrinter>();
						lock (_deletedCachedPrinters)
						{
							DateTime timestampUTC = DateTime.UtcNow;
							// Entries sit in deletion order, so the loop stops at the first one
							// that is not old enough. For example, ages of 4000 and 1000 ms
							// dispose the first entry and keep the second.
							while (_deletedCachedPrinters.Count > 0)
							{
								CachedPrinter deletedPrinter = _deletedCachedPrinters.Peek();
								
								TimeSpan diffTs = timestampUTC.Subtract(deletedPrinter.DeletedTimestamp);
								if ( diffTs.TotalMilliseconds > _deletedCachedPrintersLifetimeInMilliseconds )
								{
									disposePrinters.Add( _deletedCachedPrinters.Dequeue() );
								}
								else break;
							}
						}
						// We don't want to mix the _deletedCachedPrinters lock and the _cachedPrinters lock because we could potentially
						// deadlock with Printer_OnPrinterDeleted when it's updating the queue while holding the cached printers writer lock.
						// This section does the dispose in a lock free context after removing the appropriate items from the queue.
						if (disposePrinters.Count > 0)
						{
							foreach (CachedPrinter printer in disposePrinters)
							{
								printer.Dispose();
							}
						}
					}
				}
				catch (Exception e)
				{
					if (MaestroService.TraceLevelSwitch.TraceError)
						System.Diagnostics.Trace.TraceError("PrintOverseer.PurgeDeletedItems  Error while purging deleted CachedPrinter.   Exception Message: {0}\n", e.Message);
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer.PurgeDeletedItems  Exception Message: {0}\n", e.Message);

			}
		}
		/// <summary>
		/// Deletes DeletedPrinters rows whose LastUpdatedTicks are more than 600,000,000 ticks
		/// older than the current timestamp, under _deletedPrintersSyncObject. Example: at current
		/// Ticks T the filter is "LastUpdatedTicks &lt; T - 600000000", so a row stamped 30 seconds
		/// ago stays and one stamped 90 seconds ago goes. AcceptChanges, which physically removes
		/// the rows, runs only when something matched.
		/// </summary>
		private void PurgeDeletedPrinters()
		{
			// To optimize, first check that we have some rows to delete.  In the vast majority of cases we'll have no deleted printer records so this will just be a null chk
			if (_networkDataSet.DeletedPrinters.Count > 0)
			{
				DateTime timestampUTC = Maestro.Library.TimestampProvider.GetCurrentTimestamp();
				string filter = string.Format("LastUpdatedTicks < {0}", (timestampUTC.Ticks - deletedJobsLifetimeInDateTimeTicks));
				try
				{
					lock (_deletedPrintersSyncObject)
					{
						DataRow[] dataRows = _networkDataSet.DeletedPrinters.Select(filter);
						if (dataRows != null)
						{
							foreach (DataRow dataRow in dataRows)
							{
								NetworkDataSet.DeletedPrintersRow printerRow = (NetworkDataSet.DeletedPrintersRow)dataRow;
								printerRow.Delete();
							}

							if (dataRows.GetLength(0) > 0)
							{
								_networkDataSet.DeletedPrinters.AcceptChanges();
							}
						}
					}
				}
				catch (Exception e)
				{
					if (MaestroService.TraceLevelSwitch.TraceError)
						System.Diagnostics.Trace.TraceError("PrintOverseer.PurgeDeletedPrinters.  Exception Message: {0}\n", e.Message);
				}
			} // if a deleted printer exists at all in the table...
		}
		/// <summary>
		/// Removes JobStatus rows older than one minute, together with the Jobs row that shares
		/// each one's JobGuid. It works under _finalizedJobsSyncObject, so it cannot interleave
		/// with finalization or a job snapshot. Exceptions here propagate to PurgeDeletedItems,
		/// which traces them.
		/// </summary>
		private void PurgeFinalizedJobs()
		{
			// To optimize, first check that we have some rows to delete.  In the vast majority of cases we'll have no deleted job records to delete so this will just be a null ptr chk
			if (_networkDataSet.JobStatus.Count > 0)
			{
				DateTime timestampUTC = Maestro.Library.TimestampProvider.GetCurrentTimestamp();
				string filter = string.Format("LastUpdatedTicks < {0}", (timestampUTC.Ticks - deletedJobsLifetimeInDateTimeTicks));
				lock (_finalizedJobsSyncObject)
				{
					// If we should have some rows to delete, then do the delete in the lock context
					NetworkDataSet.JobStatusRow[] jobStatusRows = _networkDataSet.JobStatus.Select(filter) as NetworkDataSet.JobStatusRow[];
					if (jobStatusRows.GetLength(0) > 0)
					{
						foreach (NetworkDataSet.JobStatusRow row in jobStatusRows)
						{
							// The Jobs row is looked up before the status row is deleted; a status
							// row with no matching job is removed alone.
							NetworkDataSet.JobsRow jobRow = _networkDataSet.Jobs.FindByJobGuid(row.JobGuid);

							row.Delete();
							if (jobRow != null)
							{
								jobRow.Delete();
							}
						}

						_networkDataSet.Jobs.AcceptChanges();
						_networkDataSet.JobStatus.AcceptChanges();
					}
				}
			}
		}

		#region PrinterEventHandlers

		/// <summary>
		/// Writes dataValue into a PrinterStatus column only if its string form differs from the
		/// stored value, and hands back the old value: oldStringValue for string columns,
		/// oldIntValue for uint columns. Returns true only when the row was found, the column type
		/// is string or uint, and the value changed. The map's reader lock is taken and released to
		/// get the GUID before the printers writer lock is taken for the update.
		/// </summary>
		private bool GenericPrinterStatusEventHandler(Printer argPrinter, DataColumn dataColumn, object dataValue, ref uint oldIntValue, out string oldStringValue)
		{
			string printerName = PrinterUtility.StripComputerName(argPrinter.Name);
			string printerGuid = null;
			bool valueChanged = false;
			oldStringValue = null;
			try
			{
				_cachedPrintersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
				try
				{
					printerGuid = _cachedPrinters[printerName].PrinterGuid;
				}
				finally
				{
					_cachedPrintersLock.ReleaseReaderLock();
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer.GenericPrinterStatusEventHandler.  Exception Message: {0}\n", e.Message);
			}

			if (printerGuid != null)
			{
				try
				{
					// The writer lock covers both reading the old value and writing the new one,
					// so the returned old value is the one the comparison saw.
					_printersLock.AcquireWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
					try
					{
						NetworkDataSet.PrinterStatusRow psRow = _networkDataSet.PrinterStatus.FindByPrinterGuid(printerGuid);
						if (psRow != null)
						{
							bool badType = false;

							// Get the old value and check its type
							if (dataColumn.DataType.Equals(typeof(string)))
							{
								oldStringValue = psRow[dataColumn] as string;
							}
							else if (dataColumn.DataType.Equals(typeof(uint)))
							{
								oldIntValue = (uint)psRow[dataColumn];
							}
							else
							{
								badType = true;
								if (MaestroService.TraceLevelSwitch.TraceError)
								{
									System.Diagnostics.Trace.TraceError("PrintOverseer.GenericPrinterStatusEventHandler   Expected data type for {0}\n", dataColumn.ColumnName);
								}
							}

							// Update the value if it is different
							if (!badType)
							{
								// The comparison is by ToString, so a stored uint 4 and a new
								// boxed uint 4 both give "4" and count as unchanged.
								valueChanged = (psRow[dataColumn].ToString().Equals(dataValue.ToString())) ? false : true;
								if (valueChanged && !badType)
								{
									psRow[dataColumn] = dataValue;
									psRow.LastUpdatedTicks = Maestro.Library.TimestampProvider.GetCurrentTimeTicks();
									psRow.AcceptChanges();
								}
							}
						}
						else if (MaestroService.TraceLevelSwitch.TraceError)
						{
							System.Diagnostics.Trace.TraceError("PrintOverseer.GenericPrinterStatusEventHandler  Cannot find {0} in PrinterStatus table\n", printerName);
						}
					}
					finally
					{
						_printersLock.ReleaseWriterLock();
					}
				}
				catch (Exception e)
				{
					if (MaestroService.TraceLevelSwitch.TraceError)
						System.Diagnostics.Trace.TraceError("PrintOverseer.GenericPrinterStatusEventHandler   Exception Message: {0}\n", e.Message);
				}
			}

			return valueChanged;
		}

		/// <summary>
		/// Stores the new comment in PrinterStatus and routes PrinterCommentChanged. The handler's
		/// result is ignored, so the event is routed even when the value did not change.
		/// </summary>
		private void Printer_OnPrinterCommentChanged(Printer argPrinter, string argComment)
		{
			try
			{
				if (MaestroService.TraceLevelSwitch.TraceInfo)
					System.Diagnostics.Trace.TraceInformation("Trace PrintOverseer.Printer_OnPrinterCommentChanged  Printer name = {0}  New comment = {1}\n", argPrinter.Name, argComment);

				string oldCommentVal;
				uint oldFlagsVal = 0;
				// oldFlagsVal and oldCommentVal are passed only to satisfy the ref and out
				// parameters.
				GenericPrinterStatusEventHandler(argPrinter, _networkDataSet.PrinterStatus.CommentColumn, argComment, ref oldFlagsVal, out oldCommentVal);
				RouteEvent((int)Maestro.Library.Event.PrinterCommentChanged, GenerateEventParameters((int)Maestro.Library.Event.PrinterCommentChanged, argPrinter));
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer.Printer_OnPrinterCommentChanged   Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// Updates the status text, status flags and extended status flags columns through
		/// GenericPrinterStatusEventHandler and, if any changed, routes one event chosen from the
		/// flags. A hard extended severity gives PrinterHardError, and a soft one gives
		/// PrinterSoftError unless the previous extended flags were already soft. Otherwise the
		/// status flags choose Ready, Printing, Paused or Offline, falling back to
		/// PrinterStatusChanged.
		/// </summary>
		private void Printer_OnPrinterStatusChanged(Printer argPrinter, PrinterStatus argPrinterStatus)
		{
			try
			{
				if (MaestroService.TraceLevelSwitch.TraceInfo)
					System.Diagnostics.Trace.TraceInformation("Trace PrintOverseer.Printer_OnPrinterStatusChanged  Printer name = {0}  Status = {1}\n", argPrinter.Name, argPrinterStatus.Text);

				// Use the StatusFlags and ExtendedStatusFlags from the interop library to get more information than the driver automation library conveys.
				DriverInteropLibrary.Printer dilPrinter = new DriverInteropLibrary.Printer(argPrinter.Name);
				try
				{
					// Get the current flags values
					uint statusFlags = (uint)dilPrinter.Status;
					uint extendedStatusFlags = (uint)dilPrinter.ExtendedStatus;

					// Update Status Text
					uint oldStatusFlags = 0;
					string oldStatusString;
					bool statusTStateChanged = GenericPrinterStatusEventHandler(argPrinter, _networkDataSet.PrinterStatus.StatusColumn, argPrinterStatus.Text, ref oldStatusFlags, out oldStatusString);

					// Update Status Flags
					uint tempStatFlags = 0;
					uint tempExtStatFlags = 0;
					bool statusFStateChanged;
					bool extStatusFStateChanged;

					statusFStateChanged = GenericPrinterStatusEventHandler(argPrinter, _networkDataSet.PrinterStatus.StatusFlagsColumn, statusFlags, ref tempStatFlags, out oldStatusString);
					// tempExtStatFlags receives the extended flags stored before this update; the
					// Soft branch below uses it to tell a new soft error from one already in
					// place.
					extStatusFStateChanged = GenericPrinterStatusEventHandler(argPrinter, _networkDataSet.PrinterStatus.ExtendedStatusFlagsColumn, extendedStatusFlags, ref tempExtStatFlags, out oldStatusString);

					// Do the actual event routing
					if (statusTStateChanged || statusFStateChanged || extStatusFStateChanged)
					{
						// Severity comes from the current extended flags only; the previous flags
						// matter only in the Soft case.
						PrinterUtility.PrinterStatusSeverity highestSeverityLevel = PrinterUtility.GetPrinterStatusSeverity(extendedStatusFlags);

						int eventMessage = (int)Maestro.Library.Event.PrinterStatusChanged;

						// editable marks the "soft condition already present" case, which lets the
						// Ready test below treat a printer with zero status flags as ready despite
						// non-zero extended flags.
						bool editable = false;
						// These status variables are set to higher severity levels than the extended status.  
						if (highestSeverityLevel == PrinterUtility.PrinterStatusSeverity.Hard)
						{
							eventMessage = (int)Maestro.Library.Event.PrinterHardError;
						}
						else if (highestSeverityLevel == PrinterUtility.PrinterStatusSeverity.Soft)
						{
							// Example: previous extended flags whose severity is not Soft, with
							// current Soft, give PrinterSoftError. Previous Soft with current Soft
							// sets editable instead, so the status flags decide the event.
							PrinterUtility.PrinterStatusSeverity statusSeverity = PrinterUtility.GetPrinterStatusSeverity(tempExtStatFlags);
							if (statusSeverity != PrinterUtility.PrinterStatusSeverity.Soft)
							{
								eventMessage = (int)Maestro.Library.Event.PrinterSoftError;
							}
							else
							{
								editable = true;
							}
						}

						// We don't want to change the eventID if it is an error or a warning because we want to make sure that events are not dependent on the ordering in which the status flags are changed.
						if (eventMessage == (int)Maestro.Library.Event.PrinterStatusChanged)
						{
							// These status variables are set to lower severity levels than the extended status.
							// Therefore, if these variables are set, on this printer, we interpret that to mean that the overall printer's state is to be interepreted as Error, Warning, or Normal based on the current
							// state of the extended printer status flags.
							if ((statusFlags == 0) && ((extendedStatusFlags == 0) || editable))
							{
								eventMessage = (int)Maestro.Library.Event.PrinterReady;
							}
							else if (PrinterUtility.IsPrinterStatusPrinting(statusFlags))
							{
								eventMessage = (int)Maestro.Library.Event.PrinterPrinting;
							}
							else if (PrinterUtility.IsPrinterStatusPaused(statusFlags))
							{
								eventMessage = (int)Maestro.Library.Event.PrinterPaused;
							}
							else if (PrinterUtility.IsPrinterStatusOffline(statusFlags))
							{
								eventMessage = (int)Maestro.Library.Event.PrinterOffline;
							}
						}

						// Exactly one event is routed per call; if no state test matched, it stays
						// PrinterStatusChanged.
						RouteEvent( eventMessage, GenerateEventParameters(eventMessage, argPrinter));
					}
				}
				finally
				{
					if(dilPrinter != null)
						dilPrinter.Dispose();
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer.Printer_OnPrinterStatusChanged   Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// Uses the same GUID lookup as GenericPrinterStatusEventHandler, but writes the value into
		/// a Printers column unconditionally, with no comparison or type check, and updates
		/// LastUpdatedTicks.
		/// </summary>
		private void GenericPrinterEventHandler(Printer argPrinter, DataColumn dataColumn, object dataColumnValue)
		{
			string printerName = PrinterUtility.StripComputerName(argPrinter.Name);
			string printerGuid = null;
			try
			{
				_cachedPrintersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
				try
				{
					printerGuid = _cachedPrinters[printerName].PrinterGuid;
				}
				finally
				{
					_cachedPrintersLock.ReleaseReaderLock();
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::GenericPrinterEventHandler.  Exception Message: {0}\n", e.Message);
			}

			if (printerGuid != null)
			{
				try
				{
					_printersLock.AcquireWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
					try
					{
						NetworkDataSet.PrintersRow pRow = _networkDataSet.Printers.FindByPrinterGuid(printerGuid);
						if (pRow != null)
						{
							pRow[dataColumn] = dataColumnValue;
							pRow.LastUpdatedTicks = Maestro.Library.TimestampProvider.GetCurrentTimeTicks();
							pRow.AcceptChanges();
						}
					}
					finally
					{
						_printersLock.ReleaseWriterLock();
					}
				}
				catch (Exception e)
				{
					if (MaestroService.TraceLevelSwitch.TraceError)
						System.Diagnostics.Trace.TraceError("PrintOverseer::GenericPrinterEventHandler   Exception Message: {0}\n", e.Message);
				}
			}
		}

		// Printer event handlers
		private void Printer_OnPrinterLocationChanged(Printer argPrinter, string argLocation)
		{
			try
			{
				if (MaestroService.TraceLevelSwitch.TraceInfo)
					System.Diagnostics.Trace.TraceInformation("Trace PrintOverseer::Printer_OnLocationChanged  Printer name = {0}  New location = {1}\n", argPrinter.Name, argLocation);

				// The row is updated before the event is built, so GenerateEventParameters reports
				// the new value in Printer.Location.
				GenericPrinterEventHandler(argPrinter, _networkDataSet.Printers.LocationColumn, argLocation);
				RouteEvent((int)Maestro.Library.Event.PrinterLocationChanged, GenerateEventParameters((int)Maestro.Library.Event.PrinterLocationChanged, argPrinter));
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Printer_OnLocationChanged   Exception Message: {0}\n", e.Message);
			}
		}

		private void Printer_OnPrinterPortNameChanged(Printer argPrinter, string argPortName)
		{
			try
			{
				if (MaestroService.TraceLevelSwitch.TraceInfo)
					System.Diagnostics.Trace.TraceInformation("Trace PrintOverseer::Printer_OnPortNameChanged  Printer name = {0}  New port name = {1}\n", argPrinter.Name, argPortName);

				// As with location, the port is stored first, so the event's Printer.Port carries
				// the new value.
				GenericPrinterEventHandler(argPrinter, _networkDataSet.Printers.PortNameColumn, argPortName);
				RouteEvent((int)Maestro.Library.Event.PrinterPortChanged, GenerateEventParameters((int)Maestro.Library.Event.PrinterPortChanged, argPrinter));
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Printer_OnPortNameChanged   Exception Message: {0}\n", e.Message);
			}
		}

		private void Printer_OnPrinterShareNameChanged(Printer argPrinter, string argShareName)
		{
			try
			{
				if (MaestroService.TraceLevelSwitch.TraceInfo)
					System.Diagnostics.Trace.TraceInformation("Trace PrintOverseer::Printer_OnShareNameChanged  Printer name = {0}  Share name = {1}\n", argPrinter.Name, argShareName);

				// The share name is stored first, so the routed event's Printer.ShareName shows
				// the new name.
				GenericPrinterEventHandler(argPrinter, _networkDataSet.Printers.ShareNameColumn, argShareName);
				RouteEvent((int)Maestro.Library.Event.PrinterShareChanged, GenerateEventParameters((int)Maestro.Library.Event.PrinterShareChanged, argPrinter));
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Printer_OnShareNameChanged   Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// Re-keys the CachedPrinter under the new stripped name, renames its automation object and
		/// the Printers row, and routes PrinterRenamed with both names. Names that are equal after
		/// stripping the computer prefix are ignored. A missing old name throws
		/// KeyNotFoundException under the writer lock; the finally releases the lock, the outer
		/// catch traces the exception, and no event is routed.
		/// </summary>
		private void Printer_OnPrinterNameChanged(Printer argPrinter, string oldName, string newName)
		{
			try
			{
				if (MaestroService.TraceLevelSwitch.TraceInfo)
					System.Diagnostics.Trace.TraceInformation("Trace PrintOverseer::Printer_OnPrinterNameChanged  old name = {0}  new name = {1}\n", oldName, newName);

				// Strip the computer name off of the front of the printer name (see comment in Printer_OnPrinterDeleted below).
				oldName = PrinterUtility.StripComputerName(oldName);
				newName = PrinterUtility.StripComputerName(newName);

				if (oldName != newName)
				{
					string printerGuid = null;
					// The writer lock is needed because the map itself is re-keyed.
					_cachedPrintersLock.AcquireWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
					try
					{
						CachedPrinter printer = _cachedPrinters[oldName];
						printerGuid = printer.PrinterGuid;

						// Reset the name of the driver automation layer object
						printer.UpdatePrinterName(newName);

						// Reset the key name
						_cachedPrinters.Add(newName, printer);
						_cachedPrinters.Remove(oldName);
					}
					finally
					{
						_cachedPrintersLock.ReleaseWriterLock();
					}

					// Update the Printers table
					if ( printerGuid != null )
					{
						try
						{
							// The row is renamed under a separate _printersLock acquisition, after
							// the map lock has been released.
							_printersLock.AcquireWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
							try
							{
								NetworkDataSet.PrintersRow pRow = _networkDataSet.Printers.FindByPrinterGuid(printerGuid);
								if (pRow != null)
								{
									pRow.PrinterName = newName;
									pRow.LastUpdatedTicks = Maestro.Library.TimestampProvider.GetCurrentTimeTicks();
									pRow.AcceptChanges();
								}
							}
							finally
							{
								_printersLock.ReleaseWriterLock();
							}
						}
						catch (Exception e)
						{
							if (MaestroService.TraceLevelSwitch.TraceError)
								System.Diagnostics.Trace.TraceError("Trace PrintOverseer::Printer_OnPrinterNameChanged    Problem in renaming printing name in Printers table.  Exception Message: {0}\n", e.Message);
						}

						// These Set calls supply Printer.Name as the old name and Printer.NewName
						// as the new one.
						EventParameters parms = GenerateEventParameters((int)Maestro.Library.Event.PrinterRenamed, argPrinter);
						parms.Set("Printer.Name", oldName);
						parms.Set("Printer.NewName", newName);
						RouteEvent((int)Maestro.Library.Event.PrinterRenamed, parms);
					}
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("Trace PrintOverseer::Printer_OnPrinterNameChanged   Exception Message: {0}\n", e.Message);

			}
		}

		/// <summary>
		/// Tears down a deleted printer in a fixed order. It reads the GUID and unsubscribes the
		/// printer and queue under the reader lock, routes PrinterDeleted while the rows still
		/// exist, and deletes the printer rows and jobs. It then records a DeletedPrinters row and
		/// moves the CachedPrinter from the map to _deletedCachedPrinters for PurgeDeletedItems to
		/// dispose. An unknown name throws at the first lookup, and the rest is skipped after
		/// tracing.
		/// </summary>
		private void Printer_OnPrinterDeleted(Printer argPrinter, string printerName)
		{
			try
			{
				if (MaestroService.TraceLevelSwitch.TraceInfo)
					System.Diagnostics.Trace.TraceInformation("Trace PrintOverseer::Printer_OnPrinterDeleted  Printer name = {0}\n", printerName);

				// Strip the printer (i.e. server name) off of the foreign printer name 
				printerName = PrinterUtility.StripComputerName(printerName);

				string printerGuid = null;
				// Starts true. It becomes false only when the cached printer reports itself
				// unsupported, which skips the event and the row cleanup but still moves the entry
				// to the deleted queue.
				bool? supportedPrinterFlag = true;
				_cachedPrintersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
				try
				{
					CachedPrinter cachedPrinter = _cachedPrinters[printerName];
					printerGuid = cachedPrinter.PrinterGuid;
					supportedPrinterFlag = cachedPrinter.SupportedPrinter;

					if (cachedPrinter.SupportedPrinter)
					{
						UnsubscribeJobEvents(cachedPrinter.DAL_PrintQueue);
						UnsubscribePrinterEvents(cachedPrinter.DAL_Printer);
					}
				}
				finally
				{
					_cachedPrintersLock.ReleaseReaderLock();
				}

				if (supportedPrinterFlag == true)
				{
					if (printerGuid != null)
					{
						// Routed before DeletePrinterData because GenerateEventParameters reads
						// this printer's Printers and PrinterStatus rows.
						RouteEvent((int)Maestro.Library.Event.PrinterDeleted, GenerateEventParameters((int)Maestro.Library.Event.PrinterDeleted, argPrinter));

						DeletePrinterData(printerGuid);

						// DeleteJobsOnPrinter looks the printer up in _cachedPrinters, so it must
						// run before the entry is removed below.
						DeleteJobsOnPrinter(printerName);

						NetworkDataSet.DeletedPrintersRow row;
						lock (_networkDataSet.DeletedPrinters)
						{
							row = _networkDataSet.DeletedPrinters.NewDeletedPrintersRow();
						}
						row.PrinterGuid = printerGuid;
						// LastUpdatedTicks is stamped inside the lock, so GetNetworkDataSet and
						// PurgeDeletedPrinters see the row only with its timestamp set.
						lock (_deletedPrintersSyncObject)
						{
							row.LastUpdatedTicks = Maestro.Library.TimestampProvider.GetCurrentTimeTicks();
							_networkDataSet.DeletedPrinters.Rows.Add(row);
							_networkDataSet.DeletedPrinters.AcceptChanges();
						}
					}
				}

				// Move the printer to the _deletedCachedPrinters queue, where it will be purged later
				_cachedPrintersLock.AcquireWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
				try
				{
					CachedPrinter printer = _cachedPrinters[printerName];
					// The CachedPrinter is not disposed here; it stays in the queue for more than
					// 3000 ms before PurgeDeletedItems disposes it.
					lock (_deletedCachedPrinters)
					{
						_deletedCachedPrinters.Enqueue(printer);
					}
					_cachedPrinters.Remove(printerName);
				}
				finally
				{
					_cachedPrintersLock.ReleaseWriterLock();
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("Trace PrintOverseer::Printer_OnPrinterDeleted  Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// Dispatches a numeric field-change code. A fixed set of codes is ignored; attribute
		/// changes go through PrinterAttributesChanged, and each resulting event is routed. Driver,
		/// security and priority changes update rows under the printers writer lock. Odometer
		/// changes update the row immediately and queue the printer for the monitor thread.
		/// Unlisted codes reach default and do nothing.
		/// </summary>
		private void Printer_OnPrinterFieldChanged(Printer argPrinter, int changeType)
		{
			try
			{
				string printerName = PrinterUtility.StripComputerName(argPrinter.Name);
				string printerPath = PrinterUtility.PrinterPath(printerName);

				if (MaestroService.TraceLevelSwitch.TraceInfo)
					System.Diagnostics.Trace.TraceInformation("Trace PrintOverseer.Printer_OnPrinterFieldChanged  Printer name = {0}   Field type = {1}\n", printerName, changeType);

				PrinterFieldChangeType printerFieldChangeType = (PrinterFieldChangeType)changeType;

				// Get the guid of this printer
				string printerGuid = null;
				string printerModel = null;
				// Only the reader lock is needed to read the map. A missing name throws
				// KeyNotFoundException here, and the whole change is traced and dropped.
				_cachedPrintersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
				try
				{
					CachedPrinter printer = _cachedPrinters[printerName];
					printerGuid = printer.PrinterGuid;
					// ModelName is read from the cached automation printer; the driver-name case
					// below copies it into the Printers row.
					printerModel = printer.DAL_Printer.ModelName;
				}
				finally
				{
					_cachedPrintersLock.ReleaseReaderLock();
				}

				if (printerGuid != null)
				{
					switch (printerFieldChangeType)
					{
						case (PrinterFieldChangeType)5:
						case (PrinterFieldChangeType)6:
						case (PrinterFieldChangeType)7:
						case (PrinterFieldChangeType.PRINTER_NOTIFY_FIELD_SEPFILE):
						case (PrinterFieldChangeType.PRINTER_NOTIFY_FIELD_PRINT_PROCESSOR):
						case (PrinterFieldChangeType)10:
						case (PrinterFieldChangeType.PRINTER_NOTIFY_FIELD_DATATYPE):    // ignore Printer Default Datatype changes
							break;

						case (PrinterFieldChangeType.PRINTER_NOTIFY_FIELD_ATTRIBUTES):  // Handle printer attributes change
							List<int> eventMessageIDs = new List<int>();
							// Events are collected into the list and routed only after
							// PrinterAttributesChanged has released _printersLock.
							PrinterAttributesChanged(printerGuid, printerName, printerPath, eventMessageIDs);
							foreach (int eventMessageID in eventMessageIDs)
							{
								RouteEvent(eventMessageID, GenerateEventParameters(eventMessageID, argPrinter));
							}
							break;

						case (PrinterFieldChangeType.PRINTER_NOTIFY_FIELD_DRIVER_NAME):
						case (PrinterFieldChangeType.PRINTER_NOTIFY_FIELD_SECURITY_DESCRIPTOR):
						case (PrinterFieldChangeType.PRINTER_NOTIFY_FIELD_PRIORITY):
							{
								// This writer lock stays held while the rows are updated and while
								// the events in this block are routed. GenerateEventParameters
								// then takes a _printersLock reader lock, which ReaderWriterLock
								// treats as a nested acquisition by the writer thread.
								_printersLock.AcquireWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
								try
								{
									if (printerFieldChangeType == PrinterFieldChangeType.PRINTER_NOTIFY_FIELD_DRIVER_NAME)
									{
										//Update the printers table modelname
										NetworkDataSet.PrintersRow pRow = _networkDataSet.Printers.FindByPrinterGuid(printerGuid);
										if (pRow != null)
										{
											pRow.ModelName = printerModel;
											pRow.LastUpdatedTicks = Maestro.Library.TimestampProvider.GetCurrentTimeTicks();
											pRow.AcceptChanges();
										}

										//Update the printer capabilities row
										NetworkDataSet.PrinterCapabilitiesRow pcRow = _networkDataSet.PrinterCapabilities.FindByPrinterGuid(printerGuid);
										if (pcRow != null)
										{
											using (DriverInteropLibrary.Printer dilPrinter = new DriverInteropLibrary.Printer(printerPath))
											{
												// Overwrites the existing capabilities row in place
												// with a new LastUpdatedTicks; capabilities the new
												// driver does not report keep their previous values.
												FillPrinterCapabilitiesRow(dilPrinter, pcRow);
											}
											pcRow.AcceptChanges();
										}

										RouteEvent((int)Maestro.Library.Event.PrinterModelChanged, GenerateEventParameters((int)Maestro.Library.Event.PrinterModelChanged, argPrinter));
									}
									else //  NOT (printerFieldChangeType == PrinterFieldChangeType.PRINTER_NOTIFY_FIELD_DRIVER_NAME)
									{
										UpdatePrintersRowWithDIL(printerName, printerGuid, printerFieldChangeType);

										// -1 means "no event"; only the two codes handled in this
										// branch map to one.
										int eventMessageID = -1;
										// Route the events
										if (printerFieldChangeType == PrinterFieldChangeType.PRINTER_NOTIFY_FIELD_SECURITY_DESCRIPTOR)
										{
											eventMessageID = (int)Maestro.Library.Event.PrinterSecurityChanged;
										}
										else if (printerFieldChangeType == PrinterFieldChangeType.PRINTER_NOTIFY_FIELD_PRIORITY)
										{
											eventMessageID = (int)Maestro.Library.Event.PrinterPriorityChanged;
										}

										if (eventMessageID >= 0)
										{
											RouteEvent(eventMessageID, GenerateEventParameters(eventMessageID, argPrinter));
										}
									}
								}
								finally
								{
									_printersLock.ReleaseWriterLock();
								}
							}
							break;

						case (PrinterFieldChangeType.CUSTOM_PRINTER_NOTIFY_FIELD_ODOMETER):
							// Move printer odometer processing to a separate thread
							RefreshPrinterOdometer(printerName, printerGuid);
							lock (_printerOdometerUpdateQueue)
							{
								// The Contains check keeps a printer queued only once, however
								// many odometer changes arrive before the monitor thread drains
								// the queue.
								if (!_printerOdometerUpdateQueue.Contains(printerName))
								{
									_printerOdometerUpdateQueue.Enqueue(printerName);
								}
							}
							// Set returns false if signalling fails; the name stays queued and is
							// drained on the next odometer signal.
							if (!_printerOdometerChangedEvent.Set())
							{
								if (MaestroService.TraceLevelSwitch.TraceError)
								{
									System.Diagnostics.Trace.TraceError("Trace PrintOverseer.Printer_OnPrinterFieldChanged  Cannot set _printerOdometerChangedEvent\n");
								}
							}
							break;

						default:
							break;
					}
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("Trace PrintOverseer.Printer_OnPrinterFieldChanged  Exception Message: {0}\n", e.Message);
			}
		}

		// WARNING: This function takes a lock on the _printersLock.  Therefore, we should be sure to not grab another lock
		// so as not to deadlock with the Printer_OnPrinterStatusChanged/GenericPrinterStatusEventHandler and GenericPrinterEventHandler 
		// functions which grab the _cachedPrintersLock then the _printersLock
		private void PrinterAttributesChanged(string printerGuid, string printerName, string printerPath, List<int> eventMessageIDs)
		{
			// Reads the new attributes from the interop printer and swaps them into the Printers
			// row under the printers writer lock, updating ShareName when the Shared bit flips.
			// Outside the lock it then appends events for the enabled, terminal-server and
			// published bits, plus PrinterChanged if any other bit changed. Nothing is appended
			// when the printer has no row. Exceptions are traced and rethrown to
			// Printer_OnPrinterFieldChanged.
			try
			{
				bool rowFound = false;
				DriverInteropLibrary.PrinterAttributes oldAttributes = (DriverInteropLibrary.PrinterAttributes)0;
				DriverInteropLibrary.PrinterAttributes newAttributes = (DriverInteropLibrary.PrinterAttributes)0;
				
				// We omit the printer GUID change check
				// We omit the LockBootJOb Flag check... this could be omitted because we never see the printer attribute change to this flag value.

				using (DriverInteropLibrary.Printer printer = new DriverInteropLibrary.Printer(printerPath))
				{
					// Attributes are read from the interop printer before the lock is taken, so
					// the lock covers only the row update.
					newAttributes = printer.Attributes;

					_printersLock.AcquireWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
					try
					{
						NetworkDataSet.PrintersRow row = _networkDataSet.Printers.FindByPrinterGuid(printerGuid);
						if (row != null)
						{
							oldAttributes = (DriverInteropLibrary.PrinterAttributes)row.Attributes;
							rowFound = true;

							row.Attributes = (uint)newAttributes;

							// Was the shared state changed
							bool? newSharedCondition = GetAttributeStateChange(oldAttributes, newAttributes, DriverInteropLibrary.PrinterAttributes.Shared);
							if (newSharedCondition != null)
							{
								if ((bool)newSharedCondition)
								{
									row.ShareName = printer.ShareName;
									eventMessageIDs.Add((int)Maestro.Library.Event.PrinterNowShared);
								}
								else
								{
									row.ShareName = "";
									eventMessageIDs.Add((int)Maestro.Library.Event.PrinterNotShared);
								}
							}
							row.LastUpdatedTicks = Maestro.Library.TimestampProvider.GetCurrentTimeTicks();
							row.AcceptChanges();
						}
					}
					finally
					{
						_printersLock.ReleaseWriterLock();
					}
				}

				// Populate running event message ID list (we cannot do event routing in the _printersLock scope)
				if (rowFound)
				{
					// Add events that only have two possible conditions based upon presence of attribute
					bool? newFlagStatus = GetAttributeStateChange(oldAttributes, newAttributes, DriverInteropLibrary.PrinterAttributes.PrintAfterLastPageSpooled);
					if (newFlagStatus != null)
					{
						if ((bool)newFlagStatus)
						{
							eventMessageIDs.Add((int)Maestro.Library.Event.PrinterEnabled);
						}
						else
						{
							eventMessageIDs.Add((int)Maestro.Library.Event.PrinterDisabled);
						}
					}

					newFlagStatus = GetAttributeStateChange(oldAttributes, newAttributes, DriverInteropLibrary.PrinterAttributes.TerminalServer);
					if (newFlagStatus != null)
					{
						if ((bool)newFlagStatus)
						{
							eventMessageIDs.Add((int)Maestro.Library.Event.PrinterIsTerminalServer);
						}
						else
						{
							eventMessageIDs.Add((int)Maestro.Library.Event.PrinterIsNotTerminalServer);
						}
					}

					newFlagStatus = GetAttributeStateChange(oldAttributes, newAttributes, DriverInteropLibrary.PrinterAttributes.ListInDirectoryService);
					if (newFlagStatus != null)
					{
						if ((bool)newFlagStatus)
						{
							eventMessageIDs.Add((int)Maestro.Library.Event.PrinterNowPublished);
						}
						else
						{
							eventMessageIDs.Add((int)Maestro.Library.Event.PrinterNotPublished);
						}
					}

					// Add the generic printer attribute change event for every attribute not reported above.
					DriverInteropLibrary.PrinterAttributes printerChangedMask = ~(DriverInteropLibrary.PrinterAttributes.Shared |
																			DriverInteropLibrary.PrinterAttributes.PrintAfterLastPageSpooled |
																			DriverInteropLibrary.PrinterAttributes.TerminalServer |
																			DriverInteropLibrary.PrinterAttributes.ListInDirectoryService);
					// The mask clears the four bits reported individually. Example: if only Shared
					// flips, both masked values are equal and no PrinterChanged is added; if
					// another bit flips too, PrinterChanged is also added.
					DriverInteropLibrary.PrinterAttributes oldMaskedAttributes = oldAttributes & printerChangedMask;
					DriverInteropLibrary.PrinterAttributes newMaskedAttributes = newAttributes & printerChangedMask;
					if (newMaskedAttributes != oldMaskedAttributes)
					{
						eventMessageIDs.Add((int)Maestro.Library.Event.PrinterChanged);
					}
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("Trace PrintOverseer.PrinterAttributesChanged  Exception Message: {0}\n", e.Message);
				throw;
			}
        }
        #endregion
		#region PrintJobEventHandlers

		/// <summary>
		/// Passes a job column update to the owning CachedPrinter, found under the reader lock by
		/// the job's stripped printer name; no event is routed. A printer missing from the map
		/// throws, and the exception is traced.
		/// </summary>
		private void Queue_GenericJobStatusUpdateEventHandler( PrintJob argJob, string columnName, object columnValue)
		{
			try
			{
				_cachedPrintersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
				try
				{
					string printerName = PrinterUtility.StripComputerName(argJob.PrinterName);
					CachedPrinter cachedPrinter = _cachedPrinters[printerName];
					cachedPrinter.UpdateJobStatusTable(argJob.JobId, columnName, columnValue);
				}
				finally
				{
					_cachedPrintersLock.ReleaseReaderLock();
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_GenericJobStatusUpdateEventHandler  Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// Copies the job's status flags, text, and error and warning counts into the owning
		/// CachedPrinter; each job lifecycle handler below calls this before routing its event.
		/// </summary>
		private void Queue_UpdateJobStatus(PrintJob argJob, PrintJobStatus argJobStatus)
		{
			try
			{
				_cachedPrintersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
				try
				{
					string printerName = PrinterUtility.StripComputerName(argJob.PrinterName);
					CachedPrinter cachedPrinter = _cachedPrinters[printerName];
					cachedPrinter.SetJobStatus(argJob.JobId, (uint)argJobStatus.StatusFlags, argJobStatus.Text, argJobStatus.ErrorCount, argJobStatus.WarningCount);
				}
				finally
				{
					_cachedPrintersLock.ReleaseReaderLock();
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer.Queue_UpdateJobStatus  Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// Each lifecycle handler has the same shape: it refreshes the stored status from
		/// argJob.Status, then routes one job event whose Job.Status text GetJobStatusName picks
		/// from the event ID, here "Creating".
		/// </summary>
		private void Queue_OnJobSpooled(PrintJob argJob)
		{
			try
			{
				Queue_UpdateJobStatus(argJob, argJob.Status);
				RouteEvent((int)Maestro.Library.Event.JobSpooled, GenerateEventParameters((int)Maestro.Library.Event.JobSpooled, argJob));
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnJobCompleted   Exception Message: {0}\n", e.Message);
			}
		}

		private void Queue_OnJobStarted(PrintJob argJob)
		{
			try
			{
				Queue_UpdateJobStatus(argJob, argJob.Status);
				RouteEvent((int)Maestro.Library.Event.JobStarted, GenerateEventParameters((int)Maestro.Library.Event.JobStarted, argJob));
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnJobStarted   Exception Message: {0}\n", e.Message);
			}
		}

		private void Queue_OnJobRestarted(PrintJob argJob)
		{
			try
			{
				Queue_UpdateJobStatus(argJob, argJob.Status);
				RouteEvent((int)Maestro.Library.Event.JobRestarted, GenerateEventParameters((int)Maestro.Library.Event.JobRestarted, argJob));
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnJobStarted   Exception Message: {0}\n", e.Message);
			}
		}

		private void Queue_OnJobSent(PrintJob argJob)
		{
			try
			{
				Queue_UpdateJobStatus(argJob, argJob.Status);
				RouteEvent((int)Maestro.Library.Event.JobSent, GenerateEventParameters((int)Maestro.Library.Event.JobSent, argJob));
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnJobSent   Exception Message: {0}\n", e.Message);
			}
		}

		private void Queue_OnJobPrinted(PrintJob argJob)
		{
			try
			{
				Queue_UpdateJobStatus(argJob, argJob.Status);
				RouteEvent((int)Maestro.Library.Event.JobPrinted, GenerateEventParameters((int)Maestro.Library.Event.JobPrinted, argJob));
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnJobPrinted   Exception Message: {0}\n", e.Message);
			}
		}

		private void Queue_OnJobCompleted(PrintJob argJob)
		{
			try
			{
				Queue_UpdateJobStatus(argJob, argJob.Status);
				RouteEvent((int)Maestro.Library.Event.JobCompleted, GenerateEventParameters((int)Maestro.Library.Event.JobCompleted, argJob));
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnJobCompleted   Exception Message: {0}\n", e.Message);
			}
		}

		private void Queue_OnJobCancelled(PrintJob argJob)
		{
			try
			{
				Queue_UpdateJobStatus(argJob, argJob.Status);
				RouteEvent((int)Maestro.Library.Event.JobCancelled, GenerateEventParameters((int)Maestro.Library.Event.JobCancelled, argJob));
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnJobCancelled   Exception Message: {0}\n", e.Message);
			}
		}

		private void Queue_OnJobPaused(PrintJob argJob)
		{
			try
			{
				Queue_UpdateJobStatus(argJob, argJob.Status);
				RouteEvent((int)Maestro.Library.Event.JobPaused, GenerateEventParameters((int)Maestro.Library.Event.JobPaused, argJob));
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnJobPaused   Exception Message: {0}\n", e.Message);
			}
		}

		private void Queue_OnJobResumed(PrintJob argJob)
		{
			try
			{
				Queue_UpdateJobStatus(argJob, argJob.Status);
				RouteEvent((int)Maestro.Library.Event.JobResumed, GenerateEventParameters((int)Maestro.Library.Event.JobResumed, argJob));
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnJobResumed   Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// Only refreshes the stored status; unlike the lifecycle handlers, it routes no event.
		/// </summary>
		private void Queue_OnJobStatusChanged(PrintJob argJob, PrintJobStatus argJobStatus)
		{
			try
			{
				Queue_UpdateJobStatus(argJob, argJob.Status);
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer.Queue_OnJobStatusChanged  Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// Writes newPages into the JobStatus PagesTotal column through the owning CachedPrinter;
		/// no event is routed.
		/// </summary>
		private void Queue_OnJobTotalPagesChanged(PrintJob argJob, int oldPages, int newPages)
		{
			try
			{
				Queue_GenericJobStatusUpdateEventHandler(argJob, _networkDataSet.JobStatus.PagesTotalColumn.ColumnName, newPages);
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnJobTotalPagesChanged   Exception Message: {0}\n", e.Message);
			
			}
		}

		/// <summary>
		/// Pages printed goes through UpdatePagesPrinted together with the job's current warning
		/// count, not through the generic column update.
		/// </summary>
		private void Queue_OnJobPagesPrintedChanged(PrintJob argJob, int oldPages, int newPages)
		{
			try
			{
				_cachedPrintersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
				try
				{
					string printerName = PrinterUtility.StripComputerName(argJob.PrinterName);
					CachedPrinter cachedPrinter = _cachedPrinters[printerName];
					cachedPrinter.UpdatePagesPrinted(argJob.JobId, newPages, argJob.Status.WarningCount);
				}
				finally
				{
					_cachedPrintersLock.ReleaseReaderLock();
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnJobPagesPrintedChanged   Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// Writes newSize into the JobStatus Size column through the owning CachedPrinter; no event
		/// is routed.
		/// </summary>
		private void Queue_OnJobSizeChanged(PrintJob argJob, int oldSize, int newSize)
		{
			try
			{
				Queue_GenericJobStatusUpdateEventHandler(argJob, _networkDataSet.JobStatus.SizeColumn.ColumnName, newSize);

			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnJobSizeChanged   Exception Message: {0}\n", e.Message);
			}
		}
		// WARNING This function protects access to the _dataSet.  Do not call it with a lock on _dataSet already acquired.
		private void Queue_GenericJobEventHandler(PrintJob argJob, string columnName, object columnValue)
		{
			// Same shape as Queue_GenericJobStatusUpdateEventHandler, but it writes into the Jobs
			// table through UpdateJobsTable.
			try
			{
				_cachedPrintersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
				try
				{
					string printerName = PrinterUtility.StripComputerName(argJob.PrinterName);
					CachedPrinter cachedPrinter = _cachedPrinters[printerName];
					cachedPrinter.UpdateJobsTable(argJob.JobId, columnName, columnValue);
				}
				finally
				{
					_cachedPrintersLock.ReleaseReaderLock();
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_GenericJobEventHandler  Exception Message: {0}\n", e.Message);
			}
		}

		private void Queue_OnJobNameChanged(PrintJob argJob, string oldName, string newName)
		{
			try
			{
				Queue_GenericJobEventHandler(argJob, _networkDataSet.Jobs.DocumentNameColumn.ColumnName, newName);
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnJobNameChanged  Exception Message: {0}\n", e.Message);
			}
		}

		private void Queue_OnJobNotifyUserChanged(PrintJob argJob, string oldNotifyName, string newNotifyName)
		{
			try
			{
				Queue_GenericJobEventHandler(argJob, _networkDataSet.Jobs.NotifyUserColumn.ColumnName, newNotifyName);
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnJobNotifyNameChanged  Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// Adds the job to the owning CachedPrinter and increments the printer's JobCount while
		/// still holding the map's reader lock, so IncrementJobCount's _printersLock is nested
		/// inside it. No event is routed for a new job here.
		/// </summary>
		private void Queue_OnJobNew(PrintJob argJob)
		{
			try
			{
				string printerName = PrinterUtility.StripComputerName(argJob.PrinterName);

				_cachedPrintersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
				try
				{
					CachedPrinter cachedPrinter = _cachedPrinters[printerName];
					cachedPrinter.AddJob(argJob, _printServer.Name, MaestroService.ComputerGuid);
					IncrementJobCount(cachedPrinter.PrinterGuid);
				}
				finally
				{
					_cachedPrintersLock.ReleaseReaderLock();
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("Trace PrintOverseer::Queue_OnJobNew  Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// Re-runs the printer status logic with the cached printer's current status, so a job
		/// error also refreshes the printer's status row and may route a printer event; then it
		/// routes JobError.
		/// </summary>
		private void Queue_OnJobError(PrintJob argJob, PrinterStatus argPrinterStatus)
		{
			try
			{
				string printerName = PrinterUtility.StripComputerName(argJob.PrinterName);
				Printer_OnPrinterStatusChanged(_cachedPrinters[printerName].DAL_Printer, _cachedPrinters[printerName].DAL_Printer.Status);
				RouteEvent((int)Maestro.Library.Event.JobError, GenerateEventParameters((int)Maestro.Library.Event.JobError, argJob));
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnJobError  Exception Message: {0}\n", e.Message);
			}
		}
		/// <summary>
		/// Finalizes the job through its CachedPrinter under _finalizedJobsSyncObject and the
		/// reader lock, then decrements JobCount after both are released. printerGuid is captured
		/// before FinalizeJob, so the count is decremented even if FinalizeJob throws; it stays
		/// null only when the printer lookup failed.
		/// </summary>
		private void Queue_OnJobFinalized(PrintJob argJob)
		{
			try
			{
				string printerName = PrinterUtility.StripComputerName(argJob.PrinterName);
				string printerGuid = null;
				lock (_finalizedJobsSyncObject)
				{
					_cachedPrintersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
					try
					{
						CachedPrinter cachedPrinter = _cachedPrinters[printerName];
						printerGuid = cachedPrinter.PrinterGuid;
						cachedPrinter.FinalizeJob(printerName, argJob.JobId, _networkDataSet);
					}
					catch (Exception e)
					{
						if (MaestroService.TraceLevelSwitch.TraceError)
							System.Diagnostics.Trace.TraceError("PrintOverseer.Queue_OnJobFinalized   Printer: {0}   Job ID: {1}  Exception Message: {2}\n", printerName, argJob.JobId, e.Message);
					}
					finally
					{
						_cachedPrintersLock.ReleaseReaderLock();
					}
				}

				if (printerGuid != null)
				{
					DecrementJobCount(printerGuid);
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer.Queue_OnJobFinalized   Exception Message: {0}\n", e.Message);

			}
		}

		/// <summary>
		/// Passes the new schedule to the owning CachedPrinter for that job's row.
		/// </summary>
		private void Queue_OnJobScheduleChanged(PrintJob argJob, PrintJobSchedule argJobSchedule)
		{
			try
			{
				string printerName = PrinterUtility.StripComputerName(argJob.PrinterName);
				_cachedPrintersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
				try
				{
					CachedPrinter cachedPrinter = _cachedPrinters[printerName];
					cachedPrinter.UpdateJobSchedule(argJob.JobId, argJobSchedule);
				}
				finally
				{
					_cachedPrintersLock.ReleaseReaderLock();
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnJobScheduleChanged   Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// Copies the queue's default schedule start and until times into the Printers row under
		/// the printers writer lock, acquired with the same 5000 ms timeout.
		/// </summary>
		private void Queue_OnDefaultJobScheduleChanged(PrintQueue argPrintQueue, PrintJobSchedule argJobSchedule)
		{
			try
			{
				string printerName = PrinterUtility.StripComputerName(argPrintQueue.PrinterName);
				string printerGuid = _cachedPrinters[printerName].PrinterGuid;

				_printersLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
				try
				{
					NetworkDataSet.PrintersRow pRow = _networkDataSet.Printers.FindByPrinterGuid(printerGuid);
					if (pRow != null)
					{
						pRow.ScheduleStartTime = argJobSchedule.StartTime;
						pRow.ScheduleUntilTime = argJobSchedule.UntilTime;
						pRow.LastUpdatedTicks = Maestro.Library.TimestampProvider.GetCurrentTimeTicks();
						pRow.AcceptChanges();
					}
				}
				finally
				{
					_printersLock.ReleaseWriterLock();
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnDefaultJobScheduleChanged   Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// This handler and Queue_OnResumed only trace; they change no rows and route no events.
		/// </summary>
		private void Queue_OnPaused(PrintQueue argPrintQueue)
		{
			try
			{
				string printerName = PrinterUtility.StripComputerName(argPrintQueue.PrinterName);
				if (MaestroService.TraceLevelSwitch.TraceInfo)
					System.Diagnostics.Trace.TraceInformation("Trace PrintOverseer::Queue_OnPaused  Printer name = {0}\n", printerName);
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnPaused   Exception Message: {0}\n", e.Message);
			}
		}

		private void Queue_OnResumed(PrintQueue argPrintQueue)
		{
			try
			{
				string printerName = PrinterUtility.StripComputerName(argPrintQueue.PrinterName);
				if (MaestroService.TraceLevelSwitch.TraceInfo)
					System.Diagnostics.Trace.TraceInformation("Trace PrintOverseer::Queue_OnResumed  Printer name = {0}\n", printerName);
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer::Queue_OnResumed   Exception Message: {0}\n", e.Message);
			}
		}

		/// <summary>
		/// A purged queue finalizes all of the printer's jobs and zeroes its JobCount through
		/// DeleteJobsOnPrinter.
		/// </summary>
		private void Queue_OnPurged(PrintQueue argPrintQueue)
		{
			try
			{
				string printerName = PrinterUtility.StripComputerName(argPrintQueue.PrinterName);
				if (MaestroService.TraceLevelSwitch.TraceInfo)
					System.Diagnostics.Trace.TraceInformation("Trace PrintOverseer::Queue_OnPurged  Printer name = {0}\n", printerName);

				DeleteJobsOnPrinter(printerName);
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("Trace PrintOverseer::Queue_OnPurged  Exception Message: {0}\n", e.Message);
			}
		}

		#endregion

		#region PrintServerEventHandlers
		/// <summary>
		/// Builds the new printer's three rows first and returns with nothing stored if
		/// IsPrinterSupported rejects it. Otherwise it adds a CachedPrinter to the map, inserts and
		/// accepts the rows under the printers writer lock, routes PrinterNew, and subscribes to
		/// the printer's events only if the rows went in. A GUID failure or a duplicate name throws
		/// before any row is added and is traced.
		/// </summary>
		private void PrintServer_OnPrinterNew(PrintServer argPrintServer, string printerName)
		{
			try
			{
				if (MaestroService.TraceLevelSwitch.TraceInfo)
					System.Diagnostics.Trace.TraceInformation("Trace PrintOverseer::PrintServer_OnPrinterNew  Server name = {0}  Printer name = {1}\n", argPrintServer.Name, printerName);

				printerName = PrinterUtility.StripComputerName(printerName);
				String printerPath = PrinterUtility.PrinterPath(printerName);
				Printer printer = new DriverAutomation.PrinterClass();
				printer.Initialize(printerPath);

				string printerGuid = GetPrinterGuid(printerName);

				// Create printer rows to check for supported printer types
				using (DriverInteropLibrary.Printer dilPrinter = new DriverInteropLibrary.Printer(printerPath))
				{
					NetworkDataSet.PrintersRow row = CreatePrinterRow(printer, printerGuid, dilPrinter);
					NetworkDataSet.PrinterStatusRow printerStatusRow = CreatePrinterStatusRow(printer, dilPrinter, printerGuid);
					NetworkDataSet.PrinterCapabilitiesRow printerCapabilitiesRow = CreatePrinterCapabilitiesRow(dilPrinter, printerGuid);
					
					if (!IsPrinterSupported(row))
					{
						return;
					}

					CachedPrinter cachedPrinter = new CachedPrinter(printer, printer.Queue, printerGuid);
					// The map's writer lock is held only for the Add; the row insert below takes
					// _printersLock separately, so the two locks are never held together here.
					_cachedPrintersLock.AcquireWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
					try
					{
						_cachedPrinters.Add(printerName, cachedPrinter);
					}
					finally
					{
						_cachedPrintersLock.ReleaseWriterLock();
					}

					bool addedPrinterUnblocked = true;

					_printersLock.AcquireWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
					// All three rows get one timestamp taken under the lock, replacing the ones
					// set at creation, so a since-time query returns all three or none.
					long timestampTicks = Maestro.Library.TimestampProvider.GetCurrentTimeTicks();
					row.LastUpdatedTicks = timestampTicks;
					printerStatusRow.LastUpdatedTicks = timestampTicks;
					printerCapabilitiesRow.LastUpdatedTicks = timestampTicks;
					try
					{
						_networkDataSet.Printers.AddPrintersRow(row);
						_networkDataSet.PrinterStatus.AddPrinterStatusRow(printerStatusRow);
						_networkDataSet.PrinterCapabilities.AddPrinterCapabilitiesRow(printerCapabilitiesRow);

						_networkDataSet.Printers.AcceptChanges();
						_networkDataSet.PrinterStatus.AcceptChanges();
						_networkDataSet.PrinterCapabilities.AcceptChanges();
					}
					catch (Exception)
					{
						// Rejecting all three tables removes any of the new rows already added,
						// since none had been accepted yet.
						_networkDataSet.Printers.RejectChanges();
						_networkDataSet.PrinterStatus.RejectChanges();
						_networkDataSet.PrinterCapabilities.RejectChanges();
						addedPrinterUnblocked = false;
					}
					finally
					{
						_printersLock.ReleaseWriterLock();
					}

					RouteEvent((int)Maestro.Library.Event.PrinterNew, GenerateEventParameters((int)Maestro.Library.Event.PrinterNew, printer));

					// Event subscriptions are attached only when the rows were added and accepted.
					if ( addedPrinterUnblocked )
					{
						SubscribePrinterEvents(printer);
						SubscribeJobEvents(printer.Queue);
					}
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("Trace PrintOverseer::PrintServer_OnPrinterNew  Exception Message: {0}\n", e.Message);
			}
		}
		#endregion

		private string GetIPAddress(string computerName)
		{
			System.Net.IPAddress[] addresses = System.Net.Dns.GetHostAddresses(computerName);
			return addresses[0].ToString();
		}
		/// <summary>
		/// Returns the GUID stored under the printer's "Printer GUID" data value. When none exists,
		/// it creates a new brace-formatted one ("B" format) and stores it, so later calls for the
		/// same printer return the same value. Failures are traced and rethrown, which aborts
		/// Initialize or the new-printer handler.
		/// </summary>
		private string GetPrinterGuid(string printerName)
		{
			try
			{
				String printerPath = PrinterUtility.PrinterPath(printerName);
				using (DriverInteropLibrary.Printer dilPrinter = new DriverInteropLibrary.Printer(printerPath))
				{
					string guid = dilPrinter.GetData(Storage.Registry.PrinterSubKey, "Printer GUID") as string;
					if (guid == null)
					{
						guid = System.Guid.NewGuid().ToString("B");
						dilPrinter.SetData(Storage.Registry.PrinterSubKey, "Printer GUID", guid);
					}
					return guid;
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer.GetPrinterGuid   Exception message:{0}\n", e.Message);
				throw;
			}
		}

		/// <summary>
		/// Rejects a printer if its model is in unsupportedModelNames, its port contains "*.pdf",
		/// it has the Virtual attribute, or its port contains "TX" followed by three digits;
		/// anything else is supported. Example: port "IP_TX104" matches the pattern and is
		/// rejected, while "TX12" does not match.
		/// </summary>
		private bool IsPrinterSupported(NetworkDataSet.PrintersRow printerRow)
		{
			string modelName = printerRow.ModelName;
			string printerPort = printerRow.PortName;
			DriverInteropLibrary.PrinterAttributes printerAttributes = (DriverInteropLibrary.PrinterAttributes)printerRow.Attributes;

			// Unsupported printer models
			foreach (string model in unsupportedModelNames)
			{
				if (modelName.EqualInvariantCultureIgnoreCase(model))
				{
					return false;
				}
			}

			// Unsupported printer ports

			// Pdf ports (starts with "*.pdf" and ends with ":")
			if (printerPort.Contains("*.pdf"))
			{
				return false;
			}

			// Printer is virtual
			if ((printerAttributes & DriverInteropLibrary.PrinterAttributes.Virtual) == DriverInteropLibrary.PrinterAttributes.Virtual)
			{
				return false;
			}

			// Printer is part of a clear scan product (port contains "TX" followed by three digits)
			Regex regEx = new Regex("TX\\d\\d\\d");
			if (regEx.IsMatch(printerPort))
			{
				return false;
			}
			return true;	// If it's not explicitly disallowed, then it is allowed.
		}
		/// <summary>
		/// Adds one to JobCount; a missing status row throws NullReferenceException, which is
		/// traced.
		/// </summary>
		private void IncrementJobCount(string printerGuid)
		{
			try
			{
				_printersLock.AcquireWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
				try
				{
					NetworkDataSet.PrinterStatusRow psRow = _networkDataSet.PrinterStatus.FindByPrinterGuid(printerGuid);
					psRow.JobCount++;
					psRow.LastUpdatedTicks = Maestro.Library.TimestampProvider.GetCurrentTimeTicks();
					psRow.AcceptChanges();
				}
				finally
				{
					_printersLock.ReleaseWriterLock();
				}

			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer.IncrementJobCount   Exception message:{0}\n", e.Message);
			}
		}
		/// <summary>
		/// Never takes JobCount below 0; at 0 the row, including its timestamp, is left alone.
		/// </summary>
		private void DecrementJobCount(string printerGuid)
		{
			try
			{
				_printersLock.AcquireWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
				try
				{
					NetworkDataSet.PrinterStatusRow psRow = _networkDataSet.PrinterStatus.FindByPrinterGuid(printerGuid);
					if (psRow.JobCount > 0)
					{
						psRow.JobCount--;
						psRow.LastUpdatedTicks = Maestro.Library.TimestampProvider.GetCurrentTimeTicks();
						psRow.AcceptChanges();
					}
				}
				finally
				{
					_printersLock.ReleaseWriterLock();
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer.DecrementJobCount   Exception message:{0}\n", e.Message);
			}
		}
		/// <summary>
		/// Zeroes JobCount. A row already at 0 is left alone, so its LastUpdatedTicks does not move
		/// and it is not sent again to since-time queries.
		/// </summary>
		private void ClearJobCount(string printerGuid)
		{
			try
			{
				_printersLock.AcquireWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
				try
				{
					NetworkDataSet.PrinterStatusRow psRow = _networkDataSet.PrinterStatus.FindByPrinterGuid(printerGuid);
					if (psRow.JobCount > 0)
					{
						psRow.JobCount = 0;
						psRow.LastUpdatedTicks = Maestro.Library.TimestampProvider.GetCurrentTimeTicks();
						psRow.AcceptChanges();
					}
				}
				finally
				{
					_printersLock.ReleaseWriterLock();
				}
			}
			catch (Exception e)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					System.Diagnostics.Trace.TraceError("PrintOverseer.ClearJobCount   Exception message:{0}\n", e.Message);
			}

		}

		/// <summary>
		/// Tells GenerateEventParameters which context was passed: none adds only computer fields,
		/// printer adds printer fields, and job adds printer and job fields.
		/// </summary>
		private enum ContextLevel
		{
			contextLevelNone = 0,
			contextLevelPrinter,
			contextLevelJob
		}

		/// <summary>
		/// Builds the parameters for one event. Computer fields are always set, the optional ones
		/// only when non-empty. If contextInfo is a Printer or PrintJob whose printer is in the
		/// map, printer fields come from its Printers and PrinterStatus rows; for jobs, job fields
		/// come from the PrintJob, and the job GUID from the CachedPrinter. Each lock is taken and
		/// released separately, and every lookup failure is traced, so the result may lack parts
		/// but is always returned.
		/// </summary>
		private EventParameters GenerateEventParameters(int messageId, object contextInfo)
		{
			EventParameters p = new EventParameters();
			string printerName = null;
			string printerGuid = null;
			ContextLevel contextLevel = ContextLevel.contextLevelNone;

			// Egest Computer Info
			p.Set("Computer.GUID", MaestroService.ComputerGuid);
			p.Set("Computer.Name", MaestroService.ComputerName);
			p.Set("Computer.IPAddress", MaestroService.ComputerIpAddress);
			if (_domain != null && _domain.Length > 0)
			{
				p.Set("Computer.Domain", _domain);
			}
			if (_workgroup != null && _workgroup.Length > 0)
			{
				p.Set("Computer.Workgroup", _workgroup);
			}
			if (_dnsName != null && _dnsName.Length > 0)
			{
				p.Set("Computer.DNSName", _dnsName);
			}
			if (_dnsDomain != null && _dnsDomain.Length > 0)
			{
				p.Set("Computer.DNSDomain", _dnsDomain);
			}
			if (_comment != null && _comment.Length > 0)
			{
				p.Set("Computer.Comment", _comment);
			}

			// Determine the contextLevel and compute the printer name based upon the context info that was passed
			if (contextInfo is Printer)
			{
				printerName = PrinterUtility.StripComputerName((contextInfo as Printer).Name);
				contextLevel = ContextLevel.contextLevelPrinter;
			}
			else if (contextInfo is PrintJob)
			{
				printerName = PrinterUtility.StripComputerName((contextInfo as PrintJob).PrinterName);
				contextLevel = ContextLevel.contextLevelJob;
			}

			// Set the printer name and guid
			if (printerName != null)
			{
				try
				{
					_cachedPrintersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
					try
					{
						printerGuid = _cachedPrinters[printerName].PrinterGuid;
					}
					finally
					{
						_cachedPrintersLock.ReleaseReaderLock();
					}
				}
				catch (Exception e)
				{
					if (MaestroService.TraceLevelSwitch.TraceError)
						System.Diagnostics.Trace.TraceError("PrintOverseer::GenerateContextXml.  Exception Message: {0}\n", e.Message);
				}
			}

			// Set the printer context data
			if (printerGuid != null)
			{
				try
				{
					_printersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
					try
					{
						NetworkDataSet.PrintersRow pRow = _networkDataSet.Printers.FindByPrinterGuid(printerGuid);
						if (pRow == null && MaestroService.TraceLevelSwitch.TraceError)
							System.Diagnostics.Trace.TraceError("PrintOverseer::GenerateContextXml  Cannot find {0} in Printers table\n", printerName);
						NetworkDataSet.PrinterStatusRow psRow = _networkDataSet.PrinterStatus.FindByPrinterGuid(printerGuid);
						if (psRow == null && MaestroService.TraceLevelSwitch.TraceError)
							System.Diagnostics.Trace.TraceError("PrintOverseer::GenerateContextXml  Cannot find {0} in PrinterStatus table\n", printerName);

						// Printer context data
						p.Set("Printer.GUID", printerGuid);
						// If either row is missing, its first dereference throws into the catch
						// below; Printer.GUID is already set, and the fields after that point are
						// left out.
						p.Set("Printer.Name", pRow.PrinterName);
						p.Set("Printer.Port", pRow.PortName);
						p.Set("Printer.Model", pRow.ModelName);
						p.Set("Printer.DriverVersion", pRow.DriverVersion);
						p.Set("Printer.Status", psRow.Status);
						// Flags are written as uppercase hexadecimal without a prefix; for
						// example, 1024 becomes "400".
						p.Set("Printer.StatusFlags", psRow.StatusFlags.ToString("X"));
						p.Set("Printer.ExtendedStatusFlags", psRow.ExtendedStatusFlags.ToString("X"));
						p.Set("Printer.Location", pRow.Location);
						p.Set("Printer.Comment", psRow.Comment);
						p.Set("Printer.Priority", pRow.Priority.ToString());
						p.Set("Printer.ShareName", pRow.ShareName);
					}
					finally
					{
						_printersLock.ReleaseReaderLock();
					}
				}
				catch (Exception e)
				{
					if (MaestroService.TraceLevelSwitch.TraceError)
						System.Diagnostics.Trace.TraceError("PrintOverseer::GenerateContextXml   Exception Message: {0}\n", e.Message);
				}

				// Job fields are added even if the printer block above failed, as long as the
				// printer's GUID was found.
				if (contextLevel == ContextLevel.contextLevelJob)
				{
					PrintJob job = contextInfo as PrintJob;

					string jobGuid = "";
					try
					{
						_cachedPrintersLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
						try
						{
							// jobGuid stays empty when this lookup throws.
							jobGuid = _cachedPrinters[printerName].GetJobGuid(job.JobId);
						}
						finally
						{
							_cachedPrintersLock.ReleaseReaderLock();
						}
					}
					catch (System.Exception e)
					{
						if (MaestroService.TraceLevelSwitch.TraceError)
							System.Diagnostics.Trace.TraceError("PrintOverseer::GenerateContextXml.  Exception Message: {0}\n", e.Message);
					}


					// Job data
					p.Set("Job.GUID", jobGuid);
					// The status text comes from the event ID, not from the job's own status.
					p.Set("Job.Status", GetJobStatusName(messageId));
					p.Set("Job.ID", job.JobId.ToString());
					p.Set("Job.User", job.UserName);
					p.Set("Job.MachineName", job.MachineName);
					p.Set("Job.Name", job.Name);
					p.Set("Job.Size", job.Size.ToString());
					p.Set("Job.SubmittedTime", job.SubmittedTime.ToString());
					p.Set("Job.ScheduleStartTime", job.Schedule.StartTime.ToString());
					p.Set("Job.ScheduleUntilTime", job.Schedule.UntilTime.ToString());
					p.Set("Job.TotalPages", job.TotalPages.ToString());
					p.Set("Job.PagesPrinted", job.PagesPrinted.ToString());
					p.Set("Job.Errors", job.Status.ErrorCount.ToString());
					p.Set("Job.Warnings", job.Status.WarningCount.ToString());
					p.Set("Job.Priority", job.Schedule.Priority.ToString());
					p.Set("Job.NotifyUser", job.NotifyUser);
					p.Set("Job.DataType", job.DataType);
					p.Set("Job.PrintProcessor", job.PrintProcessor);
				}
			}

			// Return the context
			return p;
		}

		/// <summary>
		/// Maps a job event ID to the text placed in Job.Status; for example, JobPrinted gives
		/// "Sent (Printing Verified)" and JobStarted gives "Sending". Any ID not listed, including
		/// non-job events, falls through to "Queued".
		/// </summary>
		private string GetJobStatusName(int messageId)
		{
			if (messageId == (int)Maestro.Library.Event.JobCancelled)
				return "Cancelled";
			if (messageId == (int)Maestro.Library.Event.JobCompleted)
				return "Completed";
			if (messageId == (int)Maestro.Library.Event.JobPrinted)
				return "Sent (Printing Verified)";
			if (messageId == (int)Maestro.Library.Event.JobSent)
				return "Sent";
			if (messageId == (int)Maestro.Library.Event.JobError)
				return "Error";
			if (messageId == (int)Maestro.Library.Event.JobPaused)
				return "Paused";
			if (messageId == (int)Maestro.Library.Event.JobResumed)
				return "Resumed";
			if (messageId == (int)Maestro.Library.Event.JobSpooled)
				return "Creating";
			if (messageId == (int)Maestro.Library.Event.JobStarted)
				return "Sending";
			if (messageId == (int)Maestro.Library.Event.JobRestarted)
				return "Restarting";

			return "Queued";
		}
	}
}
