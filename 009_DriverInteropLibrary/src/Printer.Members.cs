namespace DriverInteropLibrary;

using System;
using System.IO;
using Spooler;

public unsafe partial class Printer {
	/// <summary>
	/// Opens the printer by name (or \\computer\name); an unknown name throws the spooler's
	/// Win32Exception and leaves this object closed.
	/// </summary>
	public void Open(string printerName) {
		this.Close();
		this._hPrinter = NativeMethods.OpenPrinter(printerName);
		this._printerName = this.Spooled.Name;
		this._driverInfo = new DriverInfo(NativeMethods.GetPrinterInfo(this._hPrinter));
		this._securityInfo = new SecurityInfo(this._printerName, SecurityObjectType.Printer);
	}

	private SpoolerPrinter Spooled {
		get {
			return NativeMethods.GetPrinter(this._hPrinter);
		}
	}

	/// <summary>
	/// Setting renames the printer; this object and its security stay with it.
	/// </summary>
	public string Name {
		get {
			return this.Spooled.Name;
		}
		set {
			PrintSpooler.Set(this.Spooled, SpoolerChange.Name, value);
			this._printerName = value;
			this._securityInfo = new SecurityInfo(value, SecurityObjectType.Printer);
		}
	}

	public string ShareName {
		get {
			return this.Spooled.ShareName;
		}
		set {
			PrintSpooler.Set(this.Spooled, SpoolerChange.ShareName, value);
		}
	}

	public string PortName {
		get {
			return this.Spooled.PortName;
		}
		set {
			PrintSpooler.Set(this.Spooled, SpoolerChange.PortName, value);
		}
	}

	public string Location {
		get {
			return this.Spooled.Location;
		}
		set {
			PrintSpooler.Set(this.Spooled, SpoolerChange.Location, value);
		}
	}

	public string Comment {
		get {
			return this.Spooled.Comment;
		}
		set {
			PrintSpooler.Set(this.Spooled, SpoolerChange.Comment, value);
		}
	}

	public uint Priority {
		get {
			return (uint)this.Spooled.Priority;
		}
		set {
			PrintSpooler.Set(this.Spooled, SpoolerChange.Priority, (int)value);
		}
	}

	/// <summary>
	/// The queue's daily window as UTC times of day.
	/// </summary>
	public TimeSpan StartTime {
		get {
			return this.Spooled.StartTime;
		}
		set {
			PrintSpooler.Set(this.Spooled, SpoolerChange.Schedule, new TimeSpan[] { value, this.Spooled.UntilTime });
		}
	}

	public TimeSpan UntilTime {
		get {
			return this.Spooled.UntilTime;
		}
		set {
			PrintSpooler.Set(this.Spooled, SpoolerChange.Schedule, new TimeSpan[] { this.Spooled.StartTime, value });
		}
	}

	public PrinterAttributes Attributes {
		get {
			return (PrinterAttributes)this.Spooled.Attributes;
		}
		set {
			PrintSpooler.Set(this.Spooled, SpoolerChange.Attributes, (int)value);
		}
	}

	public PrinterStatusFlags Status {
		get {
			return (PrinterStatusFlags)this.Spooled.Status;
		}
	}

	/// <summary>
	/// The stand-in's printers report no device status beyond a paused queue.
	/// </summary>
	public PrinterExtendedStatusFlags ExtendedStatus {
		get {
			return (this.Spooled.Status & (int)PrinterStatusFlags.Paused) != 0 ? PrinterExtendedStatusFlags.PrinterPaused : 0;
		}
	}

	public OdometerValue Odometer {
		get {
			OdometerValue odometer = new OdometerValue();
			odometer.Pages = this.Spooled.OdometerPages;
			return odometer;
		}
	}

	/// <summary>
	/// The capabilities the driver does not report are null.
	/// </summary>
	public bool? CanCollate {
		get {
			return null;
		}
	}

	public bool? CanDuplex {
		get {
			return null;
		}
	}

	public bool? CanStaple {
		get {
			return null;
		}
	}

	public bool? SupportsColor {
		get {
			return null;
		}
	}

	public uint? MaximumCopies {
		get {
			return null;
		}
	}

	public uint? MaximumPrintSpeed {
		get {
			return null;
		}
	}

	public PrintSpeedUnits? MaximumPrintSpeedUnits {
		get {
			return null;
		}
	}

	public PrinterResolution[] Resolutions {
		get {
			return null;
		}
	}

	public string[] PaperAvailable {
		get {
			return this.Spooled.Paper;
		}
	}

	/// <summary>
	/// Every command is supported: the stand-in's driver takes each as a job.
	/// </summary>
	public PrinterCommandFlags[] GetMultipleCommandFlags(PrinterCommand[] commands) {
		PrinterCommandFlags[] flags = new PrinterCommandFlags[commands.Length];
		for (int i = 0; i < commands.Length; i++) {
			flags[i] = PrinterCommandFlags.IsSupported;
		}
		return flags;
	}

	/// <summary>
	/// Queues the command as a job named after it.
	/// </summary>
	public void ExecuteCommand(PrinterCommand command) {
		PrintSpooler.AddJob(this.Spooled, command.ToString(), 0);
	}

	/// <summary>
	/// Spools the file as one job; a missing file throws.
	/// </summary>
	public void SendFile(string fileName, string jobName) {
		PrintSpooler.AddJob(this.Spooled, jobName, (int)new FileInfo(fileName).Length);
	}

	/// <summary>
	/// The printer's data under a key; null when the value is not set.
	/// </summary>
	public object GetData(string keyName, string valueName) {
		object value;
		lock (this.Spooled.Data) {
			return this.Spooled.Data.TryGetValue(keyName + "\\" + valueName, out value) ? value : null;
		}
	}

	public void SetData(string keyName, string valueName, object value) {
		lock (this.Spooled.Data) {
			this.Spooled.Data[keyName + "\\" + valueName] = value;
		}
	}

	/// <summary>
	/// Makes the printer this user's default.
	/// </summary>
	public static void SetDefault(string printerName) {
		PrintSpooler.DefaultPrinter = PrintSpooler.Find(printerName);
	}

	/// <summary>
	/// Connects to a printer of another computer, named \\computer\printer.
	/// </summary>
	public static void AddConnection(string printerName) {
		PrintSpooler.Connect(printerName);
	}

	/// <summary>
	/// Removes a connection; a printer of this computer is no connection and is not found.
	/// </summary>
	public static void DeleteConnection(string printerName) {
		SpoolerPrinter printer = PrintSpooler.Find(printerName);
		if ((printer.Attributes & (int)PrinterAttributes.Network) == 0) {
			throw new System.ComponentModel.Win32Exception(1801);
		}
		PrintSpooler.Control(printer, SpoolerChange.Deleted);
	}
}
