/*
 * Keeps the source pane and dragged object of one drag in a single shared instance, read and
 * written through static properties, so any pane can set or inspect them.
 */
using System;

namespace Maestro.Application.Controls
{
	public sealed class DragTracker
	{
		public enum SourceType { InventoryPane=1, ActiveJobsPane, RecentJobsPane }

		private static DragTracker instance;

		private SourceType _source;
		private object _object;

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
		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// Runs before any static property is first used, so the getters and setters never see a
		/// null instance.
		/// </summary>
		static DragTracker()
		{
			instance = new DragTracker();
		}

		private DragTracker()
		{
		}
		#endregion
	}
}
