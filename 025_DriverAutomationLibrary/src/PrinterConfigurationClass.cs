/*
 * Declares the COM coclass for printer configuration, implementing IPrinterConfiguration and
 * PrinterConfiguration through runtime-forwarded extern methods. It declares no
 * ComSourceInterfaces, so it exposes no .NET events. Import, Export and ResetToDefaults each take
 * an optional VARIANT filter.
 */
namespace DriverAutomationLibrary
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Dispatch ids 11 to 13 here must stay equal to those on IPrinterConfiguration, since calls
    /// are matched by id.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("002821B4-6D4E-49CC-BBF0-EDED50458D16"), ComImport]
    public class PrinterConfigurationClass : IPrinterConfiguration, PrinterConfiguration
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        public virtual extern void Import([MarshalAs(UnmanagedType.BStr), In] string argFileName, [MarshalAs(UnmanagedType.Struct), Optional, In] object argFilter);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Export([In, MarshalAs(UnmanagedType.BStr)] string argFileName, [In, MarshalAs(UnmanagedType.Struct), Optional] object argFilter);
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ResetToDefaults([MarshalAs(UnmanagedType.Struct), In, Optional] object argFilter);
    }
}
