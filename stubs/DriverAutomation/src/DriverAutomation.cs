// Stands in for the driver automation COM server (DriverAutomationLibrary's coclasses), which has no
// activation under Mono: the same interfaces over the stand-in spooler (stubs/Spooler). The spooler's
// changes come back as the objects' events, raised in order on one background thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;
using DriverAutomationLibrary;
using Spooler;

namespace DriverAutomation
{
	public class DALClass : DAL
	{
		public string License { get; set; }
	}

	public class PrintServerClass : PrintServer
	{
		public string Name { get { return Environment.MachineName; } }
		public string Description { get { return ""; } }
		public string DNSName { get { return Environment.MachineName.ToLowerInvariant(); } }
		public string DNSDomain { get { return ""; } }
		public string NetworkDomain { get { return ""; } }
		public string NetworkWorkgroup { get { return "WORKGROUP"; } }
		public string OSName { get { return Environment.OSVersion.Platform.ToString(); } }
		public string OSVersion { get { return Environment.OSVersion.Version.ToString(); } }
		public string ProcessorName { get { return Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? ""; } }
		public string ProcessorArchitecture { get { return Environment.Is64BitOperatingSystem ? "x64" : "x86"; } }
		public int ProcessorCount { get { return Environment.ProcessorCount; } }

		/// <summary>
		/// Adds the spooler's printers to the collection: all of them, or those the filter selects
		/// (local or network, and only shared ones when Shared is set).
		/// </summary>
		public void EnumeratePrinters(Printers argPrinter, object argFilter)
		{
			PrintersFilter filter = argFilter as PrintersFilter;
			foreach (SpoolerPrinter printer in PrintSpooler.Printers)
			{
				bool network = (printer.Attributes & 16) != 0, shared = (printer.Attributes & 8) != 0;
				if (filter == null || ((network ? filter.Network : filter.Local) && (shared || !filter.Shared)))
					argPrinter.Add(new PrinterClass(printer));
			}
		}

		public event _IPrintServerEvents_OnPrinterNewEventHandler OnPrinterNew;
	}

	public class PrintersFilterClass : PrintersFilter
	{
		public bool Local { get; set; }
		public bool Network { get; set; }
		public bool Shared { get; set; }
	}

	public class PrintJobsFilterClass : PrintJobsFilter
	{
	}

	/// <summary>
	/// A collection indexed from 1.
	/// </summary>
	public class PrintersClass : Printers
	{
		private readonly List<Printer> _items = new List<Printer>();

		public int Count { get { return _items.Count; } }
		public Printer this[int argIndex] { get { return _items[argIndex - 1]; } }
		public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
		public Printer Create() { return new PrinterClass(); }
		public void Add(object argPrinter) { _items.Add((Printer)argPrinter); }
		public void Remove(object argPrinter) { _items.Remove((Printer)argPrinter); }
		public void RemoveAll() { _items.Clear(); }
	}

	public class PrintJobsClass : PrintJobs
	{
		private readonly List<PrintJob> _items = new List<PrintJob>();

		public int Count { get { return _items.Count; } }
		public PrintJob this[int argIndex] { get { return _items[argIndex - 1]; } }
		public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
		public PrintJob Create() { return new PrintJobClass(); }
		public void Add(PrintJob argJob) { _items.Add(argJob); }
		public void Remove(PrintJob argJob) { _items.Remove(argJob); }
		public void RemoveAll() { _items.Clear(); }

		public PrintJob Find(string argPrinterName, int argJobID)
		{
			return _items.Find(j => j.JobId == argJobID && string.Equals(j.PrinterName, argPrinterName, StringComparison.OrdinalIgnoreCase));
		}
	}

	public class PrinterClass : Printer
	{
		private SpoolerPrinter _printer;
		private PrintQueueClass _queue;

		public PrinterClass()
		{
		}

		internal PrinterClass(SpoolerPrinter printer)
		{
			Bind(printer);
		}

		public void Initialize(string argPrinterName)
		{
			Bind(PrintSpooler.Find(argPrinterName));
		}

