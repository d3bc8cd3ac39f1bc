/*
 * Declares a COM-imported port interface for queries. StartQuery hands back an integer id, and
 * that id is the only thing WaitForQuery and GetQueryResponse take, so a caller must keep it to
 * reach the query later.
 */
namespace DriverAutomationLibrary
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("B3F98D94-76CC-4193-B810-A599D827D0A3"), ComImport, TypeLibType((short) 0x1080)]
    public interface IPrinterPort
    {
        /// <summary>
        /// Dispatch ids here start at 0xc9 rather than 11 as in the other interfaces.
        /// PrinterPortClass must use the same values.
        /// </summary>
        [DispId(0xc9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int StartQuery([In, MarshalAs(UnmanagedType.Interface)] QueryCommand argQueryCommand);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xca)]
        void WaitForQuery([In] int argQueryID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xcb)]
        [return: MarshalAs(UnmanagedType.Interface)]
        QueryResponse GetQueryResponse([In] int argQueryID);
    }
}
