// Stands in for the native (MFC, ATL, CRT, COM, Win32 and calendar-control) types that 027's Module1
// names: names only, handled by Module1 through pointers; their layouts live in native code not in the repo.
public struct cc { }
public struct ce { }
public struct lk { }
public struct lt { }
public struct ry { }
public struct ahf { }
public struct aey { public struct CNode { } }
public struct dp { public struct CAssoc { } public struct CPair { } }
public struct _bstr_t { public struct Data_t { } }
public struct _variant_t { }
public struct _GUID { }
public struct _SYSTEMTIME { }
public struct _EXCEPTION_POINTERS { }
public struct _RTL_CRITICAL_SECTION { }
public struct __POSITION { }
public struct HKEY__ { }
public struct HWND__ { }
public struct tagVARIANT { }
public struct CObject { }
public struct CCmdTarget { }
public struct CWnd { }
public struct CWinThread { }
public struct CArchive { }
public struct CRuntimeClass { }
public struct CDumpContext { }
public struct CPlex { }
public struct CRegKey { }
public struct CHandle { }
public struct CComBSTR { }
public struct CComVariant { }
public struct CComCriticalSection { }
public struct CFileTimeSpan { }
public struct COleDateTime { }
public struct AFX_CLASSINIT { }
public struct IAtlStringMgr { }
public struct CAtlReleaseManagedClassFactories { }
public struct CXTPCalendarEvent { }
public struct CXTPCalendarEvents { }
public struct CXTPCalendarView { public struct CUndoBuffer { public struct SUndoAction { } } }
public struct CXTPImageManagerIcon { }
public struct MessageData { }
public struct SObject { }
public struct SArchive { }
public struct SXmlString { }
public struct SStringA { }
public struct SStringW { }
public struct SMsgInfo { }
public struct SMsgTarget { }
public struct SMsgTargetPage { }
public struct SMsgTargetDataServices { }
public struct SGeneralValues { }
public struct SSecurityCenterSupport
{
	public enum EncryptionAlgorithm { }
	public struct SecurityPermission { }
}
public struct EncoderType { public enum ID { } }
public enum __enative_startup_state { __uninitialized }

namespace Gdiplus
{
	public struct Size { }
	public struct SizeF { }
	public struct Point { }
	public struct PointF { }
	public struct StringFormat { }
	public struct GraphicsPath { }
	public struct GpPath { }
	public struct GpStringFormat { }
	public enum Status { Ok }
}
