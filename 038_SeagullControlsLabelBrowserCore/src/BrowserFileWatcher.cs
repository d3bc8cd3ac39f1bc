using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Threading;

namespace Seagull.Controls.LabelBrowser.Core
{
	/// <summary>
	/// This class monitors a passed FileType (supplies filter), folder and 
	/// passed FileCollection for changes and adjusts the files in the FileCollection
	/// to reflect any changes.
	/// </summary>
	internal class BrowserFileWatcher
	{	
		/// <summary>
		/// Create a watcher on a FileCollection
		/// </summary>
		/// <param name="folder">folder to watch</param>
		/// <param name="fileType">FileType (supplies filter)</param>
		/// <param name="files">FileCollection to watch/maintain</param>
		public BrowserFileWatcher(string folder, IFileType fileType, FileCollection files)
		{
			// Files and FileType must be set before Folder, because setting Folder scans the
			// folder straight away and reads both.
			this.Files = files;
			this.FileType = fileType;
			
			// use the fileSystem watcher for notification of changes
			_fileSystemWatcher.Created += new System.IO.FileSystemEventHandler(FileSystemWatcher_Created);
			_fileSystemWatcher.Deleted += new System.IO.FileSystemEventHandler(FileSystemWatcher_Deleted);
			_fileSystemWatcher.Renamed += new RenamedEventHandler(FileSystemWatcher_Renamed);
			_fileSystemWatcher.Changed += new System.IO.FileSystemEventHandler(FileSystemWatcher_Changed);
			_fileSystemWatcher.Error += new System.IO.ErrorEventHandler(FileSystemWatcher_Error);

			// Handlers are attached before the watcher is enabled, so no event raised after
			// Initialize turns on raising is lost.
			this.Folder = folder;  // end by initializing folder, this causes initial folder scan
		}

		/// <summary>
		/// FileCollection being watched/maintained  
		/// </summary>
		public FileCollection Files { get; set; }

		/// <summary>
		/// This is the fileType that specifies what file and what files are watched
		/// </summary>
		public IFileType FileType { get; private set; }

		/// <summary>
		/// This eventhandler is sent every time a change is detected, idea is to use this event to wake up a gui thread if need be
		/// </summary>
		public event System.IO.FileSystemEventHandler AnyChange;  // we are just repeating what is coming from the FileSystemWatcher

		/// <summary>
		/// This eventhandler is called when a file has been added to or removed from the collection
		/// </summary>
		public event EventHandler SortCollection;

		private FileSystemWatcher _fileSystemWatcher = new FileSystemWatcher();
		private System.Object _threadLock = new System.Object();
		private string _folder = String.Empty;
		private bool _doneFileInitialize = true;

		
		/// <summary>
		/// File path to the folder being looked at and where the FileWatcher is looking for changes
		/// </summary>
		public string Folder
		{
			get { return _folder; }
			set
			{
				// Pumps the dispatcher until any earlier scan has finished, so two scans never
				// fill the collection at once.
				WaitUntilDoneFromPreviousInitialize();
				_folder = value;
				Initialize(_folder, this.FileType.Extension, System.IO.SearchOption.TopDirectoryOnly);
			}
		}

		/// <summary>
		/// Wait until all background tasks are finished
		/// </summary>
		public void WaitUntilDoneFromPreviousInitialize( )
		{
			// wait for complection of load from primary thread
			//
			while (!_doneFileInitialize)
			{
				// Spins the current thread's dispatcher at Background priority; a busy wait
				// without it could stall a scan that needs the UI thread to finish.
				DoEvents();
			}
		}
		
		private void FileSystemWatcher_Error(object sender, System.IO.ErrorEventArgs e)
		{
		}

		private void FileSystemWatcher_Changed(object sender, System.IO.FileSystemEventArgs e)
		{
			// Events arrive on a thread-pool thread, not the UI thread; every collection edit
			// below takes _threadLock for that reason.
			ChangeItem(GetLongFilePath(e.FullPath));
			
			// repeat event to caller
			if (AnyChange != null)
				AnyChange(this, e);
		}

		private void FileSystemWatcher_Renamed(object sender, System.IO.RenamedEventArgs e)
		{
			// A rename is treated as remove plus add. The new name is only added if it still ends
			// with the extension, so renaming a.lbl to a.txt drops it from the list.
			RemoveItem(GetLongFilePath(e.OldFullPath));
			if (e.FullPath.ToLower().EndsWith(this.FileType.Extension.ToLower()))
				AddItemAndSort(GetLongFilePath(e.FullPath));

			// repeat event to caller
			if (AnyChange != null)
				AnyChange(this, e);
		}

		private void FileSystemWatcher_Deleted(object sender, FileSystemEventArgs e)
		{
			RemoveItem(GetLongFilePath(e.FullPath));
			
			// repeat event to caller
			if (AnyChange != null)
				AnyChange(this, e);
		}

		private void FileSystemWatcher_Created(object sender, System.IO.FileSystemEventArgs e)
		{
			AddItemAndSort(GetLongFilePath(e.FullPath));

			// repeat event to caller
			if (AnyChange != null)
				AnyChange(this, e);
		}

