/*
 * Flags selecting groups of settings. Fonts = 244 = 4 + 16 + 32 + 64 + 128 covers every font
 * group, and All = -1 sets every bit.
 */
using System;

namespace DriverInteropLibrary;

[Flags]
public enum PrinterSettingsFilter {
	All = -1,
	UtilityFonts = 4,
	Presets = 2,
	Stocks = 1,
	FontAliases = 16,
	FontSubstitutions = 32,
	DownloadedFonts = 64,
	OptionalFonts = 128,
	Fonts = 244,
	PrintingPreferences = 512,
	NetworkSettings = 1024,
	PrinterProperties = 256
}
