/*
 * Wraps a native printer-driver record held by pointer and exposes its fields as managed strings.
 * Each property reads a string object at a fixed byte offset from _printerInfo and copies its
 * buffer into a new string on every call, so nothing is cached. Dispose, or the finalizer,
 * destroys the native record, frees its memory and nulls the pointer. The properties dereference
 * _printerInfo directly, so they must only be read before disposal.
 */
using System;
using System.Runtime.InteropServices;

namespace DriverInteropLibrary;

public unsafe partial class DriverInfo : IDisposable {
	/// <summary>
	/// Owned native record. It is null once released, and that null is what stops the
	/// destroy-and-free pair from running twice.
	/// </summary>
	private PrinterInfo* _printerInfo; // private member variable for the driver information

	private void ReleaseManaged() {
		PrinterInfo* printerInfo = _printerInfo;
		if (printerInfo != null) {
			NativeMethods.DestroyPrinterInfo(printerInfo);
			NativeMethods.delete((void*)printerInfo);
			_printerInfo = null;
		}
	}

	private void ReleaseUnmanaged() {
		PrinterInfo* printerInfo = _printerInfo;
		if (printerInfo != null) {
			NativeMethods.DestroyPrinterInfo(printerInfo);
			NativeMethods.delete((void*)printerInfo);
			_printerInfo = null;
		}
	}

	/// <summary>
	/// Both branches destroy and free the same record. The null check and the reset make a repeated
	/// call, such as a double Dispose, do nothing.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) { 
		if (disposing) { 
			PrinterInfo* printerInfo = _printerInfo; 
			if (printerInfo != null) {
				NativeMethods.DestroyPrinterInfo(printerInfo); 
				NativeMethods.delete((void*)printerInfo); 
				_printerInfo = null; 
			}
		} else { 
			ReleaseUnmanaged(); 
		}
	}

	~DriverInfo() { 
		Dispose(false); 
	}

	public string Environment { 
		get { 
			return new string(NativeMethods.GetStringBuffer((OString*)((byte*)_printerInfo + 56))); 
		}
	}

	public string DriverDirectory { 
		get { 
			return new string(NativeMethods.GetStringBuffer((OString*)((byte*)_printerInfo + 60))); 
		}
	}

	public string DriverFile { 
		get { 
			return new string(NativeMethods.GetStringBuffer((OString*)((byte*)_printerInfo + 64))); 
		}
	}

	public string DataFile {
		get {
			return new string(NativeMethods.GetStringBuffer((OString*)((byte*)_printerInfo + 68)));
		}
	}	

	public string ConfigFile {
		get {
			return new string(NativeMethods.GetStringBuffer((OString*)((byte*)_printerInfo + 72)));
		}
	}
	public string HelpFile {
		get {
			return new string(NativeMethods.GetStringBuffer((OString*)((byte*)_printerInfo + 76)));
		}
	}

	public string[] DependentFiles { 
		get { 
			// The int at offset 88 sizes the array, so a count of zero gives an empty array.
			int count = *(int*)((byte*)_printerInfo + 88); 
			string[] files = new string[count]; 
			int last = count - 1; 
			for (int i = 0; i <= last; i++) { 
				// The int at offset 84 is used as the address of a table of 4-byte slots, and slot
				// i sits i * 4 bytes past it. For i = 2, the string object is read at that address
				// + 8.
				string file = new string(NativeMethods.GetStringBuffer((OString*)(i * 4 + *(int*)((byte*)_printerInfo + 84)))); 
				files[i] = file; 
			}
			return files; 
		}
	}

	public string MonitorName {
		get {
			return new string(NativeMethods.GetStringBuffer((OString*)((byte*)_printerInfo + 100)));
		}
	}

	public string DefaultDataType {
		get {
			return new string(NativeMethods.GetStringBuffer((OString*)((byte*)_printerInfo + 104)));
		}
	}

	public void Dispose() {
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
