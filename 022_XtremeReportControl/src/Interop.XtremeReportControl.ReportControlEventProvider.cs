/*
 * Connects .NET event handlers to the COM connection point of the control object given to the
 * constructor. The object is kept as an IConnectionPointContainer, and nothing else happens until
 * the first handler is added. Each add_ method first calls Init if no connection point is held.
 * Init looks up the connection point for a fixed interface ID and creates an empty helper list.
 * The add_ method then creates one sink helper, advises it to get a cookie, stores the cookie and
 * that event's delegate on the helper, and appends it to the list. Each remove_ method finds the
 * first helper whose field for that event equals the given delegate, unlists and unadvises it, and
 * releases the connection point when that helper was the last one of any event; all of this runs
 * under a lock on the provider instance.
 */
namespace XtremeReportControl {
    
    
    internal sealed partial class _DReportControlEvents_EventProvider : XtremeReportControl._DReportControlEvents_Event, System.IDisposable {
        
        // Summary:
        //     Holds connection point for the event source
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        // Summary:
        //     Collection of callback delegates helpers
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        // Summary:
        //     Connection point for the event interface
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        // Summary:
        //     Initializes our private data
        private void Init() {
            // Receives, through the out argument below, the connection point that the container
            // returns for the interface ID.
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint = null;
            // These 16 bytes are the interface ID used to look up the connection point, so every
            // add_ method ends up connected to that one interface. The byte-array Guid constructor
            // needs exactly 16 bytes and does not read them in plain string order, so reordering
            // them, or retyping them as a Guid string, changes the ID.
            System.Guid interfaceID = new System.Guid(new byte[] {
                        23,
                        252,
                        5,
                        9,
                        49,
                        246,
                        8,
                        70,
                        164,
                        231,
                        239,
                        0,
                        169,
                        100,
                        139,
                        83});
            // The ID is passed by ref because the interop signature requires it. The container
            // fills pConnectionPoint, and Init reads it on the next line.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref interfaceID, out pConnectionPoint);
            // Init runs only when m_ConnectionPoint is null, which is the state every add_ method
            // tests. Once this line sets the field, later subscriptions reuse the same connection
            // point until the last helper is removed and the field is cleared again.
            this.m_ConnectionPoint = pConnectionPoint;
            // Create the list for helpers for callback delegates
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ColumnClick
        public void add_ColumnClick(XtremeReportControl._DReportControlEvents_ColumnClickEventHandler ColumnClickDelegate) {
            // Locks on the provider instance itself. Every add_ and remove_ method takes this same
            // lock, so the helper list and the connection point are never changed by two threads
            // at once. Exit in the finally block releases the lock even when Init or Advise
            // throws.
            System.Threading.Monitor.Enter(this);
            try {
                // m_ConnectionPoint is null before the first subscription to any event, and again
                // after the last helper of any event has been removed. This test decides whether
                // Init must look up the connection point and create a fresh, empty helper list.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Registers the new helper as a sink on the connection point, and the out cookie
                // identifies this one connection. Advise runs before the helper is listed, so if
                // it throws, nothing is added to m_aEventSinkHelpers and the lock is still
                // released.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // This method sets only the ColumnClick field on the new helper.
                // remove_ColumnClick later finds the helper by comparing this same field, so one
                // helper stands for exactly one subscription.
                sinkHelper.m_ColumnClickDelegate = ColumnClickDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ColumnClick
        public void remove_ColumnClick(XtremeReportControl._DReportControlEvents_ColumnClickEventHandler ColumnClickDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // The list is null until the first add and again after the last remove. An
                // unsubscribe in either state returns without touching the connection point.
                if ((this.m_aEventSinkHelpers != null)) {
                    // The count covers helpers for every event, not just ColumnClick, and it is
                    // read only once. That is sound only because the loop breaks right after
                    // RemoveAt shrinks the list.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((null != sinkHelper.m_ColumnClickDelegate)) {
                            // Delegate.Equals compares the target and the method. A freshly built
                            // delegate for the same handler on the same object therefore matches
                            // the one stored by add_ColumnClick, even though it is a different
                            // instance.
                            if (sinkHelper.m_ColumnClickDelegate.Equals(ColumnClickDelegate)) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // count is the size before RemoveAt, so 1 means the list has just
                                // become empty. Example: with one ColumnClick and one KeyDown
                                // handler, count is 2 when ColumnClick is removed, so the
                                // connection point is kept; removing KeyDown afterwards sees 1 and
                                // releases it.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Only the first matching helper, in subscription order, is
                                // removed. If the same delegate was added twice, a second
                                // remove_ColumnClick is needed to disconnect the other sink.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.RowRClick
        public void add_RowRClick(XtremeReportControl._DReportControlEvents_RowRClickEventHandler RowRClickDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    // Init is reached whenever no connection point is held. Because it also
                    // recreates m_aEventSinkHelpers, the Add at the end of this method always
                    // finds a non-null list.
                    this.Init();
                }
                // A new helper is made for every subscription. Adding the same RowRClick handler
                // twice creates two helpers and two connections, and the handler then runs once
                // for each.
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                // The cookie stored on the helper is the only record of this connection.
                // remove_RowRClick hands it back to Unadvise to end the connection.
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_RowRClickDelegate = RowRClickDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.RowRClick
        public void remove_RowRClick(XtremeReportControl._DReportControlEvents_RowRClickEventHandler RowRClickDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        // The cast always succeeds, because only the add_ methods put items into
                        // this list and each of them adds a sink helper.
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // This null test guards the Equals call below and steps over helpers whose
                        // RowRClick field is null. A helper that was added with a null delegate is
                        // therefore never matched here.
                        if ((null != sinkHelper.m_RowRClickDelegate)) {
                            if (sinkHelper.m_RowRClickDelegate.Equals(RowRClickDelegate)) {
                                // The helper leaves the list before Unadvise runs. If Unadvise
                                // throws, the list already no longer holds the helper, and the
                                // finally block still releases the lock.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    // Clearing the field makes the next add_ call for any event
                                    // run Init again, instead of calling Advise on a connection
                                    // point that has been released.
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.RowDblClick
        public void add_RowDblClick(XtremeReportControl._DReportControlEvents_RowDblClickEventHandler RowDblClickDelegate) {
            // Together with Exit in the finally block, this gives the same guarantee as a lock
            // statement on this: the lock is released on every exit path.
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Advise hands the helper to the connection point, which then calls into the
                // helper for this connection until it is unadvised with the cookie recorded next.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_RowDblClickDelegate = RowDblClickDelegate;
                // Appending keeps subscriptions in the order they were made. remove_RowDblClick
                // scans from index 0, so the oldest matching subscription is the one it removes
                // first.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.RowDblClick
        public void remove_RowDblClick(XtremeReportControl._DReportControlEvents_RowDblClickEventHandler RowDblClickDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // Before any add, or after the last helper was removed, there is nothing to
                // disconnect, so the method just releases the lock.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((null != sinkHelper.m_RowDblClickDelegate)) {
                            if (sinkHelper.m_RowDblClickDelegate.Equals(RowDblClickDelegate)) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: if RowDblClick is the only event with a handler and it
                                // has just one, count is 1. After Unadvise the connection point is
                                // released and both fields are cleared, so a later add of any
                                // event runs Init again.
                                if ((1 == count)) {
                                    // ReleaseComObject drops the runtime wrapper's reference to
                                    // the connection point. The field is cleared right after, so
                                    // no method goes on to use the released wrapper.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Leaving the loop here also avoids reading positions that
                                // RemoveAt has shifted down, which would otherwise be compared
                                // against a stale count.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.SelectionChanged
        public void add_SelectionChanged(XtremeReportControl._DReportControlEvents_SelectionChangedEventHandler SelectionChangedDelegate) {
            // Because the lock target is this, any other code that locks on the same provider
            // object also waits on subscriptions made here.
            System.Threading.Monitor.Enter(this);
            try {
                // This is true on first use, and again after the last helper was released. In both
                // cases Init repeats the connection point lookup against the stored container.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // SelectionChanged is the only delegate field this method sets.
                // remove_SelectionChanged locates this helper again by comparing that field.
                sinkHelper.m_SelectionChangedDelegate = SelectionChangedDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.SelectionChanged
        public void remove_SelectionChanged(XtremeReportControl._DReportControlEvents_SelectionChangedEventHandler SelectionChangedDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    // The loop runs at most count times and ends at the first match. If no helper
                    // matches, the list and the connection point are both left unchanged.
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((null != sinkHelper.m_SelectionChangedDelegate)) {
                            // Equality here is delegate equality, not reference identity. For a
                            // combined multicast delegate, the whole invocation list must match,
                            // in the same order.
                            if (sinkHelper.m_SelectionChangedDelegate.Equals(SelectionChangedDelegate)) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise uses the cookie recorded by add_SelectionChanged. After
                                // it returns, the connection point no longer calls this helper.
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    // Nulling the list keeps it in step with m_ConnectionPoint:
                                    // the two become null together, which the null test at the top
                                    // of every remove_ method relies on.
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.KeyDown
        public void add_KeyDown(XtremeReportControl._DReportControlEvents_KeyDownEventHandler KeyDownDelegate) {
            // Subscribing and unsubscribing for KeyDown share the lock with all other events. A
            // KeyDown add and a MouseMove remove on different threads therefore run one after the
            // other.
            System.Threading.Monitor.Enter(this);
            try {
                // If this is the first handler of any kind, or all earlier helpers have been
                // removed, Init supplies both the connection point and a new empty list before the
                // helper is created.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Each helper gets its own connection. With three KeyDown handlers, the connection
                // point holds three sinks and three distinct cookies.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_KeyDownDelegate = KeyDownDelegate;
                // The helper is listed only after Advise and both field assignments have
                // completed, so every listed helper has a valid cookie and its KeyDown delegate
                // set.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.KeyDown
        public void remove_KeyDown(XtremeReportControl._DReportControlEvents_KeyDownEventHandler KeyDownDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // A null list means nothing is subscribed through this provider, so removing a
                // KeyDown handler then is a no-op.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers added through other add_ methods are stepped over here unless
                        // their KeyDown field is non-null.
                        if ((null != sinkHelper.m_KeyDownDelegate)) {
                            if (sinkHelper.m_KeyDownDelegate.Equals(KeyDownDelegate)) {
                                // Removing from the list first keeps the list and the set of
                                // advised sinks matching if the Unadvise call that follows fails.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // The test uses the count read before removal. Example: two
                                // KeyDown handlers give a count of 2, so removing one keeps the
                                // connection point for the other.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // The loop stops at the first match, so a KeyDown delegate
                                // subscribed more than once stays connected until remove_KeyDown
                                // has been called once per subscription.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.KeyUp
        public void add_KeyUp(XtremeReportControl._DReportControlEvents_KeyUpEventHandler KeyUpDelegate) {
            // The lock is held through the whole add sequence, so another thread never sees a
            // helper that is advised but not yet listed, or listed without its cookie.
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    // Init runs on this path at most once per period of having no helpers. It
                    // replaces the helper list, which is safe because the list is null whenever
                    // m_ConnectionPoint is null.
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // If Advise throws on the very first subscription, Init has already stored the
                // connection point and an empty list. A later add reuses them without running Init
                // again.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The KeyUp delegate is kept on its own helper. remove_KeyUp compares only this
                // field, so a handler removed through a different event's remove method is not
                // found.
                sinkHelper.m_KeyUpDelegate = KeyUpDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.KeyUp
        public void remove_KeyUp(XtremeReportControl._DReportControlEvents_KeyUpEventHandler KeyUpDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // Guards against a call before any subscription, and against a call after the
                // connection point was released by the last removal.
                if ((this.m_aEventSinkHelpers != null)) {
                    // The number of entries is captured before the loop. RemoveAt changes it,
                    // which is why the loop exits as soon as it removes anything.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((null != sinkHelper.m_KeyUpDelegate)) {
                            // Example: with KeyUp handlers A and B added in that order, a remove
                            // for B steps over index 0, where A does not equal B, and removes
                            // index 1.
                            if (sinkHelper.m_KeyUpDelegate.Equals(KeyUpDelegate)) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise takes the cookie that Advise returned for this helper,
                                // which ends that connection without affecting other sinks on the
                                // same connection point.
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    // After this, the next remove_ call of any event finds a null
                                    // list and returns early. The next add_ call rebuilds the list
                                    // in Init.
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ItemCheck
        public void add_ItemCheck(XtremeReportControl._DReportControlEvents_ItemCheckEventHandler ItemCheckDelegate) {
            // Entering the monitor before the try block means the finally block runs only when the
            // lock is really held, so Exit never runs without a matching Enter.
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    // Init uses m_ConnectionPointContainer, which the constructor set. This is the
                    // first point at which the control object is used as a connection point
                    // container.
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // The connection point receives the helper as the sink object. The cookie it
                // returns is written into the local and copied onto the helper on the next line.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Only the ItemCheck field is filled in, which is what lets remove_ItemCheck tell
                // this helper apart from helpers made for other events.
                sinkHelper.m_ItemCheckDelegate = ItemCheckDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ItemCheck
        public void remove_ItemCheck(XtremeReportControl._DReportControlEvents_ItemCheckEventHandler ItemCheckDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // Nothing to do when no helper list exists. The method still passes through
                // finally to release the lock.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // A helper whose ItemCheck field is null cannot be the one being removed,
                        // and skipping it also avoids calling Equals on null.
                        if ((null != sinkHelper.m_ItemCheckDelegate)) {
                            if (sinkHelper.m_ItemCheckDelegate.Equals(ItemCheckDelegate)) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // The helper's own cookie is passed, not an index, so the
                                // connection point ends exactly the connection made for this
                                // ItemCheck subscription.
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: with five helpers across several events, count is 5 and
                                // the connection point stays. Only when the ItemCheck helper is
                                // the last one, with count 1, are the connection point and the
                                // list dropped.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // break ends the loop after a single removal. Any later positions
                                // would refer to shifted elements, and count would still hold the
                                // old size.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.BeforeDrawRow
        public void add_BeforeDrawRow(XtremeReportControl._DReportControlEvents_BeforeDrawRowEventHandler BeforeDrawRowDelegate) {
            // One lock serves every event, so a BeforeDrawRow subscription waits while any other
            // add_ or remove_ call on this provider is in progress.
            System.Threading.Monitor.Enter(this);
            try {
                // After a complete unsubscribe cycle, this test is true again. A new BeforeDrawRow
                // handler then causes a fresh connection point lookup rather than reusing the
                // released one.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Advise may call back into the helper on the control's side, so the helper is
                // created fully before it is passed in. Its delegate field is assigned right
                // after, while the lock is still held.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_BeforeDrawRowDelegate = BeforeDrawRowDelegate;
                // The list owns the record of this subscription. Without this entry,
                // remove_BeforeDrawRow could never find the cookie, and the sink would stay
                // advised.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.BeforeDrawRow
        public void remove_BeforeDrawRow(XtremeReportControl._DReportControlEvents_BeforeDrawRowEventHandler BeforeDrawRowDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // When the list is null, m_ConnectionPoint is also null, so skipping the loop
                // avoids calling Unadvise on a missing connection point.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        // The element is read by index, and a match is removed by the same index.
                        // The two stay aligned because nothing else changes the list while the
                        // lock is held.
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((null != sinkHelper.m_BeforeDrawRowDelegate)) {
                            // Comparing with Equals rather than == on the stored field still gives
                            // delegate value equality, because Delegate overrides Equals to
                            // compare target and method.
                            if (sinkHelper.m_BeforeDrawRowDelegate.Equals(BeforeDrawRowDelegate)) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    // The container reference is kept, so a later
                                    // add_BeforeDrawRow can look up the connection point again
                                    // through Init after this release.
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Stopping after the first match means one call removes one
                                // subscription, mirroring add_BeforeDrawRow, which adds exactly
                                // one.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ColumnOrderChanged
        public void add_ColumnOrderChanged(XtremeReportControl._DReportControlEvents_ColumnOrderChangedEventHandler ColumnOrderChangedDelegate) {
            // The try/finally pairing ensures the monitor is released even when Advise throws a
            // COM exception.
            System.Threading.Monitor.Enter(this);
            try {
                // Null here means either no handler has ever been added or every helper has been
                // removed. Both cases need Init, because a released connection point cannot be
                // reused.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Every ColumnOrderChanged handler gets a separate Advise call. The number of
                // cookies held on the connection point equals the number of helpers in the list.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // This stores the caller's delegate as given. A null delegate is stored too, and
                // the null test in remove_ColumnOrderChanged then never matches that helper.
                sinkHelper.m_ColumnOrderChangedDelegate = ColumnOrderChangedDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ColumnOrderChanged
        public void remove_ColumnOrderChanged(XtremeReportControl._DReportControlEvents_ColumnOrderChangedEventHandler ColumnOrderChangedDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // Checking the list, not the connection point, is enough, because the two fields
                // are set in Init and cleared together on the last removal.
                if ((this.m_aEventSinkHelpers != null)) {
                    // Example: with helpers for ColumnOrderChanged, SortOrderChanged and MouseUp,
                    // count is 3. Removing the ColumnOrderChanged one leaves 2, and the connection
                    // point stays.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((null != sinkHelper.m_ColumnOrderChangedDelegate)) {
                            // Only this event's field is compared, so the same method subscribed
                            // to another event is not affected by removing it here.
                            if (sinkHelper.m_ColumnOrderChangedDelegate.Equals(ColumnOrderChangedDelegate)) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // The cookie recorded on the helper at add time ends exactly this
                                // connection. Other sinks on the connection point keep receiving
                                // calls.
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    // Both fields are now null, which is the state every add_
                                    // method tests for before calling Init.
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ColumnOrderChangedEx
        public void add_ColumnOrderChangedEx(XtremeReportControl._DReportControlEvents_ColumnOrderChangedExEventHandler ColumnOrderChangedExDelegate) {
            // The monitor guards the shared list and connection point. The delegate itself is only
            // stored here and is not called while the lock is held.
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    // Init creates a new ArrayList each time it runs. Any earlier list was already
                    // set to null by the last removal, so no helper is lost here.
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // This is the call that connects the sink to the control. Until it succeeds, the
                // new helper is not reachable from the provider.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_ColumnOrderChangedExDelegate = ColumnOrderChangedExDelegate;
                // ArrayList.Add places the helper at the end, after all helpers of every event
                // that were subscribed earlier.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ColumnOrderChangedEx
        public void remove_ColumnOrderChangedEx(XtremeReportControl._DReportControlEvents_ColumnOrderChangedExEventHandler ColumnOrderChangedExDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // Returns quietly when there is nothing to search. An unmatched or repeated
                // remove_ColumnOrderChangedEx never throws on its own account.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The ColumnOrderChangedEx field is read and tested for null before Equals
                        // is called on it, so a null field never raises an exception here.
                        if ((null != sinkHelper.m_ColumnOrderChangedExDelegate)) {
                            if (sinkHelper.m_ColumnOrderChangedExDelegate.Equals(ColumnOrderChangedExDelegate)) {
                                // The index of the match is removed, so the helpers after it shift
                                // down by one. The break that follows keeps the loop from using
                                // the old positions.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // count holds the size before removal. A value of 1 means this was
                                // the only helper left for any event, so no sink remains on the
                                // connection point.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                // The lock is released here on every path: no list, no match, a normal removal, or
                // an exception from Unadvise or ReleaseComObject.
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.SortOrderChanged
        public void add_SortOrderChanged(XtremeReportControl._DReportControlEvents_SortOrderChangedEventHandler SortOrderChangedDelegate) {
            // As with every other add_ method, the lock is held from the connection point check
            // until the helper is in the list.
            System.Threading.Monitor.Enter(this);
            try {
                // When the last helper of any event was removed earlier, the connection point was
                // released. This check makes SortOrderChanged trigger a new lookup in that case.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // The helper is the sink object passed to the connection point. A separate helper
                // per subscription gives each handler its own cookie to unadvise.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // SortOrderChanged is the field remove_SortOrderChanged compares. Assigning a
                // different event's field here would make the handler impossible to remove through
                // this event.
                sinkHelper.m_SortOrderChangedDelegate = SortOrderChangedDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.SortOrderChanged
        public void remove_SortOrderChanged(XtremeReportControl._DReportControlEvents_SortOrderChangedEventHandler SortOrderChangedDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // No helper list means no subscriptions, so the loop and the release logic are
                // skipped.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers registered for other events are stepped over here unless their
                        // SortOrderChanged field is set.
                        if ((null != sinkHelper.m_SortOrderChangedDelegate)) {
                            if (sinkHelper.m_SortOrderChangedDelegate.Equals(SortOrderChangedDelegate)) {
                                // The match is taken out of the list before the connection is
                                // ended, so the list never holds a helper whose cookie has already
                                // been unadvised.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    // Clearing the list lets the garbage collector reclaim it once
                                    // the last helper is gone. The next add creates a new one in
                                    // Init.
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ValueChanged
        public void add_ValueChanged(XtremeReportControl._DReportControlEvents_ValueChangedEventHandler ValueChangedDelegate) {
            // All subscription changes on this provider are serialised by this lock, regardless of
            // which of the events they concern.
            System.Threading.Monitor.Enter(this);
            try {
                // If this is the first ValueChanged handler and no other event has a handler
                // either, Init runs and the connection point is obtained from the container.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // The out cookie is what ties the helper to this connection. It is written back
                // onto the helper before the helper becomes visible in the list.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // ValueChanged and ValueChanging are separate fields. A handler added here is
                // matched only by remove_ValueChanged.
                sinkHelper.m_ValueChangedDelegate = ValueChangedDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ValueChanged
        public void remove_ValueChanged(XtremeReportControl._DReportControlEvents_ValueChangedEventHandler ValueChangedDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // Unsubscribing with no active subscriptions leaves all state untouched.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    // Indexes run from 0 upward, so the earliest subscription of an equal delegate
                    // is found first.
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // A null ValueChanged field means this helper was not made for a non-null
                        // ValueChanged delegate, so it is skipped without calling Equals.
                        if ((null != sinkHelper.m_ValueChangedDelegate)) {
                            if (sinkHelper.m_ValueChangedDelegate.Equals(ValueChangedDelegate)) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: with a single ValueChanged handler and nothing else
                                // subscribed, count is 1, so the connection point is released
                                // right after the Unadvise call.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Because the method removes at most one helper, calling it with a
                                // delegate that was never added changes nothing.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.InplaceButtonDown
        public void add_InplaceButtonDown(XtremeReportControl._DReportControlEvents_InplaceButtonDownEventHandler InplaceButtonDownDelegate) {
            // The lock is taken on the provider, not on the control object, so it serialises only
            // subscription changes made through this provider.
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    // The lookup in Init goes through the stored container each time. A provider
                    // whose connection point was released can reconnect on the next add.
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Any exception from Advise leaves the lock, the list and the connection point as
                // they were, apart from Init having run if it was needed.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_InplaceButtonDownDelegate = InplaceButtonDownDelegate;
                // The helper joins the shared list together with helpers for all other events.
                // That list's size drives the release decision in every remove_ method.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.InplaceButtonDown
        public void remove_InplaceButtonDown(XtremeReportControl._DReportControlEvents_InplaceButtonDownEventHandler InplaceButtonDownDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // A remove call made before any add, or after everything was removed, simply falls
                // through to the finally block.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // This null test avoids calling Equals on an unset InplaceButtonDown
                        // field, which would otherwise throw for helpers of other events.
                        if ((null != sinkHelper.m_InplaceButtonDownDelegate)) {
                            if (sinkHelper.m_InplaceButtonDownDelegate.Equals(InplaceButtonDownDelegate)) {
                                // After RemoveAt, the list is one shorter, and the element at
                                // index now is the one that was at index plus 1.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 == count)) {
                                    // ReleaseComObject is called only when no helper remains.
                                    // While any event still has a sink, the connection point stays
                                    // alive.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Exactly one subscription ends per call. Two identical
                                // InplaceButtonDown subscriptions need two calls to this method.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.MouseMove
        public void add_MouseMove(XtremeReportControl._DReportControlEvents_MouseMoveEventHandler MouseMoveDelegate) {
            // MouseMove subscriptions take the same provider-wide lock as every other event, so
            // the helper list never sees concurrent Add and RemoveAt calls.
            System.Threading.Monitor.Enter(this);
            try {
                // The connection point is obtained lazily, so a provider constructed without any
                // handlers never queries the container.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // One Advise call per MouseMove handler. Two handlers give the connection point
                // two sinks, each with its own cookie.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_MouseMoveDelegate = MouseMoveDelegate;
                // The list now holds this helper until remove_MouseMove finds it by its MouseMove
                // delegate.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.MouseMove
        public void remove_MouseMove(XtremeReportControl._DReportControlEvents_MouseMoveEventHandler MouseMoveDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // The list can be null for two reasons: no subscription yet, or the last remove
                // released everything. Both are treated the same.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        // The element is cast to the sink helper type. The list is untyped, but
                        // only sink helpers are ever added to it.
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((null != sinkHelper.m_MouseMoveDelegate)) {
                            // Example: with MouseMove handlers f.OnMove and g.OnMove, removing
                            // g.OnMove fails the comparison at index 0, where f is the target, and
                            // matches at index 1.
                            if (sinkHelper.m_MouseMoveDelegate.Equals(MouseMoveDelegate)) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 == count)) {
                                    // The release happens only after Unadvise has succeeded, so
                                    // the connection point is never released while this sink is
                                    // still advised on it.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Exiting immediately also keeps the now outdated count from
                                // driving further iterations.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.MouseDown
        public void add_MouseDown(XtremeReportControl._DReportControlEvents_MouseDownEventHandler MouseDownDelegate) {
            // Holding the lock across Init, Advise and Add makes these three steps one atomic
            // subscription as far as other add_ and remove_ calls on this provider can see.
            System.Threading.Monitor.Enter(this);
            try {
                // After the last helper of any event is removed, this test becomes true again, and
                // the next MouseDown subscription starts from a fresh Init.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Advise registers the helper object itself as the sink, so the helper must exist
                // before this call and must keep its cookie for later.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // MouseDown is the only delegate field set on this helper, and it is the key
                // remove_MouseDown searches for.
                sinkHelper.m_MouseDownDelegate = MouseDownDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.MouseDown
        public void remove_MouseDown(XtremeReportControl._DReportControlEvents_MouseDownEventHandler MouseDownDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // With no helpers listed, there is no connection to end, and the method returns
                // through finally.
                if ((this.m_aEventSinkHelpers != null)) {
                    // Example: two MouseDown helpers and one MouseUp helper give a count of 3.
                    // Removing one MouseDown handler leaves 2, so the connection point stays.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((null != sinkHelper.m_MouseDownDelegate)) {
                            // A delegate built from the same method on the same object compares
                            // equal, so callers do not need to keep the original delegate instance
                            // to unsubscribe.
                            if (sinkHelper.m_MouseDownDelegate.Equals(MouseDownDelegate)) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // The cookie comes from the helper, so removing one MouseDown
                                // subscription does not disturb the connection made for another
                                // handler of the same event.
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    // Setting the list to null makes the null test at the top
                                    // short-circuit every remove_ method until a new subscription
                                    // is made.
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.MouseUp
        public void add_MouseUp(XtremeReportControl._DReportControlEvents_MouseUpEventHandler MouseUpDelegate) {
            // The lock prevents a MouseUp add from interleaving with a concurrent removal that
            // might be releasing the connection point at the same moment.
            System.Threading.Monitor.Enter(this);
            try {
                // The connection point field is the flag for whether setup is needed. The helper
                // list is never tested separately here, because Init sets both.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // The returned cookie is local until the next line stores it. The helper's
                // m_dwCookie holds the value for the lifetime of the subscription.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_MouseUpDelegate = MouseUpDelegate;
                // Appending after setting the cookie and the delegate means a concurrent remove,
                // which waits on the lock, always sees a fully set-up helper.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.MouseUp
        public void remove_MouseUp(XtremeReportControl._DReportControlEvents_MouseUpEventHandler MouseUpDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // Removing a MouseUp handler when nothing is subscribed has no effect and does not
                // create a list or connection point.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Other helpers leave this field unset or null, so the check skips them
                        // cheaply before any delegate comparison.
                        if ((null != sinkHelper.m_MouseUpDelegate)) {
                            if (sinkHelper.m_MouseUpDelegate.Equals(MouseUpDelegate)) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise runs after RemoveAt. If it throws, the helper is
                                // already out of the list, and the exception propagates after the
                                // lock is released.
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // 1 here means the MouseUp helper just removed was the only helper
                                // of any event, so the provider returns to its unconnected state.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // The search stops after the first equal MouseUp delegate, leaving
                                // any later duplicates connected.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.DrawItem
        public void add_DrawItem(XtremeReportControl._DReportControlEvents_DrawItemEventHandler DrawItemDelegate) {
            // DrawItem subscriptions share the same lock and list as all other events on this
            // provider.
            System.Threading.Monitor.Enter(this);
            try {
                // The first DrawItem subscription, when nothing else is subscribed, pays for the
                // connection point lookup. Later ones reuse it.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // A separate connection is made per DrawItem handler, rather than one connection
                // shared by all handlers of this event.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_DrawItemDelegate = DrawItemDelegate;
                // The list keeps the helper reachable for later removal by its DrawItem delegate
                // and cookie.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.DrawItem
        public void remove_DrawItem(XtremeReportControl._DReportControlEvents_DrawItemEventHandler DrawItemDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // A null list is treated as having no subscriptions. The method does not
                // distinguish between never subscribed and fully unsubscribed.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        // Reading the helper by index lets the matching index be passed straight
                        // to RemoveAt when it is found.
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((null != sinkHelper.m_DrawItemDelegate)) {
                            // Delegate.Equals decides the match, so the same DrawItem delegate
                            // registered on two helpers matches at the lower index first.
                            if (sinkHelper.m_DrawItemDelegate.Equals(DrawItemDelegate)) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    // Clearing m_ConnectionPoint right after the release means no
                                    // later call can reach the released wrapper through this
                                    // field.
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // break is needed for correctness here: without it, the next
                                // iteration would read past the shortened list or skip the element
                                // that shifted into this index.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.DrawItemV
        public void add_DrawItemV(XtremeReportControl._DReportControlEvents_DrawItemVEventHandler DrawItemVDelegate) {
            // DrawItemV has its own delegate type and field but the same locking and helper
            // handling as DrawItem.
            System.Threading.Monitor.Enter(this);
            try {
                // A null connection point triggers Init. The delegate type does not affect this
                // setup step.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Advise gives this DrawItemV helper its own connection, independent of any
                // DrawItem helper already advised.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // This stores the DrawItemV delegate in its own field, separate from the DrawItem
                // field, so each has its own add and remove pair.
                sinkHelper.m_DrawItemVDelegate = DrawItemVDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.DrawItemV
        public void remove_DrawItemV(XtremeReportControl._DReportControlEvents_DrawItemVEventHandler DrawItemVDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // The early exit on a null list also avoids dereferencing a connection point that
                // has already been released.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Only helpers whose DrawItemV field is set are candidates. A DrawItem
                        // helper is skipped here unless its DrawItemV field is also set.
                        if ((null != sinkHelper.m_DrawItemVDelegate)) {
                            if (sinkHelper.m_DrawItemVDelegate.Equals(DrawItemVDelegate)) {
                                // The list loses this helper first, then the connection is ended
                                // with its cookie on the next line.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: when DrawItem and DrawItemV each have one handler,
                                // count is 2 on the first removal, so the connection point
                                // survives until the second removal sees 1.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // One removal per call, matching the single helper that
                                // add_DrawItemV created.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.MeasureRow
        public void add_MeasureRow(XtremeReportControl._DReportControlEvents_MeasureRowEventHandler MeasureRowDelegate) {
            // MeasureRow handlers are added under the same lock as the other events, so the list
            // order reflects the order in which the lock was acquired.
            System.Threading.Monitor.Enter(this);
            try {
                // As with the other events, the connection point is created only when no helper of
                // any event exists.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // The connection point returns a cookie that is unique among the connections it
                // holds, and that cookie is what Unadvise needs later.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Storing the MeasureRow delegate here makes the helper recognisable to
                // remove_MeasureRow.
                sinkHelper.m_MeasureRowDelegate = MeasureRowDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.MeasureRow
        public void remove_MeasureRow(XtremeReportControl._DReportControlEvents_MeasureRowEventHandler MeasureRowDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // Nothing has been advised when the list is null, so no Unadvise is needed.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // This skips helpers whose MeasureRow field is null before any delegate
                        // comparison is made.
                        if ((null != sinkHelper.m_MeasureRowDelegate)) {
                            if (sinkHelper.m_MeasureRowDelegate.Equals(MeasureRowDelegate)) {
                                // RemoveAt shifts every later helper down by one position, which
                                // is acceptable because the loop ends right after.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // count is taken before the removal. A value of 1 means the
                                // removed MeasureRow helper was the last entry of any event.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Further MeasureRow helpers with an equal delegate remain in the
                                // list after this call.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.MeasureRowV
        public void add_MeasureRowV(XtremeReportControl._DReportControlEvents_MeasureRowVEventHandler MeasureRowVDelegate) {
            // MeasureRowV mirrors MeasureRow but has its own field, so its helpers are managed
            // separately while still sharing the lock.
            System.Threading.Monitor.Enter(this);
            try {
                // When every helper has been removed and the connection point released, a new
                // MeasureRowV handler starts again from Init.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Each MeasureRowV handler is advised individually. Its cookie is what allows this
                // one handler to be removed later.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The MeasureRowV field is the search key for remove_MeasureRowV.
                sinkHelper.m_MeasureRowVDelegate = MeasureRowVDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.MeasureRowV
        public void remove_MeasureRowV(XtremeReportControl._DReportControlEvents_MeasureRowVEventHandler MeasureRowVDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // When there is no list, unsubscribing leaves the provider in its unconnected
                // state.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        // Every entry is a sink helper, whichever event it was made for, so the
                        // cast does not depend on the event.
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((null != sinkHelper.m_MeasureRowVDelegate)) {
                            // Example: a combined delegate made from handlers A and B matches only
                            // a helper stored with the same combined delegate, not one stored with
                            // A alone.
                            if (sinkHelper.m_MeasureRowVDelegate.Equals(MeasureRowVDelegate)) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 == count)) {
                                    // The connection point is released only when no helper
                                    // remains. This keeps it available for any other event still
                                    // subscribed.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // The loop ends after removing one MeasureRowV helper.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.RowExpanded
        public void add_RowExpanded(XtremeReportControl._DReportControlEvents_RowExpandedEventHandler RowExpandedDelegate) {
            // RowExpanded subscriptions serialise with every other add_ and remove_ call through
            // the provider's lock.
            System.Threading.Monitor.Enter(this);
            try {
                // The connection point is obtained here only if none is held. Otherwise all
                // RowExpanded helpers share the existing one.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Advise is the call that makes the connection point start calling this helper.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_RowExpandedDelegate = RowExpandedDelegate;
                // The helper is added last, so the list never holds a RowExpanded helper that
                // lacks a cookie.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.RowExpanded
        public void remove_RowExpanded(XtremeReportControl._DReportControlEvents_RowExpandedEventHandler RowExpandedDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // A RowExpanded remove on a provider with no helpers does nothing and returns.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    // The upper bound is the count read before the loop. The loop never runs past
                    // it, because a match always ends the loop.
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((null != sinkHelper.m_RowExpandedDelegate)) {
                            // The stored RowExpanded delegate and the argument are compared by
                            // value, so equivalent delegates for the same method and target match.
                            if (sinkHelper.m_RowExpandedDelegate.Equals(RowExpandedDelegate)) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise ends the connection identified by this helper's cookie,
                                // and only that one.
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    // The list is dropped along with the connection point, so the
                                    // next subscription rebuilds both through Init.
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.RequestEdit
        public void add_RequestEdit(XtremeReportControl._DReportControlEvents_RequestEditEventHandler RequestEditDelegate) {
            // RequestEdit additions are protected by the same lock that guards removals, so a
            // removal never reads the list while an Add is under way.
            System.Threading.Monitor.Enter(this);
            try {
                // The first handler of any event, including RequestEdit, causes Init to run.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // One sink per RequestEdit subscription. Its cookie is stored on the helper before
                // the helper is listed.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // remove_RequestEdit finds this helper by the delegate stored in this field.
                sinkHelper.m_RequestEditDelegate = RequestEditDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.RequestEdit
        public void remove_RequestEdit(XtremeReportControl._DReportControlEvents_RequestEditEventHandler RequestEditDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // A missing list means no RequestEdit helper can exist, so there is nothing to
                // search.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers whose RequestEdit field is null are passed over, which includes
                        // any helper added with a null RequestEdit delegate.
                        if ((null != sinkHelper.m_RequestEditDelegate)) {
                            if (sinkHelper.m_RequestEditDelegate.Equals(RequestEditDelegate)) {
                                // The helper is removed from the list before its connection is
                                // ended.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: one RequestEdit and one RequestEditV helper give a
                                // count of 2 here, so removing the RequestEdit one leaves the
                                // connection point in place.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Only the first equal RequestEdit subscription is removed by each
                                // call.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.RequestEditV
        public void add_RequestEditV(XtremeReportControl._DReportControlEvents_RequestEditVEventHandler RequestEditVDelegate) {
            // RequestEditV shares the provider-wide lock, so its helpers are added in a consistent
            // order with those of other events.
            System.Threading.Monitor.Enter(this);
            try {
                // Init is skipped whenever a connection point is already held from an earlier
                // subscription to any event.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // The sink for RequestEditV is advised on the same connection point as every other
                // helper.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // RequestEditV has its own field and its own removal method, separate from
                // RequestEdit.
                sinkHelper.m_RequestEditVDelegate = RequestEditVDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.RequestEditV
        public void remove_RequestEditV(XtremeReportControl._DReportControlEvents_RequestEditVEventHandler RequestEditVDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // Calling this before any subscription is harmless, because the null list
                // short-circuits the search.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The null test is required before Equals, because calling Equals on a
                        // null field would throw.
                        if ((null != sinkHelper.m_RequestEditVDelegate)) {
                            if (sinkHelper.m_RequestEditVDelegate.Equals(RequestEditVDelegate)) {
                                // The removed helper is no longer reachable from the provider
                                // after this line. Its cookie, read on the next line, is the last
                                // use of it.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // count is the size before removal, so 1 means the list is now
                                // empty and the connection point can be released.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // At most one RequestEditV helper is removed per call.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.BeforeCopyToText
        public void add_BeforeCopyToText(XtremeReportControl._DReportControlEvents_BeforeCopyToTextEventHandler BeforeCopyToTextDelegate) {
            // BeforeCopyToText subscriptions take the provider-wide lock, like every other add_
            // method.
            System.Threading.Monitor.Enter(this);
            try {
                // After a full unsubscribe, this branch runs Init again, creating a fresh helper
                // list and looking up the connection point anew.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Each BeforeCopyToText handler is connected through its own sink helper and
                // cookie.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // This field is what remove_BeforeCopyToText compares against the delegate it is
                // given.
                sinkHelper.m_BeforeCopyToTextDelegate = BeforeCopyToTextDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.BeforeCopyToText
        public void remove_BeforeCopyToText(XtremeReportControl._DReportControlEvents_BeforeCopyToTextEventHandler BeforeCopyToTextDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // The null list case covers both no subscriptions yet and all subscriptions
                // already removed.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        // Entries are examined in insertion order, so earlier BeforeCopyToText
                        // subscriptions are matched before later ones.
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((null != sinkHelper.m_BeforeCopyToTextDelegate)) {
                            // A delegate created again from the same method and target compares
                            // equal here, so unsubscribing does not require the original instance.
                            if (sinkHelper.m_BeforeCopyToTextDelegate.Equals(BeforeCopyToTextDelegate)) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 == count)) {
                                    // The connection point wrapper is released only when this
                                    // removal leaves no helpers for any event.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // The loop stops after one BeforeCopyToText helper is removed.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.BeforePasteFromText
        public void add_BeforePasteFromText(XtremeReportControl._DReportControlEvents_BeforePasteFromTextEventHandler BeforePasteFromTextDelegate) {
            // BeforePasteFromText subscriptions are serialised with all others by the provider's
            // lock.
            System.Threading.Monitor.Enter(this);
            try {
                // A null connection point leads to Init, which also makes sure the list exists for
                // the Add below.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Advise returns the cookie that later identifies this BeforePasteFromText
                // connection to Unadvise.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Only the BeforePasteFromText field is set, which makes the helper findable by
                // remove_BeforePasteFromText.
                sinkHelper.m_BeforePasteFromTextDelegate = BeforePasteFromTextDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.BeforePasteFromText
        public void remove_BeforePasteFromText(XtremeReportControl._DReportControlEvents_BeforePasteFromTextEventHandler BeforePasteFromTextDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // No helpers means no connection to end, so the method exits through finally.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers for other events are skipped here unless their
                        // BeforePasteFromText field is set.
                        if ((null != sinkHelper.m_BeforePasteFromTextDelegate)) {
                            if (sinkHelper.m_BeforePasteFromTextDelegate.Equals(BeforePasteFromTextDelegate)) {
                                // RemoveAt by index drops the matched helper and shifts the later
                                // ones, and the loop then stops.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: if BeforePasteFromText and BeforePaste each have one
                                // handler, count is 2 on the first removal, and the connection
                                // point is released only when the second one is removed.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Each call ends one BeforePasteFromText subscription.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.BeforePaste
        public void add_BeforePaste(XtremeReportControl._DReportControlEvents_BeforePasteEventHandler BeforePasteDelegate) {
            // BeforePaste subscriptions share the same lock and helper list as every other event.
            System.Threading.Monitor.Enter(this);
            try {
                // The connection point is set up on demand, and only when no helper for any event
                // exists.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // A new connection is made for this BeforePaste handler alone.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_BeforePasteDelegate = BeforePasteDelegate;
                // The list holds the helper so that remove_BeforePaste can find its cookie.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.BeforePaste
        public void remove_BeforePaste(XtremeReportControl._DReportControlEvents_BeforePasteEventHandler BeforePasteDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // With no list there are no BeforePaste helpers to search.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // This skips helpers whose BeforePaste field is null before comparing
                        // delegates.
                        if ((null != sinkHelper.m_BeforePasteDelegate)) {
                            if (sinkHelper.m_BeforePasteDelegate.Equals(BeforePasteDelegate)) {
                                // The helper is removed from the list, and its connection is ended
                                // right after with the stored cookie.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    // Once no helper remains, the field is cleared so the next add
                                    // for any event calls Init.
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Only the first BeforePaste helper with an equal delegate is
                                // removed.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ValueChanging
        public void add_ValueChanging(XtremeReportControl._DReportControlEvents_ValueChangingEventHandler ValueChangingDelegate) {
            // ValueChanging subscriptions use the same provider-wide lock as the other events.
            System.Threading.Monitor.Enter(this);
            try {
                // The first subscription after a full release takes this branch and looks up the
                // connection point again.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // A separate Advise call gives this ValueChanging handler its own connection and
                // cookie.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The ValueChanging field, not ValueChanged, holds this delegate, so only
                // remove_ValueChanging can find it.
                sinkHelper.m_ValueChangingDelegate = ValueChangingDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ValueChanging
        public void remove_ValueChanging(XtremeReportControl._DReportControlEvents_ValueChangingEventHandler ValueChangingDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // A null list stands for no active subscriptions of any kind, so there is nothing
                // to remove.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        // Every list entry is cast to the sink helper type, since only the add_
                        // methods put items in.
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((null != sinkHelper.m_ValueChangingDelegate)) {
                            // Example: a ValueChanging handler M on object o is matched by a
                            // delegate created again from o and M, but not by one created from
                            // another object with the same method.
                            if (sinkHelper.m_ValueChangingDelegate.Equals(ValueChangingDelegate)) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise receives the cookie that Advise returned for this
                                // helper in add_ValueChanging.
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // The search ends after the first equal ValueChanging delegate.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ValueChangingV
        public void add_ValueChangingV(XtremeReportControl._DReportControlEvents_ValueChangingVEventHandler ValueChangingVDelegate) {
            // ValueChangingV additions are locked the same way as every other add_ method.
            System.Threading.Monitor.Enter(this);
            try {
                // If no connection point is held, Init obtains one before the ValueChangingV
                // helper is advised.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Each ValueChangingV handler gets its own sink registration.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // This field ties the helper to remove_ValueChangingV.
                sinkHelper.m_ValueChangingVDelegate = ValueChangingVDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ValueChangingV
        public void remove_ValueChangingV(XtremeReportControl._DReportControlEvents_ValueChangingVEventHandler ValueChangingVDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // Removing when nothing is subscribed is a no-op.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Only helpers whose ValueChangingV field is non-null are compared with
                        // Equals.
                        if ((null != sinkHelper.m_ValueChangingVDelegate)) {
                            if (sinkHelper.m_ValueChangingVDelegate.Equals(ValueChangingVDelegate)) {
                                // The matched helper leaves the list before Unadvise is called.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // A count of 1 before removal means this ValueChangingV helper was
                                // the last one, so the shared connection point is released.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Duplicates of the same ValueChangingV delegate each need their
                                // own removal call.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.PreviewKeyDown
        public void add_PreviewKeyDown(XtremeReportControl._DReportControlEvents_PreviewKeyDownEventHandler PreviewKeyDownDelegate) {
            // PreviewKeyDown subscriptions are guarded by the lock that all add_ and remove_
            // methods share.
            System.Threading.Monitor.Enter(this);
            try {
                // A subscription made while no connection point is held triggers Init first.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // The PreviewKeyDown helper is connected individually and receives its own cookie.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The PreviewKeyDown field is set so the matching removal method can find this
                // helper.
                sinkHelper.m_PreviewKeyDownDelegate = PreviewKeyDownDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.PreviewKeyDown
        public void remove_PreviewKeyDown(XtremeReportControl._DReportControlEvents_PreviewKeyDownEventHandler PreviewKeyDownDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // When nothing is listed, there is nothing to disconnect.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Skipping helpers whose PreviewKeyDown field is null keeps Equals from
                        // being called on null.
                        if ((null != sinkHelper.m_PreviewKeyDownDelegate)) {
                            if (sinkHelper.m_PreviewKeyDownDelegate.Equals(PreviewKeyDownDelegate)) {
                                // After RemoveAt, the indexes of later elements drop by one, which
                                // is why the loop stops right after.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: three helpers, with PreviewKeyDown on two of them and
                                // KeyDown on one, give a count of 3, so removing one
                                // PreviewKeyDown handler keeps the connection point.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // One PreviewKeyDown subscription is ended per call.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.PreviewKeyDownV
        public void add_PreviewKeyDownV(XtremeReportControl._DReportControlEvents_PreviewKeyDownVEventHandler PreviewKeyDownVDelegate) {
            // PreviewKeyDownV follows the same locked add sequence as PreviewKeyDown, with its own
            // delegate field.
            System.Threading.Monitor.Enter(this);
            try {
                // Init runs if and only if no connection point is currently held.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // A separate connection is created for each PreviewKeyDownV handler.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The helper is identified later by this PreviewKeyDownV delegate.
                sinkHelper.m_PreviewKeyDownVDelegate = PreviewKeyDownVDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.PreviewKeyDownV
        public void remove_PreviewKeyDownV(XtremeReportControl._DReportControlEvents_PreviewKeyDownVEventHandler PreviewKeyDownVDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // A null list short-circuits the removal, and the lock is still released in
                // finally.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers not carrying a PreviewKeyDownV delegate are skipped.
                        if ((null != sinkHelper.m_PreviewKeyDownVDelegate)) {
                            if (sinkHelper.m_PreviewKeyDownVDelegate.Equals(PreviewKeyDownVDelegate)) {
                                // The helper is removed from the list, then its connection is
                                // ended with its cookie.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    // The connection point is cleared after release, so Init will
                                    // run for the next subscription.
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // The loop ends at the first PreviewKeyDownV match.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.BeginDrag
        public void add_BeginDrag(XtremeReportControl._DReportControlEvents_BeginDragEventHandler BeginDragDelegate) {
            // BeginDrag subscriptions are made under the provider-wide lock.
            System.Threading.Monitor.Enter(this);
            try {
                // When no helper exists for any event, the connection point has to be looked up
                // again before this helper can be advised.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Advise connects this BeginDrag helper and yields its cookie.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // BeginDrag is the field that remove_BeginDrag uses to recognise this helper.
                sinkHelper.m_BeginDragDelegate = BeginDragDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.BeginDrag
        public void remove_BeginDrag(XtremeReportControl._DReportControlEvents_BeginDragEventHandler BeginDragDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // No list, no subscriptions: the method has nothing to do.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The null test comes before Equals, so helpers with an unset BeginDrag
                        // field are stepped over.
                        if ((null != sinkHelper.m_BeginDragDelegate)) {
                            if (sinkHelper.m_BeginDragDelegate.Equals(BeginDragDelegate)) {
                                // The helper leaves the shared list before its connection is
                                // ended.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: a lone BeginDrag helper gives a count of 1, so after
                                // Unadvise the connection point and the list are both dropped.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Only one BeginDrag helper is removed, even if several hold equal
                                // delegates.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.DropRecords
        public void add_DropRecords(XtremeReportControl._DReportControlEvents_DropRecordsEventHandler DropRecordsDelegate) {
            // DropRecords subscriptions share the provider's lock with every other event.
            System.Threading.Monitor.Enter(this);
            try {
                // Init is called here only when no connection point is held, so most DropRecords
                // subscriptions go straight to creating a helper.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // A new connection is made for this DropRecords handler.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The delegate is stored in the DropRecords field, which is distinct from
                // DropRecordsEx.
                sinkHelper.m_DropRecordsDelegate = DropRecordsDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.DropRecords
        public void remove_DropRecords(XtremeReportControl._DReportControlEvents_DropRecordsEventHandler DropRecordsDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // With no helper list, a DropRecords removal does nothing.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers whose DropRecords field is null are passed over before any
                        // comparison is made.
                        if ((null != sinkHelper.m_DropRecordsDelegate)) {
                            if (sinkHelper.m_DropRecordsDelegate.Equals(DropRecordsDelegate)) {
                                // The match is removed by its index, and the loop ends right
                                // after.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // The count read before removal decides the release: 1 means no
                                // helper of any event remains.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Each call removes at most one DropRecords helper.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.EditCanceled
        public void add_EditCanceled(XtremeReportControl._DReportControlEvents_EditCanceledEventHandler EditCanceledDelegate) {
            // EditCanceled subscriptions are serialised through the same lock as all others.
            System.Threading.Monitor.Enter(this);
            try {
                // The first handler after a full release passes through Init again.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Each EditCanceled handler gets its own cookie from the connection point.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // remove_EditCanceled finds the helper by the delegate stored here.
                sinkHelper.m_EditCanceledDelegate = EditCanceledDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.EditCanceled
        public void remove_EditCanceled(XtremeReportControl._DReportControlEvents_EditCanceledEventHandler EditCanceledDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // Unsubscribing with an empty provider leaves it unchanged.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers whose EditCanceled field is null are not compared.
                        if ((null != sinkHelper.m_EditCanceledDelegate)) {
                            if (sinkHelper.m_EditCanceledDelegate.Equals(EditCanceledDelegate)) {
                                // The list is updated before the connection is ended with
                                // Unadvise.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: EditCanceled and BeginEdit each having one handler
                                // gives a count of 2, so removing EditCanceled keeps the
                                // connection point for BeginEdit.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Later EditCanceled helpers with an equal delegate stay
                                // connected.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.HyperlinkClick
        public void add_HyperlinkClick(XtremeReportControl._DReportControlEvents_HyperlinkClickEventHandler HyperlinkClickDelegate) {
            // HyperlinkClick additions go through the shared lock, like all add_ methods.
            System.Threading.Monitor.Enter(this);
            try {
                // On first use, or after a full release, Init looks up the connection point before
                // this helper is advised.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // The connection point gives this HyperlinkClick helper its own cookie.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // This field is the key that remove_HyperlinkClick compares.
                sinkHelper.m_HyperlinkClickDelegate = HyperlinkClickDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.HyperlinkClick
        public void remove_HyperlinkClick(XtremeReportControl._DReportControlEvents_HyperlinkClickEventHandler HyperlinkClickDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // A null list is treated as having no HyperlinkClick subscriptions.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The check skips helpers whose HyperlinkClick field is null.
                        if ((null != sinkHelper.m_HyperlinkClickDelegate)) {
                            if (sinkHelper.m_HyperlinkClickDelegate.Equals(HyperlinkClickDelegate)) {
                                // RemoveAt drops the helper from the shared list before its
                                // connection is ended.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // When count was 1, removing this helper leaves nothing advised,
                                // so the connection point is released.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // A single HyperlinkClick subscription is removed per call.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.DrawPreviewItem
        public void add_DrawPreviewItem(XtremeReportControl._DReportControlEvents_DrawPreviewItemEventHandler DrawPreviewItemDelegate) {
            // DrawPreviewItem subscriptions share the lock with every other event.
            System.Threading.Monitor.Enter(this);
            try {
                // This branch runs only when no connection point is held from an earlier
                // subscription.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Each DrawPreviewItem handler is advised separately.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The DrawPreviewItem field identifies this helper to remove_DrawPreviewItem.
                sinkHelper.m_DrawPreviewItemDelegate = DrawPreviewItemDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.DrawPreviewItem
        public void remove_DrawPreviewItem(XtremeReportControl._DReportControlEvents_DrawPreviewItemEventHandler DrawPreviewItemDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // There is nothing to remove when no list exists.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers whose DrawPreviewItem field is null are skipped before Equals.
                        if ((null != sinkHelper.m_DrawPreviewItemDelegate)) {
                            if (sinkHelper.m_DrawPreviewItemDelegate.Equals(DrawPreviewItemDelegate)) {
                                // The helper is taken out of the list, and its cookie is used on
                                // the next line.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: with DrawPreviewItem and DrawPreviewItemV each
                                // subscribed once, the first removal sees a count of 2 and keeps
                                // the connection point.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // The loop ends after one DrawPreviewItem match.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.DrawPreviewItemV
        public void add_DrawPreviewItemV(XtremeReportControl._DReportControlEvents_DrawPreviewItemVEventHandler DrawPreviewItemVDelegate) {
            // DrawPreviewItemV additions take the provider-wide lock.
            System.Threading.Monitor.Enter(this);
            try {
                // Init supplies the connection point and the list when no subscription is active.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // This DrawPreviewItemV handler is connected through its own sink.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The DrawPreviewItemV field keeps this helper separate from DrawPreviewItem
                // helpers.
                sinkHelper.m_DrawPreviewItemVDelegate = DrawPreviewItemVDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.DrawPreviewItemV
        public void remove_DrawPreviewItemV(XtremeReportControl._DReportControlEvents_DrawPreviewItemVEventHandler DrawPreviewItemVDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // A null list means no connections exist, so nothing is removed.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Only helpers carrying a DrawPreviewItemV delegate are compared.
                        if ((null != sinkHelper.m_DrawPreviewItemVDelegate)) {
                            if (sinkHelper.m_DrawPreviewItemVDelegate.Equals(DrawPreviewItemVDelegate)) {
                                // The helper is removed by index before Unadvise is called.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    // Clearing the field after release makes later add_ calls go
                                    // through Init.
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Only the first equal DrawPreviewItemV helper is removed.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ConstraintSelecting
        public void add_ConstraintSelecting(XtremeReportControl._DReportControlEvents_ConstraintSelectingEventHandler ConstraintSelectingDelegate) {
            // ConstraintSelecting subscriptions are serialised by the shared lock.
            System.Threading.Monitor.Enter(this);
            try {
                // The connection point is looked up only when no helper of any event is active.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // A distinct sink and cookie are created for this ConstraintSelecting handler.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // remove_ConstraintSelecting will compare against this stored delegate.
                sinkHelper.m_ConstraintSelectingDelegate = ConstraintSelectingDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ConstraintSelecting
        public void remove_ConstraintSelecting(XtremeReportControl._DReportControlEvents_ConstraintSelectingEventHandler ConstraintSelectingDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // When there is no helper list, the removal returns without doing anything.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers without a ConstraintSelecting delegate are skipped.
                        if ((null != sinkHelper.m_ConstraintSelectingDelegate)) {
                            if (sinkHelper.m_ConstraintSelectingDelegate.Equals(ConstraintSelectingDelegate)) {
                                // The match leaves the list, and its connection is ended right
                                // after.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: a count of 4 before removal leaves 3 helpers for other
                                // subscriptions, so the connection point stays.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // The loop ends after removing one ConstraintSelecting helper.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.OLEDragOver
        public void add_OLEDragOver(XtremeReportControl._DReportControlEvents_OLEDragOverEventHandler OLEDragOverDelegate) {
            // OLEDragOver subscriptions take the provider-wide lock like every other add_ method.
            System.Threading.Monitor.Enter(this);
            try {
                // If nothing is connected yet, Init looks up the connection point first.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // The OLEDragOver helper is advised on its own and gets its own cookie.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The OLEDragOver field is the search key used at removal.
                sinkHelper.m_OLEDragOverDelegate = OLEDragOverDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.OLEDragOver
        public void remove_OLEDragOver(XtremeReportControl._DReportControlEvents_OLEDragOverEventHandler OLEDragOverDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // No list means no OLEDragOver helper exists to remove.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The null test protects the Equals call on the OLEDragOver field.
                        if ((null != sinkHelper.m_OLEDragOverDelegate)) {
                            if (sinkHelper.m_OLEDragOverDelegate.Equals(OLEDragOverDelegate)) {
                                // The helper is removed from the list before its connection is
                                // ended.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // A count of 1 means the OLEDragOver helper was the last entry, so
                                // the connection point is released.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Duplicate OLEDragOver subscriptions are removed one per call.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.OLEDragDrop
        public void add_OLEDragDrop(XtremeReportControl._DReportControlEvents_OLEDragDropEventHandler OLEDragDropDelegate) {
            // OLEDragDrop additions are serialised by the same lock.
            System.Threading.Monitor.Enter(this);
            try {
                // On first use, or after full release, the connection point is looked up again.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // A separate connection is made for each OLEDragDrop handler.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The OLEDragDrop field lets remove_OLEDragDrop recognise this helper.
                sinkHelper.m_OLEDragDropDelegate = OLEDragDropDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.OLEDragDrop
        public void remove_OLEDragDrop(XtremeReportControl._DReportControlEvents_OLEDragDropEventHandler OLEDragDropDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // Removal is a no-op when no helpers are listed.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers with a null OLEDragDrop field are skipped.
                        if ((null != sinkHelper.m_OLEDragDropDelegate)) {
                            if (sinkHelper.m_OLEDragDropDelegate.Equals(OLEDragDropDelegate)) {
                                // The matched helper is dropped from the list before Unadvise is
                                // called.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: with OLEDragOver and OLEDragDrop each subscribed once,
                                // count is 2 here, so the connection point survives this removal.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // The loop ends after the first OLEDragDrop match.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.GetToolTipInfo
        public void add_GetToolTipInfo(XtremeReportControl._DReportControlEvents_GetToolTipInfoEventHandler GetToolTipInfoDelegate) {
            // GetToolTipInfo subscriptions share the provider's lock.
            System.Threading.Monitor.Enter(this);
            try {
                // Init runs here only when no connection point is currently held.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // This GetToolTipInfo helper gets its own registration on the connection point.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The helper is recognised at removal by its GetToolTipInfo delegate.
                sinkHelper.m_GetToolTipInfoDelegate = GetToolTipInfoDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.GetToolTipInfo
        public void remove_GetToolTipInfo(XtremeReportControl._DReportControlEvents_GetToolTipInfoEventHandler GetToolTipInfoDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // A null list means there are no subscriptions to end.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The null test skips helpers whose GetToolTipInfo field is null.
                        if ((null != sinkHelper.m_GetToolTipInfoDelegate)) {
                            if (sinkHelper.m_GetToolTipInfoDelegate.Equals(GetToolTipInfoDelegate)) {
                                // The helper is removed by its index, and its connection is ended
                                // next.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // count was 1, so this removal empties the list and releases the
                                // connection point.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Only one GetToolTipInfo helper is removed per call.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.RecordsDropped
        public void add_RecordsDropped(XtremeReportControl._DReportControlEvents_RecordsDroppedEventHandler RecordsDroppedDelegate) {
            // RecordsDropped additions are serialised by the provider-wide lock.
            System.Threading.Monitor.Enter(this);
            try {
                // When nothing is subscribed, Init runs before the RecordsDropped helper is
                // created.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Each RecordsDropped handler is connected through its own cookie.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // remove_RecordsDropped compares this field to find the helper.
                sinkHelper.m_RecordsDroppedDelegate = RecordsDroppedDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.RecordsDropped
        public void remove_RecordsDropped(XtremeReportControl._DReportControlEvents_RecordsDroppedEventHandler RecordsDroppedDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // No list means no RecordsDropped helpers, so the method returns.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Only helpers with a non-null RecordsDropped field are candidates.
                        if ((null != sinkHelper.m_RecordsDroppedDelegate)) {
                            if (sinkHelper.m_RecordsDroppedDelegate.Equals(RecordsDroppedDelegate)) {
                                // The helper is removed from the list, and then Unadvise ends its
                                // connection.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: one RecordsDropped helper alongside two DropRecords
                                // helpers gives a count of 3, so the connection point stays after
                                // this removal.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // The loop stops at the first RecordsDropped match.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.DropRecordsEx
        public void add_DropRecordsEx(XtremeReportControl._DReportControlEvents_DropRecordsExEventHandler DropRecordsExDelegate) {
            // DropRecordsEx subscriptions share the lock with all others.
            System.Threading.Monitor.Enter(this);
            try {
                // A connection point is looked up only when none is held.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // This DropRecordsEx helper is advised individually.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The DropRecordsEx field is kept separate from DropRecords, so each event has its
                // own removal.
                sinkHelper.m_DropRecordsExDelegate = DropRecordsExDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.DropRecordsEx
        public void remove_DropRecordsEx(XtremeReportControl._DReportControlEvents_DropRecordsExEventHandler DropRecordsExDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // When no helper list exists, there is nothing to remove.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers whose DropRecordsEx field is null are skipped.
                        if ((null != sinkHelper.m_DropRecordsExDelegate)) {
                            if (sinkHelper.m_DropRecordsExDelegate.Equals(DropRecordsExDelegate)) {
                                // The match is removed from the list by index.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // A count of 1 means no helper of any event remains after this
                                // one, so the connection point is released.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // One DropRecordsEx subscription ends per call.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.FocusChanging
        public void add_FocusChanging(XtremeReportControl._DReportControlEvents_FocusChangingEventHandler FocusChangingDelegate) {
            // FocusChanging subscriptions are serialised through the shared lock.
            System.Threading.Monitor.Enter(this);
            try {
                // The first subscription after a full release runs Init again.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // The connection point gives this FocusChanging helper its own cookie.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The FocusChanging field identifies the helper at removal.
                sinkHelper.m_FocusChangingDelegate = FocusChangingDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.FocusChanging
        public void remove_FocusChanging(XtremeReportControl._DReportControlEvents_FocusChangingEventHandler FocusChangingDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // A null list leaves nothing to search.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers with a null FocusChanging field are skipped.
                        if ((null != sinkHelper.m_FocusChangingDelegate)) {
                            if (sinkHelper.m_FocusChangingDelegate.Equals(FocusChangingDelegate)) {
                                // The helper is removed from the list before its connection is
                                // ended.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: FocusChanging and FocusChangingV each subscribed once
                                // give a count of 2, so this removal keeps the connection point.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // The loop ends at the first FocusChanging match.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.FocusChangingV
        public void add_FocusChangingV(XtremeReportControl._DReportControlEvents_FocusChangingVEventHandler FocusChangingVDelegate) {
            // FocusChangingV additions take the same lock as every other add_ method.
            System.Threading.Monitor.Enter(this);
            try {
                // Init runs when no connection point is currently held.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // A separate sink registration is made for this FocusChangingV handler.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The FocusChangingV field is what remove_FocusChangingV compares.
                sinkHelper.m_FocusChangingVDelegate = FocusChangingVDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.FocusChangingV
        public void remove_FocusChangingV(XtremeReportControl._DReportControlEvents_FocusChangingVEventHandler FocusChangingVDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // Nothing is subscribed when the list is null, so the method returns.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers without a FocusChangingV delegate are passed over.
                        if ((null != sinkHelper.m_FocusChangingVDelegate)) {
                            if (sinkHelper.m_FocusChangingVDelegate.Equals(FocusChangingVDelegate)) {
                                // The matched helper leaves the list before Unadvise.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // A count of 1 means the list is now empty, so the connection
                                // point is released.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // One FocusChangingV helper is removed per call.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.DragDropCompleted
        public void add_DragDropCompleted(XtremeReportControl._DReportControlEvents_DragDropCompletedEventHandler DragDropCompletedDelegate) {
            // DragDropCompleted subscriptions share the provider-wide lock.
            System.Threading.Monitor.Enter(this);
            try {
                // If no connection point is held, Init obtains one before this helper is advised.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Each DragDropCompleted handler receives its own cookie.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // This field lets remove_DragDropCompleted find the helper.
                sinkHelper.m_DragDropCompletedDelegate = DragDropCompletedDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.DragDropCompleted
        public void remove_DragDropCompleted(XtremeReportControl._DReportControlEvents_DragDropCompletedEventHandler DragDropCompletedDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // Removing with no list present does nothing.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers with a null DragDropCompleted field are skipped.
                        if ((null != sinkHelper.m_DragDropCompletedDelegate)) {
                            if (sinkHelper.m_DragDropCompletedDelegate.Equals(DragDropCompletedDelegate)) {
                                // The helper is removed from the list by index, then unadvised.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: a single remaining DragDropCompleted helper gives a
                                // count of 1, so the connection point and the list are both
                                // dropped.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Only the first equal DragDropCompleted helper is removed.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.BeginEdit
        public void add_BeginEdit(XtremeReportControl._DReportControlEvents_BeginEditEventHandler BeginEditDelegate) {
            // BeginEdit subscriptions are serialised by the shared lock.
            System.Threading.Monitor.Enter(this);
            try {
                // The connection point is looked up only when no helper is active.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // This BeginEdit helper gets a separate connection and cookie.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The BeginEdit field is the search key for remove_BeginEdit.
                sinkHelper.m_BeginEditDelegate = BeginEditDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.BeginEdit
        public void remove_BeginEdit(XtremeReportControl._DReportControlEvents_BeginEditEventHandler BeginEditDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // A null list means no BeginEdit helpers exist.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers with a null BeginEdit field are not compared.
                        if ((null != sinkHelper.m_BeginEditDelegate)) {
                            if (sinkHelper.m_BeginEditDelegate.Equals(BeginEditDelegate)) {
                                // The helper is removed from the shared list before its connection
                                // is ended.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // A count of 1 means this BeginEdit helper was the last of all
                                // events, so the connection point is released.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // The loop ends after one BeginEdit removal.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.InplaceEditChanging
        public void add_InplaceEditChanging(XtremeReportControl._DReportControlEvents_InplaceEditChangingEventHandler InplaceEditChangingDelegate) {
            // InplaceEditChanging additions take the provider-wide lock.
            System.Threading.Monitor.Enter(this);
            try {
                // Init runs only when no connection point is held.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Each InplaceEditChanging handler is advised separately.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The InplaceEditChanging field identifies this helper at removal.
                sinkHelper.m_InplaceEditChangingDelegate = InplaceEditChangingDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.InplaceEditChanging
        public void remove_InplaceEditChanging(XtremeReportControl._DReportControlEvents_InplaceEditChangingEventHandler InplaceEditChangingDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // No list means there is nothing to remove.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers without an InplaceEditChanging delegate are skipped.
                        if ((null != sinkHelper.m_InplaceEditChangingDelegate)) {
                            if (sinkHelper.m_InplaceEditChangingDelegate.Equals(InplaceEditChangingDelegate)) {
                                // The matched helper is removed by index before Unadvise.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: with InplaceEditChanging and InplaceEditChangingV
                                // subscribed once each, count is 2 on the first removal, and the
                                // connection point stays.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // One InplaceEditChanging helper is removed per call.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.InplaceEditChangingV
        public void add_InplaceEditChangingV(XtremeReportControl._DReportControlEvents_InplaceEditChangingVEventHandler InplaceEditChangingVDelegate) {
            // InplaceEditChangingV subscriptions share the lock with every other event.
            System.Threading.Monitor.Enter(this);
            try {
                // When nothing is subscribed, Init sets up the connection point and the list.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // This InplaceEditChangingV helper gets its own cookie.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The InplaceEditChangingV field is kept separate from InplaceEditChanging.
                sinkHelper.m_InplaceEditChangingVDelegate = InplaceEditChangingVDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.InplaceEditChangingV
        public void remove_InplaceEditChangingV(XtremeReportControl._DReportControlEvents_InplaceEditChangingVEventHandler InplaceEditChangingVDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // Removal does nothing when the list is null.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers whose InplaceEditChangingV field is null are skipped.
                        if ((null != sinkHelper.m_InplaceEditChangingVDelegate)) {
                            if (sinkHelper.m_InplaceEditChangingVDelegate.Equals(InplaceEditChangingVDelegate)) {
                                // The helper is removed from the list, then unadvised.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // A count of 1 means the list is now empty, which releases the
                                // connection point.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Only the first matching InplaceEditChangingV helper is removed.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.MeasurePreviewItem
        public void add_MeasurePreviewItem(XtremeReportControl._DReportControlEvents_MeasurePreviewItemEventHandler MeasurePreviewItemDelegate) {
            // MeasurePreviewItem additions are serialised by the provider-wide lock.
            System.Threading.Monitor.Enter(this);
            try {
                // Init runs if no connection point is held.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // This MeasurePreviewItem helper is connected individually.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The MeasurePreviewItem field is what the removal compares.
                sinkHelper.m_MeasurePreviewItemDelegate = MeasurePreviewItemDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.MeasurePreviewItem
        public void remove_MeasurePreviewItem(XtremeReportControl._DReportControlEvents_MeasurePreviewItemEventHandler MeasurePreviewItemDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // No helpers are listed, so there is nothing to remove.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers with a null MeasurePreviewItem field are skipped.
                        if ((null != sinkHelper.m_MeasurePreviewItemDelegate)) {
                            if (sinkHelper.m_MeasurePreviewItemDelegate.Equals(MeasurePreviewItemDelegate)) {
                                // The helper leaves the list before its connection is ended.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: if MeasurePreviewItem is the only subscription, count
                                // is 1, and the connection point is released after Unadvise.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // One MeasurePreviewItem subscription ends per call.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.MeasurePreviewItemV
        public void add_MeasurePreviewItemV(XtremeReportControl._DReportControlEvents_MeasurePreviewItemVEventHandler MeasurePreviewItemVDelegate) {
            // MeasurePreviewItemV subscriptions take the shared lock.
            System.Threading.Monitor.Enter(this);
            try {
                // Init is called when no connection point is currently held.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // This MeasurePreviewItemV helper gets its own sink registration.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The MeasurePreviewItemV field identifies this helper to
                // remove_MeasurePreviewItemV.
                sinkHelper.m_MeasurePreviewItemVDelegate = MeasurePreviewItemVDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.MeasurePreviewItemV
        public void remove_MeasurePreviewItemV(XtremeReportControl._DReportControlEvents_MeasurePreviewItemVEventHandler MeasurePreviewItemVDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // A null list means there is nothing to disconnect.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers without a MeasurePreviewItemV delegate are not compared.
                        if ((null != sinkHelper.m_MeasurePreviewItemVDelegate)) {
                            if (sinkHelper.m_MeasurePreviewItemVDelegate.Equals(MeasurePreviewItemVDelegate)) {
                                // The matched helper is removed by index.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // A count of 1 means this was the final helper, so the connection
                                // point is released.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // The loop stops after one MeasurePreviewItemV removal.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.DragOverRecords
        public void add_DragOverRecords(XtremeReportControl._DReportControlEvents_DragOverRecordsEventHandler DragOverRecordsDelegate) {
            // DragOverRecords additions are serialised by the same lock as all others.
            System.Threading.Monitor.Enter(this);
            try {
                // The connection point is looked up only when none is held.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Each DragOverRecords handler gets its own cookie.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The DragOverRecords field is the key for removal.
                sinkHelper.m_DragOverRecordsDelegate = DragOverRecordsDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.DragOverRecords
        public void remove_DragOverRecords(XtremeReportControl._DReportControlEvents_DragOverRecordsEventHandler DragOverRecordsDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // There is nothing to remove when the list is null.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers with a null DragOverRecords field are skipped.
                        if ((null != sinkHelper.m_DragOverRecordsDelegate)) {
                            if (sinkHelper.m_DragOverRecordsDelegate.Equals(DragOverRecordsDelegate)) {
                                // The helper is removed from the list, then its connection is
                                // ended.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: a count of 2, with DragOverRecords and DropRecords each
                                // subscribed once, keeps the connection point after this removal.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // One DragOverRecords helper is removed per call.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ColumnWidthChanged
        public void add_ColumnWidthChanged(XtremeReportControl._DReportControlEvents_ColumnWidthChangedEventHandler ColumnWidthChangedDelegate) {
            // ColumnWidthChanged subscriptions share the provider-wide lock.
            System.Threading.Monitor.Enter(this);
            try {
                // Init runs when no connection point is held, including after a full release.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // This ColumnWidthChanged helper is advised individually.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The ColumnWidthChanged field identifies the helper at removal.
                sinkHelper.m_ColumnWidthChangedDelegate = ColumnWidthChangedDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ColumnWidthChanged
        public void remove_ColumnWidthChanged(XtremeReportControl._DReportControlEvents_ColumnWidthChangedEventHandler ColumnWidthChangedDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // Removing with no list present does nothing.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers with a null ColumnWidthChanged field are skipped.
                        if ((null != sinkHelper.m_ColumnWidthChangedDelegate)) {
                            if (sinkHelper.m_ColumnWidthChangedDelegate.Equals(ColumnWidthChangedDelegate)) {
                                // The match leaves the list before Unadvise is called.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // A count of 1 means no helper of any event remains after this
                                // one.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Only the first equal ColumnWidthChanged helper is removed.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.GroupOrderChanged
        public void add_GroupOrderChanged(XtremeReportControl._DReportControlEvents_GroupOrderChangedEventHandler GroupOrderChangedDelegate) {
            // GroupOrderChanged additions take the shared lock.
            System.Threading.Monitor.Enter(this);
            try {
                // The first subscription with nothing else connected runs Init.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Each GroupOrderChanged handler gets its own connection and cookie.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The GroupOrderChanged field is separate from GroupOrderChangedEx.
                sinkHelper.m_GroupOrderChangedDelegate = GroupOrderChangedDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.GroupOrderChanged
        public void remove_GroupOrderChanged(XtremeReportControl._DReportControlEvents_GroupOrderChangedEventHandler GroupOrderChangedDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // A null list means no subscriptions exist.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers without a GroupOrderChanged delegate are skipped.
                        if ((null != sinkHelper.m_GroupOrderChangedDelegate)) {
                            if (sinkHelper.m_GroupOrderChangedDelegate.Equals(GroupOrderChangedDelegate)) {
                                // The helper is removed by index before Unadvise.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: with GroupOrderChanged and GroupOrderChangedEx
                                // subscribed once each, count is 2 here, and the connection point
                                // remains.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // The loop ends after one GroupOrderChanged removal.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.GroupOrderChangedEx
        public void add_GroupOrderChangedEx(XtremeReportControl._DReportControlEvents_GroupOrderChangedExEventHandler GroupOrderChangedExDelegate) {
            // GroupOrderChangedEx subscriptions are serialised by the provider-wide lock.
            System.Threading.Monitor.Enter(this);
            try {
                // Init runs only when no connection point is held.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // This GroupOrderChangedEx helper gets its own cookie.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The GroupOrderChangedEx field is the key for remove_GroupOrderChangedEx.
                sinkHelper.m_GroupOrderChangedExDelegate = GroupOrderChangedExDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.GroupOrderChangedEx
        public void remove_GroupOrderChangedEx(XtremeReportControl._DReportControlEvents_GroupOrderChangedExEventHandler GroupOrderChangedExDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // There is nothing to remove when the list is null.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers with a null GroupOrderChangedEx field are skipped.
                        if ((null != sinkHelper.m_GroupOrderChangedExDelegate)) {
                            if (sinkHelper.m_GroupOrderChangedExDelegate.Equals(GroupOrderChangedExDelegate)) {
                                // The matched helper leaves the list, then it is unadvised.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // A count of 1 means this was the last helper of any event, so the
                                // connection point is released.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Only one GroupOrderChangedEx helper is removed per call.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ItemButtonClick
        public void add_ItemButtonClick(XtremeReportControl._DReportControlEvents_ItemButtonClickEventHandler ItemButtonClickDelegate) {
            // ItemButtonClick additions share the lock with every other event.
            System.Threading.Monitor.Enter(this);
            try {
                // Init runs when no connection point is currently held.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = new XtremeReportControl._DReportControlEvents_SinkHelper();
                int cookie;
                // Each ItemButtonClick handler is advised on its own.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The ItemButtonClick field identifies this helper at removal.
                sinkHelper.m_ItemButtonClickDelegate = ItemButtonClickDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Implementation of _DReportControlEvents.ItemButtonClick
        public void remove_ItemButtonClick(XtremeReportControl._DReportControlEvents_ItemButtonClickEventHandler ItemButtonClickDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // With no list, there is nothing to remove.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        XtremeReportControl._DReportControlEvents_SinkHelper sinkHelper = ((XtremeReportControl._DReportControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers without an ItemButtonClick delegate are skipped.
                        if ((null != sinkHelper.m_ItemButtonClickDelegate)) {
                            if (sinkHelper.m_ItemButtonClickDelegate.Equals(ItemButtonClickDelegate)) {
                                // The helper is removed from the list by index, then unadvised.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: a lone ItemButtonClick helper gives a count of 1, so
                                // both the connection point and the list are cleared after
                                // Unadvise.
                                if ((1 == count)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // The loop ends after the first ItemButtonClick match.
                                break;
                            }
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Summary:
        //     Initializes new instance of _DReportControlEvents_EventProvider
        public _DReportControlEvents_EventProvider(object controlObject) {
            // Only the container is stored here. The connection point is looked up later, on the
            // first add. A null controlObject casts to null, and the failure then shows up only
            // when Init calls FindConnectionPoint. An object that does not implement the interface
            // makes this cast throw InvalidCastException right away.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(controlObject));
        }
        
        // Summary:
        //     Revokes all event connections on object finalized
        public void Dispose() {
            // Calls the finalizer logic directly, so this cleanup runs now rather than when the
            // garbage collector gets to this object.
            this.Finalize();
            // SuppressFinalize stops the garbage collector from calling the finalizer again, so
            // the cleanup above runs only once for this object.
            System.GC.SuppressFinalize(this);
        }
    }
}
