/*
 * Extended status bits. The top two bits carry error and warning severity, and each low bit names
 * one condition.
 */
using System;

namespace DriverInteropLibrary;

[Flags]
public enum PrinterExtendedStatusFlags {
	SeverityError = -2147483648,
	SeverityWarning = 1073741824,
	CutterError = 1024,
	HeadError = 512,
	HeadOpen = 256,
	PaperLow = 128,
	RibbonError = 64,
	RibbonOut = 32,
	RibbonLow = 16,
	BatteryCharging = 8,
	BatteryLow = 4,
	PrinterPaused = 2,
	LabelPresent = 1
}
