// Stands in for the print engine SDK's thumbnail renderer: a thumbnail is a blank (white) image of
// the requested size.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Seagull.BarTender.Print
{
    public static class LabelFormatThumbnail
    {
        public static Image Create(string fileName, Color backgroundColor, int width, int height)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Label format not found: " + fileName, fileName);
            return BlankImage.Create(width, height);
        }
    }

    internal static class BlankImage
    {
        /// <summary>
        /// The stand-in's labels measure 4 x 2 inches.
        /// </summary>
        internal static Bitmap Create(int dpi)
        {
            return Create(4 * dpi, 2 * dpi);
        }

        internal static Bitmap Create(int width, int height)
        {
            Bitmap image = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(image))
                graphics.Clear(Color.White);
            return image;
        }

        internal static byte[] Png(Bitmap image)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
