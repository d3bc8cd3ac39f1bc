using System;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.Server;

namespace Seagull.BtSystem.Reprint
{
	/// <summary>
	/// The reprint and preview calls of the data service on the computer that printed a job.
	/// </summary>
	public static class ReprintSupport
	{
		/// <summary>
		/// The data service of peer; null when it does not answer.
		/// </summary>
		public static ServerStatelessConnection GetConnection(Peer peer)
		{
			return BssNetwork.Instance.GetConnection(peer);
		}

		/// <summary>
		/// The serialized XmlValidationResult of the job; empty when the service could not check it.
		/// </summary>
		public static string Validate(ServerStatelessConnection connection, int printJobId, Guid requestGuid)
		{
			return connection.Validate(printJobId, requestGuid);
		}

		public static PreviewResult GeneratePreview(ServerStatelessConnection connection, int printedLabelId, string type, string colors, string dpi, Guid requestGuid)
		{
			return connection.GeneratePreview(printedLabelId, type, colors, dpi, requestGuid);
		}
	}
}
