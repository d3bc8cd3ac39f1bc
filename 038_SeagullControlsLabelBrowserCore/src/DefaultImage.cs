using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;

namespace Seagull.Controls.LabelBrowser.Core
{
	/// <summary>
	/// The images shown for a file until its thumbnail is made, read once from this assembly's
	/// resources and frozen so any thread may use them.
	/// </summary>
	public static class DefaultImage
	{
		private static readonly Dictionary<string, BitmapSource> _images = new Dictionary<string, BitmapSource>();

		public static BitmapSource GetInstance(string manifestResourceName)
		{
			lock (_images)
			{
				BitmapSource image;
				if (!_images.TryGetValue(manifestResourceName, out image))
				{
					using (Stream stream = typeof(DefaultImage).Assembly.GetManifestResourceStream(manifestResourceName))
						image = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
					image.Freeze();
					_images.Add(manifestResourceName, image);
				}
				return image;
			}
		}
	}
}
