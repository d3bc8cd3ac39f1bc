using System;
using System.Data;
using System.Runtime.Remoting.Lifetime;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Serialize;
using Seagull.BtSystem.Server;

namespace Seagull.BtSystem
{
	/// <summary>
	/// The data service's root remote object (well known at Settings.DataServiceSingleton); it hands
	/// out the objects that do the work.
	/// </summary>
	public interface IDataServices
	{
		IServerProperties GetProperties();
		IMessageLog GetMessageLog();
		IBtPrintJob GetBtPrintJob();
		IPrintService GetPrintService();
		ISecurityLog GetSecurityLog();
		IQuery GetQuery();
		ISystemData GetSystemData();
		Interfaces.IMaintainDb GetDatabaseMaintenance();
	}

	/// <summary>
	/// The service's settings (an XmlDataService document) and its database connection.
	/// </summary>
	public interface IServerProperties
	{
		ILease GetLease();
		string GetServiceProperties(bool connectToDb, int connectionTimeout, object data);
		SetPropertiesResult SetServiceProperties(string xmlNew, string xmlOld, PropertiesActions action, int connectionTimeout, object data);
		DataTable GetDatabaseSchema(object data);
		string TestConnection(object data);
		string TestConnection(string connectionString, bool testDbVersion, object data);
		DbAccess TestDbAccess(string connectionString, bool testDbVersion, object data);
		bool IsDbUpgradeRequired(string sConnectionString);
		int ExpectedSchemaVersion();
	}

	public interface IMessageLog
	{
		void LogTraceMessage(Guid messageGuid, string text, MsgNum id, string severity, string type, string reply, string appName, string appVersion, int appVersionId, int appVersionMajor, int appVersionMinor, int appVersionBuild, int appInstancePid, Guid appInstanceGuid);
		void LogMessageXml(string xml, object data);
	}

	/// <summary>
	/// Logging of print jobs as the print engine reports them.
	/// </summary>
	public interface IBtPrintJob
	{
		void LogPrintResponse(byte[] encodedXmlPrintResponse, bool deflated, object data);
		void LogLabelImage(Guid printJobGuid, byte[] image, string imageFormatType, int pageNumber, int labelNumber, object data);
		void LogLabelFormat(Guid formatGuid, int checksumAll, string path, byte[] labelFormat, object data);
		void StartPrintJobMonitor(string xml, object data);
		void CompleteLogging(Guid printJobGuid, object data);
		void LogImage(Guid printJobGuid, byte[] image, string imageType, byte[] key, object data);
		int FindPrintJobId(int spoolerId, string printerName, string computerName, string domain, bool partOfDomain, DateTime submittedTime, object data);
	}

	/// <summary>
	/// Reprint and preview of logged print jobs.
	/// </summary>
	public interface IBtReprintJob
	{
		string Resubmit(string xml, Guid requestGuid, object data);
		string Validate(int printJobID, Guid requestGuid, object data);
		PreviewResult GeneratePreview(int labelID, string type, string colors, string dpi, Guid requestGuid, object data);
		void Abort(Guid requestGuid, object data);
		string GetPrinters(object data);
	}

	public interface IPrintService
	{
		void LogPrinterEvent(string xml, object data);
		void LogInventoryEvent(string xml, object data);
	}

	public interface ISecurityLog
	{
		void LogSecurityEvent(int action, int application, string user, bool overridePrompt, bool signaturePrompt, string promptUser, bool promptResult, bool allowed, object data);
	}

	public interface IQuery
	{
		ILease GetLease();
		DataTable ExecuteQuery(string sSQL, object data);
		void FillTables(ref DataSet dataSet, object data);
	}

	public interface ISystemData
	{
		byte[] GetData(string name, object data);
		bool SaveData(string name, byte[] value, object data);
		bool CanConnect(ref string errMsg, object data);
		DateTime GetLastWriteTime(string name);
	}

	public enum SetPropertiesResult
	{
		Success,
		Failed,
		NotPrimaryServer
	}

	public enum PropertiesActions
	{
		Replace,
		UseDiff
	}

	/// <summary>
	/// What a connection may do on the database (tried on its table Test).
	/// </summary>
	[Serializable]
	public class DbAccess
	{
		public bool CanInsert;
		public bool CanUpdate;
		public bool CanSelect;
		public bool CanDelete;
		public string ErrorMessage = string.Empty;
	}

	/// <summary>
	/// An error that carries its message number and the application that raised it.
	/// </summary>
	[Serializable]
	public class BtSystemException : Exception
	{
		private MsgNum m_number;

		public BtSystemException(string message, MsgNum number) : base(message)
		{
			m_number = number;
		}

		protected BtSystemException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public MsgNum Number
		{
			get { return m_number; }
		}

		protected virtual string AppName
		{
			get { return AppDomain.CurrentDomain.FriendlyName; }
		}

		public PmtMessage PmtMessage
		{
			get
			{
				PmtMessage pmt = new PmtMessage();
				pmt.Application = AppName;
				pmt.Id = (int)m_number;
				pmt.Server = Environment.MachineName;
				pmt.Severity = "Error";
				pmt.Text = Message;
				return pmt;
			}
		}
	}
}

namespace Seagull.BtSystem.Interfaces
{
	/// <summary>
	/// Backup, restore, purge and the scheduled maintenance plans of the system database.
	/// </summary>
	public interface IMaintainDb
	{
		int Backup(string sConnectionString, string sBackupFile, bool bIsDifferential);
		string GetBackupPath(string sConnectionString);
		int Restore(string sBackupFile);
		int Purge();
		bool IsValidPlanId(int ID);
		bool IsPlanComplete(int planID);
		bool IsMaintenanceRunning();
		EPlanRunStatus GetPlanRunStatus(int planID);
		DbMaintenanceInfo GetQueuedPlanInfo(int planID);
		DbMaintenanceInfo GetScheduledPlanInfo(int planID, int timeout);
		int RunMaintenanceImmediate();
		void RefreshMaintenancePlans();
	}
}

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// One message of a result: who raised it, its number, severity, category and text.
	/// </summary>
	[Serializable]
	public class PmtMessage
	{
		public string Application;
		public int Id;
		public string Server;
		public string Severity;
		public string Text;
		public string Type;
		public string MessageResponse;
	}

	/// <summary>
	/// The outcome of a request: success, its messages and the id it made.
	/// </summary>
	[Serializable]
	public class PmtResult
	{
		public bool Success;
		public PmtMessage[] Messages;
		public int Id;
		[System.Xml.Serialization.XmlIgnore]
		public bool IdSpecified;

		public static string Serialize(PmtResult result)
		{
			return XmlText.Serialize(result);
		}

		public static PmtResult Deserialize(string xml)
		{
			return XmlText.Deserialize<PmtResult>(xml);
		}
	}

	/// <summary>
	/// A preview image and the serialized PmtResult of the request that made it.
	/// </summary>
	[Serializable]
	public class PreviewResult
	{
		public byte[] ImageBlob;
		public string Result;
	}
}
