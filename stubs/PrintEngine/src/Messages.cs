// Stands in for the print engine SDK's messages, printers and the small option types its callers
// pass.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;

namespace Seagull.BarTender.Print
{
    public enum MessageSeverity
    {
        Information,
        Warning,
        Error
    }

    public class Message
    {
        internal Message(MessageSeverity severity, int id, string category, string text)
        {
            Severity = severity;
            ID = id;
            Category = category;
            Text = text;
        }

        public MessageSeverity Severity { get; private set; }

        public int ID { get; private set; }

        public string Category { get; private set; }

        public string Text { get; private set; }
    }

    public class Messages : Collection<Message>
    {
    }

    /// <summary>
    /// No and None are one value: callers name it both ways.
    /// </summary>
    public enum VisibleWindows
    {
        None,
        No = None,
        Tasks
    }

    public enum XMLSourceType
    {
        Direct
    }

    public class Resolution
    {
        public Resolution(int dpi)
        {
            Dpi = dpi;
        }

        internal int Dpi { get; private set; }
    }

    public class Printer
    {
        internal Printer(string printerName, string port)
        {
            PrinterName = printerName;
            Port = port;
        }

        public string PrinterName { get; private set; }

        public string Port { get; private set; }
    }

    /// <summary>
    /// The printers installed on this machine; their ports are not known here and read as empty.
    /// </summary>
    public class Printers : IEnumerable<Printer>
    {
        private readonly List<Printer> _printers = new List<Printer>();

        public Printers()
        {
            foreach (string name in PrinterSettings.InstalledPrinters)
                _printers.Add(new Printer(name, ""));
        }

        public IEnumerator<Printer> GetEnumerator()
        {
            return _printers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
