/*
 * Manages a native printer handle together with the DriverInfo and SecurityInfo objects tied to
 * it. The name constructor opens the printer at once, while the parameterless one leaves the
 * handle zero until Open is called. Commands and Delete pass the handle to the spooler and throw
 * Win32Exception on a zero result. Job objects reuse the same handle through GetHandle.
 */
namespace DriverInteropLibrary;

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

public unsafe partial class Printer : IDisposable {
	private void* _hPrinter;
	private string _printerName;
	private DriverInfo _driverInfo;
	private SecurityInfo _securityInfo;

	/// <summary>
	/// Takes the largest X or Y across all Resolutions, so (300, 600) and (203, 203) give 600. A
	/// null or empty list, or one where every value is 0, yields null.
	/// </summary>
	public uint? MaximumResolution {
		get {
			uint maximum = 0;
			PrinterResolution[] resolutions = this.Resolutions;
			if (resolutions != null) {
				int index = 0;
				int length = resolutions.Length;
				if (0 < length) {
					do {
						PrinterResolution printerResolution = resolutions[index];
						if (printerResolution.X > maximum) {
							maximum = printerResolution.X;
						}
						if (printerResolution.Y > maximum) {
							maximum = printerResolution.Y;
						}
						index = index + 1;
					} while (index < length);
				}
			}
			uint? nullable = new uint?();
			if (maximum > 0) {
				nullable = new uint?(maximum);
			}
			return nullable;
		}
	}

	public Printer(string printerName) {
		this._hPrinter = (void*)0;
		this.Open(printerName);
	}

	public Printer() {
		this._hPrinter = (void*)0;
	}

	private void ReleaseManaged() {
		this.Close();
	}

	private void ReleaseUnmanaged() {
		void* hPrinter = this._hPrinter;
		if (hPrinter != null) {
			NativeMethods.ClosePrinter(hPrinter);
			this._hPrinter = (void*)0;
		}
	}

	/// <summary>
	/// From the finalizer, only the native handle is closed, since the owned managed objects may
	/// already have been finalized. An explicit Dispose goes through Close.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
		if (disposing) {
			this.Close();
		} else {
			this.ReleaseUnmanaged();
		}
	}

	~Printer() {
		this.Dispose(false);
	}

	public void Delete() {
		if (NativeMethods.DeletePrinter(this._hPrinter) == 0) {
			throw new Win32Exception();
		}
	}

	public DriverInfo Driver {
		get {
			return this._driverInfo;
		}
	}

	public PrinterAccessLevel EffectiveAccessLevel {
		get {
			uint rights = this._securityInfo.EffectiveRights;
			// Bit 4 gives Manage. Otherwise bit 8, shifted down to 0 or 1, gives Print or None. So
			// rights of 12 give Manage, 8 give Print and 1 gives None. This requires _securityInfo
			// to be set.
			if ((rights & 4) != 0) {
				return PrinterAccessLevel.Manage;
			}
			return (PrinterAccessLevel)(int)(rights >> 3 & 1);
		}
	}

	public Job FindJob(int jobID) {
		// No spooler call is made here. The job's commands use this printer's handle when they
		// run.
		Job job = new Job(this, jobID);
		return job;
	}

	public void * GetHandle() {
		return this._hPrinter;
	}

	public void Pause() {
		if (NativeMethods.SetPrinterW(this._hPrinter, 0, null, 1) == 0) {
			throw new Win32Exception();
		}
	}

	public void Purge() {
		if (NativeMethods.SetPrinterW(this._hPrinter, 0, null, 3) == 0) {
			throw new Win32Exception();
		}
	}

	public void Resume() {
		if (NativeMethods.SetPrinterW(this._hPrinter, 0, null, 2) == 0) {
			throw new Win32Exception();
		}
	}

	public SecurityInfo Security {
		get {
			return this._securityInfo;
		}
	}

	/// <summary>
    /// Close the printer object and free any underlying object.
    /// </summary>
	public void Close() {
		// Each field is checked and reset, so a second Close does nothing. SecurityInfo is
		// disposed only if it implements IDisposable.
		this._printerName = null;
		DriverInfo _driverInfo = this._driverInfo;
		if (_driverInfo != null) {
			_driverInfo.Dispose();
			this._driverInfo = null;
		}
		SecurityInfo _securityInfo = this._securityInfo;
		if (_securityInfo != null) {
			IDisposable disposable = _securityInfo as IDisposable;
			if (disposable != null) {
				disposable.Dispose();
			}
			this._securityInfo = null;
		}
		void* _hPrinter = this._hPrinter;
		if (_hPrinter != null) {
			NativeMethods.ClosePrinter(_hPrinter);
			this._hPrinter = (void*)0;
		}
	}

	public void Dispose() {
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}
}
