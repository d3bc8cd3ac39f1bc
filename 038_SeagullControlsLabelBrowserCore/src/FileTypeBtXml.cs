using System;
using System.Windows.Media.Imaging;
using Seagull.Drawing.Imaging;

namespace Seagull.Controls.LabelBrowser.Core
{
    /// <summary>
    /// XML script files (.btxml): run once an ExecuteCommand is set, shown with the thumbnail of the
    /// label formats they name.
    /// </summary>
    public class FileTypeBtXml : IFileType
    {
        public FileTypeBtXml()
        {
            Extension = "btxml";
            DefaultImage = Core.DefaultImage.GetInstance("Seagull.Controls.LabelBrowser.Icons.XmlScriptDoc.ico");
            ImageCreateSize = 400;
            ImageDecodeSize = 85;
        }

        public string Extension { get; set; }
        public IBrowserCommand ExecuteCommand { get; set; }
        public IBrowserCommand OpenCommand { get; set; }
        public BitmapSource DefaultImage { get; set; }

        public bool IsPrintable => !(ExecuteCommand == null);

        public bool IsOpenable => !(OpenCommand == null);

        public int SortOrder => 1;
        public string StringDescription { get; set; }
        public string StringDateModified { get; set; }
        public string StringFileSize { get; set; }

        public int ImageCreateSize { get; set; }
        public int ImageDecodeSize { get; set; }

        public BitmapSource CreateImage(string fullPath, out bool usingDefaultImage, out Exception exception)
        {
            return FileTypeBtw.CreateThumbnail(this, Thumbnail.FileType.XmlScript, fullPath, out usingDefaultImage, out exception);
        }

        public string CreateComment(string fullPath, out Exception exception)
        {
            exception = null;
            return "";
        }
    }
}
