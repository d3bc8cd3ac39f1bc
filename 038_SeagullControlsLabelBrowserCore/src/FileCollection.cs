using System;
using System.Collections;
using System.Collections.Generic;

namespace Seagull.Controls.LabelBrowser.Core
{
	/// <summary>
	/// The files of the browsed folder. The watchers of all file types fill it from their own threads,
	/// so every call locks, and enumeration walks a copy.
	/// </summary>
	public class FileCollection : IEnumerable<FileItem>
	{
		private readonly List<FileItem> _items = new List<FileItem>();

		public int Count
		{
			get { lock (_items) return _items.Count; }
		}

		public void Add(FileItem item)
		{
			lock (_items) _items.Add(item);
		}

		public void Remove(FileItem item)
		{
			lock (_items) _items.Remove(item);
		}

		public List<FileItem> ToList()
		{
			lock (_items) return new List<FileItem>(_items);
		}

		public IEnumerator<FileItem> GetEnumerator()
		{
			return ToList().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
