using System;
using Spooler;

namespace DriverInteropLibrary;

public unsafe partial class Job {
	/// <summary>
	/// A job no longer in the queue throws the spooler's Win32Exception.
	/// </summary>
	private SpoolerJob Spooled {
		get {
			return PrintSpooler.FindJob(NativeMethods.GetPrinter(this._printer.GetHandle()), this._jobID);
		}
	}

	public string Name {
		get {
			return this.Spooled.Document;
		}
	}

	public uint TotalPages {
		get {
			return (uint)this.Spooled.Pages;
		}
	}

	public uint PagesPrinted {
		get {
			return (uint)this.Spooled.PagesPrinted;
		}
	}

	public uint Size {
		get {
			return (uint)this.Spooled.Size;
		}
	}

	public string NotifyUser {
		get {
			return this.Spooled.NotifyUser;
		}
		set {
			PrintSpooler.SetJob(this.Spooled, SpoolerChange.JobNotifyUser, value);
		}
	}

	public uint Priority {
		get {
			return (uint)this.Spooled.Priority;
		}
		set {
			PrintSpooler.SetJob(this.Spooled, SpoolerChange.Priority, (int)value);
		}
	}

	public TimeSpan StartTime {
		get {
			return this.Spooled.StartTime;
		}
		set {
			PrintSpooler.SetJob(this.Spooled, SpoolerChange.Schedule, new TimeSpan[] { value, this.Spooled.UntilTime });
		}
	}

	public TimeSpan UntilTime {
		get {
			return this.Spooled.UntilTime;
		}
		set {
			PrintSpooler.SetJob(this.Spooled, SpoolerChange.Schedule, new TimeSpan[] { this.Spooled.StartTime, value });
		}
	}
}
