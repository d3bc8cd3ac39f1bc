// Completes the driver automation interop with the properties that the suite reads and that the
// stripped interfaces of this part lacked. Their DispIds follow the methods' numbering from 2; the
// collections' item is the default member (DispId 0), indexed from 1.
namespace DriverAutomationLibrary
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;

    public partial interface IPrinter
    {
        [DispId(2)]
        string Name { get; }
        [DispId(3)]
        string ShareName { get; }
        [DispId(4)]
        string PortName { get; }
        [DispId(5)]
        string ModelName { get; }
        [DispId(6)]
        string Location { get; }
        [DispId(7)]
        string Comment { get; }
        [DispId(8)]
        string DriverVersion { get; }
        [DispId(9)]
        string DriverDate { get; }
        [DispId(10)]
        PrinterStatus Status { get; }
        [DispId(11)]
        PrintJobSchedule DefaultJobSchedule { get; }
        [DispId(12)]
        PrintQueue Queue { get; }
    }

    public partial interface IPrintServer
    {
        [DispId(1)]
        string Name { get; }
        [DispId(2)]
        string Description { get; }
        [DispId(3)]
        string DNSName { get; }
        [DispId(4)]
        string DNSDomain { get; }
        [DispId(5)]
        string NetworkDomain { get; }
        [DispId(6)]
        string NetworkWorkgroup { get; }
        [DispId(7)]
        string OSName { get; }
        [DispId(8)]
        string OSVersion { get; }
        [DispId(9)]
        string ProcessorName { get; }
        [DispId(10)]
        string ProcessorArchitecture { get; }
        [DispId(11)]
        int ProcessorCount { get; }
    }

    public partial interface IPrintJob
    {
        [DispId(2)]
        int JobId { get; }
        [DispId(3)]
        string Name { get; }
        [DispId(4)]
        string PrinterName { get; }
        [DispId(5)]
        string UserName { get; }
        [DispId(6)]
        string MachineName { get; }
        [DispId(7)]
        string NotifyUser { get; }
        [DispId(8)]
        string DataType { get; }
        [DispId(9)]
        string PrintProcessor { get; }
        [DispId(10)]
        int TotalPages { get; }
        [DispId(11)]
        int PagesPrinted { get; }
        [DispId(12)]
        int Size { get; }
        [DispId(13)]
        DateTime SubmittedTime { get; }
        [DispId(14)]
        PrintJobStatus Status { get; }
        [DispId(15)]
        PrintJobSchedule Schedule { get; }
    }

    public partial interface IPrintQueue
    {
        [DispId(1)]
        string PrinterName { get; }
    }

    public partial interface IPrinters
    {
        [DispId(1)]
        int Count { get; }
        [DispId(0)]
        Printer this[int argIndex] { get; }
    }

    public partial interface IPrintJobs
    {
        [DispId(1)]
        int Count { get; }
        [DispId(0)]
        PrintJob this[int argIndex] { get; }
    }

    public partial class PrinterClass
    {
        [DispId(2)]
        public virtual extern string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(3)]
        public virtual extern string ShareName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(4)]
        public virtual extern string PortName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(5)]
        public virtual extern string ModelName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(6)]
        public virtual extern string Location { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(7)]
        public virtual extern string Comment { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(8)]
        public virtual extern string DriverVersion { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(9)]
        public virtual extern string DriverDate { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(10)]
        public virtual extern PrinterStatus Status { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(11)]
        public virtual extern PrintJobSchedule DefaultJobSchedule { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(12)]
        public virtual extern PrintQueue Queue { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }

    public partial class PrintServerClass
    {
        [DispId(1)]
        public virtual extern string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(2)]
        public virtual extern string Description { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(3)]
        public virtual extern string DNSName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(4)]
        public virtual extern string DNSDomain { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(5)]
        public virtual extern string NetworkDomain { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(6)]
        public virtual extern string NetworkWorkgroup { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(7)]
        public virtual extern string OSName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(8)]
        public virtual extern string OSVersion { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(9)]
        public virtual extern string ProcessorName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(10)]
        public virtual extern string ProcessorArchitecture { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(11)]
        public virtual extern int ProcessorCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }

    public partial class PrintJobClass
    {
        [DispId(2)]
        public virtual extern int JobId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(3)]
        public virtual extern string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(4)]
        public virtual extern string PrinterName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(5)]
        public virtual extern string UserName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(6)]
        public virtual extern string MachineName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(7)]
        public virtual extern string NotifyUser { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(8)]
        public virtual extern string DataType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(9)]
        public virtual extern string PrintProcessor { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(10)]
        public virtual extern int TotalPages { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(11)]
        public virtual extern int PagesPrinted { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(12)]
        public virtual extern int Size { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(13)]
        public virtual extern DateTime SubmittedTime { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(14)]
        public virtual extern PrintJobStatus Status { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(15)]
        public virtual extern PrintJobSchedule Schedule { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }

    public partial class PrintQueueClass
    {
        [DispId(1)]
        public virtual extern string PrinterName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }

    public partial class PrintersClass
    {
        [DispId(1)]
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0)]
        public virtual extern Printer this[int argIndex] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }

    public partial class PrintJobsClass
    {
        [DispId(1)]
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0)]
        public virtual extern PrintJob this[int argIndex] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }

    /// <summary>
    /// Dispose of these providers calls Finalize directly, which C# allows only for a method of that
    /// name on the class: it unadvises every sink still connected and releases the connection point.
    /// </summary>
    internal sealed partial class _IPrintServerEvents_EventProvider
    {
        private void Finalize()
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_IPrintServerEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    /// <summary>
    /// Dispose of these providers calls Finalize directly, which C# allows only for a method of that
    /// name on the class: it unadvises every sink still connected and releases the connection point.
    /// </summary>
    internal sealed partial class _IPrinterEvents_EventProvider
    {
        private void Finalize()
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_IPrinterEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    /// <summary>
    /// Dispose of these providers calls Finalize directly, which C# allows only for a method of that
    /// name on the class: it unadvises every sink still connected and releases the connection point.
    /// </summary>
    internal sealed partial class _IPrintQueueEvents_EventProvider
    {
        private void Finalize()
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_IPrintQueueEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    // The providers subscribe through add_ and remove_ methods, as the COM runtime's own providers do;
    // C# maps an interface event only to an event, so each event forwards to that pair.

    internal sealed partial class _IPrintServerEvents_EventProvider
    {
        event _IPrintServerEvents_OnPrinterNewEventHandler _IPrintServerEvents_Event.OnPrinterNew
        {
            add { this.add_OnPrinterNew(value); }
            remove { this.remove_OnPrinterNew(value); }
        }
    }

    internal sealed partial class _IPrinterEvents_EventProvider
    {
        event _IPrinterEvents_OnPrinterNameChangedEventHandler _IPrinterEvents_Event.OnPrinterNameChanged
        {
            add { this.add_OnPrinterNameChanged(value); }
            remove { this.remove_OnPrinterNameChanged(value); }
        }
        event _IPrinterEvents_OnPrinterShareNameChangedEventHandler _IPrinterEvents_Event.OnPrinterShareNameChanged
        {
            add { this.add_OnPrinterShareNameChanged(value); }
            remove { this.remove_OnPrinterShareNameChanged(value); }
        }
        event _IPrinterEvents_OnPrinterPortNameChangedEventHandler _IPrinterEvents_Event.OnPrinterPortNameChanged
        {
            add { this.add_OnPrinterPortNameChanged(value); }
            remove { this.remove_OnPrinterPortNameChanged(value); }
        }
        event _IPrinterEvents_OnPrinterCommentChangedEventHandler _IPrinterEvents_Event.OnPrinterCommentChanged
        {
            add { this.add_OnPrinterCommentChanged(value); }
            remove { this.remove_OnPrinterCommentChanged(value); }
        }
        event _IPrinterEvents_OnPrinterLocationChangedEventHandler _IPrinterEvents_Event.OnPrinterLocationChanged
        {
            add { this.add_OnPrinterLocationChanged(value); }
            remove { this.remove_OnPrinterLocationChanged(value); }
        }
        event _IPrinterEvents_OnPrinterStatusChangedEventHandler _IPrinterEvents_Event.OnPrinterStatusChanged
        {
            add { this.add_OnPrinterStatusChanged(value); }
            remove { this.remove_OnPrinterStatusChanged(value); }
        }
        event _IPrinterEvents_OnPrinterDeletedEventHandler _IPrinterEvents_Event.OnPrinterDeleted
        {
            add { this.add_OnPrinterDeleted(value); }
            remove { this.remove_OnPrinterDeleted(value); }
        }
        event _IPrinterEvents_OnPrinterFieldChangedEventHandler _IPrinterEvents_Event.OnPrinterFieldChanged
        {
            add { this.add_OnPrinterFieldChanged(value); }
            remove { this.remove_OnPrinterFieldChanged(value); }
        }
        event _IPrinterEvents_OnPrinterEventsDiscardedEventHandler _IPrinterEvents_Event.OnPrinterEventsDiscarded
        {
            add { this.add_OnPrinterEventsDiscarded(value); }
            remove { this.remove_OnPrinterEventsDiscarded(value); }
        }
    }

    internal sealed partial class _IPrintJobEvents_EventProvider
    {
        event _IPrintJobEvents_OnJobStartedEventHandler _IPrintJobEvents_Event.OnJobStarted
        {
            add { this.add_OnJobStarted(value); }
            remove { this.remove_OnJobStarted(value); }
        }
        event _IPrintJobEvents_OnJobSpooledEventHandler _IPrintJobEvents_Event.OnJobSpooled
        {
            add { this.add_OnJobSpooled(value); }
            remove { this.remove_OnJobSpooled(value); }
        }
        event _IPrintJobEvents_OnJobSentEventHandler _IPrintJobEvents_Event.OnJobSent
        {
            add { this.add_OnJobSent(value); }
            remove { this.remove_OnJobSent(value); }
        }
        event _IPrintJobEvents_OnJobPrintedEventHandler _IPrintJobEvents_Event.OnJobPrinted
        {
            add { this.add_OnJobPrinted(value); }
            remove { this.remove_OnJobPrinted(value); }
        }
        event _IPrintJobEvents_OnJobCompletedEventHandler _IPrintJobEvents_Event.OnJobCompleted
        {
            add { this.add_OnJobCompleted(value); }
            remove { this.remove_OnJobCompleted(value); }
        }
        event _IPrintJobEvents_OnJobCancelledEventHandler _IPrintJobEvents_Event.OnJobCancelled
        {
            add { this.add_OnJobCancelled(value); }
            remove { this.remove_OnJobCancelled(value); }
        }
        event _IPrintJobEvents_OnJobPausedEventHandler _IPrintJobEvents_Event.OnJobPaused
        {
            add { this.add_OnJobPaused(value); }
            remove { this.remove_OnJobPaused(value); }
        }
        event _IPrintJobEvents_OnJobResumedEventHandler _IPrintJobEvents_Event.OnJobResumed
        {
            add { this.add_OnJobResumed(value); }
            remove { this.remove_OnJobResumed(value); }
        }
        event _IPrintJobEvents_OnJobRestartedEventHandler _IPrintJobEvents_Event.OnJobRestarted
        {
            add { this.add_OnJobRestarted(value); }
            remove { this.remove_OnJobRestarted(value); }
        }
        event _IPrintJobEvents_OnJobFinalizedEventHandler _IPrintJobEvents_Event.OnJobFinalized
        {
            add { this.add_OnJobFinalized(value); }
            remove { this.remove_OnJobFinalized(value); }
        }
        event _IPrintJobEvents_OnJobStatusChangedEventHandler _IPrintJobEvents_Event.OnJobStatusChanged
        {
            add { this.add_OnJobStatusChanged(value); }
            remove { this.remove_OnJobStatusChanged(value); }
        }
        event _IPrintJobEvents_OnJobTotalPagesChangedEventHandler _IPrintJobEvents_Event.OnJobTotalPagesChanged
        {
            add { this.add_OnJobTotalPagesChanged(value); }
            remove { this.remove_OnJobTotalPagesChanged(value); }
        }
        event _IPrintJobEvents_OnJobPagesPrintedChangedEventHandler _IPrintJobEvents_Event.OnJobPagesPrintedChanged
        {
            add { this.add_OnJobPagesPrintedChanged(value); }
            remove { this.remove_OnJobPagesPrintedChanged(value); }
        }
        event _IPrintJobEvents_OnJobSizeChangedEventHandler _IPrintJobEvents_Event.OnJobSizeChanged
        {
            add { this.add_OnJobSizeChanged(value); }
            remove { this.remove_OnJobSizeChanged(value); }
        }
        event _IPrintJobEvents_OnJobNameChangedEventHandler _IPrintJobEvents_Event.OnJobNameChanged
        {
            add { this.add_OnJobNameChanged(value); }
            remove { this.remove_OnJobNameChanged(value); }
        }
        event _IPrintJobEvents_OnJobNotifyUserChangedEventHandler _IPrintJobEvents_Event.OnJobNotifyUserChanged
        {
            add { this.add_OnJobNotifyUserChanged(value); }
            remove { this.remove_OnJobNotifyUserChanged(value); }
        }
        event _IPrintJobEvents_OnJobErrorEventHandler _IPrintJobEvents_Event.OnJobError
        {
            add { this.add_OnJobError(value); }
            remove { this.remove_OnJobError(value); }
        }
        event _IPrintJobEvents_OnJobScheduleChangedEventHandler _IPrintJobEvents_Event.OnJobScheduleChanged
        {
            add { this.add_OnJobScheduleChanged(value); }
            remove { this.remove_OnJobScheduleChanged(value); }
        }
    }

    internal sealed partial class _IPrintQueueEvents_EventProvider
    {
        event _IPrintQueueEvents_OnJobStartedEventHandler _IPrintQueueEvents_Event.OnJobStarted
        {
            add { this.add_OnJobStarted(value); }
            remove { this.remove_OnJobStarted(value); }
        }
        event _IPrintQueueEvents_OnJobSpooledEventHandler _IPrintQueueEvents_Event.OnJobSpooled
        {
            add { this.add_OnJobSpooled(value); }
            remove { this.remove_OnJobSpooled(value); }
        }
        event _IPrintQueueEvents_OnJobSentEventHandler _IPrintQueueEvents_Event.OnJobSent
        {
            add { this.add_OnJobSent(value); }
            remove { this.remove_OnJobSent(value); }
        }
        event _IPrintQueueEvents_OnJobPrintedEventHandler _IPrintQueueEvents_Event.OnJobPrinted
        {
            add { this.add_OnJobPrinted(value); }
            remove { this.remove_OnJobPrinted(value); }
        }
        event _IPrintQueueEvents_OnJobCompletedEventHandler _IPrintQueueEvents_Event.OnJobCompleted
        {
            add { this.add_OnJobCompleted(value); }
            remove { this.remove_OnJobCompleted(value); }
        }
        event _IPrintQueueEvents_OnJobCancelledEventHandler _IPrintQueueEvents_Event.OnJobCancelled
        {
            add { this.add_OnJobCancelled(value); }
            remove { this.remove_OnJobCancelled(value); }
        }
        event _IPrintQueueEvents_OnJobPausedEventHandler _IPrintQueueEvents_Event.OnJobPaused
        {
            add { this.add_OnJobPaused(value); }
            remove { this.remove_OnJobPaused(value); }
        }
        event _IPrintQueueEvents_OnJobResumedEventHandler _IPrintQueueEvents_Event.OnJobResumed
        {
            add { this.add_OnJobResumed(value); }
            remove { this.remove_OnJobResumed(value); }
        }
        event _IPrintQueueEvents_OnJobRestartedEventHandler _IPrintQueueEvents_Event.OnJobRestarted
        {
            add { this.add_OnJobRestarted(value); }
            remove { this.remove_OnJobRestarted(value); }
        }
        event _IPrintQueueEvents_OnJobFinalizedEventHandler _IPrintQueueEvents_Event.OnJobFinalized
        {
            add { this.add_OnJobFinalized(value); }
            remove { this.remove_OnJobFinalized(value); }
        }
        event _IPrintQueueEvents_OnJobStatusChangedEventHandler _IPrintQueueEvents_Event.OnJobStatusChanged
        {
            add { this.add_OnJobStatusChanged(value); }
            remove { this.remove_OnJobStatusChanged(value); }
        }
        event _IPrintQueueEvents_OnJobTotalPagesChangedEventHandler _IPrintQueueEvents_Event.OnJobTotalPagesChanged
        {
            add { this.add_OnJobTotalPagesChanged(value); }
            remove { this.remove_OnJobTotalPagesChanged(value); }
        }
        event _IPrintQueueEvents_OnJobPagesPrintedChangedEventHandler _IPrintQueueEvents_Event.OnJobPagesPrintedChanged
        {
            add { this.add_OnJobPagesPrintedChanged(value); }
            remove { this.remove_OnJobPagesPrintedChanged(value); }
        }
        event _IPrintQueueEvents_OnJobSizeChangedEventHandler _IPrintQueueEvents_Event.OnJobSizeChanged
        {
            add { this.add_OnJobSizeChanged(value); }
            remove { this.remove_OnJobSizeChanged(value); }
        }
        event _IPrintQueueEvents_OnJobNameChangedEventHandler _IPrintQueueEvents_Event.OnJobNameChanged
        {
            add { this.add_OnJobNameChanged(value); }
            remove { this.remove_OnJobNameChanged(value); }
        }
        event _IPrintQueueEvents_OnJobNotifyUserChangedEventHandler _IPrintQueueEvents_Event.OnJobNotifyUserChanged
        {
            add { this.add_OnJobNotifyUserChanged(value); }
            remove { this.remove_OnJobNotifyUserChanged(value); }
        }
        event _IPrintQueueEvents_OnJobErrorEventHandler _IPrintQueueEvents_Event.OnJobError
        {
            add { this.add_OnJobError(value); }
            remove { this.remove_OnJobError(value); }
        }
        event _IPrintQueueEvents_OnJobScheduleChangedEventHandler _IPrintQueueEvents_Event.OnJobScheduleChanged
        {
            add { this.add_OnJobScheduleChanged(value); }
            remove { this.remove_OnJobScheduleChanged(value); }
        }
        event _IPrintQueueEvents_OnJobNewEventHandler _IPrintQueueEvents_Event.OnJobNew
        {
            add { this.add_OnJobNew(value); }
            remove { this.remove_OnJobNew(value); }
        }
        event _IPrintQueueEvents_OnPrintQueuePausedEventHandler _IPrintQueueEvents_Event.OnPrintQueuePaused
        {
            add { this.add_OnPrintQueuePaused(value); }
            remove { this.remove_OnPrintQueuePaused(value); }
        }
        event _IPrintQueueEvents_OnPrintQueueResumedEventHandler _IPrintQueueEvents_Event.OnPrintQueueResumed
        {
            add { this.add_OnPrintQueueResumed(value); }
            remove { this.remove_OnPrintQueueResumed(value); }
        }
        event _IPrintQueueEvents_OnPrintQueuePurgedEventHandler _IPrintQueueEvents_Event.OnPrintQueuePurged
        {
            add { this.add_OnPrintQueuePurged(value); }
            remove { this.remove_OnPrintQueuePurged(value); }
        }
        event _IPrintQueueEvents_OnDefaultJobScheduleChangedEventHandler _IPrintQueueEvents_Event.OnDefaultJobScheduleChanged
        {
            add { this.add_OnDefaultJobScheduleChanged(value); }
            remove { this.remove_OnDefaultJobScheduleChanged(value); }
        }
    }

    // The classes raise their source interface's events; the runtime connects them.

    public partial class PrintServerClass
    {
        public virtual extern event _IPrintServerEvents_OnPrinterNewEventHandler OnPrinterNew;
    }

    public partial class PrinterClass
    {
        public virtual extern event _IPrinterEvents_OnPrinterNameChangedEventHandler OnPrinterNameChanged;
        public virtual extern event _IPrinterEvents_OnPrinterShareNameChangedEventHandler OnPrinterShareNameChanged;
        public virtual extern event _IPrinterEvents_OnPrinterPortNameChangedEventHandler OnPrinterPortNameChanged;
        public virtual extern event _IPrinterEvents_OnPrinterCommentChangedEventHandler OnPrinterCommentChanged;
        public virtual extern event _IPrinterEvents_OnPrinterLocationChangedEventHandler OnPrinterLocationChanged;
        public virtual extern event _IPrinterEvents_OnPrinterStatusChangedEventHandler OnPrinterStatusChanged;
        public virtual extern event _IPrinterEvents_OnPrinterDeletedEventHandler OnPrinterDeleted;
        public virtual extern event _IPrinterEvents_OnPrinterFieldChangedEventHandler OnPrinterFieldChanged;
        public virtual extern event _IPrinterEvents_OnPrinterEventsDiscardedEventHandler OnPrinterEventsDiscarded;
    }

    public partial class PrintJobClass
    {
        public virtual extern event _IPrintJobEvents_OnJobStartedEventHandler OnJobStarted;
        public virtual extern event _IPrintJobEvents_OnJobSpooledEventHandler OnJobSpooled;
        public virtual extern event _IPrintJobEvents_OnJobSentEventHandler OnJobSent;
        public virtual extern event _IPrintJobEvents_OnJobPrintedEventHandler OnJobPrinted;
        public virtual extern event _IPrintJobEvents_OnJobCompletedEventHandler OnJobCompleted;
        public virtual extern event _IPrintJobEvents_OnJobCancelledEventHandler OnJobCancelled;
        public virtual extern event _IPrintJobEvents_OnJobPausedEventHandler OnJobPaused;
        public virtual extern event _IPrintJobEvents_OnJobResumedEventHandler OnJobResumed;
        public virtual extern event _IPrintJobEvents_OnJobRestartedEventHandler OnJobRestarted;
        public virtual extern event _IPrintJobEvents_OnJobFinalizedEventHandler OnJobFinalized;
        public virtual extern event _IPrintJobEvents_OnJobStatusChangedEventHandler OnJobStatusChanged;
        public virtual extern event _IPrintJobEvents_OnJobTotalPagesChangedEventHandler OnJobTotalPagesChanged;
        public virtual extern event _IPrintJobEvents_OnJobPagesPrintedChangedEventHandler OnJobPagesPrintedChanged;
        public virtual extern event _IPrintJobEvents_OnJobSizeChangedEventHandler OnJobSizeChanged;
        public virtual extern event _IPrintJobEvents_OnJobNameChangedEventHandler OnJobNameChanged;
        public virtual extern event _IPrintJobEvents_OnJobNotifyUserChangedEventHandler OnJobNotifyUserChanged;
        public virtual extern event _IPrintJobEvents_OnJobErrorEventHandler OnJobError;
        public virtual extern event _IPrintJobEvents_OnJobScheduleChangedEventHandler OnJobScheduleChanged;
    }

    public partial class PrintQueueClass
    {
        public virtual extern event _IPrintQueueEvents_OnJobStartedEventHandler OnJobStarted;
        public virtual extern event _IPrintQueueEvents_OnJobSpooledEventHandler OnJobSpooled;
        public virtual extern event _IPrintQueueEvents_OnJobSentEventHandler OnJobSent;
        public virtual extern event _IPrintQueueEvents_OnJobPrintedEventHandler OnJobPrinted;
        public virtual extern event _IPrintQueueEvents_OnJobCompletedEventHandler OnJobCompleted;
        public virtual extern event _IPrintQueueEvents_OnJobCancelledEventHandler OnJobCancelled;
        public virtual extern event _IPrintQueueEvents_OnJobPausedEventHandler OnJobPaused;
        public virtual extern event _IPrintQueueEvents_OnJobResumedEventHandler OnJobResumed;
        public virtual extern event _IPrintQueueEvents_OnJobRestartedEventHandler OnJobRestarted;
        public virtual extern event _IPrintQueueEvents_OnJobFinalizedEventHandler OnJobFinalized;
        public virtual extern event _IPrintQueueEvents_OnJobStatusChangedEventHandler OnJobStatusChanged;
        public virtual extern event _IPrintQueueEvents_OnJobTotalPagesChangedEventHandler OnJobTotalPagesChanged;
        public virtual extern event _IPrintQueueEvents_OnJobPagesPrintedChangedEventHandler OnJobPagesPrintedChanged;
        public virtual extern event _IPrintQueueEvents_OnJobSizeChangedEventHandler OnJobSizeChanged;
        public virtual extern event _IPrintQueueEvents_OnJobNameChangedEventHandler OnJobNameChanged;
        public virtual extern event _IPrintQueueEvents_OnJobNotifyUserChangedEventHandler OnJobNotifyUserChanged;
        public virtual extern event _IPrintQueueEvents_OnJobErrorEventHandler OnJobError;
        public virtual extern event _IPrintQueueEvents_OnJobScheduleChangedEventHandler OnJobScheduleChanged;
        public virtual extern event _IPrintQueueEvents_OnJobNewEventHandler OnJobNew;
        public virtual extern event _IPrintQueueEvents_OnPrintQueuePausedEventHandler OnPrintQueuePaused;
        public virtual extern event _IPrintQueueEvents_OnPrintQueueResumedEventHandler OnPrintQueueResumed;
        public virtual extern event _IPrintQueueEvents_OnPrintQueuePurgedEventHandler OnPrintQueuePurged;
        public virtual extern event _IPrintQueueEvents_OnDefaultJobScheduleChangedEventHandler OnDefaultJobScheduleChanged;
    }
}
