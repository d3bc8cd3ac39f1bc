/*
 * Printer status bits, each member a single bit from 1 up to 16777216. No member uses 2, and
 * Printing (1024) is declared out of numeric order.
 */
using System;

namespace DriverInteropLibrary;

[Flags]
public enum PrinterStatusFlags {
	Paused = 1,
	PendingDeletion = 4,
	PaperJam = 8,
	PaperOut = 16,
	ManualFeed = 32,
	PaperProblem = 64,
	Offline = 128,
	IOActive = 256,
	Busy = 512,
	OutputBinFull = 2048,
	NotAvailable = 4096,
	Waiting = 8192,
	Processing = 16384,
	Initializing = 32768,
	WarmingUp = 65536,
	TonerLow = 131072,
	NoToner = 262144,
	PagePunt = 524288,
	UserIntervention = 1048576,
	OutOfMemory = 2097152,
	DoorOpen = 4194304,
	ServerUnknown = 8388608,
	PowerSave = 16777216,
	Printing = 1024
}
