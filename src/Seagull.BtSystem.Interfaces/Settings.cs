using System.Configuration;

namespace Seagull.BtSystem
{
	/// <summary>
	/// Fixed settings of the data service and of its clients: remoting ports and names, worker
	/// threads, print engine requests and previews. A program's .config may override each value
	/// (section Seagull.BtSystem.Settings under applicationSettings).
	/// </summary>
	public sealed class Settings : ApplicationSettingsBase
	{
		[ApplicationScopedSetting, DefaultSettingValue("5160")]
		public int TcpPortDataService { get { return (int)this["TcpPortDataService"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("BtSystemDataService")]
		public string IpcPortDataService { get { return (string)this["IpcPortDataService"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("Users")]
		public string IpcAuthorizedGroupDataService { get { return (string)this["IpcAuthorizedGroupDataService"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("DataServiceSingleton")]
		public string DataServiceSingleton { get { return (string)this["DataServiceSingleton"]; } }

		/// <summary>In milliseconds.</summary>
		[ApplicationScopedSetting, DefaultSettingValue("10000")]
		public int IpcChannelConnectionTimeout { get { return (int)this["IpcChannelConnectionTimeout"]; } }

		/// <summary>The peer discovery ports (UDP).</summary>
		[ApplicationScopedSetting, DefaultSettingValue("5161")]
		public int ServerPort { get { return (int)this["ServerPort"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("5162")]
		public int ClientPort { get { return (int)this["ClientPort"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("2")]
		public int MessageThreadsNumber { get { return (int)this["MessageThreadsNumber"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("2")]
		public int BtThreadsNumber { get { return (int)this["BtThreadsNumber"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("2")]
		public int PlThreadsNumber { get { return (int)this["PlThreadsNumber"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("1")]
		public int SecurityThreadsNumber { get { return (int)this["SecurityThreadsNumber"]; } }

		/// <summary>Work items kept in memory per queue; the rest wait on disk.</summary>
		[ApplicationScopedSetting, DefaultSettingValue("1000")]
		public int ThreadQueueSizeInRam { get { return (int)this["ThreadQueueSizeInRam"]; } }

		/// <summary>In seconds.</summary>
		[ApplicationScopedSetting, DefaultSettingValue("30")]
		public int ThreadShutDownTimeout { get { return (int)this["ThreadShutDownTimeout"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("False")]
		public bool PerformancePublish { get { return (bool)this["PerformancePublish"]; } }

		/// <summary>In milliseconds; 0 is no limit.</summary>
		[ApplicationScopedSetting, DefaultSettingValue("120000")]
		public double RequestTimeout { get { return (double)this["RequestTimeout"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("300000")]
		public double RequestManagerTimeout { get { return (double)this["RequestManagerTimeout"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("200")]
		public int RequestPollingInterval { get { return (int)this["RequestPollingInterval"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("60000")]
		public double EngineTimeout { get { return (double)this["EngineTimeout"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("True")]
		public bool AllowParallelRequests { get { return (bool)this["AllowParallelRequests"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("True")]
		public bool AllowReprintRequests { get { return (bool)this["AllowReprintRequests"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("False")]
		public bool EnforceReprintValidation { get { return (bool)this["EnforceReprintValidation"]; } }

		/// <summary>Watch the spooler's job events (through the printer monitoring service).</summary>
		[ApplicationScopedSetting, DefaultSettingValue("True")]
		public bool EnableDalListener { get { return (bool)this["EnableDalListener"]; } }

		/// <summary>Reprint and preview through the print engine SDK rather than its automation interface.</summary>
		[ApplicationScopedSetting, DefaultSettingValue("False")]
		public bool UseBarTenderSDK { get { return (bool)this["UseBarTenderSDK"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("False")]
		public bool UseBarTenderActivator { get { return (bool)this["UseBarTenderActivator"]; } }

		/// <summary>Empty: the service's temp folder.</summary>
		[ApplicationScopedSetting, DefaultSettingValue("")]
		public string TempFormatDirectory { get { return (string)this["TempFormatDirectory"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("True")]
		public bool DeleteTempFormats { get { return (bool)this["DeleteTempFormats"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("False")]
		public bool ReuseTempFormats { get { return (bool)this["ReuseTempFormats"]; } }

		/// <summary>Where requests and responses are dumped for debugging; empty: none.</summary>
		[ApplicationScopedSetting, DefaultSettingValue("")]
		public string XmlRequestDirectory { get { return (string)this["XmlRequestDirectory"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("")]
		public string XmlResponseDirectory { get { return (string)this["XmlResponseDirectory"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("PNG")]
		public string AutoPreviewType { get { return (string)this["AutoPreviewType"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("24")]
		public string AutoPreviewColors { get { return (string)this["AutoPreviewColors"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("96")]
		public string AutoPreviewDpi { get { return (string)this["AutoPreviewDpi"]; } }

		[ApplicationScopedSetting, DefaultSettingValue("White")]
		public string AutoPreviewBackgroundColor { get { return (string)this["AutoPreviewBackgroundColor"]; } }
	}
}
