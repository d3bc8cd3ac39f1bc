// Stands in for the Windows print spooler (winspool): the printers and their queued jobs, kept in
// memory as read once from the settings file named by appSettings "SpoolerSettings" (a path, or a
// name beside this assembly; default Spooler.settings). Changes are announced through Changed; nothing prints.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Xml;

namespace Spooler
{
	public enum SpoolerChange
	{
		Name, ShareName, PortName, Comment, Location, Attributes, Priority, Schedule, Security, Status, Deleted,
		Paused, Resumed, Purged,
		JobNew, JobPaused, JobResumed, JobRestarted, JobCancelled, JobFinalized, JobSchedule, JobNotifyUser
	}

	public delegate void SpoolerChangedHandler(SpoolerChange change, SpoolerPrinter printer, SpoolerJob job, object oldValue);

	public class SpoolerPrinter
	{
		public string Name, ShareName = "", PortName = "", DriverName = "", Location = "", Comment = "";
		public string DriverVersion = "", DriverDate = "", MonitorName = "", Owner = "", Group = "", Dacl = "", Sacl = "";
		public int Attributes, Status, Priority = 1;
		public TimeSpan StartTime, UntilTime;
		public uint OdometerPages;
		public string[] Paper;
		public readonly List<SpoolerJob> Jobs = new List<SpoolerJob>();
		// The printer's own data (key\value name), such as the GUID its monitor gives it.
		public readonly Dictionary<string, object> Data = new Dictionary<string, object>();
	}

	public class SpoolerJob
	{
		// Job status flags as the console reads them: 4 is paused.
		public const int Paused = 4, Cancelled = 1, Restarted = 0x800;

		public SpoolerPrinter Printer;
		public int Id, Pages, PagesPrinted, Size, Status, Priority = 1;
		public string Document = "", User = "", Machine = "", NotifyUser = "", DataType = "RAW", PrintProcessor = "winprint";
		public DateTime Submitted = DateTime.Now;
		public TimeSpan StartTime, UntilTime;
	}

	public static class PrintSpooler
	{
		// Printer status flag 1 is paused, as in DriverInteropLibrary.PrinterStatusFlags.
		private const int PrinterPaused = 1;
		private static readonly object _lock = new object();
		private static List<SpoolerPrinter> _printers;
		private static int _nextJobId = 1;

		public static event SpoolerChangedHandler Changed;

		/// <summary>
		/// This user's default printer (null for none).
		/// </summary>
		public static SpoolerPrinter DefaultPrinter { get; set; }

		public static SpoolerPrinter[] Printers
		{
			get { lock (_lock) { return Load().ToArray(); } }
		}

