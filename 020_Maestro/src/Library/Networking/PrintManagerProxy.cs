using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace Maestro.Library.Networking
{
	/// <summary>
	/// The print server (PrintManagerService) of one computer, reached over the TCP remoting
	/// channel on Channel.Port. A computer that cannot be reached gives a ConnectException.
	/// </summary>
	public class PrintManagerProxy : IPrintManager
	{
		public enum UserCredentials
		{
			CurrentUser,
			PrintManagerAdmin
		}

		private static readonly object _channelLock = new object();
		private static readonly Dictionary<string, string> _ipAddresses = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		private readonly string _host;
		private readonly IPrintManager _printManager;
		private string _protocolVersion;

		public PrintManagerProxy(string host)
			: this(host, UserCredentials.CurrentUser, false)
		{
		}

		// The credentials matter only on a secure channel, which Mono's TCP channel lacks.
		public PrintManagerProxy(string host, UserCredentials credentials, bool secure)
		{
			_host = host;
			lock (_channelLock)
			{
				if (ChannelServices.GetChannel("tcp") == null)
				{
					IDictionary properties = new Hashtable();
					properties["secure"] = secure;
					ChannelServices.RegisterChannel(new TcpClientChannel(properties, null), false);
				}
			}
			string address;
			lock (_ipAddresses)
			{
				if (!_ipAddresses.TryGetValue(host, out address))
					address = host;
			}
			_printManager = (IPrintManager)Activator.GetObject(typeof(IPrintManager), string.Format("tcp://{0}:{1}/{2}", address, Channel.Port, Channel.Name));
		}

		/// <summary>
		/// Takes the computers' addresses from the network data, so a proxy made by a computer's
		/// name reaches the address that computer reported.
		/// </summary>
		public static void UpdateIpAddressTable(NetworkDataSet nds)
		{
			lock (_ipAddresses)
			{
				foreach (NetworkDataSet.ComputersRow row in nds.Computers)
				{
					if (!row.IsNull("ComputerName") && !row.IsIpAddressNull() && row.IpAddress.Length > 0)
						_ipAddresses[row.ComputerName] = row.IpAddress;
				}
			}
		}

		/// <summary>
		/// The peer's protocol version, asked once.
		/// </summary>
		public string ProtocolVersion
		{
			get
			{
				if (_protocolVersion == null)
					_protocolVersion = GetProtocolVersion();
				return _protocolVersion;
			}
		}

		private T Call<T>(Func<T> call)
		{
			try
			{
				return call();
			}
			catch (Exception e) when (e is SocketException || e is RemotingException && e.InnerException is SocketException)
			{
				throw new ConnectException(_host, e);
			}
		}

		private void Call(Action call)
		{
			Call<object>(() => { call(); return null; });
		}

		public string GetProtocolVersion()
		{
			return Call(() => _printManager.GetProtocolVersion());
		}

		public DataSet GetNetworkDataSet(NetworkDataType dataType, Hashtable filterProperties)
		{
			return Call(() => _printManager.GetNetworkDataSet(dataType, filterProperties));
		}

		public void UpdateNetworkDataSet(DataSet nds, NetworkDataType dataType, Hashtable filterProperties)
		{
			Call(() => _printManager.UpdateNetworkDataSet(nds, dataType, filterProperties));
		}

		public void InjectDataSet(string source, DataSet ds)
		{
			Call(() => _printManager.InjectDataSet(source, ds));
		}

		public void ExecutePrintScript(byte[] script)
		{
			Call(() => _printManager.ExecutePrintScript(script));
		}

		public void ExecutePrintScript(byte[] script, ref StringDictionary variables)
		{
			StringDictionary values = variables;
			Call(() => _printManager.ExecutePrintScript(script, ref values));
			variables = values;
		}

		public void DetectPeers(StringCollection peers)
		{
			Call(() => _printManager.DetectPeers(peers));
		}

		public void ForgetPeers(StringCollection peers)
		{
			Call(() => _printManager.ForgetPeers(peers));
		}

		public Hashtable GetPeerIdentification()
		{
			return Call(() => _printManager.GetPeerIdentification());
		}

		public string GetDatabaseConnection()
		{
			return Call(() => _printManager.GetDatabaseConnection());
		}

		public void SetDatabaseConnection(string dbConnection)
		{
			Call(() => _printManager.SetDatabaseConnection(dbConnection));
		}

		public int GetSettingsVersion()
		{
			return Call(() => _printManager.GetSettingsVersion());
		}

		public void PutFile(FileTransfer fileTransferObject)
		{
			Call(() => _printManager.PutFile(fileTransferObject));
		}

		public void GetFile(ref FileTransfer fileTransferObject)
		{
			FileTransfer transfer = fileTransferObject;
			Call(() => _printManager.GetFile(ref transfer));
			fileTransferObject = transfer;
		}

		public void DeleteFile(string pathName)
		{
			Call(() => _printManager.DeleteFile(pathName));
		}

		public void RouteEvent(int messageIds, byte[] eventXml)
		{
			Call(() => _printManager.RouteEvent(messageIds, eventXml));
		}

		public void RouteEvent(List<EventMessage> eventMessages)
		{
			Call(() => _printManager.RouteEvent(eventMessages));
		}
	}
}