		private void Bind(SpoolerPrinter printer)
		{
			_printer = printer;
			_queue = new PrintQueueClass(printer);
			SpoolerEvents.Watch(this, printer);
		}

		public string Name { get { return _printer.Name; } }
		public string ShareName { get { return _printer.ShareName; } }
		public string PortName { get { return _printer.PortName; } }
		public string ModelName { get { return _printer.DriverName; } }
		public string Location { get { return _printer.Location; } }
		public string Comment { get { return _printer.Comment; } }
		public string DriverVersion { get { return _printer.DriverVersion; } }
		public string DriverDate { get { return _printer.DriverDate; } }
		public PrinterStatus Status { get { return new Status(_printer.Status, (_printer.Status & 1) != 0 ? "Paused" : "Ready"); } }
		public PrintJobSchedule DefaultJobSchedule { get { return new Schedule(_printer.Priority, _printer.StartTime, _printer.UntilTime); } }
		public PrintQueue Queue { get { return _queue; } }

		public void SendFile(string argFileName, string argJobName)
		{
			PrintSpooler.AddJob(_printer, argJobName, (int)new System.IO.FileInfo(argFileName).Length);
		}

		public void Command(DriverAutomationLibrary.PrinterCommand argPrinterCommand, object argCommandParameters)
		{
			PrintSpooler.AddJob(_printer, argPrinterCommand.ToString(), 0);
		}

		public event _IPrinterEvents_OnPrinterNameChangedEventHandler OnPrinterNameChanged;
		public event _IPrinterEvents_OnPrinterShareNameChangedEventHandler OnPrinterShareNameChanged;
		public event _IPrinterEvents_OnPrinterPortNameChangedEventHandler OnPrinterPortNameChanged;
		public event _IPrinterEvents_OnPrinterCommentChangedEventHandler OnPrinterCommentChanged;
		public event _IPrinterEvents_OnPrinterLocationChangedEventHandler OnPrinterLocationChanged;
		public event _IPrinterEvents_OnPrinterStatusChangedEventHandler OnPrinterStatusChanged;
		public event _IPrinterEvents_OnPrinterDeletedEventHandler OnPrinterDeleted;
		public event _IPrinterEvents_OnPrinterFieldChangedEventHandler OnPrinterFieldChanged;
		public event _IPrinterEvents_OnPrinterEventsDiscardedEventHandler OnPrinterEventsDiscarded;

		/// <summary>
		/// Field changes carry the spooler's notify field numbers: 12 security, 13 attributes,
		/// 14 priority.
		/// </summary>
		internal void Notify(SpoolerChange change, object oldValue)
		{
			switch (change)
			{
				case SpoolerChange.Name: if (OnPrinterNameChanged != null) OnPrinterNameChanged(this, (string)oldValue, Name); break;
				case SpoolerChange.ShareName: if (OnPrinterShareNameChanged != null) OnPrinterShareNameChanged(this, ShareName); break;
				case SpoolerChange.PortName: if (OnPrinterPortNameChanged != null) OnPrinterPortNameChanged(this, PortName); break;
				case SpoolerChange.Comment: if (OnPrinterCommentChanged != null) OnPrinterCommentChanged(this, Comment); break;
				case SpoolerChange.Location: if (OnPrinterLocationChanged != null) OnPrinterLocationChanged(this, Location); break;
				case SpoolerChange.Status: if (OnPrinterStatusChanged != null) OnPrinterStatusChanged(this, Status); break;
				case SpoolerChange.Deleted: if (OnPrinterDeleted != null) OnPrinterDeleted(this, Name); break;
				case SpoolerChange.Security: if (OnPrinterFieldChanged != null) OnPrinterFieldChanged(this, 12); break;
				case SpoolerChange.Attributes: if (OnPrinterFieldChanged != null) OnPrinterFieldChanged(this, 13); break;
				case SpoolerChange.Priority: if (OnPrinterFieldChanged != null) OnPrinterFieldChanged(this, 14); break;
				default: _queue.Notify(change, oldValue); break;
			}
		}

