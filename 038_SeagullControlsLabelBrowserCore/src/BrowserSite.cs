using System;
using System.Collections.Generic;
using System.IO;

namespace Seagull.Controls.LabelBrowser.Core
{
	/// <summary>
	/// The folder a label browser shows: one watcher per file type keeps Files in step with the
	/// folder, Changed tells of every change (from the watchers' threads), and while HasError
	/// ErrorMessage holds the text to show instead of items.
	/// </summary>
	public class BrowserSite
	{
		public enum SortFlags
		{
			ByName,
			ByReverseType
		}

		private readonly List<IFileType> _fileTypes = new List<IFileType>();
		private readonly List<BrowserFileWatcher> _watchers = new List<BrowserFileWatcher>();
		private string _folder;
		private static bool _logicalCompare = true;

		public BrowserSite()
		{
			this.Files = new FileCollection();
			this.ErrorMessage = String.Empty;
			this.HasError = true;
		}

		public event EventHandler Changed;

		public FileCollection Files { get; private set; }

		public SortFlags SortBy { get; set; }

		public string ErrorMessage_FolderNotSpecified { get; set; }
		public string ErrorMessage_NoBrowserItemsFound { get; set; }
		public string ErrorMessage_FolderDeniedAccess { get; set; }
		public string ErrorMessage_FolderDoesNotExist { get; set; }

		public bool HasError { get; private set; }

		public string ErrorMessage { get; private set; }

		public void AddFileType(IFileType fileType)
		{
			_fileTypes.Add(fileType);
		}

		/// <summary>
		/// Setting it drops the watchers of the last folder and scans the new one with a new
		/// collection, so events still coming from the old watchers change nothing shown.
		/// </summary>
		public string Folder
		{
			get { return _folder; }
			set
			{
				Close();
				_folder = value;
				this.Files = new FileCollection();
				if (FolderError(value) == null)
				{
					foreach (IFileType fileType in _fileTypes)
					{
						BrowserFileWatcher watcher = new BrowserFileWatcher(value, fileType, this.Files);
						watcher.AnyChange += Watcher_AnyChange;
						_watchers.Add(watcher);
					}
				}
				UpdateErrorMessage();
			}
		}

		/// <summary>
		/// Stops passing on the watchers' changes.
		/// </summary>
		public void Close()
		{
			foreach (BrowserFileWatcher watcher in _watchers)
				watcher.AnyChange -= Watcher_AnyChange;
			_watchers.Clear();
		}

		/// <summary>
		/// The files in the order SortBy names: by name as Explorer sorts (digit runs as numbers), or
		/// by file type from the highest SortOrder down, then by name.
		/// </summary>
		public List<FileItem> GetSortedFiles()
		{
			List<FileItem> files = this.Files.ToList();
			SortFlags sortBy = this.SortBy;
			files.Sort(delegate(FileItem x, FileItem y)
			{
				if (sortBy == SortFlags.ByReverseType && x.FileType.SortOrder != y.FileType.SortOrder)
					return y.FileType.SortOrder.CompareTo(x.FileType.SortOrder);
				return CompareNames(x.FileInfo.Name, y.FileInfo.Name);
			});
			return files;
		}

		/// <summary>
		/// Where shlwapi is missing (Mono), names compare by culture, case ignored.
		/// </summary>
		private static int CompareNames(string x, string y)
		{
			if (_logicalCompare)
			{
				try
				{
					return SafeNativeMethods.StrCmpLogicalW(x, y);
				}
				catch (DllNotFoundException)
				{
					_logicalCompare = false;
				}
			}
			return String.Compare(x, y, StringComparison.CurrentCultureIgnoreCase);
		}

		/// <summary>
		/// The error text of the folder (empty when unset), or null when it can be shown.
		/// </summary>
		private string FolderError(string folder)
		{
			if (String.IsNullOrEmpty(folder))
				return this.ErrorMessage_FolderNotSpecified ?? String.Empty;
			if (!Directory.Exists(folder))
				return this.ErrorMessage_FolderDoesNotExist ?? String.Empty;
			try
			{
				Directory.GetFiles(folder);
			}
			catch (UnauthorizedAccessException)
			{
				return this.ErrorMessage_FolderDeniedAccess ?? String.Empty;
			}
			return null;
		}

		private void UpdateErrorMessage()
		{
			string error = FolderError(_folder);
			if (error == null && this.Files.Count == 0)
				error = this.ErrorMessage_NoBrowserItemsFound ?? String.Empty;
			this.HasError = error != null;
			this.ErrorMessage = error ?? String.Empty;
		}

		private void Watcher_AnyChange(object sender, FileSystemEventArgs e)
		{
			UpdateErrorMessage();
			if (this.Changed != null)
				this.Changed(this, EventArgs.Empty);
		}
	}
}
