using Seagull.BtSystem.Client;
using Seagull.BtSystem.Network;
using Xunit;

namespace Seagull.BtSystem.Setup.Tests
{
	/// <summary>
	/// The data service's client library against the running service.
	/// </summary>
	[Collection("services")]
	public class ClientTests
	{
		readonly Services m_services;

		public ClientTests(Services services)
		{
			m_services = services;
		}

		[Fact]
		public void HelperReadsTheServiceSettingsAndSubmitsItsChanges()
		{
			m_services.SetDatabase("Data Source=localhost;Initial Catalog=ClientTest;Connect Timeout=1", true);
			ServiceClientHelper helper = new ServiceClientHelper();

			Assert.True(helper.Connect());
			Assert.Equal("Data Source=localhost;Initial Catalog=ClientTest;Connect Timeout=1", helper.ConnectionStr);
			Assert.True(helper.SystemDbIsSetup);
			helper.MaintenanceEnabled = true;
			helper.SetTask(0, helper.GetDefaultMaintenanceTask());
			Assert.True(helper.SubmitServiceProperties());

			XmlDataService saved = m_services.Read();
			Assert.True(saved.Maintenance.Enable);
			Assert.Equal(15, saved.Maintenance.Tasks[0].OlderThan);
		}

		[Fact]
		public void NoConnectionToAServiceThatDoesNotAnswer()
		{
			object port = ServerStatelessConnection.Settings["TcpPortDataService"];
			ServerStatelessConnection.Settings["TcpPortDataService"] = 1;
			try
			{
				Assert.Null(BssNetwork.Instance.GetConnection(new Peer("localhost")));
				Assert.False(new ServiceClientHelper().Connect());
			}
			finally
			{
				ServerStatelessConnection.Settings["TcpPortDataService"] = port;
			}
		}
	}
}
