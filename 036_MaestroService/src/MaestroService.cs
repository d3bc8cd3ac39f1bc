/*
 * Runs the product's Windows service. OnStart resolves this machine's identity with cluster
 * awareness, then builds the shared components in dependency order. It registers TCP and IPC
 * remoting channels that expose PrintManagerService, starts peer discovery and data collection,
 * and raises router event 1; OnStop tears all this down and raises event 2. Most components live
 * in static fields with static accessors, so other classes in the assembly reach them without a
 * service reference. A background thread waits for either shutdown or a restart request, which is
 * signaled when MaestroSettings reports a changed database connection; on a restart request it
 * launches the service executable with "/restart". A passive cluster node skips all of this and
 * asks itself to stop.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels.Ipc;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using EventSystem.Router;
using Maestro.Library;
using Maestro.Library.Networking;
using Maestro.Clustering;
using DriverAutomationLibrary;
using BtSystem.Support.Diagnostics;
using DriverInteropLibrary;

namespace Maestro.Service
{
    public class MaestroService : ServiceBase
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Set by the constructor. ServiceEventLog dereferences it, so that accessor throws if no
        /// service object has been constructed.
        /// </summary>
        private static MaestroService _instance;
        /// <summary>
        /// Created in OnStart, and only on an active node. Code that tests TraceLevelSwitch before
        /// then, or on a passive node, gets null.
        /// </summary>
        private static System.Diagnostics.TraceSwitch _serviceTraceLevelSwitch;
        private static BooleanSwitch _serviceDiagnosticsSwitch;

        private TcpAuthentication _tcpAuthentication;
        private TcpChannel _tcpChannel;
        private IpcChannel _ipcChannel;

        private static string computerName;
        private static string computerGuid;
        private static string computerIpAddress;
        private static byte[] computerEventXml;
        private static string peerCacheConnectionString;
        private static string clusterGuid;

        /// <summary>
        /// These internal static components are created in OnStart and read directly by other
        /// classes; on a passive node they stay null.
        /// </summary>
        internal static NetworkDataSetBuffer networkDataSetBuffer;
        internal static EventsTable _eventsTable;
        internal static PeerDiscoveryService serviceMonitor;
        internal static PrintOverseer printOverseer;
        internal static NetworkDataManager networkDataManager;
        internal static EventRouter globalEventRouter;
        internal static MaestroSettings maestroSettings;
        private static EventConfigurationUpdater eventConfigurationUpdater;
        private static TextWriterTraceListener _serviceDiagInfoListener;

        /// <summary>
        /// Auto-reset events consumed by RestartServiceRequestMonitor: ConnectionStringHasChanged
        /// sets the restart one, and OnStop sets the shutdown one.
        /// </summary>
        private AutoResetEvent _serviceRestartReuqestEvent = new AutoResetEvent(false);
        private AutoResetEvent _shutdownEvent = new AutoResetEvent(false);
        private Thread _threadRestartService;
        /// <summary>
        /// Set by InitializeComputerIdentity when another cluster node owns the service resource;
        /// OnStart and OnStop then skip all setup and teardown.
        /// </summary>
        private bool _passiveClusterNode = false;

        /// <summary>
        /// Computed once when the type is initialized, from the DNS host name in upper case.
        /// </summary>
        internal static readonly string LocalHostUpperInvariant = Dns.GetHostName().ToUpperInvariant();

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.ServiceName = "{Service.Name}";
        }

        public static MaestroService Instance
        {
            get 
            {
                return _instance;
            }
        }

        public static System.Diagnostics.TraceSwitch TraceLevelSwitch
        {
            get 
            {
                return _serviceTraceLevelSwitch;
            }
        }

        public static EventLog ServiceEventLog 
        {
            get 
            { 
                return _instance.EventLog;
            }
        }

        internal static string ComputerName
        {
            get
            {
                return computerName;
            }
        }

        internal static string ComputerIpAddress
        {
            get
            {
                return computerIpAddress;
            }
        }

        internal static string ComputerGuid
        {
            get
            {
                return computerGuid;
            }
        }

        internal static string ClusterGuid
        {
            get
            {
                return clusterGuid;
            }
        }

        internal static string PeerCacheConnectionString
        {
            get
            {
                return peerCacheConnectionString;
            }
        }

        /// <summary>
        /// The name set by InitializeComponent is replaced right away with Identity.Service.Name.
        /// Entries written through ServiceEventLog use the display name as their source.
        /// </summary>
        public MaestroService()
        {
            // This call is required by the Windows.Forms Component Designer.
            this.InitializeComponent();

            this.ServiceName = Identity.Service.Name;
            this.EventLog.Source = Identity.Service.DisplayName;

            _instance = this;
        }

        /// <summary>
        /// Included as Computer.ProtocolVersion in the XML sent with the start and stop events.
        /// </summary>
        public static string ProtocolVersion
        {
            get
            {
                return "A.1";
            }
        }

        /// <summary>
        /// Throws ServiceNotRunning when discovery isn't running: before OnStart creates it, after
        /// OnStop clears it, and on a passive node.
        /// </summary>
        public static StringCollection GetActivePeers( PeerIdentifierType type )
        {
            if( serviceMonitor == null )
            {
                throw new PeerDiscoveryService.ServiceNotRunning();
            }
            return serviceMonitor.GetActivePeers( type );
        }

        /// <summary>
        /// If the filter key "peerDataPropagation" is true, the query goes to networkDataManager.
        /// Otherwise, including when the key is absent, networkDataSetBuffer serves it. Returns
        /// null when the chosen component doesn't exist. filterProperties must not be null, and a
        /// non-bool value under that key fails the cast.
        /// </summary>
        public static NetworkDataSet GetNetworkDataSet( NetworkDataType dataType, Hashtable filterProperties )
        {
            NetworkDataSet ds = null;
            bool peerDataPropagation = false;

            if(filterProperties.ContainsKey("peerDataPropagation"))
            {
                peerDataPropagation = (bool)(filterProperties["peerDataPropagation"]);
            }

            if(peerDataPropagation)
            {
                if( networkDataManager != null )
                {
                    ds = networkDataManager.GetNetworkDataSet( dataType, filterProperties );
                }
            }
            else
            {
                if( networkDataSetBuffer != null )
                {
                    ds = networkDataSetBuffer.GetNetworkDataSet( dataType, filterProperties );
                }
            }
            return ds;
        }

        /// <summary>
        /// Does nothing when the data manager hasn't been created.
        /// </summary>
        public static void UpdateNetworkDataSet(System.Data.DataSet nds, NetworkDataType dataType, Hashtable filterProperties)
        {
            if( networkDataManager != null )
            {
                networkDataManager.UpdateNetworkDataSet( nds, dataType, filterProperties );
            }
        }

        /// <summary>
        /// Goes through LocalUpdateDatabaseConnection. A differing string therefore bumps the
        /// settings version, is saved, and through ConnectionStringHasChanged ends in a service
        /// restart.
        /// </summary>
        public static void SetDatabaseConnection( string encryptedConnectionString )
        {
            if( maestroSettings != null )
            {
                maestroSettings.LocalUpdateDatabaseConnection( encryptedConnectionString );
            }
        }


        /// <summary>
        /// Set things in motion so your service can do its work.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            // Cluster setup comes first because InitializeComputerIdentity asks ClusterHelper for
            // the online resource and the cluster GUID.
            ClusterHelper.InitializeCluster();
	
            // Needs to be done regardless of if node is active or passive
            InitializeComputerIdentity();
			
            if( _passiveClusterNode )
            {
                // On a passive node the service logs an error and starts its own executable with
                // "/stop". Nothing else is created, which is why OnStop also checks
                // _passiveClusterNode.
                ServiceEventLog.WriteEntry("Service cannot run on passive cluster node", EventLogEntryType.Error);
                Process.Start( Identity.Component.ServicePath, "/stop" );
            }
            else
            {
                peerCacheConnectionString = String.Format("Data Source='{0}'; LCID=1033; Password='{1}'; Encrypt=TRUE;", ClusterHelper.PeerCachePath, Identity.RemoteUser.Password);
                // Built only after InitializeComputerIdentity because it reads the computer name,
                // address and GUID.
                computerEventXml = GenerateEventXml();

                // These defaults apply unless the application configuration overrides them.
                // Diagnostics are off, and trace level 2 is TraceLevel.Warning, so TraceError and
                // TraceWarning are true and TraceInfo is false. Both switches must exist before
                // MaestroSettings is created, since its error paths test TraceLevelSwitch.
                _serviceDiagnosticsSwitch = new BooleanSwitch("serviceDiagnosticsSwitch", "Diagnostics data output switch", "0");
                _serviceTraceLevelSwitch = new System.Diagnostics.TraceSwitch("serviceTraceLevelSwitch", "Service trace level switch", "2");

                if( _serviceDiagnosticsSwitch.Enabled )
                {
                    // AutoFlush writes each trace line to the file at once. The file goes in a
                    // Service folder under the logs directory, which is created if missing.
                    Trace.AutoFlush = true;
                    string serviceDiagDir = Storage.Directory.Logs + @"\Service";
                    DirectoryInfo serviceDiagDirInfo = new DirectoryInfo( serviceDiagDir );
                    if( !serviceDiagDirInfo.Exists )
                    {
                        serviceDiagDirInfo.Create();
                    }
                    string serviceDiagFile = LogUtility.GenerateLogFileName("Service", serviceDiagDir);
                    _serviceDiagInfoListener = new TextWriterTraceListener( serviceDiagFile );
                    _serviceDiagInfoListener.TraceOutputOptions = TraceOptions.DateTime;

                    Trace.Listeners.Add( _serviceDiagInfoListener );
                }

                // Load up settings
                maestroSettings = new MaestroSettings();
                // The handler only signals the restart event; the monitor thread started next
                // carries out the restart.
                maestroSettings.OnDatabaseConnectionChange += new MaestroSettings.DatabaseConnectionChangeHandler(ConnectionStringHasChanged);

                // Start service restart requests monitor
                _threadRestartService = new Thread( new ThreadStart(RestartServiceRequestMonitor) );
                // As a background thread it doesn't keep the process alive on its own. It ends
                // after a single wait, so at most one restart is launched per start.
                _threadRestartService.IsBackground = true;
                _threadRestartService.Start();

                PerformancePublisher perfPublisher = PerformancePublisher.Instance;
                perfPublisher.Start();

                // The router tags events with the product name, the service executable's product
                // version, the product GUID and this process id, and loads message definitions
                // from the message assembly.
                globalEventRouter = new EventRouter();
                globalEventRouter.MessagesAssembly = Assembly.LoadFrom(Identity.Component.MessagePath);
                globalEventRouter.ApplicationName = Identity.Product.Name;
                FileVersionInfo info = FileVersionInfo.GetVersionInfo(Identity.Component.ServicePath);
                globalEventRouter.ApplicationVersion = info.ProductVersion;
                globalEventRouter.ApplicationGuid = Identity.Product.Guid;
                Process proc = Process.GetCurrentProcess();
                globalEventRouter.ApplicationPid = proc.Id.ToString();

                DAL dal = new DriverAutomation.DALClass();
                dal.License = "{DAL-LICENSE-KEY}";

                // Order matters: the configuration updater needs the router and the data manager,
                // and the print overseer needs the router.
                _eventsTable = new EventsTable();
                networkDataManager = new NetworkDataManager();
                eventConfigurationUpdater = new EventConfigurationUpdater(globalEventRouter, networkDataManager);
                networkDataSetBuffer = new NetworkDataSetBuffer();
                printOverseer = new PrintOverseer(globalEventRouter);

                Hashtable tcpProperties = new Hashtable();
                tcpProperties["name"] = "";
                tcpProperties["port"] = Channel.Port;

                // The TCP sink deserializes only Low filter-level types, while the IPC sink
                // created next, used for the named pipe, allows Full.
                BinaryServerFormatterSinkProvider tcpBinaryServerSink = new BinaryServerFormatterSinkProvider();
                tcpBinaryServerSink.TypeFilterLevel = TypeFilterLevel.Low;

                BinaryServerFormatterSinkProvider binaryServerSink = new BinaryServerFormatterSinkProvider();
                binaryServerSink.TypeFilterLevel = TypeFilterLevel.Full;

                // With Channel.Secure set, callers are authenticated and calls run while
                // impersonating them; RegisterChannel receives the same flag.
                if( Channel.Secure )
                {
                    tcpProperties["secure"] = true;
                    tcpProperties["impersonate"] = true;
                    tcpProperties["tokenImpersonationLevel"] = TokenImpersonationLevel.Impersonation;
                }
                _tcpAuthentication = new TcpAuthentication();
                // Remoting loads TcpAuthentication by this assembly-qualified name as the
                // connection authorization module for the TCP channel.
                string customAuthorizationModule = typeof( TcpAuthentication ).FullName + "," + Assembly.GetExecutingAssembly().FullName;
                tcpProperties["authorizationModule"] = customAuthorizationModule;

                _tcpChannel = new TcpChannel((IDictionary)tcpProperties, null, tcpBinaryServerSink);

                ChannelServices.RegisterChannel(_tcpChannel, Channel.Secure);

                Hashtable ipcProperties = new Hashtable();
                // The named pipe is limited to the local Administrators group. With
                // exclusiveAddressUse false, the pipe name is not held exclusively.
                ipcProperties["portName"] = Channel.Pipe;
                ipcProperties["exclusiveAddressUse"] = false;
                string groupName = SecurityInfo.LookupGroupName( SecurityGroupType.Administrators );
                ipcProperties["authorizedGroup"] = groupName;

                if( Channel.Secure )
                {
                    ipcProperties["secure"] = true;
                    ipcProperties["impersonate"] = true;
                    ipcProperties["tokenImpersonationLevel"] = TokenImpersonationLevel.Impersonation;
                }
    
                _ipcChannel = new IpcChannel((IDictionary)ipcProperties, null, binaryServerSink);
                ChannelServices.RegisterChannel(_ipcChannel, Channel.Secure);

                // With custom errors off, remote callers receive full exception details.
                RemotingConfiguration.CustomErrorsMode = CustomErrorsModes.Off;
                // SingleCall creates a new PrintManagerService for every remote call at the URI
                // Channel.Name, so no instance state survives between calls.
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(PrintManagerService), Channel.Name, WellKnownObjectMode.SingleCall);

                serviceMonitor = new PeerDiscoveryService(Identity.Service.Name, Channel.Port);

                if ( networkDataManager != null )
                {
                    networkDataManager.StartDataCollector();
                }

                // Start refresh timer for network data buffer
                if(networkDataSetBuffer != null)
                {
                    networkDataSetBuffer.StartRefreshTimer();
                }

                // Event 1 announces the start with this computer's XML; OnStop sends event 2 with
                // the same payload.
                globalEventRouter.Event( 1, computerEventXml );
            }
        }

        /// <summary>
        /// Stop this service.
        /// </summary>
        protected override void OnStop()
        {
            // A passive node created nothing in OnStart, so only the cluster is released.
            if( _passiveClusterNode )
            {
                ClusterHelper.FreeCluster();
                return;
            }

            if (TraceLevelSwitch.TraceInfo)
                Trace.TraceInformation("MaestroService.OnStop Initiated\n");

            // Releases the monitor thread through wait index 1, so it exits without restarting.
            _shutdownEvent.Set();

            globalEventRouter.Event( 2, computerEventXml );
			
            // The router is shut down only near the end, so it still handles the stop event raised
            // above while the other components wind down.
            Thread.Sleep( 500 );

            networkDataSetBuffer.StopRefreshTimer();
            
            if ( networkDataManager != null )
            {
                networkDataManager.Shutdown();
            }

            if ( eventConfigurationUpdater != null )
            {
                eventConfigurationUpdater.Stop();
            }

            // Both channels are unregistered so no new remote calls arrive while the components
            // they use are stopped.
            ChannelServices.UnregisterChannel( _tcpChannel );
            _tcpChannel = null;

            ChannelServices.UnregisterChannel( _ipcChannel );
            _ipcChannel = null;
            
            serviceMonitor.Stop();
            serviceMonitor = null;

            printOverseer.Stop();
            printOverseer = null;
            
            _eventsTable.Dispose();
            _eventsTable = null;

            networkDataSetBuffer.Dispose();
            
            maestroSettings.Shutdown();

            // The router and the cluster are released after every component that used them.
            globalEventRouter.Shutdown();
            ClusterHelper.FreeCluster();

			if (TraceLevelSwitch.TraceInfo)
				Trace.TraceInformation("MaestroService.OnStop Ending...\n");

            // Close and dispose diagnostics info listener
            if( _serviceDiagInfoListener != null )
            {
                _serviceDiagInfoListener.Dispose();
            }

            PerformancePublisher perfPublisher = PerformancePublisher.Instance;
            perfPublisher.Stop();
        }

        /// <summary>
        /// If the service runs as a cluster resource owned by this node, the cluster's name and
        /// GUID become the computer identity, and the GUID also fills clusterGuid. The IP comes
        /// from ComputerUtility.ComputerIpAddress. If another node owns the resource, identity
        /// stays unset and the node is marked passive. Without a cluster resource, the node's own
        /// name, local GUID and address are used, and clusterGuid is set only if ClusterHelper
        /// reports one.
        /// </summary>
        private void InitializeComputerIdentity()
        {
            MaestroServiceResource onlineResource = ClusterHelper.GetOnlineResource();

            if( onlineResource != null )
            {
                if( onlineResource.OwnerNode.Name == ComputerUtility.NodeComputerName )
                {
                    computerName = onlineResource.Cluster.Name;
                    computerGuid = onlineResource.ClusterGUID;
                    computerIpAddress = ComputerUtility.ComputerIpAddress;
                    clusterGuid = onlineResource.ClusterGUID;
                }
                else
                {
                    _passiveClusterNode = true;
                }
            }
            else
            {
                computerName = ComputerUtility.NodeComputerName;
                computerGuid = PrinterUtility.GetLocalComputerGuid();
                computerIpAddress = ComputerUtility.NodeComputerIpAddress;
                if( ClusterHelper.ClusterGuid != null )
                {
                    clusterGuid = ClusterHelper.ClusterGuid;
                }
            }            
        }

        /// <summary>
        /// Monitors service restart requests
        /// </summary>
        private void RestartServiceRequestMonitor()
        {
            // Array order sets the switch cases: index 0 is a restart request and 1 is shutdown.
            // If both are signaled, WaitAny reports the lower index.
            WaitHandle [] waitHandles = new WaitHandle[] { _serviceRestartReuqestEvent, _shutdownEvent };

            // Wait for any event
            int result = WaitHandle.WaitAny(waitHandles);

            // Depending on result...
            switch(result)
            {
                case 0:
                    // Exiting due to user request
                    if (TraceLevelSwitch.TraceInfo)
                        Trace.TraceInformation("MaestroService.RestartServiceRequestMonitor   Service restart requested\n");

                    try
                    {
                        // Added to introduce delay for the event to have been reported to app event log 
                        // prior to going into shutdown/restart mode
                        Thread.Sleep(2000);

                        // Starts a new process of the service executable with "/restart". A
                        // failure is only traced, and the thread exits either way.
                        Process.Start( Identity.Component.ServicePath, "/restart" );
                    }
                    catch(Exception e)
                    {
                        if (TraceLevelSwitch.TraceError)
                            Trace.TraceError("MaestroService.RestartServiceRequestMonitor   Failed while attempting to restart the service.  Exception: {0}\n",e.Message);
                    }

                    break;

                case 1:
                    // Service termination request
                    break;
            }
        }

        /// <summary>
        /// Database connection string has changed
        /// </summary>
        private void ConnectionStringHasChanged(object sender, ConnectionInfoArg connInfoArg)
        {
            // Runs on a thread-pool thread through BeginInvoke from MaestroSettings. A failing
            // event-log write is ignored, so the restart signal below is still set.
            if(TraceLevelSwitch.TraceInfo)
                Trace.TraceInformation("MaestroService.ConnectionStringHasChanged\n");

            try
            {
                ServiceEventLog.WriteEntry("Database connection string has changed.  Requesting service to restart...", EventLogEntryType.Information);
            }
            catch
            {
                // Ignore
            }

            _serviceRestartReuqestEvent.Set();
        }

        /// <summary>
        /// The payload sent with router events 1 and 2: the product name plus this computer's name,
        /// IP address, GUID and protocol version.
        /// </summary>
        private byte[] GenerateEventXml()
        {
            EventParameters eventParms = new EventParameters();

            eventParms.Set( "Application.Name", Identity.Product.Name );
            eventParms.Set( "Computer.Name", computerName );
            eventParms.Set( "Computer.IPAddress", computerIpAddress );
            eventParms.Set( "Computer.GUID", computerGuid );
            eventParms.Set( "Computer.ProtocolVersion", ProtocolVersion );

            return eventParms.GetXml();
        }
    }
}
