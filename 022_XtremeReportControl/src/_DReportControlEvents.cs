/*
 * Declares the COM dispatch event interface of the report control, through which the native
 * control calls .NET handlers for clicks, keys, mouse, drawing, measuring, editing, clipboard,
 * drag-and-drop and focus. Because it is a ComImport IDispatch interface, each call arrives
 * through IDispatch::Invoke and is matched to a method only by its DispId, so these ids must stay
 * equal to those in the type library. Several events come in pairs: a plain method taking ref
 * bool, ref int, ref short or a BSTR, and a hidden twin whose DispId is 100 higher and takes those
 * values as VARIANTs in ref object. Parameters passed by ref let a handler hand a value back to
 * the control when the call returns.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeReportControl
{
    /// <summary>
    /// TypeLibType(4096) is TypeLibTypeFlags.FDispatchable; with InterfaceIsIDispatch no vtable is
    /// involved, so the order of members here does not matter, only their DispIds do.
    /// </summary>
    [Guid("0905FC17-F631-4608-A4E7-EF00A9648B53")]
    [TypeLibType(4096)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface _DReportControlEvents
    {
        /// <summary>
        /// Object arguments are marshalled as COM interface pointers wrapped in runtime callable
        /// wrappers, so a handler gets proxies to the control's column, row and item objects rather
        /// than copies.
        /// </summary>
        [DispId(1)]
        void ColumnClick([MarshalAs(UnmanagedType.Interface)] ReportColumn Column);
        
        [DispId(2)]
        void RowRClick([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item);
        
        [DispId(3)]
        void RowDblClick([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item);
        
        /// <summary>
        /// Carries no arguments, so anything about the new selection has to be read from elsewhere.
        /// </summary>
        [DispId(4)]
        void SelectionChanged();
        
        /// <summary>
        /// -602 and -604 are the standard OLE stock DISPIDs for KeyDown and KeyUp. KeyCode is by
        /// ref, so a value the handler assigns is returned to the control; Shift is by value.
        /// </summary>
        [DispId(-602)]
        void KeyDown(ref short KeyCode, short Shift);
        
        [DispId(-604)]
        void KeyUp(ref short KeyCode, short Shift);
        
        [DispId(5)]
        void ItemCheck([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item);
        
        [DispId(6)]
        void BeforeDrawRow([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [MarshalAs(UnmanagedType.Interface)] ReportRecordItemMetrics Metrics);
        
        /// <summary>
        /// TypeLibFunc(64) is TypeLibFuncFlags.FHidden, which hides the member from object
        /// browsers; ColumnOrderChangedEx at id 107 also carries the column and a reason.
        /// </summary>
        [DispId(7)]
        [TypeLibFunc(64)]
        void ColumnOrderChanged();
        
        [DispId(107)]
        void ColumnOrderChangedEx([MarshalAs(UnmanagedType.Interface)] ReportColumn Column, XTPReportColumnOrderChangedReason Reason);
        
        [DispId(8)]
        void SortOrderChanged();
        
        [DispId(9)]
        void ValueChanged([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item);
        
        [DispId(10)]
        void InplaceButtonDown([MarshalAs(UnmanagedType.Interface)] ReportInplaceButton Button);
        
        /// <summary>
        /// -606, -605 and -607 are the OLE stock DISPIDs for MouseMove, MouseDown and MouseUp; the
        /// three share one signature with 16-bit Button and Shift and 32-bit x and y.
        /// </summary>
        [DispId(-606)]
        void MouseMove(short Button, short Shift, int x, int y);
        
        [DispId(-605)]
        void MouseDown(short Button, short Shift, int x, int y);
        
        [DispId(-607)]
        void MouseUp(short Button, short Shift, int x, int y);
        
        /// <summary>
        /// hDC arrives as a 32-bit int aliased to OLE_HANDLE; wrap it with new IntPtr(hDC) before
        /// passing it to GDI calls. The four ints describe a rectangle: left 10, top 20, right 110,
        /// bottom 40 gives 100 by 20. DoDefault is by ref, so whatever the handler leaves in it
        /// goes back to the control.
        /// </summary>
        [DispId(11)]
        void DrawItem([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [ComAliasName("stdole.OLE_HANDLE")] int hDC, int left, int top, int right, int bottom, ref bool DoDefault);
        
        /// <summary>
        /// Since dispatch is by id, DrawItem and DrawItemV are separate events; which one a sink
        /// receives depends on which id the control invokes.
        /// </summary>
        [DispId(111)]
        [TypeLibFunc(64)]
        void DrawItemV([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [ComAliasName("stdole.OLE_HANDLE")] int hDC, int left, int top, int right, int bottom, [MarshalAs(UnmanagedType.Struct)] ref object DoDefault);
        
        /// <summary>
        /// Width is input only; Height is by ref, so the value the handler assigns is the one the
        /// control reads back.
        /// </summary>
        [DispId(12)]
        void MeasureRow([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [ComAliasName("stdole.OLE_HANDLE")] int hDC, int Width, ref int Height);
        
        [DispId(112)]
        [TypeLibFunc(64)]
        void MeasureRowV([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [ComAliasName("stdole.OLE_HANDLE")] int hDC, int Width, [MarshalAs(UnmanagedType.Struct)] ref object Height);
        
        [DispId(13)]
        void RowExpanded([MarshalAs(UnmanagedType.Interface)] ReportRow Row);
        
        /// <summary>
        /// [In, Out] spells out the two-way marshalling of Cancel; a ref bool in a dispinterface
        /// crosses as a VARIANT_BOOL byref, so true travels as -1 and false as 0.
        /// </summary>
        [DispId(14)]
        void RequestEdit([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [In, Out] ref bool Cancel);
        
        [DispId(114)]
        [TypeLibFunc(64)]
        void RequestEditV([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Cancel);
        
        /// <summary>
        /// strText is a BSTR by ref, so the handler may replace the text; CancelOperation is a
        /// VARIANT by ref.
        /// </summary>
        [DispId(15)]
        void BeforeCopyToText([MarshalAs(UnmanagedType.Interface)] ReportRecord Record, [MarshalAs(UnmanagedType.BStr)] ref string strText, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object CancelOperation);
        
        /// <summary>
        /// Unlike BeforeCopyToText, strText is by value here, so assigning it inside the handler
        /// does not reach the caller; only CancelOperation flows back.
        /// </summary>
        [DispId(16)]
        void BeforePasteFromText([MarshalAs(UnmanagedType.Interface)] ReportRecord Record, [MarshalAs(UnmanagedType.BStr)] string strText, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object CancelOperation);
        
        [DispId(17)]
        void BeforePaste([MarshalAs(UnmanagedType.Interface)] ReportRecord Record, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object CancelOperation);
        
        /// <summary>
        /// NewValue is a VARIANT in both directions, so its runtime type is not fixed; Cancel is a
        /// VARIANT_BOOL here but a VARIANT in ValueChangingV at id 118.
        /// </summary>
        [DispId(18)]
        void ValueChanging([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object NewValue, [In, Out] ref bool Cancel);
        
        [DispId(118)]
        [TypeLibFunc(64)]
        void ValueChangingV([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object NewValue, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Cancel);
        
        /// <summary>
        /// Both KeyCode and Cancel flow back to the control; the twin at id 119 carries KeyCode and
        /// Cancel as VARIANTs while Shift stays a plain short.
        /// </summary>
        [DispId(19)]
        void PreviewKeyDown([In, Out] ref short KeyCode, short Shift, [In, Out] ref bool Cancel);
        
        [DispId(119)]
        [TypeLibFunc(64)]
        void PreviewKeyDownV([In, Out, MarshalAs(UnmanagedType.Struct)] ref object KeyCode, short Shift, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Cancel);
        
        [DispId(20)]
        void BeginDrag([MarshalAs(UnmanagedType.Interface)] ReportRecords Records);
        
        /// <summary>
        /// Hidden like the other TypeLibFunc(64) members; DropRecordsEx at id 28 adds the target
        /// record and an Above flag.
        /// </summary>
        [DispId(21)]
        [TypeLibFunc(64)]
        void DropRecords([MarshalAs(UnmanagedType.Interface)] ReportRecords Records);
        
        [DispId(22)]
        void EditCanceled([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item);
        
        [DispId(23)]
        void HyperlinkClick([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, int HyperlinkIndex);
        
        [DispId(24)]
        void DrawPreviewItem([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [ComAliasName("stdole.OLE_HANDLE")] int hDC, int left, int top, int right, int bottom, ref bool DoDefault);
        
        [DispId(124)]
        [TypeLibFunc(64)]
        void DrawPreviewItemV([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [ComAliasName("stdole.OLE_HANDLE")] int hDC, int left, int top, int right, int bottom, [MarshalAs(UnmanagedType.Struct)] ref object DoDefault);
        
        [DispId(25)]
        void ConstraintSelecting([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [MarshalAs(UnmanagedType.Interface)] ReportRecordItemConstraint Constraint);
        
        /// <summary>
        /// Ids 300 and 301 sit outside the numbered 1 to 37 run. Effect is by ref, so the handler
        /// can write an effect value back; x and y carry the OLE pixel-coordinate aliases.
        /// OLEDragDrop below has the same parameters without state.
        /// </summary>
        [DispId(300)]
        void OLEDragOver([MarshalAs(UnmanagedType.Interface)] DataObject Data, ref int Effect, short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y, short state);
        
        [DispId(301)]
        void OLEDragDrop([MarshalAs(UnmanagedType.Interface)] DataObject Data, ref int Effect, short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
        
        [DispId(26)]
        void GetToolTipInfo([MarshalAs(UnmanagedType.Interface)] ReportToolTipInfo toolTipInfo);
        
        [DispId(27)]
        void RecordsDropped([MarshalAs(UnmanagedType.Interface)] ReportRecord TargetRecord, [MarshalAs(UnmanagedType.Interface)] ReportRecords Records, bool Above);
        
        [DispId(28)]
        void DropRecordsEx([MarshalAs(UnmanagedType.Interface)] ReportRecord TargetRecord, [MarshalAs(UnmanagedType.Interface)] ReportRecords Records, bool Above);
        
        /// <summary>
        /// Cancel here is a ref bool; FocusChangingV at id 129 delivers it as a VARIANT.
        /// </summary>
        [DispId(29)]
        void FocusChanging([MarshalAs(UnmanagedType.Interface)] ReportRow NewRow, [MarshalAs(UnmanagedType.Interface)] ReportColumn NewColumn, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem NewItem, [In, Out] ref bool Cancel);
        
        [DispId(129)]
        [TypeLibFunc(64)]
        void FocusChangingV([MarshalAs(UnmanagedType.Interface)] ReportRow NewRow, [MarshalAs(UnmanagedType.Interface)] ReportColumn NewColumn, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem NewItem, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Cancel);
        
        [DispId(30)]
        void DragDropCompleted([MarshalAs(UnmanagedType.Interface)] ReportRecords Records, int dropEffect);
        
        [DispId(31)]
        void BeginEdit([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item);
        
        /// <summary>
        /// NewValue is a BSTR in both directions, so a handler can replace the string before
        /// returning; the twin at id 132 passes it and Cancel as VARIANTs.
        /// </summary>
        [DispId(32)]
        void InplaceEditChanging([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string NewValue, [In, Out] ref bool Cancel);
        
        [DispId(132)]
        [TypeLibFunc(64)]
        void InplaceEditChangingV([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportColumn Column, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object NewValue, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Cancel);
        
        [DispId(33)]
        void MeasurePreviewItem([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [ComAliasName("stdole.OLE_HANDLE")] int hDC, int Width, ref int Height);
        
        [DispId(133)]
        [TypeLibFunc(64)]
        void MeasurePreviewItemV([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [ComAliasName("stdole.OLE_HANDLE")] int hDC, int Width, [MarshalAs(UnmanagedType.Struct)] ref object Height);
        
        /// <summary>
        /// x, y and state are plain ints here, unlike the pixel aliases and short state used by
        /// OLEDragOver.
        /// </summary>
        [DispId(34)]
        void DragOverRecords([MarshalAs(UnmanagedType.Interface)] ReportRecord TargetRecord, [MarshalAs(UnmanagedType.Interface)] ReportRecords Records, bool Above, int x, int y, int state);
        
        /// <summary>
        /// Both widths are given, so the change is NewWidth minus PrevWidth: 80 to 120 is +40.
        /// Neither is by ref, so a handler cannot alter the width through this call.
        /// </summary>
        [DispId(35)]
        void ColumnWidthChanged([MarshalAs(UnmanagedType.Interface)] ReportColumn Column, int PrevWidth, int NewWidth);
        
        /// <summary>
        /// Hidden; GroupOrderChangedEx at id 136 carries the column and a reason as well.
        /// </summary>
        [DispId(36)]
        [TypeLibFunc(64)]
        void GroupOrderChanged();
        
        [DispId(136)]
        void GroupOrderChangedEx([MarshalAs(UnmanagedType.Interface)] ReportColumn Column, XTPReportColumnOrderChangedReason Reason);
        
        /// <summary>
        /// A sink method whose DispId does not match the one the control invokes is never called,
        /// so any event added to this interface must take the id the type library assigns.
        /// </summary>
        [DispId(37)]
        void ItemButtonClick([MarshalAs(UnmanagedType.Interface)] ReportRow Row, [MarshalAs(UnmanagedType.Interface)] ReportRecordItem Item, [MarshalAs(UnmanagedType.Interface)] ReportItemControl Button);
    }
}
