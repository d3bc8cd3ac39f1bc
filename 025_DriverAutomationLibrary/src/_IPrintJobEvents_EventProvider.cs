/*
 * Connects managed handlers for print job notifications to a COM connection point. The constructor
 * stores the source object as a connection point container, and the first add call runs Init,
 * which looks up the connection point for one fixed interface ID and creates the sink list. Every
 * add creates a new sink helper holding just that handler, advises it and keeps its cookie. Every
 * remove finds the first helper whose matching delegate equals the handler, unadvises it, and
 * releases the connection point once the list is empty. All add, remove and Dispose calls lock the
 * monitor on this instance, so they run one at a time.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace DriverAutomationLibrary
{
	internal sealed partial class _IPrintJobEvents_EventProvider : _IPrintJobEvents_Event, IDisposable
	{       

		/// <summary>
		/// Set only in the constructor and never cleared. Init queries it again each time the
		/// connection point has been released, so the provider can reconnect after its last handler
		/// is removed.
		/// </summary>
		private ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Holds one sink helper per successful add, in add order, for all events together. It is
		/// null until the first add, and null again after the last remove or Dispose.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Null means not connected. Add methods test this field to decide whether to run Init,
		/// while remove methods test the helper list instead.
		/// </summary>
		private ComTypes.IConnectionPoint m_ConnectionPoint;
		/// <summary>
		/// Called only under the monitor, and only when the connection point is null. It replaces
		/// the helper list with an empty one, so it relies on the list having been cleared together
		/// with the connection point.
		/// </summary>
		private void Init()
		{
			ComTypes.IConnectionPoint pCP = null;
			// Interface ID of the event interface whose connection point is requested. The
			// container decides which connection point matches it.
			Guid _uuid = new Guid(new byte[] { 0x2c,0xf5,0x55,0xf7,0xf0,0xdd,0x53,0x47,0xa1,0xdf,0xff,0x38,0xc2,0x62,0xd7,0x6a });
			// If the container does not support this ID, the interop layer turns the failing
			// result into an exception. The assignment below is then skipped and the field stays
			// null, so the next add tries again.
			m_ConnectionPointContainer.FindConnectionPoint(ref _uuid, out pCP);
			// The field is set here while the list may still be null for one more line. No other
			// caller can see that state, because all callers hold the monitor.
			m_ConnectionPoint = (ComTypes.IConnectionPoint)pCP;


			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}


		/// <summary>
		/// Two add calls with the same handler create two helpers with two cookies. The handler is
		/// then connected twice and needs two remove calls to be fully detached.
		/// </summary>
		public void add_OnJobStarted(_IPrintJobEvents_OnJobStartedEventHandler handler)
		{
			// Serializes with every other add, remove and Dispose on this instance. The finally
			// block releases the lock even when Init or Advise throws.
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				// Each handler gets its own helper, so each subscription has its own COM
				// connection and cookie instead of sharing one sink.
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				// If Advise throws, the helper is never stored, so the list only holds helpers
				// that have a cookie. A connection point just opened by Init then stays held with
				// an empty list until a later add or Dispose.
				m_ConnectionPoint.Advise(helper, out cookie);
				// The cookie is kept on the helper because Unadvise, in the remove methods and in
				// Dispose, needs it.
				helper.m_dwCookie = cookie;
				// Only the started-event field is set here. remove_OnJobStarted searches by this
				// field, so a helper added for another event is never matched by it.
				helper.m_OnJobStartedDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Detaches at most one helper per call: the first in list order whose started-event
		/// delegate equals the handler under Delegate.Equals. An unknown or null handler matches
		/// nothing, and the call then changes nothing.
		/// </summary>
		public void remove_OnJobStarted(_IPrintJobEvents_OnJobStartedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				// Null means nothing was added yet, or everything was already released, for
				// example by Dispose. Returning here also avoids calling into a null connection
				// point.
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				// Read before removal, so this is the list size including the helper about to be
				// removed.
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (helper.m_OnJobStartedDelegate != null && helper.m_OnJobStartedDelegate.Equals((object)handler))
					{
						// The helper leaves the list before Unadvise runs, so if Unadvise throws,
						// its cookie is no longer tracked.
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						// count is the size before RemoveAt, so count <= 1 means the list has just
						// become empty. With one helper, count is 1, none remain and the
						// connection point is released. With three helpers, count is 3, two remain
						// and the connection stays open. Helpers of every event are counted, not
						// just started-event ones.
						if (count <= 1)
						{
							// Releasing the connection point and clearing both fields returns the
							// provider to its unconnected state, so the next add runs Init again.
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						// Leaving right after RemoveAt also keeps the loop from indexing past the
						// shortened list, since its bound was fixed at the old count.
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Same steps as add_OnJobStarted, with the handler stored in the paused-event field. The
		/// new helper joins the shared list and counts toward the size that decides when a remove
		/// releases the connection point.
		/// </summary>
		public void add_OnJobPaused(_IPrintJobEvents_OnJobPausedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				// A paused handler added while helpers for other events exist reuses the open
				// connection point; Init is skipped.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnJobPausedDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Matches only on the paused-event field. Removing a paused handler can still close the
		/// connection shared by all events when its helper was the last one left.
		/// </summary>
		public void remove_OnJobPaused(_IPrintJobEvents_OnJobPausedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					// The null test skips helpers created for other events, whose paused-event
					// field was never assigned by this class.
					if (helper.m_OnJobPausedDelegate != null && helper.m_OnJobPausedDelegate.Equals((object)handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Adds a resumed-event handler through its own sink. Calling it after Dispose works,
		/// because Dispose leaves the connection point null and Init reopens it.
		/// </summary>
		public void add_OnJobResumed(_IPrintJobEvents_OnJobResumedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Stored only after Advise succeeds and the cookie is recorded.
				helper.m_OnJobResumedDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Finds the first helper whose resumed-event delegate equals the handler. When the same
		/// handler was added twice, each call removes one entry, the earlier one first.
		/// </summary>
		public void remove_OnJobResumed(_IPrintJobEvents_OnJobResumedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (helper.m_OnJobResumedDelegate != null && helper.m_OnJobResumedDelegate.Equals((object)handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						// Uses the cookie from the add that created this helper, so only that
						// connection is cut and other sinks keep receiving calls.
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Cancelled-event variant of the add pattern. If Init or Advise throws, the exception
		/// reaches the caller after the monitor is released.
		/// </summary>
		public void add_OnJobCancelled(_IPrintJobEvents_OnJobCancelledEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Assigning the handler makes this helper findable by remove_OnJobCancelled.
				helper.m_OnJobCancelledDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Cancelled-event variant of the remove pattern. Only the matching helper's cookie is
		/// passed to Unadvise.
		/// </summary>
		public void remove_OnJobCancelled(_IPrintJobEvents_OnJobCancelledEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (helper.m_OnJobCancelledDelegate != null && helper.m_OnJobCancelledDelegate.Equals((object)handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						// Release happens only when this helper was the last of all events, never
						// merely the last cancelled-event helper.
						if (count <= 1)
						{
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Sent-event variant. Each call opens a new COM connection, even for a handler that is
		/// already subscribed.
		/// </summary>
		public void add_OnJobSent(_IPrintJobEvents_OnJobSentEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnJobSentDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Sent-event variant. Returns without effect after Dispose, because Dispose sets the
		/// helper list to null.
		/// </summary>
		public void remove_OnJobSent(_IPrintJobEvents_OnJobSentEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (helper.m_OnJobSentDelegate != null && helper.m_OnJobSentDelegate.Equals((object)handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						// One helper before removal, so the list is now empty. The COM reference
						// is released and both fields are cleared together.
						if (count <= 1)
						{
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Printed-event variant of the add pattern, storing the handler in the printed-event
		/// field.
		/// </summary>
		public void add_OnJobPrinted(_IPrintJobEvents_OnJobPrintedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnJobPrintedDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Printed-event variant. The search stops at the first equal delegate, so later duplicates
		/// stay connected.
		/// </summary>
		public void remove_OnJobPrinted(_IPrintJobEvents_OnJobPrintedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					// Delegate.Equals compares target and method, so a new delegate built from the
					// same instance method matches one added earlier.
					if (helper.m_OnJobPrintedDelegate != null && helper.m_OnJobPrintedDelegate.Equals((object)handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Completed-event variant of the add pattern.
		/// </summary>
		public void add_OnJobCompleted(_IPrintJobEvents_OnJobCompletedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnJobCompletedDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Completed-event variant of the remove pattern. If the handler is not found, the loop
		/// ends without touching the connection point.
		/// </summary>
		public void remove_OnJobCompleted(_IPrintJobEvents_OnJobCompletedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (helper.m_OnJobCompletedDelegate != null && helper.m_OnJobCompletedDelegate.Equals((object)handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Error-event variant of the add pattern.
		/// </summary>
		public void add_OnJobError(_IPrintJobEvents_OnJobErrorEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				// The returned cookie identifies this sink to the connection point and is the only
				// value stored for later Unadvise.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnJobErrorDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Error-event variant. Helpers for other events are left in place, even when their
		/// delegates equal this handler.
		/// </summary>
		public void remove_OnJobError(_IPrintJobEvents_OnJobErrorEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					// Each event's remove reads only its own field, so a helper added through
					// add_OnJobError can only be detached here or by Dispose.
					if (helper.m_OnJobErrorDelegate != null && helper.m_OnJobErrorDelegate.Equals((object)handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Finalized-event variant of the add pattern.
		/// </summary>
		public void add_OnJobFinalized(_IPrintJobEvents_OnJobFinalizedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnJobFinalizedDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Finalized-event variant of the remove pattern.
		/// </summary>
		public void remove_OnJobFinalized(_IPrintJobEvents_OnJobFinalizedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (helper.m_OnJobFinalizedDelegate != null && helper.m_OnJobFinalizedDelegate.Equals((object)handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						// A list of two or more before removal leaves the connection open for the
						// remaining helpers.
						if (count <= 1)
						{
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Status-changed variant of the add pattern.
		/// </summary>
		public void add_OnJobStatusChanged(_IPrintJobEvents_OnJobStatusChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnJobStatusChangedDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Status-changed variant of the remove pattern.
		/// </summary>
		public void remove_OnJobStatusChanged(_IPrintJobEvents_OnJobStatusChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (helper.m_OnJobStatusChangedDelegate != null && helper.m_OnJobStatusChangedDelegate.Equals((object)handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Total-pages-changed variant of the add pattern.
		/// </summary>
		public void add_OnJobTotalPagesChanged(_IPrintJobEvents_OnJobTotalPagesChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnJobTotalPagesChangedDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Total-pages-changed variant of the remove pattern.
		/// </summary>
		public void remove_OnJobTotalPagesChanged(_IPrintJobEvents_OnJobTotalPagesChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (helper.m_OnJobTotalPagesChangedDelegate != null && helper.m_OnJobTotalPagesChangedDelegate.Equals((object)handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Pages-printed-changed variant of the add pattern.
		/// </summary>
		public void add_OnJobPagesPrintedChanged(_IPrintJobEvents_OnJobPagesPrintedChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnJobPagesPrintedChangedDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Pages-printed-changed variant of the remove pattern.
		/// </summary>
		public void remove_OnJobPagesPrintedChanged(_IPrintJobEvents_OnJobPagesPrintedChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (helper.m_OnJobPagesPrintedChangedDelegate != null && helper.m_OnJobPagesPrintedChangedDelegate.Equals((object)handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Name-changed variant of the add pattern.
		/// </summary>
		public void add_OnJobNameChanged(_IPrintJobEvents_OnJobNameChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnJobNameChangedDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Name-changed variant of the remove pattern.
		/// </summary>
		public void remove_OnJobNameChanged(_IPrintJobEvents_OnJobNameChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (helper.m_OnJobNameChangedDelegate != null && helper.m_OnJobNameChangedDelegate.Equals((object)handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Size-changed variant of the add pattern.
		/// </summary>
		public void add_OnJobSizeChanged(_IPrintJobEvents_OnJobSizeChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnJobSizeChangedDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Size-changed variant of the remove pattern.
		/// </summary>
		public void remove_OnJobSizeChanged(_IPrintJobEvents_OnJobSizeChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (helper.m_OnJobSizeChangedDelegate != null && helper.m_OnJobSizeChangedDelegate.Equals((object)handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Spooled-event variant of the add pattern.
		/// </summary>
		public void add_OnJobSpooled(_IPrintJobEvents_OnJobSpooledEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnJobSpooledDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Spooled-event variant of the remove pattern.
		/// </summary>
		public void remove_OnJobSpooled(_IPrintJobEvents_OnJobSpooledEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (helper.m_OnJobSpooledDelegate != null && helper.m_OnJobSpooledDelegate.Equals((object)handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Schedule-changed variant of the add pattern.
		/// </summary>
		public void add_OnJobScheduleChanged(_IPrintJobEvents_OnJobScheduleChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnJobScheduleChangedDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Schedule-changed variant of the remove pattern.
		/// </summary>
		public void remove_OnJobScheduleChanged(_IPrintJobEvents_OnJobScheduleChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (helper.m_OnJobScheduleChangedDelegate != null && helper.m_OnJobScheduleChangedDelegate.Equals((object)handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Notify-user-changed variant of the add pattern.
		/// </summary>
		public void add_OnJobNotifyUserChanged(_IPrintJobEvents_OnJobNotifyUserChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnJobNotifyUserChangedDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Notify-user-changed variant of the remove pattern.
		/// </summary>
		public void remove_OnJobNotifyUserChanged(_IPrintJobEvents_OnJobNotifyUserChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (helper.m_OnJobNotifyUserChangedDelegate != null && helper.m_OnJobNotifyUserChangedDelegate.Equals((object)handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Restarted-event variant of the add pattern.
		/// </summary>
		public void add_OnJobRestarted(_IPrintJobEvents_OnJobRestartedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IPrintJobEvents_SinkHelper helper = new _IPrintJobEvents_SinkHelper();   

				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnJobRestartedDelegate = handler;
				m_aEventSinkHelpers.Add((object)helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Restarted-event variant of the remove pattern.
		/// </summary>
		public void remove_OnJobRestarted(_IPrintJobEvents_OnJobRestartedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; ++index)
				{
					_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (helper.m_OnJobRestartedDelegate != null && helper.m_OnJobRestartedDelegate.Equals((object)handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject((object)m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						// Exits right after handling one match, because the list has just shrunk
						// below the loop bound.
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
 

		/// <summary>
		/// Only stores the container, and no COM call happens until the first add. An object that
		/// does not expose IConnectionPointContainer makes the cast throw InvalidCastException
		/// here. A null container passes the cast and fails later, when Init calls
		/// FindConnectionPoint on it.
		/// </summary>
		public _IPrintJobEvents_EventProvider(Object container)
		{
			m_ConnectionPointContainer = (ComTypes.IConnectionPointContainer)container;
		}

		/// <summary>
		/// Unadvises every sink still connected and releases the connection point, then
		/// suppresses finalization. A later add connects afresh.
		/// </summary>
		public void Dispose() 
		{
			// Takes the same monitor as add and remove, so no subscription can change while sinks
			// are being unadvised.
			Monitor.Enter(this);
			try
			{
				// Null means no connection is held, so there is nothing to unadvise or release.
				if (m_ConnectionPoint != null)
				{
					try
					{
						// Every remaining helper is unadvised, whatever event it serves. If one
						// Unadvise throws, the rest are skipped, but the finally block still
						// releases the connection point.
						int count = m_aEventSinkHelpers.Count;
						for (int index = 0; index < count; ++index)
						{
							_IPrintJobEvents_SinkHelper helper = (_IPrintJobEvents_SinkHelper)m_aEventSinkHelpers[index];
							m_ConnectionPoint.Unadvise( helper.m_dwCookie);
						}
					}
					finally
					{
						// Clearing both fields matches the state after the last remove. A later
						// add reconnects through Init, and a second Dispose finds the connection
						// point null and does nothing.
						Marshal.ReleaseComObject((object)m_ConnectionPoint);
						m_ConnectionPoint = null;
						m_aEventSinkHelpers = null;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
			// Reached only when the block above completes without throwing, including when the
			// provider was never connected.
			GC.SuppressFinalize(this);
		}
	}
}