		/// <summary>
		/// Finds a printer by name, also as \\computer\name for this computer; unknown names fail as
		/// the spooler does (invalid printer name).
		/// </summary>
		public static SpoolerPrinter Find(string name)
		{
			string prefix = "\\\\" + Environment.MachineName + "\\";
			if (name != null && name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
				name = name.Substring(prefix.Length);
			lock (_lock)
			{
				SpoolerPrinter printer = Load().Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
				if (printer == null)
					throw new Win32Exception(1801);
				return printer;
			}
		}

		public static SpoolerJob FindJob(SpoolerPrinter printer, int id)
		{
			lock (_lock)
			{
				SpoolerJob job = printer.Jobs.Find(j => j.Id == id);
				if (job == null)
					throw new Win32Exception(87);
				return job;
			}
		}

		/// <summary>
		/// Sets one printer value (Name, ShareName, PortName, Comment, Location, Attributes, Priority,
		/// Security as {owner, group, dacl, sacl}, Schedule as {start, until}) and announces it.
		/// </summary>
		public static void Set(SpoolerPrinter printer, SpoolerChange change, object value)
		{
			object old;
			lock (_lock)
			{
				Alive(printer);
				switch (change)
				{
					case SpoolerChange.Name:
						if (_printers.Exists(p => p != printer && string.Equals(p.Name, (string)value, StringComparison.OrdinalIgnoreCase)))
							throw new Win32Exception(1802);
						old = printer.Name; printer.Name = (string)value; break;
					case SpoolerChange.ShareName: old = printer.ShareName; printer.ShareName = (string)value; break;
					case SpoolerChange.PortName: old = printer.PortName; printer.PortName = (string)value; break;
					case SpoolerChange.Comment: old = printer.Comment; printer.Comment = (string)value; break;
					case SpoolerChange.Location: old = printer.Location; printer.Location = (string)value; break;
					case SpoolerChange.Attributes: old = printer.Attributes; printer.Attributes = (int)value; break;
					case SpoolerChange.Priority: old = printer.Priority; printer.Priority = (int)value; break;
					case SpoolerChange.Schedule:
						old = new TimeSpan[] { printer.StartTime, printer.UntilTime };
						printer.StartTime = ((TimeSpan[])value)[0];
						printer.UntilTime = ((TimeSpan[])value)[1];
						break;
					case SpoolerChange.Security:
						string[] parts = (string[])value;
						old = new string[] { printer.Owner, printer.Group, printer.Dacl, printer.Sacl };
						printer.Owner = parts[0]; printer.Group = parts[1]; printer.Dacl = parts[2]; printer.Sacl = parts[3];
						break;
					default:
						throw new ArgumentException("Not a printer value: " + change, "change");
				}
			}
			Raise(change, printer, null, old);
		}

		/// <summary>
		/// Pauses, resumes or purges the queue, or deletes the printer with its jobs (each cancelled as
		/// SetJob cancels it).
		/// </summary>
		public static void Control(SpoolerPrinter printer, SpoolerChange change)
		{
			List<SpoolerJob> removed = new List<SpoolerJob>();
			int oldStatus;
			lock (_lock)
			{
				Alive(printer);
				oldStatus = printer.Status;
				if (change == SpoolerChange.Paused)
					printer.Status |= PrinterPaused;
				else if (change == SpoolerChange.Resumed)
					printer.Status &= ~PrinterPaused;
				else if (change == SpoolerChange.Purged || change == SpoolerChange.Deleted)
				{
					removed.AddRange(printer.Jobs);
					removed.ForEach(job => job.Status |= SpoolerJob.Cancelled);
					printer.Jobs.Clear();
					if (change == SpoolerChange.Deleted)
						_printers.Remove(printer);
				}
				else
					throw new ArgumentException("Not a queue action: " + change, "change");
			}
			foreach (SpoolerJob job in removed)
			{
				Raise(SpoolerChange.JobCancelled, printer, job, null);
				Raise(SpoolerChange.JobFinalized, printer, job, null);
			}
			Raise(change, printer, null, null);
			if (oldStatus != printer.Status)
				Raise(SpoolerChange.Status, printer, null, oldStatus);
		}

		/// <summary>
		/// Connects to a printer shared by another computer (\\computer\name), which then stands
		/// among the printers as a network printer; connecting again changes nothing.
		/// </summary>
		public static SpoolerPrinter Connect(string name)
		{
			if (name == null || !name.StartsWith("\\\\") || name.IndexOf('\\', 2) < 3 || name.StartsWith("\\\\" + Environment.MachineName + "\\", StringComparison.OrdinalIgnoreCase))
				throw new Win32Exception(1801);
			lock (_lock)
			{
				SpoolerPrinter printer = Load().Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
				if (printer == null)
				{
					printer = new SpoolerPrinter { Name = name, PortName = name.Substring(0, name.IndexOf('\\', 2)), Attributes = 16 };
					_printers.Add(printer);
				}
				return printer;
			}
		}

		/// <summary>
		/// Queues a job (a sent file or a printer command) of the given size.
		/// </summary>
		public static SpoolerJob AddJob(SpoolerPrinter printer, string document, int size)
		{
			SpoolerJob job;
			lock (_lock)
			{
				Alive(printer);
				job = new SpoolerJob { Printer = printer, Id = _nextJobId++, Document = document, Size = size, Pages = 1,
					User = Environment.UserName, Machine = Environment.MachineName };
				printer.Jobs.Add(job);
			}
			Raise(SpoolerChange.JobNew, printer, job, null);
			return job;
		}

		/// <summary>
		/// Pauses, resumes, restarts or cancels a job (cancelling takes it out of the queue), or sets
		/// its Priority, NotifyUser or Schedule ({start, until}).
		/// </summary>
		public static void SetJob(SpoolerJob job, SpoolerChange change, object value)
		{
			object old = null;
			lock (_lock)
			{
				if (!job.Printer.Jobs.Contains(job))
					throw new Win32Exception(87);
				switch (change)
				{
					case SpoolerChange.JobPaused: job.Status |= SpoolerJob.Paused; break;
					case SpoolerChange.JobResumed: job.Status &= ~SpoolerJob.Paused; break;
					case SpoolerChange.JobRestarted: job.Status |= SpoolerJob.Restarted; job.PagesPrinted = 0; break;
					case SpoolerChange.JobCancelled: job.Status |= SpoolerJob.Cancelled; job.Printer.Jobs.Remove(job); break;
					case SpoolerChange.JobNotifyUser: old = job.NotifyUser; job.NotifyUser = (string)value; break;
					case SpoolerChange.Priority: old = job.Priority; job.Priority = (int)value; change = SpoolerChange.JobSchedule; break;
					case SpoolerChange.Schedule:
						old = new TimeSpan[] { job.StartTime, job.UntilTime };
						job.StartTime = ((TimeSpan[])value)[0];
						job.UntilTime = ((TimeSpan[])value)[1];
						change = SpoolerChange.JobSchedule;
						break;
					default:
						throw new ArgumentException("Not a job action: " + change, "change");
				}
			}
			Raise(change, job.Printer, job, old);
			if (change == SpoolerChange.JobCancelled)
				Raise(SpoolerChange.JobFinalized, job.Printer, job, null);
		}

		private static void Alive(SpoolerPrinter printer)
		{
			if (!Load().Contains(printer))
				throw new Win32Exception(1801);
		}

		private static void Raise(SpoolerChange change, SpoolerPrinter printer, SpoolerJob job, object old)
		{
			SpoolerChangedHandler changed = Changed;
			if (changed != null)
				changed(change, printer, job, old);
		}

		private static List<SpoolerPrinter> Load()
		{
			if (_printers != null)
				return _printers;
			_printers = new List<SpoolerPrinter>();
			string path = Path.Combine(Path.GetDirectoryName(new Uri(typeof(PrintSpooler).Assembly.CodeBase).LocalPath),
				ConfigurationManager.AppSettings["SpoolerSettings"] ?? "Spooler.settings");
			if (!File.Exists(path))
				return _printers;
			XmlDocument settings = new XmlDocument();
			settings.XmlResolver = null;
			settings.Load(path);
			foreach (XmlElement p in settings.DocumentElement.GetElementsByTagName("Printer"))
			{
				SpoolerPrinter printer = new SpoolerPrinter { Name = p.GetAttribute("Name"), PortName = p.GetAttribute("Port"),
					DriverName = p.GetAttribute("Driver"), Location = p.GetAttribute("Location"), Comment = p.GetAttribute("Comment"),
					ShareName = p.GetAttribute("Share"), DriverVersion = p.GetAttribute("DriverVersion"), DriverDate = p.GetAttribute("DriverDate"),
					MonitorName = p.GetAttribute("Monitor"), Owner = p.GetAttribute("Owner"), Group = p.GetAttribute("Group"),
					Dacl = p.GetAttribute("Dacl"), Sacl = p.GetAttribute("Sacl"),
					Attributes = Number(p, "Attributes", 0), Status = Number(p, "Status", 0), Priority = Number(p, "Priority", 1),
					StartTime = Time(p, "StartTime"), UntilTime = Time(p, "UntilTime"), OdometerPages = (uint)Number(p, "OdometerPages", 0) };
				if (p.HasAttribute("Paper"))
					printer.Paper = p.GetAttribute("Paper").Split(';');
				foreach (XmlElement j in p.GetElementsByTagName("Job"))
				{
					SpoolerJob job = new SpoolerJob { Printer = printer, Id = Number(j, "Id", _nextJobId), Document = j.GetAttribute("Document"),
						User = j.GetAttribute("User"), Machine = j.HasAttribute("Machine") ? j.GetAttribute("Machine") : Environment.MachineName,
						NotifyUser = j.GetAttribute("User"), Pages = Number(j, "Pages", 1), Size = Number(j, "Size", 0),
						Status = Number(j, "Status", 0), Priority = Number(j, "Priority", 1) };
					_nextJobId = Math.Max(_nextJobId, job.Id + 1);
					printer.Jobs.Add(job);
				}
				_printers.Add(printer);
			}
			return _printers;
		}

		private static int Number(XmlElement element, string name, int fallback)
		{
			return element.HasAttribute(name) ? int.Parse(element.GetAttribute(name)) : fallback;
		}

		private static TimeSpan Time(XmlElement element, string name)
		{
			return element.HasAttribute(name) ? TimeSpan.Parse(element.GetAttribute(name)) : TimeSpan.Zero;
		}
	}
}
