/*
 * Gives managed code access to a native, reference-counted object model. It declares P/Invoke
 * entry points into the C runtime, MFC, OLE, GDI+, kernel32, user32 and two application DLLs, plus
 * static helpers that read and write native structures at fixed byte offsets through raw pointers.
 * Most helpers take the native object as their first argument `b` and act as its member function,
 * copy constructor or assignment operator, returning `b` so calls can chain. Pointers are held in
 * 4-byte int slots, so every offset assumes 4-byte pointers. The last part tracks module startup
 * and teardown in fixed-address statics and shared counters: InitializeModule raises `asp`, and
 * CleanupAfterFailure or OnDomainUnload lowers it again.
 */
#pragma warning disable CS0109

using Seagull.BtSystem;

using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Threading;

using ATL;

using Gdiplus;

internal unsafe partial class Module1
{
    /// <summary>
    /// Set to 1 by OnDomainUnload through Interlocked.Exchange, so the unload work runs at most
    /// once until ResetUninitialized clears it; FixedAddressValueType keeps the field at one
    /// address so native code can hold a pointer to it.
    /// </summary>
    [FixedAddressValueType]
    internal static int s_uninitialized;

    /// <summary>
    /// Progress record that ResetVtablesProgress returns to its default value.
    /// </summary>
    [FixedAddressValueType]
    internal static c.Progress.State s_vtablesProgress;

    /// <summary>
    /// Cleared by ResetIsDefaultDomain.
    /// </summary>
    [FixedAddressValueType]
    internal static bool s_isDefaultDomain;

    [FixedAddressValueType]
    internal static c.Progress.State s_nativeProgress;

    /// <summary>
    /// OnDomainUnload does nothing while this is zero; ResetInitialized sets it back to zero.
    /// </summary>
    [FixedAddressValueType]
    internal static int s_initialized;

    [FixedAddressValueType]
    internal static c.Progress.State s_perProcessProgress;

    [FixedAddressValueType]
    internal static c.Progress.State s_perAppDomainProgress;

    /// <summary>
    /// Capacity of the per-domain exit list in function pointers; _initatexit_app_domain sets it to
    /// 32 to match its 128-byte buffer.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    [FixedAddressValueType]
    internal static c.ahj s_exitListHolder;

    /// <summary>
    /// Start of the per-domain exit list, stored in encoded form; _initatexit_app_domain sets it
    /// and __onexitend_app_domain to the same value, so a fresh list holds no entries.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;

