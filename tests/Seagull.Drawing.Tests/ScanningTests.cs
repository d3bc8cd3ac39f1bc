using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Seagull.Drawing.Scanning;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Seagull.Drawing.Tests
{
    public class ScanningTests : IDisposable
    {
        const string StandInDevice = "WIA2:stand-in-scanner";

        // The dialog's own settings key.
        static readonly string SettingsKey = (string)typeof(ScanningSession).Assembly
            .GetType("Seagull.Drawing.Scanning.ScannerSetupForm")
            .GetField("_scanningSettingRegistryPath", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        string _listed;

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(SettingsKey, false);
        }

        static void Store(string deviceId)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SettingsKey))
            {
                key.SetValue("Device ID", deviceId);
                key.SetValue("Prompt For Device", "No");
            }
        }

        /// <summary>
        /// Notes the devices the open setup dialog lists and presses its OK button once the list is filled
        /// (closes the dialog if OK stays off for 10 s).
        /// </summary>
        Timer PressOkWhenListed()
        {
            Timer timer = new Timer { Interval = 100 };
            int waited = 0;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    Button ok = (Button)form.Controls.Find("buttonOK", true)[0];
                    ListView list = (ListView)form.Controls.Find("listViewDevices", true)[0];
                    if (!ok.Enabled)
                    {
                        if (++waited == 100)
                            form.Close();
                        continue;
                    }
                    timer.Stop();
                    _listed = string.Join(", ", list.Items.Cast<ListViewItem>().Select(item => item.Text));
                    ok.PerformClick();
                    return;
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void SetupListsTheStandInDeviceAndSavesTheChoice()
        {
            using (PressOkWhenListed())
                Assert.Equal(DialogResult.OK, new ScanningSession().ScannerSetup(null));

            Assert.Equal("Stand-in scanner", _listed);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SettingsKey))
                Assert.Equal(StandInDevice, key.GetValue("Device ID"));
        }

        [Fact]
        public void SetupShownAgainInOneSessionListsTheDeviceAgain()
        {
            ScanningSession session = new ScanningSession();
            for (int i = 0; i < 2; i++)
            {
                _listed = null;
                using (PressOkWhenListed())
                    session.ScannerSetup(null);
                Assert.Equal("Stand-in scanner", _listed);
            }
        }

        [Fact]
        public void AcquireFromTheStoredDeviceReturnsAFile()
        {
            Store(StandInDevice);

            ScanResult result = new ScanningSession().Acquire(null);

            Assert.Equal(DialogResult.OK, result.DialogResult);
            string file = (string)Assert.Single(result.Files);
            Assert.True(File.Exists(file));
            result.DeleteFiles();
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void AcquireWithAGoneDeviceAsksOnceAndScansTheNewChoice()
        {
            Store("WIA2:gone");

            ScanResult result;
            using (PressOkWhenListed())
                result = new ScanningSession().Acquire(null);

            Assert.Equal("Stand-in scanner", _listed);
            Assert.Single(result.Files);
            result.DeleteFiles();
        }
    }
}
