/*
 * Declares the COM coclass for a print-job collection. It can be walked with foreach and can
 * create, add, remove, clear and look up jobs. It implements PrintJobs, the type
 * IPrintQueue.EnumerateJobs takes. Each dispatch id here mirrors the interface's, because COM
 * calls are matched by those ids.
 */
namespace DriverAutomationLibrary
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("9F804CB7-A2BE-4E21-8D5A-EE91F360F9CF"), ClassInterface(ClassInterfaceType.None), TypeLibType((short) 2)]
    public partial class PrintJobsClass : IPrintJobs, PrintJobs, IEnumerable
    {
        /// <summary>
        /// The -4 dispatch id, together with the enumerator custom marshaler, is what lets foreach
        /// walk the COM collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4), TypeLibFunc(1)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PrintJob Create();
        /// <summary>
        /// Jobs go in and out as typed PrintJob interfaces, unlike in PrintersClass, which takes
        /// printers as VARIANTs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        public virtual extern void Add([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)]
        public virtual extern void Remove([In, MarshalAs(UnmanagedType.Interface)] PrintJob argJob);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
        public virtual extern void RemoveAll();
        /// <summary>
        /// Looks a job up by the same printer-name and job-id pair that PrintJobClass.Initialize
        /// takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(15)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PrintJob Find([In, MarshalAs(UnmanagedType.BStr)] string argPrinterName, [In] int argJobID);
    }
}
