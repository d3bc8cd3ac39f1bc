/*
 * Printer attribute flags. Each member is a distinct single bit, so they combine with OR, and no
 * member uses 4, 32 or 1024.
 */
using System;

namespace DriverInteropLibrary;

[Flags]
public enum PrinterAttributes {
	None = 0,
	PrintAfterLastPageSpooled = 1,
	PrintDirectlyToPrinter = 2,
	RawDatatypeOnly = 4096,
	Shared = 8,
	Network = 16,
	Local = 64,
	Fax = 16384,
	ListInDirectoryService = 8192,
	KeepPrintedJobsInQueue = 256,
	HoldMismatchedDocuments = 128,
	EnableBidirectionalSupport = 2048,
	PrintSpooledDocumentsFirst = 512,
	TerminalServer = 32768,
	Virtual = 65536
}
