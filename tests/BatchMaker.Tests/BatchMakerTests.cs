using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Threading;
using System.Windows.Forms;
using BatchMaker;
using Microsoft.Win32;
using Seagull.Security;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BatchMaker.Tests
{
    public class ServiceFixture : IDisposable
    {
        public readonly string Settings = Path.GetTempFileName();
        readonly IChannel _channel;

        public ServiceFixture()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _channel = SecurityService.SecurityService.Start(port, Settings);
            Environment.SetEnvironmentVariable(SecurityManager.UrlVariable, "tcp://127.0.0.1:" + port + "/SecurityService");
        }

        public void Dispose()
        {
            ChannelServices.UnregisterChannel(_channel);
            File.Delete(Settings);
        }
    }

    public class BatchMakerTests : IClassFixture<ServiceFixture>, IDisposable
    {
        const string SettingsKey = @"SOFTWARE\Seagull Scientific\Batch Maker";

        readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly string _security;
        readonly List<string> _shown = new List<string>();

        public BatchMakerTests(ServiceFixture service)
        {
            Directory.CreateDirectory(_folder);
            _security = service.Settings;
            File.WriteAllText(_security, "");
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(SettingsKey, false);
            Directory.Delete(_folder, true);
        }

        string Label(string name)
        {
            string path = Path.Combine(_folder, name);
            File.WriteAllText(path, "label");
            return path;
        }

        string Script(params string[] formats)
        {
            string commands = "";
            foreach (string format in formats)
                commands += "<Command><Print><Format>" + format + "</Format><PrintSetup><IdenticalCopiesOfLabel>2</IdenticalCopiesOfLabel></PrintSetup></Print></Command>";
            string path = Path.Combine(_folder, "batch.btbat");
            File.WriteAllText(path, "<XMLScript Version=\"2.0\" Name=\"Batch\">" + commands + "</XMLScript>");
            return path;
        }

        /// <summary>
        /// Starts the program's Main on the script; every dialog it opens is noted (its result rows, or
        /// its title) and closed.
        /// </summary>
        void Run(string script)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    PrintResultForm results = form as PrintResultForm;
                    if (results != null)
                    {
                        foreach (PrintResultMessage message in (List<PrintResultMessage>)results.DataSource)
                            _shown.Add(message.Severity + ": " + message.Text);
                    }
                    else if (!(form is TaskDialogForm))
                        _shown.Add("Dialog: " + form.Text);
                    if (!(form is TaskDialogForm))
                    {
                        form.Close();
                        return;
                    }
                }
            };
            timer.Start();
            try
            {
                typeof(PrintResultForm).Assembly.EntryPoint.Invoke(null, new object[] { new[] { script } });
            }
            finally
            {
                timer.Dispose();
            }
        }

        [Fact]
        public void BatchIsPrintedAndItsResultsShown()
        {
            string label = Label("a.btw");
            BatchPrintingSettings.SavePrintMessagesToShowSetting(PrintMessageTypesToShow.ErrorsWarningsInformation);

            Run(Script(label));

            Assert.Contains("Printed 2 copies", File.ReadAllText(label + ".record.txt"));
            Assert.Equal(new[] { "Information: Printed " + label }, _shown);
        }

        [Fact]
        public void MissingLabelFileShowsItsError()
        {
            string label = Label("a.btw");
            string missing = Path.Combine(_folder, "missing.btw");

            Run(Script(label, missing));

            Assert.Equal(new[] { "Error: Label format not found: " + missing }, _shown);
        }

        [Fact]
        public void WithoutPrintPermissionNothingIsPrinted()
        {
            string label = Label("a.btw");
            File.WriteAllText(_security, "deny PrintBatchFromBatchMaker\n");

            Run(Script(label));

            Assert.False(File.Exists(label + ".record.txt"));
            Assert.StartsWith("Dialog: ", Assert.Single(_shown));
        }

        [Fact]
        public void MissingBatchFileShowsItsError()
        {
            Run(Path.Combine(_folder, "missing.btbat"));

            Assert.StartsWith("Dialog: ", Assert.Single(_shown));
        }

        [Fact]
        public void EnginesStopWhenTheIdlePeriodEnds()
        {
            System.Timers.Timer idleTimer = (System.Timers.Timer)typeof(TaskManagerSingleton)
                .GetField("m_idleTimer", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            double period = idleTimer.Interval;
            idleTimer.Interval = 200;
            try
            {
                TaskManagerSingleton.PrintXml(File.ReadAllText(Script(Label("a.btw"))), false, null);
                Assert.Equal(1, TaskManagerSingleton.GetInstance().TaskManager.TaskEngines.AliveCount);
                Thread.Sleep(1000);
                Assert.Equal(0, TaskManagerSingleton.GetInstance().TaskManager.TaskEngines.AliveCount);
            }
            finally
            {
                idleTimer.Interval = period;
            }
        }
    }
}
