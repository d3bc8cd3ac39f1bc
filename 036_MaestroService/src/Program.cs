using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Threading;

namespace Maestro.Service
{
	static class Program
	{
		/// <summary>
		/// Runs the service; "/stop" and "/restart" (which the service starts itself with) stop the
		/// running service and, for a restart, start it again.
		/// </summary>
		static void Main(string[] args)
		{
			string command = args.Length > 0 ? args[0].ToLowerInvariant() : null;
			if (command != "/stop" && command != "/restart")
			{
				ServiceBase.Run(new MaestroService());
			}
			else if (Environment.OSVersion.Platform == PlatformID.Win32NT)
			{
				using (ServiceController controller = new ServiceController(Identity.Service.Name))
				{
					controller.Stop();
					controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(1));
					if (command == "/restart")
						controller.Start();
				}
			}
			else
			{
				StopMonoService(command == "/restart");
			}
		}

		/// <summary>
		/// Without a service control manager the service runs under mono-service: the process whose
		/// command line hosts this program is stopped with SIGTERM (mono-service then calls OnStop)
		/// and, for a restart, started again with the same command line.
		/// </summary>
		static void StopMonoService(bool restart)
		{
			string program = Path.GetFileName(Identity.Component.ServicePath);
			int self = Process.GetCurrentProcess().Id;
			foreach (string directory in Directory.GetDirectories("/proc"))
			{
				int pid;
				string[] commandLine;
				if (!int.TryParse(Path.GetFileName(directory), out pid) || pid == self)
					continue;
				try
				{
					commandLine = File.ReadAllText(Path.Combine(directory, "cmdline")).TrimEnd('\0').Split('\0');
				}
				catch (IOException)
				{
					continue;
				}
				if (Array.Exists(commandLine, a => a.EndsWith("mono-service.exe")) && Array.Exists(commandLine, a => Path.GetFileName(a) == program))
				{
					Process service = Process.GetProcessById(pid);
					Process.Start("kill", "-TERM " + pid).WaitForExit();
					service.WaitForExit(60000);
					if (restart)
					{
						Thread.Sleep(1000);
						Process.Start(commandLine[0], string.Join(" ", Array.ConvertAll(commandLine, a => "\"" + a + "\""), 1, commandLine.Length - 1));
					}
				}
			}
		}
	}
}
