/*
 * Declares the COM-imported interface for a print queue. The runtime supplies each method body and
 * forwards the call to the underlying COM object by its dispatch id.
 */
namespace DriverAutomationLibrary
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType((short) 0x1080), Guid("D34FF3FC-2C6B-4095-AD10-35FB4CF450D3")]
    public partial interface IPrintQueue
    {
        /// <summary>
        /// This returns nothing, so any jobs it reports can only reach the caller through the
        /// PrintJobs collection passed in. The optional filter travels as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        void EnumerateJobs([In, MarshalAs(UnmanagedType.Interface)] PrintJobs argJobsCollection, [Optional, In, MarshalAs(UnmanagedType.Struct)] object argFilter);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        void Pause();
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Resume();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
        void Purge();
    }
}
