/*
 * Bridges .NET event subscriptions to a COM connection point found on the container object given
 * to the constructor. Each add_ accessor looks up the connection point through Init on first use.
 * It then creates a fresh _IPrintQueueEvents_SinkHelper, advises the connection point with it,
 * stores the returned cookie and the one handler on that helper, and appends it to a shared list.
 * Each remove_ accessor unadvises the first helper whose field for that event equals the handler.
 * When that helper was the last one of any kind, it also releases the connection point and clears
 * both fields, so the next add starts over. All accessors serialize on a lock taken on the
 * provider instance itself.
 */
namespace DriverAutomationLibrary {
    
    using System;
    using System.Runtime.InteropServices;
    using global::System.Runtime.InteropServices;
    
    internal sealed partial class _IPrintQueueEvents_EventProvider : _IPrintQueueEvents_Event, IDisposable {
        
        // Private variables
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds every sink helper currently advised, for all event kinds mixed together. It is
        /// created by Init and set back to null when the last helper is removed, so null means
        /// there are no subscriptions and no connection point.
        /// </summary>
        private global::System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Set by Init and cleared together with the helper list on the last removal. The add_
        /// methods test this field, not the list, to decide whether Init must run, so the two
        /// fields have to be nulled together.
        /// </summary>
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Looks up the event connection point on the container by interface ID and starts a new,
        /// empty helper list. Callers hold the lock and call it only when m_ConnectionPoint is
        /// null. If FindConnectionPoint throws, neither field is assigned and the exception reaches
        /// the add_ caller after its finally block releases the lock.
        /// </summary>
        private void Init() {
            global::System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // The byte array is the interface ID passed to FindConnectionPoint to pick which
            // outgoing interface to connect to. The same bytes are used on every call, so every
            // reconnection asks for the same connection point.
            global::System.Guid g0 = new System.Guid(new byte[] {
                        92,
                        123,
                        121,
                        15,
                        90,
                        210,
                        103,
                        78,
                        177,
                        21,
                        175,
                        54,
                        57,
                        52,
                        62,
                        160});
            // The ComTypes signature takes the GUID by ref. A failing HRESULT surfaces as an
            // exception here, before m_ConnectionPoint or the list is touched.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g0, out pCP);
            this.m_ConnectionPoint = ((global::System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCP));
            // A new list is made for each lookup. The helpers advised on an earlier connection
            // point were all removed before it was released, so nothing needs to carry over.
            this.m_aEventSinkHelpers = new global::System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Subscribes a handler for OnJobStarted by advising a new sink helper of its own.
        /// Subscribing the same handler twice creates two helpers and two advisories, so it must
        /// also be removed twice.
        /// </summary>
        public void add_OnJobStarted(_IPrintQueueEvents_OnJobStartedEventHandler eventHandler) {
            // Locks on the instance itself, the same object every other accessor locks, so adds
            // and removes of any event are serialized. Outside code that locks on this provider
            // would contend for the same monitor.
            global::System.Threading.Monitor.Enter(this);
            try {
                // Connects on the first subscription, and again on the first subscription after
                // the last removal tore the connection down.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                // Advise registers the helper with the COM source and returns a cookie identifying
                // this one advisory. If Advise throws, the helper is not yet in the list and
                // nothing needs undoing.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                // The cookie is kept on the helper because Unadvise later needs exactly this value
                // to end this advisory and no other.
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobStartedDelegate = eventHandler;
                // The helper is added only after Advise has succeeded, so every listed helper
                // carries a valid cookie.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                // Released in finally so that an exception from Init or Advise does not leave the
                // lock held.
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one earlier add_OnJobStarted made with an equal handler. Delegate equality
        /// compares target and method, so a separately created delegate for the same method on the
        /// same object still matches. When nothing is subscribed, or the handler was never added,
        /// the call does nothing.
        /// </summary>
        public void remove_OnJobStarted(_IPrintQueueEvents_OnJobStartedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                // Null before any add and after the last removal; in either case there is nothing
                // to unadvise.
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    // The count is read once before the loop. It serves as the loop bound and,
                    // after a match, as the test of whether this was the only helper left.
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        // The list mixes helpers for every event. Helpers created by other add_
                        // methods leave this delegate field null, so this test skips them.
                        if (((sinkHelper.m_OnJobStartedDelegate != null) 
                                    && sinkHelper.m_OnJobStartedDelegate.Equals(eventHandler))) {
                            // The helper is removed from the list before Unadvise runs. If
                            // Unadvise throws, the helper is already gone from the list, and the
                            // exception leaves the method after the finally block releases the
                            // lock.
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Example: with helpers [OnJobStarted h, OnJobPaused p], the count is
                            // 2, so after h is removed the loop stops and the connection stays for
                            // p. With only [h], the count is 1 and teardown follows. The test
                            // counts helpers of all events, not just this one.
                            if ((intEventCount > 1)) {
                                break;
                            }
                            // Releases this provider's wrapper reference to the connection point
                            // once nothing is advised on it.
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            // Clearing both fields makes the next add_ call run Init again and
                            // obtain the connection point anew.
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            // Stops after the first match, so only one subscription is undone per
                            // call even if equal handlers were added more than once.
                            break;
                        }
                        // The index advances only when nothing was removed. Every removal ends the
                        // loop, so the shifted list is never indexed afterwards.
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same steps as add_OnJobStarted, except the handler lands in the helper's OnJobPaused
        /// delegate field. Every other delegate field of the new helper stays unset, which is what
        /// lets the remove_ methods tell helpers apart.
        /// </summary>
        public void add_OnJobPaused(_IPrintQueueEvents_OnJobPausedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobPausedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Searches from index 0. Of two helpers holding an equal OnJobPaused handler, the one
        /// added earlier is unadvised first.
        /// </summary>
        public void remove_OnJobPaused(_IPrintQueueEvents_OnJobPausedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobPausedDelegate != null) 
                                    && sinkHelper.m_OnJobPausedDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // With three helpers listed, the count is 3, so removing one leaves
                            // two advisories active and the connection point is kept.
                            if ((intEventCount > 1)) {
                                break;
                            }
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnJobResumed. Each call costs one Advise on the COM source, however many
        /// handlers are already registered.
        /// </summary>
        public void add_OnJobResumed(_IPrintQueueEvents_OnJobResumedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobResumedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// If the list exists but no helper holds an equal OnJobResumed handler, the loop runs to
        /// the end and nothing changes, including the connection point.
        /// </summary>
        public void remove_OnJobResumed(_IPrintQueueEvents_OnJobResumedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobResumedDelegate != null) 
                                    && sinkHelper.m_OnJobResumedDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                break;
                            }
                            // Reached only when the removed helper was the single entry in the
                            // list, so no other advisory still depends on this connection point.
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnJobCancelled. Init runs only while m_ConnectionPoint is null, so the
        /// container is asked for the connection point once per connection lifetime, not once per
        /// subscription.
        /// </summary>
        public void add_OnJobCancelled(_IPrintQueueEvents_OnJobCancelledEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobCancelledDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unadvise uses the cookie that add_OnJobCancelled saved on the same helper. The handler
        /// itself is never passed to the COM side; it only serves to pick the helper.
        /// </summary>
        public void remove_OnJobCancelled(_IPrintQueueEvents_OnJobCancelledEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobCancelledDelegate != null) 
                                    && sinkHelper.m_OnJobCancelledDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            // Unadvise runs while the lock is held, so another thread cannot add a
                            // helper to the same connection point between this removal and the
                            // teardown below.
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                break;
                            }
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnJobSent. A null handler is stored as is, and no remove_OnJobSent call
        /// can match that helper afterwards, because the search skips helpers whose field is null.
        /// </summary>
        public void add_OnJobSent(_IPrintQueueEvents_OnJobSentEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobSentDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Trace with helpers [Sent s1, Sent s2] and s2 given: index 0 fails Equals, index 1
        /// matches, and because the count of 2 is greater than 1, only the advisory of s2 ends.
        /// </summary>
        public void remove_OnJobSent(_IPrintQueueEvents_OnJobSentEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobSentDelegate != null) 
                                    && sinkHelper.m_OnJobSentDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                break;
                            }
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            // Setting the list to null here is what later makes a remove call on
                            // an idle provider skip its loop entirely.
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnJobPrinted. If Init has to run and throws, no helper is created and the
        /// lock is released by the finally block.
        /// </summary>
        public void add_OnJobPrinted(_IPrintQueueEvents_OnJobPrintedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobPrintedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes at most one OnJobPrinted subscription. Whether the connection point is torn down
        /// depends on the total number of helpers for all events, read before the removal.
        /// </summary>
        public void remove_OnJobPrinted(_IPrintQueueEvents_OnJobPrintedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobPrintedDelegate != null) 
                                    && sinkHelper.m_OnJobPrintedDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // A count of exactly 1 is the only case that falls through to
                            // teardown, because a match also guarantees the count is at least 1.
                            if ((intEventCount > 1)) {
                                break;
                            }
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnJobCompleted. The helper gets its own cookie, so later removal of this
        /// handler does not affect helpers advised for other events.
        /// </summary>
        public void add_OnJobCompleted(_IPrintQueueEvents_OnJobCompletedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobCompletedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one OnJobCompleted subscription. Example: with [Completed c] alone, the count is
        /// 1, so c is unadvised, the connection point is released, and both fields become null.
        /// </summary>
        public void remove_OnJobCompleted(_IPrintQueueEvents_OnJobCompletedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobCompletedDelegate != null) 
                                    && sinkHelper.m_OnJobCompletedDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // With more than one helper, other advisories remain on this
                            // connection point, so it must stay referenced and the list kept.
                            if ((intEventCount > 1)) {
                                break;
                            }
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnJobError. Between the lazy Init and the list append, the same lock
        /// covers the whole sequence, so two threads cannot both create a connection point.
        /// </summary>
        public void add_OnJobError(_IPrintQueueEvents_OnJobErrorEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobErrorDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one OnJobError subscription. Other event kinds in the list are stepped over by
        /// the null test on the OnJobError field.
        /// </summary>
        public void remove_OnJobError(_IPrintQueueEvents_OnJobErrorEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobErrorDelegate != null) 
                                    && sinkHelper.m_OnJobErrorDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                break;
                            }
                            // Called only after the last Unadvise, so the wrapper is released with
                            // no advisory outstanding on it.
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnJobFinalized. The new helper's cookie comes back from Advise; the
        /// initial zero is only there to satisfy definite assignment for the out argument.
        /// </summary>
        public void add_OnJobFinalized(_IPrintQueueEvents_OnJobFinalizedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobFinalizedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one OnJobFinalized subscription made with an equal handler. A remove with a
        /// different handler, even of the same delegate type, leaves everything as it is.
        /// </summary>
        public void remove_OnJobFinalized(_IPrintQueueEvents_OnJobFinalizedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobFinalizedDelegate != null) 
                                    && sinkHelper.m_OnJobFinalizedDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                // The break here keeps the connection point alive while any
                                // helper, for this or any other event, is still advised.
                                break;
                            }
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnJobStatusChanged. Each subscription is independent, so one handler
        /// added three times is called through three separate helpers.
        /// </summary>
        public void add_OnJobStatusChanged(_IPrintQueueEvents_OnJobStatusChangedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobStatusChangedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one OnJobStatusChanged subscription. Example: with [StatusChanged s,
        /// StatusChanged s], the first call removes index 0 and keeps the connection; a second call
        /// then sees a count of 1 and tears it down.
        /// </summary>
        public void remove_OnJobStatusChanged(_IPrintQueueEvents_OnJobStatusChangedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobStatusChangedDelegate != null) 
                                    && sinkHelper.m_OnJobStatusChangedDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                break;
                            }
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            // After this, m_aEventSinkHelpers and m_ConnectionPoint are both null,
                            // the same state as a freshly constructed provider.
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnJobTotalPagesChanged, reusing the existing connection point when one is
        /// already set.
        /// </summary>
        public void add_OnJobTotalPagesChanged(_IPrintQueueEvents_OnJobTotalPagesChangedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobTotalPagesChangedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one OnJobTotalPagesChanged subscription. When the list is null, the method
        /// returns without touching m_ConnectionPoint.
        /// </summary>
        public void remove_OnJobTotalPagesChanged(_IPrintQueueEvents_OnJobTotalPagesChangedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobTotalPagesChangedDelegate != null) 
                                    && sinkHelper.m_OnJobTotalPagesChangedDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                break;
                            }
                            // Releases the connection point only after its list entry and advisory
                            // are gone, keeping the list and the COM registrations in step.
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnJobPagesPrintedChanged. The handler is stored on the helper only after
        /// Advise has returned, and the helper joins the list last.
        /// </summary>
        public void add_OnJobPagesPrintedChanged(_IPrintQueueEvents_OnJobPagesPrintedChangedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobPagesPrintedChangedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one OnJobPagesPrintedChanged subscription, matching by delegate equality rather
        /// than by reference identity of the delegate object.
        /// </summary>
        public void remove_OnJobPagesPrintedChanged(_IPrintQueueEvents_OnJobPagesPrintedChangedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobPagesPrintedChangedDelegate != null) 
                                    && sinkHelper.m_OnJobPagesPrintedChangedDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                // More than one helper before removal means at least one is left
                                // after it, so the connection must survive.
                                break;
                            }
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnJobNameChanged. A new helper is created even when an equal handler is
        /// already listed; nothing here checks for duplicates.
        /// </summary>
        public void add_OnJobNameChanged(_IPrintQueueEvents_OnJobNameChangedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobNameChangedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one OnJobNameChanged subscription, starting at index 0 and stopping at the first
        /// helper whose OnJobNameChanged field equals the handler.
        /// </summary>
        public void remove_OnJobNameChanged(_IPrintQueueEvents_OnJobNameChangedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobNameChangedDelegate != null) 
                                    && sinkHelper.m_OnJobNameChangedDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                break;
                            }
                            // Final teardown for the case where this OnJobNameChanged helper was
                            // the only subscription of any kind.
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnJobSizeChanged. The same connection point receives advisories for every
        /// event kind handled by this provider.
        /// </summary>
        public void add_OnJobSizeChanged(_IPrintQueueEvents_OnJobSizeChangedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobSizeChangedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one OnJobSizeChanged subscription. Helpers listed for other events stay in place,
        /// and their order in the list is preserved.
        /// </summary>
        public void remove_OnJobSizeChanged(_IPrintQueueEvents_OnJobSizeChangedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobSizeChangedDelegate != null) 
                                    && sinkHelper.m_OnJobSizeChangedDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Example: with [Spooled x, SizeChanged z], the count is 2, so
                            // removing z at index 1 breaks here and x stays advised.
                            if ((intEventCount > 1)) {
                                break;
                            }
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnJobSpooled, with the same lazy connection and one-helper-per-handler
        /// scheme as the other add_ methods.
        /// </summary>
        public void add_OnJobSpooled(_IPrintQueueEvents_OnJobSpooledEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobSpooledDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one OnJobSpooled subscription. When the call removes the last helper, it leaves
        /// the provider ready to reconnect on the next add.
        /// </summary>
        public void remove_OnJobSpooled(_IPrintQueueEvents_OnJobSpooledEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobSpooledDelegate != null) 
                                    && sinkHelper.m_OnJobSpooledDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                break;
                            }
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            // The list is dropped with the connection point, so a later add builds
                            // both afresh through Init.
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnJobScheduleChanged. The provider lock is held across the COM Advise
        /// call, so other accessors wait until it returns.
        /// </summary>
        public void add_OnJobScheduleChanged(_IPrintQueueEvents_OnJobScheduleChangedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobScheduleChangedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one OnJobScheduleChanged subscription. This field is separate from the one used
        /// by OnDefaultJobScheduleChanged, so handlers of the two events never match each other.
        /// </summary>
        public void remove_OnJobScheduleChanged(_IPrintQueueEvents_OnJobScheduleChangedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobScheduleChangedDelegate != null) 
                                    && sinkHelper.m_OnJobScheduleChangedDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                break;
                            }
                            // Runs only when the OnJobScheduleChanged helper just removed was the
                            // sole remaining helper.
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnJobNotifyUserChanged. The helper's cookie and delegate are set while
        /// the lock is held, before any other accessor can see the helper in the list.
        /// </summary>
        public void add_OnJobNotifyUserChanged(_IPrintQueueEvents_OnJobNotifyUserChangedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobNotifyUserChangedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one OnJobNotifyUserChanged subscription. With no equal handler listed, the loop
        /// walks the whole list once and exits without change.
        /// </summary>
        public void remove_OnJobNotifyUserChanged(_IPrintQueueEvents_OnJobNotifyUserChangedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobNotifyUserChangedDelegate != null) 
                                    && sinkHelper.m_OnJobNotifyUserChangedDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                break;
                            }
                            // Releases the connection point for the last-subscription case and
                            // then resets state for a later reconnection.
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnJobRestarted. The helper is created unconditionally, then advised, then
        /// listed.
        /// </summary>
        public void add_OnJobRestarted(_IPrintQueueEvents_OnJobRestartedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobRestartedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one OnJobRestarted subscription made with an equal handler. Its cookie goes to
        /// Unadvise on the connection point that was current when the helper was advised.
        /// </summary>
        public void remove_OnJobRestarted(_IPrintQueueEvents_OnJobRestartedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobRestartedDelegate != null) 
                                    && sinkHelper.m_OnJobRestartedDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                // Helpers for other events keep the count above 1 here, so
                                // teardown waits until every subscription is gone.
                                break;
                            }
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnPrintQueuePaused. This follows the same path as the job events: the
        /// lock, a lazy Init, then Advise and the append.
        /// </summary>
        public void add_OnPrintQueuePaused(_IPrintQueueEvents_OnPrintQueuePausedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnPrintQueuePausedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one OnPrintQueuePaused subscription. The field tested is distinct from
        /// OnJobPaused, so pausing handlers for jobs and queues are removed independently.
        /// </summary>
        public void remove_OnPrintQueuePaused(_IPrintQueueEvents_OnPrintQueuePausedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnPrintQueuePausedDelegate != null) 
                                    && sinkHelper.m_OnPrintQueuePausedDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                break;
                            }
                            // Teardown when the OnPrintQueuePaused helper was the last advisory of
                            // any kind.
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnPrintQueueResumed, advising one new helper per call.
        /// </summary>
        public void add_OnPrintQueueResumed(_IPrintQueueEvents_OnPrintQueueResumedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnPrintQueueResumedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one OnPrintQueueResumed subscription. It is distinct from OnJobResumed, whose
        /// helpers leave this field null and are skipped.
        /// </summary>
        public void remove_OnPrintQueueResumed(_IPrintQueueEvents_OnPrintQueueResumedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnPrintQueueResumedDelegate != null) 
                                    && sinkHelper.m_OnPrintQueueResumedDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                break;
                            }
                            // Reached with an empty list, so releasing the connection point
                            // strands no other advisory.
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnPrintQueuePurged. The helper is appended at the end, so later removals
        /// scanning from index 0 reach earlier helpers first.
        /// </summary>
        public void add_OnPrintQueuePurged(_IPrintQueueEvents_OnPrintQueuePurgedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnPrintQueuePurgedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one OnPrintQueuePurged subscription. If several equal handlers were added, each
        /// call removes the earliest remaining one.
        /// </summary>
        public void remove_OnPrintQueuePurged(_IPrintQueueEvents_OnPrintQueuePurgedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnPrintQueuePurgedDelegate != null) 
                                    && sinkHelper.m_OnPrintQueuePurgedDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                break;
                            }
                            // The last subscription is gone, so the connection point is released
                            // and both fields are cleared.
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnDefaultJobScheduleChanged with the same cookie bookkeeping as every
        /// other add_ method.
        /// </summary>
        public void add_OnDefaultJobScheduleChanged(_IPrintQueueEvents_OnDefaultJobScheduleChangedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnDefaultJobScheduleChangedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one OnDefaultJobScheduleChanged subscription. When the list is null, the whole
        /// body is skipped and only the lock is taken and released.
        /// </summary>
        public void remove_OnDefaultJobScheduleChanged(_IPrintQueueEvents_OnDefaultJobScheduleChangedEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnDefaultJobScheduleChangedDelegate != null) 
                                    && sinkHelper.m_OnDefaultJobScheduleChangedDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                break;
                            }
                            // Runs only when the count read at the start of the loop was 1,
                            // meaning this helper was the only one listed.
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes for OnJobNew. Like the other add_ methods, it reconnects through Init if an
        /// earlier removal released the connection point.
        /// </summary>
        public void add_OnJobNew(_IPrintQueueEvents_OnJobNewEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IPrintQueueEvents_SinkHelper sinkHelper = new _IPrintQueueEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobNewDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Undoes one OnJobNew subscription. The matching, single-removal and last-helper teardown
        /// rules are identical to those of the other remove_ methods.
        /// </summary>
        public void remove_OnJobNew(_IPrintQueueEvents_OnJobNewEventHandler eventHandler) {
            global::System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int intEventIndex = 0;
                    int intEventCount = this.m_aEventSinkHelpers.Count;
                    while ((intEventIndex < intEventCount)) {
                        _IPrintQueueEvents_SinkHelper sinkHelper = ((_IPrintQueueEvents_SinkHelper)(this.m_aEventSinkHelpers[intEventIndex]));
                        if (((sinkHelper.m_OnJobNewDelegate != null) 
                                    && sinkHelper.m_OnJobNewDelegate.Equals(eventHandler))) {
                            this.m_aEventSinkHelpers.RemoveAt(intEventIndex);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((intEventCount > 1)) {
                                break;
                            }
                            // Final release for the case where OnJobNew held the only remaining
                            // helper.
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                        intEventIndex = (intEventIndex + 1);
                    }
                }
            }
            finally {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Only stores the container, cast to IConnectionPointContainer; no connection is made
        /// until the first add_ call. The cast throws InvalidCastException if the object does not
        /// support that interface. A null container is stored as null and fails only when Init
        /// first runs.
        /// </summary>
        public _IPrintQueueEvents_EventProvider(object container) {
            this.m_ConnectionPointContainer = ((global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        #region IDisposable Members
        
        /// <summary>
        /// Calls Finalize directly and then suppresses finalization, so the garbage collector does
        /// not call it a second time for this instance.
        /// </summary>
        public void Dispose() {
            Finalize();
            // Suppressed only after Finalize returns. If Finalize throws, this line is skipped and
            // the finalizer stays registered.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
