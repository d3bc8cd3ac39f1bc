using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Maestro;
using Maestro.Library.Networking;
using Microsoft.Win32;
using Xunit;

namespace Maestro.Tests
{
	/// <summary>
	/// The service from out/, run under mono-service on a free port, with its registry in a temp
	/// folder that this process shares (so PrintManagerProxy finds the port).
	/// </summary>
	public sealed class MaestroServiceProcess : IDisposable
	{
		static readonly string RegistryFolder = Path.Combine(Path.GetTempPath(), "maestro-tests-" + Process.GetCurrentProcess().Id);
		public static readonly int Port;
		public static readonly string OutFolder;

		readonly string _lockFile = Path.Combine(RegistryFolder, "service.lock");
		Process _service;

		static MaestroServiceProcess()
		{
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", RegistryFolder);
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();

			string folder = Path.GetDirectoryName(typeof(MaestroServiceProcess).Assembly.Location);
			while (!File.Exists(Path.Combine(folder, "out", "Maestro.Service.exe")))
				folder = Path.GetDirectoryName(folder);
			OutFolder = Path.Combine(folder, "out");
		}

		public MaestroServiceProcess()
		{
			Channel.SetPort(Port);
			ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("/usr/lib/mono/4.5/mono-service.exe -l:{0} -d:{1} {1}/Maestro.Service.exe", _lockFile, OutFolder));
			start.UseShellExecute = false;
			start.EnvironmentVariables["MONO_REGISTRY_PATH"] = RegistryFolder;
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			_service = Process.Start(start);
			Proxy = new PrintManagerProxy("127.0.0.1");
			WaitFor(() => { try { return Proxy.GetProtocolVersion() != null; } catch (Exception) { return false; } }, "the service did not open its channel");
			WaitFor(() => GetNetworkDataSet(NetworkDataType.Printers).Printers.Count > 0, "the printer monitor did not start");
		}

		public PrintManagerProxy Proxy { get; private set; }

		public bool HasExited
		{
			get { return _service.HasExited; }
		}

		public NetworkDataSet GetNetworkDataSet(NetworkDataType dataType)
		{
			NetworkDataSet nds = new NetworkDataSet();
			nds.MergeExternal(Proxy.GetNetworkDataSet(dataType, new Hashtable()));
			return nds;
		}

		public static void WaitFor(Func<bool> condition, string failure)
		{
			for (int i = 0; i < 150 && !condition(); i++)
				Thread.Sleep(200);
			Assert.True(condition(), failure);
		}

		/// <summary>
		/// Stops the service the way it stops itself: its program with "/stop".
		/// </summary>
		public void Stop()
		{
			using (Process stop = Process.Start(new ProcessStartInfo("mono", Path.Combine(OutFolder, "Maestro.Service.exe") + " /stop") { UseShellExecute = false }))
			{
				stop.WaitForExit(60000);
			}
			_service.WaitForExit(30000);
		}

		// Only this test's service: "/stop" would end every Maestro service on the machine.
		public void Dispose()
		{
			if (!_service.HasExited)
			{
				using (Process stop = Process.Start("kill", "-TERM " + _service.Id))
					stop.WaitForExit();
				_service.WaitForExit(30000);
			}
			if (!_service.HasExited)
				_service.Kill();
			_service.Dispose();
			Directory.Delete(RegistryFolder, true);
		}
	}
}