		internal void Notify(SpoolerChange change, SpoolerJob job, object oldValue)
		{
			_queue.Notify(change, job, oldValue);
		}
	}

	public class PrintQueueClass : PrintQueue
	{
		private readonly SpoolerPrinter _printer;

		internal PrintQueueClass(SpoolerPrinter printer)
		{
			_printer = printer;
		}

		public void EnumerateJobs(PrintJobs argJobsCollection, object argFilter)
		{
			foreach (SpoolerJob job in _printer.Jobs.ToArray())
				argJobsCollection.Add(new PrintJobClass(job));
		}

		public string PrinterName { get { return _printer.Name; } }

		public void Pause() { PrintSpooler.Control(_printer, SpoolerChange.Paused); }
		public void Resume() { PrintSpooler.Control(_printer, SpoolerChange.Resumed); }
		public void Purge() { PrintSpooler.Control(_printer, SpoolerChange.Purged); }

		public event _IPrintQueueEvents_OnJobStartedEventHandler OnJobStarted;
		public event _IPrintQueueEvents_OnJobSpooledEventHandler OnJobSpooled;
		public event _IPrintQueueEvents_OnJobSentEventHandler OnJobSent;
		public event _IPrintQueueEvents_OnJobPrintedEventHandler OnJobPrinted;
		public event _IPrintQueueEvents_OnJobCompletedEventHandler OnJobCompleted;
		public event _IPrintQueueEvents_OnJobCancelledEventHandler OnJobCancelled;
		public event _IPrintQueueEvents_OnJobPausedEventHandler OnJobPaused;
		public event _IPrintQueueEvents_OnJobResumedEventHandler OnJobResumed;
		public event _IPrintQueueEvents_OnJobRestartedEventHandler OnJobRestarted;
		public event _IPrintQueueEvents_OnJobFinalizedEventHandler OnJobFinalized;
		public event _IPrintQueueEvents_OnJobStatusChangedEventHandler OnJobStatusChanged;
		public event _IPrintQueueEvents_OnJobTotalPagesChangedEventHandler OnJobTotalPagesChanged;
		public event _IPrintQueueEvents_OnJobPagesPrintedChangedEventHandler OnJobPagesPrintedChanged;
		public event _IPrintQueueEvents_OnJobSizeChangedEventHandler OnJobSizeChanged;
		public event _IPrintQueueEvents_OnJobNameChangedEventHandler OnJobNameChanged;
		public event _IPrintQueueEvents_OnJobNotifyUserChangedEventHandler OnJobNotifyUserChanged;
		public event _IPrintQueueEvents_OnJobErrorEventHandler OnJobError;
		public event _IPrintQueueEvents_OnJobScheduleChangedEventHandler OnJobScheduleChanged;
		public event _IPrintQueueEvents_OnJobNewEventHandler OnJobNew;
		public event _IPrintQueueEvents_OnPrintQueuePausedEventHandler OnPrintQueuePaused;
		public event _IPrintQueueEvents_OnPrintQueueResumedEventHandler OnPrintQueueResumed;
		public event _IPrintQueueEvents_OnPrintQueuePurgedEventHandler OnPrintQueuePurged;
		public event _IPrintQueueEvents_OnDefaultJobScheduleChangedEventHandler OnDefaultJobScheduleChanged;

		internal void Notify(SpoolerChange change, object oldValue)
		{
			switch (change)
			{
				case SpoolerChange.Paused: if (OnPrintQueuePaused != null) OnPrintQueuePaused(this); break;
				case SpoolerChange.Resumed: if (OnPrintQueueResumed != null) OnPrintQueueResumed(this); break;
				case SpoolerChange.Purged: if (OnPrintQueuePurged != null) OnPrintQueuePurged(this); break;
				case SpoolerChange.Schedule:
					if (OnDefaultJobScheduleChanged != null)
						OnDefaultJobScheduleChanged(this, new Schedule(_printer.Priority, _printer.StartTime, _printer.UntilTime));
					break;
			}
		}

