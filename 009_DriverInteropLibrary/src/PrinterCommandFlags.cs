/*
 * Bit flags for a command's support and requirements. No member uses 8.
 */
using System;

namespace DriverInteropLibrary;

[Flags]
public enum PrinterCommandFlags {
	None = 0,
	RequiresBidirectionalPort = 32,
	RequiresManagementRights = 16,
	IsUnusable = 4,
	HasUserInterface = 2,
	IsSupported = 1
}
