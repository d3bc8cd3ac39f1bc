namespace Seagull.BtSystem.BtStringResources
{
	/// <summary>
	/// Strongly typed access to the shared string table (BtStrings.resx). Culture overrides the
	/// thread's UI culture for every lookup (the programs set it when the user changes language);
	/// until set it reads as the thread's UI culture.
	/// </summary>
	public class BtStrings
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		public static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new global::System.Resources.ResourceManager("Seagull.BtSystem.BtStringResources.BtStrings", typeof(BtStrings).Assembly);
				return resourceMan;
			}
		}

		public static global::System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture ?? global::System.Globalization.CultureInfo.CurrentUICulture; }
			set { resourceCulture = value; }
		}

		private static string Get([global::System.Runtime.CompilerServices.CallerMemberName] string name = null)
		{
			return ResourceManager.GetString(name, resourceCulture);
		}

		public static string IDS_ABOUT_SUBTITLE_HISTORYEXPLORER => Get();
		public static string IDS_ABOUT_SUBTITLE_REPRINTCONSOLE => Get();
		public static string IDS_ACTION => Get();
		public static string IDS_ALLBARTENDERJOBS => Get();
		public static string IDS_ALLMESSAGES => Get();
		public static string IDS_ALLOWED => Get();
		public static string IDS_ALLOWFORMATCACHING => Get();
		public static string IDS_ALLOWGRAPHICCACHING => Get();
		public static string IDS_ALLOWSERIALIZATION => Get();
		public static string IDS_ALLOWSTATICGRAPHICS => Get();
		public static string IDS_ALLOWSTATICOBJECTS => Get();
		public static string IDS_ALLOWVARIABLEDATAOPTIMIZATION => Get();
		public static string IDS_AN_ERROR_OCCURRED_WHILE_CHANGING_SERVER_CONFIGURATION => Get();
		public static string IDS_AN_ERROR_OCCURRED_WHILE_LOADING_THE_JOB_QUEUE => Get();
		public static string IDS_AN_ERROR_OCCURRED_WHILE_SAVING_THE_JOB_QUEUE => Get();
		public static string IDS_AN_INVALID_PRINTED_LABEL_WAS_SPECIFIED => Get();
		public static string IDS_ARCHIVED_AND_DELETED => Get();
		public static string IDS_AUTOPRINTAGAIN => Get();
		public static string IDS_A_MESSAGE_COULD_NOT_BE_LOGGED_DUE_TO_THE_FOLLOWING_ERROR => Get();
		public static string IDS_BACKUP => Get();
		public static string IDS_BACKUP_FILE_MASK => Get();
		public static string IDS_BACKUP_SUCCESS => Get();
		public static string IDS_BARTENDER => Get();
		public static string IDS_BARTENDERVERSION => Get();
		public static string IDS_BARTENDER_HISTORY_EXPLORER_NAME => Get();
		public static string IDS_BARTENDER_HISTORY_EXPLORER_SHORTNAME => Get();
		public static string IDS_BOXES => Get();
		public static string IDS_BSS_NOT_RUNNING => Get();
		public static string IDS_BYPRINTER => Get();
		public static string IDS_CANCELLED => Get();
		public static string IDS_CANCELLED_JOBS => Get();
		public static string IDS_CANCELLED_PRINT_JOB => Get();
		public static string IDS_CANNOT_ADD_NEW_PRINT_JOB => Get();
		public static string IDS_CANNOT_CONNECT_TO => Get();
		public static string IDS_CANNOT_CREATE_IPC_CHANNEL => Get();
		public static string IDS_CANNOT_CREATE_REPRINT_COMMAND => Get();
		public static string IDS_CANNOT_CREATE_TCPIP_CHANNEL => Get();
		public static string IDS_CANNOT_CREATE_TEMPORARY_FORMAT_FILE => Get();
		public static string IDS_CANNOT_FIND_CONFIG_PATH => Get();
		public static string IDS_CANNOT_FIND_INSTALLED_PRINTERS => Get();
		public static string IDS_CANNOT_FIND_JOB_ITEM => Get();
		public static string IDS_CANNOT_FIND_PRINT_JOB_ID => Get();
		public static string IDS_CANNOT_LOAD_SERVICE_OPTIONS_FROM_FILE => Get();
		public static string IDS_CANNOT_LOG_IMAGE => Get();
		public static string IDS_CANNOT_LOG_JOB_EVENT => Get();
		public static string IDS_CANNOT_LOG_LABEL_FORMAT => Get();
		public static string IDS_CANNOT_LOG_LABEL_IMAGE => Get();
		public static string IDS_CANNOT_LOG_PRINT_JOB => Get();
		public static string IDS_CANNOT_LOG_PRINT_RESPONSE => Get();
		public static string IDS_CANNOT_LOG_PRINT_SERVICE_EVENT => Get();
		public static string IDS_CANNOT_LOG_SECURITY_EVENT => Get();
		public static string IDS_CANNOT_LOG_XML_MESSAGE => Get();
		public static string IDS_CANNOT_RECREATE_PRINTED_LABEL => Get();
		public static string IDS_CANNOT_REGISTER_REMOTE_SERVICE_TYPES => Get();
		public static string IDS_CANNOT_REMOVE_PRINT_JOB => Get();
		public static string IDS_CANNOT_REMOVE_PRINT_JOB_EVENT_HANDLERS => Get();
		public static string IDS_CANNOT_SELECT_SERVER_ID_RECORD => Get();
		public static string IDS_CANNOT_START_PRINT_JOB_MONITOR => Get();
		public static string IDS_CANNOT_SUBMIT_PRINT_JOB_STATUS_EVENT => Get();
		public static string IDS_CHECKING => Get();
		public static string IDS_CLICK_FOR_DETAILS => Get();
		public static string IDS_CLOSING_DAL => Get();
		public static string IDS_COMMANDLINE => Get();
		public static string IDS_COMMENT => Get();
		public static string IDS_COMPLETED_PRINT_JOB => Get();
		public static string IDS_CONNECTED => Get();
		public static string IDS_CONNECTING_DB => Get();
		public static string IDS_COPY => Get();
		public static string IDS_COPY_CELL => Get();
		public static string IDS_COPY_CELL_TOOLTIP => Get();
		public static string IDS_COPY_LABEL_IMAGE => Get();
		public static string IDS_COPY_REPORT_TOOLTIP => Get();
		public static string IDS_COULDNT_SAVE_XML_REQUEST => Get();
		public static string IDS_COULD_NOT_PERFORM_LABEL_FORMAT_CHECK => Get();
		public static string IDS_CREATED_TIME => Get();
		public static string IDS_CREATING_DB => Get();
		public static string IDS_CURRENTJOBSTATUSTIME => Get();
		public static string IDS_CURRENT_STATUS => Get();
		public static string IDS_CUSTOM => Get();
		public static string IDS_DAL_GC_ERROR => Get();
		public static string IDS_DATABASE => Get();
		public static string IDS_DATASERVICE => Get();
		public static string IDS_DATASERVICE_DESCRIPTION => Get();
		public static string IDS_DATASERVICE_NAME => Get();
		public static string IDS_DATA_ITEM_NAME => Get();
		public static string IDS_DAYS => Get();
		public static string IDS_DBCMDERR => Get();
		public static string IDS_DB_COPY_FAIL => Get();
		public static string IDS_DB_DEADLOCK => Get();
		public static string IDS_DB_DELETE => Get();
		public static string IDS_DB_FAIL_FORMAT => Get();
		public static string IDS_DB_FIND => Get();
		public static string IDS_DB_INSERT => Get();
		public static string IDS_DB_INSERT_UNIQUE_FAIL => Get();
		public static string IDS_DB_LOAD_FAIL => Get();
		public static string IDS_DB_OP_FAIL_NO_SQL => Get();
		public static string IDS_DB_UPDATE => Get();
		public static string IDS_DELETED => Get();
		public static string IDS_DELETE_OLDER_COMPLETE => Get();
		public static string IDS_DENIED => Get();
		public static string IDS_ELLIPSES => Get();
		public static string IDS_EMPTY_XML_PRINT_RESPONSE => Get();
		public static string IDS_ENABLEDPRINTERCODEMODIFIER => Get();
		public static string IDS_ENABLEPROMPTING => Get();
		public static string IDS_ENTERPRISE_PRINT_SERVER => Get();
		public static string IDS_ERROR => Get();
		public static string IDS_ERRORS => Get();
		public static string IDS_ERROR_MESSAGE => Get();
		public static string IDS_EVENT_MONITOR_ERROR => Get();
		public static string IDS_EXECUTESQLSCRIPT => Get();
		public static string IDS_EXIT => Get();
		public static string IDS_FILEMISSING => Get();
		public static string IDS_FINISH => Get();
		public static string IDS_FIRST_LABEL => Get();
		public static string IDS_FORMATMODIFIEDTIME => Get();
		public static string IDS_FORMATNAME => Get();
		public static string IDS_FORMATPATH => Get();
		public static string IDS_FROM_DATABASE => Get();
		public static string IDS_GENERATED_PREVIEW => Get();
		public static string IDS_GENERATING => Get();
		public static string IDS_IDENTICALCOPIES => Get();
		public static string IDS_IGNORECASE => Get();
		public static string IDS_IMMEDIATELY => Get();
		public static string IDS_INFORMATION => Get();
		public static string IDS_INITIALIZING_NETWORK => Get();
		public static string IDS_INSTALL => Get();
		public static string IDS_INVENTORY_EVENTS => Get();
		public static string IDS_ITEMTYPE => Get();
		public static string IDS_JOBSBYCOMPUTER => Get();
		public static string IDS_JOBSBYTHISCOMPUTER => Get();
		public static string IDS_JOBS_BY_LABEL_FORMAT => Get();
		public static string IDS_JOBS_WITH_ERRORS => Get();
		public static string IDS_JOB_FINALIZED => Get();
		public static string IDS_JOB_ID => Get();
		public static string IDS_JOB_ITEM_ERROR => Get();
		public static string IDS_JOB_NAME => Get();
		public static string IDS_JOB_PAUSED => Get();
		public static string IDS_JOB_PRINTED => Get();
		public static string IDS_JOB_RESUMED => Get();
		public static string IDS_JOB_SENT => Get();
		public static string IDS_JOB_SPOOLED => Get();
		public static string IDS_JOB_STARTED => Get();
		public static string IDS_JOB_STATUS_CHANGED => Get();
		public static string IDS_JOB_TEXT_STRING_FORMAT => Get();
		public static string IDS_LABELCOLUMNS => Get();
		public static string IDS_LABELHEIGHT => Get();
		public static string IDS_LABELIMAGE => Get();
		public static string IDS_LABELIMAGEUNAVAILABLE => Get();
		public static string IDS_LABELIMAGE_NOT_FOUND => Get();
		public static string IDS_LABELIMAGE_NOT_GENERATED => Get();
		public static string IDS_LABELROWS => Get();
		public static string IDS_LABELS => Get();
		public static string IDS_LABELS_MENU => Get();
		public static string IDS_LABELWIDTH => Get();
		public static string IDS_LABEL_FORMAT => Get();
		public static string IDS_LABEL_IMAGE => Get();
		public static string IDS_LABEL_TEXT_STRING_FORMAT => Get();
		public static string IDS_LAST_LABEL => Get();
		public static string IDS_LAST_STATUS => Get();
		public static string IDS_LINEBLOCK => Get();
		public static string IDS_LINES => Get();
		public static string IDS_LOADING_DATA_FAILED => Get();
		public static string IDS_LOGPRINTJOB => Get();
		public static string IDS_MAINTENANCETASKFAIL => Get();
		public static string IDS_MAINTENANCE_COMPLETE => Get();
		public static string IDS_MAINTENANCE_DETAIL_MSG => Get();
		public static string IDS_MAINTENANCE_STARTED => Get();
		public static string IDS_MAINT_BTMESSAGES => Get();
		public static string IDS_MESSAGESBYAPPLICATION => Get();
		public static string IDS_MESSAGES_BY_COMPUTER => Get();
		public static string IDS_MESSAGES_UPPERCASE => Get();
		public static string IDS_MESSAGETOOLONG => Get();
		public static string IDS_MESSAGE_TEXT_STRING_FORMAT => Get();
		public static string IDS_MODEL => Get();
		public static string IDS_MONTHS => Get();
		public static string IDS_NEXT => Get();
		public static string IDS_NEXT_LABEL => Get();
		public static string IDS_NEXT_PREVIEW_PAGE => Get();
		public static string IDS_NODATA => Get();
		public static string IDS_NOMESSAGESVIEW => Get();
		public static string IDS_NONE => Get();
		public static string IDS_NOPRINTJOBSVIEW => Get();
		public static string IDS_NOSQLSERVERREGISTRY => Get();
		public static string IDS_NOTCONNECTED => Get();
		public static string IDS_NOT_ENOUGH_DISK_SPACE_TO_CACHE_INCOMING_MESSAGES => Get();
		public static string IDS_NOT_FOUND => Get();
		public static string IDS_NOW => Get();
		public static string IDS_NO_CHECKSUMS_RECEIVED => Get();
		public static string IDS_NO_DATA => Get();
		public static string IDS_NULL_BACKUP_FILE => Get();
		public static string IDS_NUMBERLABELS => Get();
		public static string IDS_OBJECTVALUESEARCH => Get();
		public static string IDS_OBJECT_TEXT_STRING_FORMAT => Get();
		public static string IDS_OCCURRENCE => Get();
		public static string IDS_OK => Get();
		public static string IDS_ORIGINALLY => Get();
		public static string IDS_PERMISSION_CHECKS => Get();
		public static string IDS_PERMISSION_CHECKS_ALL => Get();
		public static string IDS_PERMISSION_CHECKS_BY_ACTION => Get();
		public static string IDS_PERMISSION_CHECKS_BY_COMPUTER => Get();
		public static string IDS_PERMISSION_CHECKS_BY_USER => Get();
		public static string IDS_PERMISSION_CHECKS_EMPTY => Get();
		public static string IDS_PERMISSION_CHECKS_STRING_FORMAT => Get();
		public static string IDS_PERMISSION_DENIED => Get();
		public static string IDS_PORT => Get();
		public static string IDS_PREVIEW_DENY => Get();
		public static string IDS_PREVIEW_ERROR_CONNECT => Get();
		public static string IDS_PREVIEW_ERROR_CONVERT => Get();
		public static string IDS_PREVIEW_ERROR_DESERIALIZE => Get();
		public static string IDS_PREVIEW_FAIL => Get();
		public static string IDS_PREVIEW_GENERATING => Get();
		public static string IDS_PREVIEW_MESSAGES => Get();
		public static string IDS_PREVIEW_VALIDATE_DATA_SOURCED_PICTURE => Get();
		public static string IDS_PREVIOUS_LABEL => Get();
		public static string IDS_PREVIOUS_PREVIEW_PAGE => Get();
		public static string IDS_PRINT => Get();
		public static string IDS_PRINTER => Get();
		public static string IDS_PRINTER_EVENTS => Get();
		public static string IDS_PRINTER_MESSAGE_IS_EMPTY => Get();
		public static string IDS_PRINTER_NAME => Get();
		public static string IDS_PRINTER_STATUS => Get();
		public static string IDS_PRINTJOBDETAILS => Get();
		public static string IDS_PRINTTOFILE => Get();
		public static string IDS_PRINT_DETAIL_TOOLTIP => Get();
		public static string IDS_PRINT_JOBS => Get();
		public static string IDS_PURGE => Get();
		public static string IDS_PURGE_COMPLETE => Get();
		public static string IDS_QUERY_FAILED_WITH_ERROR => Get();
		public static string IDS_READY_SETUP => Get();
		public static string IDS_REASON_UNKNOWN => Get();
		public static string IDS_REFRESH => Get();
		public static string IDS_REFRESHDATABASES => Get();
		public static string IDS_REPRINT => Get();
		public static string IDS_REPRINT_CONSOLE_APP_NAME => Get();
		public static string IDS_REPRINT_CONSOLE_APP_SHORTNAME => Get();
		public static string IDS_REPRINT_CONTEXT => Get();
		public static string IDS_REPRINT_CONTEXT_TOOLTIP => Get();
		public static string IDS_REPRINT_DENY => Get();
		public static string IDS_REPRINT_ERROR_NO_CONFIRMATION => Get();
		public static string IDS_REPRINT_ERROR_NO_RESPONSE => Get();
		public static string IDS_REPRINT_FAIL => Get();
		public static string IDS_REPRINT_NO_JOB => Get();
		public static string IDS_REPRINT_NO_LABEL_INFO => Get();
		public static string IDS_REPRINT_THIS_LABEL => Get();
		public static string IDS_REPRINT_THIS_PAGE => Get();
		public static string IDS_REQUEST_ABORTED => Get();
		public static string IDS_REQUEST_FAILED => Get();
		public static string IDS_REQUEST_TIMED_OUT => Get();
		public static string IDS_RESTORE => Get();
		public static string IDS_RESTORE_SUCCESS => Get();
		public static string IDS_RETRIEVING_LABEL_IMAGE => Get();
		public static string IDS_RUNNING => Get();
		public static string IDS_SAVE_LABEL_IMAGE_CONTEXT => Get();
		public static string IDS_SCHEDULEDAILY => Get();
		public static string IDS_SELECTED_PRINT_JOB_DETAILS => Get();
		public static string IDS_SERIALIZEDCOPIES => Get();
		public static string IDS_SERVERNAME => Get();
		public static string IDS_SERVICE_CANT_ACCESS => Get();
		public static string IDS_SETPROPERTY => Get();
		public static string IDS_SETPROPERTYFAIL => Get();
		public static string IDS_SETUP => Get();
		public static string IDS_SETUPFAIL => Get();
		public static string IDS_SETUPSUCCESS => Get();
		public static string IDS_SHOWPRINTERCODE => Get();
		public static string IDS_SPOOLERID => Get();
		public static string IDS_SQLEXPRESS_REDIRECT_URL => Get();
		public static string IDS_SQLEXPRS => Get();
		public static string IDS_SQL_EXPRESS_FILTER => Get();
		public static string IDS_SQL_EXPRESS_PROMPT => Get();
		public static string IDS_STARTING_SERVER_ERROR => Get();
		public static string IDS_START_ENGINES_ERROR => Get();
		public static string IDS_STATUS => Get();
		public static string IDS_STATUS_TEXT_STRING_FORMAT => Get();
		public static string IDS_STOPPED => Get();
		public static string IDS_STOPPING_SERVER_ERROR => Get();
		public static string IDS_STOP_ENGINES_ERROR => Get();
		public static string IDS_SUBMISSION_INFORMATION_IS_UNAVAILABLE => Get();
		public static string IDS_SYSTEM_DATABASE => Get();
		public static string IDS_SYSTEM_DATABASE_NOT_CONNECTED => Get();
		public static string IDS_SYSTEM_DATABASE_WIZARD_FULLNAME => Get();
		public static string IDS_SYSTEM_DATABASE_WIZARD_NAME => Get();
		public static string IDS_SYSTEM_DB_SETUP_NAME => Get();
		public static string IDS_SYSTEM_DB_SETUP_READONLY_NAME => Get();
		public static string IDS_TASKSUCCESS => Get();
		public static string IDS_THE_ORIGINAL_LABEL_FORMAT_FILE_HAS_BEEN_MODIFIED => Get();
		public static string IDS_TOTALLABELS => Get();
		public static string IDS_TOTALPAGES => Get();
		public static string IDS_TRUETYPETEXT => Get();
		public static string IDS_UNABLE_TO_REPRINT_NO_LABEL_DATA => Get();
		public static string IDS_UNKNOWN => Get();
		public static string IDS_UNKNOWN_INVALID_JOB => Get();
		public static string IDS_UNKNOWN_MAESTRO_NOT_INSTALLED => Get();
		public static string IDS_UNKNOWN_MAESTRO_NOT_RESPONDING => Get();
		public static string IDS_UNKNOWN_MAESTRO_NOT_RUNNING => Get();
		public static string IDS_UNKNOWN_NO_COMPUTER => Get();
		public static string IDS_UNKNOWN_STATUS => Get();
		public static string IDS_UNKNOWN_STATUS_NEVER_RECEIVED => Get();
		public static string IDS_UNSUPPORTED1D => Get();
		public static string IDS_UNSUPPORTED2D => Get();
		public static string IDS_UPGRADE => Get();
		public static string IDS_UPGRADING_DB => Get();
		public static string IDS_USERNAME => Get();
		public static string IDS_VALIDATE_FILE => Get();
		public static string IDS_W2K3SP1 => Get();
		public static string IDS_W2KSP4 => Get();
		public static string IDS_WARNING => Get();
		public static string IDS_WARNINGS => Get();
		public static string IDS_WARNWHENUSINGTRUETYPE => Get();
		public static string IDS_WEEKLY => Get();
		public static string IDS_WEEKS => Get();
		public static string IDS_WINXPSP2 => Get();
		public static string IDS_WIZARD_COMPLETE => Get();
		public static string IDS_WIZARD_CONNECTION_TYPE => Get();
		public static string IDS_WIZARD_DB_INFORMATION => Get();
		public static string IDS_WIZARD_DB_MAINTENANCE => Get();
		public static string IDS_WIZARD_DOWNLOAD_INSTALL => Get();
		public static string IDS_WIZARD_EXISTING_DB => Get();
		public static string IDS_WIZARD_INSTALL_FAIL => Get();
		public static string IDS_WIZARD_NEW_DB => Get();
		public static string IDS_WIZARD_NEW_INSTANCE => Get();
		public static string IDS_WIZARD_READY_SETUP => Get();
		public static string IDS_WIZARD_SETTING_UP => Get();
		public static string IDS_WIZARD_SETUP_FAIL => Get();
		public static string IDS_WIZARD_UPGRADE => Get();
		public static string IDS_WIZARD_WELCOME => Get();
	}

	/// <summary>
	/// Numeric ids of strings that callers pass as numbers; each name is also a key of BtStrings.resx.
	/// </summary>
	public enum BtStringIDS : uint
	{
		IDS_ANY_LABEL_PRINT_JOBS = 1,
		IDS_ANY_CANCELLED_LABEL_PRINT_JOBS,
		IDS_LABELS_ENCOUNTERING_PRINTERROR,
		IDS_LABELS_FROMPRINTER,
		IDS_LABELS_FROMLABELFORMAT,
		IDS_LABELS_FROMCOMPUTER,
		IDS_LABELS_FROM_THIS_COMPUTER,
		IDS_CUSTOM_VIEW_H,
	}
}
