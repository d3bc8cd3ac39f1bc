/*
 * Declares the COM coclass wrapper for a print job. ClassInterfaceType.None means it exposes only
 * the interfaces it lists. The runtime forwards each extern method to the COM object, and
 * ComSourceInterfaces wires up _IPrintJobEvents so handlers can attach through
 * _IPrintJobEvents_Event.
 */
namespace DriverAutomationLibrary
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), Guid("A836399F-3222-48B7-8860-5F3883D23457"), TypeLibType((short) 2), ComSourceInterfaces(typeof(_IPrintJobEvents)), ComImport]
    public partial class PrintJobClass : IPrintJob, PrintJob, _IPrintJobEvents_Event
    {
        /// <summary>
        /// A job is identified by printer name plus job id, the same pair that PrintJobsClass.Find
        /// takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        public virtual extern void Initialize([In, MarshalAs(UnmanagedType.BStr)] string argPrinterName, [In] int argJobID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        public virtual extern void Cancel();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        public virtual extern void Pause();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)]
        public virtual extern void Resume();
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Restart();
    }
}
