using System;
using System.Collections.ObjectModel;
using System.IO;
using Maestro.Clustering;

namespace Maestro
{
	/// <summary>
	/// The failover cluster this computer belongs to. No cluster service runs here, so the computer
	/// is never part of a cluster: no online resource, no nodes, no cluster name.
	/// </summary>
	public static class ClusterHelper
	{
		public static string ClusterGuid
		{
			get { return null; }
		}

		/// <summary>
		/// The peer cache of a computer that is not in a cluster lies in the product's data folder.
		/// </summary>
		public static string PeerCachePath
		{
			get { return Path.Combine(Path.GetDirectoryName(Storage.Directory.Logs), "PeerCache.sdf"); }
		}

		public static void InitializeCluster()
		{
		}

		public static void FreeCluster()
		{
		}

		public static void CheckForClusterOnline()
		{
		}

		public static bool IsResourceOnline()
		{
			return false;
		}

		public static string ClusterName()
		{
			return null;
		}

		public static MaestroServiceResource GetOnlineResource()
		{
			return null;
		}

		public static ReadOnlyCollection<ClusterNode> GetNodes()
		{
			return null;
		}
	}
}

namespace Maestro.Clustering
{
	public enum ClusterNodeState
	{
		Up,
		Down
	}

	public class ClusterNode
	{
		public string Name { get; set; }
		public ClusterNodeState State { get; set; }
	}

	public class ClusterInfo
	{
		public string Name { get; set; }
	}

	/// <summary>
	/// The cluster resource the service runs as, with the node that owns it.
	/// </summary>
	public class MaestroServiceResource
	{
		public ClusterNode OwnerNode { get; set; }
		public ClusterInfo Cluster { get; set; }
		public string ClusterGUID { get; set; }
	}

	/// <summary>
	/// The cluster state at one moment, for the console.
	/// </summary>
	public sealed class ClusterSnapshot : IDisposable
	{
		public bool ResourceOnline
		{
			get { return ClusterHelper.IsResourceOnline(); }
		}

		public string ClusterName
		{
			get { return ClusterHelper.ClusterName(); }
		}

		public string ClusterGuid
		{
			get { return ClusterHelper.ClusterGuid; }
		}

		public void Dispose()
		{
		}
	}
}
