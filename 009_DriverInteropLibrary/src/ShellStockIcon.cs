/*
 * Stock shell icon IDs. GetPrinterIcon chooses among the printer icons and draws OverlayShare over
 * shared printers.
 */
namespace DriverInteropLibrary;

public enum ShellStockIcon {
	PrinterFaxDef = 121,
	PrinterDef = 120,
	PrinterFaxNetDef = 119,
	PrinterFileDef = 118,
	PrinterNetDef = 117,
	PrinterNew = 113,
	PrinterFile = 54,
	PrinterFaxNet = 53,
	PrinterFax = 52,
	PrinterNet = 50,
	PrinterFolder = 37,
	OverlayShare = 28,
	Printer = 16
}
