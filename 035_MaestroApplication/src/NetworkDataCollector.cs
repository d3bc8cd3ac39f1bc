/*
 * Polls a caller-owned dictionary of network peers, keyed by GUID, on a one-shot timer. Each peer
 * query runs on the thread pool, and its results are merged into that peer's cached data set.
 * While the dictionary is empty, the timer queries the local service synchronously to seed it.
 * After that, local-service results add and update peers, and remote peers are queued round-robin,
 * a capped number per tick. The dictionary is guarded by a shared ReaderWriterLock, and in-flight
 * queries are counted in _nQueryingThreads. Shutdown and the timer's re-arm share one lock object,
 * so the timer is not restarted once Shutdown has stopped it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Timers;
using System.Diagnostics;
using Microsoft.Win32;
using Maestro.Library;
using Maestro.Library.Hardware;
using Maestro.Library.Networking;
using Maestro.Clustering;


namespace Maestro.Application
{
	// Class NetworkDataCollector.
	//

	class NetworkDataCollector
	  {
		/// <summary>
		/// Lock acquisitions give up after 5000 ms. ReaderWriterLock signals a timeout with an
		/// ApplicationException, which the surrounding catch blocks log.
		/// </summary>
		const Int32 STANDARD_READER_LOCK_TIMEOUT = 5000;
		const Int32 STANDARD_WRITER_LOCK_TIMEOUT = 5000;
		/// <summary>
		/// Steady-state tick period in milliseconds. The first tick uses InitialRefreshInterval (1
		/// ms), and each pass raises Interval to 1000 once it finds it lower.
		/// </summary>
		const Int32 NetworkInfoRefreshInterval = 1000;
		const Int32 InitialRefreshInterval = 1;

		#region Private Fields

		/// <summary>
		/// Owned by the caller and shared with other users of the dictionary. Reads here take a
		/// reader lock; new entries are added only after upgrading to a writer lock.
		/// </summary>
		private ReaderWriterLock _networkPeerListLock;
		/// <summary>
		/// One delegate to GetPeerInfo is reused for every queued query, and its state argument is
		/// the peer's GUID string.
		/// </summary>
		private WaitCallback _threadPoolCallBack;
		private Int32 _maximumConnectionsPerSecond;
		private System.Timers.Timer _refreshTimer;
		/// <summary>
		/// Marked volatile so pool threads see the flag set by Shutdown without taking
		/// _shutdownSyncObject.
		/// </summary>
		private volatile Boolean _shutdownInProgress;
		/// <summary>
		/// Set to half the pool's maximum worker threads. For example, GetMaxThreads reporting 500
		/// workers gives a cap of 250 concurrent queries.
		/// </summary>
		private Int32 _maximumQueryingThreadsAllowed;
		/// <summary>
		/// Counts queued or running GetPeerInfo calls. It is incremented after each
		/// QueueUserWorkItem and decremented in GetPeerInfo's outer finally, and Shutdown polls it
		/// until it reaches zero.
		/// </summary>
		private Int32 _nQueryingThreads;

		private Dictionary<String, NetworkPeer> _networkPeerList;
		/// <summary>
		/// Round-robin queue of remote peer GUIDs. It is refilled with every non-local key only
		/// when it runs empty, so each tick resumes where the previous one stopped.
		/// </summary>
		private Queue<String> _peersToQuery = new Queue<String>();
		private String _localHost;
		/// <summary>
		/// Key of the local peer in the dictionary. It is left out of _peersToQuery and is the
		/// state QueryLocalService passes to GetPeerInfo.
		/// </summary>
		private String _localHostGuid;
		private String _localHostUpperInvariant;
		private String _localIP;
		private NetworkPeer _localPeer;
		/// <summary>
		/// Makes the first QueryLocalService call return without querying. The empty-list path also
		/// clears it when it first raises the interval.
		/// </summary>
		private Boolean _firstRefresh = true;
		private DateTime _timeAtStartup = DateTime.Now;
		/// <summary>
		/// Grace period after startup before ShowServiceNotRunningMessage actually notifies.
		/// </summary>
		private TimeSpan _timeToWaitForService = new TimeSpan(0, 0, 10);    // wait 10 seconds
		/// <summary>
		/// True only when the cluster resource was online and the cluster name resolved. It selects
		/// both the identity used and how IsLocalMaestroServiceRunning checks for the service.
		/// </summary>
		private Boolean _useClusterIdentity;
		private readonly String serviceProcessName = Path.GetFileNameWithoutExtension(Identity.Component.ServiceFile);
		/// <summary>
		/// Set once the notification has been shown; callers stop calling
		/// ShowServiceNotRunningMessage after that.
		/// </summary>
		private Boolean _initialServiceNotRunningMessageShown;

		/// <summary>
		/// Held by Shutdown and by every timer re-enable, so the timer cannot be restarted after
		/// Shutdown has stopped it.
		/// </summary>
		private Object _shutdownSyncObject = new Object();
		#endregion


		#region Constructor

		///
		public NetworkDataCollector(Dictionary<String, NetworkPeer> networkPeerList, ReaderWriterLock networkListLock, ClusterSnapshot clusterSnapshot)
		  {
			_networkPeerList = networkPeerList;
			_networkPeerListLock = networkListLock;

			// Must run before _localPeer is built and before IsLocalMaestroServiceRunning is
			// called, because that check reads _useClusterIdentity.
			InitializeLocalHostInformation( clusterSnapshot );
			
			// _localPeer is not added to the dictionary here. UpdateNetworkPeerList stores it when
			// a row's name matches _localHostUpperInvariant.
			_localPeer = new NetworkPeer( _localHostUpperInvariant, _localIP, true );


			// Seeds CanQuery. OnRefreshTimer uses it to choose between querying the local service
			// and re-checking whether the service has started.
			_localPeer.CanQuery = IsLocalMaestroServiceRunning();

			_threadPoolCallBack = new WaitCallback ( GetPeerInfo );

			_maximumConnectionsPerSecond = GlobalSettings.MaximumConnectionsPerSecond;

			Int32 nWorkerThreads;
			Int32 nCompletionPortThreads;

			ThreadPool.GetMaxThreads( out nWorkerThreads, out nCompletionPortThreads );
			_maximumQueryingThreadsAllowed = nWorkerThreads / 2;

			// Init Network Info refresh timer.
			//
			_refreshTimer = new System.Timers.Timer();
			_refreshTimer.Elapsed += new ElapsedEventHandler(OnRefreshTimer);
			// With AutoReset false the timer fires once. The next tick is therefore measured from
			// the end of the previous pass, and the first tick arrives about 1 ms after Start.
			_refreshTimer.Interval = InitialRefreshInterval;
			_refreshTimer.AutoReset = false;
			_refreshTimer.Start();
		  }
		#endregion


		#region Private Methods

		/// <summary>
		/// Uses the cluster's name, IP and GUID when the cluster resource is online. Otherwise, or
		/// if anything in the cluster branch throws, it falls back to the node's identity,
		/// overwriting any fields the cluster branch had already set.
		/// </summary>
		private void InitializeLocalHostInformation( ClusterSnapshot clusterSnapshot )
		  {
			_useClusterIdentity = false;

			try
			  {
				if( clusterSnapshot.ResourceOnline )
				  {
					_localHost = clusterSnapshot.ClusterName;
					_localHostUpperInvariant = _localHost.ToUpperInvariant();
					// Takes the first address DNS returns. An empty result throws, is caught
					// below, and leads to the node fallback.
					_localIP = Dns.GetHostAddresses( _localHost )[0].ToString();
					_localHostGuid = clusterSnapshot.ClusterGuid;

					if( TraceControl.TraceLevelSwitch.TraceInfo )
					  {
						Trace.TraceInformation(
								"InitializeLocalHostInformation  Using cluster identity...  _localHost: {0}  _localIP: {1}  _localHostGuid: {2}\n",
								_localHost,
								_localIP,
								_localHostGuid
							);
					  }

					_useClusterIdentity = true;
				  }
			  }
			catch( Exception e )
			  {
				if( TraceControl.TraceLevelSwitch.TraceError )
				  {
					Trace.TraceError(
							"NetworkDataCollector.InitializeLocalHostInformation  Exception Message: {0}\n",
							e.Message
						);
				  }
			  }

			if( !_useClusterIdentity )
			  {
				_localHost = ComputerUtility.NodeComputerName;
				_localHostUpperInvariant = _localHost;
				// This lookup is outside any try, so a DNS failure here propagates out of the
				// constructor.
				_localIP = Dns.GetHostAddresses( _localHost )[0].ToString();
				_localHostGuid = PrinterUtility.GetLocalComputerGuid();

				if( TraceControl.TraceLevelSwitch.TraceInfo )
				  {
					Trace.TraceInformation(
							"InitializeLocalHostInformation  Using node identity...  _localHost: {0}  _localIP: {1}  _localHostGuid: {2}\n",
							_localHost,
							_localIP,
							_localHostGuid
						);
				  }
			  }

			// Publishes the chosen name, cluster or node, to the rest of the program.
			Program.ComputerName = _localHost;
		  }

		public Int32 MaximumConnectionsPerSecond
		  {
			get
			  {
				return _maximumConnectionsPerSecond;
			  }
			set
			  {
				_maximumConnectionsPerSecond = value;
			  }
		  }

		/// <summary>
		/// In cluster mode, reports the resource's online state from a fresh snapshot. In node
		/// mode, it checks for a process with the service's name, then the hosted-service check,
		/// then a process with the ".vshost" suffix.
		/// </summary>
		private Boolean IsLocalMaestroServiceRunning()
		  {
			if( _useClusterIdentity )
			  {
				using( ClusterSnapshot clusterSnapshot = new ClusterSnapshot())
				  {
					return clusterSnapshot.ResourceOnline;
				  }
			  }
			else
			  {
				Process[] processes = Process.GetProcessesByName( serviceProcessName );
				Boolean isRunning = (processes.Length > 0) || HostedServiceProcess.IsRunning( serviceProcessName );

				if( !isRunning )
				  {
					processes = Process.GetProcessesByName( serviceProcessName + ".vshost" );
					isRunning = (processes.Length > 0);
				  }

				return isRunning;
			  }
			
		  }

		private void ShowServiceNotRunningMessage()
		  {
			// Within the first 10 seconds this returns without setting the flag, so later calls
			// try again.
			TimeSpan timeSinceMaestroStart = DateTime.Now.Subtract( _timeAtStartup );

			if( timeSinceMaestroStart > _timeToWaitForService )
			  {
				MessageUtility.Notify(
					String.Format( Properties.Resources.requiredServiceNotRunning, Identity.Product.Name ),
					MessageID.ServiceNotRunning
					);

				_initialServiceNotRunningMessageShown = true;
			  }
		  }


		/// <summary>
		/// Applies a data set returned by the local service. Deleted GUIDs are passed to the main
		/// form without touching the dictionary. Known peers are updated in place under the reader
		/// lock; unknown GUIDs are inserted under a writer lock. firstUpdate suppresses
		/// notifications for newly added peers.
		/// </summary>
		private void UpdateNetworkPeerList( NetworkDataSet networkDataSet, Boolean firstUpdate )
		  {
			Program.LoadCultureInformation();

			if( networkDataSet.DeletedComputers.Rows.Count > 0 )
			  {
				List<String> deletedComputerGuidList = new List<String>();

				foreach( NetworkDataSet.DeletedComputersRow r in networkDataSet.DeletedComputers.Rows )
				  {
					deletedComputerGuidList.Add( r.ComputerGuid );
				  }

				MainForm.Instance.RemoveComputers( deletedComputerGuidList );
			  }

			if( networkDataSet.Computers.Rows.Count > 0 )
			  {
				try
				  {
					// Acquire a reader lock inside the try block to ensure the reader lock will be released
					// the level of a try block is always decremented when control exits a try statement.
					//
					_networkPeerListLock.AcquireReaderLock( STANDARD_READER_LOCK_TIMEOUT );

					try
					  {
						// If shutdown has begun, the rows are skipped, but the finally still
						// releases the reader lock.
						if( !_shutdownInProgress )
						  {
							foreach( NetworkDataSet.ComputersRow r in networkDataSet.Computers.Rows )
							  {
								NetworkPeer networkPeer;

								if( _networkPeerList.TryGetValue( r.ComputerGuid, out networkPeer ) )
								  {
									if( networkPeer.Name != r.ComputerName )
									  {
										networkPeer.Name = r.ComputerName;
									  }

									if( networkPeer.IP != r.IpAddress )
									  {
										networkPeer.IP = r.IpAddress;
									  }

									// For known peers, CanQuery follows whether the status text is
									// exactly "ServiceRunning"; any other status clears it.
									if( ( networkPeer.CanQuery == false ) && ( r.Status == "ServiceRunning" ) )
									  {
										networkPeer.CanQuery = true;
									  }
									else
									if( networkPeer.CanQuery && ( r.Status != "ServiceRunning" ) )
									  {
										networkPeer.CanQuery = false;
									  }

									try
									  {
										// Enum.Parse throws for text that is not a PeerStatus
										// name. That failure is logged, the peer keeps its old
										// status, and the name, IP and CanQuery changes above
										// remain.
										PeerStatus newStatus = (PeerStatus)Enum.Parse( typeof(PeerStatus), r.Status );

										if( newStatus != networkPeer.PeerStatus )
										  {
											String statusChangeNotification = null;

											// A change to Online announces "online", and a change
											// away from Online announces "offline". A change
											// between two non-online statuses updates the status
											// without a notification.
											if( newStatus == PeerStatus.Online )
											  {
												statusChangeNotification = String.Format( Properties.Resources.computerIsOnline, r.ComputerName );
											  }
											else if( networkPeer.PeerStatus == PeerStatus.Online )
											  {
												statusChangeNotification = String.Format( Properties.Resources.computerIsOffline, r.ComputerName );
											  }

											networkPeer.PeerStatus = newStatus;

											if( statusChangeNotification != null )
											  {
												MainForm.Instance.NotifyComputerInformationEvent( r.ComputerName, statusChangeNotification );
											  };
										  }
									  }
									catch( Exception e )
									  {
										if( TraceControl.TraceLevelSwitch.TraceError )
										  {
											Trace.TraceError(
													"NetworkDataCollector::UpdateNetworkPeerList  PeerStatus conversion failed.   Exception Message: {0}\n",
													e.Message
												);
										  }
									  }

									continue;
								  }
								else
								  {
									// UpgradeToWriterLock gives up the reader lock while it waits,
									// so another writer may run in between. The indexer assignment
									// below overwrites rather than throws if the same key was
									// added meanwhile.
									LockCookie lockCookie = _networkPeerListLock.UpgradeToWriterLock( STANDARD_WRITER_LOCK_TIMEOUT );

									try
									  {
										// Reusing _localPeer means the dictionary entry is the
										// same object that QueryLocalService and the empty-list
										// path work with.
										if( r.ComputerName == _localHostUpperInvariant )
										  {
											networkPeer = _localPeer;
										  }
										else
										  {
											networkPeer = new NetworkPeer( r.ComputerName, r.IpAddress );
										  }

										_networkPeerList[r.ComputerGuid] = networkPeer;
										// A parse failure here reaches the outer catch after the
										// entry is already stored, and the remaining rows of this
										// data set are skipped.
										networkPeer.PeerStatus = (PeerStatus)Enum.Parse( typeof(PeerStatus), r.Status );

										String statusChangeNotification;

										// A newly added peer is queryable only when its parsed
										// status is Online.
										if( networkPeer.PeerStatus == PeerStatus.Online )
										  {
											statusChangeNotification = Properties.Resources.computerIsOnline;
											networkPeer.CanQuery = true;
										  }
										else
										  {
											statusChangeNotification = Properties.Resources.computerIsOffline;
											networkPeer.CanQuery = false;
										  }

										if( !firstUpdate )
										  {
											MainForm.Instance.NotifyComputerInformationEvent( r.ComputerName, String.Format( statusChangeNotification, r.ComputerName ) );
										  }
									  }
									finally
									  {
										// Downgrading restores the reader lock, so the loop can
										// continue and the outer finally's ReleaseReaderLock stays
										// matched.
										_networkPeerListLock.DowngradeFromWriterLock( ref lockCookie );
									  }
								  }
							  }
						  }
					  }
					finally
					  {
						_networkPeerListLock.ReleaseReaderLock();
					  }
				  }
				catch( Exception e )
				  {
					if( TraceControl.TraceLevelSwitch.TraceError )
					  {
						Trace.TraceError(
								"NetworkDataCollector::UpdateNetworkPeerList  Exception Message: {0}\n",
								e.Message
							);
					  }
				  }
			  }
		  }

		private void LoadPeersToQuery()
		  {
			// Acquire a reader lock inside the try block to ensure the reader lock will be released
			// the level of a try block is always decremented when control exits a try statement.
			//
			try
			  {
				// On a lock timeout the exception is logged and the queue stays empty, which
				// callers treat as "nothing to query".
				_networkPeerListLock.AcquireReaderLock( STANDARD_READER_LOCK_TIMEOUT );

				try
				  {
					// Enqueues in dictionary enumeration order. A GUID removed from the dictionary
					// later is simply skipped when it is dequeued.
					foreach( String peerGuid in _networkPeerList.Keys )
					  {
						if( peerGuid != _localHostGuid )
						  {
							_peersToQuery.Enqueue( peerGuid );
						  }
					  }
				  }
				finally
				  {
					_networkPeerListLock.ReleaseReaderLock();
				  }
			  }
			catch( Exception e )
			  {
				if( TraceControl.TraceLevelSwitch.TraceError )
				  {
					Trace.TraceError(
							"NetworkDataCollector.LoadPeersToQuery  Exception Message: {0}\n",
							e.Message
						);
				  }
			  }
		  }

		private void QueryLocalService()
		  {
			if( _firstRefresh )
			  {
				// Don't try to refresh the first time around ... it can fail
				// due to the service not initialized for native proxy access
				//
				_firstRefresh = false;
				return;
			  }

			try
			  {
				// Queues the local query only when none is running. If CanQuery is false, it
				// re-checks the service first and either marks it queryable or shows the
				// not-running notice.
				if( !_localPeer.QueryRunning )
				  {
					Boolean canQuery = true;
					if( !_localPeer.CanQuery )
					  {
						canQuery = false;

						if( IsLocalMaestroServiceRunning() )
						  {
							_localPeer.CanQuery = true;
							canQuery = true;
							if( TraceControl.TraceLevelSwitch.TraceInfo )
							  {
								Trace.TraceInformation( "NetworkDataCollector.QueryLocalService  Local service is now running" );
							  }
							try
							  {
								// Event log failures are swallowed so they cannot stop the query
								// from being queued.
								Program.ApplicationEventLog.WriteEntry( "Local service is now running" , EventLogEntryType.Information );
							  }
							catch{;}
						  }
						else
						if( !_initialServiceNotRunningMessageShown )
						  {
							ShowServiceNotRunningMessage();
						  }
					  }

					if( canQuery )
					  {
						ThreadPool.QueueUserWorkItem( _threadPoolCallBack, _localHostGuid );
						// Interlocked is needed because GetPeerInfo decrements this counter
						// concurrently on pool threads.
						Interlocked.Increment( ref _nQueryingThreads );
					  }
				  }
			  }
			catch( Exception e )
			  {
				if( TraceControl.TraceLevelSwitch.TraceError )
				  {
					Trace.TraceError(
							"NetworkDataCollector.QueryLocalService  Exception Message: {0}\n",
							e.Message
						);
				  }
			  }
		  }

		/// <summary>
		/// Runs on a pool thread. With AutoReset false, each pass re-enables the timer in its own
		/// finally block, so passes never overlap. The early return above that block re-enables
		/// the timer itself before returning.
		/// </summary>
		private void OnRefreshTimer( object source, ElapsedEventArgs eventArgs )
		  {
			// At the cap, the whole pass is skipped and the timer is re-armed with its current
			// interval. For example, with a cap of 250 and 250 queries outstanding, no new work is
			// queued this tick.
			if( _nQueryingThreads >= _maximumQueryingThreadsAllowed )
			  {
				// It's not a good idea to start a bunch of threads when there are
				// threads still running from a previous iteration which could take
				// a long time if there a network cable is unplugged for example.
				//
				lock(_shutdownSyncObject)
				  {
					if( !_shutdownInProgress )
					  {
						_refreshTimer.Enabled = true;
					  }
				  }
				return;
			  }

			// Disable Refresh Timer.
			//
			_refreshTimer.Enabled = false;


			try
			  {
				// An empty dictionary means no peer list exists yet, so the else branch seeds it
				// from the local service. Otherwise, local and remote queries are dispatched.
				if( _networkPeerList.Count > 0 )
				  {
					QueryLocalService();

					if( _peersToQuery.Count == 0 )
					  {
						LoadPeersToQuery();
					  }

					if( _peersToQuery.Count > 0 )
					  {
						_networkPeerListLock.AcquireReaderLock( STANDARD_READER_LOCK_TIMEOUT );

						try
						  {
							Int32 nQueriedPeers = 0;
							String firstPeerGuid = null;

							// Stops after MaximumConnectionsPerSecond queued queries, at the
							// concurrency cap, or on shutdown. For example, with a limit of 5 and
							// 12 queryable peers, this tick queues 5 and the next tick resumes at
							// the sixth.
							while( ( nQueriedPeers < _maximumConnectionsPerSecond ) && ( _nQueryingThreads < _maximumQueryingThreadsAllowed ) && !( _shutdownInProgress ) )
							  {
								String peerGuid = _peersToQuery.Dequeue();
								NetworkPeer networkPeer;

								// GUIDs removed from the dictionary since they were queued are
								// dequeued and dropped.
								if( _networkPeerList.TryGetValue( peerGuid, out networkPeer ) )
								  {
									// Records the first GUID still present this tick, which marks
									// a completed lap.
									if( firstPeerGuid == null )
									  {
										firstPeerGuid = peerGuid;
									  }

									// Peers that cannot be queried, or already have a query
									// running, are dequeued without counting toward the per-tick
									// limit.
									if( networkPeer.CanQuery && !networkPeer.QueryRunning )
									  {
										ThreadPool.QueueUserWorkItem( _threadPoolCallBack, peerGuid );
										Interlocked.Increment( ref _nQueryingThreads );
										nQueriedPeers++;
									  }
								  }

								if( _peersToQuery.Count == 0 )
								  {
									LoadPeersToQuery();
									if( _peersToQuery.Count == 0 )
									  {
										break;
									  }
								  }

								// Make sure that we don't go through all the peers in a single enumeration
								// even if several of them are in a state that should be queried again
								// until the refresh timer elapses.  Otherwise we could run hot and just
								// spin unncessarily.
								//
								String peerGuidOnTop = _peersToQuery.Peek();
								// For example, with peers A, B and C all busy: A, B and C are
								// dequeued, the queue is refilled with A, B, C, and A on top
								// matches firstPeerGuid. The loop then ends, so each peer is
								// examined at most once per tick.
								if( peerGuidOnTop == firstPeerGuid )
								  {
									break;
								  }
							  }
						  }
						finally
						  {
							_networkPeerListLock.ReleaseReaderLock();
						  }
					  }

					// After the first pass, the interval rises from 1 ms to the steady 1000 ms.
					if( _refreshTimer.Interval < NetworkInfoRefreshInterval )
					  {
						_refreshTimer.Interval = NetworkInfoRefreshInterval;
					  }
				  }
				else
				  {
					if( _localPeer.CanQuery )
					  {
						// Runs synchronously on the timer thread. A
						// LocalServiceNotRunningException from GetNetworkDataSet lands in this
						// method's catch below.
						using( NetworkDataSet networkDataSet = GetNetworkDataSet( _localPeer ) )
						  {
							// No data yet, so nothing is stored; the dictionary stays empty and
							// the next tick tries again.
							if( ( networkDataSet == null ) || ( networkDataSet.Computers.Rows.Count == 0 ) )
							  {
								if( _refreshTimer.Interval < NetworkInfoRefreshInterval )
								  {
									_refreshTimer.Interval = NetworkInfoRefreshInterval;
									_firstRefresh = false;
								  }

								_localPeer.ResetTimestamp();
							  }
							else
							  {
								Boolean serviceIsRunningUnderClusterContext = false;

								if( _useClusterIdentity )
								  {
									// In cluster mode, data is accepted only once the service
									// reports a row whose computer and cluster GUIDs both equal
									// the cluster GUID. Until then, this branch repeats on every
									// tick.
									String filterExpression = String.Format("ComputerGuid = '{0}' AND ClusterGuid = '{1}'", _localHostGuid, _localHostGuid);

									NetworkDataSet.ComputersRow[] rows = networkDataSet.Computers.Select( filterExpression ) as NetworkDataSet.ComputersRow[];
									if( rows.Length > 0 )
									  {
										serviceIsRunningUnderClusterContext = true;
										if( TraceControl.TraceLevelSwitch.TraceInfo )
										  {
											Trace.TraceInformation("NetworkDataCollector.OnRefreshTimer  Service running under cluster context\n" );
										  }
									  }
									else
									if( TraceControl.TraceLevelSwitch.TraceInfo )
									  {
										Trace.TraceInformation("NetworkDataCollector.OnRefreshTimer  Service NOT yet running under cluster context\n" );
									  }
								  }

								if( !_useClusterIdentity || serviceIsRunningUnderClusterContext )
								  {
									foreach( NetworkDataSet.ComputersRow row in networkDataSet.Computers.Rows )
									  {
										// The protocol version is taken from the row whose
										// upper-cased name matches the local name.
										if( row.ComputerName.ToUpperInvariant() == _localHostUpperInvariant )
										  {
											DataManager.Instance.ProtocolVersion = row.ProtocolVersion;
											break;
										  }
									  }


									// The local peer's cache is filled before the peer list is
									// seeded. Passing true keeps the initial discovery from
									// raising per-computer notifications.
									SaveRetrievedData( _localHostGuid, _localPeer, networkDataSet );
									// don't need to protect with active.  will be run syncornously
									UpdateNetworkPeerList( networkDataSet, true );
								  }
							  }
						  }
					  }
					else    // Local peer is not running
					  {
						// The first tick with the service down only raises the interval; the
						// service is re-checked from the second such tick onward.
						if( _refreshTimer.Interval < NetworkInfoRefreshInterval )
						  {
							_refreshTimer.Interval = NetworkInfoRefreshInterval;
							_firstRefresh = false;
						  }
						else
						  {
							// Perhaps the service was already running and the user later 
							// installed Maestro so we need to be able to find out about this.
							//
							_localPeer.CanQuery = IsLocalMaestroServiceRunning();
							if( !_localPeer.CanQuery && !_initialServiceNotRunningMessageShown )
							  {
								ShowServiceNotRunningMessage();
							  }
						  }

					  }
				  }
			  }
			catch( Exception e )
			  {
				if( TraceControl.TraceLevelSwitch.TraceError )
				  {
					Trace.TraceError(
							"NetworkDataCollector.OnRefreshTimer  Exception Message: {0}\n",
							e.Message
						);
				  }
			  }
			finally
			  {
				// Restart Refresh Timer.
				//
				lock(_shutdownSyncObject)
				  {
					// Re-arms the one-shot timer after every pass, including failed ones, unless
					// shutdown has begun.
					if( !_shutdownInProgress )
					  {
						_refreshTimer.Enabled = true;
					  }
				  }
			  }
		  }

		/// <summary>
		/// Sets the flag and stops the timer, sleeps 750 ms, then polls every 100 ms for up to 2000
		/// ms until the query count reaches zero, returning regardless. The lock is held
		/// throughout, so a pass finishing meanwhile waits in its finally and then does not re-arm.
		/// Later calls do nothing.
		/// </summary>
		public void Shutdown()
		  {
			lock(_shutdownSyncObject)
			  {
				if( !_shutdownInProgress )
				  {
					_shutdownInProgress = true;

					_refreshTimer.Stop();

					Int32 delayForSyncLocksMilliseconds = 750;
					Thread.Sleep( delayForSyncLocksMilliseconds );

					DateTime currentTime = DateTime.Now;
					Int32 timeoutMilliseconds = 2000;

					while( _nQueryingThreads > 0 )
					  {
						TimeSpan timeout = DateTime.Now.Subtract( currentTime );

						if( timeout.TotalMilliseconds > timeoutMilliseconds )
						  {
							break;
						  }

						Thread.Sleep( 100 );
					  }
				  }
			  }
		  }

		/// <summary>
		/// Returns a data set from NetworkDataSet.Obtain holding the peer's merged data, or null on
		/// shutdown, when the peer returns nothing, or on most errors. A ConnectException marks the
		/// peer unqueryable. LocalServiceNotRunningException is the only exception that leaves this
		/// method.
		/// </summary>
		private NetworkDataSet GetNetworkDataSet( NetworkPeer networkPeer )
		  {
			try
			  {
				DataSet dataSet = null;

				if( !_shutdownInProgress )
				{
					dataSet = networkPeer.GetNetworkDataSet();
				}

				if( dataSet != null )
				  {
					NetworkDataSet networkDataSet = NetworkDataSet.Obtain();

					networkDataSet.MergeExternal( dataSet );
					// The source data set is disposed once its contents have been merged into the
					// returned set.
					dataSet.Dispose();

					return networkDataSet;
				  }
			  }
			catch( ConnectException )
			  {
				if( TraceControl.TraceLevelSwitch.TraceError )
				  {
					Trace.TraceError(
							"NetworkDataCollector::GetNetworkDataSet   Cannot connect to {0}\n",
							networkPeer.Name
						);
				  }

				networkPeer.CanQuery = false;
			  }
			catch( Exception exception )
			  {
				if( TraceControl.TraceLevelSwitch.TraceError )
				  {
					Trace.TraceError(
								"NetworkDataCollector::GetNetworkDataSet   networkPeer.Name = {0}   Exception Message: {1}\n",
								networkPeer.Name,
								exception.Message
							);
				  }


				// For the local peer with its service gone, the peer is marked Stopped and
				// unqueryable, and the caller is told through the private exception.
				if( networkPeer.IsLocal && !IsLocalMaestroServiceRunning() )
				  {
					networkPeer.CanQuery = false;
					networkPeer.PeerStatus = PeerStatus.Stopped;

					throw new LocalServiceNotRunningException();
				  }


			  }

			return null;
		  }

		// This callback method is invoked from a thread pool thread.
		//
		private void GetPeerInfo( Object stateInfo )
		  {
			Program.LoadCultureInformation();

			// Decrement the count of querying threads in ALL cases. 
			//
			try
			  {
				String peerGuid = stateInfo as String;
				NetworkPeer networkPeer = null;

				try
				  {
					// Acquire a reader lock inside the try block to ensure the reader lock will be released
					// the level of a try block is always decremented when control exits a try statement.
					//
					_networkPeerListLock.AcquireReaderLock( STANDARD_READER_LOCK_TIMEOUT );

					try
					  {
						networkPeer = _networkPeerList[peerGuid];
					  }
					finally
					  {
						_networkPeerListLock.ReleaseReaderLock();
					  }
				  }
				catch( Exception e )
				  {
					if( TraceControl.TraceLevelSwitch.TraceError )
					  {
						Trace.TraceError(
								"NetworkDataCollector.GetPeerInfo  Exception Message: {0}\n",
								e.Message
							);
					  }
				  }

				if( null != networkPeer )
				  {
					try
					  {
						networkPeer.QueryRunning = true;

						NetworkDataSet networkDataSet = GetNetworkDataSet( networkPeer );
						Boolean serverNameMixup;

						try
						  {
							serverNameMixup = false;
							if( networkDataSet != null )
							  {
								if( !networkPeer.IsLocal )
								  {
									if( networkDataSet.ExtendedProperties.Contains( "ServerNameMixup" ) )
									  {
										// Only the exact text "true" counts as a mix-up.
										serverNameMixup = ( networkDataSet.ExtendedProperties[ "ServerNameMixup" ].ToString() == "true" );
										if( serverNameMixup && TraceControl.TraceLevelSwitch.TraceInfo )
										  {
											Trace.TraceInformation(
														"NetworkDataCollector.GetPeerInfo  Server mix-up detected on {0}\n",
														networkPeer.Name
													);
										  }
									  }

									if( !serverNameMixup )
									  {
										if( networkDataSet.Computers.Count > 0 )
										  {
											// Get the right IP address for peer if possible...
											//
											try
											  {
												IPAddress[] addressList = Dns.GetHostAddresses( networkPeer.Name );
												// Replaces the IP reported in the first Computers
												// row with this machine's DNS result for the peer's
												// name. If resolution fails, the reported IP is
												// kept.
												networkDataSet.Computers[0].IpAddress = addressList[0].ToString();
											  }
											catch( Exception exception )
											  {
												if( TraceControl.TraceLevelSwitch.TraceWarning )
												  {
													Trace.TraceWarning(
																"NetworkDataCollector.GetPeerInfo  Could not resolve IP address for peer {0}   Exception Message: {1}\n",
																networkPeer.Name,
																exception.Message
															);
												  }
											  }
										  }
									  }
								  }

								if( networkPeer.IsLocal )
								  {
									// Passing false means peers discovered through later local
									// queries do raise notifications.
									UpdateNetworkPeerList( networkDataSet, false );

									// Update the IP address table to ensure the  we are targeting the correct address 
									// so that we can encrypt the password properly on access denied issues 
									//
									PrintManagerProxy.UpdateIpAddressTable( networkDataSet );
								  }
							  }

							if( serverNameMixup )
							  {
								if( TraceControl.TraceLevelSwitch.TraceInfo )
								  {
									Trace.TraceInformation(
												"NetworkDataCollector.GetPeerInfo  Calling MainForm.Instance.RemoveComputers to remove {0}\n",
												networkPeer.Name
											);
								  }

								// remove from tree this will never be used again because it is a duplicate
								List<String> indexes = new List<String>();
								indexes.Add( peerGuid );
								// Removes the peer from the main form only; its dictionary entry
								// is not touched here.
								MainForm.Instance.RemoveComputers( indexes );
							  }
							else
							  {
								// Also runs when the query returned null. In that case only the
								// ComputerStatus timestamp step of SaveRetrievedData applies, and
								// PreviousQueryCompletionTime is still updated.
								SaveRetrievedData( peerGuid, networkPeer, networkDataSet );

								networkPeer.PreviousQueryCompletionTime = DateTime.UtcNow;
							  }
						  }
						finally
						  {
							if( networkDataSet != null )
							  {
								NetworkDataSet.Release( networkDataSet );
							  }
						  }
					  }
					catch( LocalServiceNotRunningException )
					  {
						try
						  {
							try
							  {
								// Event log failures are swallowed so the notice and status update
								// below still run.
								Program.ApplicationEventLog.WriteEntry( "Local service is not running" , EventLogEntryType.Warning );
							  }
							catch{;}

							ShowServiceNotRunningMessage();

							String notification = String.Format( Properties.Resources.computerIsOffline, _localHostUpperInvariant );
							MainForm.Instance.NotifyComputerInformationEvent( _localHostUpperInvariant, notification );

							NetworkDataSet networkDataSet = NetworkDataSet.Obtain();

							try
							  {
								try
								  {
									NetworkDataSet cachedDataSet = _localPeer.NetworkDataSet;
									lock( cachedDataSet )
									  {
										NetworkDataSet.ComputersRow foundRow = DataManager.Instance.GetComputersRow( _localHostGuid, networkDataSet );
										if( null != foundRow )
										  {
											foundRow.Status = PeerStatus.Stopped.ToString();

											cachedDataSet.Computers.LoadDataRow( foundRow.ItemArray, LoadOption.Upsert );
										  }
									  }
								  }
								catch( Exception exception )
								  {
									if( TraceControl.TraceLevelSwitch.TraceError )
									  {
										Trace.TraceError(
											"NetworkDataCollector::GetPeerInfo    Error while change local service's status to \"Stopped\".  Exception Message: {0}\n",
											exception.Message
											);
									  }
								  }
							  }
							finally
							  {
								if( networkDataSet != null )
								  {
									NetworkDataSet.Release( networkDataSet );
								  }
							  }

							// Runs after the cached row update whether or not that update
							// succeeded.
							_localPeer.ResetTimestamp();
						  }
						catch( Exception exception )
						  {
							if( TraceControl.TraceLevelSwitch.TraceError )
							  {
								Trace.TraceError(
									"NetworkDataCollector::GetPeerInfo    Error while handling LocalServiceNotRunningException  Exception Message: {0}\n",
									exception.Message
									);
							  }
						  }
					  }
					catch( KeyNotFoundException exception )
					  {
						if( TraceControl.TraceLevelSwitch.TraceError )
						  {
							Trace.TraceError(
								"NetworkDataCollector::GetPeerInfo    This should never happen.  Check me out!!! Exception Message: {0}\n",
								exception.Message
								);
						  }
					  }
					catch( Exception exception )
					  {
						if( TraceControl.TraceLevelSwitch.TraceError )
						  {
							Trace.TraceError(
								"NetworkDataCollector::GetPeerInfo    Peer Name = {0}  Exception Message: {1}\n",
								networkPeer.Name,
								exception.Message
								);
						  }
					  }
					finally
					  {
						networkPeer.QueryRunning = false;
					  }
				  }
			  }
			finally
			  {
				// Always decrement the number of query threads 
				//
				Interlocked.Decrement( ref _nQueryingThreads );

			  }

		  }

		/// <summary>
		/// Under a lock on the peer's cached data set, upserts every row of every source table into
		/// the table with the same name. It then refreshes the peer's ComputerStatus timestamps.
		/// Nothing runs once shutdown has begun.
		/// </summary>
		private void SaveRetrievedData( String peerGuid, NetworkPeer networkPeer, NetworkDataSet src )
		  {
			NetworkDataSet dst = networkPeer.NetworkDataSet;

			// Save retrieved info (could be null)...
			//
			// Just one thread at a time can be accessing this resource. 
			// Request the lock, and block until it is obtained.
			//
			if( !_shutdownInProgress )
			{
				// Acquire the resource lock inside a try block to ensure the resource
				// lock will be released if the thread is aborted by a 
				// System.Threading.ThreadAbortException.
				//
				lock( dst )
				  {
					if( src != null )
					  {
						foreach( DataTable sourceTable in src.Tables )
						  {
							if( sourceTable.Rows.Count > 0 )
							  {
								foreach( DataRow sourceRow in sourceTable.Rows )
								  {
									// Upsert updates the row with a matching primary key or adds a
									// new one, so repeated queries refresh rows instead of
									// duplicating them.
									dst.Tables[sourceTable.TableName].LoadDataRow( sourceRow.ItemArray, LoadOption.Upsert );
								  }
							  }
						  }
					  }

					NetworkDataSet.ComputerStatusRow computerStatusRow = dst.ComputerStatus.FindByComputerGuid( peerGuid );
					Boolean addRow = false;

					DateTime now = DateTime.UtcNow;

					// A missing status row is created only when the peer has a previous response
					// time more than 60 seconds old. For example, a last update at 10:00:00 and
					// now at 10:01:30 gives 90 seconds, so a row is added. A peer still at
					// MinValue never gets a row here.
					if( ( null == computerStatusRow ) && ( networkPeer.LastResponseTimeUpdatedAt != DateTime.MinValue ) )
					  {
						TimeSpan timeSinceLastResponse = now.Subtract( networkPeer.LastResponseTimeUpdatedAt );
						if( timeSinceLastResponse.TotalSeconds > 60 )
						  {
							computerStatusRow = dst.ComputerStatus.NewComputerStatusRow();
							computerStatusRow.ComputerGuid = peerGuid;
							addRow = true;
						  }
					  }

					if( null != computerStatusRow )
					  {
						computerStatusRow.LastResponseTimeUTC = now;
						computerStatusRow.LastUpdatedTicks = DateTime.UtcNow.Ticks;
						// Updated only when a row exists, so this per-peer time advances at most
						// once per status-row write.
						networkPeer.LastResponseTimeUpdatedAt = now;
					  }

					if( addRow )
					  {
						// The row is added only after its fields are filled, so the table never
						// holds a half-initialized status row.
						dst.ComputerStatus.AddComputerStatusRow( computerStatusRow );
					  }
				  }
			}
		  }
		#endregion


		#region Private Nested Classes
		/// <summary>
		/// Thrown only by GetNetworkDataSet for the local peer; GetPeerInfo catches it to notify
		/// the user and mark the cached local row Stopped.
		/// </summary>
		private class LocalServiceNotRunningException : ApplicationException
		  {
			public LocalServiceNotRunningException() : base()
			  {
			  }
		  }

		#endregion
	  }
  }
