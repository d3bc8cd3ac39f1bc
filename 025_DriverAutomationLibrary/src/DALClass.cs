namespace DriverAutomationLibrary
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The library object whose licence string the Maestro service sets before it uses the other classes.
    /// </summary>
    [Guid("5C0B6B8E-3E2A-4F0B-9C55-0D7E3A61B2F1"), ComImport, TypeLibType((short) 0x1080)]
    public interface IDAL
    {
        [DispId(1)]
        string License { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] set; }
    }

    [ComImport, Guid("5C0B6B8E-3E2A-4F0B-9C55-0D7E3A61B2F1"), CoClass(typeof(DALClass))]
    public interface DAL : IDAL
    {
    }

    [ClassInterface(ClassInterfaceType.None), Guid("9E1C2D47-6A3B-4C1F-8E2D-1B7F0A9C4D53"), ComImport]
    public class DALClass : IDAL, DAL
    {
        [DispId(1)]
        public virtual extern string License { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] set; }
    }
}
