/*
 * Icon size and style flags. Normal and Large share 0, so neither adds a bit.
 */
using System;

namespace DriverInteropLibrary;

[Flags]
public enum ShellIconType {
	Normal = 0,
	Large = 0,
	Small = 1,
	Shell = 4,
	LinkOverlay = 32768,
	Selected = 65536
}
