/*
 * Declares the COM coclass for a print queue, implementing IPrintQueue and PrintQueue. Calls go
 * through runtime-supplied stubs, and ComSourceInterfaces exposes _IPrintQueueEvents as .NET
 * events. Unlike the other event-raising coclasses, it carries no TypeLibType attribute.
 */
namespace DriverAutomationLibrary
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), Guid("8295042E-FAD1-4909-B543-CB473D3B99D6"), ComSourceInterfaces(typeof(_IPrintQueueEvents)), ComImport]
    public partial class PrintQueueClass : IPrintQueue, PrintQueue, _IPrintQueueEvents_Event
    {
        /// <summary>
        /// The caller creates and passes the PrintJobs collection, such as a PrintJobsClass,
        /// because the call itself returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        public virtual extern void EnumerateJobs([In, MarshalAs(UnmanagedType.Interface)] PrintJobs argJobsCollection, [Optional, In, MarshalAs(UnmanagedType.Struct)] object argFilter);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        public virtual extern void Pause();
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Resume();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
        public virtual extern void Purge();
    }
}
