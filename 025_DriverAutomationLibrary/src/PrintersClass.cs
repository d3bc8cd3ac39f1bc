/*
 * Declares the COM coclass for a printer collection. Foreach walks it through the new-enum
 * GetEnumerator, Create hands back a Printer, and Add and Remove take the printer as a VARIANT. It
 * implements Printers, the collection type that IPrintServer.EnumeratePrinters takes.
 */
namespace DriverAutomationLibrary
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), Guid("2B65002B-B379-4DFB-B220-8C5808392084"), ComImport, TypeLibType((short) 2)]
    public partial class PrintersClass : IPrinters, Printers, IEnumerable
    {
        /// <summary>
        /// Dispatch id -4 marks the COM new-enum member, and the custom marshaler wraps the COM
        /// enumerator so that .NET code sees an IEnumerator.
        /// </summary>
        [DispId(-4), TypeLibFunc(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Printer Create();
        /// <summary>
        /// Add and Remove take an object marshaled as a VARIANT, so anything a VARIANT can hold
        /// reaches the COM side, and what is accepted is decided there.
        /// </summary>
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Add([MarshalAs(UnmanagedType.Struct), In] object argPrinter);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)]
        public virtual extern void Remove([MarshalAs(UnmanagedType.Struct), In] object argPrinter);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
        public virtual extern void RemoveAll();
    }
}
