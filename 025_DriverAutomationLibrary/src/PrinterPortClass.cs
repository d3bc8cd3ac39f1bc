/*
 * Declares the COM coclass for a printer port, implementing IPrinterPort and PrinterPort with no
 * event source. A caller starts a query, keeps the returned integer id, and passes it to the wait
 * and response calls.
 */
namespace DriverAutomationLibrary
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), Guid("24289DC4-2D4C-4CC8-AC1A-E147495D6280"), ComImport]
    public class PrinterPortClass : IPrinterPort, PrinterPort
    {
        /// <summary>
        /// Its dispatch ids, 0xc9 to 0xcb, match those of IPrinterPort.
        /// </summary>
        [DispId(0xc9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int StartQuery([In, MarshalAs(UnmanagedType.Interface)] QueryCommand argQueryCommand);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xca)]
        public virtual extern void WaitForQuery([In] int argQueryID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xcb)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern QueryResponse GetQueryResponse([In] int argQueryID);
    }
}
