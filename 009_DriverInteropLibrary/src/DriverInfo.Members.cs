namespace DriverInteropLibrary;

public unsafe partial class DriverInfo {
	/// <summary>
	/// Takes over a block from NativeMethods.GetPrinterInfo; Dispose releases it.
	/// </summary>
	internal DriverInfo(PrinterInfo* printerInfo) {
		_printerInfo = printerInfo;
	}
}
