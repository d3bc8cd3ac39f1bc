using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Spooler;

namespace DriverInteropLibrary;

/// <summary>
/// The library's native half. There is no Windows spooler here, so the printer calls hand on to the
/// stand-in spooler (stubs/Spooler): a handle is a number standing for one of its printers, and a
/// failure throws the Win32Exception the spooler would have left as its last error.
/// </summary>
internal static unsafe class NativeMethods {
	private static readonly Dictionary<int, SpoolerPrinter> _handles = new Dictionary<int, SpoolerPrinter>();
	private static readonly Dictionary<int, IntPtr> _strings = new Dictionary<int, IntPtr>();
	private static int _nextHandle = 1;
	private static int _nextString = 1;

	internal static void* OpenPrinter(string printerName) {
		SpoolerPrinter printer = PrintSpooler.Find(printerName);
		lock (_handles) {
			_handles.Add(_nextHandle, printer);
			return (void*)_nextHandle++;
		}
	}

	internal static SpoolerPrinter GetPrinter(void* hPrinter) {
		lock (_handles) {
			SpoolerPrinter printer;
			if (!_handles.TryGetValue((int)hPrinter, out printer)) {
				throw new Win32Exception(6);
			}
			return printer;
		}
	}

	internal static int ClosePrinter(void* hPrinter) {
		lock (_handles) {
			return _handles.Remove((int)hPrinter) ? 1 : 0;
		}
	}

	internal static int DeletePrinter(void* hPrinter) {
		PrintSpooler.Control(GetPrinter(hPrinter), SpoolerChange.Deleted);
		return 1;
	}

	/// <summary>
	/// Only level 0 is used: command 1 pauses, 2 resumes and 3 purges the queue.
	/// </summary>
	internal static int SetPrinterW(void* hPrinter, uint level, byte* printerInfo, uint command) {
		SpoolerChange[] commands = { SpoolerChange.Paused, SpoolerChange.Resumed, SpoolerChange.Purged };
		if (level != 0 || command < 1 || command > 3) {
			throw new Win32Exception(87);
		}
		PrintSpooler.Control(GetPrinter(hPrinter), commands[command - 1]);
		return 1;
	}

	/// <summary>
	/// Command 1 pauses, 2 resumes, 4 restarts and 5 cancels the job.
	/// </summary>
	internal static int SetJobW(void* hPrinter, uint jobID, uint level, byte* jobInfo, uint command) {
		SpoolerJob job = PrintSpooler.FindJob(GetPrinter(hPrinter), (int)jobID);
		switch (command) {
			case 1: PrintSpooler.SetJob(job, SpoolerChange.JobPaused, null); break;
			case 2: PrintSpooler.SetJob(job, SpoolerChange.JobResumed, null); break;
			case 4: PrintSpooler.SetJob(job, SpoolerChange.JobRestarted, null); break;
			case 5: PrintSpooler.SetJob(job, SpoolerChange.JobCancelled, null); break;
			default: throw new Win32Exception(87);
		}
		return 1;
	}

	/// <summary>
	/// Builds the driver block that DriverInfo reads; the stand-in's driver has no files of its own.
	/// </summary>
	internal static PrinterInfo* GetPrinterInfo(void* hPrinter) {
		SpoolerPrinter printer = GetPrinter(hPrinter);
		PrinterInfo* printerInfo = (PrinterInfo*)@new((uint)sizeof(PrinterInfo));
		printerInfo->Environment = NewString("Windows NT x86");
		printerInfo->DriverDirectory = NewString("");
		printerInfo->DriverFile = NewString(printer.DriverName);
		printerInfo->DataFile = NewString("");
		printerInfo->ConfigFile = NewString("");
		printerInfo->HelpFile = NewString("");
		printerInfo->MonitorName = NewString(printer.MonitorName);
		printerInfo->DefaultDataType = NewString("RAW");
		return printerInfo;
	}

	internal static void DestroyPrinterInfo(PrinterInfo* printerInfo) {
		OString* strings = &printerInfo->Environment;
		for (int i = 0; i < 6; i++) {
			FreeString(strings + i);
		}
		FreeString(&printerInfo->MonitorName);
		FreeString(&printerInfo->DefaultDataType);
	}

