using System;

using System.IO;

using System.Windows.Media.Imaging;

namespace Seagull.Controls.LabelBrowser.Core
{
	/// <summary>
	/// This interface defines a FileType. There is a lot that is custom defined with this object:
	/// <ul>
	///		<li>	Extension</li>
	///		<li>	ExecuteCommand - when printed button pressed</li>
	///		<li>	OpenCommand - when double clicked.</li>
	///		<li>	DefaultImage - if the real image can not be created (or is still being created)</li>
	///		<li>	IsPrintable</li>
	///		<li>	IsOpenable</li>
	///		<li>	SortOrder - for sorting</li>
	///		<li>	CreateComment</li>
	///		<li>	CreateImage</li>
	///	</ul>
	/// </summary>
	public interface IFileType
	{
		/// <summary>
		/// Used without a leading dot: the watcher builds the filter as "*." + Extension and
		/// compares the path suffix case-insensitively.
		/// </summary>
		string Extension { get; set; }

		IBrowserCommand ExecuteCommand { get; set; }
		IBrowserCommand OpenCommand { get; set; }

		BitmapSource DefaultImage { get; set; }

		bool IsPrintable { get; }
		bool IsOpenable { get; }
		int SortOrder { get; }
		string StringDescription { get; set; }
		string StringDateModified { get; set; }
		string StringFileSize { get; set; }

		/// <summary>
		/// Both sizes are set through the file type; how they are read depends on its CreateImage.
		/// </summary>
		int ImageCreateSize { get; set; }
		int ImageDecodeSize { get; set; }

		/// <summary>
		/// Create an image.
		/// </summary>
		/// <param name="fullPath">File name include path information.</param>
		/// <param name="usingDefaultImage">True if using the default image (for GUI to know).</param>
		/// <param name="e">Error, if any (like the file lock, etc).</param>
		/// <returns>The bitmap image created.</returns>
		BitmapSource CreateImage(string fullPath, out bool usingDefaultImage, out Exception e);

		/// <summary>
		/// Create a comment.
		/// </summary>
		/// <param name="fullPath">File name include path information.</param>
		/// <param name="e">Error, if any (like the file lock, etc).</param>
		/// <returns>The comment.</returns>
		string CreateComment(string fullPath, out Exception e);
	}
}
