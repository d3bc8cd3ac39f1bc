/*
 * Declares a COM-imported printer interface. Initialize, at dispatch id 1, takes the printer name
 * as a BSTR. The other two calls send a file under a job name or issue a PrinterCommand.
 */
namespace DriverAutomationLibrary
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("82A3C122-FC3A-4091-8736-E324336E31A0"), TypeLibType((short) 0x1080), ComImport]
    public partial interface IPrinter
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Initialize([MarshalAs(UnmanagedType.BStr), In] string argPrinterName);
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SendFile([MarshalAs(UnmanagedType.BStr), In] string argFileName, [MarshalAs(UnmanagedType.BStr), In] string argJobName);
        /// <summary>
        /// The enum is passed as its integer value. Any extra parameters ride in one optional
        /// VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        void Command([ComAliasName("DriverAutomationLibrary.PrinterCommand"), In] PrinterCommand argPrinterCommand, [Optional, In, MarshalAs(UnmanagedType.Struct)] object argCommandParameters);
    }
}
