/*
 * Declares a COM-imported printer collection. It can be walked with foreach through GetEnumerator,
 * and it can also create, add and remove printers. Printers are added and removed as VARIANTs
 * rather than as typed interfaces.
 */
namespace DriverAutomationLibrary
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("C50FB9D8-4DA4-4BC0-B2B3-990193AC1647"), TypeLibType((short) 0x1080)]
    public partial interface IPrinters : IEnumerable
    {
        /// <summary>
        /// Dispatch id -4 is the standard COM new-enum id, and the custom marshaler wraps the COM
        /// enumerator as a .NET IEnumerator. The 'new' keyword hides IEnumerable.GetEnumerator with
        /// this marshaled version.
        /// </summary>
        [DispId(-4), TypeLibFunc(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Printer Create();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        void Add([In, MarshalAs(UnmanagedType.Struct)] object argPrinter);
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Remove([MarshalAs(UnmanagedType.Struct), In] object argPrinter);
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoveAll();
    }
}
