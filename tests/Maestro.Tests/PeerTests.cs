using System;
using System.Collections.Specialized;
using System.Net;
using Maestro.Library.Networking;
using Xunit;

namespace Maestro.Tests
{
	[Collection("Maestro service")]
	public class PeerTests : IClassFixture<MaestroServiceProcess>
	{
		readonly MaestroServiceProcess _service;

		public PeerTests(MaestroServiceProcess service)
		{
			_service = service;
		}

		/// <summary>
		/// Detecting the peer named like this computer queries it over TCP (its answer time is
		/// recorded); forgetting it by its GUID takes it out of the computers table.
		/// </summary>
		[Fact]
		public void DetectPeersQueriesThisComputerAndForgetPeersRemovesIt()
		{
			NetworkDataSet.ComputersRow computer = null;
			MaestroServiceProcess.WaitFor(() => (computer = _service.GetNetworkDataSet(NetworkDataType.Computers).FindComputerByName(Dns.GetHostName())) != null
				&& _service.GetNetworkDataSet(NetworkDataType.Computers).FindComputerStatus(computer.ComputerGuid) != null, "this computer has no status yet");
			string guid = computer.ComputerGuid;
			DateTime answered = _service.GetNetworkDataSet(NetworkDataType.Computers).FindComputerStatus(guid).LastResponseTimeUTC;

			_service.Proxy.DetectPeers(new StringCollection { Dns.GetHostName() });
			MaestroServiceProcess.WaitFor(() => _service.GetNetworkDataSet(NetworkDataType.Computers).FindComputerStatus(guid).LastResponseTimeUTC > answered, "this computer was not queried");

			_service.Proxy.ForgetPeers(new StringCollection { guid });
			MaestroServiceProcess.WaitFor(() => _service.GetNetworkDataSet(NetworkDataType.Computers).FindComputer(guid) == null, "this computer was not forgotten");
			Assert.NotNull(_service.GetNetworkDataSet(NetworkDataType.Computers).DeletedComputers.FindByComputerGuid(guid));
		}
	}
}
