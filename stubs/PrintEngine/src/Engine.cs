// Stands in for the print engine SDK's engine and label format documents: opening a format checks
// that its file is there, and what is saved, printed or exported is written to the format's record.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;

namespace Seagull.BarTender.Print
{
    public class Engine
    {
        public Engine()
        {
            Documents = new Documents();
        }

        public Documents Documents { get; private set; }
    }

    public class Documents
    {
        internal Documents()
        {
        }

        public LabelFormatDocument Open(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Label format not found: " + fileName, fileName);
            return new LabelFormatDocument(fileName);
        }
    }

    public class LabelFormat
    {
        internal LabelFormat(string fileName)
        {
            FileName = fileName;
            SubStrings = new SubStrings();
            PrintSetup = new PrintSetup();
        }

        internal string FileName { get; private set; }

        public SubStrings SubStrings { get; private set; }

        public PrintSetup PrintSetup { get; private set; }
    }

    public class LabelFormatDocument : LabelFormat
    {
        internal LabelFormatDocument(string fileName)
            : base(fileName)
        {
        }

        public int Encryption { get; set; }

        public void Close(SaveOptions saveOptions)
        {
            if (saveOptions == SaveOptions.SaveChanges)
                Record.Write(FileName, "Saved, encryption " + Encryption);
        }
    }

    public enum SaveOptions
    {
        SaveChanges
    }

    public class SubStrings
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public void SetSubString(string name, string value)
        {
            _values[name] = value;
        }
    }

    public class PrintSetup
    {
        public int IdenticalCopiesOfLabel { get; set; }

        public int NumberOfSerializedLabels { get; set; }

        public string PrinterName { get; set; }
    }

    /// <summary>
    /// A format's record is a plain text file named after it with ".record.txt" added, beside it or
    /// in the folder named by the appSettings key "PrintEngineRecordFolder".
    /// </summary>
    internal static class Record
    {
        private static readonly object _lock = new object();

        internal static string PathOf(string fileName)
        {
            string folder = ConfigurationManager.AppSettings["PrintEngineRecordFolder"];
            string name = fileName + ".record.txt";
            return string.IsNullOrEmpty(folder) ? name : Path.Combine(folder, Path.GetFileName(name));
        }

        internal static void Write(string fileName, string line)
        {
            lock (_lock)
                File.AppendAllText(PathOf(fileName), DateTime.Now.ToString("s") + " " + line + Environment.NewLine);
        }
    }
}
