/*
 * Forwards COM connection-point events from a print server object and a printer object to managed
 * delegates, and declares two dual COM interfaces for print jobs. Each event provider wraps an
 * object cast to IConnectionPointContainer. The first handler added looks up the connection point
 * and creates a list. Every add then creates a fresh sink helper, advises it on the connection
 * point, stores the returned cookie and the one delegate, and keeps the helper in the list. When
 * the source calls a sink method, the helper forwards the arguments to its delegate if that
 * delegate is set. Removal finds the first helper whose delegate equals the handler and unadvises
 * it by cookie; when that was the last helper, the provider releases the connection point and
 * clears both fields, so the next add starts over, with every add and remove locking on the
 * provider instance.
 */
namespace DriverAutomationLibrary
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;

    /// <summary>
    /// Sink object that the event source calls back through the event interface. ClassInterface
    /// None exposes only the implemented interface to COM, and FHidden keeps the type out of
    /// type-library browsing.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _IPrintServerEvents_SinkHelper : _IPrintServerEvents
    {
        /// <summary>
        /// Invoked by OnPrinterNew. The provider assigns it only after Advise has returned, and
        /// while it is null the callback does nothing.
        /// </summary>
        public _IPrintServerEvents_OnPrinterNewEventHandler m_OnPrinterNewDelegate;
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this sink. The provider passes it back to
        /// Unadvise when the matching handler is removed, so it must stay unchanged after it is
        /// set.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Called by the event source with the server object and the driver name, which are passed
        /// to the delegate unchanged.
        /// </summary>
        public void OnPrinterNew(PrintServer argPrintServer, string argDriverName)
        {
            // An event that arrives between Advise and the delegate assignment finds this field
            // null and is dropped rather than throwing.
            if (this.m_OnPrinterNewDelegate != null)
            {
                this.m_OnPrinterNewDelegate(argPrintServer, argDriverName);
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly, such as the provider, creates sinks. A new sink
        /// has cookie 0 and no delegate until the provider fills both in.
        /// </summary>
        internal _IPrintServerEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnPrinterNewDelegate = null;
        }
    }

    internal sealed partial class _IPrintServerEvents_EventProvider : _IPrintServerEvents_Event, IDisposable
    {
        /// <summary>
        /// Holds one helper per successful add, in the order they were added. It is null before the
        /// first add and again after the last removal, and both remove and the lazy Init depend on
        /// that.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Cached connection point. A null value means Init must run before the next Advise; remove
        /// sets it back to null together with the list.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Set once by the constructor and read only by Init, so the same source can be queried
        /// again after every handler has been removed.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Looks up the connection point and starts an empty helper list. The add method calls it
        /// lazily whenever m_ConnectionPoint is null: on the first add, and again after the last
        /// handler was removed.
        /// </summary>
        private void Init()
        {
            IConnectionPoint ppCP = null;
            // The interface identifier is built from a fixed 16-byte array and passed by ref, as
            // FindConnectionPoint requires.
            Guid riid = new Guid(new byte[] { 9, 0x3a, 0xf6, 0xa7, 0x91, 0x5b, 0x53, 70, 0xba, 0x40, 0xfd, 3, 0x79, 0x67, 0xad, 0xaf });
            // A failing HRESULT surfaces as an exception through this ComTypes declaration. In
            // that case neither field below is set, and the calling add leaves the provider
            // unchanged.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out ppCP);
            this.m_ConnectionPoint = (IConnectionPoint) ppCP;
            // A fresh list replaces the old one only while the connection point is null. Remove
            // nulls both fields at the same time, so no advised helper is dropped here.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Adds one subscription. Each call advises a new sink, so adding the same handler twice
        /// gives two cookies and two invocations for each event.
        /// </summary>
        public void add_OnPrinterNew(_IPrintServerEvents_OnPrinterNewEventHandler handler)
        {
            // Locks on the provider instance, so concurrent add and remove calls see the list and
            // the connection point in a consistent state.
            Monitor.Enter(this);
            try
            {
                int num2;
                if (this.m_ConnectionPoint == null)
                {
                    // Runs on the first add, and on the first add after the previous last removal
                    // released the connection point.
                    this.Init();
                }
                _IPrintServerEvents_SinkHelper helper = new _IPrintServerEvents_SinkHelper();
                // Registers the sink with the source. From this point the source may call
                // OnPrinterNew, which ignores the call until the delegate is stored two lines
                // below.
                this.m_ConnectionPoint.Advise(helper, out num2);
                // The cookie is kept on the helper itself, because remove finds the helper by
                // delegate and then needs the cookie to unadvise.
                helper.m_dwCookie = num2;
                helper.m_OnPrinterNewDelegate = handler;
                // Added only after Advise has succeeded. If Advise throws, the helper is never
                // listed, and the finally block still releases the lock.
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes at most one subscription: the first helper, in add order, whose delegate equals
        /// the handler. Delegate.Equals matches an equal delegate with the same target and method,
        /// not only the same instance, and a handler that matches nothing leaves all state
        /// unchanged.
        /// </summary>
        public void remove_OnPrinterNew(_IPrintServerEvents_OnPrinterNewEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                // Null when nothing was ever added or every handler was removed; the call is then
                // a no-op.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Count is read before any removal. This stays correct because the loop breaks
                    // right after the one RemoveAt.
                    int count = this.m_aEventSinkHelpers.Count;
                    int num2 = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _IPrintServerEvents_SinkHelper helper = (_IPrintServerEvents_SinkHelper) this.m_aEventSinkHelpers[num2];
                            // A helper whose delegate was added as null never matches here, so it
                            // stays advised.
                            if ((helper.m_OnPrinterNewDelegate != null) && helper.m_OnPrinterNewDelegate.Equals(handler))
                            {
                                // The helper leaves the list before Unadvise is called. If
                                // Unadvise throws, the exception passes through the finally block
                                // with the helper already gone from the list.
                                this.m_aEventSinkHelpers.RemoveAt(num2);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Count is the size before the removal, so count <= 1 means the
                                // list is now empty. Example: one helper, so count is 1; after
                                // RemoveAt nothing is left and the connection point is released.
                                if (count <= 1)
                                {
                                    // Releases the connection point reference and nulls both
                                    // fields, which makes the next add run Init again.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Stops at the first match, so a handler added twice needs two
                                // remove calls.
                                break;
                            }
                            num2++;
                        }
                        while (num2 < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The cast throws if the object does not implement IConnectionPointContainer. Nothing is
        /// looked up or advised until the first add.
        /// </summary>
        public _IPrintServerEvents_EventProvider(object ConnectionPointContainer_)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer) ConnectionPointContainer_;
        }

        /// <summary>
        /// Runs the finalizer logic directly, then suppresses finalization so the garbage collector
        /// does not run it a second time.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Sink for the nine printer callbacks. Each instance created by the provider gets exactly one
    /// delegate set, so for any event only the sinks added for that event forward it, and the rest
    /// return at their null checks.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IPrinterEvents_SinkHelper : _IPrinterEvents
    {
        /// <summary>
        /// Each of these nine fields serves one callback below. The provider's add method for an
        /// event fills only that event's field on the new sink.
        /// </summary>
        public _IPrinterEvents_OnPrinterCommentChangedEventHandler m_OnPrinterCommentChangedDelegate;
        public _IPrinterEvents_OnPrinterDeletedEventHandler m_OnPrinterDeletedDelegate;
        public _IPrinterEvents_OnPrinterEventsDiscardedEventHandler m_OnPrinterEventsDiscardedDelegate;
        /// <summary>
        /// The changed field is delivered as a raw int and forwarded without interpretation.
        /// </summary>
        public _IPrinterEvents_OnPrinterFieldChangedEventHandler m_OnPrinterFieldChangedDelegate;
        public _IPrinterEvents_OnPrinterLocationChangedEventHandler m_OnPrinterLocationChangedDelegate;
        public _IPrinterEvents_OnPrinterNameChangedEventHandler m_OnPrinterNameChangedDelegate;
        public _IPrinterEvents_OnPrinterPortNameChangedEventHandler m_OnPrinterPortNameChangedDelegate;
        public _IPrinterEvents_OnPrinterShareNameChangedEventHandler m_OnPrinterShareNameChangedDelegate;
        /// <summary>
        /// The status value is passed through as the PrinterStatus enumeration, unchanged.
        /// </summary>
        public _IPrinterEvents_OnPrinterStatusChangedEventHandler m_OnPrinterStatusChangedDelegate;
        /// <summary>
        /// Cookie from Advise, read back by the provider's remove methods for Unadvise.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Forwards the printer and its new comment text.
        /// </summary>
        public void OnPrinterCommentChanged(Printer argPrinter, string argComment)
        {
            if (this.m_OnPrinterCommentChangedDelegate != null)
            {
                this.m_OnPrinterCommentChangedDelegate(argPrinter, argComment);
            }
        }

        /// <summary>
        /// Forwards the printer object together with the name string the source supplies.
        /// </summary>
        public void OnPrinterDeleted(Printer argPrinter, string argPrinterName)
        {
            if (this.m_OnPrinterDeletedDelegate != null)
            {
                this.m_OnPrinterDeletedDelegate(argPrinter, argPrinterName);
            }
        }

        /// <summary>
        /// Takes only the printer. The event carries no further data, so the delegate receives just
        /// that argument.
        /// </summary>
        public void OnPrinterEventsDiscarded(Printer argPrinter)
        {
            if (this.m_OnPrinterEventsDiscardedDelegate != null)
            {
                this.m_OnPrinterEventsDiscardedDelegate(argPrinter);
            }
        }

        /// <summary>
        /// The int field code is handed through as-is, with no check of its range.
        /// </summary>
        public void OnPrinterFieldChanged(Printer argPrinter, int argField)
        {
            if (this.m_OnPrinterFieldChangedDelegate != null)
            {
                this.m_OnPrinterFieldChangedDelegate(argPrinter, argField);
            }
        }

        /// <summary>
        /// Forwards the printer and the location string.
        /// </summary>
        public void OnPrinterLocationChanged(Printer argPrinter, string argLocation)
        {
            if (this.m_OnPrinterLocationChangedDelegate != null)
            {
                this.m_OnPrinterLocationChangedDelegate(argPrinter, argLocation);
            }
        }

        /// <summary>
        /// Argument order is old name, then new name, matching the delegate's parameter order.
        /// </summary>
        public void OnPrinterNameChanged(Printer argPrinter, string argOldName, string argNewName)
        {
            if (this.m_OnPrinterNameChangedDelegate != null)
            {
                this.m_OnPrinterNameChangedDelegate(argPrinter, argOldName, argNewName);
            }
        }

        /// <summary>
        /// Forwards the printer and the port name.
        /// </summary>
        public void OnPrinterPortNameChanged(Printer argPrinter, string argPortName)
        {
            if (this.m_OnPrinterPortNameChangedDelegate != null)
            {
                this.m_OnPrinterPortNameChangedDelegate(argPrinter, argPortName);
            }
        }

        /// <summary>
        /// Forwards the printer and the share name.
        /// </summary>
        public void OnPrinterShareNameChanged(Printer argPrinter, string argShareName)
        {
            if (this.m_OnPrinterShareNameChangedDelegate != null)
            {
                this.m_OnPrinterShareNameChangedDelegate(argPrinter, argShareName);
            }
        }

        /// <summary>
        /// Forwards the printer and its status value.
        /// </summary>
        public void OnPrinterStatusChanged(Printer argPrinter, PrinterStatus argStatus)
        {
            if (this.m_OnPrinterStatusChangedDelegate != null)
            {
                this.m_OnPrinterStatusChangedDelegate(argPrinter, argStatus);
            }
        }

        /// <summary>
        /// Internal constructor. It starts with cookie 0 and all nine delegates null, so until the
        /// provider assigns one, every callback on this sink is a no-op.
        /// </summary>
        internal _IPrinterEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnPrinterNameChangedDelegate = null;
            this.m_OnPrinterShareNameChangedDelegate = null;
            this.m_OnPrinterPortNameChangedDelegate = null;
            this.m_OnPrinterCommentChangedDelegate = null;
            this.m_OnPrinterLocationChangedDelegate = null;
            this.m_OnPrinterStatusChangedDelegate = null;
            this.m_OnPrinterDeletedDelegate = null;
            this.m_OnPrinterFieldChangedDelegate = null;
            this.m_OnPrinterEventsDiscardedDelegate = null;
        }
    }

    internal sealed partial class _IPrinterEvents_EventProvider : _IPrinterEvents_Event, IDisposable
    {
        /// <summary>
        /// One list shared by all nine events. A helper for any event counts toward the emptiness
        /// test in every remove method.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// One connection point serves all nine events. It is released only when the last helper of
        /// any kind is removed.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Read only by Init.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Same lazy lookup as the print server provider, here for the printer event interface. Any
        /// add method calls it when m_ConnectionPoint is null.
        /// </summary>
        private void Init()
        {
            IConnectionPoint ppCP = null;
            // Fixed 16-byte interface identifier for the connection point lookup.
            Guid riid = new Guid(new byte[] { 160, 250, 0x28, 0x93, 0xb0, 0x2d, 0x2c, 0x40, 0xa4, 0x6a, 0x98, 150, 0xdb, 0x35, 130, 0x17 });
            // A failure throws before either field is assigned, so the provider stays
            // uninitialized.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out ppCP);
            this.m_ConnectionPoint = (IConnectionPoint) ppCP;
            // Starts a fresh list; this runs only while the connection point is null, so no
            // advised helper is replaced.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Creates and advises a new sink whose only set delegate is the comment handler. The sink
        /// still receives every printer callback, and all but OnPrinterCommentChanged return at
        /// their null checks.
        /// </summary>
        public void add_OnPrinterCommentChanged(_IPrinterEvents_OnPrinterCommentChangedEventHandler handler)
        {
            // Same instance lock used by every add and remove method of this provider.
            Monitor.Enter(this);
            try
            {
                int num2;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IPrinterEvents_SinkHelper helper = new _IPrinterEvents_SinkHelper();
                // Once advised, the sink can be called before the next two lines run; such calls
                // are ignored.
                this.m_ConnectionPoint.Advise(helper, out num2);
                helper.m_dwCookie = num2;
                helper.m_OnPrinterCommentChangedDelegate = handler;
                // The list is appended only after Advise succeeds.
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as the other add methods, but the handler goes into
        /// m_OnPrinterDeletedDelegate.
        /// </summary>
        public void add_OnPrinterDeleted(_IPrinterEvents_OnPrinterDeletedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                int num2;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IPrinterEvents_SinkHelper helper = new _IPrinterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out num2);
                helper.m_dwCookie = num2;
                // Only the deleted-event field is set, so this sink forwards nothing else.
                helper.m_OnPrinterDeletedDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes a handler that receives only the printer argument.
        /// </summary>
        public void add_OnPrinterEventsDiscarded(_IPrinterEvents_OnPrinterEventsDiscardedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                int num2;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IPrinterEvents_SinkHelper helper = new _IPrinterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out num2);
                helper.m_dwCookie = num2;
                helper.m_OnPrinterEventsDiscardedDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes a handler that receives the raw int field code.
        /// </summary>
        public void add_OnPrinterFieldChanged(_IPrinterEvents_OnPrinterFieldChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                int num2;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IPrinterEvents_SinkHelper helper = new _IPrinterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out num2);
                helper.m_dwCookie = num2;
                helper.m_OnPrinterFieldChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same sequence as the other add methods: Init if needed, Advise, store the cookie, store
        /// the delegate, then add to the list.
        /// </summary>
        public void add_OnPrinterLocationChanged(_IPrinterEvents_OnPrinterLocationChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                int num2;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IPrinterEvents_SinkHelper helper = new _IPrinterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out num2);
                helper.m_dwCookie = num2;
                helper.m_OnPrinterLocationChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes a handler that receives both the old and the new name.
        /// </summary>
        public void add_OnPrinterNameChanged(_IPrinterEvents_OnPrinterNameChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                int num2;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IPrinterEvents_SinkHelper helper = new _IPrinterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out num2);
                helper.m_dwCookie = num2;
                helper.m_OnPrinterNameChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the handler in the port-name field of a fresh sink.
        /// </summary>
        public void add_OnPrinterPortNameChanged(_IPrinterEvents_OnPrinterPortNameChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                int num2;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IPrinterEvents_SinkHelper helper = new _IPrinterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out num2);
                helper.m_dwCookie = num2;
                helper.m_OnPrinterPortNameChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the handler in the share-name field of a fresh sink.
        /// </summary>
        public void add_OnPrinterShareNameChanged(_IPrinterEvents_OnPrinterShareNameChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                int num2;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IPrinterEvents_SinkHelper helper = new _IPrinterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out num2);
                helper.m_dwCookie = num2;
                helper.m_OnPrinterShareNameChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the handler in the status field of a fresh sink.
        /// </summary>
        public void add_OnPrinterStatusChanged(_IPrinterEvents_OnPrinterStatusChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                int num2;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IPrinterEvents_SinkHelper helper = new _IPrinterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out num2);
                helper.m_dwCookie = num2;
                helper.m_OnPrinterStatusChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first helper whose comment delegate equals the handler. Helpers added for
        /// other events have this field null and are skipped.
        /// </summary>
        public void remove_OnPrinterCommentChanged(_IPrinterEvents_OnPrinterCommentChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // Read before removal; the break after RemoveAt keeps this index range valid.
                    int count = this.m_aEventSinkHelpers.Count;
                    int num2 = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _IPrinterEvents_SinkHelper helper = (_IPrinterEvents_SinkHelper) this.m_aEventSinkHelpers[num2];
                            if ((helper.m_OnPrinterCommentChangedDelegate != null) && helper.m_OnPrinterCommentChangedDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(num2);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Because the list mixes all events, this is true only when no
                                // handler of any event remains. Example: one comment handler plus
                                // one status handler gives count 2, so removing the comment
                                // handler keeps the connection point.
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Only one matching subscription is removed per call.
                                break;
                            }
                            num2++;
                        }
                        while (num2 < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Looks up helpers by their deleted-event delegate only.
        /// </summary>
        public void remove_OnPrinterDeleted(_IPrinterEvents_OnPrinterDeletedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int num2 = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _IPrinterEvents_SinkHelper helper = (_IPrinterEvents_SinkHelper) this.m_aEventSinkHelpers[num2];
                            if ((helper.m_OnPrinterDeletedDelegate != null) && helper.m_OnPrinterDeletedDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(num2);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            num2++;
                        }
                        while (num2 < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Looks up helpers by their events-discarded delegate only.
        /// </summary>
        public void remove_OnPrinterEventsDiscarded(_IPrinterEvents_OnPrinterEventsDiscardedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int num2 = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _IPrinterEvents_SinkHelper helper = (_IPrinterEvents_SinkHelper) this.m_aEventSinkHelpers[num2];
                            if ((helper.m_OnPrinterEventsDiscardedDelegate != null) && helper.m_OnPrinterEventsDiscardedDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(num2);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            num2++;
                        }
                        while (num2 < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Looks up helpers by their field-changed delegate only.
        /// </summary>
        public void remove_OnPrinterFieldChanged(_IPrinterEvents_OnPrinterFieldChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int num2 = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _IPrinterEvents_SinkHelper helper = (_IPrinterEvents_SinkHelper) this.m_aEventSinkHelpers[num2];
                            if ((helper.m_OnPrinterFieldChangedDelegate != null) && helper.m_OnPrinterFieldChangedDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(num2);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            num2++;
                        }
                        while (num2 < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Looks up helpers by their location-changed delegate only.
        /// </summary>
        public void remove_OnPrinterLocationChanged(_IPrinterEvents_OnPrinterLocationChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int num2 = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _IPrinterEvents_SinkHelper helper = (_IPrinterEvents_SinkHelper) this.m_aEventSinkHelpers[num2];
                            if ((helper.m_OnPrinterLocationChangedDelegate != null) && helper.m_OnPrinterLocationChangedDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(num2);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            num2++;
                        }
                        while (num2 < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Looks up helpers by their name-changed delegate only.
        /// </summary>
        public void remove_OnPrinterNameChanged(_IPrinterEvents_OnPrinterNameChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int num2 = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _IPrinterEvents_SinkHelper helper = (_IPrinterEvents_SinkHelper) this.m_aEventSinkHelpers[num2];
                            if ((helper.m_OnPrinterNameChangedDelegate != null) && helper.m_OnPrinterNameChangedDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(num2);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    // Release and nulling here make the next add of any printer
                                    // event call Init again.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            num2++;
                        }
                        while (num2 < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Looks up helpers by their port-name delegate only.
        /// </summary>
        public void remove_OnPrinterPortNameChanged(_IPrinterEvents_OnPrinterPortNameChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int num2 = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _IPrinterEvents_SinkHelper helper = (_IPrinterEvents_SinkHelper) this.m_aEventSinkHelpers[num2];
                            if ((helper.m_OnPrinterPortNameChangedDelegate != null) && helper.m_OnPrinterPortNameChangedDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(num2);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            num2++;
                        }
                        while (num2 < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Looks up helpers by their share-name delegate only.
        /// </summary>
        public void remove_OnPrinterShareNameChanged(_IPrinterEvents_OnPrinterShareNameChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int num2 = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _IPrinterEvents_SinkHelper helper = (_IPrinterEvents_SinkHelper) this.m_aEventSinkHelpers[num2];
                            if ((helper.m_OnPrinterShareNameChangedDelegate != null) && helper.m_OnPrinterShareNameChangedDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(num2);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            num2++;
                        }
                        while (num2 < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Looks up helpers by their status delegate only.
        /// </summary>
        public void remove_OnPrinterStatusChanged(_IPrinterEvents_OnPrinterStatusChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int num2 = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _IPrinterEvents_SinkHelper helper = (_IPrinterEvents_SinkHelper) this.m_aEventSinkHelpers[num2];
                            if ((helper.m_OnPrinterStatusChangedDelegate != null) && helper.m_OnPrinterStatusChangedDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(num2);
                                // The cookie stored at add time identifies which advise connection
                                // to end.
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            num2++;
                        }
                        while (num2 < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The cast throws unless the object implements IConnectionPointContainer; no lookup
        /// happens until the first add.
        /// </summary>
        public _IPrinterEvents_EventProvider(object ConnectionPointContainer_)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer) ConnectionPointContainer_;
        }

        /// <summary>
        /// Runs the finalizer logic, then suppresses the later finalizer call.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            GC.SuppressFinalize(this);
        }
    }

    [ComImport, Guid("42A97A1B-01E6-460C-AA9E-62888BCF3D17"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public partial interface IPrintJob
    {
        /// <summary>
        /// Dispatch ID 1. It receives a printer name marshaled as a BSTR and an integer job ID.
        /// </summary>
        [DispId(1)]
        void Initialize([MarshalAs(UnmanagedType.BStr), In] string argPrinterName, [In] int argJobID);
        /// <summary>
        /// The four calls below take no arguments and use dispatch IDs 11 to 14.
        /// </summary>
        [DispId(11)]
        void Cancel();
        [DispId(12)]
        void Pause();
        [DispId(13)]
        void Resume();
        [DispId(14)]
        void Restart();
    }

    [ComImport, Guid("19DA4448-2C74-4F1F-A473-03EC1F35F474"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public partial interface IPrintJobs : IEnumerable
    {
        /// <summary>
        /// Dispatch ID -4 is the standard enumeration member. The custom marshaler exposes the
        /// returned COM enumerator as an IEnumerator, so foreach works, and "new" hides
        /// IEnumerable.GetEnumerator.
        /// </summary>
        [DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// Returns a PrintJob marshaled as an interface pointer.
        /// </summary>
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PrintJob Create();
        /// <summary>
        /// The job is passed in as an interface pointer.
        /// </summary>
        [DispId(12)]
        void Add([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(13)]
        void Remove([MarshalAs(UnmanagedType.Interface), In] PrintJob argJob);
        /// <summary>
        /// Takes no arguments; dispatch ID 14.
        /// </summary>
        [DispId(14)]
        void RemoveAll();
        /// <summary>
        /// Takes the same printer name and job ID pair that IPrintJob.Initialize accepts, and
        /// returns a PrintJob interface.
        /// </summary>
        [DispId(15)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PrintJob Find([MarshalAs(UnmanagedType.BStr), In] string argPrinterName, [In] int argJobID);
    }
}
