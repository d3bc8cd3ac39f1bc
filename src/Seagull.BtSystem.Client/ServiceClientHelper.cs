using System;
using System.Diagnostics;
using Seagull.BtSystem.Network;

namespace Seagull.BtSystem.Client
{
	/// <summary>
	/// Reads the data service's settings document (Contract) once, lets the caller change its
	/// database, cache, messages and maintenance parts, and submits it back.
	/// </summary>
	public class ServiceClientHelper
	{
		private const string LocalHost = "localhost";
		private const int DefaultRecordAgeDays = 15;

		private Peer m_host = new Peer(LocalHost);
		private ServerStatelessConnection m_connection;
		private XmlDataService m_contract;
		/// <summary>The document as last read or submitted, so a submit sends only the changes.</summary>
		private string m_contractXml;

		public ServiceClientHelper()
		{
			m_connection = new ServerStatelessConnection(m_host);
		}

		public Peer Host
		{
			get { return m_host; }
			set { m_host = value; }
		}

		public ServerStatelessConnection DataServiceConnection
		{
			get { return m_connection; }
			set { m_connection = value; }
		}

		/// <summary>
		/// Opens the connection to Host and reads the settings, once; true when they were read.
		/// </summary>
		public bool Connect()
		{
			if (m_connection == null)
				m_connection = new ServerStatelessConnection(m_host);
			if (m_contract == null)
			{
				m_contract = m_connection.GetDataServiceOptions(false, -1);
				m_contractXml = m_contract == null ? null : XmlDataService.Serialize(m_contract);
			}
			return m_contract != null;
		}

		public bool TestServiceConnection()
		{
			return m_connection != null && m_connection.GetDataServiceOptions(false, -1) != null;
		}

		public XmlDataService Contract
		{
			get { return m_contract; }
		}

		public DataServiceSettings Settings
		{
			get { return m_contract == null ? null : m_contract.Settings; }
		}

		public bool SystemDbIsSetup
		{
			get { return Settings != null && Settings.SystemDbIsSetup; }
		}

		/// <summary>
		/// The service's settings as they are now; null when it can't be reached.
		/// </summary>
		public DataServiceSettings GetLatestSettings()
		{
			XmlDataService options = m_connection == null ? null : m_connection.GetDataServiceOptions(false, -1);
			return options == null ? null : options.Settings;
		}

		/// <summary>
		/// Reads the database's schema version through the service into Contract.Database.Version.
		/// </summary>
		public string GetDatabaseVersion()
		{
			XmlDataService options = m_connection == null ? null : m_connection.GetDataServiceOptions(true, -1);
			if (options == null || options.Database == null || m_contract == null)
				return null;
			Database.Version = options.Database.Version;
			return Database.Version;
		}

		private DataServiceDatabase Database
		{
			get
			{
				if (m_contract.Database == null)
					m_contract.Database = new DataServiceDatabase();
				return m_contract.Database;
			}
		}

		public string ConnectionStr
		{
			get
			{
				if (m_contract == null || m_contract.Database == null || m_contract.Database.ConnectionString == null)
					return null;
				return m_contract.Database.ConnectionString.Value;
			}
		}

		public string GetConnectionString()
		{
			return ConnectionStr;
		}

		/// <summary>
		/// Takes the connection string and hands it to the service at once.
		/// </summary>
		public bool SetConnectionString(string connectionString)
		{
			if (m_contract == null)
				return false;
			Database.ConnectionString = new DataServiceDatabaseConnectionString();
			Database.ConnectionString.Value = connectionString;

			XmlDataService change = new XmlDataService();
			change.Database = new DataServiceDatabase();
			change.Database.ConnectionString = Database.ConnectionString;
			return m_connection.SetServiceProperties(XmlDataService.Serialize(change), null, -1) == SetPropertiesResult.Success;
		}

