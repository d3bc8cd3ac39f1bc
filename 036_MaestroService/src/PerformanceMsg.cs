/*
 * Holds a snapshot of seven int performance counters for the service. A copy constructor and
 * CopyVitals copy all seven from another instance, and Clear zeroes them.
 */
namespace Maestro.Service
{
	/// <summary>
	/// Holds performance data for the MaestroService.
	/// </summary>
	internal class PerformanceMsg
	{		
		private int m_threadId;
		public int ThreadID
		{
			get
			{
				return m_threadId;
			}
			set
			{
				m_threadId = value;
			}
		}

		/// <summary>
		/// Every counter except ThreadID starts at int.MinValue, while ThreadID starts at 0. Clear
		/// sets all seven to 0, so a cleared instance does not equal a new one.
		/// </summary>
		private int m_eventsTotal = int.MinValue;
		public int EventsTotal
		{
			get
			{
				return m_eventsTotal;
			}
			set
			{
				m_eventsTotal = value;
			}
		}

		private int m_eventsInTable = int.MinValue;
		public int EventsInTable
		{
			get
			{
				return m_eventsInTable;
			}
			set
			{
				m_eventsInTable = value;
			}
		}

		private int m_activeJobs = int.MinValue;
		public int ActiveJobs
		{
			get
			{
				return m_activeJobs;
			}
			set
			{
				m_activeJobs = value;
			}
		}

		private int m_jobsFinalizedTotal = int.MinValue;
		public int JobsFinalizedTotal
		{
			get
			{
				return m_jobsFinalizedTotal;
			}
			set
			{
				m_jobsFinalizedTotal = value;
			}
		}

		private int m_jobsFinalizedNotPurged = int.MinValue;
		public int JobsFinalizedNotPurged
		{
			get
			{
				return m_jobsFinalizedNotPurged;
			}
			set
			{
				m_jobsFinalizedNotPurged = value;
			}
		}

		private int m_threadsInPool = int.MinValue;
		public int ThreadsInPool
		{
			get
			{
				return m_threadsInPool;
			}
			set
			{
				m_threadsInPool = value;
			}
		}
		
		public PerformanceMsg()
		{
		}
		
		/// <summary>
		/// A null rhs leaves the new instance at its initial values.
		/// </summary>
		public PerformanceMsg(PerformanceMsg rhs)
		{
			CopyVitals(rhs);
		}
		
		/// <summary>
		/// A null rhs returns with this instance unchanged. Some values are read through properties
		/// and some through fields, but each getter returns its field, so the result is the same.
		/// </summary>
		public void CopyVitals(PerformanceMsg rhs)
		{
			if (rhs == null)
			{
				return;
			}
			
			m_threadId = rhs.m_threadId;
			
			m_activeJobs = rhs.m_activeJobs;
			
			m_eventsInTable = rhs.m_eventsInTable;
			
			m_eventsTotal = rhs.m_eventsTotal;
			
			m_jobsFinalizedTotal = rhs.JobsFinalizedTotal;
			
			m_jobsFinalizedNotPurged = rhs.m_jobsFinalizedNotPurged;
			
			m_threadsInPool = rhs.ThreadsInPool;
		}
				
		public void Clear()
		{
			m_threadId = 0;
			m_activeJobs = 0;
			m_eventsInTable = 0;
			m_eventsTotal = 0;
			m_jobsFinalizedTotal = 0;
			m_jobsFinalizedNotPurged = 0;
			m_threadsInPool = 0;
		}
	}
}