    [FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// C runtime startup routine for a wide-character WinMain program, declared with the
    /// single-threaded apartment attribute.
    /// </summary>
    [DllImport("msvcr80.dll", PreserveSig = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [STAThread]
    public static extern uint _wWinMainCRTStartup();

    /// <summary>
    /// Declared with ThisCall, so p0 is passed as the native object's this pointer;
    /// SStringACopyConstruct is its caller here.
    /// </summary>
    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern ce* bfl(ce* p0, ce* p1);

    /// <summary>
    /// MFC archive exception thrower; ArchiveEnsureRead and the ArchiveSerialize helpers call it
    /// with code 3 and a null file name after a short read.
    /// </summary>
    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void AfxThrowArchiveException(int p0, char* p1);

    [DllImport("CmdrCore.dll", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern uint bfm(MessageData* p0);

    [DllImport("CmdrCore.dll", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool bfn(MessageData* p0, uint p1);

    [DllImport("CmdrCore.dll", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern cc* GetString(uint p0);

    [DllImport("CmdrGlobal.DLL", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern cc* bfp(SXmlString* p0, cc* p1, char* p2);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern cc* bfq(cc* p0, lk* p1);

    [DllImport("CmdrGlobal.DLL", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern void bfr(SXmlString* p0, SXmlString* p1);

    [DllImport("CmdrCore.dll", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern cc* bfs(SMsgInfo* p0, cc* p1);

    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void delete(void* p0);

    /// <summary>
    /// C runtime operator new; DataServicesClone, DataServicesCreateObject and
    /// GetSecurityCenterSupport check its result for null before constructing into it.
    /// </summary>
    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void* @new(uint p0);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern uint GetCurrentProcessId();

    [DllImport("CmdrGlobal.DLL", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern cc* bft(SGeneralValues* p0, cc* p1);

    /// <summary>
    /// Writes the braced text form of the GUID into p1, which holds p2 characters, and returns the
    /// number of characters written.
    /// </summary>
    [DllImport("ole32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int StringFromGUID2(_GUID* p0, char* p1, int p2);

    [DllImport("CmdrGlobal.dll", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern cc* bfu(SMsgInfo* p0, cc* p1);

    [DllImport("CmdrCore.DLL", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern void bfv(SXmlString* p0, char* p1, char* p2);

    [DllImport("CmdrGlobal.DLL", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern void bfw(SXmlString* p0);

    [DllImport("CmdrCore.dll", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern SXmlString* bfx(SXmlString* p0, char* p1, char* p2);

    /// <summary>
    /// Fills p0 with a newly generated GUID and returns an HRESULT.
    /// </summary>
    [DllImport("ole32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int CoCreateGuid(_GUID* p0);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void bfy(CArchive* p0, uint p1);

    [DllImport("CmdrCore.dll", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern void bfz(SArchive* p0, uint* p1);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void bga(CArchive* p0);

    [DllImport("CmdrCore.DLL", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern void bgb(SMsgTarget* p0, SArchive* p1);

    [DllImport("CmdrCore.DLL", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern void bgc(SMsgTarget* p0);

    [DllImport("CmdrCore.DLL", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern SObject* bgd(SObject* p0, SObject* p1);

    /// <summary>
    /// GetEncryptionKey's buffers come from bgv, and FreeKeyBuffer hands them back through this
    /// import.
    /// </summary>
    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void bge(void* p0);

    [DllImport("CmdrCore.dll", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern void bgf(SMsgTarget* p0);

    [DllImport("CmdrCore.dll", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern SMsgTarget* bgg(SMsgTarget* p0);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern CObject* bgh(CArchive* p0, CRuntimeClass* p1);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void AfxClassInit(CRuntimeClass* p0);

    [DllImport("CmdrCore.dll", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern CRuntimeClass* bgi();

    [DllImport("CmdrCore.dll", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool bgj(MessageData* p0, uint p1);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern char* bgk(lk* p0);

    [DllImport("CmdrCore.dll", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern void bgl(MRecipient* p0);

    [DllImport("CmdrCore.dll", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern MRecipient* bgm(MRecipient* p0, MRecipient* p1);

    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int __CxxQueryExceptionSize();

    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int __CxxDetectRethrow(void* p0);

    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    /// <summary>
    /// Three bgn overloads share one name and differ only by argument; SStringWCopyConstruct uses
    /// the (cc*, cc*) form and ArchiveCopyConstruct the one-argument form.
    /// </summary>
    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern cc* bgn(cc* p0, char* p1);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern cc* bgn(cc* p0, cc* p1);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void bgo(cc* p0);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern cc* bgn(cc* p0);

    [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void* LocalFree(void* p0);

    /// <summary>
    /// Called with a byte count; ArchiveEnsureRead and ArchiveSerializeUInts treat any return value
    /// other than the requested count as a short read and throw.
    /// </summary>
    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern uint bgp(CArchive* p0, void* p1, uint p2);

    /// <summary>
    /// Called by the ArchiveSerialize helpers when the archive is storing, with a byte count of at
    /// most 536870911 * 4.
    /// </summary>
    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void bgq(CArchive* p0, void* p1, uint p2);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern uint bgr(CArchive* p0);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void bgs(CArchive* p0, uint p1);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void AfxThrowInvalidArgException();

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern uint RegisterWindowMessageW(char* p0);

    [DllImport("oleaut32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern uint SysStringByteLen(char* p0);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void AfxThrowOleException(int p0);

    [DllImport("MSVCP80.dll", PreserveSig = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern void _com_issue_error(int p0);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern CPlex* bgt(CPlex** p0, uint p1, uint p2);

    /// <summary>
    /// PermissionListRemoveAll passes the list's block chain here before zeroing the field that
    /// held it.
    /// </summary>
    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void bgu(CPlex* p0);

    [DllImport("OleAut32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int SystemTimeToVariantTime(_SYSTEMTIME* p0, double* p1);

    [DllImport("OleAut32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void VariantInit(tagVARIANT* p0);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void AfxThrowMemoryException();

    [DllImport("OleAut32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern char* SysAllocStringByteLen(sbyte* p0, uint p1);

    [DllImport("OleAut32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

    [DllImport("OleAut32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int VariantTimeToSystemTime(double p0, _SYSTEMTIME* p1);

    /// <summary>
    /// Atomically increments the 32-bit value at p0 and returns the new value; every reference
    /// count in this class is raised through it.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int InterlockedIncrement(int* p0);

    /// <summary>
    /// Allocation routine used by GetEncryptionKey for the key buffer that FreeKeyBuffer later
    /// releases through bge.
    /// </summary>
    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void* bgv(uint p0);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern uint bgw(CCmdTarget* p0);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern cc* bgx(cc* p0, char* p1);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern lk* bgy(lk* p0, IAtlStringMgr* p1);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void bgz(lk* p0);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern CWinThread* AfxGetThread();

    [DllImport("MFC80U.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern IAtlStringMgr* AfxGetStringManager();

    [DllImport("gdiplus.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern Status GdipCloneStringFormat(GpStringFormat* p0, GpStringFormat** p1);

    [DllImport("gdiplus.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern Status GdipClonePath(GpPath* p0, GpPath** p1);

    [DllImport("msvcr80.dll", PreserveSig = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern void* _getFiberPtrId();

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void _amsg_exit(int p0);

    [DllImport("msvcr80.dll", PreserveSig = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern void __security_init_cookie();

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void Sleep(uint p0);

    /// <summary>
    /// Two overloads take a managed message string, one with an Exception; InitializeModule passes
    /// the stored failure text and the caught exception here.
    /// </summary>
    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void bha(string p0, Exception p1);

    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void bha(string p0);

    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void bhb();

    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void bhc(Exception p0, Exception p1);

    /// <summary>
    /// InitializeUninitializer passes an EventHandler wrapping OnDomainUnload here.
    /// </summary>
    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void bhd(EventHandler p0);

    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void _cexit();

    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void terminate();

    /// <summary>
    /// Encodes a pointer so the stored value is not the raw address; _decode_pointer reverses it.
    /// The exit-list heads are kept in encoded form.
    /// </summary>
    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void* _encode_pointer(void* p0);

    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void* _decode_pointer(void* p0);

    [DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void* _encoded_null();

    internal static SStringW* SStringWCopyConstruct(SStringW* b, SStringW* stringSrc)
    {
        // Hands both objects to the MFC bgn import, then returns the destination so calls can
        // chain like a C++ constructor.
        bgn((cc*)b, (cc*)stringSrc);
        return b;
    }

    internal static SStringA* SStringACopyConstruct(SStringA* b, SStringA* stringSrc)
    {
        // Same shape as SStringWCopyConstruct, but through bfl.
        bfl((ce*)b, (ce*)stringSrc);
        return b;
    }

    /// <summary>
    /// The message-info accessors follow one fixed layout: text at 36, id 40, severity 44, type 48,
    /// code 52, source 56, category 60, details 64. The string accessors return the address of the
    /// field inside b rather than a copy, so the result is valid only while b lives.
    /// </summary>
    internal static cc* GetMsgInfoSource(SMsgInfo* b)
    {
        return (cc*)((nint)b + 56);
    }

    internal static cc* GetMsgInfoCategory(SMsgInfo* b)
    {
        return (cc*)((nint)b + 60);
    }

    internal static cc* GetMsgInfoDetails(SMsgInfo* b)
    {
        return (cc*)((nint)b + 64);
    }

    internal static cc* GetMsgInfoText(SMsgInfo* b)
    {
        return (cc*)((nint)b + 36);
    }

    internal static int GetMsgInfoId(SMsgInfo* b)
    {
        // The integer accessors read the value directly, so a change to the structure's layout
        // silently shifts every result.
        return *(int*)((nint)b + 40);
    }

    internal static int GetMsgInfoSeverity(SMsgInfo* b)
    {
        return *(int*)((nint)b + 44);
    }

    internal static int GetMsgInfoType(SMsgInfo* b)
    {
        return *(int*)((nint)b + 48);
    }

    internal static int GetMsgInfoCode(SMsgInfo* b)
    {
        return *(int*)((nint)b + 52);
    }

    internal static void MsgTargetReset(SMsgTarget* b)
    {
    }

    /// <summary>
    /// The enabled flag is one byte at offset 8; any non-zero byte counts as enabled.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool MsgTargetIsEnabled(SMsgTarget* b)
    {
        return *(byte*)((nint)b + 8) != 0;
    }

    /// <summary>
    /// Flags are a 32-bit mask at offset 12, shared with MsgTargetSetFlag.
    /// </summary>
    internal static uint MsgTargetGetFlags(SMsgTarget* b)
    {
        return (uint)(*(int*)((nint)b + 12));
    }

    /// <summary>
    /// With bSet true the bits of flag are ORed in; otherwise they are masked out with AND NOT.
    /// Several bits can change in one call. Example: flags 0x5, flag 0x4, bSet false gives 0x1.
    /// </summary>
    internal static void MsgTargetSetFlag(SMsgTarget* b, uint flag, [MarshalAs(UnmanagedType.U1)] bool bSet)
    {
        if ((byte)(bSet ? 1 : 0) != 0)
        {
            *(int*)((nint)b + 12) = *(int*)((nint)b + 12) | (int)flag;
        }
        else
        {
            *(int*)((nint)b + 12) = *(int*)((nint)b + 12) & ~unchecked((int)flag);
        }
    }

    /// <summary>
    /// The encoder type is a 32-bit value at offset 16, cast straight to EncoderType.ID without a
    /// range check.
    /// </summary>
    internal static EncoderType.ID MsgTargetGetEncoderType(SMsgTarget* b)
    {
        return (EncoderType.ID)(*(int*)((nint)b + 16));
    }

    /// <summary>
    /// Writes a single byte at offset 24 of the 28-byte object that DataServicesClone and
    /// DataServicesCreateObject allocate.
    /// </summary>
    internal static void DataServicesEnableMessages(SMsgTargetDataServices* b, [MarshalAs(UnmanagedType.U1)] bool bEnableMessages)
    {
        *(bool*)((nint)b + 24) = bEnableMessages;
    }

    internal static SMsgTarget* DataServicesClone(SMsgTargetDataServices* b)
    {
        SMsgTargetDataServices* pSMsgTargetDataServices = (SMsgTargetDataServices*)@new(28u);
        SMsgTargetDataServices* result;
        bool flag = false;
        try
        {
            if (pSMsgTargetDataServices != null)
            {
                result = auo(pSMsgTargetDataServices, b);
            }
            else
            {
                result = null;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delegate*<void*, void> pfnCleanup = &DeleteObject;
                ___CxxCallUnwindDelDtor(pfnCleanup, pSMsgTargetDataServices);
            }
        }
        return (SMsgTarget*)result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DataServicesIsValid(SMsgTargetDataServices* b)
    {
        // Returns true whatever the state at offset 20 holds.
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DataServicesIsFailed(SMsgTargetDataServices* b)
    {
        // The state at offset 20 drives these predicates: 3 is failed, 2 is running, 1 or 2 is
        // active, and 0 to 2 is available. Example: state 1 is active and available but not
        // running or failed; state 3 matches only failed.
        return (byte)((*(int*)((nint)b + 20) == 3) ? 1u : 0u) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DataServicesIsRunning(SMsgTargetDataServices* b)
    {
        return (byte)((*(int*)((nint)b + 20) == 2) ? 1u : 0u) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DataServicesIsActive(SMsgTargetDataServices* b)
    {
        int result;
        // Values 1 and 2 fall through to the same case; every other value, including negative
        // ones, gives false.
        switch (*(int*)((nint)b + 20))
        {
            case 1:
            case 2:
                result = 1;
                break;
            default:
                result = 0;
                break;
        }
        return (byte)result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DataServicesIsAvailable(SMsgTargetDataServices* b)
    {
        int result;
        // State 0 is available without being active, which separates this predicate from
        // DataServicesIsActive.
        switch (*(int*)((nint)b + 20))
        {
            case 0:
            case 1:
            case 2:
                result = 1;
                break;
            default:
                result = 0;
                break;
        }
        return (byte)result != 0;
    }

    /// <summary>
    /// Same allocate, construct and free-on-throw pattern as DataServicesClone, but with the
    /// one-argument auo.
    /// </summary>
    internal static CObject* DataServicesCreateObject()
    {
        SMsgTargetDataServices* pSMsgTargetDataServices = (SMsgTargetDataServices*)@new(28u);
        SMsgTargetDataServices* result;
        bool flag = false;
        try
        {
            if (pSMsgTargetDataServices != null)
            {
                result = auo(pSMsgTargetDataServices);
            }
            else
            {
                result = null;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delegate*<void*, void> pfnCleanup = &DeleteObject;
                ___CxxCallUnwindDelDtor(pfnCleanup, pSMsgTargetDataServices);
            }
        }
        return (CObject*)result;
    }

    internal static CRuntimeClass* DataServicesGetRuntimeClass()
    {
        // Returns the runtime class that bgi supplies.
        return bgi();
    }

    internal static void DataServicesInitClass()
    {
        // Registers the runtime class returned by auk with MFC, as an AFX_CLASSINIT object would.
        AfxClassInit(auk());
    }

    /// <summary>
    /// Reads an object of auk's runtime class from the archive and stores it in *pOb, then returns
    /// the archive so reads can chain like operator&gt;&gt;.
    /// </summary>
    internal static CArchive* DataServicesReadObject(CArchive* ar, SMsgTargetDataServices** pOb)
    {
        *pOb = (SMsgTargetDataServices*)bgh(ar, auk());
        return ar;
    }

    internal static SMsgTargetDataServices* DataServicesAssign(SMsgTargetDataServices* b, SMsgTargetDataServices* rhObj)
    {
        // Skips bgd when the two pointers are the same object, so assigning an object to itself
        // changes nothing.
        if (b != rhObj)
        {
            bgd((SObject*)b, (SObject*)rhObj);
        }
        return b;
    }

    internal static void DataServicesCleanup(SMsgTargetDataServices* b)
    {
    }

    internal static uint DataServicesGetTargetType(SMsgTargetDataServices* b)
    {
        // A fixed target-type code; callers compare against this constant rather than reading any
        // field of b.
        return 32u;
    }

    internal static SMsgTargetPage* DataServicesGetPage(SMsgTargetDataServices* b)
    {
        // This target type has no page, so callers must handle null.
        return null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSystemDbSetup()
    {
        bool result;
        try
        {
            // A null result and any exception thrown while fetching or reading the settings both
            // produce false, so callers cannot tell "not set up" from "lookup failed".
            XmlDataService serverProperties = SMsgDataServices.GetServerProperties();
            if (null == serverProperties)
            {
                result = false;
            }
            else
            {
                result = serverProperties.Settings.SystemDbIsSetup;
            }
        }
        catch (Exception)
        {
            result = false;
        }
        return result;
    }

    internal static void ObjectCopyConstruct(SObject* b, SObject* h)
    {
    }

    /// <summary>
    /// The object flags are a 32-bit field at offset 4, replaced whole; ObjectGetFlags reads the
    /// same slot.
    /// </summary>
    internal static void ObjectSetFlags(SObject* b, int flag)
    {
        *(int*)((nint)b + 4) = flag;
    }

    internal static int ObjectGetFlags(SObject* b)
    {
        return *(int*)((nint)b + 4);
    }

    internal static void ObjectDump(CObject* b, CDumpContext* dc)
    {
    }

    internal static void ObjectAssertValid(CObject* b)
    {
    }

    internal static int GuidEquals(_GUID* guidOne, _GUID* guidOther)
    {
        return IsEqualGUID(guidOne, guidOther);
    }

    /// <summary>
    /// Compares the two GUIDs byte by byte and stops at the first mismatch, returning 0. The
    /// counter starts at 16 and falls by one per matching byte; when it reaches 1 and the 16th byte
    /// also matches, the result is 1. Example: GUIDs differing only in their last byte pass 15
    /// rounds and then return 0.
    /// </summary>
    internal static int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        uint num = 16u;
        sbyte* left = (sbyte*)rguid1;
        sbyte* right = (sbyte*)rguid2;
        while (*left == *right)
        {
            if (1 == num)
            {
                return 1;
            }
            num--;
            left++;
            right++;
        }
        return 0;
    }

    internal static CArchive* ArchiveReadInt32(CArchive* b, int* i)
    {
        // Forwards to bhq and returns its archive pointer for chaining.
        return bhq(b, i);
    }

    internal static int ArchiveIsLoading(CArchive* b)
    {
        // Bit 0 of the mode word at offset 24 means loading. ArchiveIsStoring returns its
        // complement, so the two always disagree. Example: mode 0x1 gives loading 1 and storing 0.
        return *(int*)((nint)b + 24) & 1;
    }

    internal static int ArchiveIsStoring(CArchive* b)
    {
        return ~*(int*)((nint)b + 24) & 1;
    }

    internal static AFX_CLASSINIT* ClassInitConstruct(AFX_CLASSINIT* b, CRuntimeClass* pNewClass)
    {
        // Registers the class as a side effect of construction; b itself is not written.
        AfxClassInit(pNewClass);
        return b;
    }

    /// <summary>
    /// Matches the void(void*) shape that ___CxxCallUnwindDelDtor expects for its cleanup pointer.
    /// </summary>
    internal static void DeleteObject(void* p)
    {
        delete(p);
    }

    internal static void* AllocateObject(uint nSize)
    {
        return @new(nSize);
    }

    /// <summary>
    /// Placement form: returns _Where unchanged and ignores the size, so nothing is allocated.
    /// </summary>
    internal static void* @new(uint __unnamed000, void* _Where)
    {
        return _Where;
    }

    internal static void delete(void* b, void* h)
    {
    }

    /// <summary>
    /// This HRESULT is the same code ComBstrCopyConstruct raises when allocation returns null, and
    /// is routed to AfxThrowMemoryException; any other failure goes to AfxThrowOleException.
    /// </summary>
    internal static void ThrowOleError(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    /// <summary>
    /// Copies using SysStringByteLen and SysAllocStringByteLen, so embedded nulls and odd byte
    /// lengths carry over exactly. A null source leaves b null without error. A non-null source
    /// whose copy comes back null raises the allocation failure through ThrowOleError after b has
    /// been set to null.
    /// </summary>
    internal static CComBSTR* ComBstrCopyConstruct(CComBSTR* b, CComBSTR* src)
    {
        char* result;
        char* source = *(char**)src;
        if (source == null)
        {
            result = null;
        }
        else
        {
            result = SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
        }
        *(char**)b = result;
        if (*(char**)src != null && result == null)
        {
            ThrowOleError(-2147024882);
        }
        return b;
    }

    /// <summary>
    /// Returns a fresh BSTR that the caller owns, or null when b holds none; unlike
    /// ComBstrCopyConstruct it does not raise an error when allocation returns null.
    /// </summary>
    internal static char* ComBstrCopy(CComBSTR* b)
    {
        char* source = *(char**)b;
        char* result;
        if (source == null)
        {
            result = null;
        }
        else
        {
            result = SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ComBstrIsEmpty(CComBSTR* b)
    {
        // Checks only for a null BSTR pointer; an allocated zero-length string counts as not
        // empty.
        return (byte)((*(int*)b == 0) ? 1u : 0u) != 0;
    }

    /// <summary>
    /// The vt field is set to 0, the empty variant type, before VariantCopy so that VariantCopy
    /// does not try to clear uninitialised memory in b. On failure b becomes an error variant (type
    /// 10) carrying the HRESULT at offset 8 before ThrowOleError is raised.
    /// </summary>
    internal static CComVariant* ComVariantCopyConstruct(CComVariant* b, CComVariant* varSrc)
    {
        *(short*)b = 0;
        int num = VariantCopy((tagVARIANT*)b, (tagVARIANT*)varSrc);
        if (num < 0)
        {
            *(short*)b = 10;
            *(int*)((nint)b + 8) = num;
            ThrowOleError(num);
        }
        return b;
    }

    internal static int ComVariantCopyRaw(CComVariant* b, tagVARIANT* pSrc)
    {
        // Returns the HRESULT without throwing, leaving the caller to check it.
        return VariantCopy((tagVARIANT*)b, pSrc);
    }

    /// <summary>
    /// Unlike ComVariantCopyConstruct it does not reset vt first, so b must already hold a valid
    /// variant that VariantCopy can clear.
    /// </summary>
    internal static void ComVariantCopy(CComVariant* b, tagVARIANT* pSrc)
    {
        int num = VariantCopy((tagVARIANT*)b, pSrc);
        if (num < 0)
        {
            *(short*)b = 10;
            *(int*)((nint)b + 8) = num;
            ThrowOleError(num);
        }
    }

    internal static CFileTimeSpan* FileTimeSpanCopyConstruct(CFileTimeSpan* b, CFileTimeSpan* span)
    {
        *(long*)b = *(long*)span;
        return b;
    }

    internal static int _AfxInitManaged()
    {
        return 0;
    }

    internal static CObject* ObjectConstruct(CObject* b)
    {
        return b;
    }

    internal static void ObjectDestruct(CObject* b)
    {
    }

    /// <summary>
    /// Only the field at offset 20 is touched, through the one-argument bgn; arSrc is not read.
    /// </summary>
    internal static CArchive* ArchiveCopyConstruct(CArchive* b, CArchive* arSrc)
    {
        bgn((cc*)((nint)b + 20));
        return b;
    }

    /// <summary>
    /// A short read of any size, including a zero-byte read at end of data, throws an archive
    /// exception with code 3.
    /// </summary>
    internal static void ArchiveEnsureRead(CArchive* b, void* lpBuf, uint nCount)
    {
        if (bgp(b, lpBuf, nCount) != nCount)
        {
            AfxThrowArchiveException(3, null);
        }
    }

    internal static CDumpContext* DumpContextCopyConstruct(CDumpContext* b, CDumpContext* dcSrc)
    {
        return b;
    }

    internal static void* PlexGetData(CPlex* b)
    {
        // The data area starts right after the 4-byte header at the start of each block.
        return (void*)((nint)b + 4);
    }

    internal static int OleDateTimeFromSystemTime(COleDateTime* b, _SYSTEMTIME* systimeSrc)
    {
        // avr writes the converted date as a double into b; its status code is returned unchanged.
        return avr(systimeSrc, (double*)b);
    }

    internal static uint CmdTargetAddRef(CCmdTarget* b)
    {
        // The reference count is the 32-bit field at offset 4; the value returned is the count
        // after the increment. UndoActionAssign and EventPtrAssign raise the same field.
        return (uint)InterlockedIncrement((int*)((nint)b + 4));
    }

    internal static uint HashKey(uint key)
    {
        // Drops the low four bits. Example: 0x1230 and 0x123F both hash to 0x123, so keys
        // differing only in those bits share a bucket.
        return key >> 4;
    }

    internal static void CheckComResult(int hr)
    {
        // Only negative HRESULTs are failures; success codes such as 1 pass through without a
        // call.
        if (hr < 0)
        {
            _com_issue_error(hr);
        }
    }

    internal static _bstr_t* BstrCopyConstruct(_bstr_t* b, _bstr_t* s)
    {
        // Shares the source's data block instead of copying the text and raises the block's
        // reference count at offset 8; a zero pointer means an empty string and is copied without
        // touching any count.
        int num = *(int*)s;
        *(int*)b = num;
        if (num != 0)
        {
            InterlockedIncrement((int*)(num + 8));
        }
        return b;
    }

    /// <summary>
    /// Same reference-count step as BstrCopyConstruct, done on the object already in place.
    /// </summary>
    internal static void BstrAddRef(_bstr_t* b)
    {
        uint num = (uint)(*(int*)b);
        if (num != 0)
        {
            InterlockedIncrement((int*)(num + 8u));
        }
    }

    internal static uint BstrDataAddRef(_bstr_t.Data_t* b)
    {
        // The count lives 8 bytes into the data block; the value returned is read back after the
        // atomic increment.
        _bstr_t.Data_t* lpAddend = (_bstr_t.Data_t*)((nint)b + 8);
        InterlockedIncrement((int*)lpAddend);
        return (uint)(*(int*)lpAddend);
    }

    internal static _variant_t* VariantCopyConstruct(_variant_t* b, _variant_t* varSrc)
    {
        // VariantInit first gives VariantCopy an empty destination to clear; any failing HRESULT
        // is raised through _com_issue_error, leaving b initialised.
        VariantInit((tagVARIANT*)b);
        int num = VariantCopy((tagVARIANT*)b, (tagVARIANT*)varSrc);
        if (num < 0)
        {
            _com_issue_error(num);
        }
        return b;
    }

    internal static void RegisterNotifyMessage()
    {
        // RegisterWindowMessageW hands out the same message ID for the same string across the
        // session, and 0 on failure; the ID is stored in ajx.
        ajx = RegisterWindowMessageW(aov);
    }

    /// <summary>
    /// Copies the two event pointers at offsets 8 and 16 as counted references. For each one the
    /// new pointer is stored and its count at offset 4 raised before the old pointer is passed to
    /// bgw, so when both are the same object its count is raised before bgw sees it.
    /// </summary>
    internal static CXTPCalendarView.CUndoBuffer.SUndoAction* UndoActionAssign(CXTPCalendarView.CUndoBuffer.SUndoAction* b, CXTPCalendarView.CUndoBuffer.SUndoAction* src)
    {
        CXTPCalendarEvent* eventNew;
        CXTPCalendarEvent* eventOld2 = (CXTPCalendarEvent*)(*(int*)((nint)b + 4 + 4));
        CXTPCalendarEvent* ptr = (CXTPCalendarEvent*)(*(int*)((nint)src + 8));
        *(int*)((nint)b + 4 + 4) = (int)ptr;
        if (ptr != null)
        {
            InterlockedIncrement((int*)ptr + 1);
        }
        if (eventOld2 != null)
        {
            bgw((CCmdTarget*)eventOld2);
        }
        CXTPCalendarEvent* ptr2 = (CXTPCalendarEvent*)(*(int*)((nint)b + 12 + 4));
        eventNew = (CXTPCalendarEvent*)(*(int*)((nint)src + 16));
        *(int*)((nint)b + 12 + 4) = (int)eventNew;
        if (eventNew != null)
        {
            InterlockedIncrement((int*)eventNew + 1);
        }
        if (ptr2 != null)
        {
            bgw((CCmdTarget*)ptr2);
        }
        return b;
    }

    /// <summary>
    /// Same store, raise-count, then bgw order as UndoActionAssign, for the single pointer at
    /// offset 4. The return value is rSrc, not b.
    /// </summary>
    internal static lt* EventPtrAssign(lt* b, lt* rSrc)
    {
        CXTPCalendarEvent* eventOld = (CXTPCalendarEvent*)(*(int*)((nint)b + 4));
        CXTPCalendarEvent* ptr = (CXTPCalendarEvent*)(*(int*)((nint)rSrc + 4));
        *(int*)((nint)b + 4) = (int)ptr;
        if (ptr != null)
        {
            InterlockedIncrement((int*)ptr + 1);
        }
        if (eventOld != null)
        {
            bgw((CCmdTarget*)eventOld);
        }
        return rSrc;
    }

    internal static CXTPCalendarEvent* EventPtrGet(lt* b)
    {
        // Returns the stored pointer without changing its reference count.
        return (CXTPCalendarEvent*)(*(int*)((nint)b + 4));
    }

    internal static CXTPCalendarEvents* EventsPtrGet(ry* b)
    {
        return (CXTPCalendarEvents*)(*(int*)((nint)b + 4));
    }

    /// <summary>
    /// With bit 0 of the mode word clear the array is written, otherwise it is read. Work is split
    /// into chunks of at most 536870911 elements, so the byte count (elements * 4) fits in 32 bits.
    /// Example: 600000000 elements go as 536870911 then 63129089. A count of 0 does nothing; a null
    /// array with a non-zero count throws an invalid-argument exception.
    /// </summary>
    internal static void ArchiveSerializeUInts(CArchive* ar, uint* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint val = (uint)nCount;
            uint* ptr = pElements;
            while (val > 0)
            {
                uint num2;
                if (val < 536870911)
                {
                    num2 = val;
                }
                else
                {
                    num2 = 536870911u;
                }
                bgq(ar, ptr, num2 * 4u);
                val -= num2;
                ptr = (uint*)((nint)ptr + num2 * 4u);
            }
            return;
        }
        uint val2 = (uint)nCount;
        uint* ptr2 = pElements;
        while (val2 > 0)
        {
            uint num4;
            if (val2 < 536870911)
            {
                num4 = val2;
            }
            else
            {
                num4 = 536870911u;
            }
            uint num5 = num4 * 4u;
            // Each chunk must come back complete; any shortfall throws an archive exception with
            // code 3 rather than returning a partly filled array.
            if (bgp(ar, ptr2, num5) != num5)
            {
                AfxThrowArchiveException(3, null);
                return;
            }
            val2 -= num4;
            ptr2 = (uint*)((nint)ptr2 + num4 * 4u);
        }
    }

    /// <summary>
    /// Same chunked store and load as ArchiveSerializeUInts, but the elements are 4-byte pointer
    /// values, so the raw addresses are what get written and read.
    /// </summary>
    internal static void ArchiveSerializeIcons(CArchive* ar, CXTPImageManagerIcon** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint val = (uint)nCount;
            CXTPImageManagerIcon** ptr = pElements;
            while (val > 0)
            {
                uint num2;
                if (val < 536870911)
                {
                    num2 = val;
                }
                else
                {
                    num2 = 536870911u;
                }
                bgq(ar, ptr, num2 * 4u);
                val -= num2;
                ptr = (CXTPImageManagerIcon**)((nint)ptr + num2 * 4u);
            }
            return;
        }
        uint val2 = (uint)nCount;
        CXTPImageManagerIcon** ptr2 = pElements;
        while (val2 > 0)
        {
            uint num4;
            if (val2 < 536870911)
            {
                num4 = val2;
            }
            else
            {
                num4 = 536870911u;
            }
            uint num5 = num4 * 4u;
            if (bgp(ar, ptr2, num5) != num5)
            {
                AfxThrowArchiveException(3, null);
                return;
            }
            val2 -= num4;
            ptr2 = (CXTPImageManagerIcon**)((nint)ptr2 + num4 * 4u);
        }
    }

    /// <summary>
    /// Tests equality only and returns 1 or 0, not an ordering; either pointer being null throws an
    /// invalid-argument exception first.
    /// </summary>
    internal static int CompareElements(uint* pElement1, uint* pElement2)
    {
        if (pElement1 == null || pElement2 == null)
        {
            AfxThrowInvalidArgException();
        }
        return (*(int*)pElement1 == *(int*)pElement2) ? 1 : 0;
    }

    internal static dp.CAssoc* AssocConstruct(dp.CAssoc* b, uint key)
    {
        *(int*)b = (int)key;
        return b;
    }

    internal static dp.CPair* PairConstruct(dp.CPair* b, uint keyval)
    {
        *(int*)b = (int)keyval;
        return b;
    }

    internal static int CriticalSectionTerm(CComCriticalSection* b)
    {
        // Always returns 0, whatever DeleteCriticalSection does.
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)b);
        return 0;
    }

    /// <summary>
    /// A null window gives a null handle instead of a fault; otherwise the HWND is read from offset
    /// 32.
    /// </summary>
    internal static HWND__* WindowGetSafeHandle(CWnd* b)
    {
        HWND__* result;
        if (b == null)
        {
            result = null;
        }
        else
        {
            result = (HWND__*)(*(int*)((nint)b + 32));
        }
        return result;
    }

    internal static CHandle* HandleMoveConstruct(CHandle* b, CHandle* h)
    {
        // Moves the handle: the source slot is zeroed, so only b owns it afterwards and the source
        // will not close it.
        void* ptr = (void*)(*(int*)h);
        *(int*)h = 0;
        *(int*)b = (int)ptr;
        return b;
    }

    internal static void HandleAttach(CHandle* b, void* h)
    {
        *(int*)b = (int)h;
    }

    internal static void* HandleDetach(CHandle* b)
    {
        // Returns the handle and clears the slot, so ownership passes to the caller.
        void* ptr = (void*)(*(int*)b);
        *(int*)b = 0;
        return ptr;
    }

    internal static CAtlReleaseManagedClassFactories* ReleaseFactoriesConstruct(CAtlReleaseManagedClassFactories* b)
    {
        return b;
    }

    internal static void RegisterReleaseFactories()
    {
        // Registers bbo with _atexit_m so it runs during exit processing.
        _atexit_m((delegate*<void>)(&bbo));
    }

    internal static CRegKey* RegKeyMoveConstruct(CRegKey* b, CRegKey* key)
    {
        // Same move pattern as HandleMoveConstruct for a registry key: the source is zeroed so the
        // key has one owner.
        HKEY__* result = (HKEY__*)(*(int*)key);
        *(int*)key = 0;
        *(int*)b = (int)result;
        return b;
    }

    internal static HKEY__* RegKeyDetach(CRegKey* b)
    {
        // Returns the key and clears the slot; the caller then owns it.
        void* val = (void*)(*(int*)b);
        *(int*)b = 0;
        return (HKEY__*)val;
    }

    internal static void RegKeyAttach(CRegKey* b, HKEY__* hKey)
    {
        *(int*)b = (int)hKey;
    }

    /// <summary>
    /// These four copy constructors copy two 4-byte fields at offsets 0 and 4, as floats for the F
    /// variants and as ints otherwise.
    /// </summary>
    internal static SizeF* SizeFCopyConstruct(SizeF* b, SizeF* size)
    {
        *(float*)b = *(float*)size;
        *(float*)((nint)b + 4) = *(float*)((nint)size + 4);
        return b;
    }

    internal static Size* SizeCopyConstruct(Size* b, Size* size)
    {
        *(int*)b = *(int*)size;
        *(int*)((nint)b + 4) = *(int*)((nint)size + 4);
        return b;
    }

    internal static PointF* PointFCopyConstruct(PointF* b, PointF* point)
    {
        *(float*)b = *(float*)point;
        *(float*)((nint)b + 4) = *(float*)((nint)point + 4);
        return b;
    }

    internal static Point* PointCopyConstruct(Point* b, Point* point)
    {
        *(int*)b = *(int*)point;
        *(int*)((nint)b + 4) = *(int*)((nint)point + 4);
        return b;
    }

    internal static StringFormat* StringFormatCopyConstruct(StringFormat* b, StringFormat* source)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = (int)GdipCloneStringFormat((GpStringFormat*)(*(int*)source), (GpStringFormat**)b);
        return b;
    }

    internal static void GraphicsPathSetNative(GraphicsPath* b, GpPath* nativePath)
    {
        *(int*)b = (int)nativePath;
    }

    internal static Status GraphicsPathSetStatus(GraphicsPath* b, Status status)
    {
        // An Ok status is returned without being stored, so an earlier error at offset 4 stays
        // recorded. Example: stored status 2 followed by SetStatus(Ok) still reads 2.
        if (status == Status.Ok)
        {
            return Status.Ok;
        }
        *(int*)((nint)b + 4) = (int)status;
        return status;
    }

    internal static SSecurityCenterSupport* GetSecurityCenterSupport()
    {
        if (apx == null)
        {
            SSecurityCenterSupport* ptr = (SSecurityCenterSupport*)@new(24u);
            SSecurityCenterSupport* result;
            bool flag = false;
            try
            {
                if (ptr != null)
                {
                    result = bci(ptr);
                }
                else
                {
                    result = null;
                }
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    delete(ptr);
                }
            }
            apx = result;
        }
        return apx;
    }

    /// <summary>
    /// Runs the destructor before freeing the memory, and nulls apx so a later
    /// GetSecurityCenterSupport builds a new instance.
    /// </summary>
    internal static void ReleaseSecurityCenterSupport()
    {
        if (apx != null)
        {
            SSecurityCenterSupport* p = apx;
            SecurityCenterSupportDestruct(apx);
            delete(p);
            apx = null;
        }
    }

    /// <summary>
    /// Bit 0 of h chooses whether the memory is freed after destruction; with it clear only the
    /// destructor runs. b is returned either way.
    /// </summary>
    internal static void* SecurityCenterSupportDelete(SSecurityCenterSupport* b, uint h)
    {
        SecurityCenterSupportDestruct(b);
        if (((int)h & 1) != 0)
        {
            delete(b);
        }
        return b;
    }

    internal static void RegisterSecurityCenterCleanup()
    {
        // Registers bcf with _atexit_m so it runs during exit processing.
        _atexit_m((delegate*<void>)(&bcf));
    }

    internal static void SecurityCenterSupportDestruct(SSecurityCenterSupport* b)
    {
        // The key buffer is released before bcl runs.
        FreeKeyBuffer(b);
        bcl(b);
    }

    internal static void AllowImpersonation()
    {
        SSecurityManagerWrapper.AllowImpersonation();
    }

    internal static void FreeKeyBuffer(SSecurityCenterSupport* b)
    {
        // The key buffer pointer is at offset 4; zeroing it after bge makes a second call a no-op.
        uint num = (uint)(*(int*)((nint)b + 4));
        if (num != 0)
        {
            bge((void*)num);
            *(int*)((nint)b + 4) = 0;
        }
    }

    internal static void LeaveInteractiveSession()
    {
        SSecurityManagerWrapper.SetInteractiveSession(false);
    }

    internal static void EnterInteractiveSession()
    {
        SSecurityManagerWrapper.SetInteractiveSession(true);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EncryptLabelFormats()
    {
        return SSecurityManagerWrapper.EncryptLabelFormats();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AllowLoginOverride()
    {
        return SSecurityManagerWrapper.AllowLoginOverride();
    }

    /// <summary>
    /// Frees any earlier key buffer and sets the algorithm to 0 first, so a call that finds no key
    /// leaves no stale data. With encryption enabled and a key present, the key bytes go into a
    /// buffer from bgv that b owns until the next call or destruction. Example: a 16-byte key
    /// yields a 16-byte buffer and returns 16.
    /// </summary>
    internal static int GetEncryptionKey(SSecurityCenterSupport* b, SSecurityCenterSupport.EncryptionAlgorithm* nAlgorithm, byte** ppKeyBytes)
    {
        FreeKeyBuffer(b);
        *(int*)nAlgorithm = 0;
        if (EncryptLabelFormats())
        {
            Seagull.Security.EncryptionKey encryptionKey = SSecurityManagerWrapper.EncryptionKey();
            if ((object)encryptionKey != null)
            {
                *(int*)nAlgorithm = (int)encryptionKey.Algorithm;
                // With a null ppKeyBytes the algorithm is still written but 0 is returned and
                // nothing is allocated.
                if (ppKeyBytes != null)
                {
                    byte[] key = encryptionKey.Key;
                    // An empty key returns 0 without allocating and leaves *ppKeyBytes unwritten.
                    if (key.Length != 0)
                    {
                        void* buffer = bgv((uint)key.Length);
                        *(int*)((nint)b + 4) = (int)buffer;
                        Marshal.Copy(key, 0, (IntPtr)buffer, key.Length);
                        *(int*)ppKeyBytes = *(int*)((nint)b + 4);
                    }
                    return key.Length;
                }
                return 0;
            }
        }
        return 0;
    }

    internal static void RefreshEditionInformation()
    {
        SSecurityManagerWrapper.RefreshEditionInformation();
    }

    internal static void RevertImpersonation()
    {
        SSecurityManagerWrapper.Revert();
    }

    internal static void CleanupSecurity()
    {
        SSecurityManagerWrapper.Cleanup();
    }

    internal static IAtlStringMgr* GetStringManager()
    {
        return AfxGetStringManager();
    }

    /// <summary>
    /// Resets the list header: the fields at offsets 4, 8, 12 and 16 are zeroed, the block chain at
    /// offset 20 is passed to bgu, and that field is then cleared. The list can be reused
    /// afterwards.
    /// </summary>
    internal static void PermissionListRemoveAll(aey* b)
    {
        aey.CNode* pNode;
        for (pNode = *(aey.CNode**)((nint)b + 4); pNode != null; pNode = *(aey.CNode**)pNode)
        {
        }
        *(int*)((nint)b + 12) = 0;
        *(int*)((nint)b + 16) = 0;
        *(int*)((nint)b + 8) = 0;
        *(int*)((nint)b + 4) = 0;
        bgu(*(CPlex**)((nint)b + 20));
        *(int*)((nint)b + 20) = 0;
    }

    internal static __POSITION* PermissionListGetHeadPosition(aey* b)
    {
        // The head node pointer at offset 4 serves as the starting position; null means the list
        // is empty.
        return *(__POSITION**)((nint)b + 4);
    }

    /// <summary>
    /// Moves the position on to the node's first field and returns the element stored 8 bytes into
    /// the current node. Iteration ends when the position becomes null.
    /// </summary>
    internal static SSecurityCenterSupport.SecurityPermission* PermissionListGetNext(aey* b, __POSITION** rPosition)
    {
        aey.CNode* cNode = *(aey.CNode**)rPosition;
        *(int*)rPosition = *(int*)cNode;
        return (SSecurityCenterSupport.SecurityPermission*)((nint)cNode + 8);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDllMainReasonKnown()
    {
        // uint.MaxValue marks an unknown DllMain reason.
        return (byte)((__native_dllmain_reason != uint.MaxValue) ? 1u : 0u) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsProcessAttach()
    {
        // 1 is the process-attach reason and 0 is process-detach, as in the Windows DllMain
        // convention.
        return (byte)((__native_dllmain_reason == 1) ? 1u : 0u) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsProcessDetach()
    {
        return (byte)((__native_dllmain_reason == 0) ? 1u : 0u) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsVcclritReasonKnown()
    {
        return (byte)((__native_vcclrit_reason != uint.MaxValue) ? 1u : 0u) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode()
    {
        // Returns true when the DllMain reason is unknown or a vcclrit reason is known; otherwise
        // false only during process attach or detach. Example: reason 1 with no vcclrit reason
        // gives false, and reason 2 gives true.
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        if (__native_vcclrit_reason != uint.MaxValue)
        {
            return true;
        }
        return (byte)((__native_dllmain_reason != 1 && __native_dllmain_reason != 0) ? 1u : 0u) != 0;
    }

    /// <summary>
    /// Matches the callback signature that takes a cookie, ignores it and returns 0.
    /// </summary>
    internal static int KeepAliveCallback(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsNativeInitialization()
    {
        // True when bdp() holds and asm is false, or when bdq() holds, aso is false and native
        // startup has not begun.
        return (byte)(((bdp() && !asm) || (bdq() && !aso && __native_startup_state == __enative_startup_state.__uninitialized)) ? 1u : 0u) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetStartupFlag()
    {
        return asn;
    }

    internal static void ResetInitialized()
    {
        s_initialized = 0;
    }

    internal static void ResetUninitialized()
    {
        s_uninitialized = 0;
    }

    internal static void ResetIsDefaultDomain()
    {
        s_isDefaultDomain = false;
    }

    internal static void ResetPerProcessProgress()
    {
        s_perProcessProgress = default(c.Progress.State);
    }

    internal static void ResetNativeProgress()
    {
        s_nativeProgress = default(c.Progress.State);
    }

    internal static void ResetPerAppDomainProgress()
    {
        s_perAppDomainProgress = default(c.Progress.State);
    }

    internal static void ResetVtablesProgress()
    {
        s_vtablesProgress = default(c.Progress.State);
    }

    /// <summary>
    /// The failure text is stored in b's handle before bdt runs; GcHandleGetString later returns
    /// that text for b, as InitializeModule's handlers do.
    /// </summary>
    internal static void InitializeDefaultDomain(c.LanguageSupport* b)
    {
        GcHandleSetString((ahf*)b, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        bdt();
    }

    [DebuggerStepThrough]
    internal static void InitializeUninitializer(c.LanguageSupport* b)
    {
        GcHandleSetString((ahf*)b, "The C++ module failed to load during registration for the unload events.\n");
        // Stores the failure text before registering OnDomainUnload through bhd, so a failure here
        // reports its own message.
        bhd(new EventHandler(OnDomainUnload));
    }

    internal static void CallAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs the exit callback and clears asm. If asx is set it also runs _cexit and returns the
    /// native startup state to uninitialised, so a later start can initialise again. aso is cleared
    /// last and 0 is returned.
    /// </summary>
    internal static int DomainExitCallback(void* cookie)
    {
        _exit_callback();
        asm = false;
        if (asx)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            asx = false;
        }
        aso = false;
        return 0;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void OnDomainUnload(object source, EventArgs arguments)
    {
        // Acts only once initialisation has happened, and Interlocked.Exchange lets just the first
        // caller through. asp is decremented before the exit callback runs, and only the caller
        // that brings it to zero calls bek afterwards.
        if (s_initialized != 0 && Interlocked.Exchange(ref s_uninitialized, 1) == 0)
        {
            bool flag = Interlocked.Decrement(ref asp) == 0;
            _app_exit_callback();
            if (flag)
            {
                bek();
            }
        }
    }

    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void CleanupAfterFailure(c.LanguageSupport* b, Exception innerException)
    {
        try
        {
            bool flag = Interlocked.Decrement(ref asp) == 0;
            CallAppExitCallback();
            if (flag)
            {
                bek();
            }
        }
        catch (Exception innerException2)
        {
            bhc(innerException, innerException2);
        }
        catch
        {
            bhc(innerException, null);
        }
    }

    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void InitializeModule(c.LanguageSupport* b)
    {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            GcHandleSetString((ahf*)b, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref asp);
                flag = true;
            }
            beh(b);
        }
        catch (Exception ex)
        {
            if (flag)
            {
                CleanupAfterFailure(b, ex);
            }
            bha(GcHandleGetString((ahf*)b), ex);
        }
        catch
        {
            if (flag)
            {
                CleanupAfterFailure(b, null);
            }
            bha(GcHandleGetString((ahf*)b), null);
        }
    }

    /// <summary>
    /// Allocates the GC handle that holds b's failure message; LanguageSupportDestruct frees it.
    /// </summary>
    internal static c.LanguageSupport* LanguageSupportConstruct(c.LanguageSupport* b)
    {
        GcHandleConstruct((ahf*)b);
        return b;
    }

    internal static void LanguageSupportDestruct(c.LanguageSupport* b)
    {
        GcHandleDestruct((ahf*)b);
    }

    [DebuggerStepThrough]
    internal static ahf* GcHandleSetString(ahf* b, string t)
    {
        // Reuses the handle allocated by GcHandleConstruct and only changes its target, so b must
        // have been constructed first.
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)b);
        gCHandle.Target = t;
        return b;
    }

    [DebuggerStepThrough]
    internal static ahf* GcHandleConstruct(ahf* b)
    {
        // A normal handle with a null target; the handle value is stored in b's first 4 bytes.
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(int*)b = (int)value.ToPointer();
        return b;
    }

    [DebuggerStepThrough]
    internal static void GcHandleDestruct(ahf* b)
    {
        // Frees the handle and zeroes the slot.
        IntPtr value = new IntPtr(*(int*)b);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Free();
        *(int*)b = 0;
    }

    internal static string GcHandleGetString(ahf* b)
    {
        // Returns null if no message has been set since construction.
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)b);
        return (string)gCHandle.Target;
    }

    internal static void RegisterAppDomainExit()
    {
        // Registers bfa on the per-domain exit list through _atexit_m_appdomain.
        _atexit_m_appdomain((delegate*<void>)(&bfa));
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDomainReady()
    {
        // When bew reports not ready, bev is run once and bew is asked again; that second answer
        // is the result.
        if (!bew())
        {
            bev();
        }
        return bew();
    }

    [DebuggerStepThrough]
    internal static int _initatexit_m()
    {
        int result = 0;
        // 128 bytes hold 32 four-byte function pointers, matching the capacity 32 in atd. ate and
        // atf start equal, so the list begins empty, and both are stored encoded. Returns 1 on
        // success and 0 when the domain is not ready, leaving the fields untouched.
        if (IsDomainReady() == true)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            ate = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            atf = ate;
            atd = 32u;
            result = 1;
        }
        return result;
    }

    [DebuggerStepThrough]
    internal static int _initatexit_app_domain()
    {
        // Same setup as _initatexit_m for the per-domain list, but the result is 1 even when the
        // domain is not ready and the list fields are left as they were.
        if (IsDomainReady() == true)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static void GcRootConstruct(c.ahj* b, object value)
    {
        *(int*)b = 0;
        bfi(b, value);
    }

    [DebuggerStepThrough]
    internal static ValueType GcRootGetValue(c.ahj* b)
    {
        // A zero slot gives null. Otherwise the GCHandle built from the slot is returned boxed as
        // the handle itself, not its target.
        uint num = (uint)(*(int*)b);
        if (num != 0)
        {
            nint value = new IntPtr(num);
            return (ValueType)GCHandle.FromIntPtr(value);
        }
        return null;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        // Returns the handle of the module that defines c.ThisModule.
        return typeof(c.ThisModule).Module.ModuleHandle;
    }

    [DebuggerStepThrough]
    internal static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        // Treats the pointer's value as a metadata token, resolves it to a method in this module,
        // and returns that method's native entry point.
        return (delegate*<void*>)GetThisModuleHandle().ResolveMethodHandle((int)(void*)methodToken).GetFunctionPointer()
            .ToPointer();
    }
}