	internal static void* @new(uint size) {
		byte* memory = (byte*)Marshal.AllocHGlobal((int)size);
		for (uint i = 0; i < size; i++) {
			memory[i] = 0;
		}
		return memory;
	}

	internal static void delete(void* memory) {
		Marshal.FreeHGlobal((IntPtr)memory);
	}

	/// <summary>
	/// An unset string reads as empty.
	/// </summary>
	internal static char* GetStringBuffer(OString* str) {
		lock (_strings) {
			IntPtr buffer;
			if (!_strings.TryGetValue(str->Id, out buffer)) {
				buffer = Marshal.StringToHGlobalUni("");
				_strings[str->Id] = buffer;
			}
			return (char*)buffer;
		}
	}

	internal static ISecurityInformation_Printer* ConstructSecurityInformation(ISecurityInformation_Printer* memory) {
		return memory;
	}

	internal static void SetParent(HWND__* hWndChild, HWND__* hWndNewParent) {
	}

	internal static void EndDialog(HWND__* hDlg, int result) {
	}

	/// <summary>
	/// No shell icons on this host: the icon calls give a null handle, which ShellUtility turns into
	/// no icon.
	/// </summary>
	internal static HICON__* GetStockIcon(uint stockIcon, uint flags) {
		return null;
	}

	internal static HICON__* ExtractShellIcon(uint shellIcon) {
		return null;
	}

	internal static void DestroyIcon(HICON__* hIcon) {
	}

	internal static string LookupGroupName(SecurityGroupType group) {
		string[] names = { "Everyone", "Authenticated Users", "Administrators", "Users", "Guests" };
		return names[(int)group];
	}

	/// <summary>
	/// The ports of this computer are the ones its printers use.
	/// </summary>
	internal static PortInformation[] EnumPorts(string serverName) {
		if (serverName.Length > 0 && !string.Equals(serverName, "\\\\" + System.Environment.MachineName, StringComparison.OrdinalIgnoreCase)) {
			throw new Win32Exception(1722);
		}
		List<PortInformation> ports = new List<PortInformation>();
		foreach (SpoolerPrinter printer in PrintSpooler.Printers) {
			if (!ports.Exists(p => p.Name == printer.PortName)) {
				ports.Add(new PortInformation { Name = printer.PortName, MonitorName = printer.MonitorName, Description = "Local Port" });
			}
		}
		return ports.ToArray();
	}

	private static OString NewString(string value) {
		lock (_strings) {
			OString str = new OString { Id = _nextString++ };
			_strings[str.Id] = Marshal.StringToHGlobalUni(value ?? "");
			return str;
		}
	}

	private static void FreeString(OString* str) {
		lock (_strings) {
			IntPtr buffer;
			if (str->Id != 0 && _strings.TryGetValue(str->Id, out buffer)) {
				Marshal.FreeHGlobal(buffer);
				_strings.Remove(str->Id);
			}
		}
	}
}

/// <summary>
/// A native string: the number of its buffer in NativeMethods (0 for none).
/// </summary>
internal struct OString {
	internal int Id;
}

/// <summary>
/// The native printer block; only the driver part that DriverInfo reads (at its fixed offsets) is
/// laid out.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 108)]
internal struct PrinterInfo {
	[FieldOffset(56)] internal OString Environment;
	[FieldOffset(60)] internal OString DriverDirectory;
	[FieldOffset(64)] internal OString DriverFile;
	[FieldOffset(68)] internal OString DataFile;
	[FieldOffset(72)] internal OString ConfigFile;
	[FieldOffset(76)] internal OString HelpFile;
	[FieldOffset(84)] internal int DependentFiles;
	[FieldOffset(88)] internal int DependentFileCount;
	[FieldOffset(100)] internal OString MonitorName;
	[FieldOffset(104)] internal OString DefaultDataType;
}

/// <summary>
/// The native security page object: 40 bytes, its strings at offsets 8 to 28.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct ISecurityInformation_Printer {
}

internal struct HWND__ {
}

internal struct HICON__ {
}
