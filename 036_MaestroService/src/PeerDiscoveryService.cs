using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Configuration.Install;
using System.Data;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Timers;
using System.Xml;
using System.Xml.XPath;
using Microsoft.Win32;
using Maestro.Clustering;
using Maestro.Library;
using Maestro.Library.CrossAppDomainMessages;
using Maestro.Library.Networking;
using SystemInformation;
using IPrintServer = global::DriverAutomationLibrary.IPrintServer;
using PrintServer = global::DriverAutomationLibrary.PrintServer;

namespace Maestro.Service
{
	class PeerDiscoveryService
	{
		const string _onlineCommand = "ONLINE";
		const string _offlineCommand = "OFFLINE";

		const string _serviceFieldPrefix = "# Service: ";

		const string _protocolFieldPrefix = "# Protocol: ";

		const string _dateTimeFieldPrefix = "# Sent: ";

		//
		//  PeerQueryControl
		//
		class PeerQueryControl
		{
			private string _computerGuid;
			private DateTime _lastQueriedTimeUTC;
			private bool _queryRunning;
			private Hashtable _filterProperties;

			//
			//  ctor
			//
			public PeerQueryControl(string computerGuid, string computerName)
			{
				_computerGuid = computerGuid;
				_lastQueriedTimeUTC = DateTime.MinValue;
				_queryRunning = false;

				_filterProperties = new Hashtable();
				_filterProperties["Peers.Propagation"] = true;
				_filterProperties["Peers.Source.ComputerGuid"] = MaestroService.ComputerGuid;
				_filterProperties["Peers.Source.ComputerName"] = MaestroService.ComputerName;
				_filterProperties["Peers.Source.ProtocolVersion"] = MaestroService.ProtocolVersion;
				_filterProperties["sinceTime"] = _lastQueriedTimeUTC;
				_filterProperties["serverName"] = computerName;
			}

			//
			//  ComputerGuid
			//
			public string ComputerGuid
			{
				get { return _computerGuid; }
				set { _computerGuid = value; }
			}

			//
			//  LastQueriedTimeUTC
			//
			public DateTime LastQueriedTimeUTC
			{
				get { return _lastQueriedTimeUTC; }
				set { _lastQueriedTimeUTC = value; }
			}

			//
			//  QueryRunning
			//
			public bool QueryRunning
			{
				get { return _queryRunning; }
				set { _queryRunning = value; }
			}

			//
			//  FilterProperties
			//
			public Hashtable FilterProperties
			{
				get { return _filterProperties; }
			}

		} //PeerQueryControl

	    public class ServiceNotRunning : ApplicationException
        {
            public ServiceNotRunning() : base("PeerDiscoveryService is not running") {}
        }

		//
		//  ctor
		//
		public PeerDiscoveryService(string serviceName, int portNumber)
		{
			_serviceHeader = _serviceFieldPrefix + serviceName;
			_currentProtocolVersion = MaestroService.ProtocolVersion;
			_protocolHeader = _protocolFieldPrefix + _currentProtocolVersion;

			_servicePort = portNumber;

			_localComputerDescription = GetLocalComputerDescription();
			_localNodeComputerGuid = PrinterUtility.GetLocalComputerGuid();

			_computersSinceTimeKey = NetworkDataSet.SinceTimeKey(_networkDataSet.Computers.TableName);
			_computersLastUpdatedTimeUtcKey = NetworkDataSet.LastUpdatedTimeUtcKey(_networkDataSet.Computers.TableName);

			_computerStatusSinceTimeKey = NetworkDataSet.SinceTimeKey(_networkDataSet.ComputerStatus.TableName);
			_computerStatusLastUpdatedTimeUtcKey = NetworkDataSet.LastUpdatedTimeUtcKey(_networkDataSet.ComputerStatus.TableName);

			_deletedComputersSinceTimeKey = NetworkDataSet.SinceTimeKey(_networkDataSet.DeletedComputers.TableName);
			_deletedComputersLastUpdatedTimeUtcKey = NetworkDataSet.LastUpdatedTimeUtcKey(_networkDataSet.DeletedComputers.TableName);

			//Set the maximum number querying threads allowed as a percentage of the number of threads available 
			//in the thread pool.
			int maxWorkerThreads, maxIocompletionThreads;
			ThreadPool.GetMaxThreads(out maxWorkerThreads, out maxIocompletionThreads);
			_maximumQueryingThreadsAllowed = maxWorkerThreads * 50 / 100;

			//NOTE: The IP address can not be determined at this point

			InitializePeerList();

			//Start threads

			//1. Monitoring
			_threadPeerMonitor = new Thread(new ThreadStart(DoMonitor));
			_threadPeerMonitor.IsBackground = true;
			_threadPeerMonitor.Start();

			//2. general maintanence
			_generalMaintenanceThread = new Thread(new ThreadStart(DoGeneralMaintanence));
			_generalMaintenanceThread.IsBackground = true;
			_generalMaintenanceThread.Start();

            _refreshTimer = new System.Timers.Timer();
            _refreshTimer.Elapsed += new ElapsedEventHandler(DiscoverPeers);
			_refreshTimer.Interval = 500;		//The first query of peers happens quickly.
            _refreshTimer.AutoReset = false;	//because _refreshTimer.Enabled = true is the last statement
												//in DiscoverPeers()
			_refreshTimer.Start();

		}  //ctor

		//
		// AddLocalComputersData
		//
		private void AddLocalComputersData()
		{
			//Computers data
			NetworkDataSet.ComputersRow row = _networkDataSet.Computers.NewComputersRow();

			row.ComputerGuid = MaestroService.ComputerGuid;
			row.ComputerName = MaestroService.ComputerName;
			row.IpAddress = MaestroService.ComputerIpAddress;

			IPrintServer printServer = new DriverAutomation.PrintServerClass();

			row.Comment = _localComputerDescription;

			if (printServer.NetworkDomain.Length > 0)
			{
				row.Domain = printServer.NetworkDomain;
				row.DnsDomain = printServer.DNSDomain;
				row.DnsName = printServer.DNSName;
			}
			else
				row.Workgroup = printServer.NetworkWorkgroup;

			//Cluster (if applicable)
			if (MaestroService.ClusterGuid != null)
			{
				row.ClusterGuid = MaestroService.ClusterGuid;
				if (ClusterHelper.IsResourceOnline())
				{
					_currentClusterInfo = GetClusterInfo();
					if (_currentClusterInfo != null)
					{
						row.ClusterInfo = _currentClusterInfo;
						if (MaestroService.TraceLevelSwitch.TraceInfo)
							Trace.TraceInformation(_currentClusterInfo);
					}
				}
			}

			if (MaestroService.TraceLevelSwitch.TraceInfo)
			{
				string msg = "PeerDiscoveryService.AddLocalComputersData  Computer Guid: {0}  Computer name: {1}   Cluster Guid: {2}    IP: {3}";
				string details = string.Format(msg, row.ComputerGuid, row.ComputerName, row.IsClusterGuidNull() ? "N/A" : row.ClusterGuid, row.IpAddress);
				Trace.TraceInformation(details);
			}

			row.OsName = printServer.OSName;
			row.OsVersion = printServer.OSVersion;
			row.Processor = printServer.ProcessorArchitecture;
			row.ProcessorCount = (ushort)printServer.ProcessorCount;
			row.ProcessorName = printServer.ProcessorName;

			try
			{
				FileVersionInfo serviceVersion = FileVersionInfo.GetVersionInfo(Identity.Component.ServicePath);
				row.ServiceVersion = serviceVersion.ProductVersion;
			}
			catch (Exception)
			{
			}
			row.ProtocolVersion = _currentProtocolVersion;

			row.Status = PeerStatus.ServiceRunning.ToString();

			row.ServiceStartTimeUTC = TimestampProvider.GetCurrentTimestamp();
			row.LastUpdatedTicks = row.ServiceStartTimeUTC.Ticks;

			TimeSpan timeDifference = TimeUtilities.GetSystemUpTime();
			row.SystemStartTimeUTC = row.ServiceStartTimeUTC.Subtract(timeDifference);

			//
			//  Settings (database connection)
			//
			string dbc;
			int settingsVersion;

			MaestroService.maestroSettings.GetDatabaseConnection(out dbc, out settingsVersion);

			row.DatabaseConnection = dbc;
			row.SettingsVersion = settingsVersion;

			DateTime timeOfInitialization = TimestampProvider.GetCurrentTimestamp();

			row.LastUpdatedTicks = timeOfInitialization.Ticks;

			_networkDataSet.Computers.AddComputersRow(row);

			//
			//	Computer status
			//
			NetworkDataSet.ComputerStatusRow csRow = _networkDataSet.ComputerStatus.NewComputerStatusRow();

			csRow.ComputerGuid = MaestroService.ComputerGuid;
			csRow.LastResponseTimeUTC = timeOfInitialization;
			csRow.LastUpdatedTicks = timeOfInitialization.Ticks;

			_networkDataSet.ComputerStatus.AddComputerStatusRow(csRow);

		}  //AddLocalComputersData

		# region Startup,  shutdown

