using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Seagull.BtSystem.Server.Tests
{
	/// <summary>
	/// The data service run under mono-service from a copy of out/ in a temp folder, on free ports
	/// and with a short thread shutdown time; Start returns once its startup has finished. The
	/// service's data folder (Config.xml, job queues) is set aside while the tests run and put back
	/// afterwards.
	/// </summary>
	public sealed class ServiceHost : IDisposable
	{
		public static readonly string DataFolder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Seagull"), "System");

		public readonly string Folder = Path.Combine(Path.GetTempPath(), "btsvc-" + Guid.NewGuid().ToString("N"));
		public readonly int Port = FreePort();
		readonly int m_discoveryPort = FreePort();
		readonly int m_answerPort = FreePort();
		readonly string m_savedData = DataFolder + ".saved-" + Guid.NewGuid().ToString("N");
		Process m_process;

		static ServiceHost()
		{
			Hashtable props = new Hashtable();
			props["name"] = "test client";
			props["port"] = 0;
			ChannelServices.RegisterChannel(new TcpChannel(props, new BinaryClientFormatterSinkProvider(), null), false);
		}

		public ServiceHost()
		{
			string outDir = OutFolder();
			Directory.CreateDirectory(Folder);
			foreach (string file in Directory.GetFiles(outDir, "*.dll"))
				File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
			File.Copy(Path.Combine(outDir, "BtSystem.Service.exe"), ExePath);
			File.WriteAllText(ExePath + ".config", string.Format(ConfigFormat, Port, m_discoveryPort, m_answerPort, Guid.NewGuid().ToString("N")));

			if (Directory.Exists(DataFolder))
				Directory.Move(DataFolder, m_savedData);
		}

		public string ExePath { get { return Path.Combine(Folder, "BtSystem.Service.exe"); } }

		public string CacheFolder { get { return Path.Combine(DataFolder, "Cache"); } }

		public void Start()
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "/usr/lib/mono/4.5/mono-service.exe -l:" + Path.Combine(Folder, "svc.lock") + " " + ExePath);
			info.UseShellExecute = false;
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			m_process = Process.Start(info);

			DateTime end = DateTime.Now.AddSeconds(20);
			while (true)
			{
				try
				{
					Connect().GetProperties();
					// The startup thread's last step starts the discovery server: once that answers,
					// a settings change no longer runs into the startup.
					using (UdpClient asker = new UdpClient(new IPEndPoint(IPAddress.Loopback, m_answerPort)))
					{
						asker.Client.ReceiveTimeout = 200;
						asker.Send(new byte[1], 1, new IPEndPoint(IPAddress.Loopback, m_discoveryPort));
						IPEndPoint server = null;
						asker.Receive(ref server);
					}
					return;
				}
				catch (Exception)
				{
					if (DateTime.Now > end || m_process.HasExited)
						throw new InvalidOperationException("The service did not register its remote object or finish its startup.");
					System.Threading.Thread.Sleep(200);
				}
			}
		}

		/// <summary>
		/// Ends the service as mono-service is told to (SIGTERM), which runs OnStop.
		/// </summary>
		public bool Stop()
		{
			if (m_process == null || m_process.HasExited)
				return true;
			Process.Start("kill", "-TERM " + m_process.Id).WaitForExit();
			bool exited = m_process.WaitForExit(20000);
			m_process = null;
			return exited;
		}

		public IDataServices Connect()
		{
			return (IDataServices)Activator.GetObject(typeof(IDataServices), "tcp://127.0.0.1:" + Port + "/DataServiceSingleton");
		}

		public void Dispose()
		{
			if (m_process != null && !m_process.HasExited)
			{
				if (!Stop())
					m_process.Kill();
			}
			if (Directory.Exists(DataFolder))
				Directory.Delete(DataFolder, true);
			if (Directory.Exists(m_savedData))
				Directory.Move(m_savedData, DataFolder);
			Directory.Delete(Folder, true);
		}

		static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		static string OutFolder()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "Directory.Build.props")))
				dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
			return Path.Combine(dir, "out");
		}

		const string ConfigFormat = @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <configSections>
    <sectionGroup name=""applicationSettings"" type=""System.Configuration.ApplicationSettingsGroup, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"">
      <section name=""Seagull.BtSystem.Settings"" type=""System.Configuration.ClientSettingsSection, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"" />
    </sectionGroup>
  </configSections>
  <applicationSettings>
    <Seagull.BtSystem.Settings>
      <setting name=""TcpPortDataService"" serializeAs=""String""><value>{0}</value></setting>
      <setting name=""ServerPort"" serializeAs=""String""><value>{1}</value></setting>
      <setting name=""ClientPort"" serializeAs=""String""><value>{2}</value></setting>
      <setting name=""IpcPortDataService"" serializeAs=""String""><value>{3}</value></setting>
      <setting name=""ThreadShutDownTimeout"" serializeAs=""String""><value>2</value></setting>
    </Seagull.BtSystem.Settings>
  </applicationSettings>
</configuration>";
	}
}
