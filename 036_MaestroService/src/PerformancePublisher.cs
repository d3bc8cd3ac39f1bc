using System;

namespace Maestro.Service
{
	/// <summary>
	/// Keeps the service's performance figures. Totals add up what is posted; the other figures
	/// keep the last value. Windows performance counters are not available under Mono, so the
	/// figures stay in memory.
	/// </summary>
	internal sealed class PerformancePublisher
	{
		private static readonly PerformancePublisher _instance = new PerformancePublisher();
		private readonly PerformanceMsg _figures = new PerformanceMsg();
		private bool _running;

		public static PerformancePublisher Instance
		{
			get { return _instance; }
		}

		public bool Start()
		{
			_running = true;
			return true;
		}

		public bool Stop()
		{
			_running = false;
			return true;
		}

		public void PostResult(PerformanceMsg result)
		{
			if (!_running)
				return;
			lock (_figures)
			{
				if (result.EventsTotal != int.MinValue)
					_figures.EventsTotal = Math.Max(_figures.EventsTotal, 0) + result.EventsTotal;
				if (result.JobsFinalizedTotal != int.MinValue)
					_figures.JobsFinalizedTotal = Math.Max(_figures.JobsFinalizedTotal, 0) + result.JobsFinalizedTotal;
				if (result.EventsInTable != int.MinValue)
					_figures.EventsInTable = result.EventsInTable;
				if (result.ActiveJobs != int.MinValue)
					_figures.ActiveJobs = result.ActiveJobs;
				if (result.JobsFinalizedNotPurged != int.MinValue)
					_figures.JobsFinalizedNotPurged = result.JobsFinalizedNotPurged;
				if (result.ThreadsInPool != int.MinValue)
					_figures.ThreadsInPool = result.ThreadsInPool;
			}
		}
	}
}
