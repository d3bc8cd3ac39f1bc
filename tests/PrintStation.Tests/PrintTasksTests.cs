using System;
using System.IO;
using System.Xml;
using PrintStation.Support;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;
using Xunit;

namespace PrintStation.Tests
{
    public class PrintTasksTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly LicensedTaskManager _engine = new LicensedTaskManager();
        private readonly string _format;

        public PrintTasksTests()
        {
            Directory.CreateDirectory(_folder);
            _format = Path.Combine(_folder, "label.btw");
            File.WriteAllText(_format, "label");
            _engine.Start(1);
        }

        public void Dispose()
        {
            _engine.TaskManager.Dispose();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void PrintingALabelFormatPrintsTheChosenCopiesOnTheChosenPrinter()
        {
            Messages messages = PrintTasks.PrintLabelFormat(_engine.TaskManager, _format, "Printer 1", 3, 0);

            Assert.Contains("Printed 3 copies on printer 'Printer 1'", File.ReadAllText(_format + ".record.txt"));
            Assert.Equal(MessageSeverity.Information, messages[0].Severity);
        }

        [Fact]
        public void RunningABatchFileRunsTheScriptItHolds()
        {
            string batch = Path.Combine(_folder, "labels.btbat");
            File.WriteAllText(batch, "<XMLScript Version=\"2.0\"><Command><Print><Format>" + _format + "</Format></Print></Command></XMLScript>");

            PrintTasks.RunCommandFile(_engine.TaskManager, batch);

            Assert.Contains("Printed 1 copies", File.ReadAllText(_format + ".record.txt"));
        }

        [Fact]
        public void ACommandFileThatIsNotXmlIsNotRun()
        {
            string script = Path.Combine(_folder, "broken.btxml");
            File.WriteAllText(script, "not a script");

            Assert.Throws<XmlException>(() => PrintTasks.RunCommandFile(_engine.TaskManager, script));
        }
    }
}
