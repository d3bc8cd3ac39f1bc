using System;
using System.Collections;
using System.Data.Common;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Security.Principal;
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.Server;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Client
{
	/// <summary>
	/// The data service of one computer, reached over TCP remoting at the port and name of the
	/// settings (TcpPortDataService, DataServiceSingleton). Each call asks the service's root object
	/// for a fresh worker object; nothing is held between calls.
	/// </summary>
	public class ServerStatelessConnection
	{
		private const string DataSource = "data source";
		private const string InitialCatalog = "initial catalog";

		private static readonly Settings s_settings = new Settings();
		private static readonly object s_channelLock = new object();
		private static bool s_channelRegistered;

		private readonly Peer m_peer;
		private IDataServices m_services;

		public ServerStatelessConnection(Peer peer)
		{
			m_peer = peer;
		}

		/// <summary>
		/// The settings every connection of this process uses (from the program's .config).
		/// </summary>
		public static Settings Settings
		{
			get { return s_settings; }
		}

		private IDataServices DataServices
		{
			get
			{
				if (m_services == null)
				{
					RegisterChannel();
					string url = string.Format("tcp://{0}:{1}/{2}", m_peer.GetFullName(), s_settings.TcpPortDataService, s_settings.DataServiceSingleton);
					m_services = (IDataServices)Activator.GetObject(typeof(IDataServices), url);
				}
				return m_services;
			}
		}

		private static void RegisterChannel()
		{
			lock (s_channelLock)
			{
				if (s_channelRegistered)
					return;
				IDictionary properties = new Hashtable();
				properties["name"] = "tcp data service client";
				properties["secure"] = true;
				properties["tokenImpersonationLevel"] = TokenImpersonationLevel.Impersonation;
				ChannelServices.RegisterChannel(new TcpClientChannel(properties, new BinaryClientFormatterSinkProvider()), false);
				s_channelRegistered = true;
			}
		}

		/// <summary>
		/// The service's settings document; null when the service can't be reached, unless
		/// throwOnError asks for the reason. connectToDb also reads the database version. A timeout
		/// (seconds) of 0 or less keeps the connection string's own, as everywhere here.
		/// </summary>
		public XmlDataService GetDataServiceOptions(bool connectToDb, int connectionTimeout, bool throwOnError = false)
		{
			try
			{
				return XmlDataService.Deserialize(DataServices.GetProperties().GetServiceProperties(connectToDb, connectionTimeout, null));
			}
			catch (Exception)
			{
				if (throwOnError)
					throw;
				return null;
			}
		}

		/// <summary>
		/// Replaces the service's settings with the parts xmlNew holds; with xmlOld, only the parts
		/// that differ from it.
		/// </summary>
		public SetPropertiesResult SetServiceProperties(string xmlNew, string xmlOld, int connectionTimeout)
		{
			PropertiesActions action = xmlOld == null ? PropertiesActions.Replace : PropertiesActions.UseDiff;
			return DataServices.GetProperties().SetServiceProperties(xmlNew, xmlOld, action, connectionTimeout, null);
		}

		internal IServerProperties GetProperties()
		{
			return DataServices.GetProperties();
		}

		/// <summary>
		/// The service's connection string, and whether its system database is set up.
		/// </summary>
		public string GetConnectionString(ref bool? systemDbIsSetup)
		{
			XmlDataService options = GetDataServiceOptions(false, -1, true);
			systemDbIsSetup = options.Settings != null && options.Settings.SystemDbIsSetup;
			if (options.Database == null || options.Database.ConnectionString == null)
				return null;
			return options.Database.ConnectionString.Value;
		}

		public string ConnectionString
		{
			get
			{
				bool? setUp = null;
				return GetConnectionString(ref setUp);
			}
		}

		public static bool AreDatasourceAndDatabaseEquivalent(ServerStatelessConnection first, ServerStatelessConnection second)
		{
			return AreDatasourceAndDatabaseEquivalent(first.ConnectionString, second.ConnectionString);
		}

		public static bool AreDatasourceAndDatabaseEquivalent(string first, string second)
		{
			DbConnectionStringBuilder a = new DbConnectionStringBuilder();
			DbConnectionStringBuilder b = new DbConnectionStringBuilder();
			a.ConnectionString = first;
			b.ConnectionString = second;
			return Same(a, b, DataSource) && Same(a, b, InitialCatalog);
		}

		private static bool Same(DbConnectionStringBuilder a, DbConnectionStringBuilder b, string key)
		{
			object x, y;
			a.TryGetValue(key, out x);
			b.TryGetValue(key, out y);
			return Utils.EqualInvariantCultureIgnoreCase(x as string ?? string.Empty, y as string ?? string.Empty);
		}

		public int FindPrintJobId(int spoolerId, string printerName, string computerName, string domain, bool partOfDomain, DateTime submittedTime)
		{
			return DataServices.GetBtPrintJob().FindPrintJobId(spoolerId, printerName, computerName, domain, partOfDomain, submittedTime, null);
		}

		private IBtReprintJob ReprintJob
		{
			get { return (IBtReprintJob)DataServices.GetBtPrintJob(); }
		}

		public string Resubmit(string xml, Guid requestGuid)
		{
			return ReprintJob.Resubmit(xml, requestGuid, null);
		}

		public string Validate(int printJobId, Guid requestGuid)
		{
			return ReprintJob.Validate(printJobId, requestGuid, null);
		}

		public PreviewResult GeneratePreview(int labelId, string type, string colors, string dpi, Guid requestGuid)
		{
			return ReprintJob.GeneratePreview(labelId, type, colors, dpi, requestGuid, null);
		}

		public void Abort(Guid requestGuid)
		{
			ReprintJob.Abort(requestGuid, null);
		}

		public string GetPrinters()
		{
			return ReprintJob.GetPrinters(null);
		}

		/// <summary>
		/// Drops the proxy; a later call makes a new one.
		/// </summary>
		public void Disconnect()
		{
			m_services = null;
		}

		#region Database maintenance: failures come back in the exception argument

		private IMaintainDb Maintenance
		{
			get { return DataServices.GetDatabaseMaintenance(); }
		}

		public void RefreshMaintanancePlans(out Exception exception)
		{
			exception = null;
			try
			{
				Maintenance.RefreshMaintenancePlans();
			}
			catch (Exception e)
			{
				exception = e;
			}
		}

		public DbMaintenanceInfo GetScheduledPlanInfo(int planId, int timeout, ref Exception exception)
		{
			try
			{
				return Maintenance.GetScheduledPlanInfo(planId, timeout);
			}
			catch (Exception e)
			{
				exception = e;
				return null;
			}
		}

		/// <summary>
		/// With the connection string's own timeout, whatever the priority.
		/// </summary>
		public DbMaintenanceInfo GetScheduledPlanInfo(int planId, DbMaintenanceInfo.MaintenancePriority priority, out Exception exception)
		{
			exception = null;
			return GetScheduledPlanInfo(planId, -1, ref exception);
		}

		/// <summary>
		/// The plan id of the queued backup; int.MaxValue when it could not be queued.
		/// </summary>
		public int Backup(string connectionString, string backupFile, bool differential, out Exception exception)
		{
			exception = null;
			try
			{
				return Maintenance.Backup(connectionString, backupFile, differential);
			}
			catch (Exception e)
			{
				exception = e;
				return int.MaxValue;
			}
		}

		public int Restore(string backupFile, out Exception exception)
		{
			exception = null;
			try
			{
				return Maintenance.Restore(backupFile);
			}
			catch (Exception e)
			{
				exception = e;
				return int.MaxValue;
			}
		}

		public int Purge(out Exception exception)
		{
			exception = null;
			try
			{
				return Maintenance.Purge();
			}
			catch (Exception e)
			{
				exception = e;
				return int.MaxValue;
			}
		}

		public int RunMaintenanceImmediate(out Exception exception)
		{
			exception = null;
			try
			{
				return Maintenance.RunMaintenanceImmediate();
			}
			catch (Exception e)
			{
				exception = e;
				return int.MaxValue;
			}
		}

		public DbMaintenanceInfo GetQueuedPlanInfo(int planId, out Exception exception)
		{
			exception = null;
			try
			{
				return Maintenance.GetQueuedPlanInfo(planId);
			}
			catch (Exception e)
			{
				exception = e;
				return null;
			}
		}

		public bool IsMaintenanceRunning(out Exception exception)
		{
			exception = null;
			try
			{
				return Maintenance.IsMaintenanceRunning();
			}
			catch (Exception e)
			{
				exception = e;
				return false;
			}
		}

		public EPlanRunStatus GetPlanRunStatus(int planId, out Exception exception)
		{
			exception = null;
			try
			{
				return Maintenance.GetPlanRunStatus(planId);
			}
			catch (Exception e)
			{
				exception = e;
				return EPlanRunStatus.Unknown;
			}
		}

		public string GetBackupPath(string connectionString, out Exception exception)
		{
			exception = null;
			try
			{
				return Maintenance.GetBackupPath(connectionString);
			}
			catch (Exception e)
			{
				exception = e;
				return string.Empty;
			}
		}

		#endregion
	}
}
