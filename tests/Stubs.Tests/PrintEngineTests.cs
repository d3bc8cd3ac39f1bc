using System.IO;
using Seagull.BarTender.Print;
using Xunit;

namespace Stubs.Tests
{
    public class PrintEngineTests
    {
        [Fact]
        public void SavingEncryptionWritesTheFormatsRecord()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                string format = Path.Combine(folder, "label.btw");
                File.WriteAllText(format, "label");

                LabelFormatDocument document = new Engine().Documents.Open(format);
                document.Encryption = 3;
                document.Close(SaveOptions.SaveChanges);

                Assert.Contains("Saved, encryption 3", File.ReadAllText(format + ".record.txt"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
