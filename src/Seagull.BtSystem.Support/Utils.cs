using System;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;

namespace Seagull.BtSystem.Support
{
	/// <summary>
	/// Shared helpers of the system: string comparison, machine and domain names, and the data
	/// folders under CommonApplicationData\Seagull\System (the root the database wizard logs to).
	/// </summary>
	public static class Utils
	{
		const int NetBiosNameLength = 15;

		public static bool EqualInvariantCulture(this string a, string b, bool ignoreCase)
		{
			return string.Compare(a, b, CultureInfo.InvariantCulture, ignoreCase ? CompareOptions.IgnoreCase : CompareOptions.None) == 0;
		}

		public static bool EqualInvariantCultureIgnoreCase(this string a, string b)
		{
			return EqualInvariantCulture(a, b, true);
		}

		/// <summary>
		/// Names the same computer: "srv01", "SRV01.corp.local" and a longer name cut to the 15
		/// NetBIOS characters all match.
		/// </summary>
		public static bool CompareNetBiosName(string a, string b)
		{
			if (a == null || b == null)
				return false;
			return EqualInvariantCultureIgnoreCase(NetBiosName(a), NetBiosName(b));
		}

		static string NetBiosName(string name)
		{
			int dot = name.IndexOf('.');
			if (dot > 0)
				name = name.Substring(0, dot);
			return name.Length > NetBiosNameLength ? name.Substring(0, NetBiosNameLength) : name;
		}

		/// <summary>
		/// Database keys start at 1; 0 and the int.MinValue a failed lookup gives are not IDs.
		/// </summary>
		public static bool IsValidID(int id)
		{
			return id > 0;
		}

		/// <summary>
		/// The name this machine answers to: the cluster's network name when running as a cluster
		/// resource, else the computer name.
		/// </summary>
		public static string LocalMachineName
		{
			get
			{
				string cluster = Environment.GetEnvironmentVariable("_CLUSTER_NETWORK_NAME_");
				return string.IsNullOrEmpty(cluster) ? Environment.MachineName : cluster;
			}
		}

		/// <summary>
		/// A domain given as DNS name ("corp.example.com") or short name ("corp") resolves to the
		/// same short upper-case name; an empty domain stays empty.
		/// </summary>
		public static string ResolveDomainAlias(string domain)
		{
			if (string.IsNullOrEmpty(domain) || domain.Trim().Length == 0)
				return string.Empty;
			domain = domain.Trim();
			int dot = domain.IndexOf('.');
			if (dot > 0)
				domain = domain.Substring(0, dot);
			return domain.ToUpperInvariant();
		}

		/// <summary>
		/// The machine's domain, in the form ResolveDomainAlias gives; empty when the machine is in
		/// no domain.
		/// </summary>
		public static void GetDomain(out string domain, out bool partOfDomain)
		{
			string dns = null;
			try
			{
				dns = IPGlobalProperties.GetIPGlobalProperties().DomainName;
			}
			catch (Exception)
			{
			}
			if (dns == "(none)")
				dns = null;
			domain = ResolveDomainAlias(dns);
			partOfDomain = domain.Length > 0;
		}

		/// <summary>
		/// The plan's name is the name of its type.
		/// </summary>
		public static string NameFromPlanType(Enum planType)
		{
			return planType.ToString();
		}

		static string DataPath
		{
			get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Seagull"), "System"); }
		}

		/// <summary>
		/// The folder that holds the service's Config.xml (no trailing separator). False when it
		/// cannot be created.
		/// </summary>
		public static bool GetConfigPath(out string path)
		{
			path = DataPath;
			return EnsureFolder(path);
		}

		public static bool GetCachePath(ref string path)
		{
			path = Path.Combine(DataPath, "Cache");
			return EnsureFolder(path);
		}

		public static bool GetTempPath(ref string path)
		{
			path = Path.Combine(DataPath, "Temp");
			return EnsureFolder(path);
		}

		/// <summary>
		/// The default backup folder, ending with a separator so a file name can be appended.
		/// </summary>
		public static bool GetArchivePath(ref string path)
		{
			path = Path.Combine(DataPath, "Archive") + Path.DirectorySeparatorChar;
			return EnsureFolder(path);
		}

		static bool EnsureFolder(string path)
		{
			try
			{
				Directory.CreateDirectory(path);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}

	public delegate void DelegateUpdate();

	public delegate void DelegateServerName(string serverName);

	public enum ConnectionStatus
	{
		OK,
		Connected,
		NotConnected
	}
}
