using Seagull.BtSystem.Network;

namespace Seagull.BtSystem.Client
{
	/// <summary>
	/// The data services of the network, one connection per computer asked for.
	/// </summary>
	public class BssNetwork
	{
		private static BssNetwork s_instance;
		private static readonly object s_lock = new object();

		public static BssNetwork Instance
		{
			get
			{
				lock (s_lock)
				{
					if (s_instance == null)
						s_instance = new BssNetwork();
					return s_instance;
				}
			}
		}

		public static void DisposeSingleton()
		{
			lock (s_lock)
			{
				s_instance = null;
			}
		}

		/// <summary>
		/// A connection to the data service on peer; null when that service doesn't answer.
		/// </summary>
		public ServerStatelessConnection GetConnection(Peer peer)
		{
			ServerStatelessConnection connection = new ServerStatelessConnection(peer);
			return connection.GetDataServiceOptions(false, -1) == null ? null : connection;
		}
	}
}
