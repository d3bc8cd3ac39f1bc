using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Seagull.BtSystem.Support
{
	/// <summary>
	/// Starts the suite's programs, which are installed in the folder of this library.
	/// </summary>
	public static class SeagullAppManager
	{
		const string DatabaseWizardExe = "BtSystem.DbWizard.exe";

		static string InstallFolder
		{
			get { return Path.GetDirectoryName(typeof(SeagullAppManager).Assembly.Location); }
		}

		public static bool IsInstalled(string applicationName)
		{
			return File.Exists(Path.Combine(InstallFolder, applicationName));
		}

		/// <summary>
		/// Starts the label designer (Bartend.exe, installed beside this library) with the given
		/// switches, which the callers quote themselves (/AF="document"); false when it is not
		/// installed, as it is not part of this suite.
		/// </summary>
		public static bool LaunchBarTender(params string[] arguments)
		{
			string path = Path.Combine(InstallFolder, "Bartend.exe");
			if (!File.Exists(path))
				return false;
			Process.Start(new ProcessStartInfo(path, string.Join(" ", arguments)) { UseShellExecute = false, WorkingDirectory = InstallFolder }).Dispose();
			return true;
		}

		public static Process LaunchCommander() { return Launch("Cmdr.exe"); }
		public static Process LaunchPrinterMaestro() { return Launch("Maestro.exe"); }
		public static Process LaunchReprintConsole() { return Launch("BtSystem.Reprint.exe"); }
		public static Process LaunchHistoryExplorer() { return Launch("BtSystem.Explorer.exe"); }
		public static Process LaunchSecurityCenter() { return Launch("Seagull.Security.Center.exe"); }
		public static Process LaunchLicenseServer() { return Launch("SLS.exe"); }
		public static Process LaunchBatchMaker() { return Launch("BatchMaker.exe"); }
		public static Process LaunchPrintStation() { return Launch("PrintStation.exe"); }

		/// <summary>
		/// Runs the database setup and returns when it has closed.
		/// </summary>
		public static int RunDatabaseSetup()
		{
			return WaitFor(Launch("BtSystem.Configure.exe"));
		}

		/// <summary>
		/// Runs the database wizard with the given switches and returns its exit code when it has closed.
		/// </summary>
		public static int RunDatabaseWizard(string[] arguments)
		{
			return WaitFor(LaunchDatabaseWizardProcess(arguments));
		}

		public static Process LaunchDatabaseWizardProcess(string[] arguments)
		{
			return Launch(DatabaseWizardExe, arguments);
		}

		static int WaitFor(Process process)
		{
			using (process)
			{
				process.WaitForExit();
				return process.ExitCode;
			}
		}

		static Process Launch(string exe, params string[] arguments)
		{
			string path = Path.Combine(InstallFolder, exe);
			if (!File.Exists(path))
				throw new FileNotFoundException(path);
			var args = new StringBuilder();
			foreach (string arg in arguments)
				args.Append(args.Length > 0 ? " " : "").Append(arg.IndexOf(' ') < 0 ? arg : "\"" + arg + "\"");
			return Process.Start(new ProcessStartInfo(path, args.ToString()) { UseShellExecute = false, WorkingDirectory = InstallFolder });
		}
	}

	public static class AppLauncher
	{
		/// <summary>
		/// Runs a process and waits for it, at most timeout ms (0: no limit). Returns its exit code,
		/// or -1 with the reason when it could not be started or did not end in time.
		/// </summary>
		public static int Start(ProcessStartInfo info, int timeout, out Exception failedReason)
		{
			failedReason = null;
			try
			{
				using (Process process = Process.Start(info))
				{
					if (process.WaitForExit(timeout > 0 ? timeout : -1))
						return process.ExitCode;
					failedReason = new TimeoutException(info.FileName);
				}
			}
			catch (Exception ex)
			{
				failedReason = ex;
			}
			return -1;
		}
	}
}
