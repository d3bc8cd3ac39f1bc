/*
 * Declares a COM-imported print server interface with a single call. Because that call returns
 * nothing, its printers come back only through the Printers collection the caller passes in.
 */
namespace DriverAutomationLibrary
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("32E5BC53-E1B0-4616-A538-762316CE6DDE"), TypeLibType((short) 0x1080)]
    public partial interface IPrintServer
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        void EnumeratePrinters([In, MarshalAs(UnmanagedType.Interface)] Printers argPrinter, [Optional, MarshalAs(UnmanagedType.Struct), In] object argFilter);
    }
}
