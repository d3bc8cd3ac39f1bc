using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using Seagull.Drawing.Imaging;
using Xunit;

namespace Seagull.Drawing.Tests
{
    public class ThumbnailTests : IDisposable
    {
        readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ThumbnailTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        string Write(string name, string text)
        {
            string path = Path.Combine(_folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void LabelFileGivesAnImageOfTheRequestedSize()
        {
            using (Image image = Thumbnail.Create(Write("a.btw", "label"), Thumbnail.FileType.BTW, Color.Gray, new Size(120, 80)))
                Assert.Equal(new Size(120, 80), image.Size);
        }

        [Fact]
        public void EmbeddedThumbnailTagIsReadBackFromTheScript()
        {
            using (Bitmap preview = new Bitmap(7, 5))
            {
                preview.SetPixel(3, 2, Color.Red);
                string script = Write("s.btxml", "<XMLScript><Command><Print><Format>missing.btw</Format></Print></Command>"
                    + Thumbnail.CreateXmlThumbnailTag(preview) + "</XMLScript>");

                using (Bitmap image = (Bitmap)Thumbnail.Create(script, Thumbnail.FileType.XmlScript, Color.Gray, new Size(100, 100)))
                {
                    Assert.Equal(new Size(7, 5), image.Size);
                    Assert.Equal(Color.Red.ToArgb(), image.GetPixel(3, 2).ToArgb());
                }
            }
        }

        [Fact]
        public void ListOfMoreThanThreeFormatsGetsTheDocumentIcon()
        {
            StringCollection formats = new StringCollection();
            for (int i = 0; i < 5; i++)
                formats.Add(Write(i + ".btw", "label"));
            StringCollection three = new StringCollection();
            for (int i = 0; i < 3; i++)
                three.Add(formats[i]);

            using (Bitmap withIcon = (Bitmap)Thumbnail.Create(formats, Color.Black, new Size(200, 150)))
            using (Bitmap without = (Bitmap)Thumbnail.Create(three, Color.Black, new Size(200, 150)))
            {
                Assert.Equal(new Size(200, 150), withIcon.Size);
                // The icon (40 x 48) sits in the upper-right corner, inside the 5 % margin.
                bool differs = false;
                for (int x = 155; x < 195; x++)
                    for (int y = 4; y < 52; y++)
                        differs |= withIcon.GetPixel(x, y) != without.GetPixel(x, y);
                Assert.True(differs);
            }
        }

        [Fact]
        public void ScriptFormatsAreFoundBesideTheScriptAndMissingOnesSkipped()
        {
            Write("near.btw", "label");
            string script = Write("b.btxml", "<XMLScript><Command><Print><Format>near.btw</Format></Print><Print><Format>gone.btw</Format></Print></Command></XMLScript>");

            Assert.NotNull(Thumbnail.Create(script, Thumbnail.FileType.BarTenderBatch, Color.Black, new Size(90, 60)));
            File.Delete(Path.Combine(_folder, "near.btw"));
            Assert.Null(Thumbnail.Create(script, Thumbnail.FileType.XmlScript, Color.Black, new Size(90, 60)));
        }
    }
}
