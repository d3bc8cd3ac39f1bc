/*
 * Keeps the data service's four job thread pools (message, print response, print service,
 * security) and the objects that depend on them, and starts, suspends, resumes and stops them as
 * one unit. Start launches a background startup thread whose worker is a shared
 * DataServiceStartupWorker, and DoStartup brings everything up in order: string resources, pools,
 * print events monitor, DB maintenance, performance publishing, the DB trace listener and peer
 * discovery. Stop tears down much of the same set, but only while ServerState is already Stopping.
 * StringKeyInfo pairs a text with an SHA1Key-generated key and an optional numeric id.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;

using Seagull.BarTender.Print;

using Seagull;
using Seagull.BtSystem;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Network;

using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Server
{
	public static class DataServiceSingleton
	{
        /// <summary>
        /// These field initializers run when the class is first used, so each pool's thread count
        /// is read from the settings once, at that moment.
        /// </summary>
        private static JobThreadManager m_messageJobThread = new JobThreadManager("ThreadMessageQueue", ServiceProperties.DataServiceSettings.MessageThreadsNumber);
		private static JobThreadManager m_printResponseJobThread = new JobThreadManager("PrintResponseQueue", ServiceProperties.DataServiceSettings.BtThreadsNumber);
		private static JobThreadManager m_printServiceJobThread = new JobThreadManager("PrintServiceQueue", ServiceProperties.DataServiceSettings.PlThreadsNumber);
		private static JobThreadManager m_securityJobThread = new JobThreadManager("ThreadSecurityQueue", ServiceProperties.DataServiceSettings.SecurityThreadsNumber);

		/// <summary>
		/// Null until DoStartup creates it and again after Stop disposes it, so the
		/// PrintEventsMonitor property can return null.
		/// </summary>
		private static PrintEventsMonitor m_printEventsMonitor = null;
        /// <summary>
        /// Set by StartPeerDiscoveryServer and set back to null by Stop.
        /// </summary>
        private static PeerDiscoveryServer m_peerServerMonitor = null;

		private static TemplateThread m_startupThread = null;
		/// <summary>
		/// One worker instance is reused by every Start call, while each call creates a new
		/// TemplateThread around it.
		/// </summary>
		private static DataServiceStartupWorker m_startupWorker = new DataServiceStartupWorker();

		public static JobThreadManager MessageJobThread
		{
			get 
			{
				return m_messageJobThread;
			}
		}
		public static JobThreadManager PrintResponseJobThread
		{
			get 
			{
				return m_printResponseJobThread;
			}
		}
		public static JobThreadManager PrintServiceJobThread
		{
			get 
			{
				return m_printServiceJobThread;
			}
		}
		public static JobThreadManager SecurityJobThread
		{
			get 
			{
				return m_securityJobThread;
			}
		}
		
        public static PrintEventsMonitor PrintEventsMonitor
		{
			get { return m_printEventsMonitor; }
		}

		// Using delegates allows us to suspend things in parallel.
		private delegate void SuspendAllDelegate();

		/// <summary>
		/// Each pool's SuspendAll runs on a thread-pool thread through BeginInvoke, and WaitAll
		/// blocks the caller until all four have returned.
		/// </summary>
		public static void SuspendAllThreads()
		{
			SuspendAllDelegate delSendMsgs = new SuspendAllDelegate(m_messageJobThread.SuspendAll);
			SuspendAllDelegate delPrintResponses = new SuspendAllDelegate(m_printResponseJobThread.SuspendAll);
			SuspendAllDelegate delPrintServices = new SuspendAllDelegate(m_printServiceJobThread.SuspendAll);
			SuspendAllDelegate delSecurity = new SuspendAllDelegate(m_securityJobThread.SuspendAll);


            WaitHandle[] handles = new WaitHandle[] { delSendMsgs.BeginInvoke(null, null).AsyncWaitHandle,
														delPrintResponses.BeginInvoke(null, null).AsyncWaitHandle,
														delPrintServices.BeginInvoke(null, null).AsyncWaitHandle,
														delSecurity.BeginInvoke(null, null).AsyncWaitHandle
													};
			WaitHandle.WaitAll(handles);
		}

		/// <summary>
		/// A failure while refreshing the string resources is swallowed, so the four pools are
		/// always resumed, one after another on the calling thread.
		/// </summary>
		public static void ResumeAllThreads()
		{
			// We need to update the ResourceBundle here.
			try
			{
				StringResourceCache src = StringResourceCache.Instance;
				src.UpdateWithNewValues();
			}
			catch
			{
			}

			m_messageJobThread.ResumeAll();
			m_printResponseJobThread.ResumeAll();
			m_printServiceJobThread.ResumeAll();
			m_securityJobThread.ResumeAll();
		}

		// Using delegates allows us to stop things in parallel.
		private delegate void StopAllDelegate();
		/// <summary>
		/// Called only from Stop, and it blocks in the same way as SuspendAllThreads until every
		/// pool's StopAll has returned.
		/// </summary>
		private static void StopAllThreads()
		{
			StopAllDelegate delSendMsgs = new StopAllDelegate(m_messageJobThread.StopAll);
			StopAllDelegate delPrintResponses = new StopAllDelegate(m_printResponseJobThread.StopAll);
			StopAllDelegate delPrintServices = new StopAllDelegate(m_printServiceJobThread.StopAll);
			StopAllDelegate delSecurity = new StopAllDelegate(m_securityJobThread.StopAll);

			WaitHandle[] handles = new WaitHandle[] {	delSendMsgs.BeginInvoke(null, null).AsyncWaitHandle,
															delPrintResponses.BeginInvoke(null, null).AsyncWaitHandle,
															delPrintServices.BeginInvoke(null, null).AsyncWaitHandle,
															delSecurity.BeginInvoke(null, null).AsyncWaitHandle
														};
			WaitHandle.WaitAll(handles);
		}

		/// <summary>
		/// True only when all four queues are empty, and the &amp;&amp; chain stops querying at the
		/// first pool whose queue is not empty.
		/// </summary>
		public static bool IsJobQueueEmpty()
		{
			return m_messageJobThread.IsJobQueueEmpty() &&
				   m_printResponseJobThread.IsJobQueueEmpty() &&
				   m_printServiceJobThread.IsJobQueueEmpty() &&
				   m_securityJobThread.IsJobQueueEmpty();
		}

		/// <summary>
		/// Returns null unless the server is Running, and the returned log is tied to the message
		/// pool.
		/// </summary>
		public static MessageLog GetRemoteTraceMessageLog()
		{
			if (ServerState.State == ServerState.States.Running)
			{
				return new MessageLog(m_messageJobThread);
			}
			return null;
		}

		/// <summary>
		/// The caches are cleared one after another, so an exception from any Clear call leaves the
		/// caches after it untouched.
		/// </summary>
		public static void ClearAllCaches()
		{
			LabelObjectNameCache lonc = LabelObjectNameCache.Instance;
			lonc.Clear();

			LabelObjectPropertyCache lopc = LabelObjectPropertyCache.Instance;
			lopc.Clear();

			LabelObjectStringCache losc = LabelObjectStringCache.Instance;
			losc.Clear();

			MessageStringCache msc = MessageStringCache.Instance;
			msc.Clear();

			ApplicationCache appc = ApplicationCache.Instance;
			appc.Clear();

			ServerInfo.Clear();

			PrinterCache pc = PrinterCache.Instance;
			pc.Clear();

			UsersCache uc = UsersCache.Instance;
			uc.Clear();

			PrintJobNamesCache pjnc = PrintJobNamesCache.Instance;
			pjnc.Clear();

			PrinterStatusCache psc = PrinterStatusCache.Instance;
			psc.Clear();

			FormatNameCache fnc = FormatNameCache.Instance;
			fnc.Clear();

			StringResourceCache rbc = StringResourceCache.Instance;
			rbc.Clear();
		}

		/// <summary>
		/// A new startup thread is created only when the state is not already Running, which keeps
		/// a second Start from launching DoStartup's work twice.
		/// </summary>
		public static void Start()
		{
			try
			{
				if (ServerState.State != ServerState.States.Running)
				{
					m_startupThread = new TemplateThread();
					m_startupThread.SyncroTimeout = TimeSpan.FromMilliseconds(100);
					m_startupThread.Worker = m_startupWorker;
					m_startupThread.Start();
				}
			}
			catch (System.Exception e)
			{
                DataServiceTrace.TraceError(MsgNum.RTRC_STARTING_SERVER_ERROR, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_STARTING_SERVER_ERROR + ": ", e);
			}

			// The state becomes Running even when starting the startup thread threw, and even when
			// the server was already Running on entry.
			ServerState.State = ServerState.States.Running;
		}

		/// <summary>
		/// In any state other than Stopping this does nothing, and it never changes ServerState
		/// itself.
		/// </summary>
		public static void Stop()
		{
			if (ServerState.State == ServerState.States.Stopping)
			{				
				try
				{
					// Must remove the DB trace listener ASAP, as we're just about to kill off our pool of
					// DB connections. If we don't remove it now we'll deadlock while stopping, as the
					// trace listener will try to write to the DB.
					Trace.Listeners.Remove(new DbTraceListener());

					if (m_printEventsMonitor != null)
					{
						// The monitor was built on the print-response pool, and it is disposed
						// here before StopAllThreads stops that pool.
						m_printEventsMonitor.Dispose();
						m_printEventsMonitor = null;
					}

					StopAllThreads();

					// Stop the db maintenance thread.
					DbMaintenanceManager dbMaintenanceManager = DbMaintenanceManager.Instance;
					dbMaintenanceManager.Stop();

					// Stop the performance monitor thread.
					PerformancePublisher perfPublisher = PerformancePublisher.Instance;
					perfPublisher.Stop();

					// Do not continue to respond to any server discovery queries.
                    m_peerServerMonitor.Stop();
                    m_peerServerMonitor = null;

					// Free up the cached images since we're about to terminate.
					ImageFileCache.Clear();
				}
				catch (System.Exception e)
				{
                    // Any exception skips the teardown steps that follow it, and it is only
                    // logged, not rethrown.
                    DataServiceTrace.TraceError(MsgNum.RTRC_STOPPING_SERVER_ERROR, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_STOPPING_SERVER_ERROR + ": ", e);
				}
            }
		}

        /// <summary>
        /// Any existing discovery server is stopped and dropped first, so repeated calls leave a
        /// single running instance bound to the configured server and client ports.
        /// </summary>
        public static void StartPeerDiscoveryServer()
        {
            //start peer discovery server to respond to client queries
            if (m_peerServerMonitor != null)
            {
                m_peerServerMonitor.Stop();
                m_peerServerMonitor = null;
            }
            m_peerServerMonitor = new PeerDiscoveryServer(BtStrings.IDS_DATASERVICE_NAME, ServiceProperties.DataServiceOptions.Settings.ServerPort, ServiceProperties.DataServiceOptions.Settings.ClientPort);
            m_peerServerMonitor.Start();
        }

        /// <summary>
        /// The order matters: the pools are started before the print events monitor is given the
        /// print-response pool, and the DB trace listener is added only after DB maintenance has
        /// started.
        /// </summary>
        internal static void DoStartup()
        {
            try
            {
                StringResourceCache src = StringResourceCache.Instance;
                src.UpdateWithNewValues();
            }
            catch
            {
            }

            m_messageJobThread.StartAll();
			m_printResponseJobThread.StartAll();
			m_printServiceJobThread.StartAll();
			m_securityJobThread.StartAll();

			m_printEventsMonitor = new PrintEventsMonitor(m_printResponseJobThread);

			DbMaintenanceManager dbMaintenanceManager = DbMaintenanceManager.Instance;
			dbMaintenanceManager.Start();

			PerformancePublisher perfPublisher = PerformancePublisher.Instance;
			perfPublisher.Start();
			
			// Now is the time to make the Db trace listener live.
			Trace.Listeners.Add(new DbTraceListener());

            //start peer discovery server so that clients can find us on network
            StartPeerDiscoveryServer();
        }
    }

	/// <summary>
	/// An id of int.MinValue marks "no id", and the parameterless constructor leaves Key null.
	/// </summary>
	internal class StringKeyInfo
	{
		private int m_id = int.MinValue;
		private string m_sText = string.Empty;
		private byte[] m_key = null;
		
		public StringKeyInfo(){}
		
		public StringKeyInfo(string sText)
		{
			m_sText = sText;
			m_key = SHA1Key.GenerateKey(sText);
		}
		
		public StringKeyInfo(int id, string sText) : this(sText)
		{
			m_id = id;
		}
		
		/// <summary>
		/// Compares only the stored keys, not Text, and it dereferences info, so info must not be
		/// null.
		/// </summary>
		public bool MatchKey(StringKeyInfo info)
		{
			return SHA1Key.KeysEqual(m_key, info.m_key);
		}
		
		public bool MatchId(StringKeyInfo info)
		{
			// Two instances built without an id both keep int.MinValue, so they count as matching.
			return (m_id == info.m_id)? true : false;
		}

		#region Public Properties
		public int ID
		{
			get { return m_id; }
			set { m_id = value; }
		}
		/// <summary>
		/// Setting Text does not regenerate Key, so after a change the two can disagree.
		/// </summary>
		public string Text
		{
			get { return m_sText; }
			set { m_sText = value; }
		}
		public byte[] Key
		{
			get { return m_key; }
			set { m_key = value; }
		}
		#endregion
	}
}
