using System;
using System.IO;

namespace Seagull.Controls.LabelBrowser.Core
{
	/// <summary>
	/// One file of the browsed folder and the file type that found it.
	/// </summary>
	public class FileItem
	{
		public FileItem(string path, IFileType fileType)
		{
			this.FullPath = path;
			this.FileType = fileType;
			this.FileInfo = new FileInfo(path);
		}

		public string FullPath { get; private set; }

		public IFileType FileType { get; private set; }

		public FileInfo FileInfo { get; private set; }

		/// <summary>
		/// Set when the file changed on disk after it was found; the browser then makes its item anew.
		/// </summary>
		public bool Changed { get; set; }

		/// <summary>
		/// Reads the file's date and size again after a change on disk.
		/// </summary>
		public void UpdateFileInfo()
		{
			this.FileInfo = new FileInfo(this.FullPath);
			this.Changed = true;
		}
	}
}
