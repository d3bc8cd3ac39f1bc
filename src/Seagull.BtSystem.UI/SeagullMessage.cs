using System;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;

namespace Seagull.BtSystem.UI
{
	/// <summary>
	/// Numbered user messages. Each MsgNum names a format text in Messages.resx; the box is captioned
	/// with the application name and has the buttons and icon of its message.
	/// </summary>
	public static class SeagullMessage
	{
		public enum MsgNum
		{
			DATABASE_POSTPONE_UPGRADE = 1, DATABASE_REQUIRED_UPGRADE, DATASERVICE_PROP_SET_FAILED, DataServiceNotRunning,
			DbRunAlreadyRunning, DbRunBackup, DbRunFailure, DbRunNowWarning, DbRunPurge, DbRunPurgeWarning, DbRunRestore,
			E_FILE_NF1, E_SECURITY_PERMISSION, FailedToSetMaintenanceSettings, HELP_FILE_NOT_LAUNCHED,
			IDM_CONSTRUCT_OBJ, IDM_MODULE_UNAVAILABLE, IDM_PROCGETDBVERSIONFAILURE, IDM_REGLOCKEDSQLSRVNMETADATA,
			IDM_SQLADVREGPROPNOTFOUND, IDM_SQLSVR_EXEC_EXCEPTION, IDM_SQLSVR_NAME_LIST_ACCESS, IDM_UNABLE_FILL_DATASET,
			IDS_BACKUP_NOARCHIVEPATH, IDS_BACKUP_SUCCESS, IDS_BAD_DATASOURCE, IDS_CANT_CONNECT_VERSION,
			IDS_DATASERVICE_CONNECT_ERR3, IDS_DATASERVICE_CONNECT_ERR4, IDS_DB_NAME_INVALID, IDS_INV_CACHE_FREE_SPACE,
			IDS_LOG_DB_EXISTS, IDS_MAINTENANCE_RUNNING, IDS_OPERATION_FAIL, IDS_OPERATION_LOG_RESULT, IDS_OPERATION_SUCCESS,
			IDS_PURGE_LOG_MSG, IDS_PURGE_SUCCESS, IDS_RESTORE_SUCCESS, IDS_SEARCH_FAILED, IDS_SEARCH_FAILED_CAT_NOT_RUNNING,
			IDS_SEARCH_FAILED_NO_LICENSE, InstallerMissing, InvalidDatabaseName, LDB0035, LDB0036, LDB0045,
			MdacIncompatible, NonPrimaryServer, SECURITY_NO_PERMISSION, SERVICECLIENTHELPER_CONNECT_HOST_FAIL,
			SERVICECLIENTHELPER_CONNECT_SERVICE_LOCAL, SqlOsIncompatible,
			MSG1005 = 1005, MSG1019 = 1019, MSG1076 = 1076, MSG1077 = 1077, MSG1078 = 1078, MSG1080 = 1080, ERR_1107 = 1107,
		}

		private static readonly ResourceManager s_messages = new ResourceManager("Seagull.BtSystem.UI.Messages", typeof(SeagullMessage).Assembly);

		public static DialogResult Show(MsgNum msgNum, params string[] parameters)
		{
			return Show(null, msgNum, parameters);
		}

		public static DialogResult Show(IWin32Window owner, MsgNum msgNum, params string[] parameters)
		{
			return MessageBox.Show(owner, GetDescription(msgNum, parameters), UiHelper.AppName, Buttons(msgNum), Icon(msgNum));
		}

		/// <summary>
		/// The unformatted text of the message, with its {n} placeholders; the name of the number when no text exists.
		/// </summary>
		public static string GetFormat(MsgNum msgNum)
		{
			return s_messages.GetString(msgNum.ToString()) ?? msgNum.ToString();
		}

		public static string GetDescription(MsgNum msgNum, params string[] parameters)
		{
			string format = GetFormat(msgNum);
			return (parameters == null || parameters.Length == 0) ? format : string.Format(format, parameters);
		}

		internal static MessageBoxButtons Buttons(MsgNum msgNum)
		{
			switch (msgNum)
			{
				case MsgNum.DATABASE_REQUIRED_UPGRADE: return MessageBoxButtons.YesNo;
				case MsgNum.DbRunNowWarning: return MessageBoxButtons.OKCancel;
				// Yes backs up first, No purges without a backup, Cancel does nothing.
				case MsgNum.DbRunPurgeWarning: return MessageBoxButtons.YesNoCancel;
				default: return MessageBoxButtons.OK;
			}
		}

		internal static MessageBoxIcon Icon(MsgNum msgNum)
		{
			switch (msgNum)
			{
				case MsgNum.DATABASE_REQUIRED_UPGRADE: case MsgNum.DbRunNowWarning:
					return MessageBoxIcon.Question;
				case MsgNum.DbRunPurgeWarning: case MsgNum.DATABASE_POSTPONE_UPGRADE: case MsgNum.DbRunAlreadyRunning:
				case MsgNum.DbRunBackup: case MsgNum.DbRunPurge: case MsgNum.DbRunRestore: case MsgNum.IDS_MAINTENANCE_RUNNING:
				case MsgNum.MSG1078: case MsgNum.MSG1080: case MsgNum.IDS_BACKUP_NOARCHIVEPATH:
					return MessageBoxIcon.Warning;
				case MsgNum.IDS_BACKUP_SUCCESS: case MsgNum.IDS_PURGE_SUCCESS: case MsgNum.IDS_RESTORE_SUCCESS:
				case MsgNum.IDS_OPERATION_SUCCESS: case MsgNum.IDS_OPERATION_LOG_RESULT: case MsgNum.IDS_PURGE_LOG_MSG:
					return MessageBoxIcon.Information;
				default:
					return MessageBoxIcon.Error;
			}
		}
	}

	/// <summary>
	/// Carries a message number and its parameters to the code that shows it.
	/// </summary>
	public class SeagullMessageException : Exception
	{
		public SeagullMessageException(SeagullMessage.MsgNum msgNum, string[] parameters)
			: base(SeagullMessage.GetDescription(msgNum, parameters))
		{
			MsgNum = msgNum;
			Parameters = parameters ?? new string[0];
		}

		public SeagullMessage.MsgNum MsgNum { get; }
		public string[] Parameters { get; }
	}

	/// <summary>
	/// Shows the trace events it receives as message boxes owned by ParentForm: the event id is the
	/// message number, and the event's format and arguments, when given, are the text.
	/// </summary>
	public class SeagullMessageTraceListener : TraceListener
	{
		public SeagullMessageTraceListener() { }
		public SeagullMessageTraceListener(string name) : base(name) { }

		public Form ParentForm { get; set; }

		public override void Write(string message) { }
		public override void WriteLine(string message) { }

		public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id)
		{
			TraceEvent(eventCache, source, eventType, id, null, null);
		}

		public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
		{
			TraceEvent(eventCache, source, eventType, id, message, null);
		}

		public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
		{
			if (Filter != null && !Filter.ShouldTrace(eventCache, source, eventType, id, format, args, null, null))
				return;
			SeagullMessage.MsgNum msgNum = (SeagullMessage.MsgNum)id;
			string text = format == null ? SeagullMessage.GetFormat(msgNum) : (args == null || args.Length == 0) ? format : string.Format(format, args);
			Form owner = ParentForm;
			MethodInvoker show = () => MessageBox.Show(owner, text, UiHelper.AppName, MessageBoxButtons.OK, SeagullMessage.Icon(msgNum));
			if (owner != null && owner.InvokeRequired)
				owner.Invoke(show);
			else
				show();
		}
	}
}
