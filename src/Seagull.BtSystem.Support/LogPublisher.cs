using System;
using System.Diagnostics;

namespace Seagull.BtSystem.Support
{
	/// <summary>
	/// Publishes numbered events to the trace listeners (a listener named in the configuration may
	/// show them to the user). An event without text leaves the text to the listener's message number.
	/// </summary>
	public static class LogPublisher
	{
		static readonly object s_lock = new object();

		public static TraceListener FindListener(string name)
		{
			return Trace.Listeners[name];
		}

		public static void Error(int id)
		{
			Publish(TraceEventType.Error, id, null, null);
		}

		public static void Error(int id, string format, params object[] args)
		{
			Publish(TraceEventType.Error, id, format, args);
		}

		public static void Information(int id, string format, params object[] args)
		{
			Publish(TraceEventType.Information, id, format, args);
		}

		static void Publish(TraceEventType type, int id, string format, object[] args)
		{
			string source = AppDomain.CurrentDomain.FriendlyName;
			var cache = new TraceEventCache();
			lock (s_lock)
			{
				foreach (TraceListener listener in Trace.Listeners)
				{
					if (format == null)
						listener.TraceEvent(cache, source, type, id);
					else
						listener.TraceEvent(cache, source, type, id, format, args);
					if (Trace.AutoFlush)
						listener.Flush();
				}
			}
		}
	}
}
