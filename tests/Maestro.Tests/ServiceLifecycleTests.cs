using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Maestro.Library.Networking;
using Xunit;

namespace Maestro.Tests
{
	[Collection("Maestro service")]
	public class ServiceLifecycleTests
	{
		/// <summary>
		/// Start: the TCP channel answers, the start event is routed (it lands in the events table)
		/// and the peer discovery announces the service by UDP broadcast; "/stop" ends the service,
		/// which announces that it goes offline.
		/// </summary>
		[Fact]
		public void ServiceStartsAnnouncesItselfAndStopsOnStop()
		{
			using (UdpClient announcements = new UdpClient())
			{
				announcements.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
				announcements.Client.Bind(new IPEndPoint(IPAddress.Any, MaestroServiceProcess.Port));
				announcements.Client.ReceiveTimeout = 20000;
				using (MaestroServiceProcess service = new MaestroServiceProcess())
				{
					string hostName = Dns.GetHostName().ToUpperInvariant();
					Assert.Equal("A.1", service.Proxy.GetProtocolVersion());
					Assert.Contains("STATUS ONLINE HOST=" + hostName, Receive(announcements, "ONLINE"));
					MaestroServiceProcess.WaitFor(() => service.GetNetworkDataSet(NetworkDataType.Events).Events.Any(e => e.MessageID == 1 && e.Message == "Service started on " + hostName), "the start event was not routed");

					service.Stop();

					Assert.True(service.HasExited);
					Assert.Contains("STATUS OFFLINE HOST=" + hostName, Receive(announcements, "OFFLINE"));
				}
			}
		}

		// The first datagram whose status line carries the command.
		static string Receive(UdpClient client, string command)
		{
			IPEndPoint from = null;
			string datagram;
			do
				datagram = Encoding.ASCII.GetString(client.Receive(ref from));
			while (!datagram.Contains("STATUS " + command + " "));
			return datagram;
		}
	}
}
