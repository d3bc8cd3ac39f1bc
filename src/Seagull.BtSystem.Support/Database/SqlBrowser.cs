using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Seagull.BtSystem.Support.Database
{
	/// <summary>
	/// Asks the SQL Server Browser services of the network (UDP 1434) which instances they serve.
	/// </summary>
	internal class SqlBrowser : IDisposable
	{
		const int BrowserPort = 1434;
		const byte BroadcastRequest = 0x02;
		const byte ServerResponse = 0x05;
		const string DefaultInstance = "MSSQLSERVER";

		private readonly UdpClient m_client = new UdpClient();

		/// <summary>
		/// Broadcasts one request and hands each instance named in the answers that come within
		/// wait to found, as "server" or "server\instance".
		/// </summary>
		public void Search(TimeSpan wait, Action<string> found)
		{
			m_client.EnableBroadcast = true;
			m_client.Client.ReceiveTimeout = (int)wait.TotalMilliseconds;
			m_client.Send(new byte[] { BroadcastRequest }, 1, new IPEndPoint(IPAddress.Broadcast, BrowserPort));
			DateTime end = DateTime.UtcNow + wait;
			while (DateTime.UtcNow < end)
			{
				IPEndPoint from = null;
				byte[] answer;
				try
				{
					answer = m_client.Receive(ref from);
				}
				catch (SocketException)
				{
					return;
				}
				foreach (string name in ParseResponse(answer))
					found(name);
			}
		}

		/// <summary>
		/// An answer is 0x05, a 16-bit length, then "key;value;" pairs with ";;" after each instance.
		/// </summary>
		internal static List<string> ParseResponse(byte[] answer)
		{
			var names = new List<string>();
			if (answer == null || answer.Length < 3 || answer[0] != ServerResponse)
				return names;
			string text = Encoding.ASCII.GetString(answer, 3, answer.Length - 3);
			foreach (string instance in text.Split(new[] { ";;" }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = instance.Split(';');
				string server = null, name = null;
				for (int i = 0; i + 1 < parts.Length; i += 2)
				{
					if (parts[i].Equals("ServerName", StringComparison.OrdinalIgnoreCase))
						server = parts[i + 1];
					else if (parts[i].Equals("InstanceName", StringComparison.OrdinalIgnoreCase))
						name = parts[i + 1];
				}
				if (!string.IsNullOrEmpty(server))
					names.Add(string.IsNullOrEmpty(name) || name.Equals(DefaultInstance, StringComparison.OrdinalIgnoreCase) ? server : server + "\\" + name);
			}
			return names;
		}

		public void Dispose()
		{
			m_client.Close();
		}
	}
}
