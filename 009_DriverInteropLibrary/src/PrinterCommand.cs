/*
 * Plain enum of printer commands, numbered contiguously from TestStandard (1) to SetLabelLength
 * (26) and declared in descending order. Without [Flags], values are not meant to be combined.
 */
namespace DriverInteropLibrary;

public enum PrinterCommand {
	SetLabelLength = 26,
	PrintSensorProfile = 25,
	PrintSupportedBarCodes = 24,
	PrintSupportedFonts = 23,
	PrintGraphicsList = 22,
	PrintFormatList = 21,
	PrintFontList = 20,
	PrintFileList = 19,
	TestInternal = 18,
	ConfigurePrinter = 17,
	SendPrinterCommand = 16,
	ReadInformation = 15,
	StatusMonitoring = 14,
	RFIDOptions = 13,
	FormatMemory = 12,
	ConfigureMemory = 11,
	PrintConfiguration = 10,
	Calibrate = 9,
	FactoryDefaults = 8,
	Reset = 7,
	FlushCache = 6,
	ManageCache = 5,
	Feed = 4,
	Cut = 3,
	TestBlank = 2,
	TestStandard = 1
}
