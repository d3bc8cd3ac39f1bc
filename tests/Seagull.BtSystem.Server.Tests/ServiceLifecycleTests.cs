using System;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;

namespace Seagull.BtSystem.Server.Tests
{
	/// <summary>
	/// Start and stop under mono-service, the job queue on disk across a restart, and the installer.
	/// </summary>
	public class ServiceLifecycleTests
	{
		[Fact]
		public void ServiceStartsOpensItsChannelAndStops()
		{
			using (ServiceHost host = new ServiceHost())
			{
				host.Start();

				Assert.True(host.Stop());
				Assert.Throws<System.Net.Sockets.SocketException>(() => new System.Net.Sockets.TcpClient("127.0.0.1", host.Port));
			}
		}

		[Fact]
		public void LoggedMessageWaitsOnDiskWhileNoDatabaseAnswersAndAfterARestart()
		{
			using (ServiceHost host = new ServiceHost())
			{
				host.Start();
				XmlDataService settings = new XmlDataService();
				settings.Database = new DataServiceDatabase();
				settings.Database.ConnectionString = new DataServiceDatabaseConnectionString();
				settings.Database.ConnectionString.Value = "Data Source=127.0.0.1,1;Initial Catalog=BtSystem;User ID=bt;Password=bt;Connect Timeout=3";
				settings.Settings = new DataServiceSettings();
				settings.Settings.SystemDbIsSetup = true;
				settings.Settings.SystemDbIsSetupSpecified = true;
				host.Connect().GetProperties().SetServiceProperties(XmlDataService.Serialize(settings), null, PropertiesActions.Replace, 5, null);

				XmlMessage message = new XmlMessage();
				message.Guid = Guid.NewGuid();
				message.Text = "queued while the database is away";
				message.Severity = "Error";
				message.Category = "Test";
				host.Connect().GetMessageLog().LogMessageXml(XmlMessage.Serialize(message), null);

				host.Stop();
				Assert.True(QueuedOnDisk(host, message.Guid));

				host.Start();
				host.Stop();
				Assert.True(QueuedOnDisk(host, message.Guid));
			}
		}

		[Fact]
		public void InstallAndUninstallRunTheirCodePath()
		{
			using (ServiceHost host = new ServiceHost())
			{
				Assert.Equal(0, Run(host.ExePath, "/install"));
				Assert.Equal(0, Run(host.ExePath, "/uninstall"));
			}
		}

		[Fact]
		public void InstallStopsAtTheWindowsAccountDirectory()
		{
			using (ServiceInstaller installer = new ServiceInstaller())
			{
				installer.Context = new InstallContext(null, new string[0]);
				MethodInfo beforeInstall = typeof(ServiceInstaller).GetMethod("DataServiceProcessInstaller_BeforeInstall", BindingFlags.Instance | BindingFlags.NonPublic);

				TargetInvocationException e = Assert.Throws<TargetInvocationException>(() => beforeInstall.Invoke(installer, new object[] { installer, null }));

				Assert.IsType<UriFormatException>(e.InnerException);
			}
		}

		static bool QueuedOnDisk(ServiceHost host, Guid guid)
		{
			foreach (string file in Directory.GetFiles(host.CacheFolder, "ThreadMessageQueue*.eds"))
				if (Encoding.UTF8.GetString(File.ReadAllBytes(file)).Contains(guid.ToString()))
					return true;
			return false;
		}

		static int Run(string exe, string argument)
		{
			using (Process process = Process.Start(new ProcessStartInfo("mono", exe + " " + argument) { UseShellExecute = false }))
			{
				Assert.True(process.WaitForExit(20000));
				return process.ExitCode;
			}
		}
	}
}
