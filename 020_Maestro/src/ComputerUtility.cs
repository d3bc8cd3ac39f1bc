using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Maestro
{
	/// <summary>
	/// Names and addresses of this computer. On a cluster the computer is the cluster (its online
	/// resource); the node is the machine itself.
	/// </summary>
	public static class ComputerUtility
	{
		public static string NodeComputerName
		{
			get { return Dns.GetHostName().ToUpperInvariant(); }
		}

		public static string NodeComputerIpAddress
		{
			get { return GetIpAddress(Dns.GetHostName()); }
		}

		public static string ComputerName
		{
			get { return IsClustered() ? ClusterHelper.ClusterName().ToUpperInvariant() : NodeComputerName; }
		}

		public static string ComputerIpAddress
		{
			get { return IsClustered() ? GetIpAddress(ClusterHelper.ClusterName()) : NodeComputerIpAddress; }
		}

		public static bool IsClustered()
		{
			return ClusterHelper.ClusterName() != null;
		}

		// The first IPv4 address of the name other than a loopback one (a name may resolve to the
		// loopback address only, as Linux hosts files often give), else the first IPv4 address of
		// a network interface that is up, else the loopback address.
		static string GetIpAddress(string hostName)
		{
			foreach (IPAddress address in Dns.GetHostAddresses(hostName))
			{
				if (address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(address))
					return address.ToString();
			}
			foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (networkInterface.OperationalStatus != OperationalStatus.Up)
					continue;
				foreach (UnicastIPAddressInformation address in networkInterface.GetIPProperties().UnicastAddresses)
				{
					if (address.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(address.Address))
						return address.Address.ToString();
				}
			}
			return IPAddress.Loopback.ToString();
		}
	}
}
