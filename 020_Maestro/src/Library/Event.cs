namespace Maestro.Library
{
	/// <summary>
	/// Event message IDs, the numbers of Maestro.Messages (032) and of the messages catalogue.
	/// Pairs that the catalogue has no number for take the next free ones after 127, odd for the
	/// enabled state.
	/// </summary>
	public enum Event
	{
		ServiceStarted = 1,
		ServiceStopped = 2,
		ComputerCommandFailed = 90,

		PrinterReady = 101,
		PrinterPrinting = 102,
		PrinterPaused = 103,
		PrinterOffline = 104,
		PrinterStatusChanged = 105,
		PrinterSoftError = 106,
		PrinterHardError = 107,
		PrinterNew = 108,
		PrinterDeleted = 109,
		PrinterRenamed = 110,
		PrinterLocationChanged = 111,
		PrinterCommentChanged = 112,
		PrinterPortChanged = 113,
		PrinterChanged = 114,
		PrinterModelChanged = 115,
		PrinterPriorityChanged = 116,
		PrinterSecurityChanged = 117,
		PrinterShareChanged = 118,
		PrinterNowShared = 119,
		PrinterNotShared = 120,
		PrinterEnabled = 123,
		PrinterDisabled = 124,
		PrinterAccessError = 127,
		PrinterIsTerminalServer = 129,
		PrinterIsNotTerminalServer = 130,
		PrinterNowPublished = 131,
		PrinterNotPublished = 132,
		PrinterCommandFailed = 190,

		JobStarted = 201,
		JobSent = 202,
		JobPrinted = 203,
		JobCancelled = 204,
		JobPaused = 205,
		JobResumed = 206,
		JobRestarted = 207,
		JobError = 208,
		JobSpooled = 209,
		JobCompleted = 210,
		JobCommandFailed = 290
	}
}
