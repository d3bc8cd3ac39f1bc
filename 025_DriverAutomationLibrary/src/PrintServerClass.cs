/*
 * Declares the COM coclass for a print server that raises _IPrintServerEvents. Its one call takes
 * a caller-made Printers collection, such as a PrintersClass, and returns nothing, so results
 * arrive only through that collection.
 */
namespace DriverAutomationLibrary
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), Guid("2F258A8B-5D84-4101-B15E-A52EC1AA84C3"), TypeLibType((short) 2), ComSourceInterfaces(typeof(_IPrintServerEvents)), ComImport]
    public partial class PrintServerClass : IPrintServer, PrintServer, _IPrintServerEvents_Event
    {
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void EnumeratePrinters([In, MarshalAs(UnmanagedType.Interface)] Printers argPrinter, [Optional, In, MarshalAs(UnmanagedType.Struct)] object argFilter);
    }
}
