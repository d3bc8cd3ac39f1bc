// Stands in for the printer monitoring service's job event client (Maestro.Interface). That service
// watches the Windows spooler; there is none here, so a subscription is answered once per job with
// the error that the service is not running, and no job event ever arrives.
using System;
using System.Collections.Generic;

namespace Maestro.Interface
{
	public enum ErrorType
	{
		ComputerUnavailable,
		MaestroNotInstalled,
		MaestroNotResponding,
		MaestroNotRunning
	}

	public class ErrorInfo
	{
		public ErrorInfo(string computerName, ErrorType type, string message)
		{
			ComputerName = computerName;
			Type = type;
			Message = message;
		}

		public string ComputerName { get; private set; }
		public ErrorType Type { get; private set; }
		public string Message { get; private set; }
	}

	public delegate void ErrorHandler(ErrorInfo errorInfo);

	public enum JobEvent
	{
		Spooled,
		Started,
		Sent,
		Printed,
		Paused,
		Resumed,
		Error,
		Cancelled,
		Completed
	}

	public enum PrinterStatusSeverity
	{
		Unknown,
		Information,
		Warning,
		Error
	}

	public class JobEventInfo
	{
		public string JobName { get; set; }
		public string PrinterStatus { get; set; }
		public PrinterStatusSeverity PrinterStatusSeverity { get; set; }
	}

	public delegate void JobEventHandler(JobEventInfo eventInfo);

	public enum JobType
	{
		Label,
		Event
	}

	public class EventMonitor : IDisposable
	{
		private readonly HashSet<string> m_jobs = new HashSet<string>();

		public ErrorHandler ErrorHandler { get; set; }

		public void SubscribeJobEvent(string printerName, uint spoolerId, JobEvent jobEvent, JobEventHandler handler)
		{
			bool bNew;
			lock (m_jobs)
				bNew = m_jobs.Add(printerName + "\n" + spoolerId);

			ErrorHandler errorHandler = ErrorHandler;
			if (bNew && errorHandler != null)
				errorHandler(new ErrorInfo(Environment.MachineName, ErrorType.MaestroNotRunning,
					"The printer monitoring service is not running on this computer."));
		}

		public void UnsubscribeJobEvents(string printerName, uint spoolerId)
		{
			lock (m_jobs)
				m_jobs.Remove(printerName + "\n" + spoolerId);
		}

		public void Dispose()
		{
			lock (m_jobs)
				m_jobs.Clear();
		}
	}
}
