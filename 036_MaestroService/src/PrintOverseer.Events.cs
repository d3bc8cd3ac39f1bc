using System;
using System.Collections.Generic;
using DriverAutomationLibrary;

namespace Maestro.Service
{
	/// <summary>
	/// The event wiring of PrintOverseer: the print server's new-printer event and, for each
	/// supported printer, its printer events and its queue's job events.
	/// </summary>
	internal partial class PrintOverseer
	{
		private void SubscribeEvents()
		{
			_printServer.OnPrinterNew += PrintServer_OnPrinterNew;
			foreach (CachedPrinter cachedPrinter in _cachedPrinters.Values)
			{
				SubscribePrinterEvents(cachedPrinter.DAL_Printer);
				SubscribeJobEvents(cachedPrinter.DAL_PrintQueue);
			}
		}

		private void UnsubscribeEvents()
		{
			_printServer.OnPrinterNew -= PrintServer_OnPrinterNew;
			foreach (CachedPrinter cachedPrinter in _cachedPrinters.Values)
			{
				if (cachedPrinter.SupportedPrinter)
				{
					UnsubscribeJobEvents(cachedPrinter.DAL_PrintQueue);
					UnsubscribePrinterEvents(cachedPrinter.DAL_Printer);
				}
			}
		}

		private void SubscribePrinterEvents(Printer printer)
		{
			printer.OnPrinterCommentChanged += Printer_OnPrinterCommentChanged;
			printer.OnPrinterStatusChanged += Printer_OnPrinterStatusChanged;
			printer.OnPrinterLocationChanged += Printer_OnPrinterLocationChanged;
			printer.OnPrinterPortNameChanged += Printer_OnPrinterPortNameChanged;
			printer.OnPrinterShareNameChanged += Printer_OnPrinterShareNameChanged;
			printer.OnPrinterNameChanged += Printer_OnPrinterNameChanged;
			printer.OnPrinterDeleted += Printer_OnPrinterDeleted;
			printer.OnPrinterFieldChanged += Printer_OnPrinterFieldChanged;
		}

		private void UnsubscribePrinterEvents(Printer printer)
		{
			printer.OnPrinterCommentChanged -= Printer_OnPrinterCommentChanged;
			printer.OnPrinterStatusChanged -= Printer_OnPrinterStatusChanged;
			printer.OnPrinterLocationChanged -= Printer_OnPrinterLocationChanged;
			printer.OnPrinterPortNameChanged -= Printer_OnPrinterPortNameChanged;
			printer.OnPrinterShareNameChanged -= Printer_OnPrinterShareNameChanged;
			printer.OnPrinterNameChanged -= Printer_OnPrinterNameChanged;
			printer.OnPrinterDeleted -= Printer_OnPrinterDeleted;
			printer.OnPrinterFieldChanged -= Printer_OnPrinterFieldChanged;
		}

		private void SubscribeJobEvents(PrintQueue queue)
		{
			queue.OnJobNew += Queue_OnJobNew;
			queue.OnJobSpooled += Queue_OnJobSpooled;
			queue.OnJobStarted += Queue_OnJobStarted;
			queue.OnJobRestarted += Queue_OnJobRestarted;
			queue.OnJobSent += Queue_OnJobSent;
			queue.OnJobPrinted += Queue_OnJobPrinted;
			queue.OnJobCompleted += Queue_OnJobCompleted;
			queue.OnJobCancelled += Queue_OnJobCancelled;
			queue.OnJobPaused += Queue_OnJobPaused;
			queue.OnJobResumed += Queue_OnJobResumed;
			queue.OnJobError += Queue_OnJobError;
			queue.OnJobFinalized += Queue_OnJobFinalized;
			queue.OnJobStatusChanged += Queue_OnJobStatusChanged;
			queue.OnJobTotalPagesChanged += Queue_OnJobTotalPagesChanged;
			queue.OnJobPagesPrintedChanged += Queue_OnJobPagesPrintedChanged;
			queue.OnJobSizeChanged += Queue_OnJobSizeChanged;
			queue.OnJobNameChanged += Queue_OnJobNameChanged;
			queue.OnJobNotifyUserChanged += Queue_OnJobNotifyUserChanged;
			queue.OnJobScheduleChanged += Queue_OnJobScheduleChanged;
			queue.OnDefaultJobScheduleChanged += Queue_OnDefaultJobScheduleChanged;
			queue.OnPrintQueuePaused += Queue_OnPaused;
			queue.OnPrintQueueResumed += Queue_OnResumed;
			queue.OnPrintQueuePurged += Queue_OnPurged;
		}

		private void UnsubscribeJobEvents(PrintQueue queue)
		{
			queue.OnJobNew -= Queue_OnJobNew;
			queue.OnJobSpooled -= Queue_OnJobSpooled;
			queue.OnJobStarted -= Queue_OnJobStarted;
			queue.OnJobRestarted -= Queue_OnJobRestarted;
			queue.OnJobSent -= Queue_OnJobSent;
			queue.OnJobPrinted -= Queue_OnJobPrinted;
			queue.OnJobCompleted -= Queue_OnJobCompleted;
			queue.OnJobCancelled -= Queue_OnJobCancelled;
			queue.OnJobPaused -= Queue_OnJobPaused;
			queue.OnJobResumed -= Queue_OnJobResumed;
			queue.OnJobError -= Queue_OnJobError;
			queue.OnJobFinalized -= Queue_OnJobFinalized;
			queue.OnJobStatusChanged -= Queue_OnJobStatusChanged;
			queue.OnJobTotalPagesChanged -= Queue_OnJobTotalPagesChanged;
			queue.OnJobPagesPrintedChanged -= Queue_OnJobPagesPrintedChanged;
			queue.OnJobSizeChanged -= Queue_OnJobSizeChanged;
			queue.OnJobNameChanged -= Queue_OnJobNameChanged;
			queue.OnJobNotifyUserChanged -= Queue_OnJobNotifyUserChanged;
			queue.OnJobScheduleChanged -= Queue_OnJobScheduleChanged;
			queue.OnDefaultJobScheduleChanged -= Queue_OnDefaultJobScheduleChanged;
			queue.OnPrintQueuePaused -= Queue_OnPaused;
			queue.OnPrintQueueResumed -= Queue_OnResumed;
			queue.OnPrintQueuePurged -= Queue_OnPurged;
		}
	}
}
