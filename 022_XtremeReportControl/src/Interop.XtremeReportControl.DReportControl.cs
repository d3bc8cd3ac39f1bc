/*
 * Gives .NET code late-bound access to a report control's methods through a COM dispatch
 * interface. The interface is marked dispatch-only, so each call is routed by the number in its
 * DispId attribute, not by its position in a vtable. Declaration order therefore does not matter,
 * but every DispId must match what the control exposes. Attributes on parameters and returns fix
 * how values cross into COM: strings as BSTR, objects as IDispatch, IUnknown, interface pointers
 * or VARIANT, and handles and coordinates as plain ints. Records, rows, columns, hit-test results
 * and record collections cross as interface types.
 */
namespace XtremeReportControl {
    using System.Runtime.InteropServices;
    
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("E2C53BB4-123F-4C52-A0D5-A9BD3A26BEDA")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4112)))]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(((short)(2)))]
    public partial interface _DReportControl {
        
        /// <summary>
        /// The DispIds here are neither contiguous nor in ascending order down the file.
        /// Renumbering one binds the call to a different member of the control, or makes the call
        /// fail at run time.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        void Populate();
        
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        void Redraw();
        
        /// <summary>
        /// The image list is marshaled as an IDispatch pointer, so the argument must be a COM
        /// object that supports IDispatch, not an arbitrary managed value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        void SetImageList([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object ImageList);
        
        /// <summary>
        /// The marshaler converts the returned BSTR to a managed string and frees it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string SaveSettings();
        
        /// <summary>
        /// LoadSettings takes its string as a BSTR, the same form SaveSettings returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        void LoadSettings([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Profile);
        
        /// <summary>
        /// The OLE_XPOS_PIXELS and OLE_YPOS_PIXELS aliases mark x and y as pixel positions. The
        /// result is an interface pointer wrapped as ReportHitTestInfo.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(30)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ReportHitTestInfo HitTest([System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_XPOS_PIXELS")] int x, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_YPOS_PIXELS")] int y);
        
        [System.Runtime.InteropServices.DispIdAttribute(32)]
        void SetVirtualMode(int RowCount);
        
        [System.Runtime.InteropServices.DispIdAttribute(34)]
        void EnableToolTips(bool Enable);
        
        /// <summary>
        /// Row and column cross as interface pointers, so both must be objects that implement those
        /// COM interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(36)]
        void EditItem([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ReportRow Row, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ReportColumn Column);
        
        [System.Runtime.InteropServices.DispIdAttribute(38)]
        void SetCustomDraw(XTPReportCustomDraw Flags);
        
        /// <summary>
        /// The device context handle is passed as an int under the OLE_HANDLE alias.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(40)]
        void PrintReport([System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_HANDLE")] int lHDC);
        
        /// <summary>
        /// PrintReport2 has DispId 340, far from PrintReport's 40, so the two are separate dispatch
        /// members despite their similar names.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(340)]
        void PrintReport2(bool ShowPrintDialog);
        
        [System.Runtime.InteropServices.DispIdAttribute(41)]
        void DoPropExchange([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] PropExchange pPX);
        
        [System.Runtime.InteropServices.DispIdAttribute(49)]
        void PrintPreview(bool ShowPrintDialog);
        
        /// <summary>
        /// Over a dispatch interface the bool result travels as a VARIANT_BOOL and is converted
        /// back on return.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(52)]
        bool ShowPrintPageSetup();
        
        [System.Runtime.InteropServices.DispIdAttribute(53)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ReportRecord AddRecord();
        
        [System.Runtime.InteropServices.DispIdAttribute(54)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ReportRecord InsertRecord(int Index);
        
        /// <summary>
        /// RemoveRecordEx and RemoveRowEx report their outcome as a bool. The InAttribute marks the
        /// pointer as passed only into the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(58)]
        bool RemoveRecordEx([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ReportRecord Record);
        
        [System.Runtime.InteropServices.DispIdAttribute(59)]
        bool RemoveRowEx([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ReportRow Row);
        
        [System.Runtime.InteropServices.DispIdAttribute(125)]
        void Cut();
        
        [System.Runtime.InteropServices.DispIdAttribute(126)]
        void Copy();
        
        [System.Runtime.InteropServices.DispIdAttribute(127)]
        void Paste();
        
        [System.Runtime.InteropServices.DispIdAttribute(132)]
        int EnableDragDrop([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ClipboardString, XTPReportDragDrop dragDrop);
        
        /// <summary>
        /// ByteArray is marshaled as a VARIANT, so whatever managed value is passed is wrapped
        /// according to its runtime type before the control receives it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(133)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ReportRecords CreateRecordsFromDropArray([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object ByteArray);
        
        [System.Runtime.InteropServices.DispIdAttribute(134)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ReportRecords CreateRecords();
        
        [System.Runtime.InteropServices.DispIdAttribute(135)]
        int DragRecords([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ReportRecords Records);
        
        [System.Runtime.InteropServices.DispIdAttribute(136)]
        void SetFieldChooserHandle([System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_HANDLE")] int hWnd);
        
        [System.Runtime.InteropServices.DispIdAttribute(140)]
        void SetScrollBars([System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_HANDLE")] int hScrollBar, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_HANDLE")] int vScrollBar);
        
        /// <summary>
        /// The negative DispId lies in the range COM reserves for standard dispatch members, not
        /// control-specific ones.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-552)]
        void AboutBox();
        
        /// <summary>
        /// Handle is a plain int with no OLE_HANDLE alias, unlike the handle parameters of
        /// PrintReport, SetFieldChooserHandle and SetScrollBars.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(72)]
        bool SetWatermarkBitmap(int Handle, [System.Runtime.InteropServices.InAttribute()] int Transparency);
        
        [System.Runtime.InteropServices.DispIdAttribute(73)]
        bool SetWatermarkBitmapFromFile([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path, [System.Runtime.InteropServices.InAttribute()] int Transparency);
        
        [System.Runtime.InteropServices.DispIdAttribute(74)]
        void AddRecordEx([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ReportRecord Record);
        
        [System.Runtime.InteropServices.DispIdAttribute(75)]
        void AddRecordEx2([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ReportRecord Record, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ReportRecord pParentRecord);
        
        /// <summary>
        /// ChildIndex is a VARIANT, unlike the int Index of InsertRecord, so the caller may pass
        /// any value the marshaler can wrap.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(76)]
        void AddRecordEx3([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ReportRecord Record, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ReportRecord pParentRecord, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object ChildIndex);
        
        [System.Runtime.InteropServices.DispIdAttribute(77)]
        void UpdateRecord([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ReportRecord Record, bool UpdateChildren);
        
        /// <summary>
        /// The four ref ints are passed by reference so that the control can write the rectangle's
        /// edges back into the caller's variables.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(83)]
        void GetElementRect(XTPReportElementRect Flags, ref int left, ref int top, ref int right, ref int bottom);
        
        [System.Runtime.InteropServices.DispIdAttribute(86)]
        void PopulateHeaderRows();
        
        [System.Runtime.InteropServices.DispIdAttribute(87)]
        void PopulateFooterRows();
        
        /// <summary>
        /// The result is marshaled as a raw IUnknown and surfaces as object. Callers must cast it
        /// to the COM interface they need, and that cast performs a QueryInterface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(150)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        object CreatePrintView();
    }
}