		/// <summary>
		/// InitializePeerList - load cached data
		/// </summary>
		public void InitializePeerList()
		{
			try
			{
				//Cached peer names
				if (File.Exists(ClusterHelper.PeerCachePath))
				{
					using (SqlCeConnection conn = new SqlCeConnection(MaestroService.PeerCacheConnectionString))
					{
						conn.Open();

						SqlCeCommand cmd = conn.CreateCommand();
						cmd.CommandText = "SELECT * FROM Computers";
						SqlCeDataAdapter sda = new SqlCeDataAdapter(cmd);
						sda.MissingMappingAction = MissingMappingAction.Passthrough;
						sda.MissingSchemaAction = MissingSchemaAction.Ignore;
						sda.Fill(_networkDataSet.Computers);
					}

					if (_networkDataSet.Computers.Count > 0)
					{
						//  Don't contact self and node(s)
						RemoveFromComputersTable(MaestroService.ComputerGuid, MaestroService.ComputerName);
						if (ComputerUtility.IsClustered())
						{
							RemoveFromComputersTable(_localNodeComputerGuid, ComputerUtility.NodeComputerName);
							RemovePassiveNodes();
						}

						//Clear status; add to ComputerStatus
						long lastUpdatedTicks = TimestampProvider.GetCurrentTimeTicks();
						string unknownStatus = PeerStatus.Unknown.ToString();
						foreach (NetworkDataSet.ComputersRow compRow in _networkDataSet.Computers.Rows)
						{
							compRow.IpAddress = "";
							compRow.Status = unknownStatus;
							compRow.LastUpdatedTicks = lastUpdatedTicks;

							NetworkDataSet.ComputerStatusRow csRow = _networkDataSet.ComputerStatus.NewComputerStatusRow();
							csRow.ComputerGuid = compRow.ComputerGuid;
							csRow.LastUpdatedTicks = lastUpdatedTicks;
							_networkDataSet.ComputerStatus.AddComputerStatusRow(csRow);

							PeerQueryControl pqc = new PeerQueryControl(compRow.ComputerGuid, compRow.ComputerName);
							_queryControlList.Add(compRow.ComputerGuid, pqc);
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.InitializePeerList    Failed while loading cached Computers data.   Exception message: {0}\n", ex.Message);

				_networkDataSet.Computers.Clear();
				_networkDataSet.ComputerStatus.Clear();

				_queryControlList.Clear();
			}

			//Needs to be added for local computer so that it doesn't get forgotten
			//The local computer may have been contributed by one of the nodes.
			_queryControlList.Add(MaestroService.ComputerGuid, new PeerQueryControl(MaestroService.ComputerGuid, MaestroService.ComputerName));

			//Start the detection of IP addresses of the cached (from SQL CE) peers
			if (_networkDataSet.Computers.Rows.Count > 0)
			{
				_previousPeersIpList = new Dictionary<string, string>();
				foreach (NetworkDataSet.ComputersRow row in _networkDataSet.Computers.Rows)
					_previousPeersIpList.Add(row.ComputerName, "");

				_ipDetectionThread = new Thread(new ThreadStart(DoIpDetection));
				_ipDetectionThread.IsBackground = true;
				_ipDetectionThread.Start();
			}

			AddLocalComputersData();

			_networkDataSet.Computers.AcceptChanges();
			_networkDataSet.ComputerStatus.AcceptChanges();

		}  //InitializePeerList

		//
		//  RemoveFromComputersTable - Remove from Computers table
		//
		void RemoveFromComputersTable(string computerGuid, string computerName)
		{
			NetworkDataSet.ComputersRow computersRow = _networkDataSet.Computers.FindByComputerGuid(computerGuid);
			if (computersRow != null)
			{
				_networkDataSet.Computers.RemoveComputersRow(computersRow);
				return;
			}

			//Same computer, new computer guid. Remove the old entry
			string filterExpression = string.Format("ComputerName = '{0}'", (computerName ?? "").Replace("'", "''"));
			NetworkDataSet.ComputersRow[] rows = _networkDataSet.Computers.Select(filterExpression) as NetworkDataSet.ComputersRow[];

			foreach (NetworkDataSet.ComputersRow row in rows)
				_networkDataSet.Computers.RemoveComputersRow(row);

		}  //RemoveFromComputersTable

		//
		//  RemovePassiveNodes
		//
		void RemovePassiveNodes()
		{
			if (MaestroService.ClusterGuid != null)
			{
				string filterExpression = string.Format("ClusterGuid = '{0}'", MaestroService.ClusterGuid);
				NetworkDataSet.ComputersRow[] rows = _networkDataSet.Computers.Select(filterExpression) as NetworkDataSet.ComputersRow[];

				foreach (NetworkDataSet.ComputersRow row in rows)
				{
					_networkDataSet.Computers.RemoveComputersRow(row);
				}
			}
		}  //RemovePassiveNodes

		/// <summary>
		/// Stop - service shutdown
		/// </summary>
		public void Stop()
		{
			lock (_shutdownSyncObject)
			{
				_shuttingDown = true;
				_refreshTimer.Stop();
			}

			if (_generalMaintenanceThread.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
				_generalMaintenanceThread.Interrupt();

			//Stop the listening thread
			if (_threadPeerMonitor.IsAlive)
			{
				CloseMonitorSocket();
				_threadPeerMonitor.Join(1500);
			}

			if (_generalMaintenanceThread.IsAlive)
				_generalMaintenanceThread.Join(1500);

			if ( (_ipDetectionThread != null) && (_ipDetectionThread.IsAlive) )
				_ipDetectionThread.Join(1500);

			_refreshTimer.Dispose();
		}

		#endregion

		#region Message passing Peer --> Service

		/// <summary>
		/// DetectPeers - used to detect peers based on IP address or server name
		/// </summary>
		/// <param name="peers"></param>
		public void DetectPeers(StringCollection peers)
		{
			lock (_peersToDetect)
			{
				foreach (string key in peers)
				{
					if (!_peersToDetect.Contains(key))
						_peersToDetect.Enqueue(key);
				}
			}
		}

		/// <summary>
		/// ForgetPeers
		/// </summary>
		/// <param name="peers"></param>
		public void ForgetPeers(StringCollection peers)
		{
			lock (_peersToForget)
			{
				foreach (string key in peers)
				{
					if (!_peersToForget.Contains(key))
						_peersToForget.Enqueue(key);
				}
			}
		}

		/// <summary>
		/// GetPeerIdentification
		/// </summary>
		/// <returns></returns>
		public Hashtable GetPeerIdentification()
		{
			Hashtable hashTable = new Hashtable();

			hashTable["ComputerName"] = MaestroService.ComputerName;
			hashTable["ComputerGuid"] = MaestroService.ComputerGuid;
			hashTable["ProtocolVersion"] = _currentProtocolVersion;
			hashTable["TimestampUTC"] = TimestampProvider.GetCurrentTimestamp().ToBinary();

			return hashTable;
		}

		#endregion

		#region Peer discovery

		//
		//  DoGeneralMaintanence
		//
		void DoGeneralMaintanence()
		{
			while (!_shuttingDown)
			{
				//
				// Check if any peer IP detection should take place
				//
				try
				{
					if (!_shuttingDown)
						ProcessPeerDetection();
				}
				catch (Exception ex)
				{
					if (MaestroService.TraceLevelSwitch.TraceError)
						Trace.TraceError("PeerDiscoveryService.DoGeneralMaintanence   ProcessPeerDetection failed.   Exception Message: {0}\n", ex.Message);
				}

				//
				// Check if any peer should be removed
				//
				try
				{
					if (!_shuttingDown)
						ProcessPeerDeletion();
				}
				catch (Exception ex)
				{
					if (MaestroService.TraceLevelSwitch.TraceError)
						Trace.TraceError("PeerDiscoveryService.DoGeneralMaintanence   ProcessPeerDeletion failed.   Exception Message: {0}\n", ex.Message);
				}

				// Update the local computer information every five seconds
				if (_taskCounter5++ >= 5)
				{
					_taskCounter5 = 0;

					//Update local computer information (if changed)
					try
					{
						if (!_shuttingDown)
							RefreshLocalComputerInformation();
					}
					catch (Exception ex)
					{
						if (MaestroService.TraceLevelSwitch.TraceError)
							Trace.TraceError("PeerDiscoveryService.DoGeneralMaintanence   RefreshLocalComputerInformation failed.   Exception Message: {0}\n", ex.Message);
					}

					//Update cluster information (if changed)
					try
					{
						if (!_shuttingDown)
							RefreshClusterInfo();
					}
					catch (Exception ex)
					{
						if (MaestroService.TraceLevelSwitch.TraceError)
							Trace.TraceError("PeerDiscoveryService.DoGeneralMaintanence   RefreshClusterInfo failed.   Exception Message: {0}\n", ex.Message);
					}
				}

				// Check if we should record our available threads
				if (_taskCounter10++ >= 10)
				{
					_taskCounter10 = 0;

					int workerThreads, iocThreads;
					ThreadPool.GetAvailableThreads(out workerThreads, out iocThreads);

					PerformancePublisher publisher = PerformancePublisher.Instance;
					PerformanceMsg perfMsgThread = new PerformanceMsg();
					perfMsgThread.ThreadsInPool = workerThreads;
					publisher.PostResult(perfMsgThread);
				}

				//Wait for a one second before trying again
				if (!_shuttingDown)
				{
					try
					{
						Thread.Sleep(1000);
					}
					catch (ThreadInterruptedException)
					{
						//Expect to get nudged occassionally when service is termintating
					}
				}

			}  // while !_shuttingDown

		}  //DoGeneralMaintanence

		//Queue of peers to detect using UDP broadcast. The peer names are obtained from XML files 
		//on other servers.
		Queue<string>	_peersToDetect = new Queue<string>();   //Use object as lock

		//
		//  ProcessPeerDetection
		//
		void ProcessPeerDetection()
		{
			while (_peersToDetect.Count > 0)
			{
				string key;
				lock (_peersToDetect)
				{
					key = _peersToDetect.Dequeue();
				}

				try
				{
					//
					//  Find out if the computer guid is already known.
					//
					string computerGuid = null;
					_dataTablesLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
					try 
					{
						NetworkDataSet.ComputersRow computerRow = _networkDataSet.FindComputerByName(key);
						if (computerRow != null)
							computerGuid = computerRow.ComputerGuid;
					}
					finally
					{
						_dataTablesLock.ReleaseWriterLock();
					}

					//
					//  If the GUID is know, then we need to find out if the query for that GUID should be deferred till later.
					//  Ignore any consideration to wait if the computer is not known.
					//
					bool doPeerQuery = false;
					PeerQueryControl pQueryControl = null;
					if (computerGuid != null)
					{
					    lock (_queryControlList)
					    {
					        if (_queryControlList.TryGetValue(computerGuid, out pQueryControl))
					        {
					            //Was query control was idle
					            if (!pQueryControl.QueryRunning)
					            {
					                //Start query immediately
					                doPeerQuery = true;
					                pQueryControl.QueryRunning = true;
					                pQueryControl.LastQueriedTimeUTC = DateTime.MinValue;
					            }
                            }
					        else
					        {
					            //Create a new PeerQueryControl
					            pQueryControl = new PeerQueryControl(computerGuid, key);
					            _queryControlList.Add(computerGuid, pQueryControl);
					            pQueryControl.QueryRunning = true;
					            doPeerQuery = true;
					        }
					    }
					}
                    else  // (computerGuid == null);
                    {
                        pQueryControl = new PeerQueryControl("", key);
                        pQueryControl.QueryRunning = true;
                        doPeerQuery = true;
                    }

					if (doPeerQuery)
					{
						try
						{
							PrintManagerProxy pmProxy = new PrintManagerProxy(key, PrintManagerProxy.UserCredentials.CurrentUser, false);
    						if (CompatibleProtocolVersion(pmProxy.ProtocolVersion))
    						{
    							pQueryControl.FilterProperties["sinceTime"] = pQueryControl.LastQueriedTimeUTC;
    							DataSet peerDataSet = pmProxy.GetNetworkDataSet(NetworkDataType.Computers, pQueryControl.FilterProperties);
                                if (peerDataSet != null)
                                {
                                    HandleRetrievedPeerDataSet(peerDataSet, key, pQueryControl);

                                    //This also ensures that there is an enty for the computer in the ComputerStatus table
                                    if (pQueryControl.ComputerGuid != null  &&  pQueryControl.ComputerGuid.Length > 0)
                                        UpdateResponseTime(pQueryControl.ComputerGuid);
                                }
                                else
                                    if (MaestroService.TraceLevelSwitch.TraceInfo)
                                        Trace.TraceInformation("PeerDiscoveryService.ProcessPeerDetection   peerDataSet is null from {0}\n", key);
    						}
						}
						finally
						{
							pQueryControl.QueryRunning = false;
						}
					}
				}
				catch (Exception ex)
				{
					if (MaestroService.TraceLevelSwitch.TraceError)
						Trace.TraceError("PeerDiscoveryService.ProcessPeerDetection   Failed while trying to detect {0}    Exception Message: {1}\n", key, ex.Message);
				}
			}  // while (_peersToDetect.Count > 0)

		}  //ProcessPeerDetection

		//Queue of peers to forget, because they are down.
		Queue<string>	_peersToForget = new Queue<string>();   //Use object as lock

		//
		//  ProcessPeerDeletion
		//
		void ProcessPeerDeletion()
		{
			while (_peersToForget.Count > 0)
			{
				string key;
				lock (_peersToForget)
				{
					key = _peersToForget.Dequeue();
				}
				RemoveComputer(key);
			}  // while (_peersToForget.Count > 0)

		}  //ProcessPeerDeletion

		//
		//  AddPotentialPeer - action 3
		//
		public void AddPotentialPeer(string peerGuid, string peerName, string peerProtocolVersion)
		{
			try
			{
				if (CompatibleProtocolVersion(peerProtocolVersion))
				{
					bool computerFound = false;
					
					//Check if the computer or it's name is already known
					_dataTablesLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
					try 
					{
						NetworkDataSet.ComputersRow computerRow = _networkDataSet.Computers.FindByComputerGuid(peerGuid);
						if (computerRow != null)
						{
							computerFound = true;

							//Update the computer name if it was changed
							if (computerRow.ComputerName != peerName)
							{
								LockCookie cookie = _dataTablesLock.UpgradeToWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
								try
								{
									computerRow.ComputerName = peerName;
									computerRow.LastUpdatedTicks = TimestampProvider.GetCurrentTimeTicks();
								}
								finally
								{
									_dataTablesLock.DowngradeFromWriterLock(ref cookie);
								}
							}
						}
					}
					finally
					{
						_dataTablesLock.ReleaseReaderLock();
					}

					//Wasn't found so add it to the queue (for later processing)
					if (!computerFound)
					{
						lock (_peersToDetect)
						{
							if (!_peersToDetect.Contains(peerName))
								_peersToDetect.Enqueue(peerName);
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.AddPotentialPeer   Peer: {0}   Exception Message: {1}\n", peerName, ex.Message);
			}

		}  //AddPotentialPeer

		#endregion

		#region Get list of peers

		//
		//  GetActivePeers
		//
		public StringCollection GetActivePeers(PeerIdentifierType type)
		{
			StringCollection stringCollection = new StringCollection();
			try
			{
				//
				// Get all the peers; root is not included.
				//
				_dataTablesLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
				try 
				{
					NetworkDataSet.ComputersRow[] rows = _networkDataSet.Computers.Select("Status = 'ServiceRunning'") as NetworkDataSet.ComputersRow[];
					bool addByIp = (type == PeerIdentifierType.byIpAddress);

					foreach (NetworkDataSet.ComputersRow row in rows)
					{
						if (row.ComputerGuid != MaestroService.ComputerGuid)
						{
							if (addByIp)
								stringCollection.Add(row.IpAddress);
							else
								stringCollection.Add(row.ComputerName);
						}
					}
				}
				finally
				{
					_dataTablesLock.ReleaseWriterLock();
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.GetActivePeers   Exception Message: {0}\n", ex.Message);
			}

			return stringCollection;
		}  //GetActiovePeers

		//
		//  GetNetworkDataSet
		//
		public void GetNetworkDataSet(NetworkDataSet nds, NetworkDataType dataType, Hashtable filterProperties)
		{
			//Computers and Computer status
			if ((dataType & NetworkDataType.Computers) == NetworkDataType.Computers)
			{
				long filterTicks;
				if (filterProperties != null && filterProperties.ContainsKey(_computersSinceTimeKey))
					filterTicks = ((DateTime)filterProperties[_computersSinceTimeKey]).Ticks;
				else
					filterTicks = 0;

				string filterExpression = NetworkDataSet.LastUpdatedTicksFilter(filterTicks);

				try
				{
					_dataTablesLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
					try 
					{
						DateTime now = TimestampProvider.GetCurrentTimestamp();

						long nowBinary = now.ToBinary();
						nds.ExtendedProperties[_computersLastUpdatedTimeUtcKey] = nowBinary;
						nds.ExtendedProperties[_computerStatusLastUpdatedTimeUtcKey] = nowBinary;
						nds.ExtendedProperties[_deletedComputersLastUpdatedTimeUtcKey] = nowBinary;
						
						DataRow[] rows;
						if (filterTicks > 0)
							rows = _networkDataSet.Computers.Select(filterExpression);
						else
							rows = _networkDataSet.Computers.Select();

						foreach (DataRow row in rows)
						{
							NetworkDataSet.ComputersRow computersRow = nds.Computers.NewComputersRow();
							computersRow.ItemArray = row.ItemArray;
							nds.Computers.AddComputersRow(computersRow);
						}

						if (filterTicks > 0)
							rows = _networkDataSet.ComputerStatus.Select(filterExpression);
						else
							rows = _networkDataSet.ComputerStatus.Select();

						foreach (DataRow row in rows)
						{
							NetworkDataSet.ComputerStatusRow computerStatusRow = nds.ComputerStatus.NewComputerStatusRow();
							computerStatusRow.ItemArray = row.ItemArray;
							nds.ComputerStatus.AddComputerStatusRow(computerStatusRow);
						}

						if (filterTicks > 0)
							rows = _networkDataSet.DeletedComputers.Select(filterExpression);
						else
							rows = _networkDataSet.DeletedComputers.Select();

						foreach (DataRow row in rows)
						{
							NetworkDataSet.DeletedComputersRow deleteComputersRow = nds.DeletedComputers.NewDeletedComputersRow();
							deleteComputersRow.ItemArray = row.ItemArray;
							nds.DeletedComputers.AddDeletedComputersRow(deleteComputersRow);
						}
					}
					finally
					{
						_dataTablesLock.ReleaseWriterLock();
					}

				}
				catch (Exception ex)
				{
					if (MaestroService.TraceLevelSwitch.TraceError)
						Trace.TraceError("PeerDiscoveryService.GetNetworkDataSet   Exception message: {0}\n", ex.Message);
				}
			}
		}  //GetNetworkDataSet

		#endregion

		#region Communication

		// Server code derived from -
		//
		//  http://msdn.microsoft.com/library/en-us/cpguide/html/cpconsocket.asp (VB)
		// and
		//  http://msdn.microsoft.com/library/en-us/dndotnet/html/UdpExample.asp (C#)

		//
		//  CloseMonitorSocket
		//
		void CloseMonitorSocket()
		{
			lock (_recvSocketLock)
			{
				if (_recvSocket != null)
				{
					_recvSocket.Close();
					_recvSocket = null;
				}
			}  //lock

		}  //CloseMonitorSocket

		//
		//  DoMonitor
		//
		void DoMonitor()
		{
			try
			{
				_recvSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

				//Bind to this local port
				IPEndPoint localEndPoint = new IPEndPoint(IPAddress.Any, _servicePort);
				_recvSocket.Bind(localEndPoint);

				//Monitor for broadcasts from all network interfaces
				EndPoint ep = localEndPoint;

				//Buffer for incoming data
				byte[] data = new byte[1024];

				//
				//  Tell the group that we are alive.
				//
				try
				{
					BroadcastCommand(FormatStatusCommand(_onlineCommand, true));
				}
				catch (Exception ex)
				{
					if (MaestroService.TraceLevelSwitch.TraceError)
						Trace.TraceError("PeerDiscoveryService.DoMonitor    Could not broadcast ONLINE.   Exception Message: {0}\n", ex.Message);
				}

				//
				//	Monitor peers coming and going
				//
				while ((!_shuttingDown) && (_recvSocket != null))
				{
					//Wait for incoming data (this is where the thread spends it's life)
					int recv = _recvSocket.ReceiveFrom(data, ref ep);

					try
					{
						IPEndPoint iPEndPoint = (IPEndPoint)ep;

						string peerIP = iPEndPoint.Address.ToString();

						//Ignore any stray messages sent from computers to which this peer is connected
						if ((peerIP != MaestroService.ComputerIpAddress) && (peerIP != ComputerUtility.NodeComputerIpAddress))
						{
							string dataIn = Encoding.ASCII.GetString(data, 0, recv);
							if (MaestroService.TraceLevelSwitch.TraceInfo)
								Trace.TraceInformation("PeerDiscoveryService.DoMonitor   From: ip: {0}\n{1}\n", peerIP, dataIn);

							if (dataIn != null && dataIn.Length > 0)
								ProcessIncomingMessage(dataIn, peerIP);
						}
					}
					catch (Exception ex)
					{
						if (MaestroService.TraceLevelSwitch.TraceError)
							Trace.TraceError("PeerDiscoveryService.DoMonitor    Error while processing incoming UDP data.   Exception Message: {0}\n", ex.Message);
					}

				} // while (!_shuttingDown)
			}
			catch (ThreadAbortException tax)
			{
				try
				{
					MaestroService.ServiceEventLog.WriteEntry("PeerDiscoveryService.DoMonitor   Peer monitoring thread is stopped due to ThreadAbortException", EventLogEntryType.Error);
				}
				catch
				{
					//Can throw "The Service.log entry is too long"
				}

				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.DoMonitor    ThreadAbortException: {0}\n", tax.Message);
			}
			catch (SocketException)
			{
				//Do not log socket exceptions; CloseMonitorSocket() causes an exception when
				//it closes the socket on the binded thread.
			}
			catch (Exception ex)
			{
				try
				{
					MaestroService.ServiceEventLog.WriteEntry(string.Format("PeerDiscoveryService.DoMonitor   Peer monitoring thread is stopped due to '{0}'", ex.Message), EventLogEntryType.Error);
				}
				catch
				{
					//Can throw "The Service.log entry is too long"
				}

				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.DoMonitor    Exception Message: {0}\n", ex.Message);
			}
			finally
			{
				CloseMonitorSocket();
				//Last word - if monitoring thread crashes, there is a chance that Maestro will keep detecting this computer
				try
				{
					BroadcastCommand(FormatStatusCommand(_offlineCommand, false));
				}
				catch (Exception ex)
				{
					if (MaestroService.TraceLevelSwitch.TraceError)
						Trace.TraceError("PeerDiscoveryService.DoMonitor    Could not broadcast OFFLINE.   Exception Message: {0}\n", ex.Message);
				}
			}

		}  //DoMonitor

		//
		//  ProcessIncomingMessage
		//
		void ProcessIncomingMessage(string inComingMessage, string srcIP)
		{
			char[] cArray1 = { '\r', '\n' };
			string[] stringArray1 = inComingMessage.Split(cArray1);

			if ( (stringArray1.Length >= 3)  &&  (stringArray1[0].IndexOf(_serviceHeader) >= 0)  &&  (stringArray1[1].IndexOf(_protocolFieldPrefix) >= 0) )
			{
				string protocolVersion = stringArray1[1].Substring(_protocolFieldPrefix.Length).Trim();

				//The time here must be UTC based or collection dates could be in the future
				DateTime timestampUTC = DateTime.MinValue;
				if (stringArray1[2].IndexOf(_dateTimeFieldPrefix) >= 0)
				{
					string dateTime = stringArray1[2].Substring(_dateTimeFieldPrefix.Length);
					timestampUTC = DateTime.Parse(dateTime).ToUniversalTime();
				}

				bool bCompatibleProtocolVersion = CompatibleProtocolVersion(protocolVersion);

				//
				//  Pass all the commands to ProcessCommand
				//
				int i = 2;
				for (; i < stringArray1.Length; i++)
				{
					//Skip comments
					if (stringArray1[i].IndexOf('#') != 0)
						break;

				}  //2nd for-loop

				for (int j = i; j < stringArray1.Length; j++)
					ProcessCommand(stringArray1[j], srcIP, protocolVersion, timestampUTC, bCompatibleProtocolVersion);

			}  //if (stringArray1.Length >= 3)

		}  //ProcessIncomingMessage

		# region CompatibleProtocolVersion

		//
		//  CompatibleProtocolVersion
		//
		bool CompatibleProtocolVersion(string protocolVersion)
		{
			//
			//  Force peer server to use the identical protocol version
			//
			bool compatible = (protocolVersion == _currentProtocolVersion);
			return compatible;

		}  //CompatibleProtocolVersion

		# endregion

		#region Commands

		//
		//  ProcessCommand
		//
		void ProcessCommand(string commandLine, string ip, string protocolVersion, DateTime timestampUTC, bool bCompatibleProtocolVersion)
		{
			string[] fields = commandLine.Split(' ');
			bool reply = false;

			if (bCompatibleProtocolVersion == true)
			{
				if ((fields.Length >= 5) && (fields[4].IndexOf("REPLY") >= 0))
					reply = true;
			}

			if (fields.Length >= 4)
			{
				string peerName = GetCommandFieldValue(fields[2], "HOST");
				if (peerName != null)
					peerName = peerName.ToUpperInvariant();
				string peerGuid = GetCommandFieldValue(fields[3], "GUID");

				//
				// Detect online peers
				//
				if (fields[0] == "STATUS" && peerName != null && peerGuid != null)
				{
					if (fields[1] == _onlineCommand && bCompatibleProtocolVersion != false)
					{
						DetectOnlinePeer(peerGuid, peerName, ip);

						//The reply is that here the peer says 'hi' right back.
						//The sleeping peer then wakes up and rejoins the discovery effort.
						if (reply)
							SendCommand(FormatStatusCommand(_onlineCommand, false), ip);
					}
					else if (fields[1] == _offlineCommand)
					{
						SetPeerOffline(peerGuid, peerName, ip);
					}

				}  // if (fields[0] == "STATUS" && peerName != null && peerGuid != null)

			}  //if (fields.Length >= 4)

		}  //ProcessCommand

		//
		//  GetCommandFieldValue
		//
		string GetCommandFieldValue(string commandField, string name)
		{
			string returnValue = null;

			string[] values = commandField.Split('=');
			if (values.Length >= 2)
			{
				string fieldName = values[0].Trim();
				if (fieldName == name)
					returnValue = values[1].Trim();
			}

			return returnValue;

		}  //GetCommandFieldValue

		//
		//  FormatStatusCommand
		//
		string FormatStatusCommand(string command, bool bReply)
		{
			string formattedCommand = string.Format("STATUS {0} HOST={1} GUID={2}", command, MaestroService.ComputerName, MaestroService.ComputerGuid);

			if (bReply)
				formattedCommand += " REPLY";

			return formattedCommand;
		}  //FormatStatusCommand

		#endregion

		#region Send to network

		//
		//  SendCommand
		//
		void SendCommand(string formattedCommand, string destHostIP)
		{
            string dateTimeFieldPrefix = _dateTimeFieldPrefix;

			//The time here must be UTC time or invalid dates can be read elsewhere
			//(e.g. dates into the future).
			DateTime currentTime = TimestampProvider.GetCurrentTimestamp();
			string dateTime = dateTimeFieldPrefix + currentTime.ToString("r");

			string formattedText = string.Format("{0}\n{1}\n{2}\n{3}\n", _serviceHeader, _protocolHeader, dateTime, formattedCommand);
			byte[] data = Encoding.ASCII.GetBytes(formattedText);

			IPAddress addr;
			addr = IPAddress.Parse(destHostIP);
			SendUdpDatagram(data, addr);

		}  //SendCommand

		//
		//  SendUdpDatagram
		//
		void SendUdpDatagram(byte[] data, IPAddress addr)
		{
			Socket sockReceive = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			try
			{
				IPEndPoint iPEndPoint = new IPEndPoint(addr, _servicePort);
				sockReceive.SendTo(data, iPEndPoint);
			}
			finally
			{
				//
				//  Explicitly close the socket 
				//
				if (sockReceive != null)
					sockReceive.Close();

			}  //finally

		}  //SendUdpDatagram

		//
		//  BroadcastCommand
		//
		void BroadcastCommand(string formattedCommand)
		{
			string dateTimeFieldPrefix = _dateTimeFieldPrefix;

			//this must be UTC as others take this go give last updated time
			DateTime currentTime = TimestampProvider.GetCurrentTimestamp();
			string dateTime = dateTimeFieldPrefix + currentTime.ToString("r");

			string formattedText = string.Format("{0}\n{1}\n{2}\n{3}\n", _serviceHeader, _protocolHeader, dateTime, formattedCommand);
			byte[] data = Encoding.ASCII.GetBytes(formattedText);

			UdpBroadcast(data);

		}  //BroadcastCommand

		//
		//  UdpBroadcast
		//
		void UdpBroadcast(byte[] data)
		{
			Socket sockReceive = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			try
			{
				//Broadcast flag must turned ON  or an exception would occur
				sockReceive.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);

				//Send the UDP datagram
				IPEndPoint iPEndPoint = new IPEndPoint(IPAddress.Broadcast, _servicePort);
				sockReceive.SendTo(data, iPEndPoint);
			}
			finally
			{
				//
				//  Explicitly close the socket 
				//
				if (sockReceive != null)
					sockReceive.Close();

			}  //finally

		}  //UdpBroadcast

		#endregion

		#endregion

		#region Handle information retrieved from other servers

		//
		//  DetectOnlinePeer
		//
		void DetectOnlinePeer(string peerGuid, string peerName, string peerIP)
		{
			try
			{
				if (MaestroService.TraceLevelSwitch.TraceInfo)
					Trace.TraceInformation("PeerDiscovery.DetectOnlinePeer  peerGuid: {0}  peerName: {1}  peerIP: {2}\n", peerGuid, peerName, peerIP);

				//Check if the computer or it's name is already known
				_dataTablesLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
				try 
				{
					NetworkDataSet.ComputersRow computerRow = _networkDataSet.Computers.FindByComputerGuid(peerGuid);
					
					if (computerRow != null)
					{
						bool updateName = computerRow.ComputerName != peerName;
						bool updateIp = computerRow.IpAddress != peerIP;

						//Update special columns if they're changed
						if (updateName || updateIp)
						{
							LockCookie cookie = _dataTablesLock.UpgradeToWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
							try
							{
								if (updateName)
									computerRow.ComputerName = peerName;
								if (updateIp)
									computerRow.IpAddress = peerIP;

								computerRow.LastUpdatedTicks = TimestampProvider.GetCurrentTimeTicks();
							}
							finally
							{
								_dataTablesLock.DowngradeFromWriterLock(ref cookie);
							}
						}
					}
				}
				finally
				{
					_dataTablesLock.ReleaseReaderLock();
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.DetectOnlinePeer   Peer: {0}   Exception Message: {1}\n", peerName, ex.Message);
			}

			//
			//  This will force an update to get the full copy of the data again
			//
			lock (_peersToDetect)
			{
				if (!_peersToDetect.Contains(peerName))
				{
					if (MaestroService.TraceLevelSwitch.TraceInfo)
						Trace.TraceInformation("PeerDiscovery.DetectOnlinePeer  Enqueuing {0} for detection\n", peerName);

					_peersToDetect.Enqueue(peerName);
				}
			}

		}  //DetectOnlinePeer

		//
		//  SetPeerOffline - remove from list, add to forget list
		//
		void SetPeerOffline(string computerGuid, string peerName, string ip)
		{
			try
			{
				if (MaestroService.TraceLevelSwitch.TraceInfo)
					Trace.TraceInformation("PeerDiscoveryService.SetPeerOffline   {0}\n", peerName);

				string peerNameUpperCase = peerName.ToUpperInvariant();

				_dataTablesLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
				try 
				{
					long nowTicks = TimestampProvider.GetCurrentTimeTicks();
					NetworkDataSet.ComputersRow computerRow = _networkDataSet.Computers.FindByComputerGuid(computerGuid);
					if (computerRow != null)
					{
						if (computerRow.IpAddress != ip)
							computerRow.IpAddress = ip;
						computerRow.Status = PeerStatus.ServiceStopped.ToString();
						computerRow.LastUpdatedTicks = nowTicks;
					}
					else
					{
						//GUID mis-match - same name, different computer
						computerRow = _networkDataSet.FindComputerByName(peerNameUpperCase);
						if (computerRow != null)
						{
							//Delete the row that will eventually be created from the broadcast
							string existingComputerGuid = computerRow.ComputerGuid;

							//Update the row created by the broadcast
							computerRow.ComputerGuid = computerGuid;
							if (computerRow.IpAddress != ip)
								computerRow.IpAddress = ip;
							computerRow.Status = PeerStatus.ServiceStopped.ToString();
							computerRow.LastUpdatedTicks = nowTicks;

							AddToDeletedComputersTable(existingComputerGuid);
						}
					}
				}
				finally
				{
					_dataTablesLock.ReleaseWriterLock();
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.SetPeerOffline   Peer: {0}   Exception Message: {1}\n", peerName, ex.Message);
			}

		}  //SetPeerOffline

		#endregion

		# region Purge active peer list

		//
		//  PurgeDeletedComputers
		//
		void PurgeDeletedComputers()
		{
			try
			{
				if (_networkDataSet.DeletedComputers.Rows.Count > 0)
				{
					DateTime now = TimestampProvider.GetCurrentTimestamp();
					string filterExpression = string.Format("LastUpdatedTicks < {0}", now.Ticks - _purgeDeletedComputersIntervalIn100NanoSeconds);

					_dataTablesLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
					try 
					{
						NetworkDataSet.DeletedComputersRow[] rows = _networkDataSet.DeletedComputers.Select(filterExpression) as NetworkDataSet.DeletedComputersRow[];
						if (rows != null)
						{
							int numberOfRows = rows.GetLength(0);
							if (numberOfRows > 0)
							{
								foreach (NetworkDataSet.DeletedComputersRow row in rows)
									row.Delete();

								_networkDataSet.DeletedComputers.AcceptChanges();
							}
						}
					}
					finally
					{
						_dataTablesLock.ReleaseWriterLock();
					}
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.PurgeDeletedComputers   Exception Message: {0}\n", ex.Message);
			}

		}  //PurgeDeletedComputers

		# endregion

		# region Peer list & status

		//
		//  DiscoverPeers
		//
		void DiscoverPeers(object source, ElapsedEventArgs eventArgs)
		{
			_refreshTimer.Enabled = false;

			try
			{
				try
				{
					//  During the first run, the computers attempt to find themselves. Increase the refresh rate
					//  in the second 'run' after all attempts to locate peers had been completed.
					//		A peer can start broadcasting at any time, on any server; "Maestro ONLINE", thus it's 
					//		better to ensure that all peers (for this server) have been contacted before "backing off".
					//  There's no PurgeDeletedComputers during the "first run" as lists aren't loaded before first
					//  peer contact is attempted.
					bool beTolerant = false;
					if (_refreshTimer.Interval < NetworkPeerRefreshInterval)
					{
						beTolerant = true;
						_refreshTimer.Interval = NetworkPeerRefreshInterval;
					}

					if (!beTolerant)
					{
						//Deleted computers are removed every 60 seconds (=6 * 10 seconds)
						if (_purgeDeletedComputersCount++ >= _maxPurgeDeletedComputersCount)
						{
							_purgeDeletedComputersCount = 0;
							PurgeDeletedComputers();
						}
					}

					//Attempt to contact the servers named in the cached computers list.
					//If no contact can be established, an attempt is made to find out the status
					//of the computer (Up, Down, ...)

					//Active peers
					QueryActivePeers();

					//Inactive peers
					QueryInactivePeers();

				}
				catch (Exception ex)
				{
					if (MaestroService.TraceLevelSwitch.TraceError)
						Trace.TraceError("PeerDiscoveryService.DiscoverPeers    Exception Message: {0}\n", ex.Message);
				}
			}  //try
			finally
			{
				//
				//  Since this timer's elapsed event handler is called repeatedly as unprocessed
				//  elapsed events in the queue are supplied, it is important to disable the event
				//  and enable it only at the end of the event handler.
				//
				// System.Threading.Timer: http://msdn2.microsoft.com/en-us/library/bk0abw5e.aspx
				// System.Timers.Timer: Elapsed event is raised on a ThreadPool thread.
				//
				lock (_shutdownSyncObject)
				{
					if (!_shuttingDown)
						_refreshTimer.Enabled = true;
				}
			}

		}  //DiscoverPeers

		//
		//  QueryActivePeers
		//
		void QueryActivePeers()
		{
			//The amount of "work" available to this method should decrease over time.
			//Get more items from the data table only when the queue gets empty.
			if (_randomizedActivePeers.Count == 0)
				LoadRandomizedPeers(_randomizedActivePeers, "Status = 'ServiceRunning'");

			bool queueAnotherThread = false;

			while ( (_randomizedActivePeers.Count > 0)  &&  (queueAnotherThread == false) )
			{
				string peerGuid = _randomizedActivePeers.Dequeue();

                lock (_queryControlList)
                {
                    PeerQueryControl pqc;
                    if (_queryControlList.TryGetValue(peerGuid, out pqc))
                    {
                        if (!pqc.QueryRunning)
						{
                            ThreadPool.QueueUserWorkItem(QueryActivePeers_Callback, pqc);

							queueAnotherThread = true;
						}
                    }
			    }  //lock _queryControlList
			}  //while

		}  //QueryActivePeers

		//
		//  QueryInactivePeers
		//
		void QueryInactivePeers()
		{
			//The amount of "work" available to this method should decrease over time.
			//Get more items from the data table only when the queue gets empty.
			if (_randomizedInactivePeers.Count == 0)
			{
				LoadRandomizedPeers(_randomizedInactivePeers, "Status <> 'ServiceRunning'");
				if (_firstQuery == true)
					_firstQuery = false;
				else
					_allowMoreThanOneThread = false;
			}

			bool queueAnotherThread = false;

			while ( (_randomizedInactivePeers.Count > 0)
					&&
					(queueAnotherThread == false || 
					(_allowMoreThanOneThread == true && _nQueryingThreads < _maximumQueryingThreadsAllowed)) //Use more that one thread but
			  	  )                                                                                              //don't use Maestro as the CPU hog
			{
				string peerGuid = _randomizedInactivePeers.Dequeue();

				//Grab the status lock before _queryControlList lock; both can be taken
				bool computerFound = false;
				_dataTablesLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
				try 
				{
					NetworkDataSet.ComputersRow computerRow = _networkDataSet.Computers.FindByComputerGuid(peerGuid);
					if (computerRow != null)
					{
						if (computerRow.Status == PeerStatus.ServiceRunning.ToString())
							computerFound = true;
					}
					else
						computerFound = true;
				}
				finally
				{
					_dataTablesLock.ReleaseReaderLock();
				}

				//
				//  If the computer's status is ServiceRunning, the computer will receive status via service status query (thread).
				//  If a DataSet is to be retrieved from a computer with a running status ("service running"), the computer's service is 
				//	already running; there's a status mis-match.
				//	Do not attempt to retrive a DataSet from computers that are known to be running the service.
				//
				if (!computerFound)
				{
				    lock (_queryControlList)
				    {
					    PeerQueryControl pqc;
                        if (_queryControlList.TryGetValue(peerGuid, out pqc))
					    {
						    if (pqc.QueryRunning == false)
						    {
							    ThreadPool.QueueUserWorkItem(QueryInactivePeers_Callback, pqc);

							    queueAnotherThread = true;

							    //The worker thread doesn't enter the code until the lock on _queryControlList has been released.
							    //Incrementing the value here is necessary because the next pass through QueryInactivePeers needs to 
							    //know the exact number of threads used (before another thread is to be used).
							    //Decrementing happens in the worker thread as the thread is about to complete running.
							    Interlocked.Increment(ref _nQueryingThreads);
						    }
					    }
					}
				}  //if (!computerFound)
			}  //while

		}  //QueryInactivePeers

		//
		//  QueryActivePeers_Callback
		//
		void QueryActivePeers_Callback(object state)
		{
			PeerQueryControl peerQueryControl = state as PeerQueryControl;
			try
			{
				peerQueryControl.QueryRunning = true;

				string peerName = null;
				string peerStatus = null;

				//Get the computer name
				//Grab the computer/status lock before _queryControlList lock; both can be taken
				_dataTablesLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
				try 
				{
					NetworkDataSet.ComputersRow computerRow = _networkDataSet.Computers.FindByComputerGuid(peerQueryControl.ComputerGuid);
					if (computerRow != null)
					{
						peerName = computerRow.ComputerName;
						peerStatus = computerRow.Status;
					}
				}
				finally
				{
					_dataTablesLock.ReleaseReaderLock();
				}

				if (peerName != null)
				{
					try
					{
						//THE CALL TO GetNetworkDataSet COULD BLOCK FOR A WHILE
						PrintManagerProxy pmProxy = new PrintManagerProxy(peerName, PrintManagerProxy.UserCredentials.CurrentUser, false);

						if (CompatibleProtocolVersion(pmProxy.ProtocolVersion))
						{
							//
							//  Server may be ONLINE or OFFLINE; 
							//		if OFFLINE 'GetNetworkDataSet' will fail 
							//		if ONLINE the server's protocol version may be different now than when last query was sent 
							//
							peerQueryControl.FilterProperties["sinceTime"] = peerQueryControl.LastQueriedTimeUTC;

							//
							//  Contact the server and attempt to get their network data set -
							//
							using(DataSet peerDataSet = pmProxy.GetNetworkDataSet(NetworkDataType.Computers, peerQueryControl.FilterProperties))
							{
								if (peerDataSet != null)
									HandleRetrievedPeerDataSet(peerDataSet, peerName, peerQueryControl);

								//This also ensures that there is an enty for the computer in the ComputerStatus table
								UpdateResponseTime(peerQueryControl.ComputerGuid);
							}
						}
						else
						{
							//Channel down; server is running
							_dataTablesLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
							try 
							{
								NetworkDataSet.ComputersRow computerRow = _networkDataSet.Computers.FindByComputerGuid(peerQueryControl.ComputerGuid);
								if (computerRow != null)
								{
									computerRow.Status = PeerStatus.ChannelDown.ToString();
									if (computerRow.ProtocolVersion != pmProxy.ProtocolVersion)
										computerRow.ProtocolVersion = pmProxy.ProtocolVersion;
									computerRow.LastUpdatedTicks = TimestampProvider.GetCurrentTimeTicks();
								}
							}
							finally
							{
								_dataTablesLock.ReleaseWriterLock();
							}
						}
					}
					catch (Exception ex)
					{
						if (MaestroService.TraceLevelSwitch.TraceError)
							Trace.TraceError("PeerDiscoveryService.QueryActivePeers_Callback    Peer = {0}   Exception Message: {1}\n", peerName, ex.Message);

						try
						{
							string newStatus = GetPeerStatus(peerName).ToString();
							if (newStatus != peerStatus)
							{
								_dataTablesLock.AcquireWriterLock(STANDARD_WRITER_LOCK_TIMEOUT);
								try 
								{
									NetworkDataSet.ComputersRow computerRow = _networkDataSet.Computers.FindByComputerGuid(peerQueryControl.ComputerGuid);
									if (computerRow != null)
									{
										computerRow.Status = newStatus;
										computerRow.LastUpdatedTicks = TimestampProvider.GetCurrentTimeTicks();
									}
								}
								finally
								{
									_dataTablesLock.ReleaseWriterLock();
								}
							}
						}
						catch (Exception ex2)
						{
							if (MaestroService.TraceLevelSwitch.TraceError)
								Trace.TraceError("PeerDiscoveryService.QueryActivePeers_Callback    Could not update the Status of {0}.   Exception Message: {1}\n", peerName, ex2.Message);
						}
					}  
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.QueryActivePeers_Callback    Catch all exceptions.   Exception Message: {0}\n", ex.Message);
			}
			finally
			{
				peerQueryControl.QueryRunning = false;
			}

		}  //QueryActivePeers_Callback

		//
		//  QueryInactivePeers_Callback
		//
		void QueryInactivePeers_Callback(object state)
		{
			PeerQueryControl peerQueryControl = state as PeerQueryControl;

			try
			{
				peerQueryControl.QueryRunning = true;

				//
				//  Get the computer name and protocol version
				//
				string peerName = null;
				string oldProtocolVersion = null;
				string oldStatus = null;
				_dataTablesLock.AcquireReaderLock(STANDARD_READER_LOCK_TIMEOUT);
				try 
				{
					NetworkDataSet.ComputersRow computerRow = _networkDataSet.Computers.FindByComputerGuid(peerQueryControl.ComputerGuid);
					if (computerRow != null)
					{
						peerName = computerRow.ComputerName;
						oldProtocolVersion = computerRow.ProtocolVersion;
						oldStatus = computerRow.Status;
					}
				}
				finally
				{
					_dataTablesLock.ReleaseReaderLock();
				}

				if (peerName != null)
				{
					bool pvUpdated = false;
					PeerStatus peerStatus = GetPeerStatusFromServiceController(peerName);
					//-----------------------------------------------------------------------------------------------------
					// if current ServiceController is unknown, trying get information from off net
					//-----------------------------------------------------------------------------------------------------
					if (peerStatus == PeerStatus.Unknown)
					{
						//
						// Ping it to determine if its on the network or not
						//
						try
						{
							Ping pingSender = new Ping();
							PingReply pingReply = pingSender.Send(peerName, PING_TIMEOUT);

							if (pingReply.Status != IPStatus.Success)
								peerStatus = PeerStatus.NetworkDisconnected;
						}
						catch (Exception ex)
						{
							if (MaestroService.TraceLevelSwitch.TraceInfo)
								Trace.TraceInformation("PeerDiscoveryService.QueryInactivePeers_Callback   Could not ping {0}.  Exception message: {1}\n", peerName, ex.Message);

							//Fall through to other methods of detecting the status (e.g. network disconnected)
						}
					}

					//-----------------------------------------------------------------------------------------------------
					// we now know that its on net and everything is OK
					// so let us try to contact maestro service
					//-----------------------------------------------------------------------------------------------------
					if (peerStatus == PeerStatus.Unknown || peerStatus == PeerStatus.ServiceRunning)
					{
						try
						{
							PrintManagerProxy pmProxy = new PrintManagerProxy(peerName, 
								PrintManagerProxy.UserCredentials.CurrentUser, false);
							pvUpdated = oldProtocolVersion != pmProxy.ProtocolVersion;
							oldProtocolVersion = pmProxy.ProtocolVersion;
							if (CompatibleProtocolVersion(oldProtocolVersion))
								peerStatus = PeerStatus.ServiceRunning;
							else
								peerStatus = PeerStatus.ChannelDown;
						}
						catch (Exception ex)
						{
							peerStatus = PeerStatus.ComputerDown;

							if (peerStatus.ToString() != oldStatus)
							{
								if (MaestroService.TraceLevelSwitch.TraceError)
									Trace.TraceError("PeerDiscoveryService.QueryInactivePeers_Callback   Could not contact {0}.  Exception message: {1}\n", peerName, ex.Message);
							}
						}
					}
					//-----------------------------------------------------------------------------------------------------
					// update protocol version and status if changed
					//-----------------------------------------------------------------------------------------------------
					bool statusUpdated = oldStatus != peerStatus.ToString();
					if (pvUpdated || statusUpdated)
					{
						_dataTablesLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
						try 
						{
							NetworkDataSet.ComputersRow computerRow = _networkDataSet.Computers.FindByComputerGuid(peerQueryControl.ComputerGuid);
							if (computerRow != null)
							{
								if (pvUpdated)
									computerRow.ProtocolVersion = oldProtocolVersion;
								if (statusUpdated)
									computerRow.Status = peerStatus.ToString();
								computerRow.LastUpdatedTicks = TimestampProvider.GetCurrentTimeTicks();
							}
						}
						finally
						{
							_dataTablesLock.ReleaseWriterLock();
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.QueryInactivePeers_Callback   Exception message: {0}\n", ex.Message);
			}
			finally
			{
				peerQueryControl.QueryRunning = false;
				Interlocked.Decrement(ref _nQueryingThreads);
			}

		}  //QueryInactivePeers_Callback

		//
		//  HandleServerNameMixup
		//
		void HandleServerNameMixup(NetworkDataSet nds, string peerName, PeerQueryControl peerQueryControl)
		{
			if (MaestroService.TraceLevelSwitch.TraceInfo)
				Trace.TraceInformation("PeerDiscoveryService.HandleServerNameMixup  peerName: {0}\n", peerName);

			//
			//  the remote machine thinks that it is
			//  called by a different name according to
			//  the information in its records
			//
			if (nds.Computers.Count > 0)
			{
				//
				//  first computers row could be the server
				//  we were looking for but with a different
				//  name
				//
				NetworkDataSet.ComputersRow computersRow = nds.Computers.Rows[0] as NetworkDataSet.ComputersRow;
					
				//
				//  delete any records for that server
				//
				if (peerQueryControl.ComputerGuid != null && peerQueryControl.ComputerGuid.Length > 0)
				{
					RemoveComputer(peerQueryControl.ComputerGuid);
				}

				if (MaestroService.TraceLevelSwitch.TraceInfo)
					Trace.TraceInformation("PeerDiscoveryService.HandleServerNameMixup  Will attempt to detect peer: {0}\n", computersRow.ComputerName);

				DetectOnlinePeer(computersRow.ComputerGuid, computersRow.ComputerName, computersRow.IpAddress);
			}

		}  //HandleServerNameMixup

		//
		//  HandleRetrievedPeerDataSet
		//
		void HandleRetrievedPeerDataSet(DataSet dataSet, string peerName, PeerQueryControl peerQueryControl)
		{
			//
			//Auto-=discovered computers are passed along to the 'remote' computer, which
			// in turn returns these computers as information about "new" peers.
			// 
			// Reject auto-discovered computers
			//
			try
			{
				NetworkDataSet nds = NetworkDataSet.Obtain();
				try
				{
					nds.MergeExternal(dataSet);

					//
					//  Check if server thinks that its name
					//  is different from the one that we expected
					//
					bool serverNameMixup = false;
					if (nds.ExtendedProperties.Contains("ServerNameMixup"))
						serverNameMixup = nds.ExtendedProperties["ServerNameMixup"].ToString() == "true";

					//
					//  remote machine thinks that it is called
					//  by a different name
					//
					if (serverNameMixup == true)
					{
						HandleServerNameMixup(nds, peerName, peerQueryControl);
					}
					else
					{
						//
						//  This information from this computer is
						//  current to the time
						//
						Monitor.Enter(this);
						try
						{
							DateTime lastUpdatedTimeUtc = DateTime.FromBinary(long.Parse(nds.ExtendedProperties["LastUpdatedTimeUTC"].ToString()));
							peerQueryControl.LastQueriedTimeUTC = lastUpdatedTimeUtc;

							//-------------------------------------------------------------------------
							//  Used a few times below... can't set till finished enumerating nds
							//-------------------------------------------------------------------------
							NetworkDataSet.ComputersRow nodeComputersRow = null;

							//-------------------------------------------------------------------------
							//   Don't replace any existing computer - merge
							//-------------------------------------------------------------------------
							StringCollection newComputerCollection = new StringCollection();

							foreach (NetworkDataSet.ComputersRow computersRow in nds.Computers.Rows)
							{
								//--------------------------------------------------------------------
								//  Evaluate most recent setting version and corresponding database 
								//  connection
								//--------------------------------------------------------------------
								if ((!Convert.IsDBNull(computersRow["SettingsVersion"])) && (!Convert.IsDBNull(computersRow["DatabaseConnection"])))
								{
									if ((nodeComputersRow == null) || (computersRow.SettingsVersion > nodeComputersRow.SettingsVersion))
										nodeComputersRow = computersRow;
									else if (computersRow.SettingsVersion == nodeComputersRow.SettingsVersion)
									{
										//
										//  Use computer name as a way to break the tie;
										//  ALPHA[smaller-name] ... ZULU
										//
										if (nodeComputersRow.ComputerName.CompareTo(computersRow.ComputerName) <= 0)
											nodeComputersRow = computersRow;
									}
								}

								//----------------- done evaluating settings for new source -------------

								if (computersRow.ComputerGuid == MaestroService.ComputerGuid || computersRow.ComputerGuid == _localNodeComputerGuid)
								{
									//Don't update root or node entry unless it could be a different computer
									//with the same GUID; should never happen.
								}
								else if (computersRow.ComputerGuid == peerQueryControl.ComputerGuid || computersRow.ComputerName == peerName)
								{
									//  Computer we expected; may have switched from standalone server
									//  to server in a cluster.

									//  If computer is the cluster resource, the DB-connection was updated above

									//  Delete the computer from the switched to cluster.
									//  Also remove inactive nodes (watch out for circular reference - the cluster resource
									//		appears to also be a node; that must be ignored.)
									bool removeNode = false;
									if (ComputerUtility.IsClustered() && MaestroService.ClusterGuid != null && !computersRow.IsClusterGuidNull())
										removeNode = computersRow.ClusterGuid == MaestroService.ClusterGuid;

									if (removeNode)
									{
										RemoveComputer(computersRow.ComputerGuid);
									}
									else
									{
										//This computer's identification may have changed over time; give it ab entry for the earlier GUID
										if (peerQueryControl.ComputerGuid.Length == 0 || peerQueryControl.ComputerGuid != computersRow.ComputerGuid)
										{
											//The old cache is removed below (ClearOldCaches); 
											if (peerQueryControl.ComputerGuid.Length > 0)
												RemoveComputer(peerQueryControl.ComputerGuid);

											lock (_queryControlList)
											{
												peerQueryControl.ComputerGuid = computersRow.ComputerGuid;
												_queryControlList[computersRow.ComputerGuid] = peerQueryControl;
											}
										}

										//  Update the computers row with most recent data for it.
										//  Fixes the same IpAddress problem
										_dataTablesLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
										try 
										{
											computersRow.LastUpdatedTicks = TimestampProvider.GetCurrentTimeTicks();
											_networkDataSet.Computers.LoadDataRow(computersRow.ItemArray, LoadOption.Upsert);
										}
										finally
										{
											_dataTablesLock.ReleaseWriterLock();
										}

										//	Remove inactive computers that were previously found as they're now part of a cluster
										//	If the cluster info is null, it means that the computer is not (no longer?) a member of a cluster
										if (!computersRow.IsClusterGuidNull() && !computersRow.IsClusterInfoNull())
										{
											if (computersRow.ClusterGuid == computersRow.ComputerGuid)   //Resource row
											{
												List<string> clusterNodeNames = GetClusterNodeNames(computersRow.ClusterInfo);
												if (clusterNodeNames.Count > 0)
												{
													List<string> removeComputerGuids = new List<string>();

													_dataTablesLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
													try
													{
														foreach (string nodeName in clusterNodeNames)
														{
															if (MaestroService.TraceLevelSwitch.TraceInfo)
																Trace.TraceInformation("PeerDiscoveryService.HandleRetrievedPeerDataSet   cluster node '{0}' found in the cluster '{1}'\\n", nodeName, computersRow.ComputerName);

															NetworkDataSet.ComputersRow clusterNode = _networkDataSet.FindComputerByName(nodeName);
															if (clusterNode != null)
															{
																if (MaestroService.TraceLevelSwitch.TraceInfo)
																	Trace.TraceInformation("PeerDiscoveryService.HandleRetrievedPeerDataSet   Removing '{0}' because the node is now part of the cluster '{1}'\n", clusterNode.ComputerName, computersRow.ComputerName);
																removeComputerGuids.Add(clusterNode.ComputerGuid);
															}
														}
													}
													finally
													{
														_dataTablesLock.ReleaseWriterLock();
													}

													if (removeComputerGuids.Count > 0)
													{
														foreach (string removeComputerGuid in removeComputerGuids)
															RemoveComputer(removeComputerGuid);
													}
												}
											}  //if resource row
										}  //is cluster

									}  //new computerguid for this computername
								}  //computer we expected
								else
								{
									//List will be used below
									bool removeNode = false;
									if (ComputerUtility.IsClustered() && MaestroService.ClusterGuid != null && !computersRow.IsClusterGuidNull())
										removeNode = MaestroService.ClusterGuid == computersRow.ClusterGuid;

									if (!removeNode)
									{
										//  Computer wasn't the one we expected - handle it normally
										_dataTablesLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
										try 
										{
											NetworkDataSet.ComputersRow foundComputer = _networkDataSet.Computers.FindByComputerGuid(computersRow.ComputerGuid);

											//  If they didn't have this computer already
											if (foundComputer == null)
											{
												//    Is it known by it's name?
												foundComputer = _networkDataSet.FindComputerByName(computersRow.ComputerName);
												if (foundComputer == null)
												{
													//check to see if the peer is in the potential peers list
													string key = computersRow.ComputerName;

													newComputerCollection.Add(key);
												}
											}
										}
										finally
										{
											_dataTablesLock.ReleaseWriterLock();
										}
									}
								}
							}  //foreach computerrow

							//
							//  Update database connection for the entire computer bank with 
							//  the most recent information - computer with most recent 
							//  database connection is responsible for this data and is
							//  always communicated
							//
							if ((nodeComputersRow != null) && (nodeComputersRow.ComputerGuid != MaestroService.ComputerGuid))
							{
								//  Do not set the peer DB connection if 'it' is a node
								if ( (nodeComputersRow.DatabaseConnection != null) && (nodeComputersRow.DatabaseConnection.Length > 0) )
									MaestroService.maestroSettings.SetDatabaseConnection(nodeComputersRow.ComputerName, nodeComputersRow.DatabaseConnection, nodeComputersRow.SettingsVersion);
							}

							//
							//  If we actually added any computers to our list
							//
							if (newComputerCollection.Count > 0)
								DetectPeers(newComputerCollection);

						}
						finally
						{
							Monitor.Exit(this);
						}

					}  //else serverNameMixup
				}
				finally
				{
					NetworkDataSet.Release(nds);
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.HandleRetrievedPeerDataSet    Exception Message: {0}\n", ex.Message);
			}

		}  //HandleRetrievedPeerDataSet

		//
		//  UpdateResponseTime
		//
		void UpdateResponseTime(string computerGuid)
		{
			try
			{
				_dataTablesLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
				try
				{
					bool addRow = false;
					NetworkDataSet.ComputerStatusRow csRow = _networkDataSet.ComputerStatus.FindByComputerGuid(computerGuid);
					if (csRow == null)
					{
						csRow = _networkDataSet.ComputerStatus.NewComputerStatusRow();
						csRow.ComputerGuid = computerGuid;
						addRow = true;
					}

					DateTime now = TimestampProvider.GetCurrentTimestamp();

					csRow.LastResponseTimeUTC = now;
					csRow.LastUpdatedTicks = now.Ticks;

					if (addRow == true)
						_networkDataSet.ComputerStatus.AddComputerStatusRow(csRow);
				}
				finally
				{
					_dataTablesLock.ReleaseWriterLock();
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.UpdateResponseTime    Exception Message: {0}\n", ex.Message);
			}

		}  //UpdateResponseTime

		//
		//  RemoveComputer
		//
		void RemoveComputer(string computerGuid)
		{
			lock (_queryControlList)
			{
			    if (_queryControlList.ContainsKey(computerGuid))
			        _queryControlList.Remove(computerGuid);
			}

			try
			{
				_dataTablesLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
				try 
				{
					try
					{
						bool alreadyAddedToDeletedTable = false;

						NetworkDataSet.ComputersRow computersRow = _networkDataSet.Computers.FindByComputerGuid(computerGuid);
						if (computersRow != null)
						{
							AddToDeletedComputersTable(computerGuid);
							alreadyAddedToDeletedTable = true;
							_networkDataSet.Computers.RemoveComputersRow(computersRow);
						}

						NetworkDataSet.ComputerStatusRow computerStatusRow = _networkDataSet.ComputerStatus.FindByComputerGuid(computerGuid);
						if (computerStatusRow != null)
						{
							if (!alreadyAddedToDeletedTable)
								AddToDeletedComputersTable(computerGuid);

							_networkDataSet.ComputerStatus.RemoveComputerStatusRow(computerStatusRow);
						}
					}
					catch (Exception ex)
					{
						if (MaestroService.TraceLevelSwitch.TraceError)
							Trace.TraceError("PeerDiscoveryService.RemoveComputer   GUID: {0}    Exception Message: {1}\n", computerGuid, ex.Message);
					}
				}
				finally
				{
					_dataTablesLock.ReleaseWriterLock();
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.RemoveComputer   Failed to acquire lock.   GUID: {0}    Exception Message: {1}\n", computerGuid, ex.Message);
			}

		}  //RemoveComputer

		//
		//  GetPeerStatus - is maestro service up?
		//
		PeerStatus GetPeerStatus(string hostName)
		{
			PeerStatus peerStatus = PeerStatus.ComputerDown;
			try
			{
				//Try to contact the computer
				Ping pingSender = new Ping();
				PingReply pingReply = pingSender.Send(hostName, PING_TIMEOUT);

				if (pingReply.Status == IPStatus.Success)
				{
					//Contacted the computer; is it running the Maestro service?
					PeerStatus computerStatus = GetPeerStatusFromServiceController(hostName);
					switch (computerStatus)
					{
						case PeerStatus.Unknown:
						case PeerStatus.ServiceRunning:
							break;
						default:
							peerStatus = computerStatus;
							break;
					}
				}
				else
					peerStatus = PeerStatus.NetworkDisconnected;
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceInfo)
					Trace.TraceInformation("PeerDiscoveryService.GetPeerStatus    Attempt to contact the {0} failed.  Exception Message: {1}\n", hostName, ex.Message);

				//Fall through to returning ComputerDown
			}

			return peerStatus;

		}  //GetPeerStatus

		//
		//  GetPeerStatusFromServiceController
		//
		PeerStatus GetPeerStatusFromServiceController(string hostName)
		{
			PeerStatus peerStatus = PeerStatus.Unknown;	//Safer to check if we know of the service before declaring the computer down

			//Investigate the status of the service on the peer computer
			try
			{
				ServiceController service = new ServiceController(Identity.Service.Name, hostName);
				if (service != null)
				{
					try
					{
						switch (service.Status)
						{
							case ServiceControllerStatus.Running:
								peerStatus = PeerStatus.ServiceRunning;
								break;
							case ServiceControllerStatus.StartPending:
								peerStatus = PeerStatus.ServiceStartPending;
								break;
							case ServiceControllerStatus.Stopped:
								peerStatus = PeerStatus.ServiceStopped;
								break;
							case ServiceControllerStatus.StopPending:
								peerStatus = PeerStatus.ServiceStopPending;
								break;
							case ServiceControllerStatus.ContinuePending:
							case ServiceControllerStatus.PausePending:
							case ServiceControllerStatus.Paused:
								peerStatus = PeerStatus.Maintenance;
								break;
							default:
								if (MaestroService.TraceLevelSwitch.TraceWarning)
									Trace.TraceWarning("PeerDiscoveryService.GetPeerStatusFromServiceController  Unknown service.Status: {0}\n", service.Status.ToString());
								break;
						}
					}
					catch (InvalidOperationException)
					{
						//Service (de)installation may effect the computer availability - Maintenance.
						ServiceController[] services = ServiceController.GetServices(hostName);
						if (services.Length > 0)
							peerStatus = PeerStatus.ComputerUp;
					}
				}
				else
				{
					peerStatus = PeerStatus.ComputerUp;				
				}
			}
			catch (Exception ex)
			{
				//Another option would be to scan the HKLM of the peer
				if (MaestroService.TraceLevelSwitch.TraceInfo)
					Trace.TraceInformation("PeerDiscoveryService.GetPeerStatusFromServiceController   ServiceController failed.   Exception: {0}\n", ex.Message);
			}

			return peerStatus;

		}  //GetPeerStatusFromServiceController

		//
		//  AddToDeletedComputersTable
		//
		void AddToDeletedComputersTable(string peerGuid)
		{
			NetworkDataSet.DeletedComputersRow dcRow = _networkDataSet.DeletedComputers.FindByComputerGuid(peerGuid);
			if (dcRow != null)
			{
				dcRow.LastUpdatedTicks = TimestampProvider.GetCurrentTimeTicks();
			}
			else
			{
				NetworkDataSet.DeletedComputersRow newDcRow = _networkDataSet.DeletedComputers.NewDeletedComputersRow();
				newDcRow.ComputerGuid = peerGuid;
				newDcRow.LastUpdatedTicks = TimestampProvider.GetCurrentTimeTicks();
				_networkDataSet.DeletedComputers.AddDeletedComputersRow(newDcRow);
			}

		}  //AddToDeletedComputersTable

		//
		//  LoadRandomizedPeers - Active and inactive list
		//
		void LoadRandomizedPeers(Queue<string> randomizedPeers, string filterExpression)
		{
			//Loading a Queue with randomized peers. 
			//The servers are obtained from _networkDataset.
			//Array based randomization.  Depends on peers being listed relatively close to the top of the 
			//table in which they are listed. Otherwise the order in which the servers are contacted
			//is basically sequentual (with random start positions).

			try
			{
				int computerCount = 0;
				string[] peerGuids = null;

				//Extract from _networkDataSet to string[]
				_dataTablesLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
				try 
				{
					NetworkDataSet.ComputersRow[] rows = _networkDataSet.Computers.Select(filterExpression) as NetworkDataSet.ComputersRow[];
					computerCount = rows.Length;
					if (computerCount > 0)
					{
						peerGuids = new string[computerCount];
						for (int i = 0; i < computerCount; i++)
							peerGuids[i] = rows[i].ComputerGuid;
					}
				}
				finally
				{
					_dataTablesLock.ReleaseWriterLock();
				}

				//Set up the Queue
				if ( (peerGuids != null) && (computerCount > 3) ) //3 is an arbitrary "this is worth the effort" number to randomize
				{
					//Sequence to randomize
					int[] sequence = new int[computerCount];

					//Fill it
					int i;
					for (i = 0; i < computerCount; i++)
						sequence[i] = i;

					//Randomize it (Knuth shuffle).
					Random randomNumber = new Random();
					for (i = 0; i < computerCount; i++)
					{
						int sequenceFromI = randomNumber.Next(computerCount - i) + i;

						int temp = sequence[i];
						sequence[i] = sequence[sequenceFromI];
						sequence[sequenceFromI] = temp;
					}

					//Use the result as an index into the peerList
					for (i = 0; i < computerCount; i++)
					{
						string randomizedPeerGuid = peerGuids[sequence[i]];

						//  Don't contact self
						if (randomizedPeerGuid != MaestroService.ComputerGuid)
							randomizedPeers.Enqueue(randomizedPeerGuid);

					}  //for

				}
				else if (computerCount > 0)
				{
					for (int i = 0; i < computerCount; i++)
					{
						string guid = peerGuids[i];
						if (guid != MaestroService.ComputerGuid)
							randomizedPeers.Enqueue(guid);
					}
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.LoadRandomizedPeers   Exception message: {0}\n", ex.Message);
			}

		}  //LoadRandomizedPeers

		#endregion

		#region Local computer

		//
		//  RefreshLocalComputerInformation
		//
		void RefreshLocalComputerInformation()
		{
			try
			{
				//Computer description (can change from Systen Panel > Settings > Computer description)
				string localComputerDescription = GetLocalComputerDescription();
				if (localComputerDescription != _localComputerDescription)
				{
					_localComputerDescription = localComputerDescription;

					_dataTablesLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
					try 
					{
						NetworkDataSet.ComputersRow computersRow = _networkDataSet.Computers.FindByComputerGuid(MaestroService.ComputerGuid);
						if (computersRow != null)
						{
							computersRow.Comment = _localComputerDescription;
							computersRow.LastUpdatedTicks = TimestampProvider.GetCurrentTimeTicks();
						}
					}
					finally
					{
						_dataTablesLock.ReleaseWriterLock();
					}
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.RefreshLocalComputerInformation   Exception message: {0}\n", ex.Message);
			}

		}  //RefreshLocalComputerInformation

		//
		//  GetLocalComputerDescription
		//
		string GetLocalComputerDescription()
		{
			string description = "";
			try
			{
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\lanmanserver\parameters"))
				{
					object val = key.GetValue("srvcomment");
					if (val != null)
						description = val.ToString();
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.GetLocalComputerDescription   Exception message: {0}\n", ex.Message);
			}

			return description;

		}  //GetLocalComputerDescription

		//
		//  RefreshClusterInfo
		//
		void RefreshClusterInfo()
		{
			try
			{
				if (_currentClusterInfo != null)
				{
					string clusterInfo = GetClusterInfo();
					if ( (clusterInfo != null)  &&  (clusterInfo != _currentClusterInfo) )
					{
						_currentClusterInfo = clusterInfo;

						_dataTablesLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
						try 
						{
							NetworkDataSet.ComputersRow computersRow = _networkDataSet.Computers.FindByComputerGuid(MaestroService.ComputerGuid);
							if (computersRow != null)
							{
								computersRow.ClusterInfo = _currentClusterInfo;
								computersRow.LastUpdatedTicks = TimestampProvider.GetCurrentTimeTicks();
							}
						}
						finally
						{
							_dataTablesLock.ReleaseWriterLock();
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.RefreshClusterInfo   Exception message: {0}\n", ex.Message);
			}

		}  //RefreshClusterInfo

		//
		//  GetClusterInfo
		//
		string GetClusterInfo()
		{
			string clusterInfo = null;
			try
			{
				MaestroServiceResource res = ClusterHelper.GetOnlineResource();
				if (res != null)
				{
					ReadOnlyCollection<ClusterNode> clusterNodes = ClusterHelper.GetNodes();
					if (clusterNodes != null)
					{
						XmlDocument clusterInfoDoc = new XmlDocument();
						XmlDeclaration xmldecl = clusterInfoDoc.CreateXmlDeclaration("1.0", "utf-8", null);
						clusterInfoDoc.AppendChild(xmldecl);

                        // Add Cluster element
						XmlElement clusterEle = clusterInfoDoc.CreateElement("Cluster");
						clusterEle.SetAttribute("Name", ClusterHelper.ClusterName());
						clusterEle.SetAttribute("Status", "Online");
						clusterEle.SetAttribute("ActiveNode", res.OwnerNode.Name);
						clusterInfoDoc.AppendChild(clusterEle);
						
						// Add Nodes child element
						XmlElement nodesEle = clusterInfoDoc.CreateElement("Nodes");
						clusterEle.AppendChild(nodesEle);
						foreach (ClusterNode node in clusterNodes)
						{
						    XmlElement nodeEle = clusterInfoDoc.CreateElement("Node");
						    nodeEle.SetAttribute("Name", node.Name);
						    string nodeStatus = "Up";
						    if (node.State == ClusterNodeState.Down)
						    {
						        nodeStatus = "Down";
						    }
						    nodeEle.SetAttribute("Status", nodeStatus);
						    nodesEle.AppendChild(nodeEle);
						}
						
						clusterInfo = clusterInfoDoc.OuterXml;
					}
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.GetClusterInfo    Exception message: {0}\n", ex.Message);
			}
			return clusterInfo;

		}  //GetClusterInfo

		//
		//  GetClusterNodeNames - all nodes as named
		//
		List<string> GetClusterNodeNames(string xmlClusterInfo)
		{
			List<string> names = new List<string>();
			try
			{
				using (StringReader sr = new StringReader(xmlClusterInfo))
				{
					XPathDocument doc = new XPathDocument(sr);
					XPathNavigator nav = doc.CreateNavigator();
					nav.MoveToRoot();
					while (nav.MoveToFollowing("Nodes", ""))
					{
						while (nav.MoveToFollowing("Node", ""))
						{
							if (nav.MoveToAttribute("Name", ""))
							{
								names.Add(nav.InnerXml);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.GetClusterNodeNames    Exception message: {0}\n", ex.Message);
			}

			return names;

		}  //GetClusterNodeNames

		# endregion

		#region Previously cached peer detection

		//
		//  DoIpDetection
		//
		void DoIpDetection()
		{
			try
			{
				//Get a copy of all computer names
				string[] computerNames = new string[_previousPeersIpList.Count];
				_previousPeersIpList.Keys.CopyTo(computerNames, 0);

				IPAddress[] ipAddresses;

				foreach (string computerName in computerNames)
				{
					if (_shuttingDown)
						break;

					//
					//  Get the IP address for the server using DNS
					//    If DNS information is out of date, one bad name 
					//    can cause a lot of delay here
					//
					try
					{
						ipAddresses = System.Net.Dns.GetHostAddresses(computerName);
						_previousPeersIpList[computerName] = ipAddresses[0].ToString();
					}
					catch
					{
						if (MaestroService.TraceLevelSwitch.TraceInfo)
							Trace.TraceInformation("PeerDiscoveryService.DoIpDetection  Could not look up IP address for {0}\n", computerName);
					}
				}

				//
				//  Check if we still need the extra data structure now
				//  and if we can remove it - list is for initial start up
				//  only, no need to update frequently
				//
				if (!_shuttingDown)
				{

					_dataTablesLock.AcquireWriterLock(STANDARD_READER_LOCK_TIMEOUT);
					try 
					{
						long lastUpdatedTicks = TimestampProvider.GetCurrentTimeTicks();

						foreach (NetworkDataSet.ComputersRow computersRow in _networkDataSet.Computers.Rows)
						{
							if (computersRow.IpAddress.Length == 0)
							{
								string hostAddress;
								if (_previousPeersIpList.TryGetValue(computersRow.ComputerName, out hostAddress))
								{
									if (hostAddress.Length > 0)
									{
										computersRow.IpAddress = hostAddress;
										computersRow.LastUpdatedTicks = lastUpdatedTicks;
									}
								}
							}
						}
						_previousPeersIpList = null;
					}
					finally
					{
						_dataTablesLock.ReleaseWriterLock();
					}

				}  //!_shuttingDown
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
					Trace.TraceError("PeerDiscoveryService.DoIpDetection   Exception Message: {0}\n", ex.Message);
			}

		}  //DoIpDetection

		#endregion

		#region Fields

		/// <summary>
		///  Peer service is listening on this port.
		/// </summary>
		int	_servicePort;

		/// <summary>
		/// Characteristic string that will be searched for in the first line of received broadcasts
		/// </summary>
		string _serviceHeader;

		/// <summary>
		/// Protocol version; only hosts with the same version can trade computer names and other servers
		/// </summary>
		string _currentProtocolVersion;

		/// <summary>
		/// Characteristic string that appears in the broadcast UDP datagrams;
		///		is always [prefix][protocol version]
		/// </summary>
		string _protocolHeader;

		/// <summary>
		/// The GUID that each computer has when operating outside of a cluster may be used as the
		/// unique identifier of a computer (or the cluster it belongs to). GUID can not be used to
		/// checked against because peers that are nodes cannot return their "real" guid.
		/// </summary>
		string _localNodeComputerGuid;

		/// <summary>
		/// Cluster information needs to be periodically checked & updated  
		/// </summary>
		string _currentClusterInfo;

		//
		//  _maximumQueryingThreadsAllowed & _nQueryingThreads
		//
		//  If PeerDiscoveryService receives lots of requests all at one
		//  time it can start behaving as if it was doing a denial-of-service attack
		//  to itself and other machines and it can cause the machine to stop paying
		//  attention to Ctrl-C and login requests.  By limiting the number of connections
		//  that can be active at one time, PeerDiscoveryService can avoid these problems.
		//

		/// <summary>
		/// Maximum number querying threads allowed.
		/// </summary>
		int _maximumQueryingThreadsAllowed;
		
		/// <summary>
		/// Number of querying threads running currently
		/// </summary>
		int _nQueryingThreads;

		readonly string _computersSinceTimeKey;
		readonly string _computersLastUpdatedTimeUtcKey;

		readonly string _computerStatusSinceTimeKey;
		readonly string _computerStatusLastUpdatedTimeUtcKey;

		readonly string _deletedComputersSinceTimeKey;
		readonly string _deletedComputersLastUpdatedTimeUtcKey;

		/// <summary>
		/// Called every 10 seconds (6x10): every 60 seconds
		/// </summary>
		int _purgeDeletedComputersCount;

		/// <summary>
		/// Number of refresh intervals between purges of deleted computers
		/// </summary>
		const int _maxPurgeDeletedComputersCount = 6;

        /// <summary>
        /// Lock timeout for maintaining object integrity while reading
        /// </summary>
        const int STANDARD_READER_LOCK_TIMEOUT = 5000;

        /// <summary>
        /// Lock timeout for maintaining object integrity while writing
        /// </summary>
        const int STANDARD_WRITER_LOCK_TIMEOUT = 5000;

        /// <summary>
        /// Timeout for ping (maestro service contact attempt)
        /// </summary>
		const int PING_TIMEOUT=2000; //ms

		/// <summary>
		/// Thread that manages incoming data
		/// </summary>
		Thread _threadPeerMonitor;

		/// <summary>
		/// Socket on which we listen to peer broadcasts
		/// </summary>
		Socket _recvSocket;
		readonly object _recvSocketLock = new object();

		/// <summary>
		/// State variable to manage shutdown.
		/// </summary>
		volatile bool _shuttingDown;

		/// <summary>
		/// Peer name list, peer GUID equivalent and the connection settings for each peer
		/// </summary>
		NetworkDataSet _networkDataSet = new NetworkDataSet();

		/// <summary>
		/// The _networkDataSet is an object shared across all threads. To manage its integrity
		/// a ReaderWriterLock is used. Use long timeouts to avoid having to deal with timeouts.
		/// </summary>
		ReaderWriterLock _dataTablesLock = new ReaderWriterLock();

		/// <summary>
		/// List of computers to query
		/// </summary>
        Dictionary<string, PeerQueryControl> _queryControlList = new Dictionary<string, PeerQueryControl>();

		/// <summary>
		/// Random list of peers that are in the DiscoveredComputers but not in the ComputersStatus table
		/// </summary>
		Queue<string> _randomizedActivePeers = new Queue<string>();
		Queue<string> _randomizedInactivePeers = new Queue<string>();		//Could be a "lot" of computers; not yet required

		/// <summary>
		/// Number of 100-nanosecond intervals from current time; purge deleted computers that have been deleted
		/// for longer than this (two minutes).
		/// </summary>
		long _purgeDeletedComputersIntervalIn100NanoSeconds = 1200000000;

		/// <summary>
		/// Local computer's description
		/// </summary>
		string _localComputerDescription;

		//
		// NetworkPeerRefreshInterval - time between network queries
		//
		/// <summary>
		/// Refresh list of logged on client computers every 10 seconds
		/// </summary>
		/// <remarks>Interval between each time we ping peers</remarks>
		const int NetworkPeerRefreshInterval = 10000; //ms

		/// <summary>
		/// Time after Maestro's first startup in ms until first peer flurry of activity.
		/// </summary>
		const int InitialNetworkPeerRefreshInterval = 500; //ms

        /// <summary>
        /// Timer used to discover peers
        /// </summary>
        private System.Timers.Timer _refreshTimer;

		/// <summary>
		/// Thread to get the IP addresses of cached peers - All the cached peers get their IP addresses
		/// determines (a one time operation).
		/// </summary>
		Thread _ipDetectionThread;

		/// <summary>
		/// IP addresses of peers previously detected.
		/// </summary>
		Dictionary<string, string> _previousPeersIpList;

		/// <summary>
		/// First time _randomizedPeers is about to be used
		/// </summary>
		bool _firstQuery = true;

		/// <summary>
		/// During the first round of contacting peers as many threads as available are used (ending at maximum 50%
		/// of worker threads). During later rounds the thead count is limited to one thread.
		/// </summary>
		bool _allowMoreThanOneThread = true;

        /// <summary>
        /// Thread for general periodic maintenance
        /// </summary>
        Thread              _generalMaintenanceThread;

		int _taskCounter5 = 0;
		int _taskCounter10 = 0;

		//Asynchronous access object lock
		object _shutdownSyncObject = new object();

		#endregion

	} // PeerDiscoveryService
} // namespace Maestro.Service
