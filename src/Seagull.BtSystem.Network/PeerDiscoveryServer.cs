using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Seagull.BtSystem.Network
{
	/// <summary>
	/// Lets clients find a service on the network: a query datagram that reaches the server port
	/// (UDP) is answered, to the asker's client port, with the service's name and this computer's
	/// name.
	/// </summary>
	public class PeerDiscoveryServer
	{
		private readonly string m_name;
		private readonly int m_serverPort;
		private readonly int m_clientPort;
		private UdpClient m_socket;
		private Thread m_thread;
		private volatile bool m_stopping;

		public PeerDiscoveryServer(string name, int serverPort, int clientPort)
		{
			m_name = name;
			m_serverPort = serverPort;
			m_clientPort = clientPort;
		}

		public void Start()
		{
			m_socket = new UdpClient(m_serverPort);
			m_thread = new Thread(Listen);
			m_thread.IsBackground = true;
			m_thread.Name = "PeerDiscoveryServer";
			m_thread.Start();
		}

		public void Stop()
		{
			if (m_socket == null)
				return;

			m_stopping = true;
			m_socket.Close();
			m_thread.Join();
			m_socket = null;
		}

		private void Listen()
		{
			UdpClient socket = m_socket;
			byte[] answer = Encoding.UTF8.GetBytes(m_name + "\n" + Environment.MachineName);
			while (!m_stopping)
			{
				try
				{
					IPEndPoint asker = new IPEndPoint(IPAddress.Any, 0);
					socket.Receive(ref asker);
					socket.Send(answer, answer.Length, new IPEndPoint(asker.Address, m_clientPort));
				}
				catch (Exception)
				{
					// A failed datagram keeps the server listening. Once Stop closes the socket,
					// Receive and Send fail in ways that depend on the system (on Linux a waiting
					// Receive first returns empty, and UdpClient throws a null reference while it
					// closes), so the loop ends on the stop flag, whatever the error.
				}
			}
		}
	}
}
