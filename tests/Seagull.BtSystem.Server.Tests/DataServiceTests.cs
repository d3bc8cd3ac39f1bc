using System;
using System.IO;
using Seagull.BtSystem.DataAccess;
using Xunit;

namespace Seagull.BtSystem.Server.Tests
{
	public sealed class RunningService : IDisposable
	{
		public readonly ServiceHost Host = new ServiceHost();
		public readonly IDataServices DataServices;

		public RunningService()
		{
			Host.Start();
			DataServices = Host.Connect();
		}

		public void Dispose()
		{
			Host.Dispose();
		}
	}

	/// <summary>
	/// The remote calls of a running service, through its TCP channel.
	/// </summary>
	public class DataServiceTests : IClassFixture<RunningService>
	{
		const string Unreachable = "Data Source=127.0.0.1,1;Initial Catalog=BtSystem;User ID=bt;Password=bt;Connect Timeout=3";
		readonly RunningService m_service;

		public DataServiceTests(RunningService service)
		{
			m_service = service;
		}

		[Fact]
		public void GetServicePropertiesGivesTheServiceSettings()
		{
			XmlDataService properties = XmlDataService.Deserialize(m_service.DataServices.GetProperties().GetServiceProperties(false, 0, null));

			Assert.Equal("BarTender System Service", properties.Settings.ServiceName);
			Assert.False(properties.Settings.SystemDbIsSetup);
		}

		[Fact]
		public void SetServicePropertiesIsSavedToConfigAndReadBack()
		{
			IServerProperties server = m_service.DataServices.GetProperties();
			XmlDataService changes = new XmlDataService();
			changes.Database = new DataServiceDatabase();
			changes.Database.ConnectionString = new DataServiceDatabaseConnectionString();
			changes.Database.ConnectionString.Value = Unreachable;

			Assert.Equal(SetPropertiesResult.Success, server.SetServiceProperties(XmlDataService.Serialize(changes), null, PropertiesActions.Replace, 5, null));

			string config = File.ReadAllText(Path.Combine(ServiceHost.DataFolder, "Config.xml"));
			Assert.Contains("<CipherValue>", config);
			Assert.DoesNotContain("Password=bt", config);
			Assert.Equal(Unreachable, XmlDataService.Deserialize(server.GetServiceProperties(false, 0, null)).Database.ConnectionString.Value);
		}

		[Fact]
		public void TestConnectionFailsWithTheReasonWhenNoServerAnswers()
		{
			string reason = m_service.DataServices.GetProperties().TestConnection(Unreachable, false, null);

			Assert.False(string.IsNullOrEmpty(reason));
			Assert.Contains("Cannot connect to the BtSystem database.", reason);
		}

		[Fact]
		public void ExpectedSchemaVersionIsTheCodesVersion()
		{
			Assert.Equal(DbSchemaVersion.ExpectedSchemaVersion, m_service.DataServices.GetProperties().ExpectedSchemaVersion());
		}

		[Fact]
		public void GetBackupPathFailsAsABrokenConnection()
		{
			EntityException e = Assert.Throws<EntityException>(() => m_service.DataServices.GetDatabaseMaintenance().GetBackupPath(Unreachable));

			Assert.True(EntityException.IsConnectionBroken(e));
		}

		[Fact]
		public void GetPrintersGivesAPrinterList()
		{
			IBtReprintJob reprint = (IBtReprintJob)m_service.DataServices.GetBtPrintJob();

			XmlPrinters printers = XmlPrinters.Deserialize(reprint.GetPrinters(null));

			Assert.Single(printers.PrintersList);
		}
	}
}
