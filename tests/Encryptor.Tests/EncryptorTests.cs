using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Seagull.Security.Encryptor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Encryptor.Tests
{
    public class EncryptorTests : IDisposable
    {
        readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public EncryptorTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        string Format(string name)
        {
            string path = Path.Combine(_folder, name);
            File.WriteAllText(path, "label");
            return path;
        }

        static string LastRecord(string format)
        {
            string[] lines = File.ReadAllLines(format + ".record.txt");
            return lines[lines.Length - 1];
        }

        static void WaitForTasks()
        {
            for (int i = 0; i < 200 && EncryptionManager.Instance.IsRunning; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Application.DoEvents();
        }

        [Fact]
        public void SettingEncryptionThroughTheManagerChangesTheFormatsRecord()
        {
            string format = Format("label.btw");

            EncryptionManager.Instance.Add(new SetEncryptionTask(format, 3));
            Assert.True(EncryptionManager.Instance.IsRunning);
            WaitForTasks();

            Assert.False(EncryptionManager.Instance.IsRunning);
            Assert.EndsWith("Saved, encryption 3", LastRecord(format));
        }

        [Fact]
        public void FormSetsAndClearsEncryptionAndReportsAMissingFile()
        {
            string first = Format("first.btw");
            string second = Format("second.btw");
            string missing = Path.Combine(_folder, "missing.btw");

            using (EncryptionForm form = new EncryptionForm())
            {
                form.Show();
                form.AddFiles(new[] { first, second, missing });

                form.Start(EncryptionForm.Encrypted);
                WaitForTasks();
                Assert.EndsWith("Saved, encryption 1", LastRecord(first));
                Assert.Equal("Encrypted", form.StatusOf(second));
                Assert.Equal("Failed", form.StatusOf(missing));

                form.Start(EncryptionForm.NotEncrypted);
                WaitForTasks();
                Assert.EndsWith("Saved, encryption 0", LastRecord(first));
                Assert.EndsWith("Saved, encryption 0", LastRecord(second));
                Assert.Equal("Decrypted", form.StatusOf(first));
                Assert.Equal("Failed", form.StatusOf(missing));
                Assert.False(File.Exists(missing));
            }
        }
    }
}