		internal void Notify(SpoolerChange change, SpoolerJob spooled, object oldValue)
		{
			PrintJob job = new PrintJobClass(spooled);
			switch (change)
			{
				case SpoolerChange.JobNew: if (OnJobNew != null) OnJobNew(job); break;
				case SpoolerChange.JobPaused: if (OnJobPaused != null) OnJobPaused(job); break;
				case SpoolerChange.JobResumed: if (OnJobResumed != null) OnJobResumed(job); break;
				case SpoolerChange.JobRestarted: if (OnJobRestarted != null) OnJobRestarted(job); break;
				case SpoolerChange.JobCancelled: if (OnJobCancelled != null) OnJobCancelled(job); break;
				case SpoolerChange.JobFinalized: if (OnJobFinalized != null) OnJobFinalized(job); break;
				case SpoolerChange.JobSchedule: if (OnJobScheduleChanged != null) OnJobScheduleChanged(job, job.Schedule); break;
				case SpoolerChange.JobNotifyUser: if (OnJobNotifyUserChanged != null) OnJobNotifyUserChanged(job, (string)oldValue, job.NotifyUser); break;
			}
		}
	}

	/// <summary>
	/// A job as it stands in the spooler; after it left the queue it keeps its last values.
	/// </summary>
	public class PrintJobClass : PrintJob
	{
		private SpoolerJob _job;

		public PrintJobClass()
		{
		}

		internal PrintJobClass(SpoolerJob job)
		{
			_job = job;
		}

		public void Initialize(string argPrinterName, int argJobID)
		{
			_job = PrintSpooler.FindJob(PrintSpooler.Find(argPrinterName), argJobID);
		}

		public int JobId { get { return _job.Id; } }
		public string Name { get { return _job.Document; } }
		public string PrinterName { get { return _job.Printer.Name; } }
		public string UserName { get { return _job.User; } }
		public string MachineName { get { return _job.Machine; } }
		public string NotifyUser { get { return _job.NotifyUser; } }
		public string DataType { get { return _job.DataType; } }
		public string PrintProcessor { get { return _job.PrintProcessor; } }
		public int TotalPages { get { return _job.Pages; } }
		public int PagesPrinted { get { return _job.PagesPrinted; } }
		public int Size { get { return _job.Size; } }
		public DateTime SubmittedTime { get { return _job.Submitted; } }
		public PrintJobSchedule Schedule { get { return new Schedule(_job.Priority, _job.StartTime, _job.UntilTime); } }

		public PrintJobStatus Status
		{
			get
			{
				int flags = _job.Status;
				string text = (flags & SpoolerJob.Cancelled) != 0 ? "Cancelled" : (flags & SpoolerJob.Paused) != 0 ? "Paused"
					: (flags & SpoolerJob.Restarted) != 0 ? "Restarting" : "Queued";
				return new Status(flags, text);
			}
		}

		public void Cancel() { PrintSpooler.SetJob(_job, SpoolerChange.JobCancelled, null); }
		public void Pause() { PrintSpooler.SetJob(_job, SpoolerChange.JobPaused, null); }
		public void Resume() { PrintSpooler.SetJob(_job, SpoolerChange.JobResumed, null); }
		public void Restart() { PrintSpooler.SetJob(_job, SpoolerChange.JobRestarted, null); }

