using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Seagull.BtSystem.Diagnostics
{
	/// <summary>
	/// How much of one category is traced: to the database (through the trace listeners) and to the
	/// event log.
	/// </summary>
	public class TraceOptions
	{
		public TraceOptions(TraceLevel dbTraceLevel, TraceLevel eventLogTraceLevel)
		{
			DbTraceLevel = dbTraceLevel;
			EventLogTraceLevel = eventLogTraceLevel;
		}

		public TraceLevel DbTraceLevel { get; set; }
		public TraceLevel EventLogTraceLevel { get; set; }
	}

	/// <summary>
	/// One traced message, as the database trace listener receives it.
	/// </summary>
	public class DataServiceTraceMessage
	{
		public DataServiceTraceMessage(MsgNum id, string category, TraceEventType severity, string message)
		{
			Id = id;
			Category = category;
			Severity = severity;
			Message = message;
		}

		public MsgNum Id { get; private set; }
		public string Category { get; private set; }
		public TraceEventType Severity { get; private set; }
		public string Message { get; private set; }

		public override string ToString()
		{
			return Category + ": " + Message;
		}
	}

	/// <summary>
	/// Traces the data service's messages. A message at or above its category's DbTraceLevel goes to
	/// the trace listeners as a DataServiceTraceMessage, which the database listener stores; a NoDb
	/// message goes to them as plain text, which that listener ignores. A message at or above
	/// EventLogTraceLevel is also written to the event log.
	/// </summary>
	public static class DataServiceTrace
	{
		public const string CategoryBtSystemService = "BtSystem Service";

		/// <summary>
		/// The levels of every category that has none of its own.
		/// </summary>
		public static readonly TraceOptions DefaultOptions = new TraceOptions(TraceLevel.Warning, TraceLevel.Error);

		static readonly Dictionary<string, TraceOptions> s_options = new Dictionary<string, TraceOptions>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// The category's own levels, made from the defaults when first asked for.
		/// </summary>
		public static TraceOptions GetOptions(string category)
		{
			lock (s_options)
			{
				TraceOptions options;
				if (!s_options.TryGetValue(category, out options))
					s_options[category] = options = new TraceOptions(DefaultOptions.DbTraceLevel, DefaultOptions.EventLogTraceLevel);
				return options;
			}
		}

		static TraceOptions OptionsOf(string category)
		{
			lock (s_options)
			{
				TraceOptions options;
				return category != null && s_options.TryGetValue(category, out options) ? options : DefaultOptions;
			}
		}

		public static void TraceError(MsgNum id, string category, string message)
		{
			Write(TraceEventType.Error, id, category, message, true);
		}

		public static void TraceError(MsgNum id, string category, string message, Exception ex)
		{
			Write(TraceEventType.Error, id, category, message + ExceptionCompositeMessage(ex), true);
		}

		public static void TraceError(MsgNum id, string category, Exception ex)
		{
			Write(TraceEventType.Error, id, category, ExceptionCompositeMessage(ex), true);
		}

		public static void TraceErrorNoDb(MsgNum id, string category, Exception ex)
		{
			Write(TraceEventType.Error, id, category, ExceptionCompositeMessage(ex), false);
		}

		public static void TraceErrorNoDb(MsgNum id, string message)
		{
			Write(TraceEventType.Error, id, CategoryBtSystemService, message, false);
		}

		public static void TraceWarning(MsgNum id, string category, string message)
		{
			Write(TraceEventType.Warning, id, category, message, true);
		}

		public static void TraceWarning(MsgNum id, string category, Exception ex)
		{
			Write(TraceEventType.Warning, id, category, ExceptionCompositeMessage(ex), true);
		}

		public static void TraceWarningNoDb(MsgNum id, string category, string message)
		{
			Write(TraceEventType.Warning, id, category, message, false);
		}

		public static void TraceInformation(MsgNum id, string category, string message)
		{
			Write(TraceEventType.Information, id, category, message, true);
		}

		public static void TraceVerbose(MsgNum id, string category, string message)
		{
			Write(TraceEventType.Verbose, id, category, message, true);
		}

		public static void TraceVerbose(MsgNum id, string category, string message, Exception ex)
		{
			Write(TraceEventType.Verbose, id, category, message + ExceptionCompositeMessage(ex), true);
		}

		/// <summary>
		/// Writes to the event log of this machine, under the program's name; a log that cannot be
		/// written is skipped.
		/// </summary>
		public static void TraceDataEventLog(MsgNum id, EventLogEntryType type, string message)
		{
			try
			{
				EventLog.WriteEntry(Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName), message, type, (int)id & 0xFFFF);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The messages of the exception and of each inner exception, one a line.
		/// </summary>
		public static string ExceptionCompositeMessage(Exception ex)
		{
			var text = new StringBuilder();
			for (; ex != null; ex = ex.InnerException)
			{
				if (text.Length > 0)
					text.AppendLine();
				text.Append(ex.Message);
			}
			return text.ToString();
		}

		static void Write(TraceEventType severity, MsgNum id, string category, string message, bool toDb)
		{
			TraceOptions options = OptionsOf(category);
			TraceLevel level = LevelOf(severity);
			if (level <= options.DbTraceLevel)
			{
				if (toDb)
					Trace.WriteLine(new DataServiceTraceMessage(id, category, severity, message));
				else
					Trace.WriteLine(message, category);
			}
			if (level <= options.EventLogTraceLevel)
				TraceDataEventLog(id, severity == TraceEventType.Error ? EventLogEntryType.Error : severity == TraceEventType.Warning ? EventLogEntryType.Warning : EventLogEntryType.Information, message);
		}

		static TraceLevel LevelOf(TraceEventType severity)
		{
			switch (severity)
			{
				case TraceEventType.Error: return TraceLevel.Error;
				case TraceEventType.Warning: return TraceLevel.Warning;
				case TraceEventType.Information: return TraceLevel.Info;
				default: return TraceLevel.Verbose;
			}
		}
	}
}
