using System;
using System.Threading;
using System.Windows.Forms;
using System.Security.Principal;
using System.Diagnostics;
using System.Globalization;
using Microsoft.Win32;

using Maestro.Library.Security;
using Maestro.Application;
using Maestro.Application.Controls;

using Seagull.Security;
using System.Net;

namespace Maestro.Application
{
    static class Program
    {

        /// <summary>
        /// Host name is read once and stored upper-cased, so comparisons against it need no case
        /// folding; the setter stores a value as given.
        /// </summary>
        private static string _computerName = Dns.GetHostName().ToUpperInvariant();
        /// <summary>
        /// Guards reads and writes of the computer name, which may be changed from a thread other
        /// than the UI thread.
        /// </summary>
        private static object _computerNameSyncObject = new object();
        private static EventLog _applicationEventLog = null;

        public static string ComputerName
        {
            get {
                lock (_computerNameSyncObject) {
                    return _computerName;
                }
            }
            set {
                lock (_computerNameSyncObject) {
                    _computerName = value;
                }
            }
        }


        /// <summary>
        /// Null until the security check passes and the event log is created just before the main
        /// window runs.
        /// </summary>
        public static EventLog ApplicationEventLog
        {
            get {
                return _applicationEventLog;
            }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Culture is read and applied before anything else, so every resource string loaded
            // afterwards uses the saved language.
            SetCultureInformation();
            LoadCultureInformation();

            //Register codejock early on
            Controls.Licensing.RegisterCodejock();

            //Initialize Logging and Tracing
            TraceControl.InitializeTraceControl();

            //You can control whether you want the Maestro to start as admin
            //or non-admin by changing the configuration here
            bool StartMaestroAsNonAdmin = true;

            //Attempt to elevate if UAC is enabled
            if (Elevation.IsVista() && Elevation.UACEnabled())
            {
                // A "runas" first argument marks a process started by the relaunch below, which
                // prevents an endless cycle of elevation attempts.
                bool relaunchedAsAdmin = false;

                //If it's started with parameter, it returns from a relaunch
                //so don't attempt to relaunch
                if ((args.Length > 0) && (args[0] == "runas"))
                {
                    relaunchedAsAdmin = true;
                }

                if (!Elevation.IsElevated() && !relaunchedAsAdmin)
                {

                    //Attempt to relaunch the application as elevated
                    try
                    {
                        string applicationPath = Identity.Component.ApplicationPath;
                        Process p = Elevation.RunElevatedProcess(applicationPath);
                        bool parentClosed = false;

                        // Polls once a second until the elevated child answers; exceptions while
                        // it starts up are swallowed and the loop keeps waiting unless the child
                        // has exited.
                        while (!parentClosed)
                        {
                            try
                            {
                                //If this succeeds, the parent process will close
                                if (p.Responding)
                                {
                                    // The elevated child now owns the session, so this process
                                    // skips the permission check and window and falls through to
                                    // exit.
                                    StartMaestroAsNonAdmin = false;
                                    break;
                                }
                            }
                            catch
                            {
                                parentClosed = p == null || p.HasExited;
                            }
                            finally
                            {
                                Thread.Sleep(1000);
                            }
                        }
                    }
                    catch (Elevation.ElevationException)
                    {
                        //don't show user elevation error
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // True when no elevation was attempted, the process is already elevated, or the
            // relaunch failed; this copy then runs the UI itself.
            if (StartMaestroAsNonAdmin)
            {
                //Validate the users security permission
                using (SecurityManager securityManager = new SecurityManager())
                {
                    // Permission is checked over a TCP connection before any window is created; a
                    // denied user sees only the warning box.
                    securityManager.ConnectTcp();

                    if (!securityManager.HasPermission(SecurityPermission.Spire_Main))
                    {
                        // Warn the user and kill the application
                        string messageText = string.Format(
                            Properties.Resources.denyMessage,
                            WindowsIdentity.GetCurrent().Name,
                            SecurityManager.SecurityPermissionText(SecurityPermission.Spire_Main),
                            SecurityManager.SecurityApplicationText(SecurityApplication.Legacy_RemoteDesktop));

                        MessageBox.Show(messageText, Maestro.Identity.Product.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // Created only after access is granted, so a denied launch leaves no event log
                // source behind.
                _applicationEventLog = new EventLog("Application", ".", Identity.Product.Name);

                // Visual styles must be enabled before the first form is created or controls keep
                // the classic look.
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                System.Windows.Forms.Application.Run(new MainForm());
            }
        }

        /// <summary>
        /// Loads culture information
        /// </summary>
        public static void SetCultureInformation()
        {
            // Runs only once per process; a missing key, empty value or unknown culture name
            // leaves the culture unset and the system default in use.
            if (_cultureInfo==null)
            {
                try
                {
                    using (RegistryKey rootKey = Registry.LocalMachine.OpenSubKey("Software\\Seagull Scientific\\Common\\Preferences"))
                    {
                        string culture = RegistryUtility.GetString(rootKey, "Language", "");

                        if (! string.IsNullOrEmpty(culture))
                        {
                            _cultureInfo = new CultureInfo(culture);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private static CultureInfo _cultureInfo = null;

        /// <summary>
        /// Sets the CurrentCulture and UICulture of the application based on
        /// the registry information
        /// </summary>
        public static void LoadCultureInformation()
        {
            // Only the UI culture is changed, so number and date formatting still follow the
            // user's regional settings.
            if (_cultureInfo!=null)
            {
                try
                {
                    Thread.CurrentThread.CurrentUICulture = _cultureInfo;
                }
                catch (Exception)
                {
                }
            }
        }
    }
} //namespace
