using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Win32;
using Seagull.BtSystem.Support.Database;

namespace Seagull.BtSystem.Support
{
	/// <summary>
	/// Finds SQL Server instances: those installed on this machine (from the registry) and, in a
	/// background search, those announced on the network. Each found name is raised through
	/// OnServerDetected, on the search thread.
	/// </summary>
	public class MsSqlSearcher : IDisposable
	{
		const string InstancesKey = @"SOFTWARE\Microsoft\Microsoft SQL Server";
		const string DefaultInstance = "MSSQLSERVER";
		static readonly TimeSpan NetworkWait = TimeSpan.FromSeconds(3);

		private readonly object m_lock = new object();
		private SqlBrowser m_browser;

		public event DelegateServerName OnServerDetected;

		/// <summary>
		/// The names of the instances installed on this machine (MSSQLSERVER for the default one).
		/// </summary>
		public List<string> SearchLocalInstances()
		{
			var instances = new List<string>();
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(InstancesKey))
			{
				string[] names = key == null ? null : key.GetValue("InstalledInstances") as string[];
				if (names != null)
					instances.AddRange(names);
			}
			return instances;
		}

		public void StartSearch()
		{
			var browser = new SqlBrowser();
			lock (m_lock)
			{
				if (m_browser != null)
					m_browser.Dispose();
				m_browser = browser;
			}
			var thread = new Thread(() => Search(browser));
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Searches again; a search still running is dropped.
		/// </summary>
		public void RefreshSearch()
		{
			StartSearch();
		}

		private void Search(SqlBrowser browser)
		{
			try
			{
				foreach (string instance in SearchLocalInstances())
					Detected(browser, instance.Equals(DefaultInstance, StringComparison.OrdinalIgnoreCase) ? Utils.LocalMachineName : Utils.LocalMachineName + "\\" + instance);
				browser.Search(NetworkWait, name => Detected(browser, name));
			}
			catch (Exception)
			{
				// A search stopped by Dispose or RefreshSearch, or a network without broadcast, ends quietly.
			}
			finally
			{
				browser.Dispose();
			}
		}

		private void Detected(SqlBrowser browser, string name)
		{
			DelegateServerName handler = OnServerDetected;
			lock (m_lock)
			{
				if (browser != m_browser)
					return;
			}
			if (handler != null)
				handler(name);
		}

		public void Dispose()
		{
			lock (m_lock)
			{
				if (m_browser != null)
					m_browser.Dispose();
				m_browser = null;
			}
		}
	}
}
