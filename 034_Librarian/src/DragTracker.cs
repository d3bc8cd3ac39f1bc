/*
 * Keeps one shared pair of values, a source kind and an object, in a single instance that the
 * static constructor creates; the static Source and Object properties read and write its fields
 * without locking.
 */
using System;

namespace Librarian
{
	public sealed class DragTracker
	{
		#region Constructor

		static DragTracker()
		{
			instance = new DragTracker();
		}

		/// <summary>
		/// Private, so no other instance can exist and every access goes through the static
		/// properties.
		/// </summary>
		private DragTracker()
		{
		}
		#endregion Constructor

		#region Type Definitions

		public enum SourceType
		{
			Unknown = 0,
			DirectoryPane = 1,
			FilesPane = 2
		}

		#endregion Type Definitions
		
		#region Properties

		public static SourceType Source
		{
			get { return instance._source; }
			set { instance._source = value; }
		}

		public static object Object
		{
			get { return instance._object; }
			set { instance._object = value; }
		}
		#endregion Properties

		#region Members

		private static DragTracker instance;
		private SourceType _source;
		private object _object;
		
		#endregion Members
	}
}
