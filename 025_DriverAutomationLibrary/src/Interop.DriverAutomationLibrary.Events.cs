// Completes the event side of the driver automation interop: the source interfaces, their managed
// event interfaces and one handler delegate per event, and the sink helpers of the job and queue
// providers.
namespace DriverAutomationLibrary
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("A7F63A09-5B91-4653-BA40-FD037967ADAF"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IPrintServerEvents
    {
        [DispId(1)]
        void OnPrinterNew([In, MarshalAs(UnmanagedType.Interface)] PrintServer argPrintServer, [In, MarshalAs(UnmanagedType.BStr)] string argDriverName);
    }

    [ComVisible(false), ComEventInterface(typeof(_IPrintServerEvents), typeof(_IPrintServerEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IPrintServerEvents_Event
    {
        event _IPrintServerEvents_OnPrinterNewEventHandler OnPrinterNew;
    }

    [ComVisible(false)]
    public delegate void _IPrintServerEvents_OnPrinterNewEventHandler(PrintServer argPrintServer, string argDriverName);

    [ComImport, Guid("9328FAA0-2DB0-402C-A46A-9896DB358217"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IPrinterEvents
    {
        [DispId(1)]
        void OnPrinterNameChanged([In, MarshalAs(UnmanagedType.Interface)] Printer argPrinter, [In, MarshalAs(UnmanagedType.BStr)] string argOldName, [In, MarshalAs(UnmanagedType.BStr)] string argNewName);
        [DispId(2)]
        void OnPrinterShareNameChanged([In, MarshalAs(UnmanagedType.Interface)] Printer argPrinter, [In, MarshalAs(UnmanagedType.BStr)] string argShareName);
        [DispId(3)]
        void OnPrinterPortNameChanged([In, MarshalAs(UnmanagedType.Interface)] Printer argPrinter, [In, MarshalAs(UnmanagedType.BStr)] string argPortName);
        [DispId(4)]
        void OnPrinterCommentChanged([In, MarshalAs(UnmanagedType.Interface)] Printer argPrinter, [In, MarshalAs(UnmanagedType.BStr)] string argComment);
        [DispId(5)]
        void OnPrinterLocationChanged([In, MarshalAs(UnmanagedType.Interface)] Printer argPrinter, [In, MarshalAs(UnmanagedType.BStr)] string argLocation);
        [DispId(6)]
        void OnPrinterStatusChanged([In, MarshalAs(UnmanagedType.Interface)] Printer argPrinter, [In, MarshalAs(UnmanagedType.Interface)] PrinterStatus argStatus);
        [DispId(7)]
        void OnPrinterDeleted([In, MarshalAs(UnmanagedType.Interface)] Printer argPrinter, [In, MarshalAs(UnmanagedType.BStr)] string argPrinterName);
        [DispId(8)]
        void OnPrinterFieldChanged([In, MarshalAs(UnmanagedType.Interface)] Printer argPrinter, [In] int argField);
        [DispId(9)]
        void OnPrinterEventsDiscarded([In, MarshalAs(UnmanagedType.Interface)] Printer argPrinter);
    }

    [ComVisible(false), ComEventInterface(typeof(_IPrinterEvents), typeof(_IPrinterEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IPrinterEvents_Event
    {
        event _IPrinterEvents_OnPrinterNameChangedEventHandler OnPrinterNameChanged;
        event _IPrinterEvents_OnPrinterShareNameChangedEventHandler OnPrinterShareNameChanged;
        event _IPrinterEvents_OnPrinterPortNameChangedEventHandler OnPrinterPortNameChanged;
        event _IPrinterEvents_OnPrinterCommentChangedEventHandler OnPrinterCommentChanged;
        event _IPrinterEvents_OnPrinterLocationChangedEventHandler OnPrinterLocationChanged;
        event _IPrinterEvents_OnPrinterStatusChangedEventHandler OnPrinterStatusChanged;
        event _IPrinterEvents_OnPrinterDeletedEventHandler OnPrinterDeleted;
        event _IPrinterEvents_OnPrinterFieldChangedEventHandler OnPrinterFieldChanged;
        event _IPrinterEvents_OnPrinterEventsDiscardedEventHandler OnPrinterEventsDiscarded;
    }

    [ComVisible(false)]
    public delegate void _IPrinterEvents_OnPrinterNameChangedEventHandler(Printer argPrinter, string argOldName, string argNewName);
    [ComVisible(false)]
    public delegate void _IPrinterEvents_OnPrinterShareNameChangedEventHandler(Printer argPrinter, string argShareName);
    [ComVisible(false)]
    public delegate void _IPrinterEvents_OnPrinterPortNameChangedEventHandler(Printer argPrinter, string argPortName);
    [ComVisible(false)]
    public delegate void _IPrinterEvents_OnPrinterCommentChangedEventHandler(Printer argPrinter, string argComment);
    [ComVisible(false)]
    public delegate void _IPrinterEvents_OnPrinterLocationChangedEventHandler(Printer argPrinter, string argLocation);
    [ComVisible(false)]
    public delegate void _IPrinterEvents_OnPrinterStatusChangedEventHandler(Printer argPrinter, PrinterStatus argStatus);
    [ComVisible(false)]
    public delegate void _IPrinterEvents_OnPrinterDeletedEventHandler(Printer argPrinter, string argPrinterName);
    [ComVisible(false)]
    public delegate void _IPrinterEvents_OnPrinterFieldChangedEventHandler(Printer argPrinter, int argField);
    [ComVisible(false)]
    public delegate void _IPrinterEvents_OnPrinterEventsDiscardedEventHandler(Printer argPrinter);

    [ComImport, Guid("F755F52C-DDF0-4753-A1DF-FF38C262D76A"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IPrintJobEvents
    {
        [DispId(1)]
        void OnJobStarted([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(2)]
        void OnJobSpooled([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(3)]
        void OnJobSent([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(4)]
        void OnJobPrinted([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(5)]
        void OnJobCompleted([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(6)]
        void OnJobCancelled([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(7)]
        void OnJobPaused([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(8)]
        void OnJobResumed([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(9)]
        void OnJobRestarted([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(10)]
        void OnJobFinalized([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(11)]
        void OnJobStatusChanged([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob, [In, MarshalAs(UnmanagedType.Interface)] PrintJobStatus argJobStatus);
        [DispId(12)]
        void OnJobTotalPagesChanged([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob, [In] int argOldPages, [In] int argNewPages);
        [DispId(13)]
        void OnJobPagesPrintedChanged([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob, [In] int argOldPages, [In] int argNewPages);
        [DispId(14)]
        void OnJobSizeChanged([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob, [In] int argOldSize, [In] int argNewSize);
        [DispId(15)]
        void OnJobNameChanged([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob, [In, MarshalAs(UnmanagedType.BStr)] string argOldName, [In, MarshalAs(UnmanagedType.BStr)] string argNewName);
        [DispId(16)]
        void OnJobNotifyUserChanged([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob, [In, MarshalAs(UnmanagedType.BStr)] string argOldNotifyUser, [In, MarshalAs(UnmanagedType.BStr)] string argNewNotifyUser);
        [DispId(17)]
        void OnJobError([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob, [In, MarshalAs(UnmanagedType.Interface)] PrinterStatus argPrinterStatus);
        [DispId(18)]
        void OnJobScheduleChanged([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob, [In, MarshalAs(UnmanagedType.Interface)] PrintJobSchedule argJobSchedule);
    }

    [ComVisible(false), ComEventInterface(typeof(_IPrintJobEvents), typeof(_IPrintJobEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IPrintJobEvents_Event
    {
        event _IPrintJobEvents_OnJobStartedEventHandler OnJobStarted;
        event _IPrintJobEvents_OnJobSpooledEventHandler OnJobSpooled;
        event _IPrintJobEvents_OnJobSentEventHandler OnJobSent;
        event _IPrintJobEvents_OnJobPrintedEventHandler OnJobPrinted;
        event _IPrintJobEvents_OnJobCompletedEventHandler OnJobCompleted;
        event _IPrintJobEvents_OnJobCancelledEventHandler OnJobCancelled;
        event _IPrintJobEvents_OnJobPausedEventHandler OnJobPaused;
        event _IPrintJobEvents_OnJobResumedEventHandler OnJobResumed;
        event _IPrintJobEvents_OnJobRestartedEventHandler OnJobRestarted;
        event _IPrintJobEvents_OnJobFinalizedEventHandler OnJobFinalized;
        event _IPrintJobEvents_OnJobStatusChangedEventHandler OnJobStatusChanged;
        event _IPrintJobEvents_OnJobTotalPagesChangedEventHandler OnJobTotalPagesChanged;
        event _IPrintJobEvents_OnJobPagesPrintedChangedEventHandler OnJobPagesPrintedChanged;
        event _IPrintJobEvents_OnJobSizeChangedEventHandler OnJobSizeChanged;
        event _IPrintJobEvents_OnJobNameChangedEventHandler OnJobNameChanged;
        event _IPrintJobEvents_OnJobNotifyUserChangedEventHandler OnJobNotifyUserChanged;
        event _IPrintJobEvents_OnJobErrorEventHandler OnJobError;
        event _IPrintJobEvents_OnJobScheduleChangedEventHandler OnJobScheduleChanged;
    }

    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobStartedEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobSpooledEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobSentEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobPrintedEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobCompletedEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobCancelledEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobPausedEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobResumedEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobRestartedEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobFinalizedEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobStatusChangedEventHandler(PrintJob argJob, PrintJobStatus argJobStatus);
    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobTotalPagesChangedEventHandler(PrintJob argJob, int argOldPages, int argNewPages);
    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobPagesPrintedChangedEventHandler(PrintJob argJob, int argOldPages, int argNewPages);
    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobSizeChangedEventHandler(PrintJob argJob, int argOldSize, int argNewSize);
    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobNameChangedEventHandler(PrintJob argJob, string argOldName, string argNewName);
    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobNotifyUserChangedEventHandler(PrintJob argJob, string argOldNotifyUser, string argNewNotifyUser);
    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobErrorEventHandler(PrintJob argJob, PrinterStatus argPrinterStatus);
    [ComVisible(false)]
    public delegate void _IPrintJobEvents_OnJobScheduleChangedEventHandler(PrintJob argJob, PrintJobSchedule argJobSchedule);

    [ComImport, Guid("0F797B5C-D25A-4E67-B115-AF3639343EA0"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IPrintQueueEvents
    {
        [DispId(1)]
        void OnJobStarted([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(2)]
        void OnJobSpooled([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(3)]
        void OnJobSent([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(4)]
        void OnJobPrinted([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(5)]
        void OnJobCompleted([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(6)]
        void OnJobCancelled([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(7)]
        void OnJobPaused([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(8)]
        void OnJobResumed([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(9)]
        void OnJobRestarted([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(10)]
        void OnJobFinalized([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(11)]
        void OnJobStatusChanged([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob, [In, MarshalAs(UnmanagedType.Interface)] PrintJobStatus argJobStatus);
        [DispId(12)]
        void OnJobTotalPagesChanged([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob, [In] int argOldPages, [In] int argNewPages);
        [DispId(13)]
        void OnJobPagesPrintedChanged([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob, [In] int argOldPages, [In] int argNewPages);
        [DispId(14)]
        void OnJobSizeChanged([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob, [In] int argOldSize, [In] int argNewSize);
        [DispId(15)]
        void OnJobNameChanged([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob, [In, MarshalAs(UnmanagedType.BStr)] string argOldName, [In, MarshalAs(UnmanagedType.BStr)] string argNewName);
        [DispId(16)]
        void OnJobNotifyUserChanged([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob, [In, MarshalAs(UnmanagedType.BStr)] string argOldNotifyUser, [In, MarshalAs(UnmanagedType.BStr)] string argNewNotifyUser);
        [DispId(17)]
        void OnJobError([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob, [In, MarshalAs(UnmanagedType.Interface)] PrinterStatus argPrinterStatus);
        [DispId(18)]
        void OnJobScheduleChanged([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob, [In, MarshalAs(UnmanagedType.Interface)] PrintJobSchedule argJobSchedule);
        [DispId(19)]
        void OnJobNew([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [DispId(20)]
        void OnPrintQueuePaused([In, MarshalAs(UnmanagedType.Interface)] PrintQueue argPrintQueue);
        [DispId(21)]
        void OnPrintQueueResumed([In, MarshalAs(UnmanagedType.Interface)] PrintQueue argPrintQueue);
        [DispId(22)]
        void OnPrintQueuePurged([In, MarshalAs(UnmanagedType.Interface)] PrintQueue argPrintQueue);
        [DispId(23)]
        void OnDefaultJobScheduleChanged([In, MarshalAs(UnmanagedType.Interface)] PrintQueue argPrintQueue, [In, MarshalAs(UnmanagedType.Interface)] PrintJobSchedule argJobSchedule);
    }

    [ComVisible(false), ComEventInterface(typeof(_IPrintQueueEvents), typeof(_IPrintQueueEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IPrintQueueEvents_Event
    {
        event _IPrintQueueEvents_OnJobStartedEventHandler OnJobStarted;
        event _IPrintQueueEvents_OnJobSpooledEventHandler OnJobSpooled;
        event _IPrintQueueEvents_OnJobSentEventHandler OnJobSent;
        event _IPrintQueueEvents_OnJobPrintedEventHandler OnJobPrinted;
        event _IPrintQueueEvents_OnJobCompletedEventHandler OnJobCompleted;
        event _IPrintQueueEvents_OnJobCancelledEventHandler OnJobCancelled;
        event _IPrintQueueEvents_OnJobPausedEventHandler OnJobPaused;
        event _IPrintQueueEvents_OnJobResumedEventHandler OnJobResumed;
        event _IPrintQueueEvents_OnJobRestartedEventHandler OnJobRestarted;
        event _IPrintQueueEvents_OnJobFinalizedEventHandler OnJobFinalized;
        event _IPrintQueueEvents_OnJobStatusChangedEventHandler OnJobStatusChanged;
        event _IPrintQueueEvents_OnJobTotalPagesChangedEventHandler OnJobTotalPagesChanged;
        event _IPrintQueueEvents_OnJobPagesPrintedChangedEventHandler OnJobPagesPrintedChanged;
        event _IPrintQueueEvents_OnJobSizeChangedEventHandler OnJobSizeChanged;
        event _IPrintQueueEvents_OnJobNameChangedEventHandler OnJobNameChanged;
        event _IPrintQueueEvents_OnJobNotifyUserChangedEventHandler OnJobNotifyUserChanged;
        event _IPrintQueueEvents_OnJobErrorEventHandler OnJobError;
        event _IPrintQueueEvents_OnJobScheduleChangedEventHandler OnJobScheduleChanged;
        event _IPrintQueueEvents_OnJobNewEventHandler OnJobNew;
        event _IPrintQueueEvents_OnPrintQueuePausedEventHandler OnPrintQueuePaused;
        event _IPrintQueueEvents_OnPrintQueueResumedEventHandler OnPrintQueueResumed;
        event _IPrintQueueEvents_OnPrintQueuePurgedEventHandler OnPrintQueuePurged;
        event _IPrintQueueEvents_OnDefaultJobScheduleChangedEventHandler OnDefaultJobScheduleChanged;
    }

    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobStartedEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobSpooledEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobSentEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobPrintedEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobCompletedEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobCancelledEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobPausedEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobResumedEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobRestartedEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobFinalizedEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobStatusChangedEventHandler(PrintJob argJob, PrintJobStatus argJobStatus);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobTotalPagesChangedEventHandler(PrintJob argJob, int argOldPages, int argNewPages);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobPagesPrintedChangedEventHandler(PrintJob argJob, int argOldPages, int argNewPages);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobSizeChangedEventHandler(PrintJob argJob, int argOldSize, int argNewSize);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobNameChangedEventHandler(PrintJob argJob, string argOldName, string argNewName);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobNotifyUserChangedEventHandler(PrintJob argJob, string argOldNotifyUser, string argNewNotifyUser);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobErrorEventHandler(PrintJob argJob, PrinterStatus argPrinterStatus);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobScheduleChangedEventHandler(PrintJob argJob, PrintJobSchedule argJobSchedule);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnJobNewEventHandler(PrintJob argJob);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnPrintQueuePausedEventHandler(PrintQueue argPrintQueue);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnPrintQueueResumedEventHandler(PrintQueue argPrintQueue);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnPrintQueuePurgedEventHandler(PrintQueue argPrintQueue);
    [ComVisible(false)]
    public delegate void _IPrintQueueEvents_OnDefaultJobScheduleChangedEventHandler(PrintQueue argPrintQueue, PrintJobSchedule argJobSchedule);

    /// <summary>
    /// Receives the callbacks of one subscription; the provider sets the one delegate it was added
    /// for, and callbacks of the other events find null.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _IPrintJobEvents_SinkHelper : _IPrintJobEvents
    {
        public _IPrintJobEvents_OnJobStartedEventHandler m_OnJobStartedDelegate;
        public _IPrintJobEvents_OnJobSpooledEventHandler m_OnJobSpooledDelegate;
        public _IPrintJobEvents_OnJobSentEventHandler m_OnJobSentDelegate;
        public _IPrintJobEvents_OnJobPrintedEventHandler m_OnJobPrintedDelegate;
        public _IPrintJobEvents_OnJobCompletedEventHandler m_OnJobCompletedDelegate;
        public _IPrintJobEvents_OnJobCancelledEventHandler m_OnJobCancelledDelegate;
        public _IPrintJobEvents_OnJobPausedEventHandler m_OnJobPausedDelegate;
        public _IPrintJobEvents_OnJobResumedEventHandler m_OnJobResumedDelegate;
        public _IPrintJobEvents_OnJobRestartedEventHandler m_OnJobRestartedDelegate;
        public _IPrintJobEvents_OnJobFinalizedEventHandler m_OnJobFinalizedDelegate;
        public _IPrintJobEvents_OnJobStatusChangedEventHandler m_OnJobStatusChangedDelegate;
        public _IPrintJobEvents_OnJobTotalPagesChangedEventHandler m_OnJobTotalPagesChangedDelegate;
        public _IPrintJobEvents_OnJobPagesPrintedChangedEventHandler m_OnJobPagesPrintedChangedDelegate;
        public _IPrintJobEvents_OnJobSizeChangedEventHandler m_OnJobSizeChangedDelegate;
        public _IPrintJobEvents_OnJobNameChangedEventHandler m_OnJobNameChangedDelegate;
        public _IPrintJobEvents_OnJobNotifyUserChangedEventHandler m_OnJobNotifyUserChangedDelegate;
        public _IPrintJobEvents_OnJobErrorEventHandler m_OnJobErrorDelegate;
        public _IPrintJobEvents_OnJobScheduleChangedEventHandler m_OnJobScheduleChangedDelegate;
        public int m_dwCookie;

        public void OnJobStarted(PrintJob argJob)
        {
            if (this.m_OnJobStartedDelegate != null)
            {
                this.m_OnJobStartedDelegate(argJob);
            }
        }

        public void OnJobSpooled(PrintJob argJob)
        {
            if (this.m_OnJobSpooledDelegate != null)
            {
                this.m_OnJobSpooledDelegate(argJob);
            }
        }

        public void OnJobSent(PrintJob argJob)
        {
            if (this.m_OnJobSentDelegate != null)
            {
                this.m_OnJobSentDelegate(argJob);
            }
        }

        public void OnJobPrinted(PrintJob argJob)
        {
            if (this.m_OnJobPrintedDelegate != null)
            {
                this.m_OnJobPrintedDelegate(argJob);
            }
        }

        public void OnJobCompleted(PrintJob argJob)
        {
            if (this.m_OnJobCompletedDelegate != null)
            {
                this.m_OnJobCompletedDelegate(argJob);
            }
        }

        public void OnJobCancelled(PrintJob argJob)
        {
            if (this.m_OnJobCancelledDelegate != null)
            {
                this.m_OnJobCancelledDelegate(argJob);
            }
        }

        public void OnJobPaused(PrintJob argJob)
        {
            if (this.m_OnJobPausedDelegate != null)
            {
                this.m_OnJobPausedDelegate(argJob);
            }
        }

        public void OnJobResumed(PrintJob argJob)
        {
            if (this.m_OnJobResumedDelegate != null)
            {
                this.m_OnJobResumedDelegate(argJob);
            }
        }

        public void OnJobRestarted(PrintJob argJob)
        {
            if (this.m_OnJobRestartedDelegate != null)
            {
                this.m_OnJobRestartedDelegate(argJob);
            }
        }

        public void OnJobFinalized(PrintJob argJob)
        {
            if (this.m_OnJobFinalizedDelegate != null)
            {
                this.m_OnJobFinalizedDelegate(argJob);
            }
        }

        public void OnJobStatusChanged(PrintJob argJob, PrintJobStatus argJobStatus)
        {
            if (this.m_OnJobStatusChangedDelegate != null)
            {
                this.m_OnJobStatusChangedDelegate(argJob, argJobStatus);
            }
        }

        public void OnJobTotalPagesChanged(PrintJob argJob, int argOldPages, int argNewPages)
        {
            if (this.m_OnJobTotalPagesChangedDelegate != null)
            {
                this.m_OnJobTotalPagesChangedDelegate(argJob, argOldPages, argNewPages);
            }
        }

        public void OnJobPagesPrintedChanged(PrintJob argJob, int argOldPages, int argNewPages)
        {
            if (this.m_OnJobPagesPrintedChangedDelegate != null)
            {
                this.m_OnJobPagesPrintedChangedDelegate(argJob, argOldPages, argNewPages);
            }
        }

        public void OnJobSizeChanged(PrintJob argJob, int argOldSize, int argNewSize)
        {
            if (this.m_OnJobSizeChangedDelegate != null)
            {
                this.m_OnJobSizeChangedDelegate(argJob, argOldSize, argNewSize);
            }
        }

        public void OnJobNameChanged(PrintJob argJob, string argOldName, string argNewName)
        {
            if (this.m_OnJobNameChangedDelegate != null)
            {
                this.m_OnJobNameChangedDelegate(argJob, argOldName, argNewName);
            }
        }

        public void OnJobNotifyUserChanged(PrintJob argJob, string argOldNotifyUser, string argNewNotifyUser)
        {
            if (this.m_OnJobNotifyUserChangedDelegate != null)
            {
                this.m_OnJobNotifyUserChangedDelegate(argJob, argOldNotifyUser, argNewNotifyUser);
            }
        }

        public void OnJobError(PrintJob argJob, PrinterStatus argPrinterStatus)
        {
            if (this.m_OnJobErrorDelegate != null)
            {
                this.m_OnJobErrorDelegate(argJob, argPrinterStatus);
            }
        }

        public void OnJobScheduleChanged(PrintJob argJob, PrintJobSchedule argJobSchedule)
        {
            if (this.m_OnJobScheduleChangedDelegate != null)
            {
                this.m_OnJobScheduleChangedDelegate(argJob, argJobSchedule);
            }
        }

        internal _IPrintJobEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }

    /// <summary>
    /// Receives the callbacks of one subscription; the provider sets the one delegate it was added
    /// for, and callbacks of the other events find null.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _IPrintQueueEvents_SinkHelper : _IPrintQueueEvents
    {
        public _IPrintQueueEvents_OnJobStartedEventHandler m_OnJobStartedDelegate;
        public _IPrintQueueEvents_OnJobSpooledEventHandler m_OnJobSpooledDelegate;
        public _IPrintQueueEvents_OnJobSentEventHandler m_OnJobSentDelegate;
        public _IPrintQueueEvents_OnJobPrintedEventHandler m_OnJobPrintedDelegate;
        public _IPrintQueueEvents_OnJobCompletedEventHandler m_OnJobCompletedDelegate;
        public _IPrintQueueEvents_OnJobCancelledEventHandler m_OnJobCancelledDelegate;
        public _IPrintQueueEvents_OnJobPausedEventHandler m_OnJobPausedDelegate;
        public _IPrintQueueEvents_OnJobResumedEventHandler m_OnJobResumedDelegate;
        public _IPrintQueueEvents_OnJobRestartedEventHandler m_OnJobRestartedDelegate;
        public _IPrintQueueEvents_OnJobFinalizedEventHandler m_OnJobFinalizedDelegate;
        public _IPrintQueueEvents_OnJobStatusChangedEventHandler m_OnJobStatusChangedDelegate;
        public _IPrintQueueEvents_OnJobTotalPagesChangedEventHandler m_OnJobTotalPagesChangedDelegate;
        public _IPrintQueueEvents_OnJobPagesPrintedChangedEventHandler m_OnJobPagesPrintedChangedDelegate;
        public _IPrintQueueEvents_OnJobSizeChangedEventHandler m_OnJobSizeChangedDelegate;
        public _IPrintQueueEvents_OnJobNameChangedEventHandler m_OnJobNameChangedDelegate;
        public _IPrintQueueEvents_OnJobNotifyUserChangedEventHandler m_OnJobNotifyUserChangedDelegate;
        public _IPrintQueueEvents_OnJobErrorEventHandler m_OnJobErrorDelegate;
        public _IPrintQueueEvents_OnJobScheduleChangedEventHandler m_OnJobScheduleChangedDelegate;
        public _IPrintQueueEvents_OnJobNewEventHandler m_OnJobNewDelegate;
        public _IPrintQueueEvents_OnPrintQueuePausedEventHandler m_OnPrintQueuePausedDelegate;
        public _IPrintQueueEvents_OnPrintQueueResumedEventHandler m_OnPrintQueueResumedDelegate;
        public _IPrintQueueEvents_OnPrintQueuePurgedEventHandler m_OnPrintQueuePurgedDelegate;
        public _IPrintQueueEvents_OnDefaultJobScheduleChangedEventHandler m_OnDefaultJobScheduleChangedDelegate;
        public int m_dwCookie;

        public void OnJobStarted(PrintJob argJob)
        {
            if (this.m_OnJobStartedDelegate != null)
            {
                this.m_OnJobStartedDelegate(argJob);
            }
        }

        public void OnJobSpooled(PrintJob argJob)
        {
            if (this.m_OnJobSpooledDelegate != null)
            {
                this.m_OnJobSpooledDelegate(argJob);
            }
        }

        public void OnJobSent(PrintJob argJob)
        {
            if (this.m_OnJobSentDelegate != null)
            {
                this.m_OnJobSentDelegate(argJob);
            }
        }

        public void OnJobPrinted(PrintJob argJob)
        {
            if (this.m_OnJobPrintedDelegate != null)
            {
                this.m_OnJobPrintedDelegate(argJob);
            }
        }

        public void OnJobCompleted(PrintJob argJob)
        {
            if (this.m_OnJobCompletedDelegate != null)
            {
                this.m_OnJobCompletedDelegate(argJob);
            }
        }

        public void OnJobCancelled(PrintJob argJob)
        {
            if (this.m_OnJobCancelledDelegate != null)
            {
                this.m_OnJobCancelledDelegate(argJob);
            }
        }

        public void OnJobPaused(PrintJob argJob)
        {
            if (this.m_OnJobPausedDelegate != null)
            {
                this.m_OnJobPausedDelegate(argJob);
            }
        }

        public void OnJobResumed(PrintJob argJob)
        {
            if (this.m_OnJobResumedDelegate != null)
            {
                this.m_OnJobResumedDelegate(argJob);
            }
        }

        public void OnJobRestarted(PrintJob argJob)
        {
            if (this.m_OnJobRestartedDelegate != null)
            {
                this.m_OnJobRestartedDelegate(argJob);
            }
        }

        public void OnJobFinalized(PrintJob argJob)
        {
            if (this.m_OnJobFinalizedDelegate != null)
            {
                this.m_OnJobFinalizedDelegate(argJob);
            }
        }

        public void OnJobStatusChanged(PrintJob argJob, PrintJobStatus argJobStatus)
        {
            if (this.m_OnJobStatusChangedDelegate != null)
            {
                this.m_OnJobStatusChangedDelegate(argJob, argJobStatus);
            }
        }

        public void OnJobTotalPagesChanged(PrintJob argJob, int argOldPages, int argNewPages)
        {
            if (this.m_OnJobTotalPagesChangedDelegate != null)
            {
                this.m_OnJobTotalPagesChangedDelegate(argJob, argOldPages, argNewPages);
            }
        }

        public void OnJobPagesPrintedChanged(PrintJob argJob, int argOldPages, int argNewPages)
        {
            if (this.m_OnJobPagesPrintedChangedDelegate != null)
            {
                this.m_OnJobPagesPrintedChangedDelegate(argJob, argOldPages, argNewPages);
            }
        }

        public void OnJobSizeChanged(PrintJob argJob, int argOldSize, int argNewSize)
        {
            if (this.m_OnJobSizeChangedDelegate != null)
            {
                this.m_OnJobSizeChangedDelegate(argJob, argOldSize, argNewSize);
            }
        }

        public void OnJobNameChanged(PrintJob argJob, string argOldName, string argNewName)
        {
            if (this.m_OnJobNameChangedDelegate != null)
            {
                this.m_OnJobNameChangedDelegate(argJob, argOldName, argNewName);
            }
        }

        public void OnJobNotifyUserChanged(PrintJob argJob, string argOldNotifyUser, string argNewNotifyUser)
        {
            if (this.m_OnJobNotifyUserChangedDelegate != null)
            {
                this.m_OnJobNotifyUserChangedDelegate(argJob, argOldNotifyUser, argNewNotifyUser);
            }
        }

        public void OnJobError(PrintJob argJob, PrinterStatus argPrinterStatus)
        {
            if (this.m_OnJobErrorDelegate != null)
            {
                this.m_OnJobErrorDelegate(argJob, argPrinterStatus);
            }
        }

        public void OnJobScheduleChanged(PrintJob argJob, PrintJobSchedule argJobSchedule)
        {
            if (this.m_OnJobScheduleChangedDelegate != null)
            {
                this.m_OnJobScheduleChangedDelegate(argJob, argJobSchedule);
            }
        }

        public void OnJobNew(PrintJob argJob)
        {
            if (this.m_OnJobNewDelegate != null)
            {
                this.m_OnJobNewDelegate(argJob);
            }
        }

        public void OnPrintQueuePaused(PrintQueue argPrintQueue)
        {
            if (this.m_OnPrintQueuePausedDelegate != null)
            {
                this.m_OnPrintQueuePausedDelegate(argPrintQueue);
            }
        }

        public void OnPrintQueueResumed(PrintQueue argPrintQueue)
        {
            if (this.m_OnPrintQueueResumedDelegate != null)
            {
                this.m_OnPrintQueueResumedDelegate(argPrintQueue);
            }
        }

        public void OnPrintQueuePurged(PrintQueue argPrintQueue)
        {
            if (this.m_OnPrintQueuePurgedDelegate != null)
            {
                this.m_OnPrintQueuePurgedDelegate(argPrintQueue);
            }
        }

        public void OnDefaultJobScheduleChanged(PrintQueue argPrintQueue, PrintJobSchedule argJobSchedule)
        {
            if (this.m_OnDefaultJobScheduleChangedDelegate != null)
            {
                this.m_OnDefaultJobScheduleChangedDelegate(argPrintQueue, argJobSchedule);
            }
        }

        internal _IPrintQueueEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }
}
