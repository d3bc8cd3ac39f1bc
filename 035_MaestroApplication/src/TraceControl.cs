using System;
using System.Diagnostics;
using System.IO;

namespace Maestro.Application
{
    /// <summary>
    /// The console's trace switches, set in its .config file (applicationTraceLevelSwitch,
    /// applicationDiagnosticsSwitch). With diagnostics on, trace output goes to a file under the
    /// logs folder.
    /// </summary>
    public static class TraceControl
    {
        private static BooleanSwitch _applicationDiagnosticsSwitch = new BooleanSwitch("applicationDiagnosticsSwitch", "Diagnostics data output switch", "0");
        private static TraceSwitch _traceLevelSwitch = new TraceSwitch("applicationTraceLevelSwitch", "Application trace level switch", "2");

        public static BooleanSwitch ApplicationDiagnosticsSwitch
        {
            get { return _applicationDiagnosticsSwitch; }
        }

        public static TraceSwitch TraceLevelSwitch
        {
            get { return _traceLevelSwitch; }
        }

        public static void InitializeTraceControl()
        {
            if (_applicationDiagnosticsSwitch.Enabled)
            {
                try
                {
                    string directory = Path.Combine(Storage.Directory.Logs, "Application");
                    Directory.CreateDirectory(directory);
                    string file = Path.Combine(directory, "Application" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".log");
                    TextWriterTraceListener listener = new TextWriterTraceListener(file);
                    listener.TraceOutputOptions = TraceOptions.DateTime;
                    Trace.AutoFlush = true;
                    Trace.Listeners.Add(listener);
                }
                catch (Exception e)
                {
                    Trace.TraceError("TraceControl.InitializeTraceControl  Exception message: {0}\n", e.Message);
                }
            }
        }
    }
}
