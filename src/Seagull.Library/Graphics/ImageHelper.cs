using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace Seagull.Library.Graphics
{
	public static class ImageHelper
	{
		/// <summary>
		/// A WPF image of the bitmap, encoded in the given format. It is not frozen.
		/// </summary>
		public static BitmapImage GetBitmapImage(Bitmap bitmap, ImageFormat format)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				bitmap.Save(stream, format);
				stream.Position = 0;
				BitmapImage image = new BitmapImage();
				image.BeginInit();
				image.CacheOption = BitmapCacheOption.OnLoad;
				image.StreamSource = stream;
				image.EndInit();
				return image;
			}
		}
	}
}