		private FileItem FindCollectionItem(string name)
		{
			FileItem match = null;
			
			foreach (FileItem item in this.Files)
			{				
				// Paths compare case-insensitively, matching Windows file names; the first match
				// wins and null means the path is not in the collection.
				if (name.ToLower() == item.FullPath.ToLower())
				{
					match = item;
					break;
				}
			}
			
			return match;
		}

		private void Initialize(string folder, string extension, System.IO.SearchOption searchOption)
		{
			// The same lock guards scan, add, remove and change, so a watcher event cannot edit
			// Files while the initial scan is adding to it.
			lock (_threadLock)
			{
				string[] pathStrings = null; //holds all the file paths found in the folder.
				
				try
				{
					// setup
					if (!Directory.Exists(folder))
						return;

					_doneFileInitialize = false;
					// With extension "lbl" the filter is "*.lbl".
					string filter = (@"*."+extension);
					pathStrings = Directory.GetFiles(folder, filter, searchOption);

					// now, make the collection reflect the get files
					foreach (string pathString in pathStrings)
					{
						// GetFiles matches the pattern against short 8.3 names too, so "*.lbl" can
						// also return "x.lblx"; this exact suffix check drops those.
						if (pathString.ToLower().EndsWith(extension.ToLower()))
							AddItem(pathString);
					}

					// start watching the folder for later changes
					_fileSystemWatcher.Path = folder;
					// The watcher starts only after the scan, so changes made during the scan are
					// not reported.
					_fileSystemWatcher.Filter = filter;
					_fileSystemWatcher.EnableRaisingEvents = true;
					DoneFileInitialize();
				}
				catch
				{
					// Any failure still marks initialize done so
					// WaitUntilDoneFromPreviousInitialize cannot spin forever.
					this._doneFileInitialize = true;
				}
			}
		}

		private void AddItem(string filePath)
		{
			lock (_threadLock)
			{
				// Nothing checks for duplicates; a created event for a path already in the
				// collection adds a second item.
				FileItem item = new FileItem(filePath, this.FileType);
				Files.Add(item);
			}
		}

		private void AddItemAndSort(string filePath)
		{
			// AddItem releases the lock before the sort event is raised, so another event can
			// change the collection in between.
			AddItem(filePath);
			
			// we need to sort when a item is added on a background thread so the
			// windows gui can see the change
			lock (_threadLock)
			{
				// note: keep the event call in the lock because the gui needs to get the
				// action out of its eventHandler before the collection is changed again
				//
				// let the gui know to bindtoTheSource on this collection
				if (SortCollection != null)
					SortCollection(this, new System.EventArgs());
			}
		}

		private void RemoveItem(string filePath)
		{
			lock (_threadLock)
			{
				FileItem item = FindCollectionItem(filePath);
			
				if (item != null)
				{
					Files.Remove(item);

					// note: keep the event call in the lock because the gui needs to get the
					// action out of its eventHandler before the collection is changed again
					//
					// let the gui know to bindtoTheSource on this collection
					if (SortCollection != null)
						SortCollection(this, new System.EventArgs());
				}
			}
		}

		private void ChangeItem(string filePath)
		{
			lock (_threadLock)
			{
				FileItem item = FindCollectionItem(filePath);

				if (item != null)
				{
					item.UpdateFileInfo();
				}
			}
		}

		private void DoneFileInitialize()
		{
			lock (_threadLock)
			{
				_doneFileInitialize = true;
			}
		}

		/// <summary>
		/// clean up shortNames like Document~1.txt to its long name equiv
		/// </summary>
		/// <param name="shortOrLongFilePath"></param>
		/// <returns></returns>
		string GetLongFilePath(string shortOrLongFilePath)
		{
			string longName = shortOrLongFilePath;

			// we only need to lookup path if shortName
			// windows file system flags shortNames with ~, typically
			//
			if (shortOrLongFilePath.Contains("~"))
			{
				// resolve short to long name
				try
				{
					System.IO.FileInfo fileInfo = new FileInfo(shortOrLongFilePath);
					longName = fileInfo.FullName;
				}
				catch
				{}
			}

			return longName;
		}

		/// <summary>
		/// Force WPF to continue its event loop (for the current thread).
		/// </summary>
		public static void DoEvents()
		{
			DispatcherFrame frame = new DispatcherFrame();

			// ExitFrame is queued at Background priority, so PushFrame runs every higher-priority
			// pending operation before the frame ends.
			DispatcherOperation oper = System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, 
				_exitFrameCallback, frame);

			Dispatcher.PushFrame(frame);

			if (oper.Status != DispatcherOperationStatus.Completed)
			{
				// Aborts the queued exit callback if the frame ended some other way, so it does
				// not run later against a finished frame.
				oper.Abort();
			}
		}

		private static object ExitFrame(object state)
		{
			DispatcherFrame frame = state as DispatcherFrame;
			frame.Continue = false;

			return null;
		}

		private static DispatcherOperationCallback _exitFrameCallback = new DispatcherOperationCallback(ExitFrame);
	}
}
