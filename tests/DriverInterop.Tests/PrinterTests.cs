using System;
using System.ComponentModel;
using System.IO;
using DriverInteropLibrary;
using Xunit;

namespace DriverInterop.Tests
{
    /// <summary>
    /// The library over the stand-in spooler, whose printers come from Spooler.test.settings; each
    /// test works on its own printer.
    /// </summary>
    public class PrinterTests
    {
        [Fact]
        public void PauseAndResumeChangeTheQueueStatus()
        {
            using (Printer printer = new Printer("Paused Queue"))
            {
                printer.Pause();
                Assert.Equal(PrinterStatusFlags.Paused, new Printer("Paused Queue").Status & PrinterStatusFlags.Paused);
                printer.Resume();
                Assert.Equal((PrinterStatusFlags)0, new Printer("Paused Queue").Status & PrinterStatusFlags.Paused);
            }
        }

        [Fact]
        public void RenamedPrinterOpensOnlyUnderItsNewName()
        {
            using (Printer printer = new Printer("Old Name"))
            {
                printer.Name = "New Name";
                Assert.Equal("USB002", new Printer("New Name").PortName);
                Win32Exception error = Assert.Throws<Win32Exception>(() => new Printer("Old Name"));
                Assert.Equal(1801, error.NativeErrorCode);
            }
        }

        [Fact]
        public void CancelledJobLeavesTheQueue()
        {
            using (Printer printer = new Printer("Jobs"))
            {
                Job job = printer.FindJob(7);
                Assert.Equal("Pallet 7", job.Name);
                job.Cancel();
                Assert.Throws<Win32Exception>(() => job.Name);
                Assert.Throws<Win32Exception>(() => job.Cancel());
            }
        }

        [Fact]
        public void SentFileAndCommandAreQueuedAsJobs()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "^XA^XZ");
                using (Printer printer = new Printer("\\\\" + Environment.MachineName + "\\Jobs"))
                {
                    printer.SendFile(file, "Labels");
                    printer.ExecuteCommand((PrinterCommand)Enum.Parse(typeof(PrinterCommand), PrinterCommand.TestStandard.ToString()));
                    // The spooler numbers new jobs on from the highest it read (7).
                    Assert.Equal("Labels", printer.FindJob(8).Name);
                    Assert.Equal(6u, printer.FindJob(8).Size);
                    Assert.Equal("TestStandard", printer.FindJob(9).Name);
                    Assert.Throws<FileNotFoundException>(() => printer.SendFile(file + ".missing", "None"));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
