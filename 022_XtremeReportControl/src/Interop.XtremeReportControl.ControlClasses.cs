/*
 * Declares managed classes standing for COM coclasses of a report grid component, so .NET code can
 * create them with new and call them like ordinary objects; the Guid on each is the class identity
 * COM uses to create it. No method has a managed body: each is extern with InternalCall, so the
 * runtime forwards the call through COM to the native object, and the DispId names the dispatch
 * member it binds to. Each class lists the interfaces it implements, and an instance can be cast
 * to any of them; ReportControlClass also exposes native events through the
 * _DReportControlEvents_Event interface named by ComSourceInterfaces. Arguments cross by the
 * MarshalAs rules on each parameter, such as BSTR strings, VARIANT objects and interface pointers.
 */
namespace XtremeReportControl
{
  using System;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
    
    [TypeLibType(((short)(38)))]
    [Guid("363652B5-E61C-4696-9D4C-38858145A119")]
    [ComImport()]
    [ComSourceInterfaces("XtremeReportControl._DReportControlEvents\0\0")]
    [ClassInterface(((short)(0)))]
    public partial class ReportControlClass : _DReportControl, ReportControl, _DReportControlEvents_Event
    {
        
        /// <summary>
        /// Takes and returns nothing, so any effect stays inside the native control; late-bound
        /// callers reach it through dispatch member 15.
        /// </summary>
        [DispId(15)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Populate();

        
        [DispId(17)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Redraw();

        
        /// <summary>
        /// The argument is marshaled as an IDispatch pointer, so the value passed must be something
        /// the marshaler can expose as IDispatch.
        /// </summary>
        [DispId(23)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetImageList([MarshalAs(UnmanagedType.IDispatch)] object ImageList);

        
        /// <summary>
        /// The BSTR result is copied into a managed string and freed by the marshaler; it uses the
        /// same marshaling as LoadSettings' Profile argument, so a value can be passed straight
        /// back without conversion.
        /// </summary>
        [DispId(24)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string SaveSettings();

        
        /// <summary>
        /// Profile is converted to a BSTR for the call; a null string arrives as a null BSTR.
        /// </summary>
        [DispId(25)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void LoadSettings([MarshalAs(UnmanagedType.BStr)] string Profile);

        
        /// <summary>
        /// x and y carry the stdole pixel-position aliases, so the type library declares them as
        /// pixel coordinates; a null interface pointer from the native side arrives as null.
        /// </summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ReportHitTestInfo HitTest([ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

        
        /// <summary>
        /// RowCount is passed as a plain 32-bit int with no managed check, so a negative value
        /// reaches the native control unchanged.
        /// </summary>
        [DispId(32)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetVirtualMode(int RowCount);

        
        /// <summary>
        /// The bool crosses as a VARIANT_BOOL under default COM marshaling: true becomes -1 and
        /// false becomes 0.
        /// </summary>
        [DispId(34)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void EnableToolTips(bool Enable);

        
        [DispId(36)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void EditItem([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column);

        
        [DispId(38)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetCustomDraw(XTPReportCustomDraw Flags);

        
        /// <summary>
        /// The OLE_HANDLE alias marks lHDC as a handle; nothing here creates or releases it, so its
        /// lifetime stays with the caller.
        /// </summary>
        [DispId(40)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void PrintReport([ComAliasName("stdole.OLE_HANDLE")] int lHDC);

        
        /// <summary>
        /// Dispatch binding goes by these IDs, not by member order: 340 here versus 40 for
        /// PrintReport. Moving or renaming members leaves late-bound callers working, but changing
        /// an ID breaks them.
        /// </summary>
        [DispId(340)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void PrintReport2(bool ShowPrintDialog);

        
        /// <summary>
        /// pPX is in-only, so no data is copied back to it.
        /// ReportControlGlobalSettingsClass.CreatePropExchange returns this same PropExchange type.
        /// </summary>
        [DispId(41)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void DoPropExchange([In()] [MarshalAs(UnmanagedType.Interface)] PropExchange pPX);

        
        [DispId(49)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void PrintPreview(bool ShowPrintDialog);

        
        [DispId(52)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool ShowPrintPageSetup();

        
        /// <summary>
        /// The returned ReportRecord is a runtime callable wrapper; dropping the managed reference
        /// does not release the native object until the wrapper is collected or released with
        /// Marshal.ReleaseComObject.
        /// </summary>
        [DispId(53)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ReportRecord AddRecord();

        
        /// <summary>
        /// Index goes unchecked as a 32-bit int; any range rule is enforced only by the native
        /// control.
        /// </summary>
        [DispId(54)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ReportRecord InsertRecord(int Index);

        
        /// <summary>
        /// Record is in-only and must be a COM-marshalable ReportRecord, such as one returned by
        /// AddRecord or InsertRecord; the bool result comes straight from the native side.
        /// </summary>
        [DispId(58)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool RemoveRecordEx([In()] [MarshalAs(UnmanagedType.Interface)] ReportRecord Record);

        
        [DispId(59)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool RemoveRowEx([In()] [MarshalAs(UnmanagedType.Interface)] ReportRow Row);

        
        /// <summary>
        /// Cut, Copy and Paste take no arguments and return nothing, so the caller gets no result
        /// about what changed; they differ only in dispatch members 125 to 127.
        /// </summary>
        [DispId(125)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Cut();

        
        [DispId(126)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Copy();

        
        [DispId(127)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Paste();

        
        /// <summary>
        /// ClipboardString travels as a BSTR and dragDrop as its enum's integer value; the int
        /// result is passed back as-is.
        /// </summary>
        [DispId(132)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int EnableDragDrop([MarshalAs(UnmanagedType.BStr)] string ClipboardString, XTPReportDragDrop dragDrop);

        
        /// <summary>
        /// ByteArray is marshaled as a VARIANT, so a managed byte array becomes a VARIANT holding a
        /// SAFEARRAY of bytes, and null becomes an empty VARIANT.
        /// </summary>
        [DispId(133)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ReportRecords CreateRecordsFromDropArray([MarshalAs(UnmanagedType.Struct)] object ByteArray);

        
        /// <summary>
        /// The ReportRecords returned here is the interface type that DragRecords below accepts.
        /// </summary>
        [DispId(134)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ReportRecords CreateRecords();

        
        [DispId(135)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int DragRecords([MarshalAs(UnmanagedType.Interface)] ReportRecords Records);

        
        [DispId(136)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetFieldChooserHandle([ComAliasName("stdole.OLE_HANDLE")] int hWnd);

        
        /// <summary>
        /// Both handles have the same int type, so swapping the horizontal and vertical arguments
        /// is not detected.
        /// </summary>
        [DispId(140)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetScrollBars([ComAliasName("stdole.OLE_HANDLE")] int hScrollBar, [ComAliasName("stdole.OLE_HANDLE")] int vScrollBar);

        
        /// <summary>
        /// -552 is the standard dispatch ID for an ActiveX control's about box, so containers that
        /// look up that ID find this member.
        /// </summary>
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();

        
        /// <summary>
        /// Handle is a plain int without the OLE_HANDLE alias used elsewhere; Transparency is
        /// in-only.
        /// </summary>
        [DispId(72)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool SetWatermarkBitmap(int Handle, [In()] int Transparency);

        
        [DispId(73)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool SetWatermarkBitmapFromFile([MarshalAs(UnmanagedType.BStr)] string Path, [In()] int Transparency);

        
        /// <summary>
        /// AddRecordEx, AddRecordEx2 and AddRecordEx3 bind to members 74, 75 and 76; each adds one
        /// more argument to the same Record: first a parent record, then a child index.
        /// </summary>
        [DispId(74)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AddRecordEx([In()] [MarshalAs(UnmanagedType.Interface)] ReportRecord Record);

        
        [DispId(75)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AddRecordEx2([In()] [MarshalAs(UnmanagedType.Interface)] ReportRecord Record, [MarshalAs(UnmanagedType.Interface)] ReportRecord pParentRecord);

        
        /// <summary>
        /// ChildIndex is marshaled as a VARIANT, so a boxed int such as 2 arrives as an integer
        /// VARIANT and null as an empty VARIANT.
        /// </summary>
        [DispId(76)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AddRecordEx3([In()] [MarshalAs(UnmanagedType.Interface)] ReportRecord Record, [MarshalAs(UnmanagedType.Interface)] ReportRecord pParentRecord, [MarshalAs(UnmanagedType.Struct)] object ChildIndex);

        
        [DispId(77)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void UpdateRecord([In()] [MarshalAs(UnmanagedType.Interface)] ReportRecord Record, bool UpdateChildren);

        
        /// <summary>
        /// The four edges are ref ints so the native side can write into the caller's variables; C#
        /// requires each to be assigned before the call, for example to 0.
        /// </summary>
        [DispId(83)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void GetElementRect(XTPReportElementRect Flags, ref int left, ref int top, ref int right, ref int bottom);

        
        /// <summary>
        /// Header and footer rows each have their own populate call, separate from Populate, bound
        /// to members 86 and 87.
        /// </summary>
        [DispId(86)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void PopulateHeaderRows();

        
        [DispId(87)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void PopulateFooterRows();

        
        /// <summary>
        /// The result is an IUnknown pointer typed as object; callers must cast it to the interface
        /// they need, and a cast the native object does not support throws InvalidCastException.
        /// </summary>
        [DispId(150)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object CreatePrintView();
    }
    
    [Guid("B319957E-3096-4792-B180-D404D55E8532")]
    [ComImport()]
    [ClassInterface(((short)(0)))]
    public partial class ReportGroupRowClass : IReportGroupRow, ReportGroupRow
    {
        
        [DispId(8)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void EnsureVisible();

        
        /// <summary>
        /// Same ref-int pattern as GetElementRect: initialize the four variables before the call.
        /// </summary>
        [DispId(101)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void GetRect(ref int left, ref int top, ref int right, ref int bottom);
    }
    
    /// <summary>
    /// DefaultMember names Id as the member that reflection-based and late-bound calls use when
    /// given no member name, as with Type.InvokeMember and an empty name.
    /// </summary>
    [DefaultMember("Id")]
    [Guid("E03457DA-3555-4D3A-88F9-8D8822209146")]
    [ComImport()]
    [ClassInterface(((short)(0)))]
    public class ReportInplaceButtonClass : IReportInplaceButton, ReportInplaceButton
    {
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void GetRect(ref int left, ref int top, ref int right, ref int bottom);
    }
    
    /// <summary>
    /// ReportItemButtonClass below declares the same four methods with the same dispatch IDs 7, 10,
    /// 13 and 14, so late-bound code calling these members by ID works on either class.
    /// </summary>
    [Guid("6BEB3919-BFC4-4B2C-A0FF-F787097A47F3")]
    [ComImport()]
    [ClassInterface(((short)(0)))]
    public class ReportItemControlClass : IReportItemControl, ReportItemControl
    {
        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetSize(int cx, int cy);

        
        [DispId(10)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void GetRect(ref int left, ref int top, ref int right, ref int bottom);

        
        /// <summary>
        /// GetIconIndex below takes the same state int, which pairs a read with the value stored
        /// here.
        /// </summary>
        [DispId(13)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetIconIndex(int state, int IconIndex);

        
        [DispId(14)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int GetIconIndex(int state);
    }
    
    [Guid("582529E7-AF1B-42AF-B724-CFE3FCC0CCB4")]
    [TypeLibType(((short)(11)))]
    [ComImport()]
    [ClassInterface(((short)(0)))]
    public partial class ReportControlGlobalSettingsClass : IReportControlGlobalSettings, ReportControlGlobalSettings
    {
        
        /// <summary>
        /// Returns a PropExchange interface, the type that ReportControlClass.DoPropExchange takes.
        /// </summary>
        [DispId(107)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PropExchange CreatePropExchange();

        
        /// <summary>
        /// The bool comes back from the native side as a VARIANT_BOOL and is turned into true or
        /// false.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool UseReportCustomHeap();

        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool UseBatchAllocation();

        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void FreeBatchExtraData();
    }
    
    /// <summary>
    /// Five of its six methods return bool from the native side; CreateEmptyRecord instead returns
    /// a record wrapper that can be passed to AddRecord here.
    /// </summary>
    [Guid("82ED4341-2C06-4929-A9ED-F3116D5BC3AE")]
    [ComImport()]
    [ClassInterface(((short)(0)))]
    public class ReportDataManagerClass : IReportDataManager, ReportDataManager
    {
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool DataBind();

        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool UpdateField([MarshalAs(UnmanagedType.Interface)] ReportRecordItem Record);

        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool UpdateRecord([MarshalAs(UnmanagedType.Interface)] ReportRecord Record);

        
        /// <summary>
        /// bAddToReport is a second flag passed alongside the record and, like every bool here,
        /// crosses as a VARIANT_BOOL.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool AddRecord([MarshalAs(UnmanagedType.Interface)] ReportRecord Record, bool bAddToReport);

        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool DeleteRecord([MarshalAs(UnmanagedType.Interface)] ReportRecord Record);

        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ReportRecord CreateEmptyRecord();
    }
    
    /// <summary>
    /// Implementing IEnumerable lets foreach walk the collection; GetEnumerator below supplies the
    /// enumerator.
    /// </summary>
    [Guid("91A7B9B8-72F2-40DF-933E-181E7309CE31")]
    [ComImport()]
    [ClassInterface(((short)(0)))]
    public class ReportHyperlinksClass : IReportHyperlinks, ReportHyperlinks, System.Collections.IEnumerable
    {
        
        /// <summary>
        /// -4 is the standard new-enum dispatch ID; the custom marshaler wraps the native
        /// IEnumVARIANT in a managed IEnumerator, so foreach yields the items as objects.
        /// </summary>
        [TypeLibFunc(((short)(0x0001)))]
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, " +
            "CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50" +
            "a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();

        
        /// <summary>
        /// Both ints go unchecked to the native side; the returned ReportHyperlink is a COM wrapper
        /// like other results here.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ReportHyperlink AddHyperlink(int HyperTextBegin, int HyperTextLen);

        
        /// <summary>
        /// Index goes unchecked; any range rule is enforced natively.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Remove(int Index);

        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void RemoveAll();
    }
    
    [ClassInterface(((short)(0)))]
    [Guid("2983CD81-F172-46A4-A3AB-70E7E47A6199")]
    [ComImport()]
    public class ReportItemButtonClass : IReportItemButton, ReportItemButton
    {
        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetSize(int cx, int cy);

        
        [DispId(10)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void GetRect(ref int left, ref int top, ref int right, ref int bottom);

        
        [DispId(13)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetIconIndex(int state, int IconIndex);

        
        [DispId(14)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int GetIconIndex(int state);
    }
    
    /// <summary>
    /// AddButton returns the ReportItemButton interface that ReportItemButtonClass above
    /// implements.
    /// </summary>
    [ClassInterface(((short)(0)))]
    [Guid("33F806F3-9D7B-49D7-A912-C99FCD6D5A89")]
    [ComImport()]
    public class ReportItemControlsClass : IReportItemControls, ReportItemControls, System.Collections.IEnumerable
    {
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void RemoveAll();

        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void RemoveAt([In()] int Index);

        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ReportItemButton AddButton([In()] int Index);

        
        /// <summary>
        /// Uses the same new-enum ID and custom marshaler as ReportHyperlinksClass.GetEnumerator,
        /// so foreach over item controls works the same way.
        /// </summary>
        [TypeLibFunc(((short)(0x0001)))]
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, " +
            "CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50" +
            "a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
}
