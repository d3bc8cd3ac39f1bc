using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;
using Seagull.Drawing.Imaging;
using Seagull.Library.Graphics;

namespace Seagull.Controls.LabelBrowser.Core
{
    /// <summary>
    /// Label format files (.btw): printable once an ExecuteCommand is set, shown with their thumbnail.
    /// </summary>
    public class FileTypeBtw : IFileType
    {
        public FileTypeBtw()
        {
            Extension = "btw";
            DefaultImage = Core.DefaultImage.GetInstance("Seagull.Controls.LabelBrowser.Icons.LabelFormatDoc.ico");
            ImageCreateSize = 400;
            ImageDecodeSize = 85;
        }

        public string Extension { get; set; }
        public IBrowserCommand ExecuteCommand { get; set; }
        public IBrowserCommand OpenCommand { get; set; }
        public BitmapSource DefaultImage { get; set; }

        public bool IsPrintable => !(ExecuteCommand == null);

        public bool IsOpenable => !(OpenCommand == null);

        public int SortOrder => 0;
        public string StringDescription { get; set; }
        public string StringDateModified { get; set; }
        public string StringFileSize { get; set; }

        public int ImageCreateSize { get; set; }
        public int ImageDecodeSize { get; set; }

        public BitmapSource CreateImage(string fullPath, out bool usingDefaultImage, out Exception exception)
        {
            return CreateThumbnail(this, Thumbnail.FileType.BTW, fullPath, out usingDefaultImage, out exception);
        }

        /// <summary>
        /// The file's thumbnail, ImageCreateSize square, decoded at ImageDecodeSize; the type's default
        /// image when none can be made.
        /// </summary>
        internal static BitmapSource CreateThumbnail(IFileType fileType, Thumbnail.FileType thumbnailType, string fullPath, out bool usingDefaultImage, out Exception exception)
        {
            exception = null;
            usingDefaultImage = true;
            try
            {
                using (var image = Thumbnail.Create(fullPath, thumbnailType, Color.FromArgb(115, 115, 115), new Size(fileType.ImageCreateSize, fileType.ImageCreateSize)))
                {
                    if (image != null)
                    {
                        using (var bitmap = new Bitmap(image))
                        {
                            var bitmapImage = ImageHelper.GetBitmapImage(bitmap, ImageFormat.Png);
                            bitmapImage.DecodePixelWidth = fileType.ImageDecodeSize;
                            bitmapImage.DecodePixelHeight = fileType.ImageDecodeSize;
                            usingDefaultImage = false;
                            return bitmapImage;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                exception = ex;
                Trace.WriteLine(fileType.GetType().Name + " exception: " + ex.Message);
            }
            return fileType.DefaultImage;
        }

        /// <summary>
        /// No comment is read from the file; the browser shows its default comment.
        /// </summary>
        public string CreateComment(string fullPath, out Exception exception)
        {
            exception = null;
            return "";
        }
    }
}
