using System;
using System.Diagnostics;
using System.Xml.Serialization;
using Seagull.BtSystem.Serialize;

namespace Seagull.BtSystem
{
	/// <summary>
	/// The data service's settings document (Config.xml, and the text of Get/SetServiceProperties):
	/// its database, its own settings and its maintenance plan.
	/// </summary>
	[Serializable]
	[XmlRoot("DataService", Namespace = "", IsNullable = false)]
	public class XmlDataService
	{
		public DataServiceDatabase Database;
		public DataServiceSettings Settings;
		public DataServiceMaintenance Maintenance;

		public static string Serialize(XmlDataService value)
		{
			return XmlText.Serialize(value);
		}

		public static XmlDataService Deserialize(string xml)
		{
			return XmlText.Deserialize<XmlDataService>(xml);
		}

		public object Clone()
		{
			return Deserialize(Serialize(this));
		}

		/// <summary>
		/// Takes every part that the other document holds; parts it leaves out stay as they are.
		/// </summary>
		public void Update(XmlDataService other)
		{
			if (other.Database != null)
			{
				if (Database == null)
					Database = new DataServiceDatabase();
				DataServiceDatabase db = other.Database;
				if (db.ConnectionString != null)
					Database.ConnectionString = db.ConnectionString;
				if (db.Cache != null)
					Database.Cache = db.Cache;
				if (db.Messages != null)
					Database.Messages = db.Messages;
				if (db.SaveRequestedPreviewsSpecified)
				{
					Database.SaveRequestedPreviews = db.SaveRequestedPreviews;
					Database.SaveRequestedPreviewsSpecified = true;
				}
			}

			if (other.Settings != null)
			{
				if (Settings == null)
					Settings = new DataServiceSettings();
				DataServiceSettings s = other.Settings;
				if (s.ServerPortSpecified)
				{
					Settings.ServerPort = s.ServerPort;
					Settings.ServerPortSpecified = true;
				}
				if (s.ClientPortSpecified)
				{
					Settings.ClientPort = s.ClientPort;
					Settings.ClientPortSpecified = true;
				}
				if (s.UseImpersonatedAccountForReprintSpecified)
				{
					Settings.UseImpersonatedAccountForReprint = s.UseImpersonatedAccountForReprint;
					Settings.UseImpersonatedAccountForReprintSpecified = true;
				}
				if (s.UseImpersonatedAccountForPreviewSpecified)
				{
					Settings.UseImpersonatedAccountForPreview = s.UseImpersonatedAccountForPreview;
					Settings.UseImpersonatedAccountForPreviewSpecified = true;
				}
				if (s.SystemDbIsSetupSpecified)
				{
					Settings.SystemDbIsSetup = s.SystemDbIsSetup;
					Settings.SystemDbIsSetupSpecified = true;
				}
				if (s.IgnoreStatusPrinters != null)
					Settings.IgnoreStatusPrinters = s.IgnoreStatusPrinters;
			}

			if (other.Maintenance != null)
				Maintenance = other.Maintenance;
		}

		/// <summary>
		/// Drops the parts that are the same in the older document, so only the changes remain.
		/// </summary>
		public void Diff(XmlDataService old)
		{
			if (Database != null && old.Database != null)
			{
				if (Same(Database.ConnectionString, old.Database.ConnectionString))
					Database.ConnectionString = null;
				if (Same(Database.Cache, old.Database.Cache))
					Database.Cache = null;
				if (Same(Database.Messages, old.Database.Messages))
					Database.Messages = null;
				if (Database.SaveRequestedPreviewsSpecified && old.Database.SaveRequestedPreviewsSpecified
					&& Database.SaveRequestedPreviews == old.Database.SaveRequestedPreviews)
					Database.SaveRequestedPreviewsSpecified = false;
			}
			if (Same(Settings, old.Settings))
				Settings = null;
			if (Same(Maintenance, old.Maintenance))
				Maintenance = null;
		}

		private static bool Same<T>(T a, T b) where T : class
		{
			return a != null && b != null && XmlText.Serialize(a) == XmlText.Serialize(b);
		}
	}

	[Serializable]
	public class DataServiceDatabase
	{
		public DataServiceDatabaseConnectionString ConnectionString;
		public DataServiceDatabaseCache Cache;
		public MessagesType Messages;
		public bool SaveRequestedPreviews;
		[XmlIgnore]
		public bool SaveRequestedPreviewsSpecified;
		/// <summary>The schema version of the database in hundredths; empty when unknown.</summary>
		public string Version;
	}