		/// <summary>
		/// Sends the changed parts of Contract to the service.
		/// </summary>
		public bool SubmitServiceProperties()
		{
			if (m_contract == null || m_connection == null)
				return false;
			if (m_contract.Settings != null)
				m_contract.Settings.SystemDbIsSetupSpecified = true;
			try
			{
				string xml = XmlDataService.Serialize(m_contract);
				if (m_connection.SetServiceProperties(xml, m_contractXml, -1) != SetPropertiesResult.Success)
					return false;
				m_contractXml = xml;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// "True" when the service can open the connection, else the reason.
		/// </summary>
		public string TestDatabaseConnection(string connectionString)
		{
			try
			{
				return m_connection.GetProperties().TestConnection(connectionString, false, null) ?? Boolean.TrueString;
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		/// <summary>
		/// Whether the service may insert, update, select and delete through the connection;
		/// connected tells whether the service itself answered.
		/// </summary>
		public bool TestDbAccess(string connectionString, out bool connected)
		{
			connected = false;
			try
			{
				DbAccess access = m_connection.GetProperties().TestDbAccess(connectionString, false, null);
				connected = true;
				return access.CanInsert && access.CanUpdate && access.CanSelect && access.CanDelete;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool IsDbUpgradeRequired(string connectionString)
		{
			try
			{
				return m_connection.GetProperties().IsDbUpgradeRequired(connectionString);
			}
			catch (Exception)
			{
				return false;
			}
		}

		public int ExpectedSchemaVersion()
		{
			return m_connection.GetProperties().ExpectedSchemaVersion();
		}

		public bool CacheEnabled
		{
			get { return Cache != null && Cache.Enable; }
			set { NewCache().Enable = value; }
		}

		/// <summary>
		/// In MB: incoming messages stop being cached below this free disk space.
		/// </summary>
		public int CacheMinSize
		{
			get { return Cache == null ? 0 : Cache.StopIfFreeDiskSpaceLessThan; }
			set
			{
				NewCache().StopIfFreeDiskSpaceLessThan = value;
				Cache.StopIfFreeDiskSpaceLessThanSpecified = true;
			}
		}

		private DataServiceDatabaseCache Cache
		{
			get { return m_contract == null || m_contract.Database == null ? null : m_contract.Database.Cache; }
		}

		private DataServiceDatabaseCache NewCache()
		{
			if (Database.Cache == null)
				Database.Cache = new DataServiceDatabaseCache();
			return Database.Cache;
		}

		/// <summary>
		/// The levels of the messages logged to the database and the event log (a MessagesType).
		/// </summary>
		public object DatabaseMessagesSettings
		{
			get { return m_contract == null || m_contract.Database == null ? null : m_contract.Database.Messages; }
			set { Database.Messages = value as MessagesType; }
		}

		public bool MaintenanceEnabled
		{
			get { return m_contract != null && m_contract.Maintenance != null && m_contract.Maintenance.Enable; }
			set
			{
				Maintenance.Enable = value;
				Maintenance.EnableSpecified = true;
			}
		}

		private DataServiceMaintenance Maintenance
		{
			get
			{
				if (m_contract.Maintenance == null)
					m_contract.Maintenance = new DataServiceMaintenance();
				return m_contract.Maintenance;
			}
		}

		/// <summary>
		/// The maintenance task at index, or null.
		/// </summary>
		public object GetTask(int index)
		{
			if (m_contract == null || m_contract.Maintenance == null || m_contract.Maintenance.Tasks == null
				|| index < 0 || index >= m_contract.Maintenance.Tasks.Length)
				return null;
			return m_contract.Maintenance.Tasks[index];
		}

		public bool SetTask(int index, DataServiceMaintenanceTasksTask task)
		{
			if (m_contract == null || index < 0)
				return false;
			DataServiceMaintenanceTasksTask[] tasks = Maintenance.Tasks ?? new DataServiceMaintenanceTasksTask[0];
			if (tasks.Length <= index)
				Array.Resize(ref tasks, index + 1);
			tasks[index] = task;
			Maintenance.Tasks = tasks;
			return true;
		}

		/// <summary>
		/// The plan offered for a new database: clean up records older than 15 days,
		/// weekly on Sunday at 2:00, logging warnings to the database and errors to the event log; null when the service has not been read.
		/// </summary>
		public DataServiceMaintenanceTasksTask GetDefaultMaintenanceTask()
		{
			if (m_contract == null)
				return null;
			DataServiceMaintenanceTasksTask task = new DataServiceMaintenanceTasksTask();
			task.Type = DataServiceMaintenanceTasksTaskActionType.Cleanup;
			task.OlderThan = DefaultRecordAgeDays;
			task.PeriodUnit = PeriodUnitType.Days;
			task.Recurrence = EMaintenancePeriods.Weekly;
			task.Weekday = DayOfWeek.Sunday;
			task.ScheduledTime = DateTime.Today.AddHours(2);
			task.Messages = new MessagesType();
			task.Messages.DbMessage = new MessageType();
			task.Messages.DbMessage.Level = TraceLevel.Warning;
			task.Messages.DbMessage.LevelSpecified = true;
			task.Messages.EventLogMessage = new MessageType();
			task.Messages.EventLogMessage.Level = TraceLevel.Error;
			task.Messages.EventLogMessage.LevelSpecified = true;
			return task;
		}
	}

	public static class ServiceHelper
	{
		/// <summary>
		/// The plans a client asks about (passed as plan id).
		/// </summary>
		public enum ServiceAccess
		{
			RESTORE
		}
	}
}
