/*
 * Declares the COM coclass for a printer that raises _IPrinterEvents. Initialize takes the printer
 * name, SendFile submits a file under a job name, and Command runs a PrinterCommand with optional
 * VARIANT parameters.
 */
namespace DriverAutomationLibrary
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), Guid("9A95CD89-0B17-4598-BE2E-66F0DF4F307F"), ComSourceInterfaces(typeof(_IPrinterEvents)), TypeLibType((short) 2), ComImport]
    public partial class PrinterClass : IPrinter, Printer, _IPrinterEvents_Event
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Initialize([MarshalAs(UnmanagedType.BStr), In] string argPrinterName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        public virtual extern void SendFile([In, MarshalAs(UnmanagedType.BStr)] string argFileName, [In, MarshalAs(UnmanagedType.BStr)] string argJobName);
        /// <summary>
        /// The enum value goes across as a plain integer, and nothing in managed code checks that
        /// it falls within PrinterCommand's 1 to 26 range.
        /// </summary>
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Command([ComAliasName("DriverAutomationLibrary.PrinterCommand"), In] PrinterCommand argPrinterCommand, [Optional, In, MarshalAs(UnmanagedType.Struct)] object argCommandParameters);
    }
}
