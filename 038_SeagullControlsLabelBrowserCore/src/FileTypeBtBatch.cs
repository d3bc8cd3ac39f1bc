/*
 * Describes batch files with the "btbat" extension for the label browser, giving their extension,
 * default icon, fixed sort position, and whether they can be printed or opened. Those two flags
 * depend only on whether the matching commands have been assigned. CreateImage renders a square
 * thumbnail through Thumbnail.Create, turns it into a PNG-backed image scaled down for display,
 * and falls back to DefaultImage when anything fails. CreateComment yields no text.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;
using Seagull.BarTender.Print;
using Seagull.Drawing.Imaging;
using Seagull.Library.Graphics;

namespace Seagull.Controls.LabelBrowser.Core
{
    public class FileTypeBtBatch : IFileType
    {
        public FileTypeBtBatch()
        {
            Extension = "btbat";
            DefaultImage = Core.DefaultImage.GetInstance("Seagull.Controls.LabelBrowser.Icons.BatchMakerDoc.ico");
            // The thumbnail is rendered at 400x400 and then decoded to 85 pixels, so the browser
            // holds a small image drawn from a sharper render.
            ImageCreateSize = 400;
            ImageDecodeSize = 85;
        }

        public string Extension { get; set; }
        public IBrowserCommand ExecuteCommand { get; set; }
        public IBrowserCommand OpenCommand { get; set; }
        public BitmapSource DefaultImage { get; set; }

        /// <summary>
        /// Printable only once ExecuteCommand is assigned; with no command set this stays false.
        /// </summary>
        public bool IsPrintable => !(ExecuteCommand == null);

        public bool IsOpenable => !(OpenCommand == null);

        public int SortOrder => 2;
        public string StringDescription { get; set; }
        public string StringDateModified { get; set; }
        public string StringFileSize { get; set; }

        public int ImageCreateSize { get; set; }
        public int ImageDecodeSize { get; set; }

        public BitmapSource CreateImage(string fullPath, out bool usingDefaultImage, out Exception exception)
        {
            exception = null;
            // Starting from the default image with the flag set to true means every failure path
            // returns the icon without further assignments.
            var returnImage = DefaultImage;
            usingDefaultImage = true;
            try
            {
                using (var image = Thumbnail.Create(fullPath, Thumbnail.FileType.BarTenderBatch,
                    Color.FromArgb(115, 115, 115), new Size(ImageCreateSize, ImageCreateSize)))
                {
                    using (var bitmap = new Bitmap(image))
                    {
                        try
                        {
                            if (!(bitmap == null))
                            {
                                var bitmapImage = ImageHelper.GetBitmapImage(bitmap, ImageFormat.Png);
                                // Width and height are both forced to ImageDecodeSize, so the
                                // result is 85x85.
                                bitmapImage.DecodePixelWidth = ImageDecodeSize;
                                bitmapImage.DecodePixelHeight = ImageDecodeSize;
                                returnImage = bitmapImage;
                                usingDefaultImage = false;
                            }
                        }
                        catch
                        {
                            // A failed conversion keeps the default image and leaves
                            // usingDefaultImage true, but exception stays null.
                            returnImage = DefaultImage;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in Thumbnail.Create or the Bitmap copy is reported through the out
                // parameter and the trace, and the default image is returned.
                exception = ex;
                Trace.WriteLine("FileTypeBtw exception: " + ex.Message);
            }

            return returnImage;
        }

        public string CreateComment(string fullPath, out Exception exception)
        {
            exception = null;

            // Batch files never get a comment, and exception is always null here.
            return "";
        }
    }
}
