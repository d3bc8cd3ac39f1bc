using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// This class is used to gather timing statistics on the performance of the system;
	/// its logging calls are only compiled in when DATABASETIMING is defined.  The update operations
	/// happen with a lock, so as to not slow down the performance logging (it adds a 
	/// list and updates a counter, so it keeps the locked times small).  The flush
	/// operation also locks, but it also locks the file I/O.  Some optimizations could
	/// be performed to improve contention, but this is a low priority.
	/// </summary>
	class DbTimingLogger
	{
		/// <summary>
		/// Log files always go to this fixed absolute folder; only the file name can be changed.
		/// </summary>
		static readonly string cnPathLoc = @"C:\BarTender\Projects\Project3\DataServices\Service\TimingLogs\";
		
		private List<TimingStat> m_stats = new List<TimingStat>();

		static private DbTimingLogger m_Instance = null;
		static public DbTimingLogger Instance
		{
			get
			{
				return m_Instance;
			}
		}

		/// <summary>
		/// The static constructor creates the single instance before first use, so Instance is
		/// never null.
		/// </summary>
		static DbTimingLogger ()
		{
			m_Instance = new DbTimingLogger ();
		}

		/// <summary>
		/// LogLimit is stored but is not used by any method shown here.
		/// </summary>
		private int m_logLimit = 1000;
		public int LogLimit
		{
			get { return m_logLimit; }
			set { m_logLimit = value; }
		}

		private string m_logName = @"DatabaseTiming.csv";
		public string LogName
		{
			get { return m_logName; }
			set { m_logName = value; }
		}

		private class TimingStat
		{
			#region Data
			private string m_name = string.Empty;
			public string Name
			{
				get { return m_name; }
				set { m_name = value; }
			}

			private DateTime m_startTime;
			public DateTime StartTime
			{
				get { return m_startTime; }
				set { m_startTime = value; }
			}

			private DateTime m_endTime;
			public DateTime EndTime
			{
				get { return m_endTime; }
				set { m_endTime = value; }
			}

			// Read-only (based off of above)
			public int ElapsedMillisecs
			{
				// A cast to int drops the fraction, so 1.9 ms is logged as 1.
				get { return (int)(m_endTime - m_startTime).TotalMilliseconds; }
			}
			#endregion Data

			public TimingStat (string name, DateTime startTime, DateTime endTime)
			{
				m_name = name;
				m_startTime = startTime;
				m_endTime = endTime;
			}
		}

		/// <summary>
		/// With [Conditional], calls are removed from callers built without DATABASETIMING, but
		/// ClearLog always compiles.
		/// </summary>
		[Conditional ("DATABASETIMING")]
		public void LogTime (string name, DateTime startTime, DateTime endTime)
		{
			TimingStat stat = new TimingStat (name, startTime, endTime);

			lock (this)
			{
				m_stats.Add (stat);
			}
		}

		[Conditional ("DATABASETIMING")]
		public void FlushLog ()
		{
			string logFilename = cnPathLoc + LogName;

			try
			{
				// The file write happens inside the lock, so LogTime calls wait during disk I/O. A
				// failed write throws before Clear, so the stats are kept for the next flush.
				lock (this)
				{
					if (m_stats.Count > 0)
					{
						using (StreamWriter sw = new StreamWriter (logFilename, true))
						{
							foreach (TimingStat stat in m_stats)
							{
								// Each line is "name,milliseconds". Names are not escaped, so a
								// comma in a name adds a column.
								sw.WriteLine (stat.Name + "," + stat.ElapsedMillisecs.ToString());
							}
						}

						m_stats.Clear();
					}
				}
			}
			catch (Exception)
			{
				// Don't throw the exception -- this is just a statistical indicator, so
				// can't handle the error anyway
			}
		}

		public void ClearLog()
		{
			lock (this)
			{
				m_stats.Clear();
			}
		}
	}
}
