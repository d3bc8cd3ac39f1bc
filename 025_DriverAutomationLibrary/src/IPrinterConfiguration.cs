/*
 * Declares a COM-imported interface that imports, exports and resets printer settings. Both file
 * calls take the path as a BSTR, and all three accept an optional VARIANT filter.
 */
namespace DriverAutomationLibrary
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This interface is not partial, so all of its members are declared here, and it gives
    /// dispatch ids 11 to 13 to its three calls.
    /// </summary>
    [ComImport, Guid("BB2B0BD0-882E-4F5C-A50C-0CBCF73823DB"), TypeLibType((short) 0x1080)]
    public interface IPrinterConfiguration
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        void Import([MarshalAs(UnmanagedType.BStr), In] string argFileName, [MarshalAs(UnmanagedType.Struct), Optional, In] object argFilter);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Export([In, MarshalAs(UnmanagedType.BStr)] string argFileName, [In, MarshalAs(UnmanagedType.Struct), Optional] object argFilter);
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ResetToDefaults([MarshalAs(UnmanagedType.Struct), In, Optional] object argFilter);
    }
}
