/*
 * Flags read by GetPrinterIcon. Normal is 0, meaning no flag is set.
 */
using System;

namespace DriverInteropLibrary;

[Flags]
public enum PrinterIconType {
	Normal = 0,
	Default = 1,
	Network = 2,
	File = 4,
	Fax = 8,
	Shared = 16
}
