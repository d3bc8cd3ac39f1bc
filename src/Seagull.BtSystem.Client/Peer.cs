using System;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Network
{
	/// <summary>
	/// A computer that runs the data service: its name and, when it is part of a DNS domain, that
	/// domain.
	/// </summary>
	public class Peer
	{
		private readonly string m_name;
		private readonly string m_domain;
		private readonly bool m_partOfDomain;

		public Peer(string name)
			: this(name, null, false, null)
		{
		}

		/// <summary>
		/// domain is the DNS domain when partOfDomain, else the workgroup; data is not used.
		/// </summary>
		public Peer(string name, string domain, bool partOfDomain, object data)
		{
			m_name = name;
			m_domain = domain;
			m_partOfDomain = partOfDomain;
		}

		public string Name
		{
			get { return m_name; }
		}

		/// <summary>
		/// The name to reach the computer by: with its DNS domain when it has one.
		/// </summary>
		public string GetFullName()
		{
			if (m_partOfDomain && !string.IsNullOrEmpty(m_domain))
				return m_name + "." + m_domain;
			return m_name;
		}

		public bool Equals(Peer peer)
		{
			return peer != null && Utils.EqualInvariantCultureIgnoreCase(GetFullName(), peer.GetFullName());
		}
	}
}