	/// <summary>
	/// The connection string, in plain text (Value) or encrypted (EncryptedData, in Config.xml).
	/// </summary>
	[Serializable]
	public class DataServiceDatabaseConnectionString
	{
		public string Value;
		public DataServiceDatabaseConnectionStringEncryptedData EncryptedData;
	}

	[Serializable]
	public class DataServiceDatabaseConnectionStringEncryptedData
	{
		[XmlAttribute]
		public string Type;
		public DataServiceDatabaseConnectionStringEncryptedDataEncryptionMethod EncryptionMethod;
		public DataServiceDatabaseConnectionStringEncryptedDataCipherData CipherData;
	}

	[Serializable]
	public class DataServiceDatabaseConnectionStringEncryptedDataEncryptionMethod
	{
		[XmlAttribute]
		public string Algorithm;
	}

	[Serializable]
	public class DataServiceDatabaseConnectionStringEncryptedDataCipherData
	{
		public string CipherValue;
	}

	/// <summary>
	/// Incoming messages wait on disk while the database can't be reached, unless free disk space
	/// falls below StopIfFreeDiskSpaceLessThan (MB).
	/// </summary>
	[Serializable]
	public class DataServiceDatabaseCache
	{
		public bool Enable;
		public int StopIfFreeDiskSpaceLessThan;
		[XmlIgnore]
		public bool StopIfFreeDiskSpaceLessThanSpecified;
	}

	[Serializable]
	public class MessagesType
	{
		public MessageType DbMessage;
		public MessageType EventLogMessage;
	}

	[Serializable]
	public class MessageType
	{
		public TraceLevel Level;
		[XmlIgnore]
		public bool LevelSpecified;
	}

	[Serializable]
	public class DataServiceSettings
	{
		public int ServerPort;
		[XmlIgnore]
		public bool ServerPortSpecified;
		public int ClientPort;
		[XmlIgnore]
		public bool ClientPortSpecified;
		public bool UseImpersonatedAccountForReprint;
		[XmlIgnore]
		public bool UseImpersonatedAccountForReprintSpecified;
		public bool UseImpersonatedAccountForPreview;
		[XmlIgnore]
		public bool UseImpersonatedAccountForPreviewSpecified;
		public bool SystemDbIsSetup;
		[XmlIgnore]
		public bool SystemDbIsSetupSpecified;
		public string ServiceName;
		public string ServiceVersion;
		public string ServiceAccount;
		[XmlArrayItem("Printer")]
		public DataServiceSettingsPrinter[] IgnoreStatusPrinters;
	}

	/// <summary>
	/// A printer model whose status is not tracked.
	/// </summary>
	[Serializable]
	public class DataServiceSettingsPrinter
	{
		[XmlAttribute]
		public string ModelName;
	}

	[Serializable]
	public class DataServiceMaintenance
	{
		public bool Enable;
		[XmlIgnore]
		public bool EnableSpecified;
		[XmlArrayItem("Task")]
		public DataServiceMaintenanceTasksTask[] Tasks;
	}

	public enum DataServiceMaintenanceTasksTaskActionType
	{
		Cleanup,
		ArchiveAndCleanup,
		ArchiveAndRemove
	}

	public enum PeriodUnitType
	{
		Days,
		Weeks,
		Months
	}

	/// <summary>
	/// A maintenance task: what it does (purge, with or without an archive first), to records older
	/// than OlderThan PeriodUnits, and when it recurs.
	/// </summary>
	[Serializable]
	public class DataServiceMaintenanceTasksTask
	{
		[XmlAttribute]
		public DataServiceMaintenanceTasksTaskActionType Type;
		public string ArchiveFile;
		public bool ArchiveFileSerialized;
		public int OlderThan;
		public PeriodUnitType PeriodUnit;
		public EMaintenancePeriods Recurrence;
		public DayOfWeek Weekday;
		public DateTime ScheduledTime;
		public MessagesType Messages;
		[XmlArrayItem("Action")]
		public DataServiceMaintenanceTasksTaskActionType[] Actions;

		public object Clone()
		{
			return XmlText.Deserialize<DataServiceMaintenanceTasksTask>(XmlText.Serialize(this));
		}
	}
}