		public event _IPrintJobEvents_OnJobStartedEventHandler OnJobStarted;
		public event _IPrintJobEvents_OnJobSpooledEventHandler OnJobSpooled;
		public event _IPrintJobEvents_OnJobSentEventHandler OnJobSent;
		public event _IPrintJobEvents_OnJobPrintedEventHandler OnJobPrinted;
		public event _IPrintJobEvents_OnJobCompletedEventHandler OnJobCompleted;
		public event _IPrintJobEvents_OnJobCancelledEventHandler OnJobCancelled;
		public event _IPrintJobEvents_OnJobPausedEventHandler OnJobPaused;
		public event _IPrintJobEvents_OnJobResumedEventHandler OnJobResumed;
		public event _IPrintJobEvents_OnJobRestartedEventHandler OnJobRestarted;
		public event _IPrintJobEvents_OnJobFinalizedEventHandler OnJobFinalized;
		public event _IPrintJobEvents_OnJobStatusChangedEventHandler OnJobStatusChanged;
		public event _IPrintJobEvents_OnJobTotalPagesChangedEventHandler OnJobTotalPagesChanged;
		public event _IPrintJobEvents_OnJobPagesPrintedChangedEventHandler OnJobPagesPrintedChanged;
		public event _IPrintJobEvents_OnJobSizeChangedEventHandler OnJobSizeChanged;
		public event _IPrintJobEvents_OnJobNameChangedEventHandler OnJobNameChanged;
		public event _IPrintJobEvents_OnJobNotifyUserChangedEventHandler OnJobNotifyUserChanged;
		public event _IPrintJobEvents_OnJobErrorEventHandler OnJobError;
		public event _IPrintJobEvents_OnJobScheduleChangedEventHandler OnJobScheduleChanged;
	}

	internal class Status : PrinterStatus, PrintJobStatus
	{
		internal Status(int flags, string text)
		{
			StatusFlags = flags;
			Text = text;
		}

		public string Text { get; private set; }
		public int StatusFlags { get; private set; }
		public int ErrorCount { get { return 0; } }
		public int WarningCount { get { return 0; } }
	}

	/// <summary>
	/// The spooler keeps UTC times of day; the schedule gives them as local times ("HH:mm").
	/// </summary>
	internal class Schedule : PrintJobSchedule
	{
		internal Schedule(int priority, TimeSpan start, TimeSpan until)
		{
			Priority = priority;
			StartTime = Local(start);
			UntilTime = Local(until);
		}

		public int Priority { get; private set; }
		public string StartTime { get; private set; }
		public string UntilTime { get; private set; }

		private static string Local(TimeSpan utc)
		{
			return DateTime.SpecifyKind(DateTime.UtcNow.Date + utc, DateTimeKind.Utc).ToLocalTime().ToString("HH:mm");
		}
	}

	/// <summary>
	/// Hands the spooler's changes to the printer objects that stand for the changed printer, one
	/// change after another on a background thread, as the server's events arrive.
	/// </summary>
	internal static class SpoolerEvents
	{
		private static readonly List<KeyValuePair<WeakReference, SpoolerPrinter>> _watched = new List<KeyValuePair<WeakReference, SpoolerPrinter>>();
		private static readonly BlockingCollection<Action> _pending = new BlockingCollection<Action>();

		static SpoolerEvents()
		{
			PrintSpooler.Changed += delegate(SpoolerChange change, SpoolerPrinter printer, SpoolerJob job, object oldValue)
			{
				_pending.Add(delegate { Deliver(change, printer, job, oldValue); });
			};
			Thread thread = new Thread(delegate () { foreach (Action action in _pending.GetConsumingEnumerable()) action(); });
			thread.IsBackground = true;
			thread.Start();
		}

		internal static void Watch(PrinterClass source, SpoolerPrinter printer)
		{
			lock (_watched)
			{
				_watched.RemoveAll(w => !w.Key.IsAlive);
				_watched.Add(new KeyValuePair<WeakReference, SpoolerPrinter>(new WeakReference(source), printer));
			}
		}

		/// <summary>
		/// A handler's failure is its own; the next handlers and changes still get through.
		/// </summary>
		private static void Deliver(SpoolerChange change, SpoolerPrinter printer, SpoolerJob job, object oldValue)
		{
			List<PrinterClass> sources = new List<PrinterClass>();
			lock (_watched)
			{
				foreach (KeyValuePair<WeakReference, SpoolerPrinter> w in _watched)
				{
					PrinterClass source = w.Key.Target as PrinterClass;
					if (source != null && w.Value == printer)
						sources.Add(source);
				}
			}
			foreach (PrinterClass source in sources)
			{
				try
				{
					if (job == null)
						source.Notify(change, oldValue);
					else
						source.Notify(change, job, oldValue);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
