/*
 * Runs a Windows service that serves a remoting singleton over TCP and IPC channels, and installs
 * or uninstalls that service from the command line. Main acts on the first argument. On Windows
 * major version 6 or later, /install and /uninstall relaunch the same executable with the "runas"
 * verb and the switch rewritten to /admininstall or /adminuninstall. The elevated copy maps the
 * switch back and runs a TransactedInstaller around ServiceInstaller. With no arguments, Main
 * hands a Service to the service control manager; its OnStart builds the channels and starts a
 * registry-watching language thread, and OnStop tears them down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading;
using Seagull.Interop;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Server;
using Seagull.BtSystem.UI;


namespace Seagull.BtSystem
{
    /// <summary>
    /// Special class to launch an elevated install if necessary
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            // With no arguments the process is being started by the service control manager. A
            // first argument that matches none of the four switches falls through every branch, so
            // the process exits having done nothing.
            if (args.Length > 0)
            {
                string argument = args[0];
                // The admin forms are the switches DoElevatedInstall passes to the relaunched
                // copy, so that copy installs directly instead of relaunching again.
                if (Utils.EqualInvariantCultureIgnoreCase(argument, "/admininstall"))
                {
                    DoRegularInstall(true, args);
                    return;
                }
                else if (Utils.EqualInvariantCultureIgnoreCase(argument, "/adminuninstall"))
                {
                    DoRegularInstall(false, args);
                    return;
                }
                else if (Utils.EqualInvariantCultureIgnoreCase(argument, "/install"))
                {
                        // Major version 6 and above is where the install is repeated in an
                        // elevated process. Older systems install in the current process.
                        if (Environment.OSVersion.Version.Major >= 6)
                        {
                            DoElevatedInstall(true, args);
                            return;
                        }
                        else
                        {
                            DoInstall(true, args);
                            return;
                        }
                }
                else if (Utils.EqualInvariantCultureIgnoreCase(argument, "/uninstall"))
                {
                        if (Environment.OSVersion.Version.Major >= 6)
                        {
                            DoElevatedInstall(false, args);
                            return;
                        }
                        else
                        {
                            DoInstall(false, args);
                            return;
                        }
                }
            }
            else
            {
                try
                {
                    // The handler is attached before ServiceBase.Run so that unhandled exceptions
                    // on any thread of the service are traced before the process ends.
                    AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                        //
                        // Run service the .NET way.
                        //
                        ServiceBase[] ServicesToRun;
                        ServicesToRun = new ServiceBase[] { new Service() };
                        // ServiceBase.Run blocks until the service is stopped, so the catch below
                        // only sees failures from starting the dispatcher.
                        ServiceBase.Run(ServicesToRun);

                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError("An Unexpected Exception Occurred: {0}", ex.Message);
                }
            }
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            System.Diagnostics.Trace.TraceError("Unhandled AppDomain Exception Occurred: {0}", e.ExceptionObject);
        }
        /// <summary>
        /// Wraps ServiceInstaller in a TransactedInstaller, so a failure during Install rolls back
        /// the steps already done. The incoming arguments become the install context, with
        /// "/assemblypath=&lt;exe path&gt;" appended so the installer knows which executable to
        /// register. For example, {"/install","/username=a"} becomes
        /// {"/install","/username=a","/assemblypath=&lt;exe path&gt;"}.
        /// </summary>
        static void DoInstall(bool bInstall, string[] args)
        {
            TransactedInstaller txInstaller = new TransactedInstaller();
            ServiceInstaller installer = new ServiceInstaller();
            // Add installer to collection.
            txInstaller.Installers.Add(installer);
            // Create context - Pass in the service path with a /assemblypath argument.
            // This will be passed to your service when it starts.
            string strService = string.Format("/assemblypath={0}", Assembly.GetExecutingAssembly().Location);
            string[] destArray = new string[args.Length + 1];
            args.CopyTo(destArray, 0);
            destArray[destArray.Length - 1] = strService;
            // The log file path is empty. The strings are parsed into Context.Parameters, which
            // DataServiceProcessInstaller_BeforeInstall reads under the keys "username" and
            // "password".
            txInstaller.Context = new InstallContext("", destArray);
            try
            {
                // Install. This will call Install on the ServiceInstaller class. Context
                // information - including the logfile and Assembly path will be available.
                if (bInstall)
                {
                    txInstaller.Install(new Hashtable());
                }
                else
                {
                    txInstaller.Uninstall(null);
                }
            }
            catch (Exception e)
            {
                // Only the inner exception's message is printed, so an exception without an inner
                // exception produces no output.
                if (e.InnerException != null)
                    Console.WriteLine(string.Format(BtStrings.IDS_ERROR_MESSAGE, e.InnerException.Message));
            }
            // Both installers are disposed after the call, whether it succeeded or was caught
            // above.
            installer.Dispose();
            txInstaller.Dispose();
        }
        /// <summary>
        /// Runs inside the elevated copy. Each /admininstall or /adminuninstall becomes /install or
        /// /uninstall again, so the installer context sees the regular switch. Other arguments keep
        /// their values and positions.
        /// </summary>
        static void DoRegularInstall(bool bInstall, string[] args)
        {
            string[] newArgs = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                if (Utils.EqualInvariantCultureIgnoreCase(arg, "/admininstall"))
                {
                    arg = "/install";
                }
                else if (Utils.EqualInvariantCultureIgnoreCase(arg, "/adminuninstall"))
                {
                    arg = "/uninstall";
                }
                newArgs[i] = arg;
            }
            DoInstall(bInstall, newArgs);
        }
        /// <summary>
        /// Rebuilds the command line with /install and /uninstall swapped for their admin forms, so
        /// the relaunched process takes the direct-install branch of Main. Arguments are joined
        /// with single spaces and are not quoted. For example, {"/install","/username=a"} gives
        /// "/admininstall /username=a".
        /// </summary>
        static void DoElevatedInstall(bool bInstall, string[] args)
        {
            string arg = "";
            for (int i = 0; i < args.Length; i++)
            {
                string currentArg = args[i];
                if (Utils.EqualInvariantCultureIgnoreCase(currentArg, "/install"))
                {
                    currentArg = "/admininstall";
                }
                else if (Utils.EqualInvariantCultureIgnoreCase(currentArg, "/uninstall"))
                {
                    currentArg = "/adminuninstall";
                }
                if (i == 0)
                {
                    arg = currentArg;
                }
                else
                {
                    arg = arg + " " + currentArg;
                }
            }
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.UseShellExecute = true;
            Assembly execAssembly = Assembly.GetExecutingAssembly();
            // The working directory is the executable's folder including the trailing backslash.
            // For "...\bin\X.exe" the Substring yields "...\bin\".
            int assemblyLength = execAssembly.Location.LastIndexOf(@"\");
            string path = execAssembly.Location.Substring(0, assemblyLength + 1);
            psi.WorkingDirectory = path;
            psi.FileName = execAssembly.Location;
            psi.Arguments = arg;
            // With UseShellExecute set, the "runas" verb asks the shell to start the process
            // elevated.
            psi.Verb = "runas";
            try
            {
                // Waiting for exit makes the caller return only after the elevated install has
                // finished. A Win32Exception, such as the one raised when the elevation prompt is
                // declined, is caught by the empty handler, so nothing is reported.
                Process p = Process.Start(psi);
                if (p != null)
                {
                    p.WaitForExit();
                }
            }
            catch (Win32Exception)
            {
            }
        }
    }


    /// <summary>
    /// Service class called when the windows service is started or stopped.
    /// </summary>
    public class Service : ServiceBase
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The two channel fields are set in OnStart and unregistered and nulled in OnStop. They
        /// stay null if their creation failed.
        /// </summary>
        private System.Runtime.Remoting.Channels.Tcp.TcpServerChannel m_TCPChannel;
        private System.Runtime.Remoting.Channels.Ipc.IpcServerChannel m_IPCChannel;

        /// <summary>
        /// This is the predefined root handle value. The cast is unchecked because the value is
        /// above int.MaxValue.
        /// </summary>
        private static readonly IntPtr HKEY_LOCAL_MACHINE = new IntPtr(unchecked((int)0x80000002));
        /// <summary>
        /// These rights are combined when the language key is opened; KEY_NOTIFY is what allows
        /// RegNotifyChangeKeyValue on the handle.
        /// </summary>
        private const int KEY_QUERY_VALUE = 0x0001;
        private const int KEY_NOTIFY = 0x0010;
        private const int STANDARD_RIGHTS_READ = 0x00020000;

        protected System.Threading.Thread m_thread;

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int RegOpenKeyEx(IntPtr hKey, string subKey,
                                       uint options, int samDesired,
                                       out IntPtr phkResult);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int RegNotifyChangeKeyValue(IntPtr hKey, bool bWatchSubtree,
                                                   int dwNotifyFilter, IntPtr hEvent, bool fAsynchronous);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int RegCloseKey(IntPtr hKey);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (null != components)) components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// ServiceName is the same string as cnServiceName in ServiceInstaller, which is the name
        /// the installer registers and OpenService later looks up.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();

            ServiceName = "BarTender System Service";
        }

        public Service()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the service options from their file and applies them. If loading fails, the error
        /// is traced and startup continues with whatever settings ServiceProperties already holds.
        /// </summary>
        public static void LoadFromFile()
        {
            try
            {
                ServiceProperties.Load();
                ServiceProperties.Apply(false);
            }
            catch (Exception ex)
            {
                DataServiceTrace.TraceError(MsgNum.CannotLoadServiceOptionsFromFile, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_LOAD_SERVICE_OPTIONS_FROM_FILE + ": ", ex);
            }
        }

        /// <summary>
        /// Builds a descriptor whose discretionary ACL allows BUILTIN\Users an access mask of -1,
        /// which sets every bit. Owner and group are left to defaults.
        /// </summary>
        private CommonSecurityDescriptor GetUsersSecurityDescriptor()
        {
            SecurityIdentifier sidUsers = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            DiscretionaryAcl dacl
                  = new DiscretionaryAcl(false, false, 1);
            dacl.AddAccess(AccessControlType.Allow, sidUsers, -1, InheritanceFlags.None, PropagationFlags.None);
            return new CommonSecurityDescriptor(false, false,
                ControlFlags.GroupDefaulted |
                ControlFlags.OwnerDefaulted |
                ControlFlags.DiscretionaryAclPresent,
                null, null, null, dacl);
        }

        protected override void OnStart(string[] args)
        {
            // The state is set first, then settings are loaded, because the channel setup below
            // reads its ports and group from ServiceProperties.
            ServerState.State = ServerState.States.Starting;
            LoadFromFile();

            System.Globalization.CultureInfo originalCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The current culture read on the previous line is overwritten at once. When the
            // registry yields no culture, BtStrings keeps the culture it had.
            originalCulture = UiHelper.ReadRegistryLanguagePath();
            if (originalCulture != null)
                BtStrings.Culture = originalCulture;

            // create the TCP channel
            try
            {
                // Each channel and the singleton registration have their own try block, so a
                // failure in one is traced and the rest of startup still runs.
                System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider serverSinkProvider = new System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider();
                // TypeFilterLevel.Low restricts which types the binary formatter will deserialize
                // from client messages.
                serverSinkProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
                IDictionary properties = new Hashtable();
                properties["name"] = "tcp data service";
                properties["port"] = ServiceProperties.DataServiceSettings.TcpPortDataService;
                properties["tokenImpersonationLevel"] = TokenImpersonationLevel.Impersonation;
                // With secure set, clients must authenticate. Impersonation level Impersonation
                // lets the server act as the calling user.
                properties["secure"] = true;
                m_TCPChannel = new System.Runtime.Remoting.Channels.Tcp.TcpServerChannel(properties, serverSinkProvider);
                System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(m_TCPChannel, false);
            }
            catch (Exception ex)
            {
                DataServiceTrace.TraceError(MsgNum.CannotCreateTcpIpChannel, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_CREATE_TCPIP_CHANNEL + ": ", ex);
            }

            // create the IPC channel
            try
            {
                System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider serverSinkProvider = new System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider();
                serverSinkProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
                IDictionary properties = new Hashtable();
                properties["name"] = "ipc data service";
                properties["priority"] = "20";
                properties["portName"] = ServiceProperties.DataServiceSettings.IpcPortDataService;
                properties["tokenImpersonationLevel"] = TokenImpersonationLevel.Impersonation;
                properties["secure"] = true;
                properties["exclusiveAddressUse"] = false;
                CommonSecurityDescriptor usersSecurityDescriptor = null;
                // The comparison ignores case. For the Users group the pipe gets the explicit
                // descriptor and no authorizedGroup. For any other group the descriptor stays null
                // and authorizedGroup names that group.
                if (Utils.EqualInvariantCultureIgnoreCase(ServiceProperties.DataServiceSettings.IpcAuthorizedGroupDataService, "Users"))
                {
                    usersSecurityDescriptor = GetUsersSecurityDescriptor();
                }
                else
                {
                    properties["authorizedGroup"] = ServiceProperties.DataServiceSettings.IpcAuthorizedGroupDataService;
                }
                m_IPCChannel = NewIpcServerChannel(properties, serverSinkProvider, usersSecurityDescriptor);
                System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(m_IPCChannel, false);
            }
            catch (Exception ex)
            {
                DataServiceTrace.TraceError(MsgNum.CannotCreateIpcChannel, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_CREATE_IPC_CHANNEL + ": ", ex);
            }

            // register the singleton
            try
            {
                // Singleton mode means one DataService instance serves every client call made to
                // this URI.
                System.Runtime.Remoting.RemotingConfiguration.RegisterWellKnownServiceType(
                typeof (DataService),
                ServiceProperties.DataServiceSettings.DataServiceSingleton,
                System.Runtime.Remoting.WellKnownObjectMode.Singleton);
            }
            catch (Exception ex)
            {
                DataServiceTrace.TraceError(MsgNum.CannotRegisterRemoteServiceTypes, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_REGISTER_REMOTE_SERVICE_TYPES + ": ", ex);
            }

            // The data service is started only after the channels and the type are registered,
            // whether or not those steps succeeded.
            DataServiceSingleton.Start();

            // start the language file monitor
            m_thread = new System.Threading.Thread(new System.Threading.ThreadStart(RunLanguageMonitor));
            // As a background thread, the monitor does not keep the process alive once the service
            // stops.
            m_thread.IsBackground = true;
            m_thread.Start();
        }

        // Its own method, so that a runtime without this constructor (Mono) fails here, in the try
        // above, and not the whole of OnStart.
        private static System.Runtime.Remoting.Channels.Ipc.IpcServerChannel NewIpcServerChannel(IDictionary properties,
            System.Runtime.Remoting.Channels.IServerChannelSinkProvider provider, CommonSecurityDescriptor descriptor)
        {
            return new System.Runtime.Remoting.Channels.Ipc.IpcServerChannel(properties, provider, descriptor);
        }

        /// <summary>
        /// The steps run in this order: mark Stopping, end the language monitor, stop request
        /// handling and the data service, then unregister the channels and stop them listening.
        /// Nulling each field makes a later call skip that channel.
        /// </summary>
        protected override void OnStop()
        {
            ServerState.State = ServerState.States.Stopping;
            m_thread.Abort();
            BtRequestManager.Stop();

            DataServiceSingleton.Stop();

            // shutdown the TCP channel
            if (m_TCPChannel != null)
            {
                System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(m_TCPChannel);
                m_TCPChannel.StopListening(null);
                m_TCPChannel = null;
            }

            // shutdown the IPC channel
            if (m_IPCChannel != null)
            {
                System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(m_IPCChannel);
                m_IPCChannel.StopListening(null);
                m_IPCChannel = null;
            }
        }

        /// <summary>
        /// Opens the language key under HKEY_LOCAL_MACHINE, then loops forever, blocking until a
        /// value under the key or its subkeys changes. Each wake-up rereads the culture. When its
        /// LCID differs, the data service threads are suspended, caches are cleared, the culture is
        /// switched and the threads resumed, so no cached text in the old language is served. Any
        /// exception, including the abort from OnStop, ends the thread silently.
        /// </summary>
        protected unsafe void RunLanguageMonitor()
        {
            try
            {
                const int REG_NOTIFY_CHANGE_LAST_SET = 0x00000004;
                IntPtr hKey;
                IntPtr NULL = (IntPtr)((void*)0);
                int result = RegOpenKeyEx(HKEY_LOCAL_MACHINE, UiHelper.RegistryLanguagePath, 0, STANDARD_RIGHTS_READ | KEY_QUERY_VALUE | KEY_NOTIFY, out hKey);
                if (result != 0)
                    throw new System.ComponentModel.Win32Exception(result);

                while (true)
                {
                    // With a null event and fAsynchronous false, the call returns only after a
                    // change. REG_NOTIFY_CHANGE_LAST_SET reports value writes, not key creation or
                    // deletion. The watch is re-armed on each pass of the loop.
                    RegNotifyChangeKeyValue(hKey, true/*bWatchSubTree*/, REG_NOTIFY_CHANGE_LAST_SET, NULL, false/*synchronous*/);

                    System.Globalization.CultureInfo theCulture = UiHelper.ReadRegistryLanguagePath();

                    if (theCulture.LCID != BtStrings.Culture.LCID)
                    {
                        DataServiceSingleton.SuspendAllThreads();
                        DataServiceSingleton.ClearAllCaches();
                        BtStrings.Culture = theCulture;
                        DataServiceSingleton.ResumeAllThreads();
                    }
                }
            }
            catch { }
        }
    }

    /// <summary>
    /// Custom installer for installing the windows service
    /// </summary>
    [RunInstaller(true)]
    public class ServiceInstaller : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Must be the same string as Service.ServiceName, since the delayed-start step opens the
        /// service by this name.
        /// </summary>
        private const string cnServiceName = "BarTender System Service";
        /// <summary>
        /// The same GUID is passed to DCom.RegisterApplication on install and to
        /// DCom.UnregisterApplication on uninstall.
        /// </summary>
        private const string guid = "{BF454E5D-AAE9-4639-9458-D0D4833CA650}";
        //Component overrides dispose to clean up the component list.
        private System.ComponentModel.IContainer components;
        private System.ServiceProcess.ServiceProcessInstaller DataServiceProcessInstaller;
        private System.ServiceProcess.ServiceInstaller DataServiceSpecificInstaller;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The process installer starts as LocalSystem, and BeforeInstall may switch it to a user
        /// account. Child installers run in the order they are added, so the account is settled
        /// before the service itself is registered.
        /// </summary>
        private void InitializeComponent()
        {
            this.DataServiceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.DataServiceSpecificInstaller = new System.ServiceProcess.ServiceInstaller();
            // 
            // DataServiceProcessInstaller
            // 
            this.DataServiceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.DataServiceProcessInstaller.Password = null;
            this.DataServiceProcessInstaller.Username = null;
            this.DataServiceProcessInstaller.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.DataServiceProcessInstaller_AfterInstall);
            this.DataServiceProcessInstaller.BeforeInstall += new System.Configuration.Install.InstallEventHandler(this.DataServiceProcessInstaller_BeforeInstall);

            this.DataServiceSpecificInstaller.ServiceName = cnServiceName;
            this.DataServiceSpecificInstaller.Description = BtStrings.IDS_DATASERVICE_DESCRIPTION;
            this.DataServiceSpecificInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            this.DataServiceSpecificInstaller.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.DataServiceInstaller_AfterInstall);
            this.DataServiceSpecificInstaller.AfterUninstall += new System.Configuration.Install.InstallEventHandler(this.DataServiceInstaller_AfterUninstall);
			this.Installers.AddRange(new System.Configuration.Install.Installer[] {
				this.DataServiceProcessInstaller,
				this.DataServiceSpecificInstaller});
		}

        public ServiceInstaller()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Normalizes the "username" parameter. On a computer outside a domain, a name prefixed
        /// with the computer's workgroup loses that prefix, and a "./" prefix is dropped
        /// everywhere, because &amp;&amp; binds tighter than ||. For example, "WG\alice" or
        /// ".\alice" becomes "alice", while "CORP\bob" stays "CORP/bob". The user is added to the
        /// group whether or not a password is given. Only with both a username and a password does
        /// the service run as that user, with "alice" becoming ".\alice".
        /// </summary>
        private void DataServiceProcessInstaller_BeforeInstall(object sender, InstallEventArgs e)
        {
            string userName = Context.Parameters["username"];
            if (userName != null)
            {
                userName = Context.Parameters["username"].Replace('\\', '/');
                using (ManagementObject cs = new ManagementObject("Win32_ComputerSystem.Name='" + Environment.MachineName + "'"))
                {
                    var hostDomainName = (string)cs["domain"];
                    var onDomain = (bool)cs["PartOfDomain"];
                    if (!onDomain && userName.StartsWith(hostDomainName + "/", StringComparison.OrdinalIgnoreCase) || userName.StartsWith("./", StringComparison.OrdinalIgnoreCase))
                    {
                        userName = userName.Substring(userName.IndexOf('/') + 1);
                    }
                }
            }
            // userName is null when no username was passed, and then only the group and its rights
            // are set up.
            AddGroupAndUser(userName);
            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(Context.Parameters["password"]))
            {
                DataServiceProcessInstaller.Password = Context.Parameters["password"];
                Context.Parameters["username"] = userName.Replace('/', '\\');
                DataServiceProcessInstaller.Username = Context.Parameters["username"];
                if (DataServiceProcessInstaller.Username.IndexOf('\\') == -1)
                {
                    DataServiceProcessInstaller.Username = ".\\" + DataServiceProcessInstaller.Username;
                    Context.Parameters["username"] = DataServiceProcessInstaller.Username;
                }
                DataServiceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.User;
            }
        }

        private void DataServiceProcessInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
        }

        /// <summary>
        /// Registers the executable as a DCOM application and adds firewall entries for it and the
        /// four tools in its folder. Delayed automatic start is requested only when the major
        /// version is exactly 6. That request is made through the service control manager, and any
        /// failure there is ignored.
        /// </summary>
        private void DataServiceInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
            string executingFilePath = Assembly.GetExecutingAssembly().Location;
            DCom.RegisterApplication(Path.GetFileName(executingFilePath), cnServiceName, guid, true);
            var fw = new FirewallManager();
            fw.RegisterApplication(executingFilePath, cnServiceName);
            //Using the path of the exe is reliable
            string directoryPath = Path.GetDirectoryName(executingFilePath) + "\\";
            fw.RegisterApplication(directoryPath + "BtSystem.Explorer.exe", BtStrings.IDS_BARTENDER_HISTORY_EXPLORER_NAME);
            fw.RegisterApplication(directoryPath + "BtSystem.Reprint.exe", BtStrings.IDS_REPRINT_CONSOLE_APP_NAME);
            fw.RegisterApplication(directoryPath + "BtSystem.DbWizard.exe", BtStrings.IDS_SYSTEM_DATABASE_WIZARD_NAME);
            fw.RegisterApplication(directoryPath + "BtSystem.Configure.exe", BtStrings.IDS_SYSTEM_DB_SETUP_NAME);
            if (Environment.OSVersion.Version.Major == 6)
            {
                try
                {
                    const int SC_MANAGER_ALL_ACCESS = 0x000F003F;
                    const int SERVICE_ALL_ACCESS = (0x000F0000 | 0x000001FF);
                    const int SERVICE_CONFIG_DELAYED_AUTO_START_INFO = 3;

                    IntPtr scm = OpenSCManager(null, null, SC_MANAGER_ALL_ACCESS);
                    if (scm != IntPtr.Zero)
                    {
                        IntPtr hService = OpenService(scm, cnServiceName, SERVICE_ALL_ACCESS);
                        if (hService != IntPtr.Zero)
                        {
                            SERVICE_DELAYED_AUTO_START_INFO sdasi;
                            sdasi.fDelayedAutostart = (uint)1;
                            IntPtr ret;
                            // ChangeServiceConfig2 takes a pointer, so the struct is copied into
                            // unmanaged memory and freed after the call.
                            ret = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(SERVICE_DELAYED_AUTO_START_INFO)));
                            System.Runtime.InteropServices.Marshal.StructureToPtr(sdasi, ret, false);
                            ChangeServiceConfig2(hService, SERVICE_CONFIG_DELAYED_AUTO_START_INFO, ret);
                            CloseServiceHandle(hService);
                            if (ret != IntPtr.Zero)
                                System.Runtime.InteropServices.Marshal.FreeHGlobal(ret);
                        }
                        CloseServiceHandle(scm);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Its layout matches the native struct, which holds a single 32-bit flag; 1 turns delayed
        /// start on.
        /// </summary>
        private struct SERVICE_DELAYED_AUTO_START_INFO
        {
            [MarshalAs(UnmanagedType.U4)]
            public uint fDelayedAutostart;
        }

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern IntPtr OpenSCManager(string lpMachineName, string lpDatabaseName, int dwDesiredAccess);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, int dwDesiredAccess);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int ChangeServiceConfig2(IntPtr hService, int dwInfoLevel, IntPtr lpInfo);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CloseServiceHandle(IntPtr hSCObject);

        /// <summary>
        /// Undoes AfterInstall. Errors while deleting the group are swallowed, so the DCOM and
        /// firewall entries are still removed.
        /// </summary>
        private void DataServiceInstaller_AfterUninstall(object sender, InstallEventArgs e)
        {
            try
            {
                DeleteGroup();
            }
            catch
            {
            }
            string executingFilePath = Assembly.GetExecutingAssembly().Location;
            DCom.UnregisterApplication(Path.GetFileName(executingFilePath), guid);
            var fw = new FirewallManager();
            fw.UnregisterApplication(executingFilePath);
            //Using the path of the exe is reliable
            string directoryPath = Path.GetDirectoryName(executingFilePath) + "\\";
            fw.UnregisterApplication(directoryPath + "BtSystem.Explorer.exe");
            fw.UnregisterApplication(directoryPath + "BtSystem.Reprint.exe");
            fw.UnregisterApplication(directoryPath + "BtSystem.DbWizard.exe");
            fw.UnregisterApplication(directoryPath + "BtSystem.Configure.exe");
        }

        const string SeagullGroupName = "BarTender Users";
        const string SeagullGroupDescription = "BarTender Users";

        const string cnPassword = "password";
        const string cnUserName = "username";
        /// <summary>
        /// These are compared with COMException.ErrorCode, which holds the HRESULT as a signed
        /// 32-bit value.
        /// </summary>
        private const Int32 ERROR_MEMBER_IN_ALIAS = -2147023518;
        private const Int32 ERROR_ALIAS_EXISTS = -2147023517;
        private const Int32 ERROR_GROUP_NOT_FOUND = -2147022676;

        /// <summary>
        /// Finds the local group through the WinNT provider and creates it if it does not exist.
        /// Only the group-not-found error leads to creation; any other COM error is rethrown. The
        /// group is granted four LSA rights on every install. A given user is then added, and an
        /// already-a-member error is ignored, so reinstalling with the same account succeeds.
        /// </summary>
        private void AddGroupAndUser(string userName)
        {
            using (DirectoryEntry root = new DirectoryEntry("WinNT://" + Environment.MachineName + ",computer"))
            {
                DirectoryEntry group = null;
                try
                {
                    group = root.Children.Find(SeagullGroupName, "group");
                }
                catch (COMException COMEx)
                {
                    if (COMEx.ErrorCode != ERROR_GROUP_NOT_FOUND)
                        throw;
                }
                if (group == null)
                {
                    group = root.Children.Add(SeagullGroupName, "group");
                    group.Properties["Description"].Add(SeagullGroupDescription);
                    group.CommitChanges();
                }
                using (Lsa policy = new Lsa())
                {
                    policy.AddPrivileges(SeagullGroupName, "SeIncreaseQuotaPrivilege");
                    policy.AddPrivileges(SeagullGroupName, "SeAssignPrimaryTokenPrivilege");
                    policy.AddPrivileges(SeagullGroupName, "SeBatchLogonRight");
                    policy.AddPrivileges(SeagullGroupName, "SeServiceLogonRight");
                }
                if (!string.IsNullOrEmpty(userName))
                {
                    using (DirectoryEntry newUser = new DirectoryEntry("WinNT://" + userName + ",user"))
                    {
                        try
                        {
                            // Membership is added through the ADSI "Add" method with the user's
                            // ADsPath. COM errors from Invoke arrive wrapped in a
                            // TargetInvocationException.
                            group.Invoke("Add", new object[] { newUser.Path.ToString() });
                        }
                        catch (TargetInvocationException tie)
                        {
                            COMException ce = tie.InnerException as COMException;
                            if (ce != null)
                            {
                                if (ce.ErrorCode != ERROR_MEMBER_IN_ALIAS)
                                    throw ce;
                            }
                            else
                                throw;
                        }
                        group.CommitChanges();
                    }
                }
                // The group is disposed here because it was found or created outside a using
                // block.
                group.Dispose();
            }
        }
        private void DeleteGroup()
        {
            // Revoke the user rights granted to the group
            using (Lsa policy = new Lsa())
            {
                policy.RemovePrivileges(SeagullGroupName);
            }

            using (DirectoryEntry root = new DirectoryEntry("WinNT://" + Environment.MachineName + ",computer"))
            {
                using (DirectoryEntry group = new DirectoryEntry("WinNT://" + Environment.MachineName + "/" + SeagullGroupName + ",group"))
                {
                    root.Children.Remove(group);
                }
            }
        }
    }
}
